/*
 * Lays out axis labels in a single row centred on their axis values. Any label that would overlap
 * the previous placed label, or run past the right edge, is hidden.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// A panel used to display labels.
	/// </summary>
	[DesignTimeVisible(false)]
	public class LabelsPanel : Panel
	{
		#region Members

		private AxisPane _axisPane;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LabelsPanel"/> class.
		/// </summary>
		public LabelsPanel()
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

			// Children are measured with unlimited space so each label reports its natural size;
			// the panel's height is the tallest label.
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

			// We need to calculate the location of the item since we'll ensure that
			// we don't have overlapping labels.
			//
			double lastAvailableStartPosition = 0;

			RangeAxis control = this.AxisPane.Axis;

			if (control == null || control.Timeline == null || !control.IsValid)
				return finalSize;

			// Children are placed in order, and each placed label moves the lower bound for the
			// next one. Label sizes come from DesiredSize set during measure.
			foreach (AxisLabel label in this.Children)
			{
				width = label.DesiredSize.Width;
				height = label.DesiredSize.Height;

				posX = control.GetWindowBasedPosition(label.LabelValue) - width / 2;

				double end = posX + width;

				// Example: width 40 centred at 100 gives a label from 80 to 120. A next label
				// centred at 130 starts at 110, which is not past 120, so it is hidden. A label
				// starting exactly at 0 is also hidden because the test is strict.
				if (posX > lastAvailableStartPosition && end <= finalSize.Width)
				{
					label.Arrange(new Rect(posX, posY, width, height));
					lastAvailableStartPosition = end;
				}
				else
				{
					//Hide the item
					label.Arrange(new Rect(-1, -1, 0, 0));
				}
			}

			return finalSize;
		}

		#endregion ArrangeOverride
		#endregion
	}
}
