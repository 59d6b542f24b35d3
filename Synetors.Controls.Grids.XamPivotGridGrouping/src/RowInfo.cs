/*
 * Represents one entry of a grouped row view: a group-by header row or a data row, tied to an OLAP
 * member and, through Parent and Children, to the other entries of the same tree. GetRow turns the
 * entry into a grid row. For a group row it builds a PivotGroupByRow with one group cell on the
 * first call and returns that cached row afterwards. For a data row it returns the layout's row at
 * Index and stamps it with VisibleRowIndex.
 */
using System;
using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Controls.Grids
{ 
    public class RowInfo
    {
        /// <summary>
        /// Holds the group-by row built on the first GetRow call for a group entry; it stays null
        /// for data entries, so Row is null for them.
        /// </summary>
        private PivotRowBase _row;

        public RowInfo()
        {            
            CreatedChildren = new Dictionary<string, RowInfo>();
            Children = new List<RowInfo>();
        }

        public RowInfoType RowInfoType
        {
            get;
            set;
        }
        public RowInfo Parent
        {
            get;
            set;
        }

        public List<RowInfo> Children
        {
            get;
            set;
        }

        public int Index
        {
            get;
            set;
        }

        public int VisibleRowIndex
        {
            get;
            set;
        }

        public IMember Member
        {
            get;
            set;
        }

        public string MemberName
        {
            get;
            set;
        }

        public int MemberIndex
        {
            get;
            set;
        }

        public bool IsExpanded
        {
            get;
            set;
        }

        public Dictionary<string, RowInfo> CreatedChildren
        {
            get;
            set;
        }

        public PivotRowBase Row
        {
            get
            {
                return _row;
            }
        }

        public PivotRowBase GetRow(XamPivotGrid grid)
        {
            if (RowInfoType == RowInfoType.GroupByRow)
            {
                if (_row == null)
                {
                    PivotGroupByRow row = new PivotGroupByRow(grid.GridLayout);
                    PivotRowGroupByCell groupByItem = new PivotRowGroupByCell()
                    {
                        Grid = grid,
                        Row = row,
                        Member = Member
                    };
                    groupByItem.SetIsExpandedSilence(IsExpanded);
                    // The expand toggle shows when the member reports children; otherwise it shows
                    // only if child entries were linked into Children.
                    if (Member.HasChildren)
                        groupByItem.IsToggleVisible = true;
                    else
                        groupByItem.IsToggleVisible = Children.Count > 0;
                    row.GroupCells = new List<PivotGroupByCell>() { groupByItem };
                    
                    int[] maxDepths = grid.GridLayout.Result.RowAxis.MaxDepthAxis;
                    // Level for the first member is its own depth; later members are offset by the
                    // max depth of the previous hierarchy, e.g. maxDepths {3,2}, MemberIndex 1,
                    // LevelDepth 1 gives 3 + 1 = 4.
                    int level = MemberIndex == 0 ? Member.LevelDepth : maxDepths[MemberIndex - 1] + Member.LevelDepth;
                    row.Level = level;
                    row.VisibleIndex = VisibleRowIndex;
                    row.RowInfo = this;
                    _row = row;
                }
                return _row;
            }
            else
            {
                // Data rows are not cached: each call takes the layout row at Index, the tuple
                // position, and overwrites its VisibleIndex.
                PivotDataRow row = grid.GridLayout.Rows[Index];
                row.VisibleIndex = VisibleRowIndex;
                return row;
            }
        }

        public override string ToString()
        {
            return Member.Name;
        }

        
    }
}
