/*
 * Builds and queries a prefix tree over positions, where each node is a dictionary from the next
 * item's key to a child node. The root sits at item index -1. A node at item index d holds
 * children keyed by item d+1, and leaves sit at the last item. Inserting a position creates any
 * missing nodes, stamps them with that position's index and reports whether it matched a lookup
 * position. GetIndex follows keys down the same path to read the stamp back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Olap.Core
{
    public class PositionItemInfo<TKey, TSortKey> : Dictionary<TKey, PositionItemInfo<TKey, TSortKey>> where TKey: class
    {
        internal PositionItemInfo(IHierarchicalPositionItem<TKey, TSortKey> positionItem, int positionIndex,int positionItemIndex, int positionSize)
        {
            this.PositionItem = positionItem;
            this.PositionIndex = positionIndex;
            this.PositionItemIndex = positionItemIndex;
            // -1 and Int32.MaxValue mean no child has been added yet; the first child overwrites
            // both with its own depth.
            this.PositionItemDepthMin = -1;
            this.PositionItemDepthMax = Int32.MaxValue;
            this.PositionSize = positionSize;
            if (positionItem != null)
            {
                this.PositionItemDepth = this.PositionItem.Depth;
                Key = this.PositionItem.Key;
                ParentKey = this.PositionItem.ParentKey;
                HierarchyKey = this.PositionItem.HierarchyKey;
                SortKey = this.PositionItem.SortKey;
            }
        }
        /// <summary>
        /// Subclasses override this so that every child node in the tree has their type.
        /// </summary>
        protected virtual PositionItemInfo<TKey, TSortKey> CreateInstance(IHierarchicalPositionItem<TKey, TSortKey> positionItem, int index, int memberIndex, int positionSize)
        {
            return new PositionItemInfo<TKey,TSortKey>(positionItem, index, memberIndex, positionSize);
        }

        public int PositionItemDepthMin { get; private set; }
        public int PositionItemDepthMax { get; private set; }

        public IHierarchicalPositionItem<TKey, TSortKey> PositionItem { get; private set; }

        public int PositionIndex { get; private set; }


        public int PositionItemDepth { get; private set;}
        
        public int PositionItemIndex { get; private set;}

        public int PositionSize { get; private set; }

        public TKey Key { get; private set;}
        public TKey ParentKey { get; private set; }
        public TKey HierarchyKey { get; private set; }
        public TSortKey SortKey { get; private set; }
        public bool IsExpandable { get; set; }
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Returns true only when the position equals lookupPosition key by key from this node
        /// down. The root always passes, while a null lookupPosition or a null key fails every
        /// other node. Recursion continues after a mismatch because the whole position must still
        /// be inserted.
        /// </summary>
        internal bool AddChildObject(IPosition<TKey, TSortKey> position, int index, IPosition<TKey, TSortKey> lookupPosition)
        {
            bool shouldContinueLooking = false;
            if (PositionItemIndex == -1)
                shouldContinueLooking = true;
            else if (lookupPosition != null && position[PositionItemIndex].Key != null)
            {
                var lookupPositionItem = lookupPosition[PositionItemIndex];
                TKey key = position[PositionItemIndex].Key;
                shouldContinueLooking = key.Equals(lookupPositionItem.Key);
            }

            // At the last item nothing remains to insert, so this node's own comparison is the
            // answer.
            if (PositionItemIndex + 1 == PositionSize)
                return shouldContinueLooking;

            bool found = AddChildObject(position, index, PositionItemIndex + 1, lookupPosition);

            if (shouldContinueLooking)
                return found;

            return false;
        }

        protected virtual void OnChildAdded(IPosition<TKey, TSortKey> position, PositionItemInfo<TKey, TSortKey> childItemInfo)
        { 
        }

        bool AddChildObject(IPosition<TKey, TSortKey> position, int index,int  positionItemIndex, IPosition<TKey, TSortKey> lookupPosition)
        {
            bool itemFound;
            // Items must be hierarchical, or the cast throws. Keys must be non-null, since
            // Dictionary rejects null keys.
            IHierarchicalPositionItem<TKey, TSortKey> positionItem = (IHierarchicalPositionItem<TKey, TSortKey>)position[positionItemIndex];

            if (!this.ContainsKey(positionItem.Key))
            {
                var positionItemInfo = CreateInstance(positionItem, index, positionItemIndex,PositionSize);
                positionItemInfo.IsExpandable = positionItem.IsExpandable;
                // A parent already among this node's children is marked expanded, so parents must
                // be inserted before their children for the flag to appear.
                if(positionItem.ParentKey != null)
                {
                    PositionItemInfo<TKey, TSortKey> parent = null;
                    if(this.TryGetValue(positionItem.ParentKey,out parent))
                    {
                        parent.IsExpanded = true;
                    }
                }
                itemFound = positionItemInfo.AddChildObject(position, index, lookupPosition);
                this.Add(positionItem.Key, positionItemInfo);
                // For example, children at depths 2, 0 and 1 leave Min at 0 and Max at 2.
                if (PositionItemDepthMin == -1)
                    PositionItemDepthMin = positionItem.Depth;
                else
                    PositionItemDepthMin = Math.Min(PositionItemDepthMin, positionItem.Depth);

                if (PositionItemDepthMax == Int32.MaxValue)
                    PositionItemDepthMax = positionItem.Depth;
                else
                    PositionItemDepthMax = Math.Max(PositionItemDepthMax, positionItem.Depth);

                OnChildAdded(position, positionItemInfo);
            }
            else
            {
                // An existing node keeps the index of the earlier position that created it.
                PositionItemInfo<TKey, TSortKey> positionItemInfo = this[positionItem.Key];
                itemFound = positionItemInfo.AddChildObject(position, index, lookupPosition);
            }
            return itemFound;
        }

        public int GetIndex(IList<IPositionItem<TKey, TSortKey>> positionItems)
        {
            var keys = new TKey[positionItems.Count];
            for (int i = 0; i < keys.Length; i++)
                keys[i] = positionItems[i].Key;
            return GetIndex(keys);
        }
        public int GetIndex(TKey[] keys)
        {
            return GetIndex(keys,keys.Length);
        }
        /// <summary>
        /// Take positions 0 [A,X], 1 [A,Y] and 2 [B,X]. Keys [A,Y] go root, A, Y and return 1, and
        /// a missing key returns -1. The shorter [A] stops at A and returns 0, the first position
        /// with that prefix.
        /// </summary>
        private int GetIndex(TKey[] keys, int itemsCount)
        {
            if (PositionItemIndex == itemsCount - 1)
                return PositionIndex;

            PositionItemInfo<TKey, TSortKey> positionItemInfo;
            if (!this.TryGetValue(keys[PositionItemIndex + 1], out positionItemInfo))
                return -1;

            // A leaf answers with its own stamped index.
            if (positionItemInfo.Count == 0)
                return positionItemInfo.PositionIndex;

            return positionItemInfo.GetIndex(keys,itemsCount);
        }
    }
}
