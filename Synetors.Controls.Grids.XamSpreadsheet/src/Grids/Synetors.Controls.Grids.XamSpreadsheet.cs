/*
 * Nested helper types of the spreadsheet control. The edit-mode font reads the formatting at the
 * in-place editor's caret or selection and publishes each font property. The selection cell format
 * reads the active cell's resolved format and sends every change back through the control as an
 * undoable transaction of a kind chosen from the changed property. The name box list gathers
 * scoped named references and all table names into one sorted list, the context menu helper swaps
 * a menu data context in on show and restores it on cleanup, and the suspender pairs
 * SuspendSynchronization with ResumeSynchronization around a using block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Security.Permissions;
using Synetors.Documents.Excel;
namespace Synetors.Controls.Grids
{
  public partial class XamSpreadsheet : Control, Synetors.ICommandTarget
  {
    #region Private Members
    internal partial class SheetEditHelper
    {
        #region Private Classes

          private partial class EditModeWorkbookFont : Synetors.PropertyChangeNotifierExtended, Synetors.Documents.Excel.IWorkbookFont
          {
                #region IWorkbookFont

                  /// <summary>
                  /// Stores color only as color info: the getter converts it against the control's
                  /// workbook, and the setter converts the WPF color and goes through the ColorInfo
                  /// property rather than the field.
                  /// </summary>
                  System.Windows.Media.Color Synetors.Documents.Excel.IWorkbookFont.Color
                  {
                      get { return Synetors.Documents.Excel.WorkbookFontSnapshot.ToColor(_colorInfo, this._editHelper._control.Workbook); }
                      set { this.ColorInfo = Synetors.Controls.Grids.Primitives.RangeWorksheetCellFormatBase.ToColorInfo(value); }
                  }

                #endregion // IWorkbookFont

              #region Private Methods

              /// <summary>
              /// Reads the font at the editor's caret or selection into the fields, passing result
              /// by ref to each SetMemberImpl call; with no editor the font is reset and null is
              /// returned.
              /// </summary>
              private string Update()
              {
                  string result = null;

                  Primitives.SpreadsheetCellEditorBase editor;
                  if (!_editHelper.TryGetEditor(out editor))
                  {
                      this.Reset();
                      return null;
                  }

                  System.Windows.Documents.TextSelection sel = editor.Selection;
                  var start = sel.Start;
                  var end = sel.End;

                  // A non-empty selection is narrowed to its first character, so one definite
                  // value is read instead of a mix; with no selection the range stays empty at the
                  // caret.
                  if (start != end)
                  {
                      // A negative offset means the selection was made backwards (end before
                      // start), so the two ends are swapped before narrowing.
                      if (start.GetOffsetToPosition(end) < 0)
                      {
                          start = end;
                          end = sel.Start;
                      }

                      end = start.GetPositionAtOffset(1, System.Windows.Documents.LogicalDirection.Forward);
                  }

                  System.Windows.Documents.TextRange range = new System.Windows.Documents.TextRange(start, end);

                  // Only an exact Bold weight counts; SemiBold or Black read as False. The
                  // editor's own FontWeight is passed as the fallback value.
                  var isBold = this.GetPropertyValue(range, System.Windows.Documents.TextElement.FontWeightProperty, editor.FontWeight) == System.Windows.FontWeights.Bold;
                  ExcelDefaultableBoolean bold = isBold ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

                  var italic = this.GetPropertyValue(range, System.Windows.Documents.TextElement.FontStyleProperty, editor.FontStyle) == System.Windows.FontStyles.Italic ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
                  var name = SpreadsheetUtilities.GetFontName(this.GetPropertyValue(range, System.Windows.Documents.TextElement.FontFamilyProperty, editor.FontFamily));
                  FontSuperscriptSubscriptStyle superscriptSubscript = SpreadsheetUtilities.GetSuperscriptSubscript(this.GetPropertyValue(range, System.Windows.Documents.Inline.BaselineAlignmentProperty, System.Windows.BaselineAlignment.Baseline));
                  var decorations = this.GetPropertyValue(range, System.Windows.Documents.Inline.TextDecorationsProperty, this.EmptyDecorations);
                  bool? strikethrough;
                  FontUnderlineStyle? underlineStyle;
                  SpreadsheetUtilities.GetTextDecorationInfo(decorations, out strikethrough, out underlineStyle);

                  // A null strikethrough maps to False and a null underline style to None, so
                  // every field gets a concrete value.
                  ExcelDefaultableBoolean strikeout = strikethrough == true ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
                  FontUnderlineStyle underline = underlineStyle ?? FontUnderlineStyle.None;

                  // Read straight from the range rather than through the helper; any non-double
                  // result, such as WPF's unset value, falls back to the editor's FontSize before
                  // conversion to twips with the superscript/subscript style.
                  var fontSize = range.GetPropertyValue(System.Windows.Documents.TextElement.FontSizeProperty);
                  int height = GetTwipsFontHeight(fontSize is double ? (double)fontSize : editor.FontSize, superscriptSubscript);

                  var foreground = this.GetPropertyValue(range, System.Windows.Documents.TextElement.ForegroundProperty, editor.Foreground);
                  // Only a solid brush yields a concrete color; any other brush or value becomes
                  // Automatic.
                  WorkbookColorInfo color = foreground is System.Windows.Media.SolidColorBrush ? new WorkbookColorInfo(((System.Windows.Media.SolidColorBrush)foreground).Color) : WorkbookColorInfo.Automatic;

                  // properties that don't change need to be stable so we don't get extra notifications.
                  this.SetMemberImpl(ref _bold, bold, "Bold", ref result);
                  this.SetMemberImpl(ref _colorInfo, color, "ColorInfo", ref result);
                  this.SetMemberImpl(ref _height, height, "Height", ref result);
                  this.SetMemberImpl(ref _italic, italic, "Italic", ref result);
                  this.SetMemberImpl(ref _name, name, "Name", ref result);
                  this.SetMemberImpl(ref _strikeout, strikeout, "Strikeout", ref result);
                  this.SetMemberImpl(ref _superscriptSubscriptStyle, superscriptSubscript, "SuperscriptSubscriptStyle", ref result);
                  this.SetMemberImpl(ref _underlineStyle, underline, "UnderlineStyle", ref result);

                  return result;
              }
              #endregion // Private Methods
          }

        #endregion // Private Classes
    }
    #endregion

    #region Private Classes
    #region SelectionWorksheetCellFormat
    /// <summary>
    /// Cell format view of the current selection: reads come from the active cell only, while
    /// writes go through the control so they apply to the selection with undo.
    /// </summary>
    private class SelectionWorksheetCellFormat : Primitives.RangeWorksheetCellFormatBase
    {
    	#region Private Fields
    	
    	private XamSpreadsheet _control;

    	/// <summary>
    	/// Mask of all eight font bits; SetField uses it to tell whether a combined change touches
    	/// only font values.
    	/// </summary>
    	private const Synetors.Documents.Excel.CellFormatValue FontValues =
    		Synetors.Documents.Excel.CellFormatValue.FontBold |
    		Synetors.Documents.Excel.CellFormatValue.FontColorInfo |
    		Synetors.Documents.Excel.CellFormatValue.FontHeight |
    		Synetors.Documents.Excel.CellFormatValue.FontItalic |
    		Synetors.Documents.Excel.CellFormatValue.FontName |
    		Synetors.Documents.Excel.CellFormatValue.FontStrikeout |
    		Synetors.Documents.Excel.CellFormatValue.FontSuperscriptSubscriptStyle |
    		Synetors.Documents.Excel.CellFormatValue.FontUnderlineStyle;
    	
    	#endregion // Private Fields
    
    	#region Constructor
    	
    	internal SelectionWorksheetCellFormat( XamSpreadsheet control )
    	{
    		Synetors.CoreUtilities.ValidateNotNull( control );
    		
    		_control = control;
    	}
    	
    	#endregion // Constructor
    	
    	#region Base class overrides

    		#region GetResolvedFormat

    		/// <summary>
    		/// Resolves the format of the active cell alone, returning null when there is no active
    		/// selection or no sheet manager. The row is fetched without being created, and the
    		/// column is cast to short for the format lookup.
    		/// </summary>
    		protected override Synetors.Documents.Excel.IWorksheetCellFormat GetResolvedFormat()
    		{
				SpreadsheetSelection selection = _control.ActiveSelection;
				
				if ( selection != null )
				{
					SpreadsheetCell cell = selection.ActiveCell;
					ExcelSheetPaneManager sheet = _control._sheetManager;
					
					if ( sheet != null )
					{
						Synetors.Documents.Excel.WorksheetRow row = sheet.Worksheet.Rows.GetIfCreated( cell.Row );

						return new Synetors.Documents.Excel.ReadOnlyResolvedWorksheetCellFormatData( sheet.Worksheet.GetCellFormatElementReadOnly( row, (short)cell.Column ) );
					}
				}

				return null;
    		}

    		#endregion // GetResolvedFormat

            #region SetBorders
             
                /// <summary>
                /// Applies one border change to every cell range of the active pane's selection as
                /// a single Borders undo action; does nothing when there is no sheet manager or
                /// active pane.
                /// </summary>
                public override void SetBorders(SpreadsheetCellRangeBorders borders, Synetors.Documents.Excel.WorkbookColorInfo borderColor, Synetors.Documents.Excel.CellBorderLineStyle borderStyle)
                {
                    var sheet = _control._sheetManager;
                    if (sheet == null || sheet.ActivePane == null)
                        return;

                    var selection = sheet.ActivePane.Selection;

                    // When setting these borders we have to account for multiple cells.
                    _control.ExecuteActionWithUndo(SpreadsheetTransactionOperation.Borders, () => { sheet.SetBorders(selection.CellRanges, borders, borderColor, borderStyle); }, null, false, null, true);

                }

                #endregion // SetBorders
            
            #region SetField

            /// <summary>
            /// Chooses the transaction operation that labels the undo step, defaulting to
            /// FormatCells, then hands the value and setter to the control.
            /// </summary>
            protected override void SetField<T>(System.Action<Synetors.Documents.Excel.WorksheetCellFormatProxy, T> setter, T value, Synetors.Documents.Excel.CellFormatValue property)
            {
                SpreadsheetTransactionOperation operation = SpreadsheetTransactionOperation.FormatCells;

                switch (property)
                {
                    case Synetors.Documents.Excel.CellFormatValue.FontBold:
                        operation = SpreadsheetTransactionOperation.Bold;
                        break;

                    case Synetors.Documents.Excel.CellFormatValue.FontItalic:
                        operation = SpreadsheetTransactionOperation.Italic;
                        break;

                    case Synetors.Documents.Excel.CellFormatValue.FontStrikeout:
                        operation = SpreadsheetTransactionOperation.Strikethrough;
                        break;

                    case Synetors.Documents.Excel.CellFormatValue.FontColorInfo:
                    case Synetors.Documents.Excel.CellFormatValue.FontName:
                    case Synetors.Documents.Excel.CellFormatValue.FontSuperscriptSubscriptStyle:
                    case Synetors.Documents.Excel.CellFormatValue.FontHeight:
                    case Synetors.Documents.Excel.CellFormatValue.FontUnderlineStyle:
                    // The full font mask is a compile-time constant, so it can serve as a case
                    // label for a change of all font values at once.
                    case FontValues:
                        operation = SpreadsheetTransactionOperation.Font;
                        break;

                    case Synetors.Documents.Excel.CellFormatValue.WrapText:
                        operation = SpreadsheetTransactionOperation.WrapText;
                        break;
                    default:
                        // Handles other combinations: FontBold|FontItalic is non-zero and has no
                        // bits outside the font mask, so it becomes Font; FontBold|WrapText has a
                        // non-font bit and stays FormatCells.
                        if (property != Synetors.Documents.Excel.CellFormatValue.None && (property & ~FontValues) == 0)
                        {
                            operation = SpreadsheetTransactionOperation.Font;
                        }
                        break;
                }

                _control.SetCellFormatting<T>( value, setter, operation, property );
            }

            #endregion // SetField
    	#endregion // Base class overrides
    	
        #region Workbook

            /// <summary>
            /// The workbook comes from the control, so it follows whatever workbook the control
            /// holds.
            /// </summary>
            internal override Synetors.Documents.Excel.Workbook Workbook
    		{
    			get{ return _control.Workbook; }
    		}

    		#endregion // Workbook
    }
    #endregion // SelectionWorksheetCellFormat

    #region Private 
    /// <summary>
    /// Pairs a named reference with a worksheet region; instances order by the reference name,
    /// current culture, case ignored.
    /// </summary>
    private struct SimpleNamedReference : IComparable<SimpleNamedReference>
        {
            internal readonly Synetors.Documents.Excel.NamedReference Reference;
            internal readonly Synetors.Documents.Excel.WorksheetRegionAddress Region;

            internal SimpleNamedReference(Synetors.Documents.Excel.NamedReference reference, Synetors.Documents.Excel.WorksheetRegionAddress region)
            {
                this.Reference = reference;
                this.Region = region;
            }

            #region IComparable<SimpleNamedReference> Members

            public int CompareTo(XamSpreadsheet.SimpleNamedReference other)
            {
                return string.Compare(this.Reference.Name, other.Reference.Name, StringComparison.CurrentCultureIgnoreCase);
            }

        #endregion // IComparable<SimpleNamedReference> Members
        }
    #endregion // Private 

    #region NameBoxList

    /// <summary>
    /// Lazily built list of names shown in the name box: scoped named references plus table names.
    /// </summary>
    private class NameBoxList : Synetors.Collections.LazyReadOnlyNotifyCollection<string>
    {
        #region Member

        private XamSpreadsheet _owner;

        #endregion // Member

        #region Constructor
        internal NameBoxList( XamSpreadsheet owner )
        {
            _owner = owner;
        }
        #endregion // Constructor
            
        #region Synetors.Collections.LazyReadOnlyNotifyCollection<string>

        /// <summary>
        /// Rebuilds the list from scratch; with no workbook it stays empty.
        /// </summary>
        protected override void VerifyList( System.Collections.Generic.IList<string> list )
        {
            list.Clear();
                            
            var wb = _owner.Workbook;

            if ( null != wb )
            {
                var ws = _owner.ActiveWorksheet;

                foreach ( var namedReference in wb.NamedReferences )
                {
                    // Keeps workbook-wide names and names scoped to the active worksheet; names
                    // local to other sheets are left out.
                    if ( namedReference.Scope == wb ||
                        namedReference.Scope == ws )
                    {
                        // Names for which GetReferenceHelper(false, null) returns null are not
                        // listed.
                        if ( namedReference.GetReferenceHelper(false, null) != null )
                            list.Add(namedReference.Name);
                    }
                }

                // Tables from every worksheet are added, not just the active one, with no scope
                // check and no removal of duplicates.
                foreach ( var sheet in wb.Worksheets )
                {
                    foreach ( var table in sheet.Tables )
                    {
                        list.Add(table.Name);
                    }
                }

                // Sorting is skipped for zero or one item. A List<string> is sorted in place; any
                // other list is copied, sorted and written back in sorted order.
                if ( list.Count > 1 )
                {
                    List<string> sortableList = list as List<string> ?? new List<string>(list);

                    sortableList.Sort(StringComparer.CurrentCultureIgnoreCase);

                    if ( sortableList != list )
                    {
                        list.Clear();

                        foreach ( string item in sortableList )
                            list.Add(item);
                    }
                }
            }
        }
        #endregion // Synetors.Collections.LazyReadOnlyNotifyCollection<string>

        #region Methods

        /// <summary>
        /// Exposes the base DirtyCollection to the owning control.
        /// </summary>
        internal void Dirty()
        {
            this.DirtyCollection();
        } 
        #endregion // Methods    
    }
    #endregion // NameBoxList

    #region Flags

    /// <summary>
    /// Bit flags in a long; each member is a distinct single bit, 26 in all from 0x1 up to
    /// 0x02000000.
    /// </summary>
    [System.Flags]
    private enum InternalFlags : long
    {
        /// <summary>
        /// Indicates that the CommandManager should be called to update the CanExecute values of all the cells.
        /// </summary>
        NotifyCanExecuteChanged = 0x00000001,
        /// <summary>
        /// Indicates if the ContentControl has been initialized (after IsInitializing returns false).
        /// </summary>
        IsInitialized = 0x00000002,
        /// <summary>
        /// Indicates whether the undo buffer is enabled.
        /// </summary>
        IsUndoEnabled = 0x00000004,
        /// <summary>
        /// Flag indicates if we are in PersistCanUndoRedoHack() or not
        /// </summary>
        IsVerifyingState = 0x00000008,
        /// <summary>
        /// Flag used by PersistCanUndoRedoHack() to know when to go back to false.
        /// </summary>
        NeedsCanUndoRedoVerification = 0x00000010,
        /// <summary>
        /// Flag that determines if a call to CanUndo returns true or not
        /// </summary>
        CanUndo = 0x00000020,
        /// <summary>
        /// Flag that determines if a call to CanRedo returns true or not
        /// </summary>
        CanRedo = 0x00000040,
        /// <summary>
        /// Indicates that something happened which will warrant a deliver of the PendingChangeNotification for the cell editing event.
        /// </summary>
        HasPendingChangeNotification = 0x00000080,
        /// <summary>
        /// Indicates whether the active tab of a workbook has changed (this is important only if a workbookpath is assigned)
        /// </summary>
        ActiveTabChanged = 0x00000100,

        /// <summary>
        /// Indicates whether the selected tabs of a workbook has changed (this is important only if a workbookpath is assigned)
        /// </summary>
        SelectedTabsChanged = 0x00000200,

        /// <summary>
        /// Indicates if the current selected cell or cells need to have notification that their formatting may have changed.
        /// </summary>
        NeedsFormatChangeNotification = 0x00000400,
        /// <summary>
        /// Indicates if we need to update the workbook for the latest change in the selection.
        /// </summary>
        NeedsWorkbookDirtiedNotification = 0x00000800,
        NeedsNameBoxValueVerification = 0x00001000,
        NeedsFormulaBarValueVerification = 0x00002000,

        VerifyIsRenamingWorksheet = 0x00004000,

        /// <summary>
        /// Zoom, headers and gridlines each have a pair of flags: one marking initialization in
        /// progress and one marking that initialization is still needed.
        /// </summary>
        IsInitializingZoomLevel = 0x00008000,
        NeedsZoomLevelInitialization = 0x00010000,
        IsInitializingShowHeaders = 0x00020000,
        NeedsShowHeadersInitialization = 0x00040000,
        IsInitializingShowGridlines = 0x00080000,
        NeedsShowGridlinesInitialization = 0x00100000,
        IsInitializing = 0x00200000,

        UpdateCellEditorHost = 0x00400000,
        IsInEditMode = 0x00800000,
        ActiveCellValue = 0x01000000,
        IsInitializingCellEditor = 0x02000000,
    } 
    #endregion // Flags

    #region SpreadsheetContextMenuHelper Class 

    /// <summary>
    /// Context menu helper for the spreadsheet that links menus to the cell editor and to
    /// spreadsheet commands.
    /// </summary>
    internal class SpreadsheetContextMenuHelper : Synetors.Controls.Primitives.ContextMenuHelper<XamSpreadsheet, SpreadsheetContextMenuProvider, SpreadsheetContextMenuArea, Object>
    {
        #region Member

        private XamSpreadsheet _owner;

        #endregion // Member

        #region Constructor

        internal SpreadsheetContextMenuHelper(XamSpreadsheet owner)
            : base(owner)
        {
            this._owner = owner;
        }
        #endregion // Constructor

        #region Base class overrides

        /// <summary>
        /// For cell, row, column, tab and select-all menus, edit mode must be left first; if
        /// TryExitEditMode(true) fails, no menu is shown. Any other area is always allowed.
        /// </summary>
        protected override bool CanDisplayContextMenu(SpreadsheetContextMenuArea menuArea, object context)
        {
            switch ( menuArea )
            {
                case SpreadsheetContextMenuArea.Column:
                case SpreadsheetContextMenuArea.Row:
                case SpreadsheetContextMenuArea.Cell:
                case SpreadsheetContextMenuArea.Tab:
                case SpreadsheetContextMenuArea.SelectAllButton:
                    if ( !_owner.TryExitEditMode( true ) )
                        return false;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Undoes InitializeContextMenuBeforeShow: restores the saved data context and clears the
        /// editor's menu flag; a menu without the wrapper has its local DataContext cleared
        /// instead.
        /// </summary>
        protected override void CleanOldContextMenu(Synetors.Controls.Menus.XamContextMenu oldMenu)
        {
            if (oldMenu.DataContext is Primitives.SpreadsheetMenuDataContext)
            {
                var dataContext = (Primitives.SpreadsheetMenuDataContext)oldMenu.DataContext;
                oldMenu.DataContext = dataContext.OldDataContext;

                var editor = dataContext.TargetElement as Primitives.SpreadsheetCellEditorBase;
                if (editor != null)
                    editor.IsContextMenuShown = false;
            }
            else
                oldMenu.ClearValue(FrameworkElement.DataContextProperty); 
        }

        protected override Point GetPositionForKeyboardContextMenu(FrameworkElement srcElement)
        {
            return _owner.GetKeyboardContextMenuPosition(srcElement);
        }

        protected override void InitializeContextMenuBeforeShow(Synetors.Controls.Menus.XamContextMenu menu, SpreadsheetContextMenuArea menuArea, Object context)
        {
            // the context menu we're opening may be for the cell editor so let the editor
            // know that its context menu is being shown.
            var editor = menu.PlacementTarget as Primitives.SpreadsheetCellEditorBase;

            if (editor != null)
                editor.IsContextMenuShown = true;

            // The previous DataContext is kept in OldDataContext so CleanOldContextMenu can put it
            // back.
            menu.DataContext = new Primitives.SpreadsheetMenuDataContext(this._owner, menuArea, menu.PlacementTarget) { OldDataContext = menu.DataContext };
        }

        /// <summary>
        /// Refreshes CanExecute for all command sources bound to SpreadsheetCommand.
        /// </summary>
        protected override void NotifyCanExecuteChanged()
        {
            Synetors.CommandSourceManager.NotifyCanExecuteChanged(typeof(Primitives.SpreadsheetCommand));
        }

        protected override void RaiseContextMenuOpening(Synetors.Controls.Menus.XamContextMenu menu)
        {
            // The cast relies on InitializeContextMenuBeforeShow having set a
            // SpreadsheetMenuDataContext.
            this._owner.RaiseContextMenuOpening(new SpreadsheetContextMenuOpeningEventArgs(menu, (Primitives.SpreadsheetMenuDataContext)menu.DataContext));
        }

        /// <summary>
        /// Walks up from content elements such as text runs through the logical tree, and treats
        /// the cell editor as the spreadsheet itself. A menu is shown only when the source ends up
        /// being the spreadsheet and there is an active selection; otherwise false. checkOnly is
        /// passed through.
        /// </summary>
        protected override bool ShowContextMenuForSource(System.Windows.DependencyObject originalSource, Func<FrameworkElement, Point> getPositionCallback, bool checkOnly)
        {
            // First ignore any content elements.
            while (originalSource is System.Windows.ContentElement)
                originalSource = System.Windows.LogicalTreeHelper.GetParent(originalSource);

            // if we're opening a context menu in the cell editor then handle it
            // as if the cell was the source.
            if (originalSource is Primitives.SpreadsheetCellEditorBase)
                originalSource = ((Primitives.SpreadsheetCellEditorBase)originalSource).Spreadsheet;

            if (originalSource is XamSpreadsheet)
            {
                SpreadsheetSelection activeSelection = this._owner.ActiveSelection;

                if (activeSelection != null)
                {
                    SpreadsheetContextMenuArea menuArea = XamSpreadsheet.GetCellContextMenuArea(activeSelection);

                    // we need to position the menu where the right-click happened, or if displaying the context menu
                    // from the keyboard, at the top left of the active cell.
                    Point location = getPositionCallback((originalSource as XamSpreadsheet));

                    return this.ShowContextMenu(menuArea, checkOnly, Synetors.Controls.Menus.PlacementMode.MouseClick,
                        originalSource as XamSpreadsheet, new Rect(location.X, location.Y, 0, 0), null);
                }
            }

            return false;
        }
        #endregion // Base class overrides
    } 
    #endregion // SpreadsheetContextMenuHelper Class 

    #region SynchronizationSuspender Class

    /// <summary>
    /// Suspends the control's synchronization on construction and resumes it on Dispose, for use in
    /// a using block.
    /// </summary>
    internal class SynchronizationSuspender : IDisposable
    {
        #region Member

        private XamSpreadsheet _ctrl;

        #endregion // Member

        #region Coonstructor

        internal SynchronizationSuspender(XamSpreadsheet ctrl)
        {
            _ctrl = ctrl;

            ctrl.SuspendSynchronization();
        }

        #endregion // Constructor

        #region IDisposable Members

        public void Dispose()
        {
            if (_ctrl != null)
            {
                XamSpreadsheet ctrl = _ctrl;

                // The field is cleared before resuming, so a second or re-entrant Dispose does
                // nothing and resume runs only once.
                _ctrl = null;

                ctrl.ResumeSynchronization(true);
            }
        }

        #endregion // IDisposable Members
    }

    #endregion // SynchronizationSuspender Class

    #endregion Private Classes
  }
}
