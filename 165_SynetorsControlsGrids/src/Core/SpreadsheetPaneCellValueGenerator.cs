/*
 * Draws each cell's formatted value as a CellValueDrawingVisual inside a VisualContainer owned by
 * the CellValueContainer renderer. The base class's PerformLayout, run from MeasureCore, decides
 * which visuals to create, reuse, position or remove, and calls the overrides here to do it. Each
 * visual records its start cell and the bottom of its drawn text. The base uses that bottom to
 * place accounting underlines, and AddCellLocations uses the start cell to report screen
 * rectangles per cell. The container carries the column region's zoom transform, so visuals are
 * drawn and placed in unzoomed units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	internal class SpreadsheetPaneCellValueGenerator : SpreadsheetPaneCellValueGeneratorBase<SpreadsheetPaneCellValueGenerator.CellValueDrawingVisual>
	{
		internal class CellValueDrawingVisual : DrawingVisual
		{
			/// <summary>
			/// Start cell of the value, set in InitializeVisual and used as the key in
			/// AddCellLocations.
			/// </summary>
			internal int RowIndex;
			internal int ColumnIndex;
			/// <summary>
			/// Bottom of the drawn text, written by the Draw call in InitializeVisual and read back
			/// through GetBottomOfVisual for underline placement.
			/// </summary>
			internal double Bottom;
		}

		protected internal class CellValueContainer : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>.SpreadsheetRenderer
		{
			internal readonly VisualContainer _visualContainer;
			private readonly SpreadsheetPaneCellValueGenerator _owner;

			internal CellValueContainer(SpreadsheetPaneCellValueGenerator owner)
				: base(owner)
			{
				this.SnapsToDevicePixels = false;

				_owner = owner;

				_visualContainer = new VisualContainer();
				// The zoom is applied as a render transform, so arrange and measure divide sizes
				// by the zoom. Example: a renderer 800 wide at zoom 2 arranges the container 400
				// wide, which renders 800 wide.
				_visualContainer.RenderTransform = _owner.Control.ColumnScrollRegion.ZoomTransform;
				this.AddVisualChild(_visualContainer);
			}

			protected override void ArrangeCore(Rect finalRect)
			{
				base.ArrangeCore(finalRect);

				double zoom = _owner.Control.ColumnScrollRegion.ZoomLevel;
				Rect r = new Rect(0, 0, finalRect.Width / zoom, finalRect.Height / zoom);

				_visualContainer.Arrange(r);
			}

			protected override Visual GetVisualChild(int index)
			{
				if (index == 0)
					return _visualContainer;

				return base.GetVisualChild(index);
			}

			protected override Size MeasureCore(Size availableSize)
			{
				SpreadsheetPane pane = _owner.Control;
				// Visuals are rebuilt on every measure pass, so the base's InvalidateLayout calls
				// lead back here.
				_owner.PerformLayout();

				if (pane != null)
				{
					double zoom = pane.ColumnScrollRegion.ZoomLevel;
					_visualContainer.Measure(new Size(availableSize.Width / zoom, availableSize.Height / zoom));
				}

				return new Size();
			}

			protected override int VisualChildrenCount
			{
				get
				{
					return 1;
				}
			}

			internal void AddCellLocations(Dictionary<SpreadsheetCell, Rect> locations, UIElement relativeAncestor)
			{
				GeneralTransform gt = null;
				// TransformToAncestor throws when relativeAncestor is not an ancestor of the
				// container; in that case no locations are added.
				try { gt = _visualContainer.TransformToAncestor(relativeAncestor); }
				catch { }

				if (gt != null)
				{
					foreach (Visual visual in _visualContainer.Visuals)
					{
						CellValueDrawingVisual dv = visual as CellValueDrawingVisual;

						if (dv != null)
						{
							// DescendantBounds is in the visual's own space, so the visual's
							// offset is added before transforming. Visuals emptied by
							// InitializeVisual have empty bounds and are skipped. A later visual
							// for the same cell overwrites an earlier entry.
							Rect r = dv.DescendantBounds;

							if (!r.IsEmpty)
							{
								r.Offset(dv.Offset);
								r = gt.TransformBounds(r);

								locations[new SpreadsheetCell(dv.RowIndex, dv.ColumnIndex)] = r;
							}
						}
					}
				}
			}
		}

		public SpreadsheetPaneCellValueGenerator(SpreadsheetPane pane, ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
		}

		protected override RenderLayerContentGenerator<SpreadsheetPane, ISpreadsheetGraphics>.Renderer CreateRenderer()
		{
			return new CellValueContainer(this);
		}

		protected override CellValueDrawingVisual CreateVisual()
		{
			CellValueDrawingVisual dv = new CellValueDrawingVisual();
			((CellValueContainer)this.CurrentRenderer)._visualContainer.Visuals.Add(dv);
			return dv;
		}

		protected override double GetBottomOfVisual(CellValueDrawingVisual visual)
		{
			return visual.Bottom;
		}

		protected override double GetContentLeft(CellValueDrawingVisual visual)
		{
			return visual.ContentBounds.Left;
		}

		protected override double GetContentRight(CellValueDrawingVisual visual)
		{
			return visual.ContentBounds.Right;
		}

		protected override double GetOffsetLeft(CellValueDrawingVisual visual)
		{
			return visual.Offset.X;
		}

		protected override double GetOffsetTop(CellValueDrawingVisual visual)
		{
			return visual.Offset.Y;
		}

		protected override void InitializeVisual(CellValueDrawingVisual dv, SpreadsheetCellValueInfo value, double left, double top, double right, double bottom)
		{
			dv.RowIndex = value.StartRowIndex;
			dv.ColumnIndex = value.StartColumnIndex;

			WpfSpreadsheetText t = value.FormattedText == null ? null : (WpfSpreadsheetText)value.FormattedText;
			IGFormattedText f = t == null ? null : t.Text;
			// Nothing drawable: a recycled visual that already has a drawing is emptied by opening
			// and closing it, so stale text does not show. Bottom keeps its old value.
			if (f == null || f.Height <= 0 || f.WidthIncludingTrailingWhitespace <= 0)
			{
				if (dv.Drawing != null)
					dv.RenderOpen().Close();

				return;
			}

			SpreadsheetPane pane = this.Control;

			using (DrawingContext dc = dv.RenderOpen())
			{
				// Example: clipStart 100, clipMid 150, clipEnd 300, indents 2 and 3 at 96 dpi.
				// Then X is -50 and the width is 300 - 100 - (5 + 1) = 194.
				if ((value.ClipRows) ||
					(value.ClipStartColumnIndex != null || value.ClipEndColumnIndex != null))
				{
					double clipStart = pane.ColumnScrollRegion.GetRelativeOffset(
						value.ClipStartColumnIndex ?? value.ValueStartColumnIndex, true);
					double clipMid = pane.ColumnScrollRegion.GetRelativeOffset(value.StartColumnIndex, true);
					double clipEnd = pane.ColumnScrollRegion.GetRelativeOffset(
						value.ClipEndColumnIndex ?? value.ValueEndColumnIndex, false);

					Rect clip = new Rect();

					// Clipping is relative to the start of the value.
					clip.X = clipStart - clipMid;

					clip.Height = Math.Max(bottom - top, 0);
					clip.Width = Math.Max(clipEnd - clipStart -
						(value.LeftIndent + value.RightIndent + (pane.ColumnScrollRegion.DpiX / 96)), 0);

					dc.PushClip(new RectangleGeometry(clip));
				}

				double valueWidth = Math.Max(right - left, 0);
				double valueHeight = Math.Max(bottom - top, 0);

				double zoomX = 1;
				double zoomY = 1;

				// Shrink-to-fit only ever shrinks and scales both axes by the same factor.
				// Example: an area of 50x20 with text 100x15 gives factors 0.5 and 1.33, so both
				// zooms become 0.5.
				if (value.ShrinkToFit)
				{
					double xFactor = valueWidth / f.WidthIncludingTrailingWhitespace;
					double yFactor = valueHeight / f.Height;

					if (xFactor < 1 || yFactor < 1)
						zoomX = zoomY = Math.Min(xFactor, yFactor);
				}

				// An empty color gives a null brush to Draw.
				Brush foreground = Utilities.ColorIsEmpty(value.Foreground) ? null : SpreadsheetUtilities.CreateBrush(value.Foreground);
				// Text is laid out in the value's own rect starting at 0,0; the visual offset set
				// later places it in the pane.
				f.Draw(dc, foreground, new Rect(0, 0, valueWidth, valueHeight), SpreadsheetUtilities.ToIGVerticalTextAlignment(value.VerticalAlignment),
					zoomX, zoomY, out dv.Bottom);
			}
		}

		protected override void InitializeVisualOffset(CellValueDrawingVisual visual, double left, double top)
		{
			// Offset is in unzoomed units; the container's zoom transform scales it.
			visual.Offset = new Vector(left, top);
		}

		protected override void RemoveAllVisuals()
		{
			((CellValueContainer)this.CurrentRenderer)._visualContainer.Visuals.Clear();
		}

		protected override void RemoveVisual(CellValueDrawingVisual visual)
		{
			((CellValueContainer)this.CurrentRenderer)._visualContainer.Visuals.Remove(visual);
		}
	}
}
