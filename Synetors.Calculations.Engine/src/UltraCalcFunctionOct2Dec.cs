/*
 * Plugs base 8, a ten-character limit and the octal range into UltraCalcFunctionXBase2Dec, so "17"
 * gives 15 and "7777777777" wraps to -1.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionOct2Dec : UltraCalcFunctionXBase2Dec
    {
        public override string Name
        {
            get { return "oct2dec"; }
        }

        protected internal override long MinNumber
        {
            get { return -536870912; }
        }

        protected internal override long MaxNumber
        {
            get { return 536870911; }
        }

        protected internal override int NumberSystem
        {
            get { return 8; }
        }

        protected internal override long MaxLength
        {
            get { return 10; }
        }
    }
}
