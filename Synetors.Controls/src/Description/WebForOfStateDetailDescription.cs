/*
 * Describes the for-of state detail carried in the Detail of WebForOfStateEventArgs. It has the
 * same StartIndex and ChunkSize doubles as WebForOfState but derives straight from Description.
 * Its metadata class copies no base entries and has no type dependencies. EnsureMetadata therefore
 * only builds the shared dictionary once and marks it in the context, after which Register records
 * the factory and the dictionary under WebForOfStateDetail.
 */
namespace Synetors.Controls.Description
{
    using global::System.Runtime.CompilerServices;

    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebForOfStateDetailDescription : Description
    {
        private double _startIndex;
        private double _chunkSize;
        /// <summary>
        /// Virtual so that a subclass can report its own name; the value matches the registration
        /// key used below.
        /// </summary>
        public virtual string Type {
            get
            {
                return "WebForOfStateDetail"; 
            }
        }
        [ClientName("startIndex")]
        public double StartIndex
        {
            get 
            {
                return this._startIndex;
            }
            set 
            {
                this._startIndex = value;
                // The dirty name StartIndex is the same string as the metadata key for this
                // property, and ChunkSize follows the same rule.
                this.MarkDirty("StartIndex");
            }
        }
        [ClientName("chunkSize")]
        public double ChunkSize
        {
            get 
            {
                return this._chunkSize;
            }
            set 
            {
                this._chunkSize = value;
                this.MarkDirty("ChunkSize");
            }
        }
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;
    
        /// <summary>
        /// The alias drops the Web prefix and matches the name given in __qualifiedNameTS.
        /// </summary>
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ForOfStateDetail";
    }


    
        public class WebForOfStateDetailDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
    
            private static void EnsureMetadata(TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
    
                if (context.HasMetadata(_metadata)) 
                {
                    return;
                }
    
                context.MarkSeen(_metadata);
            }
            
            /// <summary>
            /// Nothing is inherited here: unlike WebForOfState, this dictionary starts empty, and
            /// every entry, including __marshalByValue, comes from the assignments below.
            /// </summary>
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                metadata["__qualifiedNameTS"] = "String:ForOfStateDetail";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                metadata["__marshalByValue"] = "Boolean";
    
                metadata["__skipSuffix"] = "Boolean";
                metadata["StartIndex"] = "Number:double";
                metadata["ChunkSize"] = "Number:double";
            }

            public static void Register(TypeDescriptionContext context)
            {
                EnsureMetadata(context);
           
                // The factory lambda creates a new description each time the context invokes it.
                context.RegisterDescriptionConstructor("WebForOfStateDetail", ()=> new Synetors.Controls.Description.WebForOfStateDetailDescription());
                context.Register("WebForOfStateDetail", _metadata);
            }
        }
}
