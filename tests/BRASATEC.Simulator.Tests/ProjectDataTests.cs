/*
 * Tests the project data layer with xUnit: reading a legacy utility file and a demographics CSV,
 * writing a run to a binary utility file and reading it back as individual or aggregate utilities,
 * editing and rewriting CSV demographics, and comparing two attribute models. The file-based tests
 * write the Hbu and Csv text into a TempFolder that a using block disposes, so each test works on
 * its own files.
 */
using System.Globalization;
using System.Linq;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.IO;
using Xunit;

namespace BRASATEC.Simulator.Tests
{
    public class ProjectDataTests
    {
        // Two attributes (3 part-worth levels, linear price), a none parameter, two respondents.
        public const string Hbu = "2 1 5 1 1\n3 2\n1 0\n0 -1\n" +
            "1 1 Brand A\n1 2 Brand B\n1 3 Brand C\n2 1 Price\nNONE\n" +
            "101 850 0 5 -1\n0.5 -0.25 -0.25 -1.5 0.75\n" +
            "102 700 0 5 -1\n-0.5 1 -0.5 -0.5 0.25\n";

        /// <summary>
        /// Three respondents with Gender, Age and Income; 103 has no entry in Hbu, so only two IDs
        /// overlap with the utility run.
        /// </summary>
        public const string Csv = "ID,Gender,Age,Income\n101,M,30,1.5\n102,F,41,2.25\n103,F,30,3\n";

        [Fact]
        public void P04_UtilityFileAndDemographicsMakeTheNewProjectData()
        {
            using (var folder = new TempFolder())
            {
                // The legacy provider must be disposed, so the demographics checks run inside its
                // using block.
                using (var run = LegacyUtilityFileDataProvider.Open(folder.File("run.hbu", Hbu)))
                {
                    var model = run.GetAttributeModel();
                    Assert.Equal(new[] { "Brand A", "Brand B", "Brand C" }, model.GetAttributeLevelLabels(0));
                    Assert.Equal(AttributeCodingMethod.Categorical, model.GetAttributeCodingMethod(0));
                    Assert.Equal(AttributeCodingMethod.Continuous, model.GetAttributeCodingMethod(1));
                    // The linear price attribute reports level values 1 and 2.
                    Assert.Equal(new[] { 1.0, 2 }, model.GetAttributeLevelValues(1));
                    Assert.True(run.ContainsNoneParameter);
                    Assert.Equal(new[] { "101", "102" }, run.RespondentIDs);
                    // Respondent 102's utilities come back exactly as its second line in Hbu.
                    Assert.Equal(new[] { -0.5, 1, -0.5, -0.5, 0.25 }, run.GetRespondent("102").Utilities);
                    // An unknown respondent ID gives null rather than an exception.
                    Assert.Null(run.GetRespondent("999"));

                    var csv = CSVDemographicProvider.Open(folder.File("demo.csv", Csv), CultureInfo.InvariantCulture);
                    Assert.Equal("ID", csv.RespondentIDLabel);
                    // The three types belong to Gender, Age and Income in column order.
                    Assert.Equal(new[] { VariableDataType.Text, VariableDataType.Categorical, VariableDataType.Continuous }, csv.DemographicVariables.Select(v => v.VariableType).ToArray());
                    // Ages 30, 41 and 30 yield only two categories, since the repeated 30 is
                    // merged.
                    Assert.Equal(new[] { "30", "41" }, csv["Age"].Categories.Select(c => c.Value));
                    // Of 101, 102 and 103, only 101 and 102 are also in the run, giving 2.
                    Assert.Equal(2, csv.RespondentIDs.Intersect(run.RespondentIDs).Count());
                }
            }
        }

        /// <summary>
        /// The theory runs once per utility type, and both write the same run through
        /// UtilityFileDataProvider.Create.
        /// </summary>
        [Theory]
        [InlineData(UtilityType.Individual)]
        [InlineData(UtilityType.Aggregate)]
        public void P05_UtilityRunKeepsItsUtilitiesAndModelInARunFile(UtilityType type)
        {
            using (var folder = new TempFolder())
            using (var run = LegacyUtilityFileDataProvider.Open(folder.File("run.hbu", Hbu)))
            {
                IUtilityDataProvider source = run;
                if (type == UtilityType.Aggregate)
                {
                    // For the aggregate case the run is wrapped so Create writes respondent 101's
                    // values as one aggregate set.
                    source = new AggregateOf(run);
                }

                var file = folder.File("run.bin");
                UtilityFileDataProvider.Create(file, source);
                // The file is reopened with the same type it was written as, and the cast below
                // picks the matching interface.
                using (var copy = UtilityFileDataProvider.Open(file, type))
                {
                    Assert.Equal(run.GetAttributeModel().GetAttributeLevelLabels(0), copy.GetAttributeModel().GetAttributeLevelLabels(0));
                    Assert.Equal(AttributeCodingMethod.Continuous, copy.GetAttributeModel().GetAttributeCodingMethod(1));
                    Assert.True(copy.ContainsNoneParameter);
                    if (type == UtilityType.Aggregate)
                        Assert.Equal(new[] { 0.5, -0.25, -0.25, -1.5, 0.75 }, ((IAggregateUtilities)copy).Utilities);
                    else
                        Assert.Equal(new[] { "101", "102" }, ((IIndividualUtilities)copy).RespondentIDs);
                }
            }
        }

        [Fact]
        public void P15_DemographicEditsKeepRespondentValuesInStep()
        {
            using (var folder = new TempFolder())
            {
                var csv = CSVDemographicProvider.Open(folder.File("demo.csv", Csv), CultureInfo.InvariantCulture);
                // The answer is a nullable bool: false for M/F values, true for numeric ages, and
                // null for a variable that does not exist.
                Assert.False(csv.CanBeContinuousVariable("Gender"));
                Assert.True(csv.CanBeContinuousVariable("Age"));
                Assert.Null(csv.CanBeContinuousVariable("Nothing"));

                csv["Gender"].VariableType = VariableDataType.Categorical;
                // F comes before M even though M appears first in the file.
                Assert.Equal(new[] { "F", "M" }, csv.GetCategories("Gender").Select(c => c.Label));

                csv.RenameVariable("Gender", "Sex");
                csv.RemoveVariable("Income");
                csv.RenameRespondent("102", "202");
                csv.RemoveRespondent("103");
                Assert.Equal(new[] { "101", "202" }, csv.RespondentIDs);
                Assert.Equal("F", csv.GetRespondent("202")["Sex"]);

                var file = folder.File("copy.csv");
                CSVDemographicProvider.Write(csv, file, CultureInfo.InvariantCulture);
                // Passing the edited variables back in keeps Sex categorical. Income was removed,
                // so only Sex and Age are listed beside the ID column.
                var copy = CSVDemographicProvider.Open(file, CultureInfo.InvariantCulture, csv.DemographicVariables);
                Assert.Equal(new[] { "Sex", "Age" }, copy.GetVariableLabels());
                Assert.Equal(VariableDataType.Categorical, copy["Sex"].VariableType);
                Assert.Equal("41", copy.GetRespondent("202")["Age"]);
            }
        }

        [Fact]
        public void P12_CompatibleRunsNameTheAttributesWhoseLevelsDiffer()
        {
            // Both models have two attributes of two levels each; the other model changes one
            // level label and supplies its own level values.
            var table = AttributeModel.Create(new[] { 2, 2 }, levelLabels: new[] { new[] { "a", "b" }, new[] { "c", "d" } });
            var other = AttributeModel.Create(new[] { 2, 2 }, levelLabels: new[] { new[] { "a", "x" }, new[] { "c", "d" } }, levelValues: new[] { new[] { 1.0, 2 }, new[] { 1.0, 5 } });
            int[] labels = null, values = null;
            // Compatible shapes give true, and the ref arrays are filled with indices: labels gets
            // 0 because "b" became "x". Values gets only 1, so attribute 0's values of 1 and 2
            // match the table while attribute 1's values of 1 and 5 do not.
            Assert.True(table.AreCompatible(other, ref labels, ref values));
            Assert.Equal(new[] { 0 }, labels);
            Assert.Equal(new[] { 1 }, values);
            // A model with a different level count on attribute 1 is not compatible.
            Assert.False(table.AreCompatible(AttributeModel.Create(new[] { 2, 3 }), ref labels, ref values));
        }

        /// <summary>
        /// A run's first respondent as aggregate utilities.
        /// </summary>
        private class AggregateOf : IAggregateUtilities
        {
            private readonly IIndividualUtilities run;
            public AggregateOf(IIndividualUtilities run) { this.run = run; }
            /// <summary>
            /// Each read blocks on the async call and fetches the first respondent afresh.
            /// </summary>
            public double[] Utilities => run.GetUtilitiesAsync(run.RespondentIDs.First()).Result.Utilities;
            public IAttributeModel GetAttributeModel() => run.GetAttributeModel();
            public BRASATEC.Data.Conjoint.Attributes.Abstractions.IAttributeModel Model => run.Model;
            public bool ContainsNoneParameter => run.ContainsNoneParameter;
            public UtilityType UtilityType => UtilityType.Aggregate;
            public int UtilityCount => run.UtilityCount;
            public int RespondentCount => 1;
            public System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<string>> GetRespondentIdsAsync(System.Threading.CancellationToken token) => run.GetRespondentIdsAsync(token);
            /// <summary>
            /// The ID is ignored, and the record carries the aggregate utilities with no ID set.
            /// </summary>
            public System.Threading.Tasks.Task<UtilityRecord> GetUtilitiesAsync(string id, System.Threading.CancellationToken token = default) => System.Threading.Tasks.Task.FromResult(new UtilityRecord { Utilities = Utilities });
            /// <summary>
            /// Disposing does nothing; the wrapped run is disposed by the test's own using block.
            /// </summary>
            public void Dispose() { }
        }
    }
}
