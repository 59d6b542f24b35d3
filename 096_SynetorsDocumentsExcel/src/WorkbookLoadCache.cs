/*
 * Caches opened packages so that each pair of stream and file mode is opened only once during a
 * load. Open builds the dictionary on its first call and looks up the pair. On a miss it opens the
 * package through the factory resolved from the load options and stores it wrapped in a
 * CachedLoadPackage. Later calls with the same stream instance and mode get that same wrapper
 * back. Dispose disposes every underlying package that was opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Synetors.Documents.Core.Packaging;

namespace Synetors.Documents.Excel
{
    internal class WorkbookLoadCache : IDisposable, IPackageFactory
    {
        private readonly WorkbookLoadOptions _loadOptions;
        /// <summary>
        /// Keyed by the stream and mode together, so the same stream opened with two different
        /// modes gets two entries; stays null until Open is first called.
        /// </summary>
        private Dictionary<Tuple<Stream, FileMode>, CachedLoadPackage> _loadedPackages;

        internal WorkbookLoadCache(WorkbookLoadOptions loadOptions)
        {
            this._loadOptions = loadOptions;
        }

        public IPackage Open(Stream stream, FileMode packageMode)
        {
            var key = Tuple.Create(stream, packageMode);

            if (this._loadedPackages == null)
            {
                this._loadedPackages = new Dictionary<Tuple<Stream, FileMode>, CachedLoadPackage>();
            }

            CachedLoadPackage loadPackage;

            // The tuple key compares its parts by their own equality, so a hit needs the same
            // stream object and the same mode.
            if (!this._loadedPackages.TryGetValue(key, out loadPackage))
            {
                IPackageFactory factory = this._loadOptions.PackageFactoryResolved;
                IPackage package = factory.Open(stream, packageMode);

                this._loadedPackages[key] = loadPackage = new CachedLoadPackage(package, false);
            }

            return loadPackage;
        }

        /// <summary>
        /// If Open was never called, the dictionary is null and nothing is disposed.
        /// </summary>
        public void Dispose()
        {
            if (this._loadedPackages != null)
            {
                foreach (var package in _loadedPackages.Values)
                {
                    package.Package.Dispose();
                }
            }
        }
    }
}
