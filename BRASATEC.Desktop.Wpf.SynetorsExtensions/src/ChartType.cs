namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    // The chart and value kinds the chart descriptors name; the same enums as the program's own
    // ChartType.cs (240), under this library's namespace.
    public enum ChartType
    {
        Pie,
        Column,
        Bar,
        Line,
        Scatter
    }

    public enum ChartValueType
    {
        Number,
        Percentage,
        /// <summary>
        /// Percentages that are not rescaled to sum to a fixed total.
        /// </summary>
        UnnormalizedPercentage,
        Utility,
        Currency,
    }
}
