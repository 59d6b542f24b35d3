/*
 * Builds a horizontal colour legend for a map layer's value scale out of text blocks and Path
 * shapes. Update clears the children, clips to the margin-widened bounds and calls
 * UpdateHorizontal. UpdateHorizontal gets value stops, makes labels for the display mode, spreads
 * them into rows where they do not overlap, adds leader lines and draws the bar into the space
 * left. The Rows list and each label's Center and Row, set during that update, are what
 * ArrangeOverride later reads to place the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors;

namespace Synetors.Controls.Maps
{
	internal class MapColorSwatchContent : Panel
	{
		public MapColorSwatchContent()
			: base()
		{
			// Layout depends on ActualWidth and ActualHeight, so every resize rebuilds the whole
			// legend; Update leaves no children while either is zero.
			this.SizeChanged += new SizeChangedEventHandler((o, e) => this.Update());
		}

		/// <summary>
		/// Update and the drawing methods read this without a null check, so it must be set before
		/// the first resize.
		/// </summary>
		public MapColorSwatchPane ColorSwatchPane { get; set; }

		protected override Size MeasureOverride(Size availableSize)
		{
			base.MeasureOverride(availableSize);

			// Give the children a huge amount of room to lay themselves out
			Size availableArea = new Size(Double.MaxValue, Double.MaxValue);
			foreach (UIElement element in this.Children)
				element.Measure(availableArea);

			double aspectMax = 4 * MathUtil.PHI;

			// With both sides infinite the width becomes 256 and the height 256 / aspectMax; with
			// only the width infinite it becomes height × aspectMax. Children's desired sizes
			// never affect the returned size.
			if (availableSize.Height == Double.PositiveInfinity)
			{
				if (availableSize.Width == Double.PositiveInfinity)
					availableSize.Width = 256;

				availableSize.Height = availableSize.Width / aspectMax;
			}

			if (availableSize.Width == Double.PositiveInfinity)
				availableSize.Width = availableSize.Height * aspectMax;

			return availableSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			// A label's left edge goes at Center minus half its text width, and its top at the row
			// position from UpdateHorizontal, or 0 if Rows has no such row; paths are laid over
			// the whole final size.
			for (int i = 0; i < Children.Count; i++)
			{
				LabelTextBlock ltb = Children[i] as LabelTextBlock;
				if (ltb != null)
				{
					MapLabel label = ltb.Label;

					double x = label.Center - 0.5 * label.Size.Width;
					double y = 0;

					if (Rows != null && Rows.Count > label.Row)
						y = Rows[label.Row];

					// A label's shadow copy is recognised by reference and shifted by
					// ShadowOffset.
					if (Object.ReferenceEquals(label.ShadowTextBlock, ltb))
					{
						x += this.ColorSwatchPane.ShadowOffset.X;
						y += this.ColorSwatchPane.ShadowOffset.Y;
					}

					ltb.Arrange(new Rect(
						x,
						y,
						label.Size.Width,
						label.Size.Height));
				}
				else
				{
					Path p = Children[i] as Path;

					if (p != null)
					{
						double x = 0, y = 0;

						if (Object.ReferenceEquals(p.Style, this.ColorSwatchPane.ShadowStyle))
						{
							x = this.ColorSwatchPane.ShadowOffset.X;
							y = this.ColorSwatchPane.ShadowOffset.Y;
						}

						p.Arrange(new Rect(new Point(x, y), finalSize));
					}
				}
			}

			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Swatch mode: each label sits at its value's scaled position along labelRect, e.g. a
		/// scaled value of 0.25 on a rect starting at 10 with width 200 gives Center 60.
		/// </summary>
		private MapLabel[] GetSwatchLabels(
			Rect labelRect,
			DoubleCollection valueStops,
			ValueScale scale)
		{
			MapLabel[] labels = new MapLabel[valueStops.Count];

			for (int i = 0; i < valueStops.Count; i++)
			{
				MapLabel label = new MapLabel();

				TextBlock textBlock = new TextBlock
				{
					Style = ColorSwatchPane.TextStyle,
					Text = String.Format(ColorSwatchPane.LabelFormatString, valueStops[i]),
				};

				LabelTextBlock ctb = new LabelTextBlock(label, textBlock);
				label.TextBlock = ctb;

				TextBlock shadowTextBlock = new TextBlock
				{
					Style = ColorSwatchPane.TextShadowStyle,
					Text = textBlock.Text,
				};

				LabelTextBlock sctb = new LabelTextBlock(label, shadowTextBlock);
				label.ShadowTextBlock = sctb;

				double v = scale.GetScaledValue(valueStops[i]);
				label.ScaledValue = v;
				label.Center = labelRect.Left + v * labelRect.Width;

				labels[i] = label;
			}

			return labels;
		}

		private void UpdateSwatchPaths(
			Rect rect,
			DoubleCollection valueStops,
			ValueScale scale)
		{
			// Strips get two-stop gradients only when every layer brush is a SolidColorBrush,
			// since the stops take the Color of the scaled brush; otherwise each strip is flat,
			// using the brush at its midpoint.
			bool isGradientSupported = true;

			foreach (Brush brush in this.ColorSwatchPane.Layer.Brushes)
			{
				if (!(brush is SolidColorBrush))
				{
					isGradientSupported = false;
					break;
				}
			}

			Path basePath = new Path
			{
				Style = this.ColorSwatchPane.SwatchStyle
			};

			// Inset by half the stroke so the outline is drawn inside rect.
			Rect swatchRect = rect.GetInflated(
				-basePath.StrokeThickness * 0.5,
				-basePath.StrokeThickness * 0.5);

			basePath.Data = new RectangleGeometry
			{
				Rect = swatchRect,
				RadiusX = this.ColorSwatchPane.CornerRadius.X,
				RadiusY = this.ColorSwatchPane.CornerRadius.Y
			};

			// Child order sets drawing order: shadow first, then strips, then the outline added
			// last on top.
			this.Children.Add(new Path
			{
				Data = basePath.Data.Duplicate(),
				Style = this.ColorSwatchPane.ShadowStyle
			});

			if (rect.Width > 0)
			{
				// About one strip per 4 pixels, at most 100: width 150 gives Ceiling(37.5) = 38
				// strips, width 600 gives 100.
				int number = Math.Min(100, (int)Math.Ceiling(rect.Width / 4));

				for (int i = 0; i < number; i++)
				{
					double p = (double)i / number;
					double q = (double)(i + 1) / number;
					// Each clip is one unit wider than its share, so neighbouring strips overlap
					// rather than meet exactly.
					Rect r = new Rect(swatchRect.Left + p * swatchRect.Width, swatchRect.Top,
						(q - p) * swatchRect.Width + 1, swatchRect.Height);
					Brush brushToUse;

					if (isGradientSupported)
					{
						double a = scale.GetUnscaledValue(p);
						double b = scale.GetUnscaledValue(q);

						brushToUse = new LinearGradientBrush
						{
							StartPoint = new Point(0, 0),
							EndPoint = new Point(1, 0)
						};

						(brushToUse as LinearGradientBrush).GradientStops.Add(new GradientStop
						{
							Offset = 0,
							Color = (this.ColorSwatchPane.Layer.GetScaledBrush(a) as SolidColorBrush).Color
						});

						(brushToUse as LinearGradientBrush).GradientStops.Add(new GradientStop
						{
							Offset = 1,
							Color = (this.ColorSwatchPane.Layer.GetScaledBrush(b) as SolidColorBrush).Color
						});
					}
					else
					{
						double a = scale.GetUnscaledValue(0.5 * (p + q));
						brushToUse = this.ColorSwatchPane.Layer.GetScaledBrush(a);
					}

					// Each strip is the whole rounded rectangle clipped to its slice, so the end
					// strips keep the rounded corners.
					this.Children.Add(new Path
					{
						Data = basePath.Data.Duplicate(),
						Fill = brushToUse,
						Clip = new RectangleGeometry
						{
							Rect = r
						}
					});
				}
			}

			this.Children.Add(basePath);
		}

		/// <summary>
		/// Sample mode: labels are centred in equal cells regardless of value, Center = Left + (i +
		/// 0.5) × Width / count; 3 stops on a 300-wide rect from 0 give 50, 150 and 250.
		/// </summary>
		private MapLabel[] GetSampleLabels(
			Rect labelRect,
			DoubleCollection valueStops,
			ValueScale scale)
		{
			MapLabel[] labels = new MapLabel[valueStops.Count];

			for (int i = 0; i < valueStops.Count; i++)
			{
				MapLabel label = new MapLabel();

				TextBlock textBlock = new TextBlock
				{
					Style = ColorSwatchPane.TextStyle,
					Text = String.Format(ColorSwatchPane.LabelFormatString, valueStops[i])
				};

				LabelTextBlock ltb = new LabelTextBlock(label, textBlock);
				label.TextBlock = ltb;

				TextBlock shadowTextBlock = new TextBlock
				{
					Style = ColorSwatchPane.TextShadowStyle,
					Text = textBlock.Text
				};

				LabelTextBlock lstb = new LabelTextBlock(label, shadowTextBlock);
				label.ShadowTextBlock = lstb;

				double v = scale.GetScaledValue(valueStops[i]);
				label.ScaledValue = v;
				label.Center = labelRect.Left + (i + 0.5) * (labelRect.Width / valueStops.Count);

				labels[i] = label;
			}

			return labels;
		}

		/// <summary>
		/// One box per stop in the same cells as GetSampleLabels, inset 2 on each side, then by
		/// half the stroke: 3 stops over 300 give boxes 96 wide before the stroke inset.
		/// </summary>
		private void UpdateSamplePaths(
			Rect rect,
			DoubleCollection valueStops,
			ValueScale scale)
		{
			Rect swatchRect = rect.Duplicate();

			if (rect.Width > 0)
			{
				for (int i = 0; i < valueStops.Count; i++)
				{
					double p = (double)i / valueStops.Count;
					double q = (double)(i + 1) / valueStops.Count;
					Path path = new Path
					{
						Style = this.ColorSwatchPane.SwatchStyle
					};

					Rect r = new Rect(
						swatchRect.Left + p * swatchRect.Width + 2,
						swatchRect.Top,
						Math.Max((q - p) * swatchRect.Width - 4, 0),
						swatchRect.Height);

					r = r.GetInflated(
						-path.StrokeThickness * 0.5,
						-path.StrokeThickness * 0.5);

					path.Data = new RectangleGeometry
					{
						Rect = r,
						RadiusX = this.ColorSwatchPane.CornerRadius.X,
						RadiusY = this.ColorSwatchPane.CornerRadius.Y
					};

					Path sample = new Path
					{
						Data = path.Data.Duplicate(),
						Fill = this.ColorSwatchPane.Layer.GetScaledBrush(valueStops[i])
					};

					Path shadow = new Path
					{
						Data = path.Data.Duplicate(),
						Style = this.ColorSwatchPane.ShadowStyle
					};

					this.Children.Add(shadow);
					this.Children.Add(sample);
					this.Children.Add(path);
				}
			}
		}

		/// <summary>
		/// Range mode: labels mark cell boundaries at i / (count − 1) of the width, so the first
		/// label sits on the left edge and the last on the right edge.
		/// </summary>
		private MapLabel[] GetRangeLabels(
			Rect labelRect,
			DoubleCollection valueStops,
			ValueScale scale)
		{
			MapLabel[] labels = new MapLabel[valueStops.Count];

			for (int i = 0; i < valueStops.Count; i++)
			{
				double prc = (double)i / (valueStops.Count - 1);
				MapLabel label = new MapLabel();

				TextBlock textBlock = new TextBlock
				{
					Style = ColorSwatchPane.TextStyle,
					Text = String.Format(ColorSwatchPane.LabelFormatString, valueStops[i])
				};

				LabelTextBlock ltb = new LabelTextBlock(label, textBlock);
				label.TextBlock = ltb;

				TextBlock shadowTextBlock = new TextBlock
				{
					Style = ColorSwatchPane.TextShadowStyle,
					Text = textBlock.Text
				};

				LabelTextBlock lstb = new LabelTextBlock(label, shadowTextBlock);
				label.ShadowTextBlock = lstb;

				double v = scale.GetScaledValue(valueStops[i]);
				label.ScaledValue = v;
				label.Center = labelRect.Left + prc * labelRect.Width;

				labels[i] = label;
			}

			return labels;
		}

		/// <summary>
		/// count stops give count − 1 boxes between neighbouring labels, each filled for the
		/// midpoint of its two stops, e.g. stops 0, 10, 20 give boxes coloured for 5 and 15.
		/// </summary>
		private void UpdateRangePaths(
			Rect rect,
			DoubleCollection valueStops,
			ValueScale scale)
		{
			Rect swatchRect = rect.Duplicate();

			if (rect.Width > 0)
			{
				for (int i = 0, c = valueStops.Count - 1; i < c; i++)
				{
					double p = (double)i / c;
					double q = (double)(i + 1) / c;
					Path path = new Path
					{
						Style = this.ColorSwatchPane.SwatchStyle
					};

					Rect r = new Rect(
						swatchRect.Left + p * swatchRect.Width + 2,
						swatchRect.Top,
						Math.Max((q - p) * swatchRect.Width - 4, 0),
						swatchRect.Height);

					Brush brush = this.ColorSwatchPane.Layer.GetScaledBrush(
						0.5 * (valueStops[i] + valueStops[i + 1]));

					r = r.GetInflated(
						-path.StrokeThickness * 0.5,
						-path.StrokeThickness * 0.5);

					path.Data = new RectangleGeometry
					{
						Rect = r,
						RadiusX = this.ColorSwatchPane.CornerRadius.X,
						RadiusY = this.ColorSwatchPane.CornerRadius.Y
					};

					Path sample = new Path
					{
						Data = path.Data.Duplicate(),
						Fill = brush
					};

					Path shadow = new Path
					{
						Data = path.Data.Duplicate(),
						Style = this.ColorSwatchPane.ShadowStyle
					};

					this.Children.Add(shadow);
					this.Children.Add(sample);
					this.Children.Add(path);
				}
			}
		}

		/// <summary>
		/// Returns a collection of stops that describe a nice rounded distribution of
		/// the value scale.
		/// </summary>
		private DoubleCollection GetValueStops()
		{
			// Returns null when there is no scale or its minimum or maximum is NaN. A
			// DistributionScale's stops are used unchanged, as is any list of three or more.
			// Otherwise stops are generated once the panel has a size; before that, the scale's
			// short or null list comes back.
			ValueScale scale = this.ColorSwatchPane.Layer != null ?
				this.ColorSwatchPane.Layer.ValueScale : null;
			DoubleCollection stops = null;

			if (scale != null &&
				!double.IsNaN(scale.MinimumValue) &&
				!double.IsNaN(scale.MaximumValue))
			{
				stops = scale.ValueStops;

				if (scale is DistributionScale)
					return stops;

				if (stops == null || stops.Count < 3)
				{
					if (this.ActualWidth > 0 && this.ActualHeight > 0)
					{
						int stopCount = scale.ValueStopCount;

						// Below 3, the count comes from the width at one per 16 pixels, clamped to
						// 2..10, e.g. width 100 gives Ceiling(6.25) = 7.
						if (stopCount < 3)
							stopCount = (int)MathUtil.Clamp(
								Math.Ceiling(this.ActualWidth / 16), 2, 10);

						double min = scale.MinimumValue;
						double max = scale.MaximumValue;
						double range = MathUtil.NiceCeiling(max - min);
						double roundedInc = MathUtil.NiceRound(range / (stopCount - 1));
						// Stops are min, every multiple of roundedInc inside [min, max], then max;
						// min 3, max 47 and roundedInc 10 give 3, 10, 20, 30, 40, 47, and an end
						// is added only when it is not already a multiple.
						double first = Math.Ceiling(min / roundedInc) * roundedInc;
						double last = Math.Floor(max / roundedInc) * roundedInc;

						stops = new DoubleCollection();

						if (min < first)
							stops.Add(min);

						for (double value = first; value <= last; value += roundedInc)
							stops.Add(value);

						if (max > last)
							stops.Add(max);
					}
				}
			}

			return stops;
		}

		// Used to store graph row information during updates
		private List<double> Rows { get; set; }



		private void UpdateHorizontal()
		{
			ValueScale scale = this.ColorSwatchPane.Layer != null ?
				this.ColorSwatchPane.Layer.ValueScale : null;
			DoubleCollection valueStops = GetValueStops();
			ColorSwatchPaneDisplayMode displayMode = this.ColorSwatchPane.DisplayMode;

			if (scale == null || valueStops == null)
				return;

			Rect bounds = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
			// Shrinks the bounds to leave room for the shadow: offset (2, 2) on a 200 × 50 panel
			// gives (0, 0, 198, 48), while a negative offset moves the origin in instead.
			bounds.X -= Math.Min(0, this.ColorSwatchPane.ShadowOffset.X);
			bounds.Y -= Math.Min(0, this.ColorSwatchPane.ShadowOffset.Y);
			bounds.Width -= Math.Max(0, this.ColorSwatchPane.ShadowOffset.X);
			bounds.Height -= Math.Max(0, this.ColorSwatchPane.ShadowOffset.Y);
			MapLabel[] swatchLabels = null;

			switch (displayMode)
			{
				case ColorSwatchPaneDisplayMode.Swatch:
					swatchLabels = GetSwatchLabels(bounds, valueStops, scale);
					break;

				case ColorSwatchPaneDisplayMode.Sample:
					swatchLabels = GetSampleLabels(bounds, valueStops, scale);
					break;

				case ColorSwatchPaneDisplayMode.Range:
					swatchLabels = GetRangeLabels(bounds, valueStops, scale);
					break;
			}

			// mini and maxi start as the outermost label edges, never inside the bounds; mirroring
			// them across the bounds edges gives how far inward the span must shrink. Bounds
			// 0..200 with edges at −15 and 220 give 15 and 180.
			double mini = bounds.Left, maxi = bounds.Right;

			foreach (MapLabel label in swatchLabels)
			{
				mini = Math.Min(mini, label.Center - 0.5 * label.Size.Width);
				maxi = Math.Max(maxi, label.Center + 0.5 * label.Size.Width);
			}

			mini = 2 * bounds.Left - mini;
			maxi = 2 * bounds.Right - maxi;

			// When the total overhang exceeds the bounds width the mirrored ends cross, so they
			// are swapped to keep mini below maxi.
			if (mini > maxi)
			{
				double q = mini;
				mini = maxi;
				maxi = q;
			}

			foreach (MapLabel label in swatchLabels)
			{
				// Centres are remapped linearly onto mini..maxi: in the example above, Center 0
				// becomes 15 and Center 200 becomes 180, so the edge labels fit.
				double f = (label.Center - bounds.Left) / bounds.Width;
				label.Center = mini + f * (maxi - mini);
			}

			// Update bounds
			bounds = new Rect(mini, bounds.Top, maxi - mini, bounds.Height);

			// Layout stagger
			Rows = new List<double>();
			// Each pass adds a row and deals labels round-robin into the rows. Rows[r] holds the
			// right edge of the last label placed in row r, and a label starting left of it forces
			// another pass with one more row. The loop ends by the time there is one row per
			// label.
			bool conflict = false;

			do
			{
				conflict = false;

				// Clear available positions
				for (int i = 0; i < Rows.Count; i++)
					Rows[i] = Double.MinValue;

				// Add an extra one to test for overhang
				Rows.Add(Double.MinValue);

				for (int i = 0; i < swatchLabels.Length; i++)
				{
					swatchLabels[i].Row = i % Rows.Count;

					double x0 = swatchLabels[i].Center - 0.5 * swatchLabels[i].Size.Width;
					double x1 = swatchLabels[i].Center + 0.5 * swatchLabels[i].Size.Width;

					if (x0 < Rows[swatchLabels[i].Row])
					{
						conflict = true;
						break;
					}

					Rows[swatchLabels[i].Row] = x1;
				}
			} while (conflict);

			int rowCount = Rows.Count;
			double rowHeight = swatchLabels.Length == 0 ? 0 : swatchLabels.First().Size.Height;
			Rect availableRect = bounds.Duplicate();

			// Rows now become y positions. Top stacks rows down from the top and Bottom stacks
			// them up from the bottom. Alternate puts even rows at the top and odd rows at the
			// bottom. Each top row moves the bar down one row height.
			switch (this.ColorSwatchPane.LabelMode)
			{
				case MapColorSwatchPaneLabelMode.Alternate:
					for (int i = 0; i < Rows.Count; i++)
					{
						if ((i & 1) == 0)
						{
							Rows[i] = bounds.Top + Math.Floor(i / 2.0) * rowHeight;
							availableRect.Y += rowHeight;
						}
						else
						{
							Rows[i] = bounds.Bottom - (1 + Math.Floor(i / 2.0)) * rowHeight;
						}
					}
					break;

				case MapColorSwatchPaneLabelMode.Top:
					for (int i = 0; i < Rows.Count; i++)
					{
						Rows[i] = bounds.Top + i * rowHeight;
						availableRect.Y += rowHeight;
					}
					break;

				case MapColorSwatchPaneLabelMode.Bottom:
					for (int i = 0; i < Rows.Count; i++)
						Rows[i] = bounds.Bottom - (i + 1) * rowHeight;
					break;
			}

			// The bar gets the height left after every row: Alternate with 3 rows, bounds top 0,
			// height 60 and row height 12 puts rows at 0, 48 and 12 and the bar from 24 to 48.
			availableRect.Height = Math.Max(0, availableRect.Height - Rows.Count * rowHeight);

			// Leaders
			Path p = null; // Leader path

			foreach (MapLabel label in swatchLabels)
			{
				double y = Rows[label.Row];

				if (label.ShadowTextBlock != null)
					this.Children.Add(label.ShadowTextBlock);

				this.Children.Add(label.TextBlock);

				// Labels in the last row get no leader. Rows above the bar draw from the row's
				// bottom down to the bar top; other rows draw from their top to the bar bottom.
				if (label.Row < rowCount - 1)
				{
					if (p == null)
						p = new Path { Style = this.ColorSwatchPane.LeaderStyle, Data = new GeometryGroup() };

					Geometry g = null;

					if (y < availableRect.Top)
						g = new LineGeometry
						{
							StartPoint = new Point(label.Center, y + rowHeight),
							EndPoint = new Point(label.Center, availableRect.Top)
						};
					else
						g = new LineGeometry
						{
							StartPoint = new Point(label.Center, y),
							EndPoint = new Point(label.Center, availableRect.Bottom)
						};

					(p.Data as GeometryGroup).Children.Add(g);
				}
			}

			// All leaders share one GeometryGroup path, with a shadow copy added just before it so
			// it draws underneath.
			if (p != null)
			{
				Path shadow = new Path
				{
					Data = p.Data.Duplicate(),
					Style = this.ColorSwatchPane.ShadowStyle
				};

				this.Children.Add(shadow);
				this.Children.Add(p);
			}

			// The bar is drawn only when the rows leave height for it, and since it is added last
			// it draws over labels and leaders.
			if (availableRect.Height > 0)
			{
				switch (displayMode)
				{
					case ColorSwatchPaneDisplayMode.Swatch:
						UpdateSwatchPaths(availableRect, valueStops, scale);
						break;

					case ColorSwatchPaneDisplayMode.Sample:
						UpdateSamplePaths(availableRect, valueStops, scale);
						break;

					case ColorSwatchPaneDisplayMode.Range:
						UpdateRangePaths(availableRect, valueStops, scale);
						break;
				}
			}
		}

		public void Update()
		{
			this.Children.Clear();

			MapLayer layer = this.ColorSwatchPane.Layer;
			ValueScale scale = layer == null ?
				null : this.ColorSwatchPane.Layer.ValueScale;

			if (scale == null ||
				this.ColorSwatchPane.Layer.Brushes == null ||
				this.ActualWidth == 0 ||
				this.ActualHeight == 0)
			{
				return;
			}

			Thickness margin = this.Margin;
			// The clip is widened by the margin, so content placed in the margin area stays
			// visible.
			this.Clip = new RectangleGeometry
			{
				Rect = new Rect(
					-margin.Left,
					-margin.Top,
					this.ActualWidth + margin.Left + margin.Right,
					this.ActualHeight + margin.Top + margin.Bottom)
			};

			// All three display modes share UpdateHorizontal, which branches on the mode itself;
			// any other value draws nothing.
			switch (this.ColorSwatchPane.DisplayMode)
			{
				case ColorSwatchPaneDisplayMode.Range:
					UpdateHorizontal();
					break;

				case ColorSwatchPaneDisplayMode.Sample:
					UpdateHorizontal();
					break;

				case ColorSwatchPaneDisplayMode.Swatch:
					UpdateHorizontal();
					break;
			}
		}
	}
}
