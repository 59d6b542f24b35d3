/*
 * Plain holder grouping a tooltip's type string, index, point and data context, with no logic.
 */
using System;
using System.Windows;

namespace Synetors.Controls.Gauges
{
    internal class ToolTipInfo
    {
        public string Type { get; set; }
        public int Index { get; set; }
        public Point Point { get; set; }
        public LinearGraphTooltipDataContext DataContext { get; set; }
    }
}
