using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// XamTimeline's drawing area which contains marks, stripes, titles, events, details.
	/// </summary>
	[StyleTypedProperty( Property = "SceneGridStyle", StyleTargetType = typeof( Grid ) )]
	[TemplatePart( Name = "StripesPanelElement", Type = typeof( StripesPanel ) )]
	[TemplatePart( Name = "TitlesPanelBottomOrRightElement", Type = typeof( EventTitlesPanel ) )]
	[TemplatePart( Name = "AxisPaneElement", Type = typeof( Panel ) )]
    [TemplatePart(Name = "GridLinesPanelElement", Type = typeof(GridLinesPanel))]
    [TemplatePart(Name = "TitlesPanelTopOrLeftElement", Type = typeof(EventTitlesPanel))]
	public class Scene : Control
	{
		#region Private Members

		private const string AxisPaneElementName = "AxisPaneElement";
		private const string TitlesPanelTopOrLeftElementName = "TitlesPanelTopOrLeftElement";
		private const string TitlesPanelBottomOrRightElementName = "TitlesPanelBottomOrRightElement";
		private const string GridLinesPanelElementName = "GridLinesPanelElement";
		private const string StripesPanelElementName = "StripesPanelElement";

		// TFS181883: Added to fix element transfer issue.
		private TimelineAxis 		_axis;
		private Panel _axisPane;
		private EventTitlesPanel _titlesPanelTopOrLeft;
		private EventTitlesPanel _titlesPanelBottomOrRight;
		private GridLinesPanel _gridLinesPanel;
		private StripesPanel _stripesPanel;
		private XamTimeline		_timeline;
		private Canvas _detailsCanvas;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Scene"/> class.
		/// </summary>

		public Scene()
		{
			this.DefaultStyleKey = typeof( Scene );
			// Every resize resets the clip and rebuilds the whole scene.
			this.SizeChanged += Scene_SizeChanged;
		}
		#endregion //Constructor	

		#region Properties	

		#region Public

		#region SceneGridStyle

		/// <summary>
		/// Identifies the <see cref="SceneGridStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SceneGridStyleProperty = DependencyProperty.Register(
			"SceneGridStyle",
			typeof( Style ),
			typeof( Scene ),
			null );

		/// <summary>
		/// Gets or sets the Style applied to the Grid containing the TimelineAxis, 
		/// EventTitlesPanels, GridLines, and Details.
		/// </summary>
		/// <seealso cref="SceneGridStyleProperty"/>
		public Style SceneGridStyle
		{
			get
			{
				return (Style)this.GetValue( Scene.SceneGridStyleProperty );
			}
			set
			{
				this.SetValue( Scene.SceneGridStyleProperty, value );
			}
		}

		#endregion //SceneGridStyle

		#endregion //Public

		#region Internal

		#region Axis

		internal TimelineAxis Axis
		{
			get
			{
				return this._axis;
			}
			set
			{
				// TFS181883
				// Since we are reusing the Axis object and its underlying Canvases, we need remove the items 
				// from the AxisEventsPanel.
				if (this._axis != null && this._axis.AxisPane != null && this._axis.AxisPane.AxisEventsPanel != null)
					this._axis.AxisPane.AxisEventsPanel.Children.Clear();

				this._axis = value;

				// TFS181883 - if we don't have an axis pane then return. This occurs when we are first created, but 
				// not connected to our template yet.
				if (this.AxisPane == null)
					return;

				if (this.AxisPane.Children.Count > 0)
				{
					// The title panels are cleared together with the pane so that no titles are
					// left from the previous axis.
					this.TitlesPanelBottomOrRight.Children.Clear();
					this.TitlesPanelTopOrLeft.Children.Clear();
					this.AxisPane.Children.Clear();
				}

				// remove previous parent
				ClearParent(value);

                this.AxisPane.Children.Add(value);

				// TFS157482 - Force a layout update on the pane so we know its real size.
				this.AxisPane.UpdateLayout();

				// TFS157482
				ArrangeElements();
			}
		}

		#endregion //Axis

		#region AxisPane

		private Panel AxisPane
		{
			get
			{
				return this._axisPane;
			}
			set
			{
				this._axisPane = value;
			}
		}

		#endregion //AxisPane

		#region TitlesPanelTopOrLeft

		internal EventTitlesPanel TitlesPanelTopOrLeft
		{
			get
			{
				return this._titlesPanelTopOrLeft;
			}
			set
			{
				this._titlesPanelTopOrLeft = value;
			}
		}

		#endregion //TitlesPanelTopOrLeft

		#region TitlesPanelBottomOrRight

		internal EventTitlesPanel TitlesPanelBottomOrRight
		{
			get
			{
				return this._titlesPanelBottomOrRight;
			}
			set
			{
				this._titlesPanelBottomOrRight = value;
			}
		}

		#endregion //TitlesPanelBottomOrRight

		#region GridLinesPanel

		internal GridLinesPanel GridLinesPanel
		{
			get
			{
				return this._gridLinesPanel;
			}
			set
			{
				this._gridLinesPanel = value;
			}
		}

		#endregion //GridLinesPanel

		#region StripesPanel

		internal StripesPanel StripesPanel
		{
			get
			{
				return this._stripesPanel;
			}
			set
			{
				this._stripesPanel = value;
			}
		}

		#endregion //StripesPanel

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

		#endregion // Internal
		#region Private

		#region DetailsCanvas

		private Canvas DetailsCanvas
		{
			get
			{
				return this._detailsCanvas;
			}
			set
			{
				this._detailsCanvas = value;
			}
		}

		#endregion //DetailsCanvas

		#endregion //Private

		#endregion //Properties			

		#region Methods

		#region Public

		#region OnApplyTemplate

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// TFS157482 - Need to clear children if already loaded.
			if ( this.AxisPane != null )
				this.AxisPane.Children.Clear();

			this.AxisPane = this.GetTemplateChild( Scene.AxisPaneElementName ) as Panel;

			// TFS157482 - Need to clear children if already loaded.
			if ( this.GridLinesPanel != null )
				this.GridLinesPanel.Children.Clear();

			this.GridLinesPanel = this.GetTemplateChild( Scene.GridLinesPanelElementName ) as GridLinesPanel;

			if ( this.GridLinesPanel != null )
				this.GridLinesPanel.Timeline = this.Timeline;

			// TFS157482 - Need to clear children if already loaded.
			if ( this.StripesPanel != null )
				this.StripesPanel.Children.Clear();
			
			this.StripesPanel = this.GetTemplateChild( Scene.StripesPanelElementName ) as StripesPanel;

			if ( this.StripesPanel != null )
				this.StripesPanel.Timeline = this.Timeline;

			// TFS157482 - Need to clear children if already loaded.
			if ( this.TitlesPanelTopOrLeft != null )
				this.TitlesPanelTopOrLeft.Children.Clear();

			this.TitlesPanelTopOrLeft = this.GetTemplateChild( Scene.TitlesPanelTopOrLeftElementName ) as EventTitlesPanel;

			if ( this.TitlesPanelTopOrLeft != null )
				this.TitlesPanelTopOrLeft.Timeline = this.Timeline;



			// TFS157482 - Need to clear children if already loaded.
			if ( this.TitlesPanelBottomOrRight != null )
				this.TitlesPanelBottomOrRight.Children.Clear();

			this.TitlesPanelBottomOrRight = this.GetTemplateChild( Scene.TitlesPanelBottomOrRightElementName ) as EventTitlesPanel;

			if ( this.TitlesPanelBottomOrRight != null )
				this.TitlesPanelBottomOrRight.Timeline = this.Timeline;

			if (this.Timeline != null)
			{
			    // Assigning Axis places it in the new pane and runs a full arrange.
			    this.Axis = this.Timeline.Axis;
                this.DetailsCanvas = this.Timeline.DetailsCanvas;
			}
		}

		#endregion //OnApplyTemplate	
    
		#endregion //Public	
        
		#region Internal

		internal void ArrangeElements()
		{
			// The steps below depend on one another: pooled entries are released, then the axis
			// lays out, and stripes, thumb, grid lines, details and titles are drawn only if the
			// axis came out valid.
			if ( this.Timeline == null || this.Timeline.ExceptionOccured || this.Axis == null )
				return;

			if ( this.Timeline.Series != null )
			{
				foreach ( TimelineSeries series in this.Timeline.Series )
				{
                    // Every series' active entries go back to the pool before the axis decides
                    // which entries are visible again.
                    this.Timeline.Series.Pool.ClearActiveEntries(series);
				}
			}

            this.Axis.ArrangeElements( );

			if ( !this.Axis.IsValid )
				return;

			this.Axis.DrawStripes( );

			this.Axis.ArrangeThumb( );
			this.DrawGridLines( );
            this.Timeline.ArrangeDetails();

			this.AddEventEntries( );			
		}

		#region IsThumbVisible

		/// <summary>
		/// Determines whether thumb is visible on windows or not.
		/// </summary>
		private bool IsThumbVisible( )
		{
			if ( !this.Axis.ShowThumb )
				return false;

			var thumb = this.Axis.Thumb;
			if ( thumb == null )
				return false;

			Rect thumbBounds = thumb.Bounds;

			// The thumb counts as hidden only when it lies wholly beyond the axis's left or right
			// edge.
			if ( thumbBounds.Right < 0 || thumbBounds.Left > this.Axis.ActualWidth )
			{
				return false;
			}

			return true;
		}

		#endregion //IsThumbVisible	
	
		#region ClearParent

		/// <summary>
		/// Clears parent for the element.
		/// </summary>
		/// <param name="element">Element.</param>
		internal static void ClearParent( FrameworkElement element )
		{
			if ( element == null )
				return;

			if ( element.Parent == null )
				return;

			Panel currentPanel = element.Parent as Panel;
			if ( currentPanel == null )
				return;

			// Checking Contains keeps Remove from acting when Parent is stale.
			if ( currentPanel.Children.Contains( element ) == false )
				return;

			currentPanel.Children.Remove( element );
		}

		#endregion //ClearParent


		#region ArrangeDetailses

		/// <summary>
		/// Adds event details by checking pool.
		/// </summary>
		internal void ArrangeDetailses( IList<EventEntry> entries )
		{
			// TFS165322 - Bail out if we don't have a width and height.
			if (this.ActualWidth == 0 || this.ActualHeight == 0)
				return;

			bool isThumbVisible = this.IsThumbVisible( ) && this.Axis.Visibility == Visibility.Visible;

			// The loop walks backwards because details are removed from the same collection it is
			// iterating.
			for ( int i = this.DetailsCanvas.Children.Count - 1; i >= 0; i-- )
			{
				EventDetails detail = this.DetailsCanvas.Children[ i ] as EventDetails;

				// While the thumb is hidden all details are removed; otherwise only details whose
				// entry is no longer listed are removed.
				if ( isThumbVisible == false || entries.Contains( detail.EventEntry ) == false )
				{
					if ( detail != null )
					{
						// The entry's link to its details is cleared so that a later pass creates
						// or re-adds them instead of reusing detached ones.
						detail.EventEntry.EventDetails = null;

						detail.Title = null;
						detail.Details = null;
						ClearParent( detail );
					}
				}
			}

			if ( isThumbVisible == false )
				return;

			foreach ( var item in entries )
			{
				this.ArrangeEntryDetails( item );
			}
		}

        private void ArrangeEntryDetails(EventEntry entry)
        {
            if (entry.Details == null)
                return;

            var strDetails = entry.Details as string;
            // Null details and empty-string details both get no details element.
            if (strDetails != null && strDetails == string.Empty)
                return;

            if (entry.EventDetails == null)
            {
                entry.EventDetails = new EventDetails();
                this.DetailsCanvas.Children.Add(entry.EventDetails);
            }
            else if (this.DetailsCanvas.Children.Contains(entry.EventDetails) == false)
            {
                ClearParent(entry.EventDetails);
                this.DetailsCanvas.Children.Add(entry.EventDetails);
            }

            EventDetails eventDetails = entry.EventDetails;
            eventDetails.SetProperties(entry, this.Axis);

            Panel panel;

            if (entry.Series.Position == Position.TopOrLeft)
            {
                panel = this.TitlesPanelTopOrLeft;
            }
            else
            {
                panel = this.TitlesPanelBottomOrRight;
            }

            // The details take the height of the title panel on their series' side of the axis.
            eventDetails.Height = panel.ActualHeight;

            eventDetails.EnsureLocation();
        }

		#endregion //ArrangeDetailses

		#region ArrangeTitles

		/// <summary>
		/// Add event titles by checking pool.
		/// </summary>
		private void AddEventEntries( )
		{
			List<EventTitle> topTitles = new List<EventTitle>();
			List<EventTitle> bottomTitles = new List<EventTitle>();

			var beginTitles = this.Timeline.Series.TopTitles;
			foreach ( var entry in beginTitles )
			{
				var title = AddEventTitle( entry );
				if ( title != null )
					topTitles.Add( title );
			}

			beginTitles = this.Timeline.Series.BottomTitles;
			foreach ( var entry in beginTitles )
			{
				var title = AddEventTitle( entry );
				if ( title != null )
					bottomTitles.Add( title );
			}

			// SwitchElements detaches titles from any other panel, so a title can move between the
			// top and bottom panels.
			this.TitlesPanelTopOrLeft.SwitchElements( topTitles );
			this.TitlesPanelBottomOrRight.SwitchElements( bottomTitles );
		}

		/// <summary>
		/// Add titles to their panels.
		/// </summary>
		private EventTitle AddEventTitle( EventEntry entry )
		{
			if ( entry.HasTitle( ) == false )
				return null;

			double width = this.ActualWidth;
			TimelineAxis axis = this.Timeline.Axis;

			double titleValue = axis.GetWindowBasedPosition( entry.TimeValue );

			// Only entries whose position falls within the scene's width, ends included, get a
			// title; the others return null and are left out.
			if ( titleValue >= 0 && titleValue <= width )
			{
				EventTitle eventTitle = entry.EventTitle;

				// been shown before and may be returned from pool, no need to create new 
				// and i had better use it for performance reasons.
				if ( eventTitle == null )
				{
					// The entry and the new title point at each other, so the title is reused on
					// later passes.
					eventTitle = new EventTitle( );
					eventTitle.EventEntry = entry;
					entry.EventTitle = eventTitle;
				}

				return eventTitle;
			}

			return null;
		}

		#endregion //ArrangeTitles	

		#region InvalidateLayout

		/// <summary>
		/// Invalidates the arrangement of the title panels.
		/// </summary>
		internal void InvalidateLayout()
		{
			this.TitlesPanelTopOrLeft.InvalidateArrange();
			this.TitlesPanelBottomOrRight.InvalidateArrange();
		}

		#endregion //InvalidateLayout	

		#region ClearElements

		/// <summary>
		/// Clears all elements of canvas.
		/// </summary>
		internal void ClearElements( )
		{
			this.ClearGridLines( );
			this.ClearEventTitles( );

			if ( this.Axis != null && this.Axis.AxisPane != null )
				this.Axis.AxisPane.AxisEventsPanel.Children.Clear( );
		}

		#endregion //ClearElements	
        
		#region ClearGridLines

		/// <summary>
		/// Clears vertical title and stripes lines.
		/// </summary>
		internal void ClearGridLines( )
		{
			this.GridLinesPanel.Children.Clear( );
		}

		#endregion //ClearGridLines

		#region ClearEventTitles

		/// <summary>
		/// Clears event titles panel.
		/// </summary>
		internal void ClearEventTitles( )
		{
			if ( this.TitlesPanelTopOrLeft != null )
				this.TitlesPanelTopOrLeft.Children.Clear( );

			if ( this.TitlesPanelBottomOrRight != null )
				this.TitlesPanelBottomOrRight.Children.Clear( );
		}

		#endregion //ClearEventTitles	
		
		#region DrawGridLines

		/// <summary>
		/// Draws grid lines.
		/// </summary>
		internal void DrawGridLines( )
		{
			// Grid lines are rebuilt from scratch on every call, never updated in place.
			this.ClearGridLines( );

			// TFS165604 - If the axis isn't visible, don't draw the lines
			if ( this.Axis.Visibility != Visibility.Visible )
				return;

			if ( this.Axis.ShowMinorGridLines )
			{
				var minorIntervals = this.GetMinorGridLineIntervals( );

				foreach ( var currentInterval in minorIntervals )
				{
					var currentValue = (double)currentInterval;

					// Interval values outside the visible window are skipped; values exactly at
					// WindowMinimum or WindowMaximum are kept.
					if ( currentValue < this.Axis.WindowMinimum )
						continue;

					if ( currentValue > this.Axis.WindowMaximum )
						continue;

					// Minor lines are added before major lines, so where both fall at the same
					// value the major line is drawn on top.
					Mark minorGridLine = new Mark( );
					minorGridLine.MarkValue = currentValue;
					if ( this.Axis.MinorGridLineStyle != null )
					{
						minorGridLine.Style = this.Axis.MinorGridLineStyle;
					}

					this.GridLinesPanel.Children.Add( minorGridLine );
				}
			}

			if ( this.Axis.ShowMajorGridLines )
			{
				var majorIntervals = this.GetMajorGridLineIntervals( );

				foreach ( var currentInterval in majorIntervals )
				{
					var currentValue = (double)currentInterval;

					if ( currentValue < this.Axis.WindowMinimum )
						continue;

					if ( currentValue > this.Axis.WindowMaximum )
						continue;

					Mark majorGridLine = new Mark( );
					if ( this.Axis.MajorGridLineStyle != null )
					{
						majorGridLine.Style = this.Axis.MajorGridLineStyle;
					}

					majorGridLine.MarkValue = currentValue;
					this.GridLinesPanel.Children.Add( majorGridLine );
				}
			}
		}

		/// <summary>
		/// Gets major grid line intervals.
		/// </summary>
		private IEnumerable<double> GetMajorGridLineIntervals( )
		{
			// This throwaway Mark is never shown; it only exists to read the Unit set through the
			// grid line style.
			Mark mark = new Mark( );
			if ( this.Axis.MajorGridLineStyle != null )
			{
				mark.Style = this.Axis.MajorGridLineStyle;
			}

			// A major unit of 0 means the axis's ActualUnit is used.
			var unit = mark.Unit != 0 ? mark.Unit : this.Axis.ActualUnit;
			return this.Axis.GetIntervals( unit );
		}

		/// <summary>
		/// Gets minor grid line intervals.
		/// </summary>
		private IEnumerable<double> GetMinorGridLineIntervals( )
		{
			Mark mark = new Mark( );
			if ( this.Axis.MinorGridLineStyle != null )
			{
				mark.Style = this.Axis.MinorGridLineStyle;
			}

			// A minor unit of 0 gives half the axis unit; for example, with an axis unit of 10,
			// minor lines fall every 5.
			var unit = mark.Unit != 0 ? mark.Unit : this.Axis.ActualUnit / 2;
			return this.Axis.GetIntervals( unit );
		}

		#endregion //DrawGridLines

		#endregion //Internal	

		#region Private

		#region Scene_SizeChanged

		/// <summary>
		/// Handles Silverlight control SizeChanged event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		private void Scene_SizeChanged( object sender, SizeChangedEventArgs e )
		{
			var rectangleGeometry = new RectangleGeometry( );
			rectangleGeometry.Rect =
				new Rect( 0, 0, this.ActualWidth, this.ActualHeight );
			// The clip keeps titles and details that run past the scene's bounds from drawing
			// outside it.
			this.Clip = rectangleGeometry;

			this.ArrangeElements( );
		}

		#endregion //Scene_SizeChanged

		#endregion //Private	




        #endregion //Methods
    }

}
