/*
 * Forwards every data source update notification to the AsyncPagingDataSourceBase it was built
 * with. Each notifier method maps one-to-one onto the owner's matching OnUnderlyingDataSource_
 * handler and passes its arguments unchanged. The bridge keeps no state of its own, so the order
 * and timing of calls are exactly those of whoever raises the notifications.
 */
using System.Collections;
using System.Collections.Generic;
using Synetors.Controls.DataSource;

namespace Synetors.Windows.DataPresenter.DataSources
{
    internal class DataSourceNotificationBridge : IDataSourceUpdateNotifier
    {
        /// <summary>
        /// Assigned once in the constructor and used by every method, so each notification reaches
        /// this same owner.
        /// </summary>
        private AsyncPagingDataSourceBase _owner;

        public DataSourceNotificationBridge(AsyncPagingDataSourceBase asyncPagingDataSource)
        {
            _owner = asyncPagingDataSource;
        }

        public void RangeActualized(int startIndex, int endIndex)
        {
            _owner.OnUnderlyingDataSource_RangeActualized(startIndex, endIndex);
        }

        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            _owner.OnUnderlyingDataSource_SetItem(index, oldItem, newItem);
        }

        public void NotifyClearItems()
        {
            _owner.OnUnderlyingDataSource_ClearItems();
        }

        public void NotifyInsertItem(int index, object newItem)
        {
            _owner.OnUnderlyingDataSource_InsertItem(index, newItem);
        }

        public void NotifyRemoveItem(int index, object oldItem)
        {
            _owner.OnUnderlyingDataSource_RemoveItem(index, oldItem);
        }

        /// <summary>
        /// The old and new item lists are passed through as given; the bridge does not check that
        /// they match in length or line up with startingIndex.
        /// </summary>
        public void NotifySetItems(int startingIndex, IList oldItems, IList newItems)
        {
            _owner.OnUnderlyingDataSource_SetItems(startingIndex, oldItems, newItems);
        }

        public void NotifyInsertItems(int startingIndex, IList newItems)
        {
            _owner.OnUnderlyingDataSource_InsertItems(startingIndex, newItems);
        }

        public void NotifyRemoveItems(int startingIndex, IList oldItems)
        {
            _owner.OnUnderlyingDataSource_RemoveItems(startingIndex, oldItems);
        }
    }
}
