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
    /// Row axis layout provider compacting all levels in one column.
    /// </summary>
	public class SuperCompactLayoutProvider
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
        public SuperCompactLayoutProvider(PivotGridLayout gridLayout, bool isParentInFront)
            : base(gridLayout, isParentInFront)
		{
		}

		#endregion // Constructor

		#endregion // Public

		#region Internal

        /// <summary>
        /// Checks if there is already a sell created for the specified cell. If not then it creates new one.
        /// </summary>
        /// <param name="tupleIndex">Index of the tuple in actual tuple collection.</param>
        /// <returns><see cref="PivotHeaderCell"/> associated with the tuple specified with the index passed as parameter.</returns>
        internal override PivotHeaderCell GetCell(int tupleIndex)
        {
            // Returns a single cell per member. Members repeated in neighbouring tuples reuse the
            // same cell.
            ITuple tuple = this.AxisTuples[tupleIndex];
            if (tuple.Members.Count < 1)
            {
                return null;
            }
            // Walks from the innermost member outwards, so the deepest member that differs from a
            // neighbour gets the cell.
            for (int i = tuple.Members.Count - 1; i > -1; --i)
            {
                ITuple prevTuple = (tupleIndex - 1) < 0 ? null : this.AxisTuples[tupleIndex - 1];
                ITuple nextTuple = (tupleIndex + 1) >= this.AxisTuples.Count ? null : this.AxisTuples[tupleIndex + 1];

                // In the first tuple, a member that the next tuple repeats is skipped so that an
                // inner member is chosen.
                if (tupleIndex == 0 && nextTuple != null && tuple.Members[i].UniqueName == nextTuple.Members[i].UniqueName)
                {
                    continue;
                }

                if (prevTuple == null || tuple.Members[i].UniqueName != prevTuple.Members[i].UniqueName || nextTuple == null || tuple.Members[i].UniqueName != nextTuple.Members[i].UniqueName)
                {
                    IMember member = tuple.Members[i];
                    // In super compact layout every member of a position shares the first column
                    // of that position, whatever its depth.
                    int layoutIndex = (i == 0) ? 0 : this.MaxAxisTupleDepth[i - 1];
                    int axisSpan = (i == 0) ? this.MaxAxisTupleDepth[0] : (this.MaxAxisTupleDepth[i] - this.MaxAxisTupleDepth[i - 1]);

                    PivotHeaderCell cell;
                    if (this.TryGetValue(member, out cell, tupleIndex, i))
                    {
                        return cell;
                    }

                    PivotHeaderCell createdCell = this.CreateHeaderCell(0, axisSpan, member, layoutIndex, i, tupleIndex);

                    if (member.HasChildren)
                    {
                        createdCell.IsToggleVisible = true;
                        bool isExpanded = this.CheckIsExpanded(tupleIndex, i, member);
                        createdCell.SetIsExpandedSilence(isExpanded);
                    }

                    // Cached by member so that later lookups and CreateHeaderCell return this same
                    // instance.
                    this.CreatedCell[member] = createdCell;

                    return createdCell;
                }
            }
            return null;
        }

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
            this.AxisHeaderCells = axisHeaderCells;
            this.DataProvider.AxisHeaderCells = axisHeaderCells;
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
            if (visualTuples.Count != realTupleIndexes.Count)
            {
                throw new ArgumentException(Resources.GetString("InvalidIndexiesCount"), "realTupleIndexes");
            }
            List<IMember> prevTupleMembers = null;

            Dictionary<int, PivotHeaderCell> createdCells = new Dictionary<int, PivotHeaderCell>();

            int tupleIndex = 0;
			foreach (var visualTuple in visualTuples)
			{
				int memberIndex = 0;
				foreach (var currentMember in visualTuple.Members)
				{
                    if ((prevTupleMembers != null) && ((prevTupleMembers[memberIndex].UniqueName == currentMember.UniqueName)
                        && (this.IsMergeNeeded(prevTupleMembers, visualTuple, memberIndex)))
                        && this.CreatedCellContains(createdCells[memberIndex]))
                    {
                        var oldCel = createdCells[memberIndex];
                        oldCel.RowSpan += 1;
                        ++memberIndex;
                        continue;
                    }

                    int layoutIndex = currentMember.LevelDepth + ((memberIndex == 0) ? 0 : this.MaxAxisTupleDepth[memberIndex - 1]);
                    // Unlike the compact layout, the span is not reduced by the level depth, so
                    // the cell covers the whole range of its position.
                    int axisSpan = (memberIndex == 0) ? this.MaxAxisTupleDepth[0] : (this.MaxAxisTupleDepth[memberIndex] - this.MaxAxisTupleDepth[memberIndex - 1]);

					var createdCell = this.CreateHeaderCell(layoutIndex, axisSpan, currentMember, tupleIndex + startIndexRef, memberIndex, realTupleIndexes[tupleIndex]);
					this.AxisHeaderCells.Add(createdCell);
                    createdCells[memberIndex] = createdCell;

                    if (currentMember.HasChildren)
                    {
                        createdCell.IsToggleVisible = true;
                        bool isExpanded = this.CheckIsExpanded(realTupleIndexes[tupleIndex], memberIndex, currentMember);

                        createdCell.SetIsExpandedSilence(isExpanded);
                    }
					++memberIndex;
				}
                prevTupleMembers = new List<IMember>(visualTuple.Members);

                ++tupleIndex;
			}
        }

        /// <summary>
        /// Uses the full AxisTuples list with the real index, so no child span is computed here.
        /// </summary>
        private bool CheckIsExpanded(int realTupleIndex, int memberIndex, IMember currentMember)
        {
            if (this.GridLayout.Grid.ParentInFrontForRows)
            {
                return this.CheckIsExpandedParentInFront(realTupleIndex, memberIndex, currentMember);
            }
            else
            {
                return this.CheckIsExpandedParentInFrontFalse(realTupleIndex, memberIndex, currentMember); 
            }
        }

        /// <summary>
        /// True only when the first tuple after the IsChild run is exactly one level deeper than
        /// the member.
        /// </summary>
        private bool CheckIsExpandedParentInFront(int realTupleIndex, int memberIndex, IMember currentMember)
        {
            int memberLevelDepth = currentMember.LevelDepth;
            int visualTupleIndex = realTupleIndex + 1;
            int actualTuplesCount = this.AxisTuples.Count;
            ITuple visualTuple = this.AxisTuples[realTupleIndex];
            while (visualTupleIndex < actualTuplesCount)
            {
                ITuple realTuple = this.AxisTuples[visualTupleIndex];
                if (this.IsChild(visualTuple, realTuple, memberIndex))
                {
                    visualTupleIndex++;
                    continue;
                }
                int currentMemberLevelDepth = realTuple.Members[memberIndex].LevelDepth;
                if ((currentMemberLevelDepth - memberLevelDepth) == 1)
                {
                    return true;
                }
                else
                {
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// The same test scanning backwards, for layouts where parents follow their children.
        /// </summary>
        private bool CheckIsExpandedParentInFrontFalse(int realTupleIndex, int memberIndex, IMember currentMember)
        {
            int memberLevelDepth = currentMember.LevelDepth;
            int visualTupleIndex = realTupleIndex - 1;
            int actualTuplesCount = this.AxisTuples.Count;
            ITuple visualTuple = this.AxisTuples[realTupleIndex];
            while (visualTupleIndex > -1)
            {
                ITuple realTuple = this.AxisTuples[visualTupleIndex];
                if (this.IsChild(visualTuple, realTuple, memberIndex))
                {
                    visualTupleIndex--;
                    continue;
                }
                int currentMemberLevelDepth = realTuple.Members[memberIndex].LevelDepth;
                if ((currentMemberLevelDepth - memberLevelDepth) == 1)
                {
                    return true;
                }
                else
                {
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates and initilizes header cell with parent synetors memebr, physical indexes on layout index, axis index and column and their spna.
        /// </summary>
        /// <param name="layoutIndex">Zero based index of the tuple in layout order.</param>
        /// <param name="axisSpan">The size of the cell on axis levels.</param>
        /// <param name="member">Member inside a tuple.</param>
        /// <param name="axisIndex">Vertical physical index of the member.</param>
        /// <param name="memberIndex">Horizontal physical index of the member.</param>
        /// <param name="realAxisIndex">Zero based index reflecting the real position of tuple in synetors tuples collection.</param>
        /// <returns>The newly created header cell.</returns>
        protected override PivotHeaderCell CreateHeaderCell(
            int layoutIndex, int axisSpan, IMember member, int axisIndex, int memberIndex, int realAxisIndex)
        {
            // A cell already cached for this member is reused. Its spans and row are reset, so
            // merging done in an earlier pass does not carry over.
            var row = this.Rows[realAxisIndex] as PivotDataRow;
            PivotHeaderCell cell = null;
            if (this.CreatedCell.TryGetValue(member, out cell))
            {
                cell.ColumnSpan = axisSpan;
                cell.RowSpan = 1;
                cell.Row = row;

                return cell;
            }

            // Every cell in a position is placed in that position's first column.
            int columnIndex = (memberIndex == 0) ? 0 : this.MaxAxisTupleDepth[memberIndex - 1];
            var column = this.Columns[columnIndex];
            cell = new PivotSuperCompactHeaderCell();
            cell.Grid = this.GridLayout.Grid;
            cell.Row = row;
            cell.Column = column;
            cell.ColumnSpan = axisSpan;
            cell.Member = member;
            cell.MemberIndex = memberIndex;

            this.CreatedCell[member] = cell;
            return cell;
        }

		#endregion // Internal

		#endregion // Methods
	}
}
