/*
 * Cell editor shown in place over a cell that, while the owning spreadsheet is in edit mode,
 * passes edit commands to the spreadsheet instead of letting the rich text box run them. The
 * static constructor builds one shared map from each routed edit command to its spreadsheet
 * command type. It then registers class handlers for the PreviewExecuted and PreviewCanExecute
 * events. Those handlers look the command up, skip any type the edit helper reports as delegating,
 * and answer or run it on the spreadsheet. In edit mode, keys the base handling leaves unhandled
 * are also given to the spreadsheet.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Represents an editor displayed within the bounds of a cell, at the top left of the grid.
    /// </summary>
    public class SpreadsheetCellEditor : SpreadsheetCellEditorBase
    {
        #region Internals
        
        /// <summary>
        /// Shared by every instance and keyed by routed command, so the event's command looks up
        /// its spreadsheet command type directly; filled once by the static constructor and only
        /// read afterwards.
        /// </summary>
        private static Dictionary<ICommand, SpreadsheetCommandType> _redirectedCommands;
        
        #endregion // Internals

        #region Static
        static SpreadsheetCellEditor()
        {
            // The map is built before the class handlers are registered, so it is already set
            // whenever either preview handler looks a command up.
            _redirectedCommands = CreateRedirectedCommands();

            // handler to check and execute redirected commands
            EventManager.RegisterClassHandler(typeof(SpreadsheetCellEditor),
                CommandManager.PreviewExecutedEvent,
                new ExecutedRoutedEventHandler(
                delegate(object o, ExecutedRoutedEventArgs e)
                {
                    // The handler is registered only for this type, so the sender is always a
                    // SpreadsheetCellEditor or a subclass and the cast holds.
                    SpreadsheetCellEditor editor = (SpreadsheetCellEditor)o;
                    editor.OnPreviewExecuteCommand(e);
                }));

            // handler to check and execute redirected commands
            EventManager.RegisterClassHandler(typeof(SpreadsheetCellEditor),
                CommandManager.PreviewCanExecuteEvent,
                new CanExecuteRoutedEventHandler(
                delegate(object o, CanExecuteRoutedEventArgs e)
                {
                    SpreadsheetCellEditor editor = (SpreadsheetCellEditor)o;
                    editor.OnPreviewCanExecuteCommand(e);
                }));
        }
        #endregion // Static

        #region Constructor

        /// <summary>
        /// Instantiates a new <see cref="SpreadsheetCellEditor"/> instance.
        /// </summary>
        public SpreadsheetCellEditor()
        {
        }
        #endregion // Constructor

        #region Protected methods

        /// <summary>
        /// Occurs when the <see cref="E:KeyDown"/> event occurs.
        /// </summary>
        /// <param name="e">Event data associated with the event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Base handling runs first. Out of edit mode it already gives arrow keys to the
            // spreadsheet, so only keys it left unhandled during editing reach the spreadsheet
            // here.
            if (e.Handled == false && Spreadsheet != null && Spreadsheet.IsInEditMode)
            {
                Spreadsheet.ProcessKeyDown(e);
                return;
            }
        }
        #endregion // Protected methods

        #region Internal

        internal override SpreadsheetCellEditorType EditorType
        {
            // Reports this editor to the spreadsheet as the in-place kind.
            get { return SpreadsheetCellEditorType.InPlaceEditor; }
        }

        #endregion // Internal

        #region Private methods

        private static Dictionary<ICommand, SpreadsheetCommandType> CreateRedirectedCommands()
        {
            Dictionary<ICommand, SpreadsheetCommandType> redirectedCommands = new Dictionary<ICommand, SpreadsheetCommandType>();

            // Edit commands
            Dictionary<SpreadsheetCommandType, RoutedCommand> editCommandMap = XamSpreadsheet.SheetEditHelper.CreateEditCommandMap();
            
            // Inverts the edit helper's map so the routed command becomes the key. If two types
            // share one routed command, the later one in enumeration order overwrites the earlier.
            foreach (KeyValuePair<SpreadsheetCommandType, RoutedCommand> pair in editCommandMap)
            {
                redirectedCommands[pair.Value] = pair.Key;
            }

            return redirectedCommands;
        }


        private void OnPreviewCanExecuteCommand(CanExecuteRoutedEventArgs e)
        {
            XamSpreadsheet spreadsheet = Spreadsheet;

            SpreadsheetCommandType cmdType;

            // All four conditions must hold; otherwise the event is left untouched and the rich
            // text box's own bindings decide.
            if (spreadsheet != null && spreadsheet.IsInEditMode &&
                _redirectedCommands.TryGetValue(e.Command, out cmdType) && !spreadsheet.EditHelper.IsDelegatingCanExecute(cmdType))
            {
                // Fix Issue 78281: Execute command to spreadsheet when spreadsheet is in edit mode.
                e.CanExecute = spreadsheet.EditHelper.CanExecuteCommand(cmdType);
                // Handling the tunneling preview event stops the bubbling CanExecute query from
                // being raised, so the rich text box's own binding is never asked.
                e.Handled = true;
            }
        }

        private void OnPreviewExecuteCommand(ExecutedRoutedEventArgs e)
        {
            XamSpreadsheet spreadsheet = Spreadsheet;

            SpreadsheetCommandType cmdType;

            // Redirected commands are executed on the spreadsheet only while it is in edit mode.
            if (spreadsheet != null && spreadsheet.IsInEditMode &&
                _redirectedCommands.TryGetValue(e.Command, out cmdType) && !spreadsheet.EditHelper.IsDelegatingExecute(cmdType))
            {
                // The editor is passed as the source. Only when the spreadsheet reports the
                // command as routed is the event handled; otherwise it goes on to the bubbling
                // Executed event and the rich text box may run it itself.
                bool commandRouted = spreadsheet.ExecuteCommand(cmdType, null, this);

                if (commandRouted)
                {
                    e.Handled = true;
                }
            }
        }
        #endregion // Private methods
    }
}
