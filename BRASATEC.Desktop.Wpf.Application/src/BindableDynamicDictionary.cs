using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    // Simple class that wraps a Dictionary with knowledge of how to notify of changes to its properties.  We can bind to this dynamically, but we have to know the property names before hand.
    public class BindableDynamicDictionary : DynamicObject, INotifyPropertyChanged
    {
        private Dictionary<string, object> _data = new Dictionary<string, object>();
        private bool _selected;

        // Default constructor already does all that is needed
        public BindableDynamicDictionary()
        {

        }

        // Constructor that takes in a specific dictionary as the data.
        public BindableDynamicDictionary(IDictionary<string, object> data)
        {
            // The incoming dictionary is copied, so later edits to the caller's dictionary are not
            // seen here; a null argument throws.
            _data = new Dictionary<string, object>(data);
        }



        public BindableDynamicDictionary Clone()
        {
            BindableDynamicDictionary rv = new BindableDynamicDictionary();
            // Values go through the indexer and are shared, not deep-copied; each set raises
            // notifications, but the new instance has no subscribers yet.
            foreach (KeyValuePair<string, object> kvp in _data)
            {
                rv[kvp.Key] = kvp.Value;
            }
            rv.Selected = Selected;
            return rv;
        }

        /// <summary>
        /// True when every value is blank as EmptyCopy leaves it: false, null or an empty string.
        /// </summary>
        public bool IsEmpty()
        {
            return _data.Values.All(v => v == null || (v is bool b && !b) || (v is string s && s.Length == 0));
        }

        public BindableDynamicDictionary EmptyCopy()
        {
            BindableDynamicDictionary rv = new BindableDynamicDictionary();
            foreach (KeyValuePair<string, object> kvp in _data)
            {
                // Keys are kept and values blanked: bools become false, everything else (numbers,
                // null, objects) becomes an empty string.
                if (kvp.Value is bool)
                {
                    rv[kvp.Key] = false;
                }
                else
                {
                    rv[kvp.Key] = string.Empty;
                }
            }
            rv.Selected = Selected;
            return rv;
        }

        private event DictionaryValueChangedEventHandler _valuechanged;

        public event DictionaryValueChangedEventHandler ValueChanged
        {
            add
            {
                // A delegate already subscribed is not added again, so subscribing it twice still
                // fires once and one removal detaches it.
                if ((_valuechanged == null) || (!_valuechanged.GetInvocationList().Contains(value)))
                {
                    _valuechanged += value;
                }
            }
            remove
            {
                _valuechanged -= value;
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }

            set
            {
                _selected = value;
                RaisePropertyChanged(nameof(Selected));
            }
        }

        // Override the TryGetMember and TrySetMember to extract the inner value.
        // This allows binding directly to the object instead of the contained data.



        // This indexer allows setting values in the dictionary via indexing
        public object this[string key]
        {
            get
            {
                // A missing key and a stored null both read as null.
                if (_data.ContainsKey(key))
                    return _data[key];
                else
                    return null;
            }
            set
            {
                // A new key reports a null OldValue.
                object oldvalue = null;
                if (_data.ContainsKey(key))
                {
                    oldvalue = _data[key];
                }
                _data[key] = value;

                // Notifications fire on every assignment, even when the new value equals the old
                // one.
                RaisePropertyChanged(key);
                _valuechanged?.Invoke(this, DictionaryValueChangedEventArgs.Create(key, oldvalue, _data[key]));
            }
        }

        // Helper methods
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Returns false for a missing key, so dynamic access fails where the indexer would
            // return null.
            return _data.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            object oldvalue = null;
            if (_data.ContainsKey(binder.Name))
            {
                oldvalue = _data[binder.Name];
            }
            _data[binder.Name] = value;
            RaisePropertyChanged(binder.Name);
            _valuechanged?.Invoke(this, DictionaryValueChangedEventArgs.Create(binder.Name, oldvalue, _data[binder.Name]));

            // Always succeeds: assigning an unknown member name creates a new key.
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _data.Keys;
        }

        public bool ContainsKey(string key)
        {
            return _data.ContainsKey(key);
        }

        /// <summary>
        /// Removing a key raises neither PropertyChanged nor ValueChanged.
        /// </summary>
        public void RemoveKey(string key)
        {
            _data.Remove(key);
        }

        /// <summary>
        /// A missing oldkey leaves the content as is. If newkey already exists, whichever entry is
        /// enumerated later wins. No notifications are raised.
        /// </summary>
        public void ChangeKey(string oldkey, string newkey)
        {
            Dictionary<string, object> newdict = new Dictionary<string, object>();
            foreach (string key in _data.Keys)
            {
                if (key == oldkey)
                {
                    newdict[newkey] = _data[key];
                }
                else
                {
                    newdict[key] = _data[key];
                }
            }
            _data = newdict;
        }

        /// <summary>
        /// Returns the inner dictionary itself, so writes through it skip notifications, and
        /// ChangeKey later replaces it, leaving that reference stale.
        /// </summary>
        public static implicit operator Dictionary<string, object>(BindableDynamicDictionary bdd)
        {
            return bdd._data;
        }

        #region INotifyPropertyChanged

        // Here is the INotifyPropertyChnaged implementation.  More efficient would be to implement INotifyPropertyChanging as well, which requires an EntityBase class with Notify().
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name when no name is passed.
        /// </summary>
        public void RaisePropertyChanged([CallerMemberName]string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
        #endregion
    }
}
