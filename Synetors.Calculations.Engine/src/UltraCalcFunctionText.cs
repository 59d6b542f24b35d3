/*
 * Formats a value with a format text and returns the result as a string. When the value is a
 * string that does not convert to a number, it is tried first as a time of day through ParseTime
 * and then as a date through DateTime.TryParse, turned into a serial date. The number found, or
 * NaN if there is none, is passed together with the original text to ValueFormatter, whose failure
 * gives a Value error. ParseTime reads forms such as h with am/pm, h:mm[:ss[.ffff]] and
 * mm:ss.ffff, each with optional am/pm, and turns them into a fraction of a day.
 */
using System;
using System.Text.RegularExpressions;
using Synetors.Documents.Core;

namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionText : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The format is the second argument, so it comes off the stack first.
            CalculationValue formatTextValue = numberStack.Pop();
            CalculationValue valueToFormat = numberStack.Pop();

            // An error in the value is reported before an error in the format.
            if (valueToFormat.IsError)
                return valueToFormat;

            if (formatTextValue.IsError)
                return formatTextValue;

            // A boolean format is rejected, even though a boolean could be turned into text.
            if (formatTextValue.IsBoolean)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            string valueString = valueToFormat.ToString();

            string text = formatTextValue.ToString();


            double formatValue;
            bool formatValueValid = valueToFormat.ToDouble(out formatValue);

            // Pass in the value as a date/time if it can be parsed as one.
            // 
            if (!formatValueValid && valueToFormat.IsString)
            {
                // The time pattern is tried first because DateTime.TryParse fills in the current
                // date for text that holds only a time, which would give a date and time instead
                // of a plain fraction of a day.
                double? parsedTime = this.ParseTime( valueString );

                if ( parsedTime.HasValue )
                {
                    formatValue = parsedTime.Value;
                    formatValueValid = true;
                }
                else
                {
                    DateTime dt;
                    // This overload parses with the current thread culture, not
                    // numberStack.Culture.
                    if ( DateTime.TryParse( valueString, out dt ) )
                    {
                        // A null result leaves formatValueValid false, so the value is then
                        // formatted from its text alone.
                        double? excelDate = CalculationValue.DateTimeToExcelDate( dt );
                        if ( excelDate.HasValue )
                        {
                            formatValue = excelDate.Value;
                            formatValueValid = true;
                        }
                    }
                }

            }

            // NaN tells the formatter that there is no numeric form, in which case it works from
            // valueString.
            double doubleValue = double.NaN;
            if (formatValueValid)
                doubleValue = formatValue;

            ValueFormatter formatter = new ValueFormatter(text, numberStack.Culture, null);

            string result;
            if (!formatter.TryFormatValue(doubleValue, valueString, out result))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(result);

        }

        public override string Name
        {
            get { return "text"; }
        }

   
        public override int MinArgs
        {
            get { return 2; }
        }


      
        public override int MaxArgs
        {
            get { return 2; }
        }

        #region ParseTime

        internal double? ParseTime(string valueString)
        {
            // The pattern is anchored at both ends, so the whole string must be a time, or null is
            // returned.
            Match match = TimeRegex.Match(valueString);
            if (!match.Success)
                return null;

            int hours = 0;
            int minutes = 0;
            int seconds = 0;
            int milliseconds = 0;

            Group hoursGroup = match.Groups["Hours"];
            // When TryParse fails it sets the value to 0, so after DebugFail parsing carries on
            // with a 0 hour.
            if (0 != hoursGroup.Length && !int.TryParse(hoursGroup.Value, out hours))
                Utilities.DebugFail("Couldn't parse value.");
            Group minutesGroup = match.Groups["Minutes"];
            if (0 != minutesGroup.Length && !int.TryParse(minutesGroup.Value, out minutes))
                Utilities.DebugFail("Couldn't parse value.");
            Group secondsGroup = match.Groups["Seconds"];
            if (0 != secondsGroup.Length && !int.TryParse(secondsGroup.Value, out seconds))
                Utilities.DebugFail("Couldn't parse value.");
            Group millisecondsGroup = match.Groups["Milliseconds"];
            if (0 != millisecondsGroup.Length)
            {
                string millisecondsString = millisecondsGroup.Value;
                // The fraction is padded on the right to four digits, so ".5" becomes 5000;
                // dividing by 864000000 (86400 times 10000) treats these as ten-thousandths of a
                // second.
                while (millisecondsString.Length < 4)
                    millisecondsString += "0";
                if (!int.TryParse(millisecondsString, out milliseconds))
                    Utilities.DebugFail("Couldn't parse value.");
            }
            Group ampmGroup = match.Groups["AMPM"];
            if (0 != ampmGroup.Length)
            {
                // With AM/PM, an hour above 12 is not a valid time, so the whole string is
                // rejected. An hour of 12 counts as 0 before the PM offset is added.
                if (hours > 12)
                    return null;
                if (hours == 12)
                    hours = 0;
                // Both "p" and "pm" add 12, so "12:30 pm" goes from hour 12 to 0 and then to 12.
                if (ampmGroup.Value.StartsWith("P", StringUtilities.StringComparisonInvariantCultureIgnoreCase))
                    hours += 12;
            }

            // For example, "6:30 pm" gives 18/24 + 30/1440, which is about 0.7708. Without am/pm,
            // hours may go above 24, so "30:00" gives 1.25.
            return hours / 24.0 + minutes / 1440.0 + seconds / 86400.0 + milliseconds / 864000000.0;
        }

        /// <summary>
        /// Built once, on first use, by TimeRegex.
        /// </summary>
        private static Regex timeRegex;

        /// <summary>
        /// Up to four hour digits are accepted, which allows times longer than a day.
        /// </summary>
        private const string hoursRegex = @"(?'Hours'[0-9]{1,4})\s*";
        private const string minutesRegex = @"\s*(?'Minutes'[0-9]?[0-9])\s*";
        private const string secondsRegex = @"\s*(?'Seconds'[0-9]?[0-9])\s*";
        /// <summary>
        /// Only the first four fraction digits are captured; the trailing [0-9]* absorbs any
        /// further digits, which are then ignored.
        /// </summary>
        private const string millisecondsRegex = @".\s*(?'Milliseconds'[0-9]{0,4})[0-9]*\s*";
        /// <summary>
        /// At least one whitespace character must come before a or p, and the m is optional.
        /// </summary>
        private const string ampmRegex = @"(\s+(?'AMPM'(a|p)m?)\s*)";
        private static Regex TimeRegex
        {
            get
            {
                if (null == timeRegex)
                {
                    // The hours-only form requires am/pm, so a bare number such as "7" does not
                    // match as a time.
                    const string hoursOnlyRegex = "(" + hoursRegex + ampmRegex + ")";
                    const string hrsMinSecMSAMRegEx =
                        "(" + hoursRegex + ":" +
                        minutesRegex +
                        "(:" + secondsRegex +
                        "(" + millisecondsRegex + ")?)?" +
                        ampmRegex +
                        "?)";
                    // In this form the fraction part is required, so "12:30" without it matches
                    // the earlier form and is read as hours and minutes, not minutes and seconds.
                    const string minSecMSAMRegEx =
                        "(" + minutesRegex + ":" +
                        secondsRegex +
                        millisecondsRegex +
                        ampmRegex +
                        "?)";

                    // The alternatives are tried in order inside the anchors, and the first one
                    // that matches the whole string decides which groups are filled.
                    const string regex = "^(" + hoursOnlyRegex + "|" + hrsMinSecMSAMRegEx + "|" + minSecMSAMRegEx + ")$";
                    timeRegex = new Regex(
                        regex,
                        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                }
                return timeRegex;
            }
        }
        #endregion //ParseTime
    }
}
