using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Specifies an interface for classes that provide source data for the <see cref="XamDataChart.Series"/> collection.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public interface IExternalDataSeriesAdapter
	{
		/// <summary>
		/// Returns a local data provider built for the given items source.
		/// </summary>
		Synetors.Controls.DataSource.IDataSourceLocalDataProvider GetDataProvider(object itemsSource);
		/// <summary>
		/// Returns a local data source built for the given items source.
		/// </summary>
		Synetors.Controls.DataSource.IDataSource GetLocalDataSource(object itemsSource);
	}
}
