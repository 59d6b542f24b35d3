using System.Text;


namespace Synetors.Controls.Barcodes
{
    internal class AI013103Parser : AI013x0xParser
    {
        internal AI013103Parser(byte[] bits)
            : base(bits)
        {
        }

        protected override void AddWeightCode(StringBuilder buf, int weight)
        {
            // The prefix is fixed, and the weight is written unchanged. For example, 4520 gives
            // "(3103)004520".
            buf.Append("(3103)");
        }

        protected override int CheckWeight(int weight)
        {
            return weight;
        }
    }
}
