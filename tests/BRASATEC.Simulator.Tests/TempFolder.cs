/*
 * Creates a uniquely named directory under the system temp path and deletes it recursively on
 * Dispose, so a test can wrap it in a using block. File only joins a name onto that path, and
 * writes the file only when contents are given.
 */
using System;
using System.IO;

namespace BRASATEC.Simulator.Tests
{
    /// <summary>
    /// A folder of test files, deleted afterwards.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public string File(string name, string contents = null)
        {
            var file = System.IO.Path.Combine(Path, name);
            if (contents != null)
                System.IO.File.WriteAllText(file, contents);
            return file;
        }

        public void Dispose()
        {
            // An IOException during deletion is swallowed so cleanup does not fail a test; other
            // exception types still propagate.
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
