/*
 * Encodes QR symbols with QRCodeEncoder and decodes the module matrix with ZXing's QR decoder,
 * expecting the original text back. The encoder's only input is the nested Settings object; its
 * defaults supply the fields the tests leave unset.
 */
using System;
using Synetors.Controls.Barcodes;
using Xunit;
using ZXing.Common;
using ZXing.QrCode.Internal;

namespace Synetors.Barcodes.Tests
{
    public class QRCodeTests
    {
        [Theory]
        [InlineData("HELLO QR 2024", EncodingMode.Alphanumeric, QRCodeErrorCorrectionLevel.Medium, SizeVersion.Undefined)]
        [InlineData("Gr\u00fc\u00dfe, 0123456789 and https://example.org/qr?id=42", EncodingMode.Undefined, QRCodeErrorCorrectionLevel.Quartil, SizeVersion.Version8)]
        public void S117_EncodesModulesThatAReaderDecodesBack(string data, EncodingMode mode, QRCodeErrorCorrectionLevel level, SizeVersion version)
        {
            var barcode = new Settings { Data = data, EncodingMode = mode, ErrorCorrectionLevel = level, SizeVersion = version };

            // EncodeData returns a square jagged array in which any non-zero entry is a dark
            // module.
            int[][] modules = new QRCodeEncoder(barcode).EncodeData();

            // The encoder's matrix is indexed by column, then row.
            var bits = new BitMatrix(modules.Length);
            for (int x = 0; x < modules.Length; x++)
            {
                for (int y = 0; y < modules.Length; y++)
                {
                    if (modules[x][y] != 0)
                    {
                        bits[x, y] = true;
                    }
                }
            }

            DecoderResult result = new Decoder().decode(bits, null);
            Assert.Equal(data, result.Text);
            // A QR symbol side is 17 + 4 × version modules. So a side of 21 means version 1, which
            // the auto-sized case must produce, and 49 means the requested version 8.
            Assert.Equal(version == SizeVersion.Undefined ? 1 : (int)version, (modules.Length - 17) / 4);
        }

        [Fact]
        public void S117_EncodesGs1DataWithALiteralPercentInAMixedSymbol()
        {
            // In GS1 FNC1 mode the decoded text drops the brackets and ends the variable-length
            // (10) field with a GS character. The percent sign in the data comes through as a
            // literal character.
            var barcode = new Settings { Data = "(10)50%OFF(21)Order-no.42", EncodingMode = EncodingMode.Undefined, Fnc1Mode = Fnc1Mode.Gs1 };

            int[][] modules = new QRCodeEncoder(barcode).EncodeData();

            var bits = new BitMatrix(modules.Length);
            for (int x = 0; x < modules.Length; x++)
            {
                for (int y = 0; y < modules.Length; y++)
                {
                    if (modules[x][y] != 0)
                    {
                        bits[x, y] = true;
                    }
                }
            }

            Assert.Equal("1050%OFF\u001d21Order-no.42", new Decoder().decode(bits, null).Text);
        }

        private class Settings : IQRCodeBarcode
        {
            public string Data { get; set; }

            public SizeVersion SizeVersion { get; set; }

            public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; }

            public HeaderDisplayMode EciHeaderDisplayMode { get; set; }

            /// <summary>
            /// Defaults for settings the tests never set: ECI number 3 and an empty application
            /// indicator.
            /// </summary>
            public int EciNumber { get; set; } = 3;

            public Fnc1Mode Fnc1Mode { get; set; }

            public string ApplicationIndicator { get; set; } = string.Empty;

            public EncodingMode EncodingMode { get; set; }
        }
    }
}
