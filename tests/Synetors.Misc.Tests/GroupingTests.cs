/*
 * Pivots an in-memory list of sales through the grouping flat data source. Each test sets rows,
 * row groups, columns and the Amount measure, then Load starts the schema load and blocks until a
 * result with the expected axes and at least one numeric cell arrives. The tests cover row groups
 * ahead of rows, merging row hierarchies into one, and the permission request raised when a second
 * column hierarchy needs merging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Synetors.Controls.Grids.Grouping;
using Synetors.Olap;
using Synetors.Olap.Data;
using Xunit;

namespace Synetors.Misc.Tests
{
    /// <summary>
    /// Its public properties supply the hierarchies and the Amount measure used by the cubes below,
    /// which are named after the class.
    /// </summary>
    public class GroupedSale
    {
        public string Region { get; set; }
        public string Product { get; set; }
        public string Size { get; set; }
        public double Amount { get; set; }
    }

    [Collection("Olap")]
    public class GroupingTests
    {
        /// <summary>
        /// North/Tea holds S 2 and L 3, North/Milk S 7, and South/Tea L 11; every expected cell
        /// below is summed from these.
        /// </summary>
        private static readonly List<GroupedSale> Sales = new List<GroupedSale>
        {
            new GroupedSale { Region = "North", Product = "Tea", Size = "S", Amount = 2 },
            new GroupedSale { Region = "North", Product = "Tea", Size = "L", Amount = 3 },
            new GroupedSale { Region = "North", Product = "Milk", Size = "S", Amount = 7 },
            new GroupedSale { Region = "South", Product = "Tea", Size = "L", Amount = 11 },
        };

        /// <summary>
        /// Subscribes to ResultChanged, starts the load and waits up to 20 seconds; ready lets each
        /// caller require its own axis sizes.
        /// </summary>
        private static IResult Load(GroupingFlatDataSource dataSource, Func<IResult, bool> ready)
        {
            var done = new ManualResetEventSlim();
            IResult loaded = null;
            // The done.IsSet check keeps the first matching result if later changes also match.
            dataSource.ResultChanged += (s, e) =>
            {
                IResult result = dataSource.Result;
                // A result may come with its axes before its cells are filled.
                if (!done.IsSet && ready(result) && result.Cells.Cast<ICell>().Any(c => c?.Value is double))
                {
                    loaded = result;
                    done.Set();
                }
            };
            dataSource.LoadSchemaAsync();
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            return loaded;
        }

        /// <summary>
        /// Joins a tuple's member captions with "/", e.g. "North/Tea" for a region-and-product row.
        /// </summary>
        private static string Captions(ITuple tuple) => string.Join("/", tuple.Members.Select(m => m.Caption));

        [Fact]
        public void S134_RowGroupsLeadTheRowsOfTheGroupingSource()
        {
            // The base context posts callbacks to the thread pool, so Load's blocking wait doesn't
            // stall them.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var dataSource = new GroupingFlatDataSource
            {
                ConnectionSettings = new GroupingConnectionSettings { ItemsSource = Sales },
                Cube = DataSourceBase.GenerateInitialCube("GroupedSale"),
                RowsGroups = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Rows = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Columns = DataSourceBase.GenerateInitialItems("[Size].[Size]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };

            // Expects 3 rows (the region and product pairs that occur) by 2 sizes, S and L.
            IResult result = Load(dataSource, r => r.RowAxis.Tuples.Count == 3 && r.ColumnAxis.Tuples.Count == 2);

            Assert.Equal(new[] { "Region", "Product" }, dataSource.RowsGroups.Concat(dataSource.Rows).Select(r => r.Caption));
            Assert.Equal("North/Tea North/Milk South/Tea | S L", string.Join(" ", result.RowAxis.Tuples.Select(Captions)) + " | " + string.Join(" ", result.ColumnAxis.Tuples.Select(Captions)));
            // Cells are row-major: North/Tea 2 and 3, North/Milk 7 and empty, South/Tea empty and
            // 11; string values are read as null along with missing cells.
            Assert.Equal(new object[] { 2.0, 3.0, 7.0, null, null, 11.0 }, result.Cells.Cast<ICell>().Select(c => c?.Value is string ? null : c?.Value));
        }

        [Fact]
        public void S134_MergedRowHierarchiesBecomeOneHierarchy()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var dataSource = new GroupingFlatDataSource
            {
                ConnectionSettings = new GroupingConnectionSettings { ItemsSource = Sales },
                Cube = DataSourceBase.GenerateInitialCube("GroupedSale"),
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region],[Product].[Product]"),
                Columns = DataSourceBase.GenerateInitialItems("[Size].[Size]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            // Merging is switched on before the load, so the first result already uses the merged
            // hierarchy.
            dataSource.MergeHierarchySettings.AllowMergeOfRows = true;

            IResult result = Load(dataSource, r => r.RowAxis.Tuples.Count == 2 && r.ColumnAxis.Tuples.Count == 2);

            Assert.Equal("[Rows].[Rows]", dataSource.MergedRowsFilterViewModel.Hierarchy.UniqueName);
            Assert.Equal(new[] { "Region", "Product" }, dataSource.MergedRowsFilterViewModel.Hierarchy.Levels.Select(l => l.Caption));
            Assert.Equal("North South", string.Join(" ", result.RowAxis.Tuples.Select(Captions)));
            // North S = 2 + 7 = 9 and North L = 3; South has only L = 11.
            Assert.Equal(new object[] { 9.0, 3.0, null, 11.0 }, result.Cells.Cast<ICell>().Select(c => c?.Value is string ? null : c?.Value));
        }

        [Fact]
        public void S134_RowGroupsStayInFrontOfMergedRows()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var dataSource = new GroupingFlatDataSource
            {
                ConnectionSettings = new GroupingConnectionSettings { ItemsSource = Sales },
                Cube = DataSourceBase.GenerateInitialCube("GroupedSale"),
                RowsGroups = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Rows = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Columns = DataSourceBase.GenerateInitialItems("[Size].[Size]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            dataSource.MergeHierarchySettings.AllowMergeOfRows = true;

            // Only the column count is required here; the row asserts show what shape the rows
            // take.
            IResult result = Load(dataSource, r => r.ColumnAxis.Tuples.Count == 2);

            // With a row group present, merging still leaves one Region/Product tuple per pair,
            // the same as without merging.
            Assert.Equal("North/Tea North/Milk South/Tea", string.Join(" ", result.RowAxis.Tuples.Select(Captions)));
            Assert.Equal(new object[] { 2.0, 3.0, 7.0, null, null, 11.0 }, result.Cells.Cast<ICell>().Select(c => c?.Value is string ? null : c?.Value));
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 2)]
        public void S134_SecondColumnUnderRemainderTotalsWaitsForPermissionToMerge(bool accept, int columns)
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var dataSource = new GroupingFlatDataSource
            {
                ConnectionSettings = new GroupingConnectionSettings { ItemsSource = Sales },
                Cube = DataSourceBase.GenerateInitialCube("GroupedSale"),
                Rows = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Columns = DataSourceBase.GenerateInitialItems("[Size].[Size]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            // Loads Tea and Milk by S and L before anything is moved.
            Load(dataSource, r => r.RowAxis.Tuples.Count == 2 && r.ColumnAxis.Tuples.Count == 2);
            string message = null;
            // Marks the request handled and answers with the test's accept value.
            dataSource.QueryUserPermission += (s, e) =>
            {
                message = e.Message;
                e.Handled = true;
                e.AcceptAction(accept, e.PermissionRequestDetails);
            };
            IAreaItemViewModel product = dataSource.Rows[0];
            // Moving Product from rows to columns puts a second hierarchy on the column axis, and
            // that move raises the permission request.
            dataSource.Rows.Remove(product);

            dataSource.Columns.Add(product);

            Assert.StartsWith("Cannot apply rollup summaries for multiple columns.", message);
            // A refusal keeps the column count at one; acceptance adds Product and turns on column
            // merging.
            Assert.Equal(columns, dataSource.Columns.Count);
            Assert.Equal(accept, dataSource.MergeHierarchySettings.AllowMergeOfColumns);
        }
    }
}
