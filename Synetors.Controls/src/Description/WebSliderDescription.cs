namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines a descriptive object for 'WebSlider'.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSliderDescription : WebSliderBaseDescription
    {
        private double _value;
        /// <summary>
        /// DefaultValue is untyped, and its metadata kind is "Unknown", so any value is stored as
        /// given.
        /// </summary>
        private object _defaultValue;
        private bool _invalid;
        private string _input;
        private string _change;

        public override string Type => "WebSlider";
    
        public WebSliderDescription()
        {
        }

        /// <summary>
        /// The current value.
        /// </summary>

        [ClientName("value")]
        public double Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
                MarkDirty(nameof(Value));
            }
        }

        [ClientName("defaultValue")]
        public object DefaultValue
        {
            get
            {
                return this._defaultValue;
            }
            set
            {
                this._defaultValue = value;
                MarkDirty(nameof(DefaultValue));
            }
        }

        /// <summary>
        /// Whether the slider is valid. The native control is used to validate its value based on the provided validation attributes.
        /// </summary>

        [ClientName("invalid")]
        public bool Invalid
        {
            get
            {
                return this._invalid;
            }
            set
            {
                this._invalid = value;
                MarkDirty(nameof(Invalid));
            }
        }

        /// <summary>
        /// Event properties hold a handler reference as a string. Their backing fields drop the
        /// "Ref" suffix, so _input backs InputRef.
        /// </summary>
        [NativeProperty]
        [ClientName("inputRef")]
        public string InputRef
        {
            get
            {
                return this._input;
            }
            set
            {
                this._input = value;
                MarkDirty(nameof(InputRef));
            }
        }

        /// <summary>
        /// Emitted after the value is changed by interaction or via API.
        /// </summary>

        [NativeProperty]
        [ClientName("changeRef")]
        public string ChangeRef
        {
            get
            {
                return this._change;
            }
            set
            {
                this._change = value;
                MarkDirty(nameof(ChangeRef));
            }
        }
    }
}
