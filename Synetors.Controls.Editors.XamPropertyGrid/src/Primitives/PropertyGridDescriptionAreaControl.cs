using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// The area below the properties of a <see cref="XamPropertyGrid"/>, showing the name and
	/// description of the grid's selected item.
	/// </summary>
	public class PropertyGridDescriptionAreaControl : Control
	{
		static PropertyGridDescriptionAreaControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridDescriptionAreaControl), new FrameworkPropertyMetadata(typeof(PropertyGridDescriptionAreaControl)));
		}

		#region PropertyGrid

		private static readonly DependencyPropertyKey PropertyGridPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("PropertyGrid",
			typeof(XamPropertyGrid), typeof(PropertyGridDescriptionAreaControl), null, null);

		/// <summary>
		/// Identifies the read-only <see cref="PropertyGrid"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PropertyGridProperty = PropertyGridPropertyKey.DependencyProperty;

		/// <summary>
		/// The grid whose selected item is described; the template binds to it.
		/// </summary>
		public XamPropertyGrid PropertyGrid
		{
			get { return (XamPropertyGrid)this.GetValue(PropertyGridProperty); }
			private set { this.SetValue(PropertyGridPropertyKey, value); }
		}

		#endregion //PropertyGrid

		internal void Initialize(XamPropertyGrid propertyGrid)
		{
			this.PropertyGrid = propertyGrid;
		}
	}
}
