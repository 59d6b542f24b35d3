/*
 * Describes a grid paginator template context by one Implicit property holding a
 * WebGridBaseDirectiveDescription, and reports each change through MarkDirty.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridPaginatorTemplateContext.</summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridPaginatorTemplateContextDescription : Description {
        
        private WebGridBaseDirectiveDescription _implicit;
        
        /// <summary>
        /// Virtual, and returns the same name the metadata class uses for its factory and
        /// registration.
        /// </summary>
        public virtual string Type {
            get {
                return "WebGridPaginatorTemplateContext";
            }
        }
        
        public WebGridPaginatorTemplateContextDescription() {
        }
        
        /// <summary>The implicit.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("implicit")]
        public WebGridBaseDirectiveDescription Implicit {
            get {
                return this._implicit;
            }
            set {
                this._implicit = value;
                // The name passed here equals the Implicit key in the metadata dictionary, so
                // rename both together.
                this.MarkDirty("Implicit");
            }
        }
        
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        
        /// <summary>
        /// Matches the __qualifiedNameTS payload in the metadata: the type name without its Web
        /// prefix.
        /// </summary>
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridPaginatorTemplateContext";
    }
}
