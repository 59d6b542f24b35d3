using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents a Panel containing <see cref="AxisLabel">Axis Labels</see>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class LabelsPanel : Panel {

		#region Member Variables

		AxisPane _axisPane;

		#endregion Member Variables

		#region Construction/Destruction

		/// <summary>
		/// Initializes a new instance of <see cref="LabelsPanel"/>
		/// </summary>
		public LabelsPanel() {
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

			foreach ( UIElement label in this.Children ) {

				// call the measure method with the default size which will set the desired size on the marker
				label.Measure( defaultSize );

				// save the max desired height since all the labels need to be the same height
				maxHeight = Math.Max( maxHeight, label.DesiredSize.Height );
			}

			// set the height of the panel to the desired height of the tick mark
			// the height attribute will be ignored since HorizontalAlignment is set to Center
			availableSize.Height = maxHeight;

			// The width is the full available width (0 when unbounded); the height is the tallest
			// label.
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
			// currentRight tracks the right edge of the last label placed; labels are processed in
			// child order, which follows the ascending order of GetLabelIntervals.
			double top = 0;
			double left = 0;
			double width = 0;
			double height = 0;
			double right = 0;
			double currentRight = 0;

			// get the axis
			RangeAxis axis = this.AxisPane.Axis;

			if ( axis == null || 
				axis.Timeline == null ||
				!axis.IsValid ) {
					return finalSize;
			}

			// iterate through the labels in the panel
			foreach ( AxisLabel label in this.Children ) {

				// get the label information
				// the library will create a desired size which it will update when the control is arranged.
				Size labelDesiredSize = label.DesiredSize;
				width = labelDesiredSize.Width;
				height = label.DesiredSize.Height;
				// Centered on its value: a label 40 wide at position 100 spans 80 to 120.
				left = axis.GetWindowBasedPosition( label.LabelValue ) - ( width / 2 ) ;

				// setup a variable to keep track of the relevant start location for the label
				right = left + width;

				// if the label doesn't overlap an existing label arrange it
				if ( left > currentRight && right <= finalSize.Width ) {
					label.Arrange( new Rect( left, top, width, height ) );
					currentRight = right;
				}

				// if the label overlaps just move it off the window so it doesn't display
				else {
					// Skipped labels still need an Arrange call; a zero-size rect off the origin
					// hides them.
					label.Arrange( new Rect( -1, -1, 0, 0 ) );
				}
			}

			return finalSize;
		}
		#endregion

		#endregion //Base Class Overrides
	}
}
