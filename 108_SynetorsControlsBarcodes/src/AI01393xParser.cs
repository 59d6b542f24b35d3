using System;
using System.Text;


namespace Synetors.Controls.Barcodes
{
    internal class AI01393xParser : MainAIParser
    {
        private const int HeaderSize = 8;
        private const int LastDigitSize = 2;
        private const int FirstThreeDigitsSize = 10;

        public AI01393xParser(byte[] bits)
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

            int lastAIdigit =
               GeneralDecoder.ExtractNumericValueFromBitArray(48, LastDigitSize);
            buf.Append("(393" + lastAIdigit + ")");

            // Ten bits from 50, written with at least three digits. For example, 7 gives "007" and
            // 45 gives "045".
            int firstThreeDigits =
               GeneralDecoder.ExtractNumericValueFromBitArray(48 + LastDigitSize, FirstThreeDigitsSize);
            if (firstThreeDigits / 100 == 0)
            {
                buf.Append('0');
            }
            if (firstThreeDigits / 10 == 0)
            {
                buf.Append('0');
            }
            buf.Append(firstThreeDigits);

            ParsedData generalInformation =
               GeneralDecoder.DecodeGeneralPurposeField(48 + LastDigitSize + FirstThreeDigitsSize, null);
            buf.Append(generalInformation.NewString);

            return buf.ToString();
        }
    }
}
