/*
 * Abstract base for single MDX query elements: subclasses supply MdxExpression and may set
 * SourceItemExpression, while ElementType defaults to UserDefined. RebuildExpression does nothing
 * here and can be overridden.
 */
namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represent a single element of the mdx query.
    /// </summary>
    public abstract class MdxElement : IMdxItemElement
    {
        #region Constructors
        protected MdxElement()
        {
            ElementType = MdxElementType.UserDefined;
        }
        #endregion

        #region IMdxElement members
        public abstract string MdxExpression { get; }

        public virtual void RebuildExpression()
        {
        }

        public MdxElementType ElementType { get; protected set; }
        #endregion

        #region IMdxItemElement members
        public string SourceItemExpression { get; protected set; }
        #endregion
    }
}
