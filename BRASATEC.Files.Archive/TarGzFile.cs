/*
 * Reads .tar.gz archives by stacking a file stream, a gzip decompressor and a SharpZipLib tar
 * reader, and disposes all three when done. Each method opens the archive afresh and reads it from
 * the start, so no state is shared between calls. Entry names are decoded as UTF-8. Extraction
 * writes the entries under the folder. The other two methods walk the entries in archive order and
 * skip directories.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace BRASATEC.Files.Archive
{
    /// <summary>
    /// Reads gzip-compressed tar archives, the older archive format BRASATECArchive still opens
    /// (through SharpZipLib).
    /// </summary>
    internal static class TarGzFile
    {
        public static void ExtractToFolder(string archive, string folder)
        {
            using (var stream = File.OpenRead(archive))
            using (var gzip = new GZipInputStream(stream))
            using (var tar = TarArchive.CreateInputTarArchive(gzip, System.Text.Encoding.UTF8))
            {
                tar.ExtractContents(folder);
            }
        }

        /// <summary>
        /// The text of the first file whose name (the last path segment) matches, as the zip
        /// branch does.
        /// </summary>
        public static string ExtractSingleFileContents(string archive, string file)
        {
            using (var stream = File.OpenRead(archive))
            using (var gzip = new GZipInputStream(stream))
            using (var tar = new TarInputStream(gzip, System.Text.Encoding.UTF8))
            {
                TarEntry entry;
                while ((entry = tar.GetNextEntry()) != null)
                {
                    // Names are compared by last path segment, exactly and case-sensitively, after
                    // trimming a trailing slash. The first match in archive order wins, even if
                    // another folder holds a file with the same name.
                    if (!entry.IsDirectory && Path.GetFileName(entry.Name.TrimEnd('/')) == file)
                    {
                        using (var contents = new MemoryStream())
                        {
                            // Only the current entry's bytes are copied. The stream is rewound so
                            // the reader starts at its beginning, and StreamReader detects a byte
                            // order mark and otherwise decodes as UTF-8.
                            tar.CopyEntryContents(contents);
                            contents.Position = 0;
                            using (var reader = new StreamReader(contents))
                                return reader.ReadToEnd();
                        }
                    }
                }
            }

            // Reached only after every entry has been read without a match.
            throw new FileNotFoundException("The requested file could not be found in the archive.", file);
        }

        /// <summary>
        /// The full names of the files in the archive.
        /// </summary>
        public static IEnumerable<string> GetFileList(string archive)
        {
            var names = new List<string>();
            using (var stream = File.OpenRead(archive))
            using (var gzip = new GZipInputStream(stream))
            using (var tar = new TarInputStream(gzip, System.Text.Encoding.UTF8))
            {
                TarEntry entry;
                while ((entry = tar.GetNextEntry()) != null)
                {
                    if (!entry.IsDirectory)
                        names.Add(entry.Name);
                }
            }

            return names;
        }
    }
}
