/*
 * Receives a loaded page, the current full count and actual page size.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[DontHide]
	public delegate void DataSourcePageLoadedCallback(IDataSourcePage page, int currentFullCount, int actualPageSize);
}
