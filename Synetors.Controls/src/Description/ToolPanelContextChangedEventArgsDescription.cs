namespace Synetors.Controls.Description
{
    using System;
    using System.Windows;

    /// <summary>
    /// Description of the arguments of a context change: the key that changed and references to its
    /// old and new values.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class ToolPanelContextChangedEventArgsDescription : Description
    
    {
        private System.String _contextKey;
        
        private System.String _oldValueRef;
        
        private System.String _newValueRef;
        
        
		/// <summary>
		/// gets the type name for this object
		/// </summary>
        public virtual string Type 
        { 
            get 
            { 
                return "ToolPanelContextChangedEventArgs"; 
            } 
        }
        
        /// <summary>
        /// Key of the context value that changed.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("contextKey")]
        public System.String ContextKey
        {
            get
            {
                return this._contextKey;
            }
            set
            {
                this._contextKey = value;
                // Records that ContextKey changed, so this property counts as set on the
                // description.
                this.MarkDirty("ContextKey");
            }
        }
        
        /// <summary>
        /// Evaluate to get the old value of the context before the change.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("oldValueRef")]
        public System.String OldValueRef
        {
            get
            {
                return this._oldValueRef;
            }
            set
            {
                this._oldValueRef = value;
                // The value is a data reference that is evaluated later, not the old value itself.
                this.MarkDirty("OldValueRef");
            }
        }
        
        /// <summary>
        /// Evaluate to get the new value of the context after the change.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("newValueRef")]
        public System.String NewValueRef
        {
            get
            {
                return this._newValueRef;
            }
            set
            {
                this._newValueRef = value;
                // The value is a data reference that is evaluated later, not the new value itself.
                this.MarkDirty("NewValueRef");
            }
        }
    }
}
