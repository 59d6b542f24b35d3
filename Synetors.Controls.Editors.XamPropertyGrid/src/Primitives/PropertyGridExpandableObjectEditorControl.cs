using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// The editor of an expandable object property: it shows the description of the object's
	/// value and, while the value is null, lets an instance be created.
	/// </summary>
	public class PropertyGridExpandableObjectEditorControl : Control
	{
		static PropertyGridExpandableObjectEditorControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridExpandableObjectEditorControl), new FrameworkPropertyMetadata(typeof(PropertyGridExpandableObjectEditorControl)));
		}

		internal PropertyGridExpandableObjectEditorControl(PropertyGridPropertyItem propertyItem)
		{
			this.PropertyItem = propertyItem;
		}

		#region PropertyItem

		private static readonly DependencyPropertyKey PropertyItemPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("PropertyItem",
			typeof(PropertyGridPropertyItem), typeof(PropertyGridExpandableObjectEditorControl), null, null);

		/// <summary>
		/// Identifies the read-only <see cref="PropertyItem"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PropertyItemProperty = PropertyItemPropertyKey.DependencyProperty;

		/// <summary>
		/// The property item whose object is edited; the template binds to it.
		/// </summary>
		public PropertyGridPropertyItem PropertyItem
		{
			get { return (PropertyGridPropertyItem)this.GetValue(PropertyItemProperty); }
			private set { this.SetValue(PropertyItemPropertyKey, value); }
		}

		#endregion //PropertyItem
	}
}
