namespace Synetors.Controls.Grids.XamGridDesign
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Windows.Design.PropertyEditing;    

    /// <summary>
    /// PropertyEditor to support setting nullable enums.
    /// </summary>
    public class NullableEnumPropertyEditor : PropertyValueEditor
    {
        #region Member variables

        private ComboBox _owner;
        private Type _enumType;

        #endregion //Member variables

        #region Constructors

        /// <summary>
        /// Constructs an instance of <see cref="NullableEnumPropertyEditor"/>
        /// </summary>
        public NullableEnumPropertyEditor(DataTemplate inlineEditorTemplate) : base(inlineEditorTemplate) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NullableEnumPropertyEditor"/> class.
        /// </summary>
        public NullableEnumPropertyEditor()
        {
            // Create an inline editor template for a ComboBox.
            // This way, the ComboBox will be inlined in the property grid, and the user doesn't need to click on anything
            // to get their drop-down.

            FrameworkElementFactory combo = new FrameworkElementFactory(typeof(ComboBox));
            // Setup is deferred to Loaded because the PropertyValue is only reachable through the
            // combo box's DataContext once it is in the tree.
            combo.AddHandler(ComboBox.LoadedEvent, new RoutedEventHandler(this.ComboBoxLoaded));
            combo.SetValue(ComboBox.IsEditableProperty, false);
            
            DataTemplate comboBoxTemplate = new DataTemplate();
            comboBoxTemplate.VisualTree = combo;

            this.InlineEditorTemplate = comboBoxTemplate;
        }

        #endregion //Constructors

        #region Methods

        #region Private

        /// <summary>
        /// Handles loading of the <see cref="ComboBox"/> control.
        /// </summary>
        /// <param name="sender">The object which sent the event.</param>
        /// <param name="e">The event being raised.</param>
        private void ComboBoxLoaded(object sender, RoutedEventArgs e)
        {
            // One editor instance is shared, so this field holds the last combo box that loaded.
            this._owner = (ComboBox)sender;

            PropertyValue propertyValue = this._owner.DataContext as PropertyValue;

            if (propertyValue != null)
            {               
                PropertyEntry parent = propertyValue.ParentProperty;

                if (parent != null)
                {                    
                    Type[] genericArguments = parent.PropertyType.GetGenericArguments();

                    // Only a generic type whose first argument is an enum gets items; otherwise
                    // the combo box stays empty and no handler is attached.
                    if (genericArguments != null && genericArguments.Length > 0 && genericArguments[0].IsEnum)
                    {
                        this._enumType = genericArguments[0];

                        string[] names = System.Enum.GetNames(this._enumType);

                        // Create the list of items for the combo box
                        List<string> values = new List<string>();
                        // The "(Null)" entry is placed first so the list always offers clearing
                        // the value, ahead of the enum names.
                        values.Add("(Null)");
                        values.AddRange(names);

                        this._owner.ItemsSource = values;

                        if (propertyValue.Value != null)
                        {
                            // Selection matches by string, so the value's ToString must equal one
                            // of the names from GetNames; a combined flags value such as "A, B"
                            // matches no item and leaves nothing selected.
                            this._owner.SelectedItem = propertyValue.Value.ToString();
                        }
                        else
                        {
                            this._owner.SelectedItem = "(Null)";
                        }

                        // Subscribed only after the initial selection is set, so loading the
                        // editor does not write the current value back to the property.
                        this._owner.SelectionChanged += this.EditorSelectionChanged;
                    }
                }
                else
                {                    
                    // Reached only when the value has no parent property; the editor is then left
                    // without items.
                    Debug.Assert(false, "Parent property of the combo box is null.");
                }
            }
        }

        /// <summary>
        /// Fired when the selection has changed on the inline combo box.
        /// </summary>
        private void EditorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox owner = (ComboBox)sender;
            PropertyValue propertyValue = owner.DataContext as PropertyValue;

            if (propertyValue != null)
            {
                string value = (string)owner.SelectedItem;

                if (value == "(Null)")
                {
                    propertyValue.Value = null;
                }
                else
                {
                    // Items are exact enum names, so parsing is case-sensitive and cannot fail for
                    // listed items.
                    propertyValue.Value = System.Enum.Parse(propertyValue.ParentProperty.PropertyType.GetGenericArguments()[0], value);
                }
            }
        }

        #endregion //Private  

        #endregion //Methods

    }
}
