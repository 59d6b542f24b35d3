using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionCountA : BuiltInFunctionBase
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
			// Every parameter may be a list or reference so that whole ranges are counted.
			return true;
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
			CalculationValue[] arguments = this.GetArguments(numberStack, argumentCount, true);
			return EvaluateHelper(arguments);
		}

		#endregion //Evaluate

		#endregion //Overridden Methods	
    
        #region Static Methods

        /// <summary>
        /// Counts every value that is not null, including errors, text and booleans; an empty list
        /// gives 0.
        /// </summary>
        internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
		{
			int count = 0;

			foreach (CalculationValue v in args)
			{
				// Having a count of values that is not null seems to be what Excel
				// does, as opposed to separating out values that are numbers and
				// values that are not numbers
				//
				if (!v.IsNull)
				{
					count++;
				}
			}

			return new CalculationValue(count);
		}

        #endregion //Static Methods

        #region Base Class Overrides

        #region Name

        /// <summary>
		/// Gets the name of this function as it would appear in a calculation reference.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				return "counta";
			}
		}

		#endregion //Name

		#region MinArgs

		/// <summary>
		/// Gets the minimum number of arguments/parameters that this function accepts.
		/// </summary>
		/// <value></value>
		public override int MinArgs 
		{
			get
			{
				return 1;
			}
		}

		#endregion //MinArgs

		#region MaxArgs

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

		#endregion //MaxArgs
	
		#endregion //Base Class Overrides
	}
}
