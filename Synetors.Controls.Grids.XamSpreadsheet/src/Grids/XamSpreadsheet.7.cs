/*
 * Holds the spreadsheet control's command pre-checks, DPI and paste helpers, and the deferred
 * state-verification pass. VerifyStateImpl is the hub: it syncs the tab manager, then
 * VerifySheetManager creates, keeps or drops the pane manager for the selected worksheet. It then
 * works through InternalFlags that other code has set or queued. Each flag is cleared before its
 * work runs, so the work runs once per request. The fields _sheetManager, _tabManager,
 * _editHelper, _previousNameboxSnapshot and the lazily built _sortedSimpleNamedReferences cache
 * are shared state that these methods read and replace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.FormulaUtilities;
using Synetors.Windows;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids
{
	public partial class XamSpreadsheet :
		Control,
		ICommandTarget
	{
		#region Methods

		#region Protected Methods
			
			#region TryExitEditModeBeforeCommand

				/// <summary>
				/// Returns true right away when no cell is being edited. For the listed commands it
				/// commits the open edit through TryExitEditMode(true) and returns that call's
				/// result, so a failed exit comes back as false.
				/// </summary>
				private bool TryExitEditModeBeforeCommand( SpreadsheetCommandType command )
				{
					if ( ! this.IsInEditMode )
						return true;

					switch ( command )
					{
						case SpreadsheetCommandType.ActivatePreviousPane:
						case SpreadsheetCommandType.ActivateNextPane:
						case SpreadsheetCommandType.CellInSelectionRight:
						case SpreadsheetCommandType.CellInSelectionLeft:
						case SpreadsheetCommandType.CellInSelectionAbove:
						case SpreadsheetCommandType.CellInSelectionBelow:
						case SpreadsheetCommandType.CellRight:
						case SpreadsheetCommandType.CellLeft:
						case SpreadsheetCommandType.CellAbove:
						case SpreadsheetCommandType.CellBelow:
						case SpreadsheetCommandType.CellWithDataLeft:
						case SpreadsheetCommandType.CellWithDataRight:
						case SpreadsheetCommandType.CellWithDataAbove:
						case SpreadsheetCommandType.CellWithDataBelow:
						case SpreadsheetCommandType.EdgeCellWithDataLeft:
						case SpreadsheetCommandType.EdgeCellWithDataRight:
						case SpreadsheetCommandType.EdgeCellWithDataAbove:
						case SpreadsheetCommandType.EdgeCellWithDataBelow:
						case SpreadsheetCommandType.CellPageBelow:
						case SpreadsheetCommandType.CellPageAbove:
						case SpreadsheetCommandType.CellPageRight:
						case SpreadsheetCommandType.CellPageLeft:
						case SpreadsheetCommandType.FirstCellInRow:
						case SpreadsheetCommandType.FirstCellInView:
						case SpreadsheetCommandType.FirstCellInWorksheet:
						case SpreadsheetCommandType.FirstScrollableCellInRow:
						case SpreadsheetCommandType.FirstScrollableCellInWorksheet:
						case SpreadsheetCommandType.LastCellInView:
						case SpreadsheetCommandType.LastUsedCell:
						case SpreadsheetCommandType.LastUsedCellInRow:
						case SpreadsheetCommandType.SelectCurrentRegion:
						case SpreadsheetCommandType.SelectCellRight:
						case SpreadsheetCommandType.SelectCellLeft:
						case SpreadsheetCommandType.SelectCellAbove:
						case SpreadsheetCommandType.SelectCellBelow:
						case SpreadsheetCommandType.SelectCellWithDataLeft:
						case SpreadsheetCommandType.SelectCellWithDataRight:
						case SpreadsheetCommandType.SelectCellWithDataAbove:
						case SpreadsheetCommandType.SelectCellWithDataBelow:
						case SpreadsheetCommandType.SelectEdgeCellWithDataLeft:
						case SpreadsheetCommandType.SelectEdgeCellWithDataRight:
						case SpreadsheetCommandType.SelectEdgeCellWithDataAbove:
						case SpreadsheetCommandType.SelectEdgeCellWithDataBelow:
						case SpreadsheetCommandType.SelectCellPageBelow:
						case SpreadsheetCommandType.SelectCellPageAbove:
						case SpreadsheetCommandType.SelectCellPageRight:
						case SpreadsheetCommandType.SelectCellPageLeft:
						case SpreadsheetCommandType.SelectFirstCellInRow:
						case SpreadsheetCommandType.SelectFirstCellInView:
						case SpreadsheetCommandType.SelectFirstCellInWorksheet:
						case SpreadsheetCommandType.SelectFirstScrollableCellInRow:
						case SpreadsheetCommandType.SelectFirstScrollableCellInWorksheet:
						case SpreadsheetCommandType.SelectLastCellInView:
						case SpreadsheetCommandType.SelectLastUsedCell:
						case SpreadsheetCommandType.SelectLastUsedCellInRow:
						case SpreadsheetCommandType.SelectRows:
						case SpreadsheetCommandType.SelectColumns:
						case SpreadsheetCommandType.SelectAllCells:
						case SpreadsheetCommandType.FirstCellInViewWithinSelection:
						case SpreadsheetCommandType.LastCellInViewWithinSelection:
						// ClearContents, undo/redo and worksheet switching are grouped with
						// navigation here, so the open edit is committed before any of them runs.
						case SpreadsheetCommandType.ClearContents:
						case SpreadsheetCommandType.SelectCurrentArray:
						case SpreadsheetCommandType.CellInNextSelectionRange:
						case SpreadsheetCommandType.CellInPreviousSelectionRange:
						case SpreadsheetCommandType.SelectVisibleCellsOnly:
						case SpreadsheetCommandType.SelectActiveCellOnly:
						case SpreadsheetCommandType.Redo:
						case SpreadsheetCommandType.Undo:
						case SpreadsheetCommandType.EnterKeyNavigation:
						case SpreadsheetCommandType.ShiftEnterKeyNavigation:
						case SpreadsheetCommandType.ActivateNextWorksheet:
						case SpreadsheetCommandType.ActivatePreviousWorksheet:
						case SpreadsheetCommandType.ActivateAndSelectNextWorksheet:
						case SpreadsheetCommandType.ActivateAndSelectPreviousWorksheet:
						case SpreadsheetCommandType.ActivatePreviousOutOfViewWorksheet:
						case SpreadsheetCommandType.ActivateNextOutOfViewWorksheet:
							return this.TryExitEditMode( true );

						// Every other command runs with the cell editor still open.
						default:
							return true;
					} 
				}
			#endregion // TryExitEditModeBeforeCommand

			#region UpdateDpiFactor
			/// <summary>
			/// Updates the pixel to logical pixel factor based on the display matrix.
			/// </summary>
			internal void UpdateDpiFactor( )
			{
				var deviceMatrix = Synetors.Windows.Utilities.GetDeviceMatrix( true, this );
				// The factor is the reciprocal of the horizontal scale. For example, an M11 of 1.5
				// gives a factor of about 0.667.
				double scalingFactor = 1.0 / deviceMatrix.M11;
				_pixelConverter.LogicalToDevicePixelFactor = scalingFactor;
			}
			#endregion // UpdateDpiFactor

			#region ValidatePasteTarget
			private bool ValidatePasteTarget( IList<Worksheet> targetWorksheets, IList<WorksheetRegionAddress> targetRanges, bool canPromptForPassword )
			{
				// With no sheet manager (no workbook or no worksheets) the paste is reported as
				// allowed; otherwise the manager decides and may prompt for a password.
				return null == _sheetManager || _sheetManager.VerifyCanPaste( targetWorksheets, targetRanges, canPromptForPassword );
			}
			#endregion // ValidatePasteTarget

		#endregion // Protected Methods

		#region Private Methods

            #region VerifyCanUndoRedo
            /// <summary>
            /// Runs only when NeedsCanUndoRedoVerification is set, and clears it first. A null
            /// UndoManager counts as neither undo nor redo. NotifyCanExecuteChanged is raised only
            /// when either cached value actually changes, and VerifyStateImpl consumes it later in
            /// the same pass.
            /// </summary>
            private void VerifyCanUndoRedo( )
			{
				if ( this.GetFlag( InternalFlags.NeedsCanUndoRedoVerification ) )
				{
					var undoManager = this.UndoManager;

					this.SetFlag( InternalFlags.NeedsCanUndoRedoVerification, false );

					bool canUndo = null != undoManager && undoManager.CanUndo;
					bool canRedo = null != undoManager && undoManager.CanRedo;

					if ( canUndo != this.GetFlag( InternalFlags.CanUndo ) || canRedo != this.GetFlag( InternalFlags.CanRedo ) )
					{
						this.SetFlag( InternalFlags.CanRedo, canRedo );
						this.SetFlag( InternalFlags.CanUndo, canUndo );

						this.SetFlag( InternalFlags.NotifyCanExecuteChanged, true );
					}
				}
			}
			#endregion // VerifyCanUndoRedo

            #region VerifyFormulaBarEnabled
            private void VerifyFormulaBarEnabled( )
            {
                if (null != _formulaBar)
                {
                    // The formula bar is enabled only while a sheet manager exists.
                    _formulaBar.IsEnabled = _sheetManager != null;
                }
            }
            #endregion //VerifyFormulaBarEnabled

			#region VerifySheetManager
			/// <summary>
			/// Picks the worksheet to show: the workbook's selected worksheet, else the first one.
			/// The result is null when there is no workbook or it has no worksheets. An existing
			/// manager is kept if it already manages that worksheet; otherwise a new one is built.
			/// </summary>
			private void VerifySheetManager( )
			{
				ExcelSheetPaneManager sheetManager = _sheetManager, oldSheetManager = _sheetManager;
				Workbook workbook = this.Workbook;
				if ( null == workbook || workbook.Worksheets.Count == 0 )
					sheetManager = null;
				else {

					// This is the worksheet that the sheet manager should be managing.
					Worksheet ws = workbook.WindowOptions.SelectedWorksheet ?? workbook.Worksheets.First( );

					if ( null == sheetManager || sheetManager.Worksheet != ws )
					{
						// IsInEditMode is copied at creation time, not tracked afterward.
						// GetCellText reads from the worksheet captured in ws and returns null for
						// a row that has not been created.
						SpreadsheetOwnerState ownerState = new SpreadsheetOwnerState
						{
							IsInEditMode = this.IsInEditMode,
							VisitHyperlinkAction = this.VisitHyperlink,
							PasswordNeededAction = this.OnPasswordNeeded,
							GetCellText = ( SpreadsheetCell c ) =>
							{
								WorksheetRow row = ws.Rows.GetIfCreated( c.Row );
								return null != row ? row.GetCellText( c.Column, TextFormatMode.IgnoreCellWidth ) : null;
							},
						};

						// The manager receives a factory for XamSpreadsheetSelection objects and
						// an exit-edit callback that always commits (true). It also shares this
						// control's _tabManager.
						sheetManager = new ExcelSheetPaneManager( ws,
							p => new XamSpreadsheetSelection( this, p ),
							p => this.TryExitEditMode( true ),
							this.OnUserPrompt, 
							_tabManager, ownerState );
					}
				}

				// The old manager is released and disposed only when the reference actually
				// changes, so a reused manager stays alive.
				if ( _sheetManager != sheetManager )
				{
                    if (null != _sheetManager )
                    {
                        _sheetManager.ReleaseResources();
                        _sheetManager.Dispose(); 
                    }

                    // When switching worksheets, clear the snapshot for the previously shown worksheet.
                    _previousNameboxSnapshot = null;
				}

				// Stores the chosen manager in _sheetManager through the listener helper, passing
				// _listener.
				PropertyChangeListenerList.ManageListenerHelper( ref _sheetManager, sheetManager, _listener, false );

				if ( null != _sheetManager )
				{
					_sheetManager.ResourceProvider = this.ResourceProviderResolved;
					// A name-box snapshot whose Worksheet has become null is discarded.
					if (null != _previousNameboxSnapshot && null == _previousNameboxSnapshot.Worksheet)
					{
						_previousNameboxSnapshot = null;
					}
				}

				if ( null != _rootPanel )
					_rootPanel.SheetPaneManager = sheetManager;

				bool shouldHaveRoot = null != _sheetManager;
				// With no manager the pane collection is pointed at an empty array, which removes
				// every pane. ActivePane is then set to follow the manager.
				_panes.SetSourceCollection( shouldHaveRoot ? _sheetManager.Panes : new SpreadsheetPane[ 0 ] );
				this.ActivePane = _sheetManager != null ? _sheetManager.ActivePane : null;

				// oldSheetManager was captured on entry, so the dependent refreshes are queued
				// only when the manager was really replaced or removed.
				if ( oldSheetManager != _sheetManager )
				{
					this.QueueInvalidation( InternalFlags.NotifyCanExecuteChanged | InternalFlags.NeedsNameBoxValueVerification | InternalFlags.NeedsZoomLevelInitialization | InternalFlags.NeedsShowHeadersInitialization | InternalFlags.NeedsShowGridlinesInitialization |
						InternalFlags.UpdateCellEditorHost | InternalFlags.ActiveCellValue );

					this.VerifyFormulaBarEnabled( );
				}
			}
			#endregion // VerifySheetManager

			#region VerifySimpleReferencesList
			/// <summary>
			/// Lazy cache: it is built only while the field is null. Without a workbook it stays an
			/// empty, non-null list. Only named references with a SingleTargetFormula, no relative
			/// references, and exactly one address against the selected worksheet are kept. The
			/// list is then sorted with SimpleNamedReference's own ordering.
			/// </summary>
			private void VerifySimpleReferencesList( )
			{
				if ( _sortedSimpleNamedReferences == null )
				{
					_sortedSimpleNamedReferences = new List<SimpleNamedReference>( );

					Workbook activeWorkbook = this.Workbook;
					if ( activeWorkbook != null )
					{
						Worksheet activeWorksheet = activeWorkbook.WindowOptions.SelectedWorksheet;
						foreach ( NamedReference reference in activeWorkbook.NamedReferences )
						{
							SingleTargetFormula singleTargetFormula = reference.FormulaInternal as SingleTargetFormula;
							if ( singleTargetFormula != null )
								if ( singleTargetFormula.DoesHaveRelativeReferences() == false )
								{
									WorksheetRegionAddress[] addresses = reference.GetAddresses( false, activeWorksheet );
									if ( addresses != null && addresses.Length == 1)
									{
										_sortedSimpleNamedReferences.Add( new SimpleNamedReference( reference, addresses[ 0 ] ) );
									}
								}
						}
						_sortedSimpleNamedReferences.Sort( );
					}
				}
			}
			#endregion // VerifySimpleReferencesList

            #region VerifyState

			/// <summary>
			/// Order matters. Tabs are verified before the sheet manager, the manager is verified
			/// before measure, then the active pane, then undo/redo. After that come the
			/// flag-driven updates. Because VerifyCanUndoRedo runs first, its
			/// NotifyCanExecuteChanged request is handled later in this same call.
			/// </summary>
			private void VerifyStateImpl( )
            {
				// This pass does the pending work now, so any scheduled deferred run is cancelled.
				_deferredValidationOperation.CancelPendingOperation( );

				// Guard so that the state is only verified once per cycle.
				bool wasVerifyingState = this.GetFlag( InternalFlags.IsVerifyingState );

				try
				{
					// The previous value is restored in finally rather than set to false, so a
					// nested call leaves an outer pass still marked as verifying.
					this.SetFlag( InternalFlags.IsVerifyingState, true );

					_tabManager.VerifyState();

					this.VerifySheetManager( );

					if ( null != _sheetManager )
						_sheetManager.VerifyBeforeMeasure( );

					if ( _sheetManager != null )
						_sheetManager.VerifyActivePane( false );

					this.VerifyCanUndoRedo( );

					// A changed active tab is pushed into ActiveWorksheet; with no active tab the
					// property becomes null.
					if ( this.GetFlag( InternalFlags.ActiveTabChanged ) )
					{
						SpreadsheetTabInfo selectedTab = _tabManager.ActiveTab;
						DependencyPropertyUtilities.SetCurrentValue(this, XamSpreadsheet.ActiveWorksheetProperty, selectedTab != null ? selectedTab.Worksheet : null);
						this.SetFlag( InternalFlags.ActiveTabChanged, false );
					}

					if ( this.GetFlag( InternalFlags.SelectedTabsChanged ) )
					{
						DependencyPropertyUtilities.SetCurrentValue(this, XamSpreadsheet.SelectedWorksheetsProperty, _tabManager.SelectedTabs.Select(t => t.Worksheet).ToArray());
						this.SetFlag( InternalFlags.SelectedTabsChanged, false );
					}

					// Each initialization flag is cleared first. The matching IsInitializing flag
					// is passed along so the value is copied from the sheet manager's worksheet
					// display options.
					if ( this.GetFlag( InternalFlags.NeedsZoomLevelInitialization ) )
					{
						this.SetFlag( InternalFlags.NeedsZoomLevelInitialization, false );

						this.InitializeFromSheetManager( InternalFlags.IsInitializingZoomLevel,
							XamSpreadsheet.ZoomLevelProperty,
							ws => ws.DisplayOptions.MagnificationInNormalView );
					}

					if ( this.GetFlag( InternalFlags.NeedsShowGridlinesInitialization ) )
					{
						this.SetFlag( InternalFlags.NeedsShowGridlinesInitialization, false );

						this.InitializeFromSheetManager( InternalFlags.IsInitializingShowGridlines,
							XamSpreadsheet.AreGridlinesVisibleProperty,
							ws => ws.DisplayOptions.ShowGridlines );
					}

					if ( this.GetFlag( InternalFlags.NeedsShowHeadersInitialization ) )
					{
						this.SetFlag( InternalFlags.NeedsShowHeadersInitialization, false );

						this.InitializeFromSheetManager( InternalFlags.IsInitializingShowHeaders,
							XamSpreadsheet.AreHeadersVisibleProperty,
							ws => ws.DisplayOptions.ShowRowAndColumnHeaders );
					}

					// The can-execute broadcast waits while a mouse operation holds capture. The
					// flag stays set, so a later pass sends it.
					if ( this.GetFlag( InternalFlags.NotifyCanExecuteChanged ) && null == this.MouseOperationWithCapture )
					{
						this.SetFlag( InternalFlags.NotifyCanExecuteChanged, false );

						CommandSourceManager.NotifyCanExecuteChanged( typeof( SpreadsheetCommand ) );
					}

					if ( this.GetFlag( InternalFlags.NeedsFormatChangeNotification ) )
					{
						this.SetFlag( InternalFlags.NeedsFormatChangeNotification, false );
						_activeSelectionCellFormat.SendChangeNotification();
						_editHelper.SendEditFontChangeNotifications( );
					}

					if (this.GetFlag(InternalFlags.NeedsFormulaBarValueVerification) )
					{
						this.SetFlag(InternalFlags.NeedsFormulaBarValueVerification, false);
						_editHelper.UpdateFormulaText( );
					}

					// Use named references to get the name of a range.
					if ( this.GetFlag( InternalFlags.NeedsNameBoxValueVerification ) )
					{
						this.SetFlag( InternalFlags.NeedsNameBoxValueVerification, false );

						// The name box prefers, in order: a table whose data area exactly equals
						// the single selected range, then a simple named reference with the same
						// region, then the cell reference of the range's upper-left cell. Multiple
						// ranges skip straight to the cell reference.
						SpreadsheetSelection selection = this.ActiveSelection;
						string name = null;

						if ( selection != null )
						{
							Workbook workbook = this.Workbook;
							Worksheet worksheet = workbook.WindowOptions.SelectedWorksheet;

							if ( selection.CellRanges.Count == 1 )
							{
								WorksheetRegionAddress address = SpreadsheetUtilities.ToWorksheetRegionAddress( selection.CellRanges[ 0 ] );

								if ( worksheet != null && worksheet.Tables.Count > 0 )
								{
									foreach ( WorksheetTable table in worksheet.Tables )
									{
										// Containment is checked first. The name is taken only
										// when the range equals the data area exactly; a range
										// that only partly covers the table falls through.
										if ( table.WholeTableAddress.Contains( address ) )
										{
											if ( address == table.DataAreaRegion.Address )
											{
												name = table.Name;
												break;
											}
										}
									}
								}

								if ( name == null && workbook.HasNamedReferences )
								{
									// The cached list is built on first use and reused for later
									// selections.
									this.VerifySimpleReferencesList();
									foreach ( var item in _sortedSimpleNamedReferences )
									{
										if ( address == item.Region )
										{
											name = item.Reference.Name;
											break;
										}
									}
								}
							}

							if ( name == null )
							{
								// The reference text follows the workbook's reference mode, and
								// the R1C1 flag is passed for both row and column arguments.
								CellReferenceMode refMode = workbook.CellReferenceMode;
								bool useR1C1Mode = refMode == CellReferenceMode.R1C1;

								// Use the upper left cell of the active cell range rather than the active cell.
								SpreadsheetCell cell = selection.ActiveCellAsRange.UpperLeft;

								string value = CellAddress.GetCellReferenceString(
									cell.Row,
									cell.Column,
									workbook.CurrentFormat,
									useR1C1Mode,
									useR1C1Mode,
									-1,
									(short)-1,
									false,
									refMode );

								Debug.Assert( value != null, "value should never be null" );
								name = value;
							}
						}

						// With no selection the name box is set to null. The named-reference list
						// is marked dirty so it is refreshed.
						this.NameBoxValue = name;
						_namedReferenceList.Dirty( );
					}

					if ( this.GetFlag( InternalFlags.UpdateCellEditorHost ) )
					{
						this.SetFlag( InternalFlags.UpdateCellEditorHost, false );
						// Re-initializes the edit helper after a change of sheet manager or editor
						// host.
						_editHelper.Initialize( );
					}

					// Update the underlying worksheet either synchronously or in the background.
					this.ProcessPendingActiveCellValueChange( this.UpdateEditorValueMode == SpreadsheetActiveCellUpdateMode.Synchronous );

				}
				finally
				{
					this.SetFlag( InternalFlags.IsVerifyingState, wasVerifyingState );
				}

				// These steps run after the finally block, outside the IsVerifyingState guard.
				// IsRenamingWorksheet is true only while a tab is in edit.
				if ( this.GetFlag( InternalFlags.VerifyIsRenamingWorksheet ) )
				{
					this.SetFlag( InternalFlags.VerifyIsRenamingWorksheet, false );

					this.IsRenamingWorksheet = null != this.TabInEdit;
				}

				if ( this.GetFlag( InternalFlags.NeedsWorkbookDirtiedNotification ) )
				{
					this.SetFlag( InternalFlags.NeedsWorkbookDirtiedNotification, false );
					// The workbook-dirtied event is raised here, after the state above has been
					// brought up to date.
					this.RaiseWorkbookDirtied( );
				}

				// FocusSpreadsheet is called only when the control element itself holds keyboard
				// focus.
				if ( PresentationUtilities.GetElementWithKeyboardFocus( ) == this )
					FocusSpreadsheet( this );
            }
            #endregion // VerifyState

		#endregion // Private Methods

		#endregion // Methods
	}
}
