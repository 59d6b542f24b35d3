namespace Synetors.Controls
{
	/// <summary>
	/// Optionally implemented by the <see cref="IDataSource"/> to provide the data provider resolution external to the deriving object.
	/// </summary>
	interface IExternalLocalDataSource
	{
		/// <summary>
		/// Plug-in point where a external object can resolve the actual data provider that should be used for this <see cref="IDataSource"/>.
		/// </summary>
		IDataSourceLocalDataProvider ResolveDataProvider();
	}
}
