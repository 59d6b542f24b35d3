using System.Collections.Generic;

namespace Synetors.Olap.Adomd
{
	/// <summary>
	/// Represents the data in a query result axis position.
	/// </summary>
	public class PositionData
	{
		/// <summary>
		/// Gets or sets a list with the members of the current position.
		/// </summary>
		public List<MemberData> Members { get; set; }

		/// <summary>
		/// Gets or sets the ordinal position in the axe.
		/// </summary>
		public int Ordinal { get; set; }
	}
}
