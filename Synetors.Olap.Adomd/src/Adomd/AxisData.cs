using System.Collections.Generic;

namespace Synetors.Olap.Adomd
{
	/// <summary>
	/// Represents the data in an Adomd query axis.
	/// </summary>
	public class AxisData
	{
		/// <summary>
		/// Gets or sets a list with the positions on the current axis.
		/// </summary>
		public List<PositionData> Positions { get; set; }
	}
}
