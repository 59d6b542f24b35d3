using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Provides the indexed access of data.
	/// </summary>
	[DontHide]
	[TSWidget]
	public interface IDataSourceSupportsIndexedAccess : IDataSourceSupportsCount
	{
		/// <summary>
		/// Returns the item contained at a given index position.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		object GetItemAtIndex(int index);
	}
}
