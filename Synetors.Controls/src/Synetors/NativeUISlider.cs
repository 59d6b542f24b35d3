namespace Synetors
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// NativeUIComponent that displays a slider.
    /// </summary>
    internal class NativeUISlider : NativeUIComponent
    {
        /// <summary>
        /// Both slider callbacks are mirrored in the shared property store; change them only
        /// through their setters.
        /// </summary>
        private NativeUISliderValueChangedEventHandler _valueChanged;
        private NativeUISliderValueChangedEventHandler _valueChanging;

        /// <summary>
        /// Gets a value indicating the type of NativeUIComponent.
        /// </summary>
        public override NativeUIComponentBuiltInType Type => NativeUIComponentBuiltInType.Slider;

        /// <summary>
        /// Gets or sets the value of the slider.
        /// </summary>
        public double Value
        {
            // Unboxing to double throws if the value was never set, since the store then returns
            // null; unlike the combo's density there is no default here.
            get => (double)this.GetBuiltInValue(NativeUIBuiltInProperties.Value);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Value, value);
        }

        /// <summary>
        /// Gets or sets the minimum value of the slider.
        /// </summary>
        public double Min
        {
            get => (double)this.GetBuiltInValue(NativeUIBuiltInProperties.Min);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Min, value);
        }

        /// <summary>
        /// Gets or sets the minimum value of the slider along the Y axis.
        /// </summary>
        public double YMin
        {
            get => (double)this.GetBuiltInValue(NativeUIBuiltInProperties.YMin);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.YMin, value);
        }

        /// <summary>
        /// Gets or sets the value of the slider along the Y axis.
        /// </summary>
        public double YValue
        {
            get => (double)this.GetBuiltInValue(NativeUIBuiltInProperties.YValue);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.YValue, value);
        }

        /// <summary>
        /// Gets or sets the background color of the thumb.
        /// </summary>
        public System.Windows.Media.Brush ThumbBackgroundColor
        {
            get => (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.ThumbBackgroundColor);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.ThumbBackgroundColor, value);
        }

        /// <summary>
        /// Gets or sets the color of the thumb ridges.
        /// </summary>
        public System.Windows.Media.Brush ThumbRidgesColor
        {
            get => (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.ThumbRidgesColor);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.ThumbRidgesColor, value);
        }

        /// <summary>
        /// Gets or sets the color of the thumb outline.
        /// </summary>
        public System.Windows.Media.Brush ThumbOutlineColor
        {
            get => (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.ThumbOutlineColor);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.ThumbOutlineColor, value);
        }

        /// <summary>
        /// Gets or sets the color of the bar background.
        /// </summary>
        public System.Windows.Media.Brush BarBackgroundColor
        {
            get => (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.BarBackgroundColor);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.BarBackgroundColor, value);
        }

        /// <summary>
        /// Gets or sets the orientation of the slider.
        /// </summary>
        public NativeUISliderOrientation Orientation
        {
            // Unboxing throws when no orientation has been stored.
            get => (NativeUISliderOrientation)this.GetBuiltInValue(NativeUIBuiltInProperties.Orientation);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Orientation, value);
        }

        /// <summary>
        /// Gets or sets the maximum value of the slider.
        /// </summary>
        public double Max
        {
            get => (double)this.GetBuiltInValue(NativeUIBuiltInProperties.Max);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Max, value);
        }

        /// <summary>
        /// Gets or sets the maximum value of the slider along the Y axis.
        /// </summary>
        public double YMax
        {
            get => (double)this.GetBuiltInValue(NativeUIBuiltInProperties.YMax);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.YMax, value);
        }

        /// <summary>
        /// Gets or sets the interval by which the slider's value will change.
        /// </summary>
        public double Step
        {
            get => (double)this.GetBuiltInValue(NativeUIBuiltInProperties.Step);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Step, value);
        }

        /// <summary>
        /// Gets or sets the callback that will be called when the value has changed.
        /// </summary>
        public NativeUISliderValueChangedEventHandler ValueChanged
        {
            get => this._valueChanged;

            set
            {
                // Swap pattern: remember the old delegate, store the new one, and re-register only
                // when it differs.
                NativeUISliderValueChangedEventHandler oldHandler = this._valueChanged;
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
        public NativeUISliderValueChangedEventHandler ValueChanging
        {
            get => this._valueChanging;

            set
            {
                // The changing callback is registered under the general Changing event, not a
                // slider-specific one, so it shares that event key with other component types.
                NativeUISliderValueChangedEventHandler oldHandler = this._valueChanging;
                this._valueChanging = value;
                if (this._valueChanging != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        // Removing the old handler first keeps a single registration when the
                        // callback is replaced; setting null only unregisters.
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
