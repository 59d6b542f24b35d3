/*
 * Models the scrollable items of a spreadsheet pane. It holds the visible index range, extents,
 * zoom, DPI and the laid-out item positions, and answers layout, hit-testing and header-state
 * questions from them. Unit conversion and position lookup arrive as delegates assigned by the
 * owner, so they must be set before the offset and fit methods run. Arrays of relative pixel
 * positions are cached and dropped when the scroll offset, the item collection or the zoom
 * changes. While an item is being resized, ActualItemPositions points to a separate copy, leaving
 * the committed positions untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids {
	/// <summary>
	/// Represents the scrollable portion of a <see cref="SpreadsheetPane" />
	/// </summary>
	/// <seealso cref="SpreadsheetPane" />
	public abstract class SpreadsheetScrollRegion : PropertyChangeNotifierExtended, IScrollInfoProvider {
		#region Fields

		private MatrixTransform _zoomTransform;

		SpreadsheetScrollInfo _scrollInfo;
		private Int32 _startIndex;
		private Int32 _endIndex;
		private Double _preferredExtent;
		private Double _reservedExtent;
		private Double _actualExtent;
		private Boolean _isFrozen;
		/// <summary>
		/// GetItemRange reads a positive value here and in the start counterpart as meaning that
		/// the edge item is only partly in view.
		/// </summary>
		private Double _endIndexOutOfViewExtent;
		private Double _startIndexOutOfViewExtent;
		/// <summary>
		/// The committed layout, ordered by ascending Index; the lookups and binary searches below
		/// rely on that order.
		/// </summary>
		private ObservableCollectionExtended<WorksheetItemPosition> _itemPositions;
		/// <summary>
		/// The same object as _itemPositions except while ItemBeingResized has a value, when it
		/// holds a copy.
		/// </summary>
		private ObservableCollectionExtended<WorksheetItemPosition> _actualItemPositions;
		private PageStartScrollCache _currentScrollPageCache;
		private PageStartScrollCache _maxScrollPageCache;
		private SpreadsheetPaneRowColumnSizingMode _sizingMode;
		/// <summary>
		/// These delegates are assigned from outside and called without null checks, so they must
		/// be set before any offset or fit method runs.
		/// </summary>
		private Func<Int64, Double> _convertItemUnitsToPixels;
		private Func<Double, Int64> _convertPixelsToItemUnits;
		private Func<Int32, WorksheetItemPosition> _getItemPosition;
		private Func<Int64, WorksheetItemPosition> _getItemPositionFromOffset;
		private Func<Int32, Int64, IList<WorksheetItemPosition>> _getVisibleItemPositions;
		private Double _zoomLevel;
		private Double _dpiY;
		private Double _dpiX;
		private Func<Int32, String> _getHeaderText;
		private IWorkbookFont _headerFont;
		private SpreadsheetSelection _activeSelection;
		private SpreadsheetScrollRegion _adjacentRowColumn;
		private ISpreadsheetPaneOwner _sheetPaneOwner;
		private Int32 _maxItemIndex;
		private Int32 _maxItemExtent;
		private SpreadsheetResourceProvider _resourceProvider;
		private Int32? _hotTrackedIndex;
		/// <summary>
		/// Cached results of GetRelativeItemPositions, one multiplied by zoom and one not; null
		/// marks a cache as stale.
		/// </summary>
		private Double[] _relativeItemPositionsAdjusted;
		private Double[] _relativeItemPositionsUnadjusted;
		private Int32? _itemBeingResized;
		private Double _itemBeingResizedRelativeEdge;
		private Int32? _previousVisibleItemIndex;
		private Int32? _nextVisibleItemIndex;
		private WorksheetProtectedSelectionMode _selectionMode;
		private Boolean _areHeadersVisible = true;

		#endregion //Fields

		#region Constructor

		/// <summary>
		/// Instantiates a new instance of <see cref="SpreadsheetScrollRegion"/>
		/// </summary>
		protected SpreadsheetScrollRegion() {
			// Both objects are registered as listened sub-objects, which is how their changes
			// arrive in OnSubObjectPropertyChanged.
			PropertyChangeListenerList.ManageListenerHelper(ref this._scrollInfo, new SpreadsheetScrollInfo(this), this, false);
			PropertyChangeListenerList.ManageListenerHelper(ref this._itemPositions, new ObservableCollectionExtended<WorksheetItemPosition>(false, false), this, false);
			// The actual positions start out as the committed collection itself, so the setter
			// adds no second listener.
			this.ActualItemPositions = this._itemPositions;
		}

		#endregion //Constructor

		#region Methods

		#region Public Methods



		#endregion //Public Methods

		#region Internal Methods

		/// <summary>
		/// ContainsIndex binary-searches this list and HasAnyVisibleSelection reads its first and
		/// last entries, so implementations should return ranges sorted by Start and not
		/// overlapping.
		/// </summary>
		internal abstract IList<Range<Int32>> GetFullySelectedItems();


		internal abstract IList<Range<Int32>> GetItemsWithSelection();


		/// <summary>
		/// A change to the offset, or a blank property name standing for every property, makes both
		/// cached arrays stale.
		/// </summary>
		internal override void OnSubObjectPropertyChanged(Object sender, String property, Object extraInfo) {
			if (sender == this._scrollInfo) {
				if (String.IsNullOrEmpty(property) || property == "Offset") {
					this._relativeItemPositionsAdjusted = this._relativeItemPositionsUnadjusted = null;
				}
			}
			else if (sender == this._itemPositions && null != extraInfo as System.Collections.Specialized.NotifyCollectionChangedEventArgs) {
				this._relativeItemPositionsAdjusted = this._relativeItemPositionsUnadjusted = null;
			}
			base.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}


		#endregion //Internal Methods

		#region Private Methods

		#endregion //Private Methods

		#region Static Utility Methods

		/// <summary>
		/// The comparer returns -1 when a range ends before the index, 1 when it starts after it,
		/// and 0 when it contains it. For ranges [2-4] and [7-9], index 8 matches the second range
		/// and index 5 matches neither. A null or empty list gives false.
		/// </summary>
		private static bool ContainsIndex(int index, IList<Range<int>> sortedRanges) {
			if (sortedRanges != null && sortedRanges.Count > 0) {
				Func<Range<int>, int, int> compareIndex = null;
				compareIndex = (r, i) =>
					r.End < i ? -1 :
					 r.Start > i ? 1 : 0;

				return CoreUtilities.BinarySearch(sortedRanges, compareIndex, index) >= 0;
			}

			return false;
		}

		#endregion //Static Utility Methods

		#endregion //Methods

		#region Properties

		#region Public Properties

		/// <summary>
		/// Gets the width of the scrolling region.
		/// </summary>
		public Double ActualExtent {
			get { return this._actualExtent; }
			internal set { this.SetField(ref this._actualExtent, value, "ActualExtent"); }
		}


		#region EndIndex

		/// <summary>
		/// Gets the last visible index of the scrollable region.
		/// </summary>
		public Int32 EndIndex {
			get { return this._endIndex; }
			internal set { this.SetField(ref this._endIndex, value, "EndIndex"); }
		}

		#endregion //EndIndex

		#region IsFrozen

		/// <summary>
		/// Gets a value indicating whether this <see cref="SpreadsheetScrollRegion"/> is frozen
		/// </summary>
		public Boolean IsFrozen {
			get { return this._isFrozen; }
			internal set { this.SetField(ref this._isFrozen, value, "IsFrozen"); }
		}

		#endregion //IsFrozen

		#region StartIndex

		/// <summary>
		/// Gets the first visible index of the scrollable region.
		/// </summary>
		public Int32 StartIndex {
			get { return this._startIndex; }
			internal set { this.SetField(ref this._startIndex, value, "StartIndex"); }
		}

		#endregion //StartIndex

		#endregion //Public Properties

		#region Internal Properties

		internal SpreadsheetSelection ActiveSelection { 
			get { return _activeSelection; }
			set { 
				if ( value != _activeSelection ) {
					PropertyChangeListenerList.ManageListenerHelper(ref this._activeSelection, value, this, true); 
					this.OnPropertyChanged("ActiveSelection"); 
				} 
			}
		}


		internal ObservableCollectionExtended<WorksheetItemPosition> ActualItemPositions {
			get { return _actualItemPositions; }
			private set {
				// The committed collection already has its listener from the constructor, so a
				// listener is only added to a distinct copy and removed again when that copy is
				// replaced.
				if (_actualItemPositions != value) {
					if (_actualItemPositions != this.ItemPositions && _actualItemPositions != null)
						SpreadsheetUtilities.RemoveListener(_actualItemPositions, this);

					_actualItemPositions = value;

					if (value != null && value != this.ItemPositions)
						SpreadsheetUtilities.AddListener(_actualItemPositions, this, true);

					this.OnPropertyChanged("ActualItemPositions");
				}
			}
		}


		internal SpreadsheetScrollRegion AdjacentRowColumn {
			get { return _adjacentRowColumn; }
			set { this.SetField(ref _adjacentRowColumn, value, "AdjacentRowColumn"); }
		}


		internal Boolean AreHeadersVisible {
			get { return this._areHeadersVisible; }
			set { this.SetField(ref this._areHeadersVisible, value, "AreHeadersVisible"); }
		}


		internal Double CachedScrollMidpoint { get; set; }


		internal Double CachedScrollMidpointExtent { get; set; }


		internal Func<Int64, Double> ConvertItemUnitsToPixels {
			get { return _convertItemUnitsToPixels; }
			set { _convertItemUnitsToPixels = value; }
		}


		internal Func<Double, Int64> ConvertPixelsToItemUnits {
			get { return _convertPixelsToItemUnits; }
			set { _convertPixelsToItemUnits = value; }
		}


		internal PageStartScrollCache CurrentScrollPageCache {
			get { return _currentScrollPageCache; }
			set { this.SetField(ref this._currentScrollPageCache, value, "CurrentScrollPageCache"); }
		}


		internal Double DpiX {
			get { return _dpiX; }
			set { this.SetField(ref this._dpiX, value, "DpiX"); }
		}

		internal Double DpiY {
			get { return _dpiY; }
			set { this.SetField(ref this._dpiY, value, "DpiY"); }
		}


		internal Double EndIndexOutOfViewExtent {
			get { return _endIndexOutOfViewExtent; }
			set { _endIndexOutOfViewExtent = value; }
		}


		internal Func<Int32, String> GetHeaderText {
			get { return this._getHeaderText; }
			set { this.SetField(ref this._getHeaderText, value, "GetHeaderText"); }
		}


		internal Func<Int32, WorksheetItemPosition> GetItemPosition {
			get { return _getItemPosition; }
			set { _getItemPosition = value; }
		}


		internal Func<Int64, WorksheetItemPosition> GetItemPositionFromOffset {
			get { return _getItemPositionFromOffset; }
			set { _getItemPositionFromOffset = value; }
		}


		internal Func<Int32, Int64, IList<WorksheetItemPosition>> GetVisibleItemPositions {
			get { return _getVisibleItemPositions; }
			set { _getVisibleItemPositions = value; }
		}


		internal Transform ZoomTransform {
			get {
				// The transform is created lazily on first read; after that, OnZoomLevelChanged
				// keeps it in step with the zoom.
				if (this._zoomTransform == null) {
					SpreadsheetUtilities.InitializeZoomTransform(ref this._zoomTransform, this.ZoomLevel);
				}

				return this._zoomTransform;
			}
		}


		internal IWorkbookFont HeaderFont {
			get { return this._headerFont; }
			set { this.SetField(ref this._headerFont, value, "HeaderFont"); }
		}


		internal Int32? HotTrackedIndex {
			get { return _hotTrackedIndex; }
			set { this.SetField(ref this._hotTrackedIndex, value, "HotTrackedIndex"); }
		}


		internal Int32? ItemBeingResized {
			get {
				return _itemBeingResized;
			}
			set {
				// A non-null value snapshots ItemPositions into a fresh copy, including when
				// switching directly from one item to another. Setting null points back to the
				// committed collection and drops the copy.
				if (value != _itemBeingResized) {
					_itemBeingResized = value;
					if ( _itemBeingResized == null ) {
						this.ActualItemPositions = this.ItemPositions;
					}
					else {
						var copy = new ObservableCollectionExtended<WorksheetItemPosition>();
						copy.ReInitialize(this.ItemPositions);
						this.ActualItemPositions = copy;
					}

					this.OnPropertyChanged("ItemBeingResized");
				}
			}
		}


		internal Double ItemBeingResizedRelativeEdge {
			get { return _itemBeingResizedRelativeEdge; }
			set { this.SetField(ref this._itemBeingResizedRelativeEdge, value, "ItemBeingResizedRelativeEdge"); }
		}


		internal ObservableCollectionExtended<WorksheetItemPosition> ItemPositions { get { return this._itemPositions; } }


		internal int MaxItemExtent {
			get { return _maxItemExtent; }
			set { this.SetField(ref this._maxItemExtent, value, "MaxItemExtent"); }
		}


		internal int MaxItemIndex {
			get { return _maxItemIndex; }
			set { this.SetField(ref this._maxItemIndex, value, "MaxItemIndex"); }
		}


		internal PageStartScrollCache MaxScrollPageCache {
			get { return _maxScrollPageCache; }
			set { this.SetField(ref this._maxScrollPageCache, value, "MaxScrollPageCache"); }
		}


		internal Int32? NextVisibleItemIndex {
			get { return _nextVisibleItemIndex; }
			set { this.SetField(ref this._nextVisibleItemIndex, value, "NextVisibleItemIndex"); }
		}


		internal Double PreferredExtent {
			get { return _preferredExtent; }
			set {
				// Both this setter and the ReservedExtent setter raise PreferredExtentResolved,
				// because it depends on both values.
				if (this.SetField(ref this._preferredExtent, value, "PreferredExtent")) {
					this.OnPropertyChanged("PreferredExtentResolved");
				}
			}
		}


		/// <summary>
		/// Preferred 300 with reserved 40 gives 260; reserved 350 gives 0 rather than -50.
		/// </summary>
		internal Double PreferredExtentResolved { get { return Math.Max(_preferredExtent - _reservedExtent, 0); } }


		internal Int32? PreviousVisibleItemIndex {
			get { return _previousVisibleItemIndex; }
			set { this.SetField(ref this._previousVisibleItemIndex, value, "PreviousVisibleItemIndex"); }
		}


		internal Double ReservedExtent {
			get { return _reservedExtent; }
			set {
				if (this.SetField(ref this._reservedExtent, value, "ReservedExtent")) {
					this.OnPropertyChanged("PreferredExtentResolved");
				}
			}
		}


		internal SpreadsheetResourceProvider ResourceProvider {
			get { return _resourceProvider; }
			set {
				if (value != _resourceProvider) {
					PropertyChangeListenerList.ManageListenerHelper(ref this._resourceProvider, value, this, true);
					this.OnPropertyChanged("ResourceProvider");
				}
			}
		}


		internal SpreadsheetScrollInfo ScrollInfo { get { return this._scrollInfo; } }


		internal WorksheetProtectedSelectionMode SelectionMode { 
			get { return _selectionMode; }
			set { this.SetField(ref this._selectionMode, value, "SelectionMode"); }
		}


		internal Action<Int32, Int32> SetItemExtent { get; set; }

		internal Action<Int32, Range<Int32>[]> SetItemExtentForMany { get; set; }

		internal Action<Int32> SetItemExtentForAll { get; set; }


		internal ISpreadsheetPaneOwner SheetPaneOwner {
			get { return _sheetPaneOwner; }
			set { _sheetPaneOwner = value; }
		}


		internal SpreadsheetPaneRowColumnSizingMode SizingMode {
			get { return _sizingMode; }
			set { this.SetField(ref this._sizingMode, value, "SizingMode"); }
		}


		internal Double StartIndexOutOfViewExtent {
			get { return _startIndexOutOfViewExtent; }
			set { _startIndexOutOfViewExtent = value; }
		}

		internal Double ZoomLevel {
			get { return _zoomLevel; }
			set {
				if (value != _zoomLevel) {
					_zoomLevel = value;
					// Only the zoom-adjusted cache is cleared, because the unadjusted offsets do
					// not depend on zoom.
					this._relativeItemPositionsAdjusted = null;

					this.OnZoomLevelChanged();

					this.OnPropertyChanged("ZoomLevel");
				}
			}
		}


		private void OnZoomLevelChanged() {
			if (null != this._zoomTransform) {
				SpreadsheetUtilities.InitializeZoomTransform(ref this._zoomTransform, this.ZoomLevel);
			}
		}


		#endregion //Internal Properties

		#endregion //Properties

		#region Methods For Internal Use



		/// <summary>
		/// Full selection takes priority, and its hot-tracked form wins over the plain form.
		/// Partial selection shows only when the item is not hot-tracked; a hot-tracked, partly
		/// selected header returns IsHotTracked.
		/// </summary>
		internal SpreadsheetHeaderState GetHeaderState(Int32 index) {
			Boolean isHotTracked = index == this._hotTrackedIndex && null != this._hotTrackedIndex;
			// The cheap visibility check runs first, so the binary searches are skipped when no
			// selection overlaps the visible range.
			if (this.HasAnyVisibleSelection() && this.HasSelection(index)) {
				if (this.IsSelected(index)) {
					return isHotTracked
						? SpreadsheetHeaderState.IsHotTrackedSelected
						: SpreadsheetHeaderState.IsSelected;
				}
				else if (!isHotTracked) {
					return SpreadsheetHeaderState.HasCellsWithSelection;
				}
			}

			if (isHotTracked) {
				return SpreadsheetHeaderState.IsHotTracked;
			}

			return SpreadsheetHeaderState.Normal;
		}


		internal WorksheetItemPosition GetItemFromRelativeOffset(double relativeOffset) {
			WorksheetItemPosition position;
			// The success flag is discarded, so the caller gets the looked-up position even when
			// the offset falls outside it.
			this.TryGetItemFromRelativeOffset(relativeOffset, out position);
			return position;
		}


		internal int GetItemPositionIndexFromActualIndex(int itemIndex) {
			// Only indices inside StartIndex..EndIndex are scanned. A hidden or out-of-view index
			// returns -1.
			if (itemIndex >= this.StartIndex && itemIndex <= this.EndIndex) {
				for (var i = 0; i < _itemPositions.Count; i++)
					if (_itemPositions[i].Index == itemIndex)
						return i;
			}

			return -1;
		}


		/// <summary>
		/// Example: Start 10, End 20, a positive end out-of-view extent and a start extent of 0
		/// give 10..19. The guards stop a single-item range such as 10..10 from shrinking or
		/// inverting.
		/// </summary>
		internal Range<int> GetItemRange(bool ignorePartiallyVisible) {
			var startIndex = this.StartIndex;
			var endIndex = this.EndIndex;

			if (ignorePartiallyVisible) {
				if (this.EndIndexOutOfViewExtent > 0 && endIndex > startIndex)
					endIndex--;

				if (this.StartIndexOutOfViewExtent > 0 && startIndex < endIndex)
					startIndex++;
			}

			return new Range<int>(startIndex, endIndex);
		}


		internal IList<WorksheetItemPosition> GetItemsThatWouldFit(int startIndex) {
			if (startIndex > this.MaxItemIndex)
				return new WorksheetItemPosition[0];


			// The actual extent is in zoomed pixels, so dividing by zoom gives unzoomed pixels
			// before they are converted to item units; 600 pixels at zoom 1.5 becomes 400.
			var actualExtent = this.ActualExtent / this.ZoomLevel;
			long pixelExtent = this.ConvertPixelsToItemUnits(actualExtent);

			return this._getVisibleItemPositions(startIndex, pixelExtent);
		}


		/// <summary>
		/// The array has count+1 entries: the near edge of each item, then the far edge of the last
		/// item. Items at relative 0 and 20, with the last one 15 wide, give [0, 20, 35]; with
		/// adjustForZoom at zoom 2 they give [0, 40, 70].
		/// </summary>
		internal Double[] GetRelativeItemPositions(Boolean adjustForZoom, Boolean useActualItemPositions = false) {
			var itemPositions = useActualItemPositions ? this._actualItemPositions : this._itemPositions;
			var phasearray = adjustForZoom ? this._relativeItemPositionsAdjusted : this._relativeItemPositionsUnadjusted;

			// The caches belong to the committed collection only, so during a resize the copy's
			// array is rebuilt on every call.
			if (itemPositions != this._itemPositions)
				phasearray = null;

			if (phasearray == null) {
				var count = itemPositions.Count;
				// An empty result is not stored, so it is recomputed on each call.
				if (count == 0)
					phasearray = new Double[0];
				else {
					var zoom = adjustForZoom ? this.ZoomLevel : 1;
					phasearray = new Double[count + 1];

					for (var i = 0; i < count; i++)
						phasearray[i] = this.GetRelativeOffset(itemPositions[i], true) * zoom;

					phasearray[count] = this.GetRelativeOffset(itemPositions[count - 1], false) * zoom;

					if (itemPositions == _itemPositions) {
						if (adjustForZoom)
							_relativeItemPositionsAdjusted = phasearray;
						else
							_relativeItemPositionsUnadjusted = phasearray;
					}
				}
			}

			return phasearray;
		}


		internal Double GetRelativeOffset(WorksheetItemPosition pos, Boolean near) {
			var offset = pos.Offset;
			if (false == near)
				offset += pos.Extent;

			// The scroll offset is rounded away from zero to whole item units before the
			// subtraction. An item at 1000, 200 wide, with the offset at 899.5, gives a far edge
			// of 1200 - 900 = 300 units, and that value is then converted to pixels.
			offset -= (Int64)Math.Round(this._scrollInfo.Offset, MidpointRounding.AwayFromZero);

			return ConvertItemUnitsToPixels(offset);
		}


		internal Double GetRelativeOffset(Int32 itemIndex, Boolean near) {
			WorksheetItemPosition itemPosition;

			var count = this.ItemPositions.Count;
			var itemPositions = this.ItemPositions;

			// If we are outside the range of existing item positions, we must call out to GetItemPosition.
			if (count == 0 || itemIndex < itemPositions[0].Index || itemIndex > itemPositions[count - 1].Index)
				itemPosition = GetItemPosition(itemIndex);
			else {
				var itemIndexIdx = CoreUtilities.BinarySearch(itemPositions, (item, idx) => item.Index.CompareTo(idx), itemIndex);
				// A miss yields the complement of the insertion point, which is the next laid-out
				// item with a higher index. Its near edge is used, so a hidden index maps to the
				// start of the following visible item. The earlier bounds check keeps the
				// insertion point below count.
				if (itemIndexIdx < 0) {
					near = true;
					itemIndexIdx = ~itemIndexIdx;
				}

				itemPosition = itemPositions[itemIndexIdx];
			}

			return this.GetRelativeOffset(itemPosition, near);
		}


		/// <summary>
		/// Returns the slot of the first laid-out item whose index lies in startIndex..endIndex. It
		/// returns -1 when the range misses the visible span or when the first index at or after
		/// startIndex is beyond endIndex.
		/// </summary>
		internal Int32 GetStartingItemPositionIndexFromActualIndex(int startIndex, int endIndex) {
			if (endIndex >= this.StartIndex && startIndex <= this.EndIndex) {
				for (var i = 0; i < _itemPositions.Count; i++) {
					var currentIndex = _itemPositions[i].Index;
					// We want to find the first item 
					// based on the index
					if (startIndex <= currentIndex) {
						// If this index is larger then the end index 
						// there is no item and we should continue
						if (currentIndex > endIndex)
							return -1;

						return i;
					}
				}
			}

			return -1;
		}


		internal Boolean HasAnyVisibleSelection() {
			var selections = this.GetItemsWithSelection();
			// The first range's Start and the last range's End form a bounding span, which is
			// tested for overlap with StartIndex..EndIndex.
			return null != selections
				&& selections.Count > 0
				&& (selections.First().Start <= this.EndIndex && !(selections.Last().End < this.StartIndex))
				;
		}


		internal Boolean HasSelection(Int32 index) {
			// NoCells mode suppresses all selection highlighting in the headers.
			if (this.SelectionMode == WorksheetProtectedSelectionMode.NoCells)
				return false;

			var ranges = this.GetItemsWithSelection();
			return SpreadsheetScrollRegion.ContainsIndex(index, ranges);
		}


		/// <summary>
		/// A gap greater than 1 between neighbouring indices means hidden items lie between them;
		/// for example, indices 3 and 6 give true. For the last slot, the gap is measured to
		/// NextVisibleItemIndex, or, when that is unknown, the item counts as followed by hidden
		/// ones unless it is MaxItemIndex. A slot past the end gives false.
		/// </summary>
		internal Boolean IsNextItemHidden(Int32 itemPositionIndex, Boolean useActualItemPositions = false) {
			var itemPositions = useActualItemPositions ? this._actualItemPositions : this._itemPositions;

			if (itemPositions.Count > 0 && itemPositionIndex < itemPositions.Count) {
				if (itemPositionIndex == itemPositions.Count - 1) {
					var itemIndex = itemPositions[itemPositions.Count - 1].Index;

					if (!_nextVisibleItemIndex.HasValue)
						return itemIndex != this.MaxItemIndex;
					else
						return _nextVisibleItemIndex.Value - itemIndex > 1;
				}
				else {
					var itemIndex = itemPositions[itemPositionIndex + 1].Index;
					return itemIndex - itemPositions[itemPositionIndex].Index > 1
						;
				}
			}

			return false;
		}


		/// <summary>
		/// For the first slot, the gap is measured back to PreviousVisibleItemIndex, or, when that
		/// is unknown, hidden items are reported whenever the first index is above 0.
		/// </summary>
		internal Boolean IsPreviousItemHidden(Int32 itemPositionIndex, Boolean useActualItemPositions = false) {
			var itemPositions = useActualItemPositions ? this._actualItemPositions : this._itemPositions;

			if (itemPositions.Count > 0 && itemPositionIndex < itemPositions.Count) {
				if (itemPositionIndex == 0) {
					if (!_previousVisibleItemIndex.HasValue)
						return itemPositions[0].Index > 0;
					else
						return itemPositions[0].Index - _previousVisibleItemIndex.Value > 1;
				}
				else
					return itemPositions[itemPositionIndex].Index - itemPositions[itemPositionIndex - 1].Index > 1;
			}

			return false;
		}


		internal Boolean IsSelected(Int32 index) {
			// NoCells mode reports nothing as fully selected.
			if (this.SelectionMode == WorksheetProtectedSelectionMode.NoCells)
				return false;

			var ranges = this.GetFullySelectedItems();
			return SpreadsheetScrollRegion.ContainsIndex(index, ranges);
		}


		internal Boolean TryGetItemFromRelativeOffset(Double relativeOffset, out WorksheetItemPosition position) {
			// Need to consider the initial offset of the scroll region and also add the relative offset
			// Then to determine the actual item limit to a minimum of 0 for the item offset
			var scrolledOffset = this.ConvertItemUnitsToPixels((long)Math.Round(_scrollInfo.Offset, MidpointRounding.AwayFromZero));
			scrolledOffset += relativeOffset;
			var itemPixelOffset = this.ConvertPixelsToItemUnits(Math.Max(scrolledOffset, 0));

			position = this.GetItemPositionFromOffset(itemPixelOffset);
			// True only when the converted offset lies within the returned item's half-open span
			// from Offset to End.
			return position.Offset <= itemPixelOffset && itemPixelOffset < position.End;
		}

		#endregion //Methods For Internal Use

		#region IScrollInfoProvider implementation

		/// <summary>
		/// The interface returns the same instance as the internal ScrollInfo property.
		/// </summary>
		ScrollInfo IScrollInfoProvider.ScrollInfo { get { return _scrollInfo; } }

		#endregion //IScrollInfoProvider implementation
	}

	/// <summary>
	/// Holds the owner's edit-mode flag and the callbacks for cell text, hyperlink visits and
	/// password prompts, each stored through SetField so listeners are notified.
	/// </summary>
	internal class SpreadsheetOwnerState : PropertyChangeNotifierExtended {
		#region Fields

		private bool _isInEditMode;
		private Action<WorksheetHyperlink> _visitHyperlinkAction;
		private Func<SpreadsheetCell, string> _getCellText;
		private Func<LockedEditRangeInfoForOperation, bool> _passwordNeededAction;

		#endregion //Fields

		#region Properties

		#region GetCellText

		public Func<SpreadsheetCell, string> GetCellText {
			get { return this._getCellText; }
			set { this.SetField(ref this._getCellText, value, "GetCellText"); }
		}

		#endregion //GetCellText

		#region IsInEditMode

		internal bool IsInEditMode {
			get { return this._isInEditMode; }
			set { this.SetField(ref this._isInEditMode, value, "IsInEditMode"); }
		}

		#endregion //IsInEditMode

		#region PasswordNeededAction

		public Func<LockedEditRangeInfoForOperation, bool> PasswordNeededAction {
			get { return _passwordNeededAction; }
			set { this.SetField(ref this._passwordNeededAction, value, "PasswordNeededAction"); }
		}

		#endregion //PasswordNeededAction

		#region VisitHyperlinkAction

		public Action<WorksheetHyperlink> VisitHyperlinkAction {
			get { return _visitHyperlinkAction; }
			set { this.SetField(ref this._visitHyperlinkAction, value, "VisitHyperlinkAction"); }
		}

		#endregion //VisitHyperlinkAction

		#endregion //Properties

    }
}
