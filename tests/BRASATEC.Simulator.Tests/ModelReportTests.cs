using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.IO;
using BRASATEC.Windows.Simulation.Conjoint;
using ClosedXML.Excel;
using Xunit;
using SimulationMethod = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SimulationMethod;

namespace BRASATEC.Simulator.Tests
{
    /// <summary>
    /// The report files the program writes: the spreadsheet simulator (.xlsx) and the PowerPoint
    /// report (.pptx), each read back from the file.
    /// </summary>
    public class ModelReportTests
    {
        [Fact]
        public void P22_SpreadsheetSimulatorHoldsTheRunAndItsShareFormulas()
        {
            using (var folder = new TempFolder())
            {
                var demographics = CSVDemographicProvider.Open(folder.File("demo.csv", ProjectDataTests.Csv), CultureInfo.InvariantCulture);
                var project = HbuProjectCreator.Create(folder.File("run.hbu", ProjectDataTests.Hbu), null, demographics);
                var file = folder.File("simulator.xlsx");
                ExcelSimulator.Create(file, project, "run", "run", SimulationMethod.ShareOfPreference, 2, new List<string> { "Gender" }, "Income", true, null);

                using (var book = new XLWorkbook(file))
                {
                    var utilities = book.Worksheet("Utilities");
                    var simulator = book.Worksheet("Simulator");
                    // ID, weight, segment, three brand levels, one price coefficient, none.
                    Assert.Equal(new[] { "Respondent ID", "Income", "Gender", "Attribute1: Brand A" }, Enumerable.Range(1, 4).Select(c => utilities.Cell(1, c).GetString()));
                    Assert.Equal(new[] { "Attribute2", "None", "Utility 1" }, Enumerable.Range(7, 3).Select(c => utilities.Cell(1, c).GetString()));
                    Assert.Equal(new object[] { "101", 1.5, "M", 0.5, -1.5, 0.75 }, new[] { 1, 2, 3, 4, 7, 8 }.Select(c => utilities.Cell(2, c).Value.IsNumber ? (object)utilities.Cell(2, c).GetDouble() : utilities.Cell(2, c).GetString()));

                    // A product's utility for a respondent: its brand level's utility plus the
                    // price coefficient times the value of its price level.
                    Assert.Equal("IF(ISNUMBER(Simulator!$B$5),INDEX(D2:F2,Simulator!$B$5)+G2*CHOOSE(Simulator!$C$5,1,2),\"\")", utilities.Cell(2, 9).FormulaA1);
                    Assert.StartsWith("IFERROR(SUMPRODUCT(Utilities!$B$2:Utilities!$B$3,Utilities!$K$2:Utilities!$K$3)/SUM(", simulator.Cell(5, 4).FormulaA1);
                    Assert.Equal("Share of Preference", simulator.Cell(1, 2).GetString());
                }
            }
        }
    }
}
