using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the MEDIAN function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns the median value of a set of values.</para>
	/// <para class="body">The number of parameters that can be specified will depend on the number of values you want to consider for the calculation - or you can specify a range for a parameter.</para>
	/// <para class="body">A minimum of 1 parameter must be specified.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionMedian : BuiltInFunctionBase
	{
		#region UltraCalcFunctionMedian

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for MEDIAN.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			List<double>  values = new List<double>();
			// Values from all arguments and ranges are gathered; on failure the helper is expected
			// to leave the error value on the stack, which is returned as is.
			if (!PopArrayList(numberStack, argumentCount, values, true, true))
				return numberStack.Pop();

			// Sorting is required because the median is read by position.
			values.Sort();			
			
			// Arguments with no numeric values yield the number error.
			if (values.Count == 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			double result;
			// Odd count takes the middle element; even count averages the two middle ones.
			// Example: 1,2,3,4 gives 2.5.
			int middle = values.Count / 2;
			if ( values.Count % 2 == 1 )
			{
				result = values[middle];
			}
			else
			{
				double d1 = values[middle - 1];
				double d2 = values[middle];
				result = (d1 + d2) / 2;
			}

			return new CalculationValue(result);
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
			// Every argument may be a range.
			return true;
		}
		#endregion //CanParameterBeEnumerable

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string	Name	{ get { return "median"; } }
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

		#endregion //UltraCalcFunctionMedian
	}
}
