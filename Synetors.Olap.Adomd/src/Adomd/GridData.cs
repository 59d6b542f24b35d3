using System.Collections.Generic;

namespace Synetors.Olap.Adomd
{
	/// <summary>
	/// Represents the data returned by a multidimensional Adomd query.
	/// </summary>
	public class GridData
	{
		/// <summary>
		/// Gets or sets a list of the axes involved in the query.
		/// </summary>
		public List<AxisData> Axes { get; set; }

		/// <summary>
		/// Gets or sets a list of the aggregation cells in the query result-set.
		/// </summary>
		public List<CellData> Cells { get; set; }
	}
}
