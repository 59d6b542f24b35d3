	/*
	 * Supplies the editor for DateTime values. Initialize builds a XamDateTimeInput, disables it
	 * for read-only properties and binds the value through ValueInput.ValueProperty.
	 */
	using System;
using System.Windows.Controls;
using System.Windows;

namespace Synetors.Controls.Editors.Primitives
{
	internal class PropertyGridDateTimeEditor : PropertyGridTypeEditorBase
	{

		#region Constructors

		public PropertyGridDateTimeEditor()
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

			XamDateTimeInput editor;

			this.EditorElement = editor = new XamDateTimeInput();

            #region Good Code
            editor.IsEnabled = !propertyItem.IsReadOnly;
            #endregion //Good Code

			this.NativeEditorType = typeof(DateTime);
			this.ValueBindingSource = editor;
			this.ValueBindingProperty = ValueInput.ValueProperty;
			// Commits only on keyboard or logical focus loss or on Enter, so a partly typed date
			// is not pushed to the property on each change.
			this.CommitValueOnLostKeyboardFocus = true;
			this.CommitValueOnLostFocus = true;
			this.CommitValueOnEnterKeyPressed = true; 
		}

		#endregion //Initialize

		#endregion //Base class overrides
	}
}
