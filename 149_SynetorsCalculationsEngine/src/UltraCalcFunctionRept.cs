using System.Text;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Summary description for UltraCalcFunctionRept.
	/// </summary>
	internal class UltraCalcFunctionRept : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// The repeat count is the last argument, so it is popped before the text.
			CalculationValue numTimesCalc = numberStack.Pop();
			CalculationValue textCalc = numberStack.Pop();

			if (textCalc.IsError)
				return new CalculationValue(textCalc.ToErrorValue());

			if (numTimesCalc.IsError)
				return new CalculationValue(numTimesCalc.ToErrorValue());

			int numTimes = numTimesCalc.ToInt32();
			// A negative count gives #VALUE!, while a zero count or empty text gives an empty
			// string.
			if (numTimes < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			string text = textCalc.ToString();
			if (numTimes == 0 || string.IsNullOrEmpty(text))
				return new CalculationValue(string.Empty);

			// The product is widened to long so that a huge count cannot overflow before being
			// checked against the 32767-character limit.
			if (32767 < ((long)text.Length * numTimes))
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			StringBuilder result = new StringBuilder(text.Length * numTimes);
			for(int i = 0; i < numTimes; ++i)
			{
				result.Append(text);
			}

			return new CalculationValue(result.ToString());
		}

		#region Base Class Overrides

		/// <summary>
		/// Gets the name of this function as it would appear in a calculation reference.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				return "rept";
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
				return 2;
			}
		}

		#endregion //Base Class Overrides
	}
}
