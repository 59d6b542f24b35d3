/*
 * Writes each report the program produces into a temporary folder and reads the file back with a
 * different library from the one that wrote it: ClosedXML for the xlsx simulator, NPOI for the
 * 97-2003 workbook and the Open XML SDK for the pptx. The spreadsheet check goes through
 * ExcelSimulator.Create end to end. The other two assemble their content by hand, then pass it to
 * the program's own saving code or slide builders. Slide and Build reach the PowerPoint
 * generator's non-public static methods by reflection.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data.IO;
using BRASATEC.Windows.Simulation.Conjoint;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using NPOI.HSSF.UserModel;
using Spire.Presentation;
using Synetors.Documents.Excel;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using ObjectiveFunction = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ObjectiveFunction;
using ScenarioOption = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ScenarioOption;
using SimulationMethod = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SimulationMethod;

namespace BRASATEC.Simulator.Tests
{
    /// <summary>
    /// The report files the program writes: the spreadsheet simulator (.xlsx), a scenario's
    /// results report (.xls) and the PowerPoint report (.pptx), each read back from the file.
    /// </summary>
    public class ModelReportTests
    {
        [Fact]
        public void P22_SpreadsheetSimulatorHoldsTheRunAndItsShareFormulas()
        {
            using (var folder = new TempFolder())
            {
                // folder.File with text writes an input file and returns its path; the CSV and
                // utility text are the same ones ProjectDataTests uses.
                var demographics = CSVDemographicProvider.Open(folder.File("demo.csv", ProjectDataTests.Csv), CultureInfo.InvariantCulture);
                var project = HbuProjectCreator.Create(folder.File("run.hbu", ProjectDataTests.Hbu), null, demographics);
                var file = folder.File("simulator.xlsx");
                // Gender goes in as the segment list and Income as the weight, which is why the
                // Utilities sheet puts Income in column 2 and Gender in column 3.
                ExcelSimulator.Create(file, project, "run", "run", SimulationMethod.ShareOfPreference, 2, new List<string> { "Gender" }, "Income", true, null);

                using (var book = new XLWorkbook(file))
                {
                    var utilities = book.Worksheet("Utilities");
                    var simulator = book.Worksheet("Simulator");
                    // ID, weight, segment, three brand levels, one price coefficient, none.
                    Assert.Equal(new[] { "Respondent ID", "Income", "Gender", "Attribute1: Brand A" }, Enumerable.Range(1, 4).Select(c => utilities.Cell(1, c).GetString()));
                    // Column 7 holds the single price coefficient under its attribute's bare name,
                    // column 8 the none utility, and column 9 starts the per-product utility
                    // columns.
                    Assert.Equal(new[] { "Attribute2", "None", "Utility 1" }, Enumerable.Range(7, 3).Select(c => utilities.Cell(1, c).GetString()));
                    // Row 2 is respondent 101. Each cell is read as a double if numeric and
                    // otherwise as text, so the check also proves the ID is stored as text.
                    Assert.Equal(new object[] { "101", 1.5, "M", 0.5, -1.5, 0.75 }, new[] { 1, 2, 3, 4, 7, 8 }.Select(c => utilities.Cell(2, c).Value.IsNumber ? (object)utilities.Cell(2, c).GetDouble() : utilities.Cell(2, c).GetString()));

                    // A product's utility for a respondent: its brand level's utility plus the
                    // price coefficient times the value of its price level.
                    Assert.Equal("IF(ISNUMBER(Simulator!$B$5),INDEX(D2:F2,Simulator!$B$5)+G2*CHOOSE(Simulator!$C$5,1,2),\"\")", utilities.Cell(2, 9).FormulaA1);
                    // Only the start is checked: a SUMPRODUCT of the Income weights in B2:B3 with
                    // column K of the same two rows, divided by a SUM, inside IFERROR.
                    Assert.StartsWith("IFERROR(SUMPRODUCT(Utilities!$B$2:Utilities!$B$3,Utilities!$K$2:Utilities!$K$3)/SUM(", simulator.Cell(5, 4).FormulaA1);
                    Assert.Equal("Share of Preference", simulator.Cell(1, 2).GetString());
                }
            }
        }

        /// <summary>
        /// A simulated scenario's results workbook, saved in the 97-2003 format through
        /// ScenarioViewModel.SaveExcelReport as the save dialog does for a name ending in .xls.
        /// SynetorsReportGridData, which fills the workbook in the program, does not load under
        /// Mono (its interface's Write names WPF's Color), so the share table is written here with
        /// the formats it gives one: a bold header with a bottom border, shares in the workbook
        /// culture's "#0.0 %", a merged title.
        /// </summary>
        [Fact]
        public void P19_ScenarioResultsWorkbookIsSavedAsXls()
        {
            using (var folder = new TempFolder())
            {
                var exercise = HbuProjectCreator.Create(folder.File("run.hbu", ProjectDataTests.Hbu));
                // Variables give each product's brand by level label and its price as a number, in
                // attribute order.
                var scenario = new ConjointScenario { Label = "S", Options = new[]
                {
                    new ScenarioOption { Label = "P1", Variables = new[] { "Brand A", "1" } },
                    new ScenarioOption { Label = "P2", Variables = new[] { "Brand B", "2" } }
                } };
                SimulationResult result;
                // The run is disposed as soon as the simulation returns; the result is read after
                // that.
                using (var run = exercise.UtilityManager.GetRun(0))
                    result = new ScenarioAnalysis().Run(scenario, run, 1, exercise, new DefaultSegmentProvider(), new DefaultRespondentWeightingProvider(), CultureInfo.InvariantCulture, null, null);
                var labels = result.MainReportLabels.ToArray();
                // The first segment label is the whole sample, so these are the shares of all
                // respondents, in the order of labels.
                var shares = result.GetSimulationObjectivesBySegment(result.SegmentLabels.First());

                // The culture is German, where the comma is the decimal separator, so the share
                // format below is written with a comma.
                var workbook = new Workbook { Culture = new CultureInfo("de-DE") };
                var sheet = workbook.Worksheets.Add("Results Summary");
                sheet.Rows[0].Cells[0].Value = "Simulation Results";
                sheet.MergedCellsRegions.Add(0, 0, 0, 1);
                foreach (var (text, column) in new[] { ("Label", 0), ("Share of Preference", 1) })
                {
                    var header = sheet.Rows[1].Cells[column];
                    header.Value = text;
                    header.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
                    header.CellFormat.BottomBorderStyle = CellBorderLineStyle.Thin;
                }
                for (int i = 0; i < labels.Length; i++)
                {
                    sheet.Rows[i + 2].Cells[0].Value = labels[i];
                    sheet.Rows[i + 2].Cells[1].Value = shares[i];
                    // Written as "#0,0 %" in the German culture, the format is expected in the
                    // file as "#0.0 %", its invariant form.
                    sheet.Rows[i + 2].Cells[1].CellFormat.FormatString = "#0,0 %";
                }
                // Created without running its constructor, so every field but ResultsWorkbook
                // keeps its default; SaveExcelReport is called on this bare object.
                var vm = (ScenarioViewModel)FormatterServices.GetUninitializedObject(typeof(ScenarioViewModel));
                vm.ResultsWorkbook = workbook;
                var file = folder.File("report.xls");
                vm.SaveExcelReport(file, WorkbookFormat.Excel97To2003);

                using (var stream = File.OpenRead(file))
                {
                    var book = new HSSFWorkbook(stream);
                    var read = book.GetSheet("Results Summary");
                    Assert.Equal(new[] { "P1", "P2" }, labels);
                    Assert.Equal(labels, labels.Select((l, i) => read.GetRow(i + 2).GetCell(0).StringCellValue));
                    // Compared exactly: each double written to the file must read back unchanged.
                    Assert.Equal(shares, labels.Select((l, i) => read.GetRow(i + 2).GetCell(1).NumericCellValue));
                    Assert.Equal("#0.0 %", read.GetRow(2).GetCell(1).CellStyle.GetDataFormatString());
                    Assert.True(read.GetRow(1).GetCell(1).CellStyle.GetFont(book).IsBold);
                    Assert.Equal(NPOI.SS.UserModel.BorderStyle.Thin, read.GetRow(1).GetCell(0).CellStyle.BorderBottom);
                    Assert.Equal("A1:B1", read.GetMergedRegion(0).FormatAsString());
                }
            }
        }

        /// <summary>
        /// PowerPointReportGenerator.Create takes the settings view model, which does not load
        /// under Mono (a GridLength field), so its slides are built here by its own slide builders,
        /// as Create calls them for the attribute summary, the importances and a share table.
        /// </summary>
        [Fact]
        public void P20_PowerPointReportIsWrittenAsSlidesWithListChartAndTable()
        {
            using (var folder = new TempFolder())
            {
                var file = folder.File("report.pptx");
                var presentation = new Presentation();
                // Slides are 16:9; area is the content rectangle shared by the list, the chart and
                // the table.
                presentation.SlideSize.Type = SlideSizeType.Screen16x9;
                var area = new RectangleF(20, 100, 920, 400);
                // The static field firsttime is set to true by reflection before any builder runs.
                // Being static, the value persists for every later use of the generator in the
                // same process.
                typeof(PowerPointReportGenerator).GetField("firsttime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);

                var summary = Slide(presentation);
                // The summary slide gets a title text area above a numbered list; the same slide
                // object is passed to both builders.
                Build("AddTextArea", summary, "Attributes", new RectangleF(20, 20, 920, 80));
                Build("AddNumberedList", summary, new[] { "Brand", "Price" }, area);
                // The chart's series values are written to the XML rounded to two places: 54.1666
                // becomes "54.17" and 45.8333 becomes "45.83".
                Build("AddBarChart", Slide(presentation), new[] { "Total" }, new[] { "Brand", "Price" }, new double[,] { { 54.1666 }, { 45.8333 } }, 2, area);
                // A header row is followed by one row per label; the object cells are brand text
                // and a share, and 60.0 comes back as "60".
                Build("AddTable", Slide(presentation), new[] { "Label", "Brand", "Total" }, new[] { "P1", "P2" }, new object[,] { { "Brand A", 60.0 }, { "Brand B", 40.0 } }, 1, area);
                presentation.SaveToFile(file, FileFormat.Pptx2010);

                using (var pptx = PresentationDocument.Open(file, false))
                {
                    // The slide id list gives the slides in presentation order, and each id's
                    // relationship leads to its slide part.
                    var slides = pptx.PresentationPart.Presentation.SlideIdList.Elements<DocumentFormat.OpenXml.Presentation.SlideId>()
                        .Select(id => (SlidePart)pptx.PresentationPart.GetPartById(id.RelationshipId)).ToList();
                    Assert.Equal(3, slides.Count);
                    Assert.Equal(new[] { "Attributes", " Brand", " Price" }, slides[0].Slide.Descendants<A.Paragraph>().Select(p => p.InnerText));
                    var chart = slides[1].ChartParts.Single().ChartSpace;
                    Assert.Equal(new[] { "54.17", "45.83" }, chart.Descendants<C.Values>().Single().Descendants<C.NumericValue>().Select(v => v.Text));
                    Assert.Equal(new[] { "Brand", "Price" }, chart.Descendants<C.CategoryAxisData>().Single().Descendants<C.StringPoint>().Select(v => v.InnerText));
                    var rows = slides[2].Slide.Descendants<A.TableRow>().Select(r => r.Elements<A.TableCell>().Select(c => c.InnerText).ToArray()).ToList();
                    Assert.Equal(new[] { "Label", "Brand", "Total" }, rows[0]);
                    Assert.Equal(new[] { "P1", "Brand A", "60" }, rows[1]);
                }
            }
        }

        /// <summary>
        /// Wraps the non-public AddNewSlide builder, which returns the new slide as an object.
        /// </summary>
        private static ISlide Slide(Presentation presentation) => (ISlide)Build("AddNewSlide", presentation);

        /// <summary>
        /// Looks up a non-public static method by name and invokes it with no target. A missing
        /// name makes GetMethod return null and the call fail with NullReferenceException. An
        /// overloaded name makes GetMethod throw AmbiguousMatchException. An exception inside the
        /// builder arrives wrapped in TargetInvocationException.
        /// </summary>
        private static object Build(string name, params object[] arguments) =>
            typeof(PowerPointReportGenerator).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);
    }
}
