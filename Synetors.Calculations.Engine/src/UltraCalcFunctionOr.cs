/*
 * Implements or over any number of possibly enumerable arguments collected through GetArguments.
 * The first error value in argument order is returned immediately, before any later argument is
 * tested.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionOr

	/// <summary>
	/// Returns true if any argument is true, false if no arguments true
	/// </summary>
	internal class UltraCalcFunctionOr : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			bool evalVal = false;
			bool atleastoneTestWasSuccessful = false;

			System.Collections.Generic.IList<CalculationValue> arguments = this.GetArguments(numberStack, argumentCount, true);

			foreach ( CalculationValue val in arguments )
			{
				if (val.IsError)
				{
                    return new CalculationValue(val.ToErrorValue());
				}
				
				// Arguments whose ToBoolean throws are skipped, and if all were skipped the result
				// is a Value error. Otherwise the result is true when any converted argument was
				// true, so or(false, true) gives true.
				try
				{

					if (val.ToBoolean())
						evalVal = true;

					atleastoneTestWasSuccessful = true;

				}
				catch
				{

				}
			}

            if (atleastoneTestWasSuccessful)
				return new CalculationValue(evalVal);
			else
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));            
		}

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		public override string Name
		{
			get { return "or"; }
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
	#endregion UltraCalcFunctionOr
}
