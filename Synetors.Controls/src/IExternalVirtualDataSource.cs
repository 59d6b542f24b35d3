namespace Synetors.Controls
{
	/// <summary>
	/// Optionally implemented by the <see cref="IDataSource"/> to provide the data provider resolution external to the deriving object.
	/// </summary>
	interface IExternalVirtualDataSource
	{
		/// <summary>
		/// Plug-in point where a external object can resolve the actual data provider that should be used for this <see cref="IDataSource"/>.
		/// </summary>
		IDataSourceVirtualDataProvider ResolveDataProvider();

		/// <summary>
		/// Called by an external object when the underlying data for this data source has changed.
		/// </summary>
		void ResetCache();
	}
}
