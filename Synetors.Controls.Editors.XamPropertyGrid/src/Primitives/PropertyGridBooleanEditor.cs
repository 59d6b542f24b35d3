using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Check box editor for bool and bool? properties; a nullable property gets a three-state box.
	/// Each click is committed at once.
	/// </summary>
	internal class PropertyGridBooleanEditor : PropertyGridTypeEditorBase
	{
		internal override void Initialize(PropertyGridPropertyItem propertyItem)
		{
			base.Initialize(propertyItem);

			CheckBox checkBox;
			this.EditorElement = checkBox = new CheckBox();
			checkBox.IsEnabled = !propertyItem.IsReadOnly;
			checkBox.IsThreeState = propertyItem.PropertyType == typeof(bool?);

			this.NativeEditorType = typeof(bool?);
			this.ValueBindingSource = checkBox;
			this.ValueBindingProperty = ToggleButton.IsCheckedProperty;
			this.CommitValueOnPropertyChanged = true;
		}
	}
}
