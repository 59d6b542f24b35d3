/*
 * Base rich text box for spreadsheet cell editors that decides, for each input and command,
 * whether to act as a text box or hand off to its owning XamSpreadsheet. The Spreadsheet property
 * connects the editor to the spreadsheet's edit helper, and nearly every handler branches on
 * whether that spreadsheet is in edit mode. Out of edit mode, typed text or IME input begins
 * editing the active cell, and arrow keys and mapped commands go to the spreadsheet. In edit mode,
 * Undo, Redo and paste stay with the box. A counter that a class KeyDown handler raises and an
 * instance handler lowers marks key processing, so CanExecute queries raised during it are not
 * mapped to spreadsheet commands.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Represents a base class for editors used in a <see cref="XamSpreadsheet"/> control.
    /// </summary>
    public abstract class SpreadsheetCellEditorBase : RichTextBox
    {
        #region Private members

        /// <summary>
        /// Assigned only through the Spreadsheet property, which tells the edit helpers about the
        /// connect and disconnect.
        /// </summary>
        private XamSpreadsheet _spreadsheet;
        private bool _isContextMenuShown;
        /// <summary>
        /// Stays null when reflection finds no such field; each use checks for null before setting
        /// or clearing it.
        /// </summary>
        private static readonly DependencyProperty _isInactiveSelectionHighlightEnabledProperty;
        /// <summary>
        /// Raised by the class KeyDown handler and lowered by the instance handler added in the
        /// constructor. Both see handled events too, so the count is positive between those two
        /// handlers while a KeyDown passes this editor.
        /// </summary>
        private int _inKeyDownCount;

        #endregion // Private members

        #region Static
        static SpreadsheetCellEditorBase()
        {
            // Arrow-key caret and selection commands get a CanExecute that can disable them, so
            // arrows can navigate cells instead of moving the caret.
            RegisterArrowCommandHandler(typeof(SpreadsheetCellEditorBase), OnCanExecuteArrowCommand);
            DisableEditCommandKeys();

            // The property is fetched by reflection rather than referenced, so a missing field
            // leaves it null instead of failing; IsContextMenuShown then skips the highlight
            // toggling.
            System.Reflection.FieldInfo propertyField = typeof(TextBoxBase).GetField("IsInactiveSelectionHighlightEnabledProperty");
            if (propertyField != null)
            {
                _isInactiveSelectionHighlightEnabledProperty = propertyField.GetValue(null) as DependencyProperty;
            }

            // handler to check for text input and initiate editing if necessary
            EventManager.RegisterClassHandler(typeof(SpreadsheetCellEditorBase),
                TextCompositionManager.TextInputStartEvent,
                new TextCompositionEventHandler(
                    delegate(object o, TextCompositionEventArgs e)
                    {
                        SpreadsheetCellEditorBase editor = (SpreadsheetCellEditorBase)o;

                        XamSpreadsheet spreadsheet = editor.Spreadsheet;

                        // Text input starts editing only when a spreadsheet is attached, it is not
                        // already editing, and no mouse operation holds capture; otherwise the
                        // event is left alone.
                        if (spreadsheet != null && !spreadsheet.IsInEditMode && spreadsheet.MouseOperationWithCapture == null)
                        {
                            // if it's modifier combination (ctrl+[key])/Enter/Esc then skip
                            if (string.IsNullOrEmpty(e.Text))
                            {
                                // Empty text while the modifier check reports true is treated as a
                                // shortcut, so editing does not begin.
                                if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.Shift))
                                {
                                    return;
                                }
                            }
                            else if (e.Text.Length == 1)
                            {
                                char ch = e.Text[0];

                                // A lone carriage return or Escape character (27) is left for
                                // navigation and cancel handling and does not start editing.
                                if (ch == '\r' || ch == (char)27)
                                {
                                    return;
                                }
                            }

                            // This result is passed to BeginEdit for positioning and also decides
                            // whether the content is selected afterwards.
                            bool attemptedPositioning = spreadsheet.ShouldEnterEditModeFromTextInputStart();

                            // When editing cannot begin, the input is swallowed so the character
                            // is not inserted into an editor that is not editing.
                            if (!spreadsheet.EditHelper.BeginEdit(spreadsheet.ActiveCell, true, null, false, attemptedPositioning))
                            {

                                e.Handled = true;
                                return;
                            }

                            // Without positioning, the existing content is selected so the first
                            // typed character replaces it.
                            if (!attemptedPositioning)
                            {
                                editor.SelectAll();
                            }
                        }
                    }));

            // pressing keys which are handled explicitly should disable command routing to the focused element
            EventManager.RegisterClassHandler(typeof(SpreadsheetCellEditorBase),
                KeyDownEvent,
                new KeyEventHandler(
                    delegate(object o, KeyEventArgs e)
                    {
                        ((SpreadsheetCellEditorBase)o)._inKeyDownCount++;
                    }), true);


            // handler to check if command should be executed
            EventManager.RegisterClassHandler(typeof(SpreadsheetCellEditorBase),
                CommandManager.CanExecuteEvent,
                new CanExecuteRoutedEventHandler(
                delegate(object o, CanExecuteRoutedEventArgs e)
                {
                    SpreadsheetCellEditorBase editor = o as SpreadsheetCellEditorBase;
                    XamSpreadsheet spreadsheet = editor.Spreadsheet;
                    if (spreadsheet != null && !spreadsheet.IsInEditMode)
                    {
                        // During a KeyDown the command is deliberately left unmapped, so the query
                        // answers false. Otherwise an unmapped routed command also answers false,
                        // and a mapped one asks the spreadsheet.
                        SpreadsheetCommandType? command1 = editor._inKeyDownCount > 0 ? null : XamSpreadsheet.GetMappedCommand(e.Command as RoutedCommand);
                        e.CanExecute = command1.HasValue && spreadsheet.CanExecuteCommand(command1.Value, e.Parameter, false);
                        // ContinueRouting lets the query go on to ancestors even though it is
                        // marked handled, so an outer binding can still answer it.
                        e.ContinueRouting = true;
                        e.Handled = true;
                    }
                }));

            // handler to execute commands
            EventManager.RegisterClassHandler(typeof(SpreadsheetCellEditorBase),
                CommandManager.ExecutedEvent,
                new ExecutedRoutedEventHandler(
                delegate(object o, ExecutedRoutedEventArgs e)
                {
                    SpreadsheetCellEditorBase editor = o as SpreadsheetCellEditorBase;
                    XamSpreadsheet spreadsheet = editor.Spreadsheet;
                    if (spreadsheet != null && !spreadsheet.IsInEditMode)
                    {
                        // Route command to spreadsheet 
                        SpreadsheetCommandType? commandType = XamSpreadsheet.GetMappedCommand(e.Command as RoutedCommand);

                        // Commands with no spreadsheet mapping stay unhandled and keep routing.
                        if (commandType != null)
                        {
                            spreadsheet.ExecuteCommand(commandType.Value, e.Parameter, editor);
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        // With no spreadsheet, or while editing, only Paste is intercepted; every
                        // other command is left to the rich text box.
                        RoutedCommand command = e.Command as RoutedCommand;

                        if (command == ApplicationCommands.Paste)
                        {
                            try
                            {
                                e.Handled = true;
                                // AcceptsReturn is switched on just for the paste. SetCurrentValue
                                // keeps any binding in place, and the finally block re-evaluates
                                // the property even if Paste throws.
                                editor.SetCurrentValue(TextBoxBase.AcceptsReturnProperty, KnownBoxes.TrueBox);
                                editor.Paste();
                            }
                            finally
                            {
                                editor.InvalidateProperty(TextBoxBase.AcceptsReturnProperty);
                            }
                        }
                    }
                }));

            CommandManager.RegisterClassCommandBinding(typeof(SpreadsheetCellEditorBase),
                new CommandBinding(
                    ApplicationCommands.Undo,
                    delegate(object o, ExecutedRoutedEventArgs e)
                    {
                        SpreadsheetCellEditorBase editor = (SpreadsheetCellEditorBase)o;
                        XamSpreadsheet spreadsheet = editor.Spreadsheet;

                        // With no spreadsheet or while editing, undo works on the editor's own
                        // text; otherwise it is the spreadsheet's undo.
                        if (spreadsheet == null || spreadsheet.IsInEditMode)
                        {
                            editor.Undo();
                        }
                        else
                        {
                            spreadsheet.ExecuteCommand(SpreadsheetCommandType.Undo, e.Parameter, editor);
                        }

                        // Handled in both branches, so the command goes no further.
                        e.Handled = true;
                    },
                    delegate(object o, CanExecuteRoutedEventArgs e)
                    {
                        SpreadsheetCellEditorBase editor = (o as SpreadsheetCellEditorBase);
                        XamSpreadsheet spreadsheet = editor.Spreadsheet;

                        // Mirrors the Executed branch, so CanExecute and Executed always pick the
                        // same target.
                        if (spreadsheet == null || spreadsheet.IsInEditMode)
                        {
                            e.CanExecute = ((SpreadsheetCellEditorBase)o).CanUndo;
                        }
                        else
                        {
                            e.CanExecute = spreadsheet.CanExecuteCommand(SpreadsheetCommandType.Undo, e.Parameter, false);
                        }

                        e.Handled = true;
                    }));

            CommandManager.RegisterClassCommandBinding(typeof(SpreadsheetCellEditorBase),
                new CommandBinding(
                    ApplicationCommands.Redo,
                    delegate(object o, ExecutedRoutedEventArgs e)
                    {
                        SpreadsheetCellEditorBase editor = (SpreadsheetCellEditorBase)o;
                        XamSpreadsheet spreadsheet = editor.Spreadsheet;

                        // Same split as Undo: the editor's own history while editing or detached,
                        // the spreadsheet's otherwise.
                        if (spreadsheet == null || spreadsheet.IsInEditMode)
                        {
                            editor.Redo();
                        }
                        else
                        {
                            spreadsheet.ExecuteCommand(SpreadsheetCommandType.Redo, e.Parameter, editor);
                        }

                        e.Handled = true;
                    },
                    delegate(object o, CanExecuteRoutedEventArgs e)
                    {
                        SpreadsheetCellEditorBase editor = (o as SpreadsheetCellEditorBase);
                        XamSpreadsheet spreadsheet = editor.Spreadsheet;

                        if (spreadsheet == null || spreadsheet.IsInEditMode)
                        {
                            e.CanExecute = ((SpreadsheetCellEditorBase)o).CanRedo;
                        }
                        else
                        {
                            e.CanExecute = spreadsheet.CanExecuteCommand(SpreadsheetCommandType.Redo, e.Parameter, false);
                        }

                        e.Handled = true;

                    }));
            EventManager.RegisterClassHandler(typeof(SpreadsheetCellEditorBase),
                DataObject.SettingDataEvent,
                new DataObjectSettingDataEventHandler(
                    delegate(object o, DataObjectSettingDataEventArgs e)
                    {
                        // When data is being set, these rich formats are cancelled so copied
                        // content carries only the remaining formats.
                        if (e.Format == DataFormats.Rtf || e.Format == DataFormats.Xaml || e.Format == DataFormats.XamlPackage)
                        {
                            e.CancelCommand();
                            e.Handled = true;
                        }
                    }));

            EventManager.RegisterClassHandler(typeof(SpreadsheetCellEditorBase),
                DataObject.PastingEvent,
                new DataObjectPastingEventHandler(
                    delegate(object o, DataObjectPastingEventArgs e)
                    {
                        // If Unicode text is on offer, it is applied on paste in preference to any
                        // richer format.
                        if (e.DataObject.GetDataPresent(DataFormats.UnicodeText))
                        {
                            e.FormatToApply = DataFormats.UnicodeText;
                        }
                    }));
        }
        #endregion // Static

        #region Constructor

        internal SpreadsheetCellEditorBase()
        {
            // Plain Enter must not insert a line break; Alt+Enter and paste turn AcceptsReturn on
            // only briefly.
            this.AcceptsReturn = false;
            
            // issue 78345: set the margin on Paragraph to 0 by default to make the layout of cell editor inplace with grid cell
            Style paraStyle = new Style(typeof(Paragraph));
            paraStyle.Setters.Add(new Setter { Property = Block.MarginProperty, Value = new Thickness(0d) });
            // Sealed and added under the Paragraph type key, so it works as the implicit style for
            // every paragraph in this editor.
            paraStyle.Seal();
            this.Resources.Add(typeof(Paragraph), paraStyle);

            // Registered with handled events included so the decrement always matches the class
            // handler's increment for the same KeyDown.
            this.AddHandler(KeyDownEvent, new KeyEventHandler((o, e) => { _inKeyDownCount--; }), true);
        }

        #endregion // Constructor

        #region Protected methods

        /// <summary>
        /// Occurs when a context menu for this element is about to open.
        /// </summary>
        /// <param name="e">Event data associated with the event.</param>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // The spreadsheet is found through the visual tree here, not through the Spreadsheet
            // property.
            XamSpreadsheet spreadsheet = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>(this);
            if (spreadsheet != null)
            {
                // Out of edit mode it returns without calling the base, so no menu of the editor's
                // own opens and the event routes on unhandled.
                if (!spreadsheet.IsInEditMode)
                    return;

                // When the spreadsheet shows its own menu, the default one is suppressed.
                if (spreadsheet.ShowContextMenu(this, e))
                {
                    e.Handled = true;
                    return;
                }
            }

            base.OnContextMenuOpening(e);
        }

        /// <summary>
        /// Occurs when the <see cref="E:KeyDown"/> event occurs.
        /// </summary>
        /// <param name="e">Event data associated with the event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Key key = PresentationUtilities.GetKey(e);
            bool inEditMode = Spreadsheet != null && Spreadsheet.IsInEditMode;

            switch (key)
            {
                case Key.Return:
                    ModifierKeys modifiers = PresentationUtilities.GetCurrentModifierKeys();
                    // Alt+Enter enters a new line in the editor
                    if (inEditMode && modifiers == ModifierKeys.Alt)
                    {
                        // AcceptsReturn is on only while the paragraph break command runs, then
                        // invalidated so a later plain Enter still inserts nothing.
                        SetCurrentValue(TextBoxBase.AcceptsReturnProperty, KnownBoxes.TrueBox);
                        EditingCommands.EnterParagraphBreak.Execute(null, this);
                        this.InvalidateProperty(TextBoxBase.AcceptsReturnProperty);;
                        e.Handled = true;
                    }
                    break;
                case Key.Up:
                case Key.Down:
                case Key.Left:
                case Key.Right:
                    // In out of edit mode, we want the spreadsheet to process this key
                    bool delegateOnKeyDown = DisableArrowNavigation || !inEditMode;
                    if (delegateOnKeyDown && Spreadsheet != null)
                    {
                        Spreadsheet.ProcessKeyDown(e);
                        return;
                    }
                    break;
            }

            // The base handler runs only when not editing and the key is still unhandled. Example:
            // Left with no spreadsheet breaks out of the switch and reaches the base.
            if (inEditMode || e.Handled)
            {
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Called before the KeyDown event occurs.
        /// </summary>
        /// <param name="e">Key event args</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            XamSpreadsheet spreadsheet = Spreadsheet;

            // While a mouse operation holds capture, every key is swallowed in the preview phase.
            if (spreadsheet != null && spreadsheet.MouseOperationWithCapture != null)
            {
                e.Handled = true;
                return;
            }

            if (spreadsheet != null && !spreadsheet.IsInEditMode)
            {
                // An IME-processed key starts editing before the composed text arrives. On success
                // the content is selected so the composition replaces it, and on failure the key
                // is swallowed.
                if (e.Key == Key.ImeProcessed)
                {
                    if (!spreadsheet.EditHelper.BeginEdit(spreadsheet.ActiveCell, true, null, false, false))
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        this.SelectAll();
                    }
                }
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Invoked whenever an unhandled TextInput attached event reaches this element in its route.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            XamSpreadsheet spreadsheet = Spreadsheet;

            if (spreadsheet != null && !spreadsheet.IsInEditMode)
            {
                // No need to check if the editing started at cellEditor.Spreadsheet.ActiveCell
                // since this is not a valid case
                var text = e.Text;
                // Because the conditions short-circuit, BeginEdit is tried only for real text.
                // Example: "\r", "\n" and "\r\n" each satisfy the Contains test and are swallowed,
                // while "a" reaches BeginEdit.
                if (string.IsNullOrEmpty(text) ||
                    "\r\n".Contains(text) ||
                    (text.Length == 1 && char.IsControl(text[0])) ||
                    !spreadsheet.EditHelper.BeginEdit(spreadsheet.ActiveCell, true, null, false, false))
                {
                    e.Handled = true;
                }
                else
                {
                    this.SelectAll();
                }
            }

            base.OnTextInput(e);
        }
        #endregion // Protected methods

        #region Internal properties

        /// <summary>
        /// Each concrete editor reports its kind to the spreadsheet.
        /// </summary>
        internal abstract SpreadsheetCellEditorType EditorType { get; }

        /// <summary>
        /// When true, arrows go to the spreadsheet even while editing, both in OnKeyDown and in the
        /// arrow command CanExecute.
        /// </summary>
        internal bool DisableArrowNavigation { get; set; }

        internal bool IsContextMenuShown
        {
            get { return _isContextMenuShown; }
            set
            {
                // Guarded so repeated assignments do not set or clear the values again.
                if (value != _isContextMenuShown)
                {
                    _isContextMenuShown = value;

                    if (value)
                    {
                        // Copies the current selection brush into a local value while the menu is
                        // open; ClearValue on close returns the property to its style or default
                        // value.
                        SetValue(TextBoxBase.SelectionBrushProperty, SelectionBrush);

                        // Issue 78308: Do not highlight selection when the editor is deactivated.
                        // Explicitly set IsInactiveSelectionHighlightEnabled to True when context menu is shown.
                        if (_isInactiveSelectionHighlightEnabledProperty != null)
                        {
                            SetValue(_isInactiveSelectionHighlightEnabledProperty, KnownBoxes.TrueBox);
                        }
                    }
                    else
                    {
                        ClearValue(TextBoxBase.SelectionBrushProperty);

                        if (_isInactiveSelectionHighlightEnabledProperty != null)
                        {
                            ClearValue(_isInactiveSelectionHighlightEnabledProperty);
                        }
                    }
                }
            }
        }
        #endregion // Internal properties

        #region Internal methods

        internal XamSpreadsheet Spreadsheet
        {
            get
            {
                return _spreadsheet;
            }
            set
            {
                // The old spreadsheet is disconnected before the field changes and the new one
                // connected after. Assigning the same value sends no notifications.
                if (_spreadsheet != value)
                {
                    if (_spreadsheet != null)
                    {
                        _spreadsheet.EditHelper.OnEditorDisconnected(this);
                    }

                    _spreadsheet = value;

                    if (_spreadsheet != null)
                    {
                        _spreadsheet.EditHelper.OnEditorConnected(this);
                    }
                }
            }
        }
        #endregion // Internal methods

        #region Private methods

        /// <summary>
        /// Binds every default gesture of the listed formatting commands, Ctrl+0 through Ctrl+9,
        /// Tab and Shift+Tab to NotACommand for this class, so those keys do not run rich text
        /// formatting or insert tabs in the editor.
        /// </summary>
        private static void DisableEditCommandKeys()
        {
            RoutedUICommand[] commands = new RoutedUICommand[]
                {
                    EditingCommands.ToggleBold,
                    EditingCommands.ToggleBullets,
                    EditingCommands.ToggleItalic,
                    EditingCommands.ToggleNumbering,
                    EditingCommands.ToggleSubscript,
                    EditingCommands.ToggleSuperscript,
                    EditingCommands.IncreaseIndentation,
                    EditingCommands.DecreaseIndentation,
                    EditingCommands.IncreaseFontSize,
                    EditingCommands.DecreaseFontSize,
                    EditingCommands.AlignCenter,
                    EditingCommands.AlignJustify,
                    EditingCommands.AlignLeft,
                    EditingCommands.AlignRight
                };

            for(int i = 0; i < commands.Length; ++i)
            {
                RoutedUICommand command = commands[i];
                // Gestures are read from each command, so all the gestures that command defines
                // are covered.
                foreach (InputGesture gesture in command.InputGestures)
                {
                    CommandManager.RegisterClassInputBinding(typeof(SpreadsheetCellEditorBase),
                        new InputBinding(ApplicationCommands.NotACommand, gesture));
                }
            }

            Key[] commandNumKeys = new Key[] { Key.D0, Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6, Key.D7, Key.D8, Key.D9 };
            foreach (Key key2 in commandNumKeys)
            {
                CommandManager.RegisterClassInputBinding(typeof(SpreadsheetCellEditorBase),
                    new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(key2, ModifierKeys.Control)));
            }

            // Tab & Shift-Tab
            CommandManager.RegisterClassInputBinding(typeof(SpreadsheetCellEditorBase),
                new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Tab)));
            CommandManager.RegisterClassInputBinding(typeof(SpreadsheetCellEditorBase),
                new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Tab, ModifierKeys.Shift)));
        }

        private static void OnCanExecuteArrowCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            SpreadsheetCellEditorBase editor = sender as SpreadsheetCellEditorBase;

            // Issue 78472: RichTextBox handles Arrow keys so that it moves the caret.
            // In the cell editor, the caret should not move when pressing arrow keys
            // because arrow keys should perform navigation in worksheet.
            // It is handled here since we don't have a handler for key up/down/left/right
            if (editor.DisableArrowNavigation || (editor.Spreadsheet != null && !editor.Spreadsheet.IsInEditMode))
            {
                // Disabling the command here while letting the query continue routing keeps the
                // caret still but leaves ancestors free to answer.
                e.CanExecute = false;
                e.ContinueRouting = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Registers the given CanExecute handler, with no Executed handler, for the 16 caret-move
        /// and selection commands listed below.
        /// </summary>
        private static void RegisterArrowCommandHandler(Type classType, CanExecuteRoutedEventHandler canExecuteHandler)
        {
            RoutedUICommand[] arrowCommands = new RoutedUICommand[]
                {
                    EditingCommands.SelectDownByLine,
                    EditingCommands.SelectUpByLine,
                    EditingCommands.SelectRightByCharacter,
                    EditingCommands.SelectLeftByCharacter,
                    EditingCommands.SelectDownByParagraph,
                    EditingCommands.SelectUpByParagraph,
                    EditingCommands.SelectRightByWord,
                    EditingCommands.SelectLeftByWord,
                    EditingCommands.MoveLeftByCharacter,
                    EditingCommands.MoveRightByCharacter,
                    EditingCommands.MoveDownByLine,
                    EditingCommands.MoveUpByLine,
                    EditingCommands.MoveLeftByWord,
                    EditingCommands.MoveRightByWord,
                    EditingCommands.MoveUpByParagraph,
                    EditingCommands.MoveDownByParagraph
                };

            for (int i = 0; i < arrowCommands.Length; ++i)
            {
                RoutedUICommand command = arrowCommands[i];
                CommandManager.RegisterClassCommandBinding(classType,
                    new CommandBinding(command, null, canExecuteHandler));
            }
        }
        #endregion // Private methods
    }
}
