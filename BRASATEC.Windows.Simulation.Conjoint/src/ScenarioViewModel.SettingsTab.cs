/*
 * Builds the "Simulation Settings" tab of a simulator report from the scenario's settings and the
 * view model's SimulationResult. Each setting becomes one row: a bold label cell with the
 * group-header style, then a value cell with the Alt style, then a line feed. Timing, method and
 * summary rows are always written, while the multistore, awareness, share adjustment and search
 * rows appear only when their flags are on. The order of the Write calls fixes the row order. A
 * helper turns a numeric attribute value into a level label when it lands on a whole level code,
 * and two settable data classes carry sensitivity-run and run-context values.
 */
using System;
using System.Linq;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using System.Windows.Interactivity;
using System.Data.Odbc;
using System.Linq.Expressions;
using BRASATEC.Analysis;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ScenarioViewModel : ViewModelBase
    {
        /// <summary>
        /// Reads SimulationResult as well as the scenario, so SimulationResult must be assigned
        /// before this is called; search decides whether the search-settings block is added at the
        /// end.
        /// </summary>
        private void SettingsTab( ISimulatorReportGrid report,
                                  ConjointScenario scenario,
                                  bool search)
        {
            // The tab is added first, and every row below is written after it.
            report.AddTab( "Simulation Settings" );

            // Elapsed time is finish minus start. For example, a start of 10:00:00 and a finish of
            // 10:00:03 give 3 seconds and take the single-row branch, while a finish of 10:02:00
            // gives 120 seconds and takes the two-row branch.
            var simulationTimeSpan = SimulationResult.FinishTime - SimulationResult.StartTime;
            // All date-times below are formatted with this culture's short date pattern, a space,
            // and its short time pattern.
            var culture = SimulatorApp.AppSettings.CurrentCulture;
            
            //Less than 5 seconds or so, we can assume the scenario wasn't simulated without actual simulation settings change
            if( simulationTimeSpan.TotalSeconds < 5 )
            {
                // A short run reports only its finish time, with no duration.
                report.Write( "Simulation Time", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                report.Write( SimulationResult.FinishTime.ToString( culture.DateTimeFormat.ShortDatePattern + " " + culture.DateTimeFormat.ShortTimePattern ), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();
            }
            else
            {
                // A longer run gets separate start and finish rows.
                report.Write( "Simulation Start Time", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                report.Write( SimulationResult.StartTime.ToString( culture.DateTimeFormat.ShortDatePattern + " " + culture.DateTimeFormat.ShortTimePattern ), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();
                report.Write( "Simulation Finish Time", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                // The finish row also carries the elapsed span in parentheses, as text from
                // ToFriendlyTimeString.
                report.Write( SimulationResult.FinishTime.ToString( culture.DateTimeFormat.ShortDatePattern + " " + culture.DateTimeFormat.ShortTimePattern ) + " (" + simulationTimeSpan.ToFriendlyTimeString() + ")", ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();
            }

            report.Write( "Simulation Method", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
            report.Write( scenario.Settings.SimulationMethod.ToDescription(), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
            report.LineFeed();

            // One row per SummaryInfo entry, in enumeration order, using the key as the label and
            // the value as the cell; an empty collection adds no rows.
            foreach( var simulationInfo in SimulationResult.SummaryInfo )
            {
                report.Write( simulationInfo.Key, ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                report.Write( simulationInfo.Value, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();
            }

            // The rows inside this block depend on the multistore settings and are skipped
            // entirely when UseMultistore is false.
            if( scenario.Settings.ExternalEffectsSettings.UseMultistore )
            {
                report.Write( "Product Availability Method", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                report.Write( scenario.Settings.ExternalEffectsSettings.MultiStoreSettings.Type.ToDescription(), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();

                // This only changes the reported text: with FirstChoice and a TripCount of 5, the
                // row shows "3 (...)", and the settings value is not touched here. A TripCount of
                // 3, or any count under another method, goes to the else branch and is shown as
                // stored.
                if( scenario.Settings.SimulationMethod == SimulationMethod.FirstChoice
                    && scenario.Settings.ExternalEffectsSettings.MultiStoreSettings.TripCount > 3 )
                {
                    report.Write("Trip Count", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.AltAltRowOrGroupHeader);
                    report.Write("3 (Automatically reduced by RFC for performance)", ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt);
                    report.LineFeed();
                }
                else
                {
                    report.Write("Trip Count", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.AltAltRowOrGroupHeader);
                    report.Write(scenario.Settings.ExternalEffectsSettings.MultiStoreSettings.TripCount, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt);
                    report.LineFeed();
                }
                
                // Store counts and respondent store-info counts are shown only for the granular
                // availability type.
                if( scenario.Settings.ExternalEffectsSettings.MultiStoreSettings.Type == MultiStoreSimulatorSettings.DataType.Granular )
                {
                    // The store count is the number of entries in StoreLabels.
                    report.Write( "Store Count", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                    report.Write( scenario.Settings.ExternalEffectsSettings.MultiStoreSettings.StoreLabels.Count(), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                    report.LineFeed();
                    
                    // Nested under the granular check, so this row never appears for other
                    // availability types even when the flag is set.
                    if( scenario.Settings.ExternalEffectsSettings.MultiStoreSettings.UseRespondentStoreHitProbabilities )
                    {
                        report.Write( "Respondents with store info", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                        report.Write( scenario.Settings.ExternalEffectsSettings.MultiStoreSettings.RespondentStoreHitProbabilities.Count(), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                        report.LineFeed();
                    }
                }
            }

            if( scenario.Settings.ExternalEffectsSettings.UseProductAwareness )
            {
                report.Write( "Product Awareness Summary", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                // The respondent count is the number of entries in RespondentProductAwareness,
                // e.g. "Using data for 250 respondents".
                report.Write( string.Format( "Using data for {0} respondents", scenario.Settings.ExternalEffectsSettings.RespondentProductAwareness.Count() ), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();
            }

            if( scenario.Settings.ExternalEffectsSettings.UseShareAdjustment )
            {
                report.Write( "Share Adjustment Method", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                report.Write( scenario.Settings.ExternalEffectsSettings.ShareAdjustmentMethod.ToDescription(), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();
            }

            // The whole search block, including objectives, replications and limits, is skipped
            // when search is false.
            if( search )
            {
                report.Write( "Search Algorithm", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                // The algorithm is shown with its ToString text, not ToDescription as the other
                // enum values are.
                report.Write( scenario.Settings.SearchSettings.SearchAlgorithm.ToString(), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();

                // The label is plural only for two or more objectives; zero or one objective gives
                // the singular label.
                if( scenario.Settings.SearchSettings.Objectives.Count() > 1 )
                {
                    report.Write( "Search Objectives", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                }
                else
                {
                    report.Write( "Search Objective", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                }
                // Descriptions are joined with a bare comma and no space, so two objectives A and
                // B print as "A,B", and no objectives print an empty cell.
                report.Write( string.Join( ",", scenario.Settings.SearchSettings.Objectives.Select( o => o.ToDescription() ) ), ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                report.LineFeed();

                // Replication count is only meaningful for, and only printed for, the Grid
                // algorithm.
                if( scenario.Settings.SearchSettings.SearchAlgorithm == SearchAlgorithm.Grid )
                {
                    report.Write( "Replication Count", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                    report.Write( scenario.Settings.SearchSettings.GridReplications, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                    report.LineFeed();
                }

                // Keeps limits where at least one bound is non-blank; a limit with both Minimum
                // and Maximum null, empty or whitespace is dropped. ToArray fixes the set, so the
                // counts and the loop below see the same items.
                var objectiveLimits = scenario.Settings.SearchSettings.ObjectiveLimits
                    .Where( l => !( string.IsNullOrWhiteSpace( l.Minimum ) && string.IsNullOrWhiteSpace( l.Maximum ) ) )
                    .ToArray();
                if( objectiveLimits.Count() > 0 )
                {
                    var isFirst = true;
                    foreach( var objectiveLimit in objectiveLimits )
                    {
                        // Builds the value text. For description D with PerUnit set, Minimum "10"
                        // and a blank Maximum, the result is "D (Per-unit), minimum=10".
                        var limit = objectiveLimit.Objective.ToDescription();
                        if( objectiveLimit.PerUnit )
                        {
                            limit += " (Per-unit)";
                        }
                        if( !string.IsNullOrWhiteSpace( objectiveLimit.Minimum ) )
                        {
                            limit += string.Format( ", minimum={0}", objectiveLimit.Minimum );
                        }
                        if( !string.IsNullOrWhiteSpace( objectiveLimit.Maximum ) )
                        {
                            limit += string.Format( ", maximum={0}", objectiveLimit.Maximum );
                        }
                        if( isFirst )
                        {
                            // The label is plural when more than one limit survived the filter
                            // above.
                            if( objectiveLimits.Count() > 1 )
                            {
                                report.Write( "Objective Limits", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                            }
                            else
                            {
                                report.Write( "Objective Limit", ReportGridAlignment.Left, ReportGridFontStyle.Bold, BRASATEC.Analysis.ReportGridCellStyles.AltAltRowOrGroupHeader );
                            }
                        }
                        else
                        {
                            // The empty Write fills the label column, so the limit text lines up
                            // under the value column.
                            report.Write();
                        }
                        report.Write( limit, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.Alt );
                        report.LineFeed();
                    }
                }
            }
        }

        /// <summary>
        /// Maps a raw attribute value to a level code through LevelValues.ToLevelCode, using the
        /// level values of attribute att. It returns either a level label or the unchanged double,
        /// hence the object return type. Level codes are 1-based while label indexes are 0-based,
        /// so code 2 reads label index 1.
        /// </summary>
        private object FormatLevelValue( IAttributeInfo attinfo, int att, double value, bool atthasinterpolatedvalues )
        {
            double levelcode = LevelValues.ToLevelCode( value, attinfo.GetAttributeLevelValues( att, false ) );
            // Convert.ToInt32 rounds to the nearest integer, with ties to even, so comparing it
            // back to levelcode detects whole codes. For example, 2.0 becomes 2 and matches, while
            // 2.5 becomes 2 and does not, so the raw value is returned. A code outside the Int32
            // range makes Convert throw an OverflowException.
            int intlevelcode = Convert.ToInt32( levelcode );
            if( intlevelcode == levelcode && !atthasinterpolatedvalues )
            { // numeric values equal to level code numbers are converted to labels 
              // - doesn't apply to interpolated values or numbers between level codes
                return attinfo.GetAttributeLevelLabel( att, intlevelcode - 1 );
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// A settable record of one sensitivity item: run id, product, attribute, value and a
        /// prohibited flag. It does no validation of its own.
        /// </summary>
        public class SensitivityRunItem
        {
            public string RunID { get; set; }
            public int Product { get; set; }
            public int Attribute { get; set; }
            public double Value { get; set; }
            public bool IsProhibited { get; set; }
        }
        
        /// <summary>
        /// A settable holder for the context of a simulation run: parent window, selected utility
        /// run name and user-interaction service. Every property starts null until it is assigned.
        /// </summary>
        public class SimulationRunInfo
        {
            public Window ParentWindow { get; set; }
            public string SelectedUtilityRun { get; set; }
            public IUserInteraction UserInteraction { get; set; }
        }
    }
}
