/*
 * Collects candidate search results behind one facade that picks a storage strategy when it is
 * created. The first strategy is a sorted, capped in-memory list for single-objective,
 * single-segment searches with a small limit. The second is an append-only store that writes every
 * item, length-prefixed, to a temporary file and keeps items in memory only while the file is
 * small. Callers use Create, then Add, then read by index, enumerate, or look up per-option
 * results with a three-part key. Dispose releases the chosen store, and finalizers call it as a
 * fallback.
 */
using BRASATEC.Extensions.Core;
using BRASATEC.Extensions.Comparers;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ProtoBuf;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class SearchResultList : SearchResultList.ISearchResultListImpl, IDisposable
    {
        private ISearchResultListImpl _impl;

        private SearchResultList() { }

        /// <summary>
        /// The list store is chosen only for exactly one objective, exactly one segment label, and
        /// a limit that is not -1 and is below 1000. For example, one objective, one segment and a
        /// limit of 50 give ListImpl. A limit of 1000, a limit of -1, or two segments give the
        /// file-backed store.
        /// </summary>
        internal static SearchResultList Create(ObjectiveFunction[] searchobjectives, int objectiveindex, int searchresultlimit, IEnumerable<string> segmentlabels)
        {
            var retVal = new SearchResultList();

            if ((searchobjectives.Count() == 1) && (searchresultlimit != -1) && (searchresultlimit < 1000) && (segmentlabels.Count() == 1))
            {
                retVal._impl = new ListImpl(searchobjectives[0], searchresultlimit);
            }
            else
            {
                retVal._impl = new ProtoBufImpl();
            }
            return retVal;
        }

        #region Types

        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        [ProtoContract]
        public class SearchResultListItem
        {
            /// <summary>
            /// Each new item gets a fresh GUID string as its ID. The three-part lookups match this
            /// ID against key[1].
            /// </summary>
            public SearchResultListItem()
            {
                ID = Guid.NewGuid().ToString();
            }

            [ProtoMember(1)]
            public string ID { get; set; }

            [ProtoMember(2)]
            public int Index { get; set; }

            [ProtoMember(3)]
            public OptionVariableValueTuple[] OptionVariableValues { get; set; }

            /// <summary>
            /// Keyed by segment label; ToObjectiveScoresInfo reads each array by the position of
            /// the objective in the objectives array it receives.
            /// </summary>
            [ProtoMember(4)]
            public Dictionary<string, double[]> ObjectiveScores { get; set; } = new Dictionary<string, double[]>();

            /// <summary>
            /// Keyed by two-string arrays built from key[0] and key[2] of the three-part lookup,
            /// compared with StringArrayComparer.
            /// </summary>
            [ProtoMember(5)]
            public Dictionary<string[], ObjectivesResultItem> OptionResults { get; set; } = new Dictionary<string[], ObjectivesResultItem>(new StringArrayComparer());

            /// <summary>
            /// Works on the array returned by Copy and negates the entry at the ProductCost
            /// position, if that objective is present. For example, objectives {Share, ProductCost}
            /// with scores {0.4, 12} give {0.4, -12}. A segment missing from ObjectiveScores makes
            /// the dictionary indexer throw KeyNotFoundException.
            /// </summary>
            internal SimpleObjectiveScoresInfo ToObjectiveScoresInfo(string segment, ObjectiveFunction[] objectives)
            {
                var retVal = new SimpleObjectiveScoresInfo
                {
                    ID = ID
                };

                var vals = ObjectiveScores[segment].Copy();
                var costindx = objectives.IndexOf(x => x == ObjectiveFunction.ProductCost);
                if (costindx >= 0)
                {
                    vals[costindx] *= -1;
                }
                retVal.ObjectiveScores = vals;
                return retVal;
            }
        }

        /// <summary>
        /// Contract shared by both stores. The string-array indexer and
        /// ContainsObjectivesResultItem need at least three key parts: key[1] is the item ID, and
        /// key[0] with key[2] form the OptionResults key.
        /// </summary>
        private interface ISearchResultListImpl : IEnumerable<SearchResultListItem>, IDisposable
        {
            int Count { get; }
            void Add(SearchResultListItem item);
            SearchResultListItem this[int idx] { get; }
            ObjectivesResultItem this[params string[] key] { get; }

            bool ContainsObjectivesResultItem(params string[] key);
        }

        /// <summary>
        /// Keeps items ordered best-first by the comparer, with no more than the search result
        /// limit retained after each Add.
        /// </summary>
        private class ListImpl : List<SearchResultListItem>, ISearchResultListImpl
        {
            private readonly ItemComparer _comparer;
            private readonly int _searchresultlimit;

            public ListImpl(ObjectiveFunction objective, int searchresultlimit)
            {
                Trace.WriteLine("Initiated list-based search result list");
                _searchresultlimit = searchresultlimit;
                // One slot above the limit, because a new item is inserted before the list is
                // trimmed, so the list briefly holds limit + 1 items.
                Capacity = _searchresultlimit + 1;
                _comparer = new ItemComparer(objective == ObjectiveFunction.ProductCost);
            }

            /// <summary>
            /// When the list is full and the last kept item ranks ahead of the new one (Compare
            /// returns -1), the new item is dropped. Otherwise it goes before the first item that
            /// does not rank ahead of it, so it lands ahead of equal items, and the tail is
            /// trimmed. Example with limit 3 and scores 9, 7, 5: adding 6 gives 9, 7, 6, 5 and then
            /// 9, 7, 6; adding 4 returns at once; adding another 5 displaces the old 5.
            /// </summary>
            void ISearchResultListImpl.Add(SearchResultListItem item)
            {
                if (Count == 0)
                {
                    Add(item);
                }
                else if ((Count == _searchresultlimit) && (_comparer.Compare(this[_searchresultlimit - 1], item) == -1))
                {
                    return;
                }
                else
                {
                    var idx = 0;
                    for (; idx < Count; ++idx)
                    {
                        var comp = _comparer.Compare(this[idx], item);
                        if (comp != -1)
                        {
                            break;
                        }
                    }
                    if (idx == Count)
                    {
                        Add(item);
                    }
                    else
                    {
                        Insert(idx, item);
                    }
                    while (Count > _searchresultlimit)
                    {
                        RemoveAt(_searchresultlimit);
                    }
                }
            }

            #region Comparers

            /// <summary>
            /// Returns -1 when x should rank before y. Higher scores come first, except for
            /// ProductCost, where lower scores come first. Only the first score of the first
            /// ObjectiveScores entry is compared, and a NaN score compares as 0 against anything.
            /// </summary>
            private class ItemComparer : IComparer<SearchResultListItem>
            {
                private readonly bool _iscost;

                public ItemComparer(bool iscost)
                {
                    _iscost = iscost;
                }

                public int Compare(SearchResultListItem x, SearchResultListItem y)
                {
                    var vx = x.ObjectiveScores.Values.First()[0];
                    var vy = y.ObjectiveScores.Values.First()[0];
                    if (vx > vy)
                    {
                        return _iscost ? 1 : -1;
                    }
                    else if (vx < vy)
                    {
                        return _iscost ? -1 : 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            #endregion

            #region ISearchResultListImpl Members

            /// <summary>
            /// Linear search by ID, where the first item with a matching ID decides the result.
            /// KeyNotFoundException is thrown when no item has the ID, and also by the
            /// OptionResults indexer when that item lacks the two-part key.
            /// </summary>
            public ObjectivesResultItem this[params string[] key]
            {
                get
                {
                    var id = key[1];
                    foreach (var item in this)
                    {
                        if (item.ID == id)
                        {
                            var tempkey = new[] { key[0], key[2] };
                            return item.OptionResults[tempkey];
                        }
                    }
                    throw new KeyNotFoundException();
                }
            }

            /// <summary>
            /// Returns false both when no item has the ID and when the first matching item has no
            /// entry for the two-part key.
            /// </summary>
            public bool ContainsObjectivesResultItem(params string[] key)
            {
                var id = key[1];
                foreach (var item in this)
                {
                    if (item.ID == id)
                    {
                        var tempkey = new[] { key[0], key[2] };
                        return item.OptionResults.ContainsKey(tempkey);
                    }
                }
                return false;
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// The list store holds no file or stream, so there is nothing to release.
            /// </summary>
            public void Dispose() { }

            #endregion
        }

        /// <summary>
        /// Writes every added item to a temporary file and also keeps items in memory while the
        /// file is below Threshold. The file always holds all items, so reads can switch to it once
        /// it grows large.
        /// </summary>
        private class ProtoBufImpl : ISearchResultListImpl
        {
            /// <summary>
            /// 128 MiB, that is 134,217,728 bytes.
            /// </summary>
            private const long Threshold = 128L * 1024L * 1024L;

            public ProtoBufImpl()
            {
                // GetTempFileName creates an empty file at once; Add later opens the same path
                // with FileMode.Create.
                _filename = Path.GetTempFileName();
                Trace.WriteLine("Initiated protocol buffer search result list " + _filename);
            }

            ~ProtoBufImpl()
            {
                Dispose();
            }

            /// <summary>
            /// _results holds the in-memory copies. _offsets holds each record's starting byte
            /// position in write order. Count is taken from _offsets, so an item counts only once
            /// its queued write has run.
            /// </summary>
            readonly List<SearchResultListItem> _results = new List<SearchResultListItem>();
            readonly List<long> _offsets = new List<long>();
            readonly string _filename;
            FileStream _fstream;
            delegate SearchResultListItem GetItemHandler(int idx);
            private GetItemHandler _getItem;

            /// <summary>
            /// Allows only one file write at a time through a SemaphoreSlim with a single slot.
            /// </summary>
            readonly TaskQueue _queue = new TaskQueue();

            class TaskQueue
            {
                readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

                /// <summary>
                /// Releases the semaphore in finally, so a generator that throws does not block
                /// later writes.
                /// </summary>
                public async Task<T> EnqueueAsync<T>(Func<Task<T>> taskgenerator)
                {
                    await _semaphore.WaitAsync().ConfigureAwait(false);
                    try
                    {
                        return await taskgenerator().ConfigureAwait(false);
                    }
                    finally
                    {
                        _semaphore.Release();
                    }
                }

                public async Task EnqueueAsync(Func<Task> taskgenerator)
                {
                    await _semaphore.WaitAsync().ConfigureAwait(false);
                    try
                    {
                        await taskgenerator().ConfigureAwait(false);
                    }
                    finally
                    {
                        _semaphore.Release();
                    }
                }
            }


            #region ISearchResultListImpl Members

            public int Count => _offsets.Count;

            /// <summary>
            /// The file length before the write becomes the record's offset: the first item starts
            /// at 0, and if it takes 200 bytes the next starts at 200. The first item, and any item
            /// added while the file is under Threshold, also goes into _results. When the semaphore
            /// is free, the write finishes before Add returns, because WaitAsync completes at once
            /// and the lambda is synchronous.
            /// </summary>
            public void Add(SearchResultListItem item)
            {
                if (_fstream == null)
                {
                    _fstream = new FileStream(_filename, FileMode.Create, FileAccess.ReadWrite);
                }
                var preoffset = _fstream.Length;
                if ((!_offsets.Any()) || (preoffset < Threshold))
                {
                    _results.Add(item);
                }
                _queue.EnqueueAsync(() =>
                {
                    _fstream.Seek(0, SeekOrigin.End);
                    Serializer.SerializeWithLengthPrefix(_fstream, item, PrefixStyle.Base128);
                    _offsets.Add(preoffset);
                    return Task.FromResult(0);
                });
            }

            /// <summary>
            /// Indices are checked against the number of written records. The read strategy is
            /// chosen once, at the first indexed read, and then cached in _getItem. If the file
            /// then exceeds Threshold, each read seeks to the stored offset and deserializes the
            /// record; otherwise items come from _results.
            /// </summary>
            public SearchResultListItem this[int idx]
            {
                get
                {
                    if ((idx < 0) || (idx > (_offsets.Count - 1)))
                    {
                        throw new IndexOutOfRangeException();
                    }
                    if (_getItem == null)
                    {
                        Trace.WriteLine($"SearchResultList Length {_fstream.Length} Bytes");
                        if (_fstream.Length > Threshold)
                        {
                            _getItem = (x =>
                            {
                                _fstream.Seek(_offsets[x], SeekOrigin.Begin);
                                return Serializer.DeserializeWithLengthPrefix<SearchResultListItem>(_fstream, PrefixStyle.Base128);
                            });
                        }
                        else
                        {
                            _getItem = (x => _results[x]);
                        }
                    }
                    return _getItem(idx);
                }
            }

            /// <summary>
            /// Same linear ID search as the list store, but it enumerates this store, so items may
            /// be read back from the file when it is large.
            /// </summary>
            public ObjectivesResultItem this[params string[] key]
            {
                get
                {
                    var id = key[1];
                    foreach (var item in this)
                    {
                        if (item.ID == id)
                        {
                            var tempkey = new[] { key[0], key[2] };
                            return item.OptionResults[tempkey];
                        }
                    }
                    throw new KeyNotFoundException();
                }
            }

            public bool ContainsObjectivesResultItem(params string[] key)
            {
                var id = key[1];
                foreach (var item in this)
                {
                    if (item.ID == id)
                    {
                        var tempkey = new[] { key[0], key[2] };
                        return item.OptionResults.ContainsKey(tempkey);
                    }
                }
                return false;
            }

            #endregion

            #region IEnumerable<SearchResultListItem> Members

            /// <summary>
            /// The threshold is checked again on each call. A file above Threshold is streamed
            /// position by position through the indexer; otherwise the in-memory list is enumerated
            /// directly.
            /// </summary>
            public IEnumerator<SearchResultListItem> GetEnumerator()
            {
                Trace.WriteLine($"SearchResultList Length {_fstream?.Length ?? 0} Bytes");
                if ((_fstream != null) && (_fstream.Length > Threshold))
                {
                    return GetStreamEnumerator();
                }
                else
                {
                    return _results.GetEnumerator();
                }
            }

            private IEnumerator<SearchResultListItem> GetStreamEnumerator()
            {
                for (var i = 0; i < Count; ++i)
                {
                    yield return this[i];
                }
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// Closes the stream and deletes the temporary file. Repeated calls do nothing more,
            /// because the stream field is cleared and File.Exists is checked first.
            /// </summary>
            public void Dispose()
            {
                Trace.WriteLine("Disposing protocol buffer");
                if (_fstream != null)
                {
                    _fstream.Dispose();
                    _fstream = null;
                }
                if (File.Exists(_filename))
                {
                    File.Delete(_filename);
                }
            }

            #endregion
        }

        #endregion

        ~SearchResultList()
        {
            Dispose();
        }

        public int Count => _impl.Count;

        public void Add(SearchResultListItem item) => _impl.Add(item);

        public SearchResultListItem this[int idx] => _impl[idx];

        public ObjectivesResultItem this[params string[] key] => _impl[key];

        public bool ContainsObjectivesResultItem(params string[] key) => _impl.ContainsObjectivesResultItem(key);

        public IEnumerator<SearchResultListItem> GetEnumerator() => _impl.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _impl.GetEnumerator();

        /// <summary>
        /// Clearing _impl makes later Dispose calls, including the one from the finalizer, skip the
        /// store.
        /// </summary>
        public void Dispose()
        {
            if (_impl != null)
            {
                _impl.Dispose();
                _impl = null;
            }
        }
    }
}
