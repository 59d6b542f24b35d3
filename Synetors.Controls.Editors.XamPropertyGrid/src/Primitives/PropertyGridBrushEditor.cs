using System.Windows.Media;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Brush editor: the brush editor control edits the property through its SelectedBrush and
	/// every change is committed at once.
	/// </summary>
	internal class PropertyGridBrushEditor : PropertyGridTypeEditorBase
	{
		internal override void Initialize(PropertyGridPropertyItem propertyItem)
		{
			base.Initialize(propertyItem);

			PropertyGridBrushEditorControl editor;
			this.EditorElement = editor = new PropertyGridBrushEditorControl();
			editor.IsEnabled = !propertyItem.IsReadOnly;

			this.NativeEditorType = typeof(Brush);
			this.ValueBindingSource = editor;
			this.ValueBindingProperty = PropertyGridBrushEditorControl.SelectedBrushProperty;
			this.CommitValueOnPropertyChanged = true;
		}
	}
}
