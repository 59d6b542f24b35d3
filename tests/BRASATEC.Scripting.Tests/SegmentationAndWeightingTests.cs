/*
 * Tests how respondents are sorted into segments and weighted from their demographic answers.
 * Categorical variables match an answer code, and logic variables evaluate a script against the
 * respondent's answers. A weight is either a number read from the answer or the label of the
 * matching numeric-logic category. Each segment vector starts with the total and ends with a
 * segment for respondents who match no selected category.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Demographics.Abstractions;
using Xunit;

namespace BRASATEC.Scripting.Tests
{
    public class SegmentationAndWeightingTests
    {
        /// <summary>
        /// Demographics as the host program hands them in: variables with categories and each
        /// respondent's answers.
        /// </summary>
        private class Demographics : IDemographicProvider
        {
            /// <summary>
            /// AgeWeight's categories cover Age &lt; 30 and Age &gt;= 60 only, leaving ages 30 to
            /// 59 with no matching category.
            /// </summary>
            public IEnumerable<DemographicVariable> DemographicVariables { get; } = new[]
            {
                new DemographicVariable("Region", VariableType.Categorical, new DemographicVariable.Category("North", "1"), new DemographicVariable.Category("South", "2"), new DemographicVariable.Category("West", "3")),
                new DemographicVariable("Gender", VariableType.Categorical, new DemographicVariable.Category("Male", "1"), new DemographicVariable.Category("Female", "2")),
                new DemographicVariable("AgeGroup", VariableType.Logic, new DemographicVariable.Category("Young", "Age < 30"), new DemographicVariable.Category("Older", "Age >= 30")),
                new DemographicVariable("Weight", VariableType.NumericContinuous),
                new DemographicVariable("AgeWeight", VariableType.NumericLogic, new DemographicVariable.Category("2", "Age < 30"), new DemographicVariable.Category("0.5", "Age >= 60")),
            };

            /// <summary>
            /// Age is an answer but not a declared variable; the logic scripts read it. r2's empty
            /// Weight and r3's non-numeric Weight give the weighting edge cases.
            /// </summary>
            public Dictionary<string, Dictionary<string, string>> Respondents { get; } = new Dictionary<string, Dictionary<string, string>>
            {
                { "r1", new Dictionary<string, string> { { "Region", "1" }, { "Gender", "2" }, { "Age", "25" }, { "Weight", "1.5" }, { "AgeWeight", "" } } },
                { "r2", new Dictionary<string, string> { { "Region", "2" }, { "Gender", "1" }, { "Age", "64" }, { "Weight", "" }, { "AgeWeight", "" } } },
                { "r3", new Dictionary<string, string> { { "Region", "3" }, { "Gender", "1" }, { "Age", "40" }, { "Weight", "abc" }, { "AgeWeight", "" } } },
            };

            /// <summary>
            /// An unknown id gives null instead of throwing; the "nobody" case relies on this to
            /// land in the catch-all segment.
            /// </summary>
            public Dictionary<string, string> GetRespondent(string id) => Respondents.TryGetValue(id, out var r) ? r : null;
        }

        /// <summary>
        /// Blocks on the async call and returns one flag per segment label, in label order.
        /// </summary>
        private static bool[] Segments(ISegmentationProvider provider, string id) => provider.GetRespSegmentsAsync(id, CancellationToken.None).Result;

        [Fact]
        public void B27_RespondentsFallIntoSelectedCategoriesOrOther()
        {
            var provider = SegmentationProvider.Create(new Demographics(), new Dictionary<string, string[]> { { "Region", new[] { "North", "South" } }, { "AgeGroup", new[] { "Older" } } }, CultureInfo.InvariantCulture, SegmentationAnalysisMethod.Additive);

            // The @INTERNAL labels are the total and catch-all segments; the selected categories
            // sit between them in selection order.
            Assert.Equal(new[] { "Total@INTERNAL", "North", "South", "Older", "Other@INTERNAL" }, provider.GetSegmentLabelsAsync(CancellationToken.None).Result);
            Assert.Equal(new[] { true, true, false, false, false }, Segments(provider, "r1"));
            Assert.Equal(new[] { true, false, true, true, false }, Segments(provider, "r2"));
            // r3 is from the West but is Older, so it is not in the catch-all segment; only the
            // unknown id matches no selection.
            Assert.Equal(new[] { true, false, false, true, false }, Segments(provider, "r3"));
            Assert.Equal(new[] { true, false, false, false, true }, Segments(provider, "nobody"));
        }

        [Theory]
        [InlineData("Gender", "Male", "Female")]
        [InlineData("AgeGroup", "Older", "Young")]
        public void B27_CrossedSegmentsCombineOneCategoryOfEachVariable(string second, string first, string other)
        {
            var selection = new Dictionary<string, string[]> { { "Region", new[] { "North", "South" } }, { second, new[] { first, other } } };
            var provider = SegmentationProvider.Create(new Demographics(), selection, CultureInfo.InvariantCulture, SegmentationAnalysisMethod.Multiplicative);

            var labels = provider.GetSegmentLabelsAsync(CancellationToken.None).Result;
            // Each category of the first variable is paired with each of the second, with the
            // first variable outer: North & Male, North & Female, South & Male, South & Female.
            Assert.Equal(new[] { "North & " + first, "North & " + other, "South & " + first, "South & " + other }, labels.Skip(1).Take(4));
            // r2 is a Southern man of 64, so it lands at index 3 under both selections: South &
            // Male, or South & Older. r3 lives in the West, outside every crossed segment, so only
            // Total and the catch-all are true.
            Assert.Equal(new[] { true, false, false, true, false, false }, Segments(provider, "r2"));
            Assert.Equal(new[] { true, false, false, false, false, true }, Segments(provider, "r3"));
        }

        [Fact]
        public void B27_SegmentsFollowTheOrderOfTheSelection()
        {
            // r1 is a woman from the North.
            var additive = SegmentationProvider.Create(new Demographics(), new Dictionary<string, string[]> { { "Region", new[] { "South", "North" } } }, CultureInfo.InvariantCulture, SegmentationAnalysisMethod.Additive);
            // South is listed first, so r1, from the North, falls in the second selected segment.
            Assert.Equal(new[] { true, false, true, false }, Segments(additive, "r1"));

            var crossed = SegmentationProvider.Create(new Demographics(), new Dictionary<string, string[]> { { "Gender", new[] { "Male", "Female" } }, { "Region", new[] { "North", "South" } } }, CultureInfo.InvariantCulture, SegmentationAnalysisMethod.Multiplicative);
            // Gender comes first in the dictionary, so it leads each label: Total, Male & North,
            // Male & South, then Female & North at index 3.
            Assert.Equal("Female & North", crossed.GetSegmentLabelsAsync(CancellationToken.None).Result[3]);
            Assert.Equal(new[] { true, false, false, true, false, false }, Segments(crossed, "r1"));
        }

        [Fact]
        public void B28_WeightsComeFromTheWeightVariableOrDefaultToOne()
        {
            var demographics = new Demographics();
            var continuous = RespondentWeightingProvider.Create(demographics, "Weight", CultureInfo.InvariantCulture);
            var logic = RespondentWeightingProvider.Create(demographics, "AgeWeight", CultureInfo.InvariantCulture);

            Assert.Equal(1.5, continuous.GetWeightAsync("r1", CancellationToken.None).Result);
            // An empty answer gives no weight (null), while text that does not parse as a number
            // throws.
            Assert.Null(continuous.GetWeightAsync("r2", CancellationToken.None).Result);
            Assert.Throws<Exception>(() => continuous.GetWeightAsync("r3", CancellationToken.None).Result);
            // r1 (25) matches Age < 30 and weighs 2, r2 (64) matches Age >= 60 and weighs 0.5, and
            // r3 (40) matches neither, so it weighs the default 1.
            Assert.Equal(new double?[] { 2, 0.5, 1 }, new[] { "r1", "r2", "r3" }.Select(id => logic.GetWeightAsync(id, CancellationToken.None).Result));
            // With an empty variable name no weighting variable is used, and r1 weighs 1.
            Assert.Equal(1, RespondentWeightingProvider.Create(demographics, "", CultureInfo.InvariantCulture).GetWeightAsync("r1", CancellationToken.None).Result);
        }
    }
}
