namespace Synetors.Olap.Data.Adomd
{
	/// <summary>
	/// Class Member.
	/// </summary>
	public class Member : Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Member" /> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="uniqueName">Name of the unique.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="parentUniqueName">Name of the parent unique.</param>
		/// <param name="levelName">Name of the level.</param>
		/// <param name="levelDepth">The level depth.</param>
		/// <param name="parentLevel">The parent level.</param>
		/// <param name="childCount">The child count.</param>
		/// <param name="drilledDown">if set to <c>true</c> [drilled down].</param>
		/// <param name="parentSameAsPrevious">if set to <c>true</c> [parent same as previous].</param>
		/// <param name="isTotal">if set to <c>true</c> [is total].</param>
		public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName,
			int levelDepth, ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
			: base(name, uniqueName, caption, parentUniqueName, levelName,
			levelDepth, parentLevel, childCount, drilledDown, parentSameAsPrevious, isTotal)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="Member" /> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="uniqueName">Name of the unique.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="parentUniqueName">Name of the parent unique.</param>
		/// <param name="levelName">Name of the level.</param>
		/// <param name="levelDepth">The level depth.</param>
		/// <param name="parentLevel">The parent level.</param>
		/// <param name="childCount">The child count.</param>
		/// <param name="drilledDown">if set to <c>true</c> [drilled down].</param>
		/// <param name="parentSameAsPrevious">if set to <c>true</c> [parent same as previous].</param>
		/// <param name="isTotal">if set to <c>true</c> [is total].</param>
		/// <param name="uniqueId">The unique id.</param>
		protected internal Member(string name, string uniqueName, string caption, string parentUniqueName,
			string levelName, int levelDepth, ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal, int uniqueId)
			: base(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel,
			childCount, drilledDown, parentSameAsPrevious, isTotal, uniqueId)
		{ }

		/// <summary>
		/// Gets a value indicating whether this instance is loaded.
		/// </summary>
		/// <value><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</value>
		new public bool IsLoaded
		{
			// Redeclared with "new" so the setter is visible to this assembly and derived types.
			// Reads and writes go through the base property, so both views of a member always
			// agree on the loaded state.
			get
			{
				return base.IsLoaded;
			}
			// Only code inside this assembly or a derived type can mark a member loaded. Outside
			// callers can read the flag but cannot change it.
			protected internal set
			{
				base.IsLoaded = value;
			}
		}
	}
}
