/*
 * Draws header gridlines for a row or column scroll region. It draws a line at every item edge,
 * styled by the state of the headers on either side, and a closing line along the far side of the
 * strip. Where an edge borders a hidden item, two lines a few device pixels apart mark the gap.
 * The same listener pattern as the background generator triggers InvalidateRender. Unlike that
 * generator, it reacts to the region's previous and next visible item indexes, and it ignores an
 * empty property name from the scroll info. Clipping reuses the background generator's one-pixel
 * helper.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	// <exclude/>
	internal class SpreadsheetHeaderGridlineGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetScrollRegion>
	{
		#region Member Variables

		/// <summary>
		/// Created in the constructor and attached to the pane's scroll region; held here so the
		/// generator keeps a reference to it.
		/// </summary>
		private IPropertyChangeListener _listener;

		#endregion //Member Variables

		#region Constructor
		public SpreadsheetHeaderGridlineGenerator(SpreadsheetScrollRegion pane, ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
			// The static overload receives this generator from the listener and forwards to the
			// instance handler.
			_listener = new PropertyChangeListener<SpreadsheetHeaderGridlineGenerator>(this, OnSubObjectPropertyChanged, false);

			SpreadsheetUtilities.AddListener(pane, _listener, true);
		}

		#endregion //Constructor 

		#region Private Members

		#region OnSubObjectPropertyChanged
		private static void OnSubObjectPropertyChanged(SpreadsheetHeaderGridlineGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		/// <summary>
		/// Branches are exclusive and checked in order; collection changes are tested before the
		/// sender type.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool invalidate = false;

			if (extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)
			{
				if (sender == this.Control.ActualItemPositions || sender is IList<Synetors.Range<int>>)
					invalidate = true;
			}
			else if (sender is SpreadsheetScrollInfo)
			{
				if (property == "Offset")
					invalidate = true;
			}
			else if (sender is SpreadsheetScrollRegion)
			{
				switch (property)
				{
					// These two indexes decide whether an edge is drawn as a double line around a
					// hidden item.
					case "PreviousVisibleItemIndex":
					case "NextVisibleItemIndex":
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

		#region GridLineRenderer Class

		/// <summary>
		/// Adds nothing to SpreadsheetRenderer; CreateRenderer returns one owned by this generator.
		/// </summary>
		private class GridLineRenderer : SpreadsheetHeaderGridlineGenerator.SpreadsheetRenderer
		{
			internal GridLineRenderer(SpreadsheetHeaderGridlineGenerator owner)
				:
				base(owner)
			{
			}
		}
		#endregion //GridLineRenderer Class

		#endregion //Private Members

		#region Base Class Overrides

		#region AdjustRectForClip
		// Likewise we need to do this for the gridlines since they sit on either side of the header.
		//
		protected override System.Windows.Rect AdjustRectForClip(System.Windows.Rect elementRect)
		{
			return SpreadsheetHeaderBackgroundGenerator.AdjustRectForClipHelper(elementRect, this.Control);
		}

		#endregion //AdjustRectForClip

		#region CreateRenderer
		protected override RenderLayerContentGenerator<SpreadsheetScrollRegion, ISpreadsheetGraphics>.Renderer CreateRenderer()
		{
			return new GridLineRenderer(this);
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
			get { return RenderLayerType.Borders; }
		}
		#endregion //LayerType

		#region Render
		/// <summary>
		/// First fills a style per edge from header states, then draws one line per edge and one
		/// closing line. A column region draws vertical lines and a bottom line; a row region draws
		/// horizontal lines and a right line.
		/// </summary>
		protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, System.Windows.Rect renderRect, System.Windows.Point elementDpiOffset)
		{
			SpreadsheetScrollRegion region = this.Control as SpreadsheetScrollRegion;
			var positions = region.GetRelativeItemPositions(true, true);
			// Here the count is of edges, not headers, so n headers give n + 1 lines.
			int colCount = positions.Length;
			bool headerIsRowScrollRegion = this.Control is SpreadsheetRowScrollRegion;
			SpreadsheetResourceProvider viewResources = region.ResourceProvider;

			var cache = region.SheetPaneOwner.RenderCache;
			double dpiX = region.DpiX;

			CellBorderPen pen = CellBorderPen.Thin;
			SpreadsheetResourceId regular = headerIsRowScrollRegion ?
				SpreadsheetResourceId.RowHeaderGridLinesNormal :
				SpreadsheetResourceId.ColumnHeaderGridLinesNormal;
			SpreadsheetResourceId selectedWithCells = headerIsRowScrollRegion ?
				SpreadsheetResourceId.RowHeaderGridLinesWithSelectedCells :
				SpreadsheetResourceId.ColumnHeaderGridLinesWithSelectedCells;

			// when the entire column is selected
			SpreadsheetResourceId selected = headerIsRowScrollRegion ?
				SpreadsheetResourceId.RowHeaderGridLinesSelected :
				SpreadsheetResourceId.ColumnHeaderGridLinesSelected;

			SpreadsheetResourceId hotTrack = headerIsRowScrollRegion ?
				SpreadsheetResourceId.RowHeaderGridLinesHotTrack :
				SpreadsheetResourceId.ColumnHeaderGridLinesHotTrack;

			var hotTrackedIndex = region.HotTrackedIndex;

			// header borders need to fit logically within the column
			double halfPen = SpreadsheetUtilities.GetPenThickness(CellBorderPen.Thin, dpiX) / 2;

			// An empty position array draws nothing, not even the closing line.
			if (colCount > 0)
			{
				bool isColumnScrollRegion = this.Control is SpreadsheetColumnScrollRegion;
				region.HasAnyVisibleSelection();
				var actualPositions = region.ActualItemPositions;
				var actualPositionCount = actualPositions.Count;

				double dpiXOffset = elementDpiOffset.X, dpiYOffset = elementDpiOffset.Y;
				double dpiFactor = dpi.LogicalToDevicePixelFactor;
				double twodpiFactor = dpiFactor * 2;

				// determine the header states
				var styles = new SpreadsheetResourceId[colCount];
				SpreadsheetHeaderState state = SpreadsheetHeaderState.Normal;

				// Edge i is the leading edge of header i. Its style comes from whichever of header
				// i's state and header i-1's state compares greater in SpreadsheetHeaderState. For
				// example, if header 2's state compares greater than header 3's, edge 3 takes
				// header 2's style.
				for (int i = 0; i < colCount - 1; i++ )
				{
					var headerState = region.GetHeaderState(actualPositions[i].Index);
					var relevantHeaderState = headerState > state ? headerState : state;

					switch (relevantHeaderState)
					{
						// Any state value not listed falls back to the normal style.
						default:
						case SpreadsheetHeaderState.Normal:
							styles[i] = regular;
							break;
						case SpreadsheetHeaderState.HasCellsWithSelection:
							styles[i] = selectedWithCells;
							break;
						case SpreadsheetHeaderState.IsSelected:
							styles[i] = selected;
							break;
						case SpreadsheetHeaderState.IsHotTracked:
						case SpreadsheetHeaderState.IsHotTrackedSelected:
							styles[i] = hotTrack;
							break;
					}

					// Carries the raw state of this header, not the combined one, into the next
					// edge.
					state = headerState;
				}

				// The final edge has no header after it, so it copies the previous edge's style;
				// with a single edge this copy is skipped.
				if (colCount > 1)
					styles[colCount - 1] = styles[colCount - 2];

				if (isColumnScrollRegion)
				{
					// Pulls each snapped line back by half the pen so the stroke lies inside the
					// header, and adds the element's device offset.
					double lineOffset = halfPen - dpiXOffset;
					double lineX;
					double top = renderRect.Y + dpiYOffset;
					// Despite its name, this is the end y coordinate of each vertical line, not a
					// length.
					double height = dpi.SnapUp(renderRect.Bottom - halfPen) + dpiYOffset;

					for (int i = 0; i < colCount; i++)
					{
						// Even the right most gridline may be affected if the column right before the gap is also hidden.
						//
						if (i < actualPositionCount && region.IsPreviousItemHidden(i, true) ||
							i == actualPositionCount && region.IsNextItemHidden(i - 1, true))
						{
							// before the gap
							lineX = dpi.SnapUp(renderRect.X + positions[i] - dpiFactor * 2) - lineOffset;
							// Line just before the gap, two device factors to the left of the
							// edge.
							g.DrawLine(pen, styles[i], dpiX,
								lineX, top, lineX, height);

							// after the gap
							lineX = dpi.SnapUp(renderRect.X + positions[i] + dpiFactor * 2) - lineOffset;
						}
						else
						{
							// Ordinary edge: one snapped line at the item position.
							lineX = dpi.SnapUp(renderRect.X + positions[i]) - lineOffset;
						}

						g.DrawLine(pen, styles[i], dpiX,
							lineX, top, lineX, height);
					}

					// the bottom line
					double bottom = dpi.SnapUp(renderRect.Bottom) - (halfPen - dpiYOffset);
					// Always drawn in the normal style, from the strip's left edge to the last
					// item edge.
					g.DrawLine(pen, regular, dpiX,
						dpi.SnapUp(renderRect.X) - (halfPen - dpiXOffset), bottom,
						dpi.SnapUp(renderRect.X + positions[colCount - 1]) - dpiXOffset + halfPen, bottom);
				}
				else
				{
					double lineOffset = halfPen - dpiYOffset;
					double lineY;

					
					// width here is the end x coordinate of each horizontal line, not a length.
					double left = renderRect.X + dpiXOffset, width = dpi.SnapUp(renderRect.Right - halfPen) + dpiXOffset;
					for (int i = 0; i < colCount; i++)
					{
						// Same hidden-gap rule as the column branch, applied on the y axis.
						if (i < actualPositionCount && region.IsPreviousItemHidden(i, true) ||
							i == actualPositionCount && region.IsNextItemHidden(i - 1, true))
						{
							// before the gap
							lineY = dpi.SnapUp(renderRect.Y + positions[i] - dpiFactor * 2) - lineOffset;
							g.DrawLine(pen, styles[i], dpiX,
								left, lineY, width, lineY);

							// after the gap
							lineY = dpi.SnapUp(renderRect.Y + positions[i] + dpiFactor * 2) - lineOffset;
						}
						else
						{
							lineY = dpi.SnapUp(renderRect.Y + positions[i]) - lineOffset;
						}

						g.DrawLine(pen, styles[i], dpiX,
							left, lineY, width, lineY);
					}

					// the right line
					double right = dpi.Snap(renderRect.Right) - (halfPen - dpiXOffset);
					// Always drawn in the normal style, from the strip's top to the last item
					// edge.
					g.DrawLine(pen, regular, dpiX,
						right, dpi.SnapUp(renderRect.Y) - (halfPen - dpiYOffset),
						right, dpi.SnapUp(renderRect.Y + positions[colCount - 1]) - dpiYOffset + halfPen);
				}
			}
		}
		#endregion //Render

		#region RenderCache
		protected override Synetors.Controls.Grids.Core.SpreadsheetRenderCache RenderCache
		{
			// Shares the owning sheet pane's render cache.
			get { return this.Control.SheetPaneOwner.RenderCache; }
		}
		#endregion //RenderCache

		#endregion //Base Class Overrides
	}
}
