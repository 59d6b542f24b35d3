/*
 * Extends the filter wrapper base with the measure a value filter compares or ranks by, fixed at
 * construction, for the subclasses that write MDX.
 */
using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    internal abstract class ValueFilterExpressionWrapper : FilterExpressionWrapper
    {
        #region Properties
        public IMeasure Measure { get; private set; }
        #endregion //Properties
        #region Ctor
        protected ValueFilterExpressionWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
            : base(filterExpressions, level)
        {
            this.Measure = measure;
        }
        #endregion //Ctor 

    }
}
