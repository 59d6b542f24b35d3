/*
 * Describes grid row event arguments by one Detail property holding a
 * WebGridRowEventArgsDetailDescription. The setter stores the value and then reports Detail
 * through MarkDirty.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridRowEventArgs.</summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridRowEventArgsDescription : Description {
        
        private WebGridRowEventArgsDetailDescription _detail;
        
        /// <summary>
        /// Returns WebGridRowEventArgs, the name under which the metadata class registers this
        /// type's factory.
        /// </summary>
        public virtual string Type {
            get {
                return "WebGridRowEventArgs";
            }
        }
        
        public WebGridRowEventArgsDescription() {
        }
        
        /// <summary>The detail.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public WebGridRowEventArgsDetailDescription Detail {
            get {
                return this._detail;
            }
            set {
                this._detail = value;
                // Stores the reference as given, so a null Detail is accepted and is still marked
                // dirty.
                this.MarkDirty("Detail");
            }
        }
        
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        
        /// <summary>
        /// Equals the __qualifiedNameTS payload in the metadata, GridRowEventArgs, which is the
        /// type name without Web.
        /// </summary>
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridRowEventArgs";
    }
}
