/*
 * Carries the event data for a target property update in a property editor property description:
 * two reference strings and a property path. Each setter stores the value and then calls MarkDirty
 * with the C# property name, so the base Description records every assignment, including one that
 * repeats the current value. The ClientName attributes give each property a camel-case name.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgsDescription : Description
    {
        /// <summary>
        /// All three fields stay null until they are set.
        /// </summary>
        private string _targetRef;
        private string _valueRef;
        private string _propertyPath;

        public PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgsDescription()
        {}
    
        /// <summary>
        /// A fixed string equal to the key that the metadata class registers under.
        /// </summary>
        public virtual string Type
        {
            get { return "PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgs"; }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("targetRef")]
        public string TargetRef
        {
            get
            {
                return _targetRef;
            }
            set
            {
                _targetRef = value;
                this.MarkDirty("TargetRef");
            }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("valueRef")]
        public string ValueRef
        {
            get
            {
                return _valueRef;
            }
            set
            {
                _valueRef = value;
                this.MarkDirty("ValueRef");
            }
        }
    
        [global::System.Runtime.CompilerServices.ClientNameAttribute("propertyPath")]
        public string PropertyPath
        {
            get
            {
                return _propertyPath;
            }
            set
            {
                _propertyPath = value;
                this.MarkDirty("PropertyPath");
            }
        }
    }
}
