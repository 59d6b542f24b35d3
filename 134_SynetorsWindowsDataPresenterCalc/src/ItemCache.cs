/*
 * Keeps a lazily filled map from key objects to items, making each item on first request through a
 * supplied factory and reusing it after that. GetItem(TKey) checks the dictionary first. On a miss
 * with allocate set, it calls the creator, stores a non-null result, and then runs the optional
 * initializer once on that new item. GetItem(string) searches only items already cached, matching
 * on the text the optional name retriever returns. Enumeration yields the keys, not the items.
 */
namespace Synetors.Windows.DataPresenter.Calculations
{
    using System.Collections.Generic;

    internal class ItemCache<TKey, TItem> : System.Collections.Generic.IEnumerable<TKey> where TItem : class where TKey : class
    {
        #region private data members
        /// <summary>
        /// Holds only items whose creator returned non-null; keys are matched by TKey's own Equals
        /// and GetHashCode.
        /// </summary>
        Dictionary<TKey, TItem> _references;
        System.Func<TKey, TItem> _referenceCreator;
        DataPresenterReference _rootRef;
        System.Func<TItem, string> _nameRetriever;
        System.Action<TItem> _referenceInitializer;
        #endregion private data members

        #region ctor
        internal ItemCache(
            DataPresenterReference rootRef,
            System.Func<TKey, TItem> referenceCreator,
            System.Action<TItem> referenceInitializer = null,
            System.Func<TItem, string> nameRetriever = null
            )
        {
            Synetors.CoreUtilities.ValidateNotNull(rootRef);
            Synetors.CoreUtilities.ValidateNotNull(referenceCreator);
            _rootRef = rootRef;
            _referenceCreator = referenceCreator;
            _referenceInitializer = referenceInitializer;
            _nameRetriever = nameRetriever;
            _references = new Dictionary<TKey, TItem>();
        }
        #endregion // ctor

        #region Methods

        #region GetItem

        // will use the keytype's GetHashCode in the dictionary
        internal TItem GetItem(TKey item, bool allocate = true)
        {
            TItem r;
            // A miss with allocate false returns null, since TItem is a class, and nothing is
            // cached.
            if (false == _references.TryGetValue(item, out r) && allocate)
            {
                r = _referenceCreator(item);
                // A null result is not stored, so a later call for the same key runs the creator
                // again.
                if (r != null)
                {
                    _references[item] = r;
                    // The initializer runs after the item is in the dictionary, so code it
                    // triggers that looks up the same key finds this item.
                    if (_referenceInitializer != null)
                        _referenceInitializer(r);
                }
            }

            return r;
        }

        // name is for when looking for items via name (matching against the name retriever func)
        internal TItem GetItem(string name)
        {
            if (_nameRetriever != null)
            {
                // This is a linear scan that returns the first match in dictionary order; without
                // a name retriever it always returns null.
                foreach (KeyValuePair<TKey, TItem> pair in _references)
                {
                    if (RefParser.AreStringsEqual(_nameRetriever(pair.Value), name, true))
                    {
                        return pair.Value;
                    }
                }
            }
            return null;
        }
        #endregion //GetItem

        #region Remove
        internal void Remove(TKey item)
        {
            // Removing an absent key does nothing; the next allocating GetItem for that key builds
            // a fresh item.
            _references.Remove(item);
        }
        #endregion //Remove

        #endregion // Methods

        #region IEnumerable<TKey> Members

        public System.Collections.Generic.IEnumerator<TKey> GetEnumerator()
        {
            return _references.Keys.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
