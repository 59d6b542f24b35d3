/*
 * Gives each test its own freshly created directory under the system temp path and deletes it,
 * with everything inside, on dispose.
 */
using System;
using System.IO;

namespace BRASATEC.Shared.Tests
{
    /// <summary>
    /// A temporary folder for one test, removed on dispose.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            // The Path property hides System.IO.Path inside this class, so the static helpers are
            // fully qualified. A GUID in "N" format keeps parallel tests apart.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "brasatec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        /// <summary>
        /// Returns the full path inside the folder. The file is written only when contents are
        /// given; with null, the path is just returned.
        /// </summary>
        public string File(string name, string contents = null)
        {
            string file = System.IO.Path.Combine(Path, name);
            if (contents != null)
                System.IO.File.WriteAllText(file, contents);
            return file;
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
