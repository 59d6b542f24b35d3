using System;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Windows;
using System.Windows.Data;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A GeographicSeries instance that can display data related to latitude and longitude
	/// as symbols at the associated locations on the map.
	/// </summary>
	[WidgetModule("GeographicMap")]
	public class GeographicSymbolSeries : GeographicMapSeriesHost<ScatterSeries>
	{
        #region Constructor

        /// <summary>
        /// Creates a new instance of the GeographicSymbolSeries class.
        /// </summary>
		public GeographicSymbolSeries()
		{
			// Lets WPF find the default style keyed to this type instead of the base host's style.
			this.DefaultStyleKey = typeof(GeographicSymbolSeries);
		}

        #endregion Constructor

		#region Overrides

		/// <summary>
		/// Creates the behavior provider for this series.
		/// </summary>
		/// <returns>The behavior provider.</returns>
		protected override SeriesView CreateView()
		{
			// The view needs this series to build bindings from its properties, so it is handed
			// the model at construction.
			return new GeographicSymbolSeriesView(this);
		}

		/// <summary>
		/// Called when the view has been created.
		/// </summary>
		/// <param name="view">The view that was created.</param>
		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// The cast assumes CreateView produced the view, which holds as long as CreateView
			// returns a GeographicSymbolSeriesView.
			this.SymbolView = (GeographicSymbolSeriesView)view;
		}

		internal GeographicSymbolSeriesView SymbolView { get; set; }

		/// <summary>
		/// Constructs the hosted series.
		/// </summary>
		/// <returns>The new hosted series.</returns>
		protected override ScatterSeries CreateSeries()
		{
			// A fresh scatter series does the actual marker layout and drawing, and this series
			// only forwards settings to it.
			return new ScatterSeries();
		}

		private ScatterSeries ScatterSeries { get; set; }
		#endregion

		#region Internal Properties

		/// <summary>
		/// These names must match the strings given to DependencyProperty.Register, because
		/// PropertyUpdatedOverride switches on the name raised by the change callbacks.
		/// </summary>
		internal const string LatitudeMemberPathPropertyName = "LatitudeMemberPath";
		internal const string LongitudeMemberPathPropertyName = "LongitudeMemberPath";
		internal const string MarkerTypePropertyName = "MarkerType";
		internal const string MarkerTemplatePropertyName = "MarkerTemplate";
		internal const string MarkerCollisionAvoidancePropertyName = "MarkerCollisionAvoidance";
		internal const string MarkerBrushPropertyName = "MarkerBrush";
		internal const string MarkerOutlinePropertyName = "MarkerOutline";
		/// <summary>
		/// MaximumMarkers defaults to 400 both in its metadata and in the WidgetDefaultNumber
		/// attribute. The two must change together.
		/// </summary>
		internal const string MaximumMarkersPropertyName = "MaximumMarkers";

		#endregion Internal Properties

		#region Public Properties

		/// <summary>
		/// Identifies the <see cref="LatitudeMemberPath" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty LatitudeMemberPathProperty = DependencyProperty.Register("LatitudeMemberPath",
						typeof(string), typeof(GeographicSymbolSeries), new PropertyMetadata(null, 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					((GeographicSymbolSeries)sender).RaisePropertyChanged("LatitudeMemberPath", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LongitudeMemberPath" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty LongitudeMemberPathProperty = DependencyProperty.Register("LongitudeMemberPath",
						typeof(string), typeof(GeographicSymbolSeries), new PropertyMetadata(null, 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					((GeographicSymbolSeries)sender).RaisePropertyChanged("LongitudeMemberPath", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="MarkerType" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerTypeProperty = DependencyProperty.Register("MarkerType",
						typeof(MarkerType), typeof(GeographicSymbolSeries), new PropertyMetadata(MarkerType.Automatic, 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerType", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="MarkerTemplate" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerTemplateProperty = DependencyProperty.Register("MarkerTemplate",
						typeof(DataTemplate), typeof(GeographicSymbolSeries), new PropertyMetadata(null, 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerTemplate", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="MarkerCollisionAvoidance" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerCollisionAvoidanceProperty = DependencyProperty.Register("MarkerCollisionAvoidance",
						typeof(CollisionAvoidanceType), typeof(GeographicSymbolSeries), new PropertyMetadata(CollisionAvoidanceType.None, 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerCollisionAvoidance", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="MarkerBrush" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerBrushProperty = DependencyProperty.Register("MarkerBrush",
						typeof(Brush), typeof(GeographicSymbolSeries), new PropertyMetadata(
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerBrush", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="MarkerOutline" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerOutlineProperty = DependencyProperty.Register("MarkerOutline",
						typeof(Brush), typeof(GeographicSymbolSeries), new PropertyMetadata(
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerOutline", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="MaximumMarkers" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaximumMarkersProperty = DependencyProperty.Register("MaximumMarkers",
						typeof(int), typeof(GeographicSymbolSeries), new PropertyMetadata(400, 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					((GeographicSymbolSeries)sender).RaisePropertyChanged("MaximumMarkers", e.OldValue, e.NewValue);
				}));



		/// <summary>
		/// Name of the member that provides the latitude.
		/// </summary>
		public string LatitudeMemberPath
		{
			get
			{
				return (string)GetValue(LatitudeMemberPathProperty);
			}
			set
			{
				this.SetValue(LatitudeMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Name of the member that provides the longitude.
		/// </summary>
		public string LongitudeMemberPath
		{
			get
			{
				return (string)GetValue(LongitudeMemberPathProperty);
			}
			set
			{
				this.SetValue(LongitudeMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Type of marker.
		/// </summary>
		public MarkerType MarkerType
		{
			get
			{
				return (MarkerType)GetValue(MarkerTypeProperty);
			}
			set
			{
				this.SetValue(MarkerTypeProperty, value);
			}
		}

		/// <summary>
		/// Method used to prevent overlapping of symbols on the map.
		/// </summary>
		public CollisionAvoidanceType MarkerCollisionAvoidance
		{
			get
			{
				return (CollisionAvoidanceType)GetValue(MarkerCollisionAvoidanceProperty);
			}
			set
			{
				this.SetValue(MarkerCollisionAvoidanceProperty, value);
			}
		}

		/// <summary>
		/// Marker template to use instead of one of the available marker types.
		/// </summary>
		public DataTemplate MarkerTemplate
		{
			get
			{
				return (DataTemplate)GetValue(MarkerTemplateProperty);
			}
			set
			{
				this.SetValue(MarkerTemplateProperty, value);
			}
		}

		/// <summary>
		/// Specifies the brush to be used to paint background markers.
		/// </summary>
		public Brush MarkerBrush
		{
			get
			{
				return (Brush)GetValue(MarkerBrushProperty);
			}
			set
			{
				this.SetValue(MarkerBrushProperty, value);
			}
		}

		/// <summary>
		/// Specifies the brush to be used to outline markers.
		/// </summary>
		public Brush MarkerOutline
		{
			get
			{
				return (Brush)GetValue(MarkerOutlineProperty);
			}
			set
			{
				this.SetValue(MarkerOutlineProperty, value);
			}
		}

		/// <summary>
		/// The maximum number of markers that should be displayed at any one time.
		/// if there are more items to be displayed than this value, an overflow 
		/// will be displayed instead of markers.
		/// </summary>
		[WidgetDefaultNumber(400)]
		public int MaximumMarkers
		{
			get
			{
				return (int)GetValue(MaximumMarkersProperty);
			}
			set
			{
				this.SetValue(MaximumMarkersProperty, value);
			}
		}



		#endregion Public Properties

		#region Internal Methods

		/// <summary>
		/// Gets called whenever a property on this object has changed.
		/// </summary>
		/// <param name="sender">The object which was updated.</param>
		/// <param name="propertyName">The name of the property that was updated.</param>
		/// <param name="oldValue">The old value of the property that was changed.</param>
		/// <param name="newValue">The new updated value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, Object oldValue, Object newValue)
		{
			// The base class handles its own properties first, which includes any work it does
			// when the viewer changes before the axes are bound below.
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			// Cases are matched against the registered property names, so renaming a dependency
			// property means updating its name constant too. "SeriesViewer", "XAxis" and "YAxis"
			// come from the base class. SymbolView is set in OnViewCreated, so a change raised
			// before the view exists would fail here.
			switch (propertyName as string)
			{
			case "SeriesViewer":
				this.SymbolView.OnSeriesViewerUpdated();
				break;
			case LongitudeMemberPathPropertyName:
				this.SymbolView.OnLongitudeMemberPathUpdated();
				break;
			case LatitudeMemberPathPropertyName:
				this.SymbolView.OnLatitudeMemberPathUpdated();
				break;
			case MarkerCollisionAvoidancePropertyName:
				this.SymbolView.OnMarkerCollisionAvoidanceUpdated();
				break;
			case MarkerTypePropertyName:
				this.SymbolView.OnMarkerTypeUpdated();
				break;
			case MarkerTemplatePropertyName:
				this.SymbolView.OnMarkerTemplateUpdated();
				break;
			case MaximumMarkersPropertyName:
				this.SymbolView.OnMaximumMarkersUpdated();
				break;
			case "XAxis":
				this.SymbolView.OnXAxisUpdated();
				break;
			case "YAxis":
				this.SymbolView.OnYAxisUpdated();
				break;
			case MarkerBrushPropertyName:
				this.SymbolView.OnMarkerBrushUpdated();
				break;
			case MarkerOutlinePropertyName:
				this.SymbolView.OnMarkerOutlineUpdated();
				break;
			}
		}

		#endregion Internal Methods
	}

	/// <summary>
	/// View that keeps the hosted ScatterSeries in step with this series. Every public setting
	/// reaches the scatter series through a data binding made in OnHostedSeriesUpdated, so the
	/// empty On...Updated handlers below need no work of their own.
	/// </summary>
	internal class GeographicSymbolSeriesView : HostSeriesView<ScatterSeries>
	{
		public GeographicSymbolSeriesView(GeographicSymbolSeries model) : base (model)
		{
			this.SymbolModel = model;
		}

		GeographicSymbolSeries SymbolModel{get;set;}

		internal override void OnHostedSeriesUpdated()
		{
			base.OnHostedSeriesUpdated();
			// Each binding takes this series as its source, so a later change to one of these
			// properties flows into the hosted series without a handler. A new forwarded property
			// needs its own binding here, or the scatter series keeps its own default.
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.MarkerCollisionAvoidanceProperty, 
				new System.Windows.Data.Binding("MarkerCollisionAvoidance") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.MaximumMarkersProperty, 
				new System.Windows.Data.Binding("MaximumMarkers") { Source = this.SymbolModel });
			// Longitude feeds the X member path and latitude the Y member path. Swapping these two
			// bindings would mirror every marker across the diagonal of the map.
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.XMemberPathProperty, 
				new System.Windows.Data.Binding("LongitudeMemberPath") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.YMemberPathProperty, 
				new System.Windows.Data.Binding("LatitudeMemberPath") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.MarkerTypeProperty, 
				new System.Windows.Data.Binding("MarkerType") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.MarkerTemplateProperty, 
				new System.Windows.Data.Binding("MarkerTemplate") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.MarkerBrushProperty, 
				new System.Windows.Data.Binding("MarkerBrush") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.MarkerOutlineProperty, 
				new System.Windows.Data.Binding("MarkerOutline") { Source = this.SymbolModel });

		}

		internal void OnLongitudeMemberPathUpdated()
		{
		}

		internal void OnLatitudeMemberPathUpdated()
		{
		}

		internal void OnMarkerCollisionAvoidanceUpdated()
		{
		}

		internal void OnMarkerTypeUpdated()
		{
		}

		internal void OnMarkerTemplateUpdated()
		{
		}

		internal void OnMaximumMarkersUpdated()
		{
		}

		/// <summary>
		/// Hides the base member; axis changes reach the hosted series through the viewer bindings,
		/// so nothing is done here.
		/// </summary>
		internal new void OnXAxisUpdated()
		{
		}

		internal new void OnYAxisUpdated()
		{
		}

		/// <summary>
		/// Hides the base member rather than overriding it, so it runs only when called through a
		/// GeographicSymbolSeriesView reference, as PropertyUpdatedOverride does.
		/// </summary>
		internal new void OnSeriesViewerUpdated()
		{
			// The map's axes belong to the series viewer, so they can only be bound once a viewer
			// is set. The source is the viewer object present at this call, and a new viewer is
			// picked up only because this method runs again on each "SeriesViewer" change.
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.XAxisProperty, 
				new System.Windows.Data.Binding("XAxis") { Source = this.SymbolModel.SeriesViewer });
			this.SymbolModel.HostedSeries.SetBinding(ScatterSeries.YAxisProperty, 
				new System.Windows.Data.Binding("YAxis") { Source = this.SymbolModel.SeriesViewer });
		}

		internal void OnMarkerBrushUpdated()
		{
		}

		internal void OnMarkerOutlineUpdated()
		{
		}

	}
}
