using System.Text.RegularExpressions;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// A scenario cell holding a search range: Range(...) or PercentRange(...).
    /// </summary>
    internal static class RangeFormula
    {
        private static readonly Regex formula = new Regex(@"^\s*(Percent)?Range\s*\(.*\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static bool IsMatch(string text)
        {
            return text != null && formula.IsMatch(text);
        }
    }

    /// <summary>
    /// A scenario cell holding a search's default value: DefaultValue(...).
    /// </summary>
    internal static class DefaultValueFormula
    {
        private static readonly Regex formula = new Regex(@"^\s*DefaultValue\s*\(.*\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static bool IsMatch(string text)
        {
            return text != null && formula.IsMatch(text);
        }
    }
}
