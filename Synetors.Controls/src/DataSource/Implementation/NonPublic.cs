namespace Synetors.Controls.DataSource.Implementation
{
    using Synetors.Controls.DataSource.Transactions;

    /// <summary>
    /// An event handler notifying that a batch request has completed.
    /// </summary>
    public delegate void DataSourceBatchCompletedEventHandler(object sender, DataSourceBatchCompletedEventArgs e);

    /// <summary>
    /// An event handler notifying that a batch request has started.
    /// </summary>
    public delegate void DataSourceBatchStartedEventHandler(object sender, DataSourceBatchStartedEventArgs e);

    /// <summary>
    /// Pages transform interface
    /// </summary>
    internal interface IPageCandidatesSink
    {
        /// <summary>
        /// Maps a requested page index to the page indices that should actually be fetched; the
        /// result may hold several pages.
        /// </summary>
        int[] TransformPage(int pageIndex);
        /// <summary>
        /// The return value reports whether the candidate was added, so callers can tell if a fetch
        /// is now queued for that page.
        /// </summary>
        bool AddCandidate(int pageIndex, DataSourcePageRequestPriority priority);
        /// <summary>
        /// Drops a queued candidate page so it is no longer fetched.
        /// </summary>
        void RemoveCandidate(int pageIndex);
    }

    /// <summary>
    /// A predicate deciding whether an item is kept in a rearranged list view.
    /// </summary>
    internal delegate bool RearrangedListViewFilter(object item);
}

namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// An interface used by the data source to help it create a proper local or remote data provider.
    /// </summary>
    public interface IExternalDataSource
    {
        /// <summary>
        /// If the data source supports local sorting
        /// </summary>
        bool IsSortingSupportedOverride
        {
            // Overrides whether sorting is done locally when the provider is created.
            get;
        }

        /// <summary>
        /// Whether the data source supports local filtering
        /// </summary>
        bool IsFilteringSupportedOverride
        {
            // Overrides whether filtering is done locally when the provider is created.
            get;
        }

        /// <summary>
        /// Whether the data source supports local grouping
        /// </summary>
        bool IsGroupingSupportedOverride
        {
            // Overrides whether grouping is done locally when the provider is created.
            get;
        }
    }

    /// <summary>
    /// An interface representing a local data source (such as the DataSource, ODataLocalDataSource).
    /// </summary>
    internal interface IExternalLocalDataSource
    {
        /// <summary>
        /// Returns a data provider used by the local data source (just data).
        /// </summary>
        IDataSourceLocalDataProvider ResolveDataProvider();
    }

    /// <summary>
    /// An interface representing a remote data source (ODataRemoteDataSource).
    /// </summary>
    internal interface IExternalVirtualDataSource
    {
        /// <summary>
        /// Factory method for virtual data providers (virtual items, virtual data).
        /// </summary>
        IDataSourceVirtualDataProvider ResolveDataProvider();

        /// <summary>
        /// Resets the virtual item cache.
        /// </summary>
        void ResetCache();
    }
}
