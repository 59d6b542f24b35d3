namespace Synetors.Controls.Timelines
{
	#region System
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Input;
	using System.ComponentModel;
	#endregion
	#region Synetors
	using Synetors;
	#endregion

	/// <summary>
	/// Displays a span on the XamTimeline.
	/// </summary>
	[DesignTimeVisible(false)]
	public class EventSpan : EventControl, IActualFill
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the EventSpan class.
		/// </summary>
		public EventSpan()
		{
			this.DefaultStyleKey = typeof(EventSpan);
		} 

		#endregion //Constructor

		#region Properties

		#region Private

		#region IActualFill

		Brush IActualFill.ActualFill
		{
			get { return this.actualFill; }
			set { this.actualFill = value; }
		}

		#endregion //IActualFill

		#endregion //Private

		#endregion //Properties

		#region Methods

		#region Protected

		#region OnMouseLeftButtonDown

		/// <summary>
		/// Invoked when an unhandled MouseLeftButtonDown routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			TimelineAxis axis = this.Axis as TimelineAxis;
			if (axis == null)
				return;

			// Handled only when the thumb is shown, so with no thumb the click still bubbles to
			// the parent elements.
			if (!e.Handled && axis.ShowThumb)
				e.Handled = true;

			// Clicking anywhere on a span selects its start, not the time under the mouse.
			axis.SelectedTimeValue = this.EventEntry.TimeValue;
		}

		#endregion //OnMouseLeftButtonDown

		#region OnMouseLeftButtonUp

		/// <summary>
		/// Invoked when an unhandled MouseLeftButtonUp routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);
		}

		#endregion //OnMouseLeftButtonUp

		#endregion //Protected

		#region Internal

		#region EnsureContent

		internal override void EnsureContent(EventEntry entry)
		{

			// Style precedence: entry, then series, then the timeline style for the series' side.
			if (entry.SpanStyle != null)
			{
				this.Style = entry.SpanStyle;
			}
			else if (entry.Series.EventSpanStyle != null)
			{
				Style = entry.Series.EventSpanStyle;
			}
			else if (entry.Series.Position == TimelinePosition.Top)
			{
				if (entry.Series.Timeline.EventSpanTopStyle != null)
					this.Style = entry.Series.Timeline.EventSpanTopStyle;
			}
			else
			{
				if (entry.Series.Timeline.EventSpanBottomStyle != null)
					this.Style = entry.Series.Timeline.EventSpanBottomStyle;
			}
		}

		#endregion //EnsureContent
		#endregion // Internal
		#endregion //Methods

		private Brush actualFill;
	}
}
