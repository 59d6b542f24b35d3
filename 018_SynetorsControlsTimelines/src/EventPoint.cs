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
	/// Displays a point on the XamTimeline.
	/// </summary>
	[DesignTimeVisible(false)]
	public class EventPoint : EventControl, IActualFill
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the EventPoint class.
		/// </summary>
		public EventPoint()
		{
			this.DefaultStyleKey = typeof(EventPoint);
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

			// Selects the start time of the event.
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
			base.EnsureContent(entry);

			// Style precedence: entry, then series, then timeline; points have a single timeline
			// style for both sides.
			if (entry.PointStyle != null)
			{
				this.Style = entry.PointStyle;
			}
			else if (entry.Series.EventPointStyle != null)
			{
				this.Style = entry.Series.EventPointStyle;
			}
			else if (entry.Series.Timeline.EventPointStyle != null)
			{
				this.Style = entry.Series.Timeline.EventPointStyle;
			}
		}

		#endregion //EnsureContent
		#endregion // Internal
		#endregion //Methods

		private Brush actualFill;
	}
}
