/*
 * Appends error messages to errors.txt in a folder under the user's application data, through one
 * lazily created shared instance. A concurrent set of messages already seen means each distinct
 * text is written only once for the life of that instance.
 */
using System;
using System.Collections.Concurrent;
using System.IO;

namespace BRASATEC.Desktop.Client.Simulator.ExcelRFCPlugin
{
    internal class ErrorLogging
    {
        private static readonly Lazy<ErrorLogging> _lazy =
            new Lazy<ErrorLogging>(() => new ErrorLogging());

        public static ErrorLogging Instance => _lazy.Value;

        private readonly string _folderPath;
        private readonly ConcurrentDictionary<string, byte> _errors = new ConcurrentDictionary<string, byte>();

        private ErrorLogging()
        {
            _folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Roaming", "Example Analytics, Inc", "Excel RFC Plugin");
        }

        public void LogError(string error)
        {
            // TryAdd returns false for a message already recorded, so a repeat neither creates the
            // folder nor touches the file.
            if (_errors.TryAdd(error, 0))
            {
                Directory.CreateDirectory(_folderPath);
                File.AppendAllText(Path.Combine(_folderPath, "errors.txt"), error + "\r\n");
            }
        }
    }
}
