using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using System.Windows.Controls.Primitives;
using System.Linq;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// SpreadsheetPaneGridlineGenerator is a single <see cref="Synetors.Controls.Primitives.LayerContentGenerator&lt;TSource&gt;"/> to optimize the rendering of gridlines.
	/// </summary>
	internal class SpreadsheetPaneGridlineGenerator : Synetors.Controls.Primitives.LayerContentGenerator<SpreadsheetPane>
	{
		#region Member Variables

		/// <summary>
		/// Listener registered on the pane so cell value array and gridline pen changes trigger a
		/// repaint.
		/// </summary>
		private Synetors.IPropertyChangeListener _listener;
		private RectangleGeometry _clipGeometry;
		private GridLineRenderer _gridLineRenderer;

		#endregion //Member Variables

		#region Constructor
		public SpreadsheetPaneGridlineGenerator(SpreadsheetPane pane, Synetors.Controls.Primitives.ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
			_listener = new Synetors.PropertyChangeListener<SpreadsheetPaneGridlineGenerator>(this, OnSubObjectPropertyChanged, false);
			SpreadsheetUtilities.AddListener(pane, _listener, true);
		} 
		#endregion //Constructor

		#region Base Class Overrides

			#region ArrangeOverride
		/// <summary>
		/// Render the content for the layer.
		/// </summary>
		/// <param name="finalSize">size of the area in which to render</param>
		/// <returns>The actual area being used</returns>
		protected internal override Rect ArrangeOverride(Size finalSize)
		{
			Rect r = new Rect(0, 0, finalSize.Width, finalSize.Height);
			_clipGeometry.Rect = r;
			_gridLineRenderer.Arrange(r);
			return r;
		} 
			#endregion //ArrangeOverride

			#region MeasureOverride
		/// <summary>
		/// Determine the desired size for the layer
		/// </summary>
		/// <param name="availableSize"></param>
		/// <returns></returns>
		protected internal override Size MeasureOverride(Size availableSize)
		{
			if (_gridLineRenderer == null)
			{
				_gridLineRenderer = new GridLineRenderer(this);
				this.Panel.Children.Add(_gridLineRenderer);
				_gridLineRenderer.Clip = _clipGeometry = new RectangleGeometry();
			}

			_gridLineRenderer.Measure(availableSize);

			return new Size();
		}


		#endregion //MeasureOverride

		#region OnUnloaded
		/// <summary>
		/// Invoked when the layer has been unloaded from the pane.
		/// </summary>
		protected override void OnUnloaded()
		{
			if (_gridLineRenderer != null)
			{
				// The pixel converter is disposed before the renderer is detached from the panel.
				_gridLineRenderer.PixelConverter.Dispose();
				this.Panel.Children.Remove(_gridLineRenderer);
			}

			if (this.Control != null)
				SpreadsheetUtilities.RemoveListener(this.Control, _listener);
		}

		#endregion //OnUnloaded

		#region OnSubObjectPropertyChanged

		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			if (sender is SpreadsheetPane)
			{
				// if any of the properties that affect the rendering are changed then invalidate our rendering
				if (property == "CellValueArray" || property == "GridlinePen")
				{
					if (_gridLineRenderer != null)
						_gridLineRenderer.InvalidateVisual();
				}


			}
		}

		private static void OnSubObjectPropertyChanged(SpreadsheetPaneGridlineGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}
		#endregion //OnSubObjectPropertyChanged

		#endregion //Base Class Overrides

		#region GridLineRenderer

		/// <summary>
		/// Draws all horizontal then vertical gridlines in one pass, breaking each line into
		/// segments around fills, borders and merged cells.
		/// </summary>
		private class GridLineRenderer : UIElement
		{
			#region Member Variables

			private SpreadsheetPaneGridlineGenerator _owner;
			internal readonly Synetors.Controls.Primitives.ElementPixelConverter PixelConverter;

			#endregion //Member Variables

			#region Constructor
			internal GridLineRenderer(SpreadsheetPaneGridlineGenerator owner)
			{
				_owner = owner;
				this.PixelConverter = new Synetors.Controls.Primitives.ElementPixelConverter(this, InvalidateVisual);
				// grid lines are drawn to the whole area, so don't bother hit testing
				this.IsHitTestVisible = false;
			} 
			#endregion //Constructor

			#region OnRender
			protected override void OnRender(DrawingContext dc)
			{
				SpreadsheetPane pane = _owner.Control;

				Synetors.Collections.MDList<SpreadsheetCellValueInfo> values = pane.CellValueArray;
				SpreadsheetGridLinePen pen = pane.GridlinePen;
				System.Windows.Media.Pen p = pen != null ? pen.ToPen(pane.RowScrollRegion.ResourceProvider, pane.RowScrollRegion.DpiX, pane.Owner.RenderCache) : null;
				SpreadsheetCellRenderInfoArray info = pane.CellFillArray;

				double[] rowItemPositions = pane.RowScrollRegion.GetRelativeItemPositions(true, false);
				double[] colItemPositions = pane.ColumnScrollRegion.GetRelativeItemPositions(true, false);

				// this calc is 1 less than the length since we should leverage the loop counter as the 
				// index into the cellfillarray which is 1 better than the actual row/column index since
				// that array has the cell info for the row/column based on its index (using negative
				// indexes for the buffered row/cells)
				//
				int maxRowIndex = rowItemPositions.Length - 1;
				int maxColumnIndex = colItemPositions.Length - 1;

				// Nothing is drawn without a pen, values or at least one row and column, or below
				// 40 percent zoom.
				if (values != null && p != null && maxRowIndex > 0 && maxColumnIndex > 0 &&
					pane.RowScrollRegion.ZoomLevel >= 0.4)
				{
					double halfThickness = p.Thickness / 2d;

					// get the pixel converter helper
					var pc = this.PixelConverter;

					// if the layout info is dirty or the window has been moved then recalculate
					// so the converters are synced
					if (!pc.IsInitialized)
						pc.Verify();

					double inverse_dx, inverse_dy;

					var pixelOffset = pc.LastWindowOffset;

					// inverse to undo the offset
					inverse_dx = -pixelOffset.X;

					// inverse to undo the offset
					inverse_dy = halfThickness - pixelOffset.Y;

					double factor = pc.LogicalToDevicePixelFactor;

					double twiceFactor = factor * 2;

					// row segments
					for (int i = 0; i < maxRowIndex; i++)
					{
						double top = pc.SnapUp(rowItemPositions[(i + 1)]) - inverse_dy;

						int startColumn = -1;

						double leftAdjust = 0;

						// a segment row
						for (int j = 1; j <= maxColumnIndex; j++)
						{
							// if there is a fill we need to alter the segments since the border(s)
							// will be drawn atop that cell fill
							bool doFill = info[i + 1, j].Background != null || info[i + 2, j].Background != null;

							// if there is a border then alter the segments
							bool doBorder = info[i + 2, j].TopBorderStyle != Synetors.Documents.Excel.CellBorderLineStyle.None;

							bool doOffsetStart = info[i + 1, j].LeftBorderStyle != Synetors.Documents.Excel.CellBorderLineStyle.None || info[i + 2, j].LeftBorderStyle != Synetors.Documents.Excel.CellBorderLineStyle.None;

							// Merged cells can cause a single cell appearing twice which looks bad
							bool doMergesBreak = (pane.CellValueArray[i + 1, j] != null && pane.CellValueArray[i + 1, j] == pane.CellValueArray[i + 2, j]);

							// Any of these conditions ends the current segment; a left border only
							// breaks a segment that is already open.
							if (doFill || doBorder || (startColumn >= 0 && doOffsetStart) || doMergesBreak)
							{
								if (startColumn >= 0)
								{
									double adjustEnd = 0;
									double right2 = 0d;

									// need to adjust to the left border if there is one in either row
									if (doOffsetStart)
									{
										right2 = Math.Max(((SpreadsheetUtilities.GetBorderThickness(info[i + 1, j].LeftBorderStyle))),
											((SpreadsheetUtilities.GetBorderThickness(info[i + 2, j].LeftBorderStyle))));

										// The segment ends one device pixel short of the break, or
										// two when the adjacent border is thicker than 1.
										if (right2 > 1)
											adjustEnd = -twiceFactor;
										else
											adjustEnd = -factor;
									} // fill (fill), border (fill), border (border)
									else if (doFill || doBorder)
									{
										adjustEnd = -factor;
									}

									dc.DrawLine(p, new Point(pc.SnapUp(colItemPositions[(int)(startColumn)] + leftAdjust) - inverse_dx, top),
										new Point(pc.SnapUp(colItemPositions[j - 1] + adjustEnd) - inverse_dx, top)
										);

									// if there is a left border then adjust the drawing of the next segment so it doesn't 
									// draw inside the left border.
									if (doOffsetStart && !doBorder && !doMergesBreak && !doFill)
									{
										startColumn = j - 1;
										leftAdjust = right2 > 2 ? 1 : 0;
									}
									else
									{
										startColumn = -1;
										leftAdjust = 0;
									}
								}
							}
							else
							{
								if (startColumn < 0)
								{
									startColumn = j - 1;
									leftAdjust = ((doOffsetStart &&
										Math.Max(SpreadsheetUtilities.GetBorderThickness(info[i + 1, j].LeftBorderStyle),
										(SpreadsheetUtilities.GetBorderThickness(info[i + 2, j].LeftBorderStyle))) > 2)
										? 1 : 0);
								}
							}
						}

						// A segment still open at the end of the row runs to the last column
						// position.
						if (startColumn >= 0)
						{
							dc.DrawLine(p, new Point(pc.SnapUp(colItemPositions[(int)(startColumn)] + leftAdjust) - inverse_dx, top),
								new Point(pc.SnapUp(colItemPositions[(int)(maxColumnIndex)]) - inverse_dx, top)
								);
						}
					}


					// column segments
					inverse_dx = halfThickness - pixelOffset.X;

					inverse_dy = -pixelOffset.Y;

					for (int i = 1; i <= maxColumnIndex; i++)
					{
						int startRow = -1;
						double hackInc = 0d;
						double left = pc.SnapUp(colItemPositions[i]) - inverse_dx;

						for (int j = 0; j < maxRowIndex; j++)
						{
							bool doFill = info[j + 1, i].Background != null || info[j + 1, i + 1].Background != null;
							bool doBorder = info[j + 1, i + 1].LeftBorderStyle != Synetors.Documents.Excel.CellBorderLineStyle.None;
							bool doOffsetStart = info[j + 1, i].TopBorderStyle != Synetors.Documents.Excel.CellBorderLineStyle.None || info[j + 1, i + 1].TopBorderStyle != Synetors.Documents.Excel.CellBorderLineStyle.None;
							bool doMergesBreak = (pane.CellValueArray[j + 1, i] != null && pane.CellValueArray[j + 1, i] == pane.CellValueArray[j + 1, i + 1]);

							if (doFill || doBorder || (startRow >= 0 && doOffsetStart) || doMergesBreak)
							{
								if (startRow >= 0)
								{
									double adjustEnd = 0;
									double fudge2 = 0d;

									// need to adjust to the top border if there is one in either column
									if (doOffsetStart)
									{
										fudge2 = Math.Max(SpreadsheetUtilities.GetBorderThickness(info[j + 1, i].TopBorderStyle),
											(SpreadsheetUtilities.GetBorderThickness(info[j + 1, i + 1].TopBorderStyle)));

										if (fudge2 > 1)
											adjustEnd = -twiceFactor;
										else
											adjustEnd = -factor;

									} // fill (fill), border (fill), border (border)
									else if (doFill || doBorder)
									{
										adjustEnd = -factor;
									}

									dc.DrawLine(p,
										new Point(left,
											pc.SnapUp(rowItemPositions[(int)(startRow)] + hackInc) - inverse_dy),
										new Point(left,
											pc.SnapUp(rowItemPositions[(int)(j)] + adjustEnd) - inverse_dy)
										);

									// if there is a top border then adjust the drawing of the next segment so it doesn't 
									// draw inside the top border.
									if (doOffsetStart && !doBorder && !doMergesBreak && !doFill
										&& info[j + 1, i + 1].LeftBorderStyle == Synetors.Documents.Excel.CellBorderLineStyle.None)
									{
										startRow = j;
										hackInc = fudge2 > 2 ? 1 : 0;
									}
									else
									{
										startRow = -1;
										hackInc = 0d;
									}
								}
							}
							else
							{
								if (startRow < 0)
								{
									startRow = j;
									hackInc = ((doOffsetStart &&
										Math.Max(SpreadsheetUtilities.GetBorderThickness(info[j + 1, i].TopBorderStyle),
										(SpreadsheetUtilities.GetBorderThickness(info[j + 1, i + 1].TopBorderStyle))) > 2)
										? 1 : 0);
								}
							}

						}

						if (startRow >= 0)
						{
							dc.DrawLine(p,
								new Point(left,
									pc.SnapUp(rowItemPositions[(int)(startRow)] + hackInc) - inverse_dy),
								new Point(left,
									pc.SnapUp(rowItemPositions[(int)(maxRowIndex)]) - inverse_dy)
								);
						}
					}
				}

				base.OnRender(dc);
			}
			#endregion //OnRender
		}
		#endregion //GridLineRenderer
	}
}
