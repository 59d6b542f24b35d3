/*
 * Draws the cell borders of one spreadsheet pane in two passes. The first pass walks every visible
 * cell plus one extra row and column and draws each cell's top and left edge from the pane's fill
 * array. The second pass runs only if the first saw a diagonal flag, and draws diagonals across
 * single cells or whole merged ranges. Scroll-region boundaries are snapped to device pixels and
 * shifted by the element's DPI offset. Double borders are two thin lines two device pixels apart,
 * trimmed or extended where neighbours also use double lines. The change handler invalidates the
 * render on scroll offset or fill-array changes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	/// <summary>
	/// Supplies the border render layer for a pane, sharing the render cache of the pane's owner.
	/// </summary>
	internal class SpreadsheetPaneCellBorderGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>
	{
		/// <summary>
		/// Renderer for the border layer, differing from the base only in its edge mode.
		/// </summary>
		class BorderRenderer : SpreadsheetRenderer
		{
			internal BorderRenderer(SpreadsheetPaneCellBorderGenerator owner) : base(owner)
			{
				// Aliased edge mode keeps thin border lines from being blended across two device
				// pixels.
				RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
			}
		}

		IPropertyChangeListener _listener;

		protected override RenderLayerContentGenerator<SpreadsheetPane, ISpreadsheetGraphics>.Renderer CreateRenderer()
		{
			return new BorderRenderer(this);
		}

		protected override RenderLayerType LayerType
		{
			get { return RenderLayerType.Borders; }
		}

		protected override SpreadsheetRenderCache RenderCache
		{
			get { return this.Control.Owner.RenderCache; }
		}

		/// <summary>
		/// Reads the fill array with 1-based visible indices, so 0 and count+1 address the
		/// neighbours just outside the view. Those neighbours must exist in both directions,
		/// because edges and corners consult the cells on each side.
		/// </summary>
		protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
		{
			SpreadsheetPane pane = this.Control;
			SpreadsheetCellRenderInfoArray fillArray  = pane.CellFillArray;
			MDList<SpreadsheetCellValueInfo> valueArray = pane.CellValueArray;
			SpreadsheetColumnScrollRegion cols = pane.ColumnScrollRegion;
			SpreadsheetRowScrollRegion rows = pane.RowScrollRegion;
			// The positions are boundaries, one more than the visible items: three visible rows
			// give four entries and rowCount 3. Entry i is the top of visible row i+1.
			double[] rowPositions = rows.GetRelativeItemPositions(true, false);
			double[] colPositions = cols.GetRelativeItemPositions(true, false);
			int rowCount = rowPositions.Length-1;
			int colCount = colPositions.Length-1;
			// The zoom factor scales offsets fetched directly from the scroll regions for merged
			// ranges that extend out of view.
			double ratio = rows.ZoomLevel;
			double dpiX = cols.DpiX;
			double dpiY = rows.DpiY;

			if (rowCount > 0 && colCount > 0)
			{
				// One device pixel in logical units; the two-, three- and four-pixel values below
				// are multiples of it.
				double oneDIP    = dpi.LogicalToDevicePixelFactor;
				double farNudge  = g.GetFarPixelAdjustment(dpi);
				double twoPixels = oneDIP * 2;
				double threePixels = oneDIP * 3;
				double fourPixels = oneDIP * 4;
				// Subtracting originX and originY later adds the element's DPI offset to every
				// coordinate.
				double originX = -elementDpiOffset.X;
				double originY = -elementDpiOffset.Y;
				Point p0 = new Point();
				Point p1 = new Point();
				// At 96 DPI this is 1, at 192 DPI 0.5. Wider pens are shifted by this amount
				// toward the cell they belong to.
				double halfDpiXLine = 96 / cols.DpiX;
				double halfDpiYLine = 96 / cols.DpiY;

				double startY = renderRect.Y;
				double startX = renderRect.X;
				int rowCountPlusOne = rowCount + 1;
				int colCountPlusOne = colCount + 1;
				bool hasDiagonals = false;
				// oneSixth holds the thin pen thickness at dpiY. Each line of a double border is a
				// thin line, and half of this value centres it.
				double oneSixth = SpreadsheetUtilities.GetPenThickness(CellBorderPen.Thin, dpiY);

				
				// Runs to rowCount+1 so the bottom edge of the last visible row is drawn as the
				// top border of the row after it. For that extra row nextRowY equals rowY, and
				// left borders are skipped.
				for (int rowIndex = 1; rowIndex <= rowCountPlusOne; rowIndex++)
				{
					double rowY = dpi.SnapUp(rowPositions[rowIndex - 1] + startY);
					double nextRowY = rowIndex <= rowCount ? dpi.SnapUp(rowPositions[rowIndex] + startY) : rowY;

					for (int colIndex = 1; colIndex <= colCountPlusOne; colIndex++)
					{
						double colX = dpi.SnapUp(colPositions[colIndex - 1] + startX);
						double nextColX = colIndex <= colCount ? dpi.SnapUp(colPositions[colIndex] + startX) : colX;
						SpreadsheetCellRenderInfo info = fillArray[rowIndex, colIndex];
						// Records whether the diagonal pass is needed at all.
						if (info.DiagonalBorders != 0)
							hasDiagonals = true;

						// Top borders are drawn only for visible columns; the extra column exists
						// just for its left edge.
						if (info.TopBorderStyle != CellBorderLineStyle.None && colIndex <= colCount)
						{
							// The horizontal span runs from this column's left boundary to the
							// next one, pulled in at the far end by farNudge and by the cell's
							// offsets counted in device pixels.
							p0.X = colX - originX + info.LeftOffset * oneDIP;
							p1.X = -originX + nextColX - farNudge - info.RightOffset * oneDIP;

							switch (info.TopBorderStyle)
							{
								// A double top border is an outer thin line just above the edge
								// and an inner one two pixels lower. Each line gets its own corner
								// adjustments.
								case CellBorderLineStyle.Double:
									{
										// nextInfo is the cell above, on the other side of this
										// top edge.
										SpreadsheetCellRenderInfo nextInfo = fillArray[rowIndex - 1, colIndex];

										Color borderColor = info.TopBorderColor;

										// Centres the outer line one device pixel plus half a thin
										// pen above the snapped edge.
										p0.Y = p1.Y = rowY - oneDIP
														- oneSixth / 2 - originY;

										bool topLeftIsDouble = fillArray[rowIndex, colIndex-1].TopBorderStyle == CellBorderLineStyle.Double;
										bool topIsDoubleDoubleLef = nextInfo.LeftBorderStyle == CellBorderLineStyle.Double;
										bool doubleDoubleLef = info.LeftBorderStyle == CellBorderLineStyle.Double;
										bool topRightDoubleLeft = fillArray[rowIndex - 1, colIndex + 1].LeftBorderStyle == CellBorderLineStyle.Double;
										bool bottomRightIsdoubleLeft = fillArray[rowIndex, colIndex+1].LeftBorderStyle == CellBorderLineStyle.Double;

										
										
										// Corner join on the left: the outer line extends one
										// pixel when the cell above has a double left border,
										// otherwise three pixels when this cell has one.
										if (topIsDoubleDoubleLef)
											p0.X -= oneDIP;
										else
											if (doubleDoubleLef)
												p0.X -= threePixels;
										
										// Stops two pixels short at the right when the cell above
										// and to the right has a double left border.
										if (topRightDoubleLeft)
											p1.X -= twoPixels;
										// A double diagonal in the cell above meets this edge at a
										// corner. The line then keeps four pixels clear of that
										// corner, unless the neighbouring cell shares the same
										// value info, which marks a merged range.
										if (nextInfo.DiagonalBorderStyle == CellBorderLineStyle.Double)
										{
											bool topLeftIsDiffCellValue = valueArray[rowIndex - 1, colIndex - 1] != valueArray[rowIndex - 1, colIndex] || valueArray[rowIndex - 1, colIndex - 1] == null || valueArray[rowIndex - 1, colIndex] == null;
											if (topLeftIsDiffCellValue && (nextInfo.DiagonalBorders & CellDiagonalBorder.BottomLeftToTopRight) != 0)
												p0.X = Math.Max(p0.X, colX - originX + fourPixels);

											bool topRightIsDiffCellValue = valueArray[rowIndex - 1, colIndex + 1] != valueArray[rowIndex - 1, colIndex] || valueArray[rowIndex - 1, colIndex + 1] == null || valueArray[rowIndex - 1, colIndex] == null;
											if (topRightIsDiffCellValue && (nextInfo.DiagonalBorders & CellDiagonalBorder.TopLeftToBottomRight) != 0)
												p1.X = Math.Min(p1.X, nextColX - originX - fourPixels);
										}
										g.DrawLine(CellBorderPen.Thin, borderColor, dpiY, p0.X, p0.Y, p1.X, p1.Y);
										// The inner line starts again from the unadjusted span,
										// not from the outer line's trimmed ends.
										p0.X = colX - originX + info.LeftOffset * oneDIP;
										p1.X = -originX + nextColX - farNudge - info.RightOffset * oneDIP;
										p0.Y += twoPixels;
										p1.Y = p0.Y;
										// The inner line's left join checks this cell's own double
										// left border first. Only when the left neighbour's top is
										// not double does it look at the cell above.
										if (doubleDoubleLef)
											p0.X -= oneDIP;
										else if (!topLeftIsDouble)
										{
											if (topIsDoubleDoubleLef)
												p0.X -= threePixels;
										}
											
										if (bottomRightIsdoubleLeft)
											p1.X -= twoPixels;

										// Applies the same four-pixel clearance using this cell's
										// own double diagonal and the value infos of its own row.
										if (info.DiagonalBorderStyle == CellBorderLineStyle.Double)
										{
											bool bottomLeftIsDiffCellValue = valueArray[rowIndex, colIndex - 1] != valueArray[rowIndex, colIndex] || valueArray[rowIndex, colIndex - 1] == null || valueArray[rowIndex, colIndex] == null;
											if (bottomLeftIsDiffCellValue && ((info.DiagonalBorders & CellDiagonalBorder.BottomLeftToTopRight) != 0))
												p0.X = Math.Max(p0.X, colX - originX + fourPixels);

											bool bottomRightIsDiffCellValue = valueArray[rowIndex, colIndex + 1] != valueArray[rowIndex, colIndex] || valueArray[rowIndex, colIndex + 1] == null || valueArray[rowIndex, colIndex] == null;
											if (bottomRightIsDiffCellValue && ((info.DiagonalBorders & CellDiagonalBorder.TopLeftToBottomRight) != 0))
												p1.X = Math.Min(p1.X, nextColX - originX - fourPixels);
										}
										g.DrawLine(CellBorderPen.Thin, borderColor, dpiY, p0.X, p0.Y, p1.X, p1.Y);
									}
									break;

								// Slanted dash-dot draws an outer pen one pixel above the edge,
								// then the inner pen on the edge line, both in the top border
								// colour.
								case CellBorderLineStyle.SlantedDashDot:
									Color outerColor = info.TopBorderColor;

									double sizeOuter = SpreadsheetUtilities.GetPenThickness(CellBorderPen.SlantedDashDotOuter, dpiY) / 2;

									p0.X = colX - originX + info.LeftOffset * oneDIP;
									p1.X = -originX + nextColX - farNudge - info.RightOffset * oneDIP;
									p0.Y = p1.Y = rowY - (sizeOuter + originY) - oneDIP;
									g.DrawLine(CellBorderPen.SlantedDashDotOuter, outerColor, dpiY, p0.X, p0.Y, p1.X, p1.Y);

									Color innerColor = info.TopBorderColor;

									p0.Y = p1.Y = rowY - (sizeOuter + originY);
									g.DrawLine(CellBorderPen.SlantedDashDotInner, innerColor, dpiY, p0.X, p0.Y, p1.X, p1.Y);
									break;

								default:

									// Other styles map to a single pen, and the line is centred
									// half its thickness above the edge.
									CellBorderPen pen = SpreadsheetUtilities.ToCellBorderPen(info.TopBorderStyle);

									Color color = info.TopBorderColor;

									double borderSize = SpreadsheetUtilities.GetPenThickness(pen, dpiY) / 2;
									p0.X = colX - originX + info.LeftOffset * oneDIP;
									p1.X = -originX + nextColX - farNudge - info.RightOffset * oneDIP;
									p0.Y = p1.Y = rowY - (borderSize + originY);

									// At 96 DPI halfDpiYLine is 1, so any pen thicker than 2 is
									// moved down by 1, toward the cell below the edge.
									if (borderSize > halfDpiYLine)
										p1.Y = p0.Y = p0.Y + halfDpiYLine;
									g.DrawLine(pen, color, dpiY, p0.X, p0.Y, p1.X, p1.Y);
									break;
							}
						}

						// Left borders are drawn only for visible rows, but including column
						// colCount+1, which draws the right edge of the last column.
						if (info.LeftBorderStyle != CellBorderLineStyle.None && rowIndex <= rowCount)
						{
							switch (info.LeftBorderStyle)
							{
								case CellBorderLineStyle.Double:
									// prevInfo is the cell to the left, across this left edge.
									SpreadsheetCellRenderInfo prevInfo = fillArray[rowIndex, colIndex - 1]; Color borderColor = info.LeftBorderColor;
									double halfThickness = oneSixth / 2;
									// monthOptions is true when this cell's top border is double.
									// The inner vertical line's top end depends on it.
									bool monthOptions = info.TopBorderStyle == CellBorderLineStyle.Double;
									bool prevIsleftBorderStyle = fillArray[rowIndex - 1, colIndex].LeftBorderStyle == CellBorderLineStyle.Double;
									bool prevTopBorderStyle = prevInfo.TopBorderStyle == CellBorderLineStyle.Double;
									bool nextTopBorderStyle = fillArray[rowIndex + 1, colIndex].TopBorderStyle == CellBorderLineStyle.Double;
									bool nextBorderStyle = fillArray[rowIndex + 1, colIndex].LeftBorderStyle == CellBorderLineStyle.Double;
									bool nextPrevBorderStyle = fillArray[rowIndex + 1, colIndex - 1].TopBorderStyle == CellBorderLineStyle.Double;
									// The outer vertical line sits one device pixel plus half a
									// thin pen left of the edge.
									p0.X = p1.X = colX - (oneDIP + halfThickness
													+ originX);
									p1.Y = nextRowY - farNudge - originY - info.BottomOffset * oneDIP;
									p0.Y = rowY - originY + info.TopOffset * oneDIP;
									// Saves the full vertical span, because the outer line may be
									// trimmed and the inner line restarts from these values.
									double actualStartY = p0.Y;
									double actualEndY = p1.Y;
									// Keeps the outer line clear of the left neighbour's double
									// diagonal where the two cells hold different value infos.
									if (prevInfo.DiagonalBorderStyle == CellBorderLineStyle.Double)
									{
										bool topLeftIsDifferentCellValue = valueArray[rowIndex, colIndex - 1] != valueArray[rowIndex, colIndex] || valueArray[rowIndex, colIndex - 1] == null || valueArray[rowIndex, colIndex] == null;
										if (topLeftIsDifferentCellValue && (prevInfo.DiagonalBorders & CellDiagonalBorder.BottomLeftToTopRight) != 0)
											p0.Y = Math.Max(p0.Y, rowY + originY + twoPixels);

										bool bottomLeftIsDifferentCellValue = valueArray[rowIndex, colIndex - 1] != valueArray[rowIndex, colIndex] || valueArray[rowIndex, colIndex - 1] == null || valueArray[rowIndex, colIndex] == null;
										if (bottomLeftIsDifferentCellValue && (prevInfo.DiagonalBorders & CellDiagonalBorder.TopLeftToBottomRight) != 0)
											p1.Y = Math.Min(p1.Y, nextRowY - originY - twoPixels);
									}

									g.DrawLine(CellBorderPen.Thin, borderColor, dpiX, p0.X, p0.Y, p1.X, p1.Y);
									// The inner vertical line lies two pixels to the right of the
									// outer one.
									p0.X += twoPixels;
									p1.X = p0.X;
									p0.Y = actualStartY;
									p1.Y = actualEndY;


									// Top end of the inner line. With a double top border on this
									// cell, the line starts two pixels lower when the top offset
									// is negative. Otherwise it reaches up one or two pixels to
									// meet a double top border on the left neighbour.
									if (monthOptions)
									{
										if (info.TopOffset < 0)
											p0.Y += twoPixels;
									}
									else
									{
										if (prevIsleftBorderStyle)
										{
											if (prevTopBorderStyle)
												p0.Y -= oneDIP;
										}
										else
										{
											if (prevTopBorderStyle && info.TopOffset >= 0)
												p0.Y -= twoPixels;
										}
									}


									// Bottom end of the inner line. It is raised two pixels when
									// the cell below has a double top border and the bottom offset
									// is negative. Otherwise it is extended two pixels when the
									// cell below-left has a double top border.
									if (nextTopBorderStyle)
									{
										if (info.BottomOffset < 0)
											p1.Y -= twoPixels;
									}
									else
									{
										if (nextBorderStyle)
										{
											if (nextPrevBorderStyle)
												p1.Y += twoPixels;
										}
										else
										{
											if (nextPrevBorderStyle)
												p1.Y += twoPixels;
										}
									}
									// Skipped for the extra column, which has no diagonal of its
									// own inside the view.
									if (info.DiagonalBorderStyle == CellBorderLineStyle.Double && colIndex < colCountPlusOne)
									{
										bool bottomLeftIsDifferentCellValue = valueArray[rowIndex, colIndex + 1] != valueArray[rowIndex, colIndex] || valueArray[rowIndex, colIndex + 1] == null || valueArray[rowIndex, colIndex] == null;
										if (bottomLeftIsDifferentCellValue && (info.DiagonalBorders & CellDiagonalBorder.TopLeftToBottomRight) != 0)
											p0.Y = Math.Max(p0.Y, rowY + originY + twoPixels);

										bool bottomRightIsDifferentCellValue = valueArray[rowIndex, colIndex + 1] != valueArray[rowIndex, colIndex] || valueArray[rowIndex, colIndex + 1] == null || valueArray[rowIndex, colIndex] == null;
										if (bottomRightIsDifferentCellValue && (info.DiagonalBorders & CellDiagonalBorder.BottomLeftToTopRight) != 0)
											p1.Y = Math.Min(p1.Y, nextRowY - originY - twoPixels);
									}
									g.DrawLine(CellBorderPen.Thin, borderColor, dpiX, p0.X, p0.Y, p1.X, p1.Y);
									break;
								// Same two-pen scheme as the top edge, shifted one pixel left for
								// the outer pen, in the left border colour.
								case CellBorderLineStyle.SlantedDashDot:

									Color outerColor = info.LeftBorderColor;

									double sizeOuter = SpreadsheetUtilities.GetPenThickness(CellBorderPen.SlantedDashDotOuter, dpiX) / 2;
									p0.X = p1.X = colX - (sizeOuter + originX) - oneDIP;
									p1.Y = nextRowY - farNudge - originY - info.BottomOffset * oneDIP;
									p0.Y = rowY - originY + info.TopOffset * oneDIP;
									g.DrawLine(CellBorderPen.SlantedDashDotOuter, outerColor, dpiX, p0.X, p0.Y, p1.X, p1.Y);

									Color innerColor = info.LeftBorderColor;

									p0.X = p1.X = colX - (sizeOuter + originX);
									g.DrawLine(CellBorderPen.SlantedDashDotInner, innerColor, dpiX, p0.X, p0.Y, p1.X, p1.Y);
									break;
								// Single-pen left border, centred half its thickness left of the
								// edge. It is shifted right by halfDpiXLine when the pen is wider
								// than twice that.
								default:
									CellBorderPen pen = SpreadsheetUtilities.ToCellBorderPen(info.LeftBorderStyle);

									Color color = info.LeftBorderColor;

									double borderSize = SpreadsheetUtilities.GetPenThickness(pen, dpiX) / 2;

									p0.X = p1.X = colX - (borderSize + originX);
									p1.Y = nextRowY - farNudge - originY - info.BottomOffset*oneDIP;
									p0.Y = rowY - originY + info.TopOffset*oneDIP;

									if (borderSize > halfDpiXLine)
										p1.X = p0.X = p0.X + halfDpiXLine;
									g.DrawLine(pen, color, dpiX, p0.X, p0.Y, p1.X, p1.Y);
									break;
							}
						}
					}
				}

				// Diagonals are drawn after all edges so they lie on top of them.
				if (hasDiagonals)
				{
					// Only visible cells, so count+1 is excluded here.
					for (int rowIndex = 1; rowIndex < rowCountPlusOne; rowIndex++)
					{
						
						double rowY = dpi.SnapUp(rowPositions[rowIndex - 1] + startY);
						for (int colIndex = 1; colIndex < colCountPlusOne; colIndex++)
						{
							SpreadsheetCellRenderInfo info = fillArray[rowIndex, colIndex];

							if (info.DiagonalBorders != 0)
							{
								SpreadsheetCellValueInfo cellInfo = valueArray[rowIndex, colIndex];
								// Draws a plain cell's diagonal, but a merged range's diagonal
								// only once: at the view's top-left cell, at the first visible
								// cell of the range along the top row or left column, or where
								// neither the cell above nor the cell to the left belongs to the
								// range.
								if (cellInfo == null || !cellInfo.IsMergedCell 
									|| (rowIndex == 1 && colIndex == 1
										|| rowIndex == 1 && valueArray[rowIndex, colIndex - 1] != cellInfo
										|| colIndex == 1 && valueArray[rowIndex - 1, colIndex] != cellInfo
										|| (valueArray[rowIndex - 1, colIndex] != cellInfo && valueArray[rowIndex, colIndex - 1] != cellInfo)))
								{

                                    // Starts the diagonal one pixel lower when the top border is
                                    // thicker than 1.
                                    double rowTop = rowY;

                                    if (SpreadsheetUtilities.GetBorderThickness(info.TopBorderStyle) > 1)
                                        rowTop += oneDIP;

                                    double colLeft = dpi.SnapUp(colPositions[colIndex - 1] + startX);
									double rowBottom;
									double colRight;
                                    // A merged range that begins above or left of the view uses
                                    // its real start offset, so the diagonal keeps the slope of
                                    // the whole range.
                                    if (cellInfo != null && cellInfo.IsMergedCell)
                                    {
                                        if (valueArray[rowIndex - 1, colIndex] == cellInfo)
                                            rowTop = dpi.SnapUp(rows.GetRelativeOffset(cellInfo.StartRowIndex, true) * ratio + startY);
                                        if (valueArray[rowIndex, colIndex - 1] == cellInfo)
                                            colLeft = dpi.SnapUp(cols.GetRelativeOffset(cellInfo.StartColumnIndex, true) * ratio + startX);

                                        // A negative index means the range's last column is out of
                                        // view, so its far edge comes from the scroll region's
                                        // offset. Otherwise it comes from the boundary array, less
                                        // up to two pixels for the next column's left border.
                                        int colActualIndex = cols.GetItemPositionIndexFromActualIndex(cellInfo.EndColumnIndex);
                                        if (colActualIndex < 0)
                                            colRight = cols.GetRelativeOffset(cellInfo.EndColumnIndex, false) * ratio + startX;
                                        else
                                        {
                                            colRight = colPositions[colActualIndex + 1] + startX;
                                            colRight -= oneDIP * Math.Min(SpreadsheetUtilities.GetBorderThickness(fillArray[rowIndex, colActualIndex + 1].LeftBorderStyle), 2);
                                        }
                                        
                                        int rowActualIndex = rows.GetItemPositionIndexFromActualIndex(cellInfo.EndRowIndex);
                                        if (rowActualIndex < 0)
                                            rowBottom = rows.GetRelativeOffset(cellInfo.EndRowIndex, false) * ratio + startY;
                                        else
                                        {
                                            rowBottom = rowPositions[rowActualIndex + 1] + startY;

                                            if (SpreadsheetUtilities.GetBorderThickness(fillArray[rowActualIndex + 1, colIndex].TopBorderStyle) > 1)
                                                rowBottom -= oneDIP;
                                        }
                                    }
									else
									{
										// Plain cell: ends at its own right and bottom boundaries,
										// pulled in for thick borders on the right neighbour and
										// the cell below.
										colRight = colPositions[colIndex] + startX;
										rowBottom = rowPositions[rowIndex] + startY;
										colRight -= oneDIP * Math.Min(SpreadsheetUtilities.GetBorderThickness(fillArray[rowIndex, colIndex + 1].LeftBorderStyle), 2);
										if (SpreadsheetUtilities.GetBorderThickness(fillArray[rowIndex + 1, colIndex].TopBorderStyle) > 1)
											rowBottom -= oneDIP;
									}
									

									double extX = dpi.SnapUp(colRight);
									double extY = dpi.SnapUp(rowBottom);
									switch (info.DiagonalBorderStyle)
									{
										case CellBorderLineStyle.None:
											break;
										// Double diagonals are two thin lines offset by four
										// pixels horizontally and one pixel vertically, following
										// the same line as the cell corners.
										case CellBorderLineStyle.Double:

											Color diagColor = info.DiagonalBorderColor;
											switch (info.DiagonalBorders)
											{
												case CellDiagonalBorder.TopLeftToBottomRight:
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft + fourPixels, rowTop, extX, extY - oneDIP);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft, rowTop + oneDIP, extX - fourPixels, extY);
													break;
												case CellDiagonalBorder.BottomLeftToTopRight:
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft, extY - oneDIP, extX - fourPixels - oneDIP, rowTop);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft + fourPixels, extY, extX, rowTop + oneDIP);
													break;
												// Both diagonals as double lines become eight
												// segments meeting around the centre. For a 40-by-20
												// cell, sx/2 and sy/2 put that centre at colLeft+20,
												// rowTop+10.
												case CellDiagonalBorder.Both:
													double sx = extX - colLeft;
													double sy = extY - rowTop;
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft + fourPixels, rowTop, colLeft + sx / 2, rowTop + sy / 2 - oneDIP);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft + sx / 2, rowTop + sy / 2 - oneDIP, extX - fourPixels - oneDIP, rowTop);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, extX, rowTop + oneDIP, colLeft + sx / 2 + fourPixels, rowTop + sy / 2);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft + sx / 2 + fourPixels, rowTop + sy / 2, extX, extY - oneDIP);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, extX - fourPixels, extY, colLeft + sx / 2, rowTop + sy / 2 + oneDIP);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft + sx / 2, rowTop + sy / 2 + oneDIP, colLeft + fourPixels, extY);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft, extY - oneDIP, colLeft + sx / 2 - fourPixels, rowTop + sy / 2);
													g.DrawLine(CellBorderPen.Thin, diagColor, dpiX, colLeft + sx / 2 - fourPixels, rowTop + sy / 2, colLeft, rowTop + oneDIP);
													break;
											}
											break;
										default:

											// Slanted dash-dot uses a dedicated diagonal pen;
											// other styles map as for edges.
											CellBorderPen diagPen = info.DiagonalBorderStyle == CellBorderLineStyle.SlantedDashDot
												? CellBorderPen.SlantedDashDotDiagonal : SpreadsheetUtilities.ToCellBorderPen(info.DiagonalBorderStyle);

											Color color = info.DiagonalBorderColor;

											// Each test excludes only the other single direction,
											// so Both draws both lines.
											if (info.DiagonalBorders != CellDiagonalBorder.BottomLeftToTopRight)
												g.DrawLine(diagPen, color, dpiX, colLeft, rowTop, extX, extY);
											if (info.DiagonalBorders != CellDiagonalBorder.TopLeftToBottomRight)
												g.DrawLine(diagPen, color, dpiX, colLeft, extY, extX, rowTop);
											break;
									}

								}
							}
						}
					}
				}

			}

		}

		/// <summary>
		/// Asks for a re-render when scroll info reports an offset change or an unnamed change, or
		/// when the pane replaces its fill array.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool shouldReRender = false;

			if (sender is SpreadsheetScrollInfo)
			{
				if (string.IsNullOrEmpty(property) || property == "Offset")
				{
					shouldReRender = true;
				}
			}

			if (sender is SpreadsheetPane)
			{
				if (property == "CellFillArray")
				{
					shouldReRender = true;
				}
			}

			if (shouldReRender)
				this.InvalidateRender();
		}

		/// <summary>
		/// Static forwarder whose first argument is the generator, the shape the property-change
		/// listener calls back with.
		/// </summary>
		private static void OnSubObjectPropertyChanged(SpreadsheetPaneCellBorderGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}
	}
}
