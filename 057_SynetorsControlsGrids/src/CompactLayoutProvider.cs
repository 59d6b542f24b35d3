/*
 * Builds the row header cells for the visible part of a pivot grid's row axis in the compact
 * layout, where each member's cell is placed inside its member position's column block and shifted
 * by its level depth. The entry method shares the target collection with DataProvider, lets
 * PrepareAxisHeaderCell pick the visual tuples and their real indexes, and the private overload
 * then creates cells or merges them with the row above. For members with children, one of two
 * CheckIsExpanded variants, chosen by the grid's ParentInFrontForRows, scans AxisTuples forward or
 * backward for a child level and counts how many visible rows the parent cell must span.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Synetors.Olap.Utilities;
using Synetors.Olap.Data;
using Synetors.Olap;
using System.Windows.Controls;
using Synetors.Shared;
using Synetors.Controls.Grids.Primitives;
using System.Windows.Media.Animation;


namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Row axis layout provider compacting all levels in seperte single column.
	/// </summary>
	public class CompactLayoutProvider
		: RowAxisProvider
	{
		#region Methods

		#region Public

		#region Constructor

		/// <summary>
		/// Initializes the layout provider.
		/// </summary>
		/// <param name="gridLayout">Parent grid layout.</param>
		/// <param name="isParentInFront">If true parent cells are out of order are arranged before the child cells. Otherwise they are after the childs.</param>
        public CompactLayoutProvider(PivotGridLayout gridLayout, bool isParentInFront)
            : base(gridLayout, isParentInFront)
		{
		}

		#endregion // Constructor

		#endregion // Public

		#region Internal

        /// <summary>
        /// Creating visual header cell from the recived synetors tuple. Creating dervied classes of <see cref="PivotHeaderCell"/> and adding them to
        /// superior collection.
        /// </summary>
        /// <param name="startIndex">Zero based index of the first tuple in visual order.</param>
        /// <param name="axisCount">Number of tuples to arrange.</param>
        /// <param name="axisHeaderCells">Collection receiving the created header cells.</param>
        /// <remarks>You can think of <b>visual order</b> as physical order in which the layout will be arragned in grid header(column, row or filter axis header).</remarks>
        internal override void GetVisibleAxisHeaderCells(int startIndex, int axisCount, Collection<PivotHeaderCell> axisHeaderCells)
        {
            // The collection is handed to DataProvider before any cell is created, so both objects
            // hold the same list during this pass.
            this.AxisHeaderCells = axisHeaderCells;
            this.DataProvider.AxisHeaderCells = axisHeaderCells;
            // PrepareAxisHeaderCell takes the start index by ref and may change it; the value it
            // leaves, not startIndex, is the visual index of visualTuples[0].
            int startIndexRef = startIndex;
            List<int> realTupleIndexes;
            Collection<ITuple> visualTuples = this.PrepareAxisHeaderCell(ref startIndexRef, axisCount, out realTupleIndexes);
            this.GetVisibleAxisHeaderCells(visualTuples, startIndexRef, realTupleIndexes);
        }

        /// <summary>
        /// Creating visual header cell from the recived list of synetors tuples. Creating dervied classes of <see cref="PivotHeaderCell"/> and adding them to
        /// superior collection.
        /// </summary>
        private void GetVisibleAxisHeaderCells(Collection<ITuple> visualTuples, int startIndexRef, List<int> realTupleIndexes)
        {
            // Each visual tuple needs its index in AxisTuples, and the two lists are read in
            // parallel by position, so their lengths must match.
            if (visualTuples.Count != realTupleIndexes.Count)
            {
                throw new ArgumentException(Resources.GetString("InvalidIndexiesCount"), "realTupleIndexes");
            }
            // Null on the first tuple, so no merge can happen there and every member position gets
            // a new cell.
            List<IMember> prevTupleMembers = null;

            // Maps a member position to the last cell created at that position. It is filled for
            // every position of the first tuple, which lets the merge test index it without a key
            // check.
            Dictionary<int, PivotHeaderCell> createdCells = new Dictionary<int, PivotHeaderCell>();

            int tupleIndex = 0;
			foreach (var visualTuple in visualTuples)
			{
				int memberIndex = 0;
				foreach (var currentMember in visualTuple.Members)
				{
                    // A member equal to the one above at the same position, where IsMergeNeeded
                    // agrees and CreatedCellContains still holds the earlier cell, extends that
                    // cell by one row instead of creating another.
                    if ((prevTupleMembers != null) && ((prevTupleMembers[memberIndex].UniqueName == currentMember.UniqueName)
                        && (this.IsMergeNeeded(prevTupleMembers, visualTuple, memberIndex)))
                        && this.CreatedCellContains(createdCells[memberIndex]))
                    {
                        var oldCel = createdCells[memberIndex];
                        oldCel.RowSpan += 1;
                        ++memberIndex;
                        continue;
                    }

					// MaxAxisTupleDepth holds cumulative depths per member position. With [3, 5],
					// a member at position 1 with LevelDepth 1 gets layoutIndex 1 + 3 = 4.
					int layoutIndex = currentMember.LevelDepth + ((memberIndex == 0) ? 0 : this.MaxAxisTupleDepth[memberIndex - 1]);
                    // The span fills the rest of the position's block: for the same member, (5 -
                    // 3) - 1 = 1; at position 0 with LevelDepth 2, 3 - 2 = 1.
                    int axisSpan = ((memberIndex == 0) ? this.MaxAxisTupleDepth[0] : (this.MaxAxisTupleDepth[memberIndex] - this.MaxAxisTupleDepth[memberIndex - 1])) - currentMember.LevelDepth;

					// The cell gets both the visual index (offset by the adjusted start) and the
					// real index in AxisTuples.
					var createdCell = this.CreateHeaderCell(layoutIndex, axisSpan, currentMember, tupleIndex + startIndexRef, memberIndex, realTupleIndexes[tupleIndex]);
					this.AxisHeaderCells.Add(createdCell);
                    createdCells[memberIndex] = createdCell;

                    if (currentMember.HasChildren)
                    {
                        createdCell.IsToggleVisible = true;
                        int realTupleIndex = realTupleIndexes[tupleIndex];
                        int childSpan;
                        // childSpan is the number of visible rows that hold this member's
                        // children; it is 0 when the member is not expanded.
                        bool isExpanded = this.CheckIsExpanded(tupleIndex, realTupleIndex, memberIndex, currentMember, visualTuples, out childSpan);

                        if (isExpanded)
                        {                            
                            // An expanded parent spans its own row plus its visible children's
                            // rows, and is marked IsFake.
                            createdCell.RowSpan += childSpan;
                            createdCell.IsFake = true;

                            // When children come before the parent, the cell's row is replaced by
                            // DataProvider.GetRow for the visual index and child span. This test
                            // uses this.ParentInFront, while the expansion check uses the grid's
                            // ParentInFrontForRows.
                            if (!this.ParentInFront)
                            {
                                createdCell.Row = this.DataProvider.GetRow(tupleIndex + startIndexRef, childSpan);
                            }
                        }
                        createdCell.SetIsExpandedSilence(isExpanded);
                    }
					++memberIndex;
				}
                // A copy of the members is kept for the next tuple's merge test.
                prevTupleMembers = new List<IMember>(visualTuple.Members);
                ++tupleIndex;
			}
        }

        private bool CheckIsExpanded(int tupleIndex, int realTupleIndex, int memberIndex, IMember currentMember, Collection<ITuple> visualTuples, out int childrenSpan)
        {
            childrenSpan = 0;
            if (this.GridLayout.Grid.ParentInFrontForRows)
            {
                return this.CheckIsExpandedParentInFront(tupleIndex, realTupleIndex, memberIndex, currentMember, visualTuples, out childrenSpan);
            }
            else
            {
                return this.CheckIsExpandedParentInFrontFalse(tupleIndex, realTupleIndex, memberIndex, currentMember, visualTuples, out childrenSpan);
            }
        }

        /// <summary>
        /// Scans forward from the tuple after the parent. Tuples that satisfy IsChild are skipped,
        /// and the first remaining tuple decides: if its member is exactly one level deeper, the
        /// parent counts as expanded.
        /// </summary>
        private bool CheckIsExpandedParentInFront(int tupleIndex, int realTupleIndex, int memberIndex, IMember currentMember, Collection<ITuple> visualTuples, out int childrenSpan)
        {
            childrenSpan = 0;
            int memberLevelDepth = currentMember.LevelDepth;
            int visualTupleIndex = tupleIndex + 1;
            realTupleIndex++;
            int actualTuplesCount = this.AxisTuples.Count;
            int visualTuplesCount = visualTuples.Count;
            ITuple visualTuple = visualTuples[tupleIndex];
            // The visual index is compared with the AxisTuples count, not the visual count, so the
            // visual bound is checked again below.
            while (visualTupleIndex < actualTuplesCount && realTupleIndex < actualTuplesCount)
            {
                ITuple realTuple = this.AxisTuples[realTupleIndex];
                if (this.IsChild(visualTuple, realTuple, memberIndex))
                {
                    realTupleIndex++;
                    visualTupleIndex++;
                    continue;
                }
                int currentMemberLevelDepth = realTuple.Members[memberIndex].LevelDepth;
                // For example, a parent at depth 0 followed by real tuples at depths 1, 1 and 0 is
                // expanded, and visual tuples at depths 1, 1 and 0 give childrenSpan 2.
                if ((currentMemberLevelDepth - memberLevelDepth) == 1)
                {
                    // When the children lie past the visible window, a span of 1 is still
                    // reported.
                    if (visualTupleIndex >= visualTuplesCount)
                    {
                        childrenSpan = 1;
                    }
                    while (visualTupleIndex < visualTuplesCount)
                    {
                        realTuple = visualTuples[visualTupleIndex];
                        currentMemberLevelDepth = realTuple.Members[memberIndex].LevelDepth;
                        if (currentMemberLevelDepth <= memberLevelDepth)
                        {
                            break;
                        }

                        childrenSpan++;
                        visualTupleIndex++;
                    }
                    return true;
                }
                else
                {
                    // A sibling or shallower member right after the parent means its children are
                    // not in the tuple set.
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of the forward scan, walking backward because children precede the parent. There
        /// is no span-of-1 fallback when the visible tuples start right at the parent.
        /// </summary>
        private bool CheckIsExpandedParentInFrontFalse(int tupleIndex, int realTupleIndex, int memberIndex, IMember currentMember, Collection<ITuple> visualTuples, out int childrenSpan)
        {
            childrenSpan = 0;
            int memberLevelDepth = currentMember.LevelDepth;
            int visualTupleIndex = tupleIndex - 1;
            realTupleIndex--;
            int visualTuplesCount = visualTuples.Count;
            int actualTuplesCount = this.AxisTuples.Count;
            ITuple visualTuple = visualTuples[tupleIndex];
            while (realTupleIndex > -1)
            {
                ITuple realTuple = this.AxisTuples[realTupleIndex];
                // Only the real index moves when a tuple is skipped; the visual walk below starts
                // from the tuple just before the parent.
                if (this.IsChild(visualTuple, realTuple, memberIndex))
                {
                    realTupleIndex--;
                    continue;
                }
                int currentMemberLevelDepth = realTuple.Members[memberIndex].LevelDepth;
                if ((currentMemberLevelDepth - memberLevelDepth) == 1)
                {
                    // Counts preceding visible tuples whose member is deeper than the parent and
                    // stops at the first one at or above the parent's depth.
                    while (visualTupleIndex > -1)
                    {
                        realTuple = visualTuples[visualTupleIndex];
                        currentMemberLevelDepth = realTuple.Members[memberIndex].LevelDepth;
                        if (currentMemberLevelDepth <= memberLevelDepth)
                        {
                            break;
                        }

                        childrenSpan++;
                        visualTupleIndex--;
                    }
                    return true;
                }
                else
                {
                    break;
                }
            }
            return false;
        }

		#endregion // Internal

		#endregion // Methods
	}
}
