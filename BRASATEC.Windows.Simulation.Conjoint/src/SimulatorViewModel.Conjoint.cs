/*
 * Turns the stored sensitivity runs of a conjoint simulation into line charts and a tabbed report
 * grid, with one tab per attribute that the runs vary. BasicSensitivity first flattens every run
 * into one item per option and varied attribute, then groups those items by attribute. For each
 * group it fills chart series keyed by attribute label, objective title and segment, and writes
 * summary tables, segment sizes and a per-run detail table to the report. All numbers come from
 * the shared SimulationResult, looked up by segment, run ID and option or net label. The chart
 * collections are handed to ResultGraphs only after every attribute is done, and the graph panel
 * is then shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data;
using Synetors.Documents.Excel;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    partial class ScenarioViewModel : ViewModelBase
    {
        #region Private Methods

        /// <summary>
        /// Writes one report tab per varied attribute and collects chart series for every
        /// attribute, objective and segment. None of the arguments are checked for null, and each
        /// one is used. With an empty objectives array, no series or summary tables are produced,
        /// but each tab still gets its headings, segment sizes and run sections.
        /// </summary>
        private void BasicSensitivity(ISimulatorReportGrid report, ConjointScenario scenario, IAttributeInfo attinfo, ObjectiveFunction[] objectives, IUtilityDataProvider utilityprovider)
        {
            // This is computed from the full label list before "Other" may be dropped below, so an
            // empty "Other" segment still counts toward the multiple-segment layouts used later.
            bool bMultipleSegments = SimulationResult.SegmentLabels.Count() > 1;
            string[] astrSegments = SimulationResult.SegmentLabels.ToArray();

            //
            // If the Other Segment is empty, don't report it...
            //

            if (astrSegments.Contains("Other") && SimulationResult.SegmentCounts["Other"] == 0)
            {
                // Example: labels {"Total", "North", "Other"} where "Other" has a count of 0
                // become {"Total", "North"}. Every later table and graph loops over this trimmed
                // list.
                astrSegments = astrSegments.Where(l => l != "Other").ToArray();
            }

            //
            // Determine whether we need weighted respondent groups...
            //

            bool bWeightedRespondentGroups = !(String.IsNullOrEmpty(scenario.Settings.WeightingVariable) || String.Compare(scenario.Settings.WeightingVariable, "None", true) == 0) ||
                                                SimulationResult.UsingRespondentWeights;
            //
            // Transparent netting...
            //

            Color clrNetForeground = Color.FromArgb((byte)255, (byte)79, (byte)129, (byte)189);
            // This holds the labels of netted shares, which are groups of products reported as one
            // line. Copying them into a list means a null NettedShareLabels simply leaves the list
            // empty, so every later loop over nets does nothing.
            List<string> lstNettedShareLabels = new List<string>();

            if (SimulationResult.NettedShareLabels != null)
            {
                lstNettedShareLabels.AddRange(SimulationResult.NettedShareLabels);
            }

            // 
            // Assemble all the information we will need to report...
            //

            List<SensitivityRunItem> lstAllResults = new List<SensitivityRunItem>();

            // The runs are read once here to build the flat item list. They are read again per
            // attribute further down, when the detail tables are written.
            for (int i = 0; i < SimulationResult.SensitivityResultCount; i++)
            {
                // A single run can change several option/variable pairs at once. Each pair becomes
                // its own item, and all of them share the run's ID.
                SimulationResult.SensitivityRunInfo s = SimulationResult.GetSensitivityRunInfo(i);

                foreach (var o in s.OptionVariableValues)
                {
                    // Example: run 7 sets option 2 and option 3 of variable 1 to 10.0. This gives
                    // two items with RunID 7, Attribute 1 and Value 10.0, one for Product 2 and
                    // one for Product 3.
                    SensitivityRunItem item = new SensitivityRunItem();

                    item.RunID = s.ID;
                    item.Product = o.Option;
                    item.Attribute = o.Variable;
                    item.Value = o.Value;
                    // The prohibited flag is false when the run has no ProhibitedConcepts array.
                    // Otherwise it is true only if this option's index is listed in that array.
                    item.IsProhibited = s.ProhibitedConcepts != null && s.ProhibitedConcepts.Contains(o.Option);

                    lstAllResults.Add(item);
                }
            }

            //
            // Build each graph...
            //

            var resultGraphs = new MultikeyDictionary<string, ObservableCollection<NumericChartSeries>>(3);

            // Grouping by the varied variable index and sorting by it makes the report tabs and
            // graphs appear in ascending attribute order, whatever order the runs were stored in.
            foreach (var attGroup in lstAllResults.GroupBy(x => x.Attribute).OrderBy(g => g.Key))
            {
                // att is an attribute index. It is used both to label graphs and tabs, through
                // GetAttributeLabel, and later to pick out the runs that touch this attribute.
                int att = attGroup.Key;

                //
                // Determine the set of products we will graph...
                //

                int[] prods = attGroup.Select(x => x.Product).Distinct().OrderBy(p => p).ToArray();
                // values is the sorted set of distinct levels tested for this attribute across all
                // products. It is the reference row for the consistency check and the shared
                // header row of the consistent table layout. It is never empty, because a group
                // always has at least one item.
                double[] values = attGroup.Select(x => x.Value).Distinct().OrderBy(v => v).ToArray();

                // Maps each net label to the product indices it covers that were actually varied
                // for this attribute. Nets that cover none of those products are left out, so they
                // get no chart line or table row on this tab.
                var dicNetsToReport = new Dictionary<string, int[]>();

                foreach (var net in lstNettedShareLabels)
                {
                    // The settings map a net label to the product labels it combines. If a label
                    // from NettedShareLabels is missing from this dictionary, the indexer throws
                    // KeyNotFoundException.
                    var prodlabels = scenario.Settings.NettedShareVariables[net];
                    // Example: a net over {"A","B"} with MainReportLabels {"A","B","C"} gives
                    // indices {0,1}. If only product 1 was varied for this attribute, only {1} is
                    // kept below.
                    var ndcs = SimulationResult.MainReportLabels.IndicesOf(l => prodlabels.Contains(l)).ToArray();
                    
                    if (ndcs.Any(x => prods.Contains(x)))
                    {
                        dicNetsToReport[net] = ndcs.Where(x => prods.Contains(x)).ToArray();
                    }
                }

                //
                // Do we have consistent runs for this attribute?
                //

                bool bConsistentRuns = true;

                //
                // Graph all the results for the sensitivity runs...
                //

                foreach (var objective in objectives)
                {
                    // The same title string is used as the middle part of the graph key and as the
                    // Y axis label, so both stay in step.
                    string func = objective.ToReportTitle(scenario.Settings.SimulationMethod, true);

                    // For objectives other than Share, the "None" label is removed. A product
                    // index is then read against this shorter array for series labels and result
                    // lookups.
                    string[] astrOptionLabels = SimulationResult.OptionLabels.ToArray();

                    if (objective != ObjectiveFunction.Share)
                    {
                        astrOptionLabels = astrOptionLabels.Where(t => t != "None").ToArray();
                    }

                    foreach (string segment in astrSegments)
                    {
                        // One empty series collection is created per segment for this attribute
                        // and objective before any product series are added. An existing
                        // collection under the same three-part key is replaced.
                        resultGraphs[new[] { attinfo.GetAttributeLabel(att), func, segment }] = 
                            new ObservableCollection<NumericChartSeries>();
                    }

                    foreach (int prod in prods)
                    {
                        // The items for one product are sorted by level, so each line is drawn
                        // left to right. Example: levels 30, 10, 20 become X values 10, 20, 30
                        // with Y values from the matching runs.
                        var lstThisProductResults = attGroup
                            .Where(x => x.Product == prod).OrderBy(x => x.Value).ToList();

                        foreach (var segment in astrSegments)
                        {
                            // Each Y value comes from SimulationResult.Results, keyed by segment,
                            // the run that produced that level, and the product label, and then
                            // reads the current objective. The same X/Y series is added once for
                            // every segment.
                            resultGraphs[new[] { attinfo.GetAttributeLabel(att), func, segment }].Add(
                                new NumericChartSeries()
                                {
                                    SeriesLabel = astrOptionLabels[prod],
                                    Type = ChartType.Line,
                                    YValueType = objective.ToValueType(scenario.Settings.SimulationMethod, false),
                                    Source = new NumericChartDataCollection(lstThisProductResults.Select(x => x.Value),
                                        lstThisProductResults.Select(x => SimulationResult.Results[new[] { segment, x.RunID, astrOptionLabels[prod] }][objective].Value),
                                        ChartValueType.Number, objective.ToValueType(scenario.Settings.SimulationMethod, true)),
                                    XAxisLabel = attinfo.GetAttributeLabel(att),
                                    YAxisLabel = func
                                });
                        }

                        // This stays true only while every product's sorted level sequence matches
                        // values according to the CompareTo extension. Once false, it stays false
                        // for the rest of this attribute, which switches the summary tables to
                        // per-product headers.
                        bConsistentRuns &=
                            lstThisProductResults.Select(x => x.Value).CompareTo(values);
                    }

                    foreach (var net in dicNetsToReport.Keys)
                    {
                        // Items for all products in the net are grouped by level, and the first
                        // item of each group gives the run ID. So a net contributes one point per
                        // distinct level, read from Results under the net's label rather than a
                        // product label.
                        var netResults = attGroup
                               .Where(x => dicNetsToReport[net].Contains(x.Product))
                               .GroupBy(x => x.Value)
                               .Select(x => x.First())
                               .OrderBy(x => x.Value)
                               .ToList();

                        foreach (var segment in astrSegments)
                        {
                            resultGraphs[new[] { attinfo.GetAttributeLabel(att), func, segment }].Add(
                                new NumericChartSeries()
                                {
                                    SeriesLabel = net,
                                    Type = ChartType.Line,
                                    YValueType = objective.ToValueType(scenario.Settings.SimulationMethod, false),
                                    Source = new NumericChartDataCollection(netResults.Select(x => x.Value),
                                        netResults.Select(x => SimulationResult.Results[new[] { segment, x.RunID, net }][objective].Value),
                                        ChartValueType.Number, objective.ToValueType(scenario.Settings.SimulationMethod, true)),
                                    XAxisLabel = attinfo.GetAttributeLabel(att),
                                    YAxisLabel = func
                                });
                        }

                        // Each net's level sequence is checked against values as well, so a net
                        // that covers a different set of levels also triggers the per-product
                        // layout.
                        bConsistentRuns &=
                            netResults.Select(x => x.Value).CompareTo(values);
                    }
                }

                //
                // Ditto for tables...
                //

                report.AddTab(attinfo.GetAttributeLabel(att));

                //
                // Warnings...
                //

                if (SimulationResult.Warnings != null && SimulationResult.Warnings.Count() > 0)
                {
                    // The same warnings are written in dark red at the top of every attribute tab,
                    // each on its own row, followed by one blank row.
                    foreach (string strWarning in SimulationResult.Warnings)
                    {
                        report.Write(strWarning, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.HasForegroundColor, SimulatorGridCellStyles.Normal, default(int?), Colors.DarkRed);
                        report.LineFeed();
                    }

                    report.LineFeed();
                }

                report.Write("Simulation Results", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 24);
                report.LineFeed(2);

                //
                // Relocated total results to the top of the report...
                //

                foreach (string strSegment in astrSegments)
                {
                    //
                    // Exclude this heading if there is only one segment...
                    //

                    if (astrSegments.Count() == 1)
                    {
                        // With one segment, the heading is a plain "Summary" followed by a blank
                        // row. With several segments, each block is titled with its segment name
                        // and followed by a single line feed.
                        report.Write("Summary", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);
                        report.LineFeed(2);
                    }
                    else
                    {
                        report.Write(String.Format("Results Summary ({0})", strSegment), ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);
                        report.LineFeed();
                    }

                    //
                    // This is a little cumbersome since we may have different ways of displaying these values in reports vs. charts, 
                    // but the simulation console does report these values identically, so we need to go through the same steps...
                    //
                    
                    foreach (ObjectiveFunction objective in objectives)
                    {
                        string func = objective.ToReportTitle(scenario.Settings.SimulationMethod, true);

                        //
                        // We need to handle the None option explicitly here, since we do not use results for it elsewhere even if it's available...
                        //

                        string[] astrOptionLabels = SimulationResult.OptionLabels.ToArray();

                        // This repeats the None filtering used for the graphs. It keeps the
                        // product indices in prods pointing at the same labels in the tables as in
                        // the charts.
                        if (objective != ObjectiveFunction.Share)
                        {
                            astrOptionLabels = astrOptionLabels.Where(t => t != "None").ToArray();
                        }
                        
                        // The cell style depends on the objective and the simulation method. It is
                        // passed with every numeric result cell of this objective so they share a
                        // display style.
                        SimulatorGridCellStyles styleObjective = objective.ToCellStyle(scenario.Settings.SimulationMethod);

                        report.Write(func, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor);
                        report.LineFeed();

                        // In the consistent layout, one header row of levels serves all products
                        // and nets, so each product row has exactly one cell per entry in values,
                        // in ascending order.
                        if (bConsistentRuns)
                        {
                            report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);

                            // All headers use the largest precision found among the levels.
                            // Example: if GetPrecision gives 2 for 2.25 and 1 for 1.5, the format
                            // is F2, so the headers read 1.50 and 2.25.
                            int nValuePrecision = values.Select(v => v.GetPrecision()).Max();
                            // A new UniqueLabelManager is made for each header row, so Uniqueify
                            // only considers the labels within that one row.
                            var styleHeader = new UniqueLabelManager();

                            foreach (var value in values)
                            {
                                // A space is appended before Uniqueify is called, and the result
                                // is trimmed afterwards, so the written header carries no trailing
                                // space.
                                string valueHeader = styleHeader.Uniqueify(value.ToString(String.Format("F{0}", nValuePrecision)) + " ", true).Trim();
                                report.Write(valueHeader, ReportGridAlignment.Right, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                            }
                            
                            report.LineFeed();

                            //
                            // BRASATEC Web can do better in this case (one level of heading and one level of stubs), but in Console we need two levels of heading (products and sensitivity run IDs) 
                            //

                            foreach (int prod in prods)
                            {
                                // The product's items are sorted by level so that the result cells
                                // line up with the level headers written above.
                                var tmp = attGroup.Where(x => x.Product == prod).OrderBy(x => x.Value).ToList();

                                report.Write(astrOptionLabels[prod], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor);

                                for (int i = 0; i < tmp.Count; i++)
                                {
                                    // Results are read for the segment of this summary block, not
                                    // always "Total", so each segment block shows its own figures.
                                    double dblResult = SimulationResult.Results[new[] { strSegment, tmp[i].RunID, astrOptionLabels[prod] }][objective].Value;

                                    report.Write(dblResult, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective);
                                }

                                report.LineFeed();
                            }

                            foreach (var net in dicNetsToReport.Keys)
                            {
                                // Net rows use the same first-item-per-level selection as the net
                                // chart lines. They are written in italics to set them apart from
                                // product rows.
                                var netResults = attGroup.Where(x => dicNetsToReport[net].Contains(x.Product))
                                       .GroupBy(x => x.Value)
                                       .Select(x => x.First())
                                       .OrderBy(x => x.Value)
                                       .ToList();

                                report.Write(net, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor);

                                for (int i = 0; i < netResults.Count; i++)
                                {
                                    double dblResult = SimulationResult.Results[new[] { strSegment, netResults[i].RunID, net }][objective].Value;

                                    report.Write(dblResult, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, styleObjective);
                                }

                                report.LineFeed();
                            }

                            report.LineFeed(2);
                        }
                        else
                        {
                            // In the inconsistent layout, each product gets its own two-row block:
                            // a header of that product's own levels and then its results. This
                            // way, products tested at different levels never share columns.
                            foreach (int prod in prods)
                            {
                                var tmp = attGroup.Where(x => x.Product == prod).OrderBy(x => x.Value).ToList();

                                report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                                // tmp cannot be empty here, because every product in prods came
                                // from this attribute group. Max therefore always has at least one
                                // precision to compare.
                                int nValuePrecision = tmp.Select(v => v.Value).Select(v => v.GetPrecision()).Max();
                                var styleHeader = new UniqueLabelManager();

                                foreach (var run in tmp)
                                {
                                    string valueHeader = styleHeader.Uniqueify(run.Value.ToString(String.Format("F{0}", nValuePrecision)) + " ", true).Trim();
                                    report.Write(valueHeader, ReportGridAlignment.Right, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                                }
                                
                                report.LineFeed();

                                report.Write(astrOptionLabels[prod], ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor);

                                for (int i = 0; i < tmp.Count; i++)
                                {
                                    double dblResult = SimulationResult.Results[new[] { strSegment, tmp[i].RunID, astrOptionLabels[prod] }][objective].Value;

                                    report.Write(dblResult, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective);
                                }

                                report.LineFeed(2);
                            }

                            foreach (var net in dicNetsToReport.Keys)
                            {
                                // Each net also gets its own header row made from its own levels,
                                // since its levels may differ from the shared values.
                                var netResults = attGroup.Where(x => dicNetsToReport[net].Contains(x.Product))
                                       .GroupBy(x => x.Value)
                                       .Select(x => x.First())
                                       .OrderBy(x => x.Value)
                                       .ToList();

                                report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);

                                // netResults is not empty, because a net is only in
                                // dicNetsToReport if it covers at least one product varied for
                                // this attribute.
                                int nValuePrecision = netResults.Select(v => v.Value).Select(v => v.GetPrecision()).Max();
                                var styleHeader = new UniqueLabelManager();

                                foreach (double value in netResults.Select(x => x.Value))
                                {
                                    string valueHeader = styleHeader.Uniqueify(value.ToString(String.Format("F{0}", nValuePrecision)) + " ", true).Trim();
                                    report.Write(valueHeader, ReportGridAlignment.Right, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                                }

                                report.LineFeed();

                                report.Write(net, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor);

                                for (int i = 0; i < netResults.Count; i++)
                                {
                                    double dblResult = SimulationResult.Results[new[] { strSegment, netResults[i].RunID, net }][objective].Value;

                                    report.Write(dblResult, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, styleObjective);
                                }

                                report.LineFeed(2);
                            }
                        }
                    }
                }

                //
                // Details Header (Segment Sizes & Sensitivity Run Details)...
                //

                report.Write("Details", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, 18);
                report.LineFeed(2);

                // Segment sizes are reported only when the utilities are draws. For other utility
                // types, the Details heading is followed directly by the per-run tables.
                if (utilityprovider.UtilityType == UtilityType.Draws)
                {
                    if (!bMultipleSegments)
                    {
                        report.Write("Respondent Count", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor);
                        // With a single segment, the sizes are read from the "Total" entries of
                        // the count, weight and effective sample size maps.
                        report.Write(SimulationResult.SegmentCounts["Total"]);

                        // Weighted rows appear when a weighting variable is set and is not "None",
                        // compared case-insensitively, or when the result says respondent weights
                        // were used. Example: a WeightingVariable of "none" with no respondent
                        // weights hides these rows.
                        if (bWeightedRespondentGroups)
                        {
                            report.LineFeed();

                            report.Write("Weighted Respondent Total", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor);
                            report.Write(SimulationResult.SegmentWeights["Total"]);
                            report.LineFeed();

                            report.Write("Effective Sample Size", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor);
                            report.Write(SimulationResult.SegmentESS["Total"]);
                        }

                        report.LineFeed(2);
                    }
                    else
                    {
                        // The last argument makes this heading span one column per reported
                        // segment, so it sits over the segment name cells written on the next row.
                        report.Write("Segment Sizes", ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.NoFoldSeparator, SimulatorGridCellStyles.Normal, default(int?), default(Color?), astrSegments.Length);
                        report.LineFeed();

                        // The empty cell fills the row-label column, so the segment names line up
                        // over their count, weight and effective sample size cells.
                        report.Write(); // This is a bit strange, but we need this to be a spacer...

                        foreach (string strSegment in astrSegments)
                        {
                            report.Write(strSegment, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                        }

                        report.LineFeed();
                        report.Write("Respondent Count", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor);

                        foreach (string strSegment in astrSegments)
                        {
                            report.Write(SimulationResult.SegmentCounts[strSegment]);
                        }

                        if (bWeightedRespondentGroups)
                        {
                            report.LineFeed();

                            report.Write("Weighted Respondent Total", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor);
                            foreach (string strSegment in astrSegments)
                            {
                                report.Write(SimulationResult.SegmentWeights[strSegment]);
                            }

                            report.LineFeed(); 
                            
                            report.Write("Effective Sample Size", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor);

                            foreach (string strSegment in astrSegments)
                            {
                                report.Write(SimulationResult.SegmentESS[strSegment]);
                            }
                        }

                        // Three line feeds separate the multiple-segment size table from the run
                        // sections, one more than after the single-segment block.
                        report.LineFeed(3);
                    }
                }

                //
                // Sensitivity run by sensitivity run output...
                //

                for (int nCurrentRun = 0; nCurrentRun < SimulationResult.SensitivityResultCount; nCurrentRun++)
                {
                    // All runs are scanned again for every attribute. Runs that do not vary this
                    // attribute are skipped, so each tab lists only its own runs.
                    SimulationResult.SensitivityRunInfo runinfo = SimulationResult.GetSensitivityRunInfo(nCurrentRun);

                    // Example: while writing the tab for attribute 2, a run that only set variable
                    // 1 is skipped, and a run that set variable 2 for any option is kept.
                    if (!runinfo.OptionVariableValues.Any(x => x.Variable == att))
                    {
                        continue;
                    }

                    foreach (var objective in objectives)
                    {
                        string func = objective.ToReportTitle(scenario.Settings.SimulationMethod, true);

                        // Unlike the summary tables, this label list is not filtered, so here an
                        // option index lines up directly with the Option field of each run tuple.
                        string[] astrOptionLabels = SimulationResult.OptionLabels.ToArray();

                        SimulatorGridCellStyles styleObjective = objective.ToCellStyle(scenario.Settings.SimulationMethod);

                        //
                        // Option Definitions...
                        //

                        object[][] astrOptionDefinitions = CollectionExtensions.AllocateMatrix<object>(astrOptionLabels.Length, attinfo.AttributeCount);
                        // The highlight matrix has the same shape as the definitions matrix. A
                        // true cell marks a level that this run changed, and it drives bold text
                        // and color.
                        bool[][] abHighlight = CollectionExtensions.AllocateMatrix<bool>(astrOptionLabels.Length, attinfo.AttributeCount);

                        for (int i = 0; i < astrOptionLabels.Length; i++)
                        {
                            // The None option has no attribute levels, so every definition cell is
                            // filled with "*".
                            if (astrOptionLabels[i] == SimulationResult.NoneLabel)
                            {
                                for (int j = 0; j < attinfo.AttributeCount; j++)
                                {
                                    astrOptionDefinitions[i][j] = "*";
                                }
                            }
                            else if (scenario.Settings.NettedShareVariables.ContainsKey(astrOptionLabels[i]))
                            {
                                // A row whose label is a netted-share variable name is shown with
                                // "..." in every attribute column, since a net combines several
                                // products.
                                for (int j = 0; j < attinfo.AttributeCount; j++)
                                {
                                    astrOptionDefinitions[i][j] = "...";
                                }
                            }
                            else
                            {
                                // The scenario option with a matching label is looked up by
                                // ordinal comparison. First throws InvalidOperationException if no
                                // option has this label.
                                var option = scenario.Options.Where(o => String.Compare(o.Label, astrOptionLabels[i]) == 0).First();
                                // The option's values are expanded with the current culture,
                                // giving one entry per attribute index j, and j is used to read
                                // them.
                                var options = option.ToOptionValues(Exercise, SimulatorApp.AppSettings.CurrentCulture).ToList();

                                for (int j = 0; j < attinfo.AttributeCount; j++)
                                {
                                    // For range attributes, the option's default value is
                                    // formatted by FormatLevelValue. The last argument tells it
                                    // whether this option/attribute pair appears in
                                    // OptionVariablesWithInterpolatedValues.
                                    if (options[j].IsRange)
                                    {
                                        astrOptionDefinitions[i][j] = FormatLevelValue(attinfo, j, options[j].Default.Value,
                                            SimulationResult.OptionVariablesWithInterpolatedValues.Any(
                                                x => x.Item1 == i && x.Item2 == j));
                                    }
                                    else
                                    {
                                        // Non-range attributes take the option's own indexed value
                                        // as it is, so the definition cell may hold a non-string
                                        // object.
                                        astrOptionDefinitions[i][j] = option[j];
                                    }
                                }
                            }
                        }

                        // The definitions built from the scenario are then overwritten with the
                        // levels this run used, so the table shows the tested concept, not the
                        // base option.
                        foreach (OptionVariableValueTuple ovvt in runinfo.OptionVariableValues)
                        {
                            astrOptionDefinitions[ovvt.Option][ovvt.Variable] = FormatLevelValue(attinfo, ovvt.Variable, ovvt.Value,
                                SimulationResult.OptionVariablesWithInterpolatedValues.Any(
                                    x => x.Item1 == ovvt.Option && x.Item2 == ovvt.Variable));

                            // Only cells that the run changed are flagged. A row counts as
                            // highlighted if any one of its cells is flagged.
                            abHighlight[ovvt.Option][ovvt.Variable] = true;
                        }

                        // The red note appears only when the run lists at least one prohibited
                        // concept, matching the red rows written below.
                        if (runinfo.ProhibitedConcepts != null && runinfo.ProhibitedConcepts.Length > 0)
                        {
                            report.Write("* Prohibited combinations are highlighted in red", ReportGridAlignment.Left, ReportGridFontStyle.Normal, (ReportGridCellStyles.HasForegroundColor | ReportGridCellStyles.NoFoldSeparator), SimulatorGridCellStyles.Normal, default(int?), Colors.Red);
                            report.LineFeed();
                        }

                        if (!bMultipleSegments)
                        {
                            // The single-segment header has the label column, one result column,
                            // one standard error column, and one column per attribute for the
                            // option definitions.
                            report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                            report.Write(func, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                            report.Write("Standard Error", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);

                            for (int i = 0; i < attinfo.AttributeCount; i++)
                            {
                                report.Write(attinfo.GetAttributeLabel(i), ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                            }

                            report.LineFeed();

                            for (int i = 0; i < astrOptionLabels.Length; i++)
                            {
                                // Prohibited options take red, and this takes priority over
                                // highlighting. Options that the run changed take the blue-grey
                                // color built earlier from ARGB 255, 79, 129, 189. All other rows
                                // keep the default color.
                                Color? clrForeground = null;

                                if (runinfo.ProhibitedConcepts != null && runinfo.ProhibitedConcepts.Contains(i))
                                {
                                    clrForeground = Colors.Red;
                                }
                                else if (abHighlight[i].Any(x => x))
                                {
                                    clrForeground = clrNetForeground;
                                }

                                report.Write(astrOptionLabels[i], ReportGridAlignment.Right, abHighlight[i].Any(x => x) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?), clrForeground);

                                // In the single-segment layout, the value and error are read from
                                // the "Total" segment for this run and option label.
                                ValueErrorPair res = SimulationResult.Results[new[] { "Total", runinfo.ID, astrOptionLabels[i] }][objective];

                                report.Write(res.Value, ReportGridAlignment.Right, abHighlight[i].Any(x => x) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?), clrForeground);

                                // A standard error is shown only when the segment has more than
                                // one respondent and the error is not double.Epsilon. Otherwise
                                // the cell reads "N/A". Example: SegmentCounts["Total"] of 1
                                // always gives "N/A".
                                if (SimulationResult.SegmentCounts["Total"] > 1 && res.Error != double.Epsilon)
                                {
                                    report.Write(res.Error, ReportGridAlignment.Right, abHighlight[i].Any(x => x) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?), clrForeground);
                                }
                                else
                                {
                                    report.Write("N/A", ReportGridAlignment.Right, abHighlight[i].Any(x => x) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?), clrForeground);
                                }

                                //
                                // Option Definitions...
                                //

                                for (int j = 0; j < attinfo.AttributeCount; j++)
                                {
                                    ReportGridFontStyle eStyle = abHighlight[i][j] ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal;
                                    // The row's color is passed only for cells this run changed,
                                    // so an unchanged attribute in a highlighted row gets no
                                    // color.
                                    Color? clrBackground = abHighlight[i][j] ? clrForeground : null;

                                    // String definitions, such as "*", "...", or text from
                                    // FormatLevelValue, are left-aligned without the background
                                    // style. Other values are right-aligned with it.
                                    if (astrOptionDefinitions[i][j] is string)
                                    {
                                        report.Write(astrOptionDefinitions[i][j], ReportGridAlignment.Left, eStyle, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, default(int?), clrBackground);
                                    }
                                    else
                                    {
                                        report.Write(astrOptionDefinitions[i][j], ReportGridAlignment.Right, eStyle, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?), clrBackground);
                                    }
                                }

                                report.LineFeed();
                            }

                            // When the result has a None option, an extra None row is written for
                            // the Share objective only, with plain styling and no highlight.
                            if (SimulationResult.HasNoneOption && objective.IsOneOf(new[] { ObjectiveFunction.Share }))
                            {
                                report.Write(SimulationResult.NoneLabel, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?));

                                ValueErrorPair res = SimulationResult.Results[new[] { "Total", runinfo.ID, SimulationResult.NoneLabel }][objective];

                                report.Write(res.Value, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));

                                if (SimulationResult.SegmentCounts["Total"] > 1 && res.Error != double.Epsilon)
                                {
                                    report.Write(res.Error, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));
                                }
                                else
                                {
                                    report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));
                                }

                                report.LineFeed();
                            }

                            // Every netted share is written as an italic row with its "Total"
                            // value and error. These rows do not depend on whether the net covers
                            // a product varied for this attribute.
                            foreach (string nds_TotalsLabel in lstNettedShareLabels)
                            {
                                report.Write(nds_TotalsLabel, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?));

                                ValueErrorPair res = SimulationResult.Results[new[] { "Total", runinfo.ID, nds_TotalsLabel }][objective];

                                report.Write(res.Value, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));

                                if (SimulationResult.SegmentCounts["Total"] > 1 && res.Error != double.Epsilon)
                                {
                                    report.Write(res.Error, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));
                                }
                                else
                                {
                                    report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));
                                }

                                report.LineFeed();
                            }

                            report.LineFeed(2);
                        }
                        else
                        {
                            // The empty first cell sits over the label column. Each segment name
                            // then spans two columns, for its result and its standard error.
                            report.Write();
                            
                            foreach (string strSegment in astrSegments)
                            {
                                report.Write(strSegment, ReportGridAlignment.Center, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?), default(Color?), 2);
                            }

                            report.LineFeed();

                            report.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);

                            foreach (string strSegment in astrSegments)
                            {
                                report.Write(func, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                                report.Write("Standard Error", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                            }

                            for (int i = 0; i < attinfo.AttributeCount; i++)
                            {
                                report.Write(attinfo.GetAttributeLabel(i), ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HasBackgroundColor | ReportGridCellStyles.NoFoldSeparator);
                            }

                            report.LineFeed();

                            for (int i = 0; i < astrOptionLabels.Length; i++)
                            {
                                Color? clrForeground = null;

                                if (runinfo.ProhibitedConcepts != null && runinfo.ProhibitedConcepts.Contains(i))
                                {
                                    clrForeground = Colors.Red;
                                }
                                else if (abHighlight[i].Any(x => x))
                                {
                                    clrForeground = clrNetForeground;
                                }

                                report.Write(astrOptionLabels[i], ReportGridAlignment.Right, abHighlight[i].Any(x => x) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?), clrForeground);

                                foreach (string strSegment in astrSegments)
                                {
                                    // For several segments, each option row holds a result and
                                    // error pair for each segment, in the same order as the
                                    // segment headings.
                                    ValueErrorPair res = SimulationResult.Results[new[] { strSegment, runinfo.ID, astrOptionLabels[i] }][objective];

                                    report.Write(res.Value, ReportGridAlignment.Right, abHighlight[i].Any(x => x) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?), clrForeground);

                                    // The respondent-count test uses each segment's own count, so
                                    // a one-respondent segment shows "N/A" even when other
                                    // segments show errors.
                                    if (SimulationResult.SegmentCounts[strSegment] > 1 && res.Error != double.Epsilon)
                                    {
                                        report.Write(res.Error, ReportGridAlignment.Right, abHighlight[i].Any(x => x) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?), clrForeground);
                                    }
                                    else
                                    {
                                        report.Write("N/A", ReportGridAlignment.Right, abHighlight[i].Any(x => x) ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?), clrForeground);
                                    }
                                }

                                //
                                // Option Definitions...
                                //

                                for (int j = 0; j < attinfo.AttributeCount; j++)
                                {
                                    ReportGridFontStyle eStyle = abHighlight[i][j] ? ReportGridFontStyle.Bold : ReportGridFontStyle.Normal;
                                    Color? clrBackground = abHighlight[i][j] ? clrForeground : null;

                                    if (astrOptionDefinitions[i][j] is string)
                                    {
                                        report.Write(astrOptionDefinitions[i][j], ReportGridAlignment.Left, eStyle, ReportGridCellStyles.None, SimulatorGridCellStyles.Normal, default(int?), clrBackground);
                                    }
                                    else
                                    {
                                        report.Write(astrOptionDefinitions[i][j], ReportGridAlignment.Right, eStyle, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?), clrBackground);
                                    }
                                }

                                report.LineFeed();
                            }

                            if (SimulationResult.HasNoneOption && objective.IsOneOf(new[] { ObjectiveFunction.Share }))
                            {
                                report.Write(SimulationResult.NoneLabel, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?));

                                // This None row reads only the "Total" segment and writes a single
                                // value and error pair, not one pair per segment.
                                ValueErrorPair res = SimulationResult.Results[new[] { "Total", runinfo.ID, SimulationResult.NoneLabel }][objective];

                                report.Write(res.Value, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));

                                if (SimulationResult.SegmentCounts["Total"] > 1 && res.Error != double.Epsilon)
                                {
                                    report.Write(res.Error, ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));
                                }
                                else
                                {
                                    report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Normal, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));
                                }

                                report.LineFeed();
                            }

                            foreach (string nds_TotalsLabel in lstNettedShareLabels)
                            {
                                report.Write(nds_TotalsLabel, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, SimulatorGridCellStyles.Normal, default(int?));

                                foreach (string strSegment in astrSegments)
                                {
                                    ValueErrorPair res = SimulationResult.Results[new[] { strSegment, runinfo.ID, nds_TotalsLabel }][objective];

                                    report.Write(res.Value, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));

                                    if (SimulationResult.SegmentCounts[strSegment] > 1 && res.Error != double.Epsilon)
                                    {
                                        report.Write(res.Error, ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));
                                    }
                                    else
                                    {
                                        report.Write("N/A", ReportGridAlignment.Right, ReportGridFontStyle.Italics, ReportGridCellStyles.HasBackgroundColor, styleObjective, default(int?));
                                    }
                                }

                                report.LineFeed();
                            }

                            report.LineFeed(2);

                        }
                    }
                }
            }

            //
            // Set the source data for the graphs...
            //

            ResultGraphs = ResultGraphsViewModel.Create(resultGraphs);
            // ResultGraphs is replaced only after every attribute has been processed, so the panel
            // is shown with the complete set of chart series.
            GraphPanelVisible = true;
        }

        #endregion
    }
}
