using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Container for generic elements that supports adding 
	/// multiple expression in element collection. This element 
	/// doesn't support separating. 
	/// </summary>
	public class MdxElementCollectionElement : IMdxCollectionElement
	{
		/// <summary>
		/// The MDX text is cached in _expression, and _isExpressionReady marks whether that cache
		/// is still valid.
		/// </summary>
		private IList<IMdxElement> _collectionElementsList;
		private bool _isExpressionReady;
		private string _expression;
		private string[] _wrapExpressionWithBrackets;


		/// <summary>
		/// Initializes a new instance of the <see cref="MdxElementCollectionElement"/> class.
		/// </summary>
		public MdxElementCollectionElement()
		{
			_collectionElementsList = new List<IMdxElement>();
			CollectionElements = new ReadOnlyCollection<IMdxElement>(_collectionElementsList);
		}

		/// <summary>
		/// Gets or sets the wrap expression with brackets.
		/// </summary>
		/// <value>The wrap expresion with brackets.</value>
		public string[] WrapExpressionWithBrackets
		{
			get
			{
				return _wrapExpressionWithBrackets;
			}
			set
			{
				// A change is detected by array reference, not by content, so mutating the
				// existing array in place does not invalidate the cached text.
				if (_wrapExpressionWithBrackets != value)
				{
					_isExpressionReady = false;
					_wrapExpressionWithBrackets = value;
				}
			}
		}

		/// <summary>
		/// Gets the collection elements.
		/// </summary>
		/// <value>The collection elements.</value>
		public ReadOnlyCollection<IMdxElement> CollectionElements { get; private set; }

		/// <summary>
		/// Gets the type of element
		/// </summary>
		/// <value>The type of the element.</value>
		public MdxElementType ElementType
		{
			get { return MdxElementType.Collection; }
		}

		#region MdxExpression
		/// <summary>
		/// Gets the value of Mdx Expression stored in this element
		/// </summary>
		public virtual string MdxExpression
		{
			get
			{
				// Built lazily and reused until an add or a bracket change clears the flag.
				// Changes inside child elements do not invalidate it; call RebuildExpression for
				// those.
				if (!_isExpressionReady)
				{
					_expression = GetMdxExpression();
					_isExpressionReady = true;
				}

				return _expression;
			}
		}
		#endregion //MdxExpression

		/// <summary>
		/// Rebuilds the expression.
		/// </summary>
		public void RebuildExpression()
		{
			_expression = GetMdxExpression();
			_isExpressionReady = true;
		}

		/// <summary>
		/// Adds Mdx Element to element collection.
		/// </summary>
		/// <param name="mdxElement">The Mdx element.</param>
		public void AddElement(IMdxElement mdxElement)
		{
			// Once a second element arrives, the output is wrapped in braces so that a list is
			// emitted as an MDX set. A single element stays bare, for example "[M]" but
			// "{[M],\n[N]}".
			_collectionElementsList.Add(mdxElement);
			if (CollectionElements.Count > 1)
			{
				WrapExpressionWithBrackets = new[] { "{", "}" };
			}
			_isExpressionReady = false;
		}

		/// <summary>
		/// Gets the Mdx expression.
		/// </summary>
		/// <returns></returns>
		private string GetMdxExpression()
		{
			// An empty collection renders as an empty string, even when brackets are set.
			if (CollectionElements.Count == 0)
			{
				return string.Empty;
			}
			StringBuilder mdxExpression = new StringBuilder();
			// Despite its name, this flag is true after the first element has been written, and it
			// drives the comma before every later element.
			bool isFirstElement = false;
			foreach (var mdxElement in CollectionElements)
			{
				if (isFirstElement)
				{
					mdxExpression.Append(",");
					mdxExpression.Append(System.Environment.NewLine);
				}
				mdxExpression.Append(mdxElement.MdxExpression);
				isFirstElement = true;
			}

			// Wrapping happens only when exactly an opening and a closing token are given. Any
			// other length is ignored.
			if (WrapExpressionWithBrackets != null && WrapExpressionWithBrackets.Length == 2)
			{
				mdxExpression.Insert(0, WrapExpressionWithBrackets[0]);
				mdxExpression.Append(WrapExpressionWithBrackets[1]);
			}

			return mdxExpression.ToString();
		}
	}
}
