using System.Runtime.CompilerServices;
using System;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: Provides arguments for the DataBindingEventHandler.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataBindingEventArgsDescription : Description {
        /// <summary>
        /// Both fields hold data references as strings, not the resolved value or the row object.
        /// </summary>
        private string _resolvedValueRef;
        private string _rowObjectRef;

        /// <summary>
        /// Type name for description and assoiciation of legacy properties with presentation.
        /// </summary>
        public virtual string Type {
            get {
                // Virtual rather than override because this class derives directly from
                // Description; the name must match the registration key.
                return "DataBindingEventArgs";
            }
        }

        /// <summary>
        /// Creates an instance of the DataBindingEventArgsDescription class.
        /// </summary>
        public DataBindingEventArgsDescription() {
        }

        /// <summary>
        /// Gets or sets the ResolvedValue.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("resolvedValueRef")]
        public string ResolvedValueRef {
            get {
                return this._resolvedValueRef;
            }
            set {
                this._resolvedValueRef = value;
                // The dirty key keeps the "Ref" suffix to match the metadata key.
                this.MarkDirty("ResolvedValueRef");
            }
        }

        /// <summary>
        /// Gets or sets the RowObject.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowObjectRef")]
        public string RowObjectRef {
            get {
                return this._rowObjectRef;
            }
            set {
                this._rowObjectRef = value;
                this.MarkDirty("RowObjectRef");
            }
        }
    }
}
