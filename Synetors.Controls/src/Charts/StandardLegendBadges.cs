/*
 * Nine named kinds of standard legend badge, visible only inside this assembly.
 */
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Values are implicit and start at zero, from Line at 0 to ScatterPolygon at 8.
    /// </summary>
    internal enum StandardLegendBadges
    {
        Line,
        Rect,
        MarkerlessRect,
        MarkerlessLine,
        Point,
        PositiveNegative,
        Financial,
        FinancialIndicator,
        ScatterPolygon
    }
}
