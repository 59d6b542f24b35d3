namespace Synetors.Documents.OfficeOpenXml.Core
{
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// A positive measure with a unit: a number followed by mm, cm, in, pt, pc or pi.
    /// </summary>
    internal struct ST_PositiveUniversalMeasure
    {
        private static readonly Regex Pattern = new Regex(@"^([0-9]+(\.[0-9]+)?)(mm|cm|in|pt|pc|pi)$", RegexOptions.CultureInvariant);

        private readonly double _value;
        private readonly string _unit;

        private ST_PositiveUniversalMeasure(double value, string unit)
        {
            _value = value;
            _unit = unit;
        }

        /// <summary>
        /// Null when the text is not a positive universal measure.
        /// </summary>
        public static ST_PositiveUniversalMeasure? TryParse(string value)
        {
            Match match = value == null ? Match.Empty : Pattern.Match(value);
            if (!match.Success)
                return null;

            return new ST_PositiveUniversalMeasure(double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), match.Groups[3].Value);
        }

        /// <summary>
        /// The measure in twentieths of a point (1440 to the inch).
        /// </summary>
        public double GetTwips()
        {
            switch (_unit)
            {
                case "mm": return _value * 1440 / 25.4;
                case "cm": return _value * 1440 / 2.54;
                case "in": return _value * 1440;
                case "pt": return _value * 20;
                default: return _value * 240; // pc and pi: picas of 12 points
            }
        }

        public override string ToString()
        {
            return _value.ToString(CultureInfo.InvariantCulture) + _unit;
        }
    }
}
