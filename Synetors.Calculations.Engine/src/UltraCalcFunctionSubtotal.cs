/*
 * Applies one of eleven aggregate functions, chosen by a numeric first argument, to all the values
 * in the remaining arguments. Codes above 100 are reduced by 100, so 109 and 9 both sum. The
 * arguments are flattened into one list and passed to the same EvaluateHelper methods that the
 * standalone functions use. A top-level error argument is returned before the function code is
 * read, and an unknown code gives a Value error.
 */
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    
    internal class UltraCalcFunctionSubtotal : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The range arguments are popped top down and stored from the end, which keeps them in
            // argument order.
            CalculationValue[] ranges = new CalculationValue[argumentCount - 1];
            for (int i = ranges.Length - 1; i >= 0; i--)
            {
                CalculationValue argument = numberStack.Pop();
                if (argument.IsError)
                    return argument;
                ranges[i] = argument;
            }

            CalculationValue functionToPerval = numberStack.Pop();
            if (functionToPerval.IsError)
                return functionToPerval;


            if (!functionToPerval.ToDouble(out double functDouble))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // The cast drops the fraction, so 9.7 becomes 9 and 101.5 becomes 101, which maps to
            // 1.
            int functionsToPerval = (int)functDouble;

            // The test is strictly greater than 100, so 100 itself stays 100 and falls to the
            // default error, while 111 becomes 11.
            if (functionsToPerval > 100)
                functionsToPerval = functionsToPerval - 100;


            List<CalculationValue> values = new List<CalculationValue>();
            // Every range adds its values to one shared list, so all ranges are aggregated as one
            // set.
            for (int i = 0; i < ranges.Length; i++)
                CalculationFunction.GetArguments(values, ranges[i], false);


            switch (functionsToPerval)
            {
                case 1:
                    return UltraCalcFunctionAverage.EvaluateHelper(values);
                case 2:
                    return UltraCalcFunctionCount.EvaluateHelper(values);
                case 3:
                    return UltraCalcFunctionCountA.EvaluateHelper(values);
                case 4:
                    return UltraCalcFunctionMax.EvaluateHelper(values);
                case 5:
                    return UltraCalcFunctionMin.EvaluateHelper(values);
                case 6:
                    return UltraCalcFunctionProduct.EvaluateHelper(values);
                // Codes 7 and 8 differ only in the flag passed to the Stdev helper, and codes 10
                // and 11 do the same for the Var helper.
                case 7:
                    return UltraCalcFunctionStdev.EvaluateHelper(values,true );
                case 8:
                    return UltraCalcFunctionStdev.EvaluateHelper(values, false);
                case 9:
                    return UltraCalcFunctionSum.EvaluateHelper(values);
                case 10:
                    return UltraCalcFunctionVar.EvaluateHelper(values, true);
                case 11:
                    return UltraCalcFunctionVar.EvaluateHelper(values, false);
                default:
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }
        }


        /// <summary>
        /// Index 0, the function code, must be a single value; every later parameter may be a
        /// range.
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
       {
            return 1 <= parameterIndex;
        }


        public override string Name
        {
            get { return "subtotal"; }
        }


        public override int MinArgs
        {
            get { return 2; }
        }

     
        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }
    }

}
