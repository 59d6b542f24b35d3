/*
 * Passes each change notice of a target data source to two receivers in a fixed order: first the
 * aggregated provider's matching OnTarget handler, then the wrapped notifier if there is one.
 * Arguments go to both unchanged.
 */
namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// Sits in front of the target data source's own notifier: every change of the target first
    /// marks the aggregated provider's data stale, then reaches the notifier that was there.
    /// </summary>
    internal class AggregatedDataProviderTargetDataSourceNotifier : IDataSourceUpdateNotifier
    {
        /// <summary>
        /// Every notice reaches this provider, and it is never checked for null, so the constructor
        /// must get one.
        /// </summary>
        private AggregatedDataProvider _adp;
        /// <summary>
        /// May be null; then only the provider hears the changes.
        /// </summary>
        private IDataSourceUpdateNotifier _target;

        public AggregatedDataProviderTargetDataSourceNotifier(AggregatedDataProvider adp, IDataSourceUpdateNotifier target)
        {
            _adp = adp;
            _target = target;
        }

        public IDataSourceUpdateNotifier Target
        {
            get { return _target; }
        }

        public void NotifyClearItems()
        {
            // Because the provider is called first, whatever the wrapped notifier triggers runs
            // after the provider has handled the change.
            _adp.OnTargetNotifyClearItems();
            if (_target != null)
            {
                _target.NotifyClearItems();
            }
        }

        public void NotifyInsertItem(int index, object newItem)
        {
            _adp.OnTargetNotifyInsertItem(index, newItem);
            if (_target != null)
            {
                _target.NotifyInsertItem(index, newItem);
            }
        }

        public void NotifyRemoveItem(int index, object oldItem)
        {
            _adp.OnTargetNotifyRemoveItem(index, oldItem);
            if (_target != null)
            {
                _target.NotifyRemoveItem(index, oldItem);
            }
        }

        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            _adp.OnTargetNotifySetItem(index, oldItem, newItem);
            if (_target != null)
            {
                _target.NotifySetItem(index, oldItem, newItem);
            }
        }

        /// <summary>
        /// Both receivers get the same bounds, for example 0 and 9.
        /// </summary>
        public void RangeActualized(int startIndex, int endIndex)
        {
            _adp.OnTargetRangeActualized(startIndex, endIndex);
            if (_target != null)
            {
                _target.RangeActualized(startIndex, endIndex);
            }
        }
    }
}
