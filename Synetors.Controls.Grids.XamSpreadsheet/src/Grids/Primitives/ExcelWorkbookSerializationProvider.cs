/*
 * Pastes cells from a source workbook into the selected ranges of a target workbook, copying
 * values, formulas, formats, fonts, styles, merged regions, hyperlinks, column widths and row
 * heights as the load context's categories ask. LoadFromWorkbook checks the source and target
 * selections and maps each target cell back to a source cell through a CellRegionMapBase. It then
 * clears blocking values and walks target sheets, rows and columns in that order. When whole rows
 * are copied, TargetColumnIndexHelper merges several ascending column sources into runs, so only
 * columns that can change are visited. Font and style lookups are cached in dictionaries shared by
 * all target sheets, so each source font or style is mapped once per load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents.Excel;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Documents;
using System.Collections;


namespace Synetors.Controls.Grids.Primitives {
	#region ExcelWorkbookSerializationProvider Class

	/// <summary>
	///  Represents a base class for serializing data to Excel formats.
	/// </summary>
	internal abstract class ExcelWorkbookSerializationProvider : WorkbookSerializationProviderBase {
		#region Members

		#region SourceRowColumnIndexEnumerator 

		/// <summary>
		/// Yields, for one source row, the target column index of every source cell that holds
		/// data. It walks each source column range of the map in turn and starts over for each
		/// repeat. The index is targetStartOffset + repeat × SourceWidth + the width of the ranges
		/// already passed + the offset inside the current range. With ranges [2..3] and [6..6]
		/// (SourceWidth 3), start 10 and a cell in column 6 on repeat 1, it is 10 + 3 + 2 + 0 = 15.
		/// Current is meaningful only after MoveNext has returned true.
		/// </summary>
		private class SourceRowColumnIndexEnumerator : IEnumerator<Int32> {
			readonly WorksheetRow _sourceRow;
			readonly CellRegionMapBase _sourceRegionMap;
			readonly Int32 _repeatCount;

			/// <summary>
			/// Counts finished passes over all ranges; MoveNext stops once it reaches _repeatCount,
			/// so a repeat count of zero yields nothing.
			/// </summary>
			Int32 _indexOfRepeat;
			Int32 _sourceColumnRangeIndex;
			IEnumerator<CellDataContext> _cellEnumerator;
			Int32 _currentIndex;
			/// <summary>
			/// Summed width of the column ranges already passed in the current repeat, which packs
			/// the separate source ranges side by side in the target.
			/// </summary>
			Int32 _sourceOffset;
			Int32 _targetStartOffset;

			internal SourceRowColumnIndexEnumerator(WorksheetRow sourceRow, CellRegionMapBase sourceRegionMap, Int32 targetStartOffset, Int32 repeatCount) {
				this._sourceRow = sourceRow;
				this._sourceRegionMap = sourceRegionMap;
				this._repeatCount = repeatCount;
				this._targetStartOffset = targetStartOffset;

				// Reset opens the cell enumerator on the first source column range, so the map
				// must have at least one column range.
				this.Reset();
			}

			public Int32 Current { get { return this._currentIndex; } }

			public void Dispose() {
				this._cellEnumerator = null;
			}

			Object System.Collections.IEnumerator.Current { get { return this.Current; } }

			public Boolean MoveNext() {
				if (this._indexOfRepeat < this._repeatCount) {
					if (this._cellEnumerator.MoveNext()) {
						this._currentIndex = this._targetStartOffset + (this._indexOfRepeat * this._sourceRegionMap.SourceWidth) + this._sourceOffset + (this._cellEnumerator.Current.ColumnIndex - this._sourceRegionMap.SourceColumns[_sourceColumnRangeIndex].Start);
						return true;
					}
					else {
						// The current range is exhausted, so its width is added to the offset and
						// the next range is taken. After the last range, the offset and range
						// index go back to zero and the next repeat begins.
						this._sourceOffset += this._sourceRegionMap.SourceColumns[this._sourceColumnRangeIndex].End - this._sourceRegionMap.SourceColumns[_sourceColumnRangeIndex].Start + 1;
						this._sourceColumnRangeIndex++;
						if (this._sourceColumnRangeIndex >= this._sourceRegionMap.SourceColumns.Length) {
							this._sourceOffset = 0;
							this._sourceColumnRangeIndex = 0;
							this._indexOfRepeat++;
						}
						// The enumerator is reopened even when the last repeat has ended; the
						// guard at the top then returns false on the recursive call.
						this.InitCellEnumerator();
						// Recurses until a range with data is found or all repeats are done, so
						// each empty range costs one stack frame.
						return this.MoveNext();
					}
				}
				return false;
			}

			private void InitCellEnumerator() {
				this._cellEnumerator = this._sourceRow.GetCellsWithData(this._sourceRegionMap.SourceColumns[_sourceColumnRangeIndex].Start, _sourceRegionMap.SourceColumns[_sourceColumnRangeIndex].End).GetEnumerator();
			}

			public void Reset() {
				this._indexOfRepeat = 0;
				this._sourceColumnRangeIndex = 0;
				this.InitCellEnumerator();
			}
		}

		#endregion  // SourceRowColumnIndexEnumerator

		#region RepeatingColumnBlockEnumerator 

		/// <summary>
		/// Yields the column blocks of a worksheet whose cell format differs from the workbook's
		/// default format, as column ranges shifted by repeat × Columns.MaxCount for each of
		/// repeatCount passes. With MaxCount 100 and repeatCount 2, a block [4..6] comes out as
		/// [4..6] and then [104..106].
		/// </summary>
		private class RepeatingColumnBlockEnumerator : IEnumerator<Range<Int32>> {
			readonly List<WorksheetColumnBlock> _blocks;	
			readonly Int32 _repeatCount;
			readonly Int32 _sourceWidth;
			IEnumerator<WorksheetColumnBlock> _enumerator;
			Int32 _indexOfRepeat;

			internal RepeatingColumnBlockEnumerator(Worksheet worksheet, Int32 repeatCount) {
				this._blocks = worksheet.ColumnBlocks;
				this._repeatCount = repeatCount;
				this._sourceWidth = worksheet.Columns.MaxCount;
				this.Reset();
			}

			/// <summary>
			/// Valid only after MoveNext has returned true; the offset uses the repeat in progress.
			/// </summary>
			public Range<Int32> Current { get {
				Int32 offset = this._indexOfRepeat * this._sourceWidth;
				return new Range<Int32>(this._enumerator.Current.FirstColumnIndex + offset, this._enumerator.Current.LastColumnIndex + offset);
			} }

			public void Dispose() { }

			Object System.Collections.IEnumerator.Current { get { return this.Current; } }

			/// <summary>
			/// When the filtered blocks run out, the repeat counter goes up and a fresh filtered
			/// enumerator is built for the next pass. After the last pass it returns false without
			/// building one.
			/// </summary>
			public Boolean MoveNext() {
				if (this._indexOfRepeat < this._repeatCount) {
					if (this._enumerator.MoveNext()) return true;
					this._indexOfRepeat++;
					if (this._indexOfRepeat < this._repeatCount) {
						this._enumerator = this._blocks.Where(b => !b.CellFormat.EqualsInternal(b.CellFormat.Workbook.CellFormats.DefaultElement)).GetEnumerator();
						return this.MoveNext();
					}
				}

				return false;
			}

			public void Reset() {
				this._indexOfRepeat = 0;
				this._enumerator = this._blocks.Where(b => !b.CellFormat.EqualsInternal(b.CellFormat.Workbook.CellFormats.DefaultElement)).GetEnumerator();
			}
		}

		#endregion  // RepeatingColumnBlockEnumerator

		#region RepeatingBlockEnumerator 

		/// <summary>
		/// Same repeating walk as RepeatingColumnBlockEnumerator, but over a given list of ranges
		/// with a caller-supplied width. The list is enumerated again on each pass, so it must not
		/// be changed while this enumerator is in use.
		/// </summary>
		private class RepeatingBlockEnumerator : IEnumerator<Range<Int32>> {
			readonly List<Range<Int32>> _blocks;	
			readonly Int32 _repeatCount;
			readonly Int32 _sourceWidth;
			IEnumerator<Range<Int32>> _enumerator;
			Int32 _indexOfRepeat;

			internal RepeatingBlockEnumerator(List<Range<Int32>> blocks, Int32 sourceWidth, Int32 repeatCount) {
				this._blocks = blocks;
				this._repeatCount = repeatCount;
				this._sourceWidth = sourceWidth;
				this.Reset();
			}

			public Range<int> Current { get {
				Int32 offset = this._indexOfRepeat * this._sourceWidth;
				return new Range<Int32>(this._enumerator.Current.Start + offset, this._enumerator.Current.End + offset);
			} }

			public void Dispose() { }

			Object System.Collections.IEnumerator.Current { get { return this.Current; } }

			public bool MoveNext() {
				if (this._indexOfRepeat < this._repeatCount) {
					if (this._enumerator.MoveNext()) return true;
					this._indexOfRepeat++;
					if (this._indexOfRepeat < this._repeatCount) {
						this._enumerator = this._blocks.GetEnumerator();
						return this.MoveNext();
					}
				}

				return false;
			}

			public void Reset() {
				this._indexOfRepeat = 0;
				this._enumerator = this._blocks.GetEnumerator();
			}
		}

		#endregion  // RepeatingBlockEnumerator

		#region TargetColumnIndexHelper 

		/// <summary>
		/// Decides which target columns of one target row must be visited when whole rows are
		/// pasted. Indexes come from up to five sources: source cells with data (mapped to target),
		/// target cells with data, formatted column blocks of the target and of the source sheet,
		/// and source table spans. They are merged into one ascending sequence and then grouped
		/// into contiguous ranges.
		/// </summary>
		private class TargetColumnIndexHelper {
			readonly SpreadsheetCellRange _targetRange;
			readonly CellRegionMapBase _sourceRegionMap;
			readonly Range<Int32>[] _targetRangeBlock;
			readonly Boolean _considerColumnBlockFormatting;
			readonly Boolean _considerSourceTableFormatting;

			internal TargetColumnIndexHelper(SpreadsheetCellRange targetRange, CellRegionMapBase sourceRegionMap, Boolean considerColumnBlockFormatting, Boolean considerSourceTableFormatting) {
				this._targetRange = targetRange;
				this._sourceRegionMap = sourceRegionMap;
				this._considerColumnBlockFormatting = considerColumnBlockFormatting;
				this._considerSourceTableFormatting = considerSourceTableFormatting;
				// The whole target span as a single range, returned by GetAllColumnsInRange when
				// every column of the range is visited.
				this._targetRangeBlock = new Range<Int32>[] { new Range<Int32>(targetRange.FirstColumn, targetRange.LastColumn) };
			}

			/// <summary>
			/// Returns the column spans of the source sheet's tables whose rows include this source
			/// row, sorted by first column so the merge can treat them as an ascending sequence.
			/// The list is empty when no table covers the row.
			/// </summary>
			internal List<Range<Int32>> CreateSourceTableBlocks(WorksheetRow sourceRow) {
				WorksheetTableCollection tables = sourceRow.Worksheet.Tables;
				List<Range<Int32>> blocks = new List<Range<Int32>>();
				Int32 index = sourceRow.Index;
				for (Int32 i = 0; i < tables.Count; i++) {
					WorksheetRegionAddress address = tables[i].WholeTableAddress;
					if (address.FirstRowIndex <= index && address.LastRowIndex >= index) {
						blocks.Add(new Range<Int32>(address.FirstColumnIndex, address.LastColumnIndex));
					}
				}
				if (blocks.Count > 1) blocks.Sort(Range<Int32>.StartComparer);
				return blocks;
			}

			internal IList<Range<Int32>> GetAllColumnsInRange() {
				return this._targetRangeBlock;
			}

			/// <summary>
			/// Collapses the ascending indexes into runs of consecutive columns: 3, 4, 5, 9 becomes
			/// [3..5] and [9..9]. Yields nothing when no index is produced.
			/// </summary>
			internal IEnumerable<Range<Int32>> GetTargetColumnsForSelectedRow(WorksheetRow sourceRow, WorksheetRow targetRow) {
				Int32? start = null;
				Int32 end = 0;
				foreach (Int32 index in this.GetTargetColumnsForSelectedRowImpl(sourceRow, targetRow)) {
					if (start == null) {
						start = end = index;
					}
					else if (index == end + 1) {
						end = index;
					}
					else {
						yield return new Range<Int32>(start.Value, end);
						start = end = index;
					}
				}
				if (start != null) yield return new Range<Int32>(start.Value, end);
			}

			/// <summary>
			/// Performs a k-way merge: current is the last index yielded and next is the smallest
			/// candidate above it. Each source is advanced past indexes not above current, then the
			/// smallest remaining head wins. Indexes not above current are dropped, so every source
			/// must come in ascending order.
			/// </summary>
			private IEnumerable<Int32> GetTargetColumnsForSelectedRowImpl(WorksheetRow sourceRow, WorksheetRow targetRow) {
				Int32 current = -1;

				SpreadsheetCellRange targetRange = this._targetRange;
				// Integer division: a 7-column target over a 3-column source gives 2 full repeats,
				// and the leftover column gets no source-cell indexes.
				Int32 sourceRepeatCount = targetRange.Width / this._sourceRegionMap.SourceWidth;

				var sourceCellEnumerator = new SourceRowColumnIndexEnumerator(sourceRow, this._sourceRegionMap, targetRange.FirstColumn, sourceRepeatCount);
				// Each enumerator is primed with MoveNext and set to null once empty, so null
				// means that source is used up.
				if (!sourceCellEnumerator.MoveNext()) sourceCellEnumerator = null;
				var targetCellEnumerator = targetRow.GetCellsWithData(targetRange.FirstColumn, targetRange.LastColumn).GetEnumerator();
				if (!targetCellEnumerator.MoveNext()) targetCellEnumerator = null;

				IEnumerator<Range<Int32>> targetColumnsEnumerator = null;
				IEnumerator<Range<Int32>> sourceColumnsEnumerator = null;
				// The target sheet's formatted blocks are read once, while the source sheet's
				// blocks repeat like the source cells.
				if (this._considerColumnBlockFormatting) {
					targetColumnsEnumerator = new RepeatingColumnBlockEnumerator(targetRow.Worksheet, 1);
					if (!targetColumnsEnumerator.MoveNext()) targetColumnsEnumerator = null;
					sourceColumnsEnumerator = new RepeatingColumnBlockEnumerator(sourceRow.Worksheet, sourceRepeatCount);
					if (!sourceColumnsEnumerator.MoveNext()) sourceColumnsEnumerator = null;
				}

				IEnumerator<Range<Int32>> sourceTableEnumerator = null;
				if (this._considerSourceTableFormatting) {
					// RepeatingBlockEnumerator shifts each table span by repeat × the map's
					// SourceWidth.
					sourceTableEnumerator = new RepeatingBlockEnumerator(this.CreateSourceTableBlocks(sourceRow), this._sourceRegionMap.SourceWidth, sourceRepeatCount);
					if (!sourceTableEnumerator.MoveNext()) sourceTableEnumerator = null;
				}

				while (true) {
					// Int32.MaxValue means no candidate yet; it stays there only when every source
					// is used up, which ends the loop.
					Int32 next = Int32.MaxValue;

					while (sourceCellEnumerator != null) {
						if (sourceCellEnumerator.Current > current) {
							next = sourceCellEnumerator.Current;
							break;
						}
						if (!sourceCellEnumerator.MoveNext()) sourceCellEnumerator = null;
					}

					while (targetCellEnumerator != null) {
						if (targetCellEnumerator.Current.ColumnIndex > current) {
							// A target cell wins only if it lies left of the source-cell
							// candidate.
							if (targetCellEnumerator.Current.ColumnIndex < next) next = targetCellEnumerator.Current.ColumnIndex;
							break;
						}
						if (!targetCellEnumerator.MoveNext()) targetCellEnumerator = null;
					}

					if (this._considerColumnBlockFormatting) {
						ProcessColumnBlockEnumerator(current, ref targetColumnsEnumerator, ref next);
						ProcessColumnBlockEnumerator(current, ref sourceColumnsEnumerator, ref next);
					}

					if (sourceTableEnumerator != null) {
						ProcessColumnBlockEnumerator(current, ref sourceTableEnumerator, ref next);
					}

					if (next == Int32.MaxValue) break;
					else {
						yield return next;
						current = next;
					}
				}
			}

			/// <summary>
			/// Lowers next so every column covered by a block is yielded one by one. A block
			/// containing current + 1 makes that the next index, and a block starting after next or
			/// containing next leaves it alone. A block overlapping (current, next) sets next to
			/// its start or current + 1; blocks ending at or before current are skipped. With
			/// current 4, next 9 and block [6..8], next becomes 6, and the following rounds yield 7
			/// and 8.
			/// </summary>
			private static void ProcessColumnBlockEnumerator(Int32 current, ref IEnumerator<Range<Int32>> columnsEnumerator, ref Int32 next) {
				while (columnsEnumerator != null) {
					Range<Int32> block = columnsEnumerator.Current;
					if (block.ContainsInclusive(current + 1)) {
						next = current + 1;
						break;
					}
					else if (columnsEnumerator.Current.Start > next) {
						break;
					}
					else if (columnsEnumerator.Current.ContainsInclusive(next)) {
						break;
					}
					else if (columnsEnumerator.Current.Start < next && columnsEnumerator.Current.End > current) {
						next = Math.Max(current + 1, columnsEnumerator.Current.Start);
						break;
					}
					if (!columnsEnumerator.MoveNext()) columnsEnumerator = null;
				}
			}
		}

		#endregion  // TargetColumnIndexHelper

		#endregion  // Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ExcelWorkbookSerializationProvider"/> class.
		/// </summary>
		/// <param name="supportedFormats">The supported save and load formats</param>
		protected ExcelWorkbookSerializationProvider(params String[] supportedFormats)
			: base(supportedFormats) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExcelWorkbookSerializationProvider"/> class.
		/// </summary>
		/// <param name="supportedLoadFormats">The supported load formats</param>
		/// <param name="supportedSaveFormats">The supported save formats.</param>
		protected ExcelWorkbookSerializationProvider(String[] supportedLoadFormats, String[] supportedSaveFormats)
			: base(supportedLoadFormats, supportedSaveFormats) {
		}

		#endregion // Constructor

		#region Methods

		#region Private Methods

		#region CopyFont

		/// <summary>
		/// Copies the source font onto the target format, or clears the target's
		/// ApplyFontFormatting flag when the source font is empty. fontMap maps each source font to
		/// the font the target ended up with the first time. Later cells with the same source font
		/// are given that cached target font instead of the source one.
		/// </summary>
		private static void CopyFont(Dictionary<WorkbookFontData, IWorkbookFont> fontMap, WorksheetCellFormatData srcFormat, WorksheetCellFormatProxy targetFormat, CellFormatValueChangedOptions formatOptions) {
			var srcFont = srcFormat.FontInternal;
			if (srcFont.Element.IsEmpty) {
				targetFormat.FormatOptions &= ~WorksheetCellFormatOptions.ApplyFontFormatting;
				return;
			}
			IWorkbookFont cachedDestFont;
			fontMap.TryGetValue(srcFont.Element, out cachedDestFont);
			targetFormat.FontInternal.SetFontFormatting(cachedDestFont ?? srcFont, false, formatOptions);
			if (cachedDestFont == null) {
				// Stores the target's resulting font element, read back after SetFontFormatting,
				// under the source font element.
				fontMap.Add(srcFont.Element, targetFormat.Element.FontInternal.Element);
			}
		}

		#endregion  // CopyFont

		#region CopyFormatProperties

		/// <summary>
		/// Walks single-bit flags from 1 up to 1 &lt;&lt; 29 and copies each one set in
		/// formatPropertiesToCopyForWs from source to target; bits from 1 &lt;&lt; 30 up are never
		/// visited. When copySourceStyleFormatting is set, fills and the listed colour values are
		/// converted against the source workbook before copying. Fills are always converted,
		/// colours only when they carry a theme colour type.
		/// </summary>
		private static void CopyFormatProperties(Workbook wbSource, Boolean copySourceStyleFormatting, CellFormatValue formatPropertiesToCopyForWs, WorksheetCellFormatData srcFormat, WorksheetCellFormatProxy targetFormat, CellFormatValueChangedOptions formatOptions) {
			var formats = formatPropertiesToCopyForWs;
			for (CellFormatValue format = (CellFormatValue)1; format != (CellFormatValue)(1 << 30); format = (CellFormatValue)((Int32)format << 1)) {
				if ((formats & format) != 0) {
					var value = srcFormat.GetValue(format);

					// A null value is copied as it is, without conversion.
					if (copySourceStyleFormatting && (value != null) && ((format & (CellFormatValue.Fill | CellFormatValue.BottomBorderColor | CellFormatValue.TopBorderColor | CellFormatValue.RightBorderColor | CellFormatValue.LeftBorderColor | CellFormatValue.DiagonalBordersColor | CellFormatValue.FontColor)) != 0)) {
						switch (format) {
							case CellFormatValue.Fill:
								value = ((CellFill)value).ToResolvedColorFill(wbSource);
								break;
							case CellFormatValue.FontColor:
							case CellFormatValue.DiagonalBordersColor:
							case CellFormatValue.LeftBorderColor:
							case CellFormatValue.TopBorderColor:
							case CellFormatValue.RightBorderColor:
							case CellFormatValue.BottomBorderColor:
								var colorInfo = (WorkbookColorInfo)value;
								if (colorInfo.ThemeColorType != null) value = colorInfo.ToResolved(wbSource, true);
								break;
						}
					}

					targetFormat.SetValue(format, value, false, formatOptions);
				}
			}
		} 

		#endregion // CopyFormatProperties

		#region CopyFormatting

		private static void CopyFormatting(Workbook wbSource, Workbook wbTarget, Boolean copyFont, Boolean copyStyle, Boolean copySourceStyleFormatting, Dictionary<WorkbookFontData, IWorkbookFont> fontMap, Dictionary<WorkbookStyle, WorkbookStyle> styleMap, List<WorkbookStyle> originalTargetStyles, CellFormatValue formatPropertiesToCopyForWs, WorksheetCellFormatData srcFormat, WorksheetCellFormatProxy targetFormat, Boolean isCellFormat) {
			// Changes are bracketed by BeforeSet and AfterSet, with BeforeSet's result handed back
			// to AfterSet, and are made in the order font, style, then the listed properties. For
			// a cell format, font and style use no change options and the properties use
			// UpdateCellReference. For row and column formats, every option except NoUpdate is
			// passed.
			var oldValue = targetFormat.BeforeSet(true);

			if (copyFont) CopyFont(fontMap, srcFormat, targetFormat, isCellFormat ? CellFormatValueChangedOptions.None : ~CellFormatValueChangedOptions.NoUpdate);

			if (copyStyle) CopyStyle(wbTarget, styleMap, originalTargetStyles, srcFormat, targetFormat, isCellFormat ? CellFormatValueChangedOptions.None : ~CellFormatValueChangedOptions.NoUpdate);

			CopyFormatProperties(wbSource, copySourceStyleFormatting, formatPropertiesToCopyForWs, srcFormat, targetFormat, isCellFormat ? CellFormatValueChangedOptions.UpdateCellReference : ~CellFormatValueChangedOptions.NoUpdate);

			targetFormat.AfterSet(oldValue);
		} 

		#endregion // CopyFormatting

		#region CopyHyperlinks

		/// <summary>
		/// For every source region and every source hyperlink that overlaps it, copies the
		/// overlapping part into each target region, tiled as many whole times as the source region
		/// fits. With source rows 0–1, columns 0–2 and a link on row 1, columns 1–4, the overlap is
		/// row 1, columns 1–2 (offsets 1 and 1, size 1×2). A target of rows 10–13, columns 5–10
		/// fits it 2×2 times, at rows 11 and 13 and columns 6 and 9.
		/// </summary>
		private static void CopyHyperlinks(WorksheetRegionAddress[] cellRangesTarget, CellRegionMapBase regionMap, Worksheet wsSource, Worksheet wsTarget) {
			if (wsSource.HasHyperlinks) {
				Workbook wbTarget = wsTarget.Workbook;
				CellReferenceMode cellReferenceMode = wbTarget.CellReferenceMode;
				foreach (var srcRange in regionMap.SourceRegions) {
					foreach (var linkSource in wsSource.Hyperlinks) {
						var linkSrcAddress = linkSource.SourceRegion.Address;
						if (linkSrcAddress.IntersectsWith(srcRange)) {
							var intersection = new WorksheetRegionAddress(Math.Max(srcRange.FirstRowIndex, linkSrcAddress.FirstRowIndex), Math.Min(srcRange.LastRowIndex, linkSrcAddress.LastRowIndex), Math.Max(srcRange.FirstColumnIndex, linkSrcAddress.FirstColumnIndex), Math.Min(srcRange.LastColumnIndex, linkSrcAddress.LastColumnIndex));
							Int32 kdiff = intersection.FirstColumnIndex - srcRange.FirstColumnIndex;
							Int32 jdiff = intersection.FirstRowIndex - srcRange.FirstRowIndex;
							Int32 sideToCopy = intersection.Width;
							Int32 topToCopy = intersection.Height;
							Int32 widthSource = srcRange.Width;
							Int32 heightSource = srcRange.Height;

							Boolean isInvalid = false;
							Object target = null;
							// A named target is looked up first in the target sheet's scope, then
							// workbook-wide. If neither exists, the hyperlink keeps the source's
							// TargetAddress and is flagged invalid.
							if (linkSource.TargetNamedReference != null) {
								target = wbTarget.NamedReferences.Find(linkSource.TargetNamedReference.Name, wsTarget);
								if (target == null) {
									target = wbTarget.NamedReferences.Find(linkSource.TargetNamedReference.Name);
									if (target == null) {
										target = linkSource.TargetAddress;
										isInvalid = true;
									}
								}
							}
							else {
								if (linkSource.TargetCell != null) {
									// Cell and region targets are rebuilt on the target sheet from
									// their reference text. Text that GetCell or GetRegion rejects
									// with ArgumentException is kept as a string, and the link is
									// flagged invalid.
									String targetCellRef = linkSource.TargetCell.ToString(cellReferenceMode, true);
									try {
										target = wsTarget.GetCell(targetCellRef, cellReferenceMode);
									}
									catch (ArgumentException) {
										target = targetCellRef;
										isInvalid = true;
									}
								}
								else if (linkSource.TargetRegion != null) {
									String targetRegionRef = linkSource.TargetRegion.ToString(cellReferenceMode, true);
									try {
										target = wsTarget.GetRegion(targetRegionRef, cellReferenceMode);
									}
									catch (ArgumentException) {
										target = targetRegionRef;
										isInvalid = true;
									}
								}
								else {
									// With neither a named reference nor a cell or region, the
									// source's TargetAddress is used unchanged.
									target = linkSource.TargetAddress;
								}
							}
							foreach (var targetRegions in cellRangesTarget) {
								Int32 widthTarget = targetRegions.Width;
								Int32 heightTarget = targetRegions.Height;
								// Only whole copies of the source region are placed; a remainder
								// smaller than the source region gets none.
								for (Int32 k = 0, n = widthTarget / srcRange.Width; k < n; k++) {
									for (Int32 j = 0, m = heightTarget / srcRange.Height; j < m; j++) {
										Int32 fRow = targetRegions.FirstRowIndex + j * heightSource + jdiff;
										Int32 fCol = targetRegions.FirstColumnIndex + k * widthSource + kdiff;
										WorksheetRegion targetRegion = new WorksheetRegion(wsTarget, fRow, fCol, fRow + topToCopy - 1, fCol + sideToCopy - 1);
										WorksheetHyperlink hyperlinkNew = new WorksheetHyperlink(targetRegion, target, linkSource.DisplayText, linkSource.ToolTip);
										hyperlinkNew.IsInvalidTargetLocation = isInvalid;
										wsTarget.Hyperlinks.Add(hyperlinkNew);
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion  // CopyHyperlinks

		#region CopyStyle

		/// <summary>
		/// Finds or creates the target style for the source format's style and sets it on the
		/// target format. Results are cached in styleMap, so each source style is resolved once per
		/// load; a null source style sets a null style.
		/// </summary>
		private static void CopyStyle(Workbook wbTarget, Dictionary<WorkbookStyle, WorkbookStyle> styleMap, List<WorkbookStyle> originalTargetStyles, WorksheetCellFormatData srcFormat, WorksheetCellFormatProxy targetFormat, CellFormatValueChangedOptions formatOptions) {
			var srcStyle = srcFormat.Style;
			WorkbookStyle newStyle = null;
			if (srcStyle != null && !styleMap.TryGetValue(srcStyle, out newStyle)) {
				// An uncustomized built-in style maps to the target's style of the same name.
				if (srcStyle.IsBuiltIn) {
					var ws = (WorkbookBuiltInStyle)srcStyle;
					if (!ws.IsCustomized) {
						newStyle = wbTarget.Styles[srcStyle.Name];
					}
				}
				if (newStyle == null) {
					Int32 styleNameLength = srcStyle.Name.Length;
					var ws = new List<Int32>();
					// Looks through the target's original styles for the same name, or the name
					// plus a space and a plain number such as "Good 3"; names with other suffixes
					// are skipped. The numbers are collected, and a candidate whose style format
					// has no differences from the source is reused.
					foreach (var ts in originalTargetStyles) {
						if (ts.Name.StartsWith(srcStyle.Name, StringComparison.CurrentCulture)) {
							if (styleNameLength != ts.Name.Length) {
								if (ts.Name[styleNameLength] != ' ' || ts.Name.Length == styleNameLength + 1) continue;
								String postFix = ts.Name.Substring(styleNameLength + 1);
								Int32 num;
								// NumberStyles.None accepts only digits, so suffixes like "-1" or
								// "1.5" are not counted.
								if (!Int32.TryParse(postFix, System.Globalization.NumberStyles.None, wbTarget.CultureResolved, out num)) continue;
								ws.Add(num);
							}
							var differences = WorksheetCellFormatProxy.GetDifferences(srcStyle.StyleFormatInternal, ts.StyleFormatInternal);
							if (differences == 0) {
								newStyle = ts;
								break;
							}
						}
					}
					// No equal style was found, so a user-defined style is added with the source's
					// style format.
					if (newStyle == null) {
						String newStyleName = srcStyle.Name;
						if (wbTarget.Styles[srcStyle.Name] != null) {
							// The name already exists, so modify it
							ws.Sort();
							// Picks the smallest positive number not yet used. With existing
							// numbers 1 and 3, the sorted loop stops at 3 and the new name gets 2.
							Int32 num = 1;
							foreach (var value in ws) {
								if (value != num) break;
								num++;
							}
							newStyleName += " " + num.ToString(wbTarget.CultureResolved);
						}
						newStyle = wbTarget.Styles.AddUserDefinedStyle(srcStyle.StyleFormat, newStyleName);
					}
				}
				styleMap[srcStyle] = newStyle;
			}

			targetFormat.SetStyle(newStyle, false, formatOptions);
		} 

		#endregion  // CopyStyle

		#region ExpandRangeForFill

		/// <summary>
		/// Replaces a target whose size is not a whole multiple of the source with the source's
		/// size, from the same top-left cell, and returns true. A dimension is kept only when it is
		/// already a multiple and the other dimension is 1. For a 2×3 source, a 4×1 target keeps
		/// height 4 and gets width 3, and a 5×5 target becomes 2×3. A target that already fits
		/// evenly is left as is, and false is returned.
		/// </summary>
		private static Boolean ExpandRangeForFill(Int32 srcWidth, Int32 srcHeight, ref WorksheetRegionAddress target) {
			var w = target.Width;
			var h = target.Height;
			if (w % srcWidth != 0 || h % srcHeight != 0) {
				Int32 height = h % srcHeight == 0 && w == 1 ? h : srcHeight;
				Int32 width = w % srcWidth == 0 && h == 1 ? w : srcWidth;
				target = new WorksheetRegionAddress(target.FirstRowIndex, target.FirstRowIndex + height - 1, target.FirstColumnIndex, (Int16)(target.FirstColumnIndex + width - 1));
				return true;
			}
			return false;
		}

		#endregion  // ExpandRangeForFill

		#region GetAllRowsInRange

		/// <summary>
		/// Yields the row at every index from firstRow to lastRow inclusive, in order, and none
		/// when lastRow is less than firstRow.
		/// </summary>
		private static IEnumerable<WorksheetRow> GetAllRowsInRange(WorksheetRowCollection rows, Int32 firstRow, Int32 lastRow) {
		    for (Int32 i = firstRow; i <= lastRow; i++) {
                yield return rows[i];
		    }
		}

		#endregion  // GetAllRowsInRange

		#endregion  // Private Methods

		#region Protected Methods

		#region LoadFromWorkbook
		

		/// <summary>
		/// Copies the cells from the source Workbook to the target.
		/// </summary>
		/// <param name="context">The load context</param>
		/// <param name="wbSource">The source Workbook</param>
		/// <param name="useOleSize">Indicates whether OleSize should be used.</param>
		protected Boolean LoadFromWorkbook(WorkbookDataObjectLoadContext context, Workbook wbSource, Boolean useOleSize) {
			// Returns false when sheet counts, selections, range shapes or merged cells do not
			// fit, reporting most of these through context.OnError; a failed ValidateTarget
			// returns false with no error reported here. Otherwise it copies every requested
			// category into each selected target sheet and returns true.
			var wbTarget = context.Workbook;

			// Suspend calculations while we are updating the whole model. There is an optimization in the calculation engine specifically for objects which are not attached to a worksheet and hence will not be shown to the user. Since the workbook in the source is such an object, and will be thrown away after the copy is complete, we can give ourselves a boost by turning the calculations off on the source
			if (wbSource != wbTarget) wbSource.SuspendCalculations();

			// OleSize is used only when the source workbook has one.
			if (useOleSize && !wbSource.OleSize.HasValue) {
				useOleSize = false;
			}

			// With OleSize only the source's selected sheet is copied; otherwise every
			// tab-selected sheet is.
			Worksheet[] wsSourceArr = useOleSize ? new[] { wbSource.WindowOptions.SelectedWorksheet } : wbSource.Worksheets.Where(s => s.DisplayOptions.IsTabSelected).ToArray();
			Worksheet[] wsTargetArr = wbTarget.GetSelectedWorksheets();
			// The number of target sheets must be a whole multiple of the number of source sheets,
			// since target i later takes source i mod count: 2 sources over 4 targets give 0, 1,
			// 0, 1.
			if ((wsTargetArr.Length % wsSourceArr.Length) != 0) {
				context.OnError(WorkbookSerializationLoadError.WorksheetCountMismatch);
				return false;
			}

			var categories = context.CategoriesToLoad;
			var skipBlanks = context.SkipBlanks;

			Worksheet wsSourceActive = wbSource.WindowOptions.SelectedWorksheet;
			Worksheet wsTargetActive = wbTarget.WindowOptions.SelectedWorksheet;

			// With OleSize, a selection is built from that range with its top-left cell active;
			// otherwise the active pane's selection on the active source sheet is used.
			WorksheetPaneSelection selectionSource = useOleSize ? new WorksheetPaneSelection { ActiveCell = new WorksheetCellAddress(wbSource.OleSize.Value.FirstRowIndex, wbSource.OleSize.Value.FirstColumnIndex), ActiveCellRangesId = 0, Location = PaneLocation.UpperLeft, Ranges = { wbSource.OleSize.Value } } : wsSourceActive.DisplayOptions.Selection.GetSelection(wsSourceActive.DisplayOptions.ActivePane);
			WorksheetPaneSelection selectionTarget = wsTargetActive.DisplayOptions.Selection.GetSelection(wsTargetActive.DisplayOptions.ActivePane);
			if (selectionSource == null || selectionSource.Ranges.Count == 0) {
				context.OnError(WorkbookSerializationLoadError.MissingSelectionInfo);
				return false;
			}
			WorksheetRegionAddress[] srcRanges = selectionSource.Ranges.ToArray();

			// A HashSet keeps track of all the merged cells created during the copy so they are not removed or processed again.

			Boolean includeTables = false;

			Boolean categoryTables = ((categories & WorkbookSerializationLoadCategories.TableFormatting) != 0);
									
			var newTablesSet = new HashSet<WorksheetTable>();
			Boolean tableInSource = false;

			// A table lying wholly inside a source range is collected, and one only partly inside
			// counts when TableFormatting is requested. Either case sets tableInSource, which
			// later makes TargetColumnIndexHelper visit source table columns.
			foreach (Worksheet wsSource in wsSourceArr) {
				foreach (WorksheetTable table in wsSource.Tables) {
					foreach (var range in srcRanges) {
						WorksheetRegionAddress tableRegion = table.WholeTableAddress;
						Boolean add = false;

						if (range.Contains(tableRegion)) {
							if (newTablesSet.Add(table) && !includeTables) {
								add = true;
							}
						}
						else if (categoryTables && range.IntersectsWith(tableRegion)) {
							add = true;
						}

						if (add) {
							tableInSource = true;
							Int32 firstRow = Math.Max(range.FirstRowIndex, tableRegion.FirstRowIndex);
							Int32 lastRow = Math.Min(range.LastRowIndex, tableRegion.LastRowIndex);

							for (Int32 rowIndex = firstRow; rowIndex <= lastRow; rowIndex++) {
								var wsRow = wsSource.Rows[rowIndex];
							}
						}
					}
				}

				// Collected tables are refused when more than one source sheet is copied.
				if (newTablesSet.Count > 0 && wsSourceArr.Length > 1) {
					context.OnError(WorkbookSerializationLoadError.TablesWithMultipleWorksheets);
					return false;
				}
			}

			if (!includeTables) {
				newTablesSet.Clear();
			}

			// oneColumn stays true only if every source range covers all rows, and oneRow only if
			// every source range covers all columns, meaning whole columns or whole rows were
			// copied.
			Boolean oneColumn = true, oneRow = true;
			foreach (var srcRange in selectionSource.Ranges) {
				if (srcRange.FirstRowIndex > 0 || srcRange.LastRowIndex < wbSource.MaxRowCount - 1) {
					oneColumn = false;
				}
				if (srcRange.FirstColumnIndex > 0 || srcRange.LastColumnIndex < wbSource.MaxColumnCount - 1) {
					oneRow = false;
				}
			}

			var fillRanges = selectionTarget.Ranges.ToArray();
			Boolean sizeMismatch = false;
			CellRegionMapBase regionMap;
			// Several source ranges may be copied only into a single target range.
			if (srcRanges.Length > 1) {
				if (fillRanges.Length > 1) {
					context.OnError(WorkbookSerializationLoadError.MultipleSourceAndTargetRanges);
					return false;
				}
				regionMap = new CellRegionMapMany(srcRanges);
			}
			else {
				regionMap = new CellRegionMapSingle(srcRanges[0]);
				if (fillRanges.Length > 1) {
					Int32 sourceWidth = srcRanges[0].Width;
					Int32 sourceHeight = srcRanges[0].Height;
					for (Int32 i = 0; i < fillRanges.Length; i++) {
						var fillRange = fillRanges[i];
						Int32 fillWidth = fillRange.Width;
						Int32 fillHeight = fillRange.Height;
						// Each target dimension must be 1 or a whole multiple of the source. A
						// dimension of 1 against a larger source is stretched to the source size,
						// so a 1×6 target for a 2×3 source becomes 2×6 and sizeMismatch is set.
						if (fillWidth > 1 && fillWidth % sourceWidth != 0 || fillHeight > 1 && fillHeight % sourceHeight != 0) {
							context.OnError(WorkbookSerializationLoadError.CellRangeMismatch);
							return false;
						}
						if (fillWidth == 1 && sourceWidth != 1 || fillHeight == 1 && sourceHeight != 1) {
							sizeMismatch = true;
							fillRanges[i] = new WorksheetRegionAddress(fillRange.FirstRowIndex, fillHeight == 1 ? fillRange.FirstRowIndex + sourceHeight - 1 : fillRange.LastRowIndex, fillRange.FirstColumnIndex, fillWidth == 1 ? (Int16)(fillRange.FirstColumnIndex + sourceWidth - 1) : fillRange.LastColumnIndex);
						}
					}
				}
			}

			if (oneColumn || oneRow) {
				foreach (var target in fillRanges) {
					// Whole rows must be pasted starting at the first column, and whole columns
					// starting at the first row.
					if (oneRow && target.FirstColumnIndex != 0 || oneColumn && target.FirstRowIndex != 0) {
						context.OnError(WorkbookSerializationLoadError.CellRangeMismatch);
						return false;
					}
				}
			}

			if (fillRanges.Length == 1) {
				// A lone target is fitted to the source size by ExpandRangeForFill, which also
				// decides sizeMismatch.
				sizeMismatch = ExpandRangeForFill(regionMap.SourceWidth, regionMap.SourceHeight, ref fillRanges[0]);
			}

			if (!context.ValidateTarget(wsTargetArr, fillRanges, true)) return false;

			var rng = default(WorksheetRegionAddress?);
			if (sizeMismatch) {
				// When the fill repeats, the expanded target region was not part of the validated range (it may run into another merged cell area), so update the selection to the expanded region as well.
				rng = WorkbookSerializationProviderBase.UpdateSheetSelection(wsTargetArr, fillRanges);
			}

			if (rng != null) {
				context.OnError(WorkbookSerializationLoadError.IntersectsMergedCell);
				return false;
			}

			// Gathers into one set the blocking values found over the fill regions on every target
			// sheet, so each is removed from its region once, before anything is written.
			var subRegionsNoMergedCells = new WorksheetRegion[fillRanges.Length];
			HashSet<IRegionBlockingValue> blockingValues = new HashSet<IRegionBlockingValue>();
			for (Int32 iS = 0; iS < wsTargetArr.Length; iS++) {
				Worksheet wsTarget = wsTargetArr[iS];
				for (Int32 k = 0; k < fillRanges.Length; k++) {
					subRegionsNoMergedCells[k] = wsTarget.GetCachedRegion(fillRanges[k]);
				}
				Synetors.Documents.Excel.Utilities.VerifyBlockedRegions(subRegionsNoMergedCells, blockingValues);
			}
			foreach (var value in blockingValues) {
				value.RemoveFromRegion();
			}

			Boolean includeValues = (categories & WorkbookSerializationLoadCategories.Values) != 0;
			Boolean includeFormulas = (categories & WorkbookSerializationLoadCategories.Formulas) != 0;
			// Formulas are dropped for a multi-range source when
			// SkipFormulasFromMultipleSourceRanges is requested.
			if (srcRanges.Length > 1 && (categories & WorkbookSerializationLoadCategories.SkipFormulasFromMultipleSourceRanges) != 0) {
				includeFormulas = false;
			}
			Boolean includeBorders = (categories & WorkbookSerializationLoadCategories.Borders) != 0;
			Boolean includeFont = (categories & WorkbookSerializationLoadCategories.Font) != 0;
			Boolean includeStyle = (categories & WorkbookSerializationLoadCategories.Style) != 0;
			Boolean includeColumnWidths = (categories & WorkbookSerializationLoadCategories.ColumnWidths) != 0;
			Boolean includeRowHeights = (categories & WorkbookSerializationLoadCategories.RowHeights) != 0;
			Boolean includeTableFormatting = (categories & WorkbookSerializationLoadCategories.TableFormatting) != 0;
			Boolean useSourceTheme = (categories & WorkbookSerializationLoadCategories.UseSourceTheme) != 0;
			Boolean includeMergedCells = (categories & WorkbookSerializationLoadCategories.MergedCells) != 0;
			Boolean includeHyperlinks = (categories & WorkbookSerializationLoadCategories.Hyperlinks) != 0;

			// Copying whole columns or whole rows can switch on column widths or row heights even
			// when those categories are off.
			if (!includeColumnWidths && oneColumn && (categories & WorkbookSerializationLoadCategories.IncludeColumnWidthsWithColumnSelection) != 0) includeColumnWidths = true;
			if (!includeRowHeights && oneRow && (categories & WorkbookSerializationLoadCategories.IncludeRowHeightsWithRowSelection) != 0) includeRowHeights = true;

			var newMergedRegionsSet = new HashSet<WorksheetMergedCellsRegion>();
			// These caches and the style snapshot are shared by all target sheets. The snapshot is
			// sorted by name and taken before any style is added.
			var cachedLastFonts = new Dictionary<WorkbookFontData, IWorkbookFont>();
			var cachedLastStylesLookup = new Dictionary<WorkbookStyle, WorkbookStyle>();
			var originalTargetStyles = wbTarget.Styles.OrderBy(s => s.Name, StringComparer.CurrentCulture).ToList();
			var sheetRanges = fillRanges.ToSheetCellRange();
			// Builds the mask of format properties for CopyFormatProperties from the requested
			// categories; fill, protection and number format also bring in FormatOptions.
			CellFormatValue formatPropertiesToCopyForWs = ((categories & WorkbookSerializationLoadCategories.Alignment) != 0) ? CellFormatValue.Alignment | CellFormatValue.Indent | CellFormatValue.Rotation | CellFormatValue.ShrinkToFit | CellFormatValue.VerticalAlignment | CellFormatValue.WrapText : (CellFormatValue)0;
			if ((categories & WorkbookSerializationLoadCategories.Fill) != 0) formatPropertiesToCopyForWs |= CellFormatValue.Fill | CellFormatValue.FormatOptions;
			if ((categories & WorkbookSerializationLoadCategories.Protection) != 0) formatPropertiesToCopyForWs |= CellFormatValue.IsLocked | CellFormatValue.FormatOptions;
			if ((categories & WorkbookSerializationLoadCategories.NumberFormat) != 0) formatPropertiesToCopyForWs |= CellFormatValue.FormatString | CellFormatValue.FormatOptions;
			if (includeBorders) {
				formatPropertiesToCopyForWs |= CellFormatValue.BottomBorderColor | CellFormatValue.BottomBorderStyle | CellFormatValue.DiagonalBordersColor | CellFormatValue.DiagonalBorders | CellFormatValue.DiagonalBorderStyle | CellFormatValue.LeftBorderColor | CellFormatValue.LeftBorderStyle | CellFormatValue.RightBorderColor | CellFormatValue.RightBorderStyle | CellFormatValue.TopBorderColor | CellFormatValue.TopBorderStyle;
			}

			for (Int32 iDestination = 0; iDestination < wsTargetArr.Length; iDestination++) {
				var wsSource = wsSourceArr[iDestination % wsSourceArr.Length];
				var wsTarget = wsTargetArr[iDestination];
				// Merged regions created or already handled are tracked per target sheet.
				newMergedRegionsSet.Clear();
				Boolean preventImplicitChanges = wsTarget.PreventImplicitSetCellValueChanges;
				CellFormatValue preventValueCopying = formatPropertiesToCopyForWs;
				// IsLocked is not copied onto a protected sheet.
				if (wsTarget.IsProtected) preventValueCopying &= ~CellFormatValue.IsLocked;
				// Formatting is processed whenever any format property, font or style is wanted.
				Boolean copyStyle = (preventValueCopying != 0) || includeFont || includeStyle;
				// The finally block restores the sheet's PreventImplicitSetCellValueChanges
				// setting even if copying throws.
				try {
					// prevent implicit value changes while copying
					wsTarget.PreventImplicitSetCellValueChanges = true;

					if (includeHyperlinks) {
						Boolean isProtected;
						// Existing hyperlinks in the target ranges are removed before the source
						// links are copied.
						ExcelSheetPaneManager.RemoveHyperlinks(false, false, out isProtected, wsTarget, sheetRanges);
						CopyHyperlinks(fillRanges, regionMap, wsSource, wsTarget);
					}

					for (Int32 i = 0; i < fillRanges.Length; i++) {
						var destRegion = fillRanges[i];
						var destMinRow = destRegion.FirstRowIndex;
						var destMinCol = destRegion.FirstColumnIndex;
						var wsTargetRows = wsTarget.Rows;
						if (oneColumn) {
							// take source height
							Int32 height = regionMap.SourceHeight;
							Int32 area = destRegion.LastRowIndex - destRegion.FirstRowIndex + 1;
							Int32 repeat = area / height;
							var srcRows = regionMap.SourceRows;
							Int32 destRowOffsetByRanges = destRegion.FirstRowIndex;
							for (Int32 ir = 0; ir < srcRows.Length; ir++) {
								Int32 minRow = srcRows[ir].Start;
								int difRow = 0;
								Int32 maxRow = srcRows[ir].End;
								foreach (var row in wsSource.Rows.GetItemsInRange(minRow, maxRow)) {
									difRow = row.Index - minRow;
									for (Int32 n = 0; n < repeat; n++) {
										var trow = wsTargetRows[n * height + destRowOffsetByRanges + difRow];									
									}
								}
								destRowOffsetByRanges += (srcRows[ir].End - minRow + 1);
							}
						}

						// Target column j maps to source column regionMap.GetColumn(j minus the
						// first target column). Blocks are reused while the columns stay inside
						// them, and a negative width means the sheet's default width. Width and
						// hidden state are written only when either one differs.
						if (includeColumnWidths) {
							WorksheetColumnBlock blockSource = null, blockTarget = null;
							for (Int32 j = destRegion.FirstColumnIndex; j <= destRegion.LastColumnIndex; j++) {
								Int32 iSource = regionMap.GetColumn(j - destMinCol);
								if (blockSource == null || !blockSource.ContainsColumn((Int16)iSource)) blockSource = wsSource.GetColumnBlock((Int16)iSource);
								Int32 widthSource = blockSource.Width;
								if (widthSource < 0) widthSource = wsSource.DefaultColumnWidth;
								if (blockTarget == null || j > blockTarget.LastColumnIndex) blockTarget = wsTarget.GetColumnBlock((Int16)j);
								Int32 widthTarget = blockTarget.Width;
								if (widthTarget < 0) widthTarget = wsTarget.DefaultColumnWidth;
								if (widthSource != widthTarget || blockSource.Hidden != blockTarget.Hidden) {
									wsTarget.Columns[j].Width = widthSource;
									wsTarget.Columns[j].Hidden = blockSource.Hidden;
								}
							}
						}

						// For whole-column copies, the source column formats become the target
						// column formats.
						if (oneColumn && copyStyle) {
							WorksheetColumnBlock blockTarget = null;
							for (Int32 j = destRegion.FirstColumnIndex; j <= destRegion.LastColumnIndex; j++) {
								Int32 iSource = regionMap.GetColumn(j - destMinCol);
								if (blockTarget == null || !blockTarget.ContainsColumn((Int16)iSource)) blockTarget = wsSource.GetColumnBlock((Int16)iSource);
								var srcFormat = blockTarget.CellFormat;
								var targetFormat = wsTarget.Columns[j].CellFormatInternal;
								CopyFormatting(wbSource, wbTarget, includeFont, includeStyle, useSourceTheme, cachedLastFonts, cachedLastStylesLookup, originalTargetStyles, preventValueCopying, srcFormat, targetFormat, false);
							}
						}

						// Whole-column copies visit only the rows the target collection returns
						// for the range; other copies visit every row index.
						var rows = oneColumn ? wsTargetRows.GetItemsInRange(destRegion.FirstRowIndex, destRegion.LastRowIndex) : GetAllRowsInRange(wsTargetRows, destRegion.FirstRowIndex, destRegion.LastRowIndex);
						// Column-block formatting is considered whenever any formatting is copied,
						// and table spans when a source table was found.
						var tcih = new TargetColumnIndexHelper(destRegion.ToSheetCellRange(), regionMap, copyStyle, tableInSource);
						foreach (var targetRow in rows) {
							var trowIndex = targetRow.Index;
							// Each target row maps to source row regionMap.GetRow(offset from the
							// first target row).
							Int32 n = regionMap.GetRow(trowIndex - destMinRow);
							var sourceRow = wsSource.Rows[n];

							if (includeRowHeights) {
								targetRow.Height = sourceRow.Height;
								targetRow.Hidden = sourceRow.Hidden;
							}

							if (oneRow) {
								if (copyStyle) {
									// A source row without its own format contributes the
									// workbook's default format.
									var sourceFormat = sourceRow.HasCellFormat ? sourceRow.CellFormatInternal.Element : wsSource.Workbook.CellFormats.DefaultElement;
									var targetFormat = targetRow.CellFormatInternal;
									CopyFormatting(wbSource, wbTarget, includeFont, includeStyle, useSourceTheme, cachedLastFonts, cachedLastStylesLookup, originalTargetStyles, preventValueCopying, sourceFormat, targetFormat, false);
								}
							}

							// For whole-row copies, only the columns the helper finds are visited;
							// otherwise every column of the target region is.
							IList<Range<Int32>> targetColumns = oneRow ? tcih.GetTargetColumnsForSelectedRow(sourceRow, targetRow).ToList() : tcih.GetAllColumnsInRange();
							for (Int32 k = 0; k < targetColumns.Count; k++) {
								for (Int32 j = targetColumns[k].Start; j <= targetColumns[k].End; j++) {
									Int32 m = regionMap.GetColumn(j - destMinCol);
									var mergedCellTarget = targetRow.GetCellAssociatedMergedCellsRegion(j);
									// A cell is processed when it is not merged, or when its
									// merged region is seen for the first time on this sheet and
									// lies inside the target region. Later cells of the same
									// region, and regions reaching outside the target, are skipped
									// entirely.
									if (mergedCellTarget == null || newMergedRegionsSet.Add(mergedCellTarget) && destRegion.Contains(mergedCellTarget.Address)) {
										if (includeMergedCells) {
											var mergedCellReference = sourceRow.GetCellAssociatedMergedCellsRegion(m);
											// The source cell is not merged, so an existing target
											// merge is removed, except when that merge is exactly
											// the target region and the source is a single cell.
											if (mergedCellReference == null) {
												if (mergedCellTarget != null && (!(mergedCellTarget.Address == destRegion && regionMap.SourceRegions.Length == 1 && regionMap.SourceRegions[0].IsSingleCell))) {
													wsTarget.MergedCellsRegions.Remove(mergedCellTarget);
												}
											}
											else if (!(mergedCellTarget != null && mergedCellTarget.Address == destRegion && regionMap.SourceRegions.Length == 1 && regionMap.SourceRegions[0] == mergedCellReference.Address)) {

												// The source merge is rebuilt unless the target
												// merge already equals the target region and the
												// single source region is that very merge. A source
												// merge reaching outside its source region skips the
												// cell.
												var referenceRegion = regionMap.GetSourceRegion(n, (Int16)m);
												if (!referenceRegion.Contains(mergedCellReference.Address)) continue;

												var oldMergedCellTarget = mergedCellTarget;

												if (mergedCellTarget != null) {
													// Remove only if width/height differ. This is an optimization so we don't remove a merged cell every time, but instead keep to update.  We also need to remove if the source merged cell is wider than the target because we can't do an update because there might be something in the region that we're copying too to the right
													if (mergedCellTarget.Width != mergedCellReference.Width || mergedCellTarget.Height != mergedCellReference.Height) {
														wsTarget.MergedCellsRegions.Remove(mergedCellTarget);
														mergedCellTarget = null;
													}
												}
												if (mergedCellTarget == null) {
													// Remove all intersecting cells if we are changing widths (may have grown). We have an if-statement now as not to have to do this check every time the merge cell is changed because we only need to check it if we are adding a cell.
													if (oldMergedCellTarget == null || (mergedCellReference.Width > oldMergedCellTarget.Width || mergedCellReference.Height > oldMergedCellTarget.Height)) {
														// The area cleared starts at the current cell and
														// spans the new merge's height and width.
														wsTarget.RemoveIntersectingMergedCellRegions(new WorksheetRegionAddress(trowIndex, trowIndex + mergedCellReference.Height - 1, (Int16)j, (Int16)(j + mergedCellReference.Width - 1)), newMergedRegionsSet);
													}
													// The new merge takes the source merge's size and is
													// recorded, so its other cells are skipped.
													mergedCellTarget = wsTarget.MergedCellsRegions.Add(trowIndex, j, trowIndex + mergedCellReference.Height - 1, j + mergedCellReference.Width - 1);
													newMergedRegionsSet.Add(mergedCellTarget);
												}
											}
										}

										if (copyStyle) {
											// Table formatting is not considered for a cell whose
											// source table is among the collected tables.
											Boolean considerTable = includeTableFormatting;
											if (considerTable && newTablesSet.Count > 0) {
												var cellTable = wsSource.GetCellAssociatedTableInternal(n, (Int16)m);
												if (cellTable != null && newTablesSet.Contains(cellTable)) considerTable = false;
											}
											Boolean isEmptyCell;
											// Reads the source cell's format, including table
											// formatting when considerTable is true, and copies it
											// onto the target cell.
											var sourceFormat = wsSource.GetCellFormatElementReadOnly(sourceRow, n, (Int16)m, out isEmptyCell, considerTable);
											var targetFormat = targetRow.GetCellFormatInternal((Int16)j);
											CopyFormatting(wbSource, wbTarget, includeFont, includeStyle, useSourceTheme, cachedLastFonts, cachedLastStylesLookup, originalTargetStyles, preventValueCopying, sourceFormat, targetFormat, true);
										}

										Boolean setValue = includeValues;
										if (includeFormulas) {
											Formula formula = sourceRow.GetCellFormula(m);

											// A cell with a formula gets the formula instead of
											// its value.
											if (formula != null) {
												setValue = false;
												if (formula.Type == FormulaType.ArrayFormula) {
													var arrayFormula = (ArrayFormula)formula;
													var referenceRegion = regionMap.GetSourceRegion(n, (Int16)m);
													var arrayAddress = arrayFormula.CellRange.Address;
													// An array formula is written once, from the
													// top-left cell of its part inside the source
													// region; its other cells are skipped. With the
													// array at rows 5–7, columns 2–3 and a source region
													// at rows 6–9, columns 0–3, that cell is (6, 2).
													// Pasted at target row 20, column 10, the formula
													// covers rows 20–21 and columns 10–11.
													if (n != Math.Max(referenceRegion.FirstRowIndex, arrayAddress.FirstRowIndex) || m != Math.Max(referenceRegion.FirstColumnIndex, arrayAddress.FirstColumnIndex)) continue;
													var formulaClone = arrayFormula.Clone();
													// In that example the references shift by 8 columns
													// and 15 rows, measured from the array's own
													// top-left cell.
													formulaClone.OffsetReferences(wbTarget, sourceRow, (Int16)m, new Point(j - arrayAddress.FirstColumnIndex, trowIndex - arrayAddress.FirstRowIndex));
													var region = wsTarget.GetCachedRegion(trowIndex, j, trowIndex + Math.Min(referenceRegion.LastRowIndex, arrayAddress.LastRowIndex) - n, j + Math.Min(referenceRegion.LastColumnIndex, arrayAddress.LastColumnIndex) - m);
													formulaClone.ApplyTo(region);
												}
												else {
													var formulaClone = formula.Clone();
													// References move by the same column and row
													// distance as the cell, from source (n, m) to target
													// (trowIndex, j).
													formulaClone.OffsetReferences(wbTarget, sourceRow, (Int16)m, new Point(j - m, trowIndex - n));
													formulaClone.ApplyTo(targetRow, (Int16)j);
												}
											}
										}

										if (setValue) {
											var cellValue = sourceRow.GetCellValue(m);
											// With SkipBlanks, a null source value leaves the
											// target cell unchanged.
											if (!skipBlanks || cellValue != null) {
												if (cellValue is FormattedString) {
													// A formatted string is rebuilt around a clone of
													// its element made for the target workbook.
													cellValue = new FormattedString(wbTarget, ((FormattedString)cellValue).Element.Clone(wbTarget) as StringElement);
												}
												targetRow.SetCellValue(j, cellValue);
											}
										}
									}
								}
							}
						}
					}
				}
				finally {
					wsTarget.PreventImplicitSetCellValueChanges = preventImplicitChanges;
				}
			}

			return true;
		}
		#endregion Load Methods

		#endregion Protected Methods

		#endregion Methods
	}

	#endregion ExcelWorkbookSerializationProvider Class
}
