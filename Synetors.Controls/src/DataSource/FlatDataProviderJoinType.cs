using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Describes how joins between the 2 data providers should be evaluated.
	/// </summary>
	[DontHide]
	[TSWidget]
	public enum FlatDataProviderJoinType
	{
		/// <summary>
		/// A join that only includes the items that appear in both the left and right datasource.
		/// </summary>
		Join = 0,

		/// <summary>
		/// A join that includes all the items of the left data source and only the matched items of the right data source.
		/// </summary>
		Left = 1,

		/// <summary>
		/// A join that includes all the items of the right data source and only the matched items of the left data source.
		/// </summary>
		Right = 2
	}
}
