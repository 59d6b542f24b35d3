namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// This element contain custom user definded Mdx expression
	/// </summary>
	public class MdxConstantElement : IMdxElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MdxConstantElement"/> class.
		/// </summary>
		/// <param name="mdxExpression">The mdx expression.</param>
		public MdxConstantElement(string mdxExpression)
		{
			// The text is stored verbatim and never rebuilt, so it must already be valid MDX.
			MdxExpression = mdxExpression;
		}

		/// <summary>
		/// Gets the type of the element.its always userdefinded
		/// </summary>
		/// <value>The type of the element.</value>
		public MdxElementType ElementType
		{
			get { return MdxElementType.UserDefined; }
		}

		/// <summary>
		/// Gets the my expression.
		/// </summary>
		/// <value>My expression.</value>
		public string MdxExpression { get; private set; }

		/// <summary>
		/// This element doesn't support expression rebuilding
		/// </summary>
		public virtual void RebuildExpression()
		{
		}
	}
}
