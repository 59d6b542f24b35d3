/*
 * Tests that StructuredDataWriter output is read back by StructuredDataReader: section headers,
 * records with quotes, commas and line breaks, and null fields. Each test writes into a
 * MemoryStream, rewinds it and reads it. Two further cases cover a file with headers but no data
 * section, and a writer finalized after its stream was disposed.
 */
using System.Collections.Generic;
using System.IO;
using BRASATEC.Files.Readers.StructuredData;
using BRASATEC.Files.Writers.StructuredData;
using Xunit;

namespace BRASATEC.Core.Tests
{
    public class StructuredDataTests
    {
        [Fact]
        public void B39_B40_SectionHeadersAndRecordsRoundTrip()
        {
            var stream = new MemoryStream();
            using (var writer = new StructuredDataWriter(stream, false))
            {
                writer.AddSectionHeader("Study", new Dictionary<string, string> { { "Name", "Cars" }, { "Version", "2" } });
                // The second field holds quotes and a comma and the third a line break, so the
                // read-back checks that the writer escapes all three and the reader undoes it.
                writer.AddRecord(new[] { "1", "say \"hi\", then", "line one\nline two" });
                // The null field comes back as an empty string, as the second record's assertion
                // shows.
                writer.AddRecord(new[] { "2", null, "plain" });
            }

            // Setting Position here only works because the writer's disposal with false left the
            // MemoryStream open. Without the rewind the reader would start at the end and find
            // nothing.
            stream.Position = 0;
            using (var reader = new StructuredDataReader(stream, false))
            {
                Assert.Single(reader.Headers);
                Assert.Equal("Study", reader.Headers[0].Label);
                Assert.Equal("Cars", reader.Headers[0]["Name"]);
                Assert.Equal(new[] { "1", "say \"hi\", then", "line one\nline two" }, reader.ReadNextRecord());
                Assert.Equal(new[] { "2", "", "plain" }, reader.ReadNextRecord());
                // Null from ReadNextRecord marks that no records are left.
                Assert.Null(reader.ReadNextRecord());
            }
        }

        [Fact]
        public void B40_FieldStartingWithALineBreakAndLastSectionWithoutDataAreRead()
        {
            var stream = new MemoryStream();
            using (var writer = new StructuredDataWriter(stream, false))
            {
                // A field that begins with a line break is the edge case here.
                writer.AddRecord(new[] { "1", "\nsecond line", "x" });
            }

            stream.Position = 0;
            using (var reader = new StructuredDataReader(stream, false))
            {
                Assert.Equal(new[] { "1", "\nsecond line", "x" }, reader.ReadNextRecord());
                Assert.Null(reader.ReadNextRecord());
            }

            var headersOnly = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("[Study]\nName=Cars\n"));
            // With the third argument true the reader accepts this headers-only text; the next
            // test shows that the same text is refused without it.
            using (var reader = new StructuredDataReader(headersOnly, false, true))
            {
                Assert.Equal("Cars", Assert.Single(reader.Headers)["Name"]);
            }
        }

        [Fact]
        public void B40_AFileWithoutADataSectionIsRefused()
        {
            var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("[Study]\nName=Cars\n"));
            Assert.Throws<System.Exception>(() => new StructuredDataReader(stream, false));
        }

        [Fact]
        public void B39_AWriterFinalizedAfterItsStreamLeavesTheStreamAlone()
        {
            // At finalization the stream may be finalized first; here it is closed first.
            var stream = new MemoryStream();
            var writer = new StructuredDataWriter(stream, true);
            writer.AddRecord(new[] { "1" });
            stream.Dispose();
            // Finalize is protected, so it is found by reflection with NonPublic and Instance.
            // Invoking it runs the finalizer against an already disposed stream; an exception from
            // it would come back wrapped and be caught by Record.Exception.
            var finalize = typeof(StructuredDataWriter).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            Assert.Null(Record.Exception(() => finalize.Invoke(writer, null)));
        }
    }
}
