/*
 * Declares the spreadsheet control's events, follows hyperlinks, makes zoom undoable, and bridges
 * workbook changes into the control's undo system. Internal Raise methods let collaborating
 * classes fire events, and the protected virtual On methods they call can be overridden by
 * subclasses. VisitHyperlink raises HyperlinkExecuting first and does nothing more if a handler
 * cancels. Otherwise it resolves the target in a fixed order (named reference, region, cell,
 * invalid-target flag, then the address string), selecting inside this workbook when it can and
 * launching a process through VisitHyperlinkAddress when it cannot. The nested WorkbookOwner reads
 * the control's IsUndoEnabled flag and cached undo manager to turn workbook changes into undo
 * units and transactions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors;
using Synetors.Documents.Excel;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Menus;
using Synetors.Undo;
using Synetors.Windows;
using Synetors.Windows.Commands;
using Synetors.Windows.Licensing;
using Synetors.Windows.Helpers;
using SpreadsheetCell = Synetors.Documents.Excel.FormulaUtilities.CalcEngine.RefBase;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// A control that displays the contents of an <see cref="Synetors.Documents.Excel.Workbook"/>.
	/// </summary>
	public partial class XamSpreadsheet : Control, ICommandTarget
	{
		#region Events

		#region ChildContextMenuOpeningInternal

		internal event EventHandler<SpreadsheetContextMenuOpeningEventArgs> ChildContextMenuOpeningInternal;

		#endregion // ChildContextMenuOpeningInternal

		#region CommandExecuted

		/// <summary>
		/// Occurs after a command has been executed.
		/// </summary>
		public event EventHandler<SpreadsheetCommandExecutedEventArgs> CommandExecuted;

		/// <summary>
		/// Raises the <see cref="CommandExecuted"/> event.
		/// </summary>
		protected virtual void OnCommandExecuted(SpreadsheetCommandExecutedEventArgs e)
		{
			// Copying the delegate to a local before the null check means a handler removed on
			// another thread between the check and the call cannot cause a NullReferenceException;
			// every On method here uses the same pattern.
			EventHandler<SpreadsheetCommandExecutedEventArgs> handler = this.CommandExecuted;
			if (handler != null)
				handler(this, e);
		}

		#endregion // CommandExecuted

		#region CommandExecuting

		/// <summary>
		/// Occurs before a command is executed.
		/// </summary>
		public event EventHandler<SpreadsheetCommandExecutingEventArgs> CommandExecuting;

		/// <summary>
		/// Raises the <see cref="CommandExecuting"/> event.
		/// </summary>
		protected virtual void OnCommandExecuting(SpreadsheetCommandExecutingEventArgs e)
		{
			EventHandler<SpreadsheetCommandExecutingEventArgs> handler = this.CommandExecuting;
			if (handler != null)
				handler(this, e);
		}

		#endregion // CommandExecuting

		#region EditModeExiting

		/// <summary>
		/// Internal entry point for other classes in the assembly, while subclasses override
		/// OnEditModeExiting to see or alter the args before public handlers run.
		/// </summary>
		internal void RaiseEditModeExiting(SpreadsheetEditModeExitingEventArgs args)
		{
			this.OnEditModeExiting(args);
		}

		/// <summary>
		/// Occurs before a cell leaves edit mode.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeExitingEventArgs> EditModeExiting;

		/// <summary>
		/// Raises the <see cref="EditModeExiting"/> event.
		/// </summary>
		protected virtual void OnEditModeExiting(SpreadsheetEditModeExitingEventArgs e)
		{
			EventHandler<SpreadsheetEditModeExitingEventArgs> handler = this.EditModeExiting;
			if (handler != null)
				handler(this, e);
		}

		#endregion // EditModeExiting

		#region EditModeExited

		internal void RaiseEditModeExited(SpreadsheetEditModeExitedEventArgs args)
		{
			this.OnEditModeExited(args);
		}

		/// <summary>
		/// Occurs after a cell has left edit mode.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeExitedEventArgs> EditModeExited;

		/// <summary>
		/// Raises the <see cref="EditModeExited"/> event.
		/// </summary>
		protected virtual void OnEditModeExited(SpreadsheetEditModeExitedEventArgs e)
		{
			EventHandler<SpreadsheetEditModeExitedEventArgs> handler = this.EditModeExited;
			if (handler != null)
				handler(this, e);
		}

		#endregion // EditModeExited

		#region EditModeEntering

		internal void RaiseEditModeEntering(SpreadsheetEditModeEnteringEventArgs args)
		{
			this.OnEditModeEntering(args);
		}

		/// <summary>
		/// Occurs before a cell enters edit mode.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeEnteringEventArgs> EditModeEntering;

		/// <summary>
		/// Raises the <see cref="EditModeEntering"/> event.
		/// </summary>
		protected virtual void OnEditModeEntering(SpreadsheetEditModeEnteringEventArgs e)
		{
			EventHandler<SpreadsheetEditModeEnteringEventArgs> handler = this.EditModeEntering;
			if (handler != null)
				handler(this, e);
		}

		#endregion // EditModeEntering

		#region EditModeEntered

		internal void RaiseEditModeEntered(SpreadsheetEditModeEnteredEventArgs args)
		{
			this.OnEditModeEntered(args);
		}

		/// <summary>
		/// Occurs after a cell has entered edit mode.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeEnteredEventArgs> EditModeEntered;

		/// <summary>
		/// Raises the <see cref="EditModeEntered"/> event.
		/// </summary>
		protected virtual void OnEditModeEntered(SpreadsheetEditModeEnteredEventArgs e)
		{
			EventHandler<SpreadsheetEditModeEnteredEventArgs> handler = this.EditModeEntered;
			if (handler != null)
				handler(this, e);
		}

		#endregion // EditModeEntered

		#region EditRangePasswordNeeded

		internal void RaiseEditRangePasswordNeeded(SpreadsheetEditRangePasswordNeededEventArgs args)
		{
			this.OnEditRangePasswordNeeded(args);
		}

		/// <summary>
		/// Occurs when a password is needed to edit a protected range.
		/// </summary>
		public event EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> EditRangePasswordNeeded;

		/// <summary>
		/// Raises the <see cref="EditRangePasswordNeeded"/> event.
		/// </summary>
		protected virtual void OnEditRangePasswordNeeded(SpreadsheetEditRangePasswordNeededEventArgs e)
		{
			EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> handler = this.EditRangePasswordNeeded;
			if (handler != null)
				handler(this, e);
		}

		#endregion // EditRangePasswordNeeded

		#region HyperlinkExecuting

		/// <summary>
		/// Occurs before a hyperlink is followed.
		/// </summary>
		public event EventHandler<SpreadsheetHyperlinkExecutingEventArgs> HyperlinkExecuting;

		/// <summary>
		/// Raises the <see cref="HyperlinkExecuting"/> event.
		/// </summary>
		protected virtual void OnHyperlinkExecuting(SpreadsheetHyperlinkExecutingEventArgs e)
		{
			EventHandler<SpreadsheetHyperlinkExecutingEventArgs> handler = this.HyperlinkExecuting;
			if (handler != null)
				handler(this, e);
		}

		#endregion // HyperlinkExecuting

		#region SelectionChanged

		internal void RaiseSelectionChanged(SpreadsheetSelectionChangedEventArgs args)
		{
			this.OnSelectionChanged(args);
		}

		/// <summary>
		/// Occurs after the selection has changed.
		/// </summary>
		public event EventHandler<SpreadsheetSelectionChangedEventArgs> SelectionChanged;

		/// <summary>
		/// Raises the <see cref="SelectionChanged"/> event.
		/// </summary>
		protected virtual void OnSelectionChanged(SpreadsheetSelectionChangedEventArgs e)
		{
			EventHandler<SpreadsheetSelectionChangedEventArgs> handler = this.SelectionChanged;
			if (handler != null)
				handler(this, e);
		}

		#endregion // SelectionChanged

		#region UserPromptDisplaying

		internal void RaiseUserPromptDisplaying(SpreadsheetUserPromptInfo info)
		{
			// A new args object wraps the prompt info on each raise, so handlers of one prompt
			// never share args with another.
			this.OnUserPromptDisplaying(new SpreadsheetUserPromptDisplayingEventArgs(info));
		}

		/// <summary>
		/// Occurs before a prompt is displayed to the user.
		/// </summary>
		public event EventHandler<SpreadsheetUserPromptDisplayingEventArgs> UserPromptDisplaying;

		/// <summary>
		/// Raises the <see cref="UserPromptDisplaying"/> event.
		/// </summary>
		protected virtual void OnUserPromptDisplaying(SpreadsheetUserPromptDisplayingEventArgs e)
		{
			EventHandler<SpreadsheetUserPromptDisplayingEventArgs> handler = this.UserPromptDisplaying;
			if (handler != null)
				handler(this, e);
		}

		#endregion // UserPromptDisplaying

		#region WorkbookDirtied

		internal void RaiseWorkbookDirtied()
		{
			// The dirtied notification carries no data, so a fresh empty args object is created on
			// each raise.
			this.OnWorkbookDirtied(new SpreadsheetWorkbookDirtiedEventArgs());
		}

		/// <summary>
		/// Occurs when the workbook has been changed.
		/// </summary>
		public event EventHandler<SpreadsheetWorkbookDirtiedEventArgs> WorkbookDirtied;

		/// <summary>
		/// Raises the <see cref="WorkbookDirtied"/> event.
		/// </summary>
		protected virtual void OnWorkbookDirtied(SpreadsheetWorkbookDirtiedEventArgs e)
		{
			EventHandler<SpreadsheetWorkbookDirtiedEventArgs> handler = this.WorkbookDirtied;
			if (handler != null)
				handler(this, e);
		}

		#endregion // WorkbookDirtied

		#endregion // Events

		#region Methods

		#region Private

		#region VisitHyperlink

		[SecuritySafeCritical]
		private void VisitHyperlink(WorksheetHyperlink hyperlink)
		{
			// WorkingDirectory is set before the event is raised, so handlers see the workbook's
			// folder and can replace it; the value left on args is what VisitHyperlinkAddress
			// later receives.
			SpreadsheetHyperlinkExecutingEventArgs args = new SpreadsheetHyperlinkExecutingEventArgs(hyperlink);
			// With no workbook or no loading path, WorkingDirectory keeps its default and relative
			// addresses get no folder from the workbook.
			var loadingPath = this.Workbook != null ? this.Workbook.LoadingPath : null;
			if (!string.IsNullOrEmpty(loadingPath))
				args.WorkingDirectory = Path.GetDirectoryName(loadingPath);

			// Handlers may set Cancel, in which case no selection change, launch or visited
			// marking happens.
			this.OnHyperlinkExecuting(args);

			if (!args.Cancel)
			{
				// Stays null unless a target inside this workbook resolves; only a non-null
				// snapshot triggers the selection and visited marking at the end.
				SelectionSnapshot newSelection = null;

				if (null != hyperlink.TargetNamedReference)
				{
					// The named reference is resolved relative to the cell at row 0, column 0 of
					// the hyperlink's own worksheet, which gives relative names a fixed base.
					WorksheetRow row = hyperlink.Worksheet.Rows[0];
					var calcReference = row.GetCellCalcReference(0);
					var calcRef = hyperlink.TargetNamedReference.GetReferenceHelper(true, calcReference);
					// A null result means the name does not resolve to a reference, so the user is
					// prompted instead of selecting.
					if (null != calcRef)
						this.TryCreateSelectionSnapshot(calcRef, out newSelection);
					else
						this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidHyperlinkReference, null, null, hyperlink));
				}
				else if (null != hyperlink.TargetRegion)
				{
					WorksheetRegion region = hyperlink.TargetRegion;
					// The region's address is converted to a sheet range up front, and that
					// range's upper-left cell becomes the active cell of the new selection.
					var range = SpreadsheetUtilities.ToSheetCellRange(region.Address);
					// Only regions within this workbook can be selected.
					if (region.Worksheet.Workbook == this.Workbook)
						newSelection = new SelectionSnapshot(region.Worksheet, new SpreadsheetCellRange[1] { range }, range.UpperLeft, 0);
					else
						this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidHyperlinkReference, null, null, hyperlink));
				}
				else if (hyperlink.TargetCell != null)
				{
					WorksheetCell target = hyperlink.TargetCell;
					// Only cells within this workbook can be selected.
					if (target != null && target.Worksheet != null && target.Worksheet.Workbook == this.Workbook)
					{
						// A one-cell range, so its upper-left is the target cell itself and the
						// selection is exactly that cell.
						var range = new SpreadsheetCellRange(target.RowIndex, target.ColumnIndex);
						newSelection = new SelectionSnapshot(target.Worksheet, new SpreadsheetCellRange[1] { range }, range.UpperLeft, 0);
					}
					else
						this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidHyperlinkReference, null, null, hyperlink));
				}
				else if (hyperlink.IsInvalidTargetLocation)
				{
					// The hyperlink is already known to point nowhere valid, so only the prompt is
					// shown and no launch is tried.
					this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidHyperlinkReference, null, null, hyperlink));
				}
				else
				{
					// Last resort: the raw address string, which may be a reference into this
					// workbook or something to launch, such as a file or web address.
					string addr = hyperlink.TargetAddress;
					// If the hyperlink is not sealed, the address won't be parsed to verify it is a valid reference. Instead, we will just
					// simply launch.
					if (hyperlink.IsSealed && !String.IsNullOrEmpty(addr))
					{
						Workbook wb = this.Workbook;
						Worksheet ws = this.ActiveWorksheet;

						bool containsName;
						// The address is parsed in the workbook's current reference mode relative
						// to the active worksheet; containsName reports that it names a defined
						// reference, which is then resolved against the first cell of the active
						// sheet.
						SpreadsheetCell cell = wb.ParseReference(addr, wb.CellReferenceMode, ws, null, 0, out containsName, true);
						if (cell != null)
						{
							if (containsName)
								cell = this.GetReferenceFromNamedReference(cell, ws.Rows[0], 0);

							// If parsing returned null the address is not a reference, so nothing
							// is prompted here and control falls through to launching.
							if (cell != null && !this.TryCreateSelectionSnapshot(cell, out newSelection))
								this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidHyperlinkReference, null, null, hyperlink));
						}
					}

					// Launching is tried only when no selection was produced; the hyperlink is
					// marked visited only if the process started. For example, an address that
					// resolves to a cell in this workbook is selected and never launched.
					if (null == newSelection && this.VisitHyperlinkAddress(addr, args.WorkingDirectory))
					{
						hyperlink.OnVisited();
					}
				}

				if (null != newSelection)
				{
					// Applies the resolved selection, which can switch to the target's worksheet,
					// before the hyperlink is marked visited.
					this.SetSelectionImpl(newSelection, true);
					hyperlink.OnVisited();
				}
			}
		}

		[SecurityCritical]
		private bool VisitHyperlinkAddress(string address, string workingDirectory)
		{
			// A null or empty address returns false with no prompt, so the caller leaves the
			// hyperlink unvisited.
			if (!String.IsNullOrEmpty(address))
			{
				// Check for file URI
				string linkAnchor = string.Empty;

				// For "report.xlsx#Sheet1!A1" the separator index is 11; below, the anchor becomes
				// "Sheet1!A1" and the address becomes "report.xlsx".
				int linkAnchorSep = address.IndexOf('#');
				
				// An address starting with '#' refers to a location within the current workbook,
				// so only a separator after the first character is treated as an anchor.
				if (linkAnchorSep > 0)
				{   
					try
					{
						// Any exception from building the URI, including a null or relative
						// working directory, is swallowed by the empty catch, so the address is
						// launched unchanged with no anchor.
						Uri hyperlinkUri = new Uri(address, System.UriKind.RelativeOrAbsolute);

						// The relative URI is resolved only to test whether it is a file; the
						// launched address stays the original relative text, and the working
						// directory set below lets it resolve.
						if (!hyperlinkUri.IsAbsoluteUri)
                        {
                            // Resolve the relative path against the working directory.
                            hyperlinkUri = new Uri(new Uri(workingDirectory), hyperlinkUri);
                        }

                        if (hyperlinkUri.IsAbsoluteUri &&
                            hyperlinkUri.IsFile)
                        {
                            // Is there a portion of the target that is an anchor within the document?
                            if (linkAnchorSep < address.Length - 1)
                                linkAnchor = address.Substring(linkAnchorSep + 1);

                            // Rebuild the address of the file (without the anchor)
                            address = address.Substring(0, linkAnchorSep);
                        }
					}
					catch
					{
					}
				}

				// The anchor travels as a command-line argument to whatever program opens the
				// file, not as part of the path.
				ProcessStartInfo pi = new ProcessStartInfo(address);
				pi.Arguments = linkAnchor ?? string.Empty;
				// A null working directory becomes empty, which makes the process start use the
				// current directory.
				pi.WorkingDirectory = workingDirectory ?? string.Empty;
				
				try
				{
					// Try to open the address itself
					Process.Start(pi);
					// True tells VisitHyperlink to mark the hyperlink as visited.
					return true;
				}
				catch (Exception ex)
				{
					// Launch failures are reported through the prompt with the exception and the
					// address as launched, which for file links no longer has its anchor.
					this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidHyperlinkLaunch, null, ex, address));
					
					return false;
				}
			}

			return false;
		}

		#endregion // VisitHyperlink

		#region Zoom

		private void Zoom(SpreadsheetZoomOperation zoom)
		{
			// Routing the zoom through ExecuteActionWithUndo records it under the Zoom operation,
			// so the sheet manager's zoom change can be undone.
			this.ExecuteActionWithUndo(
				SpreadsheetTransactionOperation.Zoom,
				delegate
				{
					_sheetManager.Zoom(zoom);
				});
		}

		#endregion // Zoom

		#endregion // Private

		#region Internal

		#region WorkbookOwner nested class

		/// <summary>
		/// Receives change notifications from the workbook on the control's behalf and turns them
		/// into undo units, undo transactions and view refreshes.
		/// </summary>
		private class WorkbookOwner : IWorkbookOwner
		{
			#region Member Variables

			/// <summary>
			/// Back-reference to the owning control, assigned once in the constructor and used for
			/// its flags, undo manager and sheet manager.
			/// </summary>
			private XamSpreadsheet _owner;

            #endregion // Member Variables

            #region Constructor
		
			internal WorkbookOwner(XamSpreadsheet owner)
			{
				_owner = owner;
			}

            #endregion // Constructor

            #region Properties

            #region IsUndoEnabled

			public bool IsUndoEnabled
            {
				// Read on every access, so changing the control's undo flag affects the workbook's
				// next change at once.
				get { return _owner.GetFlag(InternalFlags.IsUndoEnabled); }
			}

            #endregion // IsUndoEnabled

            #endregion // Properties

            #region Methods

            #region OnCellValueChange

			public void OnCellValueChange(WorksheetRow row, int columnIndex)
            {
				ExcelSheetPaneManager sheetManager = _owner._sheetManager;
				// Only changes on the worksheet currently shown by the sheet manager need a visual
				// refresh; with no sheet manager nothing is refreshed.
				if(sheetManager != null && sheetManager.Worksheet == row.Worksheet)
				{
					sheetManager.OnCellValueChanged(row.Index, columnIndex);
				}
			}

            #endregion // OnCellValueChange

            #region OnChange

			public void OnChange<TContext, TValue>(TContext context, bool createUndoUnitIfUndoable, TValue oldValue, TValue newValue, ChangeInfo<TContext, TValue> changeInfo) where TContext : IChangeInfoContext
            {
				// An undo unit is recorded only when the caller requests one, the change supports
				// undo and undo is enabled on the control; the unit keeps oldValue so the change
				// can be reverted.
				if (createUndoUnitIfUndoable &&
					changeInfo.IsUndoable &&
					_owner.GetFlag(InternalFlags.IsUndoEnabled))
				{
					WorkbookUndoUnit<TContext, TValue> undoUnit = new WorkbookUndoUnit<TContext, TValue>(context, oldValue, changeInfo);
					_owner._cachedUndoManager.AddChange(undoUnit);
				}

				// The control is told about the change even when no undo unit was recorded.
				_owner.OnWorkbookChange(ref context, changeInfo);
			}

            #endregion // OnChange

            #region OnCustomViewApplied

			public void OnCustomViewApplied(CustomView view)
            {
				// if the view changes the show-formula-bar flag, update the control
				// so the formula bar opens or closes
				DependencyPropertyUtilities.SetCurrentValue(_owner, IsFormulaBarVisibleProperty, view.WindowOptions.ShowFormulaBar ? KnownBoxes.TrueBox : KnownBoxes.FalseBox);
			}

            #endregion // OnCustomViewApplied

            #region OnTransactionalChangeBegin

			public object OnTransactionalChangeBegin(ExcelChangeAction changeType, string name)
            {
				// we only want undo-transactions if undo is enabled and none is already open
				//
				if (_owner.GetFlag(InternalFlags.IsUndoEnabled) && _owner._cachedUndoManager.CurrentTransaction == null)
				{
					// The transaction's description is built from the change type and name for
					// display in undo history.
					WorksheetUndoTransaction transaction = new WorksheetUndoTransaction(SpreadsheetUtilities.GetChangeDescription(changeType, name));
					_owner._cachedUndoManager.StartTransaction(transaction);
					// The returned transaction is the token later handed to
					// OnTransactionalChangeEnd; a nested begin returns null, so only the outermost
					// end commits.
					return transaction;
				}
				return null;
			}

            #endregion // OnTransactionalChangeBegin

            #region OnTransactionalChangeEnd

			public void OnTransactionalChangeEnd(object beginReturnValue)
			{
				// The as-cast makes a null token from a nested or undo-disabled begin commit
				// nothing.
				UndoTransaction trans = beginReturnValue as UndoTransaction;
				if (trans != null)
					trans.Commit();
			}

            #endregion // OnTransactionalChangeEnd

            #region OnWorksheetRemoving

			public void OnWorksheetRemoving(Worksheet worksheet)
			{
				// Undo history tied to the worksheet is cleared as it is removed; with undo
				// disabled there is nothing to clear.
				if (_owner.GetFlag(InternalFlags.IsUndoEnabled))
					_owner.ClearUndoHistory(worksheet);
			}

            #endregion // OnWorksheetRemoving

            #endregion // Methods
        }

		#endregion // WorkbookOwner nested class

		#region SheetEditHelper class

		internal partial class SheetEditHelper
		{
			#region Member Variables

			private XamSpreadsheet _control;
			private Synetors.Controls.Grids.Primitives.CellEditorHost _editorHost;
			private Stack<SpreadsheetCommandType> _executeRequestStack;
			private Stack<SpreadsheetCommandType> _canExecuteRequestStack;

			private bool _isUpdatingSheetCellEditor;
			private bool _isUpdatingFormulaTextBox;

			EditModeWorkbookFont _editModeFont;
			SpreadsheetCellEditorBase _inplaceEditor;
			SpreadsheetCellEditorBase _formulaBarEditor;

			private string _lastFormulaText;
			private int _lastSelectionStart;
			private int _lastSelectionLength;

			#endregion // Member Variables
		} 

		#endregion // SheetEditHelper class

		#endregion // Internal

		#endregion // Methods

		#region ICommandTarget Members

		/// <summary>
		/// Explicit interface implementation, so command sources reach the control's parameter
		/// lookup only through ICommandTarget.
		/// </summary>
		object ICommandTarget.GetParameter(CommandSource source)
		{
			return this.GetCommandParameter(source);
		}

		/// <summary>
		/// Forwards to the control's own SupportsCommand so the interface and the class answer the
		/// same way.
		/// </summary>
		bool ICommandTarget.SupportsCommand(ICommand command)
		{
			return this.SupportsCommand(command);
		}

		#endregion // ICommandTarget Members
	}
}
