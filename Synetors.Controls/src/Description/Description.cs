using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Base class for all description objects. 
    /// </summary>
    [DontObfuscate, DontHide]
    [SwiftExposedToObjC]
    public class Description
    {
        private bool _isDescriptionModified = false;

        /// <summary>
        /// Returns a value indicating whether any of the properties
        /// of the this description instance have been modified.
        /// </summary>
        /// <returns>True if any of the properties of this description
        /// instance have been modified; otherwise, False.
        /// </returns>
        public bool IsDescriptionModified()
        {
            return _isDescriptionModified;
        }

        /// <summary>
        /// Clears the modified flag.
        /// </summary>
        public void ClearIsDescriptionModified()
        {
            _isDescriptionModified = false;
        }

        private Dictionary<string, bool> _isDirty = new Dictionary<string, bool>();
        private List<string> _keyOrder = new List<string>();

        /// <summary>
        /// An unmodified description still yields one key, "Type", so the result is never empty.
        /// </summary>
        internal string[] GetDirtyKeysInOrder()
        {
            // For an untouched instance this returns ["Type"]; "Type" is always first in the
            // order.
            if( _keyOrder.Count == 0 )
                _keyOrder.Add( "Type" );
            return _keyOrder.ToArray();
        }

        /// <summary>
        /// Mark property dirty
        /// </summary>
        /// <param name="propertyName"></param>
        protected void MarkDirty(string propertyName)
        {
            _isDescriptionModified = true;

            // Only the first change of a property appends it to the order; setting Name twice
            // gives ["Type", "Name"], not a duplicate.
            if (!_isDirty.ContainsKey(propertyName))
            {
                if (_keyOrder.Count == 0)
                    _keyOrder.Add("Type");
                _keyOrder.Add(propertyName);
            }

            // Entries are only ever set to true and no member shown removes them, so
            // ClearIsDescriptionModified resets the overall flag but leaves per-property dirty
            // state and order intact.
            _isDirty[propertyName] = true;
        }

        /// <summary>
        /// Returns true if property IsDirty
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public bool IsDirty(string propertyName)
        {
            return _isDirty.ContainsKey(propertyName) && _isDirty[propertyName];
        }

        private string _name;

        /// <summary>
        /// The unique identifier of this object.
        /// </summary>
        public string Name
        {
            get { return _name; }
            // Any assignment marks the property dirty, even one that stores the current value or
            // null.
            set { _name = value; MarkDirty("Name"); }
        }
    }

    /// <summary>
    /// Contains information that identifies an object provided by the owning platform.
    /// </summary>
    [DontObfuscate]
    public class EmbeddedRefDescription : Description
    {
        /// <summary>
        /// The type of this object.
        /// </summary>
        public virtual string Type { get { return "EmbeddedRef"; } }

        private string _refType;
        
        /// <summary>
        /// The type of the referenced item.
        /// </summary>
        public string RefType
        {
            get { return _refType; }
            set { _refType = value; MarkDirty("RefType"); }
        }

        private string _value;

        /// <summary>
        /// The value of the reference.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; MarkDirty("Value"); }
        }
    }
}
