/*
 * Pairs a local data provider with its provider type and an in-use flag; the class has no logic of
 * its own.
 */
using Synetors.Controls.DataSource;

namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
    internal class DataSeriesAdapterCachedProvider
    {
        public DataSeriesAdapterCachedProviderType ProviderType { get; set; }

        public IDataSourceLocalDataProvider Provider { get; set; }

        public bool InUse { get; set; }
    }
}
