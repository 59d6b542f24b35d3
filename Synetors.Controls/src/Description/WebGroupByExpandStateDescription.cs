/*
 * Describes a group-by expand state as an Expanded flag and a Hierarchy array of group-by key
 * descriptions. Each setter stores the value and passes its property name to MarkDirty.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGroupByExpandStateDescription : Synetors.Controls.Description.Description 
    {
        public virtual string Type 
        {
            get 
            {
                return "WebGroupByExpandState";
            }
        }
        public WebGroupByExpandStateDescription() : base () 
        {
        }
        
        private bool _expanded;

        [System.Runtime.CompilerServices.ClientNameAttribute("expanded")]
        public bool Expanded 
        {
            get 
            {
                return this._expanded;
            }
            set 
            {
                this._expanded = value;
                this.MarkDirty("Expanded");
            }
        }
        
        /// <summary>
        /// The setter keeps the array reference it is given; writing to an element of that array
        /// does not go through the setter, so MarkDirty is not called.
        /// </summary>
        private WebGroupByKeyDescription[] _hierarchy;

        [System.Runtime.CompilerServices.ClientNameAttribute("hierarchy")]
        public WebGroupByKeyDescription[] Hierarchy 
        {
            get 
            {
                return this._hierarchy;
            }
            set 
            {
                this._hierarchy = value;
                this.MarkDirty("Hierarchy");
            }
        }
    }
}
