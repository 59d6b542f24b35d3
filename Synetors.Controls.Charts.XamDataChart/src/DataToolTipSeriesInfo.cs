using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    internal class DataToolTipSeriesInfo
    {
        /// <summary>
        /// X,Y geometric center point of the scatter item.
        /// </summary>
        public System.Windows.Point Position { get; set; }
        
        /// <summary>
        /// The data context of the object at this location.
        /// Multiple item data contexts vill be combined in a list.
        /// </summary>
        public List<DataContext> DataContexts { get; set; }

        /// <summary>
        /// Kept alongside Position so the requested point and the point actually used can differ.
        /// </summary>
        public System.Windows.Point ActualPosition { get; set; }

        /// <summary>
        /// Marks bar series, whose horizontal orientation changes how the tooltip is placed.
        /// </summary>
        public bool IsBarSeries { get; set; }

        public double ChartWidth { get; set; }

        public double ChartHeight { get; set; }
    }
}
