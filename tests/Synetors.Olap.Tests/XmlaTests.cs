using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Synetors.Olap.Data;
using Synetors.Olap.Xmla;
using XmlaStandIn;
using Xunit;

namespace Synetors.Olap.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one after another, never in parallel with each other.
    /// </summary>
    [Collection("OlapContainer")]
    public class XmlaTests : IDisposable
    {
        private readonly XmlaStandInServer _server;
        private readonly XmlaConnection _connection;

        public XmlaTests()
        {
            // Installed on the test thread before any connection or data source is built, so code
            // that picks up the current context from here gets UiThread instead of the thread
            // pool.
            SynchronizationContext.SetSynchronizationContext(UiThread.Context);
            // North/Tea has two facts, 2 and 3, which the server adds to 5. North/Milk is 7 and
            // South/Tea is 11. South/Milk has no fact, so its cell comes back empty.
            _server = new XmlaStandInServer(new StandInCube("Shop", "Sales")
                .Dimension("Region", "North", "South")
                .Dimension("Product", "Tea", "Milk")
                .Measure("Amount")
                .Fact("Region", "North", "Product", "Tea", "Amount", 2)
                .Fact("Region", "North", "Product", "Tea", "Amount", 3)
                .Fact("Region", "North", "Product", "Milk", "Amount", 7)
                .Fact("Region", "South", "Product", "Tea", "Amount", 11));
            // Most tests share this connection, which points at the fixture server's URL.
            _connection = new XmlaConnection(new XmlaConnectionSettings { ServerUri = new Uri(_server.Url) });
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// The handler is attached before start runs, so a completion raised early is not missed.
        /// UiThread.Run returns once start has run, not once the operation has finished. The test
        /// thread then waits up to 20 seconds for the event, and a timeout fails the assertion.
        /// </summary>
        private static T Wait<T>(Action<EventHandler<T>> subscribe, Action start) where T : EventArgs
        {
            T result = null;
            var done = new ManualResetEventSlim();
            subscribe((s, e) => { result = e; done.Set(); });
            UiThread.Run(start);
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            return result;
        }

        /// <summary>
        /// Puts columnMember alone on axis 0 and rowMember alone on axis 1, using each string as
        /// both unique name and caption. The Amount measure goes in as the slicer's measure filter.
        /// </summary>
        private static IMdxQuery Query(ICube cube, string columnMember, string rowMember)
        {
            var columns = new MdxSet();
            columns.AddElement(new MdxSingleElement(columnMember, columnMember, 0));
            var columnAxis = new MdxAxis(0);
            columnAxis.AddSet(columns);
            var rows = new MdxSet();
            rows.AddElement(new MdxSingleElement(rowMember, rowMember, 0));
            var rowAxis = new MdxAxis(1);
            rowAxis.AddSet(rows);
            var measure = new MdxElementCollectionElement();
            measure.AddElement(new MdxSingleElement("[Measures].[Amount]", "[Measures].[Amount]", 0));
            // MeasureFilter is read back through a cast so the measure part can be added to it.
            var slicer = new MdxSlicerAxis(new MdxSettings()) { MeasureFilter = new MdxAxisFilterElement() };
            ((MdxAxisFilterElement)slicer.MeasureFilter).AddFilterPart(measure);
            // The row axis is passed before the column axis.
            return new Query(rowAxis, columnAxis, slicer, new MdxSettings(), new MdxCalculatedMembersCache(), cube);
        }

        [Fact]
        public void S40_DiscoverCubeDimensionsAndExecuteQueryThroughXmla()
        {
            var provider = new XmlaDataProvider(_connection);
            // Catalog "Shop" holds a single cube, so Single picks it.
            var cubes = Wait<LoadCubesCompletedEventArgs>(h => provider.LoadCubesCompleted += h, () => provider.LoadCubesAsync("Shop"));
            ICube cube = cubes.Result.Cubes.Single();
            // The dimensions are loaded into the same cube object that is read after the event.
            Wait<AsyncCompletedEventArgs>(h => provider.LoadDimensionsCompleted += h, () => provider.LoadDimensionsAsync(cube));
            Assert.Equal(new[] { "Product", "Region" }, cube.Dimensions.Select(d => d.Caption).OrderBy(c => c));
            Assert.Equal(2, cube.Dimensions["[Region]"].Hierarchies.Single().Levels.Count);

            var command = new XmlaCommand(_connection);
            var executed = Wait<ExecuteCommandCompletedEventArgs>(h => command.ExecuteCommandCompleted += h,
                () => command.ExecuteCommandAsync(Query(cube, "[Product].[Product].Children", "[Region].[Region].Children")));
            Assert.Null(executed.Error);
            IResult result = executed.Result;
            // No tuple order is assumed: each cell is located by the index of its row and column
            // captions.
            var columns = result.ColumnAxis.Tuples.Select(t => t.Members[0].Caption).ToList();
            var rows = result.RowAxis.Tuples.Select(t => t.Members[0].Caption).ToList();
            // North/Tea is 2 + 3 = 5.
            Assert.Equal(5.0, result.Cells[rows.IndexOf("North"), columns.IndexOf("Tea")].Value);
            Assert.Equal(11.0, result.Cells[rows.IndexOf("South"), columns.IndexOf("Tea")].Value);
            // South/Milk has no fact, so the cell is null rather than zero.
            Assert.Null(result.Cells[rows.IndexOf("South"), columns.IndexOf("Milk")]);
        }

        [Fact]
        public void S38_TwoMeasuresOfAnXmlaCubeAreQueriedSideBySide()
        {
            // Uses a server of its own whose cube has two measures and a single fact.
            using (var server = new XmlaStandInServer(new StandInCube("Shop", "Sales")
                .Dimension("Region", "North", "South")
                .Measure("Amount").Measure("Cost")
                .Fact("Region", "North", "Amount", 2, "Cost", 1)))
            {
                var dataSource = new XmlaDataSource
                {
                    ServerUri = new Uri(server.Url),
                    Database = XmlaDataSource.GenerateInitialDatabase("Shop"),
                    Cube = DataSourceBase.GenerateInitialCube("Sales"),
                    Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                    Measures = DataSourceBase.GenerateInitialItems("Amount, Cost"),
                };
                // LoadSchemaAsync is passed as the start action, and Wait returns on the first
                // ResultChanged.
                var changed = Wait<ResultChangedEventArgs>(h => dataSource.ResultChanged += h, dataSource.LoadSchemaAsync);
                Assert.Null(changed.Error);
                // No measure list location is set, and the measures come out on the column axis in
                // the order listed.
                Assert.Equal(new[] { "[Measures].[Amount]", "[Measures].[Cost]" }, changed.Result.ColumnAxis.Tuples.Select(t => t.Members[0].UniqueName));
            }
        }

        [Fact]
        public void S38_DrillUnderAMeasureTakenOffTheListNamesThatMeasure()
        {
            using (var server = new XmlaStandInServer(new StandInCube("Shop", "Sales")
                .Dimension("Region", "North", "South")
                .Measure("Amount").Measure("Cost").Measure("Tax")
                .Fact("Region", "North", "Amount", 2, "Cost", 1, "Tax", 1)))
            {
                var dataSource = new XmlaDataSource
                {
                    ServerUri = new Uri(server.Url),
                    Database = XmlaDataSource.GenerateInitialDatabase("Shop"),
                    Cube = DataSourceBase.GenerateInitialCube("Sales"),
                    Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                    Measures = DataSourceBase.GenerateInitialItems("Amount, Cost, Tax"),
                    MeasureListLocation = MeasureListLocation.Rows,
                    MeasureListIndex = 0,
                };
                var changed = Wait<ResultChangedEventArgs>(h => dataSource.ResultChanged += h, dataSource.LoadSchemaAsync);
                // The tuple is captured before Cost is removed so its Region member can still be
                // referenced afterwards.
                ITuple costTuple = changed.Result.RowAxis.Tuples.Single(t => t.Members[0].UniqueName == "[Measures].[Cost]");
                dataSource.DeferredLayoutUpdate = true;
                dataSource.Measures.Remove(dataSource.Measures.Single(m => m.Caption == "Cost"));
                // The state is built by hand: Cost is already gone from Measures, and the
                // drilldown targets the Region member of the Cost tuple.
                var state = new DataSourceBase.DataSourceState(dataSource.Rows, dataSource.Columns, dataSource.Filters, dataSource.Measures, 0, MeasureListLocation.Rows, null,
                    new SwitchAxisMemberResult { TupleMember = costTuple.Members[1], ExecutionContext = ExecutionContext.Rows, SwitchAction = SwitchAxisMemberAction.Drilldown });
                IMdxAxis extended = new MdxDimensionAxisProvider(state, dataSource.HierarchyExpansionMode, new MdxSettings()).ExtendAxis(new MdxAxis(1), 1);
                // The extended axis must still name Cost, crossed with the Region children, with
                // the two sets separated by Environment.NewLine.
                Assert.Contains("{[Measures].[Cost]}," + Environment.NewLine + "{[Region].[Region].[All].Children}", extended.MdxExpression);
            }
        }

        [Fact]
        public void S41_SapCommandQueriesTheCubeByItsUniqueName()
        {
            // This SAP connection and command talk to the same fixture server.
            var command = new Synetors.Olap.Xmla.Sap.XmlaSapCommand(new Synetors.Olap.Xmla.Sap.XmlaSapConnection(
                new Synetors.Olap.Xmla.Sap.XmlaSapConnectionSettings { ServerUri = new Uri(_server.Url) }));
            var executed = Wait<ExecuteCommandCompletedEventArgs>(h => command.ExecuteCommandCompleted += h,
                () => command.ExecuteCommandAsync(Query(new Synetors.Olap.Data.Base.Cube("Sales", "Shop", "Sales", ""), "[Product].[Product].&[Milk]", "[Region].[Region].&[North]")));
            Assert.Null(executed.Error);
            // Statements records what the server received: Single checks that exactly one
            // statement arrived, and it must address the cube [Sales].
            Assert.Contains("FROM [Sales]", _server.Statements.Single());
            // North/Milk has the single fact 7.
            Assert.Equal(7.0, executed.Result.Cells[0, 0].Value);
        }

        [Fact]
        public void S39_SoapFaultOfTheServerReachesTheCaller()
        {
            var command = new XmlaCommand(_connection);
            var executed = Wait<ExecuteCommandCompletedEventArgs>(h => command.ExecuteCommandCompleted += h,
                () => command.ExecuteCommandAsync(Query(new Synetors.Olap.Data.Base.Cube("Missing", "Shop", "Missing", ""), "[Product].[Product].Children", "[Region].[Region].Children")));
            // The error surfaces in the event args; GetBaseException unwraps it to the SOAP
            // FaultException, whose message names the missing cube.
            var fault = Assert.IsAssignableFrom<FaultException>(executed.Error.GetBaseException());
            Assert.Contains("Missing", fault.Message);
        }

        [Fact]
        public void S40_CommandCancelledOnceRunsTheNextQuery()
        {
            var command = new XmlaCommand(_connection);
            // A cancel issued before any query has run must not affect the next query, which has
            // to complete with a result.
            command.ExecuteCommandCancelAsync();
            var executed = Wait<ExecuteCommandCompletedEventArgs>(h => command.ExecuteCommandCompleted += h,
                () => command.ExecuteCommandAsync(Query(new Synetors.Olap.Data.Base.Cube("Sales", "Shop", "Sales", ""), "[Product].[Product].&[Milk]", "[Region].[Region].&[North]")));
            Assert.False(executed.Cancelled);
            Assert.Equal(7.0, executed.Result.Cells[0, 0].Value);
        }

        [Fact]
        public void S40_FailedDimensionDiscoveryReportsItsError()
        {
            var provider = new XmlaDataProvider(_connection);
            var cubes = Wait<LoadCubesCompletedEventArgs>(h => provider.LoadCubesCompleted += h, () => provider.LoadCubesAsync("Shop"));
            // The server is stopped after the cubes are loaded, so the dimension request cannot
            // succeed. The completion event is still expected, with its Error set.
            _server.Dispose();
            var loaded = Wait<AsyncCompletedEventArgs>(h => provider.LoadDimensionsCompleted += h, () => provider.LoadDimensionsAsync(cubes.Result.Cubes.Single()));
            Assert.NotNull(loaded.Error);
        }

        [Fact]
        public void S39_DiscoverRestrictionsAreSentInTheXmlaNamespace()
        {
            // The restriction elements are expected in the XMLA namespace, not in the SOAP
            // envelope namespace given to Construct.
            XNamespace xmla = "urn:schemas-microsoft-com:xml-analysis";
            var method = new XmlaSoapMethodDiscover("MDSCHEMA_CUBES");
            method.Restrictions.Add("CATALOG_NAME", "Shop");
            method.Construct(XNamespace.Get("http://schemas.xmlsoap.org/soap/envelope/"));
            XElement restrictionList = method.Parameters.Single(p => p.Name == xmla + "Restrictions").Element(xmla + "RestrictionList");
            Assert.Equal("Shop", (string)restrictionList.Element(xmla + "CATALOG_NAME"));
        }
    }
}
