// WebGridFormGroupCreatedEventArgsDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{       
    /// <summary>
    /// Used to serialize metadata for WebGridFormGroupCreatedEventArgsDescription
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridFormGroupCreatedEventArgsDescription : Description
    {
        /// <summary>
        /// Starts as null, and only the Detail setter changes it.
        /// </summary>
        private WebGridFormGroupCreatedEventArgsDetailDescription _detail = null;

        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
		public virtual String Type
		{
			// This same string is the key under which the factory and the metadata are registered
			// below.
			get { return "WebGridFormGroupCreatedEventArgs"; }
		}

        /// <summary>
        /// Create instance of WebGridFormGroupCreatedEventArgsDescription using default 
        /// constructor.
        /// </summary>
		public WebGridFormGroupCreatedEventArgsDescription() 
        {
        }

        /// <summary>
        /// "detail" is the client-side name. The setter and the metadata key use "Detail".
        /// </summary>
        [ClientName("detail")]
        public WebGridFormGroupCreatedEventArgsDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                _detail = value;
                // The value is stored before the property is marked dirty. The name passed is the
                // same string as the metadata key.
                MarkDirty("Detail");
            }
        }

        /// <summary>
        /// The alias equals the __qualifiedNameTS value without its "String:" prefix. The metadata
        /// also carries a matching __marshalByValue Boolean entry.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridFormGroupCreatedEventArgs";
    }
        
    /// <summary>
    /// A class is responsible for loading the metadata for WebGridFormGroupCreatedEventArgs
    /// </summary>
    public class WebGridFormGroupCreatedEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Filled once on the first Register and then reused for every context.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<String, String>();
                FillMetadata(_metadata);
            }

            // Returns early when the context already has this dictionary. As a result, the
            // dependency below is registered only on the first visit in each context.
            if (context.HasMetadata(_metadata))
                return;
            else
                context.MarkSeen(_metadata);


                        // Registers the Detail type named in the "Detail" metadata entry, so a
                        // context holding this event type also holds its payload type.
                        WebGridFormGroupCreatedEventArgsDetailDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Fills the metadata
        /// </summary>
        internal static void FillMetadata(Dictionary<String,String> metadata)
        {
		    metadata["__qualifiedNameTS"] = "String:GridFormGroupCreatedEventArgs";
		    metadata["__packageNameWC"] = "String:grids";
		    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		    metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		    metadata["__marshalByValue"] = "Boolean";
		    metadata["__skipSuffix"] = "Boolean";
		    // "ExportedType:" links the Detail property to the
		    // WebGridFormGroupCreatedEventArgsDetail registration instead of a primitive type.
		    metadata["Detail"] = "ExportedType:WebGridFormGroupCreatedEventArgsDetail";
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // This call must precede context.Register, because _metadata stays null until
            // EnsureMetadata has filled it.
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor(
                "WebGridFormGroupCreatedEventArgs",
                () => (new WebGridFormGroupCreatedEventArgsDescription())
            );
            context.Register("WebGridFormGroupCreatedEventArgs", _metadata);
        }
    }
}
