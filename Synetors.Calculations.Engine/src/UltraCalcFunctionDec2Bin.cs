/*
 * Supplies base 2 and the binary range constants to UltraCalcFunctionDec2XBase: decimal inputs
 * outside -512 to 511 give #NUM, and -1 becomes "1111111111".
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDec2Bin : UltraCalcFunctionDec2XBase
    {
        public override string Name
        {
            get { return "dec2bin"; }
        }

        protected internal override long MinNumber
        {
            get { return MinNumberBin; }
        }

        protected internal override long MaxNumber
        {
            get { return MaxNumberBin; }
        }

        protected internal override int NumberSystem
        {
            get { return 2; }
        }
    }
}
