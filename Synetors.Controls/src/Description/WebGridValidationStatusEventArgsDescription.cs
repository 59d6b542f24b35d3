/*
 * Holds the description of a grid validation status event argument object, whose only data is a
 * Detail description. Type returns the key its metadata class registers under. Setting Detail
 * stores the value and then passes "Detail", the matching metadata key, to MarkDirty.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridValidationStatusEventArgsDescription : Synetors.Controls.Description.Description 
    {
        public virtual string Type 
        {
            get 
            {
                return "WebGridValidationStatusEventArgs";
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridValidationStatusEventArgs";
        public WebGridValidationStatusEventArgsDescription() : base () 
        {
        }
        
        private WebGridValidationStatusEventArgsDetailDescription _detail;

        [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public WebGridValidationStatusEventArgsDetailDescription Detail 
        {
            get 
            {
                return this._detail;
            }
            set 
            {
                this._detail = value;
                // Called on every assignment, including one that sets the same reference again.
                this.MarkDirty("Detail");
            }
        }
    }
}
