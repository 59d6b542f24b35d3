/*
 * Formats a value as text by a format pattern. A number is formatted as it is; a string that is
 * not a number is first tried as a time of day through a cached regular expression in ParseTime,
 * then as a date, and either success becomes a day-based serial number. Whatever cannot be
 * converted reaches ValueFormatter as NaN together with its original text, and a failed format
 * becomes #VALUE!.
 */
using System;
using System.Text.RegularExpressions;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Summary description for UltraCalcFunctionText.
	/// </summary>
	internal class UltraCalcFunctionText : BuiltInFunctionBase
	{
        #region Methods

        #region Public Methods


		#region Evaluate

		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// The pattern is the second argument and so is on top of the stack; an error in the
			// value is reported before an error in the pattern.
			CalculationValue patternCalc = numberStack.Pop();
			CalculationValue valueCalc = numberStack.Pop();

			if (valueCalc.IsError)
				return valueCalc;
			if (patternCalc.IsError)
				return patternCalc;
			if (patternCalc.IsBoolean)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			string valueString = valueCalc.ToString();
			string patternString = patternCalc.ToString();

			double valueToBeFormatted;
			bool needsFormatting = valueCalc.ToDouble(out valueToBeFormatted);
			// Only a string value gets the time and date attempts; other non-numeric values go
			// straight to formatting as NaN.
			if (!needsFormatting && valueCalc.IsString)
			{
				double? time = this.ParseTime(valueString);
				if (time.HasValue)
				{
					valueToBeFormatted = time.Value;
					needsFormatting = true;
				}
				else
				{
					DateTime date;
					// DateTime.TryParse without a culture argument reads the string by the current
					// culture, not by numberStack.Culture.
					if (DateTime.TryParse(valueString, out date))
					{
						double? oaDate = CalculationValue.DateTimeToExcelDate(date);
						if (oaDate.HasValue)
						{
							valueToBeFormatted = oaDate.Value;
							needsFormatting = true;
						}
					}
				}
			}

			double text = double.NaN;
			if (needsFormatting)
			{
				text = valueToBeFormatted;
			}

			ValueFormatter format = new ValueFormatter(patternString, numberStack.Culture);

			string toReturn;
			if (!format.TryFormatValue(text, valueString, out toReturn))
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
			}

			return new CalculationValue(toReturn);
		}

		#endregion //Evaluate

		#region ParseTime

		internal double? ParseTime(string valueString)
		{
			// The regex accepts three shapes: an hour with an AM or PM suffix, hours:minutes with
			// optional seconds, fraction and suffix, and minutes:seconds with a fraction and an
			// optional suffix.
			Match m = TimeRegex.Match(valueString);
			if (!m.Success)
				return null;

			int hours = 0, minutes = 0, seconds = 0, milliseconds = 0;

			// int.TryParse leaves its output at 0 when it fails, so a bad group only raises the
			// debug failure and counts as zero.
			Group group = m.Groups["Hours"];
			if (0 < group.Length && !int.TryParse(group.Value, out hours))
				Utilities.DebugFail("Couldn't parse value.");

			group = m.Groups["Minutes"];
			if (0 < group.Length && !int.TryParse(group.Value, out minutes))
				Utilities.DebugFail("Couldn't parse value.");

			group = m.Groups["Seconds"];
			if (0 < group.Length && !int.TryParse(group.Value, out seconds))
				Utilities.DebugFail("Couldn't parse value.");

			group = m.Groups["Milliseconds"];
			if (0 < group.Length)
			{
				string ms = group.Value;
				// The fraction is padded to four digits and later divided in units of a
				// ten-thousandth of a second, so a fraction of 5 becomes 5000, which is half a
				// second.
				while (ms.Length < 4)
				{
					ms += "0";
				}

				if (!int.TryParse(ms, out milliseconds))
					Utilities.DebugFail("Couldn't parse value.");
			}

			Group amPm = m.Groups["AMPM"];
			if (0 < amPm.Length)
			{
				// With a suffix, an hour of 12 or more returns null, so the string is not taken as
				// a time.
				if (12 <= hours)
					return null;

				if (amPm.Value.StartsWith("P", Synetors.Documents.Core.StringUtilities.StringComparisonInvariantCultureIgnoreCase))
					hours += 12;
			}

			// The result is a fraction of a day: 3 pm gives 15/24 = 0.625, and since hours may
			// have up to four digits, 27:00 gives 1.125.
			return hours / 24.0 + (minutes / (24.0 * 60.0)) + (seconds / (24.0 * 60.0 * 60.0)) + (milliseconds / (24.0 * 60.0 * 60.0 * 10000));
		}

		#endregion //ParseTime 

        #endregion //Public Methods
	    
		#endregion //Methods

        #region Properties

		/// <summary>
		/// Built on first use by TimeRegex and then shared by all instances.
		/// </summary>
		private static Regex timeRegex;

		static Regex TimeRegex
		{
			get
			{
				if (timeRegex == null)
				{
					string timeFormat1 = string.Format("({0}{1})"
						, @"(?'Hours'[0-9]{1,4})\s*"
						, @"(\s+(?'AMPM'(a|p)m?)\s*)");

					string timeFormat2 = string.Format("({0}:{1}(:{2}({3})?)?{4}?)"
						, @"(?'Hours'[0-9]{1,4})\s*"
						, @"\s*(?'Minutes'[0-9]?[0-9])\s*"
						, @"\s*(?'Seconds'[0-9]?[0-9])\s*"
						, @".\s*(?'Milliseconds'[0-9]{0,4})[0-9]*\s*"
						, @"(\s+(?'AMPM'(a|p)m?)\s*)");

					string timeFormat3 = string.Format("({0}:{1}{2}{3}?)"
						, @"\s*(?'Minutes'[0-9]?[0-9])\s*"
						, @"\s*(?'Seconds'[0-9]?[0-9])\s*"
						, @".\s*(?'Milliseconds'[0-9]{0,4})[0-9]*\s*"
						, @"(\s+(?'AMPM'(a|p)m?)\s*)");

					timeRegex = new Regex(string.Format("^({0}|{1}|{2})$", timeFormat1, timeFormat2, timeFormat3), RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
				}

				return timeRegex;
			}
		}

		#endregion //Properties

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
				return "text";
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
				return 2;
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
				return 2;
			}
		}

		#endregion //MaxArgs
	
		#endregion //Base Class Overrides	
	}
}
