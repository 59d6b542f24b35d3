/*
 * Describes a primary-key value as two arrays, Key of strings and Value of objects. Each setter
 * stores the array and passes its property name to MarkDirty. The class derives from Description
 * directly, so Type is declared virtual here rather than overridden.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PrimaryKeyValueDescription : Description
    {
        /// <summary>
        /// Both arrays start null. The setters keep the caller's array reference, so changing
        /// elements later shows through the getters but makes no MarkDirty call.
        /// </summary>
        private string[] _key = null;
        private object[] _value = null;

        public virtual string Type
        {
            get
            {
                return "PrimaryKeyValue";
            }
        }

        public PrimaryKeyValueDescription()
        {
        }

        [ClientNameAttribute("key")]
        public string[] Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;

                MarkDirty("Key");
            }
        }

        [ClientNameAttribute("value")]
        public object[] Value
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

        /// <summary>
        /// Static, so one value is shared by all instances. The metadata table lists this name as
        /// "Boolean", and the alias below equals the Type string.
        /// </summary>
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "PrimaryKeyValue";
    }
}
