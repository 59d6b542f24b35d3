using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Collections.Specialized;
using System.Windows.Automation.Peers;
using System.Linq;
namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Layer generator that draws each visible cell value into its own drawing visual, plus single
	/// or double underlines rendered directly by the container.
	/// </summary>
	internal class SpreadsheetPaneCellValueGenerator : Synetors.Controls.Primitives.LayerContentGenerator<SpreadsheetPane>
	{
		#region Member Variables

		private Synetors.IPropertyChangeListener _listener;
		private CellValueContainer _visualContainer;
		private RectangleGeometry _clipGeometry;

		#endregion //Member Variables

		#region Constructor
		public SpreadsheetPaneCellValueGenerator(SpreadsheetPane pane, Synetors.Controls.Primitives.ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
			// The listener is registered on the pane so scroll offset, cell value collection and
			// HideActiveCellContent changes reach OnSubObjectPropertyChanged.
			_listener = new Synetors.PropertyChangeListener<SpreadsheetPaneCellValueGenerator>(this, OnSubObjectPropertyChanged, false);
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

			// The container is created in MeasureOverride, so this relies on measure having run
			// before arrange.
			_visualContainer.Arrange(r);
			// The clip tracks the arranged rect so drawings offset outside the layer are cut off
			// at its edge.
			_clipGeometry.Rect = r;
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
			if (_visualContainer == null)
			{
				_visualContainer = new CellValueContainer(this);
				this.Panel.Children.Add(_visualContainer);
				_visualContainer.Clip = _clipGeometry = new RectangleGeometry();
			}
			_visualContainer.Measure(availableSize);
			// The layer reports no desired size; it simply fills whatever the panel arranges.
			return new Size();
		}
			#endregion //MeasureOverride

			#region OnUnloaded
		/// <summary>
		/// Invoked when the layer has been unloaded from the pane.
		/// </summary>
		protected override void OnUnloaded()
		{
			if (_visualContainer != null)
				this.Panel.Children.Remove(_visualContainer);

			// The listener is removed only when the pane is still available; the container is
			// detached either way.
			if (this.Control != null)
				SpreadsheetUtilities.RemoveListener(this.Control, _listener);
		} 
			#endregion //OnUnloaded

		#region OnSubObjectPropertyChanged
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			// check properties that affect the arrangement
			bool rearrange = false;
			
			if (sender is SpreadsheetScrollInfo)
			{
				// A null or empty property name is treated as a change to everything, including
				// the offset.
				if (string.IsNullOrEmpty(property) || property == "Offset")
				{
					rearrange = true;

					// no need to check the other properties
				}
			}

			// Only collection change notifications of the value list count; other property changes
			// on that list are ignored.
			if (!rearrange && sender is IEnumerable<SpreadsheetCellValueInfo> && extraInfo is NotifyCollectionChangedEventArgs)
			{
				rearrange = true;
			}
			else if (!rearrange && sender is SpreadsheetPane && property == "HideActiveCellContent")
			{
				rearrange = true;
			}

			if (rearrange)
			{
				// Both the layer and its container are invalidated because the container's
				// MeasureOverride is what rebuilds and repositions the drawings.
				this.InvalidateArrange();
				if (_visualContainer != null)
				{
					_visualContainer.InvalidateMeasure();
					_visualContainer.InvalidateArrange();
					_visualContainer.InvalidateVisual();
				}

				if (this.Panel != null)
					this.Panel.InvalidateVisual();
			}
		}
		/// <summary>
		/// Static form used as the listener callback so the listener holds the generator by the
		/// typed callback rather than a closure.
		/// </summary>
		private static void OnSubObjectPropertyChanged(SpreadsheetPaneCellValueGenerator panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		} 
		#endregion //OnSubObjectPropertyChanged

		#endregion //Base Class Overrides

		#region CellValueDrawingVisual
		/// <summary>
		/// Remembers the cell a drawing belongs to and the text bottom reported by the last draw,
		/// which OnRender uses to place underlines.
		/// </summary>
		internal class CellValueDrawingVisual : DrawingVisual
		{
			internal int RowIndex;
			internal int ColumnIndex;
			internal double Bottom;
		}
		#endregion //CellValueDrawingVisual

		#region CellValueContainer
		/// <summary>
		/// Hosts one drawing visual per cell value inside a zoom-transformed visual container and
		/// draws underlines itself in OnRender.
		/// </summary>
		internal class CellValueContainer : FrameworkElement
		{
			#region Member Variables

			internal readonly Synetors.Controls.Primitives.VisualContainer _visualContainer;
			private readonly SpreadsheetPaneCellValueGenerator _owner;
			private Dictionary<SpreadsheetCellValueInfo, CellValueDrawingVisual> _cellValueVisuals;
			internal readonly Synetors.Controls.Primitives.ElementPixelConverter PixelConverter;

			#endregion //Member Variables

			#region Constructor
			internal CellValueContainer(SpreadsheetPaneCellValueGenerator owner)
			{
				// disable snapping of the elements themselves - we will use our pixel converter to
				// snap the points we draw in order to draw the lines 
				//
				this.SnapsToDevicePixels = false;

				_owner = owner;
				_cellValueVisuals = new Dictionary<SpreadsheetCellValueInfo, CellValueDrawingVisual>();
				this.PixelConverter = new Synetors.Controls.Primitives.ElementPixelConverter(this, this.InvalidateVisual);

				_visualContainer = new Synetors.Controls.Primitives.VisualContainer();
				// The whole child container shares the column region's zoom transform, so drawings
				// are laid out in unzoomed units.
				_visualContainer.RenderTransform = _owner.Control.ColumnScrollRegion.ZoomTransform;

				this.AddVisualChild(_visualContainer); 
			}
			#endregion //Constructor

			#region Base class overrides

				#region ArrangeOverride
			protected override Size ArrangeOverride(Size finalSize)
			{
				Rect r = new Rect(0, 0, finalSize.Width, finalSize.Height);

				double zoomLevel = _owner.Control.ColumnScrollRegion.ZoomLevel;


				// Arranged at the unzoomed size so that after the zoom transform it covers the
				// full area; at zoom 2, a 400 wide area arranges the child at 200.
				Rect visualContainerRect = new Rect(r.X, r.Y, r.Width / zoomLevel, r.Height / zoomLevel);

				_visualContainer.Arrange(visualContainerRect);
				
				return r.Size; 
			}
				#endregion //ArrangeOverride

				#region GetVisualChild
			/// <summary>
			/// Returns the child element at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index of the child element in the collection.</param>
			/// <returns>The child element.</returns>
			protected override Visual GetVisualChild(int index)
			{
				if (index == 0)
					return _visualContainer;

				return base.GetVisualChild(index);
			} 
				#endregion //GetVisualChild

				#region MeasureOverride
			protected override Size MeasureOverride(Size availableSize)
			{
				var visuals = _visualContainer.Visuals;

				var pane = _owner.Control;

				// bump the version if we're regenerating the content.
				//
				if (pane != null)
				{
					// Bumped on every measure, even when there are no values, so consumers can
					// tell the text layout was regenerated.
					pane.CellTextArrangeVersion++;
				}

				if (pane == null || pane.CellValuesInternal.Count == 0)
				{
					visuals.Clear();
					_cellValueVisuals.Clear();
				}
				else
				{
					SpreadsheetCell? activeCellOverride = null;

					if (pane.HideActiveCellContent)
						activeCellOverride = pane.RowScrollRegion.ActiveSelection.ActiveCell;

					// Visuals whose info still appears are carried over untouched; whatever is
					// left in oldVisuals becomes a pool for recycling.
					var oldVisuals = new Dictionary<SpreadsheetCellValueInfo, CellValueDrawingVisual>(_cellValueVisuals);
					_cellValueVisuals.Clear();

					#region Check Old Visuals

					if (oldVisuals.Count > 0)
					{
						foreach (var info in pane.CellValuesInternal)
						{
							// The active cell's value is skipped when its content is hidden, so
							// its visual is not kept and gets recycled.
							if (activeCellOverride != null)
							{
								if (info.ColumnIndexForValue == activeCellOverride.Value.Column &&
									info.StartRowIndex == activeCellOverride.Value.Row)
								{
									continue;
								}
							}

							if (info.Value == null)
								continue;

							CellValueDrawingVisual dv;

							if (oldVisuals.TryGetValue(info, out dv))
							{
								_cellValueVisuals.Add(info, dv);
								oldVisuals.Remove(info);
							}
						}
					}

					#endregion //Check Old Visuals

					#region Update Visuals
						#region Prep
					// Recycled visuals are taken from the end of this list so RemoveAt never
					// shifts earlier items.
					var oldVisualList = oldVisuals.Values.ToList();
					oldVisuals.Clear();

					// The value info are sorted in row/column ascending order so iterate backwards to prevent
					// moves and changing of indexes that would occur when removing/re-adding/inserting the drawings
					//
					int oldVisualsIndex = oldVisualList.Count - 1;
					// Width of one device pixel in logical units; at 120 DPI this is 0.8.
					double dpiX = 96 / pane.RowScrollRegion.DpiX;

					double zoomLevel = pane.ColumnScrollRegion.ZoomLevel;
#endregion //Prep

					foreach (var info in pane.CellValuesInternal)
					{
						if (activeCellOverride != null)
						{
							if (info.ColumnIndexForValue == activeCellOverride.Value.Column &&
								info.StartRowIndex == activeCellOverride.Value.Row)
							{
								continue;
							}
						}

						if (info.Value == null)
							continue;

						// an empty string should be treated as no value.
						//
						string str = info.Value as string;
						if (str != null && str.Length == 0)
							continue;

						double left = pane.ColumnScrollRegion.GetRelativeOffset(info.StartColumnIndex, true) + info.LeftIndent;
						double top = pane.RowScrollRegion.GetRelativeOffset(info.StartRowIndex, true) + info.TopIndent;
						// One device pixel is taken off the right and bottom so the text does not
						// sit on the cell's gridline.
						double right = pane.ColumnScrollRegion.GetRelativeOffset(info.EndColumnIndex, false) - info.RightIndent - dpiX;

						CellValueDrawingVisual valueVisual;

						// Only new or recycled visuals are redrawn; kept visuals only get their
						// offset updated below.
						if (!_cellValueVisuals.TryGetValue(info, out valueVisual))
						{
							if (oldVisualsIndex >= 0)
							{
								valueVisual = oldVisualList[oldVisualsIndex];
								oldVisualList.RemoveAt(oldVisualsIndex--);
							}
							else
							{
								valueVisual = new CellValueDrawingVisual();

								visuals.Add(valueVisual);
							}

							_cellValueVisuals[info] = valueVisual;

							double bottom = pane.RowScrollRegion.GetRelativeOffset(info.EndRowIndex, false) - info.BottomIndent - dpiX;

							// Room for the underline is reserved below the text by raising the
							// text area's bottom.
							if (info.UnderlineInfo != null)
								bottom -= info.UnderlineInfo.Thickness * zoomLevel;

							valueVisual.RowIndex = info.StartRowIndex;
							valueVisual.ColumnIndex = info.StartColumnIndex;

							InitializeVisual(valueVisual, info, left, top, right, bottom);
						}

						// Right aligned text wider than its cell is anchored at the right edge so
						// it overflows leftward.
						if (info.HorizontalAlignment == Synetors.Documents.Excel.HorizontalCellAlignment.Right && right < left)
							left = right;

						valueVisual.Offset = new Vector(left, top);
					}

					// Pooled visuals that were never reused are removed from the visual tree.
					for (int i = 0, count = oldVisualList.Count; i < count; i++)
						visuals.Remove(oldVisualList[i]);
					#endregion //Update Visuals

					// We need to apply zoomLevel to the size being measured since the rendering will use it when it uses the 
					// zoomtransform which is initialized in the constructor.
					//
					_visualContainer.Measure(new Size(availableSize.Width / zoomLevel, availableSize.Height / zoomLevel));
				}

				return new Size();
			}
				#endregion //MeasureOverride

				#region OnRender
			// The UnderlineInfo is provided with the value so we will now render them together.
			//
			protected override void OnRender(DrawingContext dc)
			{
				var pane = _owner.Control;

				if (pane != null)
				{
					// get the pixel converter helper
					var pc = this.PixelConverter;

					// if the layout info is dirty or the window has been moved then recalculate
					// so the converters are synced
					if (!pc.IsInitialized)
						pc.Verify();

					// The window's sub-pixel offset is undone on x and y so snapped coordinates
					// land on whole device pixels.
					var pixelOffset = pc.LastWindowOffset;

					// inverse to undo the offset
					double inverse_dx = -pixelOffset.X;

					SpreadsheetColumnScrollRegion cr = pane.ColumnScrollRegion;
					SpreadsheetRowScrollRegion rr = pane.RowScrollRegion;
					double zoomLevel = cr.ZoomLevel;
					double factor = pc.LogicalToDevicePixelFactor;

					SpreadsheetCellValueInfo key;

					// reuse the pen while its thickness and brush are unchanged
					//
					Pen pen = null;

					// Iterate the key/value pairs since we'll need the visual which has the effective
					// content bounds for clipping.
					//
					foreach (var pair in _cellValueVisuals)
					{
						key = pair.Key;
						var underlineInfo = key.UnderlineInfo;

						if (underlineInfo == null)
							continue;

						int underlineType = underlineInfo.IsSingle ? 1 : 2;

						bool clipToTextArea = underlineInfo.ClipToTextArea;

						var dv = pair.Value;
						var bounds = dv.ContentBounds;
						var offset = dv.Offset;

						// One device pixel is stepped in from the cell's left and bottom edges so
						// the underline stays inside the gridlines.
						double left = cr.GetRelativeOffset(key.StartColumnIndex, true) * zoomLevel + factor;
						double bottom = rr.GetRelativeOffset(key.EndRowIndex, false) * zoomLevel - factor;

						// if we're clipping to the cells viewable area then apply that here
						if (clipToTextArea)
						{
							left = Math.Max(left, (bounds.Left + offset.X) * zoomLevel);
						}

						// now we need to apply the pixel converter snapping - this will get it to a multiple of the pixel factor
						left = pc.SnapUp(left) - inverse_dx;

						// Fill alignment repeats text within the start column only, so its
						// underline ends there too.
						short endColumn = key.HorizontalAlignment == Synetors.Documents.Excel.HorizontalCellAlignment.Fill ? key.StartColumnIndex : key.EndColumnIndex;

						double right = cr.GetRelativeOffset(endColumn, false) * zoomLevel - factor;

						if (clipToTextArea)
						{
							right = Math.Min(right, (bounds.Right + offset.X) * zoomLevel);
						}

						right = pc.SnapUp(right) - inverse_dx;

						// scale the thickness for the zoom level
						double thickness = underlineInfo.Thickness * zoomLevel;

						// Underline thickness is a third of the font's underline thickness, then
						// rounded to a multiple of the device pixel; with factor 1 and thickness
						// 1.4, the 0.4 remainder is dropped to give 1.
						thickness /= 3;

						double fudgeLeft = thickness % factor;

						if (fudgeLeft != 0)
							thickness += fudgeLeft < thickness / 2 ? -fudgeLeft : factor - fudgeLeft;

						// if the thickness goes below one device pixel we will pretend it is one.
						if (thickness < factor)
							thickness = factor;

						// only draw the underline when the width exceeds twice its thickness
						if (right - left > thickness * 2)
						{
							// A frozen pen is reused across consecutive underlines with the same
							// thickness and brush.
							if (pen == null || pen.Thickness != thickness || pen.Brush != key.ForegroundBrush)
							{
								pen = new Pen(key.ForegroundBrush, thickness);
								pen.Freeze();
							}

							double overlap = thickness / 2;

							if (underlineType == 1)
							{
								// A single underline sits one thickness below the text bottom and
								// is drawn only if it stays above the cell's bottom.
								double top = pc.SnapUp((dv.Bottom + offset.Y) * zoomLevel + thickness);
								top -= overlap - pixelOffset.Y;

								if (top <= bottom)
								{
									dc.DrawLine(pen, new Point(left + thickness, top), new Point(right - thickness, top));
								}
							}
							else
							{
								double fudge = pc.SnapUp((dv.Bottom + offset.Y) * zoomLevel);
								fudge -= overlap - pixelOffset.Y;

								if (fudge <= bottom)
								{
									dc.DrawLine(pen, new Point(left + thickness, fudge), new Point(right - thickness, fudge));
								}

								// The second line of a double underline is two thicknesses below
								// the first, leaving one thickness of gap.
								fudge += thickness * 2;

								if (fudge <= bottom)
								{
									dc.DrawLine(pen, new Point(left + thickness, fudge), new Point(right - thickness, fudge));
								}
							}
						}
					}
				}

				base.OnRender(dc);
			} 
				#endregion //OnRender

				#region VisualChildrenCount
			protected override int VisualChildrenCount
			{
				get { return 1; }
			} 
				#endregion //VisualChildrenCount

			#endregion //Base class overrides

			#region AddCellLocations
			internal void AddCellLocations(Dictionary<SpreadsheetCell, Rect> locations, UIElement relativeAncestor)
			{
				GeneralTransform antecedentTransform = null;

				try
				{
					// TransformToAncestor throws when the element is not a descendant of the given
					// ancestor; that case adds no locations.
					antecedentTransform = _visualContainer.TransformToAncestor(relativeAncestor);
				}
				catch
				{
				}

				if (antecedentTransform != null)
				{
					foreach (Visual v in _visualContainer.Visuals)
					{
						var dv = v as CellValueDrawingVisual;

						if (dv != null)
						{
							var bounds = dv.DescendantBounds;

							if (!bounds.IsEmpty)
							{
								bounds.Offset(dv.Offset);
								bounds = antecedentTransform.TransformBounds(bounds);

								// Keyed by the start cell, so a later visual for the same cell
								// overwrites an earlier one.
								locations[new SpreadsheetCell(dv.RowIndex, dv.ColumnIndex)] = bounds;
							}
						}
					}
				}
			}
			#endregion //AddCellLocations

			#region InitializeVisual
			private void InitializeVisual(CellValueDrawingVisual dv, SpreadsheetCellValueInfo value, double left, double top, double right, double bottom)
			{
				// pull the formatted text from the value
				SpreadsheetText st  = value.FormattedText;
				// A visual being reused must be emptied when there is no text, or its previous
				// cell's text would still show.
				IGFormattedText format = st != null ? st.Text : null;

				// if we have no text then we don't actually need to bother getting
				// it ready for render
				//
				// If either the width or height is 0 no content will be drawn.
				//
				if (format == null || format.Height <= 0 || format.WidthIncludingTrailingWhitespace <= 0)
				{
					// We can't just return because we may be about to use this visual again so we
					// need to clear it out.
					if (dv.Drawing != null)
						dv.RenderOpen().Close();

					return;
				}

				SpreadsheetPane pane = _owner.Control;

				using (var dc = dv.RenderOpen())
				{
					if (value.ClipRows || value.ClipStartColumnIndex != null || value.ClipEndColumnIndex != null)
					{
						double clipLeft = pane.ColumnScrollRegion.GetRelativeOffset(value.ClipStartColumnIndex ?? value.ValueStartColumnIndex, true);
						double realLeft = pane.ColumnScrollRegion.GetRelativeOffset(value.StartColumnIndex, true);
						double clipRight = pane.ColumnScrollRegion.GetRelativeOffset(value.ClipEndColumnIndex ?? value.ValueEndColumnIndex, false);
						double realRight = pane.ColumnScrollRegion.GetRelativeOffset(value.EndColumnIndex, false);

						var clipRect = new Rect();
						clipRect.X = clipLeft - realLeft;
						clipRect.Height = Math.Max(bottom - top, 0);
						// The clip width also excludes both indents and one device pixel, matching
						// the text area's reduced width.
						clipRect.Width = Math.Max(clipRight - clipLeft - (value.LeftIndent + value.RightIndent + pane.ColumnScrollRegion.DpiX / 96), 0);

						dc.PushClip(new RectangleGeometry(clipRect));
					}

					double width = Math.Max(right - left, 0);
					double height = Math.Max(bottom - top, 0);

					double scaleX = 1;
					double scaleY = 1;

					// for the shrink-to-fit we're going to do a full scale of the drawing
					if (value.ShrinkToFit)
					{
						var scaledWidth = width / format.WidthIncludingTrailingWhitespace;
						var scaledHeight = height / format.Height;

						// Shrink-to-fit only scales down, uniformly, by the tighter of the two
						// ratios; 50 wide text in a 40 wide cell gets 0.8.
						if (scaledWidth < 1 || scaledHeight < 1)
							scaleY = scaleX = Math.Min(scaledWidth, scaledHeight);
					}

					format.Draw(dc, value.ForegroundBrush, new Rect(0, 0, width, height),
						SpreadsheetUtilities.ToIGVerticalTextAlignment(value.VerticalAlignment),
						scaleX, scaleY,
						out dv.Bottom);

				}
			}
			#endregion //InitializeVisual
		}  
		#endregion //CellValueContainer
	}
}
