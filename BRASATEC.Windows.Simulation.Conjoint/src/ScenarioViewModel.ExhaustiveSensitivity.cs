/*
 * Builds report tabs from the current SimulationResult: the exhaustive-results tab and a
 * dispatcher for search reports. The tab holds any warnings, then a respondent-size summary for
 * individual-level utilities, then one table for each sensitivity run and each objective. Each
 * table row is an option's result, its standard error and its attribute levels, and levels changed
 * by the run are highlighted. Cells are placed only by the order of report.Write calls, and
 * LineFeed ends a row, so reordering writes shifts columns. A single-segment layout and a
 * multi-segment layout differ: the multi-segment one repeats a value/error column pair for each
 * segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ScenarioViewModel : ViewModelBase
    {
        /// <summary>
        /// Writes the whole "Exhaustive Results" tab into report. It reads SimulationResult for
        /// segments, weights, run info and result values, and scenario for option definitions and
        /// settings. objectives sets how many tables each sensitivity run gets: one per objective,
        /// so 3 runs and 2 objectives give 6 tables. It ends by hiding the graph panel, since this
        /// tab is only a grid.
        /// </summary>
        private void ExhaustiveSensitivity(ISimulatorReportGrid report,
            ConjointScenario scenario, IAttributeInfo attinfo,
            ObjectiveFunction[] objectives, IUtilityDataProvider utilityprovider)
        {
            // Multi-segment layout is chosen from the raw label count, before the empty "Other"
            // segment is dropped below.
            bool multiseg = SimulationResult.SegmentLabels.Count() > 1;
            var segments = SimulationResult.SegmentLabels.ToArray();
            // An "Other" segment with zero respondents is dropped so it gets no column in the size
            // summary or in the result tables.
            if (segments.Contains("Other") && SimulationResult.SegmentCounts["Other"] == 0)
            {
                segments = segments.Where(l => l != "Other").ToArray();
            }
            // && binds tighter than ||, so this is true when a weighting variable other than
            // "None" is named, or when the result itself reports respondent weights. The "None"
            // check ignores case, so "none" counts as no variable and only UsingRespondentWeights
            // can then make this true.
            var usingWeights = !string.IsNullOrEmpty(scenario.Settings.WeightingVariable) &&
                               string.Compare(scenario.Settings.WeightingVariable, "None", true) != 0 ||
                               SimulationResult.UsingRespondentWeights;
            // Text colour for rows whose attribute levels a sensitivity run changed; prohibited
            // rows use red instead.
            Color sscolor = Color.FromArgb(255, 79, 129, 189);
            // Copied into a list so the netted-row loops below can run unchanged when no netted
            // labels exist, which only leaves the list empty.
            var nettedLabels = new List<string>();
            if (SimulationResult.NettedShareLabels != null)
            {
                nettedLabels.AddRange(SimulationResult.NettedShareLabels);
            }
            report.AddTab("Exhaustive Results");

            // Each warning goes on its own wrapped dark-red row, and an extra blank row separates
            // the warnings from the title.
            if (SimulationResult.Warnings != null && SimulationResult.Warnings.Count() > 0)
            {
                foreach (var warn in SimulationResult.Warnings)
                {
                    report.Write(warn, ReportGridAlignment.Left, ReportGridFontStyle.Normal,
                        ReportGridCellStyles.Wrap, SimulatorGridCellStyles.Normal, null, Colors.DarkRed, null, false);
                    report.LineFeed(1);
                }
                report.LineFeed(1);
            }
            
            report.Write("Simulation Results", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.None, 
                SimulatorGridCellStyles.Normal, 24, null, null, false);
            
            // Respondent counts, weighted totals and effective sample sizes are only shown for
            // individual-level utilities.
            if (utilityprovider.UtilityType == UtilityType.Individual)
            {
                report.LineFeed(2);
                if (!multiseg)
                {
                    // Single segment: each statistic is a label cell followed by one value cell
                    // taken from the "Total" entry.
                    report.Write("Respondent Count", ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                        ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, null, null, false);
                    report.Write(SimulationResult.SegmentCounts["Total"], ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                        ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, null, null, false);
                    // Weighted total and effective sample size rows appear only when weighting is
                    // active.
                    if (usingWeights)
                    {
                        report.LineFeed(1);
                        report.Write("Weighted Respondent Total", ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                            ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, null, null, false);
                        report.Write(SimulationResult.SegmentWeights["Total"], ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                            ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, null, null, false);

                        report.LineFeed(1);
                        report.Write("Effective Sample Size", ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                            ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, null, null, false);
                        report.Write(SimulationResult.SegmentESS["Total"], ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                            ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, null, null, false);
                    }
                    report.LineFeed(2);
                }
                else
                {

                    report.Write("Segment Sizes", ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.HeaderCell,
                        SimulatorGridCellStyles.Normal, null, null, segments.Length, false);
                    report.LineFeed(1);
                    // Empty cell under the row-label column, so each segment name sits above the
                    // counts written after "Respondent Count".
                    report.Write();
                    foreach (var seg in segments)
                    {
                        report.Write(seg, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                            SimulatorGridCellStyles.Normal, null, null, null, false);
                    }
                    report.LineFeed(1);
                    report.Write("Respondent Count", ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                        ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, null, null, false);

                    // One count cell per remaining segment, in the same order as the segment
                    // headers above.
                    foreach (var seg in segments)
                    {
                        report.Write(SimulationResult.SegmentCounts[seg], ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                            ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, null, null, false);
                    }
                    if (usingWeights)
                    {
                        report.LineFeed(1);
                        report.Write("Weighted Respondent Total", ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                            ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, null, null, false);
                        foreach (var seg in segments)
                        {
                            report.Write(SimulationResult.SegmentWeights[seg], ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                                ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, null, null, false);
                        }
                        report.LineFeed(1);
                        report.Write("Effective Sample Size", ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                            ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, null, null, false);
                        foreach (var seg in segments)
                        {
                            report.Write(SimulationResult.SegmentESS[seg], ReportGridAlignment.Right, ReportGridFontStyle.Normal,
                                ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, null, null, null, false);
                        }
                    }
                    report.LineFeed(3);
                }
            }
            // Outer loop over runs and inner loop over objectives. Each pair writes a table with
            // its own header rows.
            for (int n = 0; n < SimulationResult.SensitivityResultCount; n++)
            {
                var runInfo = SimulationResult.GetSensitivityRunInfo(n);
                foreach (var obj in objectives)
                {
                    var objectiveColTitle = obj.ToReportTitle(scenario.Settings.SimulationMethod, true);
                    // Re-read for each objective because the filtering below depends on the
                    // objective.
                    var mainreportlabels = SimulationResult.MainReportLabels.ToArray();
                    // Share and Volume keep the "None" row; every other objective drops it, so its
                    // tables have one row fewer.
                    switch (obj)
                    {
                        case ObjectiveFunction.Share:
                            break;
                        case ObjectiveFunction.Volume:
                            break;
                        default:
                            mainreportlabels = mainreportlabels.Where(t => t != "None").ToArray();
                            break;
                    }

                    var resultStyle = obj.ToCellStyle(scenario.Settings.SimulationMethod);

                    // opts holds the text or value shown in each option row and attribute column,
                    // and changed marks the cells this run altered. Both are indexed by the
                    // position in mainreportlabels.
                    var opts = CollectionExtensions.AllocateMatrix<object>(mainreportlabels.Length, attinfo.AttributeCount);
                    var changed = CollectionExtensions.AllocateMatrix<bool>(mainreportlabels.Length, attinfo.AttributeCount);
                    for (var i = 0; i < mainreportlabels.Length; i++)
                    {
                        // The None row has no attribute levels, so each attribute cell is blank.
                        if (mainreportlabels[i] == SimulationResult.NoneLabel)
                        {
                            for (var j = 0; j < attinfo.AttributeCount; j++)
                            {
                                opts[i][j] = "";
                            }
                        }
                        else if (scenario.Settings.NettedShareVariables.ContainsKey(mainreportlabels[i]))
                        {
                            // Netted share variables are not single options; their attribute cells
                            // show a "..." placeholder.
                            for (var j = 0; j < attinfo.AttributeCount; j++)
                            {
                                opts[i][j] = "...";
                            }
                        }
                        else
                        {
                           // Finds the option whose label matches by a case-sensitive compare.
                           // First throws InvalidOperationException if no option has this label.
                           var option = scenario.Options.Where(o => string.Compare(o.Label, mainreportlabels[i]) == 0).First();
                            // Attribute values for the option. A ranged attribute shows its
                            // default value, and any other attribute shows the option's own entry
                            // from its indexer.
                            var values = option.ToOptionValues(Exercise, SimulatorApp.AppSettings.CurrentCulture, false).ToList();
                            for (var j = 0; j < attinfo.AttributeCount; j++)
                            {
                                if (values[j].IsRange)
                                {
                                    opts[i][j] = values[j].Default.Value;
                                }
                                else
                                {
                                    opts[i][j] = option[j];
                                }
                            }
                        }
                    }
                    // The run's changes are applied after the base levels so they overwrite them.
                    // Ordering this before the fill above would lose them. ch.Option and
                    // ch.Variable are used directly as row and column indexes.
                    foreach (var ch in runInfo.OptionVariableValues)
                    {
                        opts[ch.Option][ch.Variable] = ch.Value;
                        changed[ch.Option][ch.Variable] = true;
                    }

                    // The red-highlight note is printed above the table only when this run marks
                    // prohibited rows.
                    if (runInfo.ProhibitedConcepts != null && runInfo.ProhibitedConcepts.Length > 0)
                    {
                        report.Write("* Prohibited combinations are highlighted in red", ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.HeaderCell | ReportGridCellStyles.Wrap, 
                            SimulatorGridCellStyles.Normal, null, Colors.Red, null, false);
                        report.LineFeed(1);
                    }
                    // Single-segment columns: Label, objective title, Standard Error, then one
                    // column per attribute.
                    if (!multiseg)
                    {
                        report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                            SimulatorGridCellStyles.Normal, null, null, null, false);
                        report.Write(objectiveColTitle, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                            SimulatorGridCellStyles.Normal, null, null, null, false);
                        report.Write("Standard Error", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                            SimulatorGridCellStyles.Normal, null, null, null, false);
                        for (int att = 0; att < attinfo.AttributeCount; att++)
                        {
                            report.Write(attinfo.GetAttributeLabel(att), ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                                SimulatorGridCellStyles.Normal, null, null, null, false);
                        }
                        report.LineFeed(1);
                        for (int row = 0; row < mainreportlabels.Length; row++)
                        {
                            // Colour precedence: red when the row index is listed as prohibited,
                            // otherwise the highlight colour when any attribute in the row
                            // changed, otherwise the default. The label and result cells are bold
                            // whenever the row has any change.
                            Color? textColor = null;
                            
                            if (runInfo.ProhibitedConcepts != null && runInfo.ProhibitedConcepts.Contains(row))
                            {
                                textColor = Colors.Red;
                            }
                            else if (changed[row].Any(x => x))
                            {
                                textColor = sscolor;
                            }

                            report.Write(mainreportlabels[row], ReportGridAlignment.Right, (changed[row].Any(x => x)) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, 
                                ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, textColor, null, false);
                            // Results is keyed by segment, run ID and option label, then by
                            // objective; the single-segment layout always reads the "Total"
                            // segment.
                            var valae = SimulationResult.Results[new[] { "Total",
                                runInfo.ID, mainreportlabels[row] }][obj];
                            report.Write(valae.Value, ReportGridAlignment.Right, (changed[row].Any(x => x)) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, 
                                ReportGridCellStyles.NumberFormat1, resultStyle,
                                null, textColor, null, false);
                            // The error is shown only when the total has more than one respondent
                            // and Error is not double.Epsilon. With SegmentCounts["Total"] == 1,
                            // or Error equal to double.Epsilon, the cell reads "N/A".
                            if (SimulationResult.SegmentCounts["Total"] > 1 && valae.Error != double.Epsilon)
                            {
                                report.Write(valae.Error, ReportGridAlignment.Right, (changed[row].Any(x => x)) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, 
                                    ReportGridCellStyles.NumberFormat1, resultStyle, null, textColor, null, false);
                            }
                            else
                            {
                                report.Write("N/A", ReportGridAlignment.Right, (changed[row].Any(x => x)) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, 
                                    ReportGridCellStyles.NumberFormat1, resultStyle, null, textColor, null, false);
                            }
                            for (int j = 0; j < attinfo.AttributeCount; j++)
                            {
                                // Attribute cells are bold and coloured only where that cell
                                // changed, so unchanged levels in a changed row stay plain.
                                var cstyle = (changed[row][j]) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal;
                                Color? cltextColor = (changed[row][j]) ? textColor : null;
                                // String cells include the "" and "..." placeholders and are
                                // left-aligned without a number format. Other values are
                                // right-aligned with NumberFormat1.
                                if (opts[row][j] is string)
                                {
                                    report.Write(opts[row][j], ReportGridAlignment.Left, cstyle, ReportGridCellStyles.None, 
                                        SimulatorGridCellStyles.Normal, null, cltextColor, null, false);
                                }
                                else
                                {
                                    report.Write(opts[row][j], ReportGridAlignment.Right, cstyle, ReportGridCellStyles.NumberFormat1, 
                                        SimulatorGridCellStyles.Normal, null, cltextColor, null, false);
                                }
                            }
                            report.LineFeed(1);
                        }
                        // Netted totals follow the option rows in italics, with no attribute cells
                        // and no highlight colour.
                        foreach (var nettedLabel in nettedLabels)
                        {
                            report.Write(nettedLabel, ReportGridAlignment.Right, ReportGridFontStyle.Italic, 
                                ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, null, null, false);
                            var valae = SimulationResult.Results[new[] { "Total",
                                runInfo.ID, nettedLabel }][obj];
                            report.Write(valae.Value, ReportGridAlignment.Right, ReportGridFontStyle.Italic, ReportGridCellStyles.NumberFormat1,
                                resultStyle,
                                null, null, null, false);
                            if (SimulationResult.SegmentCounts["Total"] > 1 && valae.Error != double.Epsilon)
                            {
                                report.Write(valae.Error, ReportGridAlignment.Right, ReportGridFontStyle.Italic, 
                                    ReportGridCellStyles.NumberFormat1, resultStyle, null, null, null, false);
                            }
                            else
                            {
                                report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Italic, 
                                    ReportGridCellStyles.NumberFormat1, resultStyle, null, null, null, false);
                            }
                            report.LineFeed(1);
                        }
                        report.LineFeed(2);
                    } 
                    else
                    {
                        // Header row: a blank cell over the Label column, then each segment name
                        // followed by a blank cell, so each name heads its value/error pair.
                        report.Write();
                        foreach (var seg in segments)
                        {
                            report.Write(seg, ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.NumberFormat1,
                                SimulatorGridCellStyles.Normal, null, null, 1, false);
                            report.Write();
                        }
                        report.LineFeed(1);
                        report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                            SimulatorGridCellStyles.Normal, null, null, null, false);
                        // Two titles per segment, then the attribute titles. With 2 segments and 3
                        // attributes the row is Label, value, error, value, error and three
                        // attribute names: 8 cells.
                        foreach (var seg in segments)
                        {
                            report.Write(objectiveColTitle, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                                SimulatorGridCellStyles.Normal, null, null, null, false);
                            report.Write("Standard Error", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                                SimulatorGridCellStyles.Normal, null, null, null, false);
                        }
                        for (int att = 0; att < attinfo.AttributeCount; att++)
                        {
                            report.Write(attinfo.GetAttributeLabel(att), ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BoldHeader,
                                SimulatorGridCellStyles.Normal, null, null, null, false);
                        }
                        report.LineFeed(1);
                        for (int row = 0; row < mainreportlabels.Length; row++)
                        {
                            Color? textColor = null;

                            if (runInfo.ProhibitedConcepts != null && runInfo.ProhibitedConcepts.Contains(row))
                            {
                                textColor = Colors.Red;
                            }
                            else if (changed[row].Any(x => x))
                            {
                                textColor = sscolor;
                            }
                            report.Write(mainreportlabels[row], ReportGridAlignment.Right, (changed[row].Any(x => x)) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, 
                                ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, textColor, null, false);
                            // Value and error per segment in header order. The N/A test uses that
                            // segment's own respondent count, so a one-respondent segment shows
                            // "N/A" even when others show errors.
                            foreach (var s in segments)
                            {
                                var valae = SimulationResult.Results[new[] { s,
                                    runInfo.ID, mainreportlabels[row] }][obj];
                                report.Write(valae.Value, ReportGridAlignment.Right, (changed[row].Any(x => x)) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, 
                                    ReportGridCellStyles.NumberFormat1, resultStyle, null, textColor, null, false);
                                if (SimulationResult.SegmentCounts[s] > 1 && valae.Error != double.Epsilon)
                                {
                                    report.Write(valae.Error, ReportGridAlignment.Right, (changed[row].Any(x => x)) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, 
                                        ReportGridCellStyles.NumberFormat1, resultStyle, null, textColor, null, false);
                                }
                                else
                                {
                                    report.Write("N/A", ReportGridAlignment.Right, (changed[row].Any(x => x)) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, 
                                        ReportGridCellStyles.NumberFormat1, resultStyle, null, textColor, null, false);
                                }
                            }
                            for (int j = 0; j < attinfo.AttributeCount; j++)
                            {
                                var cstyle = (changed[row][j]) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal;
                                // Same rule as the single-segment layout: the run colour applies
                                // only to cells this run changed.
                                Color? cltextColor = (!changed[row][j]) ? null : textColor;
                                if (opts[row][j] is string)
                                {
                                    report.Write(opts[row][j], ReportGridAlignment.Left, cstyle, ReportGridCellStyles.None, 
                                        SimulatorGridCellStyles.Normal, null, cltextColor, null, false);
                                }
                                else
                                {
                                    report.Write(opts[row][j], ReportGridAlignment.Right, cstyle, ReportGridCellStyles.NumberFormat1, 
                                        SimulatorGridCellStyles.Normal, null, cltextColor, null, false);
                                }
                            }
                            report.LineFeed(1);
                        }
                        // Netted rows repeat the per-segment value/error pairs, in italics and
                        // without attribute cells.
                        foreach (var nettedLabel in nettedLabels)
                        {
                            report.Write(nettedLabel, ReportGridAlignment.Right, ReportGridFontStyle.Italic, 
                                ReportGridCellStyles.NumberFormat1, SimulatorGridCellStyles.Normal, null, null, null, false);
                            foreach (var s in segments)
                            {
                                var valae = SimulationResult.Results[new[] { s,
                                    runInfo.ID, nettedLabel }][obj];
                                report.Write(valae.Value, ReportGridAlignment.Right, ReportGridFontStyle.Italic, 
                                    ReportGridCellStyles.NumberFormat1, resultStyle, null, null, null, false);
                                if (SimulationResult.SegmentCounts[s] > 1 && valae.Error != double.Epsilon)
                                {
                                    report.Write(valae.Error, ReportGridAlignment.Right, ReportGridFontStyle.Italic, 
                                        ReportGridCellStyles.NumberFormat1, resultStyle, null, null, null, false);
                                }
                                else
                                {
                                    report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Italic, ReportGridCellStyles.NumberFormat1, 
                                        resultStyle, null, null, null, false);
                                }
                            }
                            report.LineFeed(1);
                        }
                        report.LineFeed(2);
                    }
                }
            }
            // Both panel flags are cleared after the tab is written, so the graph panel does not
            // appear for this report.
            ShowGraphPanel = false;
            GraphPanelVisible = false;
        }
        /// <summary>
        /// Chooses the report writer from the scenario's search algorithm. Exhaustive and Grid each
        /// have their own writer, and any other algorithm value throws System.Exception.
        /// </summary>
        private void GenerateSearchReport(ISimulatorReportGrid report,
            ConjointScenario scenario, IAttributeInfo attinfo, 
            IUtilityDataProvider utilityprovider)
        {
            switch (scenario.Settings.SearchSettings.SearchAlgorithm)
            {
                case SearchAlgorithm.Exhaustive:
                    GenerateExhaustiveSearchReport(report, scenario, attinfo, utilityprovider);
                    return;
                case SearchAlgorithm.Grid:
                    GenerateGridSearchReport(report, scenario, attinfo, utilityprovider);
                    return;
                default:
                    throw new Exception("The search algorithm doesn't have a reporting method.");
            }
        }
    }
}
