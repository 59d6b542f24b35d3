/*
 * Describes the detail payload of a grid toolbar export event: the grid, the exporter, the
 * exporter options and a Cancel flag. It derives from WebBaseEventArgsDetailDescription and
 * overrides Type with the key its metadata class registers under. Each setter stores the value and
 * then passes its own property name to MarkDirty. Those names match the metadata keys Grid,
 * Exporter, Options and Cancel, so renaming a property means changing its metadata key as well.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarExportEventArgsDetailDescription : WebBaseEventArgsDetailDescription 
    {
        /// <summary>
        /// Because this is an override, code holding the base detail type also gets this key.
        /// </summary>
        public override string Type 
        {
            get 
            {
                return "WebGridToolbarExportEventArgsDetail";
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridToolbarExportEventArgsDetail";
        public WebGridToolbarExportEventArgsDetailDescription() : base () 
        {
        }
        
        private WebGridBaseDirectiveDescription _grid;

        [System.Runtime.CompilerServices.ClientNameAttribute("grid")]
        public WebGridBaseDirectiveDescription Grid 
        {
            get 
            {
                return this._grid;
            }
            set 
            {
                this._grid = value;
                this.MarkDirty("Grid");
            }
        }
        
        private WebBaseExporterDescription _exporter;

        [System.Runtime.CompilerServices.ClientNameAttribute("exporter")]
        public WebBaseExporterDescription Exporter 
        {
            get 
            {
                return this._exporter;
            }
            set 
            {
                this._exporter = value;
                this.MarkDirty("Exporter");
            }
        }
        
        private WebExporterOptionsBaseDescription _options;

        [System.Runtime.CompilerServices.ClientNameAttribute("options")]
        public WebExporterOptionsBaseDescription Options 
        {
            get 
            {
                return this._options;
            }
            set 
            {
                this._options = value;
                this.MarkDirty("Options");
            }
        }
        
        /// <summary>
        /// Holds false, the default for a bool field, until Cancel is assigned.
        /// </summary>
        private bool _cancel;

        [System.Runtime.CompilerServices.ClientNameAttribute("cancel")]
        public bool Cancel 
        {
            get 
            {
                return this._cancel;
            }
            set 
            {
                // The setter does not compare old and new values, so assigning false when the flag
                // is already false still calls MarkDirty.
                this._cancel = value;
                this.MarkDirty("Cancel");
            }
        }
    }
}
