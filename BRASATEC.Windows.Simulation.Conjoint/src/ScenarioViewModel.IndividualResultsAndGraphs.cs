/*
 * Writes the per-respondent results grid and builds the chart data for a conjoint scenario, and
 * sends the sensitivity report to one of two search styles. IndividualResultsTab and
 * SimulationGraphsObjectives both read the shared SimulationResult to decide which segment columns
 * appear and which option labels each objective gets, keeping the None option only for Share. The
 * results tab writes an optional objective title row, then a header row, then one row per
 * individual, and every row must follow the header's column order. The graph method stores its
 * output in ResultGraphs, and GenerateSensitivityReport adds the settings tab after the
 * sensitivity output.
 */
using Microsoft.Win32;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Windows;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Input;
namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ScenarioViewModel : BRASATEC.Desktop.Wpf.Application.ViewModelBase
    {
        /// <summary>
        /// Columns run as ID, then one 0/1 flag per shown segment, then, for each objective, its
        /// option values, its netted shares and, for Share only, the None value. The title row, the
        /// header row and the data rows must keep this same order, or values land under the wrong
        /// headings.
        /// </summary>
        private void IndividualResultsTab(ISimulatorReportGrid report, ConjointScenario scenario, IAttributeInfo attinfo, IUtilityDataProvider utilityprovider, ObjectiveFunction[] objectives)
        {
            report.AddTab("Individual Results");
            report.Write("Individual Results", ReportGridAlignment.General, ReportGridFontStyle.Bold, ReportGridCellStyles.Title | ReportGridCellStyles.Shaded, SimulatorGridCellStyles.Normal, null, null, null, false);
            report.LineFeed(2);

            // Every segment starts out shown. segmentshow later takes the flags in this
            // dictionary's own enumeration, which the header loop also walks, so a flag's position
            // matches its column.
            var segmentkeys = SimulationResult.SegmentLabels.ToDictionary(k => k, v => true);
            // Total is always hidden; if SegmentLabels lacks it, the indexer adds it as a hidden
            // key.
            segmentkeys["Total"] = false;
            // Other is hidden only when no respondent falls into it.
            if (segmentkeys.ContainsKey("Other") && SimulationResult.SegmentCounts["Other"] == 0)
                segmentkeys["Other"] = false;
            var segmentshow = segmentkeys.Values.ToArray();

            // A title row is written only when several objectives share the sheet. Blank cells
            // first cover the ID column and the shown segment columns, so each title starts above
            // its own block.
            if (objectives.Count() > 1)
            {
                int ncolspan = SimulationResult.MainReportLabels.Count() + scenario.Settings.NettedShareVariables.Count();
                report.Write();
                if (segmentkeys.Count() > 1)
                {
                    foreach (var s in segmentkeys)
                    {
                        if (s.Value)
                            report.Write();
                    }
                }
                foreach (var bhv in objectives)
                {
                    string title = bhv.ToReportTitle(scenario.Settings.SimulationMethod, true);
                    // A non-Share objective gets no None column in the header row, so its title
                    // spans one column fewer when a None option exists. For example, with four
                    // main labels, one of them None, and one netted variable, Share spans 5
                    // columns and any other objective spans 4.
                    if ((bhv != ObjectiveFunction.Share && SimulationResult.HasNoneOption))
                        report.Write(title, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.Border, SimulatorGridCellStyles.Normal, null, null, ncolspan - 1, false);
                    else
                        report.Write(title, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.Border, SimulatorGridCellStyles.Normal, null, null, ncolspan, false);
                }
                report.LineFeed(1);
            }


            report.Write("ID", ReportGridAlignment.General, ReportGridFontStyle.Bold, ReportGridCellStyles.Border | ReportGridCellStyles.Shaded, SimulatorGridCellStyles.Normal, null, null, null, false);
            // Total is always a key, so segment columns appear only when at least one other
            // segment key exists.
            if (segmentkeys.Count() > 1)
            {
                foreach (var s in segmentkeys)
                {
                    if (s.Value)
                        report.Write(s.Key, ReportGridAlignment.General, ReportGridFontStyle.Bold, ReportGridCellStyles.Border | ReportGridCellStyles.Shaded, SimulatorGridCellStyles.Normal, null, null, null, false);
                }
            }
            foreach (var bhv in objectives)
            {
                foreach (var label in SimulationResult.OptionLabels)
                    report.Write(label, ReportGridAlignment.General, ReportGridFontStyle.Bold, ReportGridCellStyles.Border | ReportGridCellStyles.Shaded, SimulatorGridCellStyles.Normal, null, null, null, false);
                foreach (var label in SimulationResult.NettedShareLabels)
                    report.Write("[Netted Share] " + label, ReportGridAlignment.General, ReportGridFontStyle.Bold, ReportGridCellStyles.Border | ReportGridCellStyles.Shaded, SimulatorGridCellStyles.Normal, null, null, null, false);

                if (SimulationResult.HasNoneOption && bhv == ObjectiveFunction.Share)
                {
                    report.Write(SimulationResult.NoneLabel, ReportGridAlignment.General, ReportGridFontStyle.Bold, ReportGridCellStyles.Border | ReportGridCellStyles.Shaded, SimulatorGridCellStyles.Normal, null, null, null, false);
                }
            }
            report.LineFeed(1);
            {
                // Fills rid, the respondent's segment membership flags and that individual's
                // objective results keyed by label.
                for (int i = 0; i < SimulationResult.IndividualResultCount; i++)
                {
                    string rid = string.Empty;
                    bool[] bsegmentitem = null;
                    System.Collections.Generic.Dictionary<string, ObjectivesResultItem> results = null;
                    SimulationResult.GetIndividualResult(i, Exercise, Exercise.PricingInfo, SimulatorApp.AppSettings.CurrentCulture, ref rid, ref bsegmentitem, ref results);
                    // The membership flags are combined with segmentshow through And, and below
                    // only the shown positions are written, as 1 or 0.
                    bsegmentitem = bsegmentitem.And(segmentshow);
                    report.Write(rid, ReportGridAlignment.General, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, SimulatorGridCellStyles.Normal, null, null, null, false);
                    if (segmentkeys.Count() > 1)
                    {
                        for (int isegmentitem = 0; isegmentitem < segmentshow.Count(); isegmentitem++)
                        {
                            if (segmentshow[isegmentitem])
                                report.Write(bsegmentitem[isegmentitem] ? 1 : 0, ReportGridAlignment.Center, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, SimulatorGridCellStyles.Normal, null, null, null, false);
                        }
                    }
                    foreach (var objective in objectives)
                    {
                        // The list is rebuilt for each objective so the value order matches the
                        // header: options, then netted shares, then None for Share only.
                        var rvars = SimulationResult.OptionLabels.ToList();
                        rvars.AddRange(SimulationResult.NettedShareLabels);
                        if (SimulationResult.HasNoneOption && objective == ObjectiveFunction.Share)
                            rvars.Add(SimulationResult.NoneLabel);
                        var cellstyle = objective.ToCellStyle(scenario.Settings.SimulationMethod);
                        // Values are fetched in rvars order, and this objective's value is taken
                        // from each item. The cell style comes from the objective and the
                        // simulation method.
                        foreach (double d in results.GetValuesAsOrderedArray(rvars, true).Select(x => x[objective].Value))
                            report.Write(d, ReportGridAlignment.Center, ReportGridFontStyle.Normal, ReportGridCellStyles.Border, cellstyle, null, null, null, false);
                    }
                    report.LineFeed(1);
                }
            }
        }

        private void SimulationGraphsObjectives(ConjointScenario scenario, IAttributeInfo attinfo, ObjectiveFunction[] objectives)
        {
            // Keyed by objective title and segment. The segment key is null when only one segment
            // is charted.
            MultikeyDictionary<string, CategoricalChartDataCollection> sharegraphdataseries = null;
            // Share charts are built for every simulation method the engine has.
            {
                sharegraphdataseries = new MultikeyDictionary<string, CategoricalChartDataCollection>(2);
                string[] segmentkeys = SimulationResult.SegmentLabels.ToArray();
                // An empty Other segment is dropped from the share charts. The column and bar
                // charts below still iterate every segment label.
                if (segmentkeys.Contains("Other") && SimulationResult.SegmentCounts["Other"] == 0)
                    segmentkeys = segmentkeys.Where(l => l != "Other").ToArray();
                foreach (var s in objectives)
                {
                    if (s == ObjectiveFunction.Share)
                    {
                        string title = s.ToReportTitle(scenario.Settings.SimulationMethod, true);
                        foreach (var key in segmentkeys)
                        {                            
                            // No label filter is passed here, and the chart categories are the
                            // full main report labels, None included.
                            double[] results = SimulationResult.GetSimulationObjectivesBySegment(key, s, null);
                            sharegraphdataseries[new string[] { title, segmentkeys.Count() > 1 ? key : null }] = new CategoricalChartDataCollection(SimulationResult.MainReportLabels, results, s.ToValueType(scenario.Settings.SimulationMethod, false));
                        }
                    }
                }
                
            }

            Dictionary<string, ObservableCollection<CategoricalChartSeries>> scenariographdataseries = new Dictionary<string, ObservableCollection<CategoricalChartSeries>>();
            Dictionary<string, ObservableCollection<CategoricalChartSeries>> scenariographdataseries2 = new Dictionary<string, ObservableCollection<CategoricalChartSeries>>();
            foreach (var s in objectives)
            {
                string title = s.ToReportTitle(scenario.Settings.SimulationMethod, true);
                // Starts from the main report labels; the check below drops None for non-Share
                // objectives, so those charts have one category fewer.
                List<string> rkeys = SimulationResult.MainReportLabels.ToList();
                // The None option is charted only for Shares; for every other
                // objective it is removed from the categories.
                if (!s.IsOneOf(ObjectiveFunction.Share))
                    rkeys.RemoveAll(x => x == SimulationResult.NoneLabel);
                // sc collects column series and sd collects bar series. For each segment, both are
                // built from the same results array.
                ObservableCollection<CategoricalChartSeries> sc = new ObservableCollection<CategoricalChartSeries>();
                ObservableCollection<CategoricalChartSeries> sd = new ObservableCollection<CategoricalChartSeries>();

                foreach (var key in SimulationResult.SegmentLabels)
                {
                    // Results are requested for exactly the rkeys categories, so the values line
                    // up with the chart's category labels.
                    double[] results = SimulationResult.GetSimulationObjectivesBySegment(key, s, rkeys);
                    // The series label is null when there is only one segment label, so a
                    // single-segment chart carries no legend entry.
                    sc.Add(new CategoricalChartSeries
                    {
                        SeriesLabel = SimulationResult.SegmentLabels.Count() > 1 ? key : null,
                        Type = ChartType.Column,
                        ValueType = s.ToValueType(scenario.Settings.SimulationMethod, false),
                        Source = new CategoricalChartDataCollection(rkeys, results, s.ToValueType(scenario.Settings.SimulationMethod, false))
                    });

                    sd.Add(new CategoricalChartSeries
                    {
                        SeriesLabel = SimulationResult.SegmentLabels.Count() > 1 ? key : null,
                        Type = ChartType.Bar,
                        ValueType = s.ToValueType(scenario.Settings.SimulationMethod, false),
                        Source = new CategoricalChartDataCollection(rkeys, results, s.ToValueType(scenario.Settings.SimulationMethod, false))
                    });
                }
                // Both dictionaries are keyed by objective title, so two objectives with the same
                // title would leave only the later one's series.
                scenariographdataseries2[title] = sd;
                scenariographdataseries[title] = sc;
            }

            // The bar dictionary is passed before the column dictionary, and ResultGraphs is
            // replaced on each call.
            ResultGraphs = ResultGraphsViewModel.Create(sharegraphdataseries, scenariographdataseries2, scenariographdataseries);
            
        }

        private void GenerateSensitivityReport(ISimulatorReportGrid report, ConjointScenario scenario, IAttributeInfo attinfo, IUtilityDataProvider utilityprovider)
        {
            // The objectives come from the scenario's report settings rather than from a
            // parameter.
            ObjectiveFunction[] objectives = scenario.Settings.ReportObjectives;

            // The sensitivity method picks an exhaustive or a basic search, and both receive the
            // same arguments.
            if (scenario.Settings.SearchSettings.SensitivityMethod == SensitivityMethod.Exhaustive)
                ExhaustiveSensitivity(report, scenario, attinfo, objectives, utilityprovider);
            else
                BasicSensitivity(report, scenario, attinfo, objectives, utilityprovider);

            // Added after the sensitivity output whichever search ran.
            SettingsTab(report, scenario, false);
            
        }


    }
}
