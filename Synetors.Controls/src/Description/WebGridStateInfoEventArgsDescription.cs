/*
 * Describes grid state event arguments by a Detail property that holds the full state snapshot as
 * a WebGridStateInfoDetailDescription, and reports changes through MarkDirty.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridStateInfoEventArgs.</summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridStateInfoEventArgsDescription : Description {
        
        private WebGridStateInfoDetailDescription _detail;
        
        /// <summary>
        /// Returns WebGridStateInfoEventArgs, which the metadata class uses as the factory and
        /// registration key.
        /// </summary>
        public virtual string Type {
            get {
                return "WebGridStateInfoEventArgs";
            }
        }
        
        public WebGridStateInfoEventArgsDescription() {
        }
        
        /// <summary>The grid state detail.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public WebGridStateInfoDetailDescription Detail {
            get {
                return this._detail;
            }
            set {
                this._detail = value;
                // Reports Detail, the same key the metadata fills for this property.
                this.MarkDirty("Detail");
            }
        }
        
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        
        /// <summary>
        /// Equals the metadata's qualified name payload, GridStateInfoEventArgs.
        /// </summary>
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridStateInfoEventArgs";
    }
}
