/*
 * Supplies a pivot grid layout with header tuples for an axis where a parent tuple comes after the
 * tuples it spans, because totals follow their children. Parent lookups search forward from a
 * tuple, and span counts look backward from it. GetRow and GetColumn subtract that span to reach
 * the first row or column a header covers. PrepareTupleSequence cuts a window from AxisTuples,
 * appends the trailing parent tuples needed for width calculation, and returns their real
 * positions alongside. Most methods compare Members[memberIndex].LevelDepth of neighbouring
 * tuples, so they depend on the AxisTuples order.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using Synetors.Olap.Data;
using Synetors.Olap;
using Synetors.Controls.Grids.Primitives;
using Synetors.Collections;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;

namespace Synetors.Controls.Grids
{
	internal class DataProviderReversed : DataProviderBase
	{
		#region Constructor

		public DataProviderReversed(PivotGridLayout gridLayout)
			: base(gridLayout)
		{
		}

		#endregion //Constructor

		#region Methods

		#region PrepareTupleSequence

		/// <summary>
		/// Returns null when there is no result; startIndex is read but never changed, and
		/// realTupleIndexes holds the AxisTuples position of each returned tuple in the same order.
		/// </summary>
		internal override Collection<ITuple> PrepareTupleSequence(ref Int32 startIndex, Int32 count, out List<Int32> realTupleIndexes)
		{
			realTupleIndexes = new List<Int32>();

			if (GridLayout.Result == null)
				return null;

			var res = new Collection<ITuple>();

			// The window is clamped to the axis length: startIndex 8, count 5 and 10 tuples give
			// endIndex 10, so tuples 8 and 9 are taken.
			var endIndex = startIndex + count;

			if (AxisTuples.Count < endIndex)
				endIndex = AxisTuples.Count;

			Int32 i = startIndex;

			for (; i < endIndex; i++)
			{
				res.Add(AxisTuples[i]);

				realTupleIndexes.Add(i);
			}

			if (res.Count == 0)
				return res;

			// Get the last tuple which has Span > 0 (have children)
			var tuple = res[res.Count - 1];

			// Walks back from the last member to the innermost member whose depth is not 0; if
			// every member is at depth 0, the window is returned unchanged.
			if (tuple.Members.Count > 0)
			{
				var memberIndex = tuple.Members.Count - 1;
				var curLD = tuple.Members[memberIndex].LevelDepth;

				while (curLD == 0 && memberIndex > 0)
				{
					curLD = tuple.Members[--memberIndex].LevelDepth;
				}

				if (curLD > 0)
				{
					// get the tuples that has spans
					for (; i < AxisTuples.Count; i++)
					{
						// Past the window, each tuple whose member is shallower than the current
						// depth, or at depth 0, is an enclosing parent and is added. Depth 0 moves
						// to the next outer member, and depth 0 at member 0 ends the scan.
						var tpl = AxisTuples[i];

						// if the parent tuple is not All or it has children bigger than 0
						if (tpl.Members[memberIndex].LevelDepth < curLD || tpl.Members[memberIndex].LevelDepth == 0)
						{
							// The count of cells must be the same as res.
							// We need it especially when we filter by measures because
							// when we don’t know each tuple spans that they correspond we cannot calculate the width of every 
							// header cell correctly
							res.Add(tpl);

							realTupleIndexes.Add(i);

							curLD = tpl.Members[memberIndex].LevelDepth;

							if (curLD == 0)
							{
								if (memberIndex == 0)
								{
									break;
								}

								memberIndex--;

								curLD = tpl.Members[memberIndex].LevelDepth;
							}
						}
					}
				}
			}
			return res;
		}

		#endregion //PrepareTupleSequence	
    
		#region HasToAddFakeCell
        
		internal override bool HasToAddFakeCell(IList<ITuple> tuples, Int32 tupleIndex, Int32 memberIndex, Int32 currentLevelDepth)
		{
			// The first tuple has no predecessor. Previous depth 3 against current depth 2 gives
			// true; equal depths give false.
			if (tupleIndex < 1)
				return false;

			var preTuple = tuples[tupleIndex - 1];

			var member = preTuple.Members[memberIndex];

			if (member.LevelDepth - currentLevelDepth >= 1)
				return true;

			return false;
		}

		#endregion //HasToAddFakeCell	

		#endregion //Methods
    
		#region IDataProvider Members
		#region GetRow

		internal override PivotDataRow GetRow(Int32 tupleIndex, Int32 span)
		{
			// The children precede the header, so tupleIndex minus span is the first row it
			// covers.
			return GridLayout.Rows[tupleIndex - span];
		}

		#endregion //GetRow	
    
		#region GetColumn

		internal override PivotDataColumn GetColumn(Int32 tupleIndex, Int32 span)
		{
			return GridLayout.Columns[tupleIndex - span];
		}

		#endregion //GetColumn	
    
		#region GetSpanLevel

		internal override Int32 GetSpanLevel(IList<ITuple> axisTuples, ITuple currentTuple, Int32 tupleIndex, Int32 memberIndex)
		{
			// Counts the consecutive earlier tuples whose member is deeper. With depths 2, 2, 1
			// and tupleIndex 2, span is 2, so GetRow(2, 2) returns Rows[0].
			var spanLevel = 0;
			var currentDepth = currentTuple.Members[memberIndex];

			// This loop depends on that, tuples should be sorted
			for (var i = (tupleIndex - 1); i > -1; i--)
			{
				var tmpDepth = axisTuples[i].Members[memberIndex].LevelDepth;

				if (tmpDepth <= currentDepth.LevelDepth)
				{
					break;
				}

				spanLevel++;
			}

			return spanLevel;
		}

		#endregion //GetSpanLevel

		#region GetParentMember

		internal override IMember GetParentMember(IMember member, Int32 axisIndex, Int32 memberIndex)
		{
			Int32 parentAxisIndex;
			return GetParentMember(member, axisIndex, memberIndex, out parentAxisIndex);
		}

		internal override IMember GetParentMember(IMember member, Int32 axisIndex, Int32 memberIndex, out Int32 parentAxisIndex)
		{
			if (member == null)
			{
				parentAxisIndex = -1;
				return null;
			}

			// Reversed axis
			for (var i = (axisIndex + 1); i < AxisTuples.Count; i++)
			{
				// The parent follows its member, so the first later tuple with a smaller depth is
				// returned; parentAxisIndex is -1 when there is none.
				var tmpMember = AxisTuples[i].Members[memberIndex];

				if (tmpMember.LevelDepth < member.LevelDepth)
				{
					parentAxisIndex = i;

					return tmpMember;
				}
			}

			parentAxisIndex = -1;

			return null;
		}

		#endregion //GetParentMember	

		#region GetRealAxisIndexAndSpan

		/// <summary>
		/// Example: names A1, A2, A at positions 0 to 2 with depths 2, 2, 1, memberVisible A and
		/// realAxisIndex 2. The first loop stops at 1, where A2 differs. The second loop counts 1
		/// and 0 as deeper, so span is 2 and the result is 0. realPos is i + 1 for the first tuple
		/// that is not deeper, or 0 when there is none.
		/// </summary>
		internal override Int32 GetRealAxisIndexAndSpan(IMember memberVisible, Int32 memberIndexVisible, Int32 realAxisIndex, out Int32 span)
		{
			span = 0;
			var realPos = 0;

			// Reversed axis
			for (var i = realAxisIndex - 1; i > -1; i--)
			{
				// Moves realAxisIndex back to the nearest earlier tuple whose member name differs;
				// if none differs, realAxisIndex is left as passed.
				var member = AxisTuples[i].Members[memberIndexVisible];

				if (member.UniqueName != memberVisible.UniqueName)
				{
					realAxisIndex = i;

					break;
				}
			}

			for (var i = realAxisIndex; i > -1; i--)
			{
				var member = AxisTuples[i].Members[memberIndexVisible];

				// Reversed axis
				if (member.LevelDepth > memberVisible.LevelDepth)
				{
					span++;
				}
				else
				{
					realPos = i + 1;

					break;
				}
			}

			return realPos;
		}

		#endregion //GetRealAxisIndexAndSpan
		#endregion //IDataProvider Members
	}
}
