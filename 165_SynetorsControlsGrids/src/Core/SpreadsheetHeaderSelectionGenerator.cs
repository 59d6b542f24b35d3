/*
 * Paints a highlight strip along the inner edge of a row or column header, beside the items
 * covered by the active selection. The constructor hooks a shared listener onto the scroll region,
 * and OnSubObjectPropertyChanged decides which notifications force a redraw. Render draws either
 * one rectangle covering a single selected range, when an adjacent row or column region exists, or
 * one rectangle per selected visible item. Render then sets HasSingleSelection, which attaches the
 * same listener to the adjacent region or detaches it, so changes to that region also trigger
 * redraws.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;

using Synetors.Collections;
using Synetors.Documents.Excel;
using Synetors.Controls.Primitives;
using Synetors.Documents.Utilities;

using System.Windows;

namespace Synetors.Controls.Grids.Core
{
	/// <summary>
	/// A class which generates the header selection
	/// and drag fill highlighting area elements based on same properties.
	/// </summary>
	internal class SpreadsheetHeaderSelectionGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetScrollRegion>
	{
		#region Private Members

		/// <summary>
		/// A single listener serves both the scroll region and the adjacent region tracked in
		/// _adjacentRowColumn, and every notification funnels into OnSubObjectPropertyChanged.
		/// </summary>
		private IPropertyChangeListener _listener;
		/// <summary>
		/// The adjacent region that _listener is currently attached to; ManageListenerHelper swaps
		/// it, and it is null while HasSingleSelection is false.
		/// </summary>
		SpreadsheetScrollRegion _adjacentRowColumn;
		/// <summary>
		/// Backing field for HasSingleSelection; comparing against it keeps the listener from being
		/// re-attached on every render.
		/// </summary>
		bool _hasSingleSelection;

		#endregion Private Members

		#region Internal Methods



		#region Constructor


		/// <summary>
		/// Initializes a new instance of the <see cref="SpreadsheetHeaderSelectionGenerator"/> class.
		/// </summary>
		/// <param name="rowOrColumn">The row or column which has been configured to contain this layer.</param>
		/// <param name="layerInfo">The <see cref="ElementLayerInfo"/> which describes the layer on which to host the elements.</param>
		public SpreadsheetHeaderSelectionGenerator(SpreadsheetScrollRegion rowOrColumn, ElementLayerInfo layerInfo)
			: base(rowOrColumn, layerInfo)
		{
			this._listener = new PropertyChangeListener<SpreadsheetHeaderSelectionGenerator>(this, OnSubObjectPropertyChanged);

			// Attaching to the region itself is what lets ActiveSelection, SelectionMode and
			// similar changes reach the handler.
			SpreadsheetUtilities.AddListener(rowOrColumn, this._listener);
		} 


		#endregion Constructor

		#region Base class overrides

		#region AdjustRectForClip




		/// <summary>
		/// Grows the rect by one device pixel in logical units and shifts its origin back only
		/// along the header's own axis. For example, at DpiX 144 the thickness is 96/144 ≈ 0.667,
		/// so a column rect at X 10 with width 50 becomes X 9.333 with width 50.667.
		/// </summary>
		protected override Rect AdjustRectForClip(Rect elementRect)
		{
			bool column = this.Control is SpreadsheetColumnScrollRegion;

			// we need to offset to the left/top since the clip area will shrink
			// when rendered
			double minThicknessX = 96d / this.Control.DpiX;
			double minThicknessY = 96d / this.Control.DpiY;

			if (column)
			{
				elementRect.X -= minThicknessX;
			}
			else
			{
				elementRect.Y -= minThicknessY;
			}
			elementRect.Width += minThicknessX;

			elementRect.Height += minThicknessY;

			return elementRect;
		}
		#endregion AdjustRectForClip

		#region CreateRender

		/// <summary>
		/// Creates and returns a Renderer for rendering in this SpreadsheetRenderLayerContentGenerator.
		/// </summary>
		/// <returns>A Renderer used for rendering.</returns>
		protected override RenderLayerContentGenerator<SpreadsheetScrollRegion, ISpreadsheetGraphics>.Renderer CreateRenderer()
		{
			return new SelectionRenderer(this);
		}
		#endregion CreateRender

		#region LayerType

		/// <summary>
		/// Returns the RenderLayerType describing when this layer is rendered.
		/// </summary>
		protected override RenderLayerType LayerType
		{
			get { return RenderLayerType.Background; }
		}
		#endregion LayerType

		#region Render

		protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect rect, System.Windows.Point elementDpiOffset)
		{
			SpreadsheetScrollRegion ssr = this.Control;
			// With no visible selection, or with selection mode NoCells, nothing is drawn, and
			// HasSingleSelection is cleared so the adjacent listener is detached.
			if (ssr.HasAnyVisibleSelection() && WorksheetProtectedSelectionMode.NoCells != ssr.SelectionMode)
			{
				double zoomLevel = ssr.ZoomLevel;
				var wsrh = SpreadsheetResourceId.CellSelectionDragBorderInHeader;

				double lineWidthDevicePixels = dpi.LogicalToDevicePixelFactor;

				// The offsets are negated, so subtracting them after each SnapUp adds the
				// element's DPI offset back.
				double elementHDpiOffset = -elementDpiOffset.X;
				double elementVDpiOffset = -elementDpiOffset.Y;

				bool alignRowHeader = ssr is SpreadsheetRowScrollRegion;
				double left = rect.X;
				double top = rect.Y;
				// Removing half a line from right and bottom keeps the snapped edge inside rect.
				double right = rect.Right - lineWidthDevicePixels / 2;
				double bottom = rect.Bottom - lineWidthDevicePixels / 2;

				ObservableCollectionExtended<WorksheetItemPosition> itemPositions = ssr.ActualItemPositions;

				IList<SpreadsheetCellRange> ranges = ssr.ActiveSelection.CellRanges;
				bool hasSingleRange = ranges.Count == 1;

				left = dpi.SnapUp(left) - elementHDpiOffset;
				top = dpi.SnapUp(top) - elementVDpiOffset;
				right = dpi.SnapUp(right) - elementHDpiOffset;
				bottom = dpi.SnapUp(bottom) - elementVDpiOffset;

				// The strip is two line widths thick against the inner edge. For example, with a
				// factor of 1 and right at 100, a row header strip gets left 98.
				if (alignRowHeader)
					left = right - lineWidthDevicePixels * 2;
				else
					top = bottom - lineWidthDevicePixels * 2;

				bool done = false;

				// A single range with an adjacent region becomes one rectangle spanning the whole
				// range rather than one per item.
				if (hasSingleRange)
				{
					SpreadsheetCellRange range = ranges.First();
					var relatedTo = ssr.AdjacentRowColumn;
					if (relatedTo != null)
					{
						if (alignRowHeader)
						{
							// When the adjacent region starts after the range's first column but
							// no later than its last, done is set without drawing anything. For
							// example, with range columns 2..5 and StartIndex 3, this header gets
							// no strip at all.
							if (relatedTo.StartIndex > range.FirstColumn
								&& relatedTo.StartIndex <= range.LastColumn)
							{
								done = true;
							}
							else
							{
								// Row offsets relative to the region are scaled by zoom and moved
								// into rect coordinates.
								top = ssr.GetRelativeOffset(range.FirstRow, true) * zoomLevel + rect.Y;
								bottom = ssr.GetRelativeOffset(range.LastRow, false) * zoomLevel + rect.Y;
								// Clamping to 100 units beyond rect keeps a far off-screen range
								// from producing a huge rectangle.
								if (top < -100)
									top = -100;
								if (bottom > rect.Bottom + 100)
									bottom = rect.Bottom + 100;
								top = dpi.SnapUp(top) - elementVDpiOffset;
								bottom = dpi.SnapUp(bottom) - elementVDpiOffset;
								// Moving the top up by one line overlaps the border above.
								top -= lineWidthDevicePixels;
								// When the adjacent region starts exactly at the range's first
								// column, both ends extend by one more line.
								if (relatedTo.StartIndex == range.FirstColumn)
								{
									top -= lineWidthDevicePixels;
									bottom += lineWidthDevicePixels;
								}
							}
						}
						else
						{
							if (relatedTo.StartIndex > range.FirstRow
								&& relatedTo.StartIndex <= range.LastRow)
							{
								done = true;
							}
							else
							{
								left = ssr.GetRelativeOffset(range.FirstColumn, true) * zoomLevel + rect.X;
								right = ssr.GetRelativeOffset(range.LastColumn, false) * zoomLevel + rect.X;
								left = dpi.SnapUp(left) - elementHDpiOffset;
								right = dpi.SnapUp(right) - elementHDpiOffset;
								left -= lineWidthDevicePixels;
								if (relatedTo.StartIndex == range.FirstRow)
								{
									left -= lineWidthDevicePixels;
									right += lineWidthDevicePixels;
								}
							}
						}
						// Setting done here stops the per-item loop from drawing the range a
						// second time; Math.Max stops negative sizes.
						if (!done)
						{
							done = true;
							g.FillRectangle(wsrh, left, top, Math.Max(right - left, 0), Math.Max(bottom - top, 0));
						}
					}
				}
				// Multiple ranges, or no adjacent region, fall through to per-item drawing.
				if (!done)
				{
					// Item i spans offsets i to i+1, so there is one fewer item than offsets. For
					// example, 4 offsets yield items 0 to 2.
					double[] itemOffsets = ssr.GetRelativeItemPositions(true, false);
					int max = itemOffsets.Length - 1;
					for (int i = 0; i < max; i++)
					{
						// itemPositions must line up index for index with itemOffsets.
						if (ssr.HasSelection(itemPositions[i].Index))
						{
							// Only the first item of each contiguous run extends back by a line,
							// so items inside a run share edges without double overlap.
							bool needPreviousBorder = i == 0 || !ssr.HasSelection(itemPositions[i - 1].Index);
							double t = itemOffsets[i];
							double b = itemOffsets[i + 1];

							if (alignRowHeader)
							{
								t += rect.Y;
								b += rect.Y;
								top = dpi.SnapUp(t) - elementVDpiOffset;
								bottom = dpi.SnapUp(b) - elementVDpiOffset;
								if (needPreviousBorder)
								{
									// Shift border top to overlap the border above it.
									top -= lineWidthDevicePixels;
								}
							}
							else
							{
								t += rect.X;
								b += rect.X;
								left = dpi.SnapUp(t) - elementHDpiOffset;
								right = dpi.SnapUp(b) - elementHDpiOffset;
								if (needPreviousBorder)
								{
									// Shift border left to overlap the border before it.
									left -= lineWidthDevicePixels;
								}
							}
							// Only the header's own axis was recomputed; the other axis keeps the
							// strip bounds set earlier.
							g.FillRectangle(wsrh, left, top, Math.Max(right - left, 0), Math.Max(bottom - top, 0));
						}
					}
				}
				// Reaching this point decides whether the adjacent region stays hooked.
				HasSingleSelection = hasSingleRange;
			}
			else
				HasSingleSelection = false;
		}
		#endregion Render

		#region RenderCache

		/// <summary>
		/// Returns the <see cref="SpreadsheetRenderCache"/> associated with this object.
		/// </summary>
		protected override SpreadsheetRenderCache RenderCache
		{
			// The cache is shared through the sheet pane that owns this region.
			get { return this.Control.SheetPaneOwner.RenderCache; }
		}
		#endregion RenderCache

		#endregion Base class overrides

		#endregion Internal Methods	
	      
		#region Private Methods

		#region HasSingleSelection
		/// <summary>
		/// Changing the value re-targets _listener: true attaches it to the current
		/// AdjacentRowColumn, and false detaches it by passing null.
		/// </summary>
		private bool HasSingleSelection
		{
			get
			{
				return this._hasSingleSelection;
			}
			set
			{
				if (value != _hasSingleSelection)
				{
					_hasSingleSelection = value;
					if (value)
						PropertyChangeListenerList.ManageListenerHelper(ref this._adjacentRowColumn, this.Control.AdjacentRowColumn, this._listener, true);
					else
						PropertyChangeListenerList.ManageListenerHelper(ref this._adjacentRowColumn, null, this._listener, true);
				}
			}
		}
		#endregion HasSingleSelection

		#region OnSubObjectPropertyChanged

		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool invalidate = false;

			// A null or empty property name counts as a change of every property, so it also
			// invalidates.
			if (sender is SpreadsheetScrollInfo && (string.IsNullOrEmpty(property) || property == "Offset"))
			{
				invalidate = true;
			}
			else if (extraInfo is NotifyCollectionChangedEventArgs)
			{
				// Collection changes only matter for the region's item positions or for any list
				// of int ranges.
				if (sender == this.Control.ActualItemPositions ||
					sender is IList<Range<int>>)
				{
					invalidate = true;
				}
			}
			else if (sender == this.Control)
			{
				// If the adjacent region is replaced while it is being tracked, the listener moves
				// to the new instance before the redraw.
				if (property == "AdjacentRowColumn" && this._hasSingleSelection)
				{
					PropertyChangeListenerList.ManageListenerHelper(ref this._adjacentRowColumn, this.Control.AdjacentRowColumn, this._listener, true);
					invalidate = true;
				}
				else
				{
					switch (property)
					{
						case "ActiveSelection":
						case "SelectionMode":
						case "ResourceProvider":
							invalidate = true;
							break;
					}
				}
			}
			else if (sender is ISpreadsheetResourceProvider)
			{
				// A new resource version means the brush for wsrh may have changed.
				if (property == "ResourceVersion")
					invalidate = true;
			}

			if (invalidate)
				this.InvalidateRender();
		} 
		#endregion OnSubObjectPropertyChanged

		#region OnSubObjectPropertyChanged
		/// <summary>
		/// Forwards to the instance handler; it takes the generator as its first argument.
		/// </summary>
		private static void OnSubObjectPropertyChanged(SpreadsheetHeaderSelectionGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		} 
		#endregion OnSubObjectPropertyChanged

		#endregion Private Methods

		#region SelectionRenderer

		/// <summary>
		/// Adds nothing to SpreadsheetRenderer; CreateRenderer binds one of these to each
		/// generator.
		/// </summary>
		private class SelectionRenderer : SpreadsheetRenderer
		{
			internal SelectionRenderer(SpreadsheetHeaderSelectionGenerator owner)
				: base(owner)
			{
			}
		} 
		#endregion SelectionRenderer
	}
}
