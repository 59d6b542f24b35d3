using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the VAR function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns the variance of a set of values.</para>
	/// <para class="body">The number of parameters that can be specified will depend on the number of values you want to consider for the calculation - or you can specify a range for a parameter.</para>
	/// <para class="body">A minimum of 1 parameter must be specified.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionVar : BuiltInFunctionBase
	{
		#region UltraCalcFunctionVar

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for VAR.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// Sample variance is shared with the standard deviation function through the static
			// helper.
			return CalculateVariance(numberStack, argumentCount);
		}
		#endregion //Evaluate

		#region CanParameterBeEnumerable
		/// <summary>
		/// Indicates if the function can accept an enumerable as a specific argument to the function.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default this method will return false. This can be overriden at the function level to allow for an enumerable to be passed to a specific function argument.</para>
		/// </remarks>
		/// <param name="parameterIndex">The index of the parameter being tested.</param>
		/// <returns>True if the function can accept an enumerable for a particular parameter.</returns>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}
		#endregion //CanParameterBeEnumerable

		#region CalculateVariance

		/// <summary>
		/// Helper method used to calculate the variance given a set of inputs.
		/// </summary>
		/// <param name="numberStack">The stack containing the values.</param>
		/// <param name="argumentCount">The numbers of values on the stack.</param>
		/// <returns>The evaluation result.</returns>
		/// <exception cref="EvaluationException">Thrown if the evaluation fails.</exception>
		protected CalculationValue CalculateVariance( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// Arguments are collected into an array so the helper can make two passes over them.
			CalculationValue [] args = GetArguments(numberStack, argumentCount, true);
			return EvaluateHelper(args);
		}

        /// <summary>
        /// Two-pass sample variance: mean first, then squared deviations. Example: 2, 4, 4, 4, 5,
        /// 5, 7, 9 has mean 5, squared sum 32, result 32/7 = 4.571.
        /// </summary>
        internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
        {
            double sum = 0;

            int count = 0;
            double d;
            foreach (CalculationValue value in args)
            {
                // Null entries are skipped and not counted; any error or non-numeric value ends
                // the whole calculation.
                if (null != value)
                {
                    if (value.IsError)
                        return new CalculationValue(value.ToErrorValue());

                    else if (value.ToDouble(out d))
                    {
                        sum += d;
                        count++;
                    }
                    else
                        return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }
            }

            // No values gives the number error; a single value gives the divide error because the
            // n - 1 divisor would be zero.
            if (count == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            if (count == 1)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

            double average = sum / count;
            double sum2 = 0;

            // The second pass re-checks each value, so it must see the same list as the first
            // pass.
            foreach (CalculationValue value in args)
            {
                if (null != value)
                {
                    if (value.IsError)
                        return new CalculationValue(value.ToErrorValue());

                    else if (value.ToDouble(out d))
                    {
                        double difference = d - average;
                        sum2 += difference * difference;
                    }
                    else
                        return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }
            }

            // Divides by count - 1, the sample rather than population form.
            double result = sum2 / ((double)count - 1);
            return new CalculationValue(result);
        }
        #endregion //CalculateVariance

        #region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string	Name	{ get { return "var"; } }
		#endregion Name

		#region MinArgs

		/// <summary>
		/// Returns the minimum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the minimum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MinArgs { get { return 1; } }
		#endregion MinArgs

		#region MaxArgs

		/// <summary>
		/// Returns the maximum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the maximum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MaxArgs { get { return Int32.MaxValue; } }
		#endregion MaxArgs

		#endregion //UltraCalcFunctionVar
	}
}
