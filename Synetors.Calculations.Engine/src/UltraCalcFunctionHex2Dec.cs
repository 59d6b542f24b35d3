/*
 * Plugs base 16, a ten-character limit and the hex range into UltraCalcFunctionXBase2Dec, so "FF"
 * gives 255 and "FFFFFFFFFF" wraps to -1.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionHex2Dec : UltraCalcFunctionXBase2Dec
    {
        public override string Name
        {
            get { return "hex2dec"; }
        }

        protected internal override long MinNumber
        {
            get { return -549755813888; }
        }

        protected internal override long MaxNumber
        {
            get { return 549755813887; }
        }

        protected internal override int NumberSystem
        {
            get { return 16; }
        }

        protected internal override long MaxLength
        {
            get { return 10; }
        }
    }
}
