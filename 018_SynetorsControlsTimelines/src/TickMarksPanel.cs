using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents a Panel containing <see cref="Mark">Marks</see>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TickMarksPanel : Panel {

		#region Member Variables

		AxisPane _axisPane;

		#endregion Member Variables

		#region Construction/Destruction

		/// <summary>
		/// Initializes a new instance of <see cref="TickMarksPanel"/>
		/// </summary>
		public TickMarksPanel( ) {
		}

		#endregion

		#region Properties

		#region AxisPane
		internal AxisPane AxisPane {
			get {
				return this._axisPane;
			}
			set {
				this._axisPane = value;
			}
		}
		#endregion AxisPane

		#endregion //Properties

		#region Base Class Overrides

		#region MeasureOverride
		/// <summary>
		/// When implemented in a derived class, returns class-specific layout behavior.
		/// </summary>
		/// <param name="availableSize"></param>
		/// <returns></returns>
		protected override Size MeasureOverride( Size availableSize ) {
			//Call the default behaviour of the base control
			base.MeasureOverride( availableSize );

			// An infinite size cannot be returned from MeasureOverride, so unbounded dimensions
			// are reported as 0.
			if ( double.IsInfinity( availableSize.Width ) ) {
				availableSize.Width = 0;
			}
			if ( double.IsInfinity( availableSize.Height ) ) {
				availableSize.Height = 0;
			}

			// Create the default size for the Mark since the Mark has Width and Height = Auto by default
			Size defaultSize = new Size( double.MaxValue, double.MaxValue );
			double maxHeight = 0;

			foreach ( UIElement tickMark in this.Children ) {

				// call the measure method with the default size which will set the desired size on the marker
				tickMark.Measure( defaultSize );

				// save the max desired height since all the markers need to be the same height
				maxHeight = Math.Max(maxHeight, tickMark.DesiredSize.Height);
			}

			// set the height of the panel to the desired height of the tick mark
			// the height attribute will be ignored since VerticalAlignment is set to Center
			availableSize.Height = maxHeight;

			return availableSize;
		}
		#endregion

		#region ArrangeOverride
		/// <summary>
		/// When implemented in a derived class, returns class-specific arrangement behavior.
		/// </summary>
		/// <param name="finalSize"></param>
		/// <returns></returns>
		protected override Size ArrangeOverride( Size finalSize ) {
			double top = 0;
			double left = 0;
			double width = 0;
			double height = 0;

			// get the axis
			RangeAxis axis = this.AxisPane.Axis;

			if ( axis == null ||
				axis.Timeline == null ||
				!axis.IsValid ) {
				return finalSize;
			}

			foreach ( Mark tickMark in this.Children ) {

				Size markDesiredSize = tickMark.DesiredSize;
				width = markDesiredSize.Width;
				height = tickMark.DesiredSize.Height;
				// Marks of differing heights are centered vertically in the panel.
				top = (finalSize.Height - height) / 2;
				// Centered on its value, as labels are.
				left = axis.GetWindowBasedPosition( tickMark.MarkValue ) - (width / 2);

				tickMark.Arrange( new Rect( left, top, width, height ) );
			}

			// Reports the last mark's height (0 when there are no marks), not the tallest.
			finalSize.Height = height;

			return finalSize;
		}
		#endregion

		#endregion //Base Class Overrides
	}
}
