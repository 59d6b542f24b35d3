/*
 * Holds a read-only snapshot of one cell's field, fixed location, element and rectangles, and
 * computes its label's bounds by translating the label element's corners into another element's
 * coordinates.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Synetors.Shared;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.Internal;
using System.Windows.Controls.Primitives;
using Synetors.Windows.Licensing;
using Synetors.Windows.Resizing;

namespace Synetors.Windows.DataPresenter
{
	#region VirtualCellInfo

	/// <summary>
	/// Used to record information about relevant cells to track for drag and drop.
	/// </summary>
	internal class VirtualCellInfo
	{
		internal readonly Rect ClipRect;
		internal readonly FieldItem Field;
		internal readonly FixedFieldLocation FixedLocation;
		internal readonly FrameworkElement Element;
		internal readonly Rect ElementRect;

		internal VirtualCellInfo (Rect clipRect, FieldItem fld, FixedFieldLocation fixedLocation, FrameworkElement element, Rect elementRect)
		{
			this.ClipRect = clipRect;
			this.Field = fld;
			this.FixedLocation = fixedLocation;
			this.Element = element;
			this.ElementRect = elementRect;
		}

		/// <summary>
		/// Measures the label relative to the owning field's DataPresenter.
		/// </summary>
		internal Rect GetLabelRect ( )
		{
			return this.GetLabelRect( this.Field.DataPresenter );
		}

		internal Rect GetLabelRect ( UIElement relativeTo )
		{
			FrameworkElement labelPres = null;

			// A CellPresenter supplies its LabelPresenter; when that is null, or the element is
			// any other type, the element itself is measured.
			if ( this.Element is CellPresenter )
				labelPres = ((CellPresenter)this.Element).LabelPresenter;

			if ( labelPres == null )
				labelPres = this.Element;

			// Only the opposite corners (0,0) and (ActualWidth, ActualHeight) are translated, and
			// Utilities.RectFromPoints builds the result from those two points.
			Point p1 = FieldDragManager.PointInfo.TranslatePointHelper( new Point(), labelPres, relativeTo );
			Point p2 = FieldDragManager.PointInfo.TranslatePointHelper( new Point( labelPres.ActualWidth, labelPres.ActualHeight ), labelPres, relativeTo );

			return Utilities.RectFromPoints( p1, p2 );

		}
	}

	#endregion //VirtualCellInfo
}
