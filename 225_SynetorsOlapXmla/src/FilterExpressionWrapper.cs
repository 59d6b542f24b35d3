/*
 * Abstract base for filter wrappers: it stores the filter expressions and the level they apply to,
 * both fixed at construction, and leaves building the MDX text to subclasses through
 * GetMdxExpression.
 */
using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    internal abstract class FilterExpressionWrapper
    {
        #region Properties
        public ILevel Level { get; private set; }
        #endregion //Properties

        #region Members
        private IEnumerable<IFilterExpression> _filterExpressions;
        #endregion //Members

        #region Methods
		#region Public
        /// <summary>
        /// Returns the stored sequence itself, not a copy; subclasses may override it, as the
        /// top-value wrapper does.
        /// </summary>
        public virtual IEnumerable<IFilterExpression> GetFilterExpressions()
        {
            return this._filterExpressions;
        }
		public abstract string GetMdxExpression();
		#endregion //Public
        #endregion //Methods

        #region Ctor
        protected FilterExpressionWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level)
        {
            this.Level = level;
            this._filterExpressions = filterExpressions;
        }
        #endregion //Ctor
    }
}
