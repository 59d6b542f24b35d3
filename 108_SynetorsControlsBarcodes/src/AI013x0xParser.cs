using System;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    internal abstract class AI013x0xParser : AI01weightParser
    {
        private const int HeaderSize = 5;
        private const int WeightSize = 15;

        internal AI013x0xParser(byte[] bits)
            : base(bits)
        {
        }

        internal override String ParseData()
        {
            // Exactly 60 bits, or null.
            if (this.DataBits.Length != 60)
                return null;

            StringBuilder buf = new StringBuilder();

            EncodeCompressedGtin(buf, HeaderSize);

            // The 15 weight bits start at 45 and end at bit 60, matching the length check.
            EncodeCompressedWeight(buf, 45, WeightSize);

            return buf.ToString();
        }
    }
}
