/*
 * Keeps a SpreadsheetCellValueInfo-to-visual dictionary for a pane's cell values, leaving
 * creation, drawing, positioning and removal of the subclass-defined visual type to abstract
 * hooks. PerformLayout reconciles the dictionary with pane.CellValuesInternal. It keeps visuals
 * whose info is still present, hands leftover visuals to new infos, creates visuals only when
 * leftovers run out, and removes those still unused. Render then draws accounting underlines for
 * the mapped values, using positions read back from the visuals. Relevant property changes
 * invalidate arrange, render and layout together.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	internal abstract class SpreadsheetPaneCellValueGeneratorBase<TVisual> : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>
	{
		private readonly Synetors.IPropertyChangeListener _listener;
		/// <summary>
		/// An info equal to one seen in the previous layout keeps its visual and is only
		/// repositioned, not redrawn.
		/// </summary>
		private readonly Dictionary<SpreadsheetCellValueInfo, TVisual> _cellValueVisuals;

		public SpreadsheetPaneCellValueGeneratorBase(SpreadsheetPane pane, ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
			_cellValueVisuals = new Dictionary<SpreadsheetCellValueInfo, TVisual>();

			_listener = new PropertyChangeListener<SpreadsheetPaneCellValueGeneratorBase<TVisual>>(this, OnSubObjectPropertyChanged, false);

			// The listener is removed again in OnUnloadedOverride.
			SpreadsheetUtilities.AddListener(pane, _listener, true);
		}

		protected override Primitives.RenderLayerType LayerType
		{
			get
			{
				return RenderLayerType.Foreground;
			}
		}

		protected override void OnUnloadedOverride()
		{
			if (this.Control != null)
				SpreadsheetUtilities.RemoveListener(this.Control, _listener);
		}

		protected override SpreadsheetRenderCache RenderCache
		{
			get
			{
				return this.Control.Owner.RenderCache;
			}
		}

		protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
		{
			SpreadsheetPane pane = this.Control;
			if (pane == null)
				return;

			double systemDpiX = pane.ColumnScrollRegion.DpiX;

			double renderOffsetX = elementDpiOffset.X;
			double renderOffsetY = elementDpiOffset.Y;

			SpreadsheetColumnScrollRegion columnScrollRegion = pane.ColumnScrollRegion;
			SpreadsheetRowScrollRegion rowScrollRegion = pane.RowScrollRegion;

			double zoomLevel = columnScrollRegion.ZoomLevel;
			// Size of one device pixel in logical units, used for insets and for rounding the line
			// thickness.
			double pixel = dpi.LogicalToDevicePixelFactor;
			double halfPixelOffset = -renderOffsetX;

			Color foreground = Utilities.ColorEmpty;
			foreach (KeyValuePair<SpreadsheetCellValueInfo, TVisual> kvp in _cellValueVisuals)
			{
				SpreadsheetCellValueInfo value = kvp.Key;
				AccountingUnderlineInfo info = value.UnderlineInfo;

				if (info != null)
				{
					int count = info.IsSingle ? 1 : 2;
					bool clipToTextArea = info.ClipToTextArea;
					TVisual dv = kvp.Value;

					double left = this.GetOffsetLeft(dv);
					double top = this.GetOffsetTop(dv);

					// x1 sits one pixel inside the start column's near edge, and y one pixel above
					// the end row's far edge; y is the lowest line position allowed.
					double x1 = renderRect.X +
						columnScrollRegion.GetRelativeOffset(value.StartColumnIndex, true) * zoomLevel +
						pixel; // inset x1 by a pixel so our underline doesn't touch the cell border
					double y = renderRect.Y +
						rowScrollRegion.GetRelativeOffset(value.EndRowIndex, false) * zoomLevel -
						pixel; // inset y by a pixel so our underline doesn't touch the cell border.

					// Content bounds are in unzoomed visual space, so the visual's left offset is
					// added before zooming.
					if (clipToTextArea)
						x1 = Math.Max(x1, (this.GetContentLeft(dv) + left) * zoomLevel);

					x1 = dpi.SnapUp(x1) - halfPixelOffset;

					short x2Column;
					// Fill alignment underlines only the start column rather than the whole value
					// span.
					if (value.HorizontalAlignment == HorizontalCellAlignment.Fill)
						x2Column = value.StartColumnIndex;
					else
						x2Column = value.EndColumnIndex;

					double x2 = renderRect.X +
						columnScrollRegion.GetRelativeOffset(x2Column, false) * zoomLevel -
						pixel; // inset x2 by a pixel so our underline doesn't touch the cell border

					if (clipToTextArea)
						x2 = Math.Min(x2, (this.GetContentRight(dv) + left) * zoomLevel);

					x2 = dpi.SnapUp(x2) - halfPixelOffset;

					// Example: Thickness 3 at zoom 1 gives 1. With a 1.25 pixel, adjust is 1,
					// which is not below 0.5, so 0.25 is added and the thickness becomes 1.25.
					double thickness = info.Thickness * zoomLevel;
					thickness /= 3;

					// Adjust the thickness to a whole number of pixels if needed, so we're nice and crisp.
					double adjust = thickness % pixel;
					if (adjust != 0)
						thickness += adjust < (thickness / 2) ? -adjust : (pixel - adjust);

					if (thickness < pixel)
						thickness = pixel;

					// Lines are inset by one thickness at each end, so they are only drawn when
					// the span is more than twice the thickness.
					if (x2 - x1 > thickness * 2) // Don't draw if the accounting is too small.
					{
						foreground = value.Foreground;

						// this is half of thickness.
						double delta = thickness / 2;

						double cellBottom = this.GetBottomOfVisual(dv);

						if (count == 1)
						{
							// A single underline sits one thickness below the text bottom. A
							// double underline starts at the text bottom and puts its second line
							// two thicknesses lower.
							double firstY = dpi.SnapUp((cellBottom + top) * zoomLevel + renderRect.Y + thickness);
							firstY -= delta - renderOffsetY;

							if (firstY <= y)
								g.DrawLine(thickness, foreground, systemDpiX, x1 + thickness, firstY, x2 - thickness, firstY);
						}
						else
						{
							double firstY = dpi.SnapUp((cellBottom + top) * zoomLevel + renderRect.Y);
							firstY -= delta - renderOffsetY;

							if (firstY <= y)
								g.DrawLine(thickness, foreground, systemDpiX, x1 + thickness, firstY, x2 - thickness, firstY);

							firstY += thickness * 2;

							if (firstY <= y) // Don't draw it if we're over the boundary
								g.DrawLine(thickness, foreground, systemDpiX, x1 + thickness, firstY, x2 - thickness, firstY);
						}
					}
				}
			}
		}

		protected IEnumerable<TVisual> Visuals
		{
			get
			{
				// Live view of the current visuals; it changes on the next PerformLayout.
				return _cellValueVisuals.Values;
			}
		}

		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool invalidate = false;
			if (sender is SpreadsheetScrollInfo)
			{
				// A null or empty property name is treated as an offset change.
				if (string.IsNullOrEmpty(property) || property == "Offset")
					invalidate = true;
			}
			else if (sender is IEnumerable<SpreadsheetCellValueInfo> && extraInfo is NotifyCollectionChangedEventArgs)
			{
				invalidate = true;
			}
			else if (sender is SpreadsheetPane)
			{
				if (property == "HideActiveCellContent")
					invalidate = true;
			}

			if (invalidate)
			{
				this.InvalidateArrange();
				this.InvalidateRender();
				this.InvalidateLayout();
			}
		}

		private static void OnSubObjectPropertyChanged(SpreadsheetPaneCellValueGeneratorBase<TVisual> panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		protected void PerformLayout()
		{
			SpreadsheetPane pane = this.Control;
			if (pane != null)
				pane.CellTextArrangeVersion++;

			// No pane or no values: every visual is removed and the map is emptied.
			if (pane == null || pane.CellValuesInternal.Count == 0)
			{
				this.RemoveAllVisuals();
				_cellValueVisuals.Clear();
			}
			else
			{
				SpreadsheetCell? lockedActiveCell = default(SpreadsheetCell?);

				// The upper-left of the active cell range is matched against each info's
				// ColumnIndexForValue and StartRowIndex.
				if (pane.HideActiveCellContent)
					lockedActiveCell = pane.RowScrollRegion.ActiveSelection.ActiveCellAsRange.UpperLeft;

				// Old entries are moved to unused, and the first loop moves back those whose info
				// is still present; the rest become spares.
				Dictionary<SpreadsheetCellValueInfo, TVisual> unused = new Dictionary<SpreadsheetCellValueInfo, TVisual>(_cellValueVisuals);
				_cellValueVisuals.Clear();

				if (unused.Count > 0)
				{
					foreach (SpreadsheetCellValueInfo info in pane.CellValuesInternal)
					{
						if (lockedActiveCell.HasValue && info.ColumnIndexForValue == lockedActiveCell.Value.Column && info.StartRowIndex == lockedActiveCell.Value.Row)
							continue;

						if (info.Value != null)
						{
							TVisual dv;
							if (unused.TryGetValue(info, out dv))
							{
								_cellValueVisuals.Add(info, dv);
								unused.Remove(info);
							}
						}
					}
				}

				// Spares are taken from the end of this list as a stack via lastDVIndex, so no
				// list items are shifted.
				List<TVisual> visuals = unused.Values.ToList();
				unused.Clear();

				int lastDVIndex = visuals.Count - 1;
				// One device pixel at the region's DPI, trimmed from right and bottom. It is 1 at
				// 96 dpi and about 0.67 at 144 dpi.
				double adjust = 96 / pane.RowScrollRegion.DpiX;
				double zoomLevel = pane.ColumnScrollRegion.ZoomLevel;

				foreach (SpreadsheetCellValueInfo info in pane.CellValuesInternal)
				{
					if (info.Value != null)
					{
						// if this cell holds the active cell and we need to hide it, skip it.
						if (lockedActiveCell.HasValue && info.ColumnIndexForValue == lockedActiveCell.Value.Column && info.StartRowIndex == lockedActiveCell.Value.Row)
							continue;

						string s = info.Value as string;
						if (s != null && s.Length == 0)
							continue;

						double left = pane.ColumnScrollRegion.GetRelativeOffset(info.StartColumnIndex, true) + info.LeftIndent;
						double top = pane.RowScrollRegion.GetRelativeOffset(info.StartRowIndex, true) + info.TopIndent;
						double right = pane.ColumnScrollRegion.GetRelativeOffset(info.EndColumnIndex, false) - info.RightIndent - adjust;

						TVisual dv;
						// Only visuals newly given to an info are drawn; kept visuals are only
						// repositioned below.
						if (!_cellValueVisuals.TryGetValue(info, out dv))
						{
							if (lastDVIndex >= 0)
							{
								dv = visuals[lastDVIndex];
								visuals.RemoveAt(lastDVIndex--);
							}
							else
								dv = this.CreateVisual();

							_cellValueVisuals[info] = dv;

							double bottom = pane.RowScrollRegion.GetRelativeOffset(info.EndRowIndex, false) - info.BottomIndent - adjust;
							// Reserves zoomed underline thickness below the text, so the text area
							// ends above the underline.
							if (info.UnderlineInfo != null)
								bottom -= info.UnderlineInfo.Thickness * zoomLevel;

							this.InitializeVisual(dv, info, left, top, right, bottom);
						}

						// When a right-aligned value's area has negative width, left is moved back
						// to right.
						if (info.HorizontalAlignment == HorizontalCellAlignment.Right && right < left)
							left = right;

						this.InitializeVisualOffset(dv, left, top);
					}
				}
				// Spares not reused by any info are removed from the display.
				for (int i = 0, count = visuals.Count; i < count; i++)
					this.RemoveVisual(visuals[i]);
			}
		}

		protected abstract TVisual CreateVisual();
		protected abstract void InitializeVisual(TVisual visual, SpreadsheetCellValueInfo value,
			double left, double top, double right, double bottom);
		protected abstract void InitializeVisualOffset(TVisual visual, double left, double top);
		protected abstract double GetOffsetLeft(TVisual visual);
		protected abstract double GetOffsetTop(TVisual visual);
		protected abstract double GetBottomOfVisual(TVisual visual);
		protected abstract double GetContentLeft(TVisual visual);
		protected abstract double GetContentRight(TVisual visual);
		protected abstract void RemoveAllVisuals();
		protected abstract void RemoveVisual(TVisual visual);
	}
}
