namespace Synetors.Controls.Maps
{
	using System.Runtime.CompilerServices;
	using System.Windows;
	using Synetors.Shared;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using Synetors.Controls.Charts;
	
	/// <summary>
	/// Represents series of points displayed on a Geographic Map.
	/// </summary>
	[WidgetModule("GeographicMap")]
	public class GeographicHighDensityScatterSeries : GeographicMapSeriesHost<HighDensityScatterSeries>
	{
		#region Constants
		/// <summary>
		/// Each constant must match the name passed to DependencyProperty.Register below. The
		/// switch in PropertyUpdatedOverride and the binding paths in the view both rely on that
		/// match.
		/// </summary>
		internal const string LatitudeMemberPathPropertyName = "LatitudeMemberPath";
		internal const string LongitudeMemberPathPropertyName = "LongitudeMemberPath";
		internal const string UseBruteForcePropertyName = "UseBruteForce";
		internal const string ProgressiveLoadPropertyName = "ProgressiveLoad";
		internal const string MouseOverEnabledPropertyName = "MouseOverEnabled";
		internal const string UseSquareCutoffStylePropertyName = "UseSquareCutoffStyle";
		internal const string HeatMinimumPropertyName = "HeatMinimum";
		internal const string HeatMaximumPropertyName = "HeatMaximum";
		#endregion // Constants

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicHighDensityScatterSeries"/> class.
		/// </summary>
		public GeographicHighDensityScatterSeries()
		{
			this.DefaultStyleKey = typeof(GeographicHighDensityScatterSeries);
		}
		#endregion // Constructor

		#region Base class overrides

		#region GeographicHighDensityScatterSeriesView

		protected override SeriesView CreateView()
		{
			return new GeographicHighDensityScatterSeriesView(this);
		}
		
		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// The cast throws unless CreateView returns a GeographicHighDensityScatterSeriesView.
			// Every case in PropertyUpdatedOverride dereferences this property, so it must be set
			// before any of those properties change.
			this.HighDensityScatterView = (GeographicHighDensityScatterSeriesView)view;
		}
		
		internal GeographicHighDensityScatterSeriesView HighDensityScatterView { get; set; }
		#endregion // GeographicHighDensityScatterSeriesView
		
		#region CreateSeries
		/// <summary>
		/// Creates a new instance of the <see cref="HighDensityScatterSeries"/> class.
		/// </summary>
		protected override HighDensityScatterSeries CreateSeries()
		{
			// The new instance is not stored in the private HighDensityScatterSeries property
			// below. Code that needs the chart series reads HostedSeries instead.
			return new HighDensityScatterSeries();
		}
		#endregion // CreateSeries

		#region HighDensityScatterSeries
		/// <summary>
		/// Nothing in this class assigns this property, so it stays null here.
		/// </summary>
		private HighDensityScatterSeries HighDensityScatterSeries { get; set; }
		#endregion // HighDensityScatterSeries
		#endregion // Base class overrides

		#region Properties

		#region LatitudeMemberPath

		/// <summary>
		/// Identifies the dependency property.
		/// </summary>
		public static readonly DependencyProperty LatitudeMemberPathProperty = DependencyProperty.Register("LatitudeMemberPath",
			typeof(string),
			typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(null, (sender, e) =>
			{
				(sender as GeographicHighDensityScatterSeries).RaisePropertyChanged(LatitudeMemberPathPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the name of the property path to look up Latitude coordinates.
		/// </summary>
		public string LatitudeMemberPath
		{
			get
			{
				return (string)base.GetValue(GeographicHighDensityScatterSeries.LatitudeMemberPathProperty);
			}
			set
			{
				base.SetValue(GeographicHighDensityScatterSeries.LatitudeMemberPathProperty, value);
			}
		}
		#endregion // LatitudeMemberPath

		#region LongitudeMemberPath

		/// <summary>
		/// Identifies the dependency property.
		/// </summary>
		public static readonly DependencyProperty LongitudeMemberPathProperty = DependencyProperty.Register("LongitudeMemberPath",
			typeof(string),
			typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(null, (sender, e) =>
			{
				(sender as GeographicHighDensityScatterSeries).RaisePropertyChanged(LongitudeMemberPathPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the name of the property path to look up Longitude coordinates.
		/// </summary>
		public string LongitudeMemberPath
		{
			get
			{
				return (string)base.GetValue(GeographicHighDensityScatterSeries.LongitudeMemberPathProperty);
			}
			set
			{
				base.SetValue(GeographicHighDensityScatterSeries.LongitudeMemberPathProperty, value);
			}
		}
		#endregion // LongitudeMemberPath

		#region UseBruteForce

		/// <summary>
		/// Identifies the dependency property.
		/// </summary>
		public static readonly DependencyProperty UseBruteForceProperty = DependencyProperty.Register("UseBruteForce",
			typeof(bool),
			typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(false, (sender, e) =>
			{
				(sender as GeographicHighDensityScatterSeries).RaisePropertyChanged(UseBruteForcePropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets a value indicating whether to use the slower brute-force search method.
		/// </summary>
		public bool UseBruteForce
		{
			get
			{
				return (bool)base.GetValue(GeographicHighDensityScatterSeries.UseBruteForceProperty);
			}
			set
			{
				base.SetValue(GeographicHighDensityScatterSeries.UseBruteForceProperty, value);
			}
		}
		#endregion // UseBruteForce

		#region ProgressiveLoad

		/// <summary>
		/// Identifies the dependency property.
		/// </summary>
		public static readonly DependencyProperty ProgressiveLoadProperty = DependencyProperty.Register("ProgressiveLoad",
			typeof(bool),
			typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(true, (sender, e) =>
			{
				(sender as GeographicHighDensityScatterSeries).RaisePropertyChanged(ProgressiveLoadPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets a value indicating whether to sort the grid for use in progressive loading.
		/// </summary>
		public bool ProgressiveLoad
		{
			get
			{
				return (bool)base.GetValue(GeographicHighDensityScatterSeries.ProgressiveLoadProperty);
			}
			set
			{
				base.SetValue(GeographicHighDensityScatterSeries.ProgressiveLoadProperty, value);
			}
		}
		#endregion // ProgressiveLoad

		#region MouseOverEnabled

		/// <summary>
		/// Identifies the dependency property.
		/// </summary>
		public static readonly DependencyProperty MouseOverEnabledProperty = DependencyProperty.Register("MouseOverEnabled",
			typeof(bool),
			typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(false, (sender, e) =>
			{
				(sender as GeographicHighDensityScatterSeries).RaisePropertyChanged(MouseOverEnabledPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets a value indicating whether to perform hit detection.
		/// </summary>
		public bool MouseOverEnabled
		{
			get
			{
				return (bool)base.GetValue(GeographicHighDensityScatterSeries.MouseOverEnabledProperty);
			}
			set
			{
				base.SetValue(GeographicHighDensityScatterSeries.MouseOverEnabledProperty, value);
			}
		}
		#endregion // MouseOverEnabled

		#region UseSquareCutoffStyle

		/// <summary>
		/// Identifies the dependency property.
		/// </summary>
		public static readonly DependencyProperty UseSquareCutoffStyleProperty = DependencyProperty.Register("UseSquareCutoffStyle",
			typeof(bool),
			typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(false, (sender, e) =>
			{
				(sender as GeographicHighDensityScatterSeries).RaisePropertyChanged(UseSquareCutoffStylePropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets a value indicating whether to use a sharper heat color fade style, with a smaller cutoff.
		/// </summary>
		public bool UseSquareCutoffStyle
		{
			get
			{
				return (bool)base.GetValue(GeographicHighDensityScatterSeries.UseSquareCutoffStyleProperty);
			}
			set
			{
				base.SetValue(GeographicHighDensityScatterSeries.UseSquareCutoffStyleProperty, value);
			}
		}
		#endregion // UseSquareCutoffStyle

		#region HeatMinimum

		/// <summary>
		/// Identifies the dependency property.
		/// </summary>
		public static readonly DependencyProperty HeatMinimumProperty = DependencyProperty.Register("HeatMinimum",
			typeof(double),
			typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(0d, (sender, e) =>
			{
				(sender as GeographicHighDensityScatterSeries).RaisePropertyChanged(HeatMinimumPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the minimum value to use when computing heat colors.
		/// </summary>
		public double HeatMinimum
		{
			get
			{
				return (double)base.GetValue(GeographicHighDensityScatterSeries.HeatMinimumProperty);
			}
			set
			{
				base.SetValue(GeographicHighDensityScatterSeries.HeatMinimumProperty, value);
			}
		}
		#endregion // HeatMinimum

		#region HeatMaximum

		/// <summary>
		/// Identifies the dependency property.
		/// </summary>
		public static readonly DependencyProperty HeatMaximumProperty = DependencyProperty.Register("HeatMaximum",
			typeof(double),
			typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(50d, (sender, e) =>
			{
				(sender as GeographicHighDensityScatterSeries).RaisePropertyChanged(HeatMaximumPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the maximum value to use when computing heat colors.
		/// </summary>
		public double HeatMaximum
		{
			get
			{
				return (double)base.GetValue(GeographicHighDensityScatterSeries.HeatMaximumProperty);
			}
			set
			{
				base.SetValue(GeographicHighDensityScatterSeries.HeatMaximumProperty, value);
			}
		}
		#endregion // HeatMaximum

		#region PropertyUpdatedOverride
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			// Apart from SeriesViewer, every handler called here has an empty body. Values
			// actually reach the hosted series through the bindings set in the view's
			// OnHostedSeriesUpdated, not through this switch.
			switch (propertyName)
			{
				// The axes are taken from the current SeriesViewer. A new viewer therefore
				// requires the axis bindings to be rebuilt against it.
				case "SeriesViewer":
					this.HighDensityScatterView.OnSeriesViewerUpdated();
					break;
				case LongitudeMemberPathPropertyName:
					this.HighDensityScatterView.OnLongitudeMemberPathUpdated();
					break;
				case LatitudeMemberPathPropertyName:
					this.HighDensityScatterView.OnLatitudeMemberPathUpdated();
					break;
				case UseBruteForcePropertyName:
					this.HighDensityScatterView.OnUseBruteForceUpdated();
					break;
				case ProgressiveLoadPropertyName:
					this.HighDensityScatterView.OnProgressiveLoadUpdated();
					break;
				case MouseOverEnabledPropertyName:
					this.HighDensityScatterView.OnMouseOverEnabledUpdated();
					break;
				case UseSquareCutoffStylePropertyName:
					this.HighDensityScatterView.OnUseSquareCutoffStyleUpdated();
					break;
				case "XAxis":
					this.HighDensityScatterView.OnXAxisUpdated();
					break;
				case "YAxis":
					this.HighDensityScatterView.OnYAxisUpdated();
					break;
				case HeatMinimumPropertyName:
					this.HighDensityScatterView.OnHeatMinimumPropertyUpdated();
					break;
				case HeatMaximumPropertyName:
					this.HighDensityScatterView.OnHeatMaximumPropertyUpdated();
					break;
			}
		}
		#endregion // PropertyUpdatedOverride

		#region UseDeferredMouseEnterAndLeave
		/// <summary>
		/// Gets or sets a value indicating whether mouse enter and leave actions will be deferred until mouse-up to take in to account any changes made in the async portion of the item rendering.
		/// </summary>
		protected override bool UseDeferredMouseEnterAndLeave
		{
			// Always true for this series. Mouse enter and leave are held back until mouse-up so
			// that they see changes made while items render asynchronously.
			get { return true; }
		}
		#endregion


		#endregion Properties
	}
}
