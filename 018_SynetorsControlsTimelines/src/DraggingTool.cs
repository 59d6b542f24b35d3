using System;
using Synetors;
using System.Windows.Input;
using System.Windows;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// A tool class used for thumb dragging.
	/// </summary>
	/// <remarks>
	/// <para class="body">When the user mouses down on the thumb, timeline creates a DraggingTool and starts the tool. The tool listens to mouse move events and updates the selectedValue accoridingly.</para>
	/// </remarks>
	public class DraggingTool : Tool
	{
		#region Members

		private XamTimeline _timeline;

		#endregion Members
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the DraggingTool class.
		/// </summary>
		/// <param name="timeline">An XamTimeline control.</param>
		public DraggingTool(XamTimeline timeline) : base( timeline )
		{
			this.Timeline = timeline;
		}
		#endregion //Constructor

		#region Properties

		#region Private Properties

		private XamTimeline Timeline
		{
			get
			{
				return _timeline;
			}
			set
			{
				_timeline = value;
			}
		}
		#endregion //Private Properties
		#endregion Properties

		#region Base Overrides

		#region MouseButtonEventHandler
		/// <summary>
		/// Determines if this tool can start with the specified mouse action.
		/// </summary>
		/// <param name="e">A MouseEventArgs.</param>
		/// <returns>Returns <b>true</b> if the tool can start, otherwise <b>false</b>.</returns>
		public override bool CanStart(MouseButtonEventArgs e)
		{
			if ( this.Timeline.Axis.ShowThumb == false || this.Timeline.Axis.Thumb == null )
				return false;

			// The event is marked handled so the press does not reach other handlers while the
			// thumb drag starts.
			if ( this.Timeline.Axis.Thumb.Bounds.Contains( this.LastInput.DocMousePosition ) )
			{
				//Mouse position will be handled by self MouseLeftButtonUP event.

				if ( e.Handled == false )
					e.Handled = true;

				return true;
			}

			return false;
		}
		#endregion //MouseButtonEventHandler

		#region MouseMove
		/// <summary>
		/// Handles mouse move events
		/// </summary>
		public override void MouseMove()
		{
			Point currentMousePosition = this.LastInput.DocMousePosition;
			// Converts the mouse X to a time value, then snaps it to the nearest visible event.
			double time = this.Timeline.Axis.GetWindowBasedPixelValue( currentMousePosition.X );
			time = GetClosestEntryTime( time );

			// Snapped times outside the visible range are ignored, leaving the thumb where it was.
			if ( this.Timeline.Axis.IsPointVisible( time ) == false )
				return;

			// Assigning only on change avoids raising change notifications on every mouse move.
			if (this.Timeline.Axis.SelectedTimeValue != time)
				this.Timeline.Axis.SelectedTimeValue = time;
		}
		#endregion //MouseMove

		#region MouseLeftButtonUp
		/// <summary>
		/// Handles mouse left button up events
		/// </summary>
		/// <param name="e">A MouseButtonEventArgs.</param>
		public override void MouseLeftButtonUp(MouseButtonEventArgs e)
		{
			//Stop tool
			this.StopTool();

			if (e.Handled == false)
				e.Handled = true;
		}
		#endregion //MouseLeftButtonUp

		#endregion //Base Overrides

		#region Private Methods

		/// <summary>
		/// Returns the visible entry time closest to the given time, or the visible minimum when
		/// that is closer; ties keep the earlier candidate. With no visible entries the raw time is
		/// returned.
		/// </summary>
		private double GetClosestEntryTime(double time)
		{
			double visibleStart = this.Timeline.Axis.InternalMinimum;
			double distance = Math.Abs( time - visibleStart );

			if ( this.Timeline.Axis.VisibleEntries == null )
				return time;

			double tmpDistance;
			foreach ( EventEntry entry in this.Timeline.Axis.VisibleEntries )
			{
				tmpDistance = Math.Abs( time - entry.TimeValue );
				if ( distance > tmpDistance )
				{
					distance = tmpDistance;
					visibleStart = entry.TimeValue;
				}
			}
			return visibleStart;
		}
		#endregion //Private Methods
	}
}
