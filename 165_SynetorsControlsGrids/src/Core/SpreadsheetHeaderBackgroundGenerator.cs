/*
 * Paints the background of each row or column header in a scroll region, one filled rectangle per
 * visible item. Each rectangle gets a resource id for its header state: normal, hot-tracked,
 * selected, or having selected cells. The constructor attaches a property change listener to the
 * region. Changes to scroll offset, item position lists, selection, hot tracking, selection mode
 * or resources call InvalidateRender, so Render runs again with fresh positions. The clip-widening
 * helper is static and is shared with the header gridline generator.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Primitives;
using Synetors.Controls.Primitives.Grid;

namespace Synetors.Controls.Grids.Core
{
	// <exclude/>
	internal class SpreadsheetHeaderBackgroundGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetScrollRegion>
	{
		#region Member Variables

		/// <summary>
		/// Created in the constructor and attached to the scroll region; kept in a field so the
		/// generator holds a reference to it.
		/// </summary>
		private IPropertyChangeListener _listener;

		#endregion //Member Variables

		#region Constructor
		public SpreadsheetHeaderBackgroundGenerator( SpreadsheetScrollRegion rowOrColumn, ElementLayerInfo layerInfo )
			: base(rowOrColumn, layerInfo)
		{
			// The static overload is the callback; the listener hands it this generator, and it
			// forwards to the instance handler.
			_listener = new PropertyChangeListener<SpreadsheetHeaderBackgroundGenerator>(this, OnSubObjectPropertyChanged, false);

			SpreadsheetUtilities.AddListener( rowOrColumn, _listener, true );
		}

		#endregion //Constructor 

		#region Private Members

		/// <summary>
		/// Adds nothing to SpreadsheetRenderer; it exists so CreateRenderer has a renderer owned by
		/// this generator.
		/// </summary>
		private class BackgroundRenderer : SpreadsheetRenderer
		{
			internal BackgroundRenderer(SpreadsheetHeaderBackgroundGenerator owner)
				:
				base(owner)
			{
			}
		}

		#region OnSubObjectPropertyChanged
		private static void OnSubObjectPropertyChanged( SpreadsheetHeaderBackgroundGenerator panel, object sender, string property, object extraInfo )
		{
			panel.OnSubObjectPropertyChanged( sender, property, extraInfo );
		}

		/// <summary>
		/// Decides whether a change can alter what is painted and only then invalidates. The
		/// branches are exclusive and checked in order, so a sender matching an earlier test never
		/// reaches a later one. For example, a region raising "ZoomLevel" leaves invalidate false.
		/// </summary>
		private void OnSubObjectPropertyChanged( object sender, string property, object extraInfo )
		{
			bool invalidate = false;

			// A null or empty property name from the scroll info is taken as a change to
			// everything.
			if (sender is SpreadsheetScrollInfo && (string.IsNullOrEmpty(property) || property == "Offset"))
			{
				invalidate = true;
			}
			else if (extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)
			{
				// Collection changes count when raised by the region's own ActualItemPositions or
				// by any list of int ranges.
				if (sender == this.Control.ActualItemPositions || sender is IList<Range<int>>)
					invalidate = true;
			}
			else if (sender is SpreadsheetScrollRegion)
			{
				// Only these region properties change which headers are drawn or which brush each
				// one uses.
				switch (property)
				{
					case "ActiveSelection":
					case "HotTrackedIndex":
					case "ActualItemPositions":
					case "SelectionMode":
					case "ResourceProvider":
						invalidate = true;
						break;
				}
			}
			else if (sender is ISpreadsheetResourceProvider)
			{
				if ("ResourceVersion" == property)
					invalidate = true;
			}

			if (invalidate)
				this.InvalidateRender();
		}
		#endregion //OnSubObjectPropertyChanged
		#endregion //Private Members

		#region Base Class Overrides

		#region AdjustRectForClip
		/// <summary>
		/// Uses the same one-pixel widening as the gridline layer, so both layers clip alike.
		/// </summary>
		protected override Rect AdjustRectForClip(Rect elementRect)
		{
			return AdjustRectForClipHelper(elementRect, this.Control);
		}
		#endregion //AdjustRectForClip

		#region CreateRenderer
		protected override RenderLayerContentGenerator<SpreadsheetScrollRegion, ISpreadsheetGraphics>.Renderer CreateRenderer()
		{
			return new BackgroundRenderer(this);
		}
		#endregion //CreateRenderer

		#region LayerType

		// <summary>
		// The RenderLayerType of the associated LayerContentGenerator.
		// </summary>
		// <remarks>
		// <p class="body">This will be used to help identify an associated LayerContentGenerator for a given layer.</p>
		// </remarks>
		// <seealso cref="T:Synetors.Controls.Primitives.LayerContentGenerator`1"/>
		protected override RenderLayerType LayerType
		{
			get { return RenderLayerType.Background; }
		}
		#endregion //LayerType

		#region Render
		/// <summary>
		/// Positions are item edges relative to this element. For each pair of neighbouring edges
		/// one rectangle is filled, stopping one penOffset short of the next edge. With positions
		/// [0, 20, 45] and penOffset 1, a column region fills x 0..19 and 20..44 before snapping
		/// and offsets.
		/// </summary>
		protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect rect, Point elementDpiOffset)
		{
			SpreadsheetScrollRegion region = this.Control as SpreadsheetScrollRegion;
			var positions =  region.GetRelativeItemPositions(true, true);
			// Edges outnumber headers by one; an empty array gives -1, and the loop draws nothing.
			int colCount = positions.Length - 1;

			double zoomLevel = region.ZoomLevel;

			SpreadsheetResourceProvider viewResources = region.ResourceProvider;

			#region Initialize Header State Resource Ids

			SpreadsheetResourceId backgroundId, selectedWithCellsId, selectedBackgroundId, hotTrackBackgroundId;

			bool 
				headerIsRow = this.Control is SpreadsheetRowScrollRegion;

			backgroundId = headerIsRow ? SpreadsheetResourceId.RowHeaderBackground : SpreadsheetResourceId.ColumnHeaderBackground;
			selectedWithCellsId = headerIsRow ? SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground : SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground;
			selectedBackgroundId = headerIsRow ? SpreadsheetResourceId.RowHeaderSelectedBackground : SpreadsheetResourceId.ColumnHeaderSelectedBackground;
			hotTrackBackgroundId = headerIsRow ? SpreadsheetResourceId.RowHeaderHotTrackBackground : SpreadsheetResourceId.ColumnHeaderHotTrackBackground;
			#endregion Initialize Header State Resource Ids

			double penOffset = dpi.LogicalToDevicePixelFactor;
			double offsetX = -elementDpiOffset.X, offsetY = -elementDpiOffset.Y;
			bool headerIsRowScrollRegion = this.Control is SpreadsheetRowScrollRegion;

			// extend the rect to the next logical pixel dpi
			double x = rect.Left, y = rect.Top, right = rect.Right - penOffset / 2, bottom = rect.Bottom - penOffset / 2d;

			bool activeSelectionExists = region.HasAnyVisibleSelection();
			var actualPositions = region.ActualItemPositions;
			int? hotTrackedIndex = region.HotTrackedIndex;

			// offsetX holds the negated element offset, so subtracting it adds elementDpiOffset
			// back after snapping to the device grid.
			x = dpi.SnapUp(x) - offsetX;
			right = dpi.SnapUp(right) - offsetX;
			y = dpi.SnapUp(y) - offsetY;
			bottom = dpi.SnapUp(bottom) - offsetY;

			for (int i = 0; i < colCount; i++)
			{
				var pos = positions[i];
				// Ending each fill one penOffset before the next edge keeps neighbouring fills
				// from touching at the shared boundary.
				var nextPos = positions[i + 1] - penOffset;

				if (headerIsRowScrollRegion)
				{
					// Positions are relative, so the render rect's origin is added. Only the axis
					// along the header strip changes per item; the other axis keeps the snapped
					// rect bounds.
					pos += rect.Y;
					nextPos += rect.Y;

					y = dpi.SnapUp(pos) - offsetY;
					bottom = dpi.SnapUp(nextPos) - offsetY;
				}
				else
				{
					pos += rect.X;
					nextPos += rect.X;

					x = dpi.SnapUp(pos) - offsetX;
					right = dpi.SnapUp(nextPos) - offsetX;
				}

				var headerRenderer = backgroundId;
				// With no visible selection and nothing hot-tracked, every header keeps the plain
				// background and GetHeaderState is not called.
				if (activeSelectionExists || hotTrackedIndex != null)
				{
					// The state is looked up by the item's real index from ActualItemPositions,
					// not the loop counter; states not listed keep the plain background.
					switch (region.GetHeaderState(actualPositions[i].Index))
					{
						case SpreadsheetHeaderState.IsHotTracked:
						case SpreadsheetHeaderState.IsHotTrackedSelected:
							headerRenderer = hotTrackBackgroundId;
							break;

						case SpreadsheetHeaderState.HasCellsWithSelection:
							headerRenderer = selectedWithCellsId;
							break;

						case SpreadsheetHeaderState.IsSelected:
							headerRenderer = selectedBackgroundId;
							break;
					}
				}

				// Clamped so that snapping a very narrow header cannot produce a negative size.
				double width = Math.Max(right - x, 0);
				double height = Math.Max(bottom - y, 0);
				g.FillRectangle(headerRenderer, x, y, width, height);
			}
		}

		#endregion //Render

		#region RenderCache
		protected override Synetors.Controls.Grids.Core.SpreadsheetRenderCache RenderCache
		{
			// Uses the owning sheet pane's cache rather than a cache of its own.
			get { return this.Control.SheetPaneOwner.RenderCache;  }
		}
		#endregion //RenderCache

		#endregion //Base Class Overrides

		#region Internal Members

		/// <summary>
		/// Moves the leading edge back by one device pixel in logical units and widens by the same
		/// amount, so the trailing edge stays put. Columns shift left and rows shift up. At DpiX
		/// 144 the offset is 96/144 ≈ 0.667, so X 10, width 50 becomes X 9.333, width 50.667.
		/// </summary>
		internal static Rect AdjustRectForClipHelper(Rect elementRect, SpreadsheetScrollRegion scrollRegion)
		{
			bool
				isColumn = scrollRegion is SpreadsheetColumnScrollRegion;

			if (isColumn)
			{
				double pixelOffset = 96 / scrollRegion.DpiX;
				elementRect.X -= pixelOffset;
				elementRect.Width += pixelOffset;
			}
			else
			{
				double pixelOffset = 96 / scrollRegion.DpiY;
				elementRect.Y -= pixelOffset;
				elementRect.Height += pixelOffset;
			}

			return elementRect;
		}

		#endregion //Internal Members
	}
}
