/*
 * Checks project archiving and label uniqueness. One test writes a new archive, reads it back
 * statically and by opening it, then builds a legacy tar.gz archive by hand and expects the same
 * reading calls to work on it. The other test shows how a label manager appends or increments
 * suffixes, under default and custom settings.
 */
using System.IO;
using System.Text;
using BRASATEC.Files.Archive;
using BRASATEC.Shared.UniqueLabelManager;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using Xunit;

namespace BRASATEC.Shared.Tests
{
    public class SharedTests
    {
        [Fact]
        public void B41_ArchiveCreatesSavesOpensAndExtracts()
        {
            using (var folder = new TempFolder())
            {
                string zip = folder.File("project.sim");
                using (var archive = BRASATECArchive.Create(zip))
                {
                    archive.AddFile("settings.xml", "<settings/>", Encoding.UTF8, m => true);
                    // Save writes the archive before the using block disposes it; the reads below
                    // reopen the file from disk.
                    archive.Save();
                }

                Assert.Equal("<settings/>", BRASATECArchive.ExtractFileContents(zip, "settings.xml"));
                using (var archive = BRASATECArchive.Open(zip))
                {
                    Assert.Equal(new[] { "settings.xml" }, archive.FileList);
                    // A freshly opened archive with no changes reports itself as not dirty.
                    Assert.False(archive.IsDirty);
                }

                // The older tar.gz archives open too.
                string tgz = folder.File("old.sim");
                // The nested usings close the tar stream first, then the gzip stream, then the
                // file, so each layer is flushed before the layer beneath it.
                using (var stream = File.Create(tgz))
                using (var gzip = new GZipOutputStream(stream))
                using (var tar = new TarOutputStream(gzip, Encoding.UTF8))
                {
                    byte[] data = Encoding.UTF8.GetBytes("legacy");
                    var entry = TarEntry.CreateTarEntry("data/info.txt");
                    // The tar entry size must match the bytes written before PutNextEntry writes
                    // the entry header.
                    entry.Size = data.Length;
                    tar.PutNextEntry(entry);
                    tar.Write(data, 0, data.Length);
                    tar.CloseEntry();
                }

                Assert.Equal(new[] { "data/info.txt" }, BRASATECArchive.GetFileList(tgz));
                // The file list returns the full entry path, yet contents can be extracted with
                // the bare file name.
                Assert.Equal("legacy", BRASATECArchive.ExtractFileContents(tgz, "info.txt"));
                using (var archive = BRASATECArchive.Open(tgz))
                {
                    // Opening the archive unpacks it into a working folder; GetWorkingPath maps
                    // the entry's relative path into that folder.
                    Assert.Equal("legacy", File.ReadAllText(archive.GetWorkingPath(Path.Combine("data", "info.txt"))));
                }
            }
        }

        [Fact]
        public void B57_LabelsAreMadeUniqueBySuffixing()
        {
            IUniqueLabelManager manager = new UniqueLabelManagerFactory().Create();
            manager.AddRange(new[] { "Report", "Issue 2017", "Copy (3)" });

            // Each label Uniqueify returns is registered too, so the lowercase "report" that
            // follows gets "(3)" rather than "(2)".
            Assert.Equal("Report (2)", manager.Uniqueify("Report"));
            Assert.Equal("report (3)", manager.Uniqueify("report"));
            // A bare trailing number is incremented, and an existing "(n)" suffix advances to n +
            // 1.
            Assert.Equal("Issue 2018", manager.Uniqueify("Issue 2017"));
            Assert.Equal("Copy (4)", manager.Uniqueify("Copy (3)"));
            // The default manager ignores case, so "REPORT (2)" collides with the registered
            // "Report (2)".
            Assert.False(manager.IsUnique("REPORT (2)"));

            var caseSensitive = new UniqueLabelManagerFactory().Create(caseSensitive: true, suffix: "_{0}");
            caseSensitive.Add("Report");
            // With case sensitivity on, "report" does not clash with "Report"; the "_{0}" pattern
            // yields "Report_2".
            Assert.Equal("report", caseSensitive.Uniqueify("report"));
            Assert.Equal("Report_2", caseSensitive.Uniqueify("Report"));
        }
    }
}
