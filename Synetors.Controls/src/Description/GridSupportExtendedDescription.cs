/*
 * Describes grid, summary, input-group and expression types as property bags, and registers string
 * metadata tables for them with a TypeDescriptionContext. Each Description class keeps plain
 * backing fields, and each property setter stores the value and then calls MarkDirty with the C#
 * property name. Each paired Metadata class builds one static dictionary on first use, copying its
 * base type's entries through the base FillMetadata before it adds its own keys. Its Register
 * method first registers the base chain, then ensures its dictionary, then registers a factory
 * delegate and the dictionary under the type key. The Module classes forward to a Metadata
 * Register, so one call registers a type together with its ancestors.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers metadata for the "StyleShapeEventArgs" key. Unlike the other Metadata classes
    /// here, it neither fills nor registers any base type first, so its table holds only the five
    /// keys written in FillMetadata.
    /// </summary>
    public class StyleShapeEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Built once per process on the first EnsureMetadata call and then reused for every
        /// context, so each context given this class receives the same dictionary instance rather
        /// than a copy.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        /// <summary>
        /// Lazily fills the shared dictionary, then asks the context whether it already knows this
        /// dictionary and calls MarkSeen only when it does not. The early return skips nothing but
        /// MarkSeen, so the dictionary is built whichever way the check goes.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The null check makes FillMetadata run only on the first call; later calls reuse the
            // filled table, so edits to FillMetadata take effect only for a freshly started
            // process.
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // The check is made against the dictionary object itself, so a context that was handed
            // this same instance earlier returns here without marking it again.
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Writes through the indexer, which adds a missing key or replaces an existing one, so
        /// calling it twice on the same dictionary leaves the same five entries.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Keys are C# property names; a value names a plain type such as String or DataRef,
            // optionally preceded by a parenthesized, comma-separated list of tagged alternative
            // names.
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
            metadata["ShapeFill"] = "(w:ShapeStyle.Fill,p:ShapeFill)String";
            metadata["ShapeStroke"] = "(w:ShapeStyle.Stroke,p:ShapeStroke)String";
            // The trailing "Number:double" token pairs the number kind with a C# numeric type; the
            // same form with int appears for the padding keys of the summary rows.
            metadata["ShapeStrokeThickness"] = "(w:ShapeStyle.StrokeThickness,p:ShapeStrokeThickness)Number:double";
            metadata["ShapeOpacity"] = "(w:ShapeStyle.Opacity,p:ShapeOpacity)Number:double";
        }

        /// <summary>
        /// The order matters: EnsureMetadata must run first, because the final Register call passes
        /// _metadata, which is still null until EnsureMetadata has filled it.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The delegate is stored rather than invoked, so a new description object is created
            // each time the context calls the factory for this key.
            context.RegisterDescriptionConstructor("StyleShapeEventArgs", delegate() {return new StyleShapeEventArgsDescription(); });
            context.Register("StyleShapeEventArgs", _metadata);
        }
    }

    
    /// <summary>
    /// Property bag for the "Suffix" input-group item; it adds four fields on top of
    /// InputGroupItemDescription and reports "Suffix" as its type key, matching the key that
    /// SuffixDescriptionMetadata registers.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class SuffixDescription : Synetors.Controls.Description.InputGroupItemDescription
    {
        #region Members

        /// <summary>
        /// Backing fields start as null or false; until a setter runs, no MarkDirty call has been
        /// made for that property.
        /// </summary>
        string _id = null;
        string _ariaLabel = null;
        bool _isHover = false;
        bool _disabled = false;

        #endregion //Members

        #region Properties

        
        #region Type
        /// <summary>
        /// Returns the same literal used as the registration key in
        /// SuffixDescriptionMetadata.Register; changing one without the other would leave the
        /// object's type key unmatched by any registered metadata.
        /// </summary>
        public override string Type
        {
            get { return "Suffix"; }
        }
        #endregion //Type

        #region Id

        /// <summary>
        /// The attribute carries the camel-case name "id", while MarkDirty below receives the C#
        /// name "Id"; the metadata keys use the C# name too.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("id")]
 		public string Id
 		{
            get
            {
                return this._id;
            }
            // No equality check is made, so assigning the value already held still calls
            // MarkDirty; a maintainer adding side effects here should expect repeated calls.
            set
            {
                this._id = value;
                MarkDirty("Id");
            }
 		}
        #endregion //Id
        
        #region AriaLabel

        [System.Runtime.CompilerServices.ClientName("ariaLabel")]
 		public string AriaLabel
 		{
            get
            {
                return this._ariaLabel;
            }
            set
            {
                this._ariaLabel = value;
                MarkDirty("AriaLabel");
            }
 		}
        #endregion //AriaLabel
        
        #region IsHover

        [System.Runtime.CompilerServices.ClientName("isHover")]
 		public bool IsHover
 		{
            get
            {
                return this._isHover;
            }
            set
            {
                this._isHover = value;
                MarkDirty("IsHover");
            }
 		}
        #endregion //IsHover
        
        #region Disabled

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
                MarkDirty("Disabled");
            }
 		}
        #endregion //Disabled
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Builds and registers the metadata for "Suffix" on top of the InputGroupItem entries, so the
    /// Suffix table is a superset of its base table.
    /// </summary>
    public class SuffixDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Copies the base entries first and then writes its own, so any key also set by the base
        /// is overridden here, since the indexer replaces existing values.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.InputGroupItemDescriptionMetadata.FillMetadata(metadata);
            // A key starting with a double underscore names no C# property on SuffixDescription;
            // it sits in the same table as the property keys, so code that walks the keys will
            // meet it alongside them.
            metadata["__qualifiedNameTS"] = "String:XSuffix";
            metadata["Id"] = "String";
            metadata["AriaLabel"] = "String";
            metadata["IsHover"] = "Boolean";
            // This key is the C# property name "Disabled", while each tagged alternative inside
            // the parentheses names "IsDisabled"; the plain type after the parentheses is Boolean,
            // matching the C# bool.
            metadata["Disabled"] = "(w:IsDisabled,xam:IsDisabled,p:IsDisabled)Boolean";
        }
        /// <summary>
        /// Walks up the chain first: InputGroupItemDescriptionMetadata.Register runs before this
        /// type's own registration, so the base key is registered before "Suffix".
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.InputGroupItemDescriptionMetadata.Register(context);
            
            // Runs after the base Register call, so the base class's own static table has been
            // built before this type builds its copy.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("Suffix", delegate() {return new SuffixDescription(); });
            context.Register("Suffix", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Property bag for one summary cell, extending CellInfoDescription with a resolved label and
    /// value plus label text color and font settings. The font entries in its metadata map through
    /// tagged "Font" or "font" targets rather than through a summary-label text style.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class SummaryCellInfoDescription : Synetors.Controls.Description.CellInfoDescription
    {
        #region Members

        /// <summary>
        /// The two resolved strings are plain text holders; nothing in this class computes them,
        /// they are only stored and marked dirty when set.
        /// </summary>
        string _resolvedSummaryLabel = null;
        string _resolvedSummaryValue = null;
        string _summaryLabelTextColor = null;
        string _summaryLabelFontFamily = null;
        /// <summary>
        /// Defaults to 0 until assigned, so a reader cannot tell an unset size from an explicit 0
        /// by this field alone.
        /// </summary>
        double _summaryLabelFontSize = 0;
        string _summaryLabelFontStyle = null;
        string _summaryLabelFontWeight = null;
        /// <summary>
        /// Static flag and alias pair; the alias "SummaryCellModel" differs from the type key
        /// "SummaryCellInfo", unlike the expression classes below, whose aliases equal their type
        /// keys.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscate]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscate]
        private static string __marshalByValueAlias = "SummaryCellModel";
        #endregion //Members

        #region Properties

        
        #region Type
        /// <summary>
        /// Same literal as the key used by SummaryCellInfoDescriptionMetadata.Register for both the
        /// factory and the metadata table.
        /// </summary>
        public override string Type
        {
            get { return "SummaryCellInfo"; }
        }
        #endregion //Type

        #region ResolvedSummaryLabel

        [System.Runtime.CompilerServices.ClientName("resolvedSummaryLabel")]
 		public string ResolvedSummaryLabel
 		{
            get
            {
                return this._resolvedSummaryLabel;
            }
            set
            {
                this._resolvedSummaryLabel = value;
                MarkDirty("ResolvedSummaryLabel");
            }
 		}
        #endregion //ResolvedSummaryLabel
        
        #region ResolvedSummaryValue

        [System.Runtime.CompilerServices.ClientName("resolvedSummaryValue")]
 		public string ResolvedSummaryValue
 		{
            get
            {
                return this._resolvedSummaryValue;
            }
            set
            {
                this._resolvedSummaryValue = value;
                MarkDirty("ResolvedSummaryValue");
            }
 		}
        #endregion //ResolvedSummaryValue
        
        #region SummaryLabelTextColor

        /// <summary>
        /// Held as a string here, while the metadata table types this key as Brush.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("summaryLabelTextColor")]
 		public string SummaryLabelTextColor
 		{
            get
            {
                return this._summaryLabelTextColor;
            }
            set
            {
                this._summaryLabelTextColor = value;
                MarkDirty("SummaryLabelTextColor");
            }
 		}
        #endregion //SummaryLabelTextColor
        
        #region SummaryLabelFontFamily

        /// <summary>
        /// The font properties carry an extra attribute besides the client name; their setters
        /// behave like the others, storing and then marking dirty under the C# name.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("summaryLabelFontFamily")]
 		public string SummaryLabelFontFamily
 		{
            get
            {
                return this._summaryLabelFontFamily;
            }
            set
            {
                this._summaryLabelFontFamily = value;
                MarkDirty("SummaryLabelFontFamily");
            }
 		}
        #endregion //SummaryLabelFontFamily
        
        #region SummaryLabelFontSize

        /// <summary>
        /// A double, matching the "Number:double" type that ends this key's metadata entry.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("summaryLabelFontSize")]
 		public double SummaryLabelFontSize
 		{
            get
            {
                return this._summaryLabelFontSize;
            }
            set
            {
                this._summaryLabelFontSize = value;
                MarkDirty("SummaryLabelFontSize");
            }
 		}
        #endregion //SummaryLabelFontSize
        
        #region SummaryLabelFontStyle

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("summaryLabelFontStyle")]
 		public string SummaryLabelFontStyle
 		{
            get
            {
                return this._summaryLabelFontStyle;
            }
            set
            {
                this._summaryLabelFontStyle = value;
                MarkDirty("SummaryLabelFontStyle");
            }
 		}
        #endregion //SummaryLabelFontStyle
        
        #region SummaryLabelFontWeight

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("summaryLabelFontWeight")]
 		public string SummaryLabelFontWeight
 		{
            get
            {
                return this._summaryLabelFontWeight;
            }
            set
            {
                this._summaryLabelFontWeight = value;
                MarkDirty("SummaryLabelFontWeight");
            }
 		}
        #endregion //SummaryLabelFontWeight
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers "SummaryCellInfo" on top of the CellInfo entries, adding label and font keys whose
    /// values carry per-tag alternative names.
    /// </summary>
    public class SummaryCellInfoDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Base entries are copied in first, so if the base table ever defined any of the seven
            // keys below, the values written here would replace them.
            Synetors.Controls.Description.CellInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["ResolvedSummaryLabel"] = "String";
            metadata["ResolvedSummaryValue"] = "String";
            // Typed as Brush in the table even though the C# property is a string.
            metadata["SummaryLabelTextColor"] = "Brush";
            // Each comma-separated item pairs a tag with a target name; items with a slash name a
            // transform after the target, for example "Font/FontFamilyTransform", while items
            // without one name the target alone.
            metadata["SummaryLabelFontFamily"] = "(w:SummaryLabelFontFamily/FontFamilyTransform,s:Font/FontFamilyTransform,xam:SummaryLabelFontFamily,wf:SummaryLabelFontFamily,web:font/FontFamilyTransform)String";
            metadata["SummaryLabelFontSize"] = "(w:SummaryLabelFontSize,s:Font/FontSizeTransform,xam:SummaryLabelFontSize,wf:SummaryLabelFontSize,web:font/FontSizeTransform)Number:double";
            // The wf item targets SummaryLabelTextStyle here, while the s and web items target
            // Font and font, so the font style does not map to one target for every tag.
            metadata["SummaryLabelFontStyle"] = "(w:SummaryLabelFontStyle/FontStyleTransform,p:SummaryLabelFontStyle/FontStyleTransform,wf:SummaryLabelTextStyle/FontStyleTransform,s:Font/FontStyleTransform,web:font/FontStyleTransform)String";
            metadata["SummaryLabelFontWeight"] = "(w:SummaryLabelFontWeight/FontWeightTransform,p:SummaryLabelFontWeight/FontWeightTransform,wf:SummaryLabelTextStyle/FontWeightTransform,s:Font/FontWeightTransform,web:font/FontWeightTransform)String";
        }
        /// <summary>
        /// Registers the CellInfo chain first, then this type; the final Register call depends on
        /// EnsureMetadata having run so that _metadata is not null.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.CellInfoDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SummaryCellInfo", delegate() {return new SummaryCellInfoDescription(); });
            context.Register("SummaryCellInfo", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Property bag for a summary-changed event, deriving directly from Description with an
    /// identifier and an enabled flag.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class SummaryChangedEventArgsDescription : Synetors.Controls.Description.Description
    {
        #region Members

        string _iD = null;
        bool _isEnabled = false;

        #endregion //Members

        #region Properties

        
        #region Type
        /// <summary>
        /// Declared virtual rather than override; its value "SummaryChangedEventArgs" is the key
        /// that the matching Metadata class registers.
        /// </summary>
        public virtual string Type
        {
            get { return "SummaryChangedEventArgs"; }
        }
        #endregion //Type

        #region ID

        /// <summary>
        /// The client name "iD" keeps the capital D from the C# name "ID", while the metadata key
        /// and the MarkDirty argument use "ID".
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("iD")]
 		public string ID
 		{
            get
            {
                return this._iD;
            }
            // Stores and marks dirty even when the new value equals the old one.
            set
            {
                this._iD = value;
                MarkDirty("ID");
            }
 		}
        #endregion //ID
        
        #region IsEnabled

        [System.Runtime.CompilerServices.ClientName("isEnabled")]
 		public bool IsEnabled
 		{
            get
            {
                return this._isEnabled;
            }
            set
            {
                this._isEnabled = value;
                MarkDirty("IsEnabled");
            }
 		}
        #endregion //IsEnabled
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers "SummaryChangedEventArgs" with no base chain: FillMetadata copies no base entries
    /// and Register calls no base Register.
    /// </summary>
    public class SummaryChangedEventArgsDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Only two entries, one for each property of SummaryChangedEventArgsDescription, with
        /// plain type names and no tagged alternatives.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            
            metadata["ID"] = "String";
            metadata["IsEnabled"] = "Boolean";
        }
        public static void Register(TypeDescriptionContext context)
        {
            
            // With no base registration before it, this is the first step; the constructor and
            // table registration below still need _metadata filled by this call.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SummaryChangedEventArgs", delegate() {return new SummaryChangedEventArgsDescription(); });
            context.Register("SummaryChangedEventArgs", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class SummaryChooserDescriptionModule
    {

		public static void Register(TypeDescriptionContext context)
		{

		}
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Property bag for one summary: its name, a value reference, the operand and two formatted
    /// strings. It derives directly from Description.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class SummaryDataDescription : Synetors.Controls.Description.Description
    {
        #region Members

        string _summaryName = null;
        /// <summary>
        /// Kept as a string here; the metadata marks this key as DataRef with tagged alternative
        /// names "SummaryValue".
        /// </summary>
        string _summaryValueRef = null;
        /// <summary>
        /// The operand is stored as a free string; the metadata lists the allowed names, but this
        /// setter does not check against them, so any string is stored and marked dirty.
        /// </summary>
        string _summaryOperand = null;
        string _formattedText = null;
        string _formattedValue = null;

        #endregion //Members

        #region Properties

        
        #region Type
        /// <summary>
        /// Declared virtual rather than override; returns the key "SummaryData" used for both the
        /// factory and the metadata table.
        /// </summary>
        public virtual string Type
        {
            get { return "SummaryData"; }
        }
        #endregion //Type

        #region SummaryName

        [System.Runtime.CompilerServices.ClientName("summaryName")]
 		public string SummaryName
 		{
            get
            {
                return this._summaryName;
            }
            set
            {
                this._summaryName = value;
                MarkDirty("SummaryName");
            }
 		}
        #endregion //SummaryName
        
        #region SummaryValueRef

        [System.Runtime.CompilerServices.ClientName("summaryValueRef")]
 		public string SummaryValueRef
 		{
            get
            {
                return this._summaryValueRef;
            }
            set
            {
                this._summaryValueRef = value;
                MarkDirty("SummaryValueRef");
            }
 		}
        #endregion //SummaryValueRef
        
        #region SummaryOperand

        [System.Runtime.CompilerServices.ClientName("summaryOperand")]
 		public string SummaryOperand
 		{
            get
            {
                return this._summaryOperand;
            }
            set
            {
                this._summaryOperand = value;
                MarkDirty("SummaryOperand");
            }
 		}
        #endregion //SummaryOperand
        
        #region FormattedText

        [System.Runtime.CompilerServices.ClientName("formattedText")]
 		public string FormattedText
 		{
            get
            {
                return this._formattedText;
            }
            set
            {
                this._formattedText = value;
                MarkDirty("FormattedText");
            }
 		}
        #endregion //FormattedText
        
        #region FormattedValue

        [System.Runtime.CompilerServices.ClientName("formattedValue")]
 		public string FormattedValue
 		{
            get
            {
                return this._formattedValue;
            }
            set
            {
                this._formattedValue = value;
                MarkDirty("FormattedValue");
            }
 		}
        #endregion //FormattedValue
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers "SummaryData" without a base chain, including an enumeration-style entry for the
    /// operand.
    /// </summary>
    public class SummaryDataDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            
            metadata["SummaryName"] = "String";
            metadata["SummaryValueRef"] = "(w:SummaryValue,p:SummaryValue)DataRef";
            // The value pairs the stored kind, string, with an exported type name,
            // DataSourceSummaryOperand.
            metadata["SummaryOperand"] = "ExportedType:string:DataSourceSummaryOperand";
            // The companion "@names" key lists the allowed names separated by semicolons: six
            // here, Min, Max, Sum, Average, Count and Custom, in that order.
            metadata["SummaryOperand@names"] = "Min;Max;Sum;Average;Count;Custom";
            metadata["FormattedText"] = "String";
            metadata["FormattedValue"] = "String";
        }
        public static void Register(TypeDescriptionContext context)
        {
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SummaryData", delegate() {return new SummaryDataDescription(); });
            context.Register("SummaryData", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Abstract base for summary rows, holding selection and label colors, label font settings and
    /// four padding values. Because it is abstract it cannot be constructed, which is why its
    /// Metadata class registers no factory; the concrete Root and Section types below add only
    /// their own type keys.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public abstract class SummaryRowDescription : Synetors.Controls.Description.DefinitionBaseDescription
    {
        #region Members

        /// <summary>
        /// Each color has a plain and an "Actual" field; both are ordinary settable strings, and
        /// nothing here derives one from the other.
        /// </summary>
        string _selectedBackground = null;
        string _actualSelectedBackground = null;
        string _summaryLabelTextColor = null;
        string _actualSummaryLabelTextColor = null;
        string _summaryLabelFontFamily = null;
        double _summaryLabelFontSize = 0;
        string _summaryLabelFontStyle = null;
        string _summaryLabelFontWeight = null;
        /// <summary>
        /// Padding values are ints defaulting to 0, matching the "Number:int" metadata type;
        /// negative values are not rejected.
        /// </summary>
        int _paddingLeft = 0;
        int _paddingTop = 0;
        int _paddingRight = 0;
        int _paddingBottom = 0;

        #endregion //Members

        #region Properties

        
        #region Type
        /// <summary>
        /// Overridden again by each concrete subclass, so an instance reports "SummaryRowRoot" or
        /// "SummaryRowSection", not "SummaryRow".
        /// </summary>
        public override string Type
        {
            get { return "SummaryRow"; }
        }
        #endregion //Type

        #region SelectedBackground

        [System.Runtime.CompilerServices.ClientName("selectedBackground")]
 		public string SelectedBackground
 		{
            get
            {
                return this._selectedBackground;
            }
            set
            {
                this._selectedBackground = value;
                MarkDirty("SelectedBackground");
            }
 		}
        #endregion //SelectedBackground
        
        #region ActualSelectedBackground

        [System.Runtime.CompilerServices.ClientName("actualSelectedBackground")]
 		public string ActualSelectedBackground
 		{
            get
            {
                return this._actualSelectedBackground;
            }
            set
            {
                this._actualSelectedBackground = value;
                MarkDirty("ActualSelectedBackground");
            }
 		}
        #endregion //ActualSelectedBackground
        
        #region SummaryLabelTextColor

        [System.Runtime.CompilerServices.ClientName("summaryLabelTextColor")]
 		public string SummaryLabelTextColor
 		{
            get
            {
                return this._summaryLabelTextColor;
            }
            set
            {
                this._summaryLabelTextColor = value;
                MarkDirty("SummaryLabelTextColor");
            }
 		}
        #endregion //SummaryLabelTextColor
        
        #region ActualSummaryLabelTextColor

        [System.Runtime.CompilerServices.ClientName("actualSummaryLabelTextColor")]
 		public string ActualSummaryLabelTextColor
 		{
            get
            {
                return this._actualSummaryLabelTextColor;
            }
            set
            {
                this._actualSummaryLabelTextColor = value;
                MarkDirty("ActualSummaryLabelTextColor");
            }
 		}
        #endregion //ActualSummaryLabelTextColor
        
        #region SummaryLabelFontFamily

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("summaryLabelFontFamily")]
 		public string SummaryLabelFontFamily
 		{
            get
            {
                return this._summaryLabelFontFamily;
            }
            set
            {
                this._summaryLabelFontFamily = value;
                MarkDirty("SummaryLabelFontFamily");
            }
 		}
        #endregion //SummaryLabelFontFamily
        
        #region SummaryLabelFontSize

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("summaryLabelFontSize")]
 		public double SummaryLabelFontSize
 		{
            get
            {
                return this._summaryLabelFontSize;
            }
            set
            {
                this._summaryLabelFontSize = value;
                MarkDirty("SummaryLabelFontSize");
            }
 		}
        #endregion //SummaryLabelFontSize
        
        #region SummaryLabelFontStyle

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("summaryLabelFontStyle")]
 		public string SummaryLabelFontStyle
 		{
            get
            {
                return this._summaryLabelFontStyle;
            }
            set
            {
                this._summaryLabelFontStyle = value;
                MarkDirty("SummaryLabelFontStyle");
            }
 		}
        #endregion //SummaryLabelFontStyle
        
        #region SummaryLabelFontWeight

        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("summaryLabelFontWeight")]
 		public string SummaryLabelFontWeight
 		{
            get
            {
                return this._summaryLabelFontWeight;
            }
            set
            {
                this._summaryLabelFontWeight = value;
                MarkDirty("SummaryLabelFontWeight");
            }
 		}
        #endregion //SummaryLabelFontWeight
        
        #region PaddingLeft

        [System.Runtime.CompilerServices.ClientName("paddingLeft")]
 		public int PaddingLeft
 		{
            get
            {
                return this._paddingLeft;
            }
            set
            {
                this._paddingLeft = value;
                MarkDirty("PaddingLeft");
            }
 		}
        #endregion //PaddingLeft
        
        #region PaddingTop

        [System.Runtime.CompilerServices.ClientName("paddingTop")]
 		public int PaddingTop
 		{
            get
            {
                return this._paddingTop;
            }
            set
            {
                this._paddingTop = value;
                MarkDirty("PaddingTop");
            }
 		}
        #endregion //PaddingTop
        
        #region PaddingRight

        [System.Runtime.CompilerServices.ClientName("paddingRight")]
 		public int PaddingRight
 		{
            get
            {
                return this._paddingRight;
            }
            set
            {
                this._paddingRight = value;
                MarkDirty("PaddingRight");
            }
 		}
        #endregion //PaddingRight
        
        #region PaddingBottom

        [System.Runtime.CompilerServices.ClientName("paddingBottom")]
 		public int PaddingBottom
 		{
            get
            {
                return this._paddingBottom;
            }
            set
            {
                this._paddingBottom = value;
                MarkDirty("PaddingBottom");
            }
 		}
        #endregion //PaddingBottom
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Builds the table for "SummaryRow" on top of the DefinitionBase entries and registers it
    /// without a constructor, since the described class is abstract.
    /// </summary>
    public class SummaryRowDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Also called by the Root and Section metadata classes to fill their own dictionaries, so
        /// a change here changes all three tables.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["SelectedBackground"] = "Brush";
            metadata["ActualSelectedBackground"] = "Brush";
            metadata["SummaryLabelTextColor"] = "Brush";
            metadata["ActualSummaryLabelTextColor"] = "Brush";
            // Compared with the summary cell, the s and web items target SummaryLabelTextStyle and
            // summaryLabelTextStyle rather than Font and font, so row and cell fonts map to
            // different targets for those tags.
            metadata["SummaryLabelFontFamily"] = "(w:SummaryLabelFontFamily/FontFamilyTransform,s:SummaryLabelTextStyle/FontFamilyTransform,xam:SummaryLabelFontFamily,wf:SummaryLabelFontFamily,web:summaryLabelTextStyle/FontFamilyTransform)String";
            metadata["SummaryLabelFontSize"] = "(w:SummaryLabelFontSize,s:SummaryLabelTextStyle/FontSizeTransform,xam:SummaryLabelFontSize,wf:SummaryLabelFontSize,web:summaryLabelTextStyle/FontSizeTransform)Number:double";
            metadata["SummaryLabelFontStyle"] = "(w:SummaryLabelFontStyle/FontStyleTransform,p:SummaryLabelFontStyle/FontStyleTransform,wf:SummaryLabelTextStyle/FontStyleTransform,s:SummaryLabelTextStyle/FontStyleTransform,web:summaryLabelTextStyle/FontStyleTransform)String";
            metadata["SummaryLabelFontWeight"] = "(w:SummaryLabelFontWeight/FontWeightTransform,p:SummaryLabelFontWeight/FontWeightTransform,wf:SummaryLabelTextStyle/FontWeightTransform,s:SummaryLabelTextStyle/FontWeightTransform,web:summaryLabelTextStyle/FontWeightTransform)String";
            // The four padding keys use "Number:int", matching the int fields, unlike the font
            // size, which uses double.
            metadata["PaddingLeft"] = "Number:int";
            metadata["PaddingTop"] = "Number:int";
            metadata["PaddingRight"] = "Number:int";
            metadata["PaddingBottom"] = "Number:int";
        }
        /// <summary>
        /// Called once by each of the Root and Section metadata classes, so registering both in one
        /// context passes through this method twice; what the second pass does depends on the
        /// context's HasMetadata and Register.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            // Only the metadata is registered for "SummaryRow"; no RegisterDescriptionConstructor
            // call is made here.
            context.Register("SummaryRow", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Concrete summary row for the root level; it adds no fields, and only its type key differs
    /// from the abstract base.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class SummaryRowRootDescription : Synetors.Controls.Description.SummaryRowDescription
    {
        #region Properties

        
        #region Type
        public override string Type
        {
            get { return "SummaryRowRoot"; }
        }
        #endregion //Type
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers "SummaryRowRoot" with a table copied from the SummaryRow entries, which include
    /// the DefinitionBase entries.
    /// </summary>
    public class SummaryRowRootDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Adds no keys of its own; the table is a separate dictionary holding the same entries as
        /// the SummaryRow table.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.SummaryRowDescriptionMetadata.FillMetadata(metadata);
        }
        /// <summary>
        /// Runs the SummaryRow chain first, DefinitionBase then SummaryRow, and only then registers
        /// the factory and table for "SummaryRowRoot".
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.SummaryRowDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SummaryRowRoot", delegate() {return new SummaryRowRootDescription(); });
            context.Register("SummaryRowRoot", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Entry point for registering the root summary row; one call here registers DefinitionBase,
    /// SummaryRow and SummaryRowRoot in that order.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class SummaryRowRootDescriptionModule
    {

		public static void Register(TypeDescriptionContext context)
		{
				SummaryRowRootDescriptionMetadata.Register(context);

		}
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Concrete summary row for a section level; like the root variant, it changes only the type
    /// key.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class SummaryRowSectionDescription : Synetors.Controls.Description.SummaryRowDescription
    {
        #region Properties

        
        #region Type
        public override string Type
        {
            get { return "SummaryRowSection"; }
        }
        #endregion //Type
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Mirrors the root metadata class, registering "SummaryRowSection" with a copy of the
    /// SummaryRow entries.
    /// </summary>
    public class SummaryRowSectionDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Adds no keys, so this table and the root table hold identical entries, each in its
            // own dictionary.
            Synetors.Controls.Description.SummaryRowDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context)
        {
            // Registers the base chain before this type, so the abstract SummaryRow table is
            // registered before the section's factory.
            Synetors.Controls.Description.SummaryRowDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SummaryRowSection", delegate() {return new SummaryRowSectionDescription(); });
            context.Register("SummaryRowSection", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Entry point for registering the section summary row and, through its metadata, the
    /// SummaryRow and DefinitionBase ancestors.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class SummaryRowSectionDescriptionModule
    {

		public static void Register(TypeDescriptionContext context)
		{
				SummaryRowSectionDescriptionMetadata.Register(context);

		}
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Compound conditional style that adds an icon set choice to
    /// GridCompoundConditionalStyleDescription.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class TextIconSetConditionalStyleDescription : Synetors.Controls.Description.GridCompoundConditionalStyleDescription
    {
        #region Members

        /// <summary>
        /// Stored as a free string; the allowed names are listed in metadata, but this setter does
        /// not check against them.
        /// </summary>
        string _iconType = null;

        #endregion //Members

        #region Properties

        
        #region Type
        public override string Type
        {
            get { return "TextIconSetConditionalStyle"; }
        }
        #endregion //Type

        #region IconType

        [System.Runtime.CompilerServices.ClientName("iconType")]
 		public string IconType
 		{
            get
            {
                return this._iconType;
            }
            set
            {
                this._iconType = value;
                MarkDirty("IconType");
            }
 		}
        #endregion //IconType
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers "TextIconSetConditionalStyle" on top of the GridCompoundConditionalStyle entries,
    /// adding one enumeration-style key.
    /// </summary>
    public class TextIconSetConditionalStyleDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Base entries first, then the icon keys, so the base table's keys are all present
            // before IconType is added.
            Synetors.Controls.Description.GridCompoundConditionalStyleDescriptionMetadata.FillMetadata(metadata);
            metadata["IconType"] = "ExportedType:string:TextIconSetBuiltInTypes";
            // Four allowed names separated by semicolons: ThreeArrows, CheckOrDashOrX, ThreeBoxes
            // and ThreeFaces.
            metadata["IconType@names"] = "ThreeArrows;CheckOrDashOrX;ThreeBoxes;ThreeFaces";
        }
        public static void Register(TypeDescriptionContext context)
        {
            // GridCompoundConditionalStyle registration runs first, so its table is in place
            // before this type's factory and table are registered.
            Synetors.Controls.Description.GridCompoundConditionalStyleDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TextIconSetConditionalStyle", delegate() {return new TextIconSetConditionalStyleDescription(); });
            context.Register("TextIconSetConditionalStyle", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Entry point that registers the text icon set style together with its base chain.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class TextIconSetConditionalStyleDescriptionModule
    {

		public static void Register(TypeDescriptionContext context)
		{
				TextIconSetConditionalStyleDescriptionMetadata.Register(context);

		}
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Wrapper expression with no fields of its own; only its type key and alias distinguish it
    /// from the base.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class ThisMonthExpressionDescription : Synetors.Controls.Description.WrapperExpressionDescription
    {
        #region Members

        /// <summary>
        /// Static flag and alias; the alias equals the type key "ThisMonthExpression".
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscate]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscate]
        private static string __marshalByValueAlias = "ThisMonthExpression";
        #endregion //Members

        #region Properties

        
        #region Type
        public override string Type
        {
            get { return "ThisMonthExpression"; }
        }
        #endregion //Type
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers "ThisMonthExpression" with a table copied unchanged from the WrapperExpression
    /// entries.
    /// </summary>
    public class ThisMonthExpressionDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Adds no keys, so the table equals the WrapperExpression table's entries in a
            // separate dictionary.
            Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context)
        {
            // Base registration first, then this type's factory and table; the same order is used
            // by the quarter metadata below.
            Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ThisMonthExpression", delegate() {return new ThisMonthExpressionDescription(); });
            context.Register("ThisMonthExpression", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Wrapper expression keyed "ThisQuarterExpression", built like the month variant with no added
    /// fields.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class ThisQuarterExpressionDescription : Synetors.Controls.Description.WrapperExpressionDescription
    {
        #region Members

        [System.Runtime.CompilerServices.DontObfuscate]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscate]
        private static string __marshalByValueAlias = "ThisQuarterExpression";
        #endregion //Members

        #region Properties

        
        #region Type
        public override string Type
        {
            get { return "ThisQuarterExpression"; }
        }
        #endregion //Type
        #endregion //Properties
    

    }
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers "ThisQuarterExpression" with a copy of the WrapperExpression entries and a factory
    /// for the quarter description.
    /// </summary>
    public class ThisQuarterExpressionDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ThisQuarterExpression", delegate() {return new ThisQuarterExpressionDescription(); });
            context.Register("ThisQuarterExpression", _metadata);
        }
    }
}
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Derives from OffsettableWeekExpressionDescription rather than from the wrapper base used by
    /// the month and quarter variants; it adds no fields, and its alias equals its type key.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class ThisWeekExpressionDescription : Synetors.Controls.Description.OffsettableWeekExpressionDescription
    {
        #region Members

        [System.Runtime.CompilerServices.DontObfuscate]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscate]
        private static string __marshalByValueAlias = "ThisWeekExpression";
        #endregion //Members

        #region Properties

        
        #region Type
        /// <summary>
        /// Returns "ThisWeekExpression", the same string as its alias field.
        /// </summary>
        public override string Type
        {
            get { return "ThisWeekExpression"; }
        }
        #endregion //Type
        #endregion //Properties
    

    }
}
