using System.Windows;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// The editor made from an editor definition's template: the template's element binds to the
	/// property item (its DataContext) by itself, so the item's value is what it edits.
	/// </summary>
	internal class PropertyGridCustomEditor : PropertyGridTypeEditorBase
	{
		private readonly FrameworkElement _element;

		internal PropertyGridCustomEditor(FrameworkElement element)
		{
			_element = element;
		}

		internal override bool IsCustomEditor
		{
			get { return true; }
		}

		internal override void Initialize(PropertyGridPropertyItem propertyItem)
		{
			base.Initialize(propertyItem);

			this.EditorElement = _element;
			_element.DataContext = propertyItem;

			this.ValueBindingSource = propertyItem;
			this.ValueBindingProperty = PropertyGridPropertyItem.EditorValueProperty;
			this.CommitValueOnLostFocus = true;
			this.CommitValueOnLostKeyboardFocus = true;
			this.CommitValueOnEnterKeyPressed = true;
		}
	}
}
