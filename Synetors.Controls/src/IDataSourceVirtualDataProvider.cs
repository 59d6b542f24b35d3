namespace Synetors.Controls
{
	/// <summary>
	/// A common interface implemented by all <see cref="IDataSourceVirtualDataProvider"/> implementations.
	/// </summary>
	/// <remarks>
	/// <para class="body">The requirements of the associated <see cref="IDataSource"/> is that it implements this interface to return <see cref="IDataSourcePlaceholderItem"/> instances while waiting for new pages to load.
	/// While the specific implementation of the <see cref="IDataSource"/> will manage the logistics of current pages, loading new pages in and out, etc, a shared interface between all coordinates the efforts of the set.</para>
	/// </remarks>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface IDataSourceVirtualDataProvider : IDataSourceDataProvider
	{
		/// <summary>
		/// Adds a request for the specified page.
		/// </summary>
		/// <param name="pageIndex">A zero-based index of the page to request.</param>
		/// <param name="priority">Indicates the relative priority of the request.</param>
		void AddPageRequest( int pageIndex, DataSourcePageRequestPriority priority );

		/// <summary>
		/// Removes a request for a specified page.
		/// </summary>
		/// <param name="pageIndex">A zero-based index of the page to request.</param>
		void RemovePageRequest( int pageIndex );

		/// <summary>
		/// Removes all page requests.
		/// </summary>
		/// <remarks>
		/// <p class="body">Note, this call is not equivalent to <see cref="Close"/> as it does not specify that all resources and future requests will be terminated, but should be immediately stopped and cleared. As such, this method may be used by a <see cref="IDataSource"/> to immediately stop all activity and dispose of waiting requests that are no longer user.</p>
		/// </remarks>
		void RemoveAllPageRequests();

		/// <summary>
		/// Destroys all existing requests and releases any resources being held by the <see cref="IDataSourceVirtualDataProvider"/>.
		/// </summary>
		void Close();

		/// <summary>
		/// Returns/sets the callback that should be notified when a page is loaded.
		/// </summary>
		DataSourcePageLoadedCallback PageLoaded { get; set; }

		/// <summary>
		/// Returns/sets the preferred maximum number of items that should be returned based on the underlying performance characteristics of the data being retrieved.
		/// </summary>
		int DesiredPageSize { get; set; }
	}
}
