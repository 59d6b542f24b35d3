using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Synetors.AutomationPeers;
using Synetors.Controls.Layouts.Primitives;

namespace Synetors.Controls.Layouts
{
	internal partial class TileLayoutManager : ILayoutContainer
    {
		#region Methods

		#region Internal

			#region OnItemsChanged

		internal void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			if (_panel != null)
			{
				_panel.InvalidateMeasure();
				_panel.InvalidateArrange();
			}

			// Until the original-order list is allocated there is nothing to keep in step, so only
			// the panel invalidation above happens.
			if (_itemsInOriginalOrder == null)
			{
				return;
			}

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					// Each added item goes into both the original-order list and the sparse array
					// at the same position, keeping the two indexed alike.
					int insertIndex = e.NewStartingIndex;
					int addedItemsCount = e.NewItems.Count;
					for (int i = 0; i < addedItemsCount; i++)
					{
						object newItem = e.NewItems[i];
						int pos = insertIndex + i;

						_itemsInOriginalOrder.Insert(pos, newItem);
						ItemTileInfo newItemInfo = GetItemInfo(newItem);
						_sparseArray.Insert(pos, newItemInfo);

						OnItemAdded(newItem);
					}

					break;
				case NotifyCollectionChangedAction.Move:
					// Fairly certain that you can't move multiple items at once - and attempted moves will monopolize the NewItems if you try.
					IList movedItems;
					if (e.NewItems != null)
					{
						movedItems = e.NewItems;
					}
					else
					{
						movedItems = e.OldItems;
					}
					
					int movedItemsCount = movedItems.Count;

					// A move that would run past the last original position can't be applied
					// piecewise, so the whole order is rebuilt through a reset and the method
					// leaves without invalidating the automation peer's children.
					if (e.NewStartingIndex + movedItemsCount >= _itemsInOriginalOrder.Count || e.OldStartingIndex + movedItemsCount >= _itemsInOriginalOrder.Count)
					{
						ProcessResetNotification();

						// no point in updating the lists when we've reset them.
						return;
					}
					
					object[] movedObjects = new object[movedItemsCount];
					for (int i = 0; i < movedObjects.Length; i++)
					{
						movedObjects[i] = _itemsInOriginalOrder[i + e.OldStartingIndex];
					}

					// Take the moved items out of their old slots before inserting them at the new
					// index; the copy in movedObjects was taken first so the removal can't lose
					// them.
					_itemsInOriginalOrder.RemoveRange(e.OldStartingIndex, movedItems.Count);
					_itemsInOriginalOrder.InsertRange(e.NewStartingIndex, movedObjects);

					// Although this could technically still be accurate, this is easier.
					if (_sparseArray[Math.Min(e.NewStartingIndex, e.OldStartingIndex)] != null)
					{
						// The sparse array is cleared and re-expanded to the item count, which
						// drops every cached tile info; entries are rebuilt on demand afterwards.
						_sparseArray.Clear();
						_sparseArray.Expand(_itemsInOriginalOrder.Count);
					}
					
					break;
				case NotifyCollectionChangedAction.Replace:
					_owningManager.VerifyMaximizedItems(); // We check to see whether the item being replaced is maximized or not.

					// Starting from the above maximized-check, I know that the NewItems will be an array of the item(s) 
					// which will be replacing each old item respectively, so I just run down the list and make the replacements
					// that way.
					int replacedItemsCount = e.NewItems.Count;

					for (int i = 0; i < replacedItemsCount; i++)
					{
						object newItem = e.NewItems[i];
						object oldItem = e.OldItems[i];

						ItemTileInfo oldItemInfo = GetItemInfo(oldItem);
						if (oldItemInfo != null)
						{
							int pos = _sparseArray.IndexOf(oldItemInfo);
							if (pos >= 0)
							{
								_sparseArray[pos] = GetItemInfo(newItem);
							}
						}
					}

					// Removal of the old range happens after the sparse array slots have been
					// repointed to the new infos, then the new items are inserted at the same
					// starting index.
					RemoveRangeHelper(e.NewStartingIndex, e.OldItems);

					int insertPos = e.NewStartingIndex;
					foreach (object insertedItem in e.NewItems)
					{
						_itemsInOriginalOrder.Insert(insertPos++, insertedItem);
						OnItemAdded(insertedItem);
					}

					break;
				case NotifyCollectionChangedAction.Remove:
					_owningManager.VerifyMaximizedItems(); // We check to see whether the item being removed is maximized or not.

					int startPos;
					IList items;
					if (e.NewItems != null)
					{
						startPos = e.NewStartingIndex;
						items = e.NewItems;
					}
					else
					{
						startPos = e.OldStartingIndex;
						items = e.OldItems;
					}

					int count = items.Count;

					int endPos = startPos + count - 1;

					// If the removed range ends past the tracked list, for example start 3 and 4
					// items against a count of 5 giving endPos 6, the tracked order is out of
					// step, so a full reset is done instead of a partial removal.
					if (endPos >= _itemsInOriginalOrder.Count)
					{
						this.ProcessResetNotification();
						return;
					}

					RemoveRangeHelper(startPos, items);
					break;
				case NotifyCollectionChangedAction.Reset:
					ProcessResetNotification();
					break;
			}

			// Automation children are refreshed after every handled change except the early-return
			// reset paths above.
			var peer = UIElementAutomationPeer.FromElement(this._owningManager);

			if (peer != null)
			{
				AutomationPeerHelper.InvalidateChildren(peer);
			}
		}

			#endregion OnItemsChanged

			#region OnScrollOffsetChanged

		/// <summary>
		/// Handler for scrolling of tiles.
		/// </summary>
		internal void OnScrollOffsetChanged(Vector newOffset, Vector oldOffset)
		{
			int oldScrollPosition = _scrollPosition;
			if (!_scrollTilesHorizontally && !_scrollTilesVertically)
			{
				// In this case, we're not actually scrolling tiles at all.
				_scrollLogicalOffset = 0;
				_arrangeOffset.X = -newOffset.X;
				_arrangeOffset.Y = -newOffset.Y;
			}
			else
			{
				if (_scrollTilesHorizontally)
				{
					// When tiles scroll, the offset is a logical row/column value, so the pixel
					// arrange offset along that axis is zero and tiles are positioned by scroll
					// position instead.
					_scrollPosition = this.GetScrollPositionFromOffset((int)newOffset.X);
					_scrollLogicalOffset = (int)newOffset.X;
					_arrangeOffset.X = 0;
				}
				else
				{
					// We don't want to accidentally shift tiles the wrong way.
					_arrangeOffset.X = -newOffset.X;
				}

				if (_scrollTilesVertically)
				{
					_scrollPosition = this.GetScrollPositionFromOffset((int)newOffset.Y);
					_scrollLogicalOffset = (int)newOffset.Y;
					_arrangeOffset.Y = 0;
				}
				else
				{
					// We don't want to accidentally shift tiles the wrong way.
					_arrangeOffset.Y = -newOffset.Y;
				}
			}

			// Maximized tiles share the arrange offset except along the axis the maximized area is
			// docked on, where they stay fixed.
			_arrangeOffsetForMaxmizedTiles = _arrangeOffset;

			if (_isInMaximizedMode)
			{
				switch (_maximizedTileLocation)
				{
					case MaximizedTileLocation.Left:
					case MaximizedTileLocation.Right:
						_arrangeOffsetForMaxmizedTiles.Y = 0;
						break;
					case MaximizedTileLocation.Top:
					case MaximizedTileLocation.Bottom:
						_arrangeOffsetForMaxmizedTiles.X = 0;
						break;
				}
			}

			// Measure is only redone when the first visible scroll position actually changes; a
			// pixel-only shift is handled by the arrange offset.
			if (oldScrollPosition != _scrollPosition)
			{
				// Trigger this so that it gets called again with the new offsets and information.
				_panel.InvalidateMeasure();
			}
			
		}

			#endregion OnScrollOffsetChanged

			#region OnItemResized


		internal void OnItemResized(ItemTileInfo itemInfo, double deltaX, double deltaY)
		{
			// Near-zero deltas are snapped to exactly zero so the later "no change" tests treat
			// tiny floating errors as no resize.
			if (CoreUtilities.AreClose(deltaX, 0))
			{
				deltaX = 0;
			}

			if (CoreUtilities.AreClose(deltaY, 0))
			{
				deltaY = 0;
			}
			
			bool isHorizontalMode = false;
			if (this._isInMaximizedMode)
			{
				switch (this._maximizedTileLayoutOrder)
				{
					case MaximizedTileLayoutOrder.HorizontalWithLastTileFill:
					case MaximizedTileLayoutOrder.Horizontal:
						isHorizontalMode = true;
						break;
				}
			}
			else
			{
				switch (this._tileLayoutOrder)
				{
					case TileLayoutOrder.Horizontal:
					case TileLayoutOrder.HorizontalVariable:
					case TileLayoutOrder.UseExplicitRowColumnOnTile:
						isHorizontalMode = true;
						break;
				}
			}

			// We can't do anything if there is no change in the measurement.
			if (deltaX != 0 && isHorizontalMode) // This will trigger the perpendicular change to take effect if necessary later.
			{
				if (this.ItemResizeHelper(itemInfo, deltaX, 0))
				{
					_panel.InvalidateMeasure();

					if (deltaY != 0)
					{
						_panel.UpdateLayout();
					}
				}
				
				// The width delta has been consumed here, so the final block below only runs for
				// non-horizontal layouts.
				deltaX = 0;
			}
			
			// We can't do anything if there is no change in the measurement.
			if (deltaY != 0)
			{
				if (this.ItemResizeHelper(itemInfo, 0, deltaY))
				{
					_panel.InvalidateMeasure();

					if (deltaX != 0)
					{
						_panel.UpdateLayout();
					}
				}	
			}

			// Execute any remaining necessary measurements.
			if (deltaX != 0)
			{
				if (this.ItemResizeHelper(itemInfo, deltaX, 0))
				{
					_panel.InvalidateMeasure();
				}
			}
		}

			#endregion OnItemResized

			#region RemoveContainer

		internal void RemoveContainer(XamTile container)
		{
			if (container != null && _containerToItemMap.ContainsKey(container))
			{
				object item = _containerToItemMap[container];
				_containerToItemMap.Remove(container);

				//This layout item map may not contain the layout item created in our manipulation of the containter to item map
				if (_layoutItemMap.ContainsKey(item))
				{
					LayoutItem li = _layoutItemMap[item];
					this.RemoveLayoutItem(li, false);
				}
			}
		} 

			#endregion RemoveContainer

			#region RemoveLayoutItem

		internal void RemoveLayoutItem(LayoutItem li, bool dispose)
		{
			XamTile container = li.Container;
			object _child = li.Item;

			//Assume we need to do the work, but make a determination that we don't in some cases.
			ItemTileInfo tileInfo = li.ItemInfo;
			// A tile with a valid index that still has focus, keyboard focus or mouse capture, or
			// is maximized, keeps its container; nothing is released in that case.
			if (tileInfo != null && tileInfo.Index >= 0)
			{
				// container is dereferenced here without a null test, so this path assumes a
				// layout item with a valid index always has a container.
				if (container.IsFocused || container.IsKeyboardFocusWithin || container.IsMouseCaptureWithin)
				{
					// Either reprocessing of cleanup completely will be needed later, so we don't need to change.
					return;
				}
				else if (tileInfo.IsMaximized)
				{
					// We don't want to generate the maximized tiles if they're not in view, since their index values get stored for quick access and experience great delay when they're added tons of times.
					return;
				}	
			}

			if (container != null && _containerToItemMap.ContainsKey(container))
			{
				_containerToItemMap.Remove(container);
			}

			li.RecyclingRelease(dispose);

			// If the layout item itself isn't queued, another layout item may still reference the
			// same container; only the first such one is removed, and the loop breaks right away
			// because the list is modified while being enumerated.
			if (_itemsToBeArranged.Contains(li))
			{
				_itemsToBeArranged.Remove(li);
			}
			else
			{
				if (container != null)
				{
					// Let's make sure we remove stragglers!
					foreach (LayoutItem li2 in _itemsToBeArranged)
					{
						if (li2.Container == container)
						{
							_itemsToBeArranged.Remove(li2);
							break;
						}
					}
				}
			}

			if (_child != null)
			{
				// We don't always destroy the item, so this check is necessary.
				if (_layoutItemMap.ContainsKey(_child))
				{
					_layoutItemMap.Remove(_child);
				}
			}
		}

			#endregion RemoveLayoutItem

			#region SnapshotItemRects

		internal void SnapshotItemRects()
		{
			foreach (LayoutItem li in _itemsToBeArranged)
			{
				li.SnapshotCurrentRect();
			}
		}


			#endregion SnapshotItemRects

			#region VerifyArrangeSize

		internal void VerifyArrangeSize()
		{
			bool isMaximizedMode;
			GridBagLayoutManager gridBagManager = this.GetOverallGridBagLayout(out isMaximizedMode);

			// This needs to be updated during ArrangeOverride as ActualWidth/ActualHeight may not have bee set by measure.
			bool hasRun = this.UpdateScrollingInfo(gridBagManager, _lastMeasureDesiredSize, isMaximizedMode, true);

			if (hasRun)
			{
				// Verify that the arrange size is still valid.
				_panel.InvalidateMeasure();
				_panel.InvalidateArrange();
			}
		}

			#endregion VerifyArrangeSize

		#endregion Internal

		#region Private

			#region AddItemToBeArranged

		private void AddItemToBeArranged(LayoutItem li)
		{
			// A container must appear in the arrange list only once, so any earlier layout item
			// holding the same container is dropped before this one is added.
			RemoveDuplicateContainerRefs(li);
			this._itemsToBeArranged.Add(li);
			li.ShouldArrangeInView = true;
		}

			#endregion AddItemToBeArranged

			#region CalculateTileScrollExtents

		/// <summary>
		/// Values are in rows/columns or items, not pixels, and are written to the scrolling axis
		/// only. Returns true when layout should be recomputed because offsets were changed here.
		/// </summary>
		private bool CalculateTileScrollExtents(bool checkIfScrolledTooFar, ref Size extent, ref Size viewport)
		{
			// These represent the default measurements for a SINGLE ROW/COLUMN of tiles.
			int smallChange = 1;
			int largeChange = 1;
			int maxOffset = 0;
			int extentValue = 0;
			int viewportValue = 1;

			// Whether or not we're scrolling vertically is a dire matter for this method, and maximized vs. normal mode is also important... and we must implement several different methods for incrementing variables.
			Size panelSize = _panel.TileAreaSize;
			double panelExtent = (_scrollTilesVertically) ? panelSize.Height : panelSize.Width;
			bool recheckLayout = false;

			if (_isInMaximizedMode)
			{
				#region Maximimized calculations
				GridBagLayoutManager gridBagManager = this.MinimizedTileArea.GridBagManager;
				extentValue = this._sparseArray.ScrollCount; // We need the total number of items
				// The viewport is kept at least 1 because it is used as largeChange and subtracted
				// from the extent.
				viewportValue = Math.Max(1, gridBagManager.LayoutItems.Count); // The total number of layout items (cannot be 0 due to the multiplier).
				smallChange = 1;
				largeChange = viewportValue;

				if (gridBagManager.LayoutItems.Count < 1)
				{
					// Since we do not have any layout items, verify that such is truly the case.
					if (extentValue == 0)
					{
						// If there are no items, the maximum offset for positioning must also be 0.
						maxOffset = 0;
					}
					else
					{
						// In this case, our layout is set up oddly, and we should still know how many items we're working with.
						maxOffset = Math.Max(extentValue - viewportValue, 0);
						recheckLayout = true;
					}
				}
				else
				{
					// If we have generated layout items, we must determine if the maximum offset has changed. This is the difference between the total number of items and the actual number we're displaying.
					LayoutItem lastArranged = (LayoutItem)gridBagManager.LayoutItems[gridBagManager.LayoutItems.Count - 1];
					_scrollPositionOfLastArrangedItem = lastArranged.ItemInfo.ScrollPosition;
					_scrollLogicalOffsetOfLastArrangedItem = _scrollPositionOfLastArrangedItem;
					maxOffset = Math.Max(extentValue - viewportValue, 0);

					if (extentValue > 0 && maxOffset > 0 && gridBagManager.LayoutItems.Count > 1 && _scrollLogicalOffset > 0)
					{
						// If we're not at 0, and we actually have more items than displayed, we need to check to see if we're about to run out of items due to them having increased in size.
						LayoutItem firstArranged = (LayoutItem)gridBagManager.LayoutItems[0];
						recheckLayout = AdjustMaxOffset(ref maxOffset, ref extentValue, ref viewportValue, panelExtent, gridBagManager, firstArranged, lastArranged, !checkIfScrolledTooFar);
					}

					// When the last item is on screen and there is still room (within one pixel)
					// past it, the viewport grows by one so another tile can scroll into view.
					if (!recheckLayout && _scrollPositionOfLastArrangedItem >= extentValue - 1 && viewportValue > extentValue + 1)
					{
						// In this case, it's possible to add another item to view.
						bool canAddAnotherToView = false;
						switch (_maximizedTileLocation)
						{
							case MaximizedTileLocation.Left:
							case MaximizedTileLocation.Right:
								canAddAnotherToView = lastArranged.TargetRect.Bottom <= _panel.TileAreaSize.Height + 1;
								break;
							case MaximizedTileLocation.Top:
							case MaximizedTileLocation.Bottom:
								canAddAnotherToView = lastArranged.TargetRect.Right <= _panel.TileAreaSize.Width + 1;
								break;
						}

						if (canAddAnotherToView)
						{
							viewportValue++;
							largeChange = viewportValue;
						}
					}
				}

				#endregion // Maximimized calculations
			}
			else
			{
				switch (this._tileLayoutOrder)
				{
					case TileLayoutOrder.Horizontal:
					case TileLayoutOrder.Vertical:
						// Rounds the item count up to whole rows/columns: 10 items at 3 per line
						// gives (10 + 2) / 3 = 4.
						extentValue = Math.Max((this._sparseArray.ScrollCount + _normalModeItemsPerRowColumn - 1) / Math.Max(_normalModeItemsPerRowColumn, 1), 0);
						viewportValue = Math.Max(1, this._normalModeRowColumnsInView);

						// If not everything fits, or a row/column has been cut off, the viewport is reduced.
						if (viewportValue < extentValue || this._scrollPosition > 0 || this._normalModeRowColumnsInViewActual > this._normalModeRowColumnsInView)
						{
							// When content overflows or is partially cut off, the viewport is
							// capped at 2 and at least 1, e.g. 5 rows in view gives min(2, 4) = 2.
							viewportValue = Math.Min(2, Math.Max(1, this._normalModeRowColumnsInView - 1));
						}

						smallChange = 1;
						largeChange = this._normalModeRowColumnsInView;
						GridBagLayoutManager gridBagManager = this.GridBagLayoutNormal;
						int numItemsDisplayed = gridBagManager.LayoutItems.Count;
						if (numItemsDisplayed == 0)
						{
							this._scrollPositionOfLastArrangedItem = 0;
						}
						else
						{
							LayoutItem lastVisibleItem = (LayoutItem)gridBagManager.LayoutItems[numItemsDisplayed - 1];
							this._scrollPositionOfLastArrangedItem = lastVisibleItem.ItemInfo.ScrollPosition;
						}

						this._scrollLogicalOffsetOfLastArrangedItem = this._scrollPositionOfLastArrangedItem;

						// With no full row/column in view there is nothing to scroll to, so the
						// maximum offset stays 0.
						if (_normalModeRowColumnsInView < 1)
						{
							maxOffset = 0;
							// Leave now. Leave now.
							break;
						}

						maxOffset = Math.Max(extentValue - viewportValue, 0);

						if (extentValue > 0 && numItemsDisplayed > 1)
						{
							// If we actually have more items than displayed, we need to check to see if we're about to run out of items due to them having increased in size.
							// Expansion happens from the left or the top, or will stay in place if necessary. We have to verify the scroll position because it's possible that we've changed the number of items per row/column, but the scroll position has not updated to match it appropriately.
							int scrollPositionAfterSnappingIfNecessary = (_scrollLogicalOffset * _normalModeItemsPerRowColumn);
							// After items-per-line changes, the first scroll position must land on
							// a line boundary. Shrinking lines keeps the same items in view by
							// dividing down; growing rounds with the extra 1, e.g. position 5 at 3
							// per line gives offset (1 + 5) / 3 = 2 and position 6.
							if (scrollPositionAfterSnappingIfNecessary != _scrollPosition && _normalModeItemsPerRowColumn > 0)
							{
								// In this case, we need to adjust the primary scroll value immediately.
								if (_lastNormalModeItemsPerRowColumn > _normalModeItemsPerRowColumn)
								{
									_scrollLogicalOffset = (_scrollPosition / _normalModeItemsPerRowColumn);
								}
								else
								{
									_scrollLogicalOffset = ((1 + _scrollPosition) / _normalModeItemsPerRowColumn);
								}

								_scrollPosition = _scrollLogicalOffset * _normalModeItemsPerRowColumn;
								recheckLayout = true;
								break;
							}
							else if (_normalModeRowColumnsInView > 1)
							{
								// This can only be done with multiple rows/columns simultaneously.
								LayoutItem firstArranged = (LayoutItem)gridBagManager.LayoutItems[0];
								LayoutItem lastArranged = (LayoutItem)gridBagManager.LayoutItems[numItemsDisplayed - 1];

								// If we're scrolling tiles manually, it's unnecesary to bring up the problem of having scrolled too far unless it IS too far.
								bool doProperCheck = !checkIfScrolledTooFar;
								// During manual scrolling the too-far check is only enforced once
								// the view already holds the configured maximum rows or columns.
								if (!doProperCheck && _normalModeRowColumnsInViewActual == _normalModeRowColumnsInView)
								{
									// The special case is when we are at the desired sizing for our bounds. If we're shy a spot or two, we should be able to fit more.
									int desiredMaximum = 0;
									if (this._scrollTilesHorizontally)
									{
										desiredMaximum = _owningManager.NormalModeSettingsSafe.MaxColumns;
									}
									else
									{
										desiredMaximum = _owningManager.NormalModeSettingsSafe.MaxRows;
									}

									if (desiredMaximum > 0)
									{
										doProperCheck = _normalModeRowColumnsInViewActual >= desiredMaximum;
									}
								}

								recheckLayout = AdjustMaxOffset(ref maxOffset, ref extentValue, ref viewportValue, panelExtent, gridBagManager, firstArranged, lastArranged, doProperCheck);
							}
						}
						
						break;
					case TileLayoutOrder.VerticalVariable:
					case TileLayoutOrder.HorizontalVariable:
						extentValue = 0;
						viewportValue = 1;
						smallChange = 1;
						largeChange = 1;
						maxOffset = 0;
						GridBagLayoutManager gridBagManager2 = this.GridBagLayoutNormalModeOverall;

						int totalRowCols = gridBagManager2.LayoutItems.Count;
						if (totalRowCols == 0)
						{
							if (_scrollLogicalOffset > 0)
							{
								recheckLayout = true;
							}

							_scrollPosition = 0;
							_scrollPositionOfLastArrangedItem = 0;
							_scrollLogicalOffset = 0;
							_scrollLogicalOffsetOfLastArrangedItem = 0;
							_scrollPosition = 0;
							_variableAvgItemsPerRowColumn = 1;
							_variableTotalRowColmuns = 0;
						}
						else
						{
							int itemsPerRowCol = 0;

							if (this._tileLayoutOrder == TileLayoutOrder.VerticalVariable)
							{
								itemsPerRowCol = this._totalColumnsDisplayed;
							}
							else
							{
								itemsPerRowCol = this._totalRowsDisplayed;
							}

							TileRowColumnLayoutItem firstLayoutItem = (TileRowColumnLayoutItem)gridBagManager2.LayoutItems[0];
							// This index uses the displayed row/column count and assumes the
							// overall grid holds at least that many row/column layout items.
							TileRowColumnLayoutItem lastLayoutItem = (TileRowColumnLayoutItem)gridBagManager2.LayoutItems[itemsPerRowCol - 1];

							_scrollLogicalOffset = firstLayoutItem.ScrollOffset;
							_scrollPositionOfLastArrangedItem = lastLayoutItem.GetLastScrollPosition();
							_scrollLogicalOffsetOfLastArrangedItem = lastLayoutItem.ScrollOffset;
							// Average items per line from the last visible item, e.g. last
							// position 11 on line 3 gives 12 / 4 = 3, never below 1.
							_variableAvgItemsPerRowColumn = Math.Max((((double)_scrollPositionOfLastArrangedItem + 1) / (double)Math.Max(_scrollLogicalOffsetOfLastArrangedItem + 1, 1)), 1d);
							int itemTotalCount = _sparseArray.ScrollCount;

							// Once the last item is visible the line count is exact; otherwise it
							// is estimated as total items over the average, e.g. 100 / 3 rounds up
							// to 34, but never fewer than the lines already seen.
							if (_scrollPositionOfLastArrangedItem >= itemTotalCount - 1)
							{
								// Turns out we're actually at the end of the list! We can safely predict the amount of items now. Simple!
								_variableTotalRowColmuns = _scrollLogicalOffsetOfLastArrangedItem + 1;

								// We will always scroll by 1 here anyway but we need to know how big the viewport is
								if (_scrollLogicalOffset == 0)
								{
									extentValue = 1;
									viewportValue = 1;
								}
								else
								{
									extentValue = _variableTotalRowColmuns;
									viewportValue = Math.Max(itemsPerRowCol, 1);
								}
							}
							else
							{
								_variableTotalRowColmuns = Math.Max((int)Math.Ceiling((double)itemTotalCount / _variableAvgItemsPerRowColumn), (_scrollLogicalOffsetOfLastArrangedItem + 1));
								extentValue = _variableTotalRowColmuns;
								viewportValue = Math.Max(itemsPerRowCol, 1);
							}

							largeChange = Math.Max(itemsPerRowCol, 1);
							maxOffset = Math.Max(extentValue - viewportValue, 0);
						}

						break;
				}
			}


			if (_scrollTilesHorizontally)
			{
				this._scrollSmallChange.X = smallChange;
				this._scrollLargeChange.X = largeChange;
				this._scrollMaxOffset.X = maxOffset;
				extent.Width = extentValue;
				viewport.Width = viewportValue;
			}
			else
			{
				this._scrollSmallChange.Y = smallChange;
				this._scrollLargeChange.Y = largeChange;
				this._scrollMaxOffset.Y = maxOffset;
				extent.Height = extentValue;
				viewport.Height = viewportValue;
			}
						
			return recheckLayout;
		}

			#endregion CalculateTileScrollExtents

			#region AdjustMaxOffset

		private bool AdjustMaxOffset(ref int maxOffset, ref int extentValue, ref int viewportValue, double panelExtent, GridBagLayoutManager gbm, LayoutItem liFirst, LayoutItem liLast, bool bypassScrolledTooFarCheck)
		{
			double topOrLeft = !_scrollTilesVertically ? liFirst.TargetRect.Left : liFirst.TargetRect.Top;
			double bottomOrRight = !_scrollTilesVertically ? liLast.TargetRect.Right : liLast.TargetRect.Bottom;
			
			// A negative difference means the span from the first tile's leading edge to the last
			// tile's trailing edge is larger than the panel, so the last tile is clipped.
			double difference = (topOrLeft + panelExtent - bottomOrRight);

			if (difference < 0 && !bypassScrolledTooFarCheck && _scrollLogicalOffset >= maxOffset)
			{
				// In this case, we've hit a limit, and we need to shift to accomodate the viewable area.
				int oldMaxOffset = maxOffset;
				// When clipped at the end, the maximum offset is pushed one past the current
				// offset, capped at the last item, and the viewport shrinks by the same amount; if
				// it drops below 1, the shortfall is added to the extent instead.
				maxOffset = Math.Min(this.SparseArray.ScrollCount - 1, _scrollLogicalOffset + 1);
				int maxChange = (maxOffset - oldMaxOffset);
				viewportValue -= maxChange; // If we went backward, this will grow it.
				if (viewportValue < 1)
				{
					extentValue += (1 - viewportValue);
					viewportValue = 1;
				}
			}
			else
			{
				// The maximum offset is never allowed below the current offset, so the scroll bar
				// never reports a position past its range.
				maxOffset = Math.Max(_scrollLogicalOffset, maxOffset);
			}

			// Always false, so callers never request a layout recheck from this method.
			return false;
		}

			#endregion AdjustMaxOffset

			#region CalculateAutoLayoutHelper

		private GridBagLayoutItemDimensionsCollection CalculateAutoLayoutHelper(GridBagLayoutManager gbl, TileAreaPanel.GenerationCache genCache, IEnumerator<ILayoutItem> enumerator, bool autoFitAllItems, Size constraint, int minRows, int minCols, int maxRows, int maxCols, Orientation orientation)
		{
			// Required to handle an orientation change in maximzed mode.
			Nullable<Orientation> maximzedOrientation = null;

			// Only the maximized grid gets an orientation hint, from the side the maximized tiles
			// are docked to; other grids pass null.
			if (this._gridBagLayoutMaximized == gbl)
			{
				switch (this._maximizedTileLocation)
				{
					case MaximizedTileLocation.Left:
					case MaximizedTileLocation.Right:
						maximzedOrientation = Orientation.Horizontal;
						break;
					case MaximizedTileLocation.Top:
					case MaximizedTileLocation.Bottom:
						maximzedOrientation = Orientation.Vertical;
						break;
				}
			}

			GridBagLayoutItemDimensionsCollection dims = gbl.CalculateAutoLayout(enumerator, orientation, autoFitAllItems, constraint, minRows, minCols, maxRows, maxCols, maximzedOrientation);
			this.ProcessDimensionsCollection(gbl, genCache, dims);
			return dims;
		}

			#endregion CalculateAutoLayoutHelper

			#region CreateExpectedItemsList

		private void CreateExpectedItemsList(TileAreaPanel.GenerationCache genCache)
		{
			if (_itemsToBeArranged == null || _itemsToBeArranged.Count < 1)
			{
				return;
			}

			bool generateAllItems = false;
			if (_isInMaximizedMode)
			{
				generateAllItems = _owningManager.MaximizedModeSettingsSafe.ShowAllMinimizedTiles;
			}
			else
			{
				generateAllItems = (_tileLayoutOrder == TileLayoutOrder.UseExplicitRowColumnOnTile || _owningManager.NormalModeSettingsSafe.ShowAllTiles);
			}
			
			// When all tiles must be shown, every item is expected to be generated and no viewport
			// estimate is made.
			if (generateAllItems)
			{
				genCache._itemsExpectedToBeGenerated = new HashSet<object>();

				// Complete regeneration of all items
				foreach (object obj in this.Items)
				{
					genCache._itemsExpectedToBeGenerated.Add(obj);
				}

				return;
			}

			IList maximizedList = null;
			if (_isInMaximizedMode)
			{
				maximizedList = _owningManager.MaximizedItemsInternal;
			}

			// While animating, every tile currently arranged plus the maximized ones is kept
			// generated so they can move into place.
			if (this._owningManager.ShouldAnimate)
			{
				// Since we have animations going on, we must make sure to generate all items that need to be shuffled.
				genCache._itemsExpectedToBeGenerated = new HashSet<object>();

				if (maximizedList != null)
				{
					foreach (object obj in maximizedList)
					{
						genCache._itemsExpectedToBeGenerated.Add(obj);
					}
				}

				foreach (LayoutItem li in this._itemsToBeArranged)
				{
					XamTile dObj = li.Container;

					if (dObj == null)
					{
						continue;
					}

					object child = li.Item;

					if (child == null)
					{
						continue;
					}

					genCache._itemsExpectedToBeGenerated.Add(child);
				}

				// Since we're animating, there's no use going any further.
				return;
			}

			// This represents the breakdown of preference for measuring the parameter which is NOT the scrollable orientation. 
			// For instance, a horizontal scroll pane uses this value for the constraint height.
			double maxMeasure = this.IsMaximizedAreaLeftOrRight ? _panel.ScrollDataInfo._viewport.Height : _panel.ScrollDataInfo._viewport.Width;


			int totalExpectedPerLineMax;
			if (_isInMaximizedMode)
			{
				// In maximized mode the viewport's cross size, truncated to whole units, is used
				// as the count of slots to fill, at least 1.
				totalExpectedPerLineMax = Math.Max(1, (int)maxMeasure);
			}
			else
			{
				int itemsPerRowCol = 0;

				switch (this._tileLayoutOrder)
				{
					case TileLayoutOrder.VerticalVariable:
					case TileLayoutOrder.HorizontalVariable:
						itemsPerRowCol = (int)Math.Ceiling(this._variableAvgItemsPerRowColumn);
						break;
					default:
						itemsPerRowCol = this._normalModeItemsPerRowColumn;
						break;
				}

				// One extra is added to the cross size times items per line, e.g. 3 × 4 gives 13
				// scroll positions to generate.
				totalExpectedPerLineMax = 1 + (int)maxMeasure * itemsPerRowCol;
			}

			genCache._itemsExpectedToBeGenerated = new HashSet<object>();

			if (maximizedList != null)
			{
				foreach (object obj in maximizedList)
				{
					genCache._itemsExpectedToBeGenerated.Add(obj);
				}
			}

			for (int i = 0; i < totalExpectedPerLineMax; i++)
			{
				int targetScrollPosition = _scrollPosition + i;
				
				// Stop at the end of the scrollable items instead of reading past them.
				if (targetScrollPosition >= this._sparseArray.ScrollCount)
				{
					return;
				}

				object item = GetItemAtScrollIndex(targetScrollPosition);
				if (item != null)
				{
					genCache._itemsExpectedToBeGenerated.Add(item);
				}
			}
		}

			#endregion CreateExpectedItemsList

			#region EnsureItemArrayIsAllocated

		private void EnsureItemArrayIsAllocated()
		{
			if (_itemsInOriginalOrder == null)
			{
				int count = this.Items.Count;
				// Capacity gets NON_TILE_SCROLL_SMALL_CHANGE extra slots beyond the current item
				// count.
				_itemsInOriginalOrder = new List<object>(count + NON_TILE_SCROLL_SMALL_CHANGE);
				this.ExpandCachedItemArrays(count);
			}
		}

			#endregion EnsureItemArrayIsAllocated

			#region ExpandCachedItemArrays

		private void ExpandCachedItemArrays(int newCount)
		{
			if (_itemsInOriginalOrder == null)
			{
				return;
			}

			// Pads the original-order list with nulls and grows the sparse array so both reach
			// newCount; existing entries are untouched.
			for (int i = _itemsInOriginalOrder.Count; i < newCount; i++)
			{
				_itemsInOriginalOrder.Add(null);
			}

			_sparseArray.Expand(newCount);
		}

			#endregion ExpandCachedItemArrays

			#region GenerateMaximizedElements

		private void GenerateMaximizedElements(TileAreaPanel.GenerationCache genCache)
		{
			GridBagLayoutManager gridBagManager = GridBagLayoutMaximized;

			gridBagManager.InterItemSpacingHorizontal = _panel.GetInterTileSpacing(false, TileState.Maximized);
			gridBagManager.InterItemSpacingVertical = _panel.GetInterTileSpacing(true, TileState.Maximized);

			bool fillVert = false;
			bool fillHoriz = false;
			int maxHoriz = 0;
			int maxVert = 0;
			Orientation preferredOrientation = Orientation.Horizontal;
			switch (_maximizedTileLayoutOrder)
			{
				case MaximizedTileLayoutOrder.HorizontalWithLastTileFill:
					fillHoriz = true;
					break;
				case MaximizedTileLayoutOrder.Vertical:
					preferredOrientation = Orientation.Vertical;
					break;
				case MaximizedTileLayoutOrder.VerticalWithLastTileFill:
					fillVert = true;
					preferredOrientation = Orientation.Vertical;
					break;
				case MaximizedTileLayoutOrder.SingleColumn:
					maxVert = 1;
					preferredOrientation = Orientation.Vertical;
					break;
				case MaximizedTileLayoutOrder.SingleRow:
					maxHoriz = 1;
					break;
			}

			GridBagLayoutItemDimensionsCollection cachedSize = CalculateAutoLayoutHelper(gridBagManager, genCache, new LayoutItemGeneratorEnumerator(this, genCache, true, 0, preferredOrientation, ScrollDirection.Increment), true, _panel.TileAreaSize, 1, 1, maxHoriz, maxVert, preferredOrientation);
			this._maximizedTileArea.InitializeCachedSizes(cachedSize);
			
			// The dimension arrays hold one more boundary than there are columns or rows, hence
			// the minus one.
			this._totalMaximizedColumns = cachedSize.ColumnDims.Length - 1;
			this._totalMaximizedRows = cachedSize.RowDims.Length - 1;
			this._totalColumnsDisplayed = this._totalMaximizedColumns;
			this._totalRowsDisplayed = this._totalMaximizedRows;
			int layoutCount = gridBagManager.LayoutItems.Count;
			if (layoutCount > 0)
			{
				// Only the last maximized tile stretches to fill the leftover columns or rows in
				// the fill layouts.
				if (fillHoriz)
				{
					((LayoutItem)gridBagManager.LayoutItems[layoutCount - 1]).SetFillAvailableColumns(true);
				}
				else if (fillVert)
				{
					((LayoutItem)gridBagManager.LayoutItems[layoutCount - 1]).SetFillAvailableRows(true);
				}
			}
		}

			#endregion GenerateMaximizedElements 

		#endregion Private

		#endregion Methods
    }
}
