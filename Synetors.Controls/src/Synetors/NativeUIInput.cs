namespace Synetors
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// NativeUIComponent that displays an input.
    /// </summary>
    internal class NativeUIInput : NativeUIComponent
    {
        /// <summary>
        /// Each callback field mirrors a registration in the shared property store and must be
        /// changed only through its property setter.
        /// </summary>
        private NativeUIInputChangingEventHandler _changing;
        private NativeUIKeyEventHandler _keyDown;
        private NativeUIMouseDownEventHandler _mouseDown;
        /// <summary>
        /// The composition callback shares the changing handler type but is registered under its
        /// own CompositionEnd event.
        /// </summary>
        private NativeUIInputChangingEventHandler _compositionEnd;
        private NativeUIClickedEventHandler _suffixClicked;

        /// <summary>
        /// The cast throws if the bridge does not implement the input interface.
        /// </summary>
        public INativeUIInputBridge InputBridge => (INativeUIInputBridge)this.Bridge;

        /// <summary>
        /// Gets or sets a value indicating the default size for this input to use
        /// </summary>
        public NativeUIInputDisplayType DesiredDisplayType
        {
            get
            {
                // Null means no display type was stored; the getter then falls back to Border
                // instead of failing the cast.
                object value = this.GetBuiltInValue(NativeUIBuiltInProperties.DisplayType);
                if (value != null)
                {
                    return (NativeUIInputDisplayType)value;
                }

                return NativeUIInputDisplayType.Border;
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DisplayType, value);
            }
        }

        /// <summary>
        /// Gets or sets the preferred size for the dropdown to use
        /// </summary>
        public NativeUIDisplayDensity DesiredDisplayDensity
        {
            get
            {
                // Unset density reads back as Comfortable, matching the combo.
                object value = this.GetBuiltInValue(NativeUIBuiltInProperties.Density);
                if (value != null)
                {
                    return (NativeUIDisplayDensity)value;
                }

                return NativeUIDisplayDensity.Comfortable;
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.Density, value);
            }
        }

        /// <summary>
        /// Gets or sets the label that will be displayed by the input.
        /// </summary>
        public string Label
        {
            get => (string)this.GetBuiltInValue(NativeUIBuiltInProperties.Label);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Label, value);
        }

        /// <summary>
        /// Gets or sets the background color of the input.
        /// </summary>
        public System.Windows.Media.Brush InputBackgroundColor
        {
            get => (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.InputBackgroundColor);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.InputBackgroundColor, value);
        }

        /// <summary>
        /// Gets or sets the value that is stored within the input.
        /// </summary>
        public string Value
        {
            // Unlike the slider, the input value is a string; an unset value reads as null.
            get => (string)this.GetBuiltInValue(NativeUIBuiltInProperties.Value);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Value, value);
        }

        /// <summary>
        /// Gets or sets the callback that will be called when the value is changing.
        /// </summary>
        public NativeUIInputChangingEventHandler Changing
        {
            get => this._changing;

            set
            {
                NativeUIInputChangingEventHandler oldHandler = this._changing;
                this._changing = value;
                if (this._changing != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        // Changing is the same event key the slider and colour editor use for
                        // their changing callbacks.
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.Changing, oldHandler);
                    }

                    if (this._changing != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.Changing, this._changing);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the callback that will be called when a key is pressed while the input has focus.
        /// </summary>
        public NativeUIKeyEventHandler KeyDown
        {
            get => this._keyDown;

            set
            {
                // The old key handler is removed before the new one is added, so replacing it
                // never leaves two registered.
                NativeUIKeyEventHandler oldHandler = this._keyDown;
                this._keyDown = value;
                if (this._keyDown != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.KeyDown, oldHandler);
                    }

                    if (this._keyDown != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.KeyDown, this._keyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the callback that will be called when a mouse button is pressed within the input.
        /// </summary>
        public NativeUIMouseDownEventHandler MouseDown
        {
            get => this._mouseDown;

            set
            {
                NativeUIMouseDownEventHandler oldHandler = this._mouseDown;
                this._mouseDown = value;
                if (this._mouseDown != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.MouseDown, oldHandler);
                    }

                    if (this._mouseDown != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.MouseDown, this._mouseDown);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the callback that will be called when a captured composition has ended.
        /// </summary>
        public NativeUIInputChangingEventHandler CompositionEnd
        {
            get => this._compositionEnd;

            set
            {
                NativeUIInputChangingEventHandler oldHandler = this._compositionEnd;
                this._compositionEnd = value;
                if (this._compositionEnd != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.CompositionEnd, oldHandler);
                    }

                    if (this._compositionEnd != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.CompositionEnd, this._compositionEnd);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the callback that will be called when the suffix of the input has been clicked.
        /// </summary>
        public NativeUIClickedEventHandler SuffixClicked
        {
            get => this._suffixClicked;

            set
            {
                NativeUIClickedEventHandler oldHandler = this._suffixClicked;
                this._suffixClicked = value;
                if (this._suffixClicked != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.SuffixClicked, oldHandler);
                    }

                    if (this._suffixClicked != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.SuffixClicked, this._suffixClicked);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the input's input type.
        /// </summary>
        public NativeUIInputType InputType
        {
            get
            {
                // Unset input type reads back as Text.
                object value = this.GetBuiltInValue(NativeUIBuiltInProperties.InputType);
                if (value != null)
                {
                    return (NativeUIInputType)value;
                }

                return NativeUIInputType.Text;
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.InputType, value);
            }
        }

        /// <summary>
        /// Gets or sets the text alignment of the text within the input.
        /// </summary>
        public NativeUIComponentHorizontalAlignment TextAlignment
        {
            get
            {
                // Unset alignment reads back as Left.
                object value = this.GetBuiltInValue(NativeUIBuiltInProperties.TextAlignment);
                if (value != null)
                {
                    return (NativeUIComponentHorizontalAlignment)value;
                }

                return NativeUIComponentHorizontalAlignment.Left;
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.TextAlignment, value);
            }
        }

        /// <summary>
        /// Gets or sets the input's text color
        /// </summary>
        public System.Windows.Media.Brush TextColor
        {
            get
            {
                object value = this.GetBuiltInValue(NativeUIBuiltInProperties.TextColor);
                if (value != null)
                {
                    return (System.Windows.Media.Brush)value;
                }

                // Allow the native UI to determine the most appropriate default color based on whether the input is disabled or not
                return null;
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.TextColor, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the input should display a spinner.
        /// </summary>
        public bool ShowSpinner
        {
            get
            {
                object value = this.GetBuiltInValue(NativeUIBuiltInProperties.ShowSpinner);
                // An unset spinner flag reads as false rather than throwing on the unboxing cast.
                return value != null && (bool)value;
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ShowSpinner, value);
            }
        }

        /// <summary>
        /// Gets or sets a value whether the input can accept input.
        /// </summary>
        public bool IsDisabled
        {
            get
            {
                object value = this.GetBuiltInValue(NativeUIBuiltInProperties.IsDisabled);
                // An unset flag reads as false, so inputs are enabled by default.
                return value != null && (bool)value;
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.IsDisabled, value);
            }
        }

        /// <summary>
        /// Gets or sets the SVG path string for the suffix icon in the input.
        /// </summary>
        public string SuffixIconSVGPath
        {
            get => (string)this.GetBuiltInValue(NativeUIBuiltInProperties.SuffixIconSVGPath);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.SuffixIconSVGPath, value);
        }

        /// <summary>
        /// Gets or sets the SVG path fill color for the suffix icon in the input.
        /// </summary>
        public System.Windows.Media.Brush SuffixIconFill
        {
            get => (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.SuffixIconFill);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.SuffixIconFill, value);
        }

        /// <summary>
        /// Gets or sets the SVG path outline color for the suffix icon in the input.
        /// </summary>
        public System.Windows.Media.Brush SuffixIconOutline
        {
            get => (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.SuffixIconOutline);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.SuffixIconOutline, value);
        }

        /// <summary>
        /// Gets or sets the font info that will be applied to the text in the input.
        /// </summary>
        public FontInfo FontInfo { get; internal set; }

        /// <summary>
        /// Gets or sets the index of the start of the currently selected text in the input.
        /// </summary>
        public int SelectionStart
        {
            // Unboxing to int throws when no selection start has been stored.
            get => (int)this.GetBuiltInValue(NativeUIBuiltInProperties.SelectionStart);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.SelectionStart, value);
        }

        /// <summary>
        /// Gets or sets the index of the end of the currently selected text in the input.
        /// </summary>
        public int SelectionEnd
        {
            // Unboxing to int throws when no selection end has been stored.
            get => (int)this.GetBuiltInValue(NativeUIBuiltInProperties.SelectionEnd);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.SelectionEnd, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the UI is expanded or not.
        /// </summary>
        public bool IsExpanded
        {
            // Unboxing throws when the expanded flag was never stored; ResetIsExpanded goes
            // through the bridge instead of this store.
            get => (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.IsExpanded);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.IsExpanded, value);
        }

        /// <summary>
        /// Resets if the UI is expanded or not.
        /// </summary>
        public void ResetIsExpanded()
        {
            // Resetting goes through the bridge rather than writing the property store.
            this.InputBridge.ResetIsExpanded(this.MethodTarget);
        }

        /// <summary>
        /// Select all text inside the input.
        /// </summary>
        public void Select()
        {
            this.InputBridge.Select(this.MethodTarget);
        }

        /// <summary>
        /// Select text within the input.
        /// </summary>
        /// <param name="selectionStart">Start of selected text.</param>
        /// <param name="selectionEnd">End of selected text.</param>
        public void SetSelectionRange(int selectionStart, int selectionEnd)
        {
            // The range is passed to the bridge unchecked; start and end are not ordered or
            // clamped here.
            this.InputBridge.SetSelectionRange(this.MethodTarget, selectionStart, selectionEnd);
        }
    }
}
