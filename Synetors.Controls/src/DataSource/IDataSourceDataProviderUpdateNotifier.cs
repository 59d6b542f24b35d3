namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// What a data provider calls when its items change; a data source hands its provider one
	/// that forwards the changes into the data source.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface IDataSourceDataProviderUpdateNotifier : ISupportsDataChangeNotifications
	{
	}
}

namespace Synetors.Controls.DataSource.Implementation
{
	/// <summary>
	/// Forwards a provider's change notifications to the data source that owns it, which maps
	/// them onto its own rows and tells its listeners.
	/// </summary>
	internal class DefaultDataSourceDataProviderUpdateNotifier : IDataSourceDataProviderUpdateNotifier
	{
		private readonly BaseDataSource _dataSource;

		public DefaultDataSourceDataProviderUpdateNotifier(BaseDataSource dataSource)
		{
			_dataSource = dataSource;
		}

		public void NotifySetItem(int index, object oldItem, object newItem)
		{
			_dataSource.OnSetItem(index, oldItem, newItem);
		}

		public void NotifyClearItems()
		{
			_dataSource.OnClearItems();
		}

		public void NotifyInsertItem(int index, object newItem)
		{
			_dataSource.OnInsertItem(index, newItem);
		}

		public void NotifyRemoveItem(int index, object oldItem)
		{
			_dataSource.OnRemoveItem(index, oldItem);
		}
	}
}
