/*
 * Handler signature for IDataSource.RootSummariesChanged, receiving the sender and its event
 * arguments.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[SwiftWidget]
    [KotlinWidget]
	[TSWidget]
	[DontHide]
	public delegate void DataSourceRootSummariesChangedHandler(object sender, DataSourceRootSummariesChangedEventArgs args);
}
