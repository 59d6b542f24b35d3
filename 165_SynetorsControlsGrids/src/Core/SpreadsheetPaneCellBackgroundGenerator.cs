using System;
using System.Linq;
using Synetors.Documents.Excel;
using Synetors.Controls.Primitives;
using System.Windows;



namespace Synetors.Controls.Grids.Core
{
	/// <summary>
	/// A class which generates the cell background
	/// elements based on cell fill indices.
	/// </summary>
	internal partial class SpreadsheetPaneCellBackgroundGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>
	{

		#region Private Members

		private IPropertyChangeListener _listener;

		#endregion Private Members

		#region Internal Methods



		#region Base class overrides

		#region CreateRenderer

		/// <summary>
		/// Creates and returns a Renderer for rendering in this SpreadsheetRenderLayerContentGenerator.
		/// </summary>
		/// <returns>A Renderer used for rendering.</returns>
		protected override RenderLayerContentGenerator<SpreadsheetPane, ISpreadsheetGraphics>.Renderer CreateRenderer()
		{
			return new BackgroundRenderer(this);
		}
		#endregion CreateRenderer

		#region LayerType

		/// <summary>
		/// Returns the RenderLayerType describing when this layer is rendered.
		/// </summary>
		protected override RenderLayerType LayerType
		{
			get { return RenderLayerType.Background; }
		}
		#endregion LayerType

		#region RenderCache

		/// <summary>
		/// Returns the <see cref="SpreadsheetRenderCache"/> associated with this object.
		/// </summary>
		protected override SpreadsheetRenderCache RenderCache
		{
			get
			{
				return this.Control.Owner.RenderCache;
			}
		}
		#endregion RenderCache

		#region Render

		protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
		{
			SpreadsheetPane sheetPane = this.Control;
			SpreadsheetCellRenderInfoArray cellFillArray = sheetPane.CellFillArray;
			var cellValues = sheetPane.CellValueArray;
			SpreadsheetColumnScrollRegion columnScrollRegion = sheetPane.ColumnScrollRegion;
			SpreadsheetRowScrollRegion rowScrollRegion = sheetPane.RowScrollRegion;
			double[] rowOffsets = rowScrollRegion.GetRelativeItemPositions(true, false);
			double[] columnOffsets = columnScrollRegion.GetRelativeItemPositions(true, false);
			int maxRow = rowOffsets.Length - 1;
			int maxColumn = columnOffsets.Length - 1;
			double zoomLevel = rowScrollRegion.ZoomLevel;

			// Offsets have one more entry than the visible items; with fewer than two entries on
			// either axis there are no cells to fill.
			if (maxRow <= 0 || maxColumn <= 0)
				return;

			double lineDevicePixels = dpi.LogicalToDevicePixelFactor;
			double hDpiOffset = -elementDpiOffset.X;
			double vDpiOffset = -elementDpiOffset.Y;

			// Indexes start at 1, so cell (i, j) spans offsets i-1 to i and j-1 to j.
			for (int i = 1; i <= maxRow; i++)
			{
				bool rowHasCellValue = cellValues.HasRow(i);
				for (int j = 1; j <= maxColumn; j++)
				{
					if (cellFillArray[i, j].Background != null)
					{
						double left, right, top, bottom;

						// check for merged cells
						SpreadsheetCellValueInfo cell = rowHasCellValue ? cellValues[i, j] : null;

						// A merged cell spans several slots in the value array that all hold the
						// same object.
						if (cell != null && cell.IsMergedCell)
						{
							// Skip merged cells so we only render the background once
							if ((i > 1 && cellValues[i - 1, j] == cell) ||
								(j > 1 && cellValues[i, j - 1] == cell))
								continue;


							// Convert to view space since the render coordinates were calculated
							// based on start column/row
							left = columnScrollRegion.GetRelativeOffset((int)cell.StartColumnIndex, true) * zoomLevel + renderRect.X;
							// Merged bounds come from the region offsets times the zoom, so cells
							// partly scrolled out still get their full extent.
							right = columnScrollRegion.GetRelativeOffset((int)cell.EndColumnIndex, false) * zoomLevel + renderRect.X;
							// Convert to view space since the render coordinates were calculated
							// based on start column/row
							top = rowScrollRegion.GetRelativeOffset(cell.StartRowIndex, true) * zoomLevel + renderRect.Y;
							bottom = rowScrollRegion.GetRelativeOffset(cell.EndRowIndex, false) * zoomLevel + renderRect.Y;
													
						}
						else
						{
							left = columnOffsets[j - 1] + renderRect.X;
							right = columnOffsets[j] + renderRect.X;
							top = rowOffsets[i - 1] + renderRect.Y;
							bottom = rowOffsets[i] + renderRect.Y;
						}

						left = dpi.SnapUp(left) - hDpiOffset;
						right = dpi.SnapUp(right) - hDpiOffset;
						top = dpi.SnapUp(top) - vDpiOffset;
						bottom = dpi.SnapUp(bottom) - vDpiOffset;

						// Left and top move back one line to overlap the grid line before the
						// cell.
						left -= lineDevicePixels;
						top -= lineDevicePixels;

						// For each fill, we only need to draw the bottom and right of the
						// area, assuming adjacent areas will do the same. We subtract drawing
						// of the right by the line thickness in case there is a control fill
						// to the right or bottom that needs to overlap this one.
						if (cell == null || !cell.IsMergedCell)
						{
							// Shrinking is skipped in the last row or column, whose neighbour
							// slot lies past the view and is not drawn, so the last cells are
							// not pulled in.
							if (i != maxRow && cellFillArray[i + 1, j].Background != null)
								bottom -= lineDevicePixels;
							if (j != maxColumn && cellFillArray[i, j + 1].Background != null)
								right -= lineDevicePixels;
						}

						// Negative widths or heights from snapping are clamped to zero.
						g.FillRectangle(cellFillArray[i, j].Background,
							left, top, Math.Max(right - left, 0), Math.Max(bottom - top, 0));
					}
				} // for

			} // for


		}
		#endregion Render

		#endregion Base class overrides

		#endregion Internal Methods


		#region Private Methods

		#region OnSubObjectPropertyChanged

		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool invalidate = false;

			// A null or empty property name counts as a general change to the scroll info.
			if (sender is SpreadsheetScrollInfo &&
				(string.IsNullOrEmpty(property) || property == "Offset"))
			{
				invalidate = true;
			}
			else if (sender is SpreadsheetPane && property == "CellFillArray")
			{
				invalidate = true;
			}

			if (invalidate)
				this.InvalidateRender();
		}

		private static void OnSubObjectPropertyChanged(SpreadsheetPaneCellBackgroundGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		#endregion OnSubObjectPropertyChanged

		#endregion Private Methods

		#region BackgroundRenderer

		private class BackgroundRenderer : SpreadsheetRenderer
		{
			internal BackgroundRenderer(SpreadsheetPaneCellBackgroundGenerator owner)
				: base(owner)
			{
			}
		}
		#endregion BackgroundRenderer
	}
}
