/*
 * Counts the arguments whose value is not null. Every parameter may be a range, and GetArguments
 * expands ranges into single values first. EvaluateHelper is static so that other functions can
 * reuse it; subtotal does so for its code 3.
 */
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    
    internal class UltraCalcFunctionCountA : BuiltInFunctionBase
    {

        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            return EvaluateHelper(GetArguments(numberStack, argumentCount, true));
        }


        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
        {
            int nonEmptyCount = 0;
            foreach (CalculationValue arg in args)
            {
                // Only IsNull decides here, so any value that is not null adds one, whatever its
                // type.
                if (!arg.IsNull)
                {
                    nonEmptyCount++;
                }
            }
            return new CalculationValue(nonEmptyCount);
        }


        public override string Name
        {
            get { return "counta"; }
        }


        public override int MinArgs
        {
            get { return 1; }
        }


        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

    }

}
