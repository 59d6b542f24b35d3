namespace Synetors.Olap.Xmla
{
    using System.Linq;
    using Synetors.Olap.Data;

    // <summary>
    // Represents an element of MDX query with expression value provided from outside.
    // </summary>
    public class MdxConstantElement : IMdxElement
    {
        // <summary>
        // Initializes new instance of the MdxConstantElement class.
        // </summary>
        // <param name="mdxExpression">Mdx expression used by the object.</param>
        public MdxConstantElement(string mdxExpression)
        {
            this.MdxExpression = mdxExpression;
        }

        #region IMdxElement Members

        /// <summary>
        /// Always reports UserDefined, whatever the expression contains.
        /// </summary>
        public MdxElementType ElementType
        {
            get { return MdxElementType.UserDefined; }
        }

        public string MdxExpression
        {
            get;
            private set;
        }

        /// <summary>
        /// No-op because the expression is fixed in the constructor and is never recomputed.
        /// </summary>
        public virtual void RebuildExpression()
        {
        }

        #endregion IMdxElement Members
    }
}
