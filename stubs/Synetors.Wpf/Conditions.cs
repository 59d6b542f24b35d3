// A stand-in for the Synetors condition framework (condition groups, comparison and complement
// conditions, special filter operands), written from the members that the DataPresenter's filter
// translation (186) calls: the conditions hold their operator, value and children; evaluating
// them and the filter UI that builds them are absent.
using System;
using System.Collections.ObjectModel;

namespace Synetors.Windows.Controls
{
    public enum LogicalOperator { And, Or }

    public enum ComparisonOperator
    {
        Equals, NotEquals, LessThan, LessThanOrEqualsTo, GreaterThan, GreaterThanOrEqualsTo, Like, NotLike,
        Match, DoesNotMatch, StartsWith, DoesNotStartWith, EndsWith, DoesNotEndWith, Contains, DoesNotContain, In, NotIn
    }

    [Flags]
    public enum ComparisonOperatorFlags
    {
        Equals = 1, NotEqual = 2, LessThan = 4, LessThanOrEqualTo = 8, GreaterThan = 16, GreaterThanOrEqualTo = 32,
        StartsWith = 64, DoesNotStartWith = 128, EndsWith = 256, DoesNotEndWith = 512, Matches = 1024, DoesNotMatch = 2048
    }

    public interface ICondition
    {
    }

    /// <summary>
    /// Conditions joined by one logical operator; a condition may itself be a group.
    /// </summary>
    public class ConditionGroup : ObservableCollection<ICondition>, ICondition
    {
        public LogicalOperator LogicalOperator { get; set; }
    }

    public class ComparisonCondition : ICondition
    {
        public ComparisonOperator Operator { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// The negation of its source condition.
    /// </summary>
    public class ComplementCondition : ICondition
    {
        public ICondition SourceCondition { get; set; }
    }

    public abstract class SpecialFilterOperandBase
    {
    }

    public static class SpecialFilterOperandFactory
    {
        public abstract class RelativeDateOperand : SpecialFilterOperandBase
        {
            public abstract DateTime GetRelativeDate();
            public abstract Tuple<DateTime, DateTime> GetCachedStartAndEndDates();
        }

        public abstract class MonthOperand : SpecialFilterOperandBase
        {
            public abstract int GetMonth();
        }

        public abstract class QuarterOperand : SpecialFilterOperandBase
        {
            public abstract int GetQuarter();
        }
    }
}
