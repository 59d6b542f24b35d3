/*
 * Stores objects as JSON files encrypted through the injected IProtectData, one file per key,
 * under a folder in the user's roaming application data. Store serializes, encodes as UTF-8,
 * protects and writes; Retrieve reverses these steps, so both must use the same protector. Each
 * operation on a key holds a named mutex built from that key, which also serializes access from
 * other processes that use the same name. The mutexes are cached per instance and released by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    public class PersistEncryptedJson : IPersistData, IDisposable
    {
        // Base path for our persisted data.
        // C:\Users\<windowsuser>\AppData\Roaming\<basefolder>\...
        private const string ValletecBaseFolder = "Contoso Labs";

        // We will use named mutexes to maintain thread safety. The names will be
        // a common prefix plus the key.
        private const string MutexNamePrefix = "IPersistDataMutex_";

        private readonly IProtectData _dataProtector;
        private readonly string _basePath;
        /// <summary>
        /// Keyed by full mutex name; entries stay until Dispose, one for each distinct key touched.
        /// </summary>
        private readonly Dictionary<string, Mutex> _mutexes;

        public PersistEncryptedJson(IProtectData dataProtector, string roamingFolderName)
        {
            _dataProtector = dataProtector;
            _basePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                ValletecBaseFolder,
                roamingFolderName);
            // Creates the folder up front so Exists and Retrieve work on a fresh profile; an
            // existing folder is left as it is.
            Directory.CreateDirectory(_basePath);
            _mutexes = new Dictionary<string, Mutex>();
        }

        public string BasePath => _basePath;

        public bool Exists(string key)
        {
            var mutex = GetOrCreateMutex(key);
            try
            {
                mutex.WaitOne();
                // The key is used directly as a file name under the base path.
                return File.Exists(Path.Combine(_basePath, key));
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public void Delete(string key)
        {
            var mutex = GetOrCreateMutex(key);
            try
            {
                mutex.WaitOne();
                // File.Delete does nothing when the file is absent, so deleting a missing key
                // succeeds.
                File.Delete(Path.Combine(_basePath, key));
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public void Store(string key, object data)
        {
            var mutex = GetOrCreateMutex(key);
            try
            {
                mutex.WaitOne();
                var jsonString = JsonConvert.SerializeObject(data);
                var stringBytes = Encoding.UTF8.GetBytes(jsonString);
                var protectedBytes = _dataProtector.Protect(stringBytes);
                // Recreated before each write in case the folder was removed after construction.
                Directory.CreateDirectory(_basePath);
                File.WriteAllBytes(Path.Combine(_basePath, key), protectedBytes);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public T Retrieve<T>(string key)
        {
            var mutex = GetOrCreateMutex(key);
            var result = default(T);
            try
            {
                mutex.WaitOne();
                // A missing file throws FileNotFoundException here; the catch below logs and
                // rethrows it, and the finally still releases the mutex.
                var protectedBytes = File.ReadAllBytes(Path.Combine(_basePath, key));
                var plainBytes = _dataProtector.Unprotect(protectedBytes);
                var jsonString = Encoding.UTF8.GetString(plainBytes);
                result = JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw;
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        /// <summary>
        /// Disposes only the cached handles; it does not delete any files.
        /// </summary>
        public void Dispose()
        {
            // Dispose of the managed mutex objects.
            foreach (var mutex in _mutexes.Values)
            {
                mutex.Dispose();
            }
        }

        private Mutex GetOrCreateMutex(string key)
        {
            var mutexName = MutexNamePrefix + key;

            if (!_mutexes.ContainsKey(mutexName))
            {
                // Opens the existing OS mutex if another instance or process already created this
                // name; otherwise creates it unowned.
                _mutexes[mutexName] = new Mutex(false, mutexName);
            }

            return _mutexes[mutexName];
        }
    }
}
