namespace Synetors.Controls
{
	/// <summary>
	/// An enumeration describing the different priority levels a <see cref="IDataSourceVirtualDataProvider"/> can assign to using when retrieving a page.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public enum DataSourcePageRequestPriority : int
	{
		/// <summary>
		/// Indicates that the page is a low priority and should not be downloaded unless there are no other pages to download.
		/// </summary>
		Low = 0,

		/// <summary>
		/// Indicates that the page has a normal priority and should be downloaded in preference to pages of low priority.
		/// </summary>
		Normal = 1,

		/// <summary>
		/// Indicates that the page has a high priority and should be downloaded in preference to pages of normal priority or low priority.
		/// </summary>
		High = 2
	}
}
