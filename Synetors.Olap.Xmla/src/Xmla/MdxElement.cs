namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Represents generic Mdx Element
	/// </summary>
	public abstract class MdxElement : IMdxItemElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MdxElement"/> class.
		/// </summary>
		protected MdxElement()
		{
			// Defaults to UserDefined. Derived constructors overwrite it with a more specific
			// type.
			ElementType = MdxElementType.UserDefined;
		}

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		/// <value>The type of the element.</value>
		public MdxElementType ElementType { get; protected set; }

		/// <summary>
		/// Gets expression Mdx.
		/// </summary>
		/// <value>Mdx expression.</value>
		public abstract string MdxExpression { get; }

		/// <summary>
		/// Gets the unique name of the source item.
		/// </summary>
		/// <value>The source item unique name.</value>
		public string SourceItemExpression { get; protected set; }

		/// <summary>
		/// This element doesn't support expression rebuilding
		/// </summary>
		public virtual void RebuildExpression()
		{
			// Prevent rebuilding of certain elements
		}
	}
}
