/*
 * Tests the map code, reached through the GeographicMap extern alias, using inputs built in
 * memory. It covers shapefile geometry and dBase attributes read by ShapeFileUtil, and two
 * ParseShapes calls on one ShapefileConverter, invoked through reflection. It also covers an ITF
 * save and load round trip of TriangulationSource, Delaunay triangulation by
 * TriangulationSource.Create and by a Triangulator run both asynchronously and synchronously, and
 * contour segments joined by ContourBuilder. Shapefile and dBase bytes come from
 * ShapeFiles.Polygon and ShapeFiles.Table. The readers are read header first, then record. The
 * test that switches the thread culture restores it in a finally block.
 */
extern alias GeographicMap;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using GeographicMap::Synetors.Controls.Charts;
using GeographicMap::Synetors.Controls.Maps;
using Xunit;
using ShapeFileUtil = GeographicMap::Synetors.Controls.Maps.ShapeFileUtil;

namespace Synetors.Maps.Tests
{
    public class GeographicMapTests
    {
        [Fact]
        public void S94_ReadsShapeAndDBaseFieldsInAnyCulture()
        {
            // A closed ring of five points whose first and last point are both (0,0), so the
            // bounds span 0 to 10 on each axis.
            byte[] shp = ShapeFiles.Polygon(new Point(0, 0), new Point(0, 10), new Point(10, 10), new Point(10, 0), new Point(0, 0));
            // Fixed-width values padded with spaces: the expected "Box" shows trailing blanks are
            // trimmed, and "  1234.5" shows leading blanks before a number are skipped.
            byte[] dbf = ShapeFiles.Table(
                Tuple.Create("NAME", 'C', "Box       "),
                Tuple.Create("AREA", 'N', "  1234.5"),
                Tuple.Create("RATIO", 'F', "    0.25"),
                Tuple.Create("SINCE", 'D', "20240131"));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so "1234.5" and "0.25" only parse to
            // the expected numbers if the reader ignores the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var shpReader = new BinaryReader(new MemoryStream(shp));
                var dbfReader = new BinaryReader(new MemoryStream(dbf));
                // ReadShape takes the header, so the header has to be read first; this also moves
                // both readers past their headers to the first record.
                var header = ShapeFileUtil.ReadHeader(shpReader, dbfReader);
                var record = ShapeFileUtil.ReadShape(header, shpReader, dbfReader);

                Assert.Equal(new Rect(0, 0, 10, 10), header.Bounds);
                Assert.Equal(10, record.Points.Single().Max(p => p.Y));
                // Element types count here: an object array compares each element with Equals, so
                // the F field has to come back as float 0.25f, the N field as double and the D
                // field as DateTime.
                Assert.Equal(new object[] { "Box", 1234.5, 0.25f, new DateTime(2024, 1, 31) }, record.Fields.ToArray());
            }
            finally
            {
                // Restores the culture so later tests on this thread do not run under de-DE.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void S94_ImportAfterASourceChangeReplacesTheRecords()
        {
            // The import reads its sources through WPF's Application, which Mono lacks, so the
            // parse that each import ends with is run here: first the old file, then the new one.
            byte[] small = ShapeFiles.Polygon(new Point(0, 0), new Point(0, 1), new Point(1, 1), new Point(0, 0));
            // Its highest Y is 10, where the small ring's is 1, so the final assertion tells which
            // parse's records survived.
            byte[] large = ShapeFiles.Polygon(new Point(0, 0), new Point(0, 10), new Point(10, 10), new Point(0, 0));
            byte[] dbf = ShapeFiles.Table(Tuple.Create("NAME", 'C', "Box "));
            var converter = new ShapefileConverter();
            // Looked up by name: if ParseShapes is renamed, GetMethod returns null and the Invoke
            // below throws NullReferenceException.
            MethodInfo parse = typeof(ShapefileConverter).GetMethod("ParseShapes", BindingFlags.NonPublic | BindingFlags.Instance);

            parse.Invoke(converter, new object[] { new BinaryReader(new MemoryStream(small)), new BinaryReader(new MemoryStream(dbf)) });
            // The second parse runs on the same converter; if records were appended instead of
            // replaced, the converter would hold two records.
            parse.Invoke(converter, new object[] { new BinaryReader(new MemoryStream(large)), new BinaryReader(new MemoryStream(dbf)) });

            // Single fails if the converter holds anything other than one record, and a maximum Y
            // of 10 shows it is the large ring's.
            Assert.Equal(10, converter.Single().Points.Single().Max(p => p.Y));
        }

        [Fact]
        public void S96_SavesAndLoadsItfTriangulation()
        {
            // A right triangle with legs 4 and 3, one value per point, and one triangle indexing
            // all three points.
            var source = new TriangulationSource
            {
                Points = new System.Collections.ObjectModel.ObservableCollection<TriangulationSourcePointRecord>
                {
                    new TriangulationSourcePointRecord { Point = new Point(0, 0), Value = 1 },
                    new TriangulationSourcePointRecord { Point = new Point(4, 0), Value = 2 },
                    new TriangulationSourcePointRecord { Point = new Point(0, 3), Value = 3 },
                },
                Triangles = new System.Collections.ObjectModel.ObservableCollection<Triangle> { new Triangle { V1 = 0, V2 = 1, V3 = 2 } },
            };
            var stream = new MemoryStream();
            // The saved bytes are copied with ToArray into a fresh stream, so the load starts at
            // position 0 wherever SaveItf left this stream.
            source.SaveItf(stream);

            TriangulationSource loaded = TriangulationSource.LoadItf(new MemoryStream(stream.ToArray()));

            // Compares points and values pairwise and in order, so the load has to keep the point
            // order the triangle indices rely on.
            Assert.Equal(source.Points.Select(p => Tuple.Create(p.Point, p.Value)), loaded.Points.Select(p => Tuple.Create(p.Point, p.Value)));
            Assert.Equal(new[] { 0, 1, 2 }, new[] { loaded.Triangles[0].V1, loaded.Triangles[0].V2, loaded.Triangles[0].V3 });
        }

        [Fact]
        public void S96_RejectsItfWithTriangleOutsideThePoints()
        {
            // Only one point, at index 0, while the triangle refers to index 1, so saving succeeds
            // but the triangle points past the list.
            var source = new TriangulationSource
            {
                Points = new System.Collections.ObjectModel.ObservableCollection<TriangulationSourcePointRecord> { new TriangulationSourcePointRecord() },
                Triangles = new System.Collections.ObjectModel.ObservableCollection<Triangle> { new Triangle { V1 = 0, V2 = 1, V3 = 0 } },
            };
            var stream = new MemoryStream();
            source.SaveItf(stream);

            // Assert.Throws demands this exact exception type, so a subclass or an
            // IndexOutOfRangeException from the lookup fails the test.
            Assert.Throws<InvalidDataException>(() => TriangulationSource.LoadItf(new MemoryStream(stream.ToArray())));
        }

        [Fact]
        public void S97_TriangulatesPointsIntoDelaunayTriangles()
        {
            // A square with its centre: four triangles, each with the centre as a vertex.
            Point[] points = { new Point(0, 0), new Point(2, 0), new Point(2, 2), new Point(0, 2), new Point(1, 1) };

            // Count, point selector and value selector; each point's value is its own index.
            TriangulationSource source = TriangulationSource.Create(points.Length, i => points[i], i => i);

            // The four corners lie on one circle around the centre, and with the centre inside,
            // each Delaunay triangle uses it: 4 triangles.
            Assert.Equal(4, source.Triangles.Count);
            Assert.All(source.Triangles, t => Assert.Contains(4, new[] { t.V1, t.V2, t.V3 }));
            // Besides the centre, the triangles' vertices cover all four corners, so no corner is
            // left out.
            Assert.Equal(4, source.Triangles.SelectMany(t => new[] { t.V1, t.V2, t.V3 }).Where(v => v != 4).Distinct().Count());
        }

        [Fact]
        public void S97_RestartBeforeAnEarlierRunStepsTriangulatesOnce()
        {
            // The square with its centre again. Holding the triangulator's lock keeps the
            // asynchronous run's step pending until the synchronous run has finished.
            var triangulator = new Triangulator(5, new double[] { 0, 2, 2, 0, 1 }, new double[] { 0, 0, 2, 2, 1 });
            // C# lock is re-entrant for the thread that holds it, so the synchronous Triangulate
            // on this thread still gets in while the asynchronous run, on another thread, waits on
            // the same object.
            lock (typeof(Triangulator).GetField("ContextLock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(triangulator))
            {
                triangulator.TriangulateAsync();
                triangulator.Triangulate();
            }
            // After the lock is released, the pending asynchronous step may run; the pause gives
            // it time before the result is read.
            Thread.Sleep(200);

            // Four triangles: a step applied twice or against a reset context would show as a
            // different count.
            Assert.Equal(4, triangulator.GetResult().Count);
        }

        [Fact]
        public void S98_BuildsContourPolylinesFromTriangleEdges()
        {
            // Level 1 over the triangles (0,0)-(2,0)-(0,2) and (2,0)-(2,2)-(0,2), values 0, 2, 0
            // and 2, 2, 0: the triangles cross edges 0-1, 1-2 and 2-1, 3-2, along x = 1.
            var builder = new ContourBuilder();
            // The arguments follow the edges named in the comment above. Level 1 lies halfway
            // between values 0 and 2, so the crossing on edge 0-1 is (1,0), on edge 1-2 it is
            // (1,1), and on edge 3-2 it is (1,2).
            int a = builder.Point(0, 0, 0, 0, 1, 2, 0, 2, 1);
            int b = builder.Point(1, 2, 0, 2, 2, 0, 2, 0, 1);
            builder.AddSegment(a, b);
            // The same edge as b's but given in the opposite direction (2-1 instead of 1-2).
            int shared = builder.Point(2, 0, 2, 0, 1, 2, 0, 2, 1);
            builder.AddSegment(shared, builder.Point(3, 2, 2, 2, 2, 0, 2, 0, 1));

            // Single holds only if the two segments were joined at their shared point into one
            // polyline.
            List<int> line = builder.GetPolylines().Single();

            // The builder has to give the edge one point index whichever way round its ends are
            // given, or the segments could not join.
            Assert.Equal(b, shared);
            Assert.Equal(new[] { 1f, 1f, 1f }, line.Select(i => builder.X[i]));
            // Y runs 0, 1, 2, so the polyline passes through the shared point in the middle.
            Assert.Equal(new[] { 0f, 1f, 2f }, line.Select(i => builder.Y[i]));
        }
    }
}
