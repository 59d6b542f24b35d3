/*
 * Exercises several parts of the library: a virtual data source that asks for pages through an
 * event, the series adapter and its scatter rule, label collision placement, collision geometry, a
 * quad tree, and some font, rect and list helpers. The paging test runs on a thread of its own and
 * pumps a QueueContext until the wanted rows appear, because the source is given that context to
 * run its work on. Each adapter test assigns a ChartHost over a local data provider as the
 * adapter's external object before setting its items and rules. The label test passes
 * ImmediateContext, which runs every queued callback during the call itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Synetors.Controls.Charts.DataAdapters;
using Synetors.Controls.DataSource;
using Xunit;

namespace Synetors.Controls.Tests
{
    public class PagingAndAdapterTests
    {
        /// <summary>
        /// xUnit creates an instance for every test, so the Mono patch check runs before each one.
        /// </summary>
        public PagingAndAdapterTests()
        {
            MonoWindowsBase.Ensure();
        }

        /// <summary>
        /// Runs the queued work and sleeps 5 ms between rounds until done returns true or 20
        /// seconds pass. A timeout does not fail here, so the assertions that follow report a page
        /// that never arrived.
        /// </summary>
        private static void PumpUntil(QueueContext context, Func<bool> done)
        {
            var until = DateTime.UtcNow.AddSeconds(20);
            while (!done() && DateTime.UtcNow < until)
            {
                context.Run();
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void S59_VirtualDataSourceAsksForPagesAndServesTheRowsFilled()
        {
            // The data source runs on a thread of its own, as on a dispatcher thread: the page
            // worker's tasks then use the default scheduler and the pool stays free for them.
            Exception failure = null;
            // An exception on the worker thread is caught and kept, so it can be rethrown on the
            // test thread after Join.
            var thread = new Thread(() => { try { PagesAreRequestedAndServed(); } catch (Exception e) { failure = e; } });
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                // The caught exception becomes the inner one, so its message and stack trace stay
                // visible in the failure.
                throw new Exception("S59 failed", failure);
            }
        }

        private static void PagesAreRequestedAndServed()
        {
            var context = new QueueContext();
            // The engine of GenericVirtualDataSource (which adds only a dispatcher context Mono
            // cannot give and forwarding).
            var source = new Synetors.Controls.DataSource.Implementation.GenericInternalVirtualDataSource();
            // Records every requested page index. The distinct indexes are compared with -1, 0 and
            // 2 at the end.
            var requests = new List<int>();
            source.PageRequested += (sender, args) =>
            {
                requests.Add(args.PageIndex);
                // Every reply is framed by FillPageStart with the request id and FillPageEnd. The
                // schema or the columns, and the count, go in between.
                source.FillPageStart(args.RequestId);
                if (args.IsSchemaRequest)
                {
                    source.AddSchemaProperty("Id", GenericDataSourceSchemaPropertyType.IntValue);
                    source.AddSchemaProperty("Name", GenericDataSourceSchemaPropertyType.StringValue);
                }
                else
                {
                    // Ids run from PageIndex * PageSize for PageSize rows and are cut at 120. With
                    // a page size of 50, for example, page 2 gets only ids 100 to 119.
                    var ids = Enumerable.Range(args.PageIndex * args.PageSize, args.PageSize).Where(i => i < 120).ToArray();
                    source.FillColumnInt("Id", ids);
                    source.FillColumnString("Name", ids.Select(i => "row" + i).ToArray());
                }
                // The total of 120 rows is sent with every reply, the schema reply included.
                source.FillCount(120);
                source.FillPageEnd();
            };
            source.ExecutionContext = context;
            var rows = source;

            // Waits until row 3 has a Name, which happens once the page holding it has been
            // filled.
            PumpUntil(context, () => rows.GetItemPropertyAtIndex(3, "Name") != null);
            Assert.Equal(120, rows.ActualCount);
            Assert.Equal("row3", rows.GetItemPropertyAtIndex(3, "Name"));
            // Row 110 lies on a page that has not been served yet, so it is still a placeholder.
            Assert.True(rows.IsPlaceholderItem(110));

            // Asking for the item at 110 is what makes the source request the page that holds it.
            rows.GetItemAtIndex(110);
            PumpUntil(context, () => !rows.IsPlaceholderItem(110));
            Assert.Equal(110, rows.GetItemPropertyAtIndex(110, "Id"));
            // Distinct drops repeated requests. Page 1 is never asked for, since no row on it was
            // read.
            Assert.Equal(new[] { -1, 0, 2 }, requests.Distinct().ToArray());
        }

        public class MonthSales
        {
            public string Month { get; set; }
            public double Revenue { get; set; }
            public double Cost { get; set; }
        }

        [Fact]
        public void S60_AdapterProposesCategorySeriesForNumericColumns()
        {
            var provider = new DataSourceLocalDataProvider();
            provider.ItemsSource = new List<MonthSales>
            {
                new MonthSales { Month = "Jan", Revenue = 10, Cost = 4 },
                new MonthSales { Month = "Feb", Revenue = 12, Cost = 5 },
                new MonthSales { Month = "Mar", Revenue = 9, Cost = 6 },
            };
            // The adapter is created directly here and keeps its default rules.
            var adapter = new Synetors.Controls.Charts.DataAdapters.Implementation.DataSeriesAdapter();
            adapter.ExternalObject = new ChartHost(provider);
            adapter.ItemsSource = provider.ItemsSource;
            // Refresh runs after both properties are set, so the proposals come from these three
            // rows.
            adapter.Refresh();

            // Few categories: one column series per numeric column, labelled by the text column.
            Assert.Equal(new[] { "Revenue", "Cost" }, adapter.DataSeries.Select(d => d.GetMemberPathFor(DataSeriesIntent.PrimarySeriesValue)).ToArray());
            Assert.All(adapter.DataSeries, d => Assert.Equal(DataSeriesType.Column, d.SuggestedSeries));
            Assert.All(adapter.DataSeries, d => Assert.Equal("Month", d.GetMemberPathFor(DataSeriesIntent.AxisLabelValue)));
        }

        public class Region
        {
            public string Name { get; set; }
            public List<List<Point>> Points { get; set; }
        }

        [Fact]
        public void S60_ScatterRuleKeepsTheRootSourceAfterAnEmptyShape()
        {
            var ring = new List<Point> { new Point(0, 0), new Point(1, 0), new Point(1, 1), new Point(0, 0) };
            // An empty shape sits next to a closed ring in the same record.
            var regions = new List<Region> { new Region { Name = "R1", Points = new List<List<Point>> { ring, new List<Point>() } } };
            var provider = new DataSourceLocalDataProvider();
            provider.ItemsSource = regions;
            var adapter = new Synetors.Controls.Charts.DataAdapters.Implementation.DataSeriesAdapter();
            adapter.ExternalObject = new ChartHost(provider);
            adapter.ItemsSource = regions;
            // Only the basic scatter rule runs, so the single series comes from it.
            adapter.Rules.Clear();
            adapter.Rules.Add(new Synetors.Controls.Charts.DataAdapters.Rules.ScatterDataRule());

            var series = Assert.Single(adapter.DataSeries);
            // The series must keep the very list handed in, so the empty shape must not switch it
            // to a nested collection.
            Assert.Same(regions, series.Data);
            Assert.Equal("", series.DataPath);
        }

        public class Reading
        {
            public double X { get; set; }
            public double Y { get; set; }
        }

        [Fact]
        public void S60_ScatterRuleChecksMorePointsThanTheFirstBeforeSuggestingAMap()
        {
            // The first reading, (10, 20), would pass as a longitude and latitude on its own. The
            // second, with X = 500, does not.
            var readings = new List<Reading>
            {
                new Reading { X = 10, Y = 20 },
                new Reading { X = 500, Y = 60 },
                new Reading { X = 30, Y = 10 },
            };
            var provider = new DataSourceLocalDataProvider();
            provider.ItemsSource = readings;
            var adapter = new Synetors.Controls.Charts.DataAdapters.Implementation.DataSeriesAdapter();
            adapter.ExternalObject = new ChartHost(provider);
            adapter.ItemsSource = readings;
            adapter.Rules.Clear();
            // Geographic series are allowed, so the test shows the rule still rejects a map for
            // these values.
            adapter.Rules.Add(new Synetors.Controls.Charts.DataAdapters.Rules.ScatterDataRule { SupportGeographicSeries = true });

            // X = 500 lies off the globe, so the points are not geographic.
            var series = Assert.Single(adapter.DataSeries);
            Assert.Equal(DataSeriesType.ScatterPoint, series.SuggestedSeries);
        }

        [Fact]
        public void S66_LabelsAimedAtOnePointAreMovedApart()
        {
            var context = new ImmediateContext();
            // A 200 by 200 area, Greedy mode and an empty array of placement positions. The other
            // arguments are passed as they stand.
            var manager = new LabelCollisionManager(200, 200, new Rect(0, 0, 200, 200), context, 2,
                LabelCollisionManagerCollisionMode.Greedy, new LabelCollisionPlacementPositions[0], 1, 1000, false, null);
            // Three labels aim at the same 4 by 4 target at (100, 100). From their half sizes,
            // each label is 30 wide and 10 high.
            var labels = Enumerable.Range(0, 3).Select(i => new LabelCollisionInfo
            {
                TargetX = 100, TargetY = 100, TargetHalfWidth = 2, TargetHalfHeight = 2,
                LabelHalfWidth = 15, LabelHalfHeight = 5,
            }).ToList();
            labels.ForEach(manager.AddLabel);
            // With ImmediateContext, any work the placement queues runs before StartCollision
            // returns.
            manager.StartCollision();

            var boxes = labels.Select(l => l.ActualLabelBox).ToList();
            // Two boxes overlap when their centers are closer than 30 in X and closer than 10 in Y
            // at the same time. For example, centers 20 apart in X but level in Y still overlap.
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    Assert.False(Math.Abs(boxes[i].CenterX - boxes[j].CenterX) < 30 && Math.Abs(boxes[i].CenterY - boxes[j].CenterY) < 10, "labels " + i + " and " + j + " overlap");
            // No label may be hidden, so placement must find room for all three.
            Assert.All(labels, l => Assert.False(l.IsHidden));
        }

        [Fact]
        public void S66_OverlapWithNoCornerInsideIsFound()
        {
            // A bar across a circle, and two rects crossing like a plus sign.
            Assert.True(new CircleCollisionGeometry(0, 0, 10).CollidesWith(new CollisionRect(-20, -2, 40, 4)));
            // The rect spanning x 0 to 10, y 4 to 6 crosses the one spanning x 4 to 6, y 0 to 10.
            // Their distance is zero, though neither has a corner inside the other.
            Assert.Equal(0.0, new Rect(0, 4, 10, 2).GetDistanceSquared(new Rect(4, 0, 2, 10)));
        }

        [Fact]
        public void S66_LoneBoxFeelsNoForceFromItself()
        {
            var tree = new QuadTree(100, 100, 4, 4);
            tree.Insert(new QuadTreeBoundingBox { CenterX = 30, CenterY = 40, HalfWidth = 5, HalfHeight = 5 });
            // The center of mass is updated after inserting and before any force is asked for.
            tree.UpdateCenterOfMass();
            // The force is sampled at the box's own center. With a single box it must be zero
            // rather than a push from that box itself.
            var force = tree.GetForceVectorForPoint(30, 40, 0.5);
            Assert.Equal(0.0, force.X);
            Assert.Equal(0.0, force.Y);
        }

        [Fact]
        public void S66_FontStringsRectsAndInsertionIndexes()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as its decimal point. The old culture is restored in
            // finally, so later work on this thread is not affected.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // A CSS size is read with '.' as decimal point on any machine.
                var font = FontStringUtil.ParseCSSFontString("italic bold 1.5rem Verdana");
                Assert.Equal("italic", font.FontStyle);
                Assert.Equal("bold", font.FontWeight);
                // 1.5rem gives 24, which is 1.5 times 16.
                Assert.Equal(24.0, font.FontSize);
                Assert.Equal("Verdana", font.FontFamily);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Turning a 4 by 2 rect at the origin by 90 degrees about its center (2, 1) gives a 2
            // by 4 rect at (1, -1) with the same center.
            Assert.Equal(new Rect(1, -1, 2, 4), RectUtil.RotateAboutCenter(new Rect(0, 0, 4, 2), 90));
            // 4 belongs between 3 and 5, at index 2 of the sorted list.
            Assert.Equal(2, ArrayUtil.InsertionIndex(new List<int> { 1, 3, 5 }, 4));
        }

        /// <summary>
        /// What the chart control hands the adapter: the provider over its items source.
        /// </summary>
        private class ChartHost : IExternalDataSeriesAdapter
        {
            private readonly IDataSourceLocalDataProvider _provider;
            public ChartHost(IDataSourceLocalDataProvider provider) { _provider = provider; }
            public IDataSourceLocalDataProvider GetDataProvider(object itemsSource)
            {
                // The == on two object values compares references, so only the exact root list
                // gets the provider passed to the constructor.
                if (itemsSource == _provider.ItemsSource)
                {
                    return _provider;
                }
                // Nested collections, such as a record's shapes, get a provider of their own.
                var provider = new DataSourceLocalDataProvider();
                provider.ItemsSource = (System.Collections.IEnumerable)itemsSource;
                return provider;
            }
            /// <summary>
            /// No local data source is offered, so the adapter works only through the providers.
            /// </summary>
            public IDataSource GetLocalDataSource(object itemsSource) { return null; }
        }

        /// <summary>
        /// Runs every callback at once on the calling thread, the delayed one included, and reports
        /// the time in milliseconds as ticks divided by 10000.
        /// </summary>
        private class ImmediateContext : IExecutionContext
        {
            public void Execute(ExecutionContextExecuteCallback callback) { callback(); }
            public void EnqueueAction(ExecutionContextExecuteCallback callback) { callback(); }
            public void EnqueueAnimationAction(ExecutionContextExecuteCallback callback) { callback(); }
            public void ExecuteDelayed(ExecutionContextExecuteCallback callback, int delayMilliseconds) { callback(); }
            public long GetCurrentRelativeTime() { return DateTime.UtcNow.Ticks / 10000; }
        }
    }
}
