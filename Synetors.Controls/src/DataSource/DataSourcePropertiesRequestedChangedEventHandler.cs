/*
 * Handler signature for IDataSource.PropertiesRequestedChanged, receiving the sender and its event
 * arguments.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[SwiftWidget]
    [KotlinWidget]
	[TSWidget]
	[DontHide]
	public delegate void DataSourcePropertiesRequestedChangedHandler(object sender, DataSourcePropertiesRequestedChangedEventArgs args);
}
