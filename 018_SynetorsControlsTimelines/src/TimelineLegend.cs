/*
 * Shows one legend entry for each visible series of the owning timeline, placed in a panel taken
 * from the control template. ArrangeElements rebuilds every entry from scratch, copying each
 * series' fill, stroke, style and title. It runs after the template is applied and again whenever
 * LegendItemStyle changes. Both Timeline and the template panel must be present, or it does
 * nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Synetors.Controls.Timelines
{
    [DesignTimeVisible(false)]
	[StyleTypedProperty( Property = "LegendItemStyle", StyleTargetType = typeof( LegendItem ) )]
	[StyleTypedProperty( Property = "TitleStyle", StyleTargetType = typeof( Title ) )]
	[TemplatePart(Name = "LegendItemsArea", Type = typeof(Panel))]
	public class TimelineLegend : Control
	{
		#region Private Members
		
		/// <summary>
		/// If the template has no Panel with this name, LegendItemsArea stays null and
		/// ArrangeElements returns without adding anything.
		/// </summary>
		private const string LegendItemsAreaName = "LegendItemsArea";
		private Panel _legendItemsArea;
		private XamTimeline _timeline;

		#endregion //Private Members	

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TimelineLegend"/> class.
		/// </summary>
		
		public TimelineLegend( )
		{
			this.DefaultStyleKey = typeof( TimelineLegend );
		}

		#endregion //Constructor	
		
		#region Properties

		#region Public Properties
		
		#region Title
		/// <summary>
		/// Identifies the <see cref="Title"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
			"Title",
			typeof(object),
			typeof(TimelineLegend),
			new PropertyMetadata( null, OnTitlePropertyChanged ) );

		/// <summary>
		/// A change to Title does not rebuild the legend items.
		/// </summary>
		private static void OnTitlePropertyChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
		}

		/// <summary>
		/// Gets or sets a title for TimelineLegend control.
		/// </summary>
		/// <seealso cref="TimelineLegend.TitleProperty"/>
		/// <seealso cref="XamTimeline.Legend"/>
		public object Title
		{
			get
			{
				return this.GetValue( TimelineLegend.TitleProperty );
			}
			set
			{
				this.SetValue( TimelineLegend.TitleProperty, value );
			}
		}

		#endregion //Title	

		#region TitleStyle

		/// <summary>
		/// Identifies the <see cref="TitleStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleStyleProperty = DependencyProperty.Register(
			"TitleStyle",
			typeof(Style),
			typeof(TimelineLegend),
			null );

		/// <summary>
		/// Gets or sets the Style applied to the Title of the legend.
		/// </summary>
		/// <seealso cref="TitleStyleProperty"/>
		public Style TitleStyle
		{
			get
			{
				return this.GetValue( TimelineLegend.TitleStyleProperty ) as Style;
			}
			set
			{
				this.SetValue( TimelineLegend.TitleStyleProperty, value );
			}
		}

		#endregion //TitleStyle	
    
		#region LegendItemStyle
		/// <summary>
		/// Identifies the <see cref="LegendItemStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LegendItemStyleProperty = DependencyProperty.Register(
			"LegendItemStyle",
			typeof(Style),
			typeof(TimelineLegend),
			new PropertyMetadata( OnLegendItemStylePropertyChanged ) );

		private static void OnLegendItemStylePropertyChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			TimelineLegend legend = d as TimelineLegend;
			// Forwards the change to the instance overload, which rebuilds the legend.
			legend.OnLegendItemStylePropertyChanged( e );
		}

		private void OnLegendItemStylePropertyChanged( DependencyPropertyChangedEventArgs e )
		{
			// Items take their style only when they are created, so a new LegendItemStyle shows
			// only after a full rebuild. A series' own LegendItemStyle still takes precedence.
			this.ArrangeElements( );
		}

		/// <summary>
		/// Gets or sets the Style applied to LegendItem instances.
		/// </summary>
		/// <seealso cref="LegendItemStyleProperty"/>
		public Style LegendItemStyle
		{
			get
			{
				return this.GetValue( TimelineLegend.LegendItemStyleProperty ) as Style;
			}
			set
			{
				this.SetValue( TimelineLegend.LegendItemStyleProperty, value );
			}
		}

		#endregion //LegendItemStyle
 
		#endregion //	Public Properties

		#region Private Properties

		#region LegendItemsArea

		private Panel LegendItemsArea
		{
			get
			{
				return this._legendItemsArea;
			}
			set
			{
				this._legendItemsArea = value;
			}
		}

		#endregion //LegendItemsArea	

		#endregion // Private Properties
	
		#region Internal Properties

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
    
		#endregion //Internal Properties
  
		#endregion //Properties			

        #region Methods

        #region Public


        #region OnApplyTemplate

		public override void OnApplyTemplate( )
		{
			base.OnApplyTemplate( );
			// The panel is looked up before ArrangeElements runs, so the items go into the newly
			// applied template's panel.
			this.LegendItemsArea = this.GetTemplateChild( TimelineLegend.LegendItemsAreaName ) as Panel;
			this.ArrangeElements( );
		}

		#endregion //OnApplyTemplate	
    
		#endregion //Public

		#region Internal

		internal void ArrangeElements( )
		{
			// A hidden legend is not rebuilt, so its old items stay until a later call while it is
			// visible.
			if ( this.Visibility != Visibility.Visible )
				return;

			if ( this.Timeline == null || this.LegendItemsArea == null)
				return;

			// Items are not reused. Each call discards all existing items and creates new ones.
			this.LegendItemsArea.Children.Clear( );

			// i counts every series, hidden ones included, so fallback labels match the series'
			// position in the collection. If series 0 is hidden and series 1 has no title, the
			// label ends in 1.
			for ( int i = 0; i < this.Timeline.Series.Count; i++ )
			{
				TimelineSeries series = this.Timeline.Series[ i ];

				if ( series.Visibility != Visibility.Visible )
					continue;

				LegendItem legendItem = new LegendItem( );

				// Fill and Stroke are copied only when set on the series. Otherwise the item keeps
				// its default or styled value.
				if ( series.Fill != null )
				{
					legendItem.Fill = series.Fill;
				}

				if ( series.Stroke != null )
				{
					legendItem.Stroke = series.Stroke;
				}

				// A series' own style wins over the legend-wide LegendItemStyle. If neither is
				// set, the item keeps its default style.
				if ( series.LegendItemStyle != null )
				{
					legendItem.Style = series.LegendItemStyle;
				}
				else if ( this.LegendItemStyle != null )
				{
					legendItem.Style = this.LegendItemStyle;
				}				

				// A null title or an empty string falls back to the localized "Series" text with
				// the index appended; for example, the series at index 2 gets that text followed
				// by "2". Any other object, including non-string content, is used as it is.
				object title = series.Title;
				if ( title == null )
				{
					title = SR.GetString("Series") + i;
				}
				else
				{
					string strTitle = title as string;

					if ( strTitle != null && strTitle.Length == 0 )
					{
						title = SR.GetString("Series") + i;
					}
				}

				legendItem.Content = title;				
				// Items are added in series order, so the legend follows the order of the Series
				// collection.
				this.LegendItemsArea.Children.Add( legendItem );
			}
		}
		#endregion //Internal	

		#endregion //Methods			
	}
}
