/*
 * Holds the settable state of a date range picker as a description object. Each property keeps its
 * value in a private field, and its setter calls MarkDirty with the property's C# name, which is
 * also that property's key in WebDateRangePickerDescriptionMetadata's table. The ClientName
 * attributes give the camelCase names. Type returns the same "WebDateRangePicker" key under which
 * the metadata class registers this type and its constructor. The event properties hold strings
 * rather than delegates.
 */
using System;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebDateRangePickerDescription : WebComboBoxBaseLikeDescription
    {
        /// <summary>
        /// Equals the name passed to RegisterDescriptionConstructor and Register in
        /// WebDateRangePickerDescriptionMetadata; that one string keys both the factory and the
        /// metadata table for this type.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebDateRangePicker";
            }
        }

        /// <summary>
        /// Leaves every field at its default: null for strings, arrays, ResourceStrings, Value and
        /// DefaultValue; false for flags; 0 for VisibleMonths; and DateTime.MinValue for Min, Max
        /// and ActiveDate. Nothing is marked dirty until a setter runs.
        /// </summary>
        public WebDateRangePickerDescription()
        {
        }


        /// <summary>
        /// The metadata types this as ExportedType:WebDateRangeValue, and registers
        /// WebDateRangeValue's metadata among this type's dependencies.
        /// </summary>
        private WebDateRangeValueDescription _value;

        [System.Runtime.CompilerServices.ClientName("value")]
        public WebDateRangeValueDescription Value
        {
            get
            {
                return this._value;
            }
            set
            {
                // Every setter in this class stores the value first and then calls MarkDirty, with
                // no equality check, so assigning the current value again still marks the property
                // dirty.
                this._value = value;
                this.MarkDirty("Value");
            }
        }

        /// <summary>
        /// The array is held by reference. Changing one of its elements after assignment does not
        /// call MarkDirty; only assigning a whole array through the setter does.
        /// </summary>
        private WebCustomDateRangeDescription[] _customRanges;

        [System.Runtime.CompilerServices.ClientName("customRanges")]
        public WebCustomDateRangeDescription[] CustomRanges
        {
            get
            {
                return this._customRanges;
            }
            set
            {
                this._customRanges = value;
                this.MarkDirty("CustomRanges");
            }
        }

        /// <summary>
        /// Accepts any string, with no membership check. The metadata lists Dropdown and Dialog as
        /// the named values of PickerMode, the same pair the date picker uses.
        /// </summary>
        private string _mode;

        [System.Runtime.CompilerServices.ClientName("mode")]
        public string Mode
        {
            get
            {
                return this._mode;
            }
            set
            {
                this._mode = value;
                this.MarkDirty("Mode");
            }
        }

        /// <summary>
        /// Metadata types this flag and UsePredefinedRanges as Boolean; each flag has its own dirty
        /// key, so setting one never marks the other.
        /// </summary>
        private bool _useTwoInputs;

        [System.Runtime.CompilerServices.ClientName("useTwoInputs")]
        public bool UseTwoInputs
        {
            get
            {
                return this._useTwoInputs;
            }
            set
            {
                this._useTwoInputs = value;
                this.MarkDirty("UseTwoInputs");
            }
        }

        private bool _usePredefinedRanges;

        [System.Runtime.CompilerServices.ClientName("usePredefinedRanges")]
        public bool UsePredefinedRanges
        {
            get
            {
                return this._usePredefinedRanges;
            }
            set
            {
                this._usePredefinedRanges = value;
                this.MarkDirty("UsePredefinedRanges");
            }
        }

        /// <summary>
        /// Stored verbatim; no culture parsing or validation happens here, and null is kept as
        /// given.
        /// </summary>
        private string _locale;

        [System.Runtime.CompilerServices.ClientName("locale")]
        public string Locale
        {
            get
            {
                return this._locale;
            }
            set
            {
                this._locale = value;
                this.MarkDirty("Locale");
            }
        }

        /// <summary>
        /// Stored by reference. Changes made later to the object's own members do not mark
        /// ResourceStrings dirty; only a new assignment here does.
        /// </summary>
        private WebDateRangePickerResourceStringsDescription _resourceStrings;

        [System.Runtime.CompilerServices.ClientName("resourceStrings")]
        public WebDateRangePickerResourceStringsDescription ResourceStrings
        {
            get
            {
                return this._resourceStrings;
            }
            set
            {
                this._resourceStrings = value;
                this.MarkDirty("ResourceStrings");
            }
        }

        /// <summary>
        /// ReadOnly and NonEditable are independent fields with separate dirty keys; setting one
        /// leaves the other's value and dirty state untouched.
        /// </summary>
        private bool _readOnly;

        [System.Runtime.CompilerServices.ClientName("readOnly")]
        public bool ReadOnly
        {
            get
            {
                return this._readOnly;
            }
            set
            {
                this._readOnly = value;
                this.MarkDirty("ReadOnly");
            }
        }

        private bool _nonEditable;

        [System.Runtime.CompilerServices.ClientName("nonEditable")]
        public bool NonEditable
        {
            get
            {
                return this._nonEditable;
            }
            set
            {
                this._nonEditable = value;
                this.MarkDirty("NonEditable");
            }
        }

        private bool _outlined;

        [System.Runtime.CompilerServices.ClientName("outlined")]
        public bool Outlined
        {
            get
            {
                return this._outlined;
            }
            set
            {
                this._outlined = value;
                this.MarkDirty("Outlined");
            }
        }

        /// <summary>
        /// Label, LabelStart and LabelEnd are three separate values, so setting Label marks only
        /// "Label" dirty and does not copy the text into the start or end labels.
        /// </summary>
        private string _label;

        [System.Runtime.CompilerServices.ClientName("label")]
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                this._label = value;
                this.MarkDirty("Label");
            }
        }

        private string _labelStart;

        [System.Runtime.CompilerServices.ClientName("labelStart")]
        public string LabelStart
        {
            get
            {
                return this._labelStart;
            }
            set
            {
                this._labelStart = value;
                this.MarkDirty("LabelStart");
            }
        }

        private string _labelEnd;

        [System.Runtime.CompilerServices.ClientName("labelEnd")]
        public string LabelEnd
        {
            get
            {
                return this._labelEnd;
            }
            set
            {
                this._labelEnd = value;
                this.MarkDirty("LabelEnd");
            }
        }

        /// <summary>
        /// Placeholder, PlaceholderStart and PlaceholderEnd follow the same pattern as the labels:
        /// three fields and three dirty keys, with no value passed between them.
        /// </summary>
        private string _placeholder;

        [System.Runtime.CompilerServices.ClientName("placeholder")]
        public string Placeholder
        {
            get
            {
                return this._placeholder;
            }
            set
            {
                this._placeholder = value;
                this.MarkDirty("Placeholder");
            }
        }

        private string _placeholderStart;

        [System.Runtime.CompilerServices.ClientName("placeholderStart")]
        public string PlaceholderStart
        {
            get
            {
                return this._placeholderStart;
            }
            set
            {
                this._placeholderStart = value;
                this.MarkDirty("PlaceholderStart");
            }
        }

        private string _placeholderEnd;

        [System.Runtime.CompilerServices.ClientName("placeholderEnd")]
        public string PlaceholderEnd
        {
            get
            {
                return this._placeholderEnd;
            }
            set
            {
                this._placeholderEnd = value;
                this.MarkDirty("PlaceholderEnd");
            }
        }

        private string _prompt;

        [System.Runtime.CompilerServices.ClientName("prompt")]
        public string Prompt
        {
            get
            {
                return this._prompt;
            }
            set
            {
                this._prompt = value;
                this.MarkDirty("Prompt");
            }
        }

        /// <summary>
        /// DisplayFormat and InputFormat are plain strings in the metadata; neither setter parses
        /// or checks the pattern.
        /// </summary>
        private string _displayFormat;

        [System.Runtime.CompilerServices.ClientName("displayFormat")]
        public string DisplayFormat
        {
            get
            {
                return this._displayFormat;
            }
            set
            {
                this._displayFormat = value;
                this.MarkDirty("DisplayFormat");
            }
        }

        private string _inputFormat;

        [System.Runtime.CompilerServices.ClientName("inputFormat")]
        public string InputFormat
        {
            get
            {
                return this._inputFormat;
            }
            set
            {
                this._inputFormat = value;
                this.MarkDirty("InputFormat");
            }
        }

        /// <summary>
        /// An unset Min reads as DateTime.MinValue, and so does an explicit assignment of
        /// DateTime.MinValue; only the MarkDirty call from the setter tells the two apart.
        /// </summary>
        private System.DateTime _min;

        [System.Runtime.CompilerServices.ClientName("min")]
        public System.DateTime Min
        {
            get
            {
                return this._min;
            }
            set
            {
                this._min = value;
                this.MarkDirty("Min");
            }
        }

        /// <summary>
        /// Max is stored without being compared to Min, so a Max earlier than Min is kept as given.
        /// </summary>
        private System.DateTime _max;

        [System.Runtime.CompilerServices.ClientName("max")]
        public System.DateTime Max
        {
            get
            {
                return this._max;
            }
            set
            {
                this._max = value;
                this.MarkDirty("Max");
            }
        }

        /// <summary>
        /// The metadata types this, like SpecialDates, as an array of
        /// DateRangeDescriptorDescription exposed as IDateRangeDescriptor.
        /// </summary>
        private DateRangeDescriptorDescription[] _disabledDates;

        [System.Runtime.CompilerServices.ClientName("disabledDates")]
        public DateRangeDescriptorDescription[] DisabledDates
        {
            get
            {
                return this._disabledDates;
            }
            set
            {
                this._disabledDates = value;
                this.MarkDirty("DisabledDates");
            }
        }

        /// <summary>
        /// A double, matching the Number:double metadata entry. No rounding or range check is
        /// applied, so values such as 0 or 2.5 are stored unchanged.
        /// </summary>
        private double _visibleMonths;

        [System.Runtime.CompilerServices.ClientName("visibleMonths")]
        public double VisibleMonths
        {
            get
            {
                return this._visibleMonths;
            }
            set
            {
                this._visibleMonths = value;
                this.MarkDirty("VisibleMonths");
            }
        }

        /// <summary>
        /// The metadata types this as ContentOrientation with the names Horizontal and Vertical,
        /// the same entry shape as Orientation.
        /// </summary>
        private string _headerOrientation;

        [System.Runtime.CompilerServices.ClientName("headerOrientation")]
        public string HeaderOrientation
        {
            get
            {
                return this._headerOrientation;
            }
            set
            {
                this._headerOrientation = value;
                this.MarkDirty("HeaderOrientation");
            }
        }

        private string _orientation;

        [System.Runtime.CompilerServices.ClientName("orientation")]
        public string Orientation
        {
            get
            {
                return this._orientation;
            }
            set
            {
                this._orientation = value;
                this.MarkDirty("Orientation");
            }
        }

        private bool _hideHeader;

        [System.Runtime.CompilerServices.ClientName("hideHeader")]
        public bool HideHeader
        {
            get
            {
                return this._hideHeader;
            }
            set
            {
                this._hideHeader = value;
                this.MarkDirty("HideHeader");
            }
        }

        /// <summary>
        /// Like Min and Max, this reads as DateTime.MinValue until it is set.
        /// </summary>
        private System.DateTime _activeDate;

        [System.Runtime.CompilerServices.ClientName("activeDate")]
        public System.DateTime ActiveDate
        {
            get
            {
                return this._activeDate;
            }
            set
            {
                this._activeDate = value;
                this.MarkDirty("ActiveDate");
            }
        }

        private bool _showWeekNumbers;

        [System.Runtime.CompilerServices.ClientName("showWeekNumbers")]
        public bool ShowWeekNumbers
        {
            get
            {
                return this._showWeekNumbers;
            }
            set
            {
                this._showWeekNumbers = value;
                this.MarkDirty("ShowWeekNumbers");
            }
        }

        private bool _hideOutsideDays;

        [System.Runtime.CompilerServices.ClientName("hideOutsideDays")]
        public bool HideOutsideDays
        {
            get
            {
                return this._hideOutsideDays;
            }
            set
            {
                this._hideOutsideDays = value;
                this.MarkDirty("HideOutsideDays");
            }
        }

        private DateRangeDescriptorDescription[] _specialDates;

        [System.Runtime.CompilerServices.ClientName("specialDates")]
        public DateRangeDescriptorDescription[] SpecialDates
        {
            get
            {
                return this._specialDates;
            }
            set
            {
                this._specialDates = value;
                this.MarkDirty("SpecialDates");
            }
        }

        /// <summary>
        /// The metadata lists seven names, from Sunday to Saturday, under WeekDays; the setter
        /// stores any string without checking it against them.
        /// </summary>
        private string _weekStart;

        [System.Runtime.CompilerServices.ClientName("weekStart")]
        public string WeekStart
        {
            get
            {
                return this._weekStart;
            }
            set
            {
                this._weekStart = value;
                this.MarkDirty("WeekStart");
            }
        }

        private bool _disabled;

        [System.Runtime.CompilerServices.ClientName("disabled")]
        public bool Disabled
        {
            get
            {
                return this._disabled;
            }
            set
            {
                this._disabled = value;
                this.MarkDirty("Disabled");
            }
        }

        private bool _required;

        [System.Runtime.CompilerServices.ClientName("required")]
        public bool Required
        {
            get
            {
                return this._required;
            }
            set
            {
                this._required = value;
                this.MarkDirty("Required");
            }
        }

        /// <summary>
        /// An untyped object, which the metadata records with the kind Unknown; any value,
        /// including null, is stored as given.
        /// </summary>
        private object _defaultValue;

        [System.Runtime.CompilerServices.ClientName("defaultValue")]
        public object DefaultValue
        {
            get
            {
                return this._defaultValue;
            }
            set
            {
                this._defaultValue = value;
                this.MarkDirty("DefaultValue");
            }
        }

        private bool _invalid;

        [System.Runtime.CompilerServices.ClientName("invalid")]
        public bool Invalid
        {
            get
            {
                return this._invalid;
            }
            set
            {
                this._invalid = value;
                this.MarkDirty("Invalid");
            }
        }

        /// <summary>
        /// The backing field drops the Ref suffix, but MarkDirty uses the full property name
        /// OpeningRef, which matches the metadata key that maps to EventRef:VoidHandler:opening.
        /// </summary>
        private string _opening;

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("openingRef")]
        public string OpeningRef
        {
            get
            {
                return this._opening;
            }
            set
            {
                this._opening = value;
                this.MarkDirty("OpeningRef");
            }
        }

        private string _opened;

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("openedRef")]
        public string OpenedRef
        {
            get
            {
                return this._opened;
            }
            set
            {
                this._opened = value;
                this.MarkDirty("OpenedRef");
            }
        }

        private string _closing;

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("closingRef")]
        public string ClosingRef
        {
            get
            {
                return this._closing;
            }
            set
            {
                this._closing = value;
                this.MarkDirty("ClosingRef");
            }
        }

        private string _closed;

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("closedRef")]
        public string ClosedRef
        {
            get
            {
                return this._closed;
            }
            set
            {
                this._closed = value;
                this.MarkDirty("ClosedRef");
            }
        }

        /// <summary>
        /// ChangeRef and InputRef map to DateRangeValueEventHandler entries with
        /// DateRangeValueEventArgs. The four open and close refs map to VoidHandler with
        /// VoidEventArgs.
        /// </summary>
        private string _change;

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("changeRef")]
        public string ChangeRef
        {
            get
            {
                return this._change;
            }
            set
            {
                this._change = value;
                this.MarkDirty("ChangeRef");
            }
        }

        private string _input;

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("inputRef")]
        public string InputRef
        {
            get
            {
                return this._input;
            }
            set
            {
                this._input = value;
                this.MarkDirty("InputRef");
            }
        }
    }
}
