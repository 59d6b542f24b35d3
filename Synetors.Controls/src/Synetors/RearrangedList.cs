/*
 * Presents a read-only, reordered view of another list. Position i returns inner[indexes[i]], so
 * Count is the index list's length, and an inner item may appear several times or not at all. Both
 * lists are held by reference, so changes to either show through. Example: inner [a, b, c] with
 * indexes [2, 0] reads as [c, a].
 */
using System;
using System.Collections.Generic;

namespace Synetors
{
    public class RearrangedList<T> : IList<T>
    {
        private IList<T> _inner;
        private IList<int> _indexes;

        public RearrangedList(IList<T> inner, IList<int> indexes)
        {
            this._inner = inner;
            this._indexes = indexes;
        }
        /// <summary>
        /// Looks up the item's first position in inner, then where that position sits among the
        /// indexes. It returns -1 if the item is absent or that position is unmapped, and later
        /// duplicates in inner are never considered.
        /// </summary>
        public int IndexOf(T item)
        {
            var index = this._inner.IndexOf(item);
            if (index == -1)
            {
                return -1;
            }
            return this._indexes.IndexOf(index);
        }

        public void Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public T this[int index]
        {
            get { return this._inner[this._indexes[index]]; }
            set { }
        }

        public void Add(T item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Empties the shared index list itself and leaves inner untouched.
        /// </summary>
        public void Clear()
        {
            this._indexes.Clear();
        }

        public bool Contains(T item)
        {
            foreach (var index in this._indexes)
            {
                if (EqualityComparer<T>.Default.Equals(this._inner[index], item))
                {
                    return true;
                }
            }
            return false;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public int Count
        {
            get { return this._indexes.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.CatchesAllAttribute]
        public IEnumerator<T> GetEnumerator()
        {
            foreach (var index in this._indexes)
            {
                yield return this._inner[index];
            }
        }

        [System.Runtime.CompilerServices.JSEmitIgnoreAttribute]
        [System.Runtime.CompilerServices.CatchesAllAttribute]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (var index in this._indexes)
            {
                yield return this._inner[index];
            }
        }
    }
}
