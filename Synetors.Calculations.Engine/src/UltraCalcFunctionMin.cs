namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionMin

	internal class UltraCalcFunctionMin : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			System.Collections.Generic.IList<CalculationValue> arguments = this.GetArguments(numberStack, argumentCount, true);
			return EvaluateHelper(arguments);
		}

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		internal static CalculationValue EvaluateHelper(System.Collections.Generic.IList<CalculationValue> args)
		{
			bool foundVal = false;
			double result = 0;

			foreach (CalculationValue val in args)
			{
				if (val != null)
				{
					if (val.IsError)
						return new CalculationValue(val.ToErrorValue());

                    double newVal;
                    if ( val.ToDouble(out newVal) )
					{
                        // The first numeric value seeds the minimum, so min(3, 7) gives 3 rather
                        // than the initial 0. When no value converts, the function returns 0, not
                        // an error.
                        if (!foundVal || newVal < result)							
                            result = newVal;
						
						foundVal = true;
					}
                }
			}

			return new CalculationValue(result);
		}

		public override string Name
		{
			get { return "min"; }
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
	#endregion UltraCalcFunctionMin
}
