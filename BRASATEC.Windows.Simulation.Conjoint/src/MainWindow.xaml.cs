/*
 * Code-behind for the simulator's main ribbon window. The constructor renames the docking panes'
 * close commands as scenario deletions, registers this window as the main window, and then
 * registers each dialog window type with its view model type and key in WindowViewLoadService. On
 * closing, the project's save command runs and the view model can cancel the close; after the
 * first render a modal getting-started dialog may be shown. Grid handlers add empty rows before a
 * multi-row paste, start cell editing when a character key is typed and commit the edit on Enter
 * or the arrow keys. Ribbon handlers open and close the segment, weight and currency menu tools,
 * and a change of active pane updates the project's selected scenario.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Navigation;
using Synetors.Windows;
using Synetors.Windows.Controls;
using Synetors.Windows.Controls.Events;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.Ribbon;
using Synetors.Windows.Ribbon.Events;
using Synetors.Windows.Themes;
using BRASATEC;
using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Windows.Simulation.Conjoint;
using BRASATEC.Windows.Simulation.Conjoint.View;
using Keyboard = System.Windows.Input.Keyboard;
using UserControl = System.Windows.Controls.UserControl;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    internal partial class MainWindow
    {
        /// <summary>
        /// Popup whose parent Grid holds the data grid that ribbon clicks commit. While it is null,
        /// RibbonClick_OnHandler does nothing.
        /// </summary>
        private Popup oCurrentPopup;

        public MainWindow()
        {
            // InitializeComponent has to run before anything else so that the named XAML elements
            // used by the handlers below exist.
            this.InitializeComponent();

            // In the designer the constructor stops here, so no label changes or window
            // registrations happen at design time.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // The docking control's close commands act on panes that each hold a scenario, so
            // their menu and tooltip text is changed to say that they delete the scenario.
            Synetors.Windows.DockManager.Resources.Customizer.SetCustomizedString("CloseAllButThisPaneMenuItem", "Delete All But This");
            Synetors.Windows.DockManager.Resources.Customizer.SetCustomizedString("CloseButtonToolTip", "Delete Current Scenario");
            Synetors.Windows.DockManager.Resources.Customizer.SetCustomizedString("ClosePaneMenuItem", "Delete Current Scenario");
            Synetors.Windows.DockManager.Resources.Customizer.SetCustomizedString("PositionMenuToolTip", "Scenario List");

            // This window is registered as the main window before any dialog is registered, which
            // makes it available to the service when it later opens the dialogs listed below.
            WindowViewLoadService.RegisterMainWindow(this);
            // Each Register call pairs a window type with the view model type it is shown with and
            // a string key, so that view models can open dialogs through the service without
            // referring to window classes.
            WindowViewLoadService.Register(typeof(LevelLabelsAndValuesOverrideWindow),
                typeof(LevelLabelsAndValuesOverrideViewModel),
                "LevelLabelsAndValuesOverrideWindow");

            WindowViewLoadService.Register(typeof(IncompatibleUtilityRunWindow),
                typeof(IncompatibleUtilityRunViewModel),
                "IncompatibleUtilityRunWindow");

            WindowViewLoadService.Register(typeof(SimpleExponentSettingsWindow),
                typeof(ExponentViewModel),
                "SimpleExponentSettingsWindow");

            WindowViewLoadService.Register(typeof(AttributeInfoWindow),
                typeof(AttributeInfoViewModel),
                "AttributeInfoWindow");

            WindowViewLoadService.Register(typeof(ConditionalPricingWindow),
                typeof(ConditionalPricingViewModel),
                "ConditionalPricingWindow");

            WindowViewLoadService.Register(typeof(PricingInfoWindow),
                typeof(PricingInfoViewModel),
                "PricingInfoWindow");

            WindowViewLoadService.Register(typeof(ProhibitionsWindow),
                typeof(ProhibitionsViewModel),
                "ProhibitionsWindow");

            WindowViewLoadService.Register(typeof(UtilityReportWindow),
                typeof(UtilityReportViewModel),
                "UtilityReportWindow");

            WindowViewLoadService.Register(typeof(SelectScenariosWindow),
                typeof(SelectScenariosViewModel),
                "SelectScenariosWindow");

            WindowViewLoadService.Register(typeof(ExcelReportSettingsWindow),
                typeof(ExcelReportSettingsViewModel),
                "ExcelReportSettingsWindow");

            WindowViewLoadService.Register(typeof(PowerPointReportSettingsWindow),
                typeof(PowerPointReportSettingsViewModel),
                "PowerPointReportSettingsWindow");

            WindowViewLoadService.Register(typeof(CreateSimPackageWindow),
                typeof(CreateSimPackageViewModel),
                "CreateSimPackageWindow");

            WindowViewLoadService.Register(typeof(CreateExcelSimulatorWindow),
                typeof(CreateExcelSimulatorViewModel),
                "CreateExcelSimulatorWindow");

            WindowViewLoadService.Register(typeof(CustomCurrencyOptionWindow),
                typeof(CustomCurrencyOptionViewModel),
                "CustomCurrencyOptionWindow");

            WindowViewLoadService.Register(typeof(NettedSharesWindow),
                typeof(NettedSharesViewModel),
                "NettedSharesViewModel");

            WindowViewLoadService.Register(typeof(RandomizedFirstChoiceSettingsWindow),
                typeof(RandomizedFirstChoiceSettingsViewModel),
                "RandomizedFirstChoiceSettingsWindow");

            WindowViewLoadService.Register(typeof(ShareOfPreferenceSettingsWindow),
                typeof(ShareOfPreferenceSettingsViewModel),
                "ShareOfPreferenceSettingsWindow");

            WindowViewLoadService.Register(typeof(ReportingMetricsWindow),
                typeof(ReportingMetricsViewModel),
                "ReportingMetricsWindow");

            WindowViewLoadService.Register(typeof(ShareAdjustmentSettingsWindow),
                typeof(ShareAdjustmentSettingsViewModel),
                "ShareAdjustmentSettingsWindow");

            WindowViewLoadService.Register(typeof(MultistoreSettingsWindow),
                typeof(MultistoreSettingsViewModel),
                "MultistoreSettingsWindow");

            // The namespace is written out in full here so the name resolves to the window in the
            // View namespace.
            WindowViewLoadService.Register(typeof(BRASATEC.Windows.Simulation.Conjoint.View.ProductAwarenessSettingsWindow),
                typeof(ProductAwarenessSettingsViewModel),
                "ProductAwarenessSettingsWindow");

            WindowViewLoadService.Register(typeof(SensitivitySettingsWindow),
                typeof(SensitivitySettingsViewModel),
                "SensitivitySettingsWindow");

            WindowViewLoadService.Register(typeof(SearchSettingsWindow),
                typeof(SearchSettingsViewModel),
                "SearchSettingsWindow");

            WindowViewLoadService.Register(typeof(AddConditionalPriceTableWindow),
               typeof(ConditionalPricingTableViewModel),
               "AddConditionalPriceTableWindow");

            WindowViewLoadService.Register(typeof(AddPricingInfoTableWindow),
             typeof(NewPricingInfoTableViewModel),
             "AddPricingInfoTableWindow");
        }

        void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handler returns in design mode and otherwise does nothing.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
        }

        void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // The DataContext is expected to be a ProjectViewModel; any other value, or null, lets
            // the window close without saving.
            var projectVM = DataContext as ProjectViewModel;
            var vm = projectVM;
            if (vm == null) return;
            // The save command runs only when it can execute. When it cannot, the close goes ahead
            // and nothing is saved.
            if (vm.SaveProjectCommand.CanExecute(this))
            {
                // The value true is passed as the command parameter. CancelViewClosing is read
                // after the command has run, so the command's outcome decides whether the window
                // stays open.
                vm.SaveProjectCommand.Execute(true);
                e.Cancel = vm.CancelViewClosing;
            }
        }

        protected override void OnContentRendered(EventArgs e)
        {

            // The getting-started dialog is shown only when the app setting asks for it, and only
            // after the main window's content has been rendered.
            if (SimulatorApp.AppSettings.ShowGettingStarted)
            {
                // Setting Owner to this window keeps the modal dialog above the main window and
                // ties it to that window.
                var gettingStartedDlg = new GettingStartedWindow
                {
                    Owner = this
                };
                gettingStartedDlg.ShowDialog();
                // Once the modal dialog closes, Activate brings the main window back to the
                // foreground.
                Activate();
            }

            base.OnContentRendered(e);
        }

        private void BrowsePrinoRix_Click(object sender, RoutedEventArgs e)
        {
            // The address is opened through the shell's default handler. Any failure to launch is
            // caught and replaced by a message that tells the user to visit the site by hand.
            try
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/");
            }
            catch
            {
                MessageBox.Show("The Example Vendor website could not be automatically launched.  Please use your web browser to visit http://www.vendor.example.", "Browse to Example Vendor", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void BugReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string version = System.Reflection.Assembly.LoadFile(System.Windows.Forms.Application.ExecutablePath).GetName().Version.ToString();

                string subject = "Simulator v" + version;
                subject = subject.Replace("/", "%2F");
                subject = subject.Replace(" ", "%20");

                System.Diagnostics.Process.Start("mailto:simbugs@vendor.example?subject=" + subject + "%20Bug%20Report");
            }
            catch
            {
                // Any failure, whether reading the version or launching the mail handler, ends up
                // here and shows the fallback message.
                MessageBox.Show("An email could not be generated.  There may not be an installed email client.  Please email your bugs to simbugs@vendor.example.", "Submit a Bug Report", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void ShareFeedback_Click(object sender, RoutedEventArgs e)
        {
            // If the feedback page cannot be opened, the exception is caught and a message is
            // shown instead.
            try
            {
                System.Diagnostics.Process.Start("https://feedback.vendor.example/s6-choice-simulator");
            }
            catch
            {
                MessageBox.Show("The Example Vendor Feedback website could not be automatically launched.  Please use your web browser to visit https://feedback.vendor.example/s6-choice-simulator.", "Share an Idea", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void HelpContents_Click(object sender, RoutedEventArgs e)
        {
            // Opens the help table of contents and does nothing else.
            HelpProvider.ShowHelpTableOfContents();
        }

        private void DataPresenterBase_OnExecutingCommand(object sender, ExecutingCommandEventArgs e)
        {
            // The busy state is set for every grid command, not only for paste.
            UIServices.SetBusyState();

            if (e.Command == DataPresenterCommands.Paste)
            {
                // The sender is cast to XamDataGrid, so this handler belongs only on XamDataGrid
                // instances. The paste branch also expects an active record.
                var gridView = (XamDataGrid)sender;
                // The number of rows to paste comes from the line count of the clipboard text.
                int recordsToPaste = RecordsToPasteInClipboard();

                //Add a record for the pasted record if we were on the last row
                int remainingRecodsAvailable = gridView.Records.Count - 1 - gridView.ActiveRecord.Index;
                // Rows are added only when the paste would run past the end of the grid. When the
                // clipboard is empty or holds no text, the count is 0 and nothing is added.
                if (remainingRecodsAvailable < recordsToPaste)
                {
                    //We off by one b/c we already add a record in UtilityViewModel.CreateRowClone()
                    for (int i = 1; i < (recordsToPaste - remainingRecodsAvailable); i++)
                    {
                        ((ObservableCollection<BindableDynamicDictionary>)gridView.DataSource).Add(new BindableDynamicDictionary());
                    }
                }
            }
        }

        private int RecordsToPasteInClipboard()
        {
            // Only text data is read. Any other clipboard format gives null and a count of 0.
            var clipboardText = Clipboard.GetData(DataFormats.Text) as string;
            if (clipboardText == null) return 0;

            // The row count is the number of line feeds plus a last line that has no trailing
            // newline, so "a\nb" reports 2. Tabs inside a line do not affect the count.
            return clipboardText.ToCharArray().Count(c => c == '\n') + (clipboardText.Length > 0 && !clipboardText.EndsWith("\n") ? 1 : 0);
        }

        [Obsolete("This event handler should be replaced by the EditModeOnTypeBehavior behavior")]
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // If Ctrl, Alt or the Windows key is held, the handler returns at once, so shortcuts
            // such as Ctrl+C never start cell editing.
            if ((Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) |
                Keyboard.Modifiers.HasFlag(ModifierKeys.Alt) |
                Keyboard.Modifiers.HasFlag(ModifierKeys.Windows))
                return; //Make sure that modifiers keys are up

            // The handler expects the sender to be a XamDataGrid. When no cell is active, no key
            // is acted on.
            var view = sender as XamDataGrid;

            if (view.ActiveCell != null)
            {
                if (!view.ActiveCell.IsInEditMode)
                {
                    //Only character keys start edit mode.  Starting edit mode on a non-character key will squash the value.
                    switch (e.Key)
                    {
                        case Key.Space:
                        case Key.D0:
                        case Key.D1:
                        case Key.D2:
                        case Key.D3:
                        case Key.D4:
                        case Key.D5:
                        case Key.D6:
                        case Key.D7:
                        case Key.D8:
                        case Key.D9:
                        case Key.A:
                        case Key.B:
                        case Key.C:
                        case Key.D:
                        case Key.E:
                        case Key.F:
                        case Key.G:
                        case Key.H:
                        case Key.I:
                        case Key.J:
                        case Key.K:
                        case Key.L:
                        case Key.M:
                        case Key.N:
                        case Key.O:
                        case Key.P:
                        case Key.Q:
                        case Key.R:
                        case Key.S:
                        case Key.T:
                        case Key.U:
                        case Key.V:
                        case Key.W:
                        case Key.X:
                        case Key.Y:
                        case Key.Z:
                        case Key.NumPad0:
                        case Key.NumPad1:
                        case Key.NumPad2:
                        case Key.NumPad3:
                        case Key.NumPad4:
                        case Key.NumPad5:
                        case Key.NumPad6:
                        case Key.NumPad7:
                        case Key.NumPad8:
                        case Key.NumPad9:
                        case Key.Subtract:
                        case Key.Decimal:
                        case Key.OemMinus:
                        case Key.OemPeriod:
                            // e.Handled is not set, so the key event keeps going through normal
                            // WPF routing after edit mode starts.
                            view.ExecuteCommand(DataPresenterCommands.StartEditMode);
                            return;
                        default:
                            return;
                    }
                }
                else
                {
                    //In edit mode we need to handle Enter/Return keys to end the edit
                    switch (e.Key)
                    {
                        case Key.Return:
                        case Key.Up:
                        case Key.Down:
                            view.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                            break;
                    }
                }
            }
        }

        private void RibbonClick_OnHandler(object sender, RoutedEventArgs e)
        {
            if (oCurrentPopup != null)
            {
                // The cast expects the popup's parent to be a Grid whose first child is the data
                // grid. Committing that grid keeps a pending cell edit from being lost when the
                // ribbon is used.
                var dataGrid = ((XamDataGrid)((Grid)oCurrentPopup.Parent).Children[0]);
                dataGrid.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
            }
        }

        /// <summary>
        /// Handles the RequestNavigate event of the Hyperlink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Navigation.RequestNavigateEventArgs"/> instance containing the event data.</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // e.Handled is set only when the launch succeeds. If it fails, the fallback
                // message is shown instead.
                System.Diagnostics.Process.Start("http://www.vendor.example");
                e.Handled = true;
            }
            catch
            {
                MessageBox.Show("The web browser could not be automatically launched.  Please use your web browser to visit http://www.vendor.example.", "Launch Web Browser", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Handles the Click event of the MRUButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void MRUButton_Click(object sender, RoutedEventArgs e)
        {
            // Focus moves keyboard focus to the main window when a recent-file button is clicked.
            Focus();
        }


        /// <summary>
        /// Segments the check box_ on click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        // ReSharper disable InconsistentNaming
        private void SegmentsCheckBox_OnClick(object sender, RoutedEventArgs e)
        // ReSharper restore InconsistentNaming
        {
            // Clicking the segments check box also opens its drop-down menu tool.
            SegmentsMenuTool.IsOpen = true;
        }

        /// <summary>
        /// Segmentses the menu tool_ on click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        // ReSharper disable InconsistentNaming
        private void SegmentsMenuTool_OnClick(object sender, RoutedEventArgs e)
        // ReSharper restore InconsistentNaming
        {
            // Clicking the menu tool closes it when it is open and otherwise leaves it as it is.
            // The weight and currency tools below follow the same pattern.
            var tool = (MenuTool)sender;
            if (tool.IsOpen)
                tool.IsOpen = false;
        }

        /// <summary>
        /// Segmentses the parent check box_ on click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        // ReSharper disable InconsistentNaming
        private void SegmentsParentCheckBox_OnClick(object sender, RoutedEventArgs e)
        // ReSharper restore InconsistentNaming
        {
            // The menu is opened first. After that, an indeterminate (null) state left by the
            // click is turned into unchecked, so clicking never leaves the parent box
            // indeterminate.
            SegmentsMenuTool.IsOpen = true;
            var cb = (System.Windows.Controls.CheckBox)sender;
            if (!cb.IsChecked.HasValue)
                cb.IsChecked = false;
        }

        /// <summary>
        /// Weights the check box_ on click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        // ReSharper disable InconsistentNaming
        private void WeightCheckBox_OnClick(object sender, RoutedEventArgs e)
        // ReSharper restore InconsistentNaming
        {
            // As with segments, clicking the weight check box opens its menu tool.
            WeightMenuTool.IsOpen = true;
        }

        /// <summary>
        /// Weights the menu tool_ on click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        // ReSharper disable InconsistentNaming
        private void WeightMenuTool_OnClick(object sender, RoutedEventArgs e)
        // ReSharper restore InconsistentNaming
        {
            var tool = (MenuTool)sender;
            if (tool.IsOpen)
                tool.IsOpen = false;
        }

        /// <summary>
        /// Handles the OnClick event of the CurrencyBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        // ReSharper disable InconsistentNaming
        private void CurrencyBox_OnClick(object sender, RoutedEventArgs e)
        // ReSharper restore InconsistentNaming
        {
            // Clicking the currency box opens the currency menu tool.
            CurrencyTool.IsOpen = true;
        }

        /// <summary>
        /// Currencies the tool_ on click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        // ReSharper disable InconsistentNaming
        private void CurrencyTool_OnClick(object sender, RoutedEventArgs e)
        // ReSharper restore InconsistentNaming
        {
            var tool = (MenuTool)sender;
            if (tool.IsOpen)
                tool.IsOpen = false;
        }

        /// <summary>
        /// Scenario tabs selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        // ReSharper disable InconsistentNaming
        private void DocumentContentHost_OnActiveDocumentChanged(object sender, RoutedPropertyChangedEventArgs<Synetors.Windows.DockManager.ContentPane> e)
        // ReSharper restore InconsistentNaming
        {
            // The project view model is taken from TheRibbonWindow's DataContext, and the cast
            // requires it to be a ProjectViewModel.
            var projVM = (ProjectViewModel)TheRibbonWindow.DataContext;

            // A null new value, which means no pane is active, leaves SelectedScenario unchanged.
            // Otherwise the new pane's DataContext has to be a ScenarioViewModel, and it becomes
            // the project's selected scenario.
            if (e.NewValue != null)
                projVM.SelectedScenario = (ScenarioViewModel)((FrameworkElement)e.NewValue).DataContext;
        }
    }

}
