/*
 * Declares description classes for grid field settings and filtering events, each paired with a
 * static metadata class that registers it with a TypeDescriptionContext under a string type name.
 * The description classes keep plain fields behind properties whose setters store the value and
 * then pass the C# property name to MarkDirty, while ClientName attributes supply the camel-case
 * names. Each metadata class builds its key-to-type-string dictionary once, in a static field, on
 * first use. Its Register method then asks the context whether that dictionary is already known
 * and, if not, marks it seen and registers the described types its properties depend on. Finally
 * it registers a constructor lambda and the dictionary under the type name, and the two derived
 * types fill and register their base first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.ComponentModel;
using System.Windows.Resources;
using System.Windows.Markup;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Carries a single date-time format string; the Type string it returns is the same name that
    /// WebFieldEditorOptionsDescriptionMetadata.Register uses for the constructor and the
    /// dictionary.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFieldEditorOptionsDescription : Description
    {
        private string _dateTimeFormat;
        public virtual string Type { get { return "WebFieldEditorOptions"; } }

        public WebFieldEditorOptionsDescription()
            : base() { 


        }

        /// <summary>
        /// Every assignment reaches MarkDirty, even one that repeats the current value, and the
        /// name passed is the C# property name, which is also the metadata key, not the camel-case
        /// ClientName.
        /// </summary>
        [ClientName("dateTimeFormat")]
        public string DateTimeFormat { get { return this._dateTimeFormat; } set { this._dateTimeFormat = value; this.MarkDirty("DateTimeFormat"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Static helper that builds this type's metadata dictionary and registers the type; it has no
    /// instance state, and every context shares the same dictionary.
    /// </summary>
    public class WebFieldEditorOptionsDescriptionMetadata
    {
        /// <summary>
        /// Null until the first EnsureMetadata call; after that, the same filled instance is handed
        /// to every context through HasMetadata, MarkSeen and Register.
        /// </summary>
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            // The dictionary is built only on the first call, so later calls and later contexts
            // reuse it without calling FillMetadata again.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // When the context already reports this dictionary, only MarkSeen is skipped; Register
            // still goes on to register the constructor and the dictionary afterwards.
            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Values are type strings: a bare "Boolean" is used for flag keys with no text after it,
        /// and "String:" carries text after the colon, such as FieldEditorOptions for
        /// __qualifiedNameTS.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:FieldEditorOptions";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // The one property key, spelled as the C# property and as the string passed to
            // MarkDirty.
            metadata["DateTimeFormat"] = "String";
        }
        /// <summary>
        /// EnsureMetadata must run first: it is what assigns _metadata, so on a first call without
        /// it context.Register would receive null.
        /// </summary>
        static public void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // The lambda creates a new description on each call, so instances made through the
            // context never share field values.
            context.RegisterDescriptionConstructor("WebFieldEditorOptions", () => { return new WebFieldEditorOptionsDescription(); });
            context.Register("WebFieldEditorOptions", _metadata);
        }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Holds five text options and a numeric week start; the strings start as null and WeekStart
    /// starts as 0 until a setter is called.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFieldPipeArgsDescription : Description
    {
        private string _format;
        private string _timezone;
        private string _digitsInfo;
        private string _currencyCode;
        private string _display;
        private double _weekStart;
        public virtual string Type { get { return "WebFieldPipeArgs"; } }

        public WebFieldPipeArgsDescription()
            : base() { 


        }

        [ClientName("format")]
        public string Format { get { return this._format; } set { this._format = value; this.MarkDirty("Format"); } }

        [ClientName("timezone")]
        public string Timezone { get { return this._timezone; } set { this._timezone = value; this.MarkDirty("Timezone"); } }

        [ClientName("digitsInfo")]
        public string DigitsInfo { get { return this._digitsInfo; } set { this._digitsInfo = value; this.MarkDirty("DigitsInfo"); } }

        [ClientName("currencyCode")]
        public string CurrencyCode { get { return this._currencyCode; } set { this._currencyCode = value; this.MarkDirty("CurrencyCode"); } }

        [ClientName("display")]
        public string Display { get { return this._display; } set { this._display = value; this.MarkDirty("Display"); } }

        /// <summary>
        /// WeekStart is a double, which matches its "Number:double" entry in the metadata rather
        /// than a plain "String".
        /// </summary>
        [ClientName("weekStart")]
        public double WeekStart { get { return this._weekStart; } set { this._weekStart = value; this.MarkDirty("WeekStart"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Same build-once, mark-then-register pattern as the editor options metadata; this type has no
    /// described properties, so nothing else is registered.
    /// </summary>
    public class WebFieldPipeArgsDescriptionMetadata
    {
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // An early return here still leaves Register free to register the constructor and
            // dictionary again for this context.
            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // __qualifiedNameTS carries FieldPipeArgs, the Type string without its Web prefix.
            metadata["__qualifiedNameTS"] = "String:FieldPipeArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // One key for each of the six properties, spelled like the MarkDirty argument in the
            // matching setter.
            metadata["Format"] = "String";
            metadata["Timezone"] = "String";
            metadata["DigitsInfo"] = "String";
            metadata["CurrencyCode"] = "String";
            metadata["Display"] = "String";
            metadata["WeekStart"] = "Number:double";
        }
        /// <summary>
        /// Calling Register twice on one context reaches RegisterDescriptionConstructor and
        /// context.Register twice; only MarkSeen is guarded by HasMetadata.
        /// </summary>
        static public void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFieldPipeArgs", () => { return new WebFieldPipeArgsDescription(); });
            context.Register("WebFieldPipeArgs", _metadata);
        }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes one field with five strings plus three nested descriptions held by reference, so
    /// edits made inside EditorOptions, Filters or PipeArgs after assignment never pass through
    /// this object's setters.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFieldTypeDescription : Description
    {
        private string _label;
        private string _field;
        private string _header;
        private string _dataType;
        /// <summary>
        /// The three nested descriptions stay null until assigned; nothing here creates them.
        /// </summary>
        private WebFieldEditorOptionsDescription _editorOptions;
        private WebFilteringOperandDescription _filters;
        private WebFieldPipeArgsDescription _pipeArgs;
        private string _defaultTimeFormat;
        private string _defaultDateTimeFormat;
        public virtual string Type { get { return "WebFieldType"; } }

        public WebFieldTypeDescription()
            : base() { 


        }

        [ClientName("label")]
        public string Label { get { return this._label; } set { this._label = value; this.MarkDirty("Label"); } }

        [ClientName("field")]
        public string Field { get { return this._field; } set { this._field = value; this.MarkDirty("Field"); } }

        [ClientName("header")]
        public string Header { get { return this._header; } set { this._header = value; this.MarkDirty("Header"); } }

        /// <summary>
        /// DataType is stored as free text; the metadata lists nine accepted names, but this setter
        /// does not check the value against them.
        /// </summary>
        [ClientName("dataType")]
        public string DataType { get { return this._dataType; } set { this._dataType = value; this.MarkDirty("DataType"); } }

        [ClientName("editorOptions")]
        public WebFieldEditorOptionsDescription EditorOptions { get { return this._editorOptions; } set { this._editorOptions = value; this.MarkDirty("EditorOptions"); } }

        [ClientName("filters")]
        public WebFilteringOperandDescription Filters { get { return this._filters; } set { this._filters = value; this.MarkDirty("Filters"); } }

        [ClientName("pipeArgs")]
        public WebFieldPipeArgsDescription PipeArgs { get { return this._pipeArgs; } set { this._pipeArgs = value; this.MarkDirty("PipeArgs"); } }

        [ClientName("defaultTimeFormat")]
        public string DefaultTimeFormat { get { return this._defaultTimeFormat; } set { this._defaultTimeFormat = value; this.MarkDirty("DefaultTimeFormat"); } }

        [ClientName("defaultDateTimeFormat")]
        public string DefaultDateTimeFormat { get { return this._defaultDateTimeFormat; } set { this._defaultDateTimeFormat = value; this.MarkDirty("DefaultDateTimeFormat"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Registers the field type along with the three described types its properties use, so a
    /// single Register call covers the whole object graph.
    /// </summary>
    public class WebFieldTypeDescriptionMetadata
    {
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            // The mark is placed before the three nested Register calls, so by the time they run
            // this dictionary has already been passed to MarkSeen.
            context.MarkSeen(_metadata);
            // One call for each described property type: EditorOptions, Filters and PipeArgs; a
            // new property of a described type needs a matching call here.
            WebFieldEditorOptionsDescriptionMetadata.Register(context);
            WebFilteringOperandDescriptionMetadata.Register(context);
            WebFieldPipeArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:FieldType";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Label"] = "String";
            metadata["Field"] = "String";
            metadata["Header"] = "String";
            // DataType is listed as an exported string type; @stringUnion holds two
            // semicolon-separated targets, and @names holds nine names, from String through Image.
            metadata["DataType"] = "ExportedType:string:GridColumnDataType";
            metadata["DataType@stringUnion"] = "WebComponents;React";
            metadata["DataType@names"] = "String;Number;Boolean;Date;DateTime;Time;Currency;Percent;Image";
            // Described properties point to their registered type names, which are the same
            // strings the nested Register calls use.
            metadata["EditorOptions"] = "ExportedType:WebFieldEditorOptions";
            metadata["Filters"] = "ExportedType:WebFilteringOperand";
            metadata["PipeArgs"] = "ExportedType:WebFieldPipeArgs";
            metadata["DefaultTimeFormat"] = "String";
            metadata["DefaultDateTimeFormat"] = "String";
        }
        static public void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFieldType", () => { return new WebFieldTypeDescription(); });
            // Registered under the same name that WebFieldTypeDescription.Type returns.
            context.Register("WebFieldType", _metadata);
        }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Wraps a single Detail object; the static flag and alias beside it match the __marshalByValue
    /// key and the FilteringEventArgs qualified name in its metadata.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFilteringEventArgsDescription : Description
    {
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "FilteringEventArgs";
        private WebFilteringEventArgsDetailDescription _detail;
        public virtual string Type { get { return "WebFilteringEventArgs"; } }

        public WebFilteringEventArgsDescription()
            : base() { 


        }

        [ClientName("detail")]
        public WebFilteringEventArgsDetailDescription Detail { get { return this._detail; } set { this._detail = value; this.MarkDirty("Detail"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Registers the event args and, through EnsureMetadata, its detail type, which in turn
    /// registers the expressions tree.
    /// </summary>
    public class WebFilteringEventArgsDescriptionMetadata
    {
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            // Detail is the only described property, so its metadata is the only dependency
            // registered.
            WebFilteringEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:FilteringEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // This entry carries the __marshalByValue flag in place of the __isPlainObject flag
            // that the field types use.
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Detail"] = "ExportedType:WebFilteringEventArgsDetail";
        }
        static public void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringEventArgs", () => { return new WebFilteringEventArgsDescription(); });
            context.Register("WebFilteringEventArgs", _metadata);
        }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Owner is an object and appears as "Unknown" in the metadata, so it accepts any value; Cancel
    /// starts as false until it is set.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFilteringEventArgsDetailDescription : Description
    {
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "FilteringEventArgsDetail";
        private WebFilteringExpressionsTreeDescription _filteringExpressions;
        private object _owner;
        private bool _cancel;
        public virtual string Type { get { return "WebFilteringEventArgsDetail"; } }

        public WebFilteringEventArgsDetailDescription()
            : base() { 


        }

        [ClientName("filteringExpressions")]
        public WebFilteringExpressionsTreeDescription FilteringExpressions { get { return this._filteringExpressions; } set { this._filteringExpressions = value; this.MarkDirty("FilteringExpressions"); } }

        [ClientName("owner")]
        public object Owner { get { return this._owner; } set { this._owner = value; this.MarkDirty("Owner"); } }

        [ClientName("cancel")]
        public bool Cancel { get { return this._cancel; } set { this._cancel = value; this.MarkDirty("Cancel"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Registers the event detail; of its three properties, only FilteringExpressions is a
    /// described type.
    /// </summary>
    public class WebFilteringEventArgsDetailDescriptionMetadata
    {
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            // A single dependency: Owner and Cancel are not described types and need no
            // registration.
            WebFilteringExpressionsTreeDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:FilteringEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["FilteringExpressions"] = "ExportedType:WebFilteringExpressionsTree";
            // Owner is recorded as "Unknown" because the property is typed object.
            metadata["Owner"] = "Unknown";
            metadata["Cancel"] = "Boolean";
        }
        static public void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringEventArgsDetail", () => { return new WebFilteringEventArgsDetailDescription(); });
            context.Register("WebFilteringEventArgsDetail", _metadata);
        }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Derives from the shared operand base and overrides Type, so the base's Type member must be
    /// virtual or abstract for this to compile.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFilteringExpressionDescription : WebFilteringExpressionsTreeOrFilteringExpressionDescription
    {
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "FilteringExpression";
        private string _fieldName;
        private WebFilteringOperationDescription _condition;
        private string _conditionName;
        /// <summary>
        /// Only this field in the class carries ManuallyReleased; its property has the same
        /// store-and-mark setter as the others.
        /// </summary>
        private object _searchVal;
        [ManuallyReleased]
        private WebExpressionTreeDescription _searchTree;
        private bool _ignoreCase;
        public override string Type { get { return "WebFilteringExpression"; } }

        public WebFilteringExpressionDescription()
            : base() { 


        }

        [ClientName("fieldName")]
        public string FieldName { get { return this._fieldName; } set { this._fieldName = value; this.MarkDirty("FieldName"); } }

        [ClientName("condition")]
        public WebFilteringOperationDescription Condition { get { return this._condition; } set { this._condition = value; this.MarkDirty("Condition"); } }

        [ClientName("conditionName")]
        public string ConditionName { get { return this._conditionName; } set { this._conditionName = value; this.MarkDirty("ConditionName"); } }

        /// <summary>
        /// SearchVal is typed object and is recorded as "Unknown", so any value type is accepted.
        /// </summary>
        [ClientName("searchVal")]
        public object SearchVal { get { return this._searchVal; } set { this._searchVal = value; this.MarkDirty("SearchVal"); } }

        [ClientName("searchTree")]
        public WebExpressionTreeDescription SearchTree { get { return this._searchTree; } set { this._searchTree = value; this.MarkDirty("SearchTree"); } }

        [ClientName("ignoreCase")]
        public bool IgnoreCase { get { return this._ignoreCase; } set { this._ignoreCase = value; this.MarkDirty("IgnoreCase"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Metadata for a derived type: its dictionary starts from the base entries and then adds its
    /// own.
    /// </summary>
    public class WebFilteringExpressionDescriptionMetadata
    {
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            // Registers the types behind Condition and SearchTree; the base is registered
            // separately, at the top of Register.
            WebFilteringOperationDescriptionMetadata.Register(context);
            WebExpressionTreeDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base fill runs first, so if a key is written by both, the base value is
            // overwritten by the assignment below, because the indexer replaces existing keys.
            WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:FilteringExpression";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["FieldName"] = "String";
            metadata["Condition"] = "ExportedType:WebFilteringOperation";
            metadata["ConditionName"] = "String";
            metadata["SearchVal"] = "Unknown";
            metadata["SearchTree"] = "ExportedType:WebExpressionTree";
            metadata["IgnoreCase"] = "Boolean";
        }
        static public void Register(TypeDescriptionContext context)
        {
            // The base registers before this type's EnsureMetadata; the two classes hold separate
            // static dictionaries, so each is marked and registered on its own.
            WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringExpression", () => { return new WebFilteringExpressionDescription(); });
            context.Register("WebFilteringExpression", _metadata);
        }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Extends the expression tree description with a tree type and an owner, and overrides Type
    /// with its own registration name.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFilteringExpressionsTreeDescription : WebExpressionTreeDescription
    {
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "FilteringExpressionsTree";
        private string _treeType;
        private object _owner;
        public override string Type { get { return "WebFilteringExpressionsTree"; } }

        public WebFilteringExpressionsTreeDescription()
            : base() { 


        }

        /// <summary>
        /// TreeType is plain text here; the metadata gives Regular and Advanced as names with
        /// constant values 0 and 1.
        /// </summary>
        [ClientName("treeType")]
        public string TreeType { get { return this._treeType; } set { this._treeType = value; this.MarkDirty("TreeType"); } }

        [ClientName("owner")]
        public object Owner { get { return this._owner; } set { this._owner = value; this.MarkDirty("Owner"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Has no dependencies of its own in EnsureMetadata; its base is handled at the start of
    /// Register.
    /// </summary>
    public class WebFilteringExpressionsTreeDescriptionMetadata
    {
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base fill comes first, so this type's assignments below take precedence for any
            // key they share.
            WebExpressionTreeDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:FilteringExpressionsTree";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // The entry keeps its parenthesized prefix as written; @names and @constantValues each
            // hold two semicolon-separated entries.
            metadata["TreeType"] = "(wc:Type)ExportedType:string:FilteringExpressionsTreeType";
            metadata["TreeType@names"] = "Regular;Advanced";
            metadata["TreeType@constantValues"] = "0;1";
            metadata["Owner"] = "Unknown";
        }
        static public void Register(TypeDescriptionContext context)
        {
            // Base registration first, as with the filtering expression, then this type's own
            // dictionary.
            WebExpressionTreeDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringExpressionsTree", () => { return new WebFilteringExpressionsTreeDescription(); });
            context.Register("WebFilteringExpressionsTree", _metadata);
        }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Holds the full detail of a filtering tree, including an operand array of the shared base
    /// type and a list of field names to return.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFilteringExpressionsTreeDetailDescription : Description
    {
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "FilteringExpressionsTreeDetail";
        private WebFilteringExpressionsTreeOrFilteringExpressionDescription[] _filteringOperands;
        private string _treeType;
        private object _owner;
        private string _operator;
        private string _fieldName;
        private string _entity;
        private string[] _returnFields;
        public virtual string Type { get { return "WebFilteringExpressionsTreeDetail"; } }

        public WebFilteringExpressionsTreeDetailDescription()
            : base() { 


        }

        /// <summary>
        /// The setter stores the array reference itself, so replacing an element in place does not
        /// call MarkDirty; only assigning a new array does.
        /// </summary>
        [ClientName("filteringOperands")]
        public WebFilteringExpressionsTreeOrFilteringExpressionDescription[] FilteringOperands { get { return this._filteringOperands; } set { this._filteringOperands = value; this.MarkDirty("FilteringOperands"); } }

        [ClientName("treeType")]
        public string TreeType { get { return this._treeType; } set { this._treeType = value; this.MarkDirty("TreeType"); } }

        [ClientName("owner")]
        public object Owner { get { return this._owner; } set { this._owner = value; this.MarkDirty("Owner"); } }

        [ClientName("operator")]
        public string Operator { get { return this._operator; } set { this._operator = value; this.MarkDirty("Operator"); } }

        [ClientName("fieldName")]
        public string FieldName { get { return this._fieldName; } set { this._fieldName = value; this.MarkDirty("FieldName"); } }

        [ClientName("entity")]
        public string Entity { get { return this._entity; } set { this._entity = value; this.MarkDirty("Entity"); } }

        /// <summary>
        /// The same rule applies to ReturnFields: in-place edits to the array are not marked dirty.
        /// </summary>
        [ClientName("returnFields")]
        public string[] ReturnFields { get { return this._returnFields; } set { this._returnFields = value; this.MarkDirty("ReturnFields"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Registers the tree detail and the operand base type that its array property uses.
    /// </summary>
    public class WebFilteringExpressionsTreeDetailDescriptionMetadata
    {
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            // FilteringOperands is declared with the shared base type, so it is the base that gets
            // registered here, not either derived type.
            WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:FilteringExpressionsTreeDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // The array entry names the element description type, followed by its qualified name
            // after a second colon.
            metadata["FilteringOperands"] = "Array:WebFilteringExpressionsTreeOrFilteringExpressionDescription:FilteringExpressionsTreeOrFilteringExpression";
            metadata["TreeType"] = "(wc:Type)ExportedType:string:FilteringExpressionsTreeType";
            metadata["TreeType@names"] = "Regular;Advanced";
            metadata["TreeType@constantValues"] = "0;1";
            metadata["Owner"] = "Unknown";
            // Operator is text in the description; the metadata lists And and Or with the
            // constants 0 and 1.
            metadata["Operator"] = "ExportedType:string:FilteringLogic";
            metadata["Operator@names"] = "And;Or";
            metadata["Operator@constantValues"] = "0;1";
            metadata["FieldName"] = "String";
            metadata["Entity"] = "String";
            // A string array needs no registered type, only its element kind.
            metadata["ReturnFields"] = "Array:string";
        }
        static public void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringExpressionsTreeDetail", () => { return new WebFilteringExpressionsTreeDetailDescription(); });
            context.Register("WebFilteringExpressionsTreeDetail", _metadata);
        }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Event args whose only content is a tree detail; its marshal flag and alias match the
    /// metadata's __marshalByValue key and qualified name.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebFilteringExpressionsTreeEventArgsDescription : Description
    {
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "FilteringExpressionsTreeEventArgs";
        private WebFilteringExpressionsTreeDetailDescription _detail;
        public virtual string Type { get { return "WebFilteringExpressionsTreeEventArgs"; } }

        public WebFilteringExpressionsTreeEventArgsDescription()
            : base() { 


        }

        [ClientName("detail")]
        public WebFilteringExpressionsTreeDetailDescription Detail { get { return this._detail; } set { this._detail = value; this.MarkDirty("Detail"); } }

    }
}
namespace Synetors.Controls.Description {
    /// <summary>
    /// Registers the event args and, through its detail, the operand base, so a single call reaches
    /// the types the detail's array needs.
    /// </summary>
    public class WebFilteringExpressionsTreeEventArgsDescriptionMetadata
    {
        static private Dictionary<string, string> _metadata;

        static private void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            // Registering the detail also registers the shared operand base through the detail's
            // own EnsureMetadata.
            WebFilteringExpressionsTreeDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:FilteringExpressionsTreeEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            // No __skipSuffix key is written in this dictionary, unlike in the other event args
            // entries above.
            metadata["Detail"] = "ExportedType:WebFilteringExpressionsTreeDetail";
        }
        /// <summary>
        /// Same order as the other types: metadata first, then the constructor lambda, then the
        /// dictionary under the Type name.
        /// </summary>
        static public void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringExpressionsTreeEventArgs", () => { return new WebFilteringExpressionsTreeEventArgsDescription(); });
            context.Register("WebFilteringExpressionsTreeEventArgs", _metadata);
        }

    }
}
