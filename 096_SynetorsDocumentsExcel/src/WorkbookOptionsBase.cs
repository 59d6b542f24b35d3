using System;
using Synetors.Documents.Core.Packaging;

namespace Synetors.Documents.Excel
{
    /// <summary>
    /// Represents the options that are available in both load and save which affect all workbooks.
    /// </summary>
    public abstract class WorkbookOptionsBase
    {
        private IPackageFactory _packageFactory;
        private IPackageFactory _packageFactoryResolved;

        /// <summary>
        /// Builds the default factory used when none is set. It is static, so changing it affects
        /// every options instance that has not yet resolved a factory. If it is null and no factory
        /// is set, PackageFactoryResolved returns null.
        /// </summary>
        internal static Func<IPackageFactory> _CreatePackageFactoryFunc = () => new PackageFactory();

        internal WorkbookOptionsBase(IPackageFactory packageFactory)
        {
            this.PackageFactory = packageFactory;
        }

        /// <summary>
        /// Gets or sets the factory to use when creating the container package for office documents.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property can be used to inject a custom <see cref="IPackageFactory"/> used to create the <see cref="IPackageFactory"/> associated with
        /// office documents formatted with the Open XML file format. For example, you can provide an implementation of the
        /// <see cref="IPackageFactory"/> that stores all data in memory for faster perfomance and does not ever to write to disk, or you can add
        /// special caching to the package factory used.
        /// </p>
        /// <p class="body">
        /// If this property is not set, a default <see cref="IPackageFactory"/> will be used.
        /// </p>
        /// </remarks>
        public IPackageFactory PackageFactory
        {
            get
            {
                return _packageFactory;
            }
            set
            {
                // Reference comparison. The casts skip any overloaded ==, and assigning the same
                // factory again keeps the resolved cache.
                if ((Object)_packageFactory == (Object)value)
                {
                    return;
                }

                _packageFactory = value;
                // Drops the cached factory, so the next read of PackageFactoryResolved picks up
                // the new value or falls back to the default.
                _packageFactoryResolved = null;
            }
        }

        internal IPackageFactory PackageFactoryResolved
        {
            get
            {
                // Resolved once and cached. The explicit factory wins; otherwise one default is
                // created and reused until PackageFactory changes.
                if ((Object)_packageFactoryResolved == null)
                {
                    _packageFactoryResolved = this.PackageFactory;

                    if ((Object)_packageFactoryResolved == null && _CreatePackageFactoryFunc != null)
                    {
                        _packageFactoryResolved = _CreatePackageFactoryFunc();
                    }
                }

                return _packageFactoryResolved;
            }
        }
    }
}
