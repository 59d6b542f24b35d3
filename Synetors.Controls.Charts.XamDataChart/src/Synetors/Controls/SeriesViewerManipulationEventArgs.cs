using System;
using System.Linq;
using System.Windows;

namespace Synetors.Controls
{
	/// <summary>
	/// Contains arguments for the xam data chart provided on the ManipulationStarting, ManipulationDelta and ManipulationCompleted events.
	/// </summary>
	[System.Runtime.CompilerServices.WFWidgetAttribute()]
	[System.Runtime.CompilerServices.XamWidgetAttribute()]
	[System.Runtime.CompilerServices.UwpWidgetAttribute()]
	[System.Runtime.CompilerServices.HybridJavaWidgetAttribute()]
	public class SeriesViewerManipulationEventArgs : EventArgs
    {
		/// <summary>
		/// indicates whether the user is currently interacting with the chart via Zoom/Pan. It will always be true if mode is Zoom/Pan - otherwise (i.e. in selection mode) it will only be true if zooming is allowed and the control key is pressed.
		/// </summary>
		public bool IsZoomPan { get; set; }

		/// <summary>
		/// indicates whether the user is currently selecting using a drag rectangle (and so is in "selection mode")
		/// </summary>
		public bool IsDragZoom { get; set; }


		/// <summary>
		/// indicates whether the manipulation is currently Dragging to Select (i.e. there is a visible drag rectangle drawn and the user is dragging out a frame with their finger to choose the chart portion to zoom)
		/// </summary>
		public bool IsDragSelect { get; set; }


		/// <summary>
		/// The logical coordinates of the manipulation drag rectangle
		/// </summary>
		public Rect DragSelectRectangle { get; set; }

		/// <summary>
		/// Indicates whether the wpf ManipulationDelta operation should be cancelled.
		/// 
		/// One use for this might be in the ManipulationStarting event, where a handler could analyze 
		/// the starting coordinates and (based on a pre-determined range of interest) set a flag indicating that (for example) a line selection should not be 
		/// done because it is too close to the bottom of the chart.
		/// 
		/// In your ManipulationStarting event handler, setting IsDragSelectCancelled = true would ensure the drag select 
		/// is not executed. This could be useful if you have an edge portion which should be exempt from the default behavior when cropped.
		/// </summary>
		public bool IsDragSelectCancelled{ get; set; }


    }
}
