/*
 * Exercises the conjoint choice-data readers, writers and converters by writing small files to a
 * temporary folder, reading them back, and asserting on the concepts, responses, demographics and
 * errors that come out. Several tests share the ChoiceCsv text and the Respondent builder.
 * WriteCho writes that respondent to a legacy .cho file, so the conversion, extraction and
 * legacy-reader tests all start from the same known data. The locale tests pair semicolon
 * separators with comma decimals under de-DE, which shows each reader parses numbers with the
 * culture passed to it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.CBC;
using BRASATEC.Data.Conjoint;
using Xunit;

namespace BRASATEC.Estimation.Tests
{
    public class CBCDataTests
    {
        /// <summary>
        /// Gives CBCData the invariant culture, so the comma-separated ChoiceCsv is read with '.'
        /// decimals whatever the test machine's locale is.
        /// </summary>
        private class Settings : IApplicationSettings
        {
            public CultureInfo CurrentCulture => CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Long format with one row per concept. Respondent 1 has two tasks of two concepts and
        /// respondent 2 has one task. Response marks the chosen concept, so respondent 1 picks
        /// concept 1 in task 1 and concept 2 in task 2.
        /// </summary>
        private const string ChoiceCsv = "Resp,Task,Concept,Brand,Price,Response\n1,1,1,1,2,1\n1,1,2,2,1,0\n1,2,1,2,2,0\n1,2,2,1,1,1\n2,1,1,1,1,0\n2,1,2,2,2,1\n";

        /// <summary>
        /// Every task gets a response time of 4, which the legacy round-trip test checks survives
        /// writing and reading.
        /// </summary>
        private static ChoiceTask Task(double[,] concepts, params double[] responses)
        {
            return new ChoiceTask { Concepts = concepts, Responses = responses, ResponseTime = 4 };
        }

        /// <summary>
        /// A respondent with two demographics and two tasks of three concepts, the last of each
        /// the none concept (all zeros).
        /// </summary>
        private static CBCRespondent Respondent()
        {
            var respondent = CBCRespondent.Create("5", new[]
            {
                Task(new double[,] { { 1, 2 }, { 2, 1 }, { 0, 0 } }, 0, 1, 0),
                Task(new double[,] { { 2, 2 }, { 1, 1 }, { 0, 0 } }, 0, 0, 1)
            });
            // The fractional 2.5 shows up later as the written text "2.5" and makes that
            // demographic uncategorised.
            respondent.Demographics = new[] { 1, 2.5 };
            return respondent;
        }

        /// <summary>
        /// Compares only the ID and each task's concept matrix and responses. Response times and
        /// demographics are not compared, so tests that need them assert them separately.
        /// </summary>
        private static void AssertSameTasks(CBCRespondent expected, CBCRespondent actual)
        {
            Assert.Equal(expected.ID, actual.ID);
            Assert.Equal(expected.TaskCount, actual.TaskCount);
            for (int t = 0; t < expected.TaskCount; t++)
            {
                Assert.Equal(expected.Tasks[t].Concepts, actual.Tasks[t].Concepts);
                Assert.Equal(expected.Tasks[t].Responses, actual.Tasks[t].Responses);
            }
        }

        /// <summary>
        /// The using block closes the writer before the path is handed to readers.
        /// </summary>
        private static string WriteCho(TempFolder folder)
        {
            string cho = folder.File("data.cho");
            using (var writer = LegacyChoiceFileWriter.Create(cho, ChoiceTaskNoneOption.Present))
                writer.AddRespondent(Respondent());
            return cho;
        }

        [Fact]
        public void B29_StudyModelBuildsTasksReadsRespondentsAndReportsErrors()
        {
            using (var folder = new TempFolder())
            {
                var data = new CBCData { ApplicationSettings = new Settings() };
                var dirty = new List<bool>();
                // Records every IsDirty value the event reports. The final check looks only at
                // distinct values, so repeated events do not fail it.
                data.DirtyChanged += (sender, e) => dirty.Add(e.IsDirty);

                // The file type and data file are set before BuildTaskList, which derives the
                // labels Task1 and Task2 from the two Task values in the CSV.
                data.SetFileType(DataFileTypes.SingleCSV);
                data.SetDataFile(folder.File("choices.csv", ChoiceCsv));
                data.BuildTaskList();
                Assert.Equal(new[] { "Task1", "Task2" }, data.IncludedTaskLabels);
                Assert.Empty(data.QueryErrors());

                // Reading runs OpenDataFile, then ReadNextRespondent until it returns false, then
                // CloseDataFile.
                data.OpenDataFile();
                var respondents = new List<CBCRespondent>();
                while (data.ReadNextRespondent(out CBCRespondent respondent))
                    respondents.Add(respondent);
                data.CloseDataFile();
                Assert.Equal(new[] { "1", "2" }, respondents.Select(r => r.ID));
                // This is respondent 1's second task: concepts (2,2) and (1,1) with the second
                // chosen, taken straight from rows 3 and 4 of ChoiceCsv, with no extra concept
                // added.
                Assert.Equal(new double[,] { { 2, 2 }, { 1, 1 } }, respondents[0].Tasks[1].Concepts);
                Assert.Equal(new double[] { 0, 1 }, respondents[0].Tasks[1].Responses);

                // Excluding both tasks leaves nothing to analyse, and QueryErrors reports that as
                // an error.
                data.SetIncludeTask(0, false);
                data.SetIncludeTask(1, false);
                Assert.Contains(data.QueryErrors(), e => e.Message == "Error: All tasks have been excluded from analysis.");
                data.ClearDirty();
                Assert.False(data.IsDirty);
                // A change before this point raises DirtyChanged with true and ClearDirty raises
                // it with false, so the distinct sequence is true, false.
                Assert.Equal(new[] { true, false }, dirty.Distinct());
            }
        }

        [Fact]
        public void B29_CopyWithoutNoneKeepsTheRealConceptsWhenTheNoneComesFirst()
        {
            // The all-zero first concept is removed, and the remaining concepts and their
            // responses move up by one. The chosen concept at index 1 therefore becomes index 0 of
            // the copy, giving responses 1, 0.
            var copy = Task(new double[,] { { 0, 0 }, { 1, 2 }, { 2, 1 } }, 0, 1, 0).CopyWithoutNone();
            Assert.Equal(new double[,] { { 1, 2 }, { 2, 1 } }, copy.Concepts);
            Assert.Equal(new double[] { 1, 0 }, copy.Responses);
        }

        [Fact]
        public void B30_DesignFileParsesItsValuesWithTheGivenLocale()
        {
            using (var folder = new TempFolder())
            using (var file = DesignFile.Open(folder.File("d.csv", "Version;Task;Concept;Brand;Price\n1;1;1;1;0,5\n1;1;2;2;1,5\n"), new CultureInfo("de-DE")))
            {
                Assert.True(file.ReadNextVersion(out ConjointDesignVersion version));
                Assert.Equal(new[] { 0.5, 1.5 }, new[] { version[0][0, 1], version[0][1, 1] });
            }
        }

        [Fact]
        public void B30_DesignVersionWithOtherAttributeCountThanTheFixedTasksIsRefused()
        {
            // There is no header. The version 0 rows carry two attribute values and the version 1
            // rows carry one. The very first ReadNextVersion call already throws, so the mismatch
            // is caught before any version is returned.
            using (var folder = new TempFolder())
            using (var file = DesignFile.Open(folder.File("d.csv", "0,1,1,1,2\n0,1,2,2,1\n1,1,1,1\n1,1,2,2\n"), CultureInfo.InvariantCulture))
                Assert.Contains("different numbers of attributes", Assert.ThrowsAny<Exception>(() => file.ReadNextVersion(out ConjointDesignVersion version)).Message);
        }

        [Fact]
        public void B30_DualCsvFilesGiveEachRespondentItsVersionsTasks()
        {
            using (var folder = new TempFolder())
            {
                string design = folder.File("design.csv", "Version,Task,Concept,Brand,Price\n1,1,1,1,2\n1,1,2,2,1\n1,2,1,2,2\n1,2,2,1,1\n2,1,1,1,1\n2,1,2,2,2\n2,2,1,1,2\n2,2,2,2,1\n");
                // Respondent 10 is on version 2 and respondent 11 on version 1. Each T column
                // holds the chosen concept's position for that task.
                string responses = folder.File("responses.csv", "ID,Version,T1,T2\n10,2,2,1\n11,1,1,1\n");

                // With the none option present, each task gains an all-zero third concept. The
                // per-task answer 2 for respondent 10 becomes the response vector 0, 1, 0.
                using (var file = DualCSVChoiceFile.Open(design, responses, ChoiceTaskResponseType.PerTask, ChoiceTaskNoneOption.Present, CultureInfo.InvariantCulture))
                {
                    Assert.True(file.ReadNextRespondent(out CBCRespondent first));
                    Assert.Equal("10", first.ID);
                    Assert.Equal(new double[,] { { 1, 1 }, { 2, 2 }, { 0, 0 } }, first.Tasks[0].Concepts);
                    Assert.Equal(new double[] { 0, 1, 0 }, first.Tasks[0].Responses);
                    Assert.True(file.ReadNextRespondent(out CBCRespondent second));
                    // Respondent 11's second task comes from version 1, task 2: concepts (2,2) and
                    // (1,1), plus the none row.
                    Assert.Equal(new double[,] { { 2, 2 }, { 1, 1 }, { 0, 0 } }, second.Tasks[1].Concepts);
                    Assert.False(file.ReadNextRespondent(out CBCRespondent none));
                }
            }
        }

        [Fact]
        public void B30_CsvChoiceFileRewoundGivesItsRespondentsAgain()
        {
            using (var folder = new TempFolder())
            using (var file = CSVChoiceFile.Open(folder.File("choices.csv", ChoiceCsv), CultureInfo.InvariantCulture))
            {
                Assert.True(file.ReadNextRespondent(out CBCRespondent first));
                // Rewinding after the first respondent makes the next read repeat respondent 1.
                // Reading then continues to respondent 2 and ends.
                file.SeekToBegin();
                Assert.True(file.ReadNextRespondent(out CBCRespondent again));
                AssertSameTasks(first, again);
                Assert.True(file.ReadNextRespondent(out CBCRespondent second));
                Assert.Equal("2", second.ID);
                Assert.False(file.ReadNextRespondent(out CBCRespondent none));
            }
        }

        [Fact]
        public void B30_CsvChoiceFileParsesItsValuesWithTheGivenLocale()
        {
            using (var folder = new TempFolder())
            using (var file = CSVChoiceFile.Open(folder.File("choices.csv", "Resp;Task;Concept;Brand;Price;Response\n1;1;1;1;0,5;1\n1;1;2;2;1,5;0\n"), new CultureInfo("de-DE")))
            {
                Assert.True(file.ReadNextRespondent(out CBCRespondent respondent));
                Assert.Equal(new double[,] { { 1, 0.5 }, { 2, 1.5 } }, respondent.Tasks[0].Concepts);
            }
        }

        [Fact]
        public void B30_RespondentFileParsesItsResponsesWithTheGivenLocale()
        {
            using (var folder = new TempFolder())
            using (var file = RespondentFile.Open(folder.File("r.csv", "ID;Version;T1;T2\n10;1;0,5;1,5\n"), new CultureInfo("de-DE")))
            {
                // Each row splits into the ID, the version, and the remaining per-task responses,
                // which are parsed with the file's culture.
                Assert.True(file.ReadNextRespondent(out string id, out int version, out double[] responses));
                Assert.Equal(new[] { 0.5, 1.5 }, responses);
            }
        }

        [Fact]
        public void B31_ChoFileConvertsToCsvAndGivesItsDemographics()
        {
            using (var folder = new TempFolder())
            {
                string cho = WriteCho(folder), csv = folder.File("data.csv"), demographics = folder.File("demo.csv");
                string results = string.Empty;

                // Convert returns false on failure and leaves its messages in results, which
                // becomes the assertion message.
                Assert.True(ChoToCSVConverter.Convert(csv, cho, CultureInfo.InvariantCulture, null, ref results), results);
                using (var file = CSVChoiceFile.Open(csv, CultureInfo.InvariantCulture))
                {
                    Assert.True(file.ReadNextRespondent(out CBCRespondent respondent));
                    // The converted CSV must reproduce the written respondent's tasks, including
                    // the all-zero none concepts.
                    AssertSameTasks(Respondent(), respondent);
                }

                Assert.True(ChoDemographicExtractor.Extract(cho, demographics, CultureInfo.InvariantCulture, null, ref results), results);
                // The header is RespondentNumber followed by one Variable column per demographic,
                // and the fractional value is written with the invariant '.' decimal.
                Assert.Equal(new[] { "RespondentNumber,Variable1,Variable2", "5,1,2.5" }, File.ReadAllLines(demographics));
            }
        }

        [Fact]
        public void B31_DemographicWithAFractionalValueHasNoCategoriesWhateverFollows()
        {
            using (var folder = new TempFolder())
            {
                string cho = folder.File("data.cho");
                var later = Respondent();
                later.Demographics = new double[] { 3, 3 };
                using (var writer = LegacyChoiceFileWriter.Create(cho, ChoiceTaskNoneOption.Present))
                {
                    writer.AddRespondent(Respondent());
                    writer.AddRespondent(later);
                }
                // The first demographic holds 1 and 3 and reports 3, the larger value, not the
                // count of two distinct values. The second holds 2.5 then 3, and the fractional
                // value gives -1 even though a whole value follows.
                Assert.Equal(new[] { 3, -1 }, ChoDemographicExtractor.RetrieveDemographicCategories(cho, null));
            }
        }

        [Fact]
        public void B31_ChsTakesTheAllocationsInTheGivenLocale()
        {
            using (var folder = new TempFolder())
            {
                string chs = folder.File("data.chs"), results = string.Empty;
                // One row for respondent 5: task 1's allocations 0,5, 0,5 and 0, then task 2's 0,
                // 0 and 1. The row uses semicolons and comma decimals and is read under de-DE.
                string sums = folder.File("sums.csv", "5;0,5;0,5;0;0;0;1\n");
                Assert.True(ChoToChsConverter.Convert(chs, WriteCho(folder), sums, new CultureInfo("de-DE"), ref results), results);
                using (var reader = LegacyChoiceFileReader.Open(chs))
                {
                    Assert.True(reader.ReadNextRespondent(out CBCRespondent respondent));
                    Assert.Equal(new[] { 0.5, 0.5, 0 }, respondent.Tasks[0].Responses);
                }
            }
        }

        [Fact]
        public void B32_LegacyChoiceFileIsReadBackAsWritten()
        {
            using (var folder = new TempFolder())
            using (var reader = LegacyChoiceFileReader.Open(WriteCho(folder)))
            {
                // Besides the tasks, the reader restores the none option, the demographics, and
                // the response time of 4 set by Task, and then reports the end after the single
                // respondent.
                Assert.True(reader.ReadNextRespondent(out CBCRespondent respondent));
                Assert.Equal(ChoiceTaskNoneOption.Present, reader.NoneOption);
                Assert.Equal(new[] { 1, 2.5 }, respondent.Demographics);
                AssertSameTasks(Respondent(), respondent);
                Assert.Equal(4, respondent.Tasks[1].ResponseTime);
                Assert.False(reader.ReadNextRespondent(out respondent));
            }
        }

        [Theory]
        [InlineData("1 1 2\n1 2 3\n", false)]
        [InlineData("1 1 2\n1 2 3\n1 3 1\n", true)]
        public void B33_ConstraintFileIsReadAndCheckedForCircularLogic(string lines, bool circular)
        {
            using (var folder = new TempFolder())
            {
                // One constraint is read per line. In the three-line case, the extra row 1 3 1
                // closes the sequence 1 2, 2 3, 3 1 into a loop.
                var info = new ConstraintInfo { Enabled = true, Constraints = LegacyConstraintFileReader.Read(folder.File("c.con", lines)).Constraints };
                var model = AttributeModel.Create(new[] { 3 }, new[] { "Brand" });

                Assert.Equal(lines.Count(c => c == '\n'), info.ConstraintCount);
                var errors = info.QueryErrors(model).ToList();
                // The circular-logic error names Brand, the model's only attribute, with three
                // levels.
                Assert.Equal(circular, errors.Any(e => e.Message.StartsWith("The constraints contain circular logic involving attribute 'Brand'")));
                // Removing the last constraint clears the loop in the circular case and leaves the
                // other case error-free. Either way the info is marked dirty.
                info.RemoveConstraint(info.ConstraintCount - 1);
                Assert.Empty(info.QueryErrors(model));
                Assert.True(info.IsDirty);
            }
        }
    }
}
