/*
 * Draws a spreadsheet pane's cell borders onto one child element that it adds to the layer panel.
 * The generator builds its BorderRenderer and clip geometry the first time the layer is measured.
 * On every arrange it stretches both to the full layer size, and on unload it removes the
 * renderer. A listener on the pane and on both scroll regions' scroll info redraws the renderer
 * when an offset or the pane's CellFillArray changes. OnRender first walks the visible row and
 * column edges, drawing each cell's top and left borders, then runs a second pass for diagonal
 * borders only when some cell has one.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;
namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Generates the visuals that depict the worksheet cell borders.
	/// </summary>
	internal class SpreadsheetPaneCellBorderGenerator : LayerContentGenerator<SpreadsheetPane>
	{
		#region Member Variables

		/// <summary>
		/// Registered with the pane and both scroll infos in the constructor, and removed from the
		/// same three objects in OnUnloaded.
		/// </summary>
		private IPropertyChangeListener _listener;
		private BorderRenderer _renderer;
		/// <summary>
		/// Created together with the renderer in MeasureOverride. ArrangeOverride uses both fields,
		/// so a measure has to come before the first arrange.
		/// </summary>
		private RectangleGeometry _clipGeometry;

		#endregion // Member Variables

		#region Constructor

		public SpreadsheetPaneCellBorderGenerator(SpreadsheetPane pane, ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
			// The generic listener takes the generator plus a callback with the generator as its
			// first argument, so this method group resolves to the static overload, which forwards
			// to the instance handler.
			_listener = new PropertyChangeListener<SpreadsheetPaneCellBorderGenerator>(this, OnSubObjectPropertyChanged, false);

			SpreadsheetUtilities.AddListener(pane, _listener, true);
			SpreadsheetUtilities.AddListener(pane.ColumnScrollRegion.ScrollInfo, _listener, true);
			SpreadsheetUtilities.AddListener(pane.RowScrollRegion.ScrollInfo, _listener, true);
		}

		#endregion // Constructor

		#region Base Overrides

		/// <summary>
		/// The renderer and its clip both cover the whole final size from the origin, so border
		/// lines that fall outside the layer are cut off.
		/// </summary>
		protected internal override Rect ArrangeOverride(Size finalSize)
		{
			Rect r = new Rect(0, 0, finalSize.Width, finalSize.Height);

			Rect vr = new Rect(0, 0, finalSize.Width, finalSize.Height);

			_renderer.Arrange(vr);
			_clipGeometry.Rect = vr;

			return r;
		}

		/// <summary>
		/// The layer reports no desired size of its own; only the renderer child is measured, with
		/// the available size.
		/// </summary>
		protected internal override Size MeasureOverride(Size availableSize)
		{
			// the renderer is created lazily the first time the layer is measured
			if (_renderer == null)
			{
				this._renderer = new BorderRenderer(this);
				this.Panel.Children.Add(this._renderer);

				// One geometry instance is kept as the clip, so later arranges only need to update
				// its Rect.
				_renderer.Clip = _clipGeometry = new RectangleGeometry();
			}

			_renderer.Measure(availableSize);

			return new Size();
		} 
		#endregion // Base Overrides

		#region Overrides

		/// <summary>
		/// The pixel converter is disposed before its renderer is removed from the panel. Listeners
		/// are then detached from the scroll infos of the pane that is current at unload time.
		/// </summary>
		protected override void OnUnloaded()
		{
			// only remove the renderer if it has been constructed
			if (_renderer != null)
			{
				_renderer.PixelConverter.Dispose();
				this.Panel.Children.Remove(_renderer);
			}

			if (this.Control != null)
			{
				SpreadsheetUtilities.RemoveListener(this.Control.ColumnScrollRegion.ScrollInfo, _listener);
				SpreadsheetUtilities.RemoveListener(this.Control.RowScrollRegion.ScrollInfo, _listener);
				SpreadsheetUtilities.RemoveListener(this.Control, _listener);
			}
		} 
		#endregion //Overrides

		#region Private Methods

		/// <summary>
		/// A scroll info change counts when its property name is null, empty or "Offset"; a pane
		/// change counts only for "CellFillArray". Nothing happens before the first measure has
		/// created the renderer.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			// redraw when the scroll offsets or the cell fill information change
			bool isScrollInfo = false;

			if (sender is SpreadsheetScrollInfo && (string.IsNullOrEmpty(property) || property == "Offset"))
				isScrollInfo = true;

			if ((isScrollInfo || (sender is SpreadsheetPane && property == "CellFillArray")) && _renderer != null)
				_renderer.InvalidateVisual();
		} 
		#endregion // Private Methods

		#region Static Methods

		private static void OnSubObjectPropertyChanged(SpreadsheetPaneCellBorderGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		} 

		#endregion // Static Methods

		#region BorderRenderer

		/// <summary>
		/// Element that does all the drawing in OnRender. It reads positions, fill information and
		/// cell values from the owner's pane on each render.
		/// </summary>
		private class BorderRenderer : UIElement
		{
			#region Member Variables

			private readonly SpreadsheetPaneCellBorderGenerator _owner;
			internal readonly ElementPixelConverter PixelConverter;

			#endregion // Member Variables

			#region Constructor

			internal BorderRenderer(SpreadsheetPaneCellBorderGenerator owner)
			{
				_owner = owner;
				// The converter gets InvalidateVisual as its callback, so it can ask this element
				// to redraw.
				this.PixelConverter = new ElementPixelConverter(this, InvalidateVisual);
				this.IsHitTestVisible = false;

				// Aliased edges keep the thin border lines from being smoothed across neighbouring
				// pixels.
				RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
			}
			#endregion // Constructor

			#region Methods

			#region OnRender

			protected override void OnRender(DrawingContext dc)
			{
				SpreadsheetPane pane = _owner.Control;
				SpreadsheetCellRenderInfoArray fillArray = pane.CellFillArray;
				MDList<SpreadsheetCellValueInfo> cells = pane.CellValueArray;

				SpreadsheetColumnScrollRegion columnRegion = pane.ColumnScrollRegion;
				SpreadsheetRowScrollRegion rowRegion = pane.RowScrollRegion;

				// Each array holds edge positions, so n visible items give n + 1 entries;
				// fillArray and cells are indexed [row, column] with 0 meaning the item before the
				// first visible one.
				double[] rowPositions = rowRegion.GetRelativeItemPositions(true, false);
				double[] colPositions = columnRegion.GetRelativeItemPositions(true, false);

				// maxC is the number of visible row intervals and maxL the number of column
				// intervals. For example, 4 row edges give maxC = 3.
				int maxC = rowPositions.Length - 1;
				int maxL = colPositions.Length - 1;

				double zoom = rowRegion.ZoomLevel;
				var pc = this.PixelConverter;
				double dpiX = columnRegion.DpiX;
				double dpiY = rowRegion.DpiY;

				// With fewer than two edges in either direction there is no cell area, and only
				// base.OnRender runs.
				if (maxC > 0 && maxL > 0)
				{
					if (pc.IsInitialized == false)
						pc.Verify();

					// p is the step used for all offsets below; p2, p3 and p4 are its multiples.
					double p = pc.LogicalToDevicePixelFactor;
					double p2 = p * 2;
					double p3 = p * 3;
					double p4 = p * 4;
					// Subtracting lt and tp from every coordinate shifts the drawing by the
					// converter's last window offset.
					double lt = -pc.LastWindowOffset.X;
					double tp = -pc.LastWindowOffset.Y;
					Point pt1 = new Point();
					Point pt2 = new Point();

					// Used by the single-line branches. For example, at 144 dpi the factor is
					// 96/144 ≈ 0.667, so any pen with a half thickness above that is nudged inward
					// by 0.667.
					double dpiXFactor = 96d / columnRegion.DpiX;
					double dpiYFactor = 96d / columnRegion.DpiY;

					// the borders of the cells after the last visible row/column are drawn as well
					int maxCx = maxC + 1;
					// Worked case: with maxC = 3, c runs 1..4, and at c = 4 botY equals topY with
					// no left borders drawn, so only the bottom edge of the last row is produced
					// as that extra row's top border. In the same way, l = maxL + 1 yields the
					// right edge of the last column.
					int maxLx = maxL + 1;

					// diagonal lines are only drawn if at least 1 cell has a diagonal border
					bool hasDiagonals = false;

					SpreadsheetRenderCache renderCache = _owner.Control.Owner.RenderCache;

					for (int c = 1; c <= maxCx; c++)
					{
						double topY = pc.SnapUp(rowPositions[c - 1]);
						double botY = c <= maxC ? pc.SnapUp(rowPositions[c]) : topY;

						for (int l = 1; l <= maxLx; l++)
						{
							double leftX = pc.SnapUp(colPositions[l - 1]);

							// Each cell draws only its own top and left borders, so a cell's
							// bottom and right edges come from the row and column after it.
							SpreadsheetCellRenderInfo riTop = fillArray[c, l];

							if (riTop.DiagonalBorders != CellDiagonalBorder.None)
								hasDiagonals = true;

							// protect against exceeding the max items
							if (riTop.TopBorderStyle != CellBorderLineStyle.None && l <= maxL)
							{
								// The l <= maxL check above keeps this index inside colPositions,
								// since the extra column has no right edge.
								double rightX = pc.SnapUp(colPositions[l]);

								switch (riTop.TopBorderStyle)
								{
									case CellBorderLineStyle.Thick:
										SpreadsheetCellRenderInfo abvTop = fillArray[c - 1, l];

										Pen penT = renderCache.ToPen(CellBorderPen.Thin, riTop.TopBorderColor, dpiY);
										double penTHalf = penT.Thickness / 2d;
										pt1.X = leftX - lt + (riTop.LeftOffset * p);
										pt2.X = rightX - lt - (riTop.RightOffset * p);
										// Example: p = 1, pen thickness 1, topY = 20, tp = 0 puts
										// the outer line at 18.5; the inner line, 2p lower, is at
										// 20.5.
										pt2.Y = pt1.Y = topY - (p + penTHalf + tp);

										bool abvTopLeftH = fillArray[c, l - 1].TopBorderStyle == CellBorderLineStyle.Thick;
										bool abvLeftTop = abvTop.LeftBorderStyle == CellBorderLineStyle.Thick;
										bool currentLeftTop = riTop.LeftBorderStyle == CellBorderLineStyle.Thick;
										bool aboveTopRightTopLeft = fillArray[c - 1, l + 1].LeftBorderStyle == CellBorderLineStyle.Thick;
										bool currentTopRightTopLeft = fillArray[c, l + 1].LeftBorderStyle == CellBorderLineStyle.Thick;

										#region AdjustForNeighboringTopBorder
										if (abvLeftTop)
											pt1.X -= p;
										else if (currentLeftTop)
											pt1.X -= p3;

										if (aboveTopRightTopLeft)
											pt2.X -= p2;
										#endregion // AdjustForNeighboringTopBorder

										#region AdjustForDiagonal
										if (abvTop.DiagonalBorderStyle == CellBorderLineStyle.Thick)
										{
											// Despite its name, the flag is true unless both value
											// entries are non-null and compare equal. So the end
											// is only pulled back by p4 from the diagonal when the
											// two cells are not the same value entry.
											bool cellValueSameAsLeft = cells[c - 1, l - 1] != cells[c - 1, l] || cells[c - 1, l - 1] == null || cells[c - 1, l] == null;

											if (cellValueSameAsLeft && (abvTop.DiagonalBorders & CellDiagonalBorder.BottomLeftToTopRight) != 0)
												pt1.X = Math.Max(pt1.X, leftX - lt + p4);

											bool cellValueSameAsRight = cells[c - 1, l + 1] != cells[c - 1, l] || cells[c - 1, l + 1] == null || cells[c - 1, l] == null;

											if (cellValueSameAsRight && (abvTop.DiagonalBorders & CellDiagonalBorder.TopLeftToBottomRight) != 0)
												pt2.X = Math.Min(pt2.X, rightX - lt - p4);
										}
										#endregion // AdjustForDiagonal

										dc.DrawLine(penT, pt1, pt2);

										// offset the vertical position to draw the inner line of the border
										pt1.X = leftX - lt + (riTop.LeftOffset * p);
										pt2.X = rightX - lt - (riTop.RightOffset * p);

										pt1.Y += p2;
										pt2.Y = pt1.Y;

										#region AdjustForNeighboringTopBorder
										if (currentLeftTop)
											pt1.X -= p;
										else if (!abvTopLeftH)
										{
											if (abvLeftTop)
												pt1.X -= p3;
										}

										#region AdjustRight
										if (currentTopRightTopLeft)
											// add a little so the corner of the border is aligned
											pt2.X -= p2;
										#endregion // AdjustRight
										#endregion // AdjustForNeighboringTopBorder

										#region AdjustForDiagonal
										if (riTop.DiagonalBorderStyle == CellBorderLineStyle.Thick)
										{
											bool cellValueSameAsThisLeft = cells[c, l - 1] != cells[c, l] || cells[c, l - 1] == null || cells[c, l] == null;

											if (cellValueSameAsThisLeft && (riTop.DiagonalBorders & CellDiagonalBorder.BottomLeftToTopRight) != 0)
												pt1.X = Math.Max(pt1.X, leftX - lt + p4);

											bool cellValueSameAsThisRight = cells[c, l + 1] != cells[c, l] || cells[c, l + 1] == null || cells[c, l] == null;

											if (cellValueSameAsThisRight && (riTop.DiagonalBorders & CellDiagonalBorder.TopLeftToBottomRight) != 0)
												pt2.X = Math.Min(pt2.X, rightX - lt - p4);
										}
										#endregion // AdjustForDiagonal 
									
										dc.DrawLine(penT, pt1, pt2);
										break;
									// Drawn as an outer pen p above an inner pen, both from the
									// same half thickness of the outer pen.
									case CellBorderLineStyle.SlantedDashDot:
										Pen penTSD = renderCache.ToPen(CellBorderPen.SlantedDashDotOuter, riTop.TopBorderColor, dpiY);
										double penTSDHalf = penTSD.Thickness / 2d;

										pt1.X = leftX - lt + (riTop.LeftOffset * p);
										pt2.X = rightX - lt - (riTop.RightOffset * p);
										pt2.Y = pt1.Y = topY - (penTSDHalf + tp) - p;

										dc.DrawLine(penTSD, pt1, pt2);

										penTSD = renderCache.ToPen(CellBorderPen.SlantedDashDotInner, riTop.TopBorderColor, dpiY);

										pt2.Y = pt1.Y = topY - (penTSDHalf + tp);

										dc.DrawLine(penTSD, pt1, pt2);
										break;
									default:
										// Every other style uses a single pen, centred half its
										// thickness above the row edge.
										CellBorderPen pen = SpreadsheetUtilities.ToCellBorderPen(riTop.TopBorderStyle);
										Pen p2Pen = renderCache.ToPen(pen, riTop.TopBorderColor, dpiY);

										// the pen thickness includes the dpi factor so use it to determine the position offset
										double p2PenThicknessHalf = p2Pen.Thickness / 2d;

										pt1.X = leftX - lt + (riTop.LeftOffset * p);
										pt2.X = rightX - lt - (riTop.RightOffset * p);
										pt2.Y = pt1.Y = topY - (p2PenThicknessHalf + tp);
										// Example: at 96 dpi the factor is 1. A pen 3 units thick
										// has a half of 1.5, which is greater than 1, so the line
										// moves down by 1.
										if (p2PenThicknessHalf > dpiYFactor)
											pt2.Y = pt1.Y = pt1.Y + dpiYFactor;

										dc.DrawLine(p2Pen, pt1, pt2);
										break;
								}
							} // if (riTop.TopBorderStyle != CellBorderLineStyle.None)

							// The c <= maxC check skips the extra row, which has no lower edge for
							// a vertical line.
							if (riTop.LeftBorderStyle != CellBorderLineStyle.None && c <= maxC)
							{
								switch (riTop.LeftBorderStyle)
								{
									case CellBorderLineStyle.Thick:
										SpreadsheetCellRenderInfo leftRiTop = fillArray[c, l - 1];
										Pen penL = renderCache.ToPen(CellBorderPen.Thin, riTop.LeftBorderColor, dpiX);
										double pHalf = penL.Thickness / 2d;

										bool curRiTopThick = riTop.TopBorderStyle == CellBorderLineStyle.Thick;
										bool curRiLeftLeftThick = fillArray[c - 1, l].LeftBorderStyle == CellBorderLineStyle.Thick;
										bool leftRiTopTopThick = leftRiTop.TopBorderStyle == CellBorderLineStyle.Thick;

										bool nextRiLeftTopThick = fillArray[c + 1, l].TopBorderStyle == CellBorderLineStyle.Thick;
										bool nextRiLeftLeftThick = fillArray[c + 1, l].LeftBorderStyle == CellBorderLineStyle.Thick;
										bool nextLeftRiTopThick = fillArray[c + 1, l - 1].TopBorderStyle == CellBorderLineStyle.Thick;

										pt2.X = pt1.X = leftX - (p + pHalf + lt);
										pt2.Y = botY - tp - (riTop.BottomOffset * p);
										pt1.Y = topY - tp + (riTop.TopOffset * p);

										// The saved endpoints let the inner line start from the
										// positions before the outer line's diagonal adjustments.
										Point pt1Save = pt1, pt2Save = pt2;

										#region AdjustForNeighboring
										if (leftRiTop.DiagonalBorderStyle == CellBorderLineStyle.Thick)
										{
											bool cellValueSameAsAbove = cells[c, l - 1] != cells[c, l] || cells[c, l - 1] == null || cells[c, l] == null;

											if (cellValueSameAsAbove && (leftRiTop.DiagonalBorders & CellDiagonalBorder.BottomLeftToTopRight) != 0)
												pt1.Y = Math.Max(pt1.Y, topY + tp + p2);

											cellValueSameAsAbove = cells[c, l - 1] != cells[c, l] || cells[c, l - 1] == null || cells[c, l] == null;

											if (cellValueSameAsAbove && (leftRiTop.DiagonalBorders & CellDiagonalBorder.TopLeftToBottomRight) != 0)
												pt2.Y = Math.Min(pt2.Y, botY - tp - p2);
										}
										#endregion // AdjustForNeighboring

										dc.DrawLine(penL, pt1, pt2);

										pt1 = pt1Save;
										pt2 = pt2Save;

										pt1.X += p2;
										pt2.X = pt1.X;

										#region AdjustStart
										if (curRiTopThick)
										{
											// take into account the potential offset of the cell's top border
											if (riTop.TopOffset < 0)
												pt1.Y += p2;
										}
										else if (curRiLeftLeftThick)
										{
											if (leftRiTopTopThick)
												pt1.Y -= p;
										}
										else if (leftRiTopTopThick && riTop.TopOffset >= 0)
											pt1.Y -= p2;

										#region Adjust Bad Grouping
										// The end of the inner line is lengthened or shortened by
										// 2p depending on which thick top or left borders meet at
										// the lower corner in the row below.
										if (nextRiLeftTopThick)
										{
											if (riTop.BottomOffset < 0)
												pt2.Y -= p2;
										}
										else if (nextRiLeftLeftThick)
										{
											if (nextLeftRiTopThick)
												pt2.Y += p2;
										}
										else if (nextLeftRiTopThick)
											pt2.Y += p2;

										#region AdjustForDiagonal
										// The l < maxLx check keeps the cells[c, l + 1] lookups
										// below within the extra column.
										if (riTop.DiagonalBorderStyle == CellBorderLineStyle.Thick && l < maxLx)
										{
											bool cellValueSameAsRight = cells[c, l + 1] != cells[c, l] || cells[c, l + 1] == null || cells[c, l] == null;

											if (cellValueSameAsRight && (riTop.DiagonalBorders & CellDiagonalBorder.TopLeftToBottomRight) != 0)
												pt1.Y = Math.Max(pt1.Y, topY + tp + p2);

											cellValueSameAsRight = cells[c, l + 1] != cells[c, l] || cells[c, l + 1] == null || cells[c, l] == null;

											if (cellValueSameAsRight && (riTop.DiagonalBorders & CellDiagonalBorder.BottomLeftToTopRight) != 0)
												pt2.Y = Math.Min(pt2.Y, botY - tp - p2);
										}
										#endregion // AdjustForDiagonal 
										#endregion // Adjust Bad Grouping
										#endregion // AdjustStart

										dc.DrawLine(penL, pt1, pt2);

										break;
									case CellBorderLineStyle.SlantedDashDot:
										Pen sdPen = renderCache.ToPen(CellBorderPen.SlantedDashDotOuter, riTop.LeftBorderColor, dpiX);
										double sdHalf = sdPen.Thickness / 2d;

										// The outer dash-dot line sits p further left than the
										// inner one.
										pt2.X = pt1.X = leftX - (sdHalf + lt) - p;
										pt2.Y = botY - tp - (riTop.BottomOffset * p);
										pt1.Y = topY - tp + (riTop.TopOffset * p);

										dc.DrawLine(sdPen, pt1, pt2);

										sdPen = renderCache.ToPen(CellBorderPen.SlantedDashDotInner, riTop.LeftBorderColor, dpiX);

										pt2.X = pt1.X = leftX - (sdHalf + lt);

										dc.DrawLine(sdPen, pt1, pt2);
										break;
									default:
										CellBorderPen pen2 = SpreadsheetUtilities.ToCellBorderPen(riTop.LeftBorderStyle);
										Pen p2Pen = renderCache.ToPen(pen2, riTop.LeftBorderColor, dpiX);

										double p2PenThicknessHalf = p2Pen.Thickness / 2d;

										pt2.X = pt1.X = leftX - (p2PenThicknessHalf + lt);
										pt2.Y = botY - tp - (riTop.BottomOffset * p);
										pt1.Y = topY - tp + (riTop.TopOffset * p);

										// Same inward nudge as the horizontal single-line case,
										// using the horizontal factor.
										if (p2PenThicknessHalf > dpiXFactor)
											pt2.X = pt1.X = pt1.X + dpiXFactor;

										dc.DrawLine(p2Pen, pt1, pt2);
										break;
								}
							} // if (riTop.LeftBorderStyle != CellBorderLineStyle.None)
						}
					}

					// Diagonals are drawn after all edges, so they lie on top of them. Their loops
					// stop before the extra row and column.
					if (hasDiagonals)
					{
						for (int c = 1; c < maxCx; c++)
						{
							double topY = pc.SnapUp(rowPositions[c - 1]);

							for (int l = 1; l < maxLx; l++)
							{
								SpreadsheetCellRenderInfo riDiag = fillArray[c, l];

								if (riDiag.DiagonalBorders != CellDiagonalBorder.None)
								{
									SpreadsheetCellValueInfo cellValue = cells[c, l];

									// merged cells only draw their diagonals once - from the first visible cell
									if (cellValue == null || cellValue.IsMergedCell == false || (c == 1 && l == 1) || 
										(c == 1 && cells[c, l-1] != cellValue) || 
										(l == 1 && cells[c-1, l] != cellValue) || 
										(cells[c-1, l] != cellValue && cells[c, l-1] != cellValue))
									{
										double top = topY;

										// A top border thicker than 1 pushes the diagonal's start
										// down by p.
										if (SpreadsheetUtilities.GetBorderThickness(riDiag.TopBorderStyle) > 1)
											top += p;
										double left = pc.SnapUp(colPositions[l - 1]);

										double right2;
										double bottom2;

										// For a merged cell, the box grows to the merge's start
										// offsets when it began above or to the left, and ends at
										// its last row and column.
										if (cellValue != null && cellValue.IsMergedCell)
										{
											if (cells[c - 1, l] == cellValue)
												top = pc.SnapUp(rowRegion.GetRelativeOffset(cellValue.StartRowIndex, true) * zoom);

											if (cells[c, l - 1] == cellValue)
												left = pc.SnapUp(columnRegion.GetRelativeOffset((int)cellValue.StartColumnIndex, true) * zoom);

											int item1 = columnRegion.GetItemPositionIndexFromActualIndex(cellValue.EndColumnIndex);

											// A negative index means the end column has no visible
											// position, so the edge comes from the region offset
											// times zoom.
											if (item1 < 0)
												right2 = columnRegion.GetRelativeOffset((int)cellValue.EndColumnIndex, false) * zoom;
											else
											{
												right2 = colPositions[item1 + 1];
												right2 -= p * Math.Min(SpreadsheetUtilities.GetBorderThickness(fillArray[c, item1 + 1].LeftBorderStyle), 2);
											}

											int item2 = rowRegion.GetItemPositionIndexFromActualIndex(cellValue.EndRowIndex);

											if (item2 < 0)
												bottom2 = rowRegion.GetRelativeOffset(cellValue.EndRowIndex, false) * zoom;
											else
											{
												bottom2 = rowPositions[item2 + 1];
												if (SpreadsheetUtilities.GetBorderThickness(fillArray[item2 + 1, l].TopBorderStyle) > 1)
													bottom2 -= p;
											}
										}
										else
										{
											right2 = colPositions[l];
											bottom2 = rowPositions[c];
											// Example: if the next cell's left border has
											// thickness 3, Math.Min caps it at 2 and right2 drops
											// by 2p.
											right2 -= p * Math.Min(SpreadsheetUtilities.GetBorderThickness(fillArray[c, l + 1].LeftBorderStyle), 2);
											if (SpreadsheetUtilities.GetBorderThickness(fillArray[c + 1, l].TopBorderStyle) > 1)
												bottom2 -= p;
										}

										// snap the far edges to the pixel grid
										double right = pc.SnapUp(right2);
										double bottom = pc.SnapUp(bottom2);

										switch (riDiag.DiagonalBorderStyle)
										{
											case CellBorderLineStyle.None: break;
											// Thick diagonals are drawn as a pair of thin lines
											// shifted p4 apart along the edges.
											case CellBorderLineStyle.Thick:
												Pen p2D = renderCache.ToPen(CellBorderPen.Thin, riDiag.DiagonalBorderColor, dpiX);

												switch (riDiag.DiagonalBorders)
												{
													case CellDiagonalBorder.TopLeftToBottomRight:
														dc.DrawLine(p2D, new Point(left + p4, top), new Point(right, bottom - p));
														dc.DrawLine(p2D, new Point(left, top + p), new Point(right - p4, bottom));
														break;
													case CellDiagonalBorder.BottomLeftToTopRight:
														dc.DrawLine(p2D, new Point(left, bottom - p), new Point(right - p4 - p, top));
														dc.DrawLine(p2D, new Point(left + p4, bottom), new Point(right, top + p));
														break;
													case CellDiagonalBorder.Both:
														// For Both, eight segments run into or out of points
														// near the centre (left + w2/2, top + h2/2), offset
														// by p or p4, so that each doubled diagonal meets
														// the other there.
														double w2 = right - left;
														double h2 = bottom - top;

														dc.DrawLine(p2D, new Point(left + p4, top), new Point(left + w2 / 2, top + h2 / 2 - p));
														dc.DrawLine(p2D, new Point(left + w2 / 2, top + h2 / 2 - p), new Point(right - p4 - p, top));

														dc.DrawLine(p2D, new Point(right, top + p), new Point(left + w2 / 2 + p4, top + h2 / 2));
														dc.DrawLine(p2D, new Point(left + w2 / 2 + p4, top + h2 / 2), new Point(right, bottom - p));

														dc.DrawLine(p2D, new Point(right - p4, bottom), new Point(left + w2 / 2, top + h2 / 2 + p));
														dc.DrawLine(p2D, new Point(left + w2 / 2, top + h2 / 2 + p), new Point(left + p4, bottom));

														dc.DrawLine(p2D, new Point(left, bottom - p), new Point(left + w2 / 2 - p4, top + h2 / 2));
														dc.DrawLine(p2D, new Point(left + w2 / 2 - p4, top + h2 / 2), new Point(left, top + p));
														break;
												}
												break;
											default:
												// SlantedDashDot uses its own diagonal pen; other
												// styles map through ToCellBorderPen.
												CellBorderPen diagBorderPen = riDiag.DiagonalBorderStyle == CellBorderLineStyle.SlantedDashDot ?
													CellBorderPen.SlantedDashDotDiagonal : SpreadsheetUtilities.ToCellBorderPen(riDiag.DiagonalBorderStyle);
												Pen diagPen = renderCache.ToPen(diagBorderPen, riDiag.DiagonalBorderColor, dpiX);

												// The falling line is drawn unless only the rising
												// diagonal is set, and the rising line unless only
												// the falling one is set.
												if (riDiag.DiagonalBorders != CellDiagonalBorder.BottomLeftToTopRight)
													dc.DrawLine(diagPen, new Point(left, top), new Point(right, bottom));

												if (riDiag.DiagonalBorders != CellDiagonalBorder.TopLeftToBottomRight)
													dc.DrawLine(diagPen, new Point(left, bottom), new Point(right, top));
												break;
										}
									}
								}
							}
						}
					}
				}

				base.OnRender(dc);
			}

			#endregion // OnRender

			#endregion // Methods
		}

		#endregion // BorderRenderer
	}
}
