/*
 * Checks spreadsheet helpers: delimited text writing and reading, shape guide formulas, mapping
 * pasted cells onto multiple source regions, and inclusive ranges with a two-dimensional list. The
 * text tests send values through writer and reader, or feed raw text to the reader, and compare
 * rows joined with "|" and "/". The region tests build maps over address sets and check how pasted
 * cell indexes wrap onto source rows and columns.
 */
extern alias Spreadsheet;

using System.Collections.Generic;
using System.IO;
using System.Linq;
using Spreadsheet::Synetors.Collections;
using Spreadsheet::Synetors.Controls.Grids;
using Spreadsheet::Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Xunit;
using Range = Spreadsheet::Synetors.Range<int>;

namespace Synetors.Misc.Tests
{
    public class SpreadsheetTests
    {
        [Fact]
        public void S129_DelimitedTextRoundTripsThroughWriterAndReader()
        {
            // The values need qualifying: a delimiter, embedded quotes, a line break, plus an
            // empty value.
            var rows = new[]
            {
                new[] { "plain", "a,b", "\"quoted\" text", "two\nlines" },
                new[] { "say \"hi\"", "", "last" },
            };
            var text = new StringWriter();
            var writer = new PlainTextWriter(text, '"', ',');
            foreach (var row in rows)
            {
                foreach (var value in row)
                    writer.WriteValue(value);
                writer.EndLine();
            }

            // No merging of delimiters, '"' as qualifier, ',' as delimiter and a 32759-character
            // item limit.
            List<string[]> read = PlainTextReader.Read(new StringReader(text.ToString()), false, '"', new[] { ',' }, 32759);

            Assert.Equal(rows, read);
        }

        /// <summary>
        /// Cases: an empty item kept or merged away; doubled quotes inside a qualified item read as
        /// one quote with a trailing blank line giving an empty row; a 4-character limit splitting
        /// "abcdef" into rows; an unqualified item keeping its quote pair as written while the rest
        /// splits every two characters.
        /// </summary>
        [Theory]
        [InlineData("a,,b\r\nc", false, 0, "a||b/c")]
        [InlineData("a,,b\r\nc", true, 0, "a|b/c")]
        [InlineData("\"x,\"\"y\"\"\",z\n\n", false, 0, "x,\"y\"|z/")]
        [InlineData("abcdef", false, 4, "abcd/ef")]
        [InlineData("a\"\"bcdef", false, 2, "a\"\"b/cd/ef")]
        public void S129_ReaderHonoursQualifiersConsecutiveDelimitersAndItemLength(string text, bool mergeDelimiters, int maxItemLength, string expected)
        {
            var rows = PlainTextReader.Read(new StringReader(text), mergeDelimiters, '"', new[] { ',' }, maxItemLength);

            Assert.Equal(expected, string.Join("/", rows.Select(r => string.Join("|", r))));
        }

        [Fact]
        public void S130_ShapeGuidesEvaluateInOrderOverBuiltInNames()
        {
            // A 1000 by 500 shape, so the shorter side is 500 and half the height is 250.
            var variables = new ShapeGuideVariables { Width = 1000, Height = 500 };
            var guides = new[]
            {
                ShapeGuide.Create("adj", "val 25000"),
                ShapeGuide.Create("x1", "*/ ss adj 100000"),
                ShapeGuide.Create("x2", "+- r 0 x1"),
                ShapeGuide.Create("ang", "at2 w h"),
                ShapeGuide.Create("y1", "sin hd2 cd8"),
                ShapeGuide.Create("p", "pin 0 x2 wd3"),
            };
            // Each guide is evaluated, then registered and cached, so guides later in the list can
            // use its name.
            foreach (var guide in guides)
            {
                double value = guide.GetValue(variables);
                variables.Variables[guide.Name] = guide;
                variables.SetCachedValue(guide.Name, value);
            }

            // x1 = 500 * 25000 / 100000 = 125, and x2 = r + 0 - x1 = 1000 - 125 = 875.
            Assert.Equal(125, variables.GetValue("x1"));
            Assert.Equal(875, variables.GetValue("x2"));
            // Angles are measured in 60000ths of a degree; y1 is 250 * sin(45 degrees), since cd8
            // is an eighth of a circle.
            Assert.Equal(System.Math.Atan2(500, 1000) * 180 / System.Math.PI * 60000, variables.GetValue("ang"), 6);
            Assert.Equal(250 * System.Math.Sin(System.Math.PI / 4), variables.GetValue("y1"), 9);
            // pin clamps a third of the width (333.3) between 0 and 875, so it passes through
            // unchanged.
            Assert.Equal(1000 / 3.0, variables.GetValue("p"), 9);
        }

        [Fact]
        public void S131_PasteRegionsMapOntoTheirGridOfSources()
        {
            // Addresses read as first row, last row, first column, last column; together they form
            // a 2 by 2 grid with row bands 0-1 and 5-6 and column bands 0-1 and 4.
            var sources = new[]
            {
                new WorksheetRegionAddress(5, 6, 4, 4),
                new WorksheetRegionAddress(0, 1, 4, 4),
                new WorksheetRegionAddress(0, 1, 0, 1),
                new WorksheetRegionAddress(5, 6, 0, 1),
            };
            var map = new CellRegionMapMany(sources);

            // Width 3 counts columns 0, 1 and 4; height 4 counts rows 0, 1, 5 and 6.
            Assert.Equal(3, map.SourceWidth);
            Assert.Equal(4, map.SourceHeight);
            // Indexes past the end wrap around: column index 3 maps to column 0, and row index 4
            // to row 0.
            Assert.Equal(new[] { 0, 1, 4, 0 }, Enumerable.Range(0, 4).Select(map.GetColumn));
            Assert.Equal(new[] { 0, 1, 5, 6, 0 }, Enumerable.Range(0, 5).Select(map.GetRow));
            Assert.Equal(sources[0], map.GetSourceRegion(6, 4));
            // Row 3 falls in the gap between the bands, so no source region covers it.
            Assert.Equal(WorksheetRegionAddress.InvalidReference, map.GetSourceRegion(3, 4));
            Assert.Equal(new WorksheetRegionAddress(0, 6, 0, 4), map.ToUnion().SourceRegions.Single());
            Assert.Equal(new[] { new Range(0, 1), new Range(5, 6) }, map.SourceRows);

            var single = new CellRegionMapSingle(new WorksheetRegionAddress(2, 3, 5, 7));
            // Columns 5 to 7 repeat every 3, so index 4 maps to the second one, 6; rows 2 and 3
            // repeat every 2, so index 3 maps to 3.
            Assert.Equal(6, single.GetColumn(4));
            Assert.Equal(3, single.GetRow(3));
        }

        [Fact]
        public void S131_SourcesOutOfGridAreRefused()
        {
            // The two regions use different row bands (0-1 and 0-2), so they don't form a grid.
            var ragged = new[] { new WorksheetRegionAddress(0, 1, 0, 1), new WorksheetRegionAddress(0, 2, 3, 3) };

            Assert.Throws<InvalidMultipleRangeSelection>(() => new CellRegionMapMany(ragged));
        }

        [Fact]
        public void S131_RangesAndMultiDimensionalList()
        {
            // Here (6, 1) spans 1 to 6; meeting 3 to 9 leaves 3 to 6, and meeting 0 to 3 leaves 3
            // to 3, since the shared end counts.
            Assert.Equal(new Range(3, 3), new Range(6, 1).GetInclusiveIntersection(new Range(3, 9)).Value.GetInclusiveIntersection(new Range(0, 3)));
            Assert.Null(new Range(1, 2).GetInclusiveIntersection(new Range(3, 4)));

            // Starts with 3 rows and 2 columns; the single value set is in row 2, so row 0 has
            // none.
            var list = new MDList<string>(3, 2);
            list[2, 1] = "x";
            Assert.True(list.HasData);
            Assert.False(list.HasRow(0));
            Assert.Equal("x", list[2, 1]);
            Assert.Null(list[2, 0]);
            // Reinitializing to 2 rows by 4 columns clears the data, and row 2 is now out of
            // range.
            list.Initialize(2, 4);
            Assert.False(list.HasData);
            Assert.Throws<System.ArgumentOutOfRangeException>(() => list[2, 0]);
        }
    }
}
