using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows.Threading;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// A panel that holds the titles of the timeline.
	/// </summary>
    [DesignTimeVisible(false)]
	public class EventTitlesPanel : Panel
	{
		#region Private Members

		private XamTimeline _timeline;

		#endregion //Private Members	
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EventTitlesPanel"/> class.
		/// </summary>

		public EventTitlesPanel() { }

		#endregion //Constructor	
	
		#region Properties

		#region Timeline

		internal XamTimeline Timeline
		{
			get
			{
				return this._timeline;
			}
			set
			{
				this._timeline = value;
			}
		}

		#endregion //Timeline	
	
		#region Position

		/// <summary>
		/// Identifies the <see cref="Position"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(
			"Position",
			typeof(Position),
			typeof(EventTitlesPanel),
			new PropertyMetadata( Position.TopOrLeft ));

		/// <summary>
		/// Gets or sets a value that determines whether the panel is positioned 
		/// above or below the axis.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <b>Position</b> 
		/// property accepts the following values:
		/// <ul>
		///		<li><b>BottomOrRight</b></li>
		///		<li><b>TopOrLeft</b></li>
		/// </ul>
		/// <br />
		/// </p>
		/// </remarks>
		/// <seealso cref="PositionProperty"/>
		/// <seealso cref="XamTimeline.Position"/>
		/// <seealso cref="TimelineSeries.Position"/>
		public Position Position
		{
			get
			{
				return (Position)this.GetValue(EventTitlesPanel.PositionProperty);
			}
			set
			{
				this.SetValue(EventTitlesPanel.PositionProperty, value);
			}
		}

		#endregion //Position	
	
		#endregion //Properties	
	
		#region Methods

		#region Internal

		/// <summary>
		/// Adds event titles to the titles panel and clear panel children before.
		/// </summary>
		/// <param name="newTitles">The event titles list.</param>
		internal void SwitchElements( List<EventTitle> newTitles )
		{
			// Children are cleared first so every title in the list is added back exactly once; a
			// title missing from the list leaves the panel along with its line.
			this.Children.Clear( );
			foreach ( var title in newTitles )
			{	
				this.AddEventTitle( title );
			}
		}

		#endregion //Internal
	
		#region Private

		/// <summary>
		/// Adds event title associated with <see cref="EventEntry"/> to the timeline.
		/// </summary>
		/// <param name="eventTitle">EventEntry to be added.</param>
		private void AddEventTitle( EventTitle eventTitle )
		{
			// set properties
			eventTitle.SetProperties(
				eventTitle.EventEntry,
				this.Timeline.Axis );

			// The connector line is created once per title and kept on it, so titles handed back
			// from the pool reuse their line.
			Line line = eventTitle.Line;
			// creating line which associates event title with timeline.
			if ( line == null )
			{
				line = new Line();
				if ( eventTitle.LineStyle != null )
				{
					line.Style = eventTitle.LineStyle;
				}
				eventTitle.Line = line;
			}

			// if it is not added to his panel yet and already added to something.
			if ( line.Parent != null && line.Parent is Panel )
			{
				( (Panel)line.Parent ).Children.Remove( line );
			}

			// if it is not added to his panel yet and already added to something.
			if (
				eventTitle.Parent != null
				&& eventTitle.Parent is Panel )
			{
				( (Panel)eventTitle.Parent ).Children.Remove( eventTitle );
			}

			// just add the title to the panel
			this.Children.Add( line );
			// The line is added before its title, so the title is drawn over the line where the
			// two overlap.
			this.Children.Add( eventTitle );
		}

		#endregion //Private
	
		#endregion //Methods

		#region Layout Overrides
		
		#region MeasureOverride

		/// <summary>
		/// Provides the behavior for the Measure pass of Silverlight layout. Classes can override this method to define their own Measure pass behavior.
		/// </summary>
		/// <param name="availableSize">The available size that was given by the parent during layout.</param>
		/// <returns>The size that is required by the element.</returns>
		protected override Size MeasureOverride( Size availableSize )
		{
			// Only titles are measured; line sizes are not needed, since lines are arranged over
			// the whole panel.
			foreach ( EventTitle item in this.Children.OfType<EventTitle>( ) )
			{
				// measurement is not precise but helps me to control layout.
				item.Measure( availableSize );
			}

			// Panel's base measure returns an empty size, so the panel takes its size from its
			// parent rather than from the titles.
			return base.MeasureOverride( availableSize );
		}

		#endregion //MeasureOverride	
	
		#region ArrangeOverride

		/// <summary>
		/// When implemented in a derived class, positions child elements and determines a size for a 
		/// <see cref="T:System.Windows.FrameworkElement"/> derived class.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>
		/// The actual size that is used after the element is arranged in layout.
		/// </returns>
		protected override Size ArrangeOverride( Size finalSize )
		{
			this.LayoutElements(finalSize);
			return finalSize;
		}

		#endregion //ArrangeOverride	
	
		#region LayoutElements
		/// <summary>
		/// Layout elements
		/// </summary>
		private void LayoutElements( Size finalSize )
		{
			// The early return also means Timeline is not read when there are no titles.
			if ( this.Children.Count == 0 )
			{
				return;
			}

			// When title layout settings are enabled, the row-based algorithm places every title
			// and this simple pass is skipped.
			if ( this.Timeline.EventTitleLayoutSettings != null
				&& this.Timeline.EventTitleLayoutSettings.Enabled )
			{
				this.PerformLayout( finalSize );
				return;
			}

			double titleX;
			double titleY;
			foreach ( EventTitle eventTitle in this.Children.OfType<EventTitle>( ) )
			{
				// Titles in this simple pass are always shown, even when they overlap one another.
				eventTitle.LayoutVisible = true;

				// The title's left edge sits at the event's time position, so the text starts at
				// the point where the connector line meets the axis.
				titleX = this.Timeline.Axis.GetWindowBasedPosition(
						eventTitle.EventEntry.TimeValue );
				titleY = 0;

				Canvas.SetLeft( 
					eventTitle,
					titleX);

				if ( this.Position == Position.BottomOrRight )
				{
					// In the bottom panel the title hugs the panel's bottom edge; for example,
					// with a panel 120 high and a title 20 high, Top is 100.
					titleY =
						finalSize.Height - eventTitle.DesiredSize.Height;
				}

				Canvas.SetTop(
					eventTitle,
					titleY );

				// we to know previous size when we compute new location
				// that is why we keep previous arrange geometry. Maybe there is another
				// approach, i have tried measure the title, but it didn't work at virtualizing mode.
				eventTitle.Arrange(
					new Rect(
						titleX,
						titleY,
						eventTitle.DesiredSize.Width,
						eventTitle.DesiredSize.Height ) );

				// The line is arranged after the title because ArrangeLine reads the title's
				// Canvas.Top set just above.
				this.ArrangeLine( eventTitle, finalSize );
			}
		}

		/// <summary>
		/// Performs the layout on the titles.
		/// </summary>
		/// <param name="finalSize">Size of the panel.</param>
		private void PerformLayout( Size finalSize )
		{
			var axis = this.Timeline.Axis;
			// With no axis or an invalid one, no positions can be worked out, so titles keep
			// whatever arrangement they already had.
			if ( axis == null || axis.IsValid == false )
				return;

			var axisBounds = new Rect( 0, 0, finalSize.Width, finalSize.Height );
			var titles = this.Children.OfType<EventTitle>( );

			// TFS 155176 - Rows too high.  Use a variation of the RowBasedLayoutAlgorithm
			var algorithm = new RowBasedLayoutAlgorithm( this);
			
			algorithm.Layout( axisBounds, titles );

			// Lines are placed only after the algorithm has positioned every title, because each
			// line ends at its title's Top.
			foreach ( EventTitle eventTitle in this.Children.OfType<EventTitle>( ) )
			{
				// Layout lines
				this.ArrangeLine( eventTitle, finalSize );
			}
		}

		/// <summary>
		/// Arranges the title's line.
		/// </summary>
		/// <param name="title">Event title.</param>
		/// <param name="size">Original size.</param>
		private void ArrangeLine( EventTitle title, Size size )
		{
			if ( title == null )
				return;

			// Collapsed or hidden titles leave their line where it was last arranged.
			if ( title.Visibility != System.Windows.Visibility.Visible )
				return;

			Line line = title.Line as Line;
			if ( line == null )
				return;

			if ( title.LayoutVisible == false )
			{
				// A title that the layout hid gets its line arranged to an empty rect off the
				// panel, so no stray connector is drawn.
				line.Arrange( new Rect( -1, -1, 0, 0 ) );
				return;
			}

			double line_y1 = -1.0;
			double line_y1_end;

			// TFS 151857
			double height = line.Margin.Bottom + line.Margin.Top;

			if ( this.Position == Position.TopOrLeft )
			{
				// In the top panel the line runs from the panel's bottom, next to the axis, up to
				// the title's top edge.
				line_y1 = size.Height - height;
				line_y1_end = Canvas.GetTop( title );
			}
			else
			{
				// In the bottom panel the line starts at the panel's top, next to the axis, and
				// runs down to the title's bottom edge.
				line_y1 = 0;

				double top = Canvas.GetTop( title );
				line_y1_end = top + title.ActualHeight - height;
			}

			double line_x1 = this.Timeline.Axis.GetWindowBasedPosition(
				title.EventEntry.TimeValue );

			line.X1 = line_x1;
			line.X2 = line_x1;
			line.Y1 = line_y1;
			line.Y2 = line_y1_end;

			// TFS 152498 - Add Margins
			var bounds = new Rect( new Point( 0, 0 ), size );
			// Line coordinates are absolute, so the line is arranged over the whole panel rather
			// than a tight rect.
			line.Arrange( bounds );
		}

		#endregion //LayoutElements	
 
		#endregion //Layout Overrides	
	}
}
