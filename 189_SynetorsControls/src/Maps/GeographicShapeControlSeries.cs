using System.Windows;
using Synetors.Controls.Charts;
using Synetors;
using System.Windows.Controls;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Tells designers that ShapeStyle targets Path, so tools can offer Path setters for it.
	/// </summary>
	[StyleTypedProperty(Property = "ShapeStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
    public class GeographicShapeControlSeries : GeographicShapeSeriesBase
    {
		#region Members

		/// <summary>
		/// These names must match the registered dependency property names. PropertyUpdatedOverride
		/// compares against them to route change notifications to the view.
		/// </summary>
		internal const string ShapeStyleSelectorPropertyName = "ShapeStyleSelector";
		internal const string ShapeStylePropertyName = "ShapeStyle";

        #endregion // Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GeographicShapeControlSeries"/> class with its default state.
        /// </summary>
		public GeographicShapeControlSeries()
        {
            // Makes this type look up its own default style rather than the base class's.
            this.DefaultStyleKey = typeof(GeographicShapeControlSeries);
        }
        #endregion // Constructor


		// *** PROTECTED OVERRIDES ***

		// *** CreateSeries method from GeographicShapeSeriesBase
		protected override Series CreateSeries()
		{
			// Shapes are drawn by a ScatterControlSeries hosted inside this geographic series.
			return new ScatterControlSeries();
		}
		
		// CreateView method from Series
		protected override SeriesView CreateView()
		{
			return new GeographicShapeControlSeriesView(this);
		}

		// OnViewCreated method from Series
		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			// The cast assumes CreateView returned a GeographicShapeControlSeriesView, and
			// PropertyUpdatedOverride depends on this field being set. Changing CreateView's
			// return type breaks both.
			this.ShapeControlView = (GeographicShapeControlSeriesView)view;
		}

		internal GeographicShapeControlSeriesView ShapeControlView { get; set; }
		
		#region ShapeStyleSelector

		/// <summary>
		/// Identifies the <see cref="ShapeStyleSelector"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="ShapeStyleSelector"/> dependency property.</value>
		/// <seealso cref="ShapeStyleSelector"/>
		public static readonly System.Windows.DependencyProperty ShapeStyleSelectorProperty = System.Windows.DependencyProperty.Register(ShapeStyleSelectorPropertyName,
			typeof(System.Windows.Controls.StyleSelector), typeof(GeographicShapeControlSeries), new System.Windows.PropertyMetadata(null,
			(sender, args) => { ((GeographicShapeControlSeries)sender).RaisePropertyChanged(ShapeStyleSelectorPropertyName, args.OldValue, args.NewValue); }));

		/// <summary>
		/// Returns or sets the StyleSelector for ShapeStyle.
		/// Note that this property is ignored if ShapeStyle property is set explicitly.
		/// </summary>
		/// <value>The value of the <see cref="ShapeStyleSelector"/> dependency property.</value>
		/// <seealso cref="ShapeStyleSelectorProperty"/>
		public System.Windows.Controls.StyleSelector ShapeStyleSelector
		{
			get
			{
				return (System.Windows.Controls.StyleSelector)this.GetValue(ShapeStyleSelectorProperty);
			}
			set
			{
				this.SetValue(ShapeStyleSelectorProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="ShapeStyle"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="ShapeStyle"/> dependency property.</value>
		/// <seealso cref="ShapeStyle"/>
		public static readonly System.Windows.DependencyProperty ShapeStyleProperty = System.Windows.DependencyProperty.Register(ShapeStylePropertyName,
			typeof(System.Windows.Style), typeof(GeographicShapeControlSeries), new System.Windows.PropertyMetadata(null,
			(sender, args) => { ((GeographicShapeControlSeries)sender).RaisePropertyChanged(ShapeStylePropertyName, args.OldValue, args.NewValue); }));

		/// <summary>
		/// Returns or sets the Style for Shape.
		/// </summary>
		/// <value>The value of the <see cref="ShapeStyle"/> dependency property.</value>
		/// <seealso cref="ShapeStyleProperty"/>
		public System.Windows.Style ShapeStyle
		{
			get
			{
				return (System.Windows.Style)this.GetValue(ShapeStyleProperty);
			}
			set
			{
				this.SetValue(ShapeStyleProperty, value);
			}
		}

		// *** PROTECTED OVERRIDES ***

		// PropertyUpdatedOverride method from Series
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			// Only the two style properties reach the view here. Every other name is left to the
			// base handling above. ShapeControlView is dereferenced without a check, so this
			// relies on the view having already been created.
			if (propertyName == ShapeStyleSelectorPropertyName) { ShapeControlView.ShapeStyleSelectorUpdated(); }
			else if (propertyName == ShapeStylePropertyName) { ShapeControlView.ShapeStyleUpdated(); }
			else
			{
				return;
			}
		}
		#endregion
	}
}
