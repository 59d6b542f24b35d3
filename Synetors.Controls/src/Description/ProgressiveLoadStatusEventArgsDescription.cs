namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Used to describe 'ProgressiveLoadStatusEventArgs'.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class ProgressiveLoadStatusEventArgsDescription : global::Synetors.Controls.Description.Description{
        
        private int _currentStatus;
        
        /// <summary>
        /// Gets the 'type' associated with this description instance.'
        /// </summary>
        public virtual string Type {
            // This must equal the key used in ProgressiveLoadStatusEventArgsDescriptionMetadata.
            get {
                return "ProgressiveLoadStatusEventArgs";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressiveLoadStatusEventArgsDescription"/> class.
        /// </summary>
        public ProgressiveLoadStatusEventArgsDescription() {
        }
        
        /// <summary>
        /// The status is a plain int with no range check, and the metadata declares it as
        /// Number:int.
        /// </summary>
        [ClientNameAttribute("currentStatus")]
        public int CurrentStatus {
            get {
                return _currentStatus;
            }
            set {
                _currentStatus = value; 
                MarkDirty("CurrentStatus");
            }
        }
    }
}
