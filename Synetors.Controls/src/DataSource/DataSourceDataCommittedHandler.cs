using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Handles the notification that data has been committed.
	/// </summary>
	[DontHide]
	public delegate void DataSourceDataCommittedHandler(object sender, DataSourceDataCommittedEventArgs e);
}
