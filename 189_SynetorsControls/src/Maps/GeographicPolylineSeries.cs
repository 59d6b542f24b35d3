using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Synetors.Shared;

using Synetors.Collections;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a series of geographic lines drawn through the points specified by the data source.
	/// </summary>
	/// <remarks>
	/// <para class="body">The <b>GeographicPolylineSeries</b> requires a data source that contains values that can be mapped to the Longitude and Latitude properties.</para>
	/// </remarks>
	/// <seealso cref="XamGeographicMap.Series"/>
	/// <seealso cref="GeographicMapSeries"/>
	/// <seealso cref="ScatterPolylineSeries"/>
	[WidgetModule("GeographicMap")]
	[StyleTypedProperty(Property = "ShapeStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	public class GeographicPolylineSeries : GeographicShapeSeriesBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicPolylineSeries"/> class.
		/// </summary>
		public GeographicPolylineSeries()
			: base()
		{
			// DefaultStyleKey makes WPF apply the default template keyed to this type instead of
			// the one for GeographicShapeSeriesBase.
			this.DefaultStyleKey = typeof(GeographicPolylineSeries);
		}
		#endregion // Constructor

		#region Overrides

		#region CreateView

		/// <summary>
		/// Called when the attached series object is to create a view that parallels the series object. 
		/// </summary>
		/// <returns>A view that parallels the series object.</returns>
		protected override SeriesView CreateView()
		{
			// PolylineView is cast to GeographicPolylineSeriesView in OnViewCreated, so this must
			// keep returning that type.
			return new GeographicPolylineSeriesView(this);
		}

		#endregion // CreateView

		#region OnViewCreated

		/// <summary>
		///  Called when a series view for the series is created. 
		/// </summary>
		protected override void OnViewCreated(SeriesView view)
		{
			// The base runs first so shared view setup from GeographicShapeSeriesBase is done
			// before the typed reference is stored.
			base.OnViewCreated(view);

			// PolylineView stays null until this runs, and PropertyUpdatedOverride uses it without
			// a check.
			this.PolylineView = (GeographicPolylineSeriesView)view;
		}

		[TSSuppressSynthesizedInitializer]
		internal GeographicPolylineSeriesView PolylineView { get; set; }

		#endregion // OnViewCreated
		

		#region CreateSeries

		/// <summary>
		/// Called when the attached series operator needs series. 
		/// </summary>
		/// <returns>A series for this series operator.</returns>
		protected override Series CreateSeries()
		{
			// The hosted series is a ScatterPolylineSeries, which draws the lines once points are
			// mapped to geographic coordinates.
			return new ScatterPolylineSeries();
		}

		#endregion // CreateSeries
		#region PropertyUpdatedOverride

		/// <summary>
		/// Called when a property is updated outside of the constructor. This should only be the case after the control is bound. 
		/// </summary>
		/// <param name="sender">The object whose property got updated.</param>
		/// <param name="propertyName">The name of the property that was updated.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// Shape properties from the base class are handled there first. Only the two style
			// properties are also pushed to the view below.
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			// Names match the constants used when registering the style properties, so a renamed
			// constant still routes correctly.
			switch (propertyName)
			{
				case ShapeStyleSelectorPropertyName:
					this.PolylineView.ShapeStyleSelectorUpdated();
					break;
				case ShapeStylePropertyName:
					this.PolylineView.ShapeStyleUpdated();
					break;
			}
		}

		#endregion // PropertyUpdatedOverride
		#endregion // Overrides
		#region Infrastructure

		#region ShapeStyleSelector

		/// <summary>
		/// Identifies the <see cref="ShapeStyleSelector"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="ShapeStyleSelector"/> dependency property.</value>
		/// <seealso cref="ShapeStyleSelector"/>
		public static readonly DependencyProperty ShapeStyleSelectorProperty = DependencyProperty.Register(ShapeStyleSelectorPropertyName, typeof(StyleSelector), typeof(GeographicPolylineSeries),
			new PropertyMetadata(null, (sender, e) =>
			{
                ((GeographicPolylineSeries)sender).RaisePropertyChanged(ShapeStyleSelectorPropertyName, e.OldValue, e.NewValue);
            }));

		/// <summary>
		/// This constant names the registered property and is also a switch label in
		/// PropertyUpdatedOverride, so both always stay in step.
		/// </summary>
		internal const string ShapeStyleSelectorPropertyName = "ShapeStyleSelector";
		/// <summary>
		/// Gets or sets the style selector for the shape auto-generated by this series.
		/// </summary>
		/// <seealso cref="ShapeStyleSelectorProperty">ShapeStyleSelector Dependency Property</seealso>
		public StyleSelector ShapeStyleSelector
		{
			get
			{
				return (StyleSelector)this.GetValue(GeographicPolylineSeries.ShapeStyleSelectorProperty);
			}
			set
			{
				this.SetValue(GeographicPolylineSeries.ShapeStyleSelectorProperty, value);
			}
		}
		#endregion //ShapeStyleSelector

		#region ShapeStyle

		/// <summary>
		/// Identifies the <see cref="ShapeStyle"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="ShapeStyle"/> dependency property.</value>
		/// <seealso cref="ShapeStyle"/>
		public static readonly DependencyProperty ShapeStyleProperty = DependencyProperty.Register(ShapeStylePropertyName, typeof(Style), typeof(GeographicPolylineSeries),
			new PropertyMetadata(null, (sender, e) =>
			{
                ((GeographicPolylineSeries)sender).RaisePropertyChanged(ShapeStylePropertyName, e.OldValue, e.NewValue);
            }));

		/// <summary>
		/// A null style is the registered default. The StyleTypedProperty attribute declares that
		/// this style targets System.Windows.Shapes.Path.
		/// </summary>
		internal const string ShapeStylePropertyName = "ShapeStyle";
		/// <summary>
		/// Gets or sets the style for the shape auto-generated by this series.
		/// </summary>
		/// <seealso cref="ShapeStyleProperty">ShapeStyle Dependency Property</seealso>
		public Style ShapeStyle
		{
			get
			{
				return (Style)this.GetValue(GeographicPolylineSeries.ShapeStyleProperty);
			}
			set
			{
				this.SetValue(GeographicPolylineSeries.ShapeStyleProperty, value);
			}
		}
		#endregion //ShapeStyle

		#endregion // Infrastructure
	}
}
