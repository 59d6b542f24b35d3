/*
 * Places tick marks from an AxisPane's axis, centring each mark horizontally on its value's window
 * position and vertically in the panel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// A panel used to display tick marks.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TickMarksPanel : Panel
	{
		#region Members

		private AxisPane _axisPane;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TickMarksPanel"/> class.
		/// </summary>
		public TickMarksPanel()
		{
			
		}

		#endregion

		#region Properties

		#region AxisPane

		internal AxisPane AxisPane
		{
			get { return _axisPane; }
			set { _axisPane = value; }
		}

		#endregion

		#endregion


		#region Methods

		#region MeasureOverride

		protected override Size MeasureOverride(Size availableSize)
		{
			base.MeasureOverride(availableSize);

			if (double.IsInfinity(availableSize.Width))
			{
				availableSize.Width = 0;
			}

			if (double.IsInfinity(availableSize.Height))
			{
				availableSize.Height = 0;
			}


			// Marks are measured unconstrained, and the panel's desired height becomes the tallest
			// mark.
			Size infiniteSize = new Size(double.MaxValue, double.MaxValue);

			double height = 0;

			foreach (UIElement element in this.Children)
			{
				element.Measure(infiniteSize);
				height = Math.Max(height, element.DesiredSize.Height);
			}

			availableSize.Height = height;
			return availableSize;
		}

		#endregion MeasureOverride

		#region ArrangeOverride

		protected override Size ArrangeOverride(Size finalSize)
		{
			double posX = 0, posY = 0;
			double width = 0, height = 0;

			
			RangeAxis control = this.AxisPane.Axis;
			if (control == null || control.Timeline == null || !control.IsValid)
				return finalSize;

			foreach (Mark mark in this.Children)
			{
				width = mark.DesiredSize.Width;
				height = mark.DesiredSize.Height;

				// Example: panel height 20 and mark height 6 give a top of 7, so the mark is
				// vertically centred.
				posY = (finalSize.Height - height) / 2;
				posX = control.GetWindowBasedPosition(mark.MarkValue) - width / 2;

				mark.Arrange(new Rect(posX, posY, width, height));
			}
			
			// The reported height is that of the last arranged mark, or 0 when the panel has no
			// children.
			finalSize.Height = height; 

			return finalSize;
		}

		#endregion ArrangeOverride

		#endregion
	}
}
