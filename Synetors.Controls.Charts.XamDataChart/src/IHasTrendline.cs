/*
 * Exposes the trend line type selected for a series.
 */
using Synetors.Controls.Charts.Util;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    [SwiftClassBoundInterface]
    internal interface IHasTrendline
    {
        TrendLineType TrendLineType { get; }
    }
}
