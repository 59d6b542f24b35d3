/*
 * Checks two filter-building helpers: converting a comparison value to a field's type, and turning
 * a relative-date operand into a date range expression.
 */
using System;
using Synetors.Controls.DataSource;
using Synetors.Windows.Controls;
using Synetors.Windows.DataPresenter.DataSources;
using Xunit;

namespace Synetors.Misc.Tests
{
    public class FilterCriteriaTests
    {
        [Fact]
        public void S50_ComparisonValueConvertsToTheFieldType()
        {
            object converted = null;

            Assert.True(FilterCriteriaHelper.ConvertComparisonConditionValue("42", typeof(int), ref converted));
            Assert.Equal(42, converted);
            Assert.True(FilterCriteriaHelper.ConvertComparisonConditionValue(new DateTime(2024, 3, 1), typeof(DateTimeOffset), ref converted));
            Assert.Equal(new DateTimeOffset(new DateTime(2024, 3, 1)), converted);

            // 300 overflows byte, so the call fails and the output is set to null.
            Assert.False(FilterCriteriaHelper.ConvertComparisonConditionValue("300", typeof(byte), ref converted));
            Assert.Null(converted);
            // Here the call fails but hands back the input "x" unchanged, unlike the overflow case
            // above.
            Assert.False(FilterCriteriaHelper.ConvertComparisonConditionValue("x", typeof(Guid), ref converted));
            Assert.Equal("x", converted);
        }

        /// <summary>
        /// Fixes the operand's dates, so the range starts at 2 PM on Mar 1 and ends at 2 PM on Mar
        /// 3.
        /// </summary>
        private class TwoDaysFromAfternoon : SpecialFilterOperandFactory.RelativeDateOperand
        {
            public override DateTime GetRelativeDate() { return new DateTime(2024, 3, 1); }
            public override Tuple<DateTime, DateTime> GetCachedStartAndEndDates() { return Tuple.Create(new DateTime(2024, 3, 1, 14, 0, 0), new DateTime(2024, 3, 3, 14, 0, 0)); }
        }

        [Fact]
        public void S50_RelativeDateRangeEndsOnTheLastSecondOfItsLastDay()
        {
            // The expression's left side holds the range, whose Left and Right compare against the
            // start and end literals.
            var grouped = (OperationFilterExpression)FilterCriteriaHelper.CreateExpressionForSpecialFilterOperand(new TwoDaysFromAfternoon(), "Sold", typeof(DateTime), false);
            var range = (OperationFilterExpression)grouped.Left;

            Assert.Equal(new DateTime(2024, 3, 1), ((LiteralFilterExpression)((OperationFilterExpression)range.Left).Right).LiteralValue);
            // The start drops to midnight of its day and the end moves to 23:59:59 of its day, so
            // the afternoon times are not used as given.
            Assert.Equal(new DateTime(2024, 3, 3, 23, 59, 59), ((LiteralFilterExpression)((OperationFilterExpression)range.Right).Right).LiteralValue);
        }
    }
}
