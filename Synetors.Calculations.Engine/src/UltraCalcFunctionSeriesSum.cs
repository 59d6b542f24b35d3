/*
 * Sums a power series in which each coefficient is multiplied by x raised to a power. The power
 * starts at the second argument and grows by the third argument for each later term. For example,
 * with x 2, start 1, step 2 and coefficients 1 and 1, the sum is 2^1 + 2^3 = 10. An error in any
 * argument or coefficient is returned at once.
 */
using System;

namespace Synetors.Calculations.Engine
{
    
    internal class UltraCalcFunctionSeriesSum : BuiltInFunctionBase
    {		
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // Since MinArgs and MaxArgs are both 4, argumentCount - 3 is 1, so only the last
            // argument, the coefficient set, is taken and expanded.
            CalculationValue[] coefficentValues = GetArguments(numberStack, argumentCount - 3, true);
            
            Array.Reverse(coefficentValues);

            // The remaining three values are popped top down: the third argument goes into n0 as
            // the step, the second into m as the starting power, and the first into x as the base.
            CalculationValue n0Value = numberStack.Pop();
            if (n0Value.IsError)
                return new CalculationValue(n0Value.ToErrorValue());
            int n0 = n0Value.ToInt();

            CalculationValue xValue = numberStack.Pop();
            if (xValue.IsError)
                return new CalculationValue(xValue.ToErrorValue());
            int m = xValue.ToInt();

            CalculationValue mValue = numberStack.Pop();
            if (mValue.IsError)
                return new CalculationValue(mValue.ToErrorValue());
            double x = mValue.ToDouble();


            // The first coefficient in the reversed array gets power m, and each later one gets n0
            // more.
            int currentPower = m;
            double sum = 0;
            foreach (CalculationValue coefficentValue in coefficentValues)
            {
                if (coefficentValue.IsError)
                    return new CalculationValue(coefficentValue.ToErrorValue());

                double coefficent = coefficentValue.ToDouble();
                double result = coefficent * Math.Pow(x, currentPower);

                sum += result;

                currentPower += n0;
            }

            return new CalculationValue(sum);
        }

        /// <summary>
        /// Only the coefficient set at index 3 may be a range.
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return parameterIndex == 3;
        }


        public override string Name
        {
            get { return "seriessum"; }
        }


        public override int MinArgs
        {
            get { return 4; }
            
        }


        public override int MaxArgs
        {
            get { return 4; }
        }
    }
}
