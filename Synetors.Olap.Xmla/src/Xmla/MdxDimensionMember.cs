namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// State of the dimension member in hierarchical tree
	/// </summary>
	public class MdxDimensionMember : MdxSingleElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MdxDimensionMember"/> class.
		/// </summary>
		/// <param name="elementExpression">The element expression.</param>
		/// <param name="elementUniqueName">Name of the element unique.</param>
		/// <param name="memberDepth">The member depth.</param>
		/// <param name="parentHierarchyUniqueName">Unique name of the parent hierarchy.</param>
		/// <param name="parent">The parent.</param>
		public MdxDimensionMember(string elementExpression, string elementUniqueName, int memberDepth, string parentHierarchyUniqueName, MdxDimensionMember parent)
			: base(elementExpression, elementUniqueName, memberDepth)
		{
			// Parent is null for a top-level filter member. For members reached by recursing into
			// partially selected nodes, it is the enclosing member.
			ParentHierarchyUniqueName = parentHierarchyUniqueName;
			Parent = parent;
		}

		/// <summary>
		/// Gets the name of the parent hierarchy.
		/// </summary>
		/// <value>The name of the parent hierarchy.</value>
		public string ParentHierarchyUniqueName { get; private set; }

		/// <summary>
		/// Gets the parent dimension member.
		/// </summary>
		/// <value>The parent dimension member.</value>
		public MdxDimensionMember Parent { get; private set; }
	}
}
