using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Describes how collisions between the 2 data providers should be handled, i.e. when both left
	/// and right sources have a property with the same name.
	/// </summary>
	[DontHide]
	[TSWidget]
	public enum FlatDataProviderJoinCollisionType
	{
		/// <summary>
		/// Automatically resolves the collision by name-mangling the name of the
		/// property from the right data source.
		/// </summary>
		Auto = 0,

		/// <summary>
		/// Prioritizes the left data source.
		/// </summary>
		LeftOnly = 1,

		/// <summary>
		/// Prioritizes the right data source.
		/// </summary>
		RightOnly = 2,

		/// <summary>
		/// Uses the value from left data source only when it is non-null, otherwise uses the value from right.
		/// </summary>
		PreferLeft = 3,

		/// <summary>
		/// Uses the value from right data source only when it is non-null, otherwise uses the value from left.
		/// </summary>
		PreferRight = 4
	}
}
