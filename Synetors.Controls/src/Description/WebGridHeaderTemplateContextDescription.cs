// WebGridHeaderTemplateContextDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{       
    /// <summary>
    /// Used to serialize metadata for WebGridHeaderTemplateContextDescription
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridHeaderTemplateContextDescription : Description
    {
        /// <summary>
        /// Null until set through Implicit. It holds a header-type description.
        /// </summary>
        private WebHeaderTypeDescription _implicit = null;

        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
		public virtual String Type
		{
			// Used as the registration name for both the factory and the metadata.
			get { return "WebGridHeaderTemplateContext"; }
		}

        /// <summary>
        /// Create instance of WebGridHeaderTemplateContextDescription using default 
        /// constructor.
        /// </summary>
		public WebGridHeaderTemplateContextDescription() 
        {
        }

        /// <summary>
        /// "implicit" is the client-side name. The C# property, the dirty marker and the metadata
        /// key use "Implicit".
        /// </summary>
        [ClientName("implicit")]
        public WebHeaderTypeDescription Implicit
        {
            get
            {
                return _implicit;
            }
            set
            {
                _implicit = value;
                // Records the change under "Implicit" after the new value is stored.
                MarkDirty("Implicit");
            }
        }

        /// <summary>
        /// The alias matches the qualified name "GridHeaderTemplateContext" that FillMetadata
        /// writes.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridHeaderTemplateContext";
    }
        
    /// <summary>
    /// A class is responsible for loading the metadata for WebGridHeaderTemplateContext
    /// </summary>
    public class WebGridHeaderTemplateContextDescriptionMetadata
    {
        /// <summary>
        /// Created and filled on first use. Every context after that gets this same dictionary
        /// object.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<String, String>();
                FillMetadata(_metadata);
            }

            // If the context has already seen this dictionary, nothing further happens here. That
            // includes skipping the header-type registration below.
            if (context.HasMetadata(_metadata))
                return;
            else
                context.MarkSeen(_metadata);


                        // Registers the type referenced by the Implicit entry, so it is available
                        // wherever this template context is registered.
                        WebHeaderTypeDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Fills the metadata
        /// </summary>
        internal static void FillMetadata(Dictionary<String,String> metadata)
        {
		    metadata["__qualifiedNameTS"] = "String:GridHeaderTemplateContext";
		    metadata["__packageNameWC"] = "String:grids";
		    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		    metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		    metadata["__marshalByValue"] = "Boolean";
		    metadata["__skipSuffix"] = "Boolean";
		    // Marks Implicit as the exported WebHeaderType rather than an untyped value.
		    metadata["Implicit"] = "ExportedType:WebHeaderType";
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Fills the dictionary on the first call and registers the header-type dependency.
            // Afterwards the dictionary is non-null for the Register call below.
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor(
                "WebGridHeaderTemplateContext",
                () => (new WebGridHeaderTemplateContextDescription())
            );
            context.Register("WebGridHeaderTemplateContext", _metadata);
        }
    }
}
