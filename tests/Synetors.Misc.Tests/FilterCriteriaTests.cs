using System;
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

            Assert.False(FilterCriteriaHelper.ConvertComparisonConditionValue("300", typeof(byte), ref converted));
            Assert.Null(converted);
            Assert.False(FilterCriteriaHelper.ConvertComparisonConditionValue("x", typeof(Guid), ref converted));
            Assert.Equal("x", converted);
        }
    }
}
