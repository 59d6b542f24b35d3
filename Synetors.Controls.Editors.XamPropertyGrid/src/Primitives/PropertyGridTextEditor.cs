	/*
	 * Supplies a TextBox editor whose Text is the bound value, committed on focus loss or Enter.
	 * Empty text becomes null for object-typed properties. When forced or when the property is
	 * read-only, the box is made read-only and grayed. Initialize subscribes a GotFocus handler
	 * that selects all the text, and Dispose removes it.
	 */
	using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Synetors;
using System.Windows.Input;

namespace Synetors.Controls.Editors.Primitives
{
	internal class PropertyGridTextEditor : PropertyGridTypeEditorBase
	{
		#region Private Members

		/// <summary>
		/// Set only through the bool constructor and OR'd with the property's own IsReadOnly in
		/// Initialize.
		/// </summary>
		private bool _forceReadOnly;

		#endregion //Private Members

		#region Constructors

		#region PropertyGridTextEditor

		internal PropertyGridTextEditor()
		{
		}

		internal PropertyGridTextEditor(bool forceReadOnly)
		{
			this._forceReadOnly = forceReadOnly;
		}
		#endregion //PropertyGridTextEditor

		#endregion //Constructors

		#region Base class overrides

		#region ConvertFromEditorValue

		internal override object ConvertFromEditorValue(object editorValue)
		{
			// For a property of type object, empty or null text becomes null rather than an empty
			// string. For example, clearing the box sets the property to null, while "5" goes
			// through the base conversion.
			if (this.PropertyItemToEdit.PropertyType == typeof(object) && string.IsNullOrEmpty((string)editorValue))
				return null;
			else
				return base.ConvertFromEditorValue(editorValue);
		}

		#endregion //ConvertFromEditorValue

		#region Dispose
		/// <summary>
		/// Disposes of the resources (other than gc) used by the control.
		/// </summary>
		public override void Dispose()
		{
			// Removing with a new delegate works because delegates compare equal by target and
			// method.
			this.EditorElement.GotFocus -= new RoutedEventHandler(this.EditorElement_GotFocus);
			base.Dispose();
		}
		#endregion //Dispose

		#region Initialize

		/// <summary>
		/// Performs initialization for the editor
		/// </summary>
		internal override void Initialize(PropertyGridPropertyItem propertyItem)
		{
			#region Base
			base.Initialize(propertyItem);
			#endregion //Base	

			TextBox textBox;

			this.EditorElement = textBox = new TextBox();

			// Text editors are made read-only rather than disabled.
			textBox.IsReadOnly = this._forceReadOnly || propertyItem.IsReadOnly;
			if(textBox.IsReadOnly)
			{
				// Gray text and an arrow cursor mark the box as not editable while its text can
				// still be selected and copied.
				textBox.Foreground = Brushes.Gray;
				textBox.Cursor = System.Windows.Input.Cursors.Arrow;
			}

			this.NativeEditorType = typeof(string);
			this.ValueBindingSource = this.EditorElement;
			this.ValueBindingProperty = TextBox.TextProperty;
			this.CommitValueOnLostKeyboardFocus = true;
			this.CommitValueOnLostFocus = true;
			this.CommitValueOnEnterKeyPressed = true;

			// Select all of the text whenever the editor gets focus
            this.EditorElement.GotFocus += new RoutedEventHandler(this.EditorElement_GotFocus);
		}

        private void EditorElement_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Deferred through the dispatcher so that SelectAll runs after the current focus and
            // input handling, which could otherwise reset the selection, for example when a mouse
            // click places the caret.
            this.EditorElement.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.EditorElement is TextBox)
                {
                    (this.EditorElement as TextBox).SelectAll();
                    return;
                }

                // Otherwise fall back to selecting the text of the sender.
                if (sender is TextBox)
                    (sender as TextBox).SelectAll();
                
            }));            
        }

		#endregion //Initialize

		#endregion //Base class overrides
	}
}
