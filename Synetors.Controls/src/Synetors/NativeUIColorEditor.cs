namespace Synetors
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// A NativeUIComponent that displays an input field for selecting a color.
    /// </summary>
    internal class NativeUIColorEditor : NativeUIComponent
    {
        /// <summary>
        /// Both colour editor callbacks are mirrored in the shared property store; change them only
        /// through their setters.
        /// </summary>
        private NativeUIColorEditorValueChangedEventHandler _valueChanged;
        private NativeUIColorEditorValueChangedEventHandler _valueChanging;

        /// <summary>
        /// Gets a value indicating the type of NativeUIComponent.
        /// </summary>
        public override NativeUIComponentBuiltInType Type => NativeUIComponentBuiltInType.ColorEditor;

        /// <summary>
        /// Gets or sets the value of the currently selected color.
        /// </summary>
        public System.Windows.Media.Brush Value
        {
            get => (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.Value);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Value, value);
        }

        /// <summary>
        /// Gets or sets the callback that will be called when the value has changed.
        /// </summary>
        public NativeUIColorEditorValueChangedEventHandler ValueChanged
        {
            get => this._valueChanged;

            set
            {
                // Replacing the callback unregisters the previous delegate before registering the
                // new one; reassigning the same delegate changes nothing.
                NativeUIColorEditorValueChangedEventHandler oldHandler = this._valueChanged;
                this._valueChanged = value;
                if (this._valueChanged != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.ValueChanged, oldHandler);
                    }

                    if (this._valueChanged != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.ValueChanged, this._valueChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the callback that will be called when the value is changing.
        /// </summary>
        public NativeUIColorEditorValueChangedEventHandler ValueChanging
        {
            get => this._valueChanging;

            set
            {
                // Registered under the general Changing event key, like the slider and input.
                NativeUIColorEditorValueChangedEventHandler oldHandler = this._valueChanging;
                this._valueChanging = value;
                if (this._valueChanging != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.Changing, oldHandler);
                    }

                    if (this._valueChanging != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.Changing, this._valueChanging);
                    }
                }
            }
        }
    }
}
