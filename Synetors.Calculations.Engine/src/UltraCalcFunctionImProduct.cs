/*
 * Spreadsheet function improduct: multiplies one or more complex numbers and returns the product
 * as complex-number text. It collects every argument, walks them from first to last, and stops at
 * the first error value, which it returns. Text that does not parse and a suffix differing from
 * the first argument's both give #NUM. The running product starts as the first parsed number and
 * is multiplied by each following one.
 */
using System;
using System.Linq;

namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImProduct : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue[] arguments = this.GetArguments(numberStack, argumentCount, true);

            // The arguments are reversed so they are processed first argument first.
            Array.Reverse(arguments);

            // result stays null until the first argument has been parsed.
            UltraCalcFunctionComplex.ComplexNumber result = null;
            string complexNumberSuffix = null;

            foreach (CalculationValue argument in arguments)
            {
                if (argument.IsError)
                {
                    return new CalculationValue(argument.ToErrorValue());
                }

                string complexNumberString = argument.ToString();

                UltraCalcFunctionComplex.ComplexNumber currentComplexNumber = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, complexNumberString);
                if ( currentComplexNumber.IsValid == false )
                {
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }

                // The first argument fixes the suffix, so ("1+i", "2+j") gives #NUM.
                if (complexNumberSuffix == null)
                {
                    complexNumberSuffix = currentComplexNumber.Suffix;
                }
                else if (currentComplexNumber.Suffix != complexNumberSuffix)
                {
                    // All complext numbers have to have the same suffix for the formulas to work
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }

                if (result == null)
                {
                    result = currentComplexNumber;
                }
                else
                {
                    // For example, ("1+2i", "3+4i") gives -5+10i.
                    result *= currentComplexNumber;
                }
            }

            // Catches a product that overflowed to an infinite or NaN part.
            if ( result.IsValid == false )
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(result.ToString());
        }

        /// <summary>
        /// Every parameter position accepts enumerable input, which matches the unbounded argument
        /// count.
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        public override string Name
        {
            get { return "improduct"; }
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
