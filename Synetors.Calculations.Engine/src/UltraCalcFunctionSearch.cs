/*
 * Finds where one text first occurs within another, ignoring case under the stack's culture, and
 * returns a one-based position. A third argument gives a one-based start position. Argument errors
 * are returned in argument order, and a non-numeric or out-of-range start, or a text that is not
 * found, gives a Value error.
 */
using System.Globalization;

namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionSearch : BuiltInFunctionBase
    {
		#region Evaluate

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue startNumValue = null;
			// The optional start is the last argument, so when present it is on top of the stack.
			if (2 < argumentCount)
				startNumValue = numberStack.Pop();
			CalculationValue findTextValue = numberStack.Pop();
			CalculationValue searchTextValue = numberStack.Pop();

			if (searchTextValue.IsError)
				return searchTextValue;
			if (findTextValue.IsError)
				return findTextValue;
			if (null != startNumValue)
				if (startNumValue.IsError)
					return startNumValue;

			// searchTextValue holds the first argument, the text looked for, and becomes findText;
			// findTextValue holds the second, the text looked in, and becomes searchText.
			string findText = searchTextValue.ToString();
			string searchText = findTextValue.ToString();

			int startIndex = 0;
			if (null != startNumValue)
			{
				if (!startNumValue.ToDouble(out double startNumDoubleValue))
					return new CalculationValue(new CalculationErrorValue( CalculationErrorCode.Value));

				// Converts to a zero-based index, so a start of 1 gives index 0; a start of 5 in
				// "abc" gives index 4, which fails the check below.
				startIndex = (int)MathUtilities.Truncate(startNumDoubleValue) - 1;

				if (startIndex < 0 || searchText.Length <= startIndex)
					return new CalculationValue(new CalculationErrorValue( CalculationErrorCode.Value));
			}

			// The search starts at startIndex and runs to the end of the text.
			int result = numberStack.Culture.CompareInfo.IndexOf(searchText, findText, startIndex, CompareOptions.IgnoreCase);

			if (result < 0)
				return new CalculationValue(new CalculationErrorValue( CalculationErrorCode.Value));

			// Converts back to one-based, so finding "b" in "ABC" gives index 1 and returns 2.
			return new CalculationValue(result + 1);
		}
		#endregion //Evaluate

		#region Name

		public override string Name
		{
			get { return "search"; }
		}
		#endregion //Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}
		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}
		#endregion //MaxArgs
	}
}
