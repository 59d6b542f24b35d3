using System;

namespace Synetors.Controls
{
	/// <summary>
	/// Delegate used to notify a <see cref="IDataSource"/> that a page has been loaded.
	/// </summary>
	/// <param name="page">The <see cref="IDataSourcePage"/> that has just been loaded.</param>
	/// <param name="currentFullCount">The total number of records available in the full set.</param>
	/// <param name="actualPageSize">The actual number of records in this page.</param>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public delegate void DataSourcePageLoadedCallback( IDataSourcePage page, int currentFullCount, int actualPageSize );
}
