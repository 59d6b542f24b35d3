/*
 * Keeps an archive's contents unpacked in a private temporary folder, lets callers add, replace,
 * delete and read files there, and writes the folder back as a zip file on Save. Open tries the
 * file as a zip first and otherwise hands it to TarGzFile for extraction. Every editing method
 * works on the shared WorkingFolder and sets IsDirty, and Save writes only while IsDirty is set.
 * Instances come only from Create or Open, and Dispose or the finalizer deletes the working
 * folder, so changes must be saved before disposal.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using File = System.IO.File;
using Directory = System.IO.Directory;
using Path = System.IO.Path;
using ZipFile = System.IO.Compression.ZipFile;
using ZipArchive = System.IO.Compression.ZipArchive;
using InvalidDataException = System.IO.InvalidDataException;
using SearchOption = System.IO.SearchOption;
using FileStream = System.IO.FileStream;
using Stream = System.IO.Stream;
using StreamReader = System.IO.StreamReader;
using SeekOrigin = System.IO.SeekOrigin;
using FileNotFoundException = System.IO.FileNotFoundException;
using ZipArchiveEntry = System.IO.Compression.ZipArchiveEntry;
using System.Collections.Generic;

namespace BRASATEC.Files.Archive
{
    [ExcludeFromCodeCoverage]
    public class BRASATECArchive : IDisposable
    {
        /// <summary>
        /// Receives the confirmation text and returns true to go ahead. Methods passed null skip
        /// the question.
        /// </summary>
        public delegate bool UserPrompt(string strMessage);

        private string WorkingFolder { get; set; }
        public string ArchiveFile { get; private set; }
        public bool IsDirty { get; private set; }
        /// <summary>
        /// Lists only top-level file names, unlike GetFileList, which can include subfolders.
        /// </summary>
        public IEnumerable<string> FileList => Directory.GetFiles(WorkingFolder).Select(Path.GetFileName);
        /// <summary>
        /// True whenever a non-empty archive path was given, so Create with an empty string gives
        /// an instance whose editing methods throw.
        /// </summary>
        public bool IsOpen => !String.IsNullOrEmpty(ArchiveFile);

        private BRASATECArchive(string strArchive)
        {
            ArchiveFile = strArchive;
            // The folder name is a random file name without its extension, so each instance gets a
            // separate directory under the temp path.
            WorkingFolder = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
            Directory.CreateDirectory(WorkingFolder);
        }

        ~BRASATECArchive()
        {
            Dispose();
        }

        public static BRASATECArchive Create(string strArchive)
        {
            // Marked dirty at once so the first Save writes the archive even if no file was added.
            return new BRASATECArchive(strArchive) { IsDirty = true };
        }

        public static BRASATECArchive Open(string strArchive)
        {
            if (!File.Exists(strArchive))
                throw new InvalidOperationException("The specified file does not exist.");

            // Starts clean, so Save rewrites nothing until an edit is made.
            BRASATECArchive s = new BRASATECArchive(strArchive) { IsDirty = false };

            // A readable non-zip file goes to the tar.gz extractor, and any failure there comes
            // from TarGzFile.
            if (IsZipArchive(strArchive))
                ZipFile.ExtractToDirectory(strArchive, s.WorkingFolder);
            else
                TarGzFile.ExtractToFolder(strArchive, s.WorkingFolder);

            return s;
        }

        public static string ExtractFileContents(string strArchive, string strFile)
        {
            if (!File.Exists(strArchive))
                throw new InvalidOperationException("The specified file does not exist.");
            
            if (IsZipArchive(strArchive))
            {
                using (ZipArchive za = ZipFile.OpenRead(strArchive))
                {
                    // Matches on the entry's bare Name, not its FullName, so a file in a subfolder
                    // is found by name alone and the first match wins.
                    var entry = za.Entries.Where(e => e.Name == strFile).FirstOrDefault();
                    if (entry != null)
                    {
                        // Reads the entry as text through StreamReader, which detects a byte order
                        // mark or otherwise assumes UTF-8.
                        using (StreamReader sr = new StreamReader(entry.Open()))
                            return sr.ReadToEnd();
                    }

                    throw new FileNotFoundException("The requested file could not be found in the archive.", strFile);
                }
            }
            return TarGzFile.ExtractSingleFileContents(strArchive, strFile);
        }

        public static IEnumerable<string> GetFileList(string strArchive)
        {
            IEnumerable<string> ie;
            if (IsZipArchive(strArchive))
            {
                using (ZipArchive za = ZipFile.OpenRead(strArchive))
                    ie = za.Entries.Select(e => e.FullName);
            }
            else
                return TarGzFile.GetFileList(strArchive);

            return ie;
        }

        public IEnumerable<string> GetFileList(bool includeSubDirectories = true)
        {
            // Removes the working folder prefix and any leading separator to give archive-relative
            // paths; for example "<WorkingFolder>/sub/a.txt" becomes "sub/a.txt".
            return Directory.GetFiles(WorkingFolder, "*", includeSubDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).Select(s => s.Replace(WorkingFolder, string.Empty).TrimStart('\\', '/'));
        }

        public void Save()
        {
            if (IsDirty)
            {
                // ZipFile.CreateFromDirectory throws when the target exists, so the old archive is
                // deleted first. The output is always zip, even for an archive opened as tar.gz.
                if (File.Exists(ArchiveFile))
                    File.Delete(ArchiveFile);

                ZipFile.CreateFromDirectory(WorkingFolder, ArchiveFile);
                IsDirty = false;
            }
        }

        /// <summary>
        /// Returns null when the user declines to replace an existing file. Text written to the
        /// stream reaches the working folder only when the caller closes or disposes the stream.
        /// </summary>
        public Stream CreateFile(string strFileName, UserPrompt prompt)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            // strFileName is combined as given, so a relative path with a folder lands in that
            // folder, which must already exist.
            String strDestination = Path.Combine(WorkingFolder, strFileName);

            if (File.Exists(strDestination) && prompt != null)
            {
                if (!prompt("The file already exists.  Do you want to replace the existing file?"))
                    return null;
            }

            // The flag is set before any content is written, so a Save made while the stream is
            // still open writes the folder without the new file.
            IsDirty = true;
            String tempfile = Path.GetTempFileName();
            // Data goes to a separate temp file first, and on close it is copied over the
            // destination and the temp file is removed even if the copy fails.
            return new FileStreamDecorator(File.Create(tempfile), () => { try { File.Copy(tempfile, strDestination, true); } finally { File.Delete(tempfile); } });
        }

        public void AddFile(string strFileName, string strContents, Encoding encoding, UserPrompt prompt)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            String strDestination = Path.Combine(WorkingFolder, strFileName);

            if (File.Exists(strDestination) && prompt != null) 
            {
                if (!prompt("The file already exists.  Do you want to replace the existing file?"))
                    return;
            }

            // WriteAllText overwrites an existing file, so with a null prompt an existing file is
            // replaced without asking.
            File.WriteAllText(strDestination, strContents, encoding);
            IsDirty = true;
        }

        public void AddFile(string strSourceFileName, string strDestFileName, UserPrompt prompt)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            // Only the file name part of strDestFileName is kept, so any folder in it is dropped.
            String strDestination = Path.Combine(WorkingFolder, Path.GetFileName(strDestFileName));
            Boolean bOverwrite = false;

            if (File.Exists(strDestination) && prompt != null)
                bOverwrite = prompt("The file already exists.  Do you want to replace the existing file?");
            
            // If the prompt says no, or is null while the file exists, bOverwrite stays false and
            // File.Copy throws IOException for the existing destination.
            File.Copy(strSourceFileName, strDestination, bOverwrite);
            IsDirty = true;
        }

        public void AddFileToFolder(string strSourceFileName, string folder, string strDestFileName, UserPrompt prompt)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            String strDestination = Path.Combine(WorkingFolder, folder, Path.GetFileName(strDestFileName));
            Boolean bOverwrite = false;

            if (File.Exists(strDestination) && prompt != null)
                bOverwrite = prompt("The file already exists.  Do you want to replace the existing file?");
            
            // Creates the subfolder, which is a no-op if it already exists, before copying so the
            // copy has a target directory.
            Directory.CreateDirectory(Path.Combine(WorkingFolder, folder));

            File.Copy(strSourceFileName, strDestination, bOverwrite);
            IsDirty = true;
        }

        public void AddFile(string strFileName, UserPrompt prompt)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            String strDestination = Path.Combine(WorkingFolder, Path.GetFileName(strFileName));
            Boolean bOverwrite = false;

            if (File.Exists(strDestination) && prompt != null)
                bOverwrite = prompt("The file already exists.  Do you want to replace the existing file?");

            File.Copy(strFileName, strDestination, bOverwrite);
            IsDirty = true;
        }

        public void AddFiles(UserPrompt prompt, params string[] astrFiles)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            Boolean bOverwrite = false;
            Boolean bHasOverwritten = false;

            foreach (String strFile in astrFiles)
            {
                String dst = Path.Combine(WorkingFolder, Path.GetFileName(strFile));

                // Only the first collision triggers the prompt, and its answer then applies to
                // every later file in the batch.
                if (File.Exists(dst) && prompt != null && !bHasOverwritten)
                {
                    bOverwrite = prompt("One or more files already exist.  Do you want to replace the existing files?");
                    bHasOverwritten = true;
                }
                
                // After a refusal the next existing destination makes File.Copy throw, leaving
                // files copied earlier in the batch in place with IsDirty already set.
                File.Copy(strFile, dst, bOverwrite);
                IsDirty = true;
            }
        }

        public void DeleteFile(string strFileName, UserPrompt prompt)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            String strToDelete = Path.Combine(WorkingFolder, Path.GetFileName(strFileName));

            if (!File.Exists(strToDelete))
                throw new InvalidOperationException("The specified file does not exist.");

            if (prompt != null)
            {
                if (!prompt("Are you sure you want to delete this file?"))
                    return;
            }

            File.Delete(strToDelete);
            IsDirty = true;
        }

        public void DeleteFile(UserPrompt prompt, params string[] astrFiles)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            if (prompt != null)
            {
                // The single confirmation comes before any existence check, so the user may
                // confirm a batch that then fails.
                if (!prompt("Are you sure you want to delete these files?"))
                    return;
            }

            foreach (String strFile in astrFiles)
            {
                String strToDelete = Path.Combine(WorkingFolder, Path.GetFileName(strFile));

                // A missing file stops the loop with an exception, and files deleted earlier in
                // the array stay deleted.
                if (!File.Exists(strToDelete))
                    throw new InvalidOperationException("A file to be deleted does not exist.");

                File.Delete(strToDelete);
                IsDirty = true;
            }
        }

        public void ExtractFile(string strFileName, string strDestination, UserPrompt prompt)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            String strFilePath = Path.Combine(WorkingFolder, strFileName);

            if (!File.Exists(strFilePath))
                throw new InvalidOperationException("The specified file does not exist.");

            // With no prompt an existing destination is overwritten. With a prompt, the answer
            // decides, and a refusal makes File.Copy throw.
            Boolean bOverwrite = prompt == null;

            if (File.Exists(strDestination) && prompt != null)
                bOverwrite = prompt("The file already exists.  Do you want to replace the existing file?");

            File.Copy(strFilePath, strDestination, bOverwrite);
        }

        public string ExtractFile(string strFileName)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The archive is not open.");

            String strExtractFile = Path.Combine(WorkingFolder, strFileName);
            if (!File.Exists(strExtractFile))
                throw new InvalidOperationException("The specified file does not exist.");

            // Reads the whole file as text, detecting a byte order mark or otherwise assuming
            // UTF-8.
            return File.ReadAllText(strExtractFile);
        }

        /// <summary>
        /// The returned path points into the temporary folder and stops being valid once the
        /// instance is disposed. IsOpen is not checked here.
        /// </summary>
        public string GetWorkingPath(string strFileName)
        {
            String strExtractFile = Path.Combine(WorkingFolder, strFileName);
            if (!File.Exists(strExtractFile))
                throw new InvalidOperationException("The specified file does not exist.");

            return strExtractFile;
        }

        private static bool IsZipArchive(string file)
        {
            try
            {
                // Opening and at once closing the file as a zip is the format test.
                using (var zip = ZipFile.OpenRead(file))
                    return true;
            }
            catch (InvalidDataException) 
            {
                // InvalidDataException means the file is readable but not a zip, which sends the
                // caller to the tar.gz path.
                return false;
            }
            catch 
            { 
                /* ignored */ 
            }

            // Any other failure, such as a locked or missing file, falls through and reports zip,
            // so the caller's zip call surfaces the error.
            return true;
        }

        public void Dispose()
        {
            if (Directory.Exists(WorkingFolder))
            {
                // Deletes the folder recursively and swallows failures such as files still held
                // open. A second call, from the finalizer for example, finds no folder and does
                // nothing.
                try { Directory.Delete(WorkingFolder, true); }
                catch { /* ignored */ }
            }
        }

        private class FileStreamDecorator : Stream
        {
            private readonly FileStream _inner;
            private readonly Action _finishaction;
            /// <summary>
            /// Guards the finish action so the copy runs once even if both Close and Dispose are
            /// called.
            /// </summary>
            private bool _isopen = true;

            private FileStreamDecorator() { }

            public FileStreamDecorator(FileStream inner, Action finishaction)
            {
                _inner = inner ?? throw new ArgumentNullException(nameof(inner));
                _finishaction = finishaction;
            }

            public override bool CanSeek => _inner.CanSeek;
            public override bool CanRead => _inner.CanRead;
            public override bool CanWrite => _inner.CanWrite;
            public override long Length => _inner.Length;
            public override long Position { get { return _inner.Position; } set { _inner.Position = value; } }
            public override long Seek(long offset, SeekOrigin origin) { return _inner.Seek(offset, origin); }
            public override void SetLength(long value) { _inner.SetLength(value); }
            public override int Read(byte[] buffer, int offset, int count) { return _inner.Read(buffer, offset, count); }
            public override void Write(byte[] buffer, int offset, int count) { _inner.Write(buffer, offset, count); }
            public override void Flush() { _inner.Flush(); }
            /// <summary>
            /// Stream.Dispose calls Close, so a using block on the returned Stream also reaches
            /// this and triggers the copy into the working folder.
            /// </summary>
            public override void Close() { _inner.Close(); ClosingBaseStream(); }
            /// <summary>
            /// This hides Stream.Dispose and runs only when the variable's static type is
            /// FileStreamDecorator. Through a Stream reference, Close does the work instead.
            /// </summary>
            public new void Dispose() { _inner.Dispose(); ClosingBaseStream(); }

            private void ClosingBaseStream()
            {
                if (_isopen)
                {
                    _isopen = false;
                    // The action runs after the inner stream is closed, so the temp file is
                    // complete and no longer locked when it is copied.
                    _finishaction?.Invoke();
                }
            }
        }
    }
}
