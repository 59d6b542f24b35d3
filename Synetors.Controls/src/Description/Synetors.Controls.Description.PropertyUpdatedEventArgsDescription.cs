/*
 * Describes property-update event arguments as three strings: the property name and references for
 * the old and new values. The class derives from Description directly with a virtual Type. Each
 * setter stores its value and passes the C# property name, not the camelCase client name, to
 * MarkDirty.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PropertyUpdatedEventArgsDescription : Description
    {
        /// <summary>
        /// All three start null, and each can be set independently of the others.
        /// </summary>
        private string _propertyName = null;
        /// <summary>
        /// These hold reference strings, not the values themselves; the metadata types both as
        /// "DataRef".
        /// </summary>
        private string _oldValueRef = null;
        private string _newValueRef = null;

        public virtual string Type
        {
            get
            {
                return "PropertyUpdatedEventArgs";
            }
        }

        public PropertyUpdatedEventArgsDescription()
        {
        }

        [ClientNameAttribute("propertyName")]
        public string PropertyName
        {
            get
            {
                return _propertyName;
            }
            set
            {
                _propertyName = value;

                MarkDirty("PropertyName");
            }
        }

        [ClientNameAttribute("oldValueRef")]
        public string OldValueRef
        {
            get
            {
                return _oldValueRef;
            }
            set
            {
                _oldValueRef = value;

                MarkDirty("OldValueRef");
            }
        }

        [ClientNameAttribute("newValueRef")]
        public string NewValueRef
        {
            get
            {
                return _newValueRef;
            }
            set
            {
                _newValueRef = value;

                MarkDirty("NewValueRef");
            }
        }
    }
}
