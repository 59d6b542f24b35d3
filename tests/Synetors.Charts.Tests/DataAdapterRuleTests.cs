/*
 * Checks which chart series the advanced scatter and sub-collection rules propose for small lists
 * of records. Each test builds records and passes them to Run. Run creates the internal series
 * adapter through reflection, gives it a ChartHost as its external object and the records as its
 * items, replaces its rule list with the given rules, and reads back the proposed series. The
 * constructor calls MonoWindowsBase.Ensure first, so that setting ItemsSource on the providers
 * also reaches their change callbacks under Mono. The assertions then check the suggested series
 * type and the member path chosen for each intent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Synetors.Controls.Charts.DataAdapters;
using Synetors.Controls.Charts.DataAdapters.Rules;
using Synetors.Controls.DataSource;
using Synetors.Controls.Tests;
using Xunit;

namespace Synetors.Charts.Tests
{
    public class DataAdapterRuleTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this check runs before each one. Ensure
        /// returns at once when the patch is already in place or the runtime is not Mono.
        /// </summary>
        public DataAdapterRuleTests()
        {
            MonoWindowsBase.Ensure();
        }

        /// <summary>
        /// Record with two coordinate-like numbers, a third number and a text field. The bubble
        /// test expects Lon, Lat, Population and Name to become X, Y, radius and label.
        /// </summary>
        public class City
        {
            public string Name { get; set; }
            public double Lon { get; set; }
            public double Lat { get; set; }
            public double Population { get; set; }
        }

        /// <summary>
        /// Record whose Points holds a list of point rings, so each record carries shapes rather
        /// than a single coordinate.
        /// </summary>
        public class Region
        {
            public string Name { get; set; }
            public List<List<Point>> Points { get; set; }
        }

        /// <summary>
        /// Record with one flat point list. When each list holds a single point, the rule is
        /// expected to suggest scatter rather than polygons.
        /// </summary>
        public class Stop
        {
            public string Name { get; set; }
            public List<Point> Points { get; set; }
        }

        /// <summary>
        /// Runs the adapter with only the given rules, as the shape chart sets it up. The adapter
        /// is internal to 122 and the chart controls that own it are absent, so it is reached by
        /// reflection.
        /// </summary>
        private static List<DataSeries> Run(IEnumerable items, params IDataSeriesAdapterRule[] rules)
        {
            // The type is looked up by its full name in the assembly that defines DataSeries.
            // GetType returns null if the name does not match, and creating the instance on the
            // next line would then throw.
            Type type = typeof(DataSeries).Assembly.GetType("Synetors.Controls.Charts.DataAdapters.Implementation.DataSeriesAdapter");
            // Passing true lets Activator use a non-public parameterless constructor.
            object adapter = Activator.CreateInstance(type, true);
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // ExternalObject is assigned before ItemsSource, so the host that hands out data
            // providers is already present when the items are set.
            type.GetProperty("ExternalObject", any).SetValue(adapter, new ChartHost());
            type.GetProperty("ItemsSource", any).SetValue(adapter, items);
            var ruleList = (IList)type.GetProperty("Rules", any).GetValue(adapter);
            // Clearing the default rules leaves only the rules passed in, so each test sees what
            // those rules alone propose. With no rules passed, the list stays empty.
            ruleList.Clear();
            foreach (var rule in rules)
            {
                ruleList.Add(rule);
            }
            // DataSeries is read only after the items and rules are set, and ToList takes a
            // snapshot of it for the assertions.
            return ((IEnumerable<DataSeries>)type.GetProperty("DataSeries", any).GetValue(adapter)).ToList();
        }

        /// <summary>
        /// Three cities, C0 to C2. The offset shifts only Lon, so offset 5 gives Lon 5, 6 and 7,
        /// while Lat stays 40, 41, 42 and Population stays 1000, 2000, 3000.
        /// </summary>
        private static List<City> Cities(int offset)
        {
            return Enumerable.Range(0, 3).Select(i => new City { Name = "C" + i, Lon = offset + i, Lat = 40 + i, Population = 1000 * (i + 1) }).ToList();
        }

        [Fact]
        public void S101_ScatterRuleProposesBubblesForCoordinatesWithAValue()
        {
            // Assert.Single fails unless exactly one series is proposed, and it returns that
            // series for the checks below.
            var series = Assert.Single(Run(Cities(0), new AdvancedScatterSeriesRule()));
            Assert.Equal(DataSeriesType.GeographicBubble, series.SuggestedSeries);
            Assert.Equal("Lon", series.GetMemberPathFor(DataSeriesIntent.SeriesX));
            Assert.Equal("Lat", series.GetMemberPathFor(DataSeriesIntent.SeriesY));
            Assert.Equal("Population", series.GetMemberPathFor(DataSeriesIntent.SeriesRadius));
            Assert.Equal("Name", series.GetMemberPathFor(DataSeriesIntent.SeriesLabel));
        }

        [Fact]
        public void S101_ScatterRuleProposesPolygonsForClosedShapes()
        {
            // The last point repeats the first, (0, 0), which closes the ring.
            var ring = new List<Point> { new Point(0, 0), new Point(1, 0), new Point(1, 1), new Point(0, 0) };
            var regions = new List<Region> { new Region { Name = "R1", Points = new List<List<Point>> { ring } } };

            var series = Assert.Single(Run(regions, new AdvancedScatterSeriesRule()));

            Assert.Equal(DataSeriesType.GeographicPolygon, series.SuggestedSeries);
            Assert.Equal("Points", series.GetMemberPathFor(DataSeriesIntent.SeriesShape));

            // An empty shape leaves the series on the records themselves.
            regions[0].Points.Add(new List<Point>());
            series = Assert.Single(Run(regions, new AdvancedScatterSeriesRule()));
            Assert.Equal(DataSeriesType.GeographicPolygon, series.SuggestedSeries);
            // Assert.Same compares references, so the series must hold the very list passed in,
            // and the empty DataPath means no nested path is taken.
            Assert.Same(regions, series.Data);
            Assert.Equal("", series.DataPath);
        }

        [Fact]
        public void S101_ScatterRuleProposesPointsForRecordsHoldingOnePointEach()
        {
            // Each stop holds exactly one point, (i, 40 + i), so no record carries a shape of
            // several points.
            var stops = Enumerable.Range(0, 3).Select(i => new Stop { Name = "S" + i, Points = new List<Point> { new Point(i, 40 + i) } }).ToList();

            var series = Assert.Single(Run(stops, new AdvancedScatterSeriesRule()));

            Assert.Equal(DataSeriesType.GeographicScatter, series.SuggestedSeries);
        }

        [Fact]
        public void S101_SubCollectionsRuleRunsTheRulesOnEachNestedCollection()
        {
            // Select(Cities) passes each index from 0 to 49 as the offset. This gives 50 inner
            // lists of three cities, the last with Lon 49, 50 and 51.
            var nested = Enumerable.Range(0, 50).Select(Cities).ToList();

            // The sub-collections rule is expected to apply the scatter rule to every inner list,
            // giving one bubble series per list.
            var series = Run(nested, new AdvancedScatterSeriesRule(), new AdvancedSubCollectionsRule());

            var bubbles = series.Where(d => d.SuggestedSeries == DataSeriesType.GeographicBubble).ToList();
            Assert.Equal(50, bubbles.Count);
        }

        [Fact]
        public void S101_SubCollectionsRuleRunsTheRulesOnAFewNestedCollections()
        {
            // The same setup as above, with only three inner lists.
            var nested = Enumerable.Range(0, 3).Select(Cities).ToList();

            var series = Run(nested, new AdvancedScatterSeriesRule(), new AdvancedSubCollectionsRule());

            Assert.Equal(3, series.Count(d => d.SuggestedSeries == DataSeriesType.GeographicBubble));
        }

        /// <summary>
        /// What the chart control hands the adapter: a provider over each items source asked for.
        /// </summary>
        private class ChartHost : IExternalDataSeriesAdapter
        {
            /// <summary>
            /// Each call builds a new provider over the source it is given. Nothing is cached, so
            /// the root list and every nested list get separate providers.
            /// </summary>
            public IDataSourceLocalDataProvider GetDataProvider(object itemsSource)
            {
                var provider = new DataSourceLocalDataProvider();
                provider.ItemsSource = (IEnumerable)itemsSource;
                return provider;
            }

            /// <summary>
            /// No local data source is offered, so the adapter works only through the providers.
            /// </summary>
            public IDataSource GetLocalDataSource(object itemsSource) { return null; }
        }
    }
}
