/*
 * Implements a dictionary that remembers the order in which keys were first added. Values live in
 * _inner, _keysInOrder records the order, and _keys mirrors the order list as a hash set so
 * membership tests avoid scanning it. Each add, remove and clear updates all three together. The
 * generic and non-generic enumerators and Keys follow insertion order, while Values, CopyTo and
 * the pair Contains go straight to _inner. The nested enumerator backs IDictionary enumeration
 * with a snapshot of the keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    internal class DictionaryDataItem<[NonNullableTypeParamAttribute] TKey, [NonNullableTypeParamAttribute] TValue> :
        IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable, IDictionary, ICollection
    {
        #region inner classes
        /// <summary>
        /// Copies the key order when created but reads each value live through the dictionary, so a
        /// key removed afterwards makes Value and Current throw KeyNotFoundException.
        /// </summary>
        private class DictionaryDateItemEnumarator<T2, T3> : IDictionaryEnumerator, IEnumerator
        {
            #region fields
            private List<T2> _keys;
            private DictionaryDataItem<T2, T3> _d;
            #endregion

            #region constructor
            public DictionaryDateItemEnumarator(DictionaryDataItem<T2, T3> d)
            {
                _d = d;
                _keys = new List<T2>(d._keysInOrder);
            }
            #endregion

            #region index
            /// <summary>
            /// -1 means before the first key; Key, Value and Current throw until MoveNext has
            /// returned true.
            /// </summary>
            private int index = -1;
            #endregion

            #region Current
            public object Current
            {
                get 
                {
                    ValidateIndex();
                    return new DictionaryEntry(this.Key, this.Value);
                }
            }
            #endregion

            #region Entry
            public DictionaryEntry Entry
            {
                get 
                {
                    return (DictionaryEntry)this.Current;
                }
            }
            #endregion

            #region Key
            public object Key
            {
                get
                {
                    ValidateIndex();
                    return _keys[index];
                }
            }
            #endregion

            #region Value
            public object Value
            {
                get
                {
                    ValidateIndex();
                    return _d[_keys[index]];
                }
            }
            #endregion

            #region MoveNext
            /// <summary>
            /// With three keys, index goes 0, 1, 2; the fourth call returns false and leaves index
            /// at 2. With no keys, the first call returns false.
            /// </summary>
            public bool MoveNext()
            {
                if (index < _keys.Count - 1)
                {
                    index++;
                    return true;
                }
                return false;
            }
            #endregion

            #region privates
            private void ValidateIndex()
            {
                if (index < 0 || index >= _keys.Count)
                {
                    throw new InvalidOperationException("Enumerator is before or after the collection.");
                }
            }
            #endregion

            #region Reset
            public void Reset()
            {
                index = -1;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Always holds the same keys as _keysInOrder.
        /// </summary>
        private HashSet<TKey> _keys;
        private List<TKey> _keysInOrder;
        private Dictionary<TKey, TValue> _inner;
        private object _syncRoot = new object();


        #region constructor
        public DictionaryDataItem()
        {
            _inner = new Dictionary<TKey, TValue>();
            _keys = new HashSet<TKey>();
            _keysInOrder = new List<TKey>();
        }
        #endregion

        public TValue this[TKey key]
        {
            get
            {
                // Throws KeyNotFoundException for a missing key, as Dictionary does.
                return _inner[key];
            }
            // Only a key not seen before is appended to the order, so overwriting keeps its place:
            // setting a, then b, then a again leaves the order a, b.
            set
            {
                if (!_keys.Contains(key))
                {
                    _keys.Add(key);
                    _keysInOrder.Add(key);
                }
                _inner[key] = value;
            }
        }

        #region IsReadOnly
        public bool IsReadOnly
        {
            get { return false; }
        }
        #endregion

        #region this
        /// <summary>
        /// Casts the object key and value to TKey and TValue, so mismatched types throw
        /// InvalidCastException.
        /// </summary>
        object IDictionary.this[object key]
        {
            get
            {
                return this[(TKey)key];
            }
            set
            {
                this[(TKey)key] = (TValue)value;
            }
        }
        #endregion

        #region IsSynchronized
        public bool IsSynchronized
        {
            get { return false; }
        }
        #endregion

        #region SyncRoot
        public object SyncRoot
        {
            get { return _syncRoot; }
        }
        #endregion

        #region Count
        public int Count
        {
            get { return _inner.Count; }
        }
        #endregion

        #region Keys
        /// <summary>
        /// Returns the internal ordered list itself, so it is live and in insertion order.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get { return _keysInOrder; }
        }
        #endregion

        #region Values
        /// <summary>
        /// Comes from _inner, whose order is not tied to _keysInOrder, so Values need not line up
        /// with Keys.
        /// </summary>
        public ICollection<TValue> Values
        {
            get { return _inner.Values; }
        }
        #endregion

        #region Keys
        ICollection IDictionary.Keys
        {
            get { return _keysInOrder; }
        }
        #endregion

        #region Values
        ICollection IDictionary.Values
        {
            get { return _inner.Values; }
        }
        #endregion

        #region CopyTo
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            ((ICollection)this._inner).CopyTo(array, arrayIndex);
        }
        #endregion

        #region Add
        /// <summary>
        /// A duplicate key skips the order update and then makes _inner.Add throw
        /// ArgumentException, so the key keeps its first position.
        /// </summary>
        void IDictionary.Add(object key, object value)
        {
            if (!_keys.Contains((TKey)key))
            {
                _keys.Add((TKey)key);
                _keysInOrder.Add((TKey)key);
            }
            _inner.Add((TKey)key, (TValue)value);
        }
        #endregion

        #region Add
        /// <summary>
        /// Unlike the indexer, adding an existing key throws instead of replacing the value.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            if (!_keys.Contains(key))
            {
                _keys.Add(key);
                _keysInOrder.Add(key);
            }
            _inner.Add(key, value);
        }
        #endregion

        #region Clear
        /// <summary>
        /// Clears all three stores together so they stay in step.
        /// </summary>
        public void Clear()
        {
            _keys.Clear();
            _keysInOrder.Clear();
            _inner.Clear();
        }
        #endregion

        #region Contains
        /// <summary>
        /// Matches both key and value, using the value type's default equality.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_inner).Contains(item);
        }
        #endregion

        #region Contains
        /// <summary>
        /// Tests only the key, not a key-value pair.
        /// </summary>
        bool IDictionary.Contains(object item)
        {
            return ((IDictionary<TKey, TValue>)_inner).ContainsKey((TKey)item);
        }
        #endregion

        #region ContainsKey
        public bool ContainsKey(TKey key)
        {
            return _inner.ContainsKey(key);
        }
        #endregion

        #region CopyTo
        /// <summary>
        /// Copies in _inner's order, not insertion order.
        /// </summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_inner).CopyTo(array, arrayIndex);
        }
        #endregion

        #region GetEnumerator
        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return new DictionaryDataItem<TKey, TValue>.DictionaryDateItemEnumarator<TKey, TValue>(this);
        }
        #endregion

        #region Remove
        void IDictionary.Remove(object key)
        {
            this.Remove((TKey)key);
        }
        #endregion


        #region GetEnumerator
        /// <summary>
        /// Iterates the live list by position with no version check, so changes made during
        /// iteration show up in later steps instead of throwing.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            for (int i = 0; i < _keysInOrder.Count; i++)
            {
                TKey key = _keysInOrder[i];
                TValue value = this[key];
                yield return new KeyValuePair<TKey,TValue>(key, value);
            }
        }
        #endregion

        #region Remove
        /// <summary>
        /// List.Remove scans the order list, so removal costs time in proportion to the key count.
        /// Returns false when the key was absent.
        /// </summary>
        public bool Remove(TKey key)
        {
            if (_keys.Contains(key))
            {
                _keys.Remove(key);
                _keysInOrder.Remove(key);
            }
            return _inner.Remove(key);
        }
        #endregion

        #region Remove
        /// <summary>
        /// Removes only when both key and value match; the order lists change only after _inner
        /// accepts the removal.
        /// </summary>
        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            if (!((ICollection<KeyValuePair<TKey, TValue>>)_inner).Remove(item))
            {
                return false;
            }
            if (_keys.Contains(item.Key))
            {
                _keys.Remove(item.Key);
                _keysInOrder.Remove(item.Key);
            }
            return true;
        }
        #endregion

        #region IsFixedSize
        public bool IsFixedSize
        {
            get { return false; }
        }
        #endregion

        #region TryGetValue
        public bool TryGetValue(TKey key, out TValue value)
        {
            return _inner.TryGetValue(key, out value);
        }
        #endregion

        #region GetEnumerator
        /// <summary>
        /// Yields boxed KeyValuePair items, whereas the IDictionary enumerator yields
        /// DictionaryEntry items.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < _keysInOrder.Count; i++)
            {
                TKey key = _keysInOrder[i];
                TValue value = this[key];
                yield return new KeyValuePair<TKey, TValue>(key, value);
            }
        }
        #endregion

        #region Add
        /// <summary>
        /// As with Add(key, value), a duplicate key throws from _inner without touching the order.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            if (!_keys.Contains(item.Key))
            {
                _keys.Add(item.Key);
                _keysInOrder.Add(item.Key);
            }
            ((ICollection<KeyValuePair<TKey, TValue>>)_inner).Add(item);
        }
        #endregion

    }
}
