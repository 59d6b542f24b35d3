/*
 * Turns the simulation results held in SimulationResult into a two-tab report grid. Only the
 * "Total" segment is read. The first tab shows warnings in dark red, then a grid of values by
 * label and objective, a matching grid of standard errors, and a table of each scenario option's
 * attribute levels. The second tab has one section per objective with value, standard error and
 * both 95% CI bounds per label, followed by any netted share sub-tables. The layout comes only
 * from the order of Write and LineFeed calls, so moving a call shifts every cell after it on that
 * row.
 */
#region Using Directives

using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Linq;
using System.Windows.Media;

#endregion

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ScenarioViewModel : ViewModelBase
    {
        /// <summary>
        /// Each entry of objectives becomes one column in both summary grids and one section on the
        /// details tab. Labels, results and cell formats all come from SimulationResult and
        /// scenario.Settings.SimulationMethod.
        /// </summary>
        private void UnsegmentedSummaryMultiObjectiveTab(ISimulatorReportGrid report, ConjointScenario scenario,
            IAttributeInfo attinfo, IUtilityDataProvider utilityprovider, ObjectiveFunction[] objectives)
        {
            // The labels are put into an array once so that both summary grids and the details tab
            // use the same row order; the details loop reads metricResult by this same index i.
            var labels = SimulationResult.MainReportLabels.AsArray();

            report.AddTab("Results Summary");

            #region Warnings

            // Each warning gets its own merged row, and one extra blank row follows the block.
            // When there are no warnings, or Warnings is null, nothing is written and the title
            // moves up.
            if (SimulationResult.Warnings != null && SimulationResult.Warnings.Count() > 0)
            {
                foreach (var warning in SimulationResult.Warnings)
                {
                    report.Write(warning, ReportGridAlignment.Invariant, ReportGridFontStyle.Normal, ReportGridCellStyles.HorizontalMerge, SimulatorGridCellStyles.Normal, null, Colors.DarkRed);
                    report.LineFeed(1);
                }

                report.LineFeed(1);
            }

            #endregion

            report.Write("Simulation Results", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 24);
            report.LineFeed(2);

            #region Simulation Results

            // The blank first cell shifts the "Metric" header one column to the right, over the
            // objective columns rather than the Label column. The header is passed the objective
            // count, which matches the number of metric columns below it.
            report.Write();  // empty at G1 cell

            // Metric header
            report.Write("Metric", ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, null, objectives.Count());
            report.LineFeed();

            // "Label"
            report.Write("Label", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);

            foreach (var objective in objectives)
            {
                // Name of the metric
                report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod, true), ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
            }
            report.LineFeed();

            // Each row holds the label followed by one cell per objective. ContainsResult guards
            // the Results["Total", label][objective] lookup and writes N/A when there is no
            // result, so every row keeps the same width. For example, with three objectives and no
            // result for the second, the row reads label, value, N/A, value.
            for (var i = 0; i < labels.Length; ++i)
            {
                var label = labels[i];

                // Label
                report.Write(label, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);

                foreach (var objective in objectives)
                {
                    if (SimulationResult.ContainsResult(objective, "Total", label))
                    {
                        report.Write(SimulationResult.Results["Total", label][objective].Value,
                            ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, objective.ToCellStyle(scenario.Settings.SimulationMethod));
                    }
                    else
                    {
                        report.Write("N/A", ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);
                    }
                }
                report.LineFeed();
            }

            report.LineFeed(2);
            
            // The second grid repeats the layout of the first exactly but shows Error instead of
            // Value, so the two grids line up cell for cell.
            report.Write();  // empty at G1 cell

            // Standard Error header
            report.Write("Standard Errors", ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, null, objectives.Count());
            report.LineFeed();

            // "Label"
            report.Write("Label", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);

            foreach (var objective in objectives)
            {
                // Name of the metric
                report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod, true), ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
            }
            report.LineFeed();

            for (var i = 0; i < labels.Length; ++i)
            {
                var label = labels[i];

                // Label
                report.Write(label, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);

                foreach (var objective in objectives)
                {
                    if (SimulationResult.ContainsResult(objective, "Total", label))
                    {
                        // The error uses the objective's own cell style, so it is formatted the
                        // same way as the value it belongs to.
                        report.Write(SimulationResult.Results["Total", label][objective].Error,
                            ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, objective.ToCellStyle(scenario.Settings.SimulationMethod));
                    }
                    else
                    {
                        report.Write("N/A", ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);
                    }
                }
                report.LineFeed();
            }

            #endregion

            #region Scenario Product Table
            // The product table has one header column per attribute index from 0 to AttributeCount
            // - 1 and one row per scenario option. With no options, only the header row is
            // written.
            report.LineFeed(2);

            report.Write("Product Specifications", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.HorizontalMerge);

            report.LineFeed(2);

            // Scenario Product Table column header
            report.Write("Label", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);

            for (int i = 0; i < attinfo.AttributeCount; ++i)
            {
                report.Write(attinfo.GetAttributeLabel(i), ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
            }

            report.LineFeed();

            // Scenario Product Table options values
            foreach (var option in scenario.Options)
            {
                report.Write(option.Label, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);

                for (int i = 0; i < attinfo.AttributeCount; ++i)
                {
                    // option[i] is read by the same attribute index as the header, so column i
                    // always matches attribute i. These cells use Write's default styling, with no
                    // border or format.
                    report.Write(option[i]);
                }

                report.LineFeed();
            }
            #endregion

            #region Per Metric Breakdown

            // Everything written from here on forms the details tab. It holds one block per
            // objective, in the order of the objectives array.
            report.AddTab("Details by Metric");

            // Write a Section for each metric
            foreach (var objective in objectives)
            {
                // The cell style is computed once per objective and reused for every value, error
                // and CI cell in this objective's tables.
                var typeformat = objective.ToCellStyle(scenario.Settings.SimulationMethod);

                // The results come back by position and are indexed with the same i as labels, so
                // they must follow the order of MainReportLabels.
                var metricResult = SimulationResult.GetSimulationResultsBySegment("Total", objective);
                
                // Metric Name Header
                report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod, true), ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.HorizontalMerge);

                report.LineFeed(2);

                report.Write("Label", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
                report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod, true), ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
                report.Write("Std Error", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
                report.Write("Lower 95% CI", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
                report.Write("Upper 95% CI", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);

                report.LineFeed();

                // Metric Writing for each Label
                for (var i = 0; i < labels.Length; ++i)
                {
                    // Share objectives leave out the NoneLabel row. Because the loop uses continue
                    // on the shared index i rather than a separate counter, the rows after it
                    // still pair with the correct metricResult entries.
                    if (objective.IsOneOf(ObjectiveFunction.Share)
                        && labels[i] == SimulationResult.NoneLabel)
                    {
                        continue;
                    }

                    report.Write(labels[i], ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);

                    report.Write(metricResult[i].Value, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);

                    // The error and CI bounds are shown only when the Total segment count is above
                    // 1 and the error is not exactly double.Epsilon. For example, a Total count of
                    // 1 produces N/A in all three columns for every label, whatever the stored
                    // values are.
                    if (SimulationResult.SegmentCounts["Total"] > 1 && metricResult[i].Error != double.Epsilon)
                    {
                        report.Write(metricResult[i].Error, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);

                        report.Write(metricResult[i].LowerCI, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);

                        report.Write(metricResult[i].UpperCI, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);
                    }
                    else
                    {
                        // Writing three N/A cells keeps every row five cells wide, matching the
                        // header.
                        report.Write("N/A", ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);

                        report.Write("N/A", ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);

                        report.Write("N/A", ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);
                    }

                    report.LineFeed();
                }

                report.LineFeed(2);

                // Repeat for Each Netted Share Variable
                if (scenario.Settings.NettedShareVariables.Count > 0 &&
                    scenario.Settings.SimulationMethod != SimulationMethod.ShareOfPreference)
                {
                    foreach (var nettedShareLabel in SimulationResult.NettedShareLabels)
                    {
                        // Each netted share label from SimulationResult is used as a key into the
                        // settings' NettedShareVariables, which supplies the row labels for that
                        // sub-table.
                        var nsLabels = scenario.Settings.NettedShareVariables[nettedShareLabel];

                        // These results are also indexed by position, matching nsLabels through
                        // the same i.
                        var nsResults = SimulationResult.GetSimulationResultsBySegment("Total", objective, nsLabels);

                        report.Write($"Netted Share: {nettedShareLabel}", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.HorizontalMerge);

                        report.LineFeed();

                        report.Write("Label", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
                        report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod, true), ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
                        report.Write("Std Error", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
                        report.Write("Lower 95% CI", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);
                        report.Write("Upper 95% CI", ReportGridAlignment.Invariant, ReportGridFontStyle.Bold, ReportGridCellStyles.Header | ReportGridCellStyles.Border);

                        report.LineFeed();

                        // Unlike the main table, these rows are not filtered for Share or
                        // NoneLabel, so every entry in nsLabels gets a row.
                        for (var i = 0; i < nsLabels.Length; ++i)
                        {
                            report.Write(nsLabels[i], ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);

                            report.Write(nsResults[i].Value, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);

                            // The same rule as the main table applies: the error and CI bounds
                            // need a Total segment count above 1 and an error other than
                            // double.Epsilon, and otherwise N/A is written.
                            if (SimulationResult.SegmentCounts["Total"] > 1 && nsResults[i].Error != double.Epsilon)
                            {
                                report.Write(nsResults[i].Error, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);

                                report.Write(nsResults[i].LowerCI, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);

                                report.Write(nsResults[i].UpperCI, ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, typeformat);
                            }
                            else
                            {
                                // These N/A cells are written without typeformat, unlike the
                                // matching N/A cells in the main table.
                                report.Write("N/A", ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);

                                report.Write("N/A", ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);

                                report.Write("N/A", ReportGridAlignment.Stretch, ReportGridFontStyle.Normal, ReportGridCellStyles.Border);
                            }

                            report.LineFeed();
                        }

                        // A single blank row separates consecutive netted share sub-tables.
                        report.LineFeed();
                    }
                    // One more blank row follows the last netted share table, before the next
                    // objective's section begins.
                    report.LineFeed();
                }
            }
            #endregion
        }
    }
}
