/*
 * Describes one group-by key: a FieldName string and a Value of any type. Each setter stores the
 * value and then passes its property name to MarkDirty.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.DontHideAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGroupByKeyDescription : Synetors.Controls.Description.Description 
    {
        public virtual string Type 
        {
            get 
            {
                return "WebGroupByKey";
            }
        }
        public WebGroupByKeyDescription() : base () 
        {
        }
        
        private string _fieldName;

        [System.Runtime.CompilerServices.ClientNameAttribute("fieldName")]
        public string FieldName 
        {
            get 
            {
                return this._fieldName;
            }
            set 
            {
                this._fieldName = value;
                this.MarkDirty("FieldName");
            }
        }
        
        /// <summary>
        /// Typed as object, so any value, including null or a boxed number, is stored as given; the
        /// metadata tags it "Unknown".
        /// </summary>
        private object _value;

        [System.Runtime.CompilerServices.ClientNameAttribute("value")]
        public object Value 
        {
            get 
            {
                return this._value;
            }
            set 
            {
                this._value = value;
                this.MarkDirty("Value");
            }
        }
    }
}
