using Synetors.Olap;
using Synetors.Olap.Data;

namespace Synetors.Olap.Data.Adomd
{
	/// <summary>
	/// Class Level.
	/// </summary>
	public class Level : Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Level" /> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="uniqueName">Name of the unique.</param>
		/// <param name="description">The description.</param>
		/// <param name="depth">The depth.</param>
		/// <param name="parentHierarchy">The parent hierarchy.</param>
		/// <param name="membersCount">The members count.</param>
		public Level(string name, string caption, string uniqueName, string description, int depth, IHierarchy parentHierarchy, int membersCount)
			: base(name, caption, uniqueName, description, depth, parentHierarchy)
		{
			// The Adomd layer supplies the member count at construction because the base
			// constructor takes no count.
			this.MembersCount = membersCount;
		}
	}
}
