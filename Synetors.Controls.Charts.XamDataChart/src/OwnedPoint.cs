using System.ComponentModel;
using System.Windows;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a point that has an owning item as well as information about the columns the point represents.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
	public class OwnedPoint
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="OwnedPoint"/> class.
        /// </summary>
		public OwnedPoint()
		{
			// Point also starts at (0, 0) as a struct default, and OwnerItem starts null until
			// assigned.
			ColumnValues = new Point ( 0, 0 );
		}
        /// <summary>
        /// The point of this instance
        /// </summary>
		public Point Point { get; set; }
        /// <summary>
        /// The owning item for <see cref="OwnedPoint.Point"/>
        /// </summary>
		public object OwnerItem { get; set; }
        /// <summary>
        /// The horizontal and vertical column values the point represents
        /// </summary>
		public Point ColumnValues { get; set; }
	}
}
