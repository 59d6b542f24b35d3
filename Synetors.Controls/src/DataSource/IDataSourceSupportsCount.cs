using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Provides the ability to discover the count of a data structure.
	/// </summary>
	[DontHide]
	[TSWidget]
	public interface IDataSourceSupportsCount
	{
		/// <summary>
		/// Returns the last known count resolved from the data and subsequent adjustments made by manual mutations.
		/// </summary>
		int ActualCount { get; }
	}
}
