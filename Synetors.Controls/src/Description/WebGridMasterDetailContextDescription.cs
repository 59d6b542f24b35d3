// WebGridMasterDetailContextDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{       
    /// <summary>
    /// Used to serialize metadata for WebGridMasterDetailContextDescription
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridMasterDetailContextDescription : Description
    {
        /// <summary>
        /// Untyped value described as "Unknown" in the metadata; it stays null until set.
        /// </summary>
        private object _implicit = null;
        /// <summary>
        /// new double() yields 0.0, so Index starts at zero.
        /// </summary>
        private double _index = new double();

        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
		public virtual String Type
		{
			// This name keys the factory and the metadata registration below.
			get { return "WebGridMasterDetailContext"; }
		}

        /// <summary>
        /// Create instance of WebGridMasterDetailContextDescription using default 
        /// constructor.
        /// </summary>
		public WebGridMasterDetailContextDescription() 
        {
        }

        /// <summary>
        /// "implicit" is the client-side name of this untyped property.
        /// </summary>
        [ClientName("implicit")]
        public object Implicit
        {
            get
            {
                return _implicit;
            }
            set
            {
                _implicit = value;
                // The change is recorded under "Implicit", the same string as its metadata key.
                MarkDirty("Implicit");
            }
        }

        /// <summary>
        /// "index" is the client-side name. Its value is a double.
        /// </summary>
        [ClientName("index")]
        public double Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                // The new value is stored first, then the change is recorded under the name
                // "Index".
                MarkDirty("Index");
            }
        }

        /// <summary>
        /// The alias matches the qualified name written by FillMetadata.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridMasterDetailContext";
    }
        
    /// <summary>
    /// A class is responsible for loading the metadata for WebGridMasterDetailContext
    /// </summary>
    public class WebGridMasterDetailContextDescriptionMetadata
    {
        /// <summary>
        /// Filled once and then handed, as the same object, to every context.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<String, String>();
                FillMetadata(_metadata);
            }

            // Nothing follows the mark step, because neither property references another exported
            // type.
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
		    metadata["__qualifiedNameTS"] = "String:GridMasterDetailContext";
		    metadata["__packageNameWC"] = "String:grids";
		    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		    metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		    metadata["__marshalByValue"] = "Boolean";
		    metadata["__skipSuffix"] = "Boolean";
		    // Implicit is left untyped, matching its object field.
		    metadata["Implicit"] = "Unknown";
		    // "Number:double" matches the double type of the Index field.
		    metadata["Index"] = "Number:double";
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Guarantees _metadata is filled before it is passed to context.Register.
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor(
                "WebGridMasterDetailContext",
                () => (new WebGridMasterDetailContextDescription())
            );
            // Registers the metadata under the same name as the factory above.
            context.Register("WebGridMasterDetailContext", _metadata);
        }
    }
}
