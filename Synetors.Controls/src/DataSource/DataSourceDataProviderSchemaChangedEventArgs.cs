using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Handles the <see cref="IDataSourceDataProvider.SchemaChanged"/> event.
	/// </summary>
	[TSWidget]
    [SwiftWidget]
    [KotlinWidget]
	[DontHide]
	public delegate void DataSourceDataProviderSchemaChangedHandler(object sender, DataSourceDataProviderSchemaChangedEventArgs args);
}
