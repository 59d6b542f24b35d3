using System;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    internal class AI01392xParser : MainAIParser
    {
        private const int HeaderSize = 8;
        private const int LastDigitSize = 2;

        internal AI01392xParser(byte[] bits)
            : base(bits)
        {
        }

        internal override String ParseData()
        {
            // Fewer than 48 bits gives null.
            if (this.DataBits.Length < 48)
                return null;

            StringBuilder buf = new StringBuilder();

            EncodeCompressedGtin(buf, HeaderSize);

            // Two bits give the last prefix digit, 0..3. For example, bits 10 give "(3922)".
            int lastAIdigit = GeneralDecoder.ExtractNumericValueFromBitArray(48, LastDigitSize);
            buf.Append("(392" + lastAIdigit + ")");

            // The general-purpose field runs from bit 50.
            ParsedData decodedInformation = GeneralDecoder.DecodeGeneralPurposeField(48 + LastDigitSize, null);
            buf.Append(decodedInformation.NewString);

            return buf.ToString();
        }
    }
}
