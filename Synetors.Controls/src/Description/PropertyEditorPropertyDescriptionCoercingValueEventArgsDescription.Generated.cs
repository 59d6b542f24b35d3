/*
 * Holds the event data for a value being coerced in a property editor property description, as a
 * settable description with a plain value, one complex object description and an array of them.
 * Each setter stores the new value and then calls MarkDirty with the property's C# name, so the
 * base Description records every assignment. The ClientName attributes pair each property with a
 * camel-case name.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PropertyEditorPropertyDescriptionCoercingValueEventArgsDescription : Description
    {
        /// <summary>
        /// Typed as object, so any value can be held; the metadata class lists it as Unknown.
        /// </summary>
        private object _value;
        private PropertyEditorDescriptionObjectDescription _complexValue;
        private PropertyEditorDescriptionObjectDescription[] _complexValues;

        public PropertyEditorPropertyDescriptionCoercingValueEventArgsDescription()
        {}
    
        /// <summary>
        /// Returns the same fixed string that the matching metadata class uses as its registration
        /// key.
        /// </summary>
        public virtual string Type
        {
            get { return "PropertyEditorPropertyDescriptionCoercingValueEventArgs"; }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("value")]
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The field is written before MarkDirty is called, and there is no equality check,
                // so assigning the current value again still marks it dirty.
                _value = value;
                this.MarkDirty("Value");
            }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("complexValue")]
        public PropertyEditorDescriptionObjectDescription ComplexValue
        {
            get
            {
                return _complexValue;
            }
            set
            {
                _complexValue = value;
                this.MarkDirty("ComplexValue");
            }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("complexValues")]
        public PropertyEditorDescriptionObjectDescription[] ComplexValues
        {
            get
            {
                return _complexValues;
            }
            set
            {
                _complexValues = value;
                this.MarkDirty("ComplexValues");
            }
        }
    }
}
