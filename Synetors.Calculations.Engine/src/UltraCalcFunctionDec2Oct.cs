/*
 * Supplies base 8 and the octal range constants to UltraCalcFunctionDec2XBase, so 8 becomes "10"
 * and -1 becomes the full-width "7777777777".
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDec2Oct : UltraCalcFunctionDec2XBase
    {
        public override string Name
        {
            get { return "dec2oct"; }
        }

        protected internal override long MinNumber
        {
            get { return MinNumberOct; }
        }

        protected internal override long MaxNumber
        {
            get { return MaxNumberOct; }
        }

        protected internal override int NumberSystem
        {
            get { return 8; }
        }
    }
}
