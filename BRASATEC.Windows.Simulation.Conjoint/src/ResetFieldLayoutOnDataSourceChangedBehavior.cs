/*
 * Groups small interaction pieces for XamDataGridEx and XamTabControl. Two behaviors empty the
 * grid's default field layout: one on a data source change, one on a tab selection change.
 * ClipboardBehavior prepares and adjusts paste operations, and RecordActivationAction defers
 * activating a double-clicked record. CellUpdateDirtyBehavior flags the DataContext as dirty after
 * a cell edit, and CustomRecordsDeletingMessageBehavior replaces the grid's delete prompt with its
 * own Yes/No message box. Each Behavior subclass hooks its handlers in OnAttached and removes the
 * same handlers in OnDetaching, so it acts only while attached.
 */
using System;
using System.Linq;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.DataPresenter;
using Synetors.Controls.Grids;
using System.Windows;
using System.Windows.Interactivity;
using System.Collections.ObjectModel;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    class ResetFieldLayoutOnDataSourceChangedBehavior : Behavior<XamDataGridEx>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.DataSourceChanged += DataSourceChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            this.AssociatedObject.DataSourceChanged -= DataSourceChanged;
        }

        /// <summary>
        /// Emptying the field list drops columns left over from the previous source; a grid that
        /// has no default field layout yet is left alone.
        /// </summary>
        private void DataSourceChanged(object sender, EventArgs e)
        {
            var grid = sender as XamDataGridEx;
            if (grid == null || grid.DefaultFieldLayout == null)
            {
                return;
            }

            grid.DefaultFieldLayout.Fields.Clear();
        }
    }

    /// <summary>
    /// Grows the bound collection before a paste so pasted rows can land past the last record,
    /// turns off the grid's read-only paste message unless asked for, and trims pasted text on
    /// Ctrl+V when TrimText is set.
    /// </summary>
    class ClipboardBehavior : Behavior<XamDataGridEx>
    {
        public static readonly DependencyProperty PasteAddsRowsProperty = DependencyProperty.Register(
            "PasteAddsRows", typeof(bool), typeof(ClipboardBehavior), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty ShowErrorOnReadOnlyPasteProperty = DependencyProperty.Register(
            "ShowErrorOnReadOnlyPaste", typeof(bool), typeof(ClipboardBehavior), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty TrimTextProperty = DependencyProperty.Register(
            "TrimText", typeof(bool), typeof(ClipboardBehavior), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Sets local values that match the registered defaults, true and false.
        /// </summary>
        public ClipboardBehavior()
        {
            this.PasteAddsRows = true;
            this.ShowErrorOnReadOnlyPaste = false;
        }

        public bool PasteAddsRows
        {
            get { return (bool)GetValue(PasteAddsRowsProperty); }
            set { SetValue(PasteAddsRowsProperty, value); }
        }

        /// <summary>
        /// Acts only on the grid's Paste command while PasteAddsRows is true; any other command
        /// passes through untouched.
        /// </summary>
        private void ExecutingCommand(object sender, Synetors.Windows.Controls.Events.ExecutingCommandEventArgs e)
        {
            if (e.Command == DataPresenterCommands.Paste && this.PasteAddsRows)
            {
                var dataGrid = sender as XamDataGridEx;
                if (dataGrid == null || dataGrid.DataSource == null)
                {
                    return;
                }

                // Compares the rows waiting in the clipboard with the rows left from the active
                // record to the end.
                var recordCountInClipboard = GetRecordCountInClipboard();
                // Counts the records after the active one: with 10 records and active index 7,
                // indexes 8 and 9 remain, giving 2.
                var remainingRecordCount = dataGrid.Records.Count - 1 - dataGrid.ActiveRecord.Index;

                if (remainingRecordCount < recordCountInClipboard)
                {
                    var dataSource = dataGrid.DataSource;
                    if (dataSource is ObservableCollection<BindableDynamicDictionary> ||
                        dataSource is DynamicDictionaryCollection)
                    {
                        var collection = dataSource as ObservableCollection<BindableDynamicDictionary>;
                        // The loop adds the difference minus one: with 5 clipboard rows and 2
                        // remaining, i takes the values 1 and 2, adding two rows.
                        for (int i = 1; i < recordCountInClipboard - remainingRecordCount; i++)
                        {
                            collection.Add(new BindableDynamicDictionary());
                        }
                        return;
                    }
                    else if (dataSource is ObservableCollection<ProhibitionRowItem>)
                    {
                        var collection = dataSource as ObservableCollection<ProhibitionRowItem>;
                        for (int i = 1; i < recordCountInClipboard - remainingRecordCount; i++)
                        {
                            collection.Add(new ProhibitionRowItem());
                        }
                        return;
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when the clipboard is empty or holds no text; two lines count as 2 whether or
        /// not the text ends with a newline.
        /// </summary>
        private int GetRecordCountInClipboard()
        {
            var clipboardText = System.Windows.Clipboard.GetData(System.Windows.DataFormats.Text) as string;
            if (string.IsNullOrEmpty(clipboardText))
            {
                return 0;
            }
            // Counts line feeds, plus a last line that has no final newline.
            return clipboardText.Count(c => c == '\n') + (clipboardText.EndsWith("\n") ? 0 : 1);
        }

        public bool ShowErrorOnReadOnlyPaste
        {
            get { return (bool)GetValue(ShowErrorOnReadOnlyPasteProperty); }
            set { SetValue(ShowErrorOnReadOnlyPasteProperty, value); }
        }

        /// <summary>
        /// Only read-only cell errors are changed; with ShowErrorOnReadOnlyPaste at its default
        /// false, no message is displayed for them, and other clipboard errors keep their own
        /// setting.
        /// </summary>
        private void ClipboardOperationError(object sender, ClipboardOperationErrorEventArgs e)
        {
            if (e.Error == ClipboardError.ReadOnlyCell)
            {
                e.DisplayErrorMessage = this.ShowErrorOnReadOnlyPaste;
            }
        }

        public bool TrimText
        {
            get { return (bool)GetValue(TrimTextProperty); }
            set { SetValue(TrimTextProperty, value); }
        }

        /// <summary>
        /// Only plain Ctrl+V counts, because Keyboard.Modifiers must equal Control exactly, so
        /// Ctrl+Shift+V leaves the clipboard unchanged.
        /// </summary>
        private void PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var grid = sender as XamDataGridEx;
            if (grid == null || grid.DataSource == null)
            {
                return;
            }
            // The clipboard is rewritten before the grid handles the keystroke, so each pasted
            // line is trimmed at both ends. Trimming only happens when TrimText is true.
            if (this.TrimText && e.Key == System.Windows.Input.Key.V && System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control
                && grid.ActiveCell != null && System.Windows.Clipboard.ContainsText())
            {
                var lines = System.Windows.Clipboard.GetText().Tokenize('\r', '\n');
                var trimmedLines = lines.Select(x => x.Trim());
                // The lines are rejoined with CRLF, so GetRecordCountInClipboard still finds one
                // line feed between each pair of rows.
                System.Windows.Clipboard.SetText(string.Join("\r\n", trimmedLines));
            }
        }

        /// <summary>
        /// ExecutingCommand, ClipboardOperationError and PreviewKeyDown are hooked here, and the
        /// same three are removed in OnDetaching.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.ExecutingCommand += this.ExecutingCommand;
            this.AssociatedObject.ClipboardOperationError += this.ClipboardOperationError;
            this.AssociatedObject.PreviewKeyDown += this.PreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.ExecutingCommand -= this.ExecutingCommand;
            this.AssociatedObject.ClipboardOperationError -= this.ClipboardOperationError;
            this.AssociatedObject.PreviewKeyDown -= this.PreviewKeyDown;
        }
    }

    /// <summary>
    /// Invoke treats its parameter as MouseButtonEventArgs, so the action is meant to be fired by a
    /// mouse trigger on the grid.
    /// </summary>
    class RecordActivationAction : System.Windows.Interactivity.TargetedTriggerAction<XamDataGridEx>
    {
        protected override void Invoke(object parameter)
        {
            // When a record is double-clicked right after a new record was auto-selected, the selection
            // should not jump to the other record; it should (possibly) move to the record that was
            // actually double-clicked. Deferring the activation as below achieves that.
            var mouseButtonEventArgs = parameter as System.Windows.Input.MouseButtonEventArgs;
            // Walks up from the clicked element to the enclosing DataRecordPresenter; a click
            // outside any record gives null and does nothing.
            var drp =
                Synetors.Windows.Utilities.GetAncestorFromType(mouseButtonEventArgs.OriginalSource as DependencyObject, typeof(DataRecordPresenter), true)
                    as DataRecordPresenter;
            if (drp != null)
            {
                Action action = () =>
                    {
                        // A record that is already selected keeps the existing multi-selection;
                        // otherwise the selection is cleared first, so only the clicked record
                        // ends up selected.
                        if (!drp.DataPresenter.SelectedItems.Records.Contains(drp.Record))
                        {
                            drp.DataPresenter.SelectedItems.Records.Clear();
                        }
                        drp.DataPresenter.ActiveRecord = drp.Record;
                        drp.DataPresenter.ActiveRecord.IsSelected = true;
                    };

                // ApplicationIdle priority queues the action on the dispatcher behind pending
                // input, layout and render work.
                this.Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.ApplicationIdle, null);
            }
        }
    }

    class CellUpdateDirtyBehavior : Behavior<XamDataGridEx>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.CellUpdated += CellUpdated;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.CellUpdated -= CellUpdated;
        }

        /// <summary>
        /// Uses reflection, so any DataContext with a public writable instance IsDirty property is
        /// set to true after each cell update; without such a property nothing happens.
        /// </summary>
        private void CellUpdated(object sender, CellUpdatedEventArgs e)
        {
            var controlDataContext = this.AssociatedObject.DataContext;

            System.Reflection.PropertyInfo isDirtyProperty = controlDataContext.GetType().GetProperty("IsDirty",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if ((null != isDirtyProperty) && isDirtyProperty.CanWrite)
            {
                isDirtyProperty.SetValue(
                    controlDataContext,
                    true,
                    null);
            }
        }
    }

    /// <summary>
    /// Resets a grid inside the tab control whenever the selected tab changes.
    /// </summary>
    class TabControlResetGridBehavior : Behavior<Synetors.Windows.Controls.XamTabControl>
    {
        protected override void OnAttached()
        {
            // Delegates compare by target and method, so the new delegate created in OnDetaching
            // removes this subscription.
            base.AssociatedObject.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SelectionChanged);
            base.OnAttached();
        }
        protected override void OnDetaching()
        {
            base.AssociatedObject.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.SelectionChanged);
            base.OnDetaching();
        }

        private void SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Only one grid is reset: the XamDataGridEx that GetDescendantFromType returns from
            // beneath the tab control.
            var grid = Synetors.Windows.Utilities.GetDescendantFromType(base.AssociatedObject, typeof(XamDataGridEx), false) as XamDataGridEx;
            if (grid == null || grid.DefaultFieldLayout == null)
            {
                return;
            }

            grid.DefaultFieldLayout.Fields.Clear();
        }
    }

    class CustomRecordsDeletingMessageBehavior : Behavior<XamDataGridEx>
    {
        /// <summary>
        /// These defaults apply unless XAML sets the prompts; the multiple-record text receives the
        /// record count as {0}.
        /// </summary>
        public static readonly DependencyProperty DeleteSingleRecordPromptProperty = DependencyProperty.Register(
            "DeleteSingleRecordPrompt", typeof(string), typeof(CustomRecordsDeletingMessageBehavior),
            new FrameworkPropertyMetadata("You have selected 1 record for deletion. Choose Yes to delete the record or No to exit."));

        public static readonly DependencyProperty DeleteMultipleRecordsPromptProperty = DependencyProperty.Register(
            "DeleteMultipleRecordsPrompt", typeof(string), typeof(CustomRecordsDeletingMessageBehavior),
            new FrameworkPropertyMetadata("You have selected {0} records for deletion.\nChoose Yes to delete the records or No to exit."));

        public string DeleteSingleRecordPrompt
        {
            get { return (string)GetValue(DeleteSingleRecordPromptProperty); }
            set { SetValue(DeleteSingleRecordPromptProperty, value); }
        }

        public string DeleteMultipleRecordsPrompt
        {
            get { return (string)GetValue(DeleteMultipleRecordsPromptProperty); }
            set { SetValue(DeleteMultipleRecordsPromptProperty, value); }
        }

        protected override void OnAttached()
        {
            this.AssociatedObject.RecordsDeleting += this.RecordsDeleting;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.RecordsDeleting -= this.RecordsDeleting;
            base.OnDetaching();
        }

        /// <summary>
        /// Turns off the grid's built-in prompt and shows this one instead. A count of 1 or 0 uses
        /// the single-record text; 3 records give the multiple-record text with {0} replaced by 3.
        /// </summary>
        private void RecordsDeleting(object sender, RecordsDeletingEventArgs e)
        {
            e.DisplayPromptMessage = false;

            string message = DeleteSingleRecordPrompt;
            if (e.Records.Count() > 1)
            {
                message = string.Format(DeleteMultipleRecordsPrompt, e.Records.Count());
            }

            if (Synetors.Windows.Utilities.ShowMessageBox(this.AssociatedObject, message, SimulatorApp.MessageBoxTitle,
                System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.No)
            {
                // Answering No cancels the deletion; Yes leaves e.Cancel unchanged.
                e.Cancel = true;
            }
        }
    }
}
