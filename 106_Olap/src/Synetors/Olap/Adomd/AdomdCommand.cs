/*
 * Runs an MDX query through the ADOMD.NET client and turns the returned cell set into the
 * library's result model, which it reports by raising the completion event. ExecuteCommandAsync
 * builds the command text and executes it on the wrapped client connection. It copies axes,
 * positions, members and cells into plain GridData objects, then passes the column axis, the row
 * axis and the flat cell list to GenerateResult. GenerateResult builds each axis with
 * GenerateAxis, which matches members to the cube's levels and flags totals, and lays the flat
 * cells into a row-by-column grid with FillCellData.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.AnalysisServices.AdomdClient;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Adomd;
using Synetors.Olap.Xmla;

namespace Synetors.Olap.Adomd
{
	public class AdomdCommand : XmlaCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AdomdCommand"/> class.
		/// </summary>
		/// <param name="connection">The connection.</param>
		public AdomdCommand(XmlaConnection connection)
			: base(connection)
		{
		}
		/// <summary>
		/// Executes the command asynchronously.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="connection">The connection.</param>
		[System.Security.SecuritySafeCritical]
		public override void ExecuteCommandAsync(IMdxQuery query, XmlaConnection connection)
		{
			string commandText = this.GenerateCommand(query);

			// Cancellation is checked only here, before the query is sent; no later step in this
			// method looks at it again.
			if (base.CancelPending) return;
			GridData gridData = new GridData() { Axes = new List<AxisData>() };
			// The cast requires the passed connection to be this library's AdomdConnection, whose
			// Connection property creates and opens the client connection on first access.
			Microsoft.AnalysisServices.AdomdClient.AdomdConnection adomdConnection = ((AdomdConnection)connection).Connection;
			Microsoft.AnalysisServices.AdomdClient.AdomdCommand command = new Microsoft.AnalysisServices.AdomdClient.AdomdCommand(commandText, adomdConnection);
			CellSet cellSet = command.ExecuteCellSet();

			foreach (Axis axis in cellSet.Axes)
			{
				AxisData axisData = new AxisData() { Positions = new List<PositionData>() };
				foreach (Position position in axis.Positions)
				{
					PositionData posData = new PositionData() { Ordinal = position.Ordinal, Members = new List<MemberData>() };
					foreach (Microsoft.AnalysisServices.AdomdClient.Member mdxMember in position.Members)
					{
						// When PARENT_UNIQUE_NAME is missing or null, parentName stays empty;
						// GenerateAxis later compares this value with member unique names to
						// detect totals.
						Microsoft.AnalysisServices.AdomdClient.MemberProperty parentMemberProperty = mdxMember.MemberProperties.Find("PARENT_UNIQUE_NAME");
						string parentName = string.Empty;
						if (parentMemberProperty != null && parentMemberProperty.Value != null)
						{
							parentName = parentMemberProperty.Value.ToString();
						}

						MemberData memberData = new MemberData()
						{
							Caption = mdxMember.Caption,
							ChildCount = (int)mdxMember.ChildCount,
							LevelDepth = mdxMember.LevelDepth,
							LevelName = mdxMember.LevelName,
							Name = mdxMember.Name,
							ParentUniqueName = parentName,
							UniqueName = mdxMember.UniqueName,
							DrilledDown = mdxMember.DrilledDown,
							ParentSameAsPrevious = mdxMember.ParentSameAsPrevious
						};

						posData.Members.Add(memberData);
					}

					axisData.Positions.Add(posData);
				}

				gridData.Axes.Add(axisData);
			}

			gridData.Cells = new List<CellData>();
			foreach (Cell mdxCell in cellSet.Cells)
			{
				CellData cellData = new CellData()
				{
					FormattedValue = mdxCell.FormattedValue,
					Value = mdxCell.Value
				};

				gridData.Cells.Add(cellData);
			}

			// Axes come back with columns first and rows second. When the query has no column
			// axis, the row axis sits at index 0; for example, a rows-only query reads its rows
			// from Axes[0].
			AxisData columnAxis = null;
			if (query.ColumnAxis != null)
			{
				columnAxis = gridData.Axes[0];
			}
			AxisData rowAxis = null;
			if (query.RowAxis != null)
			{
				rowAxis = gridData.Axes[columnAxis == null ? 0 : 1];
			}
			IResult result = GenerateResult(columnAxis, rowAxis, gridData.Cells, query.Cube);

			// The work above runs synchronously, so the completion event is raised within this
			// call, before the method returns.
			base.OnExecuteCommandCompleted(new ExecuteCommandCompletedEventArgs(result, null, false, query));
		}

		private static Synetors.Olap.Data.Base.Result GenerateResult(AxisData columnAxis, AxisData rowAxis, List<CellData> cellsData, ICube cube)
		{
			Synetors.Olap.Data.Base.ResultAxis columns = GenerateAxis(columnAxis, cube);
			Synetors.Olap.Data.Base.ResultAxis rows = GenerateAxis(rowAxis, cube);

			ICell[,] resultCells = new Synetors.Olap.Data.ICell[rows.Tuples.Count, columns.Tuples.Count];
			FillCellData(resultCells, cellsData);

			// The shared empty result is returned only when both axes are empty and no cell was
			// written at the first grid position.
			if (columns == Synetors.Olap.Data.Base.ResultAxis.Empty
				&& rows == Synetors.Olap.Data.Base.ResultAxis.Empty
				&& resultCells[0, 0] == null)
			{
				return Synetors.Olap.Data.Base.Result.Empty;
			}

			return new Synetors.Olap.Data.Base.Result(rows, columns, resultCells);
		}

		private static void FillCellData(ICell[,] cells, List<CellData> cellsData)
		{
		    if (cellsData == null)
		    {
		        return;
		    }

		    int colCount = cells.GetLength(1);

			for (int i = 0; i < cellsData.Count; i++)
			{
				CellData cellData = cellsData[i];
				// Cells arrive as one flat row-major list, so index i maps to column i % colCount
				// and row i / colCount; with 3 columns, cell 7 lands in row 2, column 1.
				int c = i % colCount;
				int r = i / colCount;
				cells[r, c] = new Synetors.Olap.Data.Base.Cell(cellData.Value, cellData.FormattedValue);
			}
		}

		private static Synetors.Olap.Data.Base.ResultAxis GenerateAxis(AxisData axis, ICube cube)
		{
			List<Synetors.Olap.Data.ITuple> resultTuples = new List<ITuple>();
			// A missing axis, or one with no positions, yields the shared empty axis.
			if (axis == null || axis.Positions.Count == 0)
			{
				return Synetors.Olap.Data.Base.ResultAxis.Empty;
			}

			var levels = cube.Dimensions.SelectMany(d => d.Hierarchies).SelectMany(h => h.Levels);
			PositionData previousTuple = null;
			foreach (var tuple in axis.Positions)
			{
                List<Synetors.Olap.Data.IMember> resultMembers = new List<IMember>();
				int memberIndex = 0;
				foreach (var member in tuple.Members)
				{
					bool isTotal = false;
					// A member counts as a total when it is drilled down. It also counts when its
					// parent differs from the previous tuple's member at the same index and that
					// previous member's parent is this member. For example, if the previous member
					// is [H].[A].[x] with parent [H].[A], then a current member [H].[A] is a
					// total.
					if (member.DrilledDown)
					{
						isTotal = true;
					}
					else if (!member.ParentSameAsPrevious && previousTuple != null)
					{
						if (previousTuple.Members[memberIndex].ParentUniqueName == member.UniqueName)
						{
							isTotal = true;
						}
					}

                    string name = member.Name;
                    string uniqueName = member.UniqueName;
                    string caption = member.Caption;
                    string parentUniqueName = member.ParentUniqueName;
                    string levelName = member.LevelName;
                    int levelDepth = member.LevelDepth;
                    int childCount = member.ChildCount;
                    bool drilledDown = member.DrilledDown;
                    bool parentSameAsPrevious = member.ParentSameAsPrevious;
                    
					// levels is a deferred LINQ query, so each lookup re-enumerates every
					// dimension, hierarchy and level of the cube to match the member's level name.
					Synetors.Olap.Data.ILevel level = levels.FirstOrDefault(l => l.UniqueName == levelName);

                    
					Synetors.Olap.Data.IMember resultMember = null;
					// If the cube's level already holds a member with this unique name, the new
					// Member reuses that member's UniqueId; otherwise the overload without an id
					// is used.
					if (level == null || !level.TryGetMember(uniqueName, out resultMember))
					{
						resultMember = new Synetors.Olap.Data.Adomd.Member(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, level, childCount, drilledDown, parentSameAsPrevious, isTotal);
					}
					else
					{
						resultMember = new Synetors.Olap.Data.Adomd.Member(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, level, childCount, drilledDown, parentSameAsPrevious, isTotal, resultMember.UniqueId);
					}

                    resultMembers.Add(resultMember);
                    memberIndex++;
                }
                // previousTuple is updated only after all of a tuple's members are processed, so
                // the total check always compares with the immediately preceding position.
                previousTuple = tuple;

				Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple curreentTuple = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple(
					new OlapElementCollection<IMember>(resultMembers));

				resultTuples.Add(curreentTuple);
			}

			return new Synetors.Olap.Data.Base.ResultAxis(new System.Collections.ObjectModel.ReadOnlyCollection<Synetors.Olap.Data.ITuple>(resultTuples));
		}
	}
}
