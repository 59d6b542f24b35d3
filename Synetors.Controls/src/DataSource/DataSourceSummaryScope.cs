using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// The recognized levels of summarization of the data.
	/// </summary>
	[XamWidget]
    [UwpWidget]
	[DontObfuscate]
	[DontHide]
	public enum DataSourceSummaryScope
	{
		/// <summary>
		/// Scope includes both root and grouped summaries.
		/// </summary>
		Both = 0,

		/// <summary>
		/// Scope includes summaries only at the root of the source collection, i.e.
		/// all items included in a grouping are considered a single collection for summarization.
		/// </summary>
		Root = 1,

		/// <summary>
		/// Scope includes only summaries of each individual grouping (a.k.a. section).
		/// </summary>
		Groups = 2,

		/// <summary>
		/// Scope includes no summaries.
		/// </summary>
		None = 3
	}
}
