/*
 * Tests for chart building blocks. Legend summaries must skip non-finite values. Visual data is
 * scaled into the 0 to 1 range of its viewport and serialized as object-literal text. Category
 * frames are interpolated between two animation frames. Pie slice corners are computed inside an
 * effective viewport. Messages are routed by type, and services are registered by key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Messaging;
using Synetors.Controls.Charts.VisualData;
using Xunit;

namespace Synetors.Charts.Tests
{
    public class ChartTests
    {
        [Fact]
        public void S74_LegendSummariesSkipValuesThatAreNotFinite()
        {
            // Only 2, 4 and 6 are finite: total 12, average 4, min 2, max 6. With no finite value
            // at all, the average is NaN.
            var values = new[] { 2.0, double.NaN, 4.0, double.PositiveInfinity, 6.0 };
            Assert.Equal(12.0, new DataLegendSummaryCalculationTotal().Calculate(values, "Sales").Value);
            Assert.Equal(4.0, new DataLegendSummaryCalculationAverage().Calculate(values, "Sales").Value);
            Assert.Equal(2.0, new DataLegendSummaryCalculationMin().Calculate(values, "Sales").Value);
            Assert.Equal(6.0, new DataLegendSummaryCalculationMax().Calculate(values, "Sales").Value);
            Assert.True(double.IsNaN(new DataLegendSummaryCalculationAverage().Calculate(new[] { double.NaN }, "Sales").Value));
        }

        [Fact]
        public void S81_DoughnutVisualDataScalesSlicesToTheViewportAndSerializes()
        {
            // ScaleByViewport turns absolute points into fractions of the viewport (left 100, top
            // 50, 200 wide, 100 high). Origin becomes (150-100)/200 = 0.25 and (100-50)/100 = 0.5.
            // The exploded origin becomes (200-100)/200 = 0.5 and (75-50)/100 = 0.25.
            var slice = new SliceVisualData
            {
                Origin = new PointData(150, 100),
                ExplodedOrigin = new PointData(200, 75),
                Radius = 40,
                PieSlice = new PieSliceVisualData
                {
                    Name = "slice0",
                    A = new PointData(1, 2), B = new PointData(3, 4), C = new PointData(5, 6), D = new PointData(7, 8),
                    OuterSize = new SizeData(40, 40), InnerSize = new SizeData(10, 10),
                },
            };
            var chart = new DoughnutChartVisualData
            {
                Viewport = new RectData(100, 50, 200, 100),
                Series = new RingSeriesVisualDataList
                {
                    new RingSeriesVisualData
                    {
                        Name = "ring",
                        Rings = new RingVisualDataList { new RingVisualData { Arcs = new ArcVisualDataList { new ArcVisualData { Slices = new SliceVisualDataList { slice } } } } },
                    },
                },
            };

            chart.ScaleByViewport();
            string text = chart.Serialize();

            Assert.Equal(0.25, slice.Origin.X);
            Assert.Equal(0.5, slice.Origin.Y);
            // The serialized point has no space before its closing brace.
            Assert.Contains("origin: { x: " + 0.25 + ", y: " + 0.5 + "}", text);
            Assert.Contains("explodedOrigin: { x: " + 0.5 + ", y: " + 0.25 + "}", text);
            Assert.Contains("pieSlice: { type: \"pieSlice\", name: \"slice0\"", text);
            Assert.Contains("viewport: {", text);
        }

        [Fact]
        public void S81_FunnelVisualDataSerializesPointDecimalsAndEscapedQuotesUnderACommaCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // Uses a culture whose decimal separator is a comma, restored in finally so later
            // tests run under the previous culture.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var slice = new FunnelSliceVisualData { SlicePoints = new[] { new PointData(60.5, 25) }, InnerLabelPosition = new PointData(110.5, 50) };
                var chart = new FunnelChartVisualData { Name = "Vendas \"2024\"", Viewport = new RectData(10.5, 0, 200, 100) };
                chart.Slices.Add(slice);

                // Slice point (60.5-10.5)/200 = 0.25 and 25/100 = 0.25. Inner label
                // (110.5-10.5)/200 = 0.5 and 50/100 = 0.5. The viewport itself is written
                // unscaled, still with a point as its decimal separator.
                chart.ScaleByViewport();
                string text = chart.Serialize();

                // The quotes inside the name are written with backslash escapes, so the string
                // literal stays closed.
                Assert.Contains("name: \"Vendas \\\"2024\\\"\"", text);
                Assert.Contains("{ x: 0.25, y: 0.25 }", text);
                Assert.Contains("innerLabelPosition: { x: 0.5, y: 0.5}", text);
                Assert.Contains("left: 10.5, top: 0, width: 200, height: 100", text);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void S81_TooltipSeriesDataKeepsLineBreaksInsideItsStrings()
        {
            var data = new ChartDefaultTooltipSeriesData { SeriesTitle = "Sales\r\nEast", AxisLabel = "Q1\n2024" };

            string text = data.Serialize();

            // Line breaks are written as the escape sequences \r and \n, which keeps each string
            // on one line of output.
            Assert.Contains("seriesTitle: \"Sales\\r\\nEast\"", text);
            Assert.Contains("axisLabel: \"Q1\\n2024\"", text);
        }

        [Fact]
        public void S82_CategoryFrameInterpolatesBucketsAndMarkersOfDifferentLengths()
        {
            // Min has one bucket and one marker, max has two of each. The result has two, each
            // halfway at fraction 0.5: buckets (5,10) and (15,20), markers (5,5) and (10,10). The
            // clip goes halfway from (0,0,10,10) to (10,10,30,10), giving (5,5,20,10).
            var min = new CategoryFrame(2) { CustomClip = new Rect(0, 0, 10, 10) };
            min.Buckets.Add(new[] { 0.0, 0.0 });
            min.Markers.Add(new Point(0, 0));
            var max = new CategoryFrame(2) { CustomClip = new Rect(10, 10, 30, 10) };
            max.Buckets.Add(new[] { 10.0, 20.0 });
            max.Buckets.Add(new[] { 30.0, 40.0 });
            max.Markers.Add(new Point(10, 10));
            max.Markers.Add(new Point(20, 20));
            var frame = new CategoryFrame(2);

            frame.Interpolate(0.5f, min, max);

            Assert.Equal(new[] { 5.0, 10.0 }, frame.Buckets[0]);
            Assert.Equal(new[] { 15.0, 20.0 }, frame.Buckets[1]);
            Assert.Equal(new List<Point> { new Point(5, 5), new Point(10, 10) }, frame.Markers);
            Assert.Equal(new Rect(5, 5, 20, 10), frame.CustomClip);
        }

        [Fact]
        public void S82_CategoryFrameInterpolatesErrorBucketsWithTheErrorBars()
        {
            var min = new CategoryFrame(1);
            min.ErrorBuckets.Add(0);
            min.ErrorBars.AddRange(new[] { new Point(0, 0), new Point(0, 0) });
            min.ErrorSpeedModifiers.AddRange(new[] { 2.0, 2.0 });
            var max = new CategoryFrame(1);
            max.ErrorBuckets.Add(10);
            max.ErrorBars.AddRange(new[] { new Point(10, 10), new Point(20, 20) });
            max.ErrorSpeedModifiers.AddRange(new[] { 2.0, 2.0 });
            var frame = new CategoryFrame(1);

            // The expected values sit halfway (bucket 5, bars (5,5) and (10,10)), as the fraction
            // 0.25 times the speed modifier 2 would give.
            frame.Interpolate(0.25f, min, max);

            Assert.Equal(new List<double> { 5 }, frame.ErrorBuckets);
            Assert.Equal(new List<Point> { new Point(5, 5), new Point(10, 10) }, frame.ErrorBars);
        }

        [Fact]
        public void S84_SliceCoordsPlaceTheSliceInTheEffectiveViewport()
        {
            // The effective viewport is 160 by 80 at (20,10), so the centre 0.5 maps to (100,50).
            // Radii 0.1 and 0.25 scale to 16 and 40 across and to 8 and 20 down. At angle 0 this
            // gives A (116,50) and B (140,50). At a quarter turn it gives C (100,70) and D
            // (100,58). A quarter turn is under half a circle, hence no large arc.
            var coords = SliceCoords.GetSliceCoords(new Rect(0, 0, 1, 1), new Rect(0, 0, 200, 100), new Rect(20, 10, 160, 80),
                Math.PI / 2, 0, 0.1, 0.25, new Point(0.5, 0.5));

            AssertPoint(116, 50, coords.A);
            AssertPoint(140, 50, coords.B);
            AssertPoint(100, 70, coords.C);
            AssertPoint(100, 58, coords.D);
            Assert.Equal(40, coords.OuterSize.Width, 9);
            Assert.Equal(20, coords.OuterSize.Height, 9);
            Assert.False(coords.IsLargeArc);
        }

        private static void AssertPoint(double x, double y, Point actual)
        {
            Assert.Equal(x, actual.X, 9);
            Assert.Equal(y, actual.Y, 9);
        }

        [Fact]
        public void S86_MessagesReachTheHandlerOfTheirExactTypeAndServicesAreReplaced()
        {
            var received = new List<Message>();
            var handler = new MessageHandler();
            // Only InteractionMessage is registered, so the mouse-move message finds no handler
            // for its own type and only one message is received.
            handler.AddHandler(typeof(InteractionMessage), received.Add);
            var moved = new MouseMoveMessage { Position = new Point(1, 2) };
            handler.MessageReceived(moved);
            handler.MessageReceived(new InteractionMessage());
            Assert.Single(received);
            Assert.IsType<InteractionMessage>(received[0]);

            var services = new ServiceProvider();
            services.AddService("renderer", "first");
            // A second registration under the same key replaces the first, and an unknown key
            // throws instead of returning null.
            services.AddService("renderer", "second");
            Assert.Equal("second", services.GetService("renderer"));
            Assert.Throws<KeyNotFoundException>(() => services.GetService("missing"));
        }
    }
}
