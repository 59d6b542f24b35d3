using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls.Charts.Util;
using Synetors;
using Synetors.Controls;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// A visual layer capable of displaying data tooltip markers.
    /// </summary>
    public partial class DataToolTipLayer : AnnotationLayer
    {
        #region Methods

        #region Private

        private DataTooltipGroupedPositionY[] GetFallbackChainY(DataTooltipGroupedPositionY positionModeY)
        {
			// The default chain holds only the requested mode. Within, WithinCenter, None and any
			// value not listed here fall back to nothing else.
			DataTooltipGroupedPositionY[] chain = new DataTooltipGroupedPositionY[] { positionModeY };
			switch (positionModeY)
			{
				case DataTooltipGroupedPositionY.Top:
					// For the listed modes the chain never contains the requested mode itself,
					// only alternatives in order of preference. The opposite side comes first,
					// then the centre, then the within modes.
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.Bottom, DataTooltipGroupedPositionY.Middle, DataTooltipGroupedPositionY.Within, DataTooltipGroupedPositionY.WithinCenter }; 
					break;
				case DataTooltipGroupedPositionY.Bottom:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.Top, DataTooltipGroupedPositionY.Middle, DataTooltipGroupedPositionY.WithinCenter, DataTooltipGroupedPositionY.Within }; 
					break;
				case DataTooltipGroupedPositionY.Middle:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.Top, DataTooltipGroupedPositionY.Bottom }; 
					break;
				case DataTooltipGroupedPositionY.WithinTopOutside:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.WithinBottomOutside, DataTooltipGroupedPositionY.WithinBottomInside, DataTooltipGroupedPositionY.Middle, DataTooltipGroupedPositionY.Within, DataTooltipGroupedPositionY.WithinCenter }; 
					break;
				case DataTooltipGroupedPositionY.WithinTopInside:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.WithinBottomInside, DataTooltipGroupedPositionY.WithinBottomOutside, DataTooltipGroupedPositionY.Middle, DataTooltipGroupedPositionY.Within, DataTooltipGroupedPositionY.WithinCenter }; 
					break;
				case DataTooltipGroupedPositionY.WithinTopCenter:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.WithinBottomCenter, DataTooltipGroupedPositionY.WithinBottomOutside, DataTooltipGroupedPositionY.WithinTopOutside, DataTooltipGroupedPositionY.Middle }; 
					break;
				case DataTooltipGroupedPositionY.WithinBottomInside:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.WithinTopInside, DataTooltipGroupedPositionY.WithinTopOutside, DataTooltipGroupedPositionY.Bottom, DataTooltipGroupedPositionY.WithinCenter, DataTooltipGroupedPositionY.Within }; 
					break;
				case DataTooltipGroupedPositionY.WithinBottomOutside:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.WithinTopOutside, DataTooltipGroupedPositionY.WithinTopInside, DataTooltipGroupedPositionY.Middle, DataTooltipGroupedPositionY.WithinCenter, DataTooltipGroupedPositionY.Within }; 
					break;
				case DataTooltipGroupedPositionY.WithinBottomCenter:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.WithinTopCenter, DataTooltipGroupedPositionY.WithinTopOutside, DataTooltipGroupedPositionY.WithinBottomOutside, DataTooltipGroupedPositionY.Middle }; 
					break;
				// The pin modes try the other pin modes before any of the cursor-relative ones.
				case DataTooltipGroupedPositionY.PinTop:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.PinBottom, DataTooltipGroupedPositionY.PinMiddle, DataTooltipGroupedPositionY.Bottom, DataTooltipGroupedPositionY.Top, DataTooltipGroupedPositionY.Middle, DataTooltipGroupedPositionY.Within, DataTooltipGroupedPositionY.WithinCenter }; 
					break;
				case DataTooltipGroupedPositionY.PinBottom:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.PinTop, DataTooltipGroupedPositionY.PinMiddle, DataTooltipGroupedPositionY.Top, DataTooltipGroupedPositionY.Bottom, DataTooltipGroupedPositionY.Middle, DataTooltipGroupedPositionY.WithinCenter, DataTooltipGroupedPositionY.Within }; 
					break;
				case DataTooltipGroupedPositionY.PinMiddle:
					chain = new DataTooltipGroupedPositionY[] { DataTooltipGroupedPositionY.PinTop, DataTooltipGroupedPositionY.PinBottom }; 
					break;
				case DataTooltipGroupedPositionY.Within:
					break;
				case DataTooltipGroupedPositionY.WithinCenter:
					break;
				case DataTooltipGroupedPositionY.None:
					break;
			}
			return chain;
		}

		private DataTooltipGroupedPositionX[] GetFallbackChainX(DataTooltipGroupedPositionX positionModeX)
		{
			// The default chain holds only the requested mode. Within, WithinCenter, None and any
			// value not listed here fall back to nothing else.
			DataTooltipGroupedPositionX[] chain = new DataTooltipGroupedPositionX[] { positionModeX };
			switch (positionModeX)
			{
				case DataTooltipGroupedPositionX.Left:
					// For the listed modes the chain holds only alternatives: the opposite side
					// first, then the centre, then the within modes.
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.Right, DataTooltipGroupedPositionX.Center, DataTooltipGroupedPositionX.Within, DataTooltipGroupedPositionX.WithinCenter }; 
					break;
				case DataTooltipGroupedPositionX.Right:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.Left, DataTooltipGroupedPositionX.Center, DataTooltipGroupedPositionX.WithinCenter, DataTooltipGroupedPositionX.Within }; 
					break;
				case DataTooltipGroupedPositionX.Center:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.Left, DataTooltipGroupedPositionX.Right }; 
					break;
				case DataTooltipGroupedPositionX.WithinLeftOutside:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.WithinRightOutside, DataTooltipGroupedPositionX.WithinRightInside, DataTooltipGroupedPositionX.Center, DataTooltipGroupedPositionX.Within, DataTooltipGroupedPositionX.WithinCenter }; 
					break;
				case DataTooltipGroupedPositionX.WithinLeftInside:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.WithinRightInside, DataTooltipGroupedPositionX.WithinRightOutside, DataTooltipGroupedPositionX.Left, DataTooltipGroupedPositionX.WithinCenter, DataTooltipGroupedPositionX.Within }; 
					break;
				case DataTooltipGroupedPositionX.WithinLeftCenter:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.WithinRightCenter, DataTooltipGroupedPositionX.WithinRightOutside, DataTooltipGroupedPositionX.WithinLeftOutside, DataTooltipGroupedPositionX.Center }; 
					break;
				case DataTooltipGroupedPositionX.WithinRightInside:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.WithinLeftInside, DataTooltipGroupedPositionX.WithinLeftOutside, DataTooltipGroupedPositionX.Right, DataTooltipGroupedPositionX.WithinCenter, DataTooltipGroupedPositionX.Within }; 
					break;
				case DataTooltipGroupedPositionX.WithinRightOutside:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.WithinLeftOutside, DataTooltipGroupedPositionX.WithinLeftInside, DataTooltipGroupedPositionX.Center, DataTooltipGroupedPositionX.Within, DataTooltipGroupedPositionX.WithinCenter }; 
					break;
				case DataTooltipGroupedPositionX.WithinRightCenter:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.WithinLeftCenter, DataTooltipGroupedPositionX.WithinLeftOutside, DataTooltipGroupedPositionX.WithinRightOutside, DataTooltipGroupedPositionX.Center }; 
					break;
				// The pin modes try the other pin modes before any of the cursor-relative ones.
				case DataTooltipGroupedPositionX.PinLeft:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.PinRight, DataTooltipGroupedPositionX.PinCenter, DataTooltipGroupedPositionX.Right, DataTooltipGroupedPositionX.Left, DataTooltipGroupedPositionX.Center, DataTooltipGroupedPositionX.Within, DataTooltipGroupedPositionX.WithinCenter }; 
					break;
				case DataTooltipGroupedPositionX.PinRight:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.PinLeft, DataTooltipGroupedPositionX.PinCenter, DataTooltipGroupedPositionX.Left, DataTooltipGroupedPositionX.Right, DataTooltipGroupedPositionX.Center, DataTooltipGroupedPositionX.WithinCenter, DataTooltipGroupedPositionX.Within }; 
					break;
				case DataTooltipGroupedPositionX.PinCenter:
					chain = new DataTooltipGroupedPositionX[] { DataTooltipGroupedPositionX.PinLeft, DataTooltipGroupedPositionX.PinRight }; 
					break;
				case DataTooltipGroupedPositionX.Within:
					break;
				case DataTooltipGroupedPositionX.WithinCenter:
					break;
				case DataTooltipGroupedPositionX.None:
					break;
			}
			return chain;
		}

		/// <summary>
		/// A position is valid only if it crosses neither the left nor the right bound.
		/// </summary>
		private bool IsXPositionValid(Rect bounds, double offsetX, double posX, Size tooltipSize)
		{
			return !IsOutOfLeftBound(bounds, offsetX, posX) && !IsOutOfRightBound(bounds, offsetX, posX, tooltipSize);
		}

		/// <summary>
		/// A position is valid only if it crosses neither the top nor the bottom bound.
		/// </summary>
		private bool IsYPositionValid(Rect bounds, double offsetY, double posY, Size tooltipSize)
		{
			return !IsOutOfTopBound(bounds, offsetY, posY) && !IsOutOfBottomBound(bounds, offsetY, posY, tooltipSize);
		}

        private void AntiCollide(DataToolTipLayerFrame f)
        {
            List<DataTooltipCollisionInfo> items = new List<DataTooltipCollisionInfo>();
            for (int i = 0; i < f.ActualTooltipXCoords.Count; i++)
            {
                DataTooltipCollisionInfo item = new DataTooltipCollisionInfo();
                item.Index = i;
                item.Position = new Point(f.ActualTooltipXCoords[i], f.ActualTooltipYCoords[i]);
                item.Width = f.TooltipWidths[i];
                item.Height = f.TooltipHeights[i];
                // The anchor Y of the data point, used only as the secondary sort key.
                item.Order = f.TooltipYCoords[i];
                // Boxes with a NaN coordinate are left out of collision handling. Their
                // coordinates are never written back, and RenderFrame hides them.
                if (!double.IsNaN(item.Position.X) && !double.IsNaN(item.Position.Y))
                {
                    items.Add(item);
                }
            }
            // The sort is by current box top, with ties broken by the anchor Y. Only adjacent
            // entries in this order are compared afterwards, so the passes below depend on it.
            // List.Sort is not stable, so items equal on both keys can come out in either order.
            items.Sort(delegate(DataTooltipCollisionInfo i1, DataTooltipCollisionInfo i2)
            {
                if (i1.Position.Y < i2.Position.Y)
                    return -1;
                else if (i1.Position.Y > i2.Position.Y)
                    return 1;
                if (i1.Order < i2.Order)
                    return -1;
                else if (i1.Order > i2.Order)
                    return 1;
                return 0;
            });

            // quickly check if any collisions exist - if none, we do not have to do any more work.
            if (!CollisionsExist(items))
            {
                return;
            }

            // The forward pass pushes each box below its predecessor with a 1 pixel gap. Example:
            // a predecessor at Y 100 with height 40 moves the next box to Y 141. Writes through
            // info2 change the list entry itself, because the item is a reference type; assigning
            // Position through the list indexer further down would not compile otherwise.
            for (int i = 0; i < items.Count - 1; i++)
            {
                DataTooltipCollisionInfo info = items[i];
                DataTooltipCollisionInfo info2 = items[i + 1];
                Rect r1 = new Rect(info.Position.X, info.Position.Y, info.Width, info.Height);
                Rect r2 = new Rect(info2.Position.X, info2.Position.Y, info2.Width, info2.Height);
                if (r1.IntersectsWith(r2) || (r1.Top > r2.Bottom))
                {
                    info2.Position = new Point(info2.Position.X, r1.Bottom + 1);
                }
            }

            // check for bounds; if the bottom most item is hanging off the bottom, then we need to shift them all back up
            DataTooltipCollisionInfo lastItem = items[items.Count - 1];
            if (lastItem.Position.Y + lastItem.Height > this.View.Viewport.Bottom)
            {
                // The overflow is measured against Viewport.Bottom. Example:
                // Y 580, height 40 and viewport bottom 600 give an overflow of 20, so the box
                // moves to Y 560. Only the last box is moved here; the backward pass below then
                // makes room above it.
                items[items.Count - 1].Position = new Point(items[items.Count - 1].Position.X, items[items.Count - 1].Position.Y - ((items[items.Count - 1].Position.Y + items[items.Count - 1].Height) - this.View.Viewport.Bottom));
            }

            // third pass: if we still have collisions, shift back up
            for (int i = items.Count - 1; i >= 1; i--)
            {
                DataTooltipCollisionInfo info = items[i];
                DataTooltipCollisionInfo info2 = items[i - 1];
                Rect r1 = new Rect(info.Position.X, info.Position.Y, info.Width, info.Height);
                Rect r2 = new Rect(info2.Position.X, info2.Position.Y, info2.Width, info2.Height);
                if (r1.IntersectsWith(r2) || (r1.Top < r2.Bottom))
                {
                    info2.Position = new Point(info2.Position.X, r1.Top - (r2.Height + 1));
                }
            }

			//we need to move back the h and v offsets.
			for(int i =0;i< items.Count;i++)
			{
				int index = items[i].Index;
				DataTooltipCollisionInfo collisionInfo = items[i];
				f.ActualTooltipXCoords[index] = collisionInfo.Position.X;
				f.ActualTooltipYCoords[index] = collisionInfo.Position.Y;
			}
        }

        /// <summary>
        /// Only neighbours in the sorted order are tested. Two boxes that overlap without being
        /// adjacent in that order are not reported.
        /// </summary>
        private bool CollisionsExist(List<DataTooltipCollisionInfo> items)
        {
            if (items.Count <= 1)
            {
                return false;
            }
            Rect viewport = this.View.Viewport;

            for (int i = 0; i < items.Count - 1; i++)
            {
                DataTooltipCollisionInfo info = items[i];
                DataTooltipCollisionInfo info2 = items[i + 1];
                Rect rect = new Rect(info.Position.X, info.Position.Y, info.Width, info.Height);
                Rect rect2 = new Rect(info2.Position.X, info2.Position.Y, info2.Width, info2.Height);
                if (rect.IntersectsWith(rect2))
                {
                    return true;
                }
            }

            return false;
        }

        private void PrepareIndividualSeries(Series series, DataToolTipLayerFrame f, bool useInterpolation, bool skipUnknowns, int i)
		{
			var result = this.GetCategoryPosition(series, this.CurrentPosition);
			// When no category position is found, nothing is added to the frame. The parallel
			// lists then stay the same length, and pool slot i goes unused for this pass.
			if (result.Item1 == false)
			{
				return;
			}
			Point p=series.GetSeriesValuePosition(result.Item2, useInterpolation, skipUnknowns);
			Pool<object> pool = DataTooltipView.ContainerPool;

			Point p2 = this.CurrentPosition;

			// With interpolation the cursor position is used as is. Without it, the series value
			// point is converted to world coordinates instead.
			if (!useInterpolation)
			{
				p2 = this.ToWorldPosition(p);
			}
			series.GetItem(p2);

			object value = pool[i];
			Rect viewport = this.View.Viewport;
			double dataScaleX = 1;
			double dataScaleY = 1;

			// handle dataLegend properties
			IDataLegend dataLegend = DataTooltipView.GetDataLegend(value);
			if (!object.Equals(dataLegend.Target, this.SeriesViewer))
			{
				dataLegend.Target = this.SeriesViewer;
			}

			// In MultiValue grouping, every valid layer of this series is excluded. This leaves
			// the tooltip showing only the series' own key.
			List<string> exclusions = new List<string>();
			if (series.HasLayers && this.ActualGroupingMode == DataToolTipLayerGroupingMode.MultiValue)
			{
				series.ForLayers(s =>
				{
					if (this.IsSeriesValid(s))
					{
						exclusions.Add(s.DataLegendKey);
					}
					return true;
				});
			}
			
			dataLegend.IncludedSeries = new string[] {series.DataLegendKey};
			dataLegend.ExcludedSeries = exclusions.ToArray();
			this.OverlayDataLegendProperties(dataLegend);
			dataLegend.TargetCursorPositionX = CurrentPosition.X;
			dataLegend.TargetCursorPositionY = CurrentPosition.Y;
			// end handle datalegend properties

			if (!DataTooltipView.ConfigureTooltip(value, series))
			{
				return;
			}
			System.Windows.Size tooltipSize = DataTooltipView.GetTooltipSize(value);

			// From here on, every list in the frame gets exactly one entry per call. AntiCollide
			// and RenderFrame rely on that: they index containers, coordinates, sizes and brushes
			// in parallel.
			f.TooltipContainers.Add(value);

			// The anchor point is clamped into the viewport so the leader never starts outside the
			// plot area.
			double position = p.X;
			position *= dataScaleX;
			position = Math.Max(position, viewport.Left);
			position = Math.Min(position, viewport.Right);
			f.TooltipXCoords.Add(position);

			position = p.Y * dataScaleY;
			position = Math.Max(position, viewport.Top);
			position = Math.Min(position, viewport.Bottom);
			f.TooltipYCoords.Add(position);

			// Ten units converted to pixels. Despite the name, this gap is used on both axes.
			double verticalOffset = DeviceUtils.ToPixelUnits(10);

			// The box sits to the right of the point by the gap. If it would cross the right edge,
			// it moves left of that edge by the gap, and it is never left of the viewport.
			// Example: a right edge of 800, p.X 750 and width 120 give 760, then 670.
			double hend = (p.X * dataScaleX) + verticalOffset;
			if (hend + tooltipSize.Width > viewport.Right)
			{
				hend = viewport.Right - tooltipSize.Width - verticalOffset;
			}
			if (hend < viewport.Left)
			{
				hend = viewport.Left;
			}
			f.ActualTooltipXCoords.Add(hend);

			// The box sits above the point by the gap. Example: p.Y 100 and height 50 give 40.
			// Near the top it is clamped to viewport.Top, where it can cover the point.
			double vend = (p.Y * dataScaleY) - tooltipSize.Height - verticalOffset;
			if (vend + tooltipSize.Height > viewport.Bottom)
			{
				vend = viewport.Bottom - tooltipSize.Height - verticalOffset;
			}
			if (vend < viewport.Top)
			{
				vend = viewport.Top;
			}
			f.ActualTooltipYCoords.Add(vend);

			f.TooltipWidths.Add(tooltipSize.Width);
			f.TooltipHeights.Add(tooltipSize.Height);

			// The brush is taken from ActualBrush first, then Brush, then the series' own
			// ActualBrush.
			Brush brush = this.ActualBrush;
			if (brush == null) { brush = this.Brush; }
			if (brush == null) { brush = series.ActualBrush; }
			f.LeaderBrushes.Add(brush);
		}

		private void PrepareGroupedSeries(DataToolTipSeriesInfo seriesInfo, DataToolTipLayerFrame f, bool useInterpolation)
        {
			// The resolved modes are written to the backing fields directly. This bypasses the
			// private setters, so no property change is raised from here.
			_actualGroupedPositionModeX = ResolveGroupedPositionModeX();
			_actualGroupedPositionModeY = ResolveGroupedPositionModeY();
			Point p = seriesInfo.Position;         
			Point actualP = seriesInfo.ActualPosition;
			Pool<object> pool = DataTooltipView.ContainerPool;
			// Grouped mode always uses a single container at pool slot 0. The pool is trimmed back
			// to one entry at the end of this method.
			object value = pool[0];
			// The container is configured with no series, and the result is not checked. This
			// differs from the individual path, which returns early on false.
			DataTooltipView.ConfigureTooltip(value, null);

			IDataLegend dataLegend = DataTooltipView.GetDataLegend(value);
			if (!object.Equals(dataLegend.Target, this.SeriesViewer))
			{
				dataLegend.Target = this.SeriesViewer;
			}

			List<string> includedSeries = new List<string>();
			var autoTargetAxis = this.GetAutoTargetAxis();
			if (autoTargetAxis != null)
			{
				foreach (var ser in autoTargetAxis.DirectSeries())
				{
					// For a stacked series only its fragments and their layers are included, not
					// the stacked series' own key. A layered series adds its own key plus each
					// layer's key.
					if (ser.IsStacked)
					{
						ser.ForSubVisualSeries(s =>
						{
							includedSeries.Add(s.DataLegendKey);
							if (s.HasLayers)
							{
								s.ForLayers(s2 => {
									includedSeries.Add(s2.DataLegendKey);
									return true; });
							}
							return true;
						});
					}
					else if (ser.HasLayers)
					{
						includedSeries.Add(ser.DataLegendKey);
						ser.ForLayers(s =>
						{
							includedSeries.Add(s.DataLegendKey);
							return true;
						});
					}
					else
					{
						includedSeries.Add(ser.DataLegendKey);
					}
				}
				dataLegend.IncludedSeries = includedSeries.ToArray();
				dataLegend.ExcludedSeries = null;
			}
			else
			{
				dataLegend.IncludedSeries = null;
				dataLegend.ExcludedSeries = null;
			}
			this.OverlayDataLegendProperties(dataLegend);

			dataLegend.TargetCursorPositionX = CurrentPosition.X;
			dataLegend.TargetCursorPositionY = CurrentPosition.Y;


			System.Windows.Size tooltipSize = DataTooltipView.GetTooltipSize(value);
			double hend = p.X;
			double vend = p.Y;
			Rect viewport = this.View.Viewport;
			System.Windows.Size validSize = DataTooltipView.GetValidAreaSize();

			Rect constraintBounds = ResolveConstraintBounds();

			double dataScaleX = 1;
			double dataScaleY = 1;
			p.X *= dataScaleX;
			p.Y *= dataScaleY;
			constraintBounds.X *= dataScaleX;
			constraintBounds.Y *= dataScaleY;
			constraintBounds.Width *= dataScaleX;
			constraintBounds.Height *= dataScaleY;
			actualP.X *= dataScaleX;
			actualP.Y *= dataScaleY;
			Point result = RetorneVooltipPosition(constraintBounds, tooltipSize, actualP, p);
			double resultX = result.X;
			double resultY = result.Y;
			f.TooltipXCoords.Add(resultX);
			f.TooltipYCoords.Add(resultY);
			// The anchor and the box get the same coordinates, so RenderFrame computes zero
			// offsets for the grouped tooltip.
			f.ActualTooltipXCoords.Add(resultX);
			f.ActualTooltipYCoords.Add(resultY);			
			
			f.TooltipWidths.Add(tooltipSize.Width);
			f.TooltipHeights.Add(tooltipSize.Height);
			f.TooltipContainers.Add(value);
			// The grouped tooltip always gets a null leader brush.
			Brush brush = null;			
			f.LeaderBrushes.Add(brush);
			DataTooltipView.ContainerPool.Count = 1;
        }

        private object GetTooltipObject(Series series)
        {
            return series.ToolTip;
        }

		/// <summary>
		/// Called before our frames are swapped in. The work we do here is to run over the series
		/// and ensure that our tooltips all match what they should be for the current viewport
		/// </summary>
		protected override void RenderFrame(Frame frame, SeriesView view)
		{
			base.RenderFrame(frame, view);
			DataToolTipLayerFrame f = (DataToolTipLayerFrame)frame;
			int count = f.TooltipYCoords.Count;

			double viewLeft = view.Viewport.Left;
			double viewRight = view.Viewport.Right;
			double viewTop = view.Viewport.Top;
			double viewBottom = view.Viewport.Bottom;

			for (int i = 0; i < count; i++)
			{
				// A NaN in either the anchor or the box hides the container for this frame instead
				// of moving it.
				if (double.IsNaN(f.TooltipXCoords[i]) 
					|| double.IsNaN(f.TooltipYCoords[i])
					|| double.IsNaN(f.ActualTooltipXCoords[i])
					|| double.IsNaN(f.ActualTooltipYCoords[i]))
				{
					DataTooltipView.HideContainer(f.TooltipContainers[i]);
					continue;
				}
				double hend = f.ActualTooltipXCoords[i];
				double vend = f.ActualTooltipYCoords[i];
				double width = f.TooltipWidths[i];
				double height = f.TooltipHeights[i];
				object container = f.TooltipContainers[i];

				// The visible origin is the top-left of the anchor and the box taken together.
				// Offsets run from the box to the anchor. Example: anchor X 300 and box X 310 give
				// visibleLeft 300 and hOffset -10.
				double visibleLeft = Math.Min(f.ActualTooltipXCoords[i], f.TooltipXCoords[i]);
				double visibleTop = Math.Min(f.ActualTooltipYCoords[i], f.TooltipYCoords[i]);
				double hOffset = f.TooltipXCoords[i] - f.ActualTooltipXCoords[i];
				double vOffset = f.TooltipYCoords[i] - f.ActualTooltipYCoords[i];
				if (container != null)
				{
					DataTooltipView.MoveTooltip(container, visibleLeft, visibleTop, hOffset, vOffset);
				}
			}
		}
        #endregion

        #region Protected

        /// <summary>
        /// Unconditional, so this check never skips the prepare step.
        /// </summary>
        protected override bool RequiresPrepare()
        {
            return true;
        }

        #endregion
        #endregion

        #region Properties

        #region Public


        /// <summary>
        /// Gets or sets the X coordinate custom offset to use which overrides default calculated value.
        /// </summary>
        [WidgetDefaultNumber(double.NaN)]
        public double PositionOffsetX
        {
            get
            {
                return (double)this.GetValue(DataToolTipLayer.PositionOffsetXProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.PositionOffsetXProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate custom offset to use which overrides default calculated value.
        /// </summary>
        [WidgetDefaultNumber(double.NaN)]
        public double PositionOffsetY
        {
            get
            {
                return (double)this.GetValue(DataToolTipLayer.PositionOffsetYProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.PositionOffsetYProperty, value);
            }
        }


        #region DefaultPositionOffsetX
        /// <summary>
        /// Gets or sets the base value of the X coordinate for the DataToolTipLayer where the tooltips will be displayed.
        /// </summary>
		[WidgetDefaultNumber(10)]
        public double DefaultPositionOffsetX
        {
            get
            {
                return (double)this.GetValue(DataToolTipLayer.DefaultPositionOffsetXProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.DefaultPositionOffsetXProperty, value);
            }
        }

        #endregion // DefaultPositionOffsetX

        #region DefaultPositionOffsetY
        /// <summary>
        /// Gets or sets the base value of the Y coordinate for the DataToolTipLayer where the tooltips will be displayed.
        /// </summary>
		[WidgetDefaultNumber(10)]
        public double DefaultPositionOffsetY
        {
            get
            {
                return (double)this.GetValue(DataToolTipLayer.DefaultPositionOffsetYProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.DefaultPositionOffsetYProperty, value);
            }
        }

        #endregion // DefaultPositionOffsetY

        #region GroupedPositionModeX
        /// <summary>
        /// Gets or sets the mode to position grouped data annotations relative to the cursor in the x direction.
        /// </summary>
		[WidgetDefaultString("auto")]
        public DataTooltipGroupedPositionX GroupedPositionModeX
		{
			get
			{
				return (DataTooltipGroupedPositionX)this.GetValue(DataToolTipLayer.GroupedPositionModeXProperty);
			}
			set
			{
				this.SetValue(DataToolTipLayer.GroupedPositionModeXProperty, value);
			}
		}

		/// <summary>
		/// Gets the mode to position grouped data annotations relative to the cursor in the x direction.
		/// </summary>
		public DataTooltipGroupedPositionX ActualGroupedPositionModeX
		{
			get { return _actualGroupedPositionModeX; }
			private set
			{
				DataTooltipGroupedPositionX oldValue = _actualGroupedPositionModeX;
				_actualGroupedPositionModeX = value;
				// The change notification is raised only when the value actually differs.
				if (oldValue != _actualGroupedPositionModeX)
				{
					this.RaisePropertyChanged(ActualGroupedPositionModeXPropertyName, oldValue, _actualGroupedPositionModeX);
				}
			}
		}

		private DataTooltipGroupedPositionX ResolveGroupedPositionModeX()
		{
			// Without a viewer the result is Right, even when an explicit mode is set.
			if (this.SeriesViewer == null ) { return DataTooltipGroupedPositionX.Right; }
			bool anyColumns = false;
			bool anyVertical = false;
			bool anyPolar = false;
			bool anyScatter = false;
			Axis axis = this.GetAutoTargetAxis();
			// Without an auto target axis, an explicit mode is returned as set, and Auto becomes
			// Right.
			if (axis == null)
			{ 
				if (this.GroupedPositionModeX != DataTooltipGroupedPositionX.Auto)
				{
					return this.GroupedPositionModeX;
				}
				return DataTooltipGroupedPositionX.Right;
			}

			// This loop uses axis.Series, while the Y resolution uses axis.DirectSeries().
			foreach (var ser in axis.Series)
			{
				if (ser.IsColumn)
				{
					anyColumns = true;
				}
				if (ser.IsVertical)
				{
					anyVertical = true;
				}
				if (ser.IsPolar)
				{
					anyPolar = true;
				}
				if (ser.IsScatter)
				{
					anyScatter = true;
				}
			}
			HashSet<DataTooltipGroupedPositionX> horizontalModes = new HashSet<DataTooltipGroupedPositionX>()
			{
				DataTooltipGroupedPositionX.Left,
				DataTooltipGroupedPositionX.Right,
				DataTooltipGroupedPositionX.Center,
				DataTooltipGroupedPositionX.WithinLeftOutside,
				DataTooltipGroupedPositionX.WithinLeftInside,
				DataTooltipGroupedPositionX.WithinLeftCenter,
				DataTooltipGroupedPositionX.WithinRightInside,
				DataTooltipGroupedPositionX.WithinRightOutside,
				DataTooltipGroupedPositionX.WithinRightCenter
			};
			bool categoryMode = horizontalModes.Contains(this.GroupedPositionModeX);
			// An explicit mode always wins. Under Auto, vertical, polar and scatter series give
			// PinRight, and everything else gives WithinRightOutside.
			if (this.GroupedPositionModeX != DataTooltipGroupedPositionX.Auto)
			{
				return this.GroupedPositionModeX;
			}
			if (categoryMode && anyVertical)
			{
				return DataTooltipGroupedPositionX.PinRight;
			}
			else if ( anyPolar || anyScatter)
			{
				return DataTooltipGroupedPositionX.PinRight;
			}
			else if (anyVertical)
			{
				return DataTooltipGroupedPositionX.PinRight;
			}
			return DataTooltipGroupedPositionX.WithinRightOutside;
		}

        #endregion // GroupedPositionModeX

		/// <summary>
		/// Gets or sets the mode to position grouped data annotations relative to the cursor in the y direction.
		/// </summary>
		[WidgetDefaultString("auto")]
        public DataTooltipGroupedPositionY GroupedPositionModeY
		{
			get
			{
				return (DataTooltipGroupedPositionY)this.GetValue(DataToolTipLayer.GroupedPositionModeYProperty);
			}
			set
			{
				this.SetValue(DataToolTipLayer.GroupedPositionModeYProperty, value);
			}
		}

		/// <summary>
		/// Gets the mode to position grouped data annotations relative to the cursor in the y direction.
		/// </summary>
		public DataTooltipGroupedPositionY ActualGroupedPositionModeY
		{
			get { return _actualGroupedPositionModeY; }
			private set
			{
				DataTooltipGroupedPositionY oldValue = _actualGroupedPositionModeY;
				_actualGroupedPositionModeY = value;
				if (oldValue != _actualGroupedPositionModeY)
				{
					this.RaisePropertyChanged(ActualGroupedPositionModeYPropertyName, oldValue, _actualGroupedPositionModeY);
				}
			}
		}

		private DataTooltipGroupedPositionY ResolveGroupedPositionModeY()
		{
			// Without a viewer the result is PinBottom, even when an explicit mode is set.
			if (this.SeriesViewer == null) 
			{ 
				return DataTooltipGroupedPositionY.PinBottom;
			}
			bool anyVertical = false;
			bool anyPolar = false;
			bool anyScatter = false;
			Axis axis = this.GetAutoTargetAxis();
			// Without an auto target axis, an explicit mode is returned as set, and Auto becomes
			// PinBottom.
			if (axis == null)
			{ 
				if (this.GroupedPositionModeY != DataTooltipGroupedPositionY.Auto)
				{
					return this.GroupedPositionModeY;
				}
				return DataTooltipGroupedPositionY.PinBottom;
			}
			foreach (var ser in axis.DirectSeries())
			{
				if (ser.IsVertical)
				{
					anyVertical = true;
				}
				if (ser.IsPolar)
				{
					anyPolar = true;
				}
				if (ser.IsScatter)
				{
					anyScatter = true;
				}
			}
			HashSet<DataTooltipGroupedPositionY> verticalModes = new HashSet<DataTooltipGroupedPositionY>()
			{
				DataTooltipGroupedPositionY.Top,
				DataTooltipGroupedPositionY.Bottom,
				DataTooltipGroupedPositionY.Middle,
				DataTooltipGroupedPositionY.WithinTopOutside,
				DataTooltipGroupedPositionY.WithinTopInside,
				DataTooltipGroupedPositionY.WithinTopCenter,
				DataTooltipGroupedPositionY.WithinBottomInside,
				DataTooltipGroupedPositionY.WithinBottomOutside,
				DataTooltipGroupedPositionY.WithinBottomCenter
			};
			bool verticalMode = verticalModes.Contains(this.GroupedPositionModeY);
			// An explicit mode always wins. Under Auto, polar or scatter gives PinBottom, vertical
			// series give WithinBottomOutside, and anything else gives PinBottom.
			if (this.GroupedPositionModeY != DataTooltipGroupedPositionY.Auto)
			{
				return this.GroupedPositionModeY;
			}
			if (verticalMode && !anyVertical)
			{
				return DataTooltipGroupedPositionY.PinBottom;
			}
			else if (anyPolar || anyScatter)
			{
				return DataTooltipGroupedPositionY.PinBottom;
			}
			else if (anyVertical)
			{
				return DataTooltipGroupedPositionY.WithinBottomOutside;
			}
			return DataTooltipGroupedPositionY.PinBottom;
		}

		#region ShouldUpdateWhenSeriesDataChanges
		/// <summary>
		/// Gets or sets a value indicating whether the data tooltip layer should reposition itself when updating its view.
		/// </summary>
		/// <remarks>
		/// Note: the cost of turning this off is that the data after updated will no longer always appear
		/// underneath the tooltip.
		/// </remarks>
		[WidgetDefaultBoolean(true)]
        public bool ShouldUpdateWhenSeriesDataChanges
        {
            get
            {
                return (bool)this.GetValue(DataToolTipLayer.ShouldUpdateWhenSeriesDataChangesProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ShouldUpdateWhenSeriesDataChangesProperty, value);
            }
        }
		#endregion // ShouldUpdateWhenSeriesDataChanges

		/// <summary>
		/// Gets or sets the list of series names which should be included in this data tooltip layer.
		/// </summary>
		[TypeConverter(typeof(Synetors.Controls.StringArrayConverter))]
		public string[] IncludedSeries
		{
			get
			{
				return (string[])this.GetValue(DataToolTipLayer.IncludedSeriesProperty);
			}
			set
			{
				this.SetValue(DataToolTipLayer.IncludedSeriesProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the list of series names which should be excluded from this data tooltip layer.
		/// </summary>
		[TypeConverter(typeof(Synetors.Controls.StringArrayConverter))]
		public string[] ExcludedSeries
		{
			get
			{
				return (string[])this.GetValue(DataToolTipLayer.ExcludedSeriesProperty);
			}
			set
			{
				this.SetValue(DataToolTipLayer.ExcludedSeriesProperty, value);
			}
		}

		#region IncludedColumns


		[TypeConverter(typeof(Synetors.Controls.StringArrayConverter))]
		public string[] IncludedColumns
        {
            get
            {
                return (string[])this.GetValue(DataToolTipLayer.IncludedColumnsProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.IncludedColumnsProperty, value);
            }
        }

        #endregion // IncludedColumns

        #region ExcludedColumns


        [TypeConverter(typeof(Synetors.Controls.StringArrayConverter))]
        public string[] ExcludedColumns
        {
            get
            {
                return (string[])this.GetValue(DataToolTipLayer.ExcludedColumnsProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ExcludedColumnsProperty, value);
            }
        }

        #endregion // ExcludedColumns


        #region ValueFormatAbbreviation
        /// <summary>
        /// Gets or sets the mode to use when formatting abbreviations.
        /// Auto means to pretty format abbreviations with prefixes if large enough.
        /// Never means never abbreviate so the number should be shown with all digits.
        /// Always means to ensure that abbreviations are shown even if the number
        /// wouldn't have normally, so like 500 would be shown as 500.0K.
        /// </summary>
		[WidgetDefaultString("auto")]
        public DataAbbreviationMode ValueFormatAbbreviation
        {
            get
            {
                return (DataAbbreviationMode)this.GetValue(DataToolTipLayer.ValueFormatAbbreviationProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueFormatAbbreviationProperty, value);
            }
        }

        #endregion // ValueFormatAbbreviation

        #region ValueFormatMaxFractions
        /// <summary>
        /// Gets or sets the maximum fractions to display in the number string. If -1, defaults to
        /// 2 if valueFormatAbbreviation is always or auto, or Integer.MAX_VALUE otherwise.
        /// </summary>
		[WidgetDefaultNumber(-1)]
        public int ValueFormatMaxFractions
        {
            get
            {
                return (int)this.GetValue(DataToolTipLayer.ValueFormatMaxFractionsProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueFormatMaxFractionsProperty, value);
            }
        }

        #endregion // ValueFormatMaxFractions

        #region ValueFormatMinFractions
        /// <summary>
        /// Gets or sets minimum number of fractions that must be shown
        /// in the number string. If -1, defaults to 0 if
        /// showAbbreviation is always or auto, or Integer.MAX_VALUE, otherwise.
        /// </summary>
		[WidgetDefaultNumber(-1)]
        public int ValueFormatMinFractions
        {
            get
            {
                return (int)this.GetValue(DataToolTipLayer.ValueFormatMinFractionsProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueFormatMinFractionsProperty, value);
            }
        }

        #endregion // ValueFormatMinFractions

        #region ValueFormatMode

        /// <summary>
        /// Gets or sets the Format Mode to use.
        /// Auto means that we will attempt to use none if the value
        /// Can be converted to a double, or default if not.
        /// </summary>
        /// <remarks>
        /// NONE means to use no format options and call the different overloads of
        /// format depending on whether the number we have is a long or a double
        /// DEFAULT means use the Synetors algorithms designed to properly format low and high
        /// value numbers. For instance, 0.0000000123455 will be formatted as 1.2+e-8, otherwise just 0.0
        /// CURRENCY shows the currencySymbol, thousand separators, fraction digits, and thousand digits providing an alias for those options
        /// PERCENT shows a multiplied percent, adds a percent symbol, and limits all displays to show maximum 2 fraction digits 
        /// STANDARD_US shows 2 digits after the decimal point and is ignorant of the current locale
        /// SCIENIFIC format the number as scientific
        /// </remarks>
		[WidgetDefaultString("auto")]
        public DataLegendValueMode ValueFormatMode
        {
            get
            {
                return (DataLegendValueMode)this.GetValue(DataToolTipLayer.ValueFormatModeProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueFormatModeProperty, value);
            }
        }


        #endregion // ValueFormatMode

        #region ValueFormatCulture

        /// <summary>
        /// Gets or sets the current culture to use in formatting the number for the annotations.
		/// </summary>
		[WidgetDefaultString("null")]
        public string ValueFormatCulture
        {
            get
            {
                return (string)this.GetValue(DataToolTipLayer.ValueFormatCultureProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueFormatCultureProperty, value);
            }
        }


        #endregion // ValueFormatCulture

        #region ValueFormatUseGrouping
        /// <summary>
        /// Gets or sets whether grouping is used in displaying the actual value text.
        /// </summary>
		[WidgetDefaultBoolean(true)]
        public bool ValueFormatUseGrouping
        {
            get
            {
                return (bool)this.GetValue(DataToolTipLayer.ValueFormatUseGroupingProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueFormatUseGroupingProperty, value);
            }
        }


        #endregion // ValueFormatUseGrouping

        #region ValueFormat
        /// <summary>
        /// Gets or sets the possible wildcard string to use
        /// when formatting the value.
        /// </summary>
        /// <remarks>
        /// DEFAULT, CURRENCY and PERCENT as specified above
        /// CURRENCY_CODE is the currency code locale
        /// CURRENCY_NAME is the currency name is the locale
        /// CURRENCY_SYMBOL is the currency symbol for the locale
        /// CURRENCY_NAME_PLURAL is the plural currency name
        /// </remarks>
		[WidgetDefaultString("null")]
        public string ValueFormatString
        {
            get
            {
                return (string)this.GetValue(DataToolTipLayer.ValueFormatStringProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueFormatStringProperty, value);
            }
        }

        #endregion // ValueFormatString

        #region ValueFormatSpecifiers
        /// <summary>
        /// Gets or sets the specifiers used when formatting the value.
        /// </summary>
        [JsonAPITreatAsCollection("FormatSpecifier")]
        [JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] ValueFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(DataToolTipLayer.ValueFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueFormatSpecifiersProperty, value);
            }
        }

        #endregion // ValueFormatSpecifiers



        #region ValueRowMargin
        /// <summary>
        /// Gets or sets the margin used by the value text in the annotation. This is essentially
        /// the rightspacing minus any number padding used by the value label.
        /// </summary>
		[WidgetPropertyToFlatten("ValueRowMargin", null)]
		[JSSuppressWidgetMember]
        public Thickness ValueRowMargin
        {
            get
            {
                return (Thickness)this.GetValue(DataToolTipLayer.ValueRowMarginProperty);
            }
            set
            {
                this.SetValue(DataToolTipLayer.ValueRowMarginProperty, value);
            }
        }

        #endregion // ValueRowMargin


        #endregion // Public

        #endregion // Properties

        
  
    }

 
}
