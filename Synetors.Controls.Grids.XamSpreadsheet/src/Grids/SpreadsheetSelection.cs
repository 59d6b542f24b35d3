using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Synetors.Collections;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Selection model for one sheet. CellRanges always holds at least one range, and the range at
	/// ActiveCellRangeIndex is meant to contain ActiveCell; Verify repairs that index or resets the
	/// selection when it no longer holds.
	/// </summary>
	public class SpreadsheetSelection : PropertyChangeNotifierExtended
	{
		private ObservableCollectionExtended<SpreadsheetCellRange> _cellRangesSource;
		private ReadOnlyObservableCollection<SpreadsheetCellRange> _cellRanges;
		/// <summary>
		/// AllColumns and AllRows project every range onto its column or row span. SelectedColumns
		/// and SelectedRows keep only whole-column or whole-row ranges, so they depend on the
		/// available ranges as well as on the cell ranges.
		/// </summary>
		private AdapterRangeSet<SpreadsheetCellRange, int> _allColumns;
		private AdapterRangeSet<SpreadsheetCellRange, int> _allRows;
		private AdapterRangeSet<SpreadsheetCellRange, int> _selectedColumns;
		private AdapterRangeSet<SpreadsheetCellRange, int> _selectedRows;
		private SpreadsheetCell _activeCell;
		private SpreadsheetCellRange _activeCellAsRange;
		private int _activeCellRangeIndex;
		private Range<int> _availableColumnRange;
		private Range<int> _availableRowRange;
		private SpreadsheetCellSelectionMode _cellSelectionMode;
		// cache
		private bool? _hasOverlappingSelection;
		private bool? _hasMixedCellSelection;

		#region Constructor

		internal SpreadsheetSelection()
		{
			// Each helper registers this instance as a listener, so changes to the source
			// collection and the range sets reach OnSubObjectPropertyChanged.
			PropertyChangeListenerList.ManageListenerHelper(ref _cellRangesSource, new ObservableCollectionExtended<SpreadsheetCellRange>(), this, false);

			PropertyChangeListenerList.ManageListenerHelper(ref _allColumns, new AdapterRangeSet<SpreadsheetCellRange, int>(
				_cellRangesSource, p => GetColumnRange(p), null), this, false);
			PropertyChangeListenerList.ManageListenerHelper(ref _allRows, new AdapterRangeSet<SpreadsheetCellRange, int>(
				_cellRangesSource, p => GetRowRange(p), null), this, false);
			PropertyChangeListenerList.ManageListenerHelper(ref _selectedColumns, new AdapterRangeSet<SpreadsheetCellRange, int>(
				_cellRangesSource, p => GetColumnRange(p), p => IsColumnSelection(p)), this, false);
			PropertyChangeListenerList.ManageListenerHelper(ref _selectedRows, new AdapterRangeSet<SpreadsheetCellRange, int>(
				_cellRangesSource, p => GetRowRange(p), p => IsRowSelection(p)), this, false);
			
			_cellRanges = new ReadOnlyObservableCollection<SpreadsheetCellRange>(_cellRangesSource);

			// The initial range is the default active cell, so CellRanges is never empty and index
			// 0 holds the active cell.
			_cellRangesSource.Add(new SpreadsheetCellRange(_activeCell.Row, _activeCell.Column));
		}

		#endregion // Constructor

		#region Base class overrides

		#region OnSubObjectPropertyChanged
		internal override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			// The selected row and column filters compare against the available ranges, so a
			// change to either one must invalidate the matching cached set.
			if (sender == this)
			{
				switch (property)
				{
					case "AvailableColumnRange":
						_selectedRows.Dirty();
						break;

					case "AvailableRowRange":
						_selectedColumns.Dirty();
						break;
				}
			}

			base.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}
		#endregion // OnSubObjectPropertyChanged

		#endregion // Base class overrides

		#region Public Members

		#region Properties

		#region ActiveCell

		public SpreadsheetCell ActiveCell
		{
			get { return _activeCell; }
		}

		#endregion // ActiveCell

		#region ActiveCellAsRange

		internal SpreadsheetCellRange ActiveCellAsRange { get { return _activeCellAsRange; } }

		#endregion // ActiveCellAsRange

		#region ActiveCellRangeIndex

		public int ActiveCellRangeIndex { get { return _activeCellRangeIndex; } }

		#endregion // ActiveCellRangeIndex

		#region CellRanges

		public IList<SpreadsheetCellRange> CellRanges { get { return _cellRanges; } }

		#endregion // CellRanges

		#endregion // Properties

		#endregion // Public Members

		#region Internal Members

		#region Properties

		#region AllColumns

		internal IList<Range<int>> AllColumns { get { return _allColumns; } }

		#endregion // AllColumns

		#region AllRows

		internal IList<Range<int>> AllRows { get { return _allRows; } }

		#endregion // AllRows

		#region AreAllColumnsSelected

		/// <summary>
		/// True only when all ranges merge into a single column span that covers the whole
		/// available span. For example, ranges on columns 0-3 and 4-9 merge to 0-9, which covers an
		/// available span of 0-9; columns 0-3 and 5-9 stay as two spans and give false.
		/// </summary>
		internal bool AreAllColumnsSelected
		{
			get 
			{
				IList<Range<int>> allColumns = this.AllColumns;
				return allColumns.Count == 1 &&
					allColumns[0].Start <= this.AvailableColumnRange.Start &&
					allColumns[0].End >= this.AvailableColumnRange.End;
			}
		}

		#endregion // AreAllColumnsSelected

		#region AreAllRowsSelected

		internal bool AreAllRowsSelected
		{
			get
			{
				IList<Range<int>> allRows = this.AllRows;
				return allRows.Count == 1 &&
					allRows[0].Start <= this.AvailableRowRange.Start &&
					allRows[0].End >= this.AvailableRowRange.End;
			}
		}

		#endregion // AreAllRowsSelected

		#region AvailableColumnRange

		internal Range<int> AvailableColumnRange
		{
			get { return _availableColumnRange; }
			set { this.SetField(ref _availableColumnRange, value, "AvailableColumnRange"); }
		}

		#endregion // AvailableColumnRange

		#region AvailableRowRange

		internal Range<int> AvailableRowRange
		{
			get { return _availableRowRange; }
			set { this.SetField(ref _availableRowRange, value, "AvailableRowRange"); }
		}

		#endregion // AvailableRowRange

		#region CellSelectionMode

		internal SpreadsheetCellSelectionMode CellSelectionMode
		{
			get { return _cellSelectionMode; }
			set
			{
				// Each switch into AddToSelection starts over, so the next add creates a fresh
				// range instead of reusing an earlier one.
				if (this.SetField(ref _cellSelectionMode, value, "CellSelectionMode"))
				{
					if (value == SpreadsheetCellSelectionMode.AddToSelection)
						this.HasCreatedRangeForAddToSelection = false;
				}
			}
		}

		#endregion // CellSelectionMode
		
		#region HasCreatedRangeForAddToSelection

		internal bool HasCreatedRangeForAddToSelection { get; set; }

		#endregion // HasCreatedRangeForAddToSelection

		#region HasOverlappingRanges

		/// <summary>
		/// The value is computed lazily and cached until OnSelectionChanged clears it. Any code
		/// that changes ranges without calling OnSelectionChanged leaves this value stale.
		/// </summary>
		internal bool HasOverlappingRanges
		{
			get 
			{
				if (this._hasOverlappingSelection.HasValue == false)
				{
					_hasOverlappingSelection = SpreadsheetCellRange.HasAnyOverlappingRanges(_cellRanges);
				}
				return _hasOverlappingSelection.Value;
			}
		}

		#endregion // HasOverlappingRanges

		#region HasMixedCellSelection

		internal bool HasMixedCellSelection
		{
			get
			{
				if (this._hasMixedCellSelection.HasValue == false)
				{
					_hasMixedCellSelection = GetHasMixedCellSelection();
				}
				return _hasMixedCellSelection.Value;
			}
		}

		#endregion // HasMixedCellSelection
		
		#region SelectedColumns

		internal IList<Range<int>> SelectedColumns { get { return _selectedColumns; } }

		#endregion // SelectedColumns

		#region SelectedRows

		internal IList<Range<int>> SelectedRows { get { return _selectedRows; } }

		#endregion // SelectedRows

		#endregion // Properties

		#region Methods

		#region AddActiveCellRange

		/// <summary>
		/// Adds a new range with the specified active cell.
		/// </summary>
		/// <param name="range">The range to add.</param>
		/// <param name="activeCell">The new active cell.</param>
		/// <param name="extendRangeForMergedCells">True to extend range for merged cells. Otherwise, false.</param>
		/// <returns>True if the range was added. Otherwise, false.</returns>
		/// <exception cref="ArgumentException">
		/// <paramref name="range"/> does not contain the <paramref name="activeCell"/>.
		/// </exception>
		public bool AddActiveCellRange(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells = true)
		{
			// The containment check runs before the merged-cell extension, so the range as passed
			// in must already hold the active cell.
			if (range.Contains(activeCell) == false)
				throw new ArgumentException();

			if (extendRangeForMergedCells)
				this.ExtendRangeForMergedCells(ref range);

			return this.AddActiveCellRangeImpl(range, activeCell, GetCellRange(activeCell));
		}

		#endregion // AddActiveCellRange

		#region AddCellRange

		public void AddCellRange(SpreadsheetCellRange range, bool extendRangeForMergedCells = true)
		{
			if (extendRangeForMergedCells)
				this.ExtendRangeForMergedCells(ref range);

			// Adding a range does not move the active cell or the active range index.
			using (CreateSelectionLock())
			{
				try
				{
					_cellRangesSource.BeginUpdate();
					_cellRangesSource.Add(range);
				}
				finally
				{
					_cellRangesSource.EndUpdate();
				}
			}

			OnSelectionChanged();
		}

		#endregion // AddCellRange

		#region ClearCellRanges

		public bool ClearCellRanges()
		{
			return this.ResetSelection(this.ActiveCell);
		}

		#endregion // ClearCellRanges

		#region ReplaceActiveCellRange

		/// <summary>
		/// Replaces the active cell range with the specified range.
		/// </summary>
		/// <param name="range">The range to add.</param>
		/// <param name="activeCell">The new active cell.</param>
		/// <param name="extendRangeForMergedCells">True to extend range for merged cells. Otherwise, false.</param>
		/// <returns>True if the active cell range was added. Otherwise, false.</returns>
		/// <exception cref="ArgumentException">
		/// <paramref name="range"/> does not contain the <paramref name="activeCell"/>.
		/// </exception>
		public bool ReplaceActiveCellRange(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells = true)
		{
			// In this method the extension runs before the containment check, so a cell that only
			// a merged area brings into the range is accepted.
			if (extendRangeForMergedCells)
				this.ExtendRangeForMergedCells(ref range);

			if (range.Contains(activeCell) == false)
				throw new ArgumentException();

			return this.ReplaceActiveCellRangeImpl(range, activeCell);
		}

		#endregion // ReplaceActiveCellRange

		#region ResetSelection

		/// <summary>
		/// Clears the selected ranges and sets the active cell.
		/// </summary>
		/// <param name="range">The new range.</param>
		/// <param name="activeCell">The new active cell.</param>
		/// <param name="extendRangeForMergedCells">True to extend range for merged cells. Otherwise, false.</param>
		/// <returns>True if the selection was reset. Otherwise, false.</returns>
		/// <exception cref="ArgumentException">
		/// The <paramref name="range"/> does not contain the <paramref name="activeCell"/>.
		/// </exception>
		public bool ResetSelection(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells = true)
		{
			if (range.Contains(activeCell) == false)
				throw new ArgumentException();

			return this.ResetSelection(new SpreadsheetCellRange[] { range }, activeCell, 0, extendRangeForMergedCells);
		}

		/// <summary>
		/// Resets the selection with specified ranges.
		/// </summary>
		/// <param name="ranges">The new ranges.</param>
		/// <param name="activeCell">The new active cell.</param>
		/// <param name="newActiveRangeIndex">New index of the range that contains the new active cell.</param>
		/// <param name="extendRangeForMergedCells">True to extend range for merged cells. Otherwise, false.</param>
		/// <returns><c>True</c> if the selection was changed. Otherwise, <c>False</c>.</returns>
		public bool ResetSelection(SpreadsheetCellRange[] ranges, SpreadsheetCell activeCell, int newActiveRangeIndex, bool extendRangeForMergedCells = true)
		{
			// Rules for this overload: the array must not be null or empty, the index must be in
			// bounds, and the range at that index must hold the active cell.
			CoreUtilities.ValidateNotNull(ranges, "ranges");
			if (ranges.Length == 0)
				throw new ArgumentException();
			if (newActiveRangeIndex < 0 || newActiveRangeIndex >= ranges.Length)
				throw new ArgumentOutOfRangeException();

			if (ranges[newActiveRangeIndex].Contains(activeCell) == false)
				throw new ArgumentException();

			// see if the active cell is going to change
			bool hasActiveCellChanged = activeCell != this.ActiveCell;

			// Ranges are compared position by position, so the same ranges in a different order
			// still count as a change and raise SelectionChanged.
			bool hasCellRangesChanged = this.CellRanges.Count != ranges.Length;
			if (hasCellRangesChanged == false)
			{
				for (int i = 0; i < ranges.Length; i++)
				{
					if (ranges[i].Equals(_cellRanges[i]) == false)
					{
						hasCellRangesChanged = true;
						break;
					}
				}
			}

			//  we need to raise the ActiveCellChanging event but we also must 
			// delay raising the properties until after the SelectionChanged event is raised.
			// that's why we are using SetProperties
			if (hasActiveCellChanged && OnActiveCellChanging(activeCell) == false)
				return false;

			// With extension, the active cell is seen as its whole merged area.
			SpreadsheetCellRange activeCellAsRange = extendRangeForMergedCells
				? this.GetCellRange(activeCell)
				: new SpreadsheetCellRange(activeCell.Row, activeCell.Column);

			if (extendRangeForMergedCells)
			{
				// A lone range that already equals the merged active-cell area needs no extension.
				// Note that the caller's array elements are extended in place.
				if (ranges.Length != 1 || ranges[newActiveRangeIndex] != activeCellAsRange)
				{
					for (int i = 0; i < ranges.Length; i++)
						this.ExtendRangeForMergedCells(ref ranges[i]);
				}
			}

			using (CreateSelectionLock())
			{
				try
				{
					// An unchanged set of ranges skips the collection update, but the active cell
					// and index are still set.
					if (hasCellRangesChanged)
					{
						_cellRangesSource.BeginUpdate();
						_cellRangesSource.Clear();
						_cellRangesSource.ReInitialize(ranges);
					}

					this.SetProperties(activeCell, newActiveRangeIndex, activeCellAsRange);
				}
				finally
				{
					if (hasCellRangesChanged)
						_cellRangesSource.EndUpdate();
				}
			}

			if (hasCellRangesChanged)
				OnSelectionChanged();

			return true;
		}

		#endregion // ResetSelection

		#region SetActiveCell

		/// <summary>
		/// Sets the active cell.
		/// </summary>
		/// <param name="cell">The new active cell.</param>
		/// <param name="rangeIndex">The optional index of the range to search.</param>
		/// <returns>True if the active cell was changed. Otherwise, false.</returns>
		public bool SetActiveCell(SpreadsheetCell cell, int? rangeIndex = null)
		{
			// The search wraps around from the given or current range index. For example, with 3
			// ranges and a start of 2, it checks ranges 2, 0 and 1, so the nearest range after the
			// current one wins when ranges overlap.
			int startRange = rangeIndex ?? this.ActiveCellRangeIndex;
			int count = _cellRanges.Count;

			int newActiveCellRangeIndex = count;
			for (int i = startRange, end = startRange + _cellRanges.Count; i < end; i++)
			{
				if (_cellRanges[i % count].Contains(cell))
				{
					newActiveCellRangeIndex = i % count;
					break;
				}
			}

			// If no range holds the cell, the selection collapses to that cell alone.
			if (newActiveCellRangeIndex == count)
				return this.ResetSelection(cell);

			// if the active cell was changed and we may have prevented it
			if (cell != this.ActiveCell && OnActiveCellChanging(cell) == false)
				return false;

			this.SetProperties(cell, newActiveCellRangeIndex, GetCellRange(cell));
			return true;
		}

		#endregion // SetActiveCell

		#region AddActiveCellRange

		internal bool AddActiveCellRange(SpreadsheetCell cell)
		{
			SpreadsheetCellRange range = GetCellRange(cell);
			return this.AddActiveCellRangeImpl(range, cell, range);
		}

		#endregion // AddActiveCellRange
		
		#region Contains

		internal bool Contains(SpreadsheetCell cell)
		{
			for (int i = 0; i < _cellRanges.Count; i++)
			{
				if (_cellRanges[i].Contains(cell))
					return true;
			}
			return false;
		}

		#endregion // Contains

		#region CreateSelectionLock

		/// <summary>
		/// Blocks UI changes during selection resets. Such changes will be resumed at the end of the selection.
		/// </summary>
		/// <returns>An object implementing IDisposable that will resume UI changes at the end of the selection.</returns>
		/// <remarks>This method is used to prevent unnecessary UI changes between SelectionChanging and
		/// SelectionChanged events.</remarks>
		internal virtual IDisposable CreateSelectionLock()
		{
			// The base class returns null; a using block on null is a no-op. Subclasses return a
			// real lock.
			return null;
		}

		#endregion // CreateSelectionLock

		#region ExtendActiveCellRange

		internal bool ExtendActiveCellRange(SpreadsheetCell cell, bool extendRangeForMergedCells = true)
		{
			SpreadsheetCellRange cellAsRange = extendRangeForMergedCells
				? this.GetCellRange(cell)
				: new SpreadsheetCellRange(cell.Row, cell.Column);

			return this.ExtendActiveCellRange(cellAsRange, extendRangeForMergedCells);
		}

		internal bool ExtendActiveCellRange(SpreadsheetCellRange range, bool extendRangeForMergedCells = true)
		{
			// fix "The new anchor does not intersect the same range of a mulitple range 
			// selection when both the current range and the anchor are the first range."
			range = range.Union(this.ActiveCellAsRange);

			// since the ActiveCellAsRange will already include merged cells, these cannot be part of the new range
			if (extendRangeForMergedCells)
				this.ExtendRangeForMergedCells(ref range);

			return this.ReplaceActiveCellRangeImpl(range, this.ActiveCell);
		}

		#endregion ExtendActiveCellRange

		#region ExtendRangeForMergedCells

		internal virtual void ExtendRangeForMergedCells(ref SpreadsheetCellRange range)
		{
		}

		#endregion // ExtendRangeForMergedCells

		#region GetActiveCellRange

		internal SpreadsheetCellRange GetActiveCellRange()
		{
			// Verify may fix the index or reset the selection first, so the indexer never reads
			// past the end.
			this.Verify();
			return this.CellRanges[this.ActiveCellRangeIndex];
		}

		#endregion // GetActiveCellRange

		#region GetCellRange

		/// <summary>
		/// Returns a range that contains the specified cell.
		/// </summary>
		/// <param name="cell">The cell.</param>
		/// <returns>A range that contains the specified cell.</returns>
		/// <remarks>This method will extend the range to contain merged cells as necessary.</remarks>
		internal virtual SpreadsheetCellRange GetCellRange(SpreadsheetCell cell)
		{
			return new SpreadsheetCellRange(cell.Row, cell.Column);
		}

		#endregion // GetCellRange

		#region GetCellRangeUnion

		/// <summary>
		/// Returns the union of all ranges.
		/// </summary>
		/// <param name="adjustRowColumnSelection">
		/// Specifies that row or column selections should be extended to also include row or column selections.
		/// </param>
		/// <returns>The unoion of all ranges.</returns>
		/// <remarks>
		/// This method is used to determine the range to be moved/copied/deleted.
		/// </remarks>
		internal SpreadsheetCellRange GetCellRangeUnion(bool adjustRowColumnSelection)
		{
			SpreadsheetCellRange union = SpreadsheetCellRange.Empty;
			SpreadsheetCell activeCell = this.ActiveCell;

			for (int i = 0; i < this.CellRanges.Count; i++)
			{
				SpreadsheetCellRange range = this.CellRanges[i];

				bool isRowSelection = this.IsRowSelection(range);
				bool isColumnSelection = this.IsColumnSelection(range);

				// A range that is both a full row and a full column, or neither, is added
				// unchanged. Only a pure row or pure column selection is cut down when
				// adjustRowColumnSelection is set.
				if (isRowSelection == isColumnSelection || !adjustRowColumnSelection)
				{
					// just add the range as-is
					union = union.Union(range);
				}
				else if (isColumnSelection)
				{
					// row selections
					// add the entire set of row selections if there are any (column selection + row selections
					// must adjusted if at the same time)
					if (this.SelectedRows.Count > 0)
					{
						for (int j = 0; j < this.SelectedRows.Count; j++)
							union = union.Union(new SpreadsheetCellRange(this.SelectedRows[j].Start, range.FirstColumn, this.SelectedRows[j].End, range.LastColumn));
					}
					else
						union = union.Union(new SpreadsheetCellRange(activeCell.Row, range.FirstColumn, activeCell.Row, range.LastColumn));
				}
				else
				{
					// column Selection
					// add the entire set of column selections if there are any (column selection + row selections
					// must adjusted if at the same time)
					if (this.SelectedColumns.Count > 0)
					{
						for (int j = 0; j < this.SelectedColumns.Count; j++)
							union = union.Union(new SpreadsheetCellRange(range.FirstRow, this.SelectedColumns[j].Start, range.LastRow, this.SelectedColumns[j].End));
					}
					else
						union = union.Union(new SpreadsheetCellRange(range.FirstRow, activeCell.Column, range.LastRow, activeCell.Column));
				}
			}

			return union;
		}

		#endregion // GetCellRangeUnion
		
		#region IntersectsWith

		internal bool IntersectsWith(SpreadsheetCellRange range)
		{
			for (int i = 0; i < _cellRanges.Count; i++)
			{
				SpreadsheetCellRange cellRange = _cellRanges[i];
				if (cellRange.IntersectsWith(range))
					return true;
			}
			return false;
		}

		#endregion // IntersectsWith

		#region IsColumnSelection

		/// <summary>
		/// If <paramref name="range"/> is a column selection, returns true. Otherwise, false.
		/// 
		/// </summary>
		/// <param name="range">The range to check.</param>
		/// <returns>True if <paramref name="range"/> is a column selection. Otherwise, false.</returns>
		internal bool IsColumnSelection(SpreadsheetCellRange range)
		{
			// A range spans whole columns when it covers every available row.
			return range.FirstRow <= _availableRowRange.Start && range.LastRow >= _availableRowRange.End;
		}

		#endregion // IsColumnSelection

		#region IsRowSelection

		/// <summary>
		/// If <paramref name="range"/> is a row selection, returns true. Otherwise, false.
		/// 
		/// </summary>
		/// <param name="range">The range to check.</param>
		/// <returns>True if <paramref name="range"/> is a row selection. Otherwise, false.</returns>
		internal bool IsRowSelection(SpreadsheetCellRange range)
		{
			return range.FirstColumn <= _availableColumnRange.Start && range.LastColumn >= _availableColumnRange.End;
		}

		#endregion // IsRowSelection

		#region OnActiveCellChanging

		internal virtual bool OnActiveCellChanging(SpreadsheetCell newActiveCell)
		{
			return true;
		}

		#endregion // OnActiveCellChanging

		#region OnBeforeSelectionMouseDown

		internal virtual bool OnBeforeSelectionMouseDown()
		{
			return true;
		}

		#endregion // OnBeforeSelectionMouseDown

		#region OnSelectionChanged

		internal virtual void OnSelectionChanged()
		{
			// clear caches
			_hasMixedCellSelection = null;
			// These are the caches behind HasMixedCellSelection and HasOverlappingRanges, which
			// are recomputed on the next read.
			_hasOverlappingSelection = null;
		}

		#endregion // OnSelectionChanged

		#region ReplaceActiveCellRange

		internal bool ReplaceActiveCellRange(SpreadsheetCell cell)
		{
			return this.ReplaceActiveCellRangeImpl(GetCellRange(cell), cell);
		}

		#endregion // ReplaceActiveCellRange

		#region ResetSelection

		internal bool ResetSelection(SpreadsheetCell cell)
		{
			SpreadsheetCellRange range = GetCellRange(cell);
			return this.ResetSelection(range, cell);
		}

		#endregion // ResetSelection 

		#region Verify

		internal void Verify()
		{
			// look to the right of the currently active range
			for (int i = _activeCellRangeIndex; i < _cellRangesSource.Count; i++)
			{
				SpreadsheetCellRange range = _cellRangesSource[i];
				if (range.Contains(_activeCell))
				{
					_activeCellRangeIndex = i;
					return;
				}
			}

			// If the search to the right found nothing, it then scans left from the old index, so
			// the result is the nearest range that holds the cell.
			if (_activeCellRangeIndex > 0)
			{
				// look to the left of the currently active range
				for (int i = _activeCellRangeIndex - 1; i >= 0; i--)
				{
					if (_cellRangesSource[i].Contains(_activeCell))
					{
						_activeCellRangeIndex = i;
						return;
					}
				}
			}

			// the current active range doesn't contain the current selection, reset the active range
			this.ResetSelection(_activeCell);
		}

		#endregion // Verify

		#region VerifyActiveCellResolved

		internal void VerifyActiveCellResolved()
		{
			this.SetProperties(this.ActiveCell, this.ActiveCellRangeIndex, this.GetCellRange(this.ActiveCell));
		}

		#endregion // VerifyActiveCellResolved

		#endregion // Methods

		#endregion // Internal

		#region Private Members

		#region Methods

		#region AddActiveCellRange

		/// <summary>
		/// Adds a new range with the specified active cell.
		/// </summary>
		/// <param name="range">The range to add.</param>
		/// <param name="cell">The new active cell.</param>
		/// <param name="cellAsRange">The cell's containing region as a cell range.</param>
		/// <returns>True if the range was added. Otherwise, false.</returns>
		private bool AddActiveCellRangeImpl(SpreadsheetCellRange range, SpreadsheetCell cell, SpreadsheetCellRange cellAsRange)
		{
			// The changing hook runs before any mutation, so a veto leaves the selection
			// untouched.
			if (cell != this.ActiveCell && OnActiveCellChanging(cell) == false)
				return false;

			using (CreateSelectionLock())
			{
				try
				{
					_cellRangesSource.BeginUpdate();
					_cellRangesSource.Add(range);
					// The new range is appended, so it becomes the active range at index Count -
					// 1.
					this.SetProperties(cell, _cellRangesSource.Count - 1, cellAsRange);
				}
				finally
				{
					_cellRangesSource.EndUpdate();
				}
			}

			OnSelectionChanged();

			return true;
		}

		#endregion // AddActiveCellRange

		#region GetColumnRange

		private Range<int> GetColumnRange(SpreadsheetCellRange range)
		{
			return new Range<int>(range.FirstColumn, range.LastColumn);
		}

		#endregion // GetColumnRange

		#region GetHasMixedCellSelection

		private bool GetHasMixedCellSelection()
		{
			// we can only be mixed, if there is more than one cell range
			if (this._cellRanges.Count < 2)
				return false;

			bool hasColumnSelection = false;
			bool hasRowSelection = false;
			bool hasNormalSelection = false;
			foreach (SpreadsheetCellRange range in _cellRanges)
			{
				bool hasRegularSelection = true;
				if (this.IsColumnSelection(range))
				{
					hasColumnSelection = true;
					hasRegularSelection = false;
				}
				if (this.IsRowSelection(range))
				{
					hasRowSelection = true;
					hasRegularSelection = false;
				}
				if (hasRegularSelection)
					hasNormalSelection = true;
			}

			// see if a regular cell range mixed with something else
			if (hasNormalSelection)
				return hasRowSelection || hasColumnSelection;

			// only row and column selections remain, which are not considered mixed
			return false;
		}

		#endregion // GetHasMixedCellSelection

		#region GetRowRange

		private Range<int> GetRowRange(SpreadsheetCellRange range)
		{
			return new Range<int>(range.FirstRow, range.LastRow);
		}

		#endregion // GetRowRange

		#region ReplaceActiveCellRange

		/// <summary>
		/// Replaces the active cell range with the specified range.
		/// </summary>
		/// <param name="range">The range to add.</param>
		/// <param name="activeCell">The new active cell.</param>
		/// <returns>True if the active cell range was changed. Otherwise, false.</returns>
		private bool ReplaceActiveCellRangeImpl(SpreadsheetCellRange range, SpreadsheetCell activeCell)
		{
			// The range is replaced in place at the current active index; the ranges before and
			// after it stay as they are.
			bool rangeChanged =
				!_cellRangesSource[this.ActiveCellRangeIndex].Equals(range);
			bool activeCellChanged = activeCell != this.ActiveCell;

			if (activeCellChanged)
			{
				// fire the event before we change the active range
				if (OnActiveCellChanging(activeCell) == false)
					return false;
			}

			using (CreateSelectionLock())
			{
				try
				{
					if (rangeChanged)
					{
						_cellRangesSource.BeginUpdate();
						_cellRangesSource[this.ActiveCellRangeIndex] = range;
					}

					// The active index is unchanged here. Only the cell and its merged area move,
					// and only when the cell itself changes.
					if (activeCellChanged)
						this.SetProperties(activeCell, this.ActiveCellRangeIndex, this.GetCellRange(activeCell));
				}
				finally
				{
					if (rangeChanged)
						_cellRangesSource.EndUpdate();
				}
			}

			if (rangeChanged)
				OnSelectionChanged();

			return true;
		}
		#endregion // ReplaceActiveCellRange

		#region SetProperties

		private void SetProperties(SpreadsheetCell activeCell, int newActiveRangeIndex, SpreadsheetCellRange activeCellRange)
		{
			int oldActiveCellRangeIndex = this.ActiveCellRangeIndex;
			SpreadsheetCellRange oldActiveCellAsRange = this.ActiveCellAsRange;
			SpreadsheetCell oldActiveCell = this.ActiveCell;

			// set the backing fields
			_activeCellRangeIndex = newActiveRangeIndex;
			_activeCellAsRange = activeCellRange;
			_activeCell = activeCell;

			// fire the proper events
			if (oldActiveCellRangeIndex != newActiveRangeIndex)
				this.OnPropertyChanged("ActiveCellRangeIndex");
			if (oldActiveCellAsRange != activeCellRange)
				this.OnPropertyChanged("ActiveCellAsRange");
			if (oldActiveCell != activeCell)
				this.OnPropertyChanged("ActiveCell");
		}

		#endregion // SetProperties

		#region DoesMatchCurrentSelection

		internal bool DoesMatchCurrentSelection(SpreadsheetCellRange range)
		{
			// True only for a selection with exactly one range that equals the given range.
			return _cellRanges.Count == 1 && range.Equals(_cellRanges[0]);
		}

		#endregion // DoesMatchCurrentSelection

		#endregion // Methods

		#endregion // Private Members
	}

	#region SelectionSnapshot Class

	/// <summary>
	/// An immutable capture of a selection. The worksheet is held weakly, so a snapshot does not
	/// keep the sheet alive.
	/// </summary>
	internal class SelectionSnapshot : IEquatable<SelectionSnapshot>
	{
		#region Members

		internal readonly SpreadsheetCellRange[] CellRanges;
		internal readonly int ActiveCellRangeIndex;
		internal readonly SpreadsheetCell ActiveCell;
		private WeakReference _worksheet;

		#endregion // Members

		#region Constructor
		internal SelectionSnapshot(Synetors.Documents.Excel.Worksheet worksheet, SpreadsheetCellRange[] cellRanges, SpreadsheetCell activeCell, int activeCellRangeIndex)
		{
			_worksheet = new WeakReference(worksheet);

			this.ActiveCell = activeCell;
			this.CellRanges = cellRanges;
			this.ActiveCellRangeIndex = activeCellRangeIndex;
		}
		#endregion // Constructor

		#region Properties and Indexers

		#region Worksheet
		internal Synetors.Documents.Excel.Worksheet Worksheet
		{
			get
			{
				return CoreUtilities.GetWeakReferenceTargetSafe(_worksheet) as Synetors.Documents.Excel.Worksheet;
			}
		}
		#endregion // Worksheet

		#endregion // Properties and Indexers

		#region Methods

		#region Create

		internal static SelectionSnapshot Create(Synetors.Documents.Excel.Worksheet worksheet, SpreadsheetSelection selection)
		{
			return new SelectionSnapshot(worksheet, selection.CellRanges.ToArray(), selection.ActiveCell, selection.ActiveCellRangeIndex);
		}

		internal static SelectionSnapshot Create(Synetors.Documents.Excel.Worksheet worksheet, SpreadsheetCellRange range)
		{
			return Create(worksheet, range, range.UpperLeft);
		}

		internal static SelectionSnapshot Create(Synetors.Documents.Excel.Worksheet worksheet, SpreadsheetCellRange range, SpreadsheetCell activeCell)
		{
			return new SelectionSnapshot(worksheet, new SpreadsheetCellRange[] { range }, activeCell, 0);
		}

		#endregion // Create

		#region Equals

		/// <summary>
		/// Equals is overridden here without GetHashCode, so snapshots should not be used as
		/// dictionary keys.
		/// </summary>
		public bool Equals(SelectionSnapshot other)
		{
			// Equality includes the containing Worksheet because we don't want a snapshot capturing a selection
			// on one worksheet to process through an event for a different worksheet that has the same selection.
			return other != null
				&& ActiveCell.Equals(other.ActiveCell)
				&& ActiveCellRangeIndex == other.ActiveCellRangeIndex
				&& CoreUtilities.AreEqual(CellRanges, other.CellRanges, null)
				&& other.Worksheet == this.Worksheet;
		}

		/// <summary>
		/// Check if the current <see cref="SelectionSnapshot"/> is
		/// the same as the <paramref name="selection"/>, without having
		/// to create an additional <see cref="SelectionSnapshot"/> instance.
		/// </summary>
		/// <param name="worksheet">The worksheet that holds the selection.</param>
		/// <param name="selection">The selection to compare with.</param>
		/// <returns>True if the selections are the same. Otherwise, false.</returns>
		internal bool IsSameSelection(Synetors.Documents.Excel.Worksheet worksheet, SpreadsheetSelection selection)
		{
			return this.ActiveCell.Equals(selection.ActiveCell)
				&& this.ActiveCellRangeIndex == selection.ActiveCellRangeIndex
				&& CoreUtilities.AreEqual(this.CellRanges, selection.CellRanges, null)
				&& this.Worksheet == worksheet;
		}

		#endregion // Equals

		#endregion // Methods
	}

	#endregion // SelectionSnapshot Class
}
