// WebGridEmptyTemplateContextDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{       
    /// <summary>
    /// Used to serialize metadata for WebGridEmptyTemplateContextDescription
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridEmptyTemplateContextDescription : Description
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
		public virtual String Type {            
			// This name must match the key used in RegisterDescriptionConstructor and Register
			// below.
			get { return "WebGridEmptyTemplateContext"; }
		}

        /// <summary>
        /// Create instance of WebGridEmptyTemplateContextDescription using default 
        /// constructor.
        /// </summary>
		public WebGridEmptyTemplateContextDescription() 
        {
        }

        /// <summary>
        /// Read by name rather than by code, which is why it is kept under that name; the alias is
        /// the name the generators use for the type.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridEmptyTemplateContext";
    }
        
    /// <summary>
    /// A class is responsible for loading the metadata for WebGridEmptyTemplateContext
    /// </summary>
    public class WebGridEmptyTemplateContextDescriptionMetadata
    {
        /// <summary>
        /// Built lazily on first Register and then reused for every context.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<String, String>();
                FillMetadata(_metadata);
            }

            // Repeated registration on the same context returns early; the constructor and
            // metadata are still registered again by Register.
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
		    // The TypeScript name drops the Web prefix of the description type name.
		    metadata["__qualifiedNameTS"] = "String:GridEmptyTemplateContext";
		    metadata["__packageNameWC"] = "String:grids";
		    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		    metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		    // These two flags match the private static fields on the description class.
		    metadata["__marshalByValue"] = "Boolean";
		    metadata["__skipSuffix"] = "Boolean";
        }
        
        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // This type has no dependencies, so nothing else is registered first.
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor(
                "WebGridEmptyTemplateContext",
                () => (new WebGridEmptyTemplateContextDescription())
            );
            context.Register("WebGridEmptyTemplateContext", _metadata);
        }
    }
}
