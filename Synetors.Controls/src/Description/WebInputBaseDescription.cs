/*
 * An abstract base holding the settings shared by input controls: state flags, texts, a default
 * value and three event-reference strings. Each setter stores its field and then calls MarkDirty
 * with the property's name, without comparing it to the old value, so every assignment is
 * recorded. Being abstract, it cannot be constructed directly; its metadata class registers a
 * table for it but no factory.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public abstract class WebInputBaseDescription : Description
    {
        private bool _outlined;
        private string _placeholder;
        private string _label;
        private bool _disabled;
        private bool _required;
        /// <summary>
        /// Typed as object; the metadata records it as Unknown, and no conversion or check is done
        /// here.
        /// </summary>
        private object _defaultValue;
        private bool _invalid;
        /// <summary>
        /// The backing fields for the three event references drop the Ref suffix that their
        /// properties and client names carry.
        /// </summary>
        private string _inputOcurred;
        private string _focus;
        private string _blur;

        /// <summary>
        /// Virtual so derived inputs report their own key; "WebInputBase" is the key this type's
        /// metadata table is registered under.
        /// </summary>
        public virtual string Type => "WebInputBase";

        public WebInputBaseDescription()
        {
        }

        [ClientName("outlined")]
        public bool Outlined 
        {
            get 
            { 
                return _outlined;
            }
            set
            {
                _outlined = value;
                MarkDirty(nameof(Outlined));
            }
        }
        
        [ClientName("placeholder")]
        public string Placeholder 
        {
            get 
            { 
                return _placeholder;
            }
            set
            {
                _placeholder = value;
                MarkDirty(nameof(Placeholder));
            }
        }
        
        [ClientName("label")]
        public string Label 
        {
            get 
            { 
                return _label;
            }
            set
            {
                _label = value;
                MarkDirty(nameof(Label));
            }
        }
        
        [ClientName("disabled")]
        public bool Disabled 
        {
            get 
            { 
                return _disabled;
            }
            set
            {
                _disabled = value;
                MarkDirty(nameof(Disabled));
            }
        }
        
        [ClientName("required")]
        public bool Required 
        {
            get 
            { 
                return _required;
            }
            set
            {
                _required = value;
                MarkDirty(nameof(Required));
            }
        }
        
        /// <summary>
        /// Null is stored and marked dirty like any other value.
        /// </summary>
        [ClientName("defaultValue")]
        public object DefaultValue 
        {
            get 
            { 
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
                MarkDirty(nameof(DefaultValue));
            }
        }
        
        [ClientName("invalid")]
        public bool Invalid 
        {
            get 
            { 
                return _invalid;
            }
            set
            {
                _invalid = value;
                MarkDirty(nameof(Invalid));
            }
        }
        
        /// <summary>
        /// Holds a reference string, not a handler; the metadata types it as an event reference
        /// whose arguments are ComponentValueChangedEventArgs.
        /// </summary>
        [NativeProperty]
        [ClientName("inputOcurredRef")]
        public string InputOcurredRef 
        {
            get 
            { 
                return _inputOcurred;
            }
            set
            {
                _inputOcurred = value;
                MarkDirty(nameof(InputOcurredRef));
            }
        }
        
        /// <summary>
        /// Like BlurRef, the metadata types this as an event reference with VoidEventArgs
        /// arguments.
        /// </summary>
        [NativeProperty]
        [ClientName("focusRef")]
        public string FocusRef 
        {
            get 
            { 
                return _focus;
            }
            set
            {
                _focus = value;
                MarkDirty(nameof(FocusRef));
            }
        }
        
        [NativeProperty]
        [ClientName("blurRef")]
        public string BlurRef 
        {
            get 
            { 
                return _blur;
            }
            set
            {
                _blur = value;
                MarkDirty(nameof(BlurRef));
            }
        }
    }
}
