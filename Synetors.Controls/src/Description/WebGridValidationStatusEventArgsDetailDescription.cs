/*
 * Describes the detail of a grid validation status event: a Status string and the Owner grid
 * directive. Type returns the registration key of the matching metadata class. Each setter stores
 * the value and then passes its property name, which matches its metadata key, to MarkDirty.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridValidationStatusEventArgsDetailDescription : Synetors.Controls.Description.Description 
    {
        public virtual string Type 
        {
            get 
            {
                return "WebGridValidationStatusEventArgsDetail";
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridValidationStatusEventArgsDetail";
        public WebGridValidationStatusEventArgsDetailDescription() : base () 
        {
        }
        
        /// <summary>
        /// Any string is stored; the names VALID and INVALID appear only in the metadata, not as a
        /// check here.
        /// </summary>
        private string _status;

        [System.Runtime.CompilerServices.ClientNameAttribute("status")]
        public string Status 
        {
            get 
            {
                return this._status;
            }
            set 
            {
                this._status = value;
                this.MarkDirty("Status");
            }
        }
        
        /// <summary>
        /// Typed as the grid base directive description; its metadata is registered by this type's
        /// metadata class.
        /// </summary>
        private WebGridBaseDirectiveDescription _owner;

        [System.Runtime.CompilerServices.ClientNameAttribute("owner")]
        public WebGridBaseDirectiveDescription Owner 
        {
            get 
            {
                return this._owner;
            }
            set 
            {
                this._owner = value;
                this.MarkDirty("Owner");
            }
        }
    }
}
