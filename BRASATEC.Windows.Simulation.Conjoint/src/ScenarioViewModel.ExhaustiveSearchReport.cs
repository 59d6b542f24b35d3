/*
 * Writes the results of an exhaustive product search into a report grid and prepares scatter-chart
 * data for the view model's graph panel. Header inputs are worked out once: segment labels,
 * whether weights apply, the objective lists, and the attribute indices whose levels need special
 * formatting. Each segment then gets its own tab, holding a summary table, respondent statistics
 * for individual utilities, and one detail table per reported search result with a breakdown of
 * netted shares. When more than one objective drives the search, a chart is built for every pair
 * of objectives, with one scatter series per domination rank. After all segment tabs, the settings
 * tab is appended and the graph properties are set according to whether any chart was built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Synetors.Documents.Excel;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ScenarioViewModel : ViewModelBase
    {
        /// <summary>
        /// Reads SimulationResult and Exercise from the view model, writes every tab into report,
        /// then replaces ResultGraphs and the two graph-panel flags. The scenario provides the
        /// objectives, the options and the netted-share groups, and attinfo provides the attribute
        /// columns that each table shows.
        /// </summary>
        private void GenerateExhaustiveSearchReport(ISimulatorReportGrid report, ConjointScenario scenario,
            IAttributeInfo attinfo, IUtilityDataProvider utilityprovider)
        {
            // pre-calculate the header rows
            var reportResultsLabels = SimulationResult.MainReportLabels.ToArray();

            // An "Other" segment whose respondent count is zero is dropped, so it gets no tab and
            // no chart.
            var segmentLabels = SimulationResult.SegmentLabels.ToArray();
            if (segmentLabels.Contains("Other") && SimulationResult.SegmentCounts["Other"] == 0)
            {
                segmentLabels = segmentLabels.Where(tmp => tmp != "Other").ToArray();
            }
            // Because && binds tighter than ||, this reads as (a weighting variable is set and is
            // not "None", compared without regard to case) or respondent weights are in use. For
            // example, WeightingVariable "none" combined with UsingRespondentWeights true still
            // counts as weighted.
            var isWeighted = !string.IsNullOrEmpty(scenario.Settings.WeightingVariable) &&
                             string.Compare(scenario.Settings.WeightingVariable, "None", true) != 0 ||
                             SimulationResult.UsingRespondentWeights;

            // searchObjectives sets both the order of columns in the summary and the order of the
            // entries in each result's ObjectiveScores. Those scores are read by position i, so
            // the two orders have to match.
            var searchObjectives = scenario.Settings.SearchSettings.Objectives;
            var reportObjectives = searchObjectives
                .Join(scenario.Settings.ReportObjectives, true)
                .ToArray();
            // extraObjectives are the objectives that are reported but were not searched on. They
            // get extra columns in the single-option summary, and their values come from the
            // per-option results, not from ObjectiveScores.
            var extraObjectives = scenario.Settings.ReportObjectives.Except(searchObjectives).ToArray();

            // When the simulation method does not allow volume, the volume objective is removed
            // from both lists, so no volume column is written anywhere in the report.
            if (!scenario.Settings.SimulationMethod.AllowsVolume())
            {
                reportObjectives = reportObjectives
                    .Except(ObjectiveFunction.Volume)
                    .AsArray();
                extraObjectives = extraObjectives
                    .Except(ObjectiveFunction.Volume)
                    .AsArray();
            }

            // values collects attribute indices: each distinct Item2 of the interpolated option
            // variables, plus the price attribute of every incremental pricing table. Later,
            // values.Contains(attributeIndex) is passed to FormatLevelValue as a flag.
            var values = SimulationResult.OptionVariablesWithInterpolatedValues.Select(variable => variable.Item2)
                .Distinct().ToList();

            if (Exercise.PricingInfo.HasIncrementalPricingTables)
            {
                for (int idx = 0; idx < Exercise.PricingInfo.Count; idx++)
                {
                    var pricingTable = Exercise.PricingInfo.GetTable(idx);

                    if (pricingTable.Type == PricingTableType.IncrementalPrice)
                    {
                        values.Add(pricingTable.PriceAttribute);
                    }
                }
            }

            // Highlight colour used as the foreground of cells for options and attributes that the
            // search varied.
            var BRASATEC = Color.FromArgb(255, 79, 129, 189);

            // By default, int.MaxValue makes Take keep every sorted result. With LimitResults on,
            // at least one result is kept, so a SetsToReport of 0 or less becomes 1.
            var n = int.MaxValue;
            if (scenario.Settings.SearchSettings.LimitResults)
            {
                n = Math.Max(1, scenario.Settings.SearchSettings.SetsToReport);
            }

            // Charts are stored under three keys, in the order x-axis label, y-axis label,
            // segment. A non-zero count at the end of the method is what switches the graph panel
            // on.
            var chartData = new MultikeyDictionary<string, ObservableCollection<NumericChartSeries>>(3);
            foreach (var segment in segmentLabels)
            {
                // GetSortedSearchResults fills labels through ref. The report reads it as a map
                // from result ID to domination rank, and it is only read when there is more than
                // one search objective.
                Dictionary<string, int> labels = null;
                var searchResults = SimulationResult.GetSortedSearchResults(segment, searchObjectives, ref labels)
                    .Take(n).ToArray();
                // When there is a single segment the tab is simply named "Search Results".
                // Otherwise the segment name is added to the tab name so that each tab name stays
                // distinct.
                report.AddTab(segmentLabels.Count() == 1 ? "Search Results" : $"Search Results ({segment})");
                report.Write("Simulation Results", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                    ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 24);
                
                if (SimulationResult.Warnings != null && SimulationResult.Warnings.Count() > 0)
                {
                    foreach (var warning in SimulationResult.Warnings)
                    {
                        report.LineFeed(iNumRows: 1);
                        report.Write(warning, ReportGridAlignment.Left, ReportGridFontStyle.Regular,
                            ReportGridCellStyles.Warning, SimulatorGridCellStyles.Normal, foreground: Colors.DarkRed);
                    }
                }

                var reportPositionNumber = 1;
                // The layout is chosen from the first sorted result. If all of its varied
                // variables belong to one option, the summary also shows that option's attribute
                // columns. Otherwise only rank and objective columns are shown.
                var formattedSummaryOption = searchResults[0].OptionVariableValues.Select(tmp => tmp.Option).Distinct().Count() == 1;
                if (formattedSummaryOption)
                {
                    report.LineFeed(iNumRows: 2);
                    report.Write("Summary", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                        ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);
                    report.LineFeed(iNumRows: 2);

                    // With several objectives, each row shows the domination rank (labels[ID]) and
                    // the result Index. With one objective, a running position 1, 2, 3 and so on
                    // is shown instead.
                    if (searchObjectives.Count() > 1)
                    {
                        report.Write("Domination Rank", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow, SimulatorGridCellStyles.Normal);
                        report.Write("Result Index", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow, SimulatorGridCellStyles.Normal);
                    }
                    else
                    {
                        report.Write("Result", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow, SimulatorGridCellStyles.Normal);
                    }
                    foreach (var objective in searchObjectives)
                    {
                        report.Write(
                            objective.ToReportTitle(scenario.Settings.SimulationMethod, false),
                            ReportGridAlignment.Left,
                            ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow,
                            SimulatorGridCellStyles.Normal
                        );
                    }
                    foreach (var objective in extraObjectives)
                    {
                        report.Write(
                            objective.ToReportTitle(scenario.Settings.SimulationMethod, false),
                            ReportGridAlignment.Left,
                            ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow,
                            SimulatorGridCellStyles.Normal
                        );
                    }
                    for (int attidx = 0; attidx < attinfo.AttributeCount; attidx++)
                    {
                        report.Write(
                            attinfo.GetAttributeLabel(attidx),
                            ReportGridAlignment.Left, 
                            ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow, 
                            SimulatorGridCellStyles.Normal);
                    }

                    report.LineFeed(iNumRows: 1);

                    // Single() yields the one option index found above. That index picks the label
                    // out of OptionLabels, and the label then finds the scenario option whose
                    // fixed levels fill the attribute columns that were not varied.
                    var optionIndex = searchResults[0].OptionVariableValues.Select(tmp => tmp.Option).Distinct().Single();
                    var optionLabel = SimulationResult.OptionLabels.ToArray()[optionIndex];
                    var singleOption = scenario.Options.Where(tmp => tmp.Label == optionLabel).First();
                    // The attribute indices varied in the first result decide which columns show
                    // searched values for every row of this summary.
                    var intersectingIndexes = searchResults[0].OptionVariableValues.Select(tmp => tmp.Variable).OrderBy(tmp => tmp).ToArray();
                    foreach (var searchResult in searchResults)
                    {
                        if (searchObjectives.Count() > 1)
                        {
                            report.Write(labels[searchResult.ID], ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.None,
                                SimulatorGridCellStyles.Normal);
                            // Index is the number shown to the user, while ID is only the key used
                            // to look up the rank in labels.
                            report.Write(searchResult.Index, ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.None,
                                SimulatorGridCellStyles.Normal);
                        }
                        else
                        {
                            report.Write(reportPositionNumber++, ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.None,
                                SimulatorGridCellStyles.Normal);
                        }
                        // Scores are written in the same positional order as searchObjectives, and
                        // each cell is styled by searchObjectives[i]. Score i therefore belongs to
                        // objective i.
                        var results = searchResult.ObjectiveScores[segment];
                        for (int i = 0; i < results.Count(); i++)
                        {
                            report.Write(results[i], ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.Number,
                                searchObjectives[i].ToCellStyle(scenario.Settings.SimulationMethod));
                        }
                        foreach (var objective in extraObjectives)
                        {
                            // The values of extra objectives are read from this result's results
                            // for the single varied option in the current segment.
                            report.Write(searchResult.OptionResults.Get(segment, optionLabel)[objective].Value, ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.Number,
                                objective.ToCellStyle(scenario.Settings.SimulationMethod));
                        }
                        var variables = searchResult.OptionVariableValues;
                        for (int idx = 0; idx < attinfo.AttributeCount; idx++)
                        {
                            // A varied attribute shows the searched level in bold in the highlight
                            // colour. An attribute that was not varied shows the option's fixed
                            // level in regular style.
                            if (intersectingIndexes.Contains(idx))
                            {
                                // Single() expects exactly one variable for this attribute index
                                // within the result.
                                var value = variables.Where(tmp => tmp.Variable == idx).Select(tmp => tmp.Value).Single();
                                report.Write(
                                    FormatLevelValue(attinfo, idx, value, values.Contains(idx)),
                                    ReportGridAlignment.Center,
                                    ReportGridFontStyle.Bold,
                                    ReportGridCellStyles.Number,
                                    SimulatorGridCellStyles.Normal,
                                    foreground: BRASATEC
                                );
                            }
                            else
                            {
                                report.Write(
                                    singleOption[idx],
                                    ReportGridAlignment.Center,
                                    ReportGridFontStyle.Regular,
                                    ReportGridCellStyles.Number,
                                    SimulatorGridCellStyles.Normal
                                );
                            }

                        }
                        report.LineFeed(iNumRows: 1);
                    }
                    report.LineFeed(iNumRows: 1);
                }
                else
                {
                    // When varied variables span several options, no single option can fill the
                    // attribute columns, so this summary carries only rank and objective columns.
                    report.LineFeed(iNumRows: 2);
                    report.Write("Summary", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                        ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);
                    report.LineFeed(iNumRows: 2);

                    if (searchObjectives.Count() > 1)
                    {
                        report.Write("Domination Rank", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow, SimulatorGridCellStyles.Normal);
                        report.Write("Result Index", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow, SimulatorGridCellStyles.Normal);
                    }
                    else
                    {
                        report.Write("Result", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow, SimulatorGridCellStyles.Normal);
                    }
                    foreach (var objective in searchObjectives)
                    {
                        report.Write(
                            objective.ToReportTitle(scenario.Settings.SimulationMethod, false),
                            ReportGridAlignment.Left,
                            ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow,
                            SimulatorGridCellStyles.Normal
                        );
                    }
                    report.LineFeed(iNumRows: 1);

                    foreach (var searchResult in searchResults)
                    {
                        if (searchObjectives.Count() > 1)
                        {
                            report.Write(labels[searchResult.ID], ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.None,
                                SimulatorGridCellStyles.Normal);
                            report.Write(searchResult.Index, ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.None,
                                SimulatorGridCellStyles.Normal);
                        }
                        else
                        {
                            report.Write(reportPositionNumber++, ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.None,
                                SimulatorGridCellStyles.Normal);
                        }
                        var results = searchResult.ObjectiveScores[segment];
                        for (int i = 0; i < results.Count(); i++)
                        {
                            report.Write(results[i], ReportGridAlignment.Center,
                                ReportGridFontStyle.Regular, ReportGridCellStyles.Number,
                                searchObjectives[i].ToCellStyle(scenario.Settings.SimulationMethod));
                        }
                        report.LineFeed(iNumRows: 1);
                    }
                    report.LineFeed(iNumRows: 1);

                }

                // The position counter is reset so that the detail blocks number results from 1
                // again, matching the numbers in the summary.
                reportPositionNumber = 1;

                report.Write("Details", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                    ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);

                // Respondent counts are only written for individual-level utilities. Weighted
                // totals and effective sample size are added only when isWeighted is true.
                if (utilityprovider.UtilityType == UtilityType.Individual)
                {
                    report.LineFeed(iNumRows: 2);
                    report.Write("Respondent Count", ReportGridAlignment.Center, ReportGridFontStyle.Regular,
                        ReportGridCellStyles.Number, SimulatorGridCellStyles.Normal);
                    report.Write(SimulationResult.SegmentCounts[segment], ReportGridAlignment.Center,
                        ReportGridFontStyle.Regular,
                        ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                    if (isWeighted)
                    {
                        report.LineFeed(iNumRows: 1);
                        report.Write("Weighted Respondent Total", ReportGridAlignment.Center, ReportGridFontStyle.Regular,
                            ReportGridCellStyles.Number, SimulatorGridCellStyles.Normal);
                        report.Write(SimulationResult.SegmentWeights[segment], ReportGridAlignment.Center,
                            ReportGridFontStyle.Regular,
                            ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                        report.LineFeed(iNumRows: 1);
                        report.Write("Effective Sample Size", ReportGridAlignment.Center, ReportGridFontStyle.Regular,
                            ReportGridCellStyles.Number, SimulatorGridCellStyles.Normal);
                        report.Write(SimulationResult.SegmentESS[segment], ReportGridAlignment.Center,
                            ReportGridFontStyle.Regular,
                            ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                    }
                }

                // Each reported result gets its own block: a title, a header row of objectives and
                // attributes, one row per main report label, and then the netted-share breakdown.
                foreach (var searchResult in searchResults)
                {
                    report.LineFeed(iNumRows: 2);
                    if (searchObjectives.Count() > 1)
                    {
                        // With several objectives the title uses the result Index and its
                        // domination rank. Otherwise it uses the running position, so "#2" is the
                        // second-best result.
                        report.Write($"Product Search Result #{searchResult.Index} (Domination Rank {labels[searchResult.ID]})",
                            ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                            ReportGridCellStyles.Subtitle, SimulatorGridCellStyles.Normal);
                    }
                    else
                    {
                        report.Write("Product Search Result #" + reportPositionNumber++,
                            ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                            ReportGridCellStyles.Subtitle, SimulatorGridCellStyles.Normal);
                    }
                    report.LineFeed(iNumRows: 1);

                    report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                        ReportGridCellStyles.HeaderRow, SimulatorGridCellStyles.Normal);
                    // Detail columns use reportObjectives, which holds the search objectives
                    // together with the reported ones. The summary, by contrast, lists search
                    // objectives and extra objectives separately.
                    foreach (var objective in reportObjectives)
                    {
                        report.Write(
                            objective.ToReportTitle(scenario.Settings.SimulationMethod, false),
                            ReportGridAlignment.Left,
                            ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow,
                            SimulatorGridCellStyles.Normal
                            );
                    }
                    for (int attidx = 0; attidx < attinfo.AttributeCount; attidx++)
                    {
                        report.Write(
                            attinfo.GetAttributeLabel(attidx),
                            ReportGridAlignment.Left, 
                            ReportGridFontStyle.Bold,
                            ReportGridCellStyles.HeaderRow, 
                            SimulatorGridCellStyles.Normal);
                    }

                    report.LineFeed(iNumRows: 1);
                    // Each main report label is handled in one of three ways: the None
                    // alternative, a netted share that groups several options, or a single
                    // scenario option that is looked up by its label.
                    foreach (var label in reportResultsLabels)
                    {
                        var isNetted = SimulationResult.NettedShareLabels.Contains(label);

                        if (label == SimulationResult.NoneLabel)
                        {
                            // The None row is written only when share or volume is among the
                            // reported objectives. Objectives that the None results lack, or a
                            // missing None entry, show "N/A".
                            if (reportObjectives.ContainsAny(ObjectiveFunction.Share, ObjectiveFunction.Volume))
                            {
                                report.Write(SimulationResult.NoneLabel,
                                    ReportGridAlignment.Left, ReportGridFontStyle.Regular,
                                    ReportGridCellStyles.Number, SimulatorGridCellStyles.Normal);

                                foreach (var objective in reportObjectives)
                                {
                                    // GetOrDefault is null-checked here, unlike Get in the other
                                    // branches, so a segment without None results still yields a
                                    // complete row.
                                    var results = searchResult.OptionResults.GetOrDefault(segment, SimulationResult.NoneLabel);
                                    if (results is not null && results.ContainsKey(objective))
                                    {
                                        report.Write(results[objective].Value, ReportGridAlignment.Center, ReportGridFontStyle.Regular,
                                            ReportGridCellStyles.Number, objective.ToCellStyle(scenario.Settings.SimulationMethod));
                                    }
                                    else
                                    {
                                        report.Write("N/A", ReportGridAlignment.Center, ReportGridFontStyle.Regular,
                                            ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                                    }
                                }
                            }
                        }
                        else if (isNetted)
                        {
                            // A netted row is highlighted when any varied variable belongs to one
                            // of the options in its group. For example, with a group of options 0
                            // and 2 and a variable on option 2, the row is bold.
                            var includedoptionlabels = scenario.Settings.NettedShareVariables[label];
                            var includedoptionindices = scenario.Options.IndicesOf(tmp => includedoptionlabels.Contains(tmp.Label)).ToArray();
                            var isIncluded = searchResult.OptionVariableValues.Any(tmp => includedoptionindices.Contains(tmp.Option));
                            var fontStyle = isIncluded ? ReportGridFontStyle.Bold : ReportGridFontStyle.Regular;
                            var color = isIncluded ? BRASATEC : (Color?)null;

                            report.Write(label,
                                ReportGridAlignment.Left, fontStyle,
                                ReportGridCellStyles.Number, SimulatorGridCellStyles.Normal, foreground: color);

                            foreach (var objective in reportObjectives)
                            {
                                report.Write(searchResult.OptionResults.Get(segment, label)[objective].Value,
                                    ReportGridAlignment.Center, fontStyle, ReportGridCellStyles.Number,
                                    objective.ToCellStyle(scenario.Settings.SimulationMethod), foreground: color);
                            }

                            // A netted share spans several options, so its attribute cells are
                            // filled with "..." and not with levels.
                            for (int attidx = 0; attidx < attinfo.AttributeCount; attidx++)
                            {
                                report.Write("...", ReportGridAlignment.Center, fontStyle,
                                    ReportGridCellStyles.Number, SimulatorGridCellStyles.Normal, foreground: color);
                            }
                        }
                        else
                        {
                            // The option index is found by matching the label. It is then used
                            // both to check for varied variables and to read fixed levels from the
                            // scenario option.
                            var optionidx = scenario.Options.IndexOf(tmp => tmp.Label == label);
                            var option = scenario.Options[optionidx];
                            var variables = searchResult.OptionVariableValues;

                            // The whole row, label and objective values included, is bold and
                            // highlighted when the search varied any attribute of this option.
                            var isVariable = variables.Any(variable => variable.Option == optionidx);
                            var fontStyle = isVariable ? ReportGridFontStyle.Bold : ReportGridFontStyle.Regular;
                            var color = isVariable ? BRASATEC : (Color?)null;

                            report.Write(label,
                                ReportGridAlignment.Left, fontStyle,
                                ReportGridCellStyles.Number, SimulatorGridCellStyles.Normal, foreground: color);

                            foreach (var objective in reportObjectives)
                            {
                                report.Write(searchResult.OptionResults.Get(segment, label)[objective].Value,
                                    ReportGridAlignment.Center, fontStyle, ReportGridCellStyles.Number,
                                    objective.ToCellStyle(scenario.Settings.SimulationMethod), foreground: color);
                            }

                            for (int attidx = 0; attidx < attinfo.AttributeCount; attidx++)
                            {
                                // The search result's variables are matched on this option's
                                // index and their attribute (variable) index. A value is only
                                // shown when a variable of this option carries this attribute index.
                                var variable = variables.Where(tmp => tmp.Option == optionidx && tmp.Variable == attidx);
                                if (variable.Count() > 0)
                                {
                                    // The Count() > 0 check keeps Single() from throwing when no
                                    // variable matches. More than one match for the same option
                                    // and attribute would still throw.
                                    var value = variable.Single().Value;
                                    report.Write(
                                        FormatLevelValue(attinfo, attidx, value, values.Contains(attidx)),
                                        ReportGridAlignment.Center,
                                        fontStyle,
                                        ReportGridCellStyles.Number,
                                        SimulatorGridCellStyles.Normal,
                                        foreground: color
                                    );
                                }
                                else
                                {
                                    // A fixed level stays in regular style without colour even on
                                    // a highlighted row, so only the searched attributes stand
                                    // out.
                                    report.Write(
                                        option[attidx],
                                        ReportGridAlignment.Center,
                                        ReportGridFontStyle.Regular,
                                        ReportGridCellStyles.Number,
                                        SimulatorGridCellStyles.Normal
                                    );
                                }
                            }
                        }
                        report.LineFeed(iNumRows: 1);
                    }

                    // The breakdown of the members of each netted share is skipped for scenarios
                    // without netted shares.
                    if (scenario.Settings.NettedShareVariables.Count > 0)
                    {
                        // For each netted share, its member options are listed in the order given
                        // by the scenario settings. Their rows use the same bold and highlight
                        // rules and the same attribute logic as ordinary option rows.
                        foreach (var nettedshare in SimulationResult.NettedShareLabels)
                        {
                            var includedoptionlabels = scenario.Settings.NettedShareVariables[nettedshare];
                            report.LineFeed(iNumRows: 1);

                            report.Write("Netted Share: " + nettedshare, ReportGridAlignment.Left, ReportGridFontStyle.Bold,
                                ReportGridCellStyles.PositiveDeltaRow, SimulatorGridCellStyles.Normal);
                            report.LineFeed(iNumRows: 1);

                            for (var p = 0; p < includedoptionlabels.Length; p++)
                            {
                                var optionidx = scenario.Options.IndexOf(tmp => tmp.Label == includedoptionlabels[p]);
                                var option = scenario.Options[optionidx];
                                var variables = searchResult.OptionVariableValues;

                                var isVariable = variables.Any(variable => variable.Option == optionidx);
                                var fontStyle = isVariable ? ReportGridFontStyle.Bold : ReportGridFontStyle.Regular;
                                var color = isVariable ? BRASATEC : (Color?)null;
                                // The member's label takes the row's font style, while its
                                // objective and attribute cells also take the highlight colour.
                                report.Write(includedoptionlabels[p],
                                    ReportGridAlignment.Left, fontStyle,
                                    ReportGridCellStyles.Number, SimulatorGridCellStyles.Normal);

                                foreach (var objective in reportObjectives)
                                {
                                    report.Write(searchResult.OptionResults.Get(segment, includedoptionlabels[p])[objective].Value,
                                        ReportGridAlignment.Center, fontStyle, ReportGridCellStyles.Number,
                                        objective.ToCellStyle(scenario.Settings.SimulationMethod), foreground: color);
                                }

                                for (int attidx = 0; attidx < attinfo.AttributeCount; attidx++)
                                {
                                    var variable = variables.Where(tmp => tmp.Option == optionidx && tmp.Variable == attidx);
                                    if (variable.Count() > 0)
                                    {
                                        var value = variable.Single().Value;
                                        report.Write(
                                            FormatLevelValue(attinfo, attidx, value, values.Contains(attidx)),
                                            ReportGridAlignment.Center,
                                            fontStyle,
                                            ReportGridCellStyles.Number,
                                            SimulatorGridCellStyles.Normal,
                                            foreground: color
                                        );
                                    }
                                    else
                                    {
                                        report.Write(
                                            option[attidx],
                                            ReportGridAlignment.Center,
                                            ReportGridFontStyle.Regular,
                                            ReportGridCellStyles.Number,
                                            SimulatorGridCellStyles.Normal
                                        );
                                    }
                                }
                                report.LineFeed(iNumRows: 1);
                            }
                        }
                    }
                }
                // Charts are built only for multi-objective searches, one for each unordered pair
                // of objectives with i < j. For example, three objectives give the pairs (0,1),
                // (0,2) and (1,2), which makes three charts per segment.
                if (searchObjectives.Count() > 1)
                {
                    for (var i = 0; i < searchObjectives.Count() - 1; i++)
                    {
                        var xlabel = searchObjectives[i].ToReportTitle(scenario.Settings.SimulationMethod, true);
                        for (var j = i + 1; j < searchObjectives.Count(); j++)
                        {
                            var ylabel = searchObjectives[j].ToReportTitle(scenario.Settings.SimulationMethod, true);
                            var series = new ObservableCollection<NumericChartSeries>();
                            // Ranks are visited in ascending order, and a rank's IDs are matched
                            // against the reported results only. Ranks whose results fell outside
                            // the Take limit therefore add nothing.
                            foreach (var rank in labels.Values.Distinct().OrderBy(tmp => tmp))
                            {
                                var rankids = labels.Where(tmp => tmp.Value == rank).Select(tmp => tmp.Key).ToList();
                                var results = searchResults.Where(tmp => rankids.Contains(tmp.ID)).ToList();

                                // A rank may have no results among the reported ones; skip it so no empty series is added.
                                if (results.Count == 0)
                                {
                                    continue;
                                }

                                // Each point plots objective i on the x-axis against objective j
                                // on the y-axis, using the same positional scores as the tables.
                                // The result Index labels the point, so it can be matched to its
                                // detail block.
                                series.Add(new NumericChartSeries
                                {
                                    SeriesLabel = $"Domination Rank {rank}",
                                    Type = ChartType.Scatter,
                                    XValueType = searchObjectives[i].ToValueType(scenario.Settings.SimulationMethod, true),
                                    YValueType = searchObjectives[j].ToValueType(scenario.Settings.SimulationMethod, true),
                                    Source = new NumericChartDataCollection(
                                        results.Select(tmp => tmp.ObjectiveScores[segment][i]),
                                        results.Select(tmp => tmp.ObjectiveScores[segment][j]),
                                        searchObjectives[i].ToValueType(scenario.Settings.SimulationMethod, true),
                                        searchObjectives[j].ToValueType(scenario.Settings.SimulationMethod, true),
                                        results.Select(tmp => tmp.Index.ToString())
                                    ),
                                    XAxisLabel = xlabel,
                                    YAxisLabel = ylabel
                                });
                            }
                            // A chart is stored under its pair of axis titles and the segment.
                            // Since axis titles are taken from the objectives, two objectives with
                            // the same title would overwrite each other's entry.
                            chartData[xlabel, ylabel, segment] = series;
                        }
                    }
                }
            }

            // The settings tab is written after every segment tab, so it comes last in the report.
            SettingsTab(report, scenario, true);

            // A non-empty chartData, which only happens with several search objectives, creates
            // the graph view model and shows the panel. Otherwise the graph panel is cleared and
            // hidden.
            if (chartData.Count > 0)
            {
                ResultGraphs = ResultGraphsViewModel.Create(chartData);
                ShowGraphPanel = true;
                GraphPanelVisible = true;
            }
            else
            {
                ResultGraphs = null;
                ShowGraphPanel = false;
                GraphPanelVisible = false;
            }
        }
    }
}
