/*
 * Describes the grid state base directive by a single Options property holding a
 * WebGridStateOptionsDescription; WebGridStateDescription extends it. It declares no
 * __marshalByValue flag, and its metadata has no such entry.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridStateBaseDirective.</summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridStateBaseDirectiveDescription : Description {
        
        private WebGridStateOptionsDescription _options;
        
        /// <summary>
        /// Virtual so that WebGridStateDescription can report WebGridState instead.
        /// </summary>
        public virtual string Type {
            get {
                return "WebGridStateBaseDirective";
            }
        }
        
        public WebGridStateBaseDirectiveDescription() {
        }
        
        /// <summary>The options.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("options")]
        public WebGridStateOptionsDescription Options {
            get {
                return this._options;
            }
            set {
                this._options = value;
                // The name must match the Options key filled by the metadata class.
                this.MarkDirty("Options");
            }
        }
    }
}
