// WebGridFormGroupCreatedEventArgsDetailDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{       
    /// <summary>
    /// Used to serialize metadata for WebGridFormGroupCreatedEventArgsDetailDescription
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridFormGroupCreatedEventArgsDetailDescription : Description
    {
        /// <summary>
        /// Null until the Owner setter assigns it. It holds a grid base-directive description, not
        /// a live grid.
        /// </summary>
        private WebGridBaseDirectiveDescription _owner = null;

        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
		public virtual String Type
		{
			// The factory and the metadata registration below use this same name.
			get { return "WebGridFormGroupCreatedEventArgsDetail"; }
		}

        /// <summary>
        /// Create instance of WebGridFormGroupCreatedEventArgsDetailDescription using default 
        /// constructor.
        /// </summary>
		public WebGridFormGroupCreatedEventArgsDetailDescription() 
        {
        }

        /// <summary>
        /// "owner" is the client-side name. MarkDirty and the metadata key both use "Owner".
        /// </summary>
        [ClientName("owner")]
        public WebGridBaseDirectiveDescription Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
                // The new value is stored first, then the change is recorded under the property
                // name "Owner".
                MarkDirty("Owner");
            }
        }

        /// <summary>
        /// The alias is the qualified name without its "String:" prefix. The metadata adds a
        /// __marshalByValue Boolean flag alongside it.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridFormGroupCreatedEventArgsDetail";
    }
        
    /// <summary>
    /// A class is responsible for loading the metadata for WebGridFormGroupCreatedEventArgsDetail
    /// </summary>
    public class WebGridFormGroupCreatedEventArgsDetailDescriptionMetadata
    {
        /// <summary>
        /// Lazily created and filled, then kept for the life of the process and handed to each
        /// context as the same object.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<String, String>();
                FillMetadata(_metadata);
            }

            // On a repeat visit from the same context, this returns before the base directive
            // registration below runs again.
            if (context.HasMetadata(_metadata))
                return;
            else
                context.MarkSeen(_metadata);


                        // Registers WebGridBaseDirective, the type referenced by the Owner entry.
                        // This extends the chain from the form-group event arguments through this
                        // detail type to the base directive.
                        WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Fills the metadata
        /// </summary>
        internal static void FillMetadata(Dictionary<String,String> metadata)
        {
		    metadata["__qualifiedNameTS"] = "String:GridFormGroupCreatedEventArgsDetail";
		    metadata["__packageNameWC"] = "String:grids";
		    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		    metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		    metadata["__marshalByValue"] = "Boolean";
		    metadata["__skipSuffix"] = "Boolean";
		    // The Owner property points at the exported WebGridBaseDirective type, matching the
		    // field's description type.
		    metadata["Owner"] = "ExportedType:WebGridBaseDirective";
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Fills and marks the shared dictionary, and registers the Owner dependency, before
            // the name is registered.
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor(
                "WebGridFormGroupCreatedEventArgsDetail",
                () => (new WebGridFormGroupCreatedEventArgsDetailDescription())
            );
            context.Register("WebGridFormGroupCreatedEventArgsDetail", _metadata);
        }
    }
}
