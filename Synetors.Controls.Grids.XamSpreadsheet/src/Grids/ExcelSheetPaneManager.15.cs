/*
 * Applies border changes to cell formats and declares the private flag sets the pane manager keeps
 * its state in. SetBorderHelper writes its stored _style and _color onto one or more sides of a
 * format. For a merged region, it compares the region with the selection's bounds to decide which
 * requested flags in _borders reach which edge. It also adds or removes diagonal borders through
 * the format proxy. Most ChangeActions values are built so that they carry the DirtyLayout bit,
 * InternalFlags gives each state its own bit, and ProtectedActionResult lists three outcomes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using Synetors.Collections;
using Synetors.Controls.Grids.Commands;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;
using Synetors.Shared;

namespace Synetors.Controls.Grids
{
	internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, Primitives.ISpreadsheetPaneOwner
	{
		#region SetBorderHelper nested class

		internal partial class SetBorderHelper
		{
			/// <summary>
			/// Adds or removes diagonals on a format proxy. Each helper flag maps to the opposite
			/// document value: _hasDiagonalUp governs DiagonalDown and _hasDiagonalDown governs
			/// DiagonalUp. Whenever the result is None, the diagonal colour is also cleared to null
			/// and the style set to None in the same pass.
			/// </summary>
			public void SetDiagonal(Synetors.Documents.Excel.WorksheetCellFormatProxy data)
			{
				var currentBorder = data.DiagonalBorders;
				// Formats owned by a row or column pass SuppressColumnForNewRowsAndCells to every
				// setter below; all other owners pass None.
				var suppressFlags = (data.Owner is RowColumnBase)
					? CellFormatValueChangedOptions.SuppressColumnForNewRowsAndCells
					: CellFormatValueChangedOptions.None;

				if (_isNoneBorder)
				{
					if (currentBorder != DiagonalBorders.None)
					{
						// Removal with _hasDiagonalUp set works as follows. If both flags are set,
						// or the value is DiagonalDown, everything is cleared. Otherwise, unless
						// the value is Default, it becomes DiagonalUp, so for example All drops
						// its DiagonalDown part.
						if (_hasDiagonalUp)
						{
							if (this._hasDiagonalDown || currentBorder == DiagonalBorders.DiagonalDown)
							{
								data.SetDiagonalBorders(
									DiagonalBorders.None, true, suppressFlags);
								data.SetDiagonalBorderColorInfo(
									null, true, suppressFlags);
								data.SetDiagonalBorderStyle(
									CellBorderLineStyle.None, true, suppressFlags);
							}
							else if (currentBorder != DiagonalBorders.Default)
							{
								data.SetDiagonalBorders(
									DiagonalBorders.DiagonalUp, true, suppressFlags);
							}
						}
						else if (currentBorder == DiagonalBorders.All)
						{
							// Without _hasDiagonalUp, All keeps only DiagonalDown and a lone
							// DiagonalUp is cleared; a lone DiagonalDown or Default is left as it
							// is.
							data.SetDiagonalBorders(
								DiagonalBorders.DiagonalDown, true, suppressFlags);
						}
						else if (currentBorder == DiagonalBorders.DiagonalUp)
						{
							data.SetDiagonalBorders(
								DiagonalBorders.None, true, suppressFlags);
							data.SetDiagonalBorderColorInfo(
								null, true, suppressFlags);
							data.SetDiagonalBorderStyle(
								CellBorderLineStyle.None, true, suppressFlags);
						}
					}
				}
				else
				{
					// Starting from None rather than Default, so the flags below combine with a
					// value that is not Default.
					if (currentBorder == Synetors.Documents.Excel.DiagonalBorders.Default)
						currentBorder = Synetors.Documents.Excel.DiagonalBorders.None;

					// Flags are ORed into the value already there, so an existing diagonal is
					// kept; the single diagonal colour and style are then applied to the cell.
					if (_hasDiagonalUp)
						currentBorder |= Synetors.Documents.Excel.DiagonalBorders.DiagonalDown;

					if (_hasDiagonalDown)
						currentBorder |= Synetors.Documents.Excel.DiagonalBorders.DiagonalUp;

					data.SetDiagonalBorders(currentBorder, true, suppressFlags);
					data.SetDiagonalBorderColorInfo(_color, true, suppressFlags);
					data.SetDiagonalBorderStyle(_style, true, suppressFlags);
				}
			}

			/// <summary>
			/// Fetches the row's per-cell format proxy for the column and runs the same diagonal
			/// logic on it.
			/// </summary>
			public void SetDiagonalOnRowCell(Synetors.Documents.Excel.WorksheetRow row, WorksheetCellFormatData data, short colIndex)
			{
				SetDiagonal(row.GetCellFormatInternal(colIndex));
			}

			/// <summary>
			/// The side setters copy the same _style and _color onto each named side of the format.
			/// They do not check the requested flags, so callers decide which sides apply.
			/// </summary>
			public void SetLeft(Synetors.Documents.Excel.IWorksheetCellFormat format)
			{
				format.LeftBorderStyle = _style;
				format.LeftBorderColorInfo = _color;
			}

			public void SetLeftAndRight(Synetors.Documents.Excel.IWorksheetCellFormat format)
			{
				format.LeftBorderStyle = _style;
				format.LeftBorderColorInfo = _color;
				format.RightBorderStyle = _style;
				format.RightBorderColorInfo = _color;
			}

			/// <summary>
			/// An edge of the merged region that lies on the selection's outer edge uses the outer
			/// flag (TopBorder, BottomBorder, LeftBorder); an edge inside the selection uses
			/// InsideHorizontal or InsideVertical. For example, with selection rows 2 to 10 and
			/// region rows 2 to 4, the top edge needs TopBorder and the bottom edge needs
			/// InsideHorizontal.
			/// </summary>
			public void SetMergedCellBorders(WorksheetMergedCellsRegion mergedCell, WorksheetRegionAddress selectionRange, bool horizontalBorders, bool verticalBorders)
			{
				if (horizontalBorders)
				{
					if (mergedCell.FirstRow == selectionRange.FirstRowIndex)
					{
						if ((_borders & SpreadsheetCellRangeBorders.TopBorder) == SpreadsheetCellRangeBorders.TopBorder)
							this.SetTop(mergedCell.CellFormat);
					}
					else
					{
						if ((_borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
							this.SetTop(mergedCell.CellFormat);
					}

					if (mergedCell.LastRow == selectionRange.LastRowIndex)
					{
						if ((_borders & SpreadsheetCellRangeBorders.BottomBorder) == SpreadsheetCellRangeBorders.BottomBorder)
							this.SetBottom(mergedCell.CellFormat);
					}
					else
					{
						if ((_borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
							this.SetBottom(mergedCell.CellFormat);
					}
				}

				if (verticalBorders)
				{
					if (mergedCell.FirstColumn == selectionRange.FirstColumnIndex)
					{
						if ((_borders & SpreadsheetCellRangeBorders.LeftBorder) == SpreadsheetCellRangeBorders.LeftBorder)
							this.SetLeft(mergedCell.CellFormat);
					}
					else
					{
						if ((_borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
							this.SetLeft(mergedCell.CellFormat);
					}

					// The right edge is written only when the region ends on the selection's last
					// column and RightBorder is requested.
					if (mergedCell.LastColumn == selectionRange.LastColumnIndex)
					{
						if ((_borders & SpreadsheetCellRangeBorders.RightBorder) == SpreadsheetCellRangeBorders.RightBorder)
							this.SetRight(mergedCell.CellFormat);
					}
				}
			}

			public void SetRight(Synetors.Documents.Excel.IWorksheetCellFormat format)
			{
				format.RightBorderStyle = _style;
				format.RightBorderColorInfo = _color;
			}

			public void SetTop(Synetors.Documents.Excel.IWorksheetCellFormat format)
			{
				format.TopBorderStyle = _style;
				format.TopBorderColorInfo = _color;
			}

			public void SetTopAndBottom(Synetors.Documents.Excel.IWorksheetCellFormat format)
			{
				format.TopBorderStyle = _style;
				format.TopBorderColorInfo = _color;
				format.BottomBorderStyle = _style;
				format.BottomBorderColorInfo = _color;
			}
		}

		#endregion // SetBorderHelper nested class

		#region ChangeActions enum

		/// <summary>
		/// Values are bit patterns that share bits. ZoomChanged is 32 + 16 + 1 = 49, so it includes
		/// DirtyPaneSettings and DirtyLayout; RedrawShapes is 512 + 2 + 1 = 515, so it includes
		/// DirtyUsedRange. Testing for a composite needs (value &amp; flag) == flag, because a
		/// plain nonzero test against DirtyUsedRange would also match a value carrying only
		/// DirtyLayout.
		/// </summary>
		[Flags]
		private enum ChangeActions
		{
			None,

			DirtyLayout = 1,
			DirtyUsedRange = 2 + DirtyLayout,
			ClearCellInfos = 4 + DirtyLayout,
			DirtyRangeSizes = 8 + DirtyLayout,
			DirtyPaneSettings = 16 + DirtyLayout,
			ZoomChanged = 32 + DirtyPaneSettings,
			/// <summary>
			/// DirtyActiveCell, HeaderSettings, UpdateCachedProperties and SelectUnlockedCell carry
			/// no DirtyLayout bit.
			/// </summary>
			DirtyActiveCell = 64,

			HeaderSettings = 128,
			StyleChanged = 256 + DirtyLayout, 
			RedrawShapes = 512 + DirtyUsedRange,
			UpdateCachedProperties = 1024,

			SelectUnlockedCell = 2048,
		}

		#endregion // ChangeActions enum

		#region InternalFlags enum

		/// <summary>
		/// Each member is a distinct single bit from 1 up to 1 &lt;&lt; 24, so the members combine
		/// freely within an int.
		/// </summary>
		[Flags]
		private enum InternalFlags
		{
			HasVerticalScrollBar = 1,
			HasHorizontalScrollBar = 1 << 1,
			HasScrollBarChanged = 1 << 2,
			HasPaneSettingsChanged = 1 << 3,
			HasUsedRangeChanged = 1 << 4,
			HasRangeSizesChanged = 1 << 5,
			IsInitializingScrollInfo = 1 << 6,
			HasSingleSelectionWithAllRowsAndColumns = 1 << 7,
			IsVerifyingState = 1 << 8,
			HasSelectionChanged = 1 << 9,
			HasActiveCellChanged = 1 << 10,
			HasFrozenPanes = 1 << 11,
			HasResourceProviderChanged = 1 << 12,
			HadCellValueChanged = 1 << 13,
			IsVerifyPaneInfo = 1 << 14,
			ProcessingPendingChanges = 1 << 15,
			HasPendingChangeNotifications = 1 << 16,
			HasZoomChanged = 1 << 17,
			SkipNextScrollSnapshot = 1 << 18,
			IsSelectionZoom = 1 << 19,
			IsUpdatingExcelScrollOffsets = 1 << 20,
			NeedsExcelSelectionUpdate = 1 << 21,
			HasHeaderPropertiesChanged = 1 << 22,
			RedrawShapes = 1 << 23,
			VerifyActiveCellPane = 1 << 24,

			/// <summary>
			/// Combination of the pane settings, used range, active cell and active cell pane bits.
			/// </summary>
			InitialFlags = HasPaneSettingsChanged | HasUsedRangeChanged | HasActiveCellChanged | VerifyActiveCellPane,
		}

		#endregion // InternalFlags enum

		#region ProtectedActionResult enum

		private enum ProtectedActionResult
		{
			SkipOperation,
			ContinueWithoutValidation,
			ReverifyProtection,
		}

		#endregion // ProtectedActionResult enum	
	}
}
