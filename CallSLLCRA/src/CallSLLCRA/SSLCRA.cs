using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CallSLLCRA
{
    /// <summary>
    /// All state is static, so disposing any instance frees the same module handle and deletes the
    /// same shared temp file.
    /// </summary>
    public class SSLCRA : IDisposable
    {
        private static IntPtr pDll;
        /// <summary>
        /// Fixed name in the temp folder, so concurrent calls share one file, each overwriting it
        /// and then deleting it.
        /// </summary>
        static string sslcraLocation = Path.Combine(Path.GetTempPath(), "sslcra32.exe");

        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        static extern IntPtr LoadLibrary(string lpLibFileName);

        [DllImport("kernel32", SetLastError = true)]
        static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Excracts the file out of the executing dll and calls the LoadLibrary
        /// method of the kernel32 dll to load it into memory.
        /// </summary>
        private static void Prepare()
        {
            ExtractFile();

            pDll = LoadLibrary(sslcraLocation);
        }

        /// <summary>
        /// Extracts the file out of the executing dll into the temp folder.
        /// </summary>
        private static void ExtractFile()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resFilestream = assembly.GetManifestResourceStream("CyviVex.Resources.sslcra32.exe");
            if (resFilestream != null)
            {
                Byte[] fileData = new Byte[resFilestream.Length];
                resFilestream.Read(fileData, 0, fileData.Length);
                resFilestream.Close();

                File.WriteAllBytes(sslcraLocation, fileData);
            }
            else
            {
                throw new FileNotFoundException("Could not find the embedded file sslcra32.exe");
            }

        }

        
        /// <summary>
        /// Removes any files that we've created for the duration of running validation
        /// and clears any memory that was initialized for loading into memory.
        /// </summary>
        private static void CleanUp()
        {
            // Free the loaded module and delete the extracted file.
            FreeLibrary(pDll);

            File.Delete(sslcraLocation);
        }

        /// <summary>
        /// Returns true only when the process exits with code 0. The extracted file is removed on
        /// every path, including when Prepare or Process.Start throws.
        /// </summary>
        public static bool CallSllCra32(string productString)
        {
            // Initialize the data file dll then run the sslcra32
            try
            {
                Prepare();

                var arguments = productString;
                var process = new ProcessStartInfo(sslcraLocation, arguments);
                var proc = Process.Start(process);
                // Waits at most 8000 ms (8 seconds) for the process.
                proc.WaitForExit(8000);

                if (proc.ExitCode == 0)
                {
                    return true;
                }
            }
            finally
            {
                // Runs even after the early return of true, so the file is already deleted when
                // the caller gets the result.
                CleanUp();
            }

            return false;
        }

        #region IDisposable Members

        /// <summary>
        /// Frees the loaded module and deletes the extracted file from the temp folder.
        /// </summary>
        public void Dispose()
        {
            CleanUp();
        }
        #endregion
    }
}
