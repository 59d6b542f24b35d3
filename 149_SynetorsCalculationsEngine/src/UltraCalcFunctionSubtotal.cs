using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionSubtotal : BuiltInFunctionBase
	{
	    #region Public Methods

		#region CanParameterBeEnumerable

		/// <summary>
		/// Determines if a parameter's value can be an enumerable list of values passed directly 
		/// to the function instead of an evaluated single value. This allows the function to be 
		/// called with parameter that might otherwise not be valid as single values, such as an 
		/// array of values or a complex reverence to the datasource (where each member is also 
		/// an arry of values). The function will be called once for each value in the corrisponding 
		/// enumerable parameters that are marked be this method.
		/// </summary>
		/// <param name="parameterIndex">Zero based index of the parameter in question</param>
		/// <returns>Returns true if the value for the specified parameters can be an enumerable list of values.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Thrown if the parameterIndex is less than 0 or greater than or equal to MaxArgs.</exception>
		/// <seealso cref="CalculationManager.DetermineIfReferencesAreSingleValues"/>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			// The function number, parameter 0, must be a single value; every later parameter may
			// be a list or reference.
			return 1 <= parameterIndex;
		}

		#endregion //CanParameterBeEnumerable

		#endregion //Public Methods	
    
		#region Overridden Methods

		#region Evaluate

		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// Holds every argument after the function number, popped from the end so that index
			// order matches argument order.
			CalculationValue[] argValues = new CalculationValue[argumentCount - 1];

			for (int i = argValues.Length - 1; 0 <= i; i--)
			{
				CalculationValue v = numberStack.Pop();
				// An error in any argument is returned at once, before the function number is
				// read.
				if (v.IsError)
					return v;

				argValues[i] = v;
			}

			CalculationValue fn = numberStack.Pop();
			if (fn.IsError)
				return fn;

			double fnD;
			if (!fn.ToDouble(out fnD))
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
			// Fractions are dropped, so 9.7 acts as 9.
			int fnInt = (int)fnD;
			// Numbers 101 to 110 are treated like 1 to 10; here both give the same result.
			if (fnInt > 100)
				fnInt -= 100;

			List<CalculationValue> list = new List<CalculationValue>();

			for (int i = 0; i < argValues.Length; ++i)
			{
				// Flattens each argument into one list before a single helper is run over all of
				// them.
				GetArguments(list, argValues[i], false);
			}
			
			switch (fnInt)
			{
				case 1:
					return UltraCalcFunctionAverage.EvaluateHelper(list);

				case 2:
					return UltraCalcFunctionCount.EvaluateHelper(list);

				case 3:
					return UltraCalcFunctionCountA.EvaluateHelper(list);

				case 4:
					return UltraCalcFunctionMax.EvaluateHelper(list);

				case 5:
					return UltraCalcFunctionMin.EvaluateHelper(list);

				case 6:
					return UltraCalcFunctionProduct.EvaluateHelper(list);

				case 7:
					return UltraCalcFunctionStdev.EvaluateHelper(list);

				case 9:
					return UltraCalcFunctionSum.EvaluateHelper(list);

				case 10:
					return UltraCalcFunctionVar.EvaluateHelper(list);

				// 8, 11 and any other number fall through to #VALUE!.
				default:
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
			}
		}

		#endregion //Evaluate

		#endregion //Overridden Methods

		#region Base Class Overrides

		/// <summary>
		/// Gets the name of this function as it would appear in a calculation reference.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				return "subtotal";
			}
		}

		/// <summary>
		/// Gets the minimum number of arguments/parameters that this function accepts.
		/// </summary>
		/// <value></value>
		public override int MinArgs 
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Gets the maximum number of arguments/parameters that this function accepts.
		/// </summary>
		/// <value></value>
		public override int MaxArgs
		{
			get 
			{ 
				return int.MaxValue;
			}
		}

		#endregion //Base Class Overrides
	}
}
