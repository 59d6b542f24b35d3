/*
 * Describes a date picker control as a set of named settings that a TypeDescriptionContext can
 * track. Each setter stores its value and then calls MarkDirty with the C# property name. That
 * same name keys the property's entry in the dictionary FillMetadata builds, while ClientName
 * attaches a lower-camel alias. DatePickerDescriptionMetadata builds that dictionary once per
 * process and gives it to a context along with a constructor for the description.
 * DatePickerDescriptionModule registers the calendar, button, icon and input-group modules before
 * the picker itself.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization.Json;

    [DontHide]
    [DontObfuscate]
    public class DatePickerDescription : Description
    {
        
        /// <summary>
        /// Fixed type key for this description. It is the same string that
        /// DatePickerDescriptionMetadata.Register passes to both RegisterDescriptionConstructor and
        /// Register.
        /// </summary>
        public virtual string Type{
            get {
                return "DatePicker";
            }
        }



        
        /// <summary>
        /// This constructor calls no setter, so none of the properties below is marked dirty by it.
        /// Until set, strings are null, flags are false, sizes are 0 and dates are
        /// default(DateTime).
        /// </summary>
        public DatePickerDescription() : base()
        {
        
        }


        /// <summary>
        /// Backing field for Value. Every property in this class uses the same pair of a private
        /// field and a public property whose setter stores the value and then calls MarkDirty.
        /// </summary>
        private System.DateTime _value;
        /**
         * Gets the selected Date. 
         */
        [ClientName("value")]
        public System.DateTime Value
        {
            get
            {
                return _value;
            }
            set
            {
                // There is no equality check before storing, so assigning the same date again
                // still reaches MarkDirty.
                _value = value;
                // The name passed here is the C# property name, not the "value" ClientName alias,
                // and it equals this property's key in FillMetadata.
                MarkDirty("Value");
            }
        }
        /// <summary>
        /// Today is stored separately from Value. Like Value, MinDate and MaxDate, it is described
        /// as Date in the metadata.
        /// </summary>
        private System.DateTime _today;
        /**
         * Gets the Today Date. 
         */
        [ClientName("today")]
        public System.DateTime Today
        {
            get
            {
                return _today;
            }
            set
            {
                _today = value;
                MarkDirty("Today");
            }
        }
        private string _label;
        /**
         * Gets the label of the DatePicker. 
         */
        [ClientName("label")]
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                MarkDirty("Label");
            }
        }
        /// <summary>
        /// LabelTextColor is a plain string on this class but is typed Brush in the metadata, as
        /// are TextColor and IconColor.
        /// </summary>
        private string _labelTextColor;
        /**
         * Gets the Label TextColor of the DatePicker. 
         */
        [ClientName("labelTextColor")]
        public string LabelTextColor
        {
            get
            {
                return _labelTextColor;
            }
            set
            {
                _labelTextColor = value;
                MarkDirty("LabelTextColor");
            }
        }
        /// <summary>
        /// The four label font properties carry NativeProperty. In FillMetadata their entries begin
        /// with a parenthesised list of overrides before the base type String or Number:double.
        /// </summary>
        private string _labelFontFamily;
        /**
         * Gets the font family used in the Label.
         */
        [NativeProperty]
        [ClientName("labelFontFamily")]
        public string LabelFontFamily
        {
            get
            {
                return _labelFontFamily;
            }
            set
            {
                _labelFontFamily = value;
                MarkDirty("LabelFontFamily");
            }
        }
        /// <summary>
        /// Plain double with no range check. It stays 0 until a value is assigned.
        /// </summary>
        private double _labelFontSize;
        [NativeProperty]
        [ClientName("labelFontSize")]
        public double LabelFontSize
        {
            get
            {
                return _labelFontSize;
            }
            set
            {
                _labelFontSize = value;
                MarkDirty("LabelFontSize");
            }
        }
        private string _labelFontStyle;
        /**
         * Gets the font style used in the Label.
         */
        [NativeProperty]
        [ClientName("labelFontStyle")]
        public string LabelFontStyle
        {
            get
            {
                return _labelFontStyle;
            }
            set
            {
                _labelFontStyle = value;
                MarkDirty("LabelFontStyle");
            }
        }
        private string _labelFontWeight;
        /**
         * Gets the font weight used in the Label.
         */
        [NativeProperty]
        [ClientName("labelFontWeight")]
        public string LabelFontWeight
        {
            get
            {
                return _labelFontWeight;
            }
            set
            {
                _labelFontWeight = value;
                MarkDirty("LabelFontWeight");
            }
        }
        /// <summary>
        /// Placeholder is free text, described as String in the metadata.
        /// </summary>
        private string _placeholder;
        /**
         * Gets the Placeholder of the DatePicker. 
         */
        [ClientName("placeholder")]
        public string Placeholder
        {
            get
            {
                return _placeholder;
            }
            set
            {
                _placeholder = value;
                MarkDirty("Placeholder");
            }
        }
        /// <summary>
        /// MinDate and MaxDate are stored independently. No setter here compares them with each
        /// other or with Value.
        /// </summary>
        private System.DateTime _minDate;
        /**
         * Gets the MinValue Date. 
         */
        [ClientName("minDate")]
        public System.DateTime MinDate
        {
            get
            {
                return _minDate;
            }
            set
            {
                _minDate = value;
                MarkDirty("MinDate");
            }
        }
        private System.DateTime _maxDate;
        /**
         * Gets the MaxValue Date. 
         */
        [ClientName("maxDate")]
        public System.DateTime MaxDate
        {
            get
            {
                return _maxDate;
            }
            set
            {
                _maxDate = value;
                MarkDirty("MaxDate");
            }
        }
        /// <summary>
        /// The setter accepts any string. The metadata lists five names for this property under
        /// Density@names, Auto through Minimal.
        /// </summary>
        private string _density;
        [ClientName("density")]
        public string Density
        {
            get
            {
                return _density;
            }
            set
            {
                _density = value;
                MarkDirty("Density");
            }
        }
        /// <summary>
        /// The setter accepts any string. BaseTheme@names in FillMetadata lists seven accepted
        /// names, starting with Default.
        /// </summary>
        private string _baseTheme;
        [ClientName("baseTheme")]
        public string BaseTheme
        {
            get
            {
                return _baseTheme;
            }
            set
            {
                _baseTheme = value;
                MarkDirty("BaseTheme");
            }
        }
        /// <summary>
        /// The text font properties repeat the label font pattern. They carry NativeProperty and
        /// have parenthesised override lists in the metadata.
        /// </summary>
        private string _textFontFamily;
        /**
         * Gets the font family used in the text.
         */
        [NativeProperty]
        [ClientName("textFontFamily")]
        public string TextFontFamily
        {
            get
            {
                return _textFontFamily;
            }
            set
            {
                _textFontFamily = value;
                MarkDirty("TextFontFamily");
            }
        }
        /// <summary>
        /// Like LabelFontSize, this is a plain double that defaults to 0.
        /// </summary>
        private double _textFontSize;
        [NativeProperty]
        [ClientName("textFontSize")]
        public double TextFontSize
        {
            get
            {
                return _textFontSize;
            }
            set
            {
                _textFontSize = value;
                MarkDirty("TextFontSize");
            }
        }
        private string _textFontStyle;
        /**
         * Gets the font style used in the text.
         */
        [NativeProperty]
        [ClientName("textFontStyle")]
        public string TextFontStyle
        {
            get
            {
                return _textFontStyle;
            }
            set
            {
                _textFontStyle = value;
                MarkDirty("TextFontStyle");
            }
        }
        private string _textFontWeight;
        /**
         * Gets the font weight used in the text.
         */
        [NativeProperty]
        [ClientName("textFontWeight")]
        public string TextFontWeight
        {
            get
            {
                return _textFontWeight;
            }
            set
            {
                _textFontWeight = value;
                MarkDirty("TextFontWeight");
            }
        }
        /// <summary>
        /// TextColor is stored as a string but described as Brush in the metadata.
        /// </summary>
        private string _textColor;
        /**
         * Gets the Text Color of the DatePicker. 
         */
        [ClientName("textColor")]
        public string TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
                MarkDirty("TextColor");
            }
        }
        private string _iconColor;
        /**
         * Gets the Icon Color of the DatePicker. 
         */
        [ClientName("iconColor")]
        public string IconColor
        {
            get
            {
                return _iconColor;
            }
            set
            {
                _iconColor = value;
                MarkDirty("IconColor");
            }
        }
        /// <summary>
        /// The boolean flags from here on default to false until a setter assigns them.
        /// </summary>
        private bool _showClearButton;
        /**
         * Gets whether to Show Clear Button. 
         */
        [ClientName("showClearButton")]
        public bool ShowClearButton
        {
            get
            {
                return _showClearButton;
            }
            set
            {
                _showClearButton = value;
                MarkDirty("ShowClearButton");
            }
        }
        private bool _showTodayButton;
        /**
         * Gets whether to Show Today Button. 
         */
        [ClientName("showTodayButton")]
        public bool ShowTodayButton
        {
            get
            {
                return _showTodayButton;
            }
            set
            {
                _showTodayButton = value;
                MarkDirty("ShowTodayButton");
            }
        }
        private bool _allowTextInput;
        /**
         * Gets whether to allow text input for value editing. 
         */
        [ClientName("allowTextInput")]
        public bool AllowTextInput
        {
            get
            {
                return _allowTextInput;
            }
            set
            {
                _allowTextInput = value;
                MarkDirty("AllowTextInput");
            }
        }
        private bool _openOnFocus;
        /**
         * Gets whether to Open On Focus. 
         */
        [ClientName("openOnFocus")]
        public bool OpenOnFocus
        {
            get
            {
                return _openOnFocus;
            }
            set
            {
                _openOnFocus = value;
                MarkDirty("OpenOnFocus");
            }
        }
        /// <summary>
        /// Held as a string rather than System.DayOfWeek. The accepted spellings are the seven
        /// names in FirstDayOfWeek@names, Sunday through Saturday.
        /// </summary>
        private string _firstDayOfWeek;
        /**
         * Gets the The first day of a week. 
         */
        [ClientName("firstDayOfWeek")]
        public string FirstDayOfWeek
        {
            get
            {
                return _firstDayOfWeek;
            }
            set
            {
                _firstDayOfWeek = value;
                MarkDirty("FirstDayOfWeek");
            }
        }
        /// <summary>
        /// FirstWeekOfYear@names gives three accepted values: FirstDay, FirstFullWeek and
        /// FirstFourDayWeek.
        /// </summary>
        private string _firstWeekOfYear;
        /**
         * Gets the setting defines how the first calendar week of the year is to be interpreted and calculated.. 
         */
        [ClientName("firstWeekOfYear")]
        public string FirstWeekOfYear
        {
            get
            {
                return _firstWeekOfYear;
            }
            set
            {
                _firstWeekOfYear = value;
                MarkDirty("FirstWeekOfYear");
            }
        }
        private bool _showWeekNumbers;
        /**
         * Gets whether to display week numbers together with the calendar cells. 
         */
        [ClientName("showWeekNumbers")]
        public bool ShowWeekNumbers
        {
            get
            {
                return _showWeekNumbers;
            }
            set
            {
                _showWeekNumbers = value;
                MarkDirty("ShowWeekNumbers");
            }
        }
        /// <summary>
        /// DateFormat takes DateShort or DateLong per DateFormat@names. FormatString below is
        /// separate free text.
        /// </summary>
        private string _dateFormat;
        /**
         * Gets the DateFormat. 
         */
        [ClientName("dateFormat")]
        public string DateFormat
        {
            get
            {
                return _dateFormat;
            }
            set
            {
                _dateFormat = value;
                MarkDirty("DateFormat");
            }
        }
        private string _formatString;
        /**
         * Gets the format string to be applied to the value to produce its display string. 
         */
        [ClientName("formatString")]
        public string FormatString
        {
            get
            {
                return _formatString;
            }
            set
            {
                _formatString = value;
                MarkDirty("FormatString");
            }
        }
        /// <summary>
        /// IsDisabled, IsFixed, OpenAsChild and UseTopLayer are each described as Boolean in the
        /// metadata.
        /// </summary>
        private bool _isDisabled;
        /**
         * Gets whether isDisabled. 
         */
        [ClientName("isDisabled")]
        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                _isDisabled = value;
                MarkDirty("IsDisabled");
            }
        }
        private bool _isFixed;
        /**
         * Gets whether isFixed. 
         */
        [ClientName("isFixed")]
        public bool IsFixed
        {
            get
            {
                return _isFixed;
            }
            set
            {
                _isFixed = value;
                MarkDirty("IsFixed");
            }
        }
        private bool _openAsChild;
        /**
         * Gets whether openAsChild. 
         */
        [ClientName("openAsChild")]
        public bool OpenAsChild
        {
            get
            {
                return _openAsChild;
            }
            set
            {
                _openAsChild = value;
                MarkDirty("OpenAsChild");
            }
        }
        private bool _useTopLayer;
        /**
         * Gets whether useTopLayer. 
         */
        [ClientName("useTopLayer")]
        public bool UseTopLayer
        {
            get
            {
                return _useTopLayer;
            }
            set
            {
                _useTopLayer = value;
                MarkDirty("UseTopLayer");
            }
        }
        /// <summary>
        /// The event reference properties use backing fields without the Ref suffix. MarkDirty and
        /// the metadata key both use the full property name, for example "SelectedValueChangedRef".
        /// </summary>
        private string _selectedValueChanged;
        [NativeProperty]
        [ClientName("selectedValueChangedRef")]
        public string SelectedValueChangedRef
        {
            get
            {
                return _selectedValueChanged;
            }
            set
            {
                _selectedValueChanged = value;
                MarkDirty("SelectedValueChangedRef");
            }
        }
        /// <summary>
        /// GotFocusRef pairs in the metadata with GotFocusEventArgs, which EnsureMetadata
        /// registers.
        /// </summary>
        private string _gotFocus;
        [NativeProperty]
        [ClientName("gotFocusRef")]
        public string GotFocusRef
        {
            get
            {
                return _gotFocus;
            }
            set
            {
                _gotFocus = value;
                MarkDirty("GotFocusRef");
            }
        }
        private string _lostFocus;
        [NativeProperty]
        [ClientName("lostFocusRef")]
        public string LostFocusRef
        {
            get
            {
                return _lostFocus;
            }
            set
            {
                _lostFocus = value;
                MarkDirty("LostFocusRef");
            }
        }
        /// <summary>
        /// KeyDownRef pairs with KeyEventArgs in the metadata.
        /// </summary>
        private string _keyDown;
        [NativeProperty]
        [ClientName("keyDownRef")]
        public string KeyDownRef
        {
            get
            {
                return _keyDown;
            }
            set
            {
                _keyDown = value;
                MarkDirty("KeyDownRef");
            }
        }
        /// <summary>
        /// ChangingRef pairs with InputChangeEventArgs in the metadata.
        /// </summary>
        private string _changing;
        [NativeProperty]
        [ClientName("changingRef")]
        public string ChangingRef
        {
            get
            {
                return _changing;
            }
            set
            {
                _changing = value;
                MarkDirty("ChangingRef");
            }
        }
        /// <summary>
        /// The backing field keeps a capitalised name. The setter still marks "ValueChangeRef",
        /// matching the metadata key.
        /// </summary>
        private string _ValueChange;
        [NativeProperty]
        [ClientName("valueChangeRef")]
        public string ValueChangeRef
        {
            get
            {
                return _ValueChange;
            }
            set
            {
                _ValueChange = value;
                MarkDirty("ValueChangeRef");
            }
        }
    }

    /// <summary>
    /// Holds one dictionary shared by every context. It stays null until the first EnsureMetadata
    /// call.
    /// </summary>
    public class DatePickerDescriptionMetadata {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// Builds the dictionary on first use. For a context that does not already report it, the
        /// method marks it seen and registers the metadata of the five event-args types.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            // Lazy fill: every later call reuses this same instance, which is also the object
            // handed to HasMetadata, MarkSeen and Register.
            if (DatePickerDescriptionMetadata._metadata == null) {
                DatePickerDescriptionMetadata._metadata = new Dictionary<string, string>();
                FillMetadata(DatePickerDescriptionMetadata._metadata);
            }

            // Returning here skips MarkSeen and the event-args registrations below for a context
            // that already reports this dictionary.
            if (context.HasMetadata(DatePickerDescriptionMetadata._metadata)) {
                return;
            }

            // The dictionary is marked seen before the dependent registrations below run.
            context.MarkSeen(DatePickerDescriptionMetadata._metadata);



            // These five calls cover the types named by the @args entries in FillMetadata:
            // SelectedValueChanged, GotFocus, LostFocus, Key and InputChange event args.
            Synetors.Controls.Description.SelectedValueChangedEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.GotFocusEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.LostFocusEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.KeyEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.InputChangeEventArgsDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // Keys with a double-underscore prefix describe the type itself rather than a
            // property.
            metadata["__qualifiedNameTS"]= "String:XDatePicker";
            metadata["Value"]= "Date";
            metadata["Today"]= "Date";
            metadata["Label"]= "String";
            metadata["LabelTextColor"]= "Brush";
            // Inside the parentheses are comma-separated items, each a short target code, a colon
            // and a property path, optionally followed by a slash and a transform name. The base
            // type comes after the closing parenthesis.
            metadata["LabelFontFamily"]= "(w:LabelFontFamily/FontFamilyTransform,s:LabelTextStyle/FontFamilyTransform,xam:LabelFontFamily,wf:LabelFontFamily,web:labelTextStyle/FontFamilyTransform)String";
            metadata["LabelFontSize"]= "(w:LabelFontSize,s:LabelTextStyle/FontSizeTransform,xam:LabelFontSize,wf:LabelFontSize,web:labelTextStyle/FontSizeTransform)Number:double";
            metadata["LabelFontStyle"]= "(w:LabelFontStyle/FontStyleTransform,p:LabelFontStyle/FontStyleTransform,wf:LabelTextStyle/FontStyleTransform,s:LabelTextStyle/FontStyleTransform,web:labelTextStyle/FontStyleTransform)String";
            metadata["LabelFontWeight"]= "(w:LabelFontWeight/FontWeightTransform,p:LabelFontWeight/FontWeightTransform,wf:LabelTextStyle/FontWeightTransform,s:LabelTextStyle/FontWeightTransform,web:labelTextStyle/FontWeightTransform)String";
            metadata["Placeholder"]= "String";
            metadata["MinDate"]= "Date";
            metadata["MaxDate"]= "Date";
            // The ExportedType entry and the Density@names entry work together: splitting the
            // names on semicolons gives five values, Auto, Comfortable, Cosy, Compact and Minimal.
            metadata["Density"]= "ExportedType:string:ControlDisplayDensity";
            metadata["Density@names"]= "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["BaseTheme"]= "ExportedType:string:BaseControlTheme";
            metadata["BaseTheme@names"]= "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata["TextFontFamily"]= "(w:TextFontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:TextFontFamily,wf:TextFontFamily,web:textStyle/FontFamilyTransform)String";
            metadata["TextFontSize"]= "(w:TextFontSize,s:TextStyle/FontSizeTransform,xam:TextFontSize,wf:TextFontSize,web:textStyle/FontSizeTransform)Number:double";
            metadata["TextFontStyle"]= "(w:TextFontStyle/FontStyleTransform,p:TextFontStyle/FontStyleTransform,wf:TextTextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
            metadata["TextFontWeight"]= "(w:TextFontWeight/FontWeightTransform,p:TextFontWeight/FontWeightTransform,wf:TextTextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
            metadata["TextColor"]= "Brush";
            metadata["IconColor"]= "Brush";
            metadata["ShowClearButton"]= "Boolean";
            metadata["ShowTodayButton"]= "Boolean";
            metadata["AllowTextInput"]= "Boolean";
            metadata["OpenOnFocus"]= "Boolean";
            // FirstDayOfWeek@names on the next line lists its seven accepted names in order,
            // starting with Sunday.
            metadata["FirstDayOfWeek"]= "ExportedType:string:DayOfWeek";
            metadata["FirstDayOfWeek@names"]= "Sunday;Monday;Tuesday;Wednesday;Thursday;Friday;Saturday";
            metadata["FirstWeekOfYear"]= "ExportedType:string:FirstWeek";
            metadata["FirstWeekOfYear@names"]= "FirstDay;FirstFullWeek;FirstFourDayWeek";
            metadata["ShowWeekNumbers"]= "Boolean";
            metadata["DateFormat"]= "ExportedType:string:DateFormats";
            metadata["DateFormat@names"]= "DateShort;DateLong";
            metadata["FormatString"]= "String";
            metadata["IsDisabled"]= "Boolean";
            metadata["IsFixed"]= "Boolean";
            metadata["OpenAsChild"]= "Boolean";
            metadata["UseTopLayer"]= "Boolean";
            // An EventRef value has a handler type name and a lower-camel event name after the
            // tag, here SelectedValueChanged and selectedValueChanged. The matching @args entry
            // follows on the next line.
            metadata["SelectedValueChangedRef"]= "EventRef:SelectedValueChanged:selectedValueChanged";
            metadata["SelectedValueChangedRef@args"]= "SelectedValueChangedEventArgs";
            metadata["GotFocusRef"]= "EventRef:GotFocusEventHandler:gotFocus";
            metadata["GotFocusRef@args"]= "GotFocusEventArgs";
            metadata["LostFocusRef"]= "EventRef:LostFocusEventHandler:lostFocus";
            metadata["LostFocusRef@args"]= "LostFocusEventArgs";
            metadata["KeyDownRef"]= "EventRef:KeyEventHandler:keyDown";
            metadata["KeyDownRef@args"]= "KeyEventArgs";
            metadata["ChangingRef"]= "EventRef:InputChangeEventHandler:changing";
            metadata["ChangingRef@args"]= "InputChangeEventArgs";
            metadata["ValueChangeRef"] = "EventRef::valueChange";
        }

        /// <summary>
        /// Registers the type with the given <see cref="TypeDescriptionContext"/>.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // The order matters: EnsureMetadata assigns _metadata, so it runs before
            // context.Register receives the dictionary. The lambda lets the context create a fresh
            // DatePickerDescription for the "DatePicker" key.
            EnsureMetadata(context); context.RegisterDescriptionConstructor("DatePicker", () => new DatePickerDescription()); context.Register("DatePicker", _metadata);
        }
    }

    /// <summary>
    /// Entry point that registers the picker and the modules it builds on, all into one shared
    /// context.
    /// </summary>
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class DatePickerDescriptionModule {
        /// <summary>
        /// Registers the type in given context.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // The calendar, button, icon and input-group modules are registered ahead of
            // DatePickerDescriptionMetadata, so the context has been given them before the picker
            // is registered.
            Synetors.Controls.Description.CalendarDescriptionModule.Register(context);
            Synetors.Controls.Description.ButtonDescriptionModule.Register(context);
            Synetors.Controls.Description.IconDescriptionModule.Register(context);
            Synetors.Controls.Description.InputGroupDescriptionModule.Register(context);
            
            // The picker's own metadata and constructor are registered last.
            DatePickerDescriptionMetadata.Register(context);
        }
    }
}
