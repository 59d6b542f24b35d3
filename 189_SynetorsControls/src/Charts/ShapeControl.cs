using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a control that renders a geometry through a templated path.
	/// </summary>
	[TemplatePart(Name = RootElementName, Type = typeof(System.Windows.Shapes.Path))]
	public class ShapeControl : Control
	{
		private const string RootElementName = "RootElement";

		private bool _dataUsed;

		/// <summary>
		/// Identifies the <see cref="Data"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data",
			typeof(Geometry),
			typeof(ShapeControl),
			new PropertyMetadata(null, OnDataPropertyChanged));

		private const string DataPropertyName = "Data";

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeControl"/> class.
		/// </summary>
		public ShapeControl()
		{
			this.DefaultStyleKey = typeof(ShapeControl);
		}

		/// <summary>
		/// Builds the visual tree when a new template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// A geometry already given to the old template's path is copied before reuse, so the
			// new path receives an instance of its own.
			if (_dataUsed && Data != null)
				Data = GeometryUtil.Duplicate(Data);
			Path = GetTemplateChild(RootElementName) as System.Windows.Shapes.Path;
			VisualStateManager.GoToState(this, "Normal", false);
		}

		private System.Windows.Shapes.Path Path { get; set; }

		/// <summary>
		/// Measures the potential size of the content.
		/// </summary>
		/// <param name="availableSize">The size that the parent container can accommodate. Available size can be zero depending on the parent container.</param>
		/// <returns>
		/// Desired size of this element in layout.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Only reassigns when the geometry changed. Assigning it can throw ArgumentException,
			// seemingly when the geometry cannot be shared; in that case a copy is rendered and
			// _dataUsed stays false, so the next template keeps the original.
			if (Path.Data != Data)
			{
				try
				{
					Path.Data = Data;
					// Marks the current geometry as owned by the template path, which
					// OnApplyTemplate checks.
					_dataUsed = true;
				}
				catch (ArgumentException)
				{
					Path.Data = GeometryUtil.Duplicate(Data);
				}
			}
			return base.MeasureOverride(availableSize);
		}

		/// <summary>
		/// Gets or sets the geometry to render within the <see cref="ShapeControl"/>.
		/// </summary>
		/// <value>The geometry to render within the <see cref="ShapeControl"/>.</value>
		/// <seealso cref="DataProperty"/>
		public Geometry Data
		{
			get
			{
				return GetValue(DataProperty) as Geometry;
			}
			set
			{
				// A new geometry has not yet been attached to any path.
				_dataUsed = false;
				SetValue(DataProperty, value);
			}
		}

		private static void OnDataPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var shapeControl = o as ShapeControl;
			if (shapeControl != null)
			{
				// The geometry is attached to the template path during measure, so a data change
				// must invalidate measure.
				shapeControl.InvalidateMeasure();
			}
		}
		/// <summary>
		/// Handles the onmouseenter event to update the visual state appropriately.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			VisualStateManager.GoToState(this, "MouseOver", true);
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Handles the onmouseleave event to update the visual state appropriately.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			VisualStateManager.GoToState(this, "Normal", true);
			base.OnMouseLeave(e);
		}
	}
}
