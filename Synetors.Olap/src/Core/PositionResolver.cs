/*
 * Maps a position to its index in a fixed list by inserting list entries into a PositionItemInfo
 * prefix tree on demand. A counter records how many leading entries are already in the tree. A
 * lookup first queries the tree and registers further entries, stopping at the first match, only
 * when that fails. Parent, children and expansion queries first complete registration, then walk
 * the tree by item keys. An asynchronous variant runs the same lookup on a BackgroundWorker, which
 * is why the tree is guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Synetors.Olap.Core
{
    public class PositionResolver<TKey, TSortKey> where TKey : class
    {
        /// <summary>
        /// Number of leading entries of Positions already inserted into the tree; it only grows.
        /// </summary>
        int _registeredPositionsCount;
        readonly object _syncRoot = new object();
        PositionItemInfo<TKey, TSortKey> _rootPositionInfo;
        TKey _rootTupleInfoKey;
        TKey _rootTupleInfoParentKey;

        internal PositionResolver(IEnumerable<IPosition<TKey, TSortKey>> positions, int positionSize)
        {
            this.Positions = positions.ToList();
            this.PositionSize = positionSize;
        }

        /// <summary>
        /// Raised with GetPositionIndexCompletedEventArgs, so handlers cast the args to read
        /// PositionIndex.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> GetPositionIndexCompleted;

        public List<IPosition<TKey, TSortKey>> Positions { get; private set; }
        public int PositionSize { get; private set; }
        /// <summary>
        /// Built on first access through the overridable factory, so subclasses get their own node
        /// type at the root.
        /// </summary>
        public PositionItemInfo<TKey, TSortKey> RootPositionInfo 
        {
            get
            {   
                if(_rootPositionInfo == null)
                    _rootPositionInfo = ResolverRootPositionInfo(PositionSize);

                return _rootPositionInfo;
            }
        }
        protected virtual PositionItemInfo<TKey, TSortKey> ResolverRootPositionInfo(int positionSize)
        {
            return new PositionItemInfo<TKey, TSortKey>(null, -1, -1, positionSize);
        }
        public bool HasUnregisterdPositions { get { return _registeredPositionsCount < this.Positions.Count; } }

        /// <summary>
        /// A null lookup makes RegisterAndGetPositionIndex insert every remaining entry instead of
        /// stopping early.
        /// </summary>
        public void CompleteRegisterPositions()
        {
            if (HasUnregisterdPositions)
                RegisterAndGetPositionIndex(null);
        }

        /// <summary>
        /// Looks up the position in which this item is replaced by its parent. For example, item Y
        /// at slot 1 of [A,Y] with parent P looks up [A,P] and returns that position's slot-1 item
        /// and its index. Returns null with index -1 for a non-hierarchical item, an item without a
        /// parent, or when no such position exists.
        /// </summary>
        public IPositionItem<TKey, TSortKey> ResolveParentPositionItem(IPositionItem<TKey, TSortKey> positionItem, out int parentPositionIndex)
        {
            parentPositionIndex = -1;

            IHierarchicalPositionItem<TKey, TSortKey> hpositionItem = positionItem as IHierarchicalPositionItem<TKey, TSortKey>;
            
            if (hpositionItem == null || hpositionItem.ParentKey == null)
                return null;

            var indexInTheTuple = hpositionItem.Position.IndexOf(hpositionItem);
            var positionItems = new TKey[hpositionItem.Position.ItemsCount];
            for (int i = 0; i < hpositionItem.Position.ItemsCount; i++)
                positionItems[i] = hpositionItem.Position[i].Key;

            positionItems[indexInTheTuple] = hpositionItem.ParentKey;
            // Registration must be complete because the parent position can sit anywhere in the
            // list.
            if (HasUnregisterdPositions)
                CompleteRegisterPositions();
            parentPositionIndex = RootPositionInfo.GetIndex(positionItems);
            if (parentPositionIndex == -1)
                return null;

            var parentPosition = Positions[parentPositionIndex];
            return parentPosition[indexInTheTuple];
        }

        /// <summary>
        /// Walks the tree along the keys of the items before positionItemIndex and returns the node
        /// whose children include the item's key, that is, the node holding the item and its
        /// siblings. Returns null if the path breaks. It does not register pending entries itself.
        /// </summary>
        public PositionItemInfo<TKey, TSortKey> GetHostPositionItemInfo(IPosition<TKey, TSortKey> position, int positionItemIndex)
        {
            var currentPositionInfo = RootPositionInfo;
            var positionItem = position[positionItemIndex];
            for (int i = 0; i < positionItemIndex; i++)
            {
                PositionItemInfo<TKey, TSortKey> positionInfo;
                if (currentPositionInfo.TryGetValue(position[i].Key, out positionInfo))
                    currentPositionInfo = positionInfo;
                else
                {
                    currentPositionInfo = null;
                    break;
                }
            }

            if (currentPositionInfo == null)
                return null;

            if (!currentPositionInfo.ContainsKey(positionItem.Key))
                return null;

            return currentPositionInfo;
        }

        /// <summary>
        /// Children are the item's sibling nodes whose ParentKey equals its key; the filter is
        /// deferred and runs only on enumeration.
        /// </summary>
        public IEnumerable<PositionItemInfo<TKey, TSortKey>> GetChildren(IPosition<TKey, TSortKey> position, int positionItemIndex)
        {
            if (HasUnregisterdPositions)
                CompleteRegisterPositions();

            var currentInfo = GetHostPositionItemInfo(position, positionItemIndex);

            var positionItem = position[positionItemIndex];
            return currentInfo.Values.Where(pi=> 
            {
                TKey k = positionItem.Key;
                return k.Equals(pi.ParentKey);
            });
        }

        /// <summary>
        /// Returns true when some sibling node names this item as parent and false when none does.
        /// Returns null when the position is unknown, the tree is empty or the item is not found on
        /// the walk.
        /// </summary>
        public bool? IsMemberExpanded(IPositionItem<TKey, TSortKey> positionItem)
        {
            if (HasUnregisterdPositions)
                CompleteRegisterPositions();

            var positionIndex = GetPositionIndex(positionItem.Position);
            if (positionIndex == -1 || this.RootPositionInfo.Count == 0)
                return null;

            var indexInTheTuple = positionItem.Position.IndexOf(positionItem);
            var currentInfo = RootPositionInfo;
            for (int i = 0; i < indexInTheTuple; i++)
            {
                PositionItemInfo<TKey, TSortKey> positionInfo;
                if (currentInfo.TryGetValue(positionItem.Position[i].Key, out positionInfo))
                    currentInfo = positionInfo;
                else
                {
                    currentInfo = null;
                    break;
                }
            }

            if (currentInfo == null)
                return null;

            if (!currentInfo.ContainsKey(positionItem.Key))
                return null;

            PositionItemInfo<TKey, TSortKey> child = null;
            foreach (var pi in currentInfo.Values)
            {
                TKey k = positionItem.Key;
                if (k.Equals(pi.ParentKey))
                {
                    child = pi;
                    break;
                }
            }
            return child != null;
        }
        /// <summary>
        /// Null, a wrong item count or an unmatched position gives -1; the single-empty-position
        /// case is answered without touching the tree.
        /// </summary>
        public int GetPositionIndex(IPosition<TKey, TSortKey> position)
        {
            if (position == null)
                return -1;

            if (position.ItemsCount != this.PositionSize)
                return -1;

            if(position.IsEmpty && Positions.Count == 1 && Positions[0].IsEmpty)
                return 0;

            lock (_syncRoot)
            {
                // Registered entries are checked first; once every entry is registered, a miss in
                // the tree is final.
                if (_registeredPositionsCount > 0)
                {
                    int positionIndex = GetPositionIndexImpl(position);
                    if (positionIndex > -1)
                        return positionIndex;

                    if (_registeredPositionsCount == Positions.Count)
                        return -1;
                }

                // The lock taken again inside is reentrant for the same thread, so this nested
                // call does not block.
                return RegisterAndGetPositionIndex(position);
            }
        }

        /// <summary>
        /// Each call uses a new BackgroundWorker, which raises RunWorkerCompleted through the
        /// synchronization context that was current at RunWorkerAsync.
        /// </summary>
        public void GetPositionIndexAsync(IPosition<TKey, TSortKey> position)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            worker.RunWorkerAsync(position);
        }

        protected void OnGetPositionIndexCompleted(GetPositionIndexCompletedEventArgs args)
        {
            if (this.GetPositionIndexCompleted != null)
                this.GetPositionIndexCompleted(this, args);
        }

        /// <summary>
        /// On error or cancellation the index stays -1 and e.Result is not read, since reading it
        /// would throw. The matched position, not a caller token, is passed as user state.
        /// </summary>
        void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int positionIndex = -1;
            IPosition<TKey,TSortKey> tuple = null;
            if (e.Error == null && !e.Cancelled)
            {
                positionIndex = (int)e.Result;
                if (positionIndex != -1)
                    tuple = this.Positions[positionIndex];
            }

            var args = new GetPositionIndexCompletedEventArgs(positionIndex,e.Error,e.Cancelled,tuple);
            OnGetPositionIndexCompleted(args);
        }

        /// <summary>
        /// Runs on a worker thread; the lock in GetPositionIndex serialises it with other lookups.
        /// </summary>
        void DoWork(object sender, DoWorkEventArgs e)
        {
            IPosition<TKey, TSortKey> positionToLook = (IPosition<TKey, TSortKey>)e.Argument;
            int positionIndex = GetPositionIndex(positionToLook);
            e.Result = positionIndex;
        }

        int GetPositionIndexImpl(IPosition<TKey, TSortKey> position)
        {
            if(position.IsEmpty && Positions.Count == 1 && Positions[0].IsEmpty)
                return 0;

            return RootPositionInfo.GetIndex(position.GetItems().ToList());
        }
        /// <summary>
        /// Inserts entries from the counter onward, counting each one so later calls resume there.
        /// With a lookup it stops at the first entry that matches and returns its index; with null
        /// it inserts every remaining entry.
        /// </summary>
        int RegisterAndGetPositionIndex(IPosition<TKey, TSortKey> lookupPosition)
        {
            bool isTotalOnlyScenario = lookupPosition == null;
            int positionIndex = -1;
            lock (_syncRoot)
            {
                for (int i = _registeredPositionsCount; i < Positions.Count; i++)
                {
                    var position = Positions[i];
                    bool found = RootPositionInfo.AddChildObject(position, i, lookupPosition);
                    _registeredPositionsCount++;
                    if (positionIndex == -1)
                    {
                        if (found)
                        {
                            positionIndex = i;
                            if (!isTotalOnlyScenario)
                                break;//else we want to execute the rest of the loop
                        }
                    }
                }
            }
            return positionIndex;
        }
    }
}
