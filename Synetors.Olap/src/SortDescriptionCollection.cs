/*
 * Keeps an ordered list of tuple and sort-direction pairs in which every tuple has the same number
 * of members. The first insert into an empty list sets that member count, and each later insert
 * must match it. Lookup, removal and the tuple indexer find an entry by comparing member unique
 * names position by position. Inserts do not check for duplicates, so several entries can match
 * one tuple; each lookup acts only on the first.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Data;
using System.Collections.ObjectModel;

#endregion

namespace Synetors.Olap
{
    /// <summary>
    /// An ordered collection of Tuples together with a corresponding SortDirection enum.
    /// </summary>
    public class SortDescriptionCollection : Collection<KeyValuePair<ITuple, SortDirection>> 
    {
        /// <summary>
        /// The member count every tuple must have. It is reset only by the next insert into an
        /// empty list, so it keeps its old value after the last entry is removed.
        /// </summary>
        int _membersCount;

        #region Overridden Methods

        /// <summary>
        /// Overrides the <see cref="M:System.Collections.ObjectModel.Collection`1.InsertItem(System.Int32,`0)"/> method.
        /// Inserts the item at the specified <paramref name="index"/>.
        /// </summary>
        protected override void InsertItem(int index, KeyValuePair<ITuple, SortDirection> item)
        {
            // Removing every entry brings Count back to zero, so the next insert sets a new member
            // count.
            if (this.Count == 0)
            {
                // If no items exist, we need to initialize the _membersCount to whatever is the item's member count
                _membersCount = item.Key.Members.Count;
            }
            else
            {
                // Otherwise, we need to make sure they match.
                if (this._membersCount != item.Key.Members.Count)
                {
                    // For example, once a two-member tuple is stored, inserting a three-member
                    // tuple throws here and leaves the list unchanged.
                    throw new ArgumentException("The count of the members for all tuples should be the same.", "item");
                }
            }

            // Only reached when the count check passes, so the list never holds tuples of mixed
            // lengths.
            base.InsertItem(index, item);
        }

        #endregion Overridden Methods


        #region Public Methods

        /// <summary>
        /// Determines whether an entry with the corresponding <paramref name="tuple"/> exists.
        /// </summary>
        public bool Contains(ITuple tuple)
        {
            // The count check comes first so the member loop below cannot index past the end of
            // the given tuple. On an empty, never-filled list the count is zero, so a zero-member
            // tuple gets past this check and the empty loop returns false.
            if (tuple == null ||
                tuple.Members.Count != _membersCount)
            {
                return false;
            }

            foreach (KeyValuePair<ITuple, SortDirection> item in this)
            {
                ITuple listedTuple = item.Key;

                bool matches = true;
                for (int i = 0; i < listedTuple.Members.Count; i++)
                {
                    IMember listedMember = listedTuple.Members[i];

                    // Unique names are compared with the string != operator, which is ordinal and
                    // case-sensitive. For example, ([A],[B]) against a stored ([A],[C]) fails at
                    // position 1.
                    if (listedMember.UniqueName != tuple.Members[i].UniqueName)
                    {
                        matches = false;
                        break;
                    }
                }
                if (matches)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes an entry that has this tuple (if it exists) and returns true if successful. 
        /// </summary>
        public bool Remove(ITuple tuple)
        {
            if (tuple == null ||
                tuple.Members.Count != _membersCount)
            {
                return false;
            }

            // Walks by index rather than foreach, because RemoveAt changes the list while it is
            // being enumerated.
            for (int k = 0; k < this.Count; k++)
            {
                KeyValuePair<ITuple, SortDirection> item = this[k];
                ITuple listedTuple = item.Key;

                bool matches = true;
                for (int i = 0; i < listedTuple.Members.Count; i++)
                {
                    IMember listedMember = listedTuple.Members[i];

                    if (listedMember.UniqueName != tuple.Members[i].UniqueName)
                    {
                        matches = false;
                        break;
                    }
                }
                if (matches)
                {
                    // Returning right after the removal means only the first matching entry is
                    // dropped, even if duplicates exist.
                    RemoveAt(k);
                    return true;
                }
            }
            
            return false;
        }

        

        /// <summary>
        /// Gets or sets the entry with the given <paramref name="tuple"/>.  
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="tuple"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="tuple"/> does not have the same count of <see cref="P:Synetors.Olap.Data.ITuple.Members" /> as this collections, or no entry with the given tuple exists.</exception>
        public KeyValuePair<ITuple, SortDirection> this[ITuple tuple]
        {
            // Unlike Contains, the getter throws on a null tuple or a count mismatch instead of
            // returning false.
            get
            {
                if (tuple == null)
                {
                    throw new ArgumentNullException("tuple");
                }

                if (tuple.Members.Count != this._membersCount)
                {
                    throw new ArgumentException(
                        "The count of members of passed tuple does not match the count of members for this collection.",
                        "tuple");
                }

                foreach (KeyValuePair<ITuple, SortDirection> item in this)
                {
                    ITuple listedTuple = item.Key;

                    bool matches = true;
                    for (int i = 0; i < listedTuple.Members.Count; i++)
                    {
                        IMember listedMember = listedTuple.Members[i];

                        if (listedMember.UniqueName != tuple.Members[i].UniqueName)
                        {
                            matches = false;
                            break;
                        }
                    }
                    if (matches)
                    {
                        return item;
                    }
                }

                // Reached when no stored tuple matches every position.
                throw new ArgumentException("Key not found.", "tuple");
            }
            set
            {
                if (tuple == null)
                {
                    throw new ArgumentNullException("tuple");
                }

                if (tuple.Members.Count != this._membersCount)
                {
                    throw new ArgumentException(
                        "The count of members of passed tuple does not match the count of members for this collection.",
                        "tuple");
                }

                // Uses an index so that the match can be overwritten in place through the base
                // integer indexer.
                for (int k = 0; k < this.Count; k++)
                {
                    KeyValuePair<ITuple, SortDirection> item = this[k];
                    ITuple listedTuple = item.Key;

                    bool matches = true;
                    for (int i = 0; i < listedTuple.Members.Count; i++)
                    {
                        IMember listedMember = listedTuple.Members[i];

                        if (listedMember.UniqueName != tuple.Members[i].UniqueName)
                        {
                            matches = false;
                            break;
                        }
                    }
                    if (matches)
                    {
                        // Here k is an int, so this calls the collection's own positional indexer
                        // and the entry keeps its place in the order.
                        this[k] = value;
                        return;
                    }
                }

                throw new ArgumentException("Key not found.", "tuple");
            }
        }

        #endregion Public Methods
    }
}
