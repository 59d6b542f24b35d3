/*
 * Joins a list of MDX elements into one expression separated by commas and newlines, optionally
 * wrapped in a pair of bracket strings, and caches the result until the list or the brackets
 * change. AddElement appends and invalidates the cache, the MdxExpression getter rebuilds lazily
 * when it is invalid, and RebuildExpression forces a rebuild. Once a second element is added the
 * wrapper becomes braces, turning the list into an MDX set.
 */
namespace Synetors.Olap.Xmla
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;

    public class MdxElementCollectionElement : IMdxCollectionElement
    {
        private IList<IMdxElement> _collectionElementsList;
        /// <summary>
        /// True while _expression matches the current elements and brackets; cleared by AddElement
        /// and by assigning a different bracket array.
        /// </summary>
        private bool _isExpressionReady;
        private string _expression;
        private string[] _wrapExpressionWithBrackets;

        public MdxElementCollectionElement()
        {
            this._collectionElementsList = new List<IMdxElement>();
            // Read-only view over the same list, so elements added later appear in it.
            this.CollectionElements = new ReadOnlyCollection<IMdxElement>(_collectionElementsList);
        }

        public string[] WrapExpressionWithBrackets
        {
            get
            {
                return this._wrapExpressionWithBrackets;
            }
            set
            {
                // Compares array references, not contents, so a new array holding the same strings
                // still forces a rebuild.
                if (this._wrapExpressionWithBrackets != value)
                {
                    this._isExpressionReady = false;
                    this._wrapExpressionWithBrackets = value;
                }
            }
        }

        public ReadOnlyCollection<IMdxElement> CollectionElements
        {
            get;
            private set;
        }

        #region IMdxElement Members

        public MdxElementType ElementType
        {
            get { return MdxElementType.Collection; }
        }

        public virtual string MdxExpression
        {
            get
            {
                if (!this._isExpressionReady)
                {
                    this._expression = GetMdxExpression();
                    this._isExpressionReady = true;
                }
                return _expression;
            }
        }

        /// <summary>
        /// Always recomputes and reads each child's current expression, picking up changes inside
        /// child elements that the lazy cache would not notice.
        /// </summary>
        public void RebuildExpression()
        {
            this._expression = GetMdxExpression();
            this._isExpressionReady = true;
        }
        #endregion IMdxElement Members

        public void AddElement(IMdxElement mdxElement)
        {
            this._collectionElementsList.Add(mdxElement);
            // With a single element no wrapper is set here; from the second element on, braces
            // replace any earlier wrapper, which is why GetWhereClause sets parentheses only after
            // adding everything.
            if (CollectionElements.Count > 1)
            {
                this.WrapExpressionWithBrackets = new string[] { "{", "}" };
            }
            this._isExpressionReady = false;
        }

        // private methods
        private string GetMdxExpression()
        {
            // An empty collection yields an empty string even when brackets are set.
            if (CollectionElements.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder mdxBuilder = new StringBuilder();
            var isNotFirst = false;
            foreach (var collectionElement in this.CollectionElements)
            {
                if (isNotFirst)
                {
                    mdxBuilder.Append(",");
                    mdxBuilder.Append(Environment.NewLine);
                }
                mdxBuilder.Append(collectionElement.MdxExpression);
                isNotFirst = true;
            }

            // Brackets apply only when exactly two strings are given; elements "[A]" and "[B]"
            // with braces give "{[A]," newline "[B]}".
            if (WrapExpressionWithBrackets != null && WrapExpressionWithBrackets.Length == 2)
            {
                mdxBuilder.Insert(0, WrapExpressionWithBrackets[0]);
                mdxBuilder.Append(WrapExpressionWithBrackets[1]);
            }

            return mdxBuilder.ToString();
        }
    }
}
