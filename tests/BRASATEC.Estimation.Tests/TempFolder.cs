/*
 * Creates a uniquely named folder under the temp path when constructed. It hands out file paths
 * inside that folder, writing text to a file when given some, and deletes the folder on Dispose.
 */
using System;
using System.IO;

namespace BRASATEC.Estimation.Tests
{
    /// <summary>
    /// A folder of scratch files that is deleted with the test.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// "est" plus a GUID in N format (32 hex digits, no hyphens) gives every instance its own
        /// folder.
        /// </summary>
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "est" + Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        public string File(string name, string text = null)
        {
            string file = System.IO.Path.Combine(Path, name);
            // With no text, only the path is returned and no file is created.
            if (text != null)
                System.IO.File.WriteAllText(file, text);
            return file;
        }

        public void Dispose()
        {
            // Recursive, so every file written inside goes with the folder.
            Directory.Delete(Path, true);
        }
    }
}
