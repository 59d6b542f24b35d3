namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Element that represent a collection of member children
	/// </summary>
	public class MdxChildrenCollectionElement : MdxDimensionMember
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MdxChildrenCollectionElement"/> class.
		/// </summary>
		/// <param name="elementExpression">The element expression.</param>
		/// <param name="elementUniqueName">Name of the element unique.</param>
		/// <param name="memberDepth">The member depth.</param>
		/// <param name="parentHierarchyUniqueName">Unique name of the parent hierarchy.</param>
		/// <param name="parent">The parent.</param>
		public MdxChildrenCollectionElement(string elementExpression, string elementUniqueName, int memberDepth, string parentHierarchyUniqueName, MdxDimensionMember parent)
			: base(elementExpression, elementUniqueName, memberDepth, parentHierarchyUniqueName, parent)
		{

		}
		/// <summary>
		/// Turns the member into its child set, so a source of "[A].[B]" renders as
		/// "[A].[B].Children".
		/// </summary>
		public override string MdxExpression
		{
			get { return SourceItemExpression + ".Children"; }
		}
	}
}
