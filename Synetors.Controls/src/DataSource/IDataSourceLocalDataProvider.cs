using System.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Provides the capability of feeding a data source based on a local collection of in-process memory.
	/// </summary>
	[DontHide]
	[TSWidget]
	public interface IDataSourceLocalDataProvider : IDataSourceDataProvider, ISupportsDataChangeNotifications, IDataSourceSupportsCount, IDataSourceSupportsIndexedAccess, IDataSourceClonableDataProvider
	{
		/// <summary>
		/// The source collection of items from which to produce normalized data.
		/// </summary>
		IEnumerable ItemsSource { get; set; }
	}
}
