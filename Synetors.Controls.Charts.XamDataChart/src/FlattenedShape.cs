using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Charts
{ 
    /// <summary>
    /// Just a Summarized version of the shape
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FlattenedShape
    {
        /// <summary>
        /// The points of the shape
        /// </summary>
        public List<Point> Shape { get; set; }

        /// <summary>
        /// The bounds of the shape
        /// </summary>
        public Rect Bounds { get; set; }

        /// <summary>
        /// The full bounds that the shape should be normalized to
        /// </summary>
        public Rect FullBounds { get; set; }
    }

}
