namespace Synetors
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;

    /// <summary>
    /// Native UI component class that displays a dropdown / combo box.
    /// </summary>
    internal class NativeUICombo : NativeUIComponent
    {
        /// <summary>
        /// Backing field for the callback; the same delegate is also registered with the shared
        /// property store, so the two must be kept in step through the property setter only.
        /// </summary>
        private NativeUIComboSelectedItemsChangedEventHandler _selectedItemsChanged;

        /// <summary>
        /// Gets a value indicating the type of NativeUIComponent.
        /// </summary>
        public override NativeUIComponentBuiltInType Type => NativeUIComponentBuiltInType.Combo;

        /// <summary>
        /// Gets or sets the preferred size for the dropdown to use
        /// </summary>
        public NativeUIDisplayDensity DesiredDisplayDensity
        {
            get
            {
                // The store returns null when no density has been set, so the cast is only
                // attempted on a stored value.
                object value = this.GetBuiltInValue(NativeUIBuiltInProperties.Density);
                if (value != null)
                {
                    return (NativeUIDisplayDensity)value;
                }

                // Unset density reads back as Comfortable rather than failing the unboxing cast.
                return NativeUIDisplayDensity.Comfortable;
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.Density, value);
            }
        }

        /// <summary>
        /// Gets or sets the callback that will be called when the selected items property has changed.
        /// </summary>
        public NativeUIComboSelectedItemsChangedEventHandler SelectedValuesChanged
        {
            get => this._selectedItemsChanged;

            set
            {
                // Keep the previous delegate so it can be unregistered; assigning the field first
                // and then comparing avoids re-registering the same handler twice.
                NativeUIComboSelectedItemsChangedEventHandler oldHandler = this._selectedItemsChanged;
                this._selectedItemsChanged = value;
                // Assigning the handler already held does nothing, so the store never holds a
                // duplicate registration.
                if (this._selectedItemsChanged != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        // The old handler is removed before the new one is added, so at most one
                        // callback from this property is registered at any time.
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.SelectedItemsChanged, oldHandler);
                    }

                    if (this._selectedItemsChanged != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.SelectedItemsChanged, this._selectedItemsChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the values of the currently selected items.
        /// </summary>
        public object[] SelectedValues
        {
            // The cast throws if the store holds something other than an object array; an unset
            // value reads back as null.
            get => (object[])this.GetBuiltInValue(NativeUIBuiltInProperties.SelectedItems);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.SelectedItems, value);
        }

        /// <summary>
        /// Gets or sets the name of the property to display as the text within the input.
        /// </summary>
        public string DisplayPath
        {
            get => (string)this.GetBuiltInValue(NativeUIBuiltInProperties.DisplayPath);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.DisplayPath, value);
        }

        /// <summary>
        /// Gets or sets the name of the property to use as the value associated with each item in the dropdown.
        /// </summary>
        public string ValuePath
        {
            get => (string)this.GetBuiltInValue(NativeUIBuiltInProperties.ValuePath);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.ValuePath, value);
        }

        /// <summary>
        /// Gets or sets the data that will be displayed within the dropdown.
        /// </summary>
        public object DataSource
        {
            get => this.GetBuiltInValue(NativeUIBuiltInProperties.DataSource);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.DataSource, value);
        }
    }
}
