/*
 * Converts base-16 text to base-2 text. The input is read with the hex range, so ten-digit values
 * above the hex maximum wrap to negatives, and the result must then fit -512..511 before it is
 * written in binary. "1FF" gives "111111111", "200" (512) gives #NUM, and "FFFFFFFE00" reads as
 * -512 and gives "1000000000".
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionHex2Bin : UltraCalcFunctionXBase2XBase
    {
        public override string Name
        {
            get { return "hex2bin"; }
        }

        protected internal override long OriginalMinNumber
        {
            get { return UltraCalcFunctionDec2XBase.MinNumberHex; }
        }

        protected internal override long OriginalMaxNumber
        {
            get { return UltraCalcFunctionDec2XBase.MaxNumberHex; }
        }

        protected internal override long NewMinNumber
        {
            get { return UltraCalcFunctionDec2XBase.MinNumberBin; }
        }

        protected internal override long NewMaxNumber
        {
            get { return UltraCalcFunctionDec2XBase.MaxNumberBin; }
        }

        protected internal override int OriginalNumberSystem
        {
            get { return 16; }
        }

        protected internal override int NewNumberSystem
        {
            get { return 2; }
        }

        protected internal override long MaxLength
        {
            get { return 10; }
        }
    }
}
