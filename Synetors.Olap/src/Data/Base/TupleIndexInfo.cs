/*
 * Tree node for tuple lookup that renames the generic node's values in tuple terms: HierarchyDepth
 * is the member's slot and Index is the tuple's index.
 */
using Synetors.Olap.Core;
using System;

namespace Synetors.Olap.Data.Base
{
    public class TupleIndexInfo : PositionItemInfo<string, object>
    {
        internal TupleIndexInfo(Member member, int index, int memberIndex, int positionSize)
            : base(member,index,memberIndex,positionSize)
        {
        }

        public int MemberLevelDepth { get { return PositionItemDepth; } }

        public int HierarchyDepth { get { return PositionItemIndex; } }

        public int MembersCount { get { return PositionSize; } }

        public int Index { get { return PositionIndex; } }

        internal bool AddChildObject(ITuple tuple, int index,int membersCount, ITuple lookupTuple)
        {
            return AddChildObject((Tuple)tuple, index, (Tuple)lookupTuple);
        }
        /// <summary>
        /// Creating children as TupleIndexInfo keeps every node castable to this type, which
        /// TupleResolver relies on when enumerating nodes.
        /// </summary>
        protected override PositionItemInfo<string, object> CreateInstance(IHierarchicalPositionItem<string, object> positionItem, int index, int memberIndex, int positionSize)
        {
            return new TupleIndexInfo((Member)positionItem, index, memberIndex, positionSize);
        }
    }
}
