/*
 * Supplies base 16 and the hex range constants to UltraCalcFunctionDec2XBase, so 255 becomes "FF"
 * and -1 becomes the full-width "FFFFFFFFFF".
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDec2Hex : UltraCalcFunctionDec2XBase
    {
        public override string Name
        {
            get { return "dec2hex"; }
        }

        protected internal override long MinNumber
        {
            get { return MinNumberHex; }
        }

        protected internal override long MaxNumber
        {
            get { return MaxNumberHex; }
        }

        protected internal override int NumberSystem
        {
            get { return 16; }
        }
    }
}
