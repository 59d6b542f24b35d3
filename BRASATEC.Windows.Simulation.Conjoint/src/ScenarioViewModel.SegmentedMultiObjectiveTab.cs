using Synetors.Windows.Controls;
using Synetors.Windows.Editors;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ScenarioViewModel : BRASATEC.Desktop.Wpf.Application.ViewModelBase
    {
#if false // other version: ScenarioViewModel.cs holds these members
        public string Label { get; set; }
        public BRASATEC.Desktop.Wpf.Application.DynamicDictionaryCollection Options { get; set; }
        public ConjointScenarioSettings Settings { get; set; }
        public SimulationResult SimulationResult { get; set; }
#endif

        /// <summary>
        /// Writes the "Results Summary" tab and the "Details by Segment" tab into report. Tabs,
        /// rows and cells are appended in call order, so the order of AddTab, Write and LineFeed
        /// calls sets the layout. objectives must not be null. An empty objectives array leaves
        /// only the segment sizes and product specifications on the first tab, and only the segment
        /// size rows on the second.
        /// </summary>
        private void SegmentedSummaryMultiObjectiveTab(ISimulatorReportGrid report, ConjointScenario scenario, IAttributeInfo attinfo, IUtilityDataProvider utilityprovider, ObjectiveFunction[] objectives)
        {
            // rowLabels holds the row labels of each metric table and segments the segment column
            // headers. Every pair of a segment and a row label must have an entry in Results that
            // holds this objective, or the lookups below throw.
            string[] rowLabels = CollectionExtensions.AsArray(this.SimulationResult.MainReportLabels);
            string[] segments = Enumerable.ToArray(this.SimulationResult.SegmentLabels);
            // An "Other" segment with zero respondents is removed from every table in this report.
            // An "Other" segment with one or more respondents is kept. SegmentCounts must hold an
            // "Other" key whenever SegmentLabels contains it, or the indexer throws.
            if (Enumerable.Contains(segments, "Other") && this.SimulationResult.SegmentCounts["Other"] == 0)
            {
                segments = Enumerable.ToArray(Enumerable.Where(segments, l => l != "Other"));
            }

            report.AddTab("Results Summary");
            // Each warning goes on its own row in dark red above the title, followed by one blank
            // row. With null or empty warnings, nothing is written here.
            if (this.SimulationResult.Warnings != null && Enumerable.Count<string>(this.SimulationResult.Warnings) > 0)
            {
                foreach (string warning in this.SimulationResult.Warnings)
                {
                    report.Write(warning, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.SimulatorInfo, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(System.Windows.Media.Colors.DarkRed));
                    report.LineFeed();
                }
                report.LineFeed();
            }
            report.Write("Simulation Results", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.Normal, SimulatorGridCellStyles.Normal, new int?(24), new System.Windows.Media.Color?(), new int?());
            report.LineFeed(2);
            // An empty leading cell shifts the header one column right, so segment headers sit
            // above the value columns and not above the row label column.
            report.Write();
            report.Write("Segment Sizes", ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.SimulatorInfo, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
            report.LineFeed();
            report.Write();
            foreach (string segment in segments)
            {
                report.Write(segment, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
            }
            report.LineFeed();
            report.Write("Respondent Count", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
            foreach (string segment in segments)
            {
                report.Write(this.SimulationResult.SegmentCounts[segment], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.Normal, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
            }
            // Weighted totals and effective sample size rows appear only when respondent weights
            // are used. Otherwise SegmentWeights and SegmentESS are never read.
            if (this.SimulationResult.UsingRespondentWeights)
            {
                report.LineFeed();
                report.Write("Weighted Respondent Total", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                foreach (string segment in segments)
                {
                    report.Write(this.SimulationResult.SegmentWeights[segment], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.Normal, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                }
                report.LineFeed();
                report.Write("Effective Sample Size", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                foreach (string segment in segments)
                {
                    report.Write(this.SimulationResult.SegmentESS[segment], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.Normal, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                }
            }
            report.LineFeed(3);
            foreach (ObjectiveFunction objective in objectives)
            {
                // The same title is reused as the value column header in the segment details and
                // netted tables.
                string title = objective.ToReportTitle(scenario.Settings.SimulationMethod, true);
                // The "Metric:" prefix is added only when more than one objective is reported, so
                // a single-metric report keeps the plain title.
                if (Enumerable.Count<ObjectiveFunction>(objectives) > 1)
                {
                    title = "Metric: " + title;
                }
                // True for metrics whose table omits the None row.
                bool omitsNoneRow = CollectionExtensions.IsOneOf(objective, ObjectiveFunction.Share);
                // The metric's own cell style is used for numeric values only; labels and "N/A"
                // cells use the normal style.
                SimulatorGridCellStyles gridCellStyle = objective.ToCellStyle(scenario.Settings.SimulationMethod);
                // Leading empty cell indents the metric title over the segment columns.
                report.Write();
                report.Write(title, ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.SimulatorInfo, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                report.LineFeed();
                report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                foreach (string segment in segments)
                {
                    report.Write(segment, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                }
                report.LineFeed();
                for (int index = 0; index < rowLabels.Length; ++index)
                {
                    // The None row is dropped only for the relative importance and share of
                    // preference metrics; every other metric keeps it. The single '&' evaluates
                    // both sides, which is harmless here because both are plain comparisons. The
                    // same filter is used for the standard errors and the details tables, so the
                    // rows line up across tables.
                    if (!(rowLabels[index] == this.SimulationResult.NoneLabel & omitsNoneRow))
                    {
                        report.Write(rowLabels[index], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                        foreach (string segment in segments)
                        {
                            // Results is keyed by the pair {segment, row label}, and each entry
                            // maps an objective to its value and error.
                            report.Write(this.SimulationResult.Results[new string[] { segment, rowLabels[index] }][objective].Value, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                        }
                        report.LineFeed();
                    }
                }
                report.LineFeed(2);
                // Same one-column indent as the metric title, so the standard errors table aligns
                // with the values table above it.
                report.Write();
                report.Write("Standard Errors", ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.SimulatorInfo, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                report.LineFeed();
                report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                foreach (string segment in segments)
                {
                    report.Write(segment, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                }
                report.LineFeed();
                for (int index = 0; index < rowLabels.Length; ++index)
                {
                    if (!(rowLabels[index] == this.SimulationResult.NoneLabel & omitsNoneRow))
                    {
                        report.Write(rowLabels[index], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                        foreach (string segment in segments)
                        {
                            // A standard error is shown only when the segment has more than one
                            // respondent and the stored Error is not exactly double.Epsilon.
                            // Either failure prints "N/A" in the normal cell style instead of the
                            // metric's style. The same rule is repeated in the segment details and
                            // netted share tables, so change all three together.
                            if (this.SimulationResult.SegmentCounts[segment] > 1 && this.SimulationResult.Results[new string[] { segment, rowLabels[index] }][objective].Error != double.Epsilon)
                            {
                                report.Write(this.SimulationResult.Results[new string[] { segment, rowLabels[index] }][objective].Error, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                            }
                            else
                            {
                                report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            }
                        }
                        report.LineFeed();
                    }
                }
                report.LineFeed(2);
            }
            report.Write("Product Specifications", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.SimulatorInfo, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
            report.LineFeed(2);
            report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
            // Attribute columns come from attinfo, and each option is read by attribute index, so
            // every scenario option must have a value for each index below AttributeCount.
            for (int attribute = 0; attribute < attinfo.AttributeCount; ++attribute)
            {
                report.Write(attinfo.GetAttributeLabel(attribute), ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
            }
            report.LineFeed();
            // One row per scenario option, in scenario order, with its label followed by one cell
            // per attribute.
            foreach (ScenarioOption option in scenario.Options)
            {
                report.Write(option.Label, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                for (int attribute = 0; attribute < attinfo.AttributeCount; ++attribute)
                {
                    report.Write(option[attribute], ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Normal, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                }
                report.LineFeed();
            }
            // The second tab repeats the summary figures for one segment at a time, with the
            // filtered segment list, followed by CI columns and any netted shares.
            report.AddTab("Details by Segment");
            foreach (string segment in segments)
            {
                report.Write(segment, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.SimulatorInfo, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                report.LineFeed();
                report.Write("Respondent Count", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                report.Write(this.SimulationResult.SegmentCounts[segment], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.Normal, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                // As on the summary tab, the weighted total and effective sample size are shown
                // only when respondent weights are in use.
                if (this.SimulationResult.UsingRespondentWeights)
                {
                    report.LineFeed();
                    report.Write("Weighted Respondent Total", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                    report.Write(this.SimulationResult.SegmentWeights[segment], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.Normal, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                    report.LineFeed();
                    report.Write("Effective Sample Size", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                    report.Write(this.SimulationResult.SegmentESS[segment], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.Normal, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                }
                report.LineFeed(2);
                // Each metric gets its own five-column table: label, value, standard error, lower
                // and upper 95% CI.
                foreach (ObjectiveFunction objective in objectives)
                {
                    string title = objective.ToReportTitle(scenario.Settings.SimulationMethod, true);
                    bool omitsNoneRow = CollectionExtensions.IsOneOf(objective, ObjectiveFunction.Share);
                    SimulatorGridCellStyles gridCellStyle = objective.ToCellStyle(scenario.Settings.SimulationMethod);
                    report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                    report.Write(title, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                    report.Write("Std Error", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                    report.Write("Lower 95% CI", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                    report.Write("Upper 95% CI", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                    report.LineFeed();
                    for (int index = 0; index < rowLabels.Length; ++index)
                    {
                        if (!(rowLabels[index] == this.SimulationResult.NoneLabel & omitsNoneRow))
                        {
                            ValueErrorPair valueErrorPair = this.SimulationResult.Results[new string[] { segment, rowLabels[index] }][objective];
                            report.Write(rowLabels[index], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            report.Write(valueErrorPair.Value, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                            // Same test as the summary standard errors table: a segment of one
                            // respondent, or an Error equal to double.Epsilon, gives three "N/A"
                            // cells. This keeps the row five columns wide, matching the header,
                            // with no CI values shown.
                            if (this.SimulationResult.SegmentCounts[segment] > 1 && valueErrorPair.Error != double.Epsilon)
                            {
                                report.Write(valueErrorPair.Error, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                                report.Write(valueErrorPair.LowerCI, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                                report.Write(valueErrorPair.UpperCI, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                            }
                            else
                            {
                                report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                                report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                                report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            }
                            report.LineFeed();
                        }
                    }
                    report.LineFeed(2);
                    // Netted shares are shown only when some are defined. They are written under
                    // each metric inside each segment's block.
                    if (scenario.Settings.NettedShareVariables.Count > 0)
                    {
                        foreach (string nettedShareLabel in this.SimulationResult.NettedShareLabels)
                        {
                            // NettedShareLabels must match the keys of NettedShareVariables, or
                            // this lookup throws. The listed variables become the rows of the
                            // netted table, and each one needs a Results entry for the current
                            // segment.
                            string[] nettedVariables = scenario.Settings.NettedShareVariables[nettedShareLabel];
                            this.SimulationResult.GetSimulationResultsBySegment("Total", objective, nettedVariables);
                            report.Write("Netted Share: " + nettedShareLabel, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.SimulatorInfo, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            report.LineFeed();
                            report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            report.Write(title, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            report.Write("Std Error", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            report.Write("Lower 95% CI", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            report.Write("Upper 95% CI", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.TopSection | ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                            report.LineFeed();
                            for (int index = 0; index < nettedVariables.Length; ++index)
                            {
                                // Rows are looked up by the netted variable names rather than by
                                // the main report labels, so the None filter does not apply here.
                                ValueErrorPair valueErrorPair = this.SimulationResult.Results[new string[] { segment, nettedVariables[index] }][objective];
                                report.Write(nettedVariables[index], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                                report.Write(valueErrorPair.Value, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                                // Uses the segment's respondent count, not anything tied to the
                                // netted group, to decide whether the error and CI columns are
                                // shown.
                                if (this.SimulationResult.SegmentCounts[segment] > 1 && valueErrorPair.Error != double.Epsilon)
                                {
                                    report.Write(valueErrorPair.Error, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                                    report.Write(valueErrorPair.LowerCI, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                                    report.Write(valueErrorPair.UpperCI, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, gridCellStyle, new int?(), new System.Windows.Media.Color?(), new int?());
                                }
                                else
                                {
                                    report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                                    report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                                    report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.BaseSection, SimulatorGridCellStyles.Normal, new int?(), new System.Windows.Media.Color?(), new int?());
                                }
                                report.LineFeed();
                            }
                            report.LineFeed();
                        }
                        report.LineFeed();
                    }
                }
            }
        }
    }
}
