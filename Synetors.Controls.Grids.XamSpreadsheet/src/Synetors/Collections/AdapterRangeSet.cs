/*
 * Presents the ranges of a source list's items as a read-only collection, filtered and merged into
 * disjoint ranges. The constructor subscribes to the source's change notifications when the source
 * raises them, and any change marks the collection dirty. VerifyList then recomputes the whole
 * list from the source instead of patching it. Sources that do not notify need Dirty called after
 * they change.
 */
namespace Synetors.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using Synetors.Collections;

    /// <summary>
    /// Represents a collection of ranges combining those from the source collection.
    /// </summary>
    /// <typeparam name="TSource">
    /// The type of item in the source collection.
    /// </typeparam>
    /// <typeparam name="TRangeItem">
    /// The type of the range item.
    /// </typeparam>
    internal class AdapterRangeSet<TSource, TRangeItem> : LazyReadOnlyNotifyCollection<Range<TRangeItem>>
        where TRangeItem : struct, IComparable<TRangeItem>, IEquatable<TRangeItem>
    {
        private IList<TSource> _source;
        private Func<TSource, Range<TRangeItem>> _getRange;
        /// <summary>
        /// _filter may be null, in which case every item is included.
        /// </summary>
        private Func<TSource, bool> _filter;


        internal AdapterRangeSet(IList<TSource> source, Func<TSource, Range<TRangeItem>> getRange, Func<TSource, bool> filter = null)
        {
            CoreUtilities.ValidateNotNull(source, "source");
            CoreUtilities.ValidateNotNull(getRange, "getRange");

            var notifyCollectionChanged = source as INotifyCollectionChanged;
            if (notifyCollectionChanged != null)
            {
                notifyCollectionChanged.CollectionChanged += OnCollectionChanged;
            }

            this._source = source;
            this._getRange = getRange;
            this._filter = filter;
        }

        /// <summary>
        /// Rebuilds list from scratch: it collects the range of each item that passes the filter,
        /// sorts them and merges any that overlap or share an endpoint. For example, [1,3], [2,5],
        /// [7,8] and [8,9] give [1,5] and [7,9], while [1,3] and [4,5] stay separate because 4
        /// comes after 3. An empty source, or one whose items are all filtered out, leaves the list
        /// empty.
        /// </summary>
        protected override void VerifyList(IList<Range<TRangeItem>> list)
        {
            list.Clear();

            var count = this._source.Count;

            // A single item's range is added as it is, with nothing to sort or merge.
            if (count == 1)
            {
                var item = this._source[0];
                if (this._filter == null || this._filter(item))
                {
                    list.Add(this._getRange(item));
                }
            }
            else if (count > 1)
            {
                var ranges = new List<Range<TRangeItem>>(count);

                for (int i = 0; i < count; i++)
                {
                    var item = this._source[i];
                    if (this._filter == null || this._filter(item))
                    {
                        ranges.Add(this._getRange(item));
                    }
                }

                count = ranges.Count;

                if (count > 0)
                {
                    // The merge below relies on the ranges being ordered by start.
                    ranges.Sort(Range<TRangeItem>.StartThenEarlyEndComparer);

                    var start = ranges[0].Start;
                    var end = ranges[0].End;

                    for (int i = 1; i < count; i++)
                    {
                        var r = ranges[i];
                        // A start beyond the running end closes the current merged range and opens
                        // a new one; otherwise the end can only grow, so a range contained in the
                        // current one changes nothing.
                        if (((IComparable<TRangeItem>)r.Start).CompareTo(end) > 0)
                        {
                            list.Add(new Range<TRangeItem>(start, end));
                            start = ranges[i].Start;
                            end = ranges[i].End;
                        }
                        else if (((IComparable<TRangeItem>)end).CompareTo(ranges[i].End) < 0)
                        {
                            end = ranges[i].End;
                        }
                    }

                    // The last merged range is never closed inside the loop, so it is added here.
                    list.Add(new Range<TRangeItem>(start, end));
                }
            }
        }

        /// <summary>
        /// Marks the collection as needing to be rebuilt the next time the Count or Item is accessed.
        /// </summary>
        internal void Dirty()
        {
            this.DirtyCollection();
        }

        /// <summary>
        /// Every kind of change, including a reset, only marks the list dirty.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.DirtyCollection();
        }
    }
}
