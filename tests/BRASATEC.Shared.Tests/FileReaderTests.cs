/*
 * Verifies the shared legacy readers and the CSV writer. Each test writes small text files to a
 * temporary folder and asserts on what a reader returns. The cases are the utility file's header
 * and respondents, the level-values file, the token reader's integers and numbers across lines,
 * and CSV records read as arrays, dictionaries and numeric rows. A final round trip checks that a
 * field written with a comma comes back from CsvFileReader as one field.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Files.Readers.Conjoint.LegacyHbu;
using BRASATEC.Files.Readers.Conjoint.LegacyVal;
using BRASATEC.Files.Readers.Legacy.Csv;
using BRASATEC.Files.Readers.TokenFileReader;
using BRASATEC.Files.Writers.Legacy.Csv;
using Xunit;

namespace BRASATEC.Shared.Tests
{
    public class FileReaderTests
    {
        [Fact]
        public void B34_LegacyUtilityFileGivesHeaderAndRespondents()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("run.hbu",
                    "2 1 5 1 1\n3 2\n1 0\n0 -1\n" +
                    "1 1 Brand A\n1 2 Brand B\n1 3 Brand C\n2 1 Price\nNONE\n" +
                    "101 850 0 5 -1\n0.5 -0.2 -0.3 -1.25 0.8\n");

                using (var reader = new LegacyUtilityFileReader(file))
                {
                    reader.ReadHeader(out int attributes, out int[] levels, out AttributeCodingMethod[] codings, out int[][] interactions, out string[] labels, out bool none);
                    Assert.Equal(2, attributes);
                    Assert.Equal(new[] { 3, 2 }, levels);
                    Assert.Equal(new[] { AttributeCodingMethod.Effect, AttributeCodingMethod.MonotonicLinear }, codings);
                    Assert.Empty(interactions);
                    Assert.Equal(new[] { "Brand A", "Brand B", "Brand C", "Price" }, labels);
                    Assert.True(none);

                    // Respondent 101's row is followed by five utilities, one for each of the four
                    // labels plus the none.
                    Assert.True(reader.ReadNextRespondent(out int id, out double fit, out double[] utilities));
                    Assert.Equal(101, id);
                    // The fit is written as the integer 850 and read back as 0.85, a thousandth of
                    // that value.
                    Assert.Equal(0.85, fit, 10);
                    Assert.Equal(new[] { 0.5, -0.2, -0.3, -1.25, 0.8 }, utilities);
                    Assert.False(reader.ReadNextRespondent(out _, out _, out _));
                }
            }
        }

        [Fact]
        public void B35_LevelValuesFilePairsLabelsWithValues()
        {
            using (var folder = new TempFolder())
            {
                // A label line alternates with a line of values split on spaces or tabs, so Price
                // gets 10, 20 and 30 and Size gets 1.5 and 2. The trailing blank line adds no
                // attribute.
                var reader = new LegacyLevelValuesFileReader(folder.File("levels.val", "Price\n10 20\t30\nSize\n1.5 2\n\n"));
                Assert.Equal(new[] { "Price", "Size" }, reader.AttributeLabels);
                Assert.Equal(new[] { 10.0, 20, 30 }, reader.LevelValues[0]);
                Assert.Equal(new[] { 1.5, 2 }, reader.LevelValues[1]);

                var bad = folder.File("bad.val", "Price\n10 abc\n");
                Assert.Contains("line 2", Assert.Throws<Exception>(() => new LegacyLevelValuesFileReader(bad)).Message);
            }
        }

        [Fact]
        public void B36_TokensIntegersAndNumbersAreReadAcrossLines()
        {
            using (var folder = new TempFolder())
            using (var reader = TokenFileReader.Open(folder.File("tokens.txt", "3 7\n\n  1,5\tword\n-4\n")))
            {
                Assert.Equal(3, reader.GetPositiveInteger("count"));
                Assert.Equal(7, reader.GetPositiveInteger("count"));
                // The blank second line is skipped, and 1,5 is read as 1.5 under de-DE.
                Assert.Equal(1.5, reader.GetNumber(CultureInfo.GetCultureInfo("de-DE"), "value"));
                // Line reports 3, the line holding the last token read.
                Assert.Equal(3, reader.Line);
                Assert.Equal("word", reader.GetNextToken());
                // -4 is not positive, so the call throws, and the token is consumed anyway. With
                // nothing left, GetPositiveInteger then returns -1 and GetNumber returns NaN.
                Assert.Throws<Exception>(() => reader.GetPositiveInteger("count"));
                Assert.Equal(-1, reader.GetPositiveInteger("count"));
                Assert.True(double.IsNaN(reader.GetNumber(CultureInfo.InvariantCulture, "value")));
            }
        }

        [Fact]
        public void B37_CsvRecordsAsArraysDictionariesAndNumbers()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("data.csv", "id,score\n1,\"2,5\"\n2,7\n");
                using (var reader = new CsvFileReader(file, true))
                {
                    Assert.Equal(new[] { "id", "score" }, reader.ColumnLabels);
                    // The quoted "2,5" stays one field without its quotes.
                    Assert.Equal(new[] { "1", "2,5" }, reader.ReadRecord());
                    var row = reader.ReadRecordAsDictionary();
                    Assert.Equal("7", row["score"]);
                    // ReadRecord returns null at the end of the data.
                    Assert.Null(reader.ReadRecord());
                }

                using (var numbers = new NumericCsvFileReader(folder.File("numbers.csv", "1,2\n3,4\n"), CultureInfo.InvariantCulture))
                {
                    // A numeric first row is treated as data, not as a header, and the columns are
                    // named Column 1 and Column 2.
                    Assert.False(numbers.HasHeader);
                    Assert.Equal(new[] { "Column 1", "Column 2" }, numbers.ColumnLabels);
                    Assert.Equal(new[] { "1", "2" }, numbers.ReadRecord());
                    Assert.Equal(new[] { "3", "4" }, numbers.ReadRecord());
                }

                // A file holding only whitespace is refused at construction.
                Assert.Throws<Exception>(() => new CsvFileReader(folder.File("empty.csv", " \n")));
            }
        }

        [Fact]
        public void B37_NumericCsvWithoutHeaderReadsDictionariesByColumnLabels()
        {
            using (var folder = new TempFolder())
            using (var numbers = new NumericCsvFileReader(folder.File("numbers.csv", "1,2\n3,4\n"), CultureInfo.InvariantCulture))
            {
                Assert.Equal(2, numbers.ColumnCount);
                Assert.Equal("2", numbers.ReadRecordAsDictionary()["Column 2"]);
            }
        }

        [Fact]
        public void B37_CsvSeekToBeginAndBadRowsKeepTheRecords()
        {
            using (var folder = new TempFolder())
            using (var reader = new CsvFileReader(folder.File("data.csv", "id,score\n1,2\n2,a\"b\n"), true))
            {
                reader.ReadRecord();
                reader.SeekToBegin();
                // After SeekToBegin, the first data row comes back again, not the header.
                Assert.Equal("2", reader.ReadRecordAsDictionary()["score"]);
                // The next row has a quote inside an unquoted field, and reading it throws.
                Assert.ThrowsAny<Exception>(() => reader.ReadRecord());
            }
        }

        [Fact]
        public void B38_CsvWriterQuotesFieldsForTheReader()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("out.csv");
                using (var writer = new CsvFileWriter(file))
                {
                    writer.WriteRecord("label", "value");
                    // The comma in "a, b" must survive as one field, and 1.5 comes back as the
                    // text "1.5".
                    writer.WriteRecord("a, b", 1.5);
                }

                using (var reader = new CsvFileReader(file, true))
                {
                    Assert.Equal(new[] { "a, b", "1.5" }, reader.ReadRecord());
                }
            }
        }
    }
}
