/*
 * Repeats a text a given number of times. Errors in the text are reported before errors in the
 * count. A negative count gives a Value error. A zero count or empty text gives an empty string,
 * and a result over 32767 characters gives a Value error.
 */
using System.Text;

namespace Synetors.Calculations.Engine
{
    
    internal class UltraCalcFunctionRept : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue timesValue = numberStack.Pop();
            CalculationValue firstValue = numberStack.Pop();

            if (firstValue.IsError)
                return new CalculationValue(firstValue.ToErrorValue());
            if (timesValue.IsError)
                return new CalculationValue(timesValue.ToErrorValue());

            int times = timesValue.ToInt32();
            if (times < 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            string first = firstValue.ToString();
            if (times == 0 || string.IsNullOrEmpty(first))
                return new CalculationValue(string.Empty);

            // The multiplication is done in long so that a large count cannot overflow int before
            // the limit check; for example, 10 characters times 5000 is 50000, which is over the
            // limit.
            long lengthResult = (long)first.Length * times;

            if (32767 < lengthResult)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // The capacity is exact because the final length is already known.
            StringBuilder result = new StringBuilder((int)lengthResult);
            for (int i = 0; i < times; i++)
                result.Append(first);
            return new CalculationValue(result.ToString());
        }

        public override string Name
        {
            get { return "rept"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }
    }
}
