namespace Synetors.Olap.Xmla
{
    using System.Collections.Generic;
    using System.Collections;

    /// <summary>
    /// XmlaPropertyCollection holds all the query properties from a method request.
    /// </summary>
    public class XmlaPropertiesCollection : IList<XmlaQueryProperty>, IList
    {
        /// <summary>
        /// The dictionary gives lookup by name while the list keeps insertion order; every change
        /// must update both so they hold the same items.
        /// </summary>
        private IDictionary<string, XmlaQueryProperty> _internalDictionary;
        /// <summary>
        /// This map is created but never filled or read by the methods shown.
        /// </summary>
        private IDictionary<string, int> _itemsMap;
        private IList<XmlaQueryProperty> _items;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaPropertiesCollection"/> class.
        /// </summary>
        public XmlaPropertiesCollection()
        {
            this._internalDictionary = new Dictionary<string, XmlaQueryProperty>();
            this._itemsMap = new Dictionary<string, int>();
            this._items = new List<XmlaQueryProperty>();
        }

        /// <summary>
        /// Retrieves the value of the property with the given name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>        
        public bool TryGetValue(string name, out XmlaQueryProperty value)
        {
            return this._internalDictionary.TryGetValue(name, out value);
        }

        /// <summary>
        /// Determines whether the specified name is contained.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        /// 	<c>true</c> if the specified name contains; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string name)
        {
            return this._internalDictionary.ContainsKey(name);
        }

        #region IList Members 


        
        /// <summary>
        /// Searches for the specified item in this collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public int IndexOf(XmlaQueryProperty item)
        {
            return this._items.IndexOf(item);
        }

        /// <summary>
        /// Inserts the specified item at the given index to the collection.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public void Insert(int index, XmlaQueryProperty item)
        {
            // The dictionary is updated first, so a duplicate or null name throws before the list
            // changes and both stay in step.
            this._internalDictionary.Add(item.PropertyName, item);
            this._items.Insert(index, item);
        }
                
        /// <summary>
        /// Removes the item located at the given position.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            // A negative index is not checked here and makes the list indexer throw; an index at
            // or past Count is silently ignored.
            if (index < this._items.Count)
            {
                var item = this._items[index];
                if (this._internalDictionary.Remove(item.PropertyName))
                {
                    this._items.RemoveAt(index);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="Synetors.Olap.Xmla.XmlaQueryProperty"/> at the specified index.
        /// </summary>
        public XmlaQueryProperty this[int index]
        {
            get
            {
                return this._items[index];
            }
            set
            {
                var oldItem = this._items[index];
                this._internalDictionary.Remove(oldItem.PropertyName);

                // If the new name already belongs to another item, Add throws after the old name
                // has been removed, which leaves the dictionary without it.
                this._internalDictionary.Add(value.PropertyName, value);
                this._items[index] = value;
            }
        }
        #endregion

        #region ICollection Members

        /// <summary>
        /// Adds the specified item to the end of the collection.
        /// </summary>
        public void Add(XmlaQueryProperty item)
        {
            // Names must be unique: a duplicate throws from the dictionary before the list
            // changes.
            this._internalDictionary.Add(item.PropertyName, item);
            this._items.Add(item);
        }

        /// <summary>
        /// Clears all items.
        /// </summary>
        public void Clear()
        {
            this._items.Clear();
            this._internalDictionary.Clear();
        }

        /// <summary>
        /// Determines whether the specified item is contained.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// 	<c>true</c> if the specified item contains; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(XmlaQueryProperty item)
        {
            // This matches by reference against the list, unlike Contains(string), which matches
            // by name.
            return this._items.Contains(item);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(XmlaQueryProperty[] array, int arrayIndex)
        {
            this._items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns the count of items.
        /// </summary>
        public int Count
        {
            get { return this._items.Count; }
        }

        /// <summary>
        /// Return the read only status.
        /// </summary>
        public bool IsReadOnly
        {
            get { return this._items.IsReadOnly; }
        }

        /// <summary>
        /// Removes the specific item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool Remove(XmlaQueryProperty item)
        {
            // The list removal runs first and short-circuits, so an item not in the list leaves
            // the dictionary untouched.
            return (this._items.Remove(item) && this._internalDictionary.Remove(item.PropertyName));
        }

        #endregion

        #region IEnumerable<XmlaQueryProperty> Members

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<XmlaQueryProperty> GetEnumerator()
        {
            return this._items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IList<XmlaQueryProperty>)this).GetEnumerator();
        }

        #endregion

        #region IList Members

        int IList.Add(object value)
        {
            this.Add((XmlaQueryProperty)value);
            // Add always appends, so the new item's index is Count minus one, for example 2 after
            // the third item.
            return this.Count - 1;
        }

        void IList.Clear()
        {
            this.Clear();
        }

        bool IList.Contains(object value)
        {
            return this.Contains((XmlaQueryProperty)value);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf((XmlaQueryProperty)value);
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, (XmlaQueryProperty)value);
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return this.IsReadOnly; }
        }

        void IList.Remove(object value)
        {
            this.Remove((XmlaQueryProperty)value);
        }

        void IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        object IList.this[int index]
        {
            get
            {
                return this._items[index];
            }
            set
            {
                this[index] = (XmlaQueryProperty)value;
            }
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(System.Array array, int index)
        {
            ((ICollection)this._items).CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return this.Count; }
        }

        bool ICollection.IsSynchronized
        {
            get { return ((ICollection)this._items).IsSynchronized; }
        }

        object ICollection.SyncRoot
        {
            get { return ((ICollection)this._items).SyncRoot; }
        }

        #endregion
    }
}
