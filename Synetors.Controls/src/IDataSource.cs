using System.Windows.Threading;

namespace Synetors.Controls
{
	/// <summary>
	/// A common interface implemented by all DataSource object.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface IDataSource : ISupportsDataChangeNotifications
	{
		/// <summary>
		/// Event that occurs when the <see cref="IDataSource"/> has completed initialization.
		/// </summary>
		event DataSourceInitializedHandler Initialized;

		/// <summary>
		/// Returns whether this <see cref="IDataSource"/> has been completely initialized.
		/// </summary>
		bool IsInitialized { get; }

		/// <summary>
		/// Indicates if invoking the <see cref="GetSectionInformation"/> method will
		/// cause us to go load all the pages.
		/// </summary>
		/// <remarks>This is false for a data source since it does not have virtual data
		/// so it does not need to load anything.</remarks>
		bool FullSectionInformationWillForceLoad { get; }

		/// <summary>
		/// Returns series of elements containing information about sections in this data source.
		/// </summary>
		ISectionInformation[] GetSectionInformation();

		/// <summary>
		/// Returns series of elements containing information about sections in the requested range.
		/// </summary>
		ISectionInformation[] GetSectionInfromationForRange( int startIndex, int endIndex );

		/// <summary>
		/// Gets an integer count of the number of 
		/// </summary>
		int GetCount();

		/// <summary>
		/// Returns the record at the specified index.
		/// </summary>
		/// <param name="index">The index of the record to return.</param>
		/// <returns>A object implementing the <see cref="IDataSourceItem"/> or <see cref="IDataSourcePlaceholderItem"/> interface.</returns>
		object GetItemAtIndex( int index );

		/// <summary>
		/// Returns the value associated with the specified item.
		/// </summary>
		/// <param name="index">The index of the item for which to return the value.</param>
		/// <param name="valueName">The name of the value to return.</param>
		object GetItemValueAtIndex( int index, string valueName );

		/// <summary>
		/// Called by a derived implementation to update the virtual data source with the list of items that are currently displayed to the user based on the user's navigation.
		/// </summary>
		int DesiredFirstVisibleIndex { get; set; }

		/// <summary>
		/// Called by a derived implementation to update the virtual data source with the list of items that are currently displayed to the user based on the user's navigation.
		/// </summary>
		int DesiredLastVisibleIndex { get; set; }

		/// <summary>
		/// Called by a derived implementation to update the virtual data source with the list of items that are currently displayed to the user based on the user's navigation.
		/// </summary>
		int ActualDesiredFirstVisibleIndex { get; set; }

		/// <summary>
		/// Called by a derived implementation to update the virtual data source with the list of items that are currently displayed to the user based on the user's navigation.
		/// </summary>
		int ActualDesiredLastVisibleIndex { get; set; }

		/// <summary>
		/// Notifier this data source informs of item changes and of ranges that went from
		/// placeholders to actual items. It is a different type from the notifier a data provider
		/// reports to.
		/// </summary>
		IDataSourceUpdateNotifier UpdateNotifier { get; set; }

		/// <summary>
		/// Returns the execution context for this data source.
		/// </summary>
		IDataSourceExecutionContext ExecutionContext { get; }

		/// <summary>
		/// Returns <see cref="IDataSourceSchema"/> for this datasource. If the schema is not yet available, null is returned and may be queried after the <see cref="DataSourceInitializedHandler"/> has fired.
		/// </summary>
		IDataSourceSchema GetSchema();

		/// <summary>
		/// Returns whether this data source is virtual or not (i.e. all data is not loaded into memory).
		/// </summary>
		bool IsVirtual { get; }
	}
}
