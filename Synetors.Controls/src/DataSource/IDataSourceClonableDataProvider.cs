using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Optional interface for <see cref="IDataSourceDataProvider"/>
	/// implementations that permit the creation of independent copies of themselves.
	/// </summary>
	[DontHide]
	[TSWidget]
	public interface IDataSourceClonableDataProvider
	{
		/// <summary>
		/// Clones the data source including all the settings (but doesn't actually refresh the clone).
		/// </summary>
		/// <returns></returns>
		IDataSourceDataProvider Clone();
	}
}
