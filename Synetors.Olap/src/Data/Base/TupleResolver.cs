/*
 * Specialises the position resolver for tuples keyed by member strings, and adds lookup of the
 * tuple indexes that lie under a member. That lookup walks the tree to the node holding the
 * member, then collects leaf indexes under the member's children. It descends further only where
 * the filter view model for that slot marks a member expanded, and it returns the indexes sorted.
 */
using Synetors.Olap.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Olap.Data.Base
{
    public class TupleResolver : PositionResolver<string, object>
    {
        internal TupleResolver(IEnumerable<Tuple> tuples, int membersCount)
            : base(tuples, membersCount)
        {
        }

        public int MembersCount
        {
            get { return PositionSize; }
        }

        /// <summary>
        /// The cast holds because the root factory below is overridden to create a TupleIndexInfo.
        /// </summary>
        public TupleIndexInfo RootTupleIndexInfo { get { return (TupleIndexInfo)RootPositionInfo; } }

        public IMember ResolveParentTupleMember(IMember member)
        {
            int parentTupleIndex;
            return (IMember)ResolveParentPositionItem((Member)member, out parentTupleIndex);
        }
        public IMember ResolveParentTupleMember(IMember member, out int parentTupleIndex)
        {
            return (IMember)ResolveParentPositionItem((Member)member, out parentTupleIndex);
        }
        public bool? IsMemberExpanded(IMember tupleMember)
        {
            return base.IsMemberExpanded((Member)tupleMember);
        }

        public int GetTupleIndex(ITuple tuple)
        {
            return GetPositionIndex((Tuple)tuple);
        }
        public void GetTupleIndexAsync(ITuple tuple)
        {
            GetPositionIndexAsync((Tuple)tuple);
        }

        /// <summary>
        /// Returns null when the tree is empty or the member's path is missing. Registration is not
        /// completed here, so only entries inserted so far are searched. The walk matches node keys
        /// against UniqueName values.
        /// </summary>
        internal IEnumerable<int> GetMemberChildTuplesIndexes(IList<IAreaItemViewModel> areaItems, IMember tupleMember, System.ComponentModel.ListSortDirection sortDirection)
        {
            if (RootTupleIndexInfo.Count == 0)
                return null;

            PositionItemInfo<string, object> currentInfo = RootTupleIndexInfo;
            var indexInTheTuple = tupleMember.Tuple.Members.IndexOf(tupleMember);
            for (int i = 0; i < indexInTheTuple; i++)
            {
                PositionItemInfo<string, object> positionInfo;
                if (currentInfo.TryGetValue(tupleMember.Tuple.Members[i].UniqueName, out positionInfo))
                    currentInfo = positionInfo;
                else
                {
                    currentInfo = null;
                    break;
                }
            }

            if (currentInfo == null)
                return null;

            if (!currentInfo.ContainsKey(tupleMember.UniqueName))
                return null;

            IList<int> tupleIndexesList = new List<int>();
            GetMemberChildTuplesIndexes(areaItems, tupleMember.UniqueName, currentInfo, tupleIndexesList);

            // Sorting is by tuple index, not by member order.
            if (sortDirection == System.ComponentModel.ListSortDirection.Descending)
                return tupleIndexesList.OrderByDescending(tupleIndex => tupleIndex);

            return tupleIndexesList.OrderBy(tupleIndex => tupleIndex);
        }

        protected override PositionItemInfo<string, object> ResolverRootPositionInfo(int positionSize)
        {
            return new TupleIndexInfo(null, -1,-1,positionSize);
        }
        /// <summary>
        /// For each sibling whose parent is parentUniqueName, a leaf adds its own index; otherwise
        /// every leaf below it is gathered. Then, if the filter view model at this slot shows the
        /// sibling expanded and its level is shallower than the deepest sibling, the sibling's own
        /// children at this slot are gathered too.
        /// </summary>
        private void GetMemberChildTuplesIndexes(IList<IAreaItemViewModel> areaItems, string parentUniqueName, PositionItemInfo<string, object> indexInfo, IList<int> resultList)
        {
            foreach (TupleIndexInfo tupleIndexInfo in indexInfo.Values.Where(tii => tii.ParentKey == parentUniqueName))
            {

                if (tupleIndexInfo.Count == 0)
                    resultList.Add(tupleIndexInfo.PositionIndex);
                else
                    FillMemberTuplesIndexes(areaItems, tupleIndexInfo, resultList);
                // areaItems is indexed by member slot and must hold an IFilterViewModel there, or
                // the cast throws.
                var filterViewModel = (IFilterViewModel)areaItems[tupleIndexInfo.HierarchyDepth];
                var memberLevel = filterViewModel.Hierarchy.Levels[tupleIndexInfo.MemberLevelDepth];
                IMember immediatelyChild;
                if (memberLevel.TryGetMember(tupleIndexInfo.Key, out immediatelyChild))
                {
                    var immediatelyChildFilterMember = filterViewModel.GetFilterMember(immediatelyChild);
                    if (immediatelyChildFilterMember != null && immediatelyChildFilterMember.IsExpanded && tupleIndexInfo.MemberLevelDepth < indexInfo.PositionItemDepthMax)
                        GetMemberChildTuplesIndexes(areaItems, tupleIndexInfo.Key, indexInfo, resultList);
                }
            }
        }

        /// <summary>
        /// Gathers tuples under a node. For each child whose ParentKey is the empty string, it adds
        /// the child's leaf index or its subtree, then that child's descendants at this slot
        /// without checking expansion.
        /// </summary>
        private void FillMemberTuplesIndexes(IList<IAreaItemViewModel> areaItems, TupleIndexInfo indexInfo, IList<int> resultList)
        {
            foreach (TupleIndexInfo tupleIndexInfo in indexInfo.Values.Where(tii => tii.ParentKey == string.Empty))
            {
                if (tupleIndexInfo.Count == 0)
                    resultList.Add(tupleIndexInfo.PositionIndex);
                else
                    FillMemberTuplesIndexes(areaItems, tupleIndexInfo, resultList);
                if (tupleIndexInfo.MemberLevelDepth < indexInfo.PositionItemDepthMax)
                    GetMemberChildTuplesIndexes(areaItems, tupleIndexInfo.Key, indexInfo, resultList);
            }
        }
    }
}
