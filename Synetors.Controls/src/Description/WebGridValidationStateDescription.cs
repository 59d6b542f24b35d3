/*
 * Describes a grid validation state as two client-named properties: a Status string and an Errors
 * description. Each setter stores the value and passes the property name to MarkDirty. Unlike the
 * event argument descriptions, it declares no marshal-by-value fields.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridValidationStateDescription : Synetors.Controls.Description.Description 
    {
        public virtual string Type 
        {
            get 
            {
                return "WebGridValidationState";
            }
        }
        public WebGridValidationStateDescription() : base () 
        {
        }
        
        /// <summary>
        /// No check is made here: the metadata gives VALID and INVALID as the names for Status, but
        /// any string, including null, is stored.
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
        
        private WebValidationErrorsDescription _errors;

        [System.Runtime.CompilerServices.ClientNameAttribute("errors")]
        public WebValidationErrorsDescription Errors 
        {
            get 
            {
                return this._errors;
            }
            set 
            {
                this._errors = value;
                this.MarkDirty("Errors");
            }
        }
    }
}
