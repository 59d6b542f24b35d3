/*
 * Lists the chart shapes and the kinds of values a chart can plot.
 */
namespace BRASATEC.Windows.Simulation.Conjoint
{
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
        UnnormalizedPercentage,
        Utility,
        Currency,
    }
}
