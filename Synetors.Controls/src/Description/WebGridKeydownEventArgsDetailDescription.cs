// WebGridKeydownEventArgsDetailDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{       
    /// <summary>
    /// Used to serialize metadata for WebGridKeydownEventArgsDetailDescription
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridKeydownEventArgsDetailDescription : WebBaseEventArgsDetailDescription
    {
        /// <summary>
        /// Held as a plain string. The metadata describes it as the exported string type
        /// GridKeydownTargetType with six allowed names.
        /// </summary>
        private string _targetType = null;
        /// <summary>
        /// Target and Event are typed as object here and described as "Unknown" in the metadata.
        /// </summary>
        private object _target = null;
        private object _event = null;
        /// <summary>
        /// Defaults to false until the Cancel setter changes it.
        /// </summary>
        private bool _cancel = false;

        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
		public override String Type
		{
			// Overrides the base detail description's Type, so an instance reports this name.
			get { return "WebGridKeydownEventArgsDetail"; }
		}

        /// <summary>
        /// Create instance of WebGridKeydownEventArgsDetailDescription using default 
        /// constructor.
        /// </summary>
		public WebGridKeydownEventArgsDetailDescription() 
        {
        }

        [ClientName("targetType")]
        public string TargetType
        {
            get
            {
                return _targetType;
            }
            set
            {
                _targetType = value;
                // Each setter stores the value first, then marks the property dirty under the same
                // name as its metadata key.
                MarkDirty("TargetType");
            }
        }

        [ClientName("target")]
        public object Target
        {
            get
            {
                return _target;
            }
            set
            {
                _target = value;
                MarkDirty("Target");
            }
        }

        [ClientName("event")]
        public object Event
        {
            get
            {
                return _event;
            }
            set
            {
                _event = value;
                MarkDirty("Event");
            }
        }

        /// <summary>
        /// "cancel" is the client-side name of this Boolean flag.
        /// </summary>
        [ClientName("cancel")]
        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
                MarkDirty("Cancel");
            }
        }

        /// <summary>
        /// The alias matches the qualified name "GridKeydownEventArgsDetail".
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridKeydownEventArgsDetail";
    }
        
    /// <summary>
    /// A class is responsible for loading the metadata for WebGridKeydownEventArgsDetail
    /// </summary>
    public class WebGridKeydownEventArgsDetailDescriptionMetadata
    {
        /// <summary>
        /// Built once on first use, with the base event-detail keys included, then shared across
        /// contexts.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<String, String>();
                FillMetadata(_metadata);
            }

            // No dependency registration follows, since none of this type's entries is an
            // ExportedType other than the string-backed target type.
            if (context.HasMetadata(_metadata))
                return;
            else
                context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Fills the metadata
        /// </summary>
        internal static void FillMetadata(Dictionary<String,String> metadata)
        {
            // The base event-detail keys go in first, so the keys below override any shared entry.
            WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);

		    metadata["__qualifiedNameTS"] = "String:GridKeydownEventArgsDetail";
		    metadata["__packageNameWC"] = "String:grids";
		    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		    metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		    metadata["__marshalByValue"] = "Boolean";
		    metadata["__skipSuffix"] = "Boolean";
		    // "ExportedType:string:" describes a string-valued named type called
		    // GridKeydownTargetType.
		    metadata["TargetType"] = "ExportedType:string:GridKeydownTargetType";
		    // A semicolon-separated list of two platforms, WebComponents and React.
		    metadata["TargetType@stringUnion"] = "WebComponents;React";
		    // Six semicolon-separated names, for example DataCell, HeaderCell and MasterDetailRow.
		    metadata["TargetType@names"] = "DataCell;SummaryCell;GroupRow;HierarchicalRow;HeaderCell;MasterDetailRow";
		    // "Unknown" leaves Target and Event untyped, matching their object fields.
		    metadata["Target"] = "Unknown";
		    metadata["Event"] = "Unknown";
		    // Cancel is described as Boolean, matching the bool field.
		    metadata["Cancel"] = "Boolean";
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The base event-detail metadata is registered before this type's own entries.
            WebBaseEventArgsDetailDescriptionMetadata.Register(context);

            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor(
                "WebGridKeydownEventArgsDetail",
                () => (new WebGridKeydownEventArgsDetailDescription())
            );
            // Registers the shared dictionary, which by now holds both the base keys and these
            // keys.
            context.Register("WebGridKeydownEventArgsDetail", _metadata);
        }
    }
}
