/*
 * Holds icon settings: a name, a collection and a mirrored flag. Each setter stores its field and
 * then calls MarkDirty with the property's name, without comparing it to the old value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebIconDescription : Description
    {
        private string _iconName;
        private string _collection;
        private bool _mirrored;

        /// <summary>
        /// Must equal "WebIcon", the key WebIconDescriptionMetadata uses for this type's factory
        /// and table; it is virtual, so subclasses can report their own key.
        /// </summary>
        public virtual string Type => "WebIcon";

        public WebIconDescription()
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

    }
}
