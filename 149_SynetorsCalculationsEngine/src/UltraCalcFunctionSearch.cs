using System;
using System.Globalization;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionSearch : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// The optional start position is popped only when a third argument was given.
			CalculationValue start = null;
			if (2 < argumentCount)
				start = numberStack.Pop();
			CalculationValue findText = numberStack.Pop();
			CalculationValue searchText = numberStack.Pop();

			// Errors are reported in argument order: the text to search, then the text to find,
			// then the start position.
			if (searchText.IsError)
				return searchText;
			if (findText.IsError)
				return findText;
			if (start != null && start.IsError)
				return start;

			string search = searchText.ToString();
			string find = findText.ToString();

			int startPosition = 0;
			if (start != null)
			{
				double startValue;
				if (!start.ToDouble(out startValue))
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

				// The start position is made zero-based after dropping any fraction, so 1 means
				// the first character.
				startPosition = (int)MathUtilities.Truncate(startValue) - 1;

				// The start position is checked against the length of find, which is the second
				// value popped.
				if (startPosition < 0 || find.Length <= startPosition)
				{
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
				}
			}

			// Matching ignores case and follows the culture's comparison rules.
			int position = numberStack.Culture.CompareInfo.IndexOf(find, search, startPosition, CompareOptions.IgnoreCase);
			if (position < 0)
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
			}

			// The result is one-based.
			return new CalculationValue(position + 1);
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
				return "search";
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
				return 3;
			}
		}

		#endregion //Base Class Overrides
	}
}
