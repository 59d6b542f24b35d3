using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Synetors.AutomationPeers;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Synetors.Undo;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// An interactive spreadsheet control.
	/// </summary>
	public partial class XamSpreadsheet : Control, ICommandTarget
	{
		#region Internal AutomationPeer Methods

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new XamSpreadsheetAutomationPeer(this);
		}

		#endregion Internal AutomationPeer Methods

		#region Overrides

		#region OnInitialized

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			// Don't want to do any of the initialization steps twice.
			if (this.GetFlag(InternalFlags.IsInitialized))
				return;

			this.SetFlag(InternalFlags.IsInitialized, true);

			// Verify the state now that initialization is done.
			this.VerifyState();
		}

		#endregion OnInitialized

		#region OnKeyDown

		/// <inheritdoc/>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// While a mouse operation holds capture, every key is swallowed, so keyboard
			// navigation cannot move the selection in the middle of a drag.
			if (null != this.MouseOperationWithCapture)
			{
				// While a mouse operation has capture, swallow the key.
				e.Handled = true;
				return;
			}

			// Process the keyboard input before we allow bubbling up.
			this.ProcessKeyDown(e);

			if (!e.Handled)
				base.OnKeyDown(e);
		}

		#endregion OnKeyDown

		#region OnPreviewGotKeyboardFocus

		/// <inheritdoc/>
		protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			// When focus lands on the control itself during an edit, it is redirected to the cell
			// editor. Marking it handled cancels focus reaching the control.
			if (e.NewFocus == this)
			{
				SpreadsheetCellEditorBase editorToFocus = this.EditHelper.EditorToFocus;
				if (editorToFocus != null && editorToFocus.IsEnabled)
				{
					editorToFocus.Focus();
					e.Handled = true;
				}
			}
			
			base.OnPreviewGotKeyboardFocus(e);
		}

		#endregion OnPreviewGotKeyboardFocus

		#region MeasureOverride

		/// <inheritdoc/>
		protected override Size MeasureOverride(Size constraint)
		{
			// The flag is cleared before VerifyState runs, so notifications that arrive during
			// verification queue a new pass instead of being lost.
			if (this.GetFlag(InternalFlags.HasPendingChangeNotification))
			{
				this.SetFlag(InternalFlags.HasPendingChangeNotification, false);

				// If we had pending notifications, it is possible the state needs to be updated.
				this.VerifyState();
			}

			Size size = base.MeasureOverride(constraint);

			// The editor host is initialized after the base measure, when the template parts it
			// depends on have been measured.
			if (this.GetFlag(InternalFlags.UpdateCellEditorHost))
				_editHelper.Initialize();

			return size;
		}

		#endregion MeasureOverride

		#region OnMouseWheel

		/// <summary>
		/// Invoked whenever an unhandled <see cref="MouseWheel"/> event reaches 
		/// this element in its route.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.MouseWheelEventArgs"/> instance containing the event data.</param>
		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			// Don't scroll with the mouse wheel while editing.
			if (null != _sheetManager && null == this.TabInEdit)
			{
				// scroll vertically as usual with the mouse wheel, but with Control key pressed, scroll horizontally
				bool horizontalScrolling = PresentationUtilities.IsModifierPressed(ModifierKeys.Control);

				// WPF reports one wheel notch as a Delta of 120, so this gives notches, e.g. a
				// Delta of -240 is -2. Multiplied by SystemParameters.WheelScrollLines (commonly
				// 3) and negated, that becomes +6 lines, so rolling the wheel toward the user
				// scrolls down or right.
				double mouseWheelDelta = (double)e.Delta / 120;
				// Scrolling is horizontal only while Control is held; otherwise it is vertical.
				// The event is marked handled only on this path, so while a tab is being renamed
				// or before a sheet manager exists, the wheel keeps bubbling.
				_sheetManager.OnMouseWheel( -mouseWheelDelta * SystemParameters.WheelScrollLines, horizontalScrolling);
				e.Handled = true;
			}

			base.OnMouseWheel(e);
		}

		#endregion OnMouseWheel

		#region OnTextInput

		/// <inheritdoc/>
		protected override void OnTextInput(TextCompositionEventArgs e)
		{
			base.OnTextInput( e);

			// do not process if we are already in edit mode
			if ( this.IsInEditMode)
				return;

			bool enterEditIfTextInput = false;
			// Edit mode starts only if at least one character is whitespace, a letter or digit,
			// punctuation or a symbol. Text made only of control characters is ignored and left
			// unhandled.
			if (e.Text.Length > 0)
			{
				// test the e.Text - if it contains any characters that we recognize as valid numbers, symbols, or letters,
				// enter edit mode (e.g. opening parenthesis would come through for negative values)
				string text = e.Text;
				for ( int i = 0; i < text.Length; i++)
				{
					char c = text[i];
					if ( char.IsWhiteSpace( c) ||
						 char.IsLetterOrDigit( c) ||
						 char.IsPunctuation( c) ||
						 char.IsSymbol(c))
					{
						enterEditIfTextInput = true;
						break;
					}
				}
			}

			if (false == enterEditIfTextInput)
				return;
			
			string value = e.Text;
			string valueForced = null;
			// A bare line break must not become the cell's starting text. For a lone break, edit
			// mode is entered with no forced value, while any longer text keeps its characters.
			if (!string.IsNullOrEmpty(value) && value != Environment.NewLine)
			{
				// Only force the value when it is not a single line break character.
				if (value.Length > 1 || value.IndexOfAny(new char[] { '\r', '\n' }) < 0)
				{
					valueForced = value;
				}
			}

			// Typing starts an edit of the active cell with the typed text as its first content.
			// Marking the event handled afterwards keeps the same text from reaching other
			// handlers.
			_editHelper.BeginEdit(this.ActiveCell, true, valueForced, false, false);

            e.Handled = true;
		}

		#endregion OnTextInput

		#endregion Overrides

		#region Properties

		#region Public Properties

		#region ActiveCell

		/// <summary>
		/// Identifies the <see cref="ActiveCell"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ActiveCellProperty = DependencyPropertyUtilities.Register("ActiveCell",
			typeof(SpreadsheetCell), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				null,
				new PropertyChangedCallback(OnActiveCellChanged)));

		private static void OnActiveCellChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			// Get the selection of the active pane
			SpreadsheetSelection selection = control.ActiveSelection;

			// The old value is not used; the selection below is moved to the new cell, and a null
			// cell is passed on as it is.
			var oldValue = e.OldValue as SpreadsheetCell;
			var newValue = e.NewValue as SpreadsheetCell;

			// The cached range format is marked stale because it describes the previous selection.
			control.DirtyActiveSelectionCellFormat();

			// When the active cell changes, cancel the edit mode.
			control.ForceExitEditMode(true);

			if (null != selection)
				selection.SetActiveCell(newValue);

			control.VerifyState();
		}

		/// <summary>
		/// Gets or sets the active cell.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="ActiveCell"/> represents the cell that is 
		/// <see cref="SelectionMode">selected</see> by the end user.
		/// </para>
		/// </remarks>
		/// <seealso cref="ActiveCellProperty"/>
		public SpreadsheetCell ActiveCell
		{
			get
			{
				return (SpreadsheetCell)this.GetValue(ActiveCellProperty);
			}
			set
			{
				this.SetValue(ActiveCellProperty, value);
			}
		}

		#endregion ActiveCell

		#region ActiveCellAsRange

		// The active cell as a single cell range.

		#region ActiveCellAsRangePropertyKey [ReadOnly]

		/// <summary>
		/// Read-only. An identifier for the <see cref="ActiveCellAsRange"/> dependency property.
		/// </summary>
		public static readonly DependencyPropertyKey ActiveCellAsRangePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActiveCellAsRange",
			typeof(SpreadsheetCellRange), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(null));

		#endregion ActiveCellAsRangePropertyKey [ReadOnly]

		/// <summary>
		/// Identifies the <see cref="ActiveCellAsRange"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ActiveCellAsRangeProperty =
			ActiveCellAsRangePropertyKey.DependencyProperty;

		internal SpreadsheetCellRange ActiveCellAsRange
		{
			get
			{
				return (SpreadsheetCellRange)this.GetValue(ActiveCellAsRangeProperty);
			}
			private set
			{
				this.SetValue(ActiveCellAsRangePropertyKey, value);
			}
		}

		#endregion ActiveCellAsRange

		#region ActivePane

		#region ActivePanePropertyKey [ReadOnly]

		/// <summary>
		/// Read-only. An identifier for the ActivePane dependency property.
		/// </summary>
		public static readonly DependencyPropertyKey ActivePanePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActivePane",
			typeof(SpreadsheetPane), typeof(XamSpreadsheet),
			new PropertyMetadata(OnActivePaneChanged));

		#endregion //ActivePanePropertyKey [ReadOnly]

		/// <summary>
		/// Identifies the ActivePane dependency property.
		/// </summary>
		public static readonly DependencyProperty ActivePaneProperty =
			ActivePanePropertyKey.DependencyProperty;

		private static void OnActivePaneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			var oldValue = e.OldValue as SpreadsheetPane;
			var newValue = e.NewValue as SpreadsheetPane;

			// match the selection with the pane
			control.ActiveSelection = (null != newValue) ? newValue.Selection : null;

			// When the active pane changes, cancel the edit mode.
			//
			control.ForceExitEditMode(true);

			control.VerifyState();
		}

		/// <summary>
		/// Gets the active pane.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="SpreadsheetPane"/> represents a 
		/// <em>1x1, 1x2, 2x1, or 2x2</em>Quadrant set of view panes defined by a potential combination of 
		/// frozen and non-frozen row/column panes divided by a horizontal and/or vertical split bar.
		/// </para>
		/// </remarks>
		/// <seealso cref="ActivePaneProperty"/>
		public SpreadsheetPane ActivePane
		{
			get
			{
				return (SpreadsheetPane)this.GetValue(ActivePaneProperty);
			}
			private set
			{
				this.SetValue(ActivePanePropertyKey, value);
			}
		}

		#endregion ActivePane

		#region ActiveSelection

		#region ActiveSelectionPropertyKey [ReadOnly]

		/// <summary>
		/// Read-only. An identifier for the ActiveSelection dependency property.
		/// </summary>
		public static readonly DependencyPropertyKey ActiveSelectionPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActiveSelection",
			typeof(SpreadsheetSelection), typeof(XamSpreadsheet),
			new PropertyMetadata(OnActiveSelectionChanged));

		#endregion //ActiveSelectionPropertyKey [ReadOnly]

		/// <summary>
		/// Identifies the ActiveSelection dependency property.
		/// </summary>
		public static readonly DependencyProperty ActiveSelectionProperty =
			ActiveSelectionPropertyKey.DependencyProperty;

		private static void OnActiveSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			SpreadsheetSelection oldValue = e.OldValue as SpreadsheetSelection;
			SpreadsheetSelection newValue = e.NewValue as SpreadsheetSelection;

			// reset the selection mode of the old selection
			if (null != oldValue)
				oldValue.CellSelectionMode = SpreadsheetCellSelectionMode.Normal;

			// the new seletion will have a new active range
			control.DirtyActiveSelectionCellFormat();

			// Formula bar requires updating of its text and the name box selected item
			control.QueueInvalidation(InternalFlags.NeedsNameBoxValueVerification);

			object tempOldValue = e.OldValue;
			// The property listener moves from the old selection to the new one, so that only the
			// active selection raises changes to this control.
			PropertyChangeListenerList.ManageListenerHelperObj<object>(ref tempOldValue, newValue, control._listener, false);

			// SetCurrentValue keeps any binding on ActiveCell in place while it is synced to the
			// selection's active cell.
			DependencyPropertyUtilities.SetCurrentValue(control, XamSpreadsheet.ActiveCellProperty, (null != newValue) ? newValue.ActiveCell : null);
			control.ActiveCellAsRange = (null != newValue) ? newValue.ActiveCellAsRange : null;

			if (null != newValue)
			{
				// sync the selection mode with that of the control
				newValue.CellSelectionMode = control.SelectionMode;
			}

			control.VerifyState();
		}

		/// <summary>
		/// Gets the active selection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="SpreadsheetSelection"/> represents a valid excel style cell selection within 
		/// an excel styled grid system which involves a maximum of 4 panes, 2 vertical and 2 horizontal.
		/// </para>
		/// </remarks>
		/// <seealso cref="ActiveSelectionProperty"/>
		public SpreadsheetSelection ActiveSelection
		{
			get
			{
				return (SpreadsheetSelection)this.GetValue(ActiveSelectionProperty);
			}
			private set
			{
				this.SetValue(ActiveSelectionPropertyKey, value);
			}
		}
		#endregion ActiveSelection

		#region ActiveSelectionCellRangeFormat

		private SpreadsheetCellRangeFormat _activeSelectionCellRangeFormat;

		/// <summary>
		/// Gets an object which represents the active cell range formatting. This allows bindings to get the overall formatting
		/// in the current selection which includes other formatting (like column) besides the cell formatting.
		/// </summary>
		public SpreadsheetCellRangeFormat ActiveSelectionCellRangeFormat
		{
			get { return _activeSelectionCellRangeFormat; }
		}

		#endregion //ActiveSelectionCellRangeFormat

		#region ActiveWorksheet

		/// <summary>
		/// Identifies the <see cref="ActiveWorksheet"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ActiveWorksheetProperty = DependencyPropertyUtilities.Register("ActiveWorksheet",
			typeof(Worksheet), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				new PropertyChangedCallback( OnActiveWorksheetChanged)));

		private static void OnActiveWorksheetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;
			Worksheet newWorksheet = e.NewValue as Worksheet;

			// Reset the cached sorted named references
			control._sortedSimpleNamedReferences = null;

			// The name box needs to be refresh with the current worksheet's named references
			// The formula bar needs the active cell set
			control.QueueInvalidation(InternalFlags.NeedsNameBoxValueVerification |
									  InternalFlags.NeedsFormulaBarValueVerification |
									  InternalFlags.ActiveCellValue);

			// When the active worksheet changes, we need to make the worksheet selected.
			if (null != newWorksheet && null != newWorksheet.Workbook)
				newWorksheet.Workbook.WindowOptions.SetSelectedWorksheet(newWorksheet);

			control.VerifyState();
		}

		/// <summary>
		/// Gets or sets the active worksheet.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="ActiveWorksheet"/> is the worksheet in the spreadsheet control that is displayed in the actively focused sheet manager.
		/// </para>
		/// </remarks>
		public Worksheet ActiveWorksheet
		{
			get
			{
				return (Worksheet)this.GetValue(ActiveWorksheetProperty);
			}
			set
			{
				this.SetValue(ActiveWorksheetProperty, value);
			}
		}

		#endregion ActiveWorksheet

		#region AreGridlinesVisible

		/// <summary>
		/// Identifies the <see cref="AreGridlinesVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AreGridlinesVisibleProperty = DependencyPropertyUtilities.Register("AreGridlinesVisible",
			typeof(bool), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				true,
				new PropertyChangedCallback(OnAreGridlinesVisibleChanged)));

		private static void OnAreGridlinesVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamSpreadsheet)d).OnAreGridlinesVisibleChanged();
		}

		private void OnAreGridlinesVisibleChanged()
		{
			// While gridlines are being initialized from the sheet, the value came from the sheet
			// manager, so it is not written back.
			if (this.GetFlag(InternalFlags.IsInitializingShowGridlines))
				return;

			this.VerifySheetManager();

			if (null != _sheetManager)
				_sheetManager.SetShowGridlines(this.AreGridlinesVisible);
		}

		/// <summary>
		/// Gets or sets a value indicating whether worksheet gridlines are visible.
		/// </summary>
		/// <seealso cref="AreGridlinesVisibleProperty"/>
		public bool AreGridlinesVisible
		{
			get
			{
				return (bool)this.GetValue(AreGridlinesVisibleProperty);
			}
			set
			{
				this.SetValue(AreGridlinesVisibleProperty, value);
			}
		}

		#endregion AreGridlinesVisible

		#region AreHeadersVisible

		/// <summary>
		/// Identifies the <see cref="AreHeadersVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AreHeadersVisibleProperty = DependencyPropertyUtilities.Register("AreHeadersVisible",
			typeof(bool), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				true,
				new PropertyChangedCallback(OnAreHeadersVisibleChanged)));

		private static void OnAreHeadersVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamSpreadsheet)d).OnAreHeadersVisibleChanged();
		}

		private void OnAreHeadersVisibleChanged()
		{
			// While headers are being initialized from the sheet, the value came from the sheet
			// manager, so it is not written back.
			if (this.GetFlag(InternalFlags.IsInitializingShowHeaders))
				return;

			this.VerifySheetManager();

			if (null != _sheetManager)
				_sheetManager.SetShowHeaders(this.AreHeadersVisible);
		}

		/// <summary>
		/// Gets or sets a value indicating whether worksheet headers are visible.
		/// </summary>
		/// <seealso cref="AreHeadersVisibleProperty"/>
		public bool AreHeadersVisible
		{
			get
			{
				return (bool)this.GetValue(AreHeadersVisibleProperty);
			}
			set
			{
				this.SetValue(AreHeadersVisibleProperty, value);
			}
		}

		#endregion AreHeadersVisible

		#region CellEditMode

		#region CellEditModePropertyKey [ReadOnly]

		/// <summary>
		/// Read-only. An identifier for the CellEditMode dependency property.
		/// </summary>
		public static readonly DependencyPropertyKey CellEditModePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("CellEditMode",
			typeof(SpreadsheetCellEditMode), typeof(XamSpreadsheet),
			new PropertyMetadata(OnCellEditModeChanged));

		#endregion //CellEditModePropertyKey [ReadOnly]

		/// <summary>
		/// Identifies the CellEditMode dependency property.
		/// </summary>
		public static readonly DependencyProperty CellEditModeProperty =
			CellEditModePropertyKey.DependencyProperty;

		private static void OnCellEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;
			control._editHelper.OnCellEditModeChanged();
		}

		/// <summary>
		/// Gets the <see cref="SpreadsheetCellEditMode"/> that the spreadsheet is currently in.
		/// </summary>
		/// <seealso cref="CellEditModeProperty"/>
		public SpreadsheetCellEditMode CellEditMode
		{
			get
			{
				return (SpreadsheetCellEditMode)this.GetValue(CellEditModeProperty);
			}
			private set
			{
				this.SetValue(CellEditModePropertyKey, value);
			}
		}

		#endregion CellEditMode

		#region ContextMenuProvider

		/// <summary>
		/// Identifies the <see cref="ContextMenuProvider"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ContextMenuProviderProperty = DependencyPropertyUtilities.Register("ContextMenuProvider",
			typeof(SpreadsheetContextMenuProvider), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				null,
				new PropertyChangedCallback(OnContextMenuProviderChanged)));

		private static void OnContextMenuProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;
			var newValue = e.NewValue as SpreadsheetContextMenuProvider;

			// A null provider falls back to a new default instance, so ContextMenuProviderResolved
			// is never null once a value has been set.
			control.ContextMenuProviderResolved = newValue ?? new SpreadsheetContextMenuProvider();
		}

		/// <summary>
		/// Gets or sets an instance of an object that provides instances of context menus
		/// </summary>
		/// <seealso cref="ContextMenuProviderProperty"/>
		public SpreadsheetContextMenuProvider ContextMenuProvider
		{
			get
			{
				return (SpreadsheetContextMenuProvider)this.GetValue(ContextMenuProviderProperty);
			}
			set
			{
				this.SetValue(ContextMenuProviderProperty, value);
			}
		}

		#endregion ContextMenuProvider

		#region ContextMenuProviderResolved

		#region ContextMenuProviderResolvedPropertyKey [ReadOnly]

		/// <summary>
		/// Read-only. An identifier for the ContextMenuProviderResolved dependency property.
		/// </summary>
		public static readonly DependencyPropertyKey ContextMenuProviderResolvedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ContextMenuProviderResolved",
			typeof(SpreadsheetContextMenuProvider), typeof(XamSpreadsheet),
			new PropertyMetadata(OnContextMenuProviderResolvedChanged));

		#endregion //ContextMenuProviderResolvedPropertyKey [ReadOnly]

		/// <summary>
		/// Identifies the ContextMenuProviderResolved dependency property.
		/// </summary>
		public static readonly DependencyProperty ContextMenuProviderResolvedProperty =
			ContextMenuProviderResolvedPropertyKey.DependencyProperty;

		private static void OnContextMenuProviderResolvedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;
			var newValue = e.NewValue as SpreadsheetContextMenuProvider;

			control._contextMenuHelper.MenuProvider = newValue;
		}

		/// <summary>
		/// Gets the resolved context menu provider which is either the assigned one or a default instance.
		/// </summary>
		/// <seealso cref="ContextMenuProviderResolvedProperty"/>
		[Browsable(false)]
		public SpreadsheetContextMenuProvider ContextMenuProviderResolved
		{
			get
			{
				return (SpreadsheetContextMenuProvider)this.GetValue(ContextMenuProviderResolvedProperty);
			}
			private set
			{
				this.SetValue(ContextMenuProviderResolvedPropertyKey, value);
			}
		}

		#endregion ContextMenuProviderResolved

		#region EnterKeyNavigationDirection

		/// <summary>
		/// Identifies the <see cref="EnterKeyNavigationDirection"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EnterKeyNavigationDirectionProperty = DependencyPropertyUtilities.Register("EnterKeyNavigationDirection",
			typeof(SpreadsheetEnterKeyNavigationDirection), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(SpreadsheetEnterKeyNavigationDirection.Below));

		/// <summary>
		/// Gets or sets the direction of cell selection on pressing the Enter key.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When the <see cref="EnterKeyNavigationDirection"/> is setup to <strong>Below</strong> pressing the Enter key 
		/// in a Spreadhseet with SelectionMode 
		/// <see cref="SpreadsheetCellSelectionMode">set as SingleCell</see> will select the cell below the selected one. 
		/// But if one sets the EnterKeyNavigationDirection to <strong>Right</strong> this will cause the cell 
		/// on the immediate right of the active cell to be selected.
		/// In addition to being directly set from application code, this property 
		/// can also be set via the <see cref="SpreadsheetContextMenuProvider"/> class used by the XamSpreadsheet as 
		/// the <see cref="XamSpreadsheet.ContextMenuProvider">ContextMenu</see>.
		/// </para>
		/// </remarks>
		/// <seealso cref="EnterKeyNavigationDirectionProperty"/>
		public SpreadsheetEnterKeyNavigationDirection EnterKeyNavigationDirection
		{
			get
			{
				return (SpreadsheetEnterKeyNavigationDirection)this.GetValue(EnterKeyNavigationDirectionProperty);
			}
			set
			{
				this.SetValue(EnterKeyNavigationDirectionProperty, value);
			}
		}

		#endregion //EnterKeyNavigationDirection

		#region FixedDecimalPlaceCount

		/// <summary>
		/// Identifies the <see cref="FixedDecimalPlaceCount"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FixedDecimalPlaceCountProperty = DependencyPropertyUtilities.Register("FixedDecimalPlaceCount",
			typeof(int), typeof(XamSpreadsheet));

		/// <summary>
		/// Gets or sets the number of decimal places associated with the <see cref="XamSpreadsheet.IsFixedDecimalEnabled"/>.
		/// </summary>
		/// <seealso cref="FixedDecimalPlaceCountProperty"/>
		public int FixedDecimalPlaceCount
		{
			get
			{
				return (int)this.GetValue(FixedDecimalPlaceCountProperty);
			}
			set
			{
				this.SetValue(FixedDecimalPlaceCountProperty, value);
			}
		}

		#endregion FixedDecimalPlaceCount

		#region IsEnterKeyNavigationEnabled

		/// <summary>
		/// Identifies the <see cref="IsEnterKeyNavigationEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsEnterKeyNavigationEnabledProperty = DependencyPropertyUtilities.Register("IsEnterKeyNavigationEnabled",
			typeof(bool), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				true,
				new PropertyChangedCallback(OnIsEnterKeyNavigationEnabled)));
		private static void OnIsEnterKeyNavigationEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as XamSpreadsheet;
			control.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
		}

		/// <summary>
		/// Gets or sets a value indicating whether pressing the Enter key navigates in the
		/// <see cref="XamSpreadsheet.EnterKeyNavigationDirection"/>.
		/// </summary>
		/// <seealso cref="IsEnterKeyNavigationEnabledProperty"/>
		/// <seealso cref="EnterKeyNavigationDirectionProperty"/>
		public bool IsEnterKeyNavigationEnabled
		{
			get
			{
				return (bool)this.GetValue(IsEnterKeyNavigationEnabledProperty);
			}
			set
			{
				this.SetValue(IsEnterKeyNavigationEnabledProperty, value);
			}
		}

		#endregion IsEnterKeyNavigationEnabled

		#region IsFixedDecimalEnabled

		/// <summary>
		/// Identifies the <see cref="IsFixedDecimalEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsFixedDecimalEnabledProperty = DependencyPropertyUtilities.Register("IsFixedDecimalEnabled",
			typeof(bool), typeof(XamSpreadsheet));

		/// <summary>
		/// Gets or sets a value indicating whether the user is manually entering decimals.
		/// </summary>
		/// <seealso cref="IsFixedDecimalEnabledProperty"/>
		/// <seealso cref="XamSpreadsheet.FixedDecimalPlaceCount"/>
		public bool IsFixedDecimalEnabled
		{
			get
			{
				return (bool)this.GetValue(IsFixedDecimalEnabledProperty);
			}
			set
			{
				this.SetValue(IsFixedDecimalEnabledProperty, value);
			}
		}

		#endregion IsFixedDecimalEnabled

		#region IsFormulaBarVisible

		/// <summary>
		/// Identifies the <see cref="IsFormulaBarVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsFormulaBarVisibleProperty = DependencyPropertyUtilities.Register("IsFormulaBarVisible",
			typeof(bool), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				true));

		/// <summary>
		/// Gets or sets a value indicating whether the formula bar is visible.
		/// </summary>
		/// <seealso cref="IsFormulaBarVisibleProperty"/>
		public bool IsFormulaBarVisible
		{
			get
			{
				return (bool)this.GetValue(IsFormulaBarVisibleProperty);
			}
			set
			{
				this.SetValue(IsFormulaBarVisibleProperty, value);
			}
		}

		#endregion IsFormulaBarVisible

		#region IsInEditMode

		#region IsInEditModePropertyKey [ReadOnly]

		/// <summary>
		/// Read-only. An identifier for the IsInEditMode dependency property.
		/// </summary>
		public static readonly DependencyPropertyKey IsInEditModePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("IsInEditMode",
			typeof(bool), typeof(XamSpreadsheet), null);

		#endregion //IsInEditModePropertyKey [ReadOnly]

		/// <summary>
		/// Identifies the IsInEditMode dependency property.
		/// </summary>
		public static readonly DependencyProperty IsInEditModeProperty =
			IsInEditModePropertyKey.DependencyProperty;

		/// <summary>
		/// Gets a value indicating that the <see cref="XamSpreadsheet"/> is in
		/// edit mode (when <see cref="CellEditMode"/> will be other than 
		/// <see cref="SpreadsheetCellEditMode">None</see>).
		/// </summary>
		/// <seealso cref="IsInEditModeProperty"/>
		/// <seealso cref="CellEditMode"/>
		public bool IsInEditMode
		{
			get
			{
				// The getter reads an internal flag rather than the dependency property, so the
				// flag is the authoritative state and the property mirrors it.
				return this.GetFlag(InternalFlags.IsInEditMode);
			}
			private set
			{
				this.SetValue(IsInEditModePropertyKey, value);
			}
		}

		#endregion IsInEditMode

		#region IsInEndMode

		/// <summary>
		/// Identifies the <see cref="IsInEndMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsInEndModeProperty = DependencyPropertyUtilities.Register("IsInEndMode",
			typeof(bool), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				false,
				new PropertyChangedCallback( OnIsInEndModeChanged)));

		private static void OnIsInEndModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Notification for commands control state
			XamSpreadsheet control = (XamSpreadsheet)d;
			control.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
		}

		/// <summary>
		/// Gets or sets whether EndMode is enabled. EndMode works with the End button.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When EndMode is selected the user can hit the End button or use the navigation <em>arrow</em> keys
		/// to have the selection moved to a cell with content.
		/// </para>
		/// </remarks>
		/// <seealso cref="IsInEndModeProperty"/>
		public bool IsInEndMode
		{
			get
			{
				return (bool)this.GetValue(IsInEndModeProperty);
			}
			set
			{
				this.SetValue(IsInEndModeProperty, value);
			}
		}

		#endregion IsInEndMode

		#region IsRenamingWorksheet

		#region IsRenamingWorksheetPropertyKey [ReadOnly]

		/// <summary>
		/// Read-only. An identifier for the IsRenamingWorksheet dependency property.
		/// </summary>
		public static readonly DependencyPropertyKey IsRenamingWorksheetPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("IsRenamingWorksheet",
			typeof(bool), typeof(XamSpreadsheet), null);

		#endregion //IsRenamingWorksheetPropertyKey [ReadOnly]

		/// <summary>
		/// Identifies the IsRenamingWorksheet dependency property.
		/// </summary>
		public static readonly DependencyProperty IsRenamingWorksheetProperty =
			IsRenamingWorksheetPropertyKey.DependencyProperty;

		/// <summary>
		/// Gets whether we are in the process of renaming a worksheet.
		/// </summary>
		/// <seealso cref="IsRenamingWorksheetProperty"/>
		public bool IsRenamingWorksheet
		{
			get
			{
				return (bool)this.GetValue(IsRenamingWorksheetProperty);
			}
			private set
			{
				this.SetValue(IsRenamingWorksheetPropertyKey, value);
			}
		}

		#endregion IsRenamingWorksheet

		#region IsTouchSupportEnabled

		/// <summary>
		/// Identifies the <see cref="IsTouchSupportEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsTouchSupportEnabledProperty = DependencyPropertyUtilities.Register("IsTouchSupportEnabled",
			typeof(bool), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				false,
				new PropertyChangedCallback(OnIsTouchSupportEnabledChanged)));

		private static void OnIsTouchSupportEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = (XamSpreadsheet)d;

			control.OnIsTouchSupportEnabledChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		/// <summary>
		/// This hook is empty here; a derived class can override it to react to a change in touch
		/// support.
		/// </summary>
		internal virtual void OnIsTouchSupportEnabledChanged(bool oldValue, bool newValue)
		{
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control can respond to touch gestures. 
		/// </summary>
		/// <seealso cref="IsTouchSupportEnabledProperty"/>
		/// <remarks>
		/// <para class="body">
		/// Defaults to false.
		/// </para>
		/// <para class="note">
		/// <b>Note: </b> Setting this property to <b>True</b> on non-touch enabled OSs
		/// will result in no observable degredation to functionality or performance.
		/// </para>
		/// </remarks>
		public bool IsTouchSupportEnabled
		{
			get
			{
				return (bool)this.GetValue(IsTouchSupportEnabledProperty);
			}
			set
			{
				this.SetValue(IsTouchSupportEnabledProperty, value);
			}
		}

		#endregion IsTouchSupportEnabled

		#region IsUndoEnabled

		/// <summary>
		/// Identifies the <see cref="IsUndoEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsUndoEnabledProperty = DependencyPropertyUtilities.Register("IsUndoEnabled",
			typeof(bool), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				true,
				new PropertyChangedCallback(OnIsUndoEnabledChanged)));

		private static void OnIsUndoEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			// Clear the history when changing the state of IsUndoEnabled.
			control.ClearUndoHistory(control.UndoManager);

			control.SetFlag(InternalFlags.IsUndoEnabled, (bool)e.NewValue);
		}

		/// <summary>
		/// Gets or sets a value determining whether there is undo/redo support for the control.
		/// </summary>
		public bool IsUndoEnabled
		{
			get
			{
				return (bool)this.GetValue(IsUndoEnabledProperty);
			}
			set
			{
				this.SetValue(IsUndoEnabledProperty, value);
			}
		}

		#endregion IsUndoEnabled

		internal bool IsInEditModeResolved
		{
			get
			{
				// Renaming a sheet tab also counts as editing, even though the IsInEditMode flag
				// only covers cell editing.
				return null != TabInEdit || this.IsInEditMode;
			}
		}

		#region NameBoxWidth

		/// <summary>
		/// Identifies the <see cref="NameBoxWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty NameBoxWidthProperty = DependencyPropertyUtilities.Register("NameBoxWidth",
			typeof(double), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				120.0,
				new PropertyChangedCallback(OnNameBoxWidthChanged)));

		private static void OnNameBoxWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Pass the new width on to the formula bar.
			XamSpreadsheet spreadsheet = (XamSpreadsheet)d;
			if (null != spreadsheet._formulaBar)
				spreadsheet._formulaBar.InitializeNameBoxWidth();
		}
		/// <summary>
		/// Gets or sets the width of the name box portion of the formula bar.
		/// </summary>
		/// <seealso cref="NameBoxWidthProperty"/>
		public double NameBoxWidth
		{
			get
			{
				return (double)this.GetValue(NameBoxWidthProperty);
			}
			set
			{
				this.SetValue(NameBoxWidthProperty, value);
			}
		}

		#endregion NameBoxWidth

		#region Panes

		/// <summary>
		/// A collection of <see cref="SpreadsheetPane"/>s which represent 
		/// a 1x1,1x2, 2x1,2x2 quadrant set of view panes defined by a potential combination of 
		/// frozen and non-frozen row/column panes divided by a horizontal &amp; vertical split bar
		/// whose positions are defined by the split position of the panes.
		/// </summary>
		public ReadOnlyNotifyCollection<SpreadsheetPane> Panes
		{
			get
			{
				return _panes;
			}
		}

		#endregion // Panes

		#region ResourceProvider

		/// <summary>
		/// Identifies the <see cref="ResourceProvider"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ResourceProviderProperty = DependencyPropertyUtilities.Register("ResourceProvider",
			typeof(SpreadsheetResourceProvider), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				null,
				new PropertyChangedCallback(OnResourceProviderChanged)));

		private static void OnResourceProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			// Null just means use the default
			var newValue = e.NewValue as SpreadsheetResourceProvider;
			// A null provider falls back to a new default instance, so consumers always receive a
			// provider.
			control.ResourceProviderResolved = newValue ?? new SpreadsheetResourceProvider();
		}

		/// <summary>
		/// Gets or sets the object used to provide resources to control elements like context menus, string and UI display factories.
		/// </summary>
		public SpreadsheetResourceProvider ResourceProvider
		{
			get
			{
				return (SpreadsheetResourceProvider)this.GetValue(ResourceProviderProperty);
			}
			set
			{
				this.SetValue(ResourceProviderProperty, value);
			}
		}

		#endregion ResourceProvider

		#region ResourceProviderResolved

		#region ResourceProviderResolvedProviderPropertyKey [ReadOnly]

		/// <summary>
		/// Read-only. An identifier for the ResourceProviderResolved dependency property.
		/// </summary>
		public static readonly DependencyPropertyKey ResourceProviderResolvedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ResourceProviderResolved",
			typeof(SpreadsheetResourceProvider), typeof(XamSpreadsheet),
			new PropertyMetadata(OnResourceProviderResolvedChanged));

		#endregion //ResourceProviderResolvedProviderPropertyKey [ReadOnly]

		/// <summary>
		/// Identifies the ResourceProviderResolved dependency property.
		/// </summary>
		public static readonly DependencyProperty ResourceProviderResolvedProperty =
			ResourceProviderResolvedPropertyKey.DependencyProperty;

		private static void OnResourceProviderResolvedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			var oldValue = e.OldValue as SpreadsheetResourceProvider;
			var newValue = e.NewValue as SpreadsheetResourceProvider;

			// pass the currently set provider only if we are initialized
			if (null != control._sheetManager)
				control._sheetManager.ResourceProvider = newValue;

			if (null != control._rootPanel)
				control._rootPanel.ResourceProvider = newValue;
		}

		/// <summary>
		/// Gets the <see cref="SpreadsheetResourceProvider"/> instance used by the control to get resources
		/// </summary>
		/// <seealso cref="ResourceProviderResolvedProperty"/>
		public SpreadsheetResourceProvider ResourceProviderResolved
		{
			get
			{
				return (SpreadsheetResourceProvider)this.GetValue(ResourceProviderResolvedProperty);
			}
			private set
			{
				this.SetValue(ResourceProviderResolvedPropertyKey, value);
			}
		}

		#endregion ResourceProviderResolved

		#region SelectionMode

		/// <summary>
		/// Identifies the <see cref="SelectionMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectionModeProperty = DependencyPropertyUtilities.Register("SelectionMode",
			typeof(SpreadsheetCellSelectionMode), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				SpreadsheetCellSelectionMode.Normal,
				new PropertyChangedCallback(OnSelectionModeChanged)));

		private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;
			SpreadsheetCellSelectionMode mode = (SpreadsheetCellSelectionMode)e.NewValue;

			// pass the vaue to the active selection
			SpreadsheetSelection activeSelection = control.ActiveSelection;
			// The mode is passed only to the active selection; other panes' selections pick it up
			// when they become active.
			if (null != activeSelection)
				activeSelection.CellSelectionMode = mode;

			// notification for commands control state
			control.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
		}

		/// <summary>
		/// Gets or sets behavior of selection of cells.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The default value of the property is <see cref="SpreadsheetCellSelectionMode"><strong>Normal</strong></see>
		/// where the user sets the cell <see cref="ActiveCell"/> by clicking or releasing pressed keyboard keys ( Arrows, Page Up or Down ), 
		/// while holding the <em>Shift</em> button extends or resizes the selection from an 
		/// <see cref="ActiveCell"/> with or without intermediate or residual selections, 
		/// in that context pressing the <em>Ctrl</em> key down extends the selection of cells 
		/// in the same direction as the arrow key. 
		/// Pressing Ctrl + Space selects the column that contains the current cell, 
		/// and pressing Shift + Space selects the row that contains the current cell.
		/// In contrast holding the <em>Ctrl</em> button while in the mode extends extra cell or 
		/// cell range selections while preserving the current non-adjacent cell selection.
		/// The other selection mode <see cref="SpreadsheetCellSelectionMode">SingleCell</see> removes
		/// any selection and sets the active cell to where the user clicks or uses the Arrow keys,
		/// the PageUp or PageDown keys, or holds Ctrl which will move it to a cell where there is any data.</para>
		/// </remarks>
		/// <seealso cref="SelectionModeProperty"/>
		public SpreadsheetCellSelectionMode SelectionMode
		{
			get
			{
				return (SpreadsheetCellSelectionMode)this.GetValue(SelectionModeProperty);
			}
			set
			{
				this.SetValue(SelectionModeProperty, value);
			}
		}

		#endregion SelectionMode

		#region SelectedWorksheets

		/// <summary>
		/// Identifies the <see cref="SelectedWorksheets"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedWorksheetsProperty = DependencyPropertyUtilities.Register("SelectedWorksheets",
			typeof(Worksheet[]), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				new Worksheet[0],
				new PropertyChangedCallback(OnSelectedWorksheetsChanged)));

		private static void OnSelectedWorksheetsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			var oldValue = e.OldValue as Worksheet[];
			var newValue = e.NewValue as Worksheet[];

			// Only a change between one selected sheet and several needs a command refresh,
			// because a count of 0 or 1 counts as single in both the old and the new value.
			bool tabSelected = null != oldValue && oldValue.Length > 1;
			bool newTabSelected = null != newValue && newValue.Length > 1;

			// if the selected worksheets goes from single to multiple, the tab manager needs to know
			if (newTabSelected != tabSelected)
				control.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);

			if (null != newValue && newValue.Length > 0)
			{
				// A null entry in the array is rejected with an ArgumentException before any
				// worksheet state is changed.
				foreach (var worksheet in newValue)
				{
					if (null == worksheet)
						throw new ArgumentException();
				}

				// Neighbouring entries are compared, so when every pair matches, all the sheets
				// belong to one workbook; a mix of workbooks throws. This is what makes it valid
				// to take newValue[0].Workbook below.
				for (int i = 1; i < newValue.Length; i++)
				{
					if (newValue[i].Workbook != newValue[i - 1].Workbook)
						throw new InvalidOperationException();
				}

				// Set the IsTabSelected property on all the worksheets appropriately.
				Workbook workbook = newValue[0].Workbook;
				foreach (var worksheet in workbook.Worksheets)
				{
					// Every sheet in the workbook is visited, so sheets missing from the array get
					// their tab deselected as well as the listed ones getting selected.
					worksheet.DisplayOptions.IsTabSelected = Array.IndexOf(newValue, worksheet) >= 0;
				}

				// If SelectedWorksheet and ActiveWorksheet are out of sync then they
				// need to be syned inorder for worksheet UI to render properly. So
				// explicitly set ActiveWorkshet in this situation.
				//
				if (!control.IsSynchronizationSuspended &&
					(null == workbook.WindowOptions.SelectedWorksheet || Array.IndexOf(newValue, workbook.WindowOptions.SelectedWorksheet) < 0))
				{
					// SetCurrentValue is used so that a local value or binding on ActiveWorksheet
					// is not replaced. This in turn runs OnActiveWorksheetChanged, which marks
					// this sheet as selected in the workbook.
					DependencyPropertyUtilities.SetCurrentValue(control, XamSpreadsheet.ActiveWorksheetProperty, newValue.First());
				}
			}

			control.VerifyState();
		}

		/// <summary>
		/// Gets or sets a list the currently selected worksheets.
		/// </summary>
		/// <seealso cref="SelectedWorksheetsProperty"/>
		public Worksheet[] SelectedWorksheets
		{
			get
			{
				return (Worksheet[])this.GetValue(SelectedWorksheetsProperty);
			}
			set
			{
				this.SetValue(SelectedWorksheetsProperty, value);
			}
		}

		#endregion SelectedWorksheets

		#region UndoManager

		/// <summary>
		/// Identifies the <see cref="UndoManager"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UndoManagerProperty = DependencyPropertyUtilities.Register("UndoManager",
			typeof(UndoManager), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				(UndoManager)null,
				new PropertyChangedCallback(OnUndoManagerChanged)));

		private static void OnUndoManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			// A null manager is rejected even though the metadata default is null. Turning undo
			// off goes through IsUndoEnabled instead. The throw happens after the property has
			// already taken the new value.
			if (null == e.NewValue)
				throw new InvalidOperationException("UndoManager property can not be set to null. Set IsUndoEnabled to false instead.");

			var oldValue = e.OldValue as UndoManager;
			var newValue = e.NewValue as UndoManager;

			if (null != oldValue)
			{
				// The history held in the old manager is cleared before its change handler is
				// detached, so no stale entries outlive the switch.
				control.ClearUndoHistory(oldValue);

				if (null != control._undoManagerHandler)
				{
					control._undoManagerHandler.Detach();
					control._undoManagerHandler = null;
				}
			}

			// Keep the current one cached since we need to remove the undo history based on the workbook as well.
			control._cachedUndoManager = newValue;

			if (null != newValue)
			{
				// A weak handler is used, so the manager's PropertyChanged subscription does not
				// keep this control alive.
				control._undoManagerHandler = new WeakPropertyChangedHandler<XamSpreadsheet>(control, newValue, OnUndoManagerPropertyChanged);
				newValue.PropertyChanged += control._undoManagerHandler.OnEvent;
			}

			control.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged | InternalFlags.NeedsCanUndoRedoVerification);
		}

		/// <summary>
		/// Gets or sets the instance of the undo manager.
		/// </summary>
		/// <seealso cref="UndoManagerProperty"/>
		public UndoManager UndoManager
		{
			get
			{
				return (UndoManager)this.GetValue(UndoManagerProperty);
			}
			set
			{
				this.SetValue(UndoManagerProperty, value);
			}
		}

		#endregion UndoManager

		#region Workbook

		/// <summary>
		/// Identifies the <see cref="Workbook"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WorkbookProperty = DependencyPropertyUtilities.Register("Workbook",
			typeof(Workbook), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				(Workbook)null,
				new PropertyChangedCallback(OnWorkbookChanged)));

		private static void OnWorkbookChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet control = (XamSpreadsheet)d;

			// notification for commands that track state
			control.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);

			Workbook oldWorkbook = (Workbook)e.OldValue;
			Workbook newWorkbook = (Workbook)e.NewValue;

			control.OnWorkbookChanged(oldWorkbook, newWorkbook);
		}

		private void OnWorkbookChanged(Workbook oldWorkbook, Workbook newWorkbook)
		{
			// Make sure we don't have a bunch of undo history from a previous workbook hanging around.
			if (null != oldWorkbook)
			{
				// Only the history tied to the outgoing workbook is cleared, and it is removed
				// from the cached manager before the owner is unregistered.
				this.ClearUndoHistory(_cachedUndoManager, oldWorkbook);

				oldWorkbook.UnregisterOwner(_ownerToRegister);
			}
			if (null != newWorkbook)
				newWorkbook.RegisterOwner(_ownerToRegister);

			// When the workbook changes, we should exit the edit mode and abort what was being edited.
			//
			this.ForceExitEditMode(true);

			// The workbook-dirtied notification pending for the old workbook is dropped so that it
			// is not raised against the new one.
			this.SetFlag(InternalFlags.NeedsWorkbookDirtiedNotification, false);

			this.TabManager.Workbook = newWorkbook;

			// Before the control is initialized, make sure the sheet manager exists for the new workbook.
			//
			if (!this.GetFlag(InternalFlags.IsInitialized))
				this.VerifySheetManager();

			this.VerifyState();
		}

		/// <summary>
		/// Gets or sets the underlying excel workbook in whose context the spreadsheet operates.
		/// </summary>
		/// <seealso cref="WorkbookProperty"/>
		public Workbook Workbook
		{
			get
			{
				return (Workbook)this.GetValue(WorkbookProperty);
			}
			set
			{
				this.SetValue(WorkbookProperty, value);
			}
		}

		#endregion Workbook

		#region ZoomLevel

		/// <summary>
		/// Identifies the <see cref="ZoomLevel"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ZoomLevelProperty = DependencyPropertyUtilities.Register("ZoomLevel",
			typeof(int), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				100,
				new PropertyChangedCallback(OnZoomLevelChanged)));

		private static void OnZoomLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamSpreadsheet)d).OnZoomLevelChanged();
		}

		private void OnZoomLevelChanged()
		{
			// If we're initializing, the sheet manager may not be created
			if (this.GetFlag(InternalFlags.IsInitializingZoomLevel))
				return;

			// ensure we have a sheet manager
			this.VerifySheetManager();

			if (null != _sheetManager)
				ExecuteActionWithUndo(SpreadsheetTransactionOperation.ChangeZoom, () => _sheetManager.SetZoom(this.ZoomLevel));
		}

		/// <summary>
		/// Gets or sets the active worksheet's zoom level.
		/// </summary>
		/// <seealso cref="ZoomLevelProperty"/>
		public int ZoomLevel
		{
			get
			{
				return (int)this.GetValue(ZoomLevelProperty);
			}
			set
			{
				this.SetValue(ZoomLevelProperty, value);
			}
		}
		#endregion ZoomLevel

		#endregion Public Properties

		#region Internal Properties

		#region ActiveCellPane

		internal SpreadsheetPane ActiveCellPane
		{
			get 
			{
				if ( null == _sheetManager)
					return null;

				return _sheetManager.ActiveCellPane; 
			}
		}
		#endregion //ActiveCellPane

		#region ContextMenuHelper

		internal XamSpreadsheet.SpreadsheetContextMenuHelper ContextMenuHelper
		{
			get
			{
				return _contextMenuHelper;
			}
		}
		#endregion // ContextMenuHelper

		#region EditHelper

		internal XamSpreadsheet.SheetEditHelper EditHelper
		{
			get
			{
				return _editHelper;
			}
		}
		#endregion //EditHelper

		#region IsSynchronizationSuspended

		internal bool IsSynchronizationSuspended
		{
			get
			{
				return _suspendSynchronizationCount > 0;
			}
		}

		#endregion // IsSynchronizationSuspended

		#region MouseOperationWithCapture

		internal SpreadsheetMouseOperation MouseOperationWithCapture
		{
			get
			{
				return _mouseOperationWithCapture;
			}
			set
			{
				if (value != _mouseOperationWithCapture)
				{
					_mouseOperationWithCapture = value;

					// Command state refreshes are postponed while capture is held; when capture is
					// released, any refresh still pending is run asynchronously.
					if (null == value && this.GetFlag(InternalFlags.NotifyCanExecuteChanged))
					{
						this.QueueAsyncVerification();
					}
				}
			}
		}

		#endregion //MouseOperationWithCapture

		#region NameBoxItems

		// Item source is the internal collection of the named references in the worksheet array
		internal IList<string> NameBoxItems { get { return _namedReferenceList; } }
		#endregion //NameBoxItems

		#region NameBoxValue

		internal static readonly DependencyPropertyKey NameBoxValuePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("NameBoxValue",
			typeof(string), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(
				string.Empty));

		internal static readonly DependencyProperty NameBoxValueProperty =
			NameBoxValuePropertyKey.DependencyProperty;

		internal string NameBoxValue
		{
			get
			{
				return (string)this.GetValue(XamSpreadsheet.NameBoxValueProperty);
			}
			private set
			{
				this.SetValue(XamSpreadsheet.NameBoxValuePropertyKey, value);
			}
		}
		#endregion //NameBoxValue

		#region TabInEdit

		internal SpreadsheetTabItem TabInEdit
		{
			get { return _tabInEdit; }
			set
			{
				if (value != _tabInEdit)
				{
					_tabInEdit = value;

					// The renaming state needs to be verified
					this.QueueInvalidation(InternalFlags.VerifyIsRenamingWorksheet);
				}
			}
		}

		#endregion TabInEdit

		#region TabManager

		internal SpreadsheetTabManager TabManager
		{
			get { return _tabManager; }
		}

		#endregion TabManager

		#region UpdateEditorValueMode

		internal SpreadsheetActiveCellUpdateMode UpdateEditorValueMode
		{ 	
			get 
			{
				// Inside a Windows Forms host, once the template has been applied, the editor
				// value is updated synchronously; otherwise it is updated asynchronously.
				if (VisualTreeHelper.GetChildrenCount(this) > 0 && SpreadsheetUtilities.IsWindowsFormsApp)
					return SpreadsheetActiveCellUpdateMode.Synchronous;

				return SpreadsheetActiveCellUpdateMode.Asynchronous;
			}
		}
		#endregion // UpdateEditorValueMode
		
		#endregion Internal Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		public override void BeginInit()
		{
			base.BeginInit();

			// Suspend synchronization until EndInit is done. This is done so the named list doesn't get refreshed each property that gets set
			// from XAML.
			this.SuspendSynchronization();

			this.SetFlag(InternalFlags.IsInitializing, true);
		}

		public override void EndInit()
		{
			base.EndInit();

			this.SetFlag(InternalFlags.IsInitializing, false);

			// Resume the synchronization once EndInit is called.
			this.ResumeSynchronization(true);
		}
		#region HitTest

		/// <summary>
		/// Provides hit-testing features for the spreadsheet.
		/// </summary>
		/// <param name="point">The point to test, relative to the spreadsheet.</param>
		/// <returns>The hit test result, or null if nothing could be determined.</returns>
		public SpreadsheetHitTestResult HitTest(Point point)
		{
			if (null == _rootPanel)
				return null;

			Point p;
			// TransformToDescendant throws when the panel is not a descendant of this control, for
			// example before the template is applied. In that case the result is null, just as for
			// any point that cannot be determined.
			try
			{
				p = this.TransformToDescendant(_rootPanel).Transform(point);
			}
			catch
			{
				return null;
			}

			return _rootPanel.HitTest(p);
		}

		#endregion HitTest

		#endregion //Public Methods
		#region Internal Methods

		#region ActivatePane

		internal bool ActivatePane(SpreadsheetPane pane)
		{
			// The cast assumes a sheet manager exists; there is no null check here, unlike the
			// other methods that go through the sheet manager.
			return ((ISpreadsheetPaneOwner)_sheetManager).ActivatePane(pane);
		} 
		#endregion //ActivatePane

		#region BringIntoView

		internal void BringIntoView(SpreadsheetPane pane, SpreadsheetCell cell, float columnPosition, float horizontalPosInCell, float rowPosition, float verticalPosInCell)
		{
			// ensure we have a sheet manager
			this.VerifySheetManager();

			if (null != _sheetManager)
				_sheetManager.BringIntoView(pane, cell, columnPosition, horizontalPosInCell, rowPosition, verticalPosInCell);
		} 
		#endregion //BringIntoView
		
		#region CanExecuteCommand

		// The canQueryEditHelper parameter allows disabling the check of whether an exception
		// would be thrown in the edit mode.
		// 
		internal bool CanExecuteCommand(SpreadsheetCommandType command, object commandParameter, bool canQueryEditHelper = true)
		{
			SpreadsheetStates currentState = this.GetCurrentState(command, commandParameter);
			// The state is worked out once from the command and its parameter, then passed as a
			// long bitmask to the overload that does the check.
			return this.CanExecuteCommand(command, commandParameter, (long)currentState, canQueryEditHelper);
		} 
		#endregion //CanExecuteCommand

		#endregion //Internal Methods

		#endregion //Methods
	}
}
