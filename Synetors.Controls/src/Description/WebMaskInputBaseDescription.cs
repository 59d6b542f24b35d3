/*
 * Holds the settings shared by mask inputs as a description whose Type is "WebMaskInputBase": a
 * read-only flag, a mask and a prompt. Each setter stores the value in its backing field and then
 * calls MarkDirty with the property's own name. That name is the same string used as the
 * property's key in WebMaskInputBaseDescriptionMetadata, so the two have to change together.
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
    public abstract partial class WebMaskInputBaseDescription : WebInputBaseDescription
    {
        private bool _readOnly;
        private string _mask;
        private string _prompt;
        [DontObfuscate]
        public override string Type { get { return "WebMaskInputBase"; } }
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
                // MarkDirty runs after the field is written, even when the new value equals the
                // old one, because nothing compares them.
                MarkDirty("ReadOnly");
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
    }
}
