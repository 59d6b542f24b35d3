/*
 * Supplies the property grid's editor for Color values. Initialize builds a XamColorPicker,
 * disables it when the property is read-only, and points the value binding at its
 * SelectedColorProperty, which the binding adapter ties two-way to its EditorValue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Editors.Primitives
{
	internal class PropertyGridColorEditor : PropertyGridTypeEditorBase
	{
		#region Constructors

		internal PropertyGridColorEditor()
		{
		}

		#endregion //Constructors

		#region Base class overrides

		#region Dispose

		public override void Dispose()
		{
			base.Dispose();
		}

		#endregion //Dispose

		#region Initialize

		internal override void Initialize(PropertyGridPropertyItem propertyItem)
		{
			#region Base
			base.Initialize(propertyItem);
			#endregion //Base	

			XamColorPicker editor;

			this.EditorElement = editor = new XamColorPicker();

            #region Good Code
            editor.IsEnabled = !propertyItem.IsReadOnly;
            #endregion //Good Code

			this.NativeEditorType = typeof(Color);
			this.ValueBindingSource = editor;
			this.ValueBindingProperty = XamColorPicker.SelectedColorProperty;
			// Commits on every SelectedColor change, not on focus loss or Enter as the text and
			// date editors do.
			this.CommitValueOnPropertyChanged = true; 
		}

		#endregion //Initialize

		#endregion //Base class overrides
	}
}
