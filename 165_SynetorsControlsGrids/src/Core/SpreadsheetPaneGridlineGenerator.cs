/*
 * Draws the default gridlines of one spreadsheet pane, leaving out segments covered by a fill, an
 * explicit border or a merged range. Horizontal lines are handled boundary by boundary, then
 * vertical ones column by column. Each pass grows a run of adjacent cells that need the line and
 * draws the run as one segment when it ends, shortened where a border crosses it. Nothing is drawn
 * below zoom 0.4, without cell values or without a gridline pen. The constructor subscribes to the
 * pane, and changes to its value array or gridline pen invalidate the render.
 */
using System;
using System.Windows;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	internal class SpreadsheetPaneGridlineGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>
	{
		class GridLineRenderer : SpreadsheetRenderer
		{
			internal GridLineRenderer(SpreadsheetPaneGridlineGenerator owner) : base(owner)
			{
			}
		}

		IPropertyChangeListener _listener;

		public SpreadsheetPaneGridlineGenerator(SpreadsheetPane pane, ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
			// Listens to the pane so the handler below can invalidate the render.
			_listener = new PropertyChangeListener<SpreadsheetPaneGridlineGenerator>(
				this, OnSubObjectPropertyChanged, false);
			SpreadsheetUtilities.AddListener(pane, _listener, true);
		}

		protected override RenderLayerContentGenerator<SpreadsheetPane, ISpreadsheetGraphics>.Renderer CreateRenderer()
		{
			return new GridLineRenderer(this);
		}

		protected override RenderLayerType LayerType
		{
			get { return RenderLayerType.Borders; }
		}

		protected override SpreadsheetRenderCache RenderCache
		{
			get { return this.Control.Owner.RenderCache; }
		}

		protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
		{
			SpreadsheetPane pane = this.Control;
			MDList<SpreadsheetCellValueInfo> cellValues = pane.CellValueArray;
			SpreadsheetGridLinePen gridLinePen = pane.GridlinePen;
			SpreadsheetCellRenderInfoArray fillInfo = pane.CellFillArray;
			double[] rowPositions = pane.RowScrollRegion.GetRelativeItemPositions(true, false);
			double[] colPositions = pane.ColumnScrollRegion.GetRelativeItemPositions(true, false);
			int rowCount = rowPositions.Length - 1;
			int colCount = colPositions.Length - 1;

			// Gridlines are omitted entirely when the zoom level is below 0.4.
			if (cellValues != null && gridLinePen != null && rowCount > 0 && colCount > 0 && pane.RowScrollRegion.ZoomLevel >= 0.4)
			{
				double dpiX = pane.RowScrollRegion.DpiX;
				double pen = SpreadsheetUtilities.GetPenThickness(CellBorderPen.Thin, dpiX);
				double halfDpiPen = pen / 2;

				double originX;
				double originY;

				double originXPixel = elementDpiOffset.X;
				double originYPixel = elementDpiOffset.Y;
				double pixelWidth = dpi.LogicalToDevicePixelFactor;
				double pixelWidth2x = pixelWidth * 2;
				originX = -originXPixel;
				// Raises each horizontal line by half the thin pen so it sits just above the row
				// boundary.
				originY = halfDpiPen - originYPixel;
				// Boundary r lies under visible row r+1, so fill rows r+1 (above) and r+2 (below)
				// are compared.
				for (int r = 0; r < rowCount; r++)
				{
					double y = dpi.SnapUp(rowPositions[r + 1] + renderRect.Y) - originY;
					int startCol = -1;
					double oneDipAdjust = 0;
					for (int c = 1; c <= colCount; c++)
					{
						// hide: either adjacent cell has a background. show: the cell below has a
						// top border. bLine: a vertical border meets this column's left side.
						// mergedCell: the same value info lies above and below.
						bool hide = fillInfo[r + 1, c] .Background != null 
							|| fillInfo[ r + 2, c].Background != null;
						bool show = fillInfo[r + 2, c].TopBorderStyle != 0; 
						bool bLine = fillInfo[r + 1, c].LeftBorderStyle != 0 ||
							fillInfo[r + 2, c].LeftBorderStyle != 0;
						bool mergedCell = cellValues[r+1, c] != null && cellValues[r+1, c] == cellValues[r+2, c];
						

						// Fills, borders and merges break the line anywhere, while a crossing
						// vertical border only ends a run already open.
						if ( (hide || show ||
							(startCol >= 0 && bLine != false)) || mergedCell)
						{
							if (startCol >= 0)
							{
								double rightOffset = 0;
								double maxThickness = 0;
								// A run ending at a crossing border stops two pixels short when
								// that border is thicker than 1, otherwise one. Runs ended by a
								// fill or a border stop one pixel short.
								if (bLine)
								{
									maxThickness = Math.Max(SpreadsheetUtilities.GetBorderThickness(fillInfo[r + 1, c].LeftBorderStyle),
										SpreadsheetUtilities.GetBorderThickness(fillInfo[r + 2, c].LeftBorderStyle));

									if (maxThickness > 1)
										rightOffset = -pixelWidth2x;
									else
									{

										rightOffset = -pixelWidth;
									}
								}
								else if (hide|| show )
									rightOffset = -pixelWidth;

								g.DrawLine(gridLinePen, 
									dpiX, 
									dpi.SnapUp(colPositions[startCol] + oneDipAdjust + renderRect.X) - originX, 
									y, 
									dpi.SnapUp(colPositions[c - 1] + rightOffset + renderRect.X) - originX, 
									y);

								// If only the lower cell's vertical border ended the run, a new
								// run starts at this column. Its start moves by 1 when that border
								// is thicker than 2.
								if (bLine && !show && !mergedCell && !hide && fillInfo[r + 1, c].LeftBorderStyle == CellBorderLineStyle.None)
								{
									startCol = c-1;
									
									oneDipAdjust = maxThickness > 2 ? 1 : 0;
								}
								else
								{
									startCol = -1;
									oneDipAdjust = 0;
								}
							}
						}
						else if (startCol < 0)
						{
							// Opens a run at this column, nudged by 1 when a vertical border
							// thicker than 2 starts here.
							startCol = c-1;
							oneDipAdjust = SpreadsheetUtilities.GetBorderThickness(fillInfo[r + 1, c].LeftBorderStyle) > 2 ||
								SpreadsheetUtilities.GetBorderThickness(fillInfo[r + 2, c].LeftBorderStyle) > 2 ? 1 : 0;
						}
					}

					// Flushes a run still open at the end to the last column boundary.
					if (startCol >= 0)
					{
						g.DrawLine(gridLinePen,
							dpiX,
							dpi.SnapUp(colPositions[startCol] + oneDipAdjust + renderRect.X) - originX,
							y,
							dpi.SnapUp(colPositions[colCount] + renderRect.X) - originX,
							y);
					}
				}

				// The vertical pass shifts x by half the pen instead, with the roles of rows and
				// columns swapped.
				originX = halfDpiPen - originXPixel;
				originY = -originYPixel;
				for (int c = 1; c <= colCount; c++)
				{
					double x = dpi.SnapUp(colPositions[c] + renderRect.X) - originX;
					int startRow = -1;
					double oneDipAdjust = 0;
					for (int r = 0; r < rowCount; r++)
					{
						bool hide = (fillInfo[r + 1, c].Background != null 
							|| fillInfo[r + 1, c + 1].Background != null) ;

						bool show = fillInfo [r + 1, c + 1].LeftBorderStyle != 0;

						bool bLine = fillInfo[r + 1, c].TopBorderStyle != 0 ||
							fillInfo[r + 1, c + 1].TopBorderStyle != 0;

						// Merged across the boundary when the cells on both sides share one value
						// info.
						bool mergedCell = cellValues[r+1, c] != null && cellValues[r+1, c] == cellValues[r+1, c+1];

						
						if (hide || show || (startRow >= 0 && bLine != false) || mergedCell)
						{
							if (startRow >= 0)
							{
								double bottomOffset = 0;
								double maxThickness = 0;
								if (bLine)
								{
									maxThickness = Math.Max(SpreadsheetUtilities.GetBorderThickness(fillInfo[r + 1, c].TopBorderStyle),
										SpreadsheetUtilities.GetBorderThickness(fillInfo[r + 1, c+1 ].TopBorderStyle));

									if (maxThickness > 1)
									{
										bottomOffset = -pixelWidth2x;
									}
									else
										bottomOffset = -pixelWidth;
								}
								else if ( hide || show)
									bottomOffset = -pixelWidth;

								g.DrawLine(gridLinePen,
									dpiX,
									x,
									dpi.SnapUp(rowPositions[startRow] + oneDipAdjust + renderRect.Y) - originY,
									x,
									dpi.SnapUp(rowPositions[r] + bottomOffset + renderRect.Y) - originY);

								if (bLine && !mergedCell && !show && !hide && fillInfo[r + 1, c+1].TopBorderStyle == CellBorderLineStyle.None)
								{
									startRow = r;
									
									oneDipAdjust =  maxThickness > 2 ? 1 : 0;
								}
								else
								{
									startRow = -1;
									oneDipAdjust = 0;
								}
							}
						}
						else if (startRow < 0)
						{
							startRow = r;
							oneDipAdjust = SpreadsheetUtilities.GetBorderThickness(fillInfo[r+1, c].TopBorderStyle) > 2 ||
								SpreadsheetUtilities.GetBorderThickness(fillInfo[r + 1, c + 1].TopBorderStyle) > 2 ? 1 : 0;
						}
					}

					if (startRow >= 0)
					{
						g.DrawLine( gridLinePen,
							dpiX,
							x,
							dpi.SnapUp(rowPositions[startRow] + oneDipAdjust + renderRect.Y) - originY,
							x,
							dpi.SnapUp(rowPositions[rowCount] + renderRect.Y) - originY);
					}
				}
			}
		}

		/// <summary>
		/// Invalidates only for the pane's value array or gridline pen, the inputs checked before
		/// drawing.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool update = false;
			var pane = sender as SpreadsheetPane;
			if (pane != null)
			{
				if (property == "CellValueArray" || property == "GridlinePen")
				{
					update = true;
				}
			}

			if (update)
			{
				this.InvalidateRender();
			}
		}

		private static void OnSubObjectPropertyChanged(SpreadsheetPaneGridlineGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}
	}
}
