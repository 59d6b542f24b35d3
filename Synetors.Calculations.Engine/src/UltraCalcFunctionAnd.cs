/*
 * Implements and over any number of arguments, each of which may be enumerable. Evaluate collects
 * them through GetArguments, and the first error value in argument order ends evaluation and is
 * returned. Otherwise the result is true unless some argument that converts to a boolean is false.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionAnd

	internal class UltraCalcFunctionAnd : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			bool evalVal = true;
            bool atleastoneTestWasSuccessful = false;

			System.Collections.Generic.IList<CalculationValue> arguments = this.GetArguments(numberStack, argumentCount, true);
			foreach(CalculationValue val in arguments)
			{
                if (val.IsError)
                {                    
                    return new CalculationValue(val.ToErrorValue());                    
                }

                // Arguments whose ToBoolean throws are skipped and not counted, so when none
                // converts the result is a Value error. One convertible true among unconvertible
                // arguments gives true, and one convertible false gives false.
                try
                {
                    if (!val.ToBoolean())
                        evalVal = false;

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

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		public override string Name
		{
			get { return "and"; }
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
	#endregion UltraCalcFunctionAnd
}
