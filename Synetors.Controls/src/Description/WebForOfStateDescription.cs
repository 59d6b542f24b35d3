/*
 * Describes the for-of state, which is a start index and a chunk size, both held as doubles and
 * reported as changed through MarkDirty. It derives from WebBaseEventArgsDescription. Its metadata
 * class starts from that base's entries, adds the keys for this type, and registers under
 * WebForOfState after the base type is registered. WebForOfDataChangingEventArgsDetail refers to
 * this type through its State entry.
 */
namespace Synetors.Controls.Description
{
    using global::System.Runtime.CompilerServices;

    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebForOfStateDescription : Synetors.Controls.Description.WebBaseEventArgsDescription
    {
        /// <summary>
        /// Both values are doubles, matching the Number:double entries in the metadata, so
        /// fractional or negative values are stored exactly as given.
        /// </summary>
        private double _startIndex;
        private double _chunkSize;
        public override string Type {
            get
            {
                return "WebForOfState"; 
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
        /// The alias ForOfState is also the name given in __qualifiedNameTS.
        /// </summary>
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ForOfState";
    }


    
        public class WebForOfStateDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
    
            /// <summary>
            /// No type dependencies follow the mark, since both properties are plain numbers.
            /// </summary>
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
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                //Base Type Type Name
                Synetors.Controls.Description.WebBaseEventArgsDescriptionMetadata.FillMetadata(metadata);
    
                // The base entries are already in the dictionary here, so this key and the ones
                // that follow override any the base set.
                metadata["__qualifiedNameTS"] = "String:ForOfState";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                // This type's metadata sets the __isPlainObject flag at the point where the
                // event-argument types here set __marshalByValue.
                metadata["__isPlainObject"] = "Boolean";
    
                metadata["__skipSuffix"] = "Boolean";
                metadata["StartIndex"] = "Number:double";
                metadata["ChunkSize"] = "Number:double";
            }

            public static void Register(TypeDescriptionContext context)
            {
                // Registering the base first means the context receives WebBaseEventArgs before
                // WebForOfState.
                Synetors.Controls.Description.WebBaseEventArgsDescriptionMetadata.Register(context);
                EnsureMetadata(context);
           
                context.RegisterDescriptionConstructor("WebForOfState", ()=> new Synetors.Controls.Description.WebForOfStateDescription());
                context.Register("WebForOfState", _metadata);
            }
        }
}
