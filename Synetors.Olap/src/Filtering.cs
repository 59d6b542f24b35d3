using System;
using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
    /// <summary>
    /// Values holds the operands of the condition; how many are needed depends on Condition.
    /// </summary>
    public class DateConditionExpression : IFilterExpression
    {
        public IFilterExpressionGroup Group { get; set; }
        public ILevel Level { get; set; }
        public DateFilterConditions Condition { get; set; }
        public IList<DateTime> Values { get; set; }
    }

    public class LabelConditionExpression : IFilterExpression
    {
        public IFilterExpressionGroup Group { get; set; }
        public ILevel Level { get; set; }
        public LabelFilterCondition Condition { get; set; }
        public IList<string> Values { get; set; }
    }

    /// <summary>
    /// Expressions is created once and never replaced; callers add and remove items in place.
    /// </summary>
    public class LogicalFilterExpressionGroup : IFilterExpressionGroup
    {
        public LogicalFilterExpressionGroup()
        {
            Expressions = new List<IFilterExpression>();
        }

        /// <summary>
        /// Operator defaults to the first enum value until set.
        /// </summary>
        public LogicalFilterExpressionGroupOperator Operator { get; set; }
        public IList<IFilterExpression> Expressions { get; private set; }
    }

    /// <summary>
    /// Contains information about prefiltered unique member name.
    /// </summary>
    public class PrefilteredMemberInfo
    {
        /// <summary>
        /// Gets or sets unique name of the member.
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// Gets or sets whether this member was original filter member of switching axis filter member 
        /// action.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets initial child of this member.
        /// </summary>
        public PrefilteredMemberInfo Child { get; set; }

        /// <summary>
        /// Gets or sets initial parent of this member.
        /// </summary>
        public PrefilteredMemberInfo Parent { get; set; }
    }

    /// <summary>
    /// Contains the result of an executed switch axis filter member action.
    /// </summary>
    public class SwitchAxisMemberResult
    {
        public Data.IMember TupleMember { get; set; }

        public ExecutionContext ExecutionContext { get; set; }

        public Data.IFilterMember SwitchAxisFilterMember { get; set; }

        public SwitchAxisMemberAction SwitchAction { get; set; }
    }

    /// <summary>
    /// Shared base for measure-based conditions; Level and Measure together identify what is
    /// filtered.
    /// </summary>
    public class ValueConditionExpressionBase : IFilterExpression
    {
        public IFilterExpressionGroup Group { get; set; }
        public ILevel Level { get; set; }
        public IMeasure Measure { get; set; }
    }

    public class TopValueConditionExpression : ValueConditionExpressionBase
    {
        public TopValueFilterCondition Condition { get; set; }
        public bool IsTop { get; set; }
        /// <summary>
        /// Single operand for a top or bottom condition; IsTop selects which end.
        /// </summary>
        public double Value { get; set; } 
    }

    public class ValueConditionExpression : ValueConditionExpressionBase
    {
        public ValueFilterCondition Condition { get; set; }
        public IList<double> Values { get; set; }
    }
}
