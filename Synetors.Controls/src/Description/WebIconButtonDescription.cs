/*
 * Holds the icon-button settings as plain fields behind properties. Each setter stores the value
 * and then calls MarkDirty with the property's name. There is no equality check, so assigning the
 * same value again is still recorded. ClientName supplies each property's lower-camel name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebIconButtonDescription : WebButtonBaseDescription
    {
        private string _iconName;
        private string _collection;
        private bool _mirrored;
        private string _variant;

        /// <summary>
        /// Must match the "WebIconButton" key that WebIconButtonDescriptionMetadata.Register uses
        /// for this type's factory and table.
        /// </summary>
        public override string Type => "WebIconButton";

        public WebIconButtonDescription()
        {
        }

        [ClientName("iconName")]
        public string IconName 
        {
            get 
            { 
                return _iconName;
            }
            set
            {
                _iconName = value;
                MarkDirty(nameof(IconName));
            }
        }
        
        [ClientName("collection")]
        public string Collection 
        {
            get 
            { 
                return _collection;
            }
            set
            {
                _collection = value;
                MarkDirty(nameof(Collection));
            }
        }
        
        [ClientName("mirrored")]
        public bool Mirrored 
        {
            get 
            { 
                return _mirrored;
            }
            set
            {
                _mirrored = value;
                MarkDirty(nameof(Mirrored));
            }
        }

        /// <summary>
        /// A free string; the allowed names (Contained, Flat, Outlined) are listed only in the
        /// metadata and are not checked here.
        /// </summary>
        [ClientName("variant")]
        public string Variant 
        {
            get 
            { 
                return _variant;
            }
            set
            {
                _variant = value;
                MarkDirty(nameof(Variant));
            }
        }

    }
}
