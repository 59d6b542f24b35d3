using System;


namespace Synetors.Controls.Barcodes
{
    internal abstract class AbstractExpandedParser
    {
        protected AbstractExpandedParser(byte[] bits)
        {
            this.DataBits = bits;
            this.GeneralDecoder = new GeneralParser(bits);
        }

        protected byte[] DataBits { get; set; }

        protected GeneralParser GeneralDecoder { get; set; }

        internal abstract String ParseData();

        /// <summary>
        /// Needs at least three bits. Bit 0 is never examined.
        /// </summary>
        internal static AbstractExpandedParser GetParser(byte[] dataBits)
        {
            if (dataBits[1] != 0)
                return new AI01MoreParser(dataBits);

            if (dataBits[2] == 0)
                return new AnyAIParser(dataBits);

            // Reaching here means bit 1 is 0 and bit 2 is nonzero. The three fields then begin
            // 010, 0110 and 0111, so no code can match more than one switch.
            switch (GeneralParser.ExtractNumericValueFromBitArray(dataBits, 1, 4))
            {
                case 0x04:
                    return new AI013103Parser(dataBits);
                case 0x05:
                    return new AI01320xParser(dataBits);
            }

            switch (GeneralParser.ExtractNumericValueFromBitArray(dataBits, 1, 5))
            {
                case 0x0c:
                    return new AI01392xParser(dataBits);
                case 0x0d:
                    return new AI01393xParser(dataBits);
            }

            switch (GeneralParser.ExtractNumericValueFromBitArray(dataBits, 1, 7))
            {
                // The lowest bit picks 310 or 320; the next two bits pick 11, 13, 15 or 17.
                case 0x38:
                    return new AI013x0x1xParser(dataBits, "310", "11");
                case 0x39:
                    return new AI013x0x1xParser(dataBits, "320", "11");
                case 0x3a:
                    return new AI013x0x1xParser(dataBits, "310", "13");
                case 0x3b:
                    return new AI013x0x1xParser(dataBits, "320", "13");
                case 0x3c:
                    return new AI013x0x1xParser(dataBits, "310", "15");
                case 0x3d:
                    return new AI013x0x1xParser(dataBits, "320", "15");
                case 0x3e:
                    return new AI013x0x1xParser(dataBits, "310", "17");
                case 0x3f:
                    return new AI013x0x1xParser(dataBits, "320", "17");
            }

            // Any other pattern throws instead of returning null.
            throw new ArgumentException("unknown decoder: " + dataBits);
        }
    }
}
