/*
 * Describes three exporter event types (event, event detail and event args) as property holders
 * whose setters record each changed property by name through MarkDirty, and pairs each with a
 * metadata class that registers it with a TypeDescriptionContext. Register first calls
 * EnsureMetadata, which builds one static dictionary per type on first use and, the first time a
 * given context sees that dictionary, registers the types it refers to. Register then adds a
 * constructor and the dictionary under the type name. The args type depends on the detail type,
 * and both the event and detail types depend on the exporter, options and grid descriptions.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using Synetors.Shared;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used to describe the dependencies and attributes of the exporter event object type.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.DontHideAttribute]
    public class WebExporterEventDescription : Description
    {
        /// <summary>
        /// Backing fields for the four properties; each is written only through its setter so the
        /// change is always recorded by MarkDirty.
        /// </summary>
        private WebBaseExporterDescription _exporter;
        private WebExporterOptionsBaseDescription _options;
        private WebGridBaseDirectiveDescription _grid;
        private bool _cancel;


        /// <summary>
        /// Gets the type name that this description is for.
        /// </summary>
        public virtual string Type { get { return "WebExporterEvent"; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        public WebExporterEventDescription()
        {
        }

        /// <summary>
        /// The client name is the lowercase form, while MarkDirty and the metadata key use the
        /// property name, so "Exporter" must stay the same in the setter and in FillMetadata.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("exporter")]
        public WebBaseExporterDescription Exporter
        { 
            get { 
                return this._exporter; 
            } 
            set { 
                this._exporter = value;
                // The setter does not compare with the old value, so assigning the same reference
                // again still marks "Exporter" dirty.
                this.MarkDirty("Exporter");
            } 
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("options")]
        public WebExporterOptionsBaseDescription Options
        { 
            get { 
                return this._options; 
            } 
            set { 
                this._options = value;
                this.MarkDirty("Options");
            } 
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("grid")]
        public WebGridBaseDirectiveDescription Grid
        { 
            get { 
                return this._grid; 
            } 
            set { 
                this._grid = value;
                this.MarkDirty("Grid");
            } 
        }

        /// <summary>
        /// Defaults to false until set; like the others, setting it records "Cancel" even when the
        /// value does not change.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("cancel")]
        public bool Cancel
        { 
            get { 
                return this._cancel; 
            } 
            set { 
                this._cancel = value;
                this.MarkDirty("Cancel");
            } 
        }


    }//end class WebExporterEventDescription

    /// <summary>
    /// Used internally to register the type description. 
    /// </summary>
    public class WebExporterEventDescriptionMetadata
    {
        /// <summary>
        /// Shared by every context; filled once and then passed as the same instance to each
        /// context, which lets HasMetadata recognise it on later calls.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            // Only the first call ever fills the dictionary; later calls reuse it unchanged.
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebExporterEventDescriptionMetadata.FillMetadata(_metadata);
            }

            // Marking the dictionary seen before registering the dependencies means that, once the
            // context reports it as seen, a repeated or re-entrant call returns here and skips the
            // dependency registrations.
            if (context.HasMetadata(_metadata)) return;
            context.MarkSeen(_metadata);
            WebBaseExporterDescriptionMetadata.Register(context);
            WebExporterOptionsBaseDescriptionMetadata.Register(context);
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }//EnsureMetadata

        /// <summary>
        /// Values are a kind, optionally followed by a colon and an argument. Keys starting with a
        /// double underscore describe the type itself, and the remaining keys match the property
        /// names. An "ExportedType:" value names another described type, which is why
        /// EnsureMetadata registers those three types.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            metadata["__qualifiedNameTS"] = "String:ExporterEvent";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Exporter"] = "ExportedType:WebBaseExporter";
            metadata["Options"] = "ExportedType:WebExporterOptionsBase";
            metadata["Grid"] = "ExportedType:WebGridBaseDirective";
            metadata["Cancel"] = "Boolean";

        }//FillMetadata

        /// <summary>
        /// Registers the type.
        /// </summary>
        /// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to register with.</param>
        public static void Register(TypeDescriptionContext context) 
        {
            WebExporterEventDescriptionMetadata.EnsureMetadata(context);

            // The factory makes a new instance on every call, so callers never share a description
            // object.
            context.RegisterDescriptionConstructor("WebExporterEvent", () => new WebExporterEventDescription());

            // Runs on every Register call, even when EnsureMetadata returned early, so the
            // constructor and metadata are registered again under the same name.
            context.Register("WebExporterEvent", _metadata);
        }//Register
    }//end class WebExporterEventDescriptionMetadata
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used to describe the dependencies and attributes of the exporter event detail object type.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.DontHideAttribute]
    public class WebExporterEventDetailDescription : Description
    {
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ExporterEventDetail";
        /// <summary>
        /// Same four fields and setters as the event type, so a change to one type's properties has
        /// to be repeated here to keep them matching.
        /// </summary>
        private WebBaseExporterDescription _exporter;
        private WebExporterOptionsBaseDescription _options;
        private WebGridBaseDirectiveDescription _grid;
        private bool _cancel;


        /// <summary>
        /// Gets the type name that this description is for.
        /// </summary>
        public virtual string Type { get { return "WebExporterEventDetail"; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        public WebExporterEventDetailDescription()
        {
        }

        /// <summary>
        /// As with the event type, the "exporter" client name differs from the "Exporter" name used
        /// by MarkDirty and the metadata key.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("exporter")]
        public WebBaseExporterDescription Exporter
        { 
            get { 
                return this._exporter; 
            } 
            set { 
                this._exporter = value;
                this.MarkDirty("Exporter");
            } 
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("options")]
        public WebExporterOptionsBaseDescription Options
        { 
            get { 
                return this._options; 
            } 
            set { 
                this._options = value;
                this.MarkDirty("Options");
            } 
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("grid")]
        public WebGridBaseDirectiveDescription Grid
        { 
            get { 
                return this._grid; 
            } 
            set { 
                this._grid = value;
                this.MarkDirty("Grid");
            } 
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("cancel")]
        public bool Cancel
        { 
            get { 
                return this._cancel; 
            } 
            set { 
                this._cancel = value;
                this.MarkDirty("Cancel");
            } 
        }


    }//end class WebExporterEventDetailDescription

    /// <summary>
    /// Used internally to register the type description. 
    /// </summary>
    public class WebExporterEventDetailDescriptionMetadata
    {
        /// <summary>
        /// Separate from the event type's dictionary, so each type is tracked as seen on its own in
        /// a context.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebExporterEventDetailDescriptionMetadata.FillMetadata(_metadata);
            }

            // The dependencies below are the same three as for the event type; registering them
            // again from here returns early in their own EnsureMetadata once the context has seen
            // them.
            if (context.HasMetadata(_metadata)) return;
            context.MarkSeen(_metadata);
            WebBaseExporterDescriptionMetadata.Register(context);
            WebExporterOptionsBaseDescriptionMetadata.Register(context);
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }//EnsureMetadata

        /// <summary>
        /// Differs from the event type's entries only in the qualified name and the added
        /// "__marshalByValue" flag.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            metadata["__qualifiedNameTS"] = "String:ExporterEventDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Exporter"] = "ExportedType:WebBaseExporter";
            metadata["Options"] = "ExportedType:WebExporterOptionsBase";
            metadata["Grid"] = "ExportedType:WebGridBaseDirective";
            metadata["Cancel"] = "Boolean";

        }//FillMetadata

        /// <summary>
        /// Registers the type.
        /// </summary>
        /// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to register with.</param>
        public static void Register(TypeDescriptionContext context) 
        {
            // Also called from the args type's EnsureMetadata, so the detail type gets registered
            // whether it is requested directly or reached through the args type.
            WebExporterEventDetailDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebExporterEventDetail", () => new WebExporterEventDetailDescription());

            context.Register("WebExporterEventDetail", _metadata);
        }//Register
    }//end class WebExporterEventDetailDescriptionMetadata
}
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used to describe the dependencies and attributes of the exporter event event args object type.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.DontHideAttribute]
    public class WebExporterEventEventArgsDescription : Description
    {
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ExporterEventEventArgs";
        /// <summary>
        /// Holds the detail object, which carries the exporter, options, grid and cancel values for
        /// the event.
        /// </summary>
        private WebExporterEventDetailDescription _detail;


        /// <summary>
        /// Gets the type name that this description is for.
        /// </summary>
        public virtual string Type { get { return "WebExporterEventEventArgs"; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        public WebExporterEventEventArgsDescription()
        {
        }

        /// <summary>
        /// MarkDirty records only "Detail"; changes made later to properties of the held detail
        /// object are recorded on that object, not here.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public WebExporterEventDetailDescription Detail
        { 
            get { 
                return this._detail; 
            } 
            set { 
                this._detail = value;
                this.MarkDirty("Detail");
            } 
        }


    }//end class WebExporterEventEventArgsDescription

    /// <summary>
    /// Used internally to register the type description. 
    /// </summary>
    public class WebExporterEventEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Filled once like the other two dictionaries, with only six entries.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebExporterEventEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata)) return;
            context.MarkSeen(_metadata);
            // The only direct dependency; registering the detail type in turn registers the
            // exporter, options and grid types.
            WebExporterEventDetailDescriptionMetadata.Register(context);
        }//EnsureMetadata

        /// <summary>
        /// Unlike the other two types, no "__skipSuffix" entry is added, and "Detail" is the only
        /// property key.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            metadata["__qualifiedNameTS"] = "String:ExporterEventEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["Detail"] = "ExportedType:WebExporterEventDetail";

        }//FillMetadata

        /// <summary>
        /// Registers the type.
        /// </summary>
        /// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to register with.</param>
        public static void Register(TypeDescriptionContext context) 
        {
            // Registering the args type is enough to register the whole chain of detail, exporter,
            // options and grid types with the context.
            WebExporterEventEventArgsDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebExporterEventEventArgs", () => new WebExporterEventEventArgsDescription());

            context.Register("WebExporterEventEventArgs", _metadata);
        }//Register
    }//end class WebExporterEventEventArgsDescriptionMetadata
}
