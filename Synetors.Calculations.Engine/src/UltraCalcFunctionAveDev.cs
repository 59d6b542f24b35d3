/*
 * Computes the mean absolute deviation of the arguments popped from the number stack. Any error
 * argument becomes the result, and values that don't convert to double are skipped. The rest are
 * summed, then their absolute distances from the mean are averaged.
 */
using System;

namespace Synetors.Calculations.Engine
{
    #region UltraCalcFunctionAveDev

    internal class UltraCalcFunctionAveDev : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            double sum = 0.0;

            CalculationValue[] arguments = GetArguments(numberStack, argumentCount, true);
            System.Collections.Generic.List<double> numbers = new System.Collections.Generic.List<double>( arguments.Length );

            foreach( CalculationValue arg in arguments )
            {
                if( arg != null )
                {
                    // The first error argument ends evaluation at once, even if numbers came
                    // before it.
                    if (arg.IsError)
                        return new CalculationValue(arg.ToErrorValue());
                    else
                    {
                        double duble;

                        if( arg.ToDouble( out duble ) )
                        {
                            sum += duble;
                            // Each number is kept because the mean is only known after all are
                            // summed, and a second pass needs them.
                            numbers.Add(duble);
                        }
                    }
                }
            }

            // With no numeric values, for example only text or empty cells, the result is a #NUM!
            // error rather than a number.
            if( numbers.Count == 0 )
                return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

            double mean = sum/numbers.Count;

            double deviationSum = 0.0;

            for ( int i = 0; i < numbers.Count; i++ )
            {
                deviationSum += Math.Abs( numbers[i] - mean );
            }

            // For 2, 4 and 9 the mean is 5, and the deviations 3, 1 and 4 sum to 8, giving 8/3.
            return new CalculationValue( deviationSum/numbers.Count );
        }

        public override string Name
        {
            get
            {
                return "avedev";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return int.MaxValue;
            }
        }
    }

    #endregion // UltraCalcFunctionAveDev

} // namespace Synetors.Calculations.Engine
