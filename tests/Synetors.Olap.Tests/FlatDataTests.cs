/*
 * Tests FlatDataSource, the OLAP source that pivots in-memory objects, on a few Sale items. It
 * covers member sorting, filter members and conditions, SwapCollection, sum, count, average,
 * compound and percent-of-total aggregators, expanding a two-level hierarchy, live updates after
 * an item is removed, finding a tuple by unique names, and items of an emitted type. Actions on a
 * data source run through UiThread, and results arrive later through ResultChanged. For that
 * reason WaitForResult subscribes, starts the action and blocks until the current Result meets a
 * condition. Pivot builds the usual layout on top of it, and CellAt reads one cell by row and
 * column captions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using Synetors.Olap.Data;
using Synetors.Olap.FlatData;
using Xunit;

namespace Synetors.Olap.Tests
{
    /// <summary>
    /// Item type whose property names are the dimension and measure names used in the unique-name
    /// strings below.
    /// </summary>
    public class Sale
    {
        public string Region { get; set; }
        public string Product { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel with each other.
    /// </summary>
    [Collection("OlapContainer")]
    public class FlatDataTests
    {
        /// <summary>
        /// By region and product: North/Tea 2+3=5, North/Milk 7, South/Tea 11, so all Tea sums to
        /// 16; the expected values below come from these.
        /// </summary>
        private static readonly List<Sale> Sales = new List<Sale>
        {
            new Sale { Region = "North", Product = "Tea", Amount = 2 },
            new Sale { Region = "North", Product = "Tea", Amount = 3 },
            new Sale { Region = "North", Product = "Milk", Amount = 7 },
            new Sale { Region = "South", Product = "Tea", Amount = 11 },
        };

        /// <summary>
        /// Only the first member counts, so a tuple that also holds a measure member is named by
        /// its region or product.
        /// </summary>
        private static string Caption(ITuple tuple)
        {
            return tuple.Members[0].Caption;
        }

        /// <summary>Starts an action and waits for a result of the data source that meets the condition.</summary>
        private static IResult WaitForResult(FlatDataSource dataSource, Func<IResult, bool> condition, Action start)
        {
            var done = new ManualResetEventSlim();
            // Runs on every result change and checks the data source's current Result, not the
            // event arguments.
            EventHandler<ResultChangedEventArgs> handler = (s, e) =>
            {
                if (condition(dataSource.Result))
                {
                    done.Set();
                }
            };
            // Subscribed before the action starts, so a result raised at once is not missed.
            dataSource.ResultChanged += handler;
            UiThread.Run(start);
            // Fails the test after 20 seconds instead of hanging when no result ever meets the
            // condition.
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            // Unsubscribed so later actions on the same source do not call a handler whose wait is
            // over.
            dataSource.ResultChanged -= handler;
            // Reads Result again, so a newer result that arrived after the event is what is
            // returned.
            return dataSource.Result;
        }

        /// <summary>
        /// Pivots the items as the pivot grid does (regions on rows, products on columns) and waits for
        /// a result that holds the row and column (the areas are laid out one after the other).
        /// </summary>
        private static FlatDataSource Pivot(IEnumerable items, string cube, CubeMetadata settings, string row, string column)
        {
            // Installed on the test thread before the data source is created.
            SynchronizationContext.SetSynchronizationContext(UiThread.Context);
            var dataSource = new FlatDataSource
            {
                ItemsSource = items,
                Cube = DataSourceBase.GenerateInitialCube(cube),
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            // Settings are optional; with null the data source gets no cube settings from the
            // test.
            if (settings != null)
            {
                dataSource.CubesSettings.Add(settings);
            }
            // Loading may raise several results before the cells are filled, so the wait is for
            // the given row and column to hold a value.
            WaitForResult(dataSource, r => CellAt(r, row, column) != null, dataSource.LoadSchemaAsync);
            return dataSource;
        }

        /// <summary>The aggregated value at the row and column captions; null while the result lacks it.</summary>
        private static object CellAt(IResult result, string row, string column)
        {
            // IndexOf gives -1 when no tuple on the axis has the caption yet.
            int r = result.RowAxis.Tuples.Select(Caption).ToList().IndexOf(row);
            int c = result.ColumnAxis.Tuples.Select(Caption).ToList().IndexOf(column);
            // A missing row or column yields null instead of an index error.
            ICell cell = r < 0 || c < 0 ? null : result.Cells[r, c];
            // A string value is treated like a missing cell, so callers keep waiting until a
            // non-string value is present.
            return cell == null || cell.Value is string ? null : cell.Value;
        }

        private static object Cell(IEnumerable items, string cube, CubeMetadata settings, string row, string column, out IResult result)
        {
            // Pivot has already waited for the row and column, so the cell can be read from this
            // result.
            result = Pivot(items, cube, settings, row, column).Result;
            return CellAt(result, row, column);
        }

        [Fact]
        public void S32_SortingARowLevelDescendingAndRefreshingReordersTheRows()
        {
            var dataSource = Pivot(Sales, "Sale", null, "North", "Tea");
            // The last level of the region hierarchy on the rows is the one whose members are
            // sorted.
            ILevel level = ((IFilterViewModel)dataSource.Rows[0]).Hierarchy.Levels.Last();
            dataSource.SetMemberSortDirection(level, System.ComponentModel.ListSortDirection.Descending);
            // The new direction only shows after RefreshGrid, so the wait is for South to come
            // first.
            var result = WaitForResult(dataSource, r => Caption(r.RowAxis.Tuples[0]) == "South", dataSource.RefreshGrid);
            Assert.Equal(new[] { "South", "North" }, result.RowAxis.Tuples.Select(Caption));
        }

        [Fact]
        public void S34_DeselectedFilterMemberLeavesItsRowsOut()
        {
            var dataSource = Pivot(Sales, "Sale", null, "North", "Tea");
            var region = (IFilterViewModel)dataSource.Rows[0];
            var loaded = new ManualResetEventSlim();
            region.LoadFilterMembersCompleted += (s, e) => loaded.Set();
            // Filter members load asynchronously; the completion event is awaited before
            // FilterMembers is read.
            region.LoadFilterMembersAsync();
            loaded.Wait(TimeSpan.FromSeconds(20));
            // Searches the top members and their direct children, so South is found whether it is
            // a top member or sits under one.
            IFilterMember south = region.FilterMembers.SelectMany(m => new[] { m }.Concat(m.FilterMembers)).Single(m => m.Caption == "South");
            south.IsSelected = false;
            // Committed before refreshing so the refresh uses the changed selection.
            region.CommitChanges();
            // Also waits for the North/Tea cell, since the row axis can change before its cells
            // are filled.
            var result = WaitForResult(dataSource, r => r.RowAxis.Tuples.All(t => Caption(t) != "South") && CellAt(r, "North", "Tea") != null, dataSource.RefreshGrid);
            Assert.Equal(new[] { "North" }, result.RowAxis.Tuples.Select(Caption));
            // Only North's Tea sales remain: 2 + 3 = 5.
            Assert.Equal(5.0, Convert.ToDouble(CellAt(result, "North", "Tea")));
        }

        [Fact]
        public void S34_WaitingForFilterMembersThatHaveLoadedReturns()
        {
            // Cast to the base class to reach IsLoadingMembers and WaitToLoad.
            var region = (FilterViewModelBase)Pivot(Sales, "Sale", null, "North", "Tea").Rows[0];
            region.LoadFilterMembersAsync();
            // The test expects no load pending right after this call, which is the state
            // WaitToLoad must handle without blocking.
            Assert.False(region.IsLoadingMembers);
            // A background thread, so a waiter that never returns does not keep the test process
            // alive.
            var waiter = new Thread(region.WaitToLoad) { IsBackground = true };
            waiter.Start();
            Assert.True(waiter.Join(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void S34_FillingConditionsOfAViewModelWithoutFiltersLeavesNone()
        {
            // A data source with no items, cube or axes set.
            var dataSource = new FlatDataSource();
            var measureConditions = new FilterableMeasureViewModel(dataSource, null);
            measureConditions.FillConditions();
            Assert.False(measureConditions.HasConditions);
            // Null for every argument except the data source.
            var labelConditions = new AdvancedFilterViewModel(null, dataSource, null);
            labelConditions.FillConditions();
            Assert.False(labelConditions.HasConditions);
        }

        [Fact]
        public void S32_ItemsSwappedInWithANewOneLandBeforeTheTarget()
        {
            var items = new SwapCollection<string>(new[] { "a", "b", "c", "d" });
            items.SwapItems(new[] { "b", "x" }, 3);
            // Trace: index 3 holds "d"; taking "b" out gives a c d, then "b" and the new "x" go in
            // before "d", giving a c b x d.
            Assert.Equal(new[] { "a", "c", "b", "x", "d" }, items);
        }

        [Theory]
        [InlineData(AggregatorType.Sum, 5.0)]
        [InlineData(AggregatorType.Count, 2.0)]
        [InlineData(AggregatorType.Average, 2.5)]
        public void S37_FlatDataCubeAggregatesAmountsByRowAndColumnMembers(AggregatorType aggregatorType, double expected)
        {
            var settings = new CubeMetadata { DataTypeFullName = typeof(Sale).FullName, DisplayName = "Sale" };
            settings.DimensionSettings.Add(new DimensionMetadata { SourcePropertyName = "Amount", DisplayName = "Amount", AggregatorType = aggregatorType });
            IResult result;
            // North/Tea has the amounts 2 and 3: sum 5, count 2, average 2.5.
            Assert.Equal(expected, Convert.ToDouble(Cell(Sales, "Sale", settings, "North", "Tea", out result)));
        }

        /// <summary>A compound measure whose value is the total of its last part.</summary>
        private class LastPartTotalAggregator : ICompoundAggregator
        {
            public LastPartTotalAggregator(params IAggregator[] parts) { Parts = parts.ToList(); }
            public List<IAggregator> Parts { get; private set; }
            public string Identity { get { return null; } }
            /// <summary>
            /// The last entry of totalsCache is the total of the last part, so only this overload
            /// may be called for the compound measure; the other two throw.
            /// </summary>
            public IAggregationResult Evaluate(IList<IAggregationResult> totalsCache, IList<IAggregationResult> cellsCache) { return totalsCache.Last(); }
            public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items) { throw new NotSupportedException(); }
            public IAggregationResult Evaluate(IAggregationResult oldResult, object value) { throw new NotSupportedException(); }
        }

        [Fact]
        public void S37_CompoundMeasureGetsTheTotalOfEachOfItsParts()
        {
            // Each aggregator gets its own Identity.
            var sum = new DoubleSumAggregator { Identity = "sum" };
            var max = new DoubleMaxAggregator { Identity = "max" };
            var settings = new CubeMetadata { DataTypeFullName = typeof(Sale).FullName, DisplayName = "Sale" };
            settings.DimensionSettings.Add(new DimensionMetadata { SourcePropertyName = "Amount", DisplayName = "Amount", DimensionType = DimensionType.Measure, Aggregator = sum });
            // A second measure on the same Amount property; its aggregator takes the maximum.
            settings.DimensionSettings.Add(new DimensionMetadata { SourcePropertyName = "Amount", DisplayName = "Top", DimensionType = DimensionType.Measure, Aggregator = max });
            // Its parts are the two aggregators above, and the last one is the maximum.
            settings.DimensionSettings.Add(new DimensionMetadata { DisplayName = "TopOfAll", DimensionType = DimensionType.Measure, Aggregator = new LastPartTotalAggregator(sum, max) });
            SynchronizationContext.SetSynchronizationContext(UiThread.Context);
            var dataSource = new FlatDataSource
            {
                ItemsSource = Sales.Where(s => s.Product == "Tea").ToList(),
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                DimensionsGenerationMode = DimensionsGenerationMode.Mixed,
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount, Amount1, TopOfAll"),
            };
            dataSource.CubesSettings.Add(settings);
            // Null until the axes have at least three column tuples and two rows; then the row 0
            // cell of the column whose last member is TopOfAll.
            Func<IResult, ICell> topOfAll = r => r.ColumnAxis.Tuples.Count < 3 || r.RowAxis.Tuples.Count < 2 ? null : r.Cells[0, r.ColumnAxis.Tuples.IndexOf(r.ColumnAxis.Tuples.First(t => t.Members.Last().Caption == "TopOfAll"))];
            var result = WaitForResult(dataSource, r => topOfAll(r) != null, dataSource.LoadSchemaAsync);
            // 11 is the largest Tea amount overall, not North's own maximum of 3, so the cell
            // shows the total of the max part.
            Assert.Equal(11.0, Convert.ToDouble(topOfAll(result).Value));
        }

        [Fact]
        public void S37_PercentOfTotalWithMeasuresOnRowsTakesTheTotalOfEveryColumn()
        {
            var sum = new DoubleSumAggregator { Identity = "sum" };
            var percent = new PercentOfTotalAggregator();
            // The percentage is taken of this sum part.
            percent.Parts.Add(sum);
            var settings = new CubeMetadata { DataTypeFullName = typeof(Sale).FullName, DisplayName = "Sale" };
            settings.DimensionSettings.Add(new DimensionMetadata { SourcePropertyName = "Amount", DisplayName = "Amount", DimensionType = DimensionType.Measure, Aggregator = sum });
            settings.DimensionSettings.Add(new DimensionMetadata { DisplayName = "Percent", DimensionType = DimensionType.Measure, Aggregator = percent });
            SynchronizationContext.SetSynchronizationContext(UiThread.Context);
            var dataSource = new FlatDataSource
            {
                ItemsSource = Sales.Where(s => s.Product == "Tea").Concat(new[] { new Sale { Region = "East", Product = "Tea", Amount = 16 } }).ToList(),
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                DimensionsGenerationMode = DimensionsGenerationMode.Mixed,
                Rows = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Columns = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount, Percent"),
                MeasureListLocation = MeasureListLocation.Rows,
            };
            dataSource.CubesSettings.Add(settings);
            var result = WaitForResult(dataSource, r => r.RowAxis.Tuples.Count == 2 && r.ColumnAxis.Tuples.Count == 3 && r.Cells[1, 0] != null, dataSource.LoadSchemaAsync);
            // Row 1 is Percent: 5/32 = 15.625, 11/32 = 34.375 and 16/32 = 50, for North, South and
            // East in that column order.
            Assert.Equal(new[] { 15.625, 34.375, 50.0 }, Enumerable.Range(0, 3).Select(c => Convert.ToDouble(result.Cells[1, c].Value)));
        }

        [Fact]
        public void S37_PercentOfTotalIsReckonedWhenARowHasNoSalesOfAProduct()
        {
            var sum = new DoubleSumAggregator { Identity = "sum" };
            var percent = new PercentOfTotalAggregator();
            percent.Parts.Add(sum);
            var settings = new CubeMetadata { DataTypeFullName = typeof(Sale).FullName, DisplayName = "Sale" };
            settings.DimensionSettings.Add(new DimensionMetadata { SourcePropertyName = "Amount", DisplayName = "Amount", DimensionType = DimensionType.Measure, Aggregator = sum });
            settings.DimensionSettings.Add(new DimensionMetadata { DisplayName = "Percent", DimensionType = DimensionType.Measure, Aggregator = percent });
            SynchronizationContext.SetSynchronizationContext(UiThread.Context);
            // All sales, so South has no Milk and one of its cells is empty.
            var dataSource = new FlatDataSource
            {
                ItemsSource = Sales,
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                DimensionsGenerationMode = DimensionsGenerationMode.Mixed,
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount, Percent"),
            };
            dataSource.CubesSettings.Add(settings);
            // Null until there are at least four column tuples, two products times two measures;
            // then the row 0 cell of the Tea/Percent column.
            Func<IResult, ICell> teaPercent = r => r.ColumnAxis.Tuples.Count < 4 ? null : r.Cells[0, r.ColumnAxis.Tuples.IndexOf(r.ColumnAxis.Tuples.First(t => t.Members[0].Caption == "Tea" && t.Members.Last().Caption == "Percent"))];
            var result = WaitForResult(dataSource, r => teaPercent(r) != null, dataSource.LoadSchemaAsync);
            Assert.Equal("North", Caption(result.RowAxis.Tuples[0]));
            // North is row 0, and its Tea share is 5 of all Tea sales, 2 + 3 + 11 = 16, which is
            // 31.25.
            Assert.Equal(31.25, Convert.ToDouble(teaPercent(result).Value));
        }

        [Fact]
        public void S37_ExpandingARowMemberOfATwoLevelHierarchyShowsItsChildren()
        {
            SynchronizationContext.SetSynchronizationContext(UiThread.Context);
            var dataSource = new FlatDataSource
            {
                ItemsSource = Sales,
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            // Two levels: a constant All member above the region of each sale.
            var regions = new HierarchyDescriptor<Sale>(s => s.Region) { HierarchyName = "Region" };
            regions.AddLevel(s => "All", "All");
            regions.AddLevel(s => s.Region, "Region");
            dataSource.AddHierarchyDescriptor(regions);
            // At first only the All member shows on the rows.
            WaitForResult(dataSource, r => CellAt(r, "All", "Tea") != null, dataSource.LoadSchemaAsync);
            IMember all = dataSource.Result.RowAxis.Tuples[0].Members[0];
            // SwitchAxisMember expands All, giving its two regions plus All itself.
            var result = WaitForResult(dataSource, r => r.RowAxis.Tuples.Count == 3, () => dataSource.SwitchAxisMember(all));
            // The children come before the expanded All member.
            Assert.Equal(new[] { "North", "South", "All" }, result.RowAxis.Tuples.Select(Caption));
            Assert.Equal(5.0, Convert.ToDouble(CellAt(result, "North", "Tea")));
        }

        [Fact]
        public void S37_RemovingAnItemWithoutARegionOnALevelThatAllowsNoNullMembersKeepsTheResult()
        {
            // An ObservableCollection raises CollectionChanged, which feeds the live update.
            var items = new ObservableCollection<Sale>(Sales);
            // A sale with a null Region, which has no member on the region level.
            var noRegion = new Sale { Product = "Tea", Amount = 1 };
            items.Add(noRegion);
            SynchronizationContext.SetSynchronizationContext(UiThread.Context);
            var dataSource = new FlatDataSource
            {
                ItemsSource = items,
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            var regions = new HierarchyDescriptor<Sale>(s => s.Region) { HierarchyName = "Region" };
            regions.AddLevel(s => s.Region, "Region");
            regions.LevelDescriptors[0].AllowNullDataLevelMember = false;
            dataSource.AddHierarchyDescriptor(regions);
            // WPF subscribes the settings to the collection when ItemsSource is set; Mono's WindowsBase raises no property callback.
            items.CollectionChanged += (NotifyCollectionChangedEventHandler)Delegate.CreateDelegate(typeof(NotifyCollectionChangedEventHandler), dataSource.ConnectionSettings, "OnCollectionChanged");
            WaitForResult(dataSource, r => CellAt(r, "North", "Tea") != null, dataSource.LoadSchemaAsync);
            // Applied by hand, so an error of the update reaches the test and not the UI thread's loop.
            dataSource.AutoUpdate = false;
            var changed = new ManualResetEventSlim();
            // Set by any result change after the removal.
            dataSource.ResultChanged += (s, e) => changed.Set();
            // The removal runs on UiThread, where the data source's handler sees it.
            UiThread.Run(() => items.Remove(noRegion));
            // Applies pending updates on UiThread and waits 100 ms for a result change, repeating
            // for up to 20 seconds.
            Assert.True(SpinWait.SpinUntil(() => { UiThread.Run(dataSource.ApplyLiveUpdates); return changed.Wait(100); }, TimeSpan.FromSeconds(20)));
            // Removing the item without a region leaves the rows as they were: North and South.
            Assert.Equal(new[] { "North", "South" }, dataSource.Result.RowAxis.Tuples.Select(Caption));
            Assert.Equal(5.0, Convert.ToDouble(CellAt(dataSource.Result, "North", "Tea")));
        }

        [Fact]
        public void S36_ResultTupleIsFoundByItsMembersUniqueNames()
        {
            IResult result;
            // Loads the pivot and waits until South/Tea has a value, so the South tuple is
            // present.
            Cell(Sales, "Sale", null, "South", "Tea", out result);
            var axis = result.RowAxis;
            ITuple south = axis.Tuples.Single(t => t.Members[0].Caption == "South");
            IMember member = south.Members[0];
            // A new tuple holding a newly built member that copies the found member's names and
            // level, so only equal unique names can match it, not the same object.
            var copy = new Synetors.Olap.Data.Base.Tuple(new OlapElementCollection<IMember>(new List<IMember>
            {
                new Synetors.Olap.Data.Base.Member(member.Name, member.UniqueName, member.Caption, member.ParentUniqueName, "", member.LevelDepth, member.ParentLevel, 0, false, false, false)
            }));
            Assert.Equal(axis.Tuples.IndexOf(south), axis.GetTupleIndex(copy));
        }

        [Fact]
        public void S35_RowsOfAnEmittedTypePivotLikeAnyItems()
        {
            // Emits a type named SaleRow with the same three properties as Sale.
            var builder = new DynamicTypeBuilder { DynamicAssemblyName = "SalesRows", DynamicTypeName = "SaleRow" };
            Type rowType = builder.GenerateType(new List<DynamicTypePropertyInfo>
            {
                new DynamicTypePropertyInfo { PropertyName = "Region", PropertyType = typeof(string) },
                new DynamicTypePropertyInfo { PropertyName = "Product", PropertyType = typeof(string) },
                new DynamicTypePropertyInfo { PropertyName = "Amount", PropertyType = typeof(double) },
            });
            // A List of the emitted type, so the items' element type is SaleRow and not object.
            var rows = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(rowType));
            foreach (Sale sale in Sales)
            {
                object row = Activator.CreateInstance(rowType);
                rowType.GetProperty("Region").SetValue(row, sale.Region);
                rowType.GetProperty("Product").SetValue(row, sale.Product);
                rowType.GetProperty("Amount").SetValue(row, sale.Amount);
                rows.Add(row);
            }
            IResult result;
            // The cube name matches the emitted type's name; North/Milk is the single amount 7.
            Assert.Equal(7.0, Convert.ToDouble(Cell(rows, "SaleRow", null, "North", "Milk", out result)));
        }
    }
}
