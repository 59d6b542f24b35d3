/*
 * Builds the "Results Summary" tab of a simulator report for the whole sample, always reading
 * results under the "Total" segment key of this.SimulationResult. The tab is filled top to bottom,
 * and the layout comes only from call order: consecutive Write calls make up a row and LineFeed
 * ends it. The sections appear in this order: any warnings, a title, respondent statistics for
 * individual-level utilities, the main results table, optional netted share tables, and a product
 * specification grid. That grid shows each scenario option's attribute values. Moving or dropping
 * a Write shifts every later cell in its row.
 */
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Linq;
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    partial class ScenarioViewModel : ViewModelBase
    {
        #region Private Methods

        /// <summary>
        /// Writes the unsegmented results summary tab.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="scenario">The scenario.</param>
        /// <param name="attinfo">The attribute information.</param>
        /// <param name="utilityprovider">The utility provider.</param>
        /// <param name="objective">The objective function.</param>
        private void UnsegmentedSummaryTab(ISimulatorReportGrid report,
                                           ConjointScenario scenario,
                                           IAttributeInfo attinfo,
                                           BRASATEC.Analysis.IUtilityDataProvider utilityprovider,
                                           ObjectiveFunction objective)
        {
            // Computed once from the objective and simulation method and then reused for every
            // numeric cell (value, error and both CI bounds) in the main and netted tables. Text
            // labels and "N/A" cells use SimulatorGridCellStyles.Normal instead.
            var style = objective.ToCellStyle(scenario.Settings.SimulationMethod);
            // The tab is created before any write, so all of the output below goes into this tab.
            report.AddTab("Results Summary");
            // The null test must come first, because Enumerable.Count throws on a null source.
            // With an empty collection, nothing is written, not even the blank separator row.
            if (this.SimulationResult.Warnings != null && this.SimulationResult.Warnings.Count() > 0)
            {
                foreach (String warning in this.SimulationResult.Warnings)
                {
                    // Each warning takes its own row and is drawn in dark red. The null passed
                    // before the colour is the same argument to which the title later passes 24.
                    report.Write(warning, BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Normal,
                                 BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, System.Windows.Media.Colors.DarkRed);
                    report.LineFeed(1);
                }
                // One extra row feed after the last warning leaves a blank row between the
                // warnings and the title.
                report.LineFeed(1);
            }
            report.Write("Simulation Results", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold,
                                 BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 24, null);
            // Respondent count, weighted total and effective sample size are written only for
            // individual-level utilities. Other utility types go straight to the results table,
            // leaving the space after the title empty.
            if (utilityprovider.UtilityType == UtilityType.Individual)
            {
                report.LineFeed(1);
                report.Write("Respondent Count", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                             BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                // SegmentCounts["Total"] is read here only for individual utilities. However, the
                // row loops below read the same key for every utility type, so the result must
                // contain "Total" whatever the utility type is.
                report.Write(this.SimulationResult.SegmentCounts["Total"], BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal,
                             BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                // The weighted total and effective sample size are added only when respondent
                // weights are in use. Each goes on its own row, labelled as a header cell beside
                // its value.
                if (this.SimulationResult.UsingRespondentWeights)
                {
                    report.LineFeed(1);
                    report.Write("Weighted Respondent Total", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal,
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.Write(this.SimulationResult.SegmentWeights["Total"], BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal,
                                 BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                    report.LineFeed(1);
                    report.Write("Effective Sample Size", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal,
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.Write(this.SimulationResult.SegmentESS["Total"], BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal,
                                 BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                }
            }
            // Two row feeds end the last statistics row (or the title row) and leave one blank row
            // before the table header.
            report.LineFeed(2);
            // The header row has five columns: Label, the objective's title, Std Error, Lower 95%
            // CI and Upper 95% CI. Every data row below writes exactly five cells so that the
            // columns line up: a label, a value, and either three numbers or three "N/A".
            report.Write("Label", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold, 
                         BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, 
                         SimulatorGridCellStyles.Normal);
            report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod, true), BRASATEC.Analysis.ReportGridAlignment.Left,
                         BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | 
                         BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
            report.Write("Std Error", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold, 
                         BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, 
                         SimulatorGridCellStyles.Normal);
            report.Write("Lower 95% CI", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold, 
                         BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, 
                         SimulatorGridCellStyles.Normal);
            report.Write("Upper 95% CI", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold, 
                         BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, 
                         SimulatorGridCellStyles.Normal);
            report.LineFeed(1);
            // The labels and results are indexed in parallel by the same i. mainresult therefore
            // needs at least mainlabels.Length entries, or the indexing throws.
            String[] mainlabels = this.SimulationResult.MainReportLabels.AsArray();
            ValueErrorPair[] mainresult = this.SimulationResult.GetSimulationResultsBySegment("Total", objective);
            for (int i = 0; i < mainlabels.Length; i++)
            {
                // Under share, the row
                // whose label equals NoneLabel is skipped. Skipping only the write calls keeps i
                // aligned, so mainlabels[i] and mainresult[i] must still refer to the same product
                // in the same order.
                if (objective.IsOneOf(new ObjectiveFunction[] { ObjectiveFunction.Share }) && mainlabels[i] == this.SimulationResult.NoneLabel)
                    continue;
                report.Write(mainlabels[i], BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                             BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                report.Write(mainresult[i].Value, BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                             BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, style);
                // Error and CI cells are shown only when the "Total" segment counts more than one
                // respondent and the row's Error is not exactly double.Epsilon. For example, a
                // count of 1 sends every row to "N/A" even if Error holds a computed number. A
                // count of 250 with an Error of 0.8 writes that 0.8 and both bounds.
                if (this.SimulationResult.SegmentCounts["Total"] > 1 && mainresult[i].Error != double.Epsilon)
                {
                    // All three numbers use the objective-derived style, so they format the same
                    // way as the value beside them.
                    report.Write(mainresult[i].Error, BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, style);
                    report.Write(mainresult[i].LowerCI, BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, style);
                    report.Write(mainresult[i].UpperCI, BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, style);
                }
                else
                {
                    // The three "N/A" cells fill the Std Error and both CI columns so the row
                    // keeps its five cells. They use the Normal style, not the numeric style.
                    report.Write("N/A", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.Write("N/A", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.Write("N/A", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                }
                // Ends the data row. The skipped None row writes nothing and feeds no line, so it
                // leaves no gap.
                report.LineFeed(1);
            }
            // Two row feeds leave a blank row after the main table, before either the netted
            // blocks or the product specifications.
            report.LineFeed(2);
            // The netted share blocks are written only when at least one netted variable is
            // defined and the method is not FirstChoice. Under that method the section is left out
            // entirely, with no placeholder.
            if (scenario.Settings.NettedShareVariables.Count > 0 && 
                scenario.Settings.SimulationMethod != SimulationMethod.FirstChoice)
            {
                // Labels come from the simulation result but key the lookup in the scenario
                // settings. Every label in NettedShareLabels must therefore also be present in
                // NettedShareVariables.
                foreach (String netlabel in this.SimulationResult.NettedShareLabels)
                {
                    String[] netcollection = scenario.Settings.NettedShareVariables[netlabel];
                    // This call passes the netted variable names, and the rows below index
                    // netresult by the same i as netcollection. The result must hold one entry per
                    // name, in the same order.
                    ValueErrorPair[] netresult = this.SimulationResult.GetSimulationResultsBySegment("Total", objective, netcollection);
                    // Each netted block starts with a title row that carries the netted label. It
                    // is followed by the same five-column header used by the main table.
                    report.Write("Netted Share: " + netlabel, BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold,
                                 BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | 
                                 BRASATEC.Analysis.ReportGridCellStyles.TitleCell, SimulatorGridCellStyles.Normal);
                    report.LineFeed(1);
                    report.Write("Label", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold,
                                 BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod, true),
                                 BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold,
                                 BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.Write("Std Error", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold,
                                 BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.Write("Lower 95% CI", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold,
                                 BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.Write("Upper 95% CI", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold,
                                 BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | 
                                 BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                    report.LineFeed(1);
                    // Rows are named from netcollection rather than from result labels. Unlike the
                    // main table, no None row is skipped here.
                    for (int i = 0; i < netcollection.Length; i++)
                    {
                        report.Write(netcollection[i], BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal,
                                     BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                        report.Write(netresult[i].Value, BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                     BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, style);
                        // Uses the same rule as the main table. If the "Total" count is 1 or less,
                        // or Error equals double.Epsilon, the row shows "N/A" in all three
                        // statistic columns.
                        if (this.SimulationResult.SegmentCounts["Total"] > 1 && netresult[i].Error != double.Epsilon)
                        {
                            report.Write(netresult[i].Error, BRASATEC.Analysis.ReportGridAlignment.Center, 
                                BRASATEC.Analysis.ReportGridFontStyle.Normal, BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, style);
                            report.Write(netresult[i].LowerCI, BRASATEC.Analysis.ReportGridAlignment.Center, 
                                BRASATEC.Analysis.ReportGridFontStyle.Normal, BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, style);
                            report.Write(netresult[i].UpperCI, BRASATEC.Analysis.ReportGridAlignment.Center, 
                                BRASATEC.Analysis.ReportGridFontStyle.Normal, BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, style);
                        }
                        else
                        {
                            report.Write("N/A", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                            report.Write("N/A", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                            report.Write("N/A", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                                BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                        }
                        report.LineFeed(1);
                    }
                    // Leaves a blank row between consecutive netted blocks. The feed after the
                    // loop then adds one more before the product specifications.
                    report.LineFeed(1);
                }
                report.LineFeed(1);
            }
            // The product specification section is written in every case, whether or not any
            // netted blocks were written above.
            report.Write("Product Specifications", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold, 
                         BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | BRASATEC.Analysis.ReportGridCellStyles.TitleCell, 
                         SimulatorGridCellStyles.Normal);
            // Two row feeds leave a blank row between the section title and its header row.
            report.LineFeed(2);
            report.Write("Label", BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold, 
                         BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, 
                         SimulatorGridCellStyles.Normal);
            // The header is Label plus one column per attribute, in index order from 0 to
            // AttributeCount - 1. With 4 attributes, the header has 5 cells.
            for (int i = 0; i < attinfo.AttributeCount; i++)
            {
                report.Write(attinfo.GetAttributeLabel(i), BRASATEC.Analysis.ReportGridAlignment.Left, BRASATEC.Analysis.ReportGridFontStyle.Bold,
                             BRASATEC.Analysis.ReportGridCellStyles.CellBottomBorder | BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, 
                             SimulatorGridCellStyles.Normal);
            }
            report.LineFeed(1);
            // Writes one row per scenario option, in the order of scenario.Options. The option's
            // label goes in the first column.
            foreach (ScenarioOption option in scenario.Options)
            {
                report.Write(option.Label, BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Normal, 
                             BRASATEC.Analysis.ReportGridCellStyles.HeaderCell, SimulatorGridCellStyles.Normal);
                for (int i = 0; i < attinfo.AttributeCount; i++)
                {
                    // option[i] uses the same attribute index as the header loop. Because of this,
                    // the value in column i + 1 sits under GetAttributeLabel(i). It is written
                    // through the single-argument Write overload, without the alignment and style
                    // arguments used elsewhere.
                    report.Write(option[i]);
                }
                // Ends the option's row. After the last option the tab ends with no trailing blank
                // row.
                report.LineFeed(1);
            }
        }
        #endregion
    }
}
