namespace Synetors.Olap.Adomd
{
	/// <summary>
	/// Represents the data of a member in a query result axis position.
	/// </summary>
	public class MemberData
	{
		public string Name { get; set; }

		public string UniqueName { get; set; }

		public string Caption { get; set; }

		public string LevelName { get; set; }

		public int LevelDepth { get; set; }

		public int ChildCount { get; set; }

		public string ParentUniqueName { get; set; }

		public bool DrilledDown { get; set; }

		public bool ParentSameAsPrevious { get; set; }
	}
}
