/*
 * Turns data items into tiles that a grid-bag layout can position, and keeps each tile's geometry
 * between layout passes. An enumerator walks either the maximized items or the scrollable items,
 * starting at a given scroll position and moving in the scroll direction. For each visible tile it
 * generates, it yields a layout item tagged with the side the tile should slide in from. Each
 * LayoutItem wraps one data item and its recycled XamTile and keeps a target, current and original
 * rectangle for animation. It resolves size, span and alignment from per-tile constraints, then
 * from the manager's defaults, then from the element's own properties. The explicit row/column
 * types group a section's items under one grid-bag item, shift their row or column indices to
 * zero, and order them by span.
 */
namespace Synetors.Controls.Layouts
{
	using System;
	using System.Collections;
    using System.Collections.Generic;
	using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using Synetors.Controls.Layouts.Primitives;
	using LayoutUtilities = Synetors.Controls.Layouts.Primitives.LayoutUtilities;
    using Synetors.Collections;
	using Synetors.Controls.Layouts;



    internal partial class TileLayoutManager : ILayoutContainer
    {
        #region LayoutItemGeneratorEnumerator Class

        /// <summary>
        /// Enumerates maximized tiles in list order or scrollable tiles from a start position. It
        /// skips any slot whose container is null or collapsed, and marks the manager's last
        /// scrollable item as generated when the scroll walk runs out.
        /// </summary>
        private class LayoutItemGeneratorEnumerator :
                        IEnumerator<ILayoutItem>
        {
            #region Private Members

            private TileLayoutManager _manager;
            private TileAreaPanel _panel;
            private TileAreaPanel.GenerationCache _genCache;
            /// <summary>
            /// -2 means enumeration has not started. On the first call GetNextIndexToGen replaces
            /// it with 0 or _startIndex, and Reset puts -2 back. In the scroll path, -1 is what
            /// stepping up from position 0 produces, and it ends the walk.
            /// </summary>
            private int _currentLogicalIndex = -2;
            private ILayoutItem _currentItem;
            /// <summary>
            /// Taken once in the constructor. Reset does not refresh it, so items maximized after
            /// construction are not seen.
            /// </summary>
            private int _countMaximized;
            private int _scrollCount;
            private int _startIndex;
            private bool _isEndReached;
            private bool _enumerateMaximizedTiles;
            private IList _items;
            private IList _maximizedItems;
            private Orientation _orientation;
			private ScrollDirection _direction;

            #endregion //Private Members

            #region Constructor

            /// <summary>
            /// Captures the item list, scroll count and maximized list from the manager at this
            /// moment, then calls Reset so the first MoveNext starts from the beginning.
            /// </summary>
            internal LayoutItemGeneratorEnumerator(TileLayoutManager manager, TileAreaPanel.GenerationCache genCache, bool enumerateMaximizedTiles, int startIndex, Orientation orientation,
				ScrollDirection direction)
            {
                _manager = manager;
                _panel = manager._panel;
                _genCache = genCache;
                _enumerateMaximizedTiles = enumerateMaximizedTiles;
                _items = _manager.Items;
                // Upper bound for scroll positions, also snapshotted at construction.
                _scrollCount = _manager.SparseArray.ScrollCount;
                _maximizedItems = _manager._owningManager.MaximizedItemsInternal;
                _countMaximized = _maximizedItems.Count;
                _startIndex = startIndex;
                _orientation = orientation;
				_direction = direction;
                this.Reset();
            }

            #endregion //Constructor

            #region Non Public Methods

            #region EnsureNotEndReached

            private void EnsureNotEndReached()
            {
                // After MoveNext has returned false, both MoveNext and Current throw until Reset
                // is called.
                if (_isEndReached)
                    throw new InvalidOperationException(TileUtilities.GetString("LE_InvalidOperationException_1"));
            }

            #endregion //EnsureNotEndReached	

            #region GetNextIndexToGen

            /// <summary>
            /// Returns the next item index to generate, or -1 when none is left. In maximized mode
            /// it walks the maximized list from 0 and skips items whose info is closed. Otherwise
            /// it reads the item at the current scroll position and then steps one position down or
            /// up.
            /// </summary>
            private int GetNextIndexToGen()
            {
                if (_enumerateMaximizedTiles)
                {
                    if (_countMaximized > 0)
                    {
                        // Only true on the first call. In this path the index only grows, so it
                        // never lands on -1.
                        if (_currentLogicalIndex < -1)
                            _currentLogicalIndex = 0;

                        while (_currentLogicalIndex < _countMaximized)
                        {
                            object item = _maximizedItems[_currentLogicalIndex];
                            _currentLogicalIndex++;
                            ItemTileInfo itemInfoFromItem = _manager.GetItemInfo(item);
                            if (itemInfoFromItem.IsClosed == false)
                                return itemInfoFromItem.Index;
                        }
                    }

                    return -1;
                }

                if (_currentLogicalIndex < -1)
                    _currentLogicalIndex = _startIndex;

                // Ends the walk when the position leaves 0..scrollCount-1. Example: startIndex 2
                // with direction Up yields positions 2, 1 and 0; the position then becomes -1 and
                // the next call returns -1.
                if (_currentLogicalIndex < 0 || _currentLogicalIndex >= _scrollCount)
                    return -1;


                if (_currentLogicalIndex >= _scrollCount)
                    return -1;

                // A null result ends the enumeration even if later positions exist. The position
                // was already advanced, but that does not matter because the end flag stops
                // further calls.
                ItemTileInfo itemInfo = _manager.GetItemAtScrollIndex(_currentLogicalIndex);

                if (_direction == ScrollDirection.Down)
                    _currentLogicalIndex++;
                else
                    _currentLogicalIndex--;

                if (itemInfo == null)
                    return -1;

                return itemInfo.Index;
            }

            #endregion //GetNextIndexToGen

            #endregion //Non Public Methods

            #region IEnumerator<ILayoutItem> Members

            public ILayoutItem Current
            {
                get
                {
                    this.EnsureNotEndReached();

                    if (_currentItem == null)
                        throw new InvalidOperationException(TileUtilities.GetString("LE_InvalidOperationException_2"));

                    return _currentItem;
                }
            }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
            }

            #endregion

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current
            {
                get { return this.Current; }
            }

            /// <summary>
            /// Loops until it finds an index whose generated container exists and is not collapsed.
            /// Skipped indices are consumed, so each index is offered at most once per pass.
            /// </summary>
            public bool MoveNext()
            {
                this.EnsureNotEndReached();

                int index = this.GetNextIndexToGen();
                while (index >= 0)
                {
                    // The data item is read before generation because InitializeLayoutItem needs
                    // both the container and the item.
                    object dataItem = _items[index];

                    //  Get the container generated for the Datitem.
                    XamTile container = _genCache.GenerateElement(index);

                    UIElement containerAsUie = container as UIElement;
                    if (container == null || (containerAsUie != null && containerAsUie.Visibility == Visibility.Collapsed))
                    {
                        index = this.GetNextIndexToGen();
                        continue;
                    }

                    Dock side;
                    // Compares the item index with the manager's last scroll position. Earlier
                    // items enter from the left in vertical orientation or from the top in
                    // horizontal orientation; all others enter from the right or the bottom.
                    if (index < _manager._lastScrollPosition)
                        side = _orientation == Orientation.Vertical ? Dock.Left : Dock.Top;
                    else
                        side = _orientation == Orientation.Vertical ? Dock.Right : Dock.Bottom;


                    // The returned layout item becomes Current until the next MoveNext.
                    _currentItem = _manager.InitializeLayoutItem(container, dataItem, side);

                    return true;
                }



                // Marks the end and clears Current, so later reads of Current throw.
                _isEndReached = true;
                _currentItem = null;
                
                // Only a scroll-mode pass records that the last scrollable item was generated; a
                // maximized-tiles pass leaves the manager flag untouched.
                if (_enumerateMaximizedTiles == false)
                    _manager._wasLastScrollableItemGened = true;

                return false;
            }

            /// <summary>
            /// Restarts from the beginning on the next MoveNext. Counts and lists captured in the
            /// constructor are kept as they were.
            /// </summary>
            public void Reset()
            {
                _isEndReached = false;
                _currentLogicalIndex = -2;
                _currentItem = null;
            }

            #endregion
        }

        #endregion //LayoutItemGeneratorEnumerator Class

        #region LayoutItem Class

        /// <summary>
        /// Pairs one data item with a recyclable XamTile and keeps three rectangles. The target
        /// rect is where layout wants the tile, the current rect is where it is drawn now (null
        /// before first placement), and the original rect is where the last animation started or
        /// where the tile last came to rest. It also answers size and grid constraints for the
        /// grid-bag layout.
        /// </summary>
        internal class LayoutItem :
						RecyclingContainer<XamTile>,
						ILayoutItem,
						IGridBagConstraint,
        				ITileConstraints
        {
            #region Private Members

            private XamTile _container;
            private object _item;
            private TileLayoutManager _layoutManager;
            /// <summary>
            /// Null until first assigned. While it is null, the CurrentRect getter derives an
            /// off-screen start position from the target rect and EnterFromSide.
            /// </summary>
            private Rect? _currentRect;
            private Rect _targetRect;
            private Rect _originalRect;
            private Dock _enterFromSide;
			/// <summary>
			/// Tile state captured the last time the current rect reached the target.
			/// ShouldAnimateResize compares the live state against it.
			/// </summary>
			private TileState _lastAtRestTileState;
            /// <summary>
            /// When set, row, column and span come from here instead of the attached properties on
            /// the container.
            /// </summary>
            private GridBagLayoutItemDimensions _dimensions;
			private bool _fillAvailableRows;
			private bool _fillAvailableColumns;
            /// <summary>
            /// Size.Empty means the size has not been computed. The PreferredSize getter fills it
            /// lazily.
            /// </summary>
            private Size _preferredSizeCache;
            private Size _desiredSizeCache;
			/// <summary>
			/// Last size the container was measured with, stored without the small width nudge. It
			/// is compared with the panel's last measure size to decide whether the container needs
			/// measuring again.
			/// </summary>
			private Size _lastMeasureSize;

            #endregion //Private Members

            #region Constructor

            /// <summary>
            /// InitializeContainer with clearDimensions set clears all caches and then adopts the
            /// container.
            /// </summary>
            internal LayoutItem(XamTile container, object item, TileLayoutManager layoutManager)
            {
                _layoutManager = layoutManager;
                _item = item;
                this.InitializeContainer(container, true);

            }

			#region CreateInstanceOfRecyclingElement

			/// <summary>
			/// Builds a new tile through the owning manager's container factory and marks it as
			/// generated before the recycling manager uses it.
			/// </summary>
			protected override XamTile CreateInstanceOfRecyclingElement()
			{
				XamTile tile = _layoutManager._owningManager.GetContainerForItemOverride();
				tile.InitializeIsGenerated();
				return tile;
			} 
			#endregion //CreateInstanceOfRecyclingElement

            #region OnElementAttached

			/// <summary>
			/// The item is prepared on the tile before the base attach runs. Afterwards
			/// GetLayoutItem is called so the manager's mapping from item to tile matches the newly
			/// attached element.
			/// </summary>
			protected override void OnElementAttached(XamTile tile)
            {
                _layoutManager._owningManager.PrepareContainerForItemOverride(tile, this.Item);
                base.OnElementAttached(tile);

                _layoutManager.GetLayoutItem(this.Item, tile, false, true);
            }

            #endregion //OnElementAttached

            #region OnElementReleased

            /// <summary>
            /// Undoes the item preparation and wipes the rects, measurement caches and rest state,
            /// so the next tile attached to this item starts fresh. With _currentRect null, that
            /// tile will again appear to slide in from off screen. _container is cleared before the
            /// base release runs.
            /// </summary>
            protected override void OnElementReleased(XamTile tile)
            {
				_layoutManager._owningManager.ClearContainerForItemOverride(tile, this.Item);
                _dimensions = null;
                _currentRect = null;

                _desiredSizeCache = new Size();
                _preferredSizeCache = new Size();
                _lastMeasureSize = new Size();
                _lastAtRestTileState = TileState.Normal;

                _container = null;
                base.OnElementReleased(tile);
            }

            #endregion //OnElementReleased

			#region OnElementReleasing
			/// <summary>
			/// Never vetoes a release.
			/// </summary>
			protected override bool OnElementReleasing(XamTile tile)
			{
				return true;
			}
			#endregion //OnElementReleasing

			#region RecyclingElementType

			protected override Type RecyclingElementType
			{
				get { return typeof(XamTile); }
			} 
			#endregion //RecyclingElementType
			
			#endregion //Constructor

            #region Interfaces
            #region ILayoutItem, IGridBagConstraint and ITileConstraints Members

            #region CurrentRect

			internal XamTile Container
			{
				get { return _container; }
			}

            internal Rect? CurrentRectInternal
            {
                get { return _currentRect; }
            }

            /// <summary>
            /// Once a current rect exists it is returned as is. Otherwise the getter returns the
            /// target rect moved just outside the panel on the EnterFromSide edge. Example: target
            /// (50,40,100,80) with Top gives Y=-80; with Bottom, Y becomes the panel's
            /// ActualHeight. Dock's default value is Left, so an unset side pushes X to -Width.
            /// </summary>
            internal Rect CurrentRect
            {
                get
                {
                    if (_currentRect.HasValue)
                        return _currentRect.Value;

                    Rect rect = _targetRect;

                    switch (_enterFromSide)
                    {

                        case Dock.Top:
                            rect.Y = -rect.Height;
                            break;
                        case Dock.Bottom:
                            rect.Y = _layoutManager._panel.ActualHeight;
                            break;
                        case Dock.Left:
                            rect.X = -rect.Width;
                            break;
                        case Dock.Right:
                            rect.X = _layoutManager._panel.ActualWidth;
                            break;
                    }
                    return rect;
                }
                set
                {
                    // Only reacts to a real change. When the new current rect equals the target,
                    // the tile is at rest: the original rect snaps to the target and the present
                    // tile state is recorded, so ShouldAnimateResize becomes false until the state
                    // changes.
                    if (_currentRect == null || _currentRect.Value != value)
                    {
                        _currentRect = value;

						if (this.IsCurrentSameAsTarget)
						{
							_originalRect = _targetRect;
							_lastAtRestTileState = _container != null ? _container.State : TileState.Normal ;
						}
                    }
                }
            }

            #endregion //CurrentRect

            #region EnterFromSide

            internal Dock EnterFromSide
            {
                get { return _enterFromSide; }
                set { _enterFromSide = value; }
            }

            #endregion //EnterFromSide	

            #region IsCurrentSameAsTarget

            /// <summary>
            /// False before the first placement, because there is no current rect to compare.
            /// </summary>
            internal bool IsCurrentSameAsTarget
            {
                get
                {
                    if (_currentRect == null)
                        return false;

                    return _currentRect.Value == _targetRect;
                }
            }

            #endregion //IsCurrentSameAsTarget	

            #region Item

            internal object Item
            {
                get { return _item; }
            }

            #endregion //Item

            #region ItemInfo

            /// <summary>
            /// Looked up from the manager on each read; nothing is cached here.
            /// </summary>
            internal ItemTileInfo ItemInfo
            {
                get
                {
                    return _layoutManager.GetItemInfo(_item, false, -1);
                }
            }

            #endregion //ItemInfo	
            
			#region OriginalRect

            internal Rect OriginalRect
            {
                get { return _originalRect; }
            }

            #endregion //OriginalRect	
            
			#region PreferredSizeCache

			internal Size PreferredSizeCache
            {
                get { return _preferredSizeCache; }
            }

            #endregion //PreferredSizeCache	
    
			#region ShouldAnimateResize

			/// <summary>
			/// True when the tile's state differs from the state recorded at its last rest. A
			/// missing container counts as Normal in both places.
			/// </summary>
			internal bool ShouldAnimateResize
			{
				get
				{
					TileState currState = _container != null ? _container.State : TileState.Normal;

					return !(_lastAtRestTileState == currState);
				}
			} 
			#endregion //ShouldAnimateResize
            
			#region ShouldArrangeInView

            /// <summary>
            /// Plain flag that this class stores and never reads itself.
            /// </summary>
            internal bool ShouldArrangeInView
            {
                get;
                set;
            }

            #endregion //ShouldArrangeInView		

            #region TargetRect

            internal Rect TargetRect
            {
                get { return _targetRect; }
            }

            #endregion //TargetRect	
            #endregion //ILayoutItem Members

            #region Internal Methods

            #region DirtyPreferredSizeCache

            /// <summary>
            /// Forces the PreferredSize getter to recompute on its next read.
            /// </summary>
            internal void DirtyPreferredSizeCache()
            {
               _preferredSizeCache = Size.Empty; 
            }

            #endregion //DirtyPreferredSizeCache

            #region EnsureMeasure

            /// <summary>
            /// Measures the container at the panel's last measure size when any of three things
            /// holds: the container's measure is invalid, the preferred size and the panel size
            /// both differ from the last measure size, or no desired size is cached yet. Otherwise
            /// it may refresh the cached desired size.
            /// </summary>
            private void EnsureMeasure()
            {
                if (_container != null)
                {
                    // Passing true keeps GetNonSynchronizedPreferredSize from calling back into
                    // this method, which would otherwise recurse without end.
                    Size currPreferredSize = this.GetPreferredSizeHelper(true);

                    bool measureElement = !_container.IsMeasureValid;

					TileAreaPanel panel = _layoutManager._panel;    
					// The 1000x1000 fallback is only used for comparisons; nothing is measured
					// when the panel is null.
					Size panelLastMeasureSize = panel != null ? panel.LastMeasureSize : new Size(1000, 1000);

					// if the panel's last measure size matches that of the container, then
					// we can't know for sure if the preferred size has been changed since
					// we reset the last size when the panel is actually measured, so still
					// measure
                    if (!measureElement)
						measureElement = currPreferredSize != _lastMeasureSize && panelLastMeasureSize != _lastMeasureSize || _desiredSizeCache.IsEmpty;

					if (measureElement)
                    {
						if (panel != null)
                        {
                            // Since this measure is coming from an effective sync'ed height and it results in the same preferred size, 
							// tweak the measure slightly so we don't get the same measure as we did the last time the panel was measured
                            Size sizeToMeasure = panelLastMeasureSize;
							// Adds (Millisecond+1)/1000 to the width, which is between 0.001 and
							// 1.0. Example: at millisecond 499 a 300-wide size becomes 300.5, so
							// Measure gets a size that differs from the last one. _lastMeasureSize
							// still stores the size without the nudge.
							if (panelLastMeasureSize == _lastMeasureSize)
                            {
								sizeToMeasure.Width += (DateTime.Now.Millisecond + 1) / 1000d;
                            }

							_lastMeasureSize = panelLastMeasureSize;
							_container.Measure(sizeToMeasure);
                            _desiredSizeCache = _container.DesiredSize;
                        }
                    }
					// If we've already measured this panel with the same size potentially, 
					// we don't need to remeasure, so grab the current desired size
					else if (panelLastMeasureSize == _lastMeasureSize)
					{
						_desiredSizeCache = _container.DesiredSize;
					}
                }
            }

            #endregion //EnsureMeasure

            #region GetPreferredSizeHelper

            /// <summary>
            /// Starts from the unsynchronized preferred size. When a panel exists and the manager
            /// is not in maximized mode, it overrides one or both dimensions with the manager's
            /// synchronized size, chosen by layout order. Example: HorizontalVariable with synced
            /// (120,90) and preferred (200,60) gives (200,90). Synced dimensions that are zero or
            /// negative are ignored.
            /// </summary>
            internal Size GetPreferredSizeHelper(bool calledFromEnsureMeasure)
            {
                Size? preferredSize = this.GetNonSynchronizedPreferredSize(calledFromEnsureMeasure);

                if (_layoutManager._panel != null && !_layoutManager._isInMaximizedMode)
                {
                    Size? syncedSize = _layoutManager._synchronizedSize;
                    if (syncedSize != null)
                    {
                        bool syncWidth = false;
                        bool syncHeight = false;

                        switch (_layoutManager._tileLayoutOrder)
                        {
                            case TileLayoutOrder.Vertical:
                            case TileLayoutOrder.Horizontal:
                                syncWidth = true;
                                syncHeight = true;
                                break;
                            case TileLayoutOrder.HorizontalVariable:
                                syncHeight = true;
                                break;
                            case TileLayoutOrder.VerticalVariable:
                                syncWidth = true;
                                break;

                            // Any other layout order returns the size without synchronization.
                            default:
                                return preferredSize.Value;
                        }

                        if (syncWidth)
                        {
                            if (syncedSize.Value.Width > 0)
                            {
                                preferredSize = new Size(syncedSize.Value.Width, preferredSize.Value.Height);
                            }
                        }

                        if (syncHeight)
                        {
                            if (syncedSize.Value.Height > 0)
                                preferredSize = new Size(preferredSize.Value.Width, syncedSize.Value.Height);
                        }
                    }

                }
                return preferredSize.Value;
            }

            /// <summary>
            /// Resolves each dimension in priority order, using NaN to mean unresolved. First comes
            /// the item's SizeOverride (only in Normal state), then the container's constraints,
            /// then the manager's default constraints, and last the measured desired size. A NaN
            /// can survive into the result when there is no container or the call comes from
            /// EnsureMeasure.
            /// </summary>
            private Size GetNonSynchronizedPreferredSize(bool calledFromEnsureMeasure)
            {
                Size? exact = null;
                double width = double.NaN;
                double height = double.NaN;

                TileState tileState = _container != null ? _container.State : TileState.Normal;

                if (tileState == TileState.Normal)
                {
                    ItemTileInfo itemInfo = this.ItemInfo;

                    if (itemInfo != null)
                    {
                        exact = itemInfo.SizeOverride;

                        if (exact != null)
                        {
                            // An override with both dimensions positive wins outright. Example: an
                            // override of (150,0) fixes the width at 150 and leaves the height to
                            // the later sources.
                            if (exact.Value.Width > 0 && exact.Value.Height > 0)
                            {
                                return exact.Value;
                            }
                            else
                            {
                                if (exact.Value.Width > 0)
                                    width = exact.Value.Width;
                                if (exact.Value.Height > 0)
                                    height = exact.Value.Height;
                            }
                        }
                    }
                }

                ITileConstraints constraintSettings;

                constraintSettings = _layoutManager.GetItemConstraints(_container);

                if (constraintSettings != null)
                {
                    if (double.IsNaN(width))
                        width = constraintSettings.PreferredWidth;

                    if (double.IsNaN(height))
                        height = constraintSettings.PreferredHeight;
                }

                // Default constraints only fill dimensions that are still NaN after the
                // per-container constraints.
                constraintSettings = _layoutManager.LastElementDefaultConstraints;

                if (constraintSettings != null)
                {
                    if (double.IsNaN(width))
                        width = constraintSettings.PreferredWidth;

                    if (double.IsNaN(height))
                        height = constraintSettings.PreferredHeight;

                }

                // Measuring is the last resort and is skipped when EnsureMeasure is the caller.
                // Width and height each call EnsureMeasure, but the second call usually does
                // nothing because the first one already measured.
                if (_container != null && calledFromEnsureMeasure == false)
                {
                    if (double.IsNaN(width))
                    {
                        this.EnsureMeasure();
                        width = _desiredSizeCache.Width;
                    }

                    if (double.IsNaN(height))
                    {
                        this.EnsureMeasure();
                        height = _desiredSizeCache.Height;
                    }
                }
                return new Size(width, height);
            }

            #endregion //GetPreferredSizeHelper

            #region InitializeContainer

            /// <summary>
            /// Clears all size caches, grid dimensions and fill flags when asked or when the
            /// container changes. The container is then swapped only if it differs.
            /// </summary>
            internal void InitializeContainer(XamTile container, bool clearDimensions)
            {
                if (clearDimensions || container != _container)
                {
                    _preferredSizeCache = Size.Empty;
                    _desiredSizeCache = Size.Empty;

                    _dimensions = null;
                    _fillAvailableRows = false;
                    _fillAvailableColumns = false;
                }

                if (container == _container)
                    return;

                _container = container;
            }
  
            #endregion	//InitializeContainer

            #region OffsetAllRects

            /// <summary>
            /// Moves all three rects by the same vector, so a tile in mid-animation keeps its
            /// progress while the whole layout shifts. Example: offset (0,-30) moves target,
            /// original and current up by 30.
            /// </summary>
            internal void OffsetAllRects(Vector offset)
            {
				_targetRect.X += offset.X;
				_targetRect.Y += offset.Y;

                _originalRect.X += offset.X;
                _originalRect.Y += offset.Y;

                if (_currentRect.HasValue)
                {
                    Rect rect = _currentRect.Value;
                    rect.X += offset.X;
                    rect.Y += offset.Y;

                    _currentRect = rect;
                }
            }

            #endregion //OffsetAllRects	
    
			#region RecyclingRelease

			/// <summary>
			/// Does nothing unless the container's visual parent is a Panel. When the item is its
			/// own container, it is simply removed from the panel's children and kept. Otherwise it
			/// is marked dirty if disposing, handed back to the recycling manager, and detached
			/// from this item.
			/// </summary>
			internal void RecyclingRelease(bool dispose)
			{
				if (_container == null)
					return;

				Panel panel =   VisualTreeHelper.GetParent(_container) as Panel;

				if (panel != null)
				{
					if (_container == _item)
					{
						int index = panel.Children.IndexOf(_container);

						if (index >= 0)
							panel.Children.RemoveAt(index);
					}
					else
					{
						if (dispose)
							this.IsDirty = true;
						Synetors.RecyclingManager.Manager.ReleaseElement(this, panel);

						_container = null;
					}
				}
			} 
			#endregion //RecyclingRelease
  
			#region SetDimensions

            /// <summary>
            /// New dimensions reset both fill flags, so callers must set the flags after calling
            /// this.
            /// </summary>
            internal void SetDimensions(GridBagLayoutItemDimensions dimensions)
            {
				_fillAvailableRows = false;
				_fillAvailableColumns = false;
                _dimensions = dimensions;
            } 
			#endregion //SetDimensions	
    
			#region SetFillAvailableColumns

			internal void SetFillAvailableColumns(bool fillAvailableColumns)
			{
				_fillAvailableColumns = fillAvailableColumns;
			} 
			#endregion //SetFillAvailableColumns
    
			#region SetFillAvailableRows

			internal void SetFillAvailableRows(bool fillAvailableRows)
			{
				_fillAvailableRows = fillAvailableRows;
			} 
			#endregion //SetFillAvailableRows
 
			#region SetTargetRect

			/// <summary>
			/// Stores the target and, if asked, measures the container only when needed. It
			/// measures when the desired size exceeds the new rect, or when the new rect is larger
			/// than the last measure size; only in the second case is the desired size cached.
			/// Example: last measure (100,100), new rect (150,100), desired (90,90) leads to a
			/// measure at (150,100) and a cache update.
			/// </summary>
			internal void SetTargetRect(Rect rect, bool measureElement)
            {
                _targetRect = rect;

                if (_container != null)
                {
                    if (measureElement)
                    {
                        bool calledMeasure = false;
						bool useDesiredSize = false;
						Size thisMeasureSize = new Size(rect.Width, rect.Height);
						Size desiredSize = _container.DesiredSize;

						if (CoreUtilities.GreaterThan(desiredSize.Height, thisMeasureSize.Height) ||
							CoreUtilities.GreaterThan(desiredSize.Width, thisMeasureSize.Width))
						{
							calledMeasure = true;
						}
						else if (CoreUtilities.LessThan(_lastMeasureSize.Width, thisMeasureSize.Width) ||
							CoreUtilities.LessThan(_lastMeasureSize.Height, thisMeasureSize.Height))
						{
							calledMeasure = true;
							useDesiredSize = true;
						}

                        if (calledMeasure)
                        {
							_lastMeasureSize = thisMeasureSize;
                            _container.Measure(thisMeasureSize);

							if (useDesiredSize)
                            _desiredSizeCache = _container.DesiredSize;
                        }
                    }
                }
            }

            #endregion //SetTargetRect

			#region SetOriginalRect

			/// <summary>
			/// From arrange, only the animation start changes. Any other caller also sets the
			/// current rect, so the tile jumps there without animating.
			/// </summary>
			internal void SetOriginalRect(Rect rect, bool calledFromArrange)
			{
				_originalRect = rect;

				if (calledFromArrange == false)
					_currentRect = rect;
			}

			#endregion SetOriginalRect

			#region SnapshotCurrentRect

			/// <summary>
			/// Makes the tile's present position the start point of the next animation. Before any
			/// placement it does nothing.
			/// </summary>
			internal void SnapshotCurrentRect()
			{
				if (_currentRect != null)
					_originalRect = _currentRect.Value;
			} 

			#endregion //SnapshotCurrentRect

			#endregion //Internal Methods

            #region ILayoutItem Members

            /// <summary>
            /// Per-container constraints set the maximum, and defaults only fill dimensions still
            /// infinite. The result is then capped by the element's own MaxWidth and MaxHeight.
            /// </summary>
            Size ILayoutItem.MaximumSize
            {
                get 
                {
                    double maxWidth = double.PositiveInfinity;
                    double maxHeight = double.PositiveInfinity;                    

                    ITileConstraints constraintSettings = _layoutManager.GetItemConstraints(_container);

                    if (constraintSettings != null)
                    {
                        maxWidth = constraintSettings.MaxWidth;
                        maxHeight = constraintSettings.MaxHeight;

                    }
                      
                    constraintSettings = _layoutManager.LastElementDefaultConstraints;

                    if (constraintSettings != null)
                    {
                        if (double.IsPositiveInfinity(maxWidth))
                            maxWidth = constraintSettings.MaxWidth;

                        if (double.IsPositiveInfinity(maxHeight))
                            maxHeight = constraintSettings.MaxHeight;

                    }

                    maxWidth = Math.Min(maxWidth, (double)_container.GetValue(FrameworkElement.MaxWidthProperty));
                    maxHeight = Math.Min(maxHeight, (double)_container.GetValue(FrameworkElement.MaxHeightProperty));

                    return new Size(maxWidth, maxHeight);
                } 
            }

            /// <summary>
            /// Zero means unset. Per-container constraints come first, then defaults, then the
            /// larger of that and the element's MinWidth and MinHeight; anything still zero takes
            /// the manager's default minimum. Example: constraints 0x40, defaults 60x0 and element
            /// 0x0 give 60x40.
            /// </summary>
            Size ILayoutItem.MinimumSize
            {
                get 
                {
                    double minWidth = 0;
                    double minHeight = 0;

                    ITileConstraints constraintSettings = _layoutManager.GetItemConstraints(_container);

                    if (constraintSettings != null)
                    {
                        minWidth = constraintSettings.MinWidth;
                        minHeight = constraintSettings.MinHeight;
                    }

                    constraintSettings = _layoutManager.LastElementDefaultConstraints;

                    if (constraintSettings != null)
                    {
                        if (minWidth == 0)
                            minWidth = constraintSettings.MinWidth;

                        if (minHeight == 0)
                            minHeight = constraintSettings.MinHeight;
                    }

                    minWidth = Math.Max(minWidth, (double)_container.GetValue(FrameworkElement.MinWidthProperty));
                    minHeight = Math.Max(minHeight, (double)_container.GetValue(FrameworkElement.MinHeightProperty));

                    if (minWidth == 0)
                        minWidth = _layoutManager._defaultMinimunItemSize.Width;

                    if (minHeight == 0)
                        minHeight = _layoutManager._defaultMinimunItemSize.Height;

                    return new Size(minWidth, minHeight);
                } 
            }

            /// <summary>
            /// Returns the value cached by DirtyPreferredSizeCache or InitializeContainer until one
            /// of them resets it to Size.Empty.
            /// </summary>
            Size ILayoutItem.PreferredSize
            {
                get 
                {
                    //  If the preferred size was not calculated, then calculate it,
                    //  cache it and return it. Otherwise, just return the cached value.
                    if (_preferredSizeCache.IsEmpty)
                        _preferredSizeCache = this.GetPreferredSizeHelper(false);

                    return _preferredSizeCache; 
                }
            }

            /// <summary>
            /// A missing container reports Visible so the item still takes part in layout.
            /// </summary>
            Visibility ILayoutItem.Visibility
            {
                get
                {
                    if (_container == null)
                        return Visibility.Visible;

                    return _container.Visibility;
                }
            }

            #endregion

            #region IGridBagConstraint Members

            /// <summary>
            /// Explicit dimensions win over the Column attached property read from the container.
            /// </summary>
            int IGridBagConstraint.Column
            {
                get 
                {
                    if (_dimensions != null)
                        return _dimensions.Column;

                    return (int)_layoutManager.GetRowColumnProperty(_container, XamTileManager.ColumnProperty);
                }
            }

            /// <summary>
            /// With explicit dimensions and the fill flag set, it reports 0 instead of the stored
            /// span.
            /// </summary>
            int IGridBagConstraint.ColumnSpan
            {
                get 
                {
                    if (_dimensions != null)
                    {
                        if (_fillAvailableColumns)
                            return 0;

                        return _dimensions.ColumnSpan;
                    }

                    return (int)_layoutManager.GetRowColumnProperty(_container, XamTileManager.ColumnSpanProperty);
                }
            }

            /// <summary>
            /// Always read from the container's attached property, even when explicit dimensions
            /// are set.
            /// </summary>
            float IGridBagConstraint.ColumnWeight
            {
                get 
                {
                    return (float)_layoutManager.GetRowColumnProperty(_container, XamTileManager.ColumnWeightProperty);
                }
            }

            /// <summary>
            /// Resolved from per-container constraints, then the manager's defaults, then the
            /// element's own HorizontalAlignment property.
            /// </summary>
            HorizontalAlignment IGridBagConstraint.HorizontalAlignment
            {
                get 
                {
					HorizontalAlignment? alignment = null;

					ITileConstraints constraintSettings = _layoutManager.GetItemConstraints(_container);

					if (constraintSettings != null)
					{
						alignment = constraintSettings.HorizontalAlignment;

						if (alignment != null)
							return alignment.Value;
					}

					constraintSettings = _layoutManager.LastElementDefaultConstraints;

					if (constraintSettings != null)
						alignment = constraintSettings.HorizontalAlignment;

					if (alignment != null)
						return alignment.Value;

					return (HorizontalAlignment)_container.GetValue(FrameworkElement.HorizontalAlignmentProperty); 
                }
            }

            /// <summary>
            /// Same order as the alignments, except the last fallback is a zero Thickness, not the
            /// element's Margin.
            /// </summary>
            Thickness IGridBagConstraint.Margin
            {
                get
                {
                    Thickness? margin = null;

					ITileConstraints constraintSettings = _layoutManager.GetItemConstraints(_container);

					if (constraintSettings != null)
					{
						margin = constraintSettings.Margin;

						if (margin != null)
							return margin.Value;
					}

					constraintSettings = _layoutManager.LastElementDefaultConstraints;

					if (constraintSettings != null)
						margin = constraintSettings.Margin;

					if (margin != null)
						return margin.Value;

                    return new Thickness();
                }
            }

            /// <summary>
            /// Explicit dimensions win over the Row attached property.
            /// </summary>
            int IGridBagConstraint.Row
            {
                get 
                {
                    if (_dimensions != null)
                        return _dimensions.Row;

                    return (int)_layoutManager.GetRowColumnProperty(_container, XamTileManager.RowProperty);
                }
            }

            /// <summary>
            /// Reports 0 when explicit dimensions are set and the row fill flag is on.
            /// </summary>
            int IGridBagConstraint.RowSpan
            {
                get 
                {
                    if (_dimensions != null)
                    {
                        if (_fillAvailableRows)
                            return 0;

                        return _dimensions.RowSpan;
                    }

                    return (int)_layoutManager.GetRowColumnProperty(_container, XamTileManager.RowSpanProperty);
                }
            }

            float IGridBagConstraint.RowWeight
            {
                get 
                {
                    return (float)_layoutManager.GetRowColumnProperty(_container, XamTileManager.RowWeightProperty);
                }
            }

			/// <summary>
			/// Resolved from per-container constraints, then defaults, then the element's
			/// VerticalAlignment property.
			/// </summary>
			VerticalAlignment IGridBagConstraint.VerticalAlignment
			{
				get
				{
					VerticalAlignment? alignment = null;

					ITileConstraints constraintSettings = _layoutManager.GetItemConstraints(_container);

					if (constraintSettings != null)
					{
						alignment = constraintSettings.VerticalAlignment;

						if (alignment != null)
							return alignment.Value;
					}

					constraintSettings = _layoutManager.LastElementDefaultConstraints;

					if (constraintSettings != null)
						alignment = constraintSettings.VerticalAlignment;

					if (alignment != null)
						return alignment.Value;

					return (VerticalAlignment)_container.GetValue(FrameworkElement.VerticalAlignmentProperty);
				}
			}
            #endregion

            #region ITileConstraints

            /// <summary>
            /// The ITileConstraints members return the already resolved values, so this item can
            /// itself serve as a constraint source. Sizes go through the ILayoutItem getters, so
            /// PreferredWidth and PreferredHeight use the cached preferred size.
            /// </summary>
            HorizontalAlignment? ITileConstraints.HorizontalAlignment
            {
                get { return ((IGridBagConstraint)this).HorizontalAlignment; }
            }

            Thickness? ITileConstraints.Margin
            {
                get { return ((IGridBagConstraint)this).Margin; }
            }

        	double ITileConstraints.MaxHeight
        	{
				get { return ((ILayoutItem)this).MaximumSize.Height; }
        	}

			double ITileConstraints.MaxWidth
        	{
				get { return ((ILayoutItem)this).MaximumSize.Width; }
        	}

			double ITileConstraints.MinHeight
        	{
				get { return ((ILayoutItem)this).MinimumSize.Height; }
        	}

			double ITileConstraints.MinWidth
        	{
				get { return ((ILayoutItem)this).MinimumSize.Width; }
        	}
	
			double ITileConstraints.PreferredHeight
        	{
				get { return ((ILayoutItem)this).PreferredSize.Height; }
        	}

			double ITileConstraints.PreferredWidth
        	{
				get { return ((ILayoutItem)this).PreferredSize.Width; }
        	}

            VerticalAlignment? ITileConstraints.VerticalAlignment
            {
                get { return ((IGridBagConstraint)this).VerticalAlignment; }
            }

            #endregion
            #endregion //Interfaces

        }

        #endregion

        #region ExplicitItemConstraintWrapper Class

        /// <summary>
        /// Presents a section member's constraints to the nested grid-bag manager with Row and
        /// Column shifted by the owning item's offsets; every other value passes through unchanged.
        /// </summary>
        private class ExplicitItemConstraintWrapper : IGridBagConstraint
		{
			#region Private Members

			private ExplicitRowColumnLayoutItem _containerItem;
			private IGridBagConstraint _sourceConstraint;

			#endregion //Private Members

			#region Constructor
			internal ExplicitItemConstraintWrapper(ExplicitRowColumnLayoutItem containerItem, IGridBagConstraint sourceConstraint)
			{
				_containerItem = containerItem;
				_sourceConstraint = sourceConstraint;
			} 
			#endregion //Constructor

			#region IGridBagConstraint Members

			public int Column
			{
				// The offset is minus the section's start, so this gives a column relative to the
				// section.
				get { return _sourceConstraint.Column + _containerItem.ColumnOffset; }
			}

			public int ColumnSpan
			{
				get { return _sourceConstraint.ColumnSpan; }
			}

			public float ColumnWeight
			{
				get { return _sourceConstraint.ColumnWeight; }
			}

			public HorizontalAlignment HorizontalAlignment
			{
				get { return _sourceConstraint.HorizontalAlignment; }
			}

			public Thickness Margin
			{
				get { return _sourceConstraint.Margin; }
			}

			public int Row
			{
				get { return _sourceConstraint.Row + _containerItem.RowOffset; }
			}

			public int RowSpan
			{
				get { return _sourceConstraint.RowSpan; }
			}

			public float RowWeight
			{
				get { return _sourceConstraint.RowWeight; }
			}

			public VerticalAlignment VerticalAlignment
			{
				get { return _sourceConstraint.VerticalAlignment; }
			} 

			#endregion //IGridBagConstraint Members

		} 
		#endregion //ExplicitItemConstraintWrapper Class

		#region ExplicitLayoutItemComparer Class

		/// <summary>
		/// Orders constraints by span, largest first, then by starting row or column, smallest
		/// first. Which axis is used depends on the tile size behavior. Example with heights
		/// synchronized: spans 2 and 1 put the span-2 item first, and equal spans at rows 3 and 1
		/// put row 1 first.
		/// </summary>
		private class ExplicitLayoutItemComparer : Comparer<IGridBagConstraint>
		{
			#region Private Members

			private ExplicitLayoutTileSizeBehavior _behavior;
			#endregion //Private Members

			#region Constructor
			internal ExplicitLayoutItemComparer(ExplicitLayoutTileSizeBehavior behavior)
			{
				_behavior = behavior;
			} 
			#endregion //Constructor

			#region Base Class Overrides
			#region Compare
			public override int Compare(IGridBagConstraint x, IGridBagConstraint y)
			{
				// Reference equality, so the same instance compares as 0 and a null sorts before
				// any non-null value.
				if (x == y)
					return 0;

				if (x == null)
					return -1;

				if (y == null)
					return 1;

				int spanX, spanY;

				if (_behavior == ExplicitLayoutTileSizeBehavior.SynchronizeTileHeightsAcrossColumns)
				{
					spanX = x.RowSpan;
					spanY = y.RowSpan;
				}
				else
				{
					spanX = x.ColumnSpan;
					spanY = y.ColumnSpan;
				}

				if (spanX != spanY)
				{
					// A smaller span sorts later, which is what puts the largest spans first.
					if (spanX < spanY)
						return 1;

					return -1;
				}

				int rowColX, rowColY;

				if (_behavior == ExplicitLayoutTileSizeBehavior.SynchronizeTileHeightsAcrossColumns)
				{
					rowColX = x.Row;
					rowColY = y.Row;
				}
				else
				{
					rowColX = x.Column;
					rowColY = y.Column;
				}

				if (rowColX < rowColY)
					return -1;

				if (rowColX > rowColY)
					return 1;

				return 0;
			} 
			#endregion //Compare
			#endregion //Base Class Overrides
		} 
		#endregion //ExplicitLayoutItemComparer Class

		#region ExplicitRowColumnLayoutItem Class

		internal partial class ExplicitRowColumnLayoutItem : ILayoutItem, IGridBagConstraint, ITileConstraints
        {
			#region Private Members



            private TileLayoutManager _manager;

			/// <summary>
			/// Owns the section's items and lays them out inside this item's rect whenever Rect is
			/// set.
			/// </summary>
			private GridBagLayoutManager _gridBagManager = new GridBagLayoutManager();

			private int _column;
			/// <summary>
			/// Minus the section's start column, so wrapped items' columns begin at 0; stays 0 in
			/// the row-based mode.
			/// </summary>
			private int _columnOffset;
			private int _columnSpan;
			private float _columnWeight;
			private int _row;
			private int _rowOffset;
			private int _rowSpan;
			private float _rowWeight;
			private Rect _rect;
			private Size _preferredSize;
			private Size _minSize;
			/// <summary>
			/// The maximum defaults to unbounded; the minimum and preferred sizes start at zero.
			/// </summary>
			private Size _maxSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

			#endregion //Private Members
			
			#region Constructor
			/// <summary>
			/// When heights are synchronized across columns, the item takes column 0 with span 1
			/// and the section's row range, and rows are rebased. Otherwise it takes the section's
			/// column range and rebases columns. Example: a section starting at row 3 with span 2
			/// turns a member at row 4 into row 1 in the nested grid.
			/// </summary>
			internal ExplicitRowColumnLayoutItem(TileLayoutManager manager, ExplicitRowColumnSection section)
			{
				_manager = manager;

				if (_manager._explicitTileSizeBehavior == ExplicitLayoutTileSizeBehavior.SynchronizeTileHeightsAcrossColumns)
				{
					_column = 0;
					_columnSpan = 1;
					_row = section._startRowCol;
					_rowSpan = section._span;
					_rowOffset = -_row;
				}
				else
				{
					_column = section._startRowCol;
					_columnSpan = section._span;
					_columnOffset = -_column;
					_row = 0;
					_rowSpan = 1;
				}

				LayoutItemsCollection items = _gridBagManager.LayoutItems;

				// Each section member must also be an ILayoutItem, or the cast throws. Each member
				// is registered with a wrapper that applies this item's offsets.
				foreach (IGridBagConstraint ci in section._items)
					items.Add((ILayoutItem)ci, new ExplicitItemConstraintWrapper(this, ci));
			}
			#endregion //Constructor

			#region Internal Methods

			#region ColumnOffset
			internal int ColumnOffset
			{
				get { return _columnOffset; }
			} 
			#endregion //ColumnOffset
	
			#region GridBagManager
			internal GridBagLayoutManager GridBagManager
			{
				get { return _gridBagManager; }
			} 
			#endregion //GridBagManager
			
			#region RowOffset
			internal int RowOffset
			{
				get { return _rowOffset; }
			} 
			#endregion //RowOffset

			#region Rect
			internal Rect Rect
			{
				get
				{
					return _rect;
				}
				// Setting the rect immediately lays out all nested items in the new bounds, so
				// assign it only after the outer layout has settled this item's position.
				set
				{
					_rect = value;
					_gridBagManager.LayoutContainer(_manager, this);
				}
			} 
			#endregion //Rect
			#endregion //Internal Methods
		} 
		#endregion //ExplicitRowColumnLayoutItem Class
    }
}
