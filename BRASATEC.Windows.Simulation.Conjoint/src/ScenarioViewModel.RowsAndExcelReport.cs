/*
 * Handles the scenario's product rows (delete, move up, move down), exports the results workbook
 * to Excel, clears results, and builds the results workbook. Deleting asks the user first. It then
 * removes the selected rows, highest index first, and DeleteOption drops the same index from every
 * per-row settings array so they stay aligned with Options. Moves swap adjacent rows by writing
 * the neighbour and a clone into each other's slots. GenerateReport fills a report grid, picks the
 * tabs by result type and stores the workbook in ResultsWorkbook. SaveExcelReport writes that
 * workbook to disk and CloseResults clears it.
 */
using System;
using System.Linq;

using System.Windows.Media;


using System.Data;
using System.Diagnostics;
using System.Windows;




using Microsoft.Win32;

using Synetors.Documents.Excel;
using Synetors.Windows.DataPresenter;

using BRASATEC.Analysis;
using BRASATEC.Desktop.Wpf.Application;
using Synetors.Controls.Charts;
using Colors = System.Windows.Media.Colors;

using BRASATEC.Windows.Simulation.Conjoint;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Analysis.Simulation.Conjoint;

using System.Windows.Controls;

namespace BRASATEC.Windows.Simulation.Conjoint
    {
    partial class ScenarioViewModel : ViewModelBase
        {

        /// <summary>
        /// There are two entry paths. From the grid's records-deleting event, the owner window
        /// comes from CommandParameter and the grid itself removes the records. From any other
        /// source, the parameter is treated as a visual element, and the loop climbs from it to its
        /// window.
        /// </summary>
        private void DeleteRow(object parameter )
            {

            Window w = null;

            if ( parameter is EventToCommandArgs )
                {
                EventToCommandArgs args = parameter as EventToCommandArgs;
                w = args.CommandParameter as Window;
                var deletingArgs = args.Arguments as Synetors.Windows.DataPresenter.Events.RecordsDeletingEventArgs;
                // Turns off the grid's own prompt, so the user sees only the message box below.
                deletingArgs.DisplayPromptMessage = false;
                }
            else
                {
                var element = parameter as DependencyObject;

                // Walks up the visual tree until it reaches a Window or runs out of parents; w
                // stays null when no window is found.
                while ( !( element is Window ) && ( element != null ) )
                    element = VisualTreeHelper.GetParent( element );

                w = element as Window;
                }

            // Descending order keeps lower indices valid while rows are removed: with rows 1 and 3
            // selected, 3 goes first, whereas removing 1 first would shift row 3 to index 2.
            // OrderByDescending reads every index before yielding the first one, so removals
            // inside the loop don't change the sequence.
            var indices = Options.IndicesOf( o => o.Selected ).OrderByDescending( x => x );
            string msg = "Are you sure you want to remove this row?";
            // Only the wording depends on the count; with nothing selected, the singular prompt
            // still appears and the loop below does nothing.
            if ( indices.Count() > 1 )
                msg = "Are you sure you want to remove these rows?";

            if ( MessageBox.Show( w, msg, SimulatorApp.MessageBoxTitle
                , System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question ) == MessageBoxResult.No )
                {
                // Answering No from the grid path cancels the deleting event, so the grid keeps
                // its records.
                if ( parameter is EventToCommandArgs )
                    ( (EventToCommandArgs)parameter ).Arguments.As<Synetors.Windows.DataPresenter.Events.RecordsDeletingEventArgs>().Cancel = true;
                return;
                }
            UIServices.SetBusyState();
            foreach (int i in indices)
            {
            // Removes this index from the settings arrays before the row leaves Options, keeping
            // both lists indexed the same way.
            DeleteOption(i);

            // This gets done when parameter is a command args, which is what happens if the record is removed
            //  in the data grid.  The delete can be chosen from the menu or thru the mouse or keyboard
            if ( !( parameter is EventToCommandArgs ) )
                Options.RemoveAt(i);

            // Marks the scenario dirty and re-runs the pre-check once per removed row, not once
            // per delete.
            IsDirty = true;
            SimulationPreCheck();
           
            }

            }

        /// <summary>
        /// An index of -1, which IndexOf returns when nothing matches, is ignored. Each array is
        /// copied to a list, the entry is removed, and a new array is written back, because arrays
        /// can't shrink in place.
        /// </summary>
        void DeleteOption( int idx )
            {
            if ( idx == -1 )
                return;

            // The three adjustment arrays are trimmed without a length check, so RemoveAt throws
            // if idx is past the end of any of them.
            if ( Settings.ExternalEffectsSettings.MultiplierAdjustments != null )
                {
                var adjustments = Settings.ExternalEffectsSettings.MultiplierAdjustments.ToList();
                adjustments.RemoveAt( idx );
                Settings.ExternalEffectsSettings.MultiplierAdjustments = adjustments.ToArray();

                // UtilityAdjustments and TargetShares sit inside the null check on
                // MultiplierAdjustments, so they are read whenever that one is present.
                adjustments = Settings.ExternalEffectsSettings.UtilityAdjustments.ToList();
                adjustments.RemoveAt( idx );
                Settings.ExternalEffectsSettings.UtilityAdjustments = adjustments.ToArray();

                adjustments = Settings.ExternalEffectsSettings.TargetShares.ToList();
                adjustments.RemoveAt( idx );
                Settings.ExternalEffectsSettings.TargetShares = adjustments.ToArray();
                }

            if(Settings.ExternalEffectsSettings.RespondentProductAwareness != null)
            {
                // Builds a new dictionary holding the same keys, with the row removed from each
                // key's flags. For example, flags [true, false, true] with idx 1 become [true,
                // true], and with idx 5 they stay as they are.
                var awareness = new SerializableDictionary<string, bool[]>();

                foreach(var kv in Settings.ExternalEffectsSettings.RespondentProductAwareness)
                {
                    var lst = kv.Value.ToList();

                    if(idx<lst.Count())
                    {
                        lst.RemoveAt(idx);
                    }

                    awareness.Add(kv.Key, lst.ToArray());
                }

                Settings.ExternalEffectsSettings.RespondentProductAwareness = awareness;
            }

            // Marginal availability and each store's availability list are trimmed only when they
            // are long enough, the same guard used for awareness.
            if ( Settings.ExternalEffectsSettings.MultiStoreSettings.MarginalProductAvailability != null )
                {
                var availability = Settings.ExternalEffectsSettings.MultiStoreSettings.MarginalProductAvailability.ToList();
                if ( idx < availability.Count )
                    availability.RemoveAt( idx );
                Settings.ExternalEffectsSettings.MultiStoreSettings.MarginalProductAvailability = availability.ToArray();

                // StoreAvailability is a jagged array; each store's inner array is replaced in
                // place while the outer array is kept.
                for ( int i = 0; i < Settings.ExternalEffectsSettings.MultiStoreSettings.StoreAvailability.Length; i++ )
                    {
                    var lst = Settings.ExternalEffectsSettings.MultiStoreSettings.StoreAvailability[i].ToList();
                    if ( idx < lst.Count )
                        lst.RemoveAt( idx );
                    Settings.ExternalEffectsSettings.MultiStoreSettings.StoreAvailability[i] = lst.ToArray();
                    }
                }


            }

 
        public BasicCommand MoveRowUpCommand { get; private set; }

        /// <summary>
        /// True only when the first selected row exists and is not already at the top; IndexOf
        /// gives -1 when nothing is selected.
        /// </summary>
        private bool CanMoveRowUp( object parameter )
            {
            return Options.IndexOf( v => v.Selected ) > 0;
            }

        /// <summary>
        /// Acts only on the first selected row and relies on CanMoveRowUp having ensured idx &gt;
        /// 0, so idx - 1 is a valid index. For idx 2, slot 2 receives old row 1, deselected, and
        /// slot 1 receives a clone of row 2, selected.
        /// </summary>
        private void MoveRowUp( object parameter )
            {
            var idx = Options.IndexOf( v => v.Selected );
            if ( idx != -1 )
                {
                var current = Options[idx];
                var previousRow = Options[idx - 1];
                var clone = current.Clone();
                //This horrible hack because we cannot programmatically add rows, and we cannot programatically 
                //confirm the editor once we decide to finish (sometimes editing gets stuck in a weird state),
                //so we cannot update the source collection for the display.

                //We are actually swapping lines as we want it to appear, even when there are potential issues with the reference URIs
                Options[idx] = previousRow;
                Options[idx].Selected = false;
                //we need to clone as we replace the ui bound collection.
                Options[idx - 1] = clone;
                Options[idx-1].Selected = true;

                this.IsDirty = true;
                SimulationPreCheck();
                // Notifies the whole collection, so bindings re-read Options after the in-place
                // replacements.
                this.RaisePropertyChanged( "Options" );
                }
            }

        public BasicCommand MoveRowDownCommand { get; private set; }

        private bool CanMoveRowDown( object parameter )
            {
            var idx = Options.IndexOf( v => v.Selected );
            // The selected row must exist and must not be the last, so idx + 1 stays in range.
            return idx >= 0 && idx < Options.Count - 1;
            }

        private void MoveRowDown( object parameter )
            {
            var idx = Options.IndexOf( v => v.Selected );
            if ( idx != -1 )
                {
                //This horrible hack because we cannot programmatically add rows, and we cannot programatically 
                //confirm the editor once we decide to finish (sometimes editing gets stuck in a weird state),
                //so we cannot update the source collection for the display.
                //We are actually swapping lines as we want it to appear, even when there are potential issues with the reference URIs
                //we need to clone as we replace the ui bound collection.

                var current = Options[idx];
                // Mirrors MoveRowUp: it relies on CanMoveRowDown for the next row to exist, and
                // the selection flag follows the moved clone.
                var nextRow = Options[idx +1];
                var clone = current.Clone();
                Options[idx] = nextRow;
                Options[idx].Selected = false;
                Options[idx + 1] = clone;
                Options[idx + 1].Selected = true;

                this.IsDirty = true;
                SimulationPreCheck();
                this.RaisePropertyChanged( "Options" );
                }

            }

        public BasicCommand SaveExcelReportCommand { get; private set; }

        /// <summary>
        /// Any exception from the dialog, the save or the opening of the file is caught and shown
        /// as a message, not rethrown.
        /// </summary>
        private void SaveExcelReport( object parameter )
            {
            try
                {
                SaveFileDialog sfd = new SaveFileDialog()
                {
                    Title = "Export To Excel", 
                    DefaultExt = ".xlsx",
                    Filter = "Excel 2007 Workbook (*.xlsx)|*.xlsx|Excel 97-2003 Workbook (*.xls)|*.xls",
                    FileName = "Simulation Report.xlsx"
                };

                bool? res = sfd.ShowDialog();
                // ShowDialog returns a nullable bool; cancelling gives false, and only true goes
                // on to save.
                if ( res.HasValue && res.Value == true )
                    {
                    string filename = sfd.FileName;

                    // The format follows the chosen name: "Report.xls" ends with "xls" and is
                    // saved as Excel 97-2003, while "Report.xlsx" ends with "xlsx" and falls to
                    // Excel 2007.
                    if ( filename.EndsWith( "xls" ) )
                        SaveExcelReport( filename, WorkbookFormat.Excel97To2003 );
                    else
                        SaveExcelReport( filename, WorkbookFormat.Excel2007 );
                    
                    if ( MessageBox.Show("The file saved successfully.  Would you like to open it?","Export successful",
                        MessageBoxButton.YesNo,MessageBoxImage.Question) == MessageBoxResult.Yes )
                        Process.Start( filename );
                    }
                }
            catch ( Exception exc )
                {
                MessageBox.Show( "An error occurred during the export: " + exc.Message, "Export failed", MessageBoxButton.OK, MessageBoxImage.Asterisk );
                }
        }

        /// <summary>
        /// Saves with no dialog. The format is set on ResultsWorkbook itself before writing, so it
        /// stays on the workbook after the save.
        /// </summary>
        internal void SaveExcelReport( string filename, WorkbookFormat format = WorkbookFormat.Excel2007 )
            {

            ResultsWorkbook.SetCurrentFormat( format );


            ResultsWorkbook.Save( filename );
            }

        public BasicCommand CloseResultsCommand { get; private set; }

        /// <summary>
        /// After confirmation, drops the result, workbook and graphs together, then raises
        /// HasResults by name so bindings re-read it.
        /// </summary>
        private void CloseResults(object parameter)
        {
            if (System.Windows.MessageBox.Show("Are you sure you want to remove the results?  You will have to run the simulation again to view the results.", 
                "Remove Results", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;
            
            
            SimulationResult = null;
            ResultsWorkbook = null;
            ResultGraphs = null;
            RaisePropertyChanged("HasResults");
        }


        /// <summary>
        /// The culture starts from the app setting and is replaced by the project's CurrencyLocale,
        /// which defaults to "en-US" when absent. Precision defaults to 1 unless the project sets
        /// "Precision". The grid is always created as Excel 2007; SaveExcelReport changes the
        /// format only at save time.
        /// </summary>
        void GenerateReport( ConjointScenario scenario, Data.Conjoint.IAttributeInfo attinfo, IUtilityDataProvider utilityprovider )
            {
            UIServices.SetBusyState();
            var cultureInfo = SimulatorApp.AppSettings.CurrentCulture;
            var currencyLocale = Project.AdditionalSettings.GetValueAsType("CurrencyLocale", "en-US");
            if (!string.IsNullOrEmpty(currencyLocale))
                cultureInfo = new System.Globalization.CultureInfo(currencyLocale);

            // A locale name the platform doesn't recognise makes the CultureInfo constructor throw
            // here, before any writing starts and outside the try block.
            var report = SynetorsReportGridData.CreateNew(cultureInfo, WorkbookFormat.Excel2007 );


            report.Precision = 1;
            if ( Project.AdditionalSettings.ContainsKey( "Precision" ) )
                report.Precision = Project.AdditionalSettings.GetValueAsType<int>( "Precision" );
            report.BeginWriting( false, "" );

            try
                {
                // Needs SimulationResult to be set. A result type other than the three listed
                // writes no tabs, but the empty workbook is still stored.
                switch ( SimulationResult.ResultType )
                    {
                    case "Simulation":
                        GenerateSimulationReport( report, scenario, attinfo, utilityprovider );
                        break;
                    case "Sensitivity":
                        GenerateSensitivityReport( report, scenario, attinfo, utilityprovider );
                        break;
                    case "Search":
                        GenerateSearchReport( report, scenario, attinfo, utilityprovider );
                        break;
                    }
                }
            catch ( Exception exc )
                {
            System.Diagnostics.Trace.WriteLine(exc.Message);
                // Rethrows after tracing, so ResultsWorkbook keeps its previous value, while the
                // finally block still closes the writing session opened above.
                throw;
                }
            finally
                {
                report.FinishedWriting();
                }

            ResultsWorkbook = report.Workbook;

            }

        /// <summary>
        /// More than one segment label selects the segmented tab, whatever the number of
        /// objectives. Otherwise one objective gives the single-objective tab and several give the
        /// multi-objective one; for example, 1 segment and 3 objectives gives
        /// UnsegmentedSummaryMultiObjectiveTab. With no objectives and one segment, no summary tab
        /// is written.
        /// </summary>
        void GenerateSimulationReport( ISimulatorReportGrid report, ConjointScenario scenario, Data.Conjoint.IAttributeInfo attinfo, IUtilityDataProvider utilityprovider )
            {


            var objectives = scenario.Settings.ReportObjectives;
            if ( SimulationResult.SegmentLabels.Count() > 1 )
                {
                SegmentedSummaryMultiObjectiveTab( report, scenario, attinfo, utilityprovider, objectives );
                }
            else if ( objectives.Count() == 1 )
                {
                UnsegmentedSummaryTab( report, scenario, attinfo, utilityprovider, objectives.First() );
                }
            else if ( objectives.Count() > 1 )
                {
                UnsegmentedSummaryMultiObjectiveTab( report, scenario, attinfo, utilityprovider, objectives );
                }

            // Per-respondent results are added only when the scenario saved them during the run.
            if ( scenario.Settings.SaveIndividualResults )
                {
                IndividualResultsTab( report, scenario, attinfo, utilityprovider, objectives );
                }

            
            SettingsTab( report, scenario, false );

            // Graphs are built from the scenario and the objectives, not from the report grid, so
            // they don't depend on which tabs were written.
            SimulationGraphsObjectives( scenario, attinfo, objectives );

            }

        }

}
