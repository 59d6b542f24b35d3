/*
 * Handler signature for IDataSource.SchemaChanged, taking the sender and its event arguments.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[SwiftWidget]
    [KotlinWidget]
	[TSWidget]
	[DontHide]
	public delegate void DataSourceSchemaChangedHandler(object sender, DataSourceSchemaChangedEventArgs args);
}
