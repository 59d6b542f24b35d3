namespace Synetors.Controls
{
	/// <summary>
	/// Describes a callback function used to notify an object that the <see cref="IDataSource"/> has been initialized.
	/// </summary>
	/// <param name="sender">The object that is the source of teh event.</param>
	/// <param name="args">Event specific arguments.</param>
	public delegate void DataSourceInitializedHandler( object sender, DataSourceInitializedEventArgs args );
}
