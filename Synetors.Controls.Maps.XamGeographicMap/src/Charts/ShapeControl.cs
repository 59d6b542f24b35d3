using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors.Controls.Charts.Util;
using System.Windows.Markup;
using Synetors.Controls.Charts.Resources.Text;
using Synetors.Collections;
using Synetors.Windows.Reporting;
using Synetors.Windows.Licensing;

using System.Runtime.CompilerServices;
using CCF = Synetors.Shared.CoreUtilities.ComponentModel.CollectionForwarder;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a control which renders a single shape.
	/// </summary>
	[TemplatePart(Name=ShapeControl.RootElementName, Type=typeof(Path))]
	public class ShapeControl : Control
	{
		#region Members
		private const string RootElementName = "RootElement";
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ShapeControl class.
		/// </summary>
		
		public ShapeControl() : base()
		{
			this.DefaultStyleKey = typeof(ShapeControl);
		}
		#endregion

		#region Methods

		#region OnApplyTemplate
		private const string DataPropertyName = "Data";
		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Path stays null when the template has no part named RootElement, and MeasureOverride
			// then skips assigning the geometry.
			Path = GetTemplateChild(RootElementName) as System.Windows.Shapes.Path;
			// The control starts in the Normal state without a transition, so a reapplied template
			// never opens mid-animation.
			VisualStateManager.GoToState(this, "Normal", false);
		}
		#endregion

		#region Path
		private Path Path
		{
			get;
			set;
		}
		#endregion

		#region MeasureOverride
		/// <summary>
		/// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:System.Windows.FrameworkElement"/>-derived class.
		/// </summary>
		/// <param name="availableSize">The available size that parent elements can give to child elements.</param>
		/// <returns>
		/// The size that this element determines it needs during layout, based on its calculations of children element sizes.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			// the framework will cache the flattend version of the bounds inside 
			// the data property, which will then throw an exception if we try
			// to futher morph the bounds to place it on the output rendering area,
			// so we need to clone the bounds when that happens so
			// they will not have cached the data.
			if(Path != null && Path.Data != Data)
			{
				try
				{
					// Assigning a geometry that the framework has already frozen or flattened into
					// another path throws ArgumentException.
					Path.Data = Data;
				}
				catch(ArgumentException)
				{
					// A duplicate carries none of the cached state, so the assignment succeeds and
					// Data itself is left untouched.
					Path.Data = GeometryUtil.Duplicate(Data);
				}
			}
			return base.MeasureOverride(availableSize);
		}
		#endregion

		#region Data
		/// <summary>
		/// Gets a value indicating the shape to place in the control.  This is a dependency property.
		/// </summary>
		public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(Geometry), typeof(ShapeControl), new PropertyMetadata(null, OnDataPropertyChanged));
		/// <summary>
		/// Gets or sets a value indicating the value of the <see cref="DataProperty"/> dependency property.
		/// </summary>
		/// <seealso cref="DataProperty"/>
		public Geometry Data
		{
			get
			{
				return GetValue(DataProperty) as Geometry;
			}
			set
			{
				SetValue(DataProperty, value);
			}
		}
		private static void OnDataPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			ShapeControl self = o as ShapeControl;
			// A new geometry only invalidates measure; the Path picks it up on the next
			// MeasureOverride pass.
			if (self != null)
				self.InvalidateMeasure();
		}
		#endregion

		#region OnMouseEnter
		/// <summary>
		/// Method called when the mouse goes over the shape.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			// Hover states use transitions, unlike the initial Normal state set when the template
			// is applied.
			VisualStateManager.GoToState(this, "MouseOver", true);
			base.OnMouseEnter(e);
		}
		#endregion

		#region OnMouseLeave
		/// <summary>
		/// Method called when the mouse leaves the shape.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			VisualStateManager.GoToState(this, "Normal", true);
			base.OnMouseLeave(e);
		}
		#endregion

		#endregion
	}
}
