/*
 * Adjusts clipboard handling of a XamDataGridEx through three handlers hooked up in OnAttached and
 * removed in OnDetaching. Before the Paste command runs, it can append empty rows to the data
 * source so every pasted line has a row. It decides whether the error for pasting onto a read-only
 * cell is shown, and on Ctrl+V it can trim whitespace from each clipboard line. PasteAddsRows,
 * ShowErrorOnReadOnlyPaste and TrimText switch these parts on.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Synetors.Windows.Controls.Events;
    using Synetors.Windows.DataPresenter;
    using Synetors.Windows.DataPresenter.Events;
    using System.Windows.Interactivity;
    using BRASATEC.Desktop.Wpf.Application;

    [ExcludeFromCodeCoverage]
    public class ClipboardBehavior : Behavior<XamDataGridEx>
    {
        public static readonly DependencyProperty PasteAddsRowsProperty = DependencyProperty.Register(
            nameof(PasteAddsRows),
            typeof(bool),
            typeof(ClipboardBehavior),
            new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty ShowErrorOnReadOnlyPasteProperty = DependencyProperty.Register(
            nameof(ShowErrorOnReadOnlyPaste),
            typeof(bool),
            typeof(ClipboardBehavior),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty TrimTextProperty = DependencyProperty.Register(
            nameof(TrimText),
            typeof(bool),
            typeof(ClipboardBehavior),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Sets local values equal to the registered defaults; as local values they take precedence
        /// over values a style would set.
        /// </summary>
        public ClipboardBehavior()
        {
            this.PasteAddsRows = true;
            this.ShowErrorOnReadOnlyPaste = false;
        }

        public bool PasteAddsRows
        {
            get => (bool)this.GetValue(PasteAddsRowsProperty);
            set => this.SetValue(PasteAddsRowsProperty, value);
        }

        private void ExecutingCommand(object sender, ExecutingCommandEventArgs e)
        {
            if (e.Command == DataPresenterCommands.Paste && this.PasteAddsRows)
            {
                if (!(sender is XamDataGridEx xamDataGrid) || xamDataGrid.DataSource == null)
                {
                    return;
                }

                // No rows are added while a special record is active.
                if (xamDataGrid.ActiveRecord.IsSpecialRecord)
                {
                    return;
                }

                int addRecordsCount = this.GetRecordCountInClipboard();
                // numRecords counts records below the active one. With 5 records and the active
                // one at index 2, numRecords is 2, so the active row and those below hold 3 lines;
                // 4 clipboard lines make the loop add 4 - 2 - 1 = 1 row.
                int numRecords = xamDataGrid.Records.Count - 1 - xamDataGrid.ActiveRecord.Index;
                if (numRecords < addRecordsCount)
                {
                    var datasource = xamDataGrid.DataSource;
                    // Only these two data source types get rows added; any other type throws
                    // NotImplementedException when there are too few rows.
                    if (datasource is System.Collections.ObjectModel.ObservableCollection<BindableDynamicDictionary> || datasource is DynamicDictionaryCollection)
                    {
                        var observable = datasource as System.Collections.ObjectModel.ObservableCollection<BindableDynamicDictionary>;
                        for (int i = 1; i < addRecordsCount - numRecords; i++)
                        {
                            observable.Add(new BindableDynamicDictionary());
                        }

                        return;
                    }

                    throw new NotImplementedException();
                }
            }
        }

        private int GetRecordCountInClipboard()
        {
            // Counts non-empty lines: splitting on both CR and LF with empty entries removed
            // counts "a", CRLF, "b", CRLF as 2, and missing or empty text counts 0, so no rows are
            // added.
            var text = Clipboard.GetData(DataFormats.Text) as string;
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }

            return text.Split(new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries).Count();
        }

        public bool ShowErrorOnReadOnlyPaste
        {
            get => (bool)this.GetValue(ShowErrorOnReadOnlyPasteProperty);
            set => this.SetValue(ShowErrorOnReadOnlyPasteProperty, value);
        }

        private void ClipboardOperationError(object sender, ClipboardOperationErrorEventArgs e)
        {
            // Only the read-only destination error is changed; other clipboard errors keep the
            // grid's own display setting.
            if (e.Error == ClipboardError.CannotPasteOnReadOnlyDestinationCell)
            {
                e.DisplayErrorMessage = this.ShowErrorOnReadOnlyPaste;
            }
        }

        public bool TrimText
        {
            get => (bool)this.GetValue(TrimTextProperty);
            set => this.SetValue(TrimTextProperty, value);
        }


        private void PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is XamDataGridEx xamDataGrid) || xamDataGrid.DataSource == null)
            {
                return;
            }

            // Handled in PreviewKeyDown, which fires before KeyDown handlers, so the clipboard is
            // trimmed ahead of key-driven paste handling; the exact Modifiers comparison means
            // Ctrl+Shift+V is ignored.
            if (this.TrimText && e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control && xamDataGrid.ActiveCell != null)
            {
                Action func = () =>
                    {
                        if (Clipboard.ContainsText())
                        {
                            string text = Clipboard.GetText();
                            // Each CRLF-separated line is trimmed at both ends while tabs inside a
                            // line stay, so " a<tab>b " and " c" become "a<tab>b" and "c"; a
                            // trailing CRLF leaves an empty last element and is kept.
                            if (text.Contains("\r\n"))
                            {
                                var splits = text.Split(new string[] {"\r\n"}, StringSplitOptions.None).Select(x => x.Trim());
                                // Passing true keeps the data on the clipboard after the
                                // application exits; the clipboard then holds only this text.
                                Clipboard.SetDataObject(string.Join("\r\n", splits), true);
                            }
                            else
                            {
                                Clipboard.SetDataObject(text.Trim(), true);
                            }
                        }
                    };
                // Invoke runs the delegate synchronously, so the clipboard is updated before this
                // handler returns.
                this.Dispatcher.Invoke(func);
            }
        }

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
}
