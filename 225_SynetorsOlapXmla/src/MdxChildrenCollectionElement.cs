/*
 * An MDX dimension member whose expression is the set of children of its source item:
 * SourceItemExpression "[Geo].[Europe]" yields "[Geo].[Europe].Children".
 */
namespace Synetors.Olap.Xmla
{
    public class MdxChildrenCollectionElement : MdxDimensionMember
    {
        public MdxChildrenCollectionElement(string elementExpression, string elementUniqueName, int memberDepth, string parentHierarchyUniqueName, MdxDimensionMember parent)
            : base(elementExpression, elementUniqueName, memberDepth, parentHierarchyUniqueName, parent)
        { }

        public override string MdxExpression
        {
            get { return this.SourceItemExpression + ".Children"; }
        }
    }
}
