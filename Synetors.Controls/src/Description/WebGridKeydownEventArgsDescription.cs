// WebGridKeydownEventArgsDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{       
    /// <summary>
    /// Used to serialize metadata for WebGridKeydownEventArgsDescription
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridKeydownEventArgsDescription : Description
    {
        /// <summary>
        /// Remains null until the Detail setter stores a value.
        /// </summary>
        private WebGridKeydownEventArgsDetailDescription _detail = null;

        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
		public virtual String Type
		{
			// This name keys both the factory and the metadata registered below.
			get { return "WebGridKeydownEventArgs"; }
		}

        /// <summary>
        /// Create instance of WebGridKeydownEventArgsDescription using default 
        /// constructor.
        /// </summary>
		public WebGridKeydownEventArgsDescription() 
        {
        }

        /// <summary>
        /// "detail" is the client-side property name. The C# side and the metadata use "Detail".
        /// </summary>
        [ClientName("detail")]
        public WebGridKeydownEventArgsDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                _detail = value;
                // The dirty marker uses the same string as the "Detail" metadata key.
                MarkDirty("Detail");
            }
        }

        /// <summary>
        /// The alias is "GridKeydownEventArgs", the __qualifiedNameTS value without "String:".
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridKeydownEventArgs";
    }
        
    /// <summary>
    /// A class is responsible for loading the metadata for WebGridKeydownEventArgs
    /// </summary>
    public class WebGridKeydownEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Shared static dictionary, filled once and then passed to every context.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<String, String>();
                FillMetadata(_metadata);
            }

            // The early return for a known dictionary also skips registering the detail type
            // again.
            if (context.HasMetadata(_metadata))
                return;
            else
                context.MarkSeen(_metadata);


                        // Registers the keydown detail type, whose Register first registers the
                        // base event-detail metadata.
                        WebGridKeydownEventArgsDetailDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Fills the metadata
        /// </summary>
        internal static void FillMetadata(Dictionary<String,String> metadata)
        {
		    metadata["__qualifiedNameTS"] = "String:GridKeydownEventArgs";
		    metadata["__packageNameWC"] = "String:grids";
		    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		    metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		    metadata["__marshalByValue"] = "Boolean";
		    metadata["__skipSuffix"] = "Boolean";
		    // Links Detail to the exported WebGridKeydownEventArgsDetail type.
		    metadata["Detail"] = "ExportedType:WebGridKeydownEventArgsDetail";
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Fills _metadata if needed and pulls in the detail type. It must come before the
            // Register call that passes _metadata.
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor(
                "WebGridKeydownEventArgs",
                () => (new WebGridKeydownEventArgsDescription())
            );
            context.Register("WebGridKeydownEventArgs", _metadata);
        }
    }
}
