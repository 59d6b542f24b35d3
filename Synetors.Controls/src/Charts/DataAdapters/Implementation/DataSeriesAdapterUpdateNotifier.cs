using Synetors.Controls.Charts.DataAdapters.Rules;
using Synetors.Collections;
using Synetors.Controls.DataSource;

namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
    /// <summary>
    /// Passes change notifications from one provider straight on to the adapter, tagged with that
    /// provider, so the adapter can tell its sources apart.
    /// </summary>
    internal class DataSeriesAdapterUpdateNotifier : IDataSourceDataProviderUpdateNotifier, ISupportsDataChangeNotifications
    {
        private DataSeriesAdapter _adapter;
        private IDataSourceLocalDataProvider _provider;

        public DataSeriesAdapterUpdateNotifier(DataSeriesAdapter adapter, IDataSourceLocalDataProvider provider)
        {
            this._adapter = adapter;
            this._provider = provider;
        }

        public void NotifyClearItems()
        {
            // Changes to the internal providers need to be processed in the order they are applied. 
            // Therefore, the events cannot be queued to be triggered later.
            this._adapter.OnProviderCleared(this._provider);        
        }

        public void NotifyInsertItem(int index, object newItem)
        {
            // Changes to the internal providers need to be processed in the order they are applied. 
            // Therefore, the events cannot be queued to be triggered later.
            this._adapter.OnProviderItemInserted(this._provider, index, newItem);
        }

        public void NotifyRemoveItem(int index, object oldItem)
        {
            // Changes to the internal providers need to be processed in the order they are applied. 
            // Therefore, the events cannot be queued to be triggered later.
            this._adapter.OnProviderItemRemoved(this._provider, index, oldItem);
        }

        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            // Changes to the internal providers need to be processed in the order they are applied. 
            // Therefore, the events cannot be queued to be triggered later.
            this._adapter.OnProviderItemSet(this._provider, index, oldItem, newItem);
        }
    }
}
