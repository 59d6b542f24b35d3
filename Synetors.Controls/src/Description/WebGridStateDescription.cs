/*
 * Describes the grid state directive. It adds a StateParsedRef string to the base directive, and
 * the metadata tags that string as an event reference for stateParsed.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridState.</summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridStateDescription : WebGridStateBaseDirectiveDescription {
        
        /// <summary>
        /// Backs StateParsedRef; the field name differs from the property, but MarkDirty receives
        /// the property name.
        /// </summary>
        private string _stateParsed;
        
        /// <summary>
        /// Overrides the base directive's WebGridStateBaseDirective so that this type reports
        /// WebGridState.
        /// </summary>
        public override string Type {
            get {
                return "WebGridState";
            }
        }
        
        public WebGridStateDescription() {
        }
        
        /// <summary>Triggered after the directive&apos;s value is successfully parsed.</summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("stateParsedRef")]
        public string StateParsedRef {
            get {
                return this._stateParsed;
            }
            set {
                this._stateParsed = value;
                this.MarkDirty("StateParsedRef");
            }
        }
    }
}
