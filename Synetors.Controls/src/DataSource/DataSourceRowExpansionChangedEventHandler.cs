/*
 * Handler signature for IDataSource.RowExpansionChanged, taking sender and event arguments.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[TSWidget]
	[DontHide]
	public delegate void DataSourceRowExpansionChangedHandler(object sender, DataSourceRowExpansionChangedEventArgs args);
}
