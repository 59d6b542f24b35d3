/*
 * Converts base-8 text to base-2 text. The input is read with the octal range, and the value must
 * then fit -512..511: "777" gives "111111111" and "1000" (512) gives #NUM. "7777777000" wraps to
 * -512 and gives "1000000000".
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionOct2Bin : UltraCalcFunctionXBase2XBase
    {
        public override string Name
        {
            get { return "oct2bin"; }
        }

        protected internal override long OriginalMinNumber
        {
            get { return UltraCalcFunctionDec2XBase.MinNumberOct; }
        }

        protected internal override long OriginalMaxNumber
        {
            get { return UltraCalcFunctionDec2XBase.MaxNumberOct; }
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
            get { return 8; }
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
