/*
 * Holds the description of a grid toolbar export event argument object, whose only data is a
 * Detail description. Type returns the key under which the matching metadata class registers the
 * constructor and the metadata table, so the two must be changed together. Setting Detail stores
 * the value and then passes "Detail", the property's metadata key, to the inherited MarkDirty.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarExportEventArgsDescription : Synetors.Controls.Description.Description 
    {
        public virtual string Type 
        {
            get 
            {
                return "WebGridToolbarExportEventArgs";
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridToolbarExportEventArgs";
        public WebGridToolbarExportEventArgsDescription() : base () 
        {
        }
        
        private WebGridToolbarExportEventArgsDetailDescription _detail;

        [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public WebGridToolbarExportEventArgsDetailDescription Detail 
        {
            get 
            {
                return this._detail;
            }
            set 
            {
                this._detail = value;
                // Called after the field is assigned, and called on every set, even when the new
                // value equals the old one.
                this.MarkDirty("Detail");
            }
        }
    }
}
