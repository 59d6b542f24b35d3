namespace Synetors.Controls.Timelines
{
	#region System
	using System.Windows;
	using System.Windows.Markup;
	using System.Windows.Controls;
	using System.Windows.Media;
	#endregion

	/// <summary>
	/// Displays detail informaion about the specific <see cref="EventEntry"/>.
	/// </summary>
	public class EventDetails : EventControl
    {
		#region Constructor

		/// <summary>
		/// Creates an instance of the EventDetails class.
		/// </summary>
		public EventDetails()
		{
			this.DefaultStyleKey = typeof(EventDetails);
			// Repositioning on resize keeps the box aligned, since the placement depends on its
			// ActualWidth.
			this.SizeChanged += new SizeChangedEventHandler(EventDetails_SizeChanged);
		}

		#endregion //Constructor

		#region Methods

		#region Private
		private void EventDetails_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.EnsureLocation();
		}

		#region EnsureLocation

		internal void EnsureLocation()
		{
			TimelineAxis timelineAxis = this.Axis as TimelineAxis;
			if (timelineAxis != null)
			{
				// Get the location of the thumb.
				Point point = timelineAxis.GetThumbLocation();
				Panel panel; 
				double top;
				// Top series place the box above the thumb; bottom series place it just below the
				// thumb, past its height.
				if (this.EventEntry.Series.Position == TimelinePosition.Top)
				{
					panel = this.Axis.Timeline.Scene.TitlesPanelTopOrLeft;
					top = point.Y - panel.ActualHeight;
				}
				else
				{
					panel = this.Axis.Timeline.Scene.TitlesPanelBottomOrRight;
					top = point.Y + timelineAxis.Thumb.Height;
				}

				// Set the height.
				this.Height = panel.ActualHeight;
				
				// Set the top postion.
				Canvas.SetTop(this, top);

				// Get the location of the left.
				double sceneWidth = this.Axis.Timeline.Scene.ActualWidth;
				double left = Canvas.GetLeft(timelineAxis.Thumb);
				double thumbWidth = timelineAxis.Thumb.Width;
				switch (this.HorizontalAlignment)
				{
					case HorizontalAlignment.Left:
						{

							// If the width exected the scene's width, then we just need to position back the delat.
							if (left + this.ActualWidth > sceneWidth)
								left -= left + this.ActualWidth - sceneWidth;
						}
						break;

					case HorizontalAlignment.Center:
						{
							// Center the detail box with the thumb.
							left -= (this.ActualWidth - thumbWidth) / 2;

							// Make sure it doesn't position too much to the left.
							if (left < 0)
								left = 0;

							// If the width exects the scene's width, then we just need to position back the delat. 
							if (left + this.ActualWidth - thumbWidth > sceneWidth)
								left -= left + this.ActualWidth - thumbWidth - sceneWidth;
						}
						break;

					case HorizontalAlignment.Right:
						{
							// Right align the element with the thumb.
							left -= this.ActualWidth - thumbWidth;

							// Make sure it doesn't position too much to the left.
							if (left < 0)
								left = 0;

						}
						break;

					case HorizontalAlignment.Stretch:
						// No action required.
						break;
				}

				// Position it's left.
				Canvas.SetLeft(this, left);	

			}
		}
		#endregion // EnsureLocation

        internal override void EnsureContent(EventEntry entry)
        {
			// Style precedence: entry, then series, then the timeline style for the series' side;
			// with none of them set the current style is kept.
			if (entry.DetailsStyle != null)
			{
				this.Style = entry.DetailsStyle;
			}
			else if (entry.Series.EventDetailsStyle != null)
			{	
				Style = entry.Series.EventDetailsStyle;		
			}
			else if (entry.Series.Position == TimelinePosition.Top )
			{
				if (entry.Series.Timeline.EventDetailsTopStyle != null)
					this.Style = entry.Series.Timeline.EventDetailsTopStyle;			
			}
			else 
			{
				if ( entry.Series.Timeline.EventDetailsBottomStyle != null)
					this.Style = entry.Series.Timeline.EventDetailsBottomStyle;
			}
		}

		#endregion //Private

		#endregion //Methods
	}
}
