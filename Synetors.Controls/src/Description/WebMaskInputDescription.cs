/*
 * Describes a concrete mask input with Type "WebMaskInput": a value mode, a value, a mask, a
 * prompt, a read-only flag and a reference to a change event. It derives from
 * WebInputBaseDescription, not from WebMaskInputBaseDescription, so Mask, Prompt and ReadOnly are
 * declared again here. Every setter writes its field and then passes the property name to
 * MarkDirty. Those names match the keys in WebMaskInputDescriptionMetadata.
 */
using Synetors.Controls.Inputs.Serialization;
using Synetors.Clients.Framework.Serialization;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public partial class WebMaskInputDescription : WebInputBaseDescription
    {
        /// <summary>
        /// Kept as a plain string; the metadata lists Raw and WithFormatting as its names.
        /// </summary>
        private string _valueMode;
        private string _value;
        private string _mask;
        private string _prompt;
        private bool _readOnly;
        /// <summary>
        /// Backs ChangeRef, whose MarkDirty name is "ChangeRef" rather than the field's name.
        /// </summary>
        private string _change;
        [DontObfuscate]
        public override string Type { get { return "WebMaskInput"; } }
        [ClientName("valueMode")]
        public string ValueMode 
        {
            get 
            { 
                return _valueMode;
            }
            set
            {
                _valueMode = value;
                MarkDirty("ValueMode");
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
                MarkDirty("Value");
            }
        }
        [ClientName("mask")]
        public string Mask 
        {
            get 
            { 
                return _mask;
            }
            set
            {
                _mask = value;
                MarkDirty("Mask");
            }
        }
        [ClientName("prompt")]
        public string Prompt 
        {
            get 
            { 
                return _prompt;
            }
            set
            {
                _prompt = value;
                MarkDirty("Prompt");
            }
        }
        [ClientName("readOnly")]
        public bool ReadOnly 
        {
            get 
            { 
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                MarkDirty("ReadOnly");
            }
        }
        /// <summary>
        /// Holds a string reference to a change handler, not a delegate; the metadata types it as
        /// an EventRef whose arguments are ComponentValueChangedEventArgs.
        /// </summary>
        [NativeProperty]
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
                MarkDirty("ChangeRef");
            }
        }
    }
}
