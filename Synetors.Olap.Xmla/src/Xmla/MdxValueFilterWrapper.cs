/*
 * Renders a group of value conditions as an MDX boolean expression that compares measures with
 * literal values, for use as the condition of a value Filter. Expressions in the group that are
 * not value conditions are skipped. Conditions are chained with AND or OR, and GetUnaryOperator
 * maps each condition kind to its MDX operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    class MdxValueFilterWrapper : ValueFilterExpressionWrapper
    {
        public MdxValueFilterWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
            : base(filterExpressions, level, measure)
        { }

        public override string GetMdxExpression()
        {
            StringBuilder sb = new StringBuilder();
            // isFirst becomes true after the first condition is written, so operators appear only
            // between conditions. An empty group yields an empty string.
            bool isFirst = false;
            foreach (IFilterExpression expression in GetFilterExpressions())
            {
                ValueConditionExpression valueConditionExpression = expression as ValueConditionExpression;
                if (valueConditionExpression != null)
                {
                    if (isFirst)
                    {
                        string logicalOperator = "OR";
                        // The operator comes from the group of the condition being appended: AND
                        // for a logical And group, OR otherwise.
                        LogicalFilterExpressionGroup logicalFilterExpressionGroup = expression.Group as LogicalFilterExpressionGroup;
                        if (logicalFilterExpressionGroup != null)
                        {
                            if (logicalFilterExpressionGroup.Operator == LogicalFilterExpressionGroupOperator.And)
                            {
                                logicalOperator = "AND";
                            }
                        }
                        sb.Append(Environment.NewLine + logicalOperator + Environment.NewLine);

                    }
                    sb.Append(valueConditionExpression.Measure.UniqueName);
                    sb.Append(" " + GetUnaryOperator(valueConditionExpression.Condition) + " ");
                    // Range conditions read two values; Between with 10 and 20 on measure M gives
                    // M BETWEEN 10 AND 20.
                    if (valueConditionExpression.Condition == ValueFilterCondition.Between
                       || valueConditionExpression.Condition == ValueFilterCondition.NotBetween)
                    {
                        sb.Append(valueConditionExpression.Values[0] + " AND " + valueConditionExpression.Values[1]);
                    }
                    else
                    {
                        // Values are appended as they are, without quoting.
                        sb.Append(valueConditionExpression.Values[0]);
                    }
                    isFirst = true;
                }
            }

            return sb.ToString();
        }

        private string GetUnaryOperator(ValueFilterCondition valueFilterCondition)
        {
            switch (valueFilterCondition)
            {
                case ValueFilterCondition.Between:
                    return "BETWEEN";
                case ValueFilterCondition.Equals:
                    return "=";
                case ValueFilterCondition.GreaterThan:
                    return ">";
                case ValueFilterCondition.GreaterThanOrEquals:
                    return ">=";
                case ValueFilterCondition.LessThan:
                    return "<";
                case ValueFilterCondition.LessThanOrEquals:
                    return "<=";
                case ValueFilterCondition.NotBetween:
                    return "NOT BETWEEN";
                case ValueFilterCondition.NotEqual:
                    return "<>";
                default:
                    // Any condition not listed above throws.
                    throw new ArgumentOutOfRangeException("valueFilterCondition");
            }
        }

    }
}
