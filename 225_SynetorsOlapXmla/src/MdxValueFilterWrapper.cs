/*
 * Turns value filter conditions into an MDX boolean expression such as [Measures].[Sales] > 100,
 * joined by AND or OR. GetMdxExpression walks the base class's filter expressions, skips any that
 * are not ValueConditionExpression, and asks GetUnaryOperator for each condition's comparison
 * keyword.
 */
using System.Linq;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    using System;
    using System.Collections.Generic;

    internal class MdxValueFilterWrapper : ValueFilterExpressionWrapper
    {
        #region Ctor

        public MdxValueFilterWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
			: base(filterExpressions, level, measure)
        {
        }
		#endregion //Ctor
       
        #region Methods

		#region Protected
        public override string GetMdxExpression()
        {
            var sb = new StringBuilder();
            // Stays false until the first value condition is written, so no joiner precedes it and
            // skipped expressions never add one.
            bool insertOperator = false;
            foreach (var expression in this.GetFilterExpressions())
            {
                var valueExpression = expression as ValueConditionExpression;
                if (valueExpression != null)
                {
                    if (insertOperator)
                    {
                        // The joiner comes from the group of the expression being added, not the
                        // previous one; a missing group or any operator other than And yields OR.
                        var operatorName = "OR";
                        var group = expression.Group as LogicalFilterExpressionGroup;
                        if (group != null && group.Operator == LogicalFilterExpressionGroupOperator.And)
                        {
                            operatorName = "AND";
                        }
                        sb.Append(Environment.NewLine + operatorName + Environment.NewLine);
                    }

                    // Each condition uses its own measure, not the wrapper's Measure property.
                    sb.Append(valueExpression.Measure.UniqueName);
                    sb.Append(" " + GetUnaryOperator(valueExpression.Condition) + " ");

                    // Between forms need two values: 10 and 20 give [M] BETWEEN 10 AND 20; every
                    // other condition reads only Values[0].
                    if (valueExpression.Condition == ValueFilterCondition.Between || valueExpression.Condition == ValueFilterCondition.NotBetween)
                    {
                        sb.Append(valueExpression.Values[0] + " AND " + valueExpression.Values[1]);
                    }
                    else
                    {
                        sb.Append(valueExpression.Values[0]);
                    }

                    insertOperator = true;
                }
            }

            // Empty string when no value conditions are present.
            return sb.ToString();
        }

        /// <summary>
        /// Conditions outside these eight throw ArgumentOutOfRangeException, which aborts the whole
        /// expression.
        /// </summary>
        private string GetUnaryOperator(ValueFilterCondition valueFilterCondition)
        {
            switch (valueFilterCondition)
            {   
                case (ValueFilterCondition.Between):
                    return "BETWEEN";

                case (ValueFilterCondition.DoesNotEqual):
                    return "<>";

                case (ValueFilterCondition.Equals):
                    return "=";

                case (ValueFilterCondition.IsGreaterThan):
                    return ">";

                case (ValueFilterCondition.IsGreterOrEqualsTo):
                    return ">=";

                case (ValueFilterCondition.IsLessThan):
                    return "<";

                case (ValueFilterCondition.IsLessOrEqualsTo):
                    return "<=";

                case (ValueFilterCondition.NotBetween):
                    return "NOT BETWEEN";

                default:
                    throw new ArgumentOutOfRangeException("valueFilterCondition");
            }
        }
		#endregion //Protected 

        #endregion //Methods
    }
}
