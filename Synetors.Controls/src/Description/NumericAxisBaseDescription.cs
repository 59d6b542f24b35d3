/*
 * Holds the shared numeric-axis settings as plain fields behind setters, and describes each of
 * them in a string-keyed type table that is registered with a TypeDescriptionContext. Every setter
 * stores the value and then calls MarkDirty with the property name, and that same name is the
 * property's key in the table. The Metadata class fills its table after the entries from
 * AxisDescriptionMetadata, and it registers the table under "NumericAxisBase" without a
 * constructor. Derived metadata classes call FillMetadata and Register here, so these entries are
 * copied into their own tables and registered first.
 */
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Abstract, so instances come only from derived types, whose metadata classes register their
    /// own constructors.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public abstract class NumericAxisBaseDescription : AxisDescription
    {
        /// <summary>
        /// Derived types override this again; NumericAngleAxisDescription returns
        /// "NumericAngleAxis".
        /// </summary>
        public override System.String Type { get { return "NumericAxisBase"; } }
        public NumericAxisBaseDescription()
        { 
        }

        /// <summary>
        /// Stores a name string rather than an enum value; the five names it accepts are listed
        /// under the "AutoRangeBufferMode@names" key in the table below.
        /// </summary>
        private System.String _autoRangeBufferMode;
        [System.Runtime.CompilerServices.ClientNameAttribute("autoRangeBufferMode")]
        public System.String AutoRangeBufferMode { get { return _autoRangeBufferMode; } set { _autoRangeBufferMode = value; this.MarkDirty("AutoRangeBufferMode"); } }

        /// <summary>
        /// MinimumValue, ActualMinimumValue and ActualVisibleMinimumValue each have their own
        /// field, MarkDirty key and table entry. No setter here writes any of the others, so
        /// setting MinimumValue to 10 leaves ActualMinimumValue at whatever it held, 0 on a new
        /// object.
        /// </summary>
        private System.Double _minimumValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumValue")]
        public System.Double MinimumValue { get { return _minimumValue; } set { _minimumValue = value; this.MarkDirty("MinimumValue"); } }

        private System.Double _actualMinimumValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMinimumValue")]
        public System.Double ActualMinimumValue { get { return _actualMinimumValue; } set { _actualMinimumValue = value; this.MarkDirty("ActualMinimumValue"); } }

        private System.Double _actualVisibleMinimumValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualVisibleMinimumValue")]
        public System.Double ActualVisibleMinimumValue { get { return _actualVisibleMinimumValue; } set { _actualVisibleMinimumValue = value; this.MarkDirty("ActualVisibleMinimumValue"); } }

        /// <summary>
        /// Same pattern as the minimum trio: the three maximum values are independent fields, each
        /// marked dirty under its own name.
        /// </summary>
        private System.Double _maximumValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumValue")]
        public System.Double MaximumValue { get { return _maximumValue; } set { _maximumValue = value; this.MarkDirty("MaximumValue"); } }

        private System.Double _actualMaximumValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMaximumValue")]
        public System.Double ActualMaximumValue { get { return _actualMaximumValue; } set { _actualMaximumValue = value; this.MarkDirty("ActualMaximumValue"); } }

        private System.Double _actualVisibleMaximumValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualVisibleMaximumValue")]
        public System.Double ActualVisibleMaximumValue { get { return _actualVisibleMaximumValue; } set { _actualVisibleMaximumValue = value; this.MarkDirty("ActualVisibleMaximumValue"); } }

        /// <summary>
        /// Interval and ActualInterval, like MinorInterval and ActualMinorInterval below, are
        /// separate doubles that this class never derives from each other.
        /// </summary>
        private System.Double _interval;
        [System.Runtime.CompilerServices.ClientNameAttribute("interval")]
        public System.Double Interval { get { return _interval; } set { _interval = value; this.MarkDirty("Interval"); } }

        private System.Double _actualInterval;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualInterval")]
        public System.Double ActualInterval { get { return _actualInterval; } set { _actualInterval = value; this.MarkDirty("ActualInterval"); } }

        /// <summary>
        /// Int32, and typed "Number:int" in the table, unlike the double-valued range and interval
        /// fields.
        /// </summary>
        private System.Int32 _actualMaxPrecision;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMaxPrecision")]
        public System.Int32 ActualMaxPrecision { get { return _actualMaxPrecision; } set { _actualMaxPrecision = value; this.MarkDirty("ActualMaxPrecision"); } }

        private System.Int32 _maxPrecision;
        [System.Runtime.CompilerServices.ClientNameAttribute("maxPrecision")]
        public System.Int32 MaxPrecision { get { return _maxPrecision; } set { _maxPrecision = value; this.MarkDirty("MaxPrecision"); } }

        private System.Boolean _shouldApplyMaxPrecisionWhenZoomed;
        [System.Runtime.CompilerServices.ClientNameAttribute("shouldApplyMaxPrecisionWhenZoomed")]
        public System.Boolean ShouldApplyMaxPrecisionWhenZoomed { get { return _shouldApplyMaxPrecisionWhenZoomed; } set { _shouldApplyMaxPrecisionWhenZoomed = value; this.MarkDirty("ShouldApplyMaxPrecisionWhenZoomed"); } }

        private System.Double _minorInterval;
        [System.Runtime.CompilerServices.ClientNameAttribute("minorInterval")]
        public System.Double MinorInterval { get { return _minorInterval; } set { _minorInterval = value; this.MarkDirty("MinorInterval"); } }

        private System.Double _actualMinorInterval;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMinorInterval")]
        public System.Double ActualMinorInterval { get { return _actualMinorInterval; } set { _actualMinorInterval = value; this.MarkDirty("ActualMinorInterval"); } }

        private System.Double _referenceValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("referenceValue")]
        public System.Double ReferenceValue { get { return _referenceValue; } set { _referenceValue = value; this.MarkDirty("ReferenceValue"); } }

        /// <summary>
        /// IsLogarithmic and ActualIsLogarithmic are separate Booleans, and both default to false.
        /// </summary>
        private System.Boolean _isLogarithmic;
        [System.Runtime.CompilerServices.ClientNameAttribute("isLogarithmic")]
        public System.Boolean IsLogarithmic { get { return _isLogarithmic; } set { _isLogarithmic = value; this.MarkDirty("IsLogarithmic"); } }

        private System.Boolean _actualIsLogarithmic;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualIsLogarithmic")]
        public System.Boolean ActualIsLogarithmic { get { return _actualIsLogarithmic; } set { _actualIsLogarithmic = value; this.MarkDirty("ActualIsLogarithmic"); } }

        private System.Boolean _favorLabellingScaleEnd;
        [System.Runtime.CompilerServices.ClientNameAttribute("favorLabellingScaleEnd")]
        public System.Boolean FavorLabellingScaleEnd { get { return _favorLabellingScaleEnd; } set { _favorLabellingScaleEnd = value; this.MarkDirty("FavorLabellingScaleEnd"); } }

        /// <summary>
        /// LogarithmBase is an Int32 and starts at 0 until it is set.
        /// </summary>
        private System.Int32 _logarithmBase;
        [System.Runtime.CompilerServices.ClientNameAttribute("logarithmBase")]
        public System.Int32 LogarithmBase { get { return _logarithmBase; } set { _logarithmBase = value; this.MarkDirty("LogarithmBase"); } }

        private System.Double _companionAxisInterval;
        [System.Runtime.CompilerServices.ClientNameAttribute("companionAxisInterval")]
        public System.Double CompanionAxisInterval { get { return _companionAxisInterval; } set { _companionAxisInterval = value; this.MarkDirty("CompanionAxisInterval"); } }

        private System.Double _companionAxisMinorInterval;
        [System.Runtime.CompilerServices.ClientNameAttribute("companionAxisMinorInterval")]
        public System.Double CompanionAxisMinorInterval { get { return _companionAxisMinorInterval; } set { _companionAxisMinorInterval = value; this.MarkDirty("CompanionAxisMinorInterval"); } }

        private System.Double _companionAxisMinimumValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("companionAxisMinimumValue")]
        public System.Double CompanionAxisMinimumValue { get { return _companionAxisMinimumValue; } set { _companionAxisMinimumValue = value; this.MarkDirty("CompanionAxisMinimumValue"); } }

        private System.Double _companionAxisMaximumValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("companionAxisMaximumValue")]
        public System.Double CompanionAxisMaximumValue { get { return _companionAxisMaximumValue; } set { _companionAxisMaximumValue = value; this.MarkDirty("CompanionAxisMaximumValue"); } }

        /// <summary>
        /// Unlike IsLogarithmic, this is a string typed as FeatureState, whose listed names are
        /// Unset, Enabled and Disabled. It is null until set.
        /// </summary>
        private System.String _companionAxisIsLogarithmic;
        [System.Runtime.CompilerServices.ClientNameAttribute("companionAxisIsLogarithmic")]
        public System.String CompanionAxisIsLogarithmic { get { return _companionAxisIsLogarithmic; } set { _companionAxisIsLogarithmic = value; this.MarkDirty("CompanionAxisIsLogarithmic"); } }

        /// <summary>
        /// A Double, while LogarithmBase above is an Int32; the table types them "Number:double"
        /// and "Number:int" to match.
        /// </summary>
        private System.Double _companionAxisLogarithmBase;
        [System.Runtime.CompilerServices.ClientNameAttribute("companionAxisLogarithmBase")]
        public System.Double CompanionAxisLogarithmBase { get { return _companionAxisLogarithmBase; } set { _companionAxisLogarithmBase = value; this.MarkDirty("CompanionAxisLogarithmBase"); } }

        /// <summary>
        /// Typed in the table as a MethodRef, not as a plain String like AbbreviatedLabelFormat
        /// below.
        /// </summary>
        private System.String _formatAbbreviatedLabelRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("formatAbbreviatedLabelRef")]
        public System.String FormatAbbreviatedLabelRef { get { return _formatAbbreviatedLabelRef; } set { _formatAbbreviatedLabelRef = value; this.MarkDirty("FormatAbbreviatedLabelRef"); } }

        private System.String _abbreviatedLabelFormat;
        [System.Runtime.CompilerServices.ClientNameAttribute("abbreviatedLabelFormat")]
        public System.String AbbreviatedLabelFormat { get { return _abbreviatedLabelFormat; } set { _abbreviatedLabelFormat = value; this.MarkDirty("AbbreviatedLabelFormat"); } }

        /// <summary>
        /// The setter keeps the array reference it is given. Replacing an element inside that array
        /// does not call MarkDirty; only assigning the property does.
        /// </summary>
        private FormatSpecifierDescription[] _abbreviatedLabelFormatSpecifiers;
        [System.Runtime.CompilerServices.ClientNameAttribute("abbreviatedLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] AbbreviatedLabelFormatSpecifiers { get { return _abbreviatedLabelFormatSpecifiers; } set { _abbreviatedLabelFormatSpecifiers = value; this.MarkDirty("AbbreviatedLabelFormatSpecifiers"); } }

        private System.Boolean _isFormattingAbbreviatedLargeNumber;
        [System.Runtime.CompilerServices.ClientNameAttribute("isFormattingAbbreviatedLargeNumber")]
        public System.Boolean IsFormattingAbbreviatedLargeNumber { get { return _isFormattingAbbreviatedLargeNumber; } set { _isFormattingAbbreviatedLargeNumber = value; this.MarkDirty("IsFormattingAbbreviatedLargeNumber"); } }

        private System.Boolean _abbreviateLargeNumbers;
        [System.Runtime.CompilerServices.ClientNameAttribute("abbreviateLargeNumbers")]
        public System.Boolean AbbreviateLargeNumbers { get { return _abbreviateLargeNumbers; } set { _abbreviateLargeNumbers = value; this.MarkDirty("AbbreviateLargeNumbers"); } }

        /// <summary>
        /// The field name lacks the "Ref" suffix that the property, its MarkDirty key and its
        /// client name carry. A rename must change the property name, the MarkDirty string and the
        /// table key together, and the field name need not follow.
        /// </summary>
        private System.String _ActualMinimumValueChange;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMinimumValueChangeRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        public System.String ActualMinimumValueChangeRef { get { return _ActualMinimumValueChange; } set { _ActualMinimumValueChange = value; this.MarkDirty("ActualMinimumValueChangeRef"); } }

        private System.String _ActualMaximumValueChange;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMaximumValueChangeRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        public System.String ActualMaximumValueChangeRef { get { return _ActualMaximumValueChange; } set { _ActualMaximumValueChange = value; this.MarkDirty("ActualMaximumValueChangeRef"); } }

        private System.String _ActualIntervalChange;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualIntervalChangeRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        public System.String ActualIntervalChangeRef { get { return _ActualIntervalChange; } set { _ActualIntervalChange = value; this.MarkDirty("ActualIntervalChangeRef"); } }

        private System.String _ActualMinorIntervalChange;
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMinorIntervalChangeRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        public System.String ActualMinorIntervalChangeRef { get { return _ActualMinorIntervalChange; } set { _ActualMinorIntervalChange = value; this.MarkDirty("ActualMinorIntervalChangeRef"); } }
    }

    public class NumericAxisBaseDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<System.String, System.String> _metadata;
        /// <summary>
        /// Same lazy build as in the other metadata classes: one static dictionary for all
        /// contexts, and MarkSeen only for a context whose HasMetadata returns false.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if(_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<System.String, System.String>();
                FillMetadata(_metadata);
            }
            if(context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Writes the AxisDescription entries first and then 37 entries of its own. The Dictionary
        /// indexer replaces an existing key instead of throwing, so a key repeated here overrides
        /// the base value, and a derived FillMetadata can override these in turn.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<System.String, System.String> metadata)
        {
            AxisDescriptionMetadata.FillMetadata(metadata);
            metadata["AutoRangeBufferMode"] = "ExportedType:string:AxisRangeBufferMode";
            metadata["AutoRangeBufferMode@names"] = "Auto;Series;SeriesMinimum;SeriesMaximum;None";
            metadata["MinimumValue"] = "Number:double";
            metadata["ActualMinimumValue"] = "Number:double";
            metadata["ActualVisibleMinimumValue"] = "Number:double";
            metadata["MaximumValue"] = "Number:double";
            metadata["ActualMaximumValue"] = "Number:double";
            metadata["ActualVisibleMaximumValue"] = "Number:double";
            metadata["Interval"] = "Number:double";
            metadata["ActualInterval"] = "Number:double";
            metadata["ActualMaxPrecision"] = "Number:int";
            metadata["MaxPrecision"] = "Number:int";
            metadata["ShouldApplyMaxPrecisionWhenZoomed"] = "Boolean";
            metadata["MinorInterval"] = "Number:double";
            metadata["ActualMinorInterval"] = "Number:double";
            metadata["ReferenceValue"] = "Number:double";
            metadata["IsLogarithmic"] = "Boolean";
            metadata["ActualIsLogarithmic"] = "Boolean";
            metadata["FavorLabellingScaleEnd"] = "Boolean";
            metadata["LogarithmBase"] = "Number:int";
            metadata["CompanionAxisInterval"] = "Number:double";
            metadata["CompanionAxisMinorInterval"] = "Number:double";
            metadata["CompanionAxisMinimumValue"] = "Number:double";
            metadata["CompanionAxisMaximumValue"] = "Number:double";
            // The only FeatureState-typed entry; its "@names" key lists the three accepted
            // strings.
            metadata["CompanionAxisIsLogarithmic"] = "ExportedType:string:FeatureState";
            metadata["CompanionAxisIsLogarithmic@names"] = "Unset;Enabled;Disabled";
            metadata["CompanionAxisLogarithmBase"] = "Number:double";
            // Values that open with a parenthesized prefix are kept as opaque strings by this
            // code; only the text after the prefix matches the simple type forms used elsewhere.
            metadata["FormatAbbreviatedLabelRef"] = "(w:FormatAbbreviatedLabel,p:FormatAbbreviatedLabel)MethodRef";
            metadata["AbbreviatedLabelFormat"] = "String";
            metadata["AbbreviatedLabelFormatSpecifiers"] = "(w:AbbreviatedLabelFormatSpecifiers/ObjectArrayTransform,xam:AbbreviatedLabelFormatSpecifiers/ObjectArrayTransform,wf:AbbreviatedLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            // The "@mustSetInCode" key sits beside the collection entry above and holds a
            // semicolon-separated list of five names.
            metadata["AbbreviatedLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["IsFormattingAbbreviatedLargeNumber"] = "Boolean";
            metadata["AbbreviateLargeNumbers"] = "Boolean";
            // These four EventRef entries pair with the four ...Ref properties, whose setters use
            // the same keys.
            metadata["ActualMinimumValueChangeRef"] = "EventRef::actualMinimumValueChange";
            metadata["ActualMaximumValueChangeRef"] = "EventRef::actualMaximumValueChange";
            metadata["ActualIntervalChangeRef"] = "EventRef::actualIntervalChange";
            metadata["ActualMinorIntervalChangeRef"] = "EventRef::actualMinorIntervalChange";
        }
        /// <summary>
        /// Registers the base chain before this table, and adds no constructor for
        /// "NumericAxisBase", which matches the class being abstract.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            AxisDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("NumericAxisBase", NumericAxisBaseDescriptionMetadata._metadata);
        }
    }
}
