// A stand-in for the rest of the Synetors condition framework (operator flags, special filter
// operands), written from the members that the DataPresenter's filter translation (186) calls; the
// conditions themselves (groups, comparison and complement conditions) are the suite core's, in
// Synetors (201). The filter UI that builds them is absent.
using System;

namespace Synetors.Windows.Controls
{
    [Flags]
    public enum ComparisonOperatorFlags
    {
        Equals = 1, NotEqual = 2, LessThan = 4, LessThanOrEqualTo = 8, GreaterThan = 16, GreaterThanOrEqualTo = 32,
        StartsWith = 64, DoesNotStartWith = 128, EndsWith = 256, DoesNotEndWith = 512, Matches = 1024, DoesNotMatch = 2048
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
