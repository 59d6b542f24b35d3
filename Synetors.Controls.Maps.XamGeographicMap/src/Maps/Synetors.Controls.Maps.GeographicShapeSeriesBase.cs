namespace Synetors.Controls.Maps
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Shapes;
	using Synetors.Controls.Charts;

	/// <summary>
	/// Base class for series which display shapes on a Geographic Map.
	/// </summary>
	[StyleTypedProperty(Property = "ShapeStyle", StyleTargetType = typeof(Path))]
	public abstract class GeographicShapeSeriesBase : GeographicMapSeriesHost<ShapeSeriesBase>
	{
		#region Constants
		/// <summary>
		/// These names must equal the names registered below. PropertyUpdatedOverride matches on
		/// them, and the View hooks depend on that switch.
		/// </summary>
		internal const string ShapeMemberPathPropertyName = "ShapeMemberPath";
		internal const string ShapeStyleSelectorPropertyName = "ShapeStyleSelector";
		internal const string ShapeStylePropertyName = "ShapeStyle";
		private const string ShapeFilterResolutionPropertyName = "ShapeFilterResolution";
		#endregion // Constants

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicShapeSeriesBase"/> class.
		/// </summary>
		protected GeographicShapeSeriesBase()
		{
		}
		#endregion // Constructor

		#region Base class overrides

		#region GeographicShapeSeriesBaseView
		protected override SeriesView CreateView()
		{
			return new GeographicShapeSeriesBaseView(this);
		}

		internal GeographicShapeSeriesBaseView ShapeBaseView { get; set; }

		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// The cast throws if a subclass's CreateView returns a view that does not derive from
			// GeographicShapeSeriesBaseView. Every case in PropertyUpdatedOverride calls into this
			// property.
			this.ShapeBaseView = (GeographicShapeSeriesBaseView)view;
		}
		#endregion // GeographicShapeSeriesBaseView

		#endregion // Base class overrides

		#region Properties

		#region ShapeMemberPath
		/// <summary>
		/// Identifies the <see cref="ShapeMemberPath"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShapeMemberPathProperty = DependencyProperty.Register("ShapeMemberPath",
			typeof(string),
			typeof(GeographicShapeSeriesBase),
			new PropertyMetadata("Points", (sender, e) =>
			{
				(sender as GeographicShapeSeriesBase).RaisePropertyChanged(ShapeMemberPathPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the name of the property path to look up the points of each shape.
		/// </summary>
		public string ShapeMemberPath
		{
			get
			{
				return (string)base.GetValue(GeographicShapeSeriesBase.ShapeMemberPathProperty);
			}
			set
			{
				base.SetValue(GeographicShapeSeriesBase.ShapeMemberPathProperty, value);
			}
		}
		#endregion // ShapeMemberPath

		#region ShapeStyleSelector
		/// <summary>
		/// Identifies the <see cref="ShapeStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShapeStyleSelectorProperty = DependencyProperty.Register("ShapeStyleSelector",
			typeof(StyleSelector),
			typeof(GeographicShapeSeriesBase),
			new PropertyMetadata(null, (sender, e) =>
			{
				(sender as GeographicShapeSeriesBase).RaisePropertyChanged(ShapeStyleSelectorPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the selector used to pick a style for each shape.
		/// </summary>
		public StyleSelector ShapeStyleSelector
		{
			get
			{
				return (StyleSelector)base.GetValue(GeographicShapeSeriesBase.ShapeStyleSelectorProperty);
			}
			set
			{
				base.SetValue(GeographicShapeSeriesBase.ShapeStyleSelectorProperty, value);
			}
		}
		#endregion // ShapeStyleSelector

		#region ShapeStyle
		/// <summary>
		/// Identifies the <see cref="ShapeStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShapeStyleProperty = DependencyProperty.Register("ShapeStyle",
			typeof(Style),
			typeof(GeographicShapeSeriesBase),
			new PropertyMetadata(null, (sender, e) =>
			{
				(sender as GeographicShapeSeriesBase).RaisePropertyChanged(ShapeStylePropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the style applied to the shapes.
		/// </summary>
		public Style ShapeStyle
		{
			get
			{
				return (Style)base.GetValue(GeographicShapeSeriesBase.ShapeStyleProperty);
			}
			set
			{
				base.SetValue(GeographicShapeSeriesBase.ShapeStyleProperty, value);
			}
		}
		#endregion // ShapeStyle

		#region ShapeFilterResolution
		/// <summary>
		/// Identifies the <see cref="ShapeFilterResolution"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShapeFilterResolutionProperty = DependencyProperty.Register("ShapeFilterResolution",
			typeof(double),
			typeof(GeographicShapeSeriesBase),
			new PropertyMetadata(2d, (sender, e) =>
			{
				(sender as GeographicShapeSeriesBase).RaisePropertyChanged(ShapeFilterResolutionPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the resolution used when filtering the points of the shapes.
		/// </summary>
		public double ShapeFilterResolution
		{
			get
			{
				return (double)base.GetValue(GeographicShapeSeriesBase.ShapeFilterResolutionProperty);
			}
			set
			{
				base.SetValue(GeographicShapeSeriesBase.ShapeFilterResolutionProperty, value);
			}
		}
		#endregion // ShapeFilterResolution

		#region PropertyUpdatedOverride
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			// Unlike the scatter series, this series forwards changes through view methods rather
			// than bindings. Any new shape property needs both a case here and a matching method
			// on the view.
			switch (propertyName)
			{
				case "SeriesViewer":
					this.ShapeBaseView.OnSeriesViewerUpdated();
					break;
				// The view reacts to ActualBrush and ActualOutline, not Brush and Outline, so it
				// sees the values actually applied.
				case "ActualBrush":
					this.ShapeBaseView.ActualBrushUpdated();
					break;
				case "ActualOutline":
					this.ShapeBaseView.ActualOutlineUpdated();
					break;
				case ShapeMemberPathPropertyName:
					this.ShapeBaseView.ShapeMemberPathUpdated();
					break;
				case ShapeStyleSelectorPropertyName:
					this.ShapeBaseView.ShapeStyleSelectorUpdated();
					break;
				case ShapeStylePropertyName:
					this.ShapeBaseView.ShapeStyleUpdated();
					break;
				case "Thickness":
					this.ShapeBaseView.ThicknessUpdated();
					break;
				case ShapeFilterResolutionPropertyName:
					this.ShapeBaseView.ShapeFilterResolutionUpdated();
					break;
			}
		}
		#endregion // PropertyUpdatedOverride

		#endregion // Properties
	}
}
