using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a shape series that displays <see cref="ShapeControl"/> objects.
	/// </summary>
	[StyleTypedProperty(Property = ShapeStylePropertyName, StyleTargetType = typeof(Path))]
	public class ShapeControlSeries : ShapeSeriesBase
	{
		/// <summary>
		/// Identifies the <see cref="ShapeStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShapeStyleSelectorProperty = DependencyProperty.Register(ShapeStyleSelectorPropertyName,
			typeof(StyleSelector),
			typeof(ShapeControlSeries),
			new PropertyMetadata(null,
				(sender, e) => ((ShapeControlSeries)sender).RaisePropertyChanged(ShapeStyleSelectorPropertyName, e.OldValue, e.NewValue)));

		private const string ShapeStyleSelectorPropertyName = "ShapeStyleSelector";

		/// <summary>
		/// Identifies the <see cref="ShapeStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShapeStyleProperty = DependencyProperty.Register(ShapeStylePropertyName,
			typeof(Style),
			typeof(ShapeControlSeries),
			new PropertyMetadata(null,
				(sender, e) => ((ShapeControlSeries)sender).RaisePropertyChanged(ShapeStylePropertyName, e.OldValue, e.NewValue)));

		private const string ShapeStylePropertyName = "ShapeStyle";

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeControlSeries"/> class.
		/// </summary>
		public ShapeControlSeries()
		{
			this.DefaultStyleKey = typeof(ShapeControlSeries);
		}

		/// <summary>
		/// Called when the view has been created.
		/// </summary>
		/// <param name="view"></param>
		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			ShapeControlView = (ShapeControlSeriesView)view;
		}

		/// <summary>
		/// Gets the active <see cref="ShapeControlSeriesView"/> for the series.
		/// </summary>
		/// <value>The active <see cref="ShapeControlSeriesView"/> for the series.</value>
		protected ShapeControlSeriesView ShapeControlView { get; set; }

		/// <summary>
		/// Creates a new <see cref="ShapeControlSeriesView"/> instance.
		/// </summary>
		/// <returns>A new ShapeControlSeriesView instance.</returns>
		protected override SeriesView CreateView()
		{
			return new ShapeControlSeriesView(this);
		}

		/// <summary>
		/// Gets or sets a <see cref="StyleSelector"/> that determines the style applied to a shape.
		/// </summary>
		/// <value>
		/// A <see cref="StyleSelector"/> that determines the style applied to a shape.
		/// </value>See docs for <see cref="ShapeStyleSelectorProperty"/>.
		public StyleSelector ShapeStyleSelector
		{
			get { return (StyleSelector)GetValue(ShapeStyleSelectorProperty); }
			set { SetValue(ShapeStyleSelectorProperty, value); }
		}

		/// <summary>
		/// Gets or sets a <see cref="Style"/> that determines the style applied to a shape.
		/// </summary>
		/// <value>See docs for <see cref="ShapeStyleProperty"/>.</value>
		public Style ShapeStyle
		{
			get { return (Style)GetValue(ShapeStyleProperty); }
			set { SetValue(ShapeStyleProperty, value); }
		}

		/// <summary>
		/// Called when a property has been updated on a chart object.
		/// </summary>
		/// <param name="sender">The object that the property was changed on.</param>
		/// <param name="propertyName">The name of the property changed.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			// A change to the style or the selector is pushed to the view before re-rendering,
			// because the view reads only its own cached copies while styling shapes.
			if (propertyName == ShapeStylePropertyName)
			{
				ShapeControlView.ShapeStyleChanged(ShapeStyle);
				RenderSeries(false);
				NotifyThumbnailAppearanceChanged();
			}
			else if (propertyName == ShapeStyleSelectorPropertyName)
			{
				ShapeControlView.ShapeStyleSelectorChanged(ShapeStyleSelector);
				RenderSeries(false);
				NotifyThumbnailAppearanceChanged();
			}
		}

		/// <summary>
		/// Renders a series with a <see cref="SeriesView"/> derived instance.
		/// </summary>
		/// <param name="view">The view to use.</param>
		protected override void RenderWithView(SeriesView view)
		{
			var typedView = (ShapeControlSeriesView)view;
			// The cached style and selector are refreshed on every render, so a newly created view
			// sees the current values.
			typedView.ShapeStyleChanged(ShapeStyle);
			typedView.ShapeStyleSelectorChanged(ShapeStyleSelector);
			base.RenderWithView(view);
		}
	}

}
