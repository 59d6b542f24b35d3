using System;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// This class cotain information about single element that can be used in MDX query
	/// </summary>
	public class MdxSingleElement : MdxElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MdxSingleElement"/> class.
		/// </summary>
		/// <param name="elementExpression">The element expression.</param>
		/// <param name="elementUniqueName">Name of the element unique.</param>
		/// <param name="memberDepth">The member depth.</param>
		public MdxSingleElement(string elementExpression, string elementUniqueName, int memberDepth)
			: this(elementExpression, elementUniqueName, memberDepth, MdxElementType.Member)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MdxSingleElement"/> class.
		/// </summary>
		/// <param name="elementExpression">The element expression.</param>
		/// <param name="elementUniqueName">Name of the element unique.</param>
		/// <param name="memberDepth">The member depth.</param>
		/// <param name="elementType">Type of the element.</param>
		/// <exception cref="ArgumentException">Element type could be MdxElementType.Member or MdxElementType.Calculated;elementType</exception>
		public MdxSingleElement(string elementExpression, string elementUniqueName, int memberDepth, MdxElementType elementType)
		{
			// Depth is stored before validation, but an invalid type still throws, so no
			// half-built instance escapes.
			MemberDepth = memberDepth;
			// Only Member and Calculated are accepted. Any other element type throws
			// ArgumentException.
			switch (elementType)
			{
				case MdxElementType.Member:
				case MdxElementType.Calculated:
					SourceItemExpression = elementExpression;
					ElementUniqueName = elementUniqueName;
					ElementType = elementType;
					break;
				default:
					throw new ArgumentException("Element type could be MdxElementType.Member or MdxElementType.Calculated", "elementType");
			}
		}

		/// <summary>
		/// Gets expression Mdx.
		/// </summary>
		/// <value>Mdx expression.</value>
		public override string MdxExpression
		{
			// The raw source expression is emitted unchanged. Subclasses such as the children
			// element decorate it instead.
			get { return SourceItemExpression; }
		}

		/// <summary>
		/// Gets the name of the element unique.
		/// </summary>
		/// <value>The name of the element unique.</value>
		public string ElementUniqueName { get; private set; }

		/// <summary>
		/// Gets the depth of the member.
		/// </summary>
		/// <value>The depth of the member.</value>
		public int MemberDepth { get; private set; }
	}
}
