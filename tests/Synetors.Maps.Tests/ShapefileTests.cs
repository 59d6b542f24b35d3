/*
 * Tests ShapeFileUtil on shapefile and dBase images built in memory by ShapeFiles. A polygon
 * record is read with its character, number and date attributes while the culture is de-DE, and
 * logical and integer attribute types are read in a second test. A file whose header has one byte
 * changed has to be refused. Each read takes the header from ReadHeader first, then one
 * ShapefileRow, whose Attributes are turned into a dictionary keyed by field name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Synetors.Controls.Maps;
using Xunit;

namespace Synetors.Maps.Tests
{
    public class ShapefileTests
    {
        [Fact]
        public void S103_ReadsPolygonAndItsAttributesInAnyCulture()
        {
            byte[] shp = ShapeFiles.Polygon(new Point(0, 0), new Point(0, 10), new Point(10, 10), new Point(10, 0), new Point(0, 0));
            byte[] dbf = ShapeFiles.Table(
                Tuple.Create("NAME", 'C', "Box       "),
                Tuple.Create("AREA", 'N', "  1234.5"),
                Tuple.Create("SINCE", 'D', "20240131"));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so AREA only reads as 1234.5 if parsing ignores
            // the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var shpReader = new BinaryReader(new MemoryStream(shp));
                var dbfReader = new BinaryReader(new MemoryStream(dbf));
                ShapeFileUtil.Header header = ShapeFileUtil.ReadHeader(shpReader, dbfReader);
                // The row is read with the header returned just before, from readers already past
                // their headers.
                ShapefileRow row = ShapeFileUtil.ReadShape(header, shpReader, dbfReader);

                Assert.Equal(new Rect(0, 0, 10, 10), header.Bounds);
                Assert.Equal(ShapefileRow.RowType.Polygon, row.Type);
                // Of the five points written, the expected list drops the first (0,0) and keeps
                // the closing (0,0), so the ring comes back as four points starting at (0,10).
                Assert.Equal(new[] { new Point(0, 10), new Point(10, 10), new Point(10, 0), new Point(0, 0) }, row.PointCollections.Single());
                Dictionary<string, object> attributes = row.Attributes.ToDictionary(a => a.Key, a => a.Value);
                Assert.Equal("Box", attributes["NAME"]);
                Assert.Equal(1234.5, attributes["AREA"]);
                // The D field's eight digits, year then month then day, give 31 January 2024.
                Assert.Equal(new DateTime(2024, 1, 31), attributes["SINCE"]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void S103_ReadsLogicalAndIntegerAttributes()
        {
            byte[] shp = ShapeFiles.Polygon(new Point(0, 0), new Point(0, 10), new Point(10, 10), new Point(10, 0), new Point(0, 0));
            // Only the upper-case "T" and the lower-case "n" are checked, giving true and false.
            byte[] dbf = ShapeFiles.Table(
                Tuple.Create("OPEN", 'L', "T"),
                Tuple.Create("SHUT", 'L', "n"),
                Tuple.Create("COUNT", 'I', "*\0\0\0"));

            var shpReader = new BinaryReader(new MemoryStream(shp));
            var dbfReader = new BinaryReader(new MemoryStream(dbf));
            ShapeFileUtil.Header header = ShapeFileUtil.ReadHeader(shpReader, dbfReader);
            ShapefileRow row = ShapeFileUtil.ReadShape(header, shpReader, dbfReader);

            Dictionary<string, object> attributes = row.Attributes.ToDictionary(a => a.Key, a => a.Value);
            Assert.Equal(true, attributes["OPEN"]);
            Assert.Equal(false, attributes["SHUT"]);
            // The boxed value has to be an int: xUnit compares 42 with the attribute object by
            // Equals, so a long or double would fail.
            Assert.Equal(42, attributes["COUNT"]);
        }

        [Fact]
        public void S103_RejectsAFileThatIsNoShapefile()
        {
            byte[] shp = ShapeFiles.Polygon(new Point(0, 0), new Point(1, 1), new Point(0, 0));
            // Changes one byte of the shapefile header so the file no longer passes ReadHeader's
            // check.
            shp[3] = 0;

            // Assert.Throws demands exactly System.Exception, so ReadHeader has to throw that type
            // from its shapefile check; touching the null dBase reader first would raise
            // NullReferenceException and fail the test.
            Assert.Throws<Exception>(() => ShapeFileUtil.ReadHeader(new BinaryReader(new MemoryStream(shp)), null));
        }
    }
}
