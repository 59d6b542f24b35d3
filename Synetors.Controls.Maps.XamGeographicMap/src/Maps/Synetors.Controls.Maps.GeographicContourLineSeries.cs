namespace Synetors.Controls.Maps
{
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using Synetors.Shared;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Controls.Primitives;
	using Synetors.Controls.Charts;
	
	/// <summary>
	/// Represents a series of ContourLines on a Geographic Map.
	/// </summary>
	[WidgetModule("GeographicMap")]
	public class GeographicContourLineSeries : GeographicXYTriangulatingSeries
	{
		#region Constants
		/// <summary>
		/// These names must match the registered dependency property names exactly, because
		/// PropertyUpdatedOverride switches on the string passed to RaisePropertyChanged and the
		/// bindings use them as paths.
		/// </summary>
		private const string ValueMemberPathPropertyName = "ValueMemberPath";
		private const string FillScalePropertyName = "FillScale";
		private const string ValueResolverPropertyName = "ValueResolver";
		#endregion // Constants

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicContourLineSeries"/> class.
		/// </summary>
		public GeographicContourLineSeries()
		{
			this.DefaultStyleKey = typeof(GeographicContourLineSeries);
		}
		#endregion // Constructor

		#region Base class overrides

		#region OnHostedSeriesUpdated
		/// <summary>
		/// Called when the hosted series is created and initial set-up is complete.
		/// </summary>
		protected override void OnHostedSeriesUpdated()
		{
			base.OnHostedSeriesUpdated();

			// Bindings are set here rather than in CreateSeries so that they attach to the hosted
			// series that is current once set-up is complete. A later change to ValueMemberPath or
			// FillScale on this map series then flows to the chart series without any extra
			// forwarding code.
			this.HostedSeries.SetBinding(ContourLineSeries.ValueMemberPathProperty, new Binding(ValueMemberPathPropertyName) { Source = this });
			this.HostedSeries.SetBinding(ContourLineSeries.FillScaleProperty, new Binding(FillScalePropertyName) { Source = this });
		}
		#endregion // OnHostedSeriesUpdated

		#region HostedContourLineSeries
		/// <summary>
		/// Set only by CreateSeries. It keeps the concrete ContourLineSeries type so that
		/// ValueResolver and the line properties can be assigned directly without a cast.
		/// </summary>
		internal ContourLineSeries HostedContourLineSeries { get; set; }
		#endregion // HostedContourLineSeries

		#region CreateSeries
		/// <summary>
		/// Creates the hosted <see cref="ContourLineSeries"/> instance.
		/// </summary>
		protected override XYTriangulatingSeries CreateSeries()
		{
			// The handler is attached to each new hosted series and is never detached here. If the
			// hosted series is replaced, the old one still holds a reference back to this map
			// series.
			this.HostedContourLineSeries = new ContourLineSeries();
			this.HostedContourLineSeries.TriangulationStatusChanged += new TriangulationStatusEventHandler(HostedContourLineSeries_TriangulationStatusChanged);
			return this.HostedContourLineSeries;
		}

		/// <summary>
		/// Re-raises the hosted series' event with this map series as sender, so subscribers see
		/// the map series and never the internal chart series.
		/// </summary>
		void HostedContourLineSeries_TriangulationStatusChanged(object sender, TriangulationStatusEventArgs args)
		{
			// If the event is subscribed-to, bubble up.
			TriangulationStatusEventHandler handler = this.TriangulationStatusChanged;
			// The delegate is copied to a local first, so an unsubscribe on another thread between
			// the check and the call cannot cause a null invocation.
			if (handler != null)
				handler(this, args);
		}
		#endregion // CreateSeries

		#endregion // Base class overrides

		#region Properties

		#region ValueMemberPath

		/// <summary>
		/// Identifies the ValueMemberPath dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueMemberPathProperty = DependencyProperty.Register("ValueMemberPath",
			typeof(string),
			typeof(GeographicContourLineSeries),
			new PropertyMetadata("Value", (sender, e) =>
			{
				(sender as GeographicContourLineSeries).RaisePropertyChanged(ValueMemberPathPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the name of the property path to look up a value to be used for contouring. If the property value is a string, the XamGeographicMap tries to convert the string to double first.
		/// </summary>
		/// <value>A string specifying the property path to retrieve the value for each data item, which is used for contouring the scatter-filled areas.</value>
		/// <seealso cref="GeographicContourLineSeries.ValueMemberPathProperty"/>
		public string ValueMemberPath
		{
			get
			{
				return (string)base.GetValue(GeographicContourLineSeries.ValueMemberPathProperty);
			}
			set
			{
				base.SetValue(GeographicContourLineSeries.ValueMemberPathProperty, value);
			}
		}
		#endregion // ValueMemberPath

		#region FillScale


		/// <summary>
		/// Identifies the <see cref="FillScale"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FillScaleProperty = DependencyProperty.Register("FillScale",
			typeof(ValueBrushScale),
			typeof(GeographicContourLineSeries),
			new PropertyMetadata(null, (sender, e) =>
			{
				(sender as GeographicContourLineSeries).RaisePropertyChanged(FillScalePropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the <see cref="ValueBrushScale"/> for creating the Fills for the ranges. This property is required in order to render shape. 
		/// </summary>
		/// <value>
		/// The <see cref="ValueBrushScale"/> that is utilized to assign fills to the ranges of the contoured shape.
		/// </value>
		/// <seealso cref="GeographicContourLineSeries.FillScaleProperty"/>
		/// <seealso cref="ValueBrushScale"/>
		public ValueBrushScale FillScale
		{
			get
			{
				return (ValueBrushScale)this.GetValue(GeographicContourLineSeries.FillScaleProperty);
			}
			set
			{
				this.SetValue(GeographicContourLineSeries.FillScaleProperty, value);
			}
		}
		#endregion // FillScale

		#region GeographicContourLineSeriesView
		protected override SeriesView CreateView()
		{
			return new GeographicContourLineSeriesView(this);
		}

		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// The cast throws if CreateView is overridden to return some other view type.
			// PropertyUpdatedOverride depends on this field being set before FillScale or
			// ValueMemberPath change.
			this.GeographicContourLineSeriesView = (GeographicContourLineSeriesView)view;
		}

		internal GeographicContourLineSeriesView GeographicContourLineSeriesView { get; set; }
		#endregion // GeographicContourLineSeriesView	

		#region ValueResolver
		/// <summary>
		/// Identifies the <see cref="ValueResolver"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueResolverProperty = DependencyProperty.Register("ValueResolver",
			typeof(ContourValueResolver),
			typeof(GeographicContourLineSeries),
			new PropertyMetadata(null, (sender, e) =>
			{
				(sender as GeographicContourLineSeries).RaisePropertyChanged(ValueResolverPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the <see cref="Synetors.Controls.Charts.ContourValueResolver"/> to use when resolving values from the data item.
		/// </summary>
		/// <value>
		/// The <see cref="Synetors.Controls.Charts.ContourValueResolver"/> to use when resolving values from the data item.
		/// </value>
		/// <seealso cref="GeographicContourLineSeries.ValueResolverProperty"/>
		/// <seealso cref="Synetors.Controls.Charts.ContourValueResolver"/>
		public ContourValueResolver ValueResolver
		{
			get
			{
				return (ContourValueResolver)base.GetValue(GeographicContourLineSeries.ValueResolverProperty);
			}
			set
			{
				base.SetValue(GeographicContourLineSeries.ValueResolverProperty, value);
			}
		}
		#endregion //ValueResolver

		#region PropertyUpdatedOverride
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			// ValueResolver, Thickness, DashArray, DashCap, MiterLimit and LineJoin are copied by
			// direct assignment rather than bound. Because of this, the hosted series picks up a
			// change only when the property-changed notification reaches this switch.
			switch (propertyName)
			{
				case FillScalePropertyName:
					this.GeographicContourLineSeriesView.FillScaleUpdated();
					break;
				case ValueMemberPathPropertyName:
					this.GeographicContourLineSeriesView.ValueMemberPathUpdated();
					break;
				case ValueResolverPropertyName:
					// HostedContourLineSeries is null until CreateSeries has run. A ValueResolver
					// change raised before then would throw here.
					this.HostedContourLineSeries.ValueResolver = this.ValueResolver;
					break;

				//// Forwarding for LineSeriesBase properties

				case "Thickness":
					this.HostedContourLineSeries.Thickness = this.Thickness;
					break;
				case "DashArray":
					this.HostedContourLineSeries.DashArray = this.DashArray;
					break;
				case "DashCap":
					this.HostedContourLineSeries.DashCap = this.DashCap;
					break;
				case "MiterLimit":
					this.HostedContourLineSeries.MiterLimit = this.MiterLimit;
					break;
				case "LineJoin":
					this.HostedContourLineSeries.LineJoin = this.LineJoin;
					break;
			}
		}
		#endregion // PropertyUpdatedOverride

		#region TriangulationStatusChanged Event
		/// <summary>
		/// Event which is raised when the status of the data triangulation changes.
		/// </summary>
		public event TriangulationStatusEventHandler TriangulationStatusChanged;
		#endregion

		#endregion // Properties
	}
}
