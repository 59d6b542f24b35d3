/*
 * Runs an MDX query through the ADOMD.NET client and turns the returned cell set into the
 * library's result model. ExecuteCommandAsync builds the command text, reports cancellation early,
 * runs the query and waits for the cell set, then copies axes, positions, members and cells into
 * an intermediate GridData. It then chooses the column and row axes by the query's shape.
 * GenerateResult turns each chosen axis into tuples through GenerateAxis, which matches members
 * against the cube's levels, and lays the flat cell list into a row-by-column array through
 * FillCellData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Data.Xmla;
using Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;
using Synetors.Olap.Xmla;
using Microsoft.AnalysisServices.AdomdClient;
using ACXmla = Synetors.Olap.Xmla;
using IUPAXmla = Synetors.Olap.Data.Xmla;
using ResultAxis = Synetors.Olap.Data.Base.ResultAxis;

namespace Synetors.Olap.Adomd
{
    /// <summary>
    /// AdomdCommand object represents a Multidimensional Expressions (MDX) statement that is sent to a Microsoft SQL Server Analysis Services instance.
    /// </summary>
    public class AdomdCommand : XmlaCommand
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AdomdCommand"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public AdomdCommand(XmlaConnection connection)
            : base(connection)
        {
        }

        #endregion

        /// <summary>
        /// Executes the specified MDX statement against the connection.
        /// </summary>
        /// <param name="query">The query to be executed query.</param>
        /// <param name="connection">The connection.</param>
        [System.Security.SecuritySafeCritical]
        public override void ExecuteCommandAsync(IMdxQuery query, XmlaConnection connection)
        {
            // The command text is generated before the cancellation check, so the check runs only
            // after generation succeeds.
            string command = GenerateCommand(query);

            // A cancelled command raises the completed event with the cancelled flag set and returns.
            if (this.CancelPending)
            {
                // A cancelled run reports no result and no error, with the cancelled flag set to
                // true.
                this.OnExecuteCommandCompleted(new ExecuteCommandCompletedEventArgs(null, null, true, query));
                return;
            }

            GridData grid = new GridData { Axes = new List<AxisData>() };

            AdomdConnection conn = (AdomdConnection)connection;

            // The Connection property opens the underlying client connection on first access and
            // reuses it afterwards.
            Microsoft.AnalysisServices.AdomdClient.AdomdCommand command2 = new Microsoft.AnalysisServices.AdomdClient.AdomdCommand(command, conn.Connection);
            CellSet cs = command2.ExecuteCellSet();

            foreach (Microsoft.AnalysisServices.AdomdClient.Axis axis in cs.Axes)
            {
                AxisData axisData = new AxisData { Positions = new List<PositionData>() };
                foreach (Microsoft.AnalysisServices.AdomdClient.Position position in axis.Positions)
                {
                    PositionData posData = new PositionData { Ordinal = position.Ordinal, Members = new List<MemberData>() };
                    foreach (Microsoft.AnalysisServices.AdomdClient.Member member in position.Members)
                    {
                        // If the member has no PARENT_UNIQUE_NAME property, or its value is null,
                        // the parent stays an empty string rather than null.
                        string parent = string.Empty;
                        MemberProperty prop = member.MemberProperties.Find("PARENT_UNIQUE_NAME");
                        if (prop != null && prop.Value != null)
                            parent = prop.Value.ToString();

                        MemberData m = new MemberData
                        {
                            Caption = member.Caption,
                            ChildCount = (int)member.ChildCount,
                            LevelDepth = member.LevelDepth,
                            LevelName = member.LevelName,
                            Name = member.Name,
                            ParentUniqueName = parent,
                            UniqueName = member.UniqueName,
                            DrilledDown = member.DrilledDown,
                            ParentSameAsPrevious = member.ParentSameAsPrevious
                        };
                        posData.Members.Add(m);
                    }

                    axisData.Positions.Add(posData);
                }

                grid.Axes.Add(axisData);
            }

            grid.Cells = new List<CellData>();
            // Cells are appended in the order the cell set enumerates them. FillCellData assumes
            // that in this order the column index changes fastest.
            foreach (Microsoft.AnalysisServices.AdomdClient.Cell cl in cs.Cells)
            {
                CellData c = new CellData { FormattedValue = cl.FormattedValue, Value = cl.Value };
                grid.Cells.Add(c);
            }

            #region Create Axes and Cells

            // The column axis is axis 0 whenever the query has one. The row axis is then axis 1,
            // or axis 0 when there is no column axis. For example, a query with only a row axis
            // reads its rows from grid.Axes[0].
            AxisData columnAxis = null;
            if (query.ColumnAxis != null)
                columnAxis = grid.Axes[0];

            AxisData rowAxis = null;
            if (query.RowAxis != null)
                rowAxis = grid.Axes[columnAxis == null ? 0 : 1];

            IResult result = GenerateResult(columnAxis, rowAxis, grid.Cells, query.Cube);
            this.OnExecuteCommandCompleted(new ExecuteCommandCompletedEventArgs(result, null, false, query));            
            #endregion
        }



        #region Generate Result, Axis and Cells

        static Result GenerateResult(AxisData columnAxis, AxisData rowAxis, List<CellData> cellsData, ICube cube)
        {
            // A null or position-less axis becomes ResultAxis.Empty.
            ResultAxis xx = GenerateAxis(columnAxis, cube);
            ResultAxis yy = GenerateAxis(rowAxis, cube);

            // The array is indexed as [row, column], sized from the tuple counts of the two axes.
            ICell[,] cells = new ICell[yy.Tuples.Count, xx.Tuples.Count];

            FillCellData(cells, cellsData);

            // The result counts as empty only when both axes are empty and no cell was written at
            // [0, 0].
            if (xx == ResultAxis.Empty &&
                    yy == ResultAxis.Empty &&
                        cells[0, 0] == null)
            {
                return Result.Empty;
            }

            return new Result(yy, xx, cells);
        }

        static void FillCellData(ICell[,] cells, List<CellData> cellsData)
        {
            if (cellsData == null)
                return;

            // The column count comes from the array's second dimension, which is the column axis's
            // tuple count.
            int columns = cells.GetLength(1);

            for (int i = 0; i < cellsData.Count; i++)
            {
                CellData cellData = cellsData[i];
                // The flat index splits as column = i mod columns and row = i div columns. With 3
                // columns, i = 7 lands at row 2, column 1.
                int j = i % columns;
                int k = i / columns;

                cells[k, j] = new Synetors.Olap.Data.Base.Cell(cellData.Value, cellData.FormattedValue);
            }
        }

        static ResultAxis GenerateAxis(AxisData axis, ICube cube)
        {
            List<ITuple> tuples = new List<ITuple>();

            if (axis == null || axis.Positions.Count == 0)
                return ResultAxis.Empty;

            // This query is lazy, so every FirstOrDefault below walks all dimensions, hierarchies
            // and levels again.
            var levels = cube.Dimensions.SelectMany(d => d.Hierarchies).SelectMany(h => h.Levels);
            // This holds the previous position so that each member can be compared with the member
            // at the same index in the preceding tuple.
            PositionData parentPosition = null;
            foreach (PositionData position in axis.Positions)
            {
                List<IMember> members = new List<IMember>();
                int ind = 0;
                foreach (MemberData memberData in position.Members)
                {
                    // A member is flagged as having children when it is drilled down. It is also
                    // flagged when its parent is not the same as the previous member's, and the
                    // member at the same index in the previous position names it as its parent.
                    // The first position has no previous position, so only DrilledDown applies
                    // there.
                    bool hasChildren = false;
                    if (memberData.DrilledDown)
                        hasChildren = true;
                    else if (!memberData.ParentSameAsPrevious && parentPosition != null && parentPosition.Members[ind].ParentUniqueName == memberData.UniqueName)
                        hasChildren = true;

                    string name = memberData.Name;
                    string uniqueName = memberData.UniqueName;
                    string caption = memberData.Caption;
                    string parentUniqueName = memberData.ParentUniqueName;
                    string levelName = memberData.LevelName;
                    int levelDepth = memberData.LevelDepth;
                    int childCount = memberData.ChildCount;
                    bool drilledDown = memberData.DrilledDown;
                    bool parentSameAsPrevious = memberData.ParentSameAsPrevious;

                    // The member's LevelName is matched against each level's UniqueName.
                    var level = levels.FirstOrDefault(l => l.UniqueName == levelName);
                    IMember member = null;

                    Data.Adomd.Member ma;
                    // The cube's UniqueId is passed only when the level exists and already knows
                    // this member. Otherwise the member is built without it, with level possibly
                    // null.
                    if (level == null || !level.TryGetMember(uniqueName, out member))
                        ma = new Data.Adomd.Member(name, uniqueName, caption, parentUniqueName,
                            levelName, levelDepth, level, childCount, drilledDown, parentSameAsPrevious,
                            hasChildren);
                    else
                        ma = new Data.Adomd.Member(name, uniqueName, caption, parentUniqueName,
                            levelName, levelDepth, level, childCount, drilledDown, parentSameAsPrevious,
                            hasChildren, member.UniqueId);

                    members.Add(ma);
                    ind++;
                }

                // This is updated after all members are built, so the comparison above always sees
                // the position just before the current one.
                parentPosition = position;

                // Each position becomes one tuple, and the tuples keep the axis's position order,
                // which is the order FillCellData relies on for row and column indexes.
                Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple tup = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple(new OlapElementCollection<IMember>(members));
                tuples.Add(tup);
            }

            return new ResultAxis(new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(tuples));
        }

        #endregion
    }
}
