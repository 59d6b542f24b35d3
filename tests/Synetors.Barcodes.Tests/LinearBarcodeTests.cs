/*
 * Round-trips linear symbologies. Each test turns data into element widths with the library's
 * tables and encoders and renders them through Bars. It then hands the result to a decoder:
 * ZXing's Code 128 reader on a BitArray row, or the library's own EAN, UPC and Interleaved 2 of 5
 * decoders on grey pixels. Cases expecting empty results cover a bad check digit and values the
 * encoder rejects.
 */
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Barcodes;
using Xunit;
using ZXing.Common;
using ZXing.OneD;

namespace Synetors.Barcodes.Tests
{
    public class LinearBarcodeTests
    {
        [Theory]
        [InlineData("Code 128, set B and 123456 in C", Code128CodeType.Standard, "Code 128, set B and 123456 in C")]
        [InlineData("(01)09501101530008(10)AB12(21)77", Code128CodeType.Ucc, "]C1010950110153000810AB12\u001d2177")]
        public void S114_EncodesCode128ThatAReaderDecodesBack(string data, Code128CodeType type, string decoded)
        {
            // VerifyUccValue's output feeds ConvertCode, and the check digit is appended as one
            // more value. Each value is then looked up in the width table and the stop pattern is
            // added last.
            string verified = Code128Encoder.VerifyUccValue(data, type);
            string values = Code128Encoder.ConvertCode(verified, type == Code128CodeType.Ucc);
            values += Code128Algorithm.GenerateCheckDigit(values);
            var widths = values.SelectMany(v => Code128Algorithm.Code128Chars[v]).Concat(Code128Algorithm.StopChar);

            // A ten-module quiet zone sits on each side. Only bar modules are then copied into the
            // ZXing row, whose bits start cleared.
            bool[] modules = Bars.Modules(widths, 10);
            var row = new BitArray(modules.Length);
            for (int i = 0; i < modules.Length; i++)
            {
                if (modules[i])
                {
                    row[i] = true;
                }
            }

            // With ASSUME_GS1 the reader prefixes ]C1 and ends variable-length fields with the GS
            // character U+001D, as the second expected string shows.
            var hints = new Dictionary<ZXing.DecodeHintType, object> { { ZXing.DecodeHintType.ASSUME_GS1, true } };
            Assert.Equal(decoded, new Code128Reader().decodeRow(0, row, hints).Text);
        }

        [Fact]
        public void S114_ShowsGs1DataWithApplicationIdentifiersInBrackets()
        {
            string verified = Code128Encoder.VerifyUccValue("(01)09501101530008(10)AB12(21)77", Code128CodeType.Ucc);

            Assert.Equal("(01)09501101530008(10)AB12(21)77", Code128Encoder.GetHumanReadableUccEan(verified));
            // A GTIN one digit short of the 14 used in the first call makes VerifyUccValue return
            // an empty string.
            Assert.Equal(string.Empty, Code128Encoder.VerifyUccValue("(01)0950110153000(10)AB12", Code128CodeType.Ucc));
        }

        [Theory]
        [InlineData("4006381333931", "4006381333931")]
        [InlineData("4006381333932", "")]
        public void S115_EncodesEan13AndDecodesItBackCheckingTheCheckDigit(string digits, string decoded)
        {
            // The first digit is not drawn as bars. It selects the parity pattern that decides,
            // for each of the six left digits, whether its bars are used as given or reversed.
            byte[] parity = EanUpcAlgorithm.Parity13[digits[0]];
            var widths = new List<byte>(EanUpcAlgorithm.FinderPattern);
            for (int i = 1; i <= 6; i++)
            {
                byte[] bars = EanUpcEncoder.GetUpcBars(digits[i]);
                widths.AddRange(parity[i - 1] == 0 ? bars : bars.Reverse());
            }

            widths.AddRange(EanUpcAlgorithm.MiddlePattern);
            for (int i = 7; i <= 12; i++)
            {
                widths.AddRange(EanUpcEncoder.GetUpcBars(digits[i]));
            }

            widths.AddRange(EanUpcAlgorithm.FinderPattern);

            // The second case differs only in its last digit, so a failed check digit leaves the
            // decoder's output, and the concatenation, empty.
            Assert.Equal(decoded, string.Concat(new Ean13Decoder().Decode(Bars.Pixels(widths, 3))));
        }

        [Theory]
        [InlineData("012345000058", "01234558")]
        [InlineData("012300000064", "01230634")]
        [InlineData("010000000052", "01000502")]
        [InlineData("112345000058", "")]
        [InlineData("012345678905", "")]
        public void S115_CompressesGtin12ToUpcE(string gtin, string upcE)
        {
            // The three valid GTIN-12 values compress to 8-digit UPC-E strings; the last two cases
            // are expected to give an empty string.
            Assert.Equal(upcE, EanUpcEncoder.EncodeGtin12ToUpcECode(gtin));
        }

        [Fact]
        public void S120_DecodesEan8AndUpcAScanlines()
        {
            var ean8 = Symbol("9638", "5074");
            var upcA = Symbol("036000", "291452");

            Assert.Equal(new[] { "96385074" }, new Ean8Decoder().Decode(Bars.Pixels(ean8, 3)));
            Assert.Equal(new[] { "036000291452" }, new UpcADecoder().Decode(Bars.Pixels(upcA, 3)));
        }

        [Fact]
        public void S120_DecodesInterleaved2Of5Scanline()
        {
            var widths = new List<byte>(Interleaved2Of5Algorithm.StartPattern);
            string digits = "12345670";
            // Digits are taken in pairs: the first of each pair is drawn in the five bars and the
            // second in the five interleaved spaces.
            for (int i = 0; i < digits.Length; i += 2)
            {
                byte[] bars = Interleaved2Of5Algorithm.I25Chars[digits[i] - '0'];
                byte[] spaces = Interleaved2Of5Algorithm.I25Chars[digits[i + 1] - '0'];
                for (int j = 0; j < 5; j++)
                {
                    widths.Add(bars[j]);
                    widths.Add(spaces[j]);
                }
            }

            widths.AddRange(Interleaved2Of5Algorithm.StopPattern);
            // A table width of 2 means wide and any other value narrow. At one pixel per module,
            // wide renders as 5 pixels and narrow as 2, a 2.5 ratio.
            var wide = widths.Select(w => w == 2 ? (byte)5 : (byte)2);

            Assert.Equal(new[] { digits }, new Interleaved2Of5Decoder().Decode(Bars.Pixels(wide, 1)));
        }

        /// <summary>
        /// Builds symbols whose left digits all use GetUpcBars unchanged, unlike the EAN-13 path
        /// above that applies a parity pattern. The string lengths set the size: four digits per
        /// half for EAN-8 and six for UPC-A.
        /// </summary>
        private static List<byte> Symbol(string left, string right)
        {
            var widths = new List<byte>(EanUpcAlgorithm.FinderPattern);
            widths.AddRange(left.SelectMany(EanUpcEncoder.GetUpcBars));
            widths.AddRange(EanUpcAlgorithm.MiddlePattern);
            widths.AddRange(right.SelectMany(EanUpcEncoder.GetUpcBars));
            widths.AddRange(EanUpcAlgorithm.FinderPattern);
            return widths;
        }
    }
}
