/*
 * Describes the formatting inputs of a numeric cell: its value, decimal flag, prefixes and
 * suffixes, digit limits, grouping, percent mode, and format overrides. Every setter stores its
 * value and calls MarkDirty with the property name, and that name is also the property's key in a
 * string-keyed type table. The Metadata class builds that table once, starting with the
 * CellInfoDescriptionMetadata entries and then adding 15 of its own. Register runs the CellInfo
 * registration first, then adds a constructor and the table under "NumericCellInfo".
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class NumericCellInfoDescription : CellInfoDescription
    {
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static System.Boolean __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static System.String __marshalByValueAlias = "NumericCellModel";
        /// <summary>
        /// Must stay equal to the name used by RegisterDescriptionConstructor and Register in the
        /// Metadata class.
        /// </summary>
        public override System.String Type { get { return "NumericCellInfo"; } }
        public NumericCellInfoDescription()
        { 
        }

        /// <summary>
        /// NumericValue starts at 0 and HasDecimalValue at false; this class never sets one from
        /// the other.
        /// </summary>
        private System.Double _numericValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("numericValue")]
        public System.Double NumericValue { get { return _numericValue; } set { _numericValue = value; this.MarkDirty("NumericValue"); } }

        private System.Boolean _hasDecimalValue;
        [System.Runtime.CompilerServices.ClientNameAttribute("hasDecimalValue")]
        public System.Boolean HasDecimalValue { get { return _hasDecimalValue; } set { _hasDecimalValue = value; this.MarkDirty("HasDecimalValue"); } }

        /// <summary>
        /// FormatStringOverride is a plain String, while FormatOverrideRef below is typed in the
        /// table as a DataRef.
        /// </summary>
        private System.String _formatStringOverride;
        [System.Runtime.CompilerServices.ClientNameAttribute("formatStringOverride")]
        public System.String FormatStringOverride { get { return _formatStringOverride; } set { _formatStringOverride = value; this.MarkDirty("FormatStringOverride"); } }

        /// <summary>
        /// The setter keeps the array reference it receives, so changing an element in place does
        /// not call MarkDirty; only assigning the property does.
        /// </summary>
        private FormatSpecifierDescription[] _formatSpecifiers;
        [System.Runtime.CompilerServices.ClientNameAttribute("formatSpecifiers")]
        public FormatSpecifierDescription[] FormatSpecifiers { get { return _formatSpecifiers; } set { _formatSpecifiers = value; this.MarkDirty("FormatSpecifiers"); } }

        private System.String _formatOverrideRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("formatOverrideRef")]
        public System.String FormatOverrideRef { get { return _formatOverrideRef; } set { _formatOverrideRef = value; this.MarkDirty("FormatOverrideRef"); } }

        /// <summary>
        /// The four prefix and suffix strings are null on a new object and are set independently of
        /// the sign of NumericValue.
        /// </summary>
        private System.String _negativePrefix;
        [System.Runtime.CompilerServices.ClientNameAttribute("negativePrefix")]
        public System.String NegativePrefix { get { return _negativePrefix; } set { _negativePrefix = value; this.MarkDirty("NegativePrefix"); } }

        private System.String _positivePrefix;
        [System.Runtime.CompilerServices.ClientNameAttribute("positivePrefix")]
        public System.String PositivePrefix { get { return _positivePrefix; } set { _positivePrefix = value; this.MarkDirty("PositivePrefix"); } }

        private System.String _negativeSuffix;
        [System.Runtime.CompilerServices.ClientNameAttribute("negativeSuffix")]
        public System.String NegativeSuffix { get { return _negativeSuffix; } set { _negativeSuffix = value; this.MarkDirty("NegativeSuffix"); } }

        private System.String _positiveSuffix;
        [System.Runtime.CompilerServices.ClientNameAttribute("positiveSuffix")]
        public System.String PositiveSuffix { get { return _positiveSuffix; } set { _positiveSuffix = value; this.MarkDirty("PositiveSuffix"); } }

        /// <summary>
        /// All three digit counts start at 0, and no setter checks that MinFractionDigits stays at
        /// or below MaxFractionDigits; setting 4 and then 2 stores both as given.
        /// </summary>
        private System.Int32 _maxFractionDigits;
        [System.Runtime.CompilerServices.ClientNameAttribute("maxFractionDigits")]
        public System.Int32 MaxFractionDigits { get { return _maxFractionDigits; } set { _maxFractionDigits = value; this.MarkDirty("MaxFractionDigits"); } }

        private System.Int32 _minFractionDigits;
        [System.Runtime.CompilerServices.ClientNameAttribute("minFractionDigits")]
        public System.Int32 MinFractionDigits { get { return _minFractionDigits; } set { _minFractionDigits = value; this.MarkDirty("MinFractionDigits"); } }

        private System.Int32 _minIntegerDigits;
        [System.Runtime.CompilerServices.ClientNameAttribute("minIntegerDigits")]
        public System.Int32 MinIntegerDigits { get { return _minIntegerDigits; } set { _minIntegerDigits = value; this.MarkDirty("MinIntegerDigits"); } }

        /// <summary>
        /// Both Booleans start at false until set.
        /// </summary>
        private System.Boolean _showGroupingSeparator;
        [System.Runtime.CompilerServices.ClientNameAttribute("showGroupingSeparator")]
        public System.Boolean ShowGroupingSeparator { get { return _showGroupingSeparator; } set { _showGroupingSeparator = value; this.MarkDirty("ShowGroupingSeparator"); } }

        private System.Boolean _isPercent;
        [System.Runtime.CompilerServices.ClientNameAttribute("isPercent")]
        public System.Boolean IsPercent { get { return _isPercent; } set { _isPercent = value; this.MarkDirty("IsPercent"); } }
    }

    public class NumericCellInfoDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<System.String, System.String> _metadata;
        /// <summary>
        /// Builds the static table on the first call only and shares it with every context;
        /// HasMetadata only decides whether MarkSeen runs.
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
        /// Writes the CellInfo entries first. Its own keys come after, so a repeated key replaces
        /// the base value through the Dictionary indexer instead of throwing.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<System.String, System.String> metadata)
        {
            CellInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["NumericValue"] = "Number:double";
            metadata["HasDecimalValue"] = "Boolean";
            metadata["FormatStringOverride"] = "String";
            metadata["FormatSpecifiers"] = "(w:FormatSpecifiers/ObjectArrayTransform,xam:FormatSpecifiers/ObjectArrayTransform,wf:FormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            // Sits beside the FormatSpecifiers entry and holds a semicolon-separated list of five
            // names, in the same form as the matching key in NumericAxisBaseDescriptionMetadata.
            metadata["FormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["FormatOverrideRef"] = "(w:FormatOverride,p:FormatOverride)DataRef";
            metadata["NegativePrefix"] = "String";
            metadata["PositivePrefix"] = "String";
            metadata["NegativeSuffix"] = "String";
            metadata["PositiveSuffix"] = "String";
            metadata["MaxFractionDigits"] = "Number:int";
            metadata["MinFractionDigits"] = "Number:int";
            metadata["MinIntegerDigits"] = "Number:int";
            metadata["ShowGroupingSeparator"] = "Boolean";
            metadata["IsPercent"] = "Boolean";
        }
        /// <summary>
        /// The order matters: the CellInfo registration runs first, then EnsureMetadata fills the
        /// static table that the last call passes to the context.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            CellInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("NumericCellInfo", () => { return new NumericCellInfoDescription(); });
            context.Register("NumericCellInfo", NumericCellInfoDescriptionMetadata._metadata);
        }
    }
}
