/*
 * Describes the detail of a grid row event: a Row holding a WebRowTypeDescription and an untyped
 * Event object, on top of WebBaseEventArgsDetailDescription. Each setter stores the value and
 * reports the property name through MarkDirty.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridRowEventArgsDetail.</summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridRowEventArgsDetailDescription : WebBaseEventArgsDetailDescription {
        
        private WebRowTypeDescription _row;
        
        /// <summary>
        /// Typed object, so any value is accepted; the metadata tags it Unknown rather than naming
        /// a type.
        /// </summary>
        private object _event;
        
        /// <summary>
        /// Overrides the base class's Type with the name this class is registered under.
        /// </summary>
        public override string Type {
            get {
                return "WebGridRowEventArgsDetail";
            }
        }
        
        public WebGridRowEventArgsDetailDescription() {
        }
        
        /// <summary>The row.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("row")]
        public WebRowTypeDescription Row {
            get {
                return this._row;
            }
            set {
                this._row = value;
                this.MarkDirty("Row");
            }
        }
        
        /// <summary>The event.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("event")]
        public object Event {
            get {
                return this._event;
            }
            set {
                this._event = value;
                // The setter does no type check on the stored object.
                this.MarkDirty("Event");
            }
        }
        
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        
        /// <summary>
        /// Matches the qualified name payload in the metadata, GridRowEventArgsDetail.
        /// </summary>
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridRowEventArgsDetail";
    }
}
