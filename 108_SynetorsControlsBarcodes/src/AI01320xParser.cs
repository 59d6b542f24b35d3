using System.Text;
using System.Linq;

namespace Synetors.Controls.Barcodes
{
    internal class AI01320xParser : AI013x0xParser
    {
        public AI01320xParser(byte[] bits)
            : base(bits)
        {
        }

        protected override void AddWeightCode(StringBuilder buf, int weight)
        {
            // Values below 10000 get 3202; larger ones get 3203.
            buf.Append(weight < 10000 ? "(3202)" : "(3203)");
        }

        protected override int CheckWeight(int weight)
        {
            // Drops 10000 from larger values. For example, 12345 gives "(3203)002345".
            return weight < 10000 ? weight : (weight - 10000);
        }
    }
}
