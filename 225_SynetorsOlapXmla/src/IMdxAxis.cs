using System.Collections.Generic;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Defines an axis i.e. Columns.
	/// </summary>
	public interface IMdxAxis : IMdxExpression
	{
		/// <summary>
		/// The index of the axis.
		/// </summary>
		int AxisIndex { get; set; }

		/// <summary>
		/// Returns the sets in the axis.
		/// </summary>
		/// <returns>An enumerator of type IMdxSet.</returns>
		IEnumerable<IMdxSet> GetMdxSets();

		/// <summary>
		/// Adds a set to the axis.
		/// </summary>
		/// <param name="mdxSet">The set to add.</param>
		void AddSet(IMdxSet mdxSet);
	}
}
