using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Represents a MDX set.
	/// </summary>
	public class MdxSet : IMdxSet
	{
		/// <summary>
		/// Backing list for the read-only view below; new elements must go through AddElement so
		/// the cached expression is marked stale.
		/// </summary>
		private IList<IMdxElement> _elementsList;
		private ReadOnlyCollection<IMdxElement> _elements;
		private bool _isExpressionReady;
		private string _expression;

		#region Constructor
		/// <summary>
		/// Instantiates new instance of <see cref="MdxSet"/> 
		/// </summary>
		public MdxSet()
		{
			_elementsList = new List<IMdxElement>();
			_elements = new ReadOnlyCollection<IMdxElement>(_elementsList);
            IsEnabled = true;
		}
		#endregion Constructor

		#region IMdxSet implementation
        /// <summary>
        /// Gets or sets the MDX settings.
        /// </summary>
        /// <value>
        /// Xmla MDX settings.
        /// </value>
        public MdxSettings MdxSettings { get; set; }
        /// <summary>
        /// Gets or sets the value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
		public bool IsEnabled { get; set; }
		/// <summary>
		/// Gets list of <see cref="IMdxElement"/>.
		/// </summary>
		/// <value>
		/// List of <see cref="IMdxElement"/>.
		/// </value>
		public ReadOnlyCollection<IMdxElement> Elements { get { return _elements; } }
		/// <summary>
		/// Gets MDX expression.
		/// </summary>
		/// <value>
		/// MDX expression as <see cref="System.String"/>.
		/// </value>
		public string MdxExpression
		{
			get
			{
				// The expression is built once and cached until AddElement or RebuildExpression is
				// called. Changes made inside an element after that are not picked up
				// automatically.
				if (!_isExpressionReady)
				{
					_expression = GetMdxExpression();
					_isExpressionReady = true;
				}
				return _expression;
			}
		}

		/// <summary>
		/// Rebuilds the MDX expression.
		/// </summary>
		public void RebuildExpression()
		{
			_expression = GetMdxExpression();
			_isExpressionReady = true;
		}

		/// <summary>
		/// Adds the <see cref="IMdxElement"/> to collection of <see cref="IMdxElement"/>.
		/// </summary>
		/// <param name="mdxElement">The <see cref="IMdxElement"/>.</param>
		public void AddElement(IMdxElement mdxElement)
		{
			// Elements of unsupported types are dropped without any error.
			if (SupportsElementType(mdxElement))
			{
				_elementsList.Add(mdxElement);
				_isExpressionReady = false;
			}
		}
        /// <summary>
        /// Gets MDX elements.
        /// </summary>
        /// <returns></returns>
		public IEnumerable<IMdxElement> GetMdxElements()
		{

			foreach (var mdxElement in _elementsList)
			{
				yield return mdxElement;
			}
		}
		#endregion IMdxSet implementation

		#region Methods
		/// <summary>
		/// Returns true if the instance of <see cref="MdxSet"/> supports the type of <see cref="IMdxElement"/>
		/// </summary>
		/// <param name="mdxElement">The <see cref="IMdxElement"/>.</param>
		/// <returns>True if the instance supports given <see cref="IMdxElement"/>.</returns>
		public virtual bool SupportsElementType(IMdxElement mdxElement)
		{
			// Filter-type elements are not accepted by the base set; MdxSlicerSet changes this
			// rule.
			switch (mdxElement.ElementType)
			{
				case MdxElementType.Member:
				case MdxElementType.MemberTree:
				case MdxElementType.Calculated:
				case MdxElementType.Collection:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Gets MDX expression.
		/// </summary>
		/// <returns>MDX expression as <see cref="System.String"/>.</returns>
		protected virtual string GetMdxExpression()
		{
			StringBuilder stringBuilder = new StringBuilder();
            MdxSettings settings = this.MdxSettings ?? new MdxSettings();

			// Throws when the set is empty, so an expression is only available after at least one
			// element has been added.
			IMdxElement mdxElement = Elements[0];

			AddElementExpression(stringBuilder, mdxElement);

			// Each further element wraps everything built so far: with elements A, B and C the
			// result is CrossJoin(CrossJoin(A, B), C).
			for (int i = 1; i < Elements.Count; i++)
			{
				stringBuilder.Insert(0, "CrossJoin(");
				// The index 10 is the length of "CrossJoin(", so the line break goes right after
				// the opening parenthesis.
				stringBuilder.Insert(10, Environment.NewLine);

				stringBuilder.Append(",");
				stringBuilder.Append(Environment.NewLine);

				IMdxElement anotherElement = Elements[i];
				AddElementExpression(stringBuilder, anotherElement);

				stringBuilder.Append(")");
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Adds MDX expression of <paramref name="mdxElement"/> to <see cref="StringBuilder"/>
		/// </summary>
		/// <param name="stringBuilder">Instance of <see cref="StringBuilder"/></param>
		/// <param name="mdxElement">Instance of <see cref="IMdxElement"/></param>
		protected virtual void AddElementExpression(StringBuilder stringBuilder, IMdxElement mdxElement)
		{
			StringBuilder _stringBuilder = new StringBuilder();

			switch (mdxElement.ElementType)
			{
				case MdxElementType.Calculated:
					// A Calculated element is cast to MdxSingleElement, so any other
					// implementation throws here.
					MdxSingleElement singleElement = (MdxSingleElement)mdxElement;
					string uniqueName = singleElement.ElementUniqueName;
                    // Calculated and single members are braced to make them sets; tree and
                    // collection expressions are used as they are.
                    _stringBuilder.Append("{");
                    _stringBuilder.Append(uniqueName);
                    _stringBuilder.Append("}");
					break;
				case MdxElementType.Member:
                    _stringBuilder.Append("{");
                    _stringBuilder.Append(mdxElement.MdxExpression);
                    _stringBuilder.Append("}");
					break;
				case MdxElementType.MemberTree:
                    _stringBuilder.Append(mdxElement.MdxExpression);
                    break;

				case MdxElementType.Collection:
					_stringBuilder.Append(mdxElement.MdxExpression);
					break;
			}

            // The visual totals and calculated member hooks run only for Member and MemberTree
            // elements and are empty in this class.
            switch(mdxElement.ElementType)
            {
                case MdxElementType.Member:
                case MdxElementType.MemberTree:
                    AddVisualTotals(_stringBuilder, mdxElement);
                    AddCalculatedMembers(_stringBuilder, mdxElement);
                    break;
            }

			stringBuilder.Append(_stringBuilder);
		}

		/// <summary>
		/// Adds visual totals level annotation
		/// </summary>
		/// <param name="stringBuilder">Instance of <see cref="StringBuilder"/></param>
		/// <param name="mdxElement">Instance of <see cref="IMdxElement"/></param>
        protected virtual void AddVisualTotals(StringBuilder stringBuilder, IMdxElement mdxElement)
        {
        }

        /// <summary>
        /// Adds calculated member
        /// </summary>
        /// <param name="stringBuilder">Instance of <see cref="StringBuilder"/></param>
        /// <param name="mdxElement">Instance of <see cref="IMdxElement"/></param>
        protected virtual void AddCalculatedMembers(StringBuilder stringBuilder, IMdxElement mdxElement)
        {
		}
		#endregion Methods

		#region Clone

		/// <summary>
		/// Creates a copy of the object implementing this interface.
		/// </summary>
		/// <returns>
		/// Instance of the object implementing this interface.
		/// </returns>
		public IMdxSet Clone()
		{
			// The clone keeps the runtime type, IsEnabled and MdxSettings of this set; the
			// elements themselves are shared, not copied.
			MdxSet clone = (MdxSet)MemberwiseClone();
			clone._elementsList = new List<IMdxElement>();
			clone._elements = new ReadOnlyCollection<IMdxElement>(clone._elementsList);

			foreach (var element in this.Elements)
			{
				clone.AddElement(element);
			}

            return clone;
		}

		#endregion

	}
}
