/*
 * Renders a level's label conditions as the two arguments of an MDX Filter call. The first is the
 * MEMBERS set of the first label condition's level; the second is a bracketed boolean expression
 * over member captions. Conditions are joined in list order, and each one after the first is
 * preceded by AND when its group is an And logical group, otherwise by OR. GetExpressionPart maps
 * each condition kind to a comparison, a Left or Right prefix or suffix test, a range or an Instr
 * search, escaping quotes in the values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    internal class MdxLabelFilterWrapper : FilterExpressionWrapper
    {
        public MdxLabelFilterWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level)
            : base(filterExpressions, level)
        {
        }

        public override string GetMdxExpression()
        {
            StringBuilder sb = new StringBuilder();
            // Returns null when no label condition is present; otherwise the first one fixes the
            // level whose MEMBERS are filtered.
            var conditionExpression2 = this.GetFilterExpressions().OfType<LabelConditionExpression>().FirstOrDefault();
            if (conditionExpression2 == null)
            {
                return null;
            }
            sb.Append(conditionExpression2.Level.UniqueName + ".MEMBERS, " + Environment.NewLine);
            sb.Append("(" + Environment.NewLine);
            var isFirst = true;
            foreach (IFilterExpression expression in this.GetFilterExpressions())
            {
                LabelConditionExpression conditionExpression = expression as LabelConditionExpression;
                if (conditionExpression != null)
                {
                    if (isFirst == false)
                    {
                        string op = "OR";
                        var logExpr = expression.Group as LogicalFilterExpressionGroup;
                        // The operator comes from the group of the condition being appended, not
                        // of the one before it.
                        if (logExpr != null && logExpr.Operator == LogicalFilterExpressionGroupOperator.And)
                        {
                            op = "AND";
                        }
                        

                        sb.Append( Environment.NewLine + op + Environment.NewLine);
                    }
                    sb.Append(" " + GetExpressionPart(conditionExpression) + " ");
                    isFirst = false;
                }
            }
            sb.Append(")" + Environment.NewLine);
            return sb.ToString();
        }

        private string GetExpressionPart(LabelConditionExpression labelConditionExpression)
        {
            // Most conditions use only the first value; Between and NotBetween also read the second
            // value as the upper bound.
            string value = labelConditionExpression.Values[0];
            // Escaped once and reused in the format strings, while the raw value's length is kept
            // for Left and Right.
            string literal = EscapeLiteral(value);
            // Every comparison reads the current member's caption in the condition level's parent
            // hierarchy.
            string fieldName = string.Format("{0}.CurrentMember.Member_Caption",
                                             labelConditionExpression.Level.ParentHierarchy.UniqueName);
            switch (labelConditionExpression.Condition)
            {
                case LabelFilterCondition.Between:
                    return string.Format("({0} >= \"{1}\" AND {0} <= \"{2}\")", fieldName, literal, EscapeLiteral(labelConditionExpression.Values[1]));
                case LabelFilterCondition.DoesNotEqual:
                    return string.Format("{0} {2} \"{1}\"", fieldName, literal, "<>");
                case LabelFilterCondition.Equals:
                    return string.Format("{0} {2} \"{1}\"", fieldName, literal, "=");
                case LabelFilterCondition.StartsWith:
                    // Left(caption, n) = "value", with n the unescaped length: for Ab this is
                    // Left(caption, 2) = "Ab". In the MDX literal a doubled quote counts as one
                    // character, so the escaped length would be too large.
                    return string.Format("{4}({0}, {1}) {3} \"{2}\"", fieldName,  value.Length, literal, "=", "Left");
                case LabelFilterCondition.EndsWith:
                    return string.Format("{4}({0}, {1}) {3} \"{2}\"", fieldName, value.Length, literal, "=", "Right");
                case LabelFilterCondition.DoesNotStartWith:
                    return string.Format("{4}({0}, {1}) {3} \"{2}\"", fieldName,  value.Length, literal, "<>", "Left");
                case LabelFilterCondition.DoesNotEndWith:
                    return string.Format("{4}({0}, {1}) {3} \"{2}\"", fieldName, value.Length, literal, "<>", "Right");
                case LabelFilterCondition.GreaterThan:
                    return string.Format("{0} {2} \"{1}\"", fieldName, literal, ">");
                case LabelFilterCondition.GreaterThanOrEqualTo:
                    return string.Format("{0} {2} \"{1}\"", fieldName, literal, ">=");
                case LabelFilterCondition.LessThan:
                    return string.Format("{0} {2} \"{1}\"", fieldName, literal, "<");
                case LabelFilterCondition.LessThanOrEqualTo:
                    return string.Format("{0} {2} \"{1}\"", fieldName, literal, "<=");
                case LabelFilterCondition.NotBetween:
                    return string.Format("({0} < \"{1}\" OR {0} > \"{2}\")", fieldName, literal, EscapeLiteral(labelConditionExpression.Values[1]));
                case LabelFilterCondition.Contains:
                    // Instr returns a 1-based position or 0, so > 0 means the text occurs and = 0
                    // below means it does not.
                    return string.Format("{3}(1, {0}, \"{1}\") {2} 0", fieldName, literal, ">", "Instr");
                case LabelFilterCondition.DoesNotContain:
                    return string.Format("{3}(1, {0}, \"{1}\") {2} 0", fieldName, literal, "=", "Instr");
                default:
                    // Any other condition value throws NotSupportedException naming the condition.
                    throw new NotSupportedException(string.Format("Expression condition {0} is not supported.", Enum.GetName(typeof(LabelFilterCondition), labelConditionExpression.Condition)));
            }
        }

        /// <summary>
        /// Doubles each double quote so the value fits inside a double-quoted MDX string: a"b
        /// becomes a""b, and null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value != null ? value.Replace("\"", "\"\"") : null;
        }
    }
}
