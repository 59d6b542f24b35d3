/*
 * Turns a group of caption conditions on a level into the two arguments of an MDX Filter call: the
 * level's member set and a bracketed caption test. GetMdxExpression takes the level from the first
 * label condition and chains all label conditions with AND or OR. GetExpressionPart renders one
 * condition against the current member's caption.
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
        { }

        public override string GetMdxExpression()
        {
            StringBuilder sb = new StringBuilder();
           
            // The first label condition supplies the level whose members are filtered; with none
            // present, null is returned.
            LabelConditionExpression labelExpression = GetFilterExpressions().OfType<LabelConditionExpression>().FirstOrDefault();
            if (labelExpression == null)
            {
                return null;
            }

            // For level [Product].[Category] and two conditions, the text is
            // [Product].[Category].MEMBERS, followed on new lines by a bracket, the first test,
            // AND or OR, the second test and a closing bracket.
            sb.Append(labelExpression.Level.UniqueName + ".MEMBERS, " + Environment.NewLine);
            sb.Append("(" + Environment.NewLine);
            // first becomes true after one condition is written, so an operator appears only
            // between conditions.
            bool first = false;
            foreach (var expression in GetFilterExpressions())
            {
                LabelConditionExpression labelConditionExpression = expression as LabelConditionExpression;
                if (labelConditionExpression != null)
                {
                    if (first)
                    {
                        string logicalOperator = "OR";
                        // The operator comes from the group of the condition being appended: AND
                        // for a logical group with the And operator, OR otherwise.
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
                    sb.Append(" " + GetExpressionPart(labelConditionExpression) + " ");
                    first = true;
                }

            }

            sb.Append(")" + Environment.NewLine);
                        
            return sb.ToString();
        }

        /// <summary>
        /// Compares the current member's caption of the level's hierarchy with the first value;
        /// the second value is used only as the upper bound of Between and NotBetween.
        /// </summary>
        private string GetExpressionPart(LabelConditionExpression labelConditionExpression)
        {
            // Double quotes are doubled so the value fits inside an MDX string literal; ab"c
            // becomes ab""c.
            string value = labelConditionExpression.Values[0].Replace("\"", "\"\"");
            string member = string.Format("{0}.CurrentMember.Member_Caption", labelConditionExpression.Level.ParentHierarchy.UniqueName);

            switch (labelConditionExpression.Condition)
            {
                case LabelFilterCondition.Equals:
                    return string.Format("{0} {2} \"{1}\"", member, value, "=");
                case LabelFilterCondition.NotEqual:
                    return string.Format("{0} {2} \"{1}\"", member, value, "<>");
                case LabelFilterCondition.BeginsWith:
                    // The length comes from the unescaped value so it counts real characters. For
                    // ab"c it is 4, giving Left(caption, 4) = "ab""c".
                    return string.Format("{4}({0}, {1}) {3} \"{2}\"", member, labelConditionExpression.Values[0].Length, value, "=", "Left");
                case LabelFilterCondition.EndsWith:
                    return string.Format("{4}({0}, {1}) {3} \"{2}\"", member, labelConditionExpression.Values[0].Length, value, "=", "Right");
                case LabelFilterCondition.DoesNotBeginWith:
                    return string.Format("{4}({0}, {1}) {3} \"{2}\"", member, labelConditionExpression.Values[0].Length, value, "<>", "Left");
                case LabelFilterCondition.DoesNotEndWith:
                    return string.Format("{4}({0}, {1}) {3} \"{2}\"", member, labelConditionExpression.Values[0].Length, value, "<>", "Right");
                case LabelFilterCondition.GreaterThan:
                    return string.Format("{0} {2} \"{1}\"", member, value, ">");
                case LabelFilterCondition.GreaterThanOrEquals:
                    return string.Format("{0} {2} \"{1}\"", member, value, ">=");
                case LabelFilterCondition.LessThan:
                    return string.Format("{0} {2} \"{1}\"", member, value, "<");
                case LabelFilterCondition.LessThanOrEquals:
                    return string.Format("{0} {2} \"{1}\"", member, value, "<=");
                case LabelFilterCondition.NotBetween:
                    // These two compare the caption with the first and second values as bounds.
                    return string.Format("NOT ({0} >= \"{1}\" AND {0} <= \"{2}\")", member, value, labelConditionExpression.Values[1].Replace("\"", "\"\""));
                case LabelFilterCondition.Between:
                    return string.Format("({0} >= \"{1}\" AND {0} <= \"{2}\")", member, value, labelConditionExpression.Values[1].Replace("\"", "\"\""));
                case LabelFilterCondition.Contains:
                    // Instr returns the 1-based position of the value within the caption, or 0
                    // when absent. So > 0 means the caption contains the value, and = 0 means it
                    // does not.
                    return string.Format("{3}(1, {0}, \"{1}\") {2} 0", member, value, ">", "Instr");
                case LabelFilterCondition.DoesNotContain:
                    return string.Format("{3}(1, {0}, \"{1}\") {2} 0", member, value, "=", "Instr");
                default:
                    // Any other condition is rejected, and the message carries its enum name.
                    throw new NotSupportedException(string.Format("Expression condition {0} is not supported.", Enum.GetName(typeof(LabelFilterCondition), labelConditionExpression.Condition)));
            }
        }
    }
}
