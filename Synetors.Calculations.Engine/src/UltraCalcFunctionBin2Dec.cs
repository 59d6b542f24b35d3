/*
 * Plugs base 2, a ten-character input limit and the range -512 to 511 into
 * UltraCalcFunctionXBase2Dec, whose parser turns inputs above 511 into negatives, so "1111111111"
 * (1023) gives -1.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionBin2Dec : UltraCalcFunctionXBase2Dec
    {
        public override string Name
        {
            get { return "bin2dec"; }
        }

        protected internal override long MinNumber
        {
            get { return -512; }
        }

        protected internal override long MaxNumber
        {
            get { return 511; }
        }

        protected internal override int NumberSystem
        {
            get { return 2; }
        }

        protected internal override long MaxLength
        {
            get  { return 10; }
        }
    }
}
