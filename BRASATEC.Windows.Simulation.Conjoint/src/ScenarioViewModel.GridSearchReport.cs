/*
 * Builds a grid-search results report with one tab for each segment that has respondents, then a
 * settings tab. Shared inputs are worked out first: segment labels, the weighting flag, the
 * objective column lists and the attributes whose levels are formatted as prices. Each tab starts
 * with a title and any warnings. When there are more than five results, a summary table with one
 * row per result comes next, followed by respondent counts and a detail table per result. The
 * detail table has one row per main report label and then one block per netted share. Graph state
 * is cleared at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ScenarioViewModel : ViewModelBase {
        /// <summary>
        /// Reads everything from SimulationResult, so that must hold a finished search before this
        /// is called. Column headers are written first and then rows cell by cell in the same
        /// order, so any column added to a header must also be added to every row loop below it, or
        /// the cells shift left.
        /// </summary>
        private void GenerateGridSearchReport(ISimulatorReportGrid report, ConjointScenario scenario, IAttributeInfo attinfo, IUtilityDataProvider utilityprovider) {
            var mainReportLabels = SimulationResult.MainReportLabels.ToArray();
            var numSegments = SimulationResult.SegmentLabels.Count();
            var segmentLabels = SimulationResult.SegmentLabels.ToArray();

            // The "Other" segment gets no tab when its respondent count is zero. The count is only
            // looked up when the label is present, so a result without that segment never touches
            // SegmentCounts["Other"].
            if (segmentLabels.Contains("Other") && SimulationResult.SegmentCounts["Other"] == 0) {
                segmentLabels = segmentLabels.Where(l => l != "Other").ToArray();
            }

            // The comparison ignores case, so "None", "none" or an empty variable all mean
            // unweighted here. Respondent weights reported by the result still switch weighting
            // on.
            bool isWeighted = !String.IsNullOrEmpty(scenario.Settings.WeightingVariable) && String.Compare(scenario.Settings.WeightingVariable, "None", true) != 0;
            if (SimulationResult.UsingRespondentWeights) isWeighted = true;

            var objectives = scenario.Settings.SearchSettings.Objectives;
            // reportobjectives supplies the columns of each detail table. extraobjectives holds
            // the report objectives that are not search objectives and supplies the extra summary
            // columns in the single-option layout.
            var reportobjectives = objectives.Join(scenario.Settings.ReportObjectives, true).ToArray();
            var extraobjectives = scenario.Settings.ReportObjectives.Except(objectives).ToArray();

            // Removing Volume from both lists drops its columns. It also drops the None row in the
            // detail tables, because that row is only written when reportobjectives contains
            // Volume.
            if (!scenario.Settings.SimulationMethod.AllowsVolume()) {
                reportobjectives = reportobjectives.Except(ObjectiveFunction.Volume).AsArray();
                extraobjectives = extraobjectives.Except(ObjectiveFunction.Volume).AsArray();
            }

            // Item1 is compared against integer attribute indices later through Contains(i), with
            // the int widened to double. Only membership matters here, not order or count.
            List<double> attributesToFormatPrice = SimulationResult.OptionVariablesWithInterpolatedValues.Select(tuple => tuple.Item1).Distinct().ToList(); // only distinct values are required
            
            // The price attribute of each incremental price table is appended as well. An
            // attribute already in the list may be added twice, which only repeats a value that
            // Contains checks.
            if (Exercise.PricingInfo.HasIncrementalPricingTables) {
                for (int tableIndex = 0; tableIndex < Exercise.PricingInfo.Count; tableIndex++) {
                    var table = Exercise.PricingInfo.GetTable(tableIndex);
                    if (table.Type == PricingTableType.IncrementalPrice) {
                        attributesToFormatPrice.Add(table.PriceAttribute);
                    }
                }
            }

            // Colour used as the background of highlighted cells, marking options and attribute
            // levels that a search result changed.
            var attributeHighlightBrush = System.Windows.Media.Color.FromArgb(255, 79, 129, 189);
            // With int.MaxValue, Take(max) keeps every sorted result, so each result gets a
            // summary row and a detail table.
            var max = int.MaxValue;

            foreach (var segmentlabel in segmentLabels) {
                Dictionary<string, int> ids = null;
                // GetSortedSearchResults fills ids, which maps each result ID to the value shown
                // in the first summary column. It is reset to null for every segment so one tab
                // never reuses another's map.
                var searchresults = SimulationResult.GetSortedSearchResults(segmentlabel, objectives, ref ids).Take(max).ToArray();

                // A single remaining segment, counted after "Other" may have been dropped, gets
                // the plain tab name. Otherwise the segment label is appended so that tab names
                // differ.
                if (segmentLabels.Count() == 1) {
                    report.AddTab("Search Results");
                } else {
                    report.AddTab($"Search Results ({ segmentlabel })");
                }
                
                report.Write("Simulation Results", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 24);

                // The same warnings are repeated on every segment tab, each on its own line below
                // the title.
                if (SimulationResult.Warnings != null && SimulationResult.Warnings.Count() > 0) {
                    foreach (var warning in SimulationResult.Warnings) {
                        report.LineFeed(1);
                        report.Write(warning, BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Italic, SimulatorGridCellStyles.Normal, null, System.Windows.Media.Colors.DarkRed, null);
                    }
                }

                {
                    // The summary table, and the Details heading at the second check below, appear
                    // only when there are more than five results. With five or fewer, the tab goes
                    // straight to counts and detail tables.
                    if (searchresults.Count() > 5) {
                        // The options varied by the first result decide the layout for every row.
                        // When exactly one option is varied, the summary can show that option's
                        // attribute levels and extra objectives as columns.
                        int optionCount = searchresults[0].OptionVariableValues.Select(ov => ov.Option).Distinct().Count();
                        if (optionCount == 1) {
                            report.LineFeed(2);
                            report.Write("Summary", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);
                            report.LineFeed(2);

                            // With several objectives the first two columns are rank and result
                            // index. With one objective only a single "Result" column precedes the
                            // scores.
                            if (objectives.Count() > 1) {
                                report.Write("Domination Rank", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                                report.Write("Result Index", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                            } else {
                                report.Write("Result", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                            }
                            foreach (var objective in objectives) {
                                report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod), BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                            }
                            foreach (var objective in extraobjectives) {
                                report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod), BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                            }
                            for (int i = 0; i < attinfo.AttributeCount; ++i) {
                                report.Write(attinfo.GetAttributeLabel(i), BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                            }
                            report.LineFeed(1);

                            // Single() cannot fail here because the distinct count was just
                            // checked to be one.
                            var optionIndex = searchresults[0].OptionVariableValues.Select(ov => ov.Option).Distinct().Single();
                            // The option index is a position in OptionLabels, and it is mapped to
                            // the scenario option by label. First() throws if no scenario option
                            // carries that label.
                            var optionLabel = SimulationResult.OptionLabels.ToArray()[optionIndex];
                            var option = scenario.Options.Where(m => m.Label == optionLabel).First();

                            // Holds the sorted attribute indices that the first result varies.
                            // These are the attribute columns that show searched values and get
                            // highlighting in each summary row.
                            var orderedExtraObjectives = searchresults[0].OptionVariableValues.Select(ov => ov.Variable).OrderBy(index => index).ToArray();

                            foreach (var searchresult in searchresults) {
                                // The first cell comes from the ids map filled for this segment,
                                // so every result ID must be a key there.
                                report.Write(ids[searchresult.ID], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);

                                if (objectives.Count() > 1) {
                                    report.Write(searchresult.Index, BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                                }

                                // Scores are stored per segment and in the same order as
                                // objectives. The cell style for column i is taken from
                                // objectives[i].
                                var objectiveValues = searchresult.ObjectiveScores[segmentlabel];

                                for (int i = 0; i < objectiveValues.Count(); ++i) {
                                    report.Write(objectiveValues[i], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, objectives[i].ToCellStyle(scenario.Settings.SimulationMethod));
                                }

                                foreach (var objective in extraobjectives) {
                                    // Extra objectives are not part of the scores, so they are
                                    // read from this segment's results for the single varied
                                    // option.
                                    var val = searchresult.OptionResults.Get(segmentlabel, optionLabel)[objective];
                                    report.Write(val.Value, BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, objective.ToCellStyle(scenario.Settings.SimulationMethod));
                                }

                                for (int i = 0; i < attinfo.AttributeCount; ++i) {
                                    // A varied attribute shows the level this result chose,
                                    // formatted and highlighted. Any other attribute shows the
                                    // option's fixed level, option[i].
                                    if (orderedExtraObjectives.Contains(i)) {
                                        // Single() throws if a result has no value, or more than
                                        // one value, for an attribute that the first result
                                        // varied.
                                        var searchresultValue = searchresult.OptionVariableValues.Where(ov => ov.Variable == i).Select(o => o.Value).Single();

                                        report.Write(FormatLevelValue(attinfo, i, searchresultValue, attributesToFormatPrice.Contains(i)), BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal, null, attributeHighlightBrush);
                                    } else {
                                        report.Write(option[i], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal);
                                    }
                                }
                                report.LineFeed(1);

                            }
                            report.LineFeed(1);
                        } else {
                            // When several options are varied, attribute columns cannot belong to
                            // one option. This layout therefore shows only the rank or result
                            // columns and the objective scores.
                            report.LineFeed(2);
                            report.Write("Summary", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);
                            report.LineFeed(2);

                            if (objectives.Count() > 1) {
                                report.Write("Domination Rank", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                                report.Write("Result Index", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                            } else {
                                report.Write("Result", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                            }
                            foreach (var objective in objectives) {
                                report.Write(objective.ToReportTitle(scenario.Settings.SimulationMethod), BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                            }
                            report.LineFeed(1);

                            foreach (var searchresult in searchresults) {
                                report.Write(ids[searchresult.ID], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);

                                if (objectives.Count() > 1) {
                                    report.Write(searchresult.Index, BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                                }
                                var objectiveValues = searchresult.ObjectiveScores[segmentlabel];

                                for (int i = 0; i < objectiveValues.Count(); ++i) {
                                    report.Write(objectiveValues[i], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, objectives[i].ToCellStyle(scenario.Settings.SimulationMethod));
                                }
                                report.LineFeed(1);
                            }
                            report.LineFeed(1);
                        }
                    }
                    if (searchresults.Count() > 5) {
                        report.Write("Details", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);
                    }
                    // Respondent counts are shown only for individual-level utilities. Weighted
                    // runs add the weighted total and the effective sample size for this segment.
                    if (utilityprovider.UtilityType == UtilityType.Individual) {
                        //detail section lists respondent counts per segment
                        report.LineFeed(2);
                        report.Write("Respondent Count", BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal);
                        report.Write(SimulationResult.SegmentCounts[segmentlabel], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                        if (isWeighted) {
                            report.LineFeed(1);
                            report.Write("Weighted Respondent Total", BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal);
                            report.Write(SimulationResult.SegmentWeights[segmentlabel], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                            report.LineFeed(1);
                            report.Write("Effective Sample Size", BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal);
                            report.Write(SimulationResult.SegmentESS[segmentlabel], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                        }
                    }
                    // Each result gets its own detail table. Its header is Label, then the report
                    // objectives, then one column per attribute, and every row below writes cells
                    // in that order.
                    foreach (var searchresult in searchresults) {
                        report.LineFeed(2);
                        report.Write("Label", BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                        foreach (var reportObjective in reportobjectives) {
                            report.Write(reportObjective.ToReportTitle(scenario.Settings.SimulationMethod), BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                        }
                        for (int i = 0; i < attinfo.AttributeCount; ++i) {
                            report.Write(attinfo.GetAttributeLabel(i), BRASATEC.Analysis.ReportGridAlignment.Center, BRASATEC.Analysis.ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.Header, SimulatorGridCellStyles.Normal);
                        }

                        report.LineFeed(1);

                        // Rows follow the order of MainReportLabels. Each label is either the None
                        // label, a netted share or a scenario option label.
                        var labels = mainReportLabels;

                        foreach (var label in labels) {
                            var isNettedShare = SimulationResult.NettedShareLabels.Contains(label);
                            
                            // The None row is written only when Volume is reported. Otherwise this
                            // label adds nothing except the line feed at the end of the loop body.
                            if (label == SimulationResult.NoneLabel) {
                                if (reportobjectives.ContainsAny(ObjectiveFunction.Volume)) {
                                    report.Write(SimulationResult.NoneLabel, ReportGridAlignment.Center, ReportGridFontStyle.Regular, ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal);

                                    foreach (var reportObjective in reportobjectives) {
                                        // GetOrDefault allows a missing None entry. Any objective
                                        // without a value for None shows "N/A" instead of
                                        // throwing.
                                        var optionResult = searchresult.OptionResults.GetOrDefault(segmentlabel, SimulationResult.NoneLabel);

                                        if (optionResult != null && optionResult.ContainsKey(reportObjective)) {
                                            report.Write(optionResult[reportObjective].Value, BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, reportObjective.ToCellStyle(scenario.Settings.SimulationMethod));
                                        }
                                        else {
                                            report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal);
                                        }

                                    }
                                }
                            }
                            else if (isNettedShare) {
                                // A netted share label maps to the option labels it combines. The
                                // row is highlighted when this result varied any of those options.
                                var netVar = scenario.Settings.NettedShareVariables[label];

                                var includedoptionlabels = netVar;
                                var includedoptionindices = scenario.Options.IndicesOf((optionx) => includedoptionlabels.Contains(optionx.Label)).ToArray();

                                var hasOptionValue = searchresult.OptionVariableValues.Any(ov => includedoptionindices.Contains(ov.Option));

                                var weight = hasOptionValue ? ReportGridFontStyle.Bold : ReportGridFontStyle.Regular;
                                var weightBackground = hasOptionValue ? attributeHighlightBrush : (System.Windows.Media.Color?)null;

                                report.Write(label, BRASATEC.Analysis.ReportGridAlignment.Center, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal, null, weightBackground);

                                foreach (var objective in reportobjectives) {
                                    // Get(...) is used without a fallback here, so each netted
                                    // share must have a result entry for every report objective in
                                    // this segment.
                                    report.Write(searchresult.OptionResults.Get(segmentlabel, label)[objective].Value, BRASATEC.Analysis.ReportGridAlignment.Right, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, objective.ToCellStyle(scenario.Settings.SimulationMethod), null, weightBackground);
                                }

                                // A netted share spans several options and has no single attribute
                                // level, so each attribute cell shows "..." in the row's style.
                                for (int i = 0; i < attinfo.AttributeCount; ++i) {
                                    report.Write("...", BRASATEC.Analysis.ReportGridAlignment.Right, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal, null, weightBackground);
                                }
                                
                            } else {
                                // The row label is matched to a scenario option by label. The
                                // whole row is bold and highlighted when this result varied any
                                // attribute of that option.
                                var optionidx = scenario.Options.IndexOf((optionx) => optionx.Label == label);
                                var option = scenario.Options[optionidx];

                                var hasOptionValue = searchresult.OptionVariableValues.Any(ov => ov.Option == optionidx);

                                var weight = hasOptionValue ? ReportGridFontStyle.Bold : ReportGridFontStyle.Regular;
                                var weightBackground = hasOptionValue ? attributeHighlightBrush : (System.Windows.Media.Color?)null;

                                report.Write(label, BRASATEC.Analysis.ReportGridAlignment.Center, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal, null, weightBackground);

                                foreach (var objective in reportobjectives) {
                                    report.Write(searchresult.OptionResults.Get(segmentlabel, label)[objective].Value, BRASATEC.Analysis.ReportGridAlignment.Right, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, objective.ToCellStyle(scenario.Settings.SimulationMethod), null, weightBackground);
                                }

                                for (int i = 0; i < attinfo.AttributeCount; ++i) {
                                    // A result holds at most one value per option and attribute,
                                    // which the Single() call below requires. When there is no
                                    // value, the option's own level is shown.
                                    var optionValues = searchresult.OptionVariableValues.Where(ov => ov.Option == optionidx && ov.Variable == i);
                                    if (optionValues.Count() > 0) {
                                        var searchresultValue = optionValues.Single().Value;

                                        report.Write(FormatLevelValue(attinfo, i, searchresultValue, attributesToFormatPrice.Contains(i)), BRASATEC.Analysis.ReportGridAlignment.Right, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal, null, weightBackground);
                                    } else {
                                        // Unchanged levels stay regular with no background even
                                        // inside a highlighted row, so only the cells the search
                                        // changed stand out.
                                        report.Write(option[i], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal);
                                    }
                                }
                            }
                            report.LineFeed(1);
                        }

                        // After the main rows, each netted share is broken out under its own
                        // subtitle. It gets one row per member option, following the same rules as
                        // ordinary option rows.
                        if (scenario.Settings.NettedShareVariables.Count > 0) {
                            foreach (var nsLabel in SimulationResult.NettedShareLabels) {
                                var nsVar = scenario.Settings.NettedShareVariables[nsLabel];
                                var includedoptionlabels = nsVar;

                                report.LineFeed(1);
                                report.Write("Netted Share: " + nsLabel, ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.Subtitle, SimulatorGridCellStyles.Normal);
                                report.LineFeed(1);

                                // Member options are listed in the order stored in the netted
                                // share's label array. Each label is resolved to its index in
                                // scenario.Options.
                                for (int p = 0; p < includedoptionlabels.Length; p++) {
                                    var optionidx = scenario.Options.IndexOf(optionx => optionx.Label == includedoptionlabels[p]);
                                    var option = scenario.Options[optionidx];

                                    var hasOptionValue = searchresult.OptionVariableValues.Any(ov => ov.Option == optionidx);

                                    var weight = hasOptionValue ? ReportGridFontStyle.Bold : ReportGridFontStyle.Regular;
                                    var weightBackground = hasOptionValue ? attributeHighlightBrush : (System.Windows.Media.Color?)null;
                                    // The member label cell gets the row's font weight but no
                                    // highlight background. Its objective cells and varied
                                    // attribute cells do get the background.
                                    report.Write(includedoptionlabels[p], BRASATEC.Analysis.ReportGridAlignment.Center, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal);

                                    foreach (var objective in reportobjectives) {
                                        report.Write(searchresult.OptionResults.Get(segmentlabel, includedoptionlabels[p])[objective].Value, BRASATEC.Analysis.ReportGridAlignment.Right, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, objective.ToCellStyle(scenario.Settings.SimulationMethod), null, weightBackground);
                                    }

                                    for (int i = 0; i < attinfo.AttributeCount; ++i) {
                                        var optionValues = searchresult.OptionVariableValues.Where(ov => ov.Option == optionidx && ov.Variable == i);
                                        if (optionValues.Count() > 0) {
                                            var searchresultValue = optionValues.Single().Value;

                                            report.Write(FormatLevelValue(attinfo, i, searchresultValue, attributesToFormatPrice.Contains(i)), BRASATEC.Analysis.ReportGridAlignment.Right, weight, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal, null, weightBackground);
                                        } else {
                                            report.Write(option[i], BRASATEC.Analysis.ReportGridAlignment.Right, BRASATEC.Analysis.ReportGridFontStyle.Regular, BRASATEC.Analysis.ReportGridCellStyles.Bold, SimulatorGridCellStyles.Normal);
                                        }
                                    }
                                    report.LineFeed(1);
                                }
                            }
                        }
                    }
                }
            }

            // The settings tab is added once, after all segment tabs. This method builds no
            // graphs, so the graph results are cleared and the graph panel is hidden.
            SettingsTab(report, scenario, search: true);
            ResultGraphs = null;
            ShowGraphPanel = false;
            GraphPanelVisible = false;
        }
    }
}
