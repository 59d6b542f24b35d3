namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
	/// <summary>
	/// Describes the kind of cached provider used by a series adapter, which is simple, aggregated
	/// or flattened.
	/// </summary>
	internal enum DataSeriesAdapterCachedProviderType
	{
		/// <summary>
		/// Specifies a simple cached provider.
		/// </summary>
		Simple,

		/// <summary>
		/// Specifies an aggregated provider.
		/// </summary>
		Aggregated,

		/// <summary>
		/// Specifies a flattened data provider.
		/// </summary>
		Flat
	}
}
