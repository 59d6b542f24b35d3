using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the STDEV function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns the standard deviation of a set of values.</para>
	/// <para class="body">The number of parameters that can be specified will depend on the number of values you want to consider for the calculation - or you can specify a range for a parameter.</para>
	/// <para class="body">A minimum of 1 parameter must be specified.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionStdev : UltraCalcFunctionVar
	{
		#region UltraCalcFunctionStdev

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for STDEV.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// Arguments are gathered the same way as the variance function so both treat nulls and
			// errors alike.
			CalculationValue[] args = GetArguments(numberStack, argumentCount, true);
			return EvaluateHelper(args);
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
			return true;		// we use the enumerable logic in the base class
		}
		#endregion //CanParameterBeEnumerable

		#region EvaluateHelper

		/// <summary>
		/// Standard deviation is the square root of the sample variance, and any variance error
		/// passes through unchanged. Example: variance 4.571 gives 2.138.
		/// </summary>
		internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
        {
            CalculationValue varCalc = UltraCalcFunctionVar.EvaluateHelper(args);

            if (varCalc.IsError)
                return varCalc;

            double d;
            if (false == varCalc.ToDouble(out d))
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(Math.Sqrt(d));
        }
		#endregion //EvaluateHelper

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string	Name	{ get { return "stdev"; } }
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

		#endregion //UltraCalcFunctionStdev
	}
}
