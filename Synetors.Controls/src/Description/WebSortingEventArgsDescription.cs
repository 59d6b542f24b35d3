/*
 * Describes a grid sorting event and its parts as property bags, and registers each of those types
 * with a TypeDescriptionContext. Each description class keeps its values in plain fields and
 * reports every set through MarkDirty, using the C# property name. Each paired Metadata class maps
 * those same names to type strings. Registration follows the type graph: the event args pull in
 * the detail type, the detail pulls in the sorting and grouping expression types, and a sorting
 * expression pulls in its base event-args type and the sorting strategy. Each Metadata class
 * builds its dictionary once and passes that one shared instance to every context it registers
 * with.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
#region SynetorsWebComponent

    /// <summary>
    /// Top-level description of the sorting event, whose only data is the detail object. The Type
    /// string matches the name that the metadata class passes to RegisterDescriptionConstructor and
    /// context.Register, so change all three together.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSortingEventArgsDescription : Description
    {

        [DontObfuscate]
        private static System.Boolean __marshalByValue = true;
        /// <summary>
        /// The alias equals the value in this type's __qualifiedNameTS metadata entry,
        /// SortingEventArgs, so keep the two in step when renaming.
        /// </summary>
        [DontObfuscate]
        private static System.String __marshalByValueAlias = "SortingEventArgs";

        public virtual System.String Type { get { return "WebSortingEventArgs"; } }

        public WebSortingEventArgsDescription()
        {
        }

        private WebSortingEventArgsDetailDescription _detail;

//----------------pushDescriptionProperty
        [ClientName("detail")]
        public WebSortingEventArgsDetailDescription Detail
        {
            get
            {
                return this._detail;
            }
            // Stores the reference and marks Detail dirty on every set, even when the same value
            // is assigned again. The dirty name is the C# property name, which is also the
            // metadata key, not the client name detail.
            set
            {
                this._detail = value;
                MarkDirty("Detail");
            }
        }


    }

    /// <summary>
    /// Metadata for the sorting event args. Register is the entry point, and EnsureMetadata and
    /// FillMetadata are its helpers.
    /// </summary>
    public class WebSortingEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Register type WebSortingEventArgs metadata.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        /// <summary>
        /// Fills the static dictionary only on the first call, so every later call and every
        /// context reuses the same instance.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<System.String, System.String>();
                FillMetadata(_metadata);
            }

            // When the context already holds this dictionary, the call returns here and skips both
            // MarkSeen and the dependent registration below.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

#region Metadata property
            // The dictionary is marked seen before the detail type is registered, so the mark is
            // already in place while that nested registration runs.
            context.MarkSeen(_metadata);
            // Registering the detail here means that registering the event args also brings in the
            // detail, expression, base event-args and strategy metadata.
            WebSortingEventArgsDetailDescriptionMetadata.Register(context);
#endregion // Metadata property
        }


        /// <summary>
        /// Keys are C# property names or double-underscore markers. Each value begins with a kind
        /// such as String, Boolean or ExportedType, and a colon separates the kind from what
        /// follows.
        /// </summary>
        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
#region Metadata registration
            metadata["__qualifiedNameTS"] = "String:SortingEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Detail is an ExportedType naming WebSortingEventArgsDetail, the same type whose
            // metadata EnsureMetadata registers.
            metadata["Detail"] = "ExportedType:WebSortingEventArgsDetail";
#endregion // Metadata registration

        }

        /// <summary>
        /// Ensures the metadata, then registers a factory that returns a new description on each
        /// call, then registers the dictionary under WebSortingEventArgs. The last two steps run on
        /// every call, including when EnsureMetadata returned early because the context already had
        /// this metadata.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebSortingEventArgs", 
                delegate() { return new WebSortingEventArgsDescription(); });

            context.Register("WebSortingEventArgs", _metadata);
        }
#region Metadata

        // Default constructor
        public WebSortingEventArgsDescriptionMetadata()
        {
        }
#endregion // End Metadata
    }

    /// <summary>
    /// Payload of the sorting event: the sorting and grouping expression arrays, the owner and a
    /// cancel flag. Until they are set, the fields hold null, null, null and false.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSortingEventArgsDetailDescription : Description
    {

        [DontObfuscate]
        private static System.Boolean __marshalByValue = true;
        [DontObfuscate]
        private static System.String __marshalByValueAlias = "SortingEventArgsDetail";

        public virtual System.String Type { get { return "WebSortingEventArgsDetail"; } }

        public WebSortingEventArgsDetailDescription()
        {
        }

        private WebSortingExpressionDescription[] _sortingExpressions;

//----------------pushDescriptionProperty
        [ClientName("sortingExpressions")]
        public WebSortingExpressionDescription[] SortingExpressions
        {
            get
            {
                return this._sortingExpressions;
            }
            set
            {
                // The setter keeps the array reference as given. Later writes to its elements do
                // not call MarkDirty; only assigning a new array does.
                this._sortingExpressions = value;
                MarkDirty("SortingExpressions");
            }
        }

        private WebGroupingExpressionDescription[] _groupingExpressions;

//----------------pushDescriptionProperty
        [ClientName("groupingExpressions")]
        public WebGroupingExpressionDescription[] GroupingExpressions
        {
            get
            {
                return this._groupingExpressions;
            }
            set
            {
                this._groupingExpressions = value;
                MarkDirty("GroupingExpressions");
            }
        }

        /// <summary>
        /// Owner is typed object, and its metadata entry is Unknown, so registration has no type to
        /// follow for it.
        /// </summary>
        private object _owner;

//----------------pushDescriptionProperty
        [ClientName("owner")]
        public object Owner
        {
            get
            {
                return this._owner;
            }
            set
            {
                this._owner = value;
                MarkDirty("Owner");
            }
        }

        /// <summary>
        /// False until assigned, like any bool field.
        /// </summary>
        private System.Boolean _cancel;

//----------------pushDescriptionProperty
        [ClientName("cancel")]
        public bool Cancel
        {
            get
            {
                return this._cancel;
            }
            set
            {
                this._cancel = value;
                MarkDirty("Cancel");
            }
        }


    }

    public class WebSortingEventArgsDetailDescriptionMetadata
    {
        /// <summary>
        /// Register type WebSortingEventArgsDetail metadata.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        /// <summary>
        /// Uses the same once-only build and seen check as the event args metadata. Past the check,
        /// it registers the element types of both expression arrays.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<System.String, System.String>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

#region Metadata property
            context.MarkSeen(_metadata);
            WebSortingExpressionDescriptionMetadata.Register(context);
            WebGroupingExpressionDescriptionMetadata.Register(context);
#endregion // Metadata property
        }


        /// <summary>
        /// Each Array entry names the element description class and then a client name.
        /// SortingExpression here equals the alias field of WebSortingExpressionDescription.
        /// </summary>
        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
#region Metadata registration
            metadata["__qualifiedNameTS"] = "String:SortingEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["SortingExpressions"] = "Array:WebSortingExpressionDescription:SortingExpression";
            metadata["GroupingExpressions"] = "Array:WebGroupingExpressionDescription:GroupingExpression";
            metadata["Owner"] = "Unknown";
            metadata["Cancel"] = "Boolean";
#endregion // Metadata registration

        }

        /// <summary>
        /// Runs the ensure step first, then registers the factory and the shared dictionary under
        /// WebSortingEventArgsDetail.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebSortingEventArgsDetail", 
                delegate() { return new WebSortingEventArgsDetailDescription(); });

            context.Register("WebSortingEventArgsDetail", _metadata);
        }
#region Metadata

        // Default constructor
        public WebSortingEventArgsDetailDescriptionMetadata()
        {
        }
#endregion // End Metadata
    }

    /// <summary>
    /// Describes one sort key: the field, the direction, a case flag and a strategy. Unlike the
    /// other description types here, it derives from WebBaseEventArgsDescription, so Type is an
    /// override and its metadata folds in the base class's entries.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSortingExpressionDescription : WebBaseEventArgsDescription
    {

        [DontObfuscate]
        private static System.Boolean __marshalByValue = true;
        [DontObfuscate]
        private static System.String __marshalByValueAlias = "SortingExpression";

        public override System.String Type { get { return "WebSortingExpression"; } }

        public WebSortingExpressionDescription()
        {
        }

        private System.String _fieldName;

//----------------pushDescriptionProperty
        [ClientName("fieldName")]
        public string FieldName
        {
            get
            {
                return this._fieldName;
            }
            set
            {
                this._fieldName = value;
                MarkDirty("FieldName");
            }
        }

        /// <summary>
        /// Stored as a plain string. Nothing here checks it against the direction names listed in
        /// the metadata.
        /// </summary>
        private System.String _dir;

//----------------pushDescriptionProperty
        [ClientName("dir")]
        public string Dir
        {
            get
            {
                return this._dir;
            }
            set
            {
                this._dir = value;
                MarkDirty("Dir");
            }
        }

        private System.Boolean _ignoreCase;

//----------------pushDescriptionProperty
        [ClientName("ignoreCase")]
        public bool IgnoreCase
        {
            get
            {
                return this._ignoreCase;
            }
            set
            {
                this._ignoreCase = value;
                MarkDirty("IgnoreCase");
            }
        }

        /// <summary>
        /// Null until assigned. Its type's metadata is registered from EnsureMetadata below.
        /// </summary>
        private WebSortingStrategyDescription _strategy;

//----------------pushDescriptionProperty
        [ClientName("strategy")]
        public WebSortingStrategyDescription Strategy
        {
            get
            {
                return this._strategy;
            }
            set
            {
                this._strategy = value;
                MarkDirty("Strategy");
            }
        }


    }

    public class WebSortingExpressionDescriptionMetadata
    {
        /// <summary>
        /// Register type WebSortingExpression metadata.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        /// <summary>
        /// Past the seen check, it registers only the strategy type. The base event-args metadata
        /// is handled in Register instead.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<System.String, System.String>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

#region Metadata property
            context.MarkSeen(_metadata);
            WebSortingStrategyDescriptionMetadata.Register(context);
#endregion // Metadata property
        }


        /// <summary>
        /// Starts from the base class entries and then writes this type's keys. The indexer
        /// overwrites, so any key that both set ends with the value written here. Moving the base
        /// call after these lines would let the base values win.
        /// </summary>
        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
#region Metadata registration
            WebBaseEventArgsDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:SortingExpression";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["__isTSPlainInterface"] = "Boolean";
            metadata["FieldName"] = "String";
            // Dir maps to SortingDirection. The next two entries list three names, None, Asc and
            // Desc, and three constant values, 0, 1 and 2, in the same order.
            metadata["Dir"] = "ExportedType:string:SortingDirection";
            metadata["Dir@names"] = "None;Asc;Desc";
            metadata["Dir@constantValues"] = "0;1;2";
            metadata["IgnoreCase"] = "Boolean";
            metadata["Strategy"] = "ExportedType:WebSortingStrategy";
#endregion // Metadata registration

        }

        /// <summary>
        /// Registers the base event-args metadata before this type's own, so the base is already in
        /// the context when this dictionary is ensured and registered.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebBaseEventArgsDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebSortingExpression", 
                delegate() { return new WebSortingExpressionDescription(); });

            context.Register("WebSortingExpression", _metadata);
        }
#region Metadata

        // Default constructor
        public WebSortingExpressionDescriptionMetadata()
        {
        }
#endregion // End Metadata
    }

    /// <summary>
    /// Event args whose Detail is directly an array of sorting expressions, rather than the detail
    /// object used by WebSortingEventArgsDescription.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSortingExpressionEventArgsDescription : Description
    {

        [DontObfuscate]
        private static System.Boolean __marshalByValue = true;
        [DontObfuscate]
        private static System.String __marshalByValueAlias = "SortingExpressionEventArgs";

        public virtual System.String Type { get { return "WebSortingExpressionEventArgs"; } }

        public WebSortingExpressionEventArgsDescription()
        {
        }

        private WebSortingExpressionDescription[] _detail;

//----------------pushDescriptionProperty
        [ClientName("detail")]
        public WebSortingExpressionDescription[] Detail
        {
            get
            {
                return this._detail;
            }
            set
            {
                this._detail = value;
                MarkDirty("Detail");
            }
        }


    }

    public class WebSortingExpressionEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Register type WebSortingExpressionEventArgs metadata.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        /// <summary>
        /// Past the seen check, it registers the sorting expression type, which in turn registers
        /// its base type and the strategy.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<System.String, System.String>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

#region Metadata property
            context.MarkSeen(_metadata);
            WebSortingExpressionDescriptionMetadata.Register(context);
#endregion // Metadata property
        }


        /// <summary>
        /// Unlike the other sorting types in this file, it writes no __skipSuffix entry.
        /// </summary>
        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
#region Metadata registration
            metadata["__qualifiedNameTS"] = "String:SortingExpressionEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["Detail"] = "Array:WebSortingExpressionDescription:SortingExpression";
#endregion // Metadata registration

        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebSortingExpressionEventArgs", 
                delegate() { return new WebSortingExpressionEventArgsDescription(); });

            context.Register("WebSortingExpressionEventArgs", _metadata);
        }
#region Metadata

        // Default constructor
        public WebSortingExpressionEventArgsDescriptionMetadata()
        {
        }
#endregion // End Metadata
    }

    /// <summary>
    /// Unlike the event-args types, it has no __marshalByValue fields, and its metadata has no
    /// __marshalByValue key.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSortingOptionsDescription : Description
    {

        public virtual System.String Type { get { return "WebSortingOptions"; } }

        public WebSortingOptionsDescription()
        {
        }

        /// <summary>
        /// Mode is a plain string. The metadata names its allowed values Single and Multiple.
        /// </summary>
        private System.String _mode;

//----------------pushDescriptionProperty
        [ClientName("mode")]
        public string Mode
        {
            get
            {
                return this._mode;
            }
            set
            {
                this._mode = value;
                MarkDirty("Mode");
            }
        }


    }

    public class WebSortingOptionsDescriptionMetadata
    {
        /// <summary>
        /// Register type WebSortingOptions metadata.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        /// <summary>
        /// This type references no other description types, so past the seen check it only marks
        /// the dictionary seen.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<System.String, System.String>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

#region Metadata property
            context.MarkSeen(_metadata);
#endregion // Metadata property
        }


        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
#region Metadata registration
            metadata["__qualifiedNameTS"] = "String:SortingOptions";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Mode"] = "ExportedType:string:SortingOptionsMode";
            metadata["Mode@stringUnion"] = "WebComponents;React";
            metadata["Mode@names"] = "Single;Multiple";
#endregion // Metadata registration

        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebSortingOptions", 
                delegate() { return new WebSortingOptionsDescription(); });

            context.Register("WebSortingOptions", _metadata);
        }
#region Metadata

        // Default constructor
        public WebSortingOptionsDescriptionMetadata()
        {
        }
#endregion // End Metadata
    }

    /// <summary>
    /// Has no properties of its own, only its Type name and its registration.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSortingStrategyDescription : Description
    {

        public virtual System.String Type { get { return "WebSortingStrategy"; } }

        public WebSortingStrategyDescription()
        {
        }


    }

    public class WebSortingStrategyDescriptionMetadata
    {
        /// <summary>
        /// Register type WebSortingStrategy metadata.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        /// <summary>
        /// Has no dependents: it builds the dictionary once and marks it seen in a context that
        /// lacks it.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<System.String, System.String>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

#region Metadata property
            context.MarkSeen(_metadata);
#endregion // Metadata property
        }


        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
#region Metadata registration
            metadata["__qualifiedNameTS"] = "String:SortingStrategy";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
#endregion // Metadata registration

        }

        /// <summary>
        /// Registers the factory and dictionary under WebSortingStrategy. Sorting expressions reach
        /// it through their own EnsureMetadata.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebSortingStrategy", 
                delegate() { return new WebSortingStrategyDescription(); });

            context.Register("WebSortingStrategy", _metadata);
        }
#region Metadata

        // Default constructor
        public WebSortingStrategyDescriptionMetadata()
        {
        }
#endregion // End Metadata
    }
#endregion // SynetorsWebComponent
}
