/*
 * Keeps a read-only list of merged ranges derived from a source list. Each source item that passes
 * the optional filter is mapped to a range, and overlapping ranges are combined. When the source
 * raises CollectionChanged, or Dirty is called, the collection is marked dirty through the base
 * class, and VerifyList rebuilds the list from scratch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using Synetors.Controls.Grids.Core;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Collections
{
    /// <summary>
    /// Adapts source items to ranges and ensures there is no overlap between the ranges in the resulting list.
    /// </summary>
    internal class AdapterRangeSet<TSource, TRangeItem> : LazyReadOnlyNotifyCollection<Range<TRangeItem>>
        where TRangeItem : struct, IComparable<TRangeItem>, IEquatable<TRangeItem>
    {
        /// <summary>
        /// source and getRange must not be null; filter and the overlap test are optional. The
        /// overlap test receives the current merged end and the next start. The default merges when
        /// the next start is not after that end, so ranges sharing an endpoint, such as 1-3 and
        /// 3-5, join.
        /// </summary>
        internal AdapterRangeSet(IList<TSource> source, Func<TSource, Range<TRangeItem>> getRange, Func<TSource, bool> filter = null, Func<TRangeItem, TRangeItem, bool> doesStartOverlapNext = null)
        {
            CoreUtilities.ValidateNotNull(source, "source");
            CoreUtilities.ValidateNotNull(getRange, "getRange");

            var notify = source as INotifyCollectionChanged;
            if (null != notify)
                notify.CollectionChanged += OnCollectionChanged;
            _source = source;
            _getRange = getRange;
            _filter = filter;
            _doesStartOverlapNext = (doesStartOverlapNext == null) ? new Func<TRangeItem, TRangeItem, bool>((x, y) => (y.CompareTo(x) <= 0)) :
                 doesStartOverlapNext;
        }

        /// <summary>
        /// Rebuilds the specified list with the merged, non-overlapping ranges of the filtered source items.
        /// </summary>
        /// <param name="list">The collection to rebuild.</param>
        protected override void VerifyList(IList<Range<TRangeItem>> list)
        {
            list.Clear();
            int count = _source.Count;
            // A single item skips sorting; an empty source, or one whose items are all filtered
            // out, leaves the list empty.
            if (count == 1)
            {
                var item = _source[0];
                if (null == _filter || _filter(item))
                    list.Add(_getRange(item));
            }
            else if (count > 1)
            {
                var faters = new List<Range<TRangeItem>>(count);
                for (int i = 0; i < count; i++)
                {
                    var item = _source[i];
                    if (null == _filter || _filter(item))
                        faters.Add(_getRange(item));
                }
                count = faters.Count;
                if (count > 0)
                {
                    // Sorting by start, then end, lets one forward sweep merge everything: 1-3,
                    // 2-4, 3-5 and 7-8 become 1-5 and 7-8.
                    faters.Sort(Range<TRangeItem>.StartThenEarlyEndComparer);
                    var tempStart = faters[0].Start;
                    var tempEnd = faters[0].End;
                    for (int i = 1; i < count; i++)
                    {
                        if (_doesStartOverlapNext(tempEnd, faters[i].Start))
                        {
                            // The merged end only grows, so a range contained in an earlier one is
                            // absorbed without shrinking it.
                            if (tempEnd.CompareTo(faters[i].End) < 0)
                                tempEnd = faters[i].End;
                        }
                        else
                        {
                            list.Add(new Range<TRangeItem>(tempStart, tempEnd));
                            tempStart = faters[i].Start;
                            tempEnd = faters[i].End;
                        }
                    }
                    // The last open range is added after the loop, so at least one range is
                    // produced whenever any item passed the filter.
                    list.Add(new Range<TRangeItem>(tempStart, tempEnd));
                }
            }
        }

        internal void Dirty()
        {
            // Marks the list for rebuilding without a source change notification.
            DirtyCollection();
        }

        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            DirtyCollection();
        }

        private IList<TSource> _source;
        private Func<TSource, Range<TRangeItem>> _getRange;
        private Func<TSource, bool> _filter;
        private Func<TRangeItem, TRangeItem, bool> _doesStartOverlapNext;
    }
}
