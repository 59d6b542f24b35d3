using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Carries an axis's drawing canvas, its label panel and the axis itself to the view.
	/// </summary>
	internal class AxisComponentsForView
	{
		/// <summary>
		/// The UIElement in Axis that Bars are drawn on
		/// </summary>
		public System.Windows.Controls.Canvas RootCanvas { get; set; }

		public AxisLabelPanelBase LabelPanel { get; set; }

		/// <summary>
		/// The AxisView when the Source of this Event
		/// </summary>
		public Axis Axis { get; set; }

	}

	/// <summary>
	/// Paths the view hands back for the axis lines, major and minor lines, and strips.
	/// </summary>
	internal class AxisComponentsFromView
	{
		public System.Windows.Shapes.Path AxisLines { get; set; }

		public System.Windows.Shapes.Path MajorLines { get; set; }


		public System.Windows.Shapes.Path Strips { get; set; }

		public System.Windows.Shapes.Path MinorLines { get; set; }
	}
}
