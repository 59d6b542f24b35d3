using System.Text;


namespace Synetors.Controls.Barcodes
{
    internal abstract class AI01weightParser : MainAIParser
    {
        internal AI01weightParser(byte[] bits)
            : base(bits)
        {
        }

        protected void EncodeCompressedWeight(StringBuilder data, int currentPos, int weightSize)
        {
            int originalWeightNumeric = GeneralDecoder.ExtractNumericValueFromBitArray(currentPos, weightSize);
            // Receives the raw value before CheckWeight, so a subclass can choose the prefix from
            // it.
            this.AddWeightCode(data, originalWeightNumeric);

            int weightNumeric = this.CheckWeight(originalWeightNumeric);
            int currentDivisor = 100000;
            // Pads to six digits: one '0' for each divisor from 100000 to 10 that exceeds the
            // value. For example, 4520 gives "004520", and 0 gives "000000".
            for (int i = 0; i < 5; ++i)
            {
                if (weightNumeric / currentDivisor == 0)
                {
                    data.Append('0');
                }
                currentDivisor /= 10;
            }
            data.Append(weightNumeric);
        }

        protected abstract void AddWeightCode(StringBuilder data, int weight);

        protected abstract int CheckWeight(int weight);
    }
}
