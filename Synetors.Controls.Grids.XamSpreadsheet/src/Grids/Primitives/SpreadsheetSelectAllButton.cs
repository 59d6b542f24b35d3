/*
 * Handles a mouse press on the corner button of a spreadsheet by selecting the sheet's whole
 * available range. On mouse down it finds the enclosing XamSpreadsheet, ends any cell edit and
 * focuses the sheet. Unless Shift alone is in effect, it then moves activation to the sheet's
 * first pane. The Shift and Ctrl state, read from the keyboard or from the selection's cell
 * selection mode, decides whether the range replaces or is added to the selection, and which cell
 * becomes active. AreAllRowsAndColumnsSelected is a read-only flag that only this class can set.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Synetors.Controls.Primitives;
using Synetors.Windows;

namespace Synetors.Controls.Grids.Primitives
{
    #region SpreadsheetSelectAllButton Class

    /// <summary>
    /// Represents the button located in the top left corner of the <see cref="XamSpreadsheet"/> control primarily used for selecting all of the cells in the spreadsheet.
    /// </summary>
    /// <seealso cref="XamSpreadsheet.AutomaticallyAppendSelectAllButton"/>
    /// <seealso cref="XamSpreadsheet.SelectAllButtonContentStyle"/>
    /// <seealso cref="XamSpreadsheet.SelectAllButtonContentTemplate"/>
    /// <seealso cref="XamSpreadsheet.SelectAllButtonContentTemplateSelector"/>
    /// <seealso cref="XamSpreadsheet.SelectAllButtonContentTemplateSelector"/>
    /// <seealso cref="XamSpreadsheet.SelectAllButtonContent"/>
    /// <seealso cref="AreAllRowsAndColumnsSelected"/>
	public class SpreadsheetSelectAllButton : Control
	{
        #region Member Variables

        private CustomCursorHelper _cursorHelper;

        #endregion // Member Variables

		#region Constructor

		static SpreadsheetSelectAllButton()
		{
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata( typeof( SpreadsheetSelectAllButton ), new FrameworkPropertyMetadata( typeof( SpreadsheetSelectAllButton ) ) );
            // Replaces the default keyboard focus rectangle with an empty style.
            FrameworkElement.FocusVisualStyleProperty.OverrideMetadata( typeof( SpreadsheetSelectAllButton ), new FrameworkPropertyMetadata( SpreadsheetUtilities.CreateEmptyStyle() ) );
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetSelectAllButton"/> class.
        /// </summary>
        public SpreadsheetSelectAllButton()
        {
            this._cursorHelper = new CustomCursorHelper( this, true );
			SpreadsheetCursorManager.InitializeCursorHelper( SpreadsheetCursor.SelectMode, this._cursorHelper );
        }

		#endregion Constructor

		#region Base Class Overrides		

		/// <summary>
		/// Raises the <see cref="UIElement.MouseDown"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnMouseDown( MouseButtonEventArgs e )
		{
			// Nothing is selected when the button is outside a XamSpreadsheet or the current cell
			// edit cannot be ended.
			XamSpreadsheet sheet = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>(this, null);
			if (null != sheet
				&& sheet.TryExitEditMode(true)
				)
			{
				// Focus moves to the sheet even if a refused pane activation later cancels the
				// action.
				PresentationUtilities.Focus(sheet);

				SpreadsheetPane pane = sheet.ActivePane;
				if (null!=pane)
				{
					MouseProxy mouse = new MouseProxy(this, e);
					ModifierKeys mods = mouse.GetModifierKeys();

					SpreadsheetSelection sel = pane.RowScrollRegion.ActiveSelection;
					SpreadsheetCellSelectionMode cellMode = sel.CellSelectionMode;
					// A cell selection mode of ExtendSelection acts like a held Shift key, and
					// AddToSelection acts like a held Ctrl key.
					bool shiftDown = (mods & ModifierKeys.Shift) != 0 || cellMode == SpreadsheetCellSelectionMode.ExtendSelection;
					bool ctrlDown = (mods & ModifierKeys.Control) != 0 || cellMode == SpreadsheetCellSelectionMode.AddToSelection;

					bool selectAllCancelled = false;
					// True in every case except Shift alone. With no key, Ctrl alone or both keys,
					// the first pane is activated before selecting; with Shift alone the current
					// pane and its selection stay in use.
					if (ctrlDown == shiftDown || !shiftDown)
					{
						SpreadsheetPane firstPane = sheet.Panes[0];
						ISpreadsheetPaneOwner paneOwner = firstPane.RowScrollRegion.SheetPaneOwner;
						// If the first pane cannot be activated, selection goes ahead on the
						// current pane.
						if (paneOwner.CanActivatePane(firstPane))
						{
							if (paneOwner.ActivatePane(firstPane))
							{
								// Pane and selection switch only if activation actually left the
								// first pane active.
								if (firstPane == sheet.ActivePane)
								{
									pane = firstPane;
									sel = firstPane.Selection;
								}
							}
							else
							{
								// A refused activation stops everything: no selection change, no
								// context menu, and the event stays unhandled.
								selectAllCancelled = true;
							}
						}
					}

					if (!selectAllCancelled)
					{
						SpreadsheetCellRange range = sheet.GetAvailableRange();
						// Shift alone keeps the current active cell so the selection extends from
						// it; every other combination makes the pane's upper-left visible cell
						// active.
						SpreadsheetCell activeCell = (shiftDown && !ctrlDown)
							? sel.ActiveCell
							: pane.VisibleRange.UpperLeft;

						if (sheet.CanSelect(range))
						{
							// Ctrl alone adds the range as a new area; no key or both keys replace
							// the existing selection.
							if (ctrlDown && !shiftDown)
							{
								sel.AddActiveCellRange(range, activeCell, true);
							}
							else
							{
								sel.ResetSelection(range, activeCell, true);
							}
						}

						// A right press also opens the context menu at the click point, after the
						// selection is made.
						if (e.ChangedButton == MouseButton.Right)
						{
							sheet.ShowContextMenu(this, e.GetPosition(this));
						}

						e.Handled = true;
					}
				}
			}

			// Runs on every path, including when no sheet is found or the action is cancelled.
			base.OnMouseDown(e);
		}

		#endregion // Base Class Overrides	

        #region Other

        #region AreAllRowsAndColumnsSelected

        /// <summary>
        /// The key is private, so only the internal setter can write the value; the default is
        /// false.
        /// </summary>
        private static readonly DependencyPropertyKey AreAllRowsAndColumnsSelectedPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly( "AreAllRowsAndColumnsSelected", typeof( bool ), typeof( SpreadsheetSelectAllButton ), KnownBoxes.FalseBox, null );
		/// <summary>
		/// Identifies the <see cref="AreAllRowsAndColumnsSelected"/> dependency property
		/// </summary>
		/// <seealso cref="AreAllRowsAndColumnsSelected"/>
        public static readonly DependencyProperty AreAllRowsAndColumnsSelectedProperty = AreAllRowsAndColumnsSelectedPropertyKey.DependencyProperty;

        /// <summary>
        /// Indicates if all of the rows and columns are selected in the underlying <see cref="XamSpreadsheet"/> control.
        /// </summary>
        /// <seealso cref="AreAllRowsAndColumnsSelectedProperty"/>
        public bool AreAllRowsAndColumnsSelected
        {
            get { return (bool)this.GetValue( SpreadsheetSelectAllButton.AreAllRowsAndColumnsSelectedProperty ); }
            internal set { this.SetValue( SpreadsheetSelectAllButton.AreAllRowsAndColumnsSelectedPropertyKey, value ); }
        }

        #endregion // AreAllRowsAndColumnsSelected

        #endregion // Other
    }

    #endregion // SpreadsheetSelectAllButton Class
}
