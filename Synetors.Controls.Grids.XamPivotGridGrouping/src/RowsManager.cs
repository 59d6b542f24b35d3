/*
 * Builds and keeps the ordered list of RowInfo entries behind the grouped row view. In each
 * row-axis tuple, the first RowsGroups.Count members become group-by rows and the next member
 * becomes a single data row. Both builders walk the tuples in order and use _levelParentInfo to
 * remember the latest group row at each absolute level, so a repeated member adds no new row and a
 * new row is linked to its parent. The variant used when parents do not come first also creates
 * missing ancestor rows through a DataProviderReversed. GetRow and RowsCount read this list while
 * grouping is active, and SwitchRow removes or reinserts entries to collapse or expand a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Synetors.Controls.Grids;
using Synetors.Olap;
using Synetors.Olap.Data;
using System.Windows.Controls;

namespace Synetors.Controls.Grids
{
    public class RowsManager : PivotRowsManager
    {
        private DataProviderBase _dataProvider;
        private List<RowInfo> _rowsInfo = new List<RowInfo>();
        /// <summary>
        /// Maps an absolute level to the group row last created at it; null entries mark a level as
        /// having no current parent.
        /// </summary>
        private Dictionary<int, RowInfo> _levelParentInfo = new Dictionary<int, RowInfo>();
        private Dictionary<IMember, RowInfo> _memberParent = new Dictionary<IMember, RowInfo>();
        
        /// <summary>
        /// The grid must be a XamPivotGridGrouping; the cast throws otherwise.
        /// </summary>
        public RowsManager(XamPivotGrid grid):base(grid)
        {
            Grid = (XamPivotGridGrouping)grid;
        }

        public List<RowInfo> RowsInfo
        {
            get
            {
                return _rowsInfo;

            }
        }

        public override void  Clear()
        {
            _rowsInfo.Clear();
            _levelParentInfo.Clear();
        }

        protected internal override void  Initialize()
        {

            XamPivotGridGrouping grid = Grid;
            // Without the group-by view or any row groups, the grid's manager is cleared and no
            // list is built.
            if (!grid.UseRowGroupByView
                || grid.GroupingDataSourceState == null
                || grid.GroupingDataSourceState.RowsGroups.Count <= 0)
            {
                grid.RowsManager.Clear();
                return;
            }
            if (Grid.DataSource.ParentInFrontForRows)
            {
                Initialize_ParentInFront();
                return;
            }
            // The reversed provider must be set up before Initialize_ParentInFront_False, because
            // CreateGroupByRow_ParentInFrontFalse asks it for parent members.
            _dataProvider = new DataProviderReversed(Grid.GridLayout);
            _dataProvider.AxisTuples = Grid.DataSource.Result.RowAxis.Tuples;
            Initialize_ParentInFront_False();
        }

        internal void Initialize_ParentInFront_False()
        {
            // A missing grouping state or a MiddleTrim switch result returns before Clear, so the
            // previous list is kept.
            if (Grid.GroupingDataSourceState == null ||
                (Grid.GroupingDataSourceState.SwitchAxisMemberResult != null &&
                    Grid.GroupingDataSourceState.SwitchAxisMemberResult.ExecutionContext == ExecutionContext.MiddleTrim))
            {
                return;
            }
            Clear();
            int eachRowCnt = Grid.GroupingDataSourceState.RowsGroups.Count;
            if (eachRowCnt > 0)
            {
                int[] maxDepths = Grid.GridLayout.Result.RowAxis.MaxDepthAxis;
                ReadOnlyCollection<ITuple> tuples = Grid.DataSource.Result.RowAxis.Tuples;
                int prevGroupLevel = 0;
                int prevMemberLevel =0;
                int prevNotExist = 0;
                for (int i = 0; i < tuples.Count; i++)
                {
                    ITuple tuple = tuples[i];

                    for (int m = 0; m < tuple.Members.Count; m++)
                    {
                        IMember member = tuple.Members[m];
                        // Absolute level: maxDepths[1] = 3 with LevelDepth 2 gives 3 + 2 - 1 = 4
                        // for the second member.
                        int level = m == 0 ? member.LevelDepth : maxDepths[m] + member.LevelDepth - 1;

                        if (m < eachRowCnt)
                        {
                            // When a member is deeper than the previous group member, entries from
                            // level - 1 down to prevNotExist are nulled, e.g. prevNotExist 1 and
                            // level 3 null entries 2 and 1, so the recursive lookup finds no
                            // parent for those levels.
                            if (member.LevelDepth > prevMemberLevel)
                            {
                                for (int lev = level; lev > prevNotExist; lev--)
                                {
                                    _levelParentInfo[lev - 1] = null;
                                }
                            }
                            CreateGroupByRow_ParentInFrontFalse(level, i, m, member);
                            prevNotExist = level;
                            prevMemberLevel = member.LevelDepth;
                            // A total member ends the tuple after its group row, so a totals tuple
                            // yields no data row.
                            if (member.IsTotal)
                                break;
                        }
                        else
                        {
                            RowInfo parent = null;
                            // The data row's parent is the group row one level up, possibly null.
                            // Data rows are not added to the parent's Children, and only one data
                            // row is taken per tuple.
                            _levelParentInfo.TryGetValue(level - 1, out parent);
                            RowInfo info = new RowInfo()
                            {
                                Index = i,
                                RowInfoType = RowInfoType.DataRow,
                                Member = member,
                                MemberIndex = m,
                                MemberName = member.UniqueName,
                                VisibleRowIndex = _rowsInfo.Count,
                                Parent = parent
                            };
                            _rowsInfo.Add(info);

                            break;
                        }
                    }
                }
            }
        }
        internal void Initialize_ParentInFront()
        {
            if (Grid.GroupingDataSourceState == null ||
                (Grid.GroupingDataSourceState.SwitchAxisMemberResult != null &&
                    Grid.GroupingDataSourceState.SwitchAxisMemberResult.ExecutionContext == ExecutionContext.MiddleTrim))
            {
                return;
            }
            Clear();
            int eachRowCnt = Grid.GroupingDataSourceState.RowsGroups.Count;
            if (eachRowCnt > 0)
            {
                int[] maxDepths = Grid.GridLayout.Result.RowAxis.MaxDepthAxis;
                ReadOnlyCollection<ITuple> tuples = Grid.DataSource.Result.RowAxis.Tuples;
                for (int i = 0; i < tuples.Count; i++)
                {
                    ITuple tuple = tuples[i];

                    for (int m = 0; m < tuple.Members.Count; m++)
                    {
                        IMember member = tuple.Members[m];
                        int level = m == 0 ? member.LevelDepth : maxDepths[m] + member.LevelDepth - 1;

                        if (m < eachRowCnt)
                        {
                            CreateGroupByRow(level, i, m, member);
                            if (member.IsTotal)
                                break;
                        }
                        else
                        {
                            RowInfo parent = null;
                            _levelParentInfo.TryGetValue(level - 1, out parent);
                            RowInfo info = new RowInfo()
                            {
                                Index = i,
                                RowInfoType = RowInfoType.DataRow,
                                Member = member,
                                MemberIndex = m,
                                MemberName = member.UniqueName,
                                VisibleRowIndex = _rowsInfo.Count,
                                Parent = parent
                            };
                            _rowsInfo.Add(info);

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a group row for the member at the given level, building its ancestors first:
        /// with no row one level up and a non-zero depth, the parent member is fetched from the
        /// provider and created at level - 1 with the same tuple and member index. Ancestors
        /// therefore enter the list before their child. Returns the new row, or null when the level
        /// already holds this member.
        /// </summary>
        private RowInfo CreateGroupByRow_ParentInFrontFalse(int absoluteLevelIndex, int tupleIndex, int memberIndex, IMember member)
        {
            RowInfo parent = null;

            _levelParentInfo.TryGetValue(absoluteLevelIndex - 1, out parent);

            if (parent == null && member.LevelDepth != 0)
            {
                IMember pm = _dataProvider.GetParentMember(member, tupleIndex, memberIndex);
                parent = CreateGroupByRow_ParentInFrontFalse(absoluteLevelIndex - 1, tupleIndex, memberIndex, pm);
            }

            RowInfo rowInfo = null, rowInfoForAdd = null;
            _levelParentInfo.TryGetValue(absoluteLevelIndex, out rowInfo);
            // Rows are matched by UniqueName: tuples (A, x) and (A, y) create group A once, and
            // both data rows get A as parent.
            if (rowInfo == null || (rowInfo.MemberName != member.UniqueName))
            {
                rowInfoForAdd = new RowInfo()
                    {
                        Index = tupleIndex,
                        RowInfoType = RowInfoType.GroupByRow,
                        Member = member,
                        MemberName = member.UniqueName,
                        MemberIndex = memberIndex,
                        VisibleRowIndex = _rowsInfo.Count,
                        Parent = parent
                    };
                _rowsInfo.Add(rowInfoForAdd);
                _levelParentInfo[absoluteLevelIndex] = rowInfoForAdd;
                if (parent != null)
                {
                    parent.IsExpanded = true;
                    parent.Children.Add(rowInfoForAdd);
                }
            }
            return rowInfoForAdd;
        }

        /// <summary>
        /// Same de-duplication and linking as above, but a missing parent is not created and the
        /// row is added with a null Parent.
        /// </summary>
        private void CreateGroupByRow(int absoluteLevelIndex, int tupleIndex, int memberIndex, IMember member)
        {
            RowInfo parent = null;

            _levelParentInfo.TryGetValue(absoluteLevelIndex - 1, out parent);

            RowInfo rowInfo = null;
            _levelParentInfo.TryGetValue(absoluteLevelIndex, out rowInfo);
            if (rowInfo == null || (rowInfo.MemberName != member.UniqueName))
            {
                RowInfo rInfo = new RowInfo()
                {
                    Index = tupleIndex,
                    RowInfoType = RowInfoType.GroupByRow,
                    Member = member,
                    MemberName = member.UniqueName,
                    MemberIndex = memberIndex,
                    VisibleRowIndex = _rowsInfo.Count,
                    Parent = parent
                };
                _rowsInfo.Add(rInfo);
                _levelParentInfo[absoluteLevelIndex] = rInfo;
                if (parent != null)
                {
                    parent.IsExpanded = true;
                    parent.Children.Add(rInfo);
                }
            }
        }

        /// <summary>
        /// While grouping is active the index is a position in the entry list; otherwise it indexes
        /// the layout's rows directly. Either way, an index out of range throws.
        /// </summary>
        public override PivotRowBase GetRow(int index)
        {
            if (Grid.UseRowGroupByView && Grid.GroupingDataSourceState != null && Grid.GroupingDataSourceState.RowsGroups.Count > 0)
            {
                return _rowsInfo[index].GetRow(Grid);
            }
            PivotDataRow row = Grid.GridLayout.Rows[index];
            row.VisibleIndex = index;
            return row;       
        }

        public override void SwitchRow(PivotRowBase row)
        {
            // The row must be a PivotGroupByRow; any other row makes the cast null and the next
            // access throws.
            RowInfo rowInfo = (row as PivotGroupByRow).RowInfo;
            int index = _rowsInfo.IndexOf(rowInfo);
            // Collapsing removes the following group rows until a row of an outer hierarchy, or of
            // the same hierarchy at the same or a shallower depth, is reached. Data rows are
            // stepped over and are not removed.
            if (rowInfo.IsExpanded)
            {
                index++;
                while (index < _rowsInfo.Count)
                {
                    if (_rowsInfo[index].MemberIndex < rowInfo.MemberIndex
                        || (_rowsInfo[index].MemberIndex == rowInfo.MemberIndex && _rowsInfo[index].Member.LevelDepth <= rowInfo.Member.LevelDepth))
                    {
                        break;
                    }
                    if ((_rowsInfo[index].RowInfoType == RowInfoType.GroupByRow))
                    {
                        _rowsInfo.RemoveAt(index);
                        continue;
                    }
                    index++;
                }
            }
            else
            {
                // Expanding an entry that is missing from the list or is last in it appends all
                // its children at the end.
                if (index == -1 || (index + 1) == _rowsInfo.Count)
                    _rowsInfo.AddRange(rowInfo.Children);
                else
                {
                    int j = 0;
                    for (index++; j < rowInfo.Children.Count && index < _rowsInfo.Count; index++)
                    {
                        // Each child is inserted before the first following entry that is a group
                        // row or whose parent chain contains that child. The inserted child is
                        // then stepped over, so the same entry is checked against the next child.
                        // Reaching the list end stops insertion.
                        if (HasCommonPath(_rowsInfo[index].Parent, rowInfo.Children[j]) 
                            || _rowsInfo[index].RowInfoType==RowInfoType.GroupByRow)
                        {
                            _rowsInfo.Insert(index, rowInfo.Children[j]);
                            j++;
                        }
                    }
                }
            }

            // The flag is flipped after the list change because the branch above is chosen by its
            // old value.
            rowInfo.IsExpanded = !rowInfo.IsExpanded;
            Grid.InvalidateScrollPanel();
        }

        private bool HasCommonPath(RowInfo info, RowInfo info1)
        {
                        
            // The walk starts at info itself, so true means info1 is info or one of its ancestors;
            // a null info gives false.
            for (RowInfo parent = info; parent != null; parent = parent.Parent)
            {
                if (parent == info1)
                {
                    return true;
                }
            }
            return false;            
        }


        public XamPivotGridGrouping Grid
        {
            get;
            set;
        }

        public override int RowsCount
        {
            get
            {
                if (Grid.UseRowGroupByView && Grid.DataSource != null && Grid.GroupingDataSourceState != null && Grid.GroupingDataSourceState.RowsGroups.Count > 0)
                {
                    return _rowsInfo.Count;
                }
                return Grid.DataRows.Count;
            }
        }

        public override object GetRowInfo(PivotRowBase row)
        {
            foreach (RowInfo rowInfo in _rowsInfo)
            {
                // Matching is by tuple index, and a group row and the data row from the same tuple
                // share it, so the earlier entry wins: for tuple 5, the group row is returned.
                if (row.Index == rowInfo.Index)
                {
                    return rowInfo;
                }
            }
            return null;
        }

        public override int GetRowVisibleIndex(PivotRowBase row)
        {
            foreach (RowInfo rowInfo in _rowsInfo)
            {
                if (row.Index == rowInfo.Index)
                {
                    // Returns the list position of the first entry matching the tuple index, or -1
                    // when none matches.
                    return _rowsInfo.IndexOf(rowInfo);
                }
            }
            return -1;
        }
    }

}
