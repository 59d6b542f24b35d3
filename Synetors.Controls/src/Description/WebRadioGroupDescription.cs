/*
 * Describes a radio group as a set of tracked string properties. Each setter stores the value in
 * its backing field and then calls MarkDirty with the property's own name. That name matches the
 * key WebRadioGroupDescriptionMetadata uses for the property, and the ClientName attributes give
 * the camel-case name paired with it.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Description;
    
    
    [DontObfuscate()]
    [DontHide()]
    public class WebRadioGroupDescription : Synetors.Controls.Description.Description
    {
        
        /* Type 'RadioGroup' */
        public virtual string Type
        { 
            get
            {
                // This is the same string as the key under which WebRadioGroupDescriptionMetadata
                // registers this type's constructor and metadata.
                return "WebRadioGroup";
            }
        }
        
        private string _alignment;
        private string _defaultValue;
        private string _value;
        /// <summary>
        /// Backs ChangeRef. The field name differs from the property name, but the dirty key is
        /// still "ChangeRef".
        /// </summary>
        private string _change;
        public WebRadioGroupDescription()
        {
        }
        
        [ClientName("alignment")]
        public string Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                // There is no equality check, so assigning the current value again still marks
                // Alignment dirty.
                _alignment = value;
                this.MarkDirty("Alignment");
            }
        }
        
        [ClientName("defaultValue")]
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
                this.MarkDirty("DefaultValue");
            }
        }
        
        [ClientName("value")]
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                this.MarkDirty("Value");
            }
        }
        
        /* Event 'ChangeRef' */
        [NativeProperty()]
        [ClientName("changeRef")]
        public string ChangeRef
        {
            get
            {
                return _change;
            }
            set
            {
                _change = value;
                this.MarkDirty("ChangeRef");
            }
        }
    }
}
