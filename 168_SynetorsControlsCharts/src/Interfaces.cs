#region Using directives.

using System.Windows;
using System.Windows.Controls;

#endregion // Using directives.

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Specifies the behavior of how values are mapped to a treemap node's rendering and size.
	/// </summary>
	public enum MappingMode {

		/// <summary>
		/// Default mode. Under this mode, only the leaf nodes are rendered with sizes that correspond to their data value.
		/// </summary>
		LeafNodesOnly = 0,

		/// <summary>
		/// Data values will be mapped to the size of all nodes on the treemap.
		/// </summary>
		AllNodes = 1,
	}


	/// <summary>
	/// Specified the algorithm on how the nodes are laid out on a XamTreemap
	/// </summary>
	public enum LayoutType {

		/// <summary>
		/// This algorithm arranges child nodes in a treemap using a "slice and dice" algorithm, which always divides a node’s bounds in two sections: one for itself and the other for its siblings.
		/// </summary>
		SliceAndDice	= 0,

		/// <summary>
		/// This algorithm lays out child tree nodes in a squarified fashion, with the goal of all nodes being as close to squares as possible.
		/// </summary>
		Squarified		= 1,

		/// <summary>
		/// This algorithm is very similar to the squarified algorithm, however, it utilizes nested groups to represent tree nodes with children.
		/// </summary>
		Strip			= 2,
	}
}
