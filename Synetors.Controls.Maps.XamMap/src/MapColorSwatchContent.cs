/*
 * Draws a horizontal colour legend for a map layer's value scale, as labelled swatch, sample or
 * range bars. Every size change calls Update, which clears all children and rebuilds them.
 * UpdateHorizontal picks the value stops, builds label text blocks with shadow copies, and stacks
 * the labels into rows until none overlap. It then adds leader lines and the bar paths for the
 * chosen display mode. ArrangeOverride later places each label from its Center and the row tops
 * stored in Rows, and shifts shadow-styled elements by ShadowOffset. ColorSwatchPane must be set
 * before Update or arrange runs, because nearly every step reads it without a null check.
 */
using Synetors.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using Synetors.Controls.Primitives;
using Synetors.Shared;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;
using Synetors.Windows.Automation.Peers.Maps;
using Synetors.Windows.Internal;
using System.Windows.Controls;
using IO = System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Maps
{
	internal class MapColorSwatchContent : Panel
	{
		#region Constructors

		public MapColorSwatchContent()
		{
			// Labels and bars are laid out from ActualWidth and ActualHeight, so the whole content
			// is rebuilt on each resize.
			this.SizeChanged += ( o, e ) =>
				{
					Update( );
				};
		}

		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Supplies the layer, styles, modes, format string, corner radius and shadow offset used
		/// when building and arranging the content.
		/// </summary>
		public MapColorSwatchPane ColorSwatchPane
		{
			get;
			set;
		}

		#endregion // Properties

		#region Base class overrides

		#region MeasureOverride

		/// <summary>
		/// Responsible for measuring the children and calculating the desired size of the control.
		/// </summary>
		/// <param name="availableSize">The available size</param>
		/// <returns>The desired size of the control.</returns>
		protected override Size MeasureOverride( Size availableSize )
		{
			base.MeasureOverride( availableSize );

			// Children are measured with no constraint so text blocks report their natural size;
			// the panel's own desired size does not depend on them.
			Size infiniteSize = new Size( double.MaxValue, double.MaxValue );

			foreach ( UIElement item in this.Children )
				item.Measure( infiniteSize );

			// The legend's width-to-height ratio is 4 × MathUtil.PHI. If only the height is
			// unbounded, height = width / ratio. If both are unbounded, the width first defaults
			// to 256. If only the width is unbounded, width = height × ratio.
			double goldenSwatchAspectRatio = 4.0 * MathUtil.PHI;
			if ( double.IsPositiveInfinity( availableSize.Height ) )
			{
				if ( double.IsPositiveInfinity( availableSize.Width ) )
				{
					availableSize.Width = 256.0;
				}

				availableSize.Height = availableSize.Width / goldenSwatchAspectRatio;
			}

			if ( double.IsPositiveInfinity( availableSize.Width ) )
			{
				availableSize.Width = availableSize.Height * goldenSwatchAspectRatio;
			}

			// All finite space offered is claimed, whatever the children need.
			return availableSize;
		}

		#endregion // MeasureOverride

		#region ArrangeOverride

		protected override Size ArrangeOverride( Size finalSize )
		{
			for ( int i = 0; i < this.Children.Count; i++ )
			{
				// A label's text and its shadow are both LabelTextBlocks centred on label.Center.
				// The top comes from the row's entry in Rows, or stays 0 when Rows is null or too
				// short.
				LabelTextBlock child = this.Children[i] as LabelTextBlock;
				if ( child != null )
				{
					MapLabel label = child.Label;
					double left = label.Center - 0.5 * label.Size.Width;
					double top = 0.0;

					if ( this.Rows != null )
					{
						if ( this.Rows.Count > label.Row )
							top = this.Rows[label.Row];
					}

					// Shadow text is shifted by ShadowOffset. It was added to Children before the
					// main text, so it is drawn beneath it.
					if ( label.ShadowTextBlock == child )
					{
						left += this.ColorSwatchPane.ShadowOffset.X;
						top += this.ColorSwatchPane.ShadowOffset.Y;
					}

					child.Arrange( new Rect( left, top, label.Size.Width, label.Size.Height ) );
				}
				else
				{
					// Path geometry already holds panel coordinates, so each path gets the full
					// final size; only paths whose Style is the shadow style are offset.
					Path path = this.Children[i] as Path;

					if ( path != null )
					{
						double left = 0.0;
						double top = 0.0;
						if ( path.Style == this.ColorSwatchPane.ShadowStyle )
						{
							left = this.ColorSwatchPane.ShadowOffset.X;
							top = this.ColorSwatchPane.ShadowOffset.Y;
						}

						path.Arrange( new Rect( new Point( left, top ), finalSize ) );
					}
				}
			}
			return base.ArrangeOverride( finalSize );
		}
		#endregion // ArrangeOverride

		#endregion // Base class overrides

		#region Private Methods
		/// <summary>
		/// Places each stop's label at its scaled position: Center = rect.Left + scaledValue ×
		/// rect.Width. For example, with left 0, width 200 and scaled value 0.25, the centre is 50.
		/// </summary>
		private MapLabel[] GetSwatchLabels( Rect labelRect, DoubleCollection valueStops, ValueScale scale )
		{
			MapLabel[] ret = new MapLabel[valueStops.Count];
			for ( int i = 0; i < valueStops.Count; i++ )
			{
				double value = valueStops[i];
				MapLabel label = new MapLabel( );
				TextBlock tb = new TextBlock( );
				tb.Style = this.ColorSwatchPane.TextStyle;
				tb.Text = string.Format( this.ColorSwatchPane.LabelFormatString, value );
				LabelTextBlock ltb = new LabelTextBlock( label, tb );
				label.TextBlock = ltb;
				TextBlock shadow = new TextBlock( );
				shadow.Style = this.ColorSwatchPane.TextShadowStyle;
				shadow.Text = tb.Text;
				LabelTextBlock ltbs = new LabelTextBlock( label, shadow );
				label.ShadowTextBlock = ltbs;

				double scaledValue = scale.GetScaledValue( value );
				label.ScaledValue = scaledValue;
				label.Center = labelRect.Left + ( scaledValue * labelRect.Width );

				ret[i] = label;
			}

			return ret;
		}

		private void UpdateSwatchPaths( Rect rect, DoubleCollection valueStops, ValueScale scale )
		{
			// A true gradient is built only when every layer brush is a SolidColorBrush, because
			// gradient stops need a plain Color. Otherwise each strip is filled with the brush at
			// its midpoint value.
			bool allSolidColors = true;
			foreach ( Brush b in this.ColorSwatchPane.Layer.Brushes )
			{
				if ( !( b is SolidColorBrush ) )
				{
					allSolidColors = false;
					break;
				}
			}

			Path swatchPath = new Path( );
			swatchPath.Style = this.ColorSwatchPane.SwatchStyle;
			// The interior is inset by half the stroke thickness so the outline stroke stays
			// inside rect.
			Rect interiorRect = RectUtil.GetInflated( rect, -0.5 * swatchPath.StrokeThickness, -0.5 * swatchPath.StrokeThickness );
			swatchPath.Data = new RectangleGeometry { Rect = interiorRect, RadiusX = this.ColorSwatchPane.CornerRadius.X, RadiusY = this.ColorSwatchPane.CornerRadius.Y };

			Path swatchShadowPath = new Path( );
			swatchShadowPath.Style = this.ColorSwatchPane.ShadowStyle;
			swatchShadowPath.Data = GeometryUtil.Duplicate( swatchPath.Data );
			// The shadow is added first so the strips and border are drawn over it.
			this.Children.Add( swatchShadowPath );

			if ( rect.Width > 0 )
			{
				// There is one strip per 4 px, capped at 100. A width of 150 gives ceil(37.5) = 38
				// strips; a width of 1000 gives 100.
				int subdivisions = Math.Min( 100, (int)Math.Ceiling( rect.Width / 4.0 ) );

				for ( int i = 0; i < subdivisions; i++ )
				{
					double left = (double)( i + 0 ) / (double)subdivisions;
					double right = (double)( i + 1 ) / (double)subdivisions;

					// Each strip is widened by 1 so neighbouring strips overlap.
					Rect barRect = new Rect( interiorRect.Left + left * interiorRect.Width, interiorRect.Top, ( right - left ) * interiorRect.Width + 1, interiorRect.Height );

					Brush fill;
					if ( allSolidColors )
					{
						// left and right are width fractions. GetUnscaledValue maps them back to
						// data values, whose brushes give the strip's two gradient end colours.
						double leftValue = scale.GetUnscaledValue( left );
						double rightValue = scale.GetUnscaledValue( right );
						fill = new LinearGradientBrush { StartPoint = new Point( 0, 0 ), EndPoint = new Point( 1, 0 ) };
						( fill as LinearGradientBrush ).GradientStops.Add( new GradientStop { Offset = 0, Color = ( this.ColorSwatchPane.Layer.GetScaledBrush( leftValue ) as SolidColorBrush ).Color } );
						( fill as LinearGradientBrush ).GradientStops.Add( new GradientStop { Offset = 1, Color = ( this.ColorSwatchPane.Layer.GetScaledBrush( rightValue ) as SolidColorBrush ).Color } );
					}
					else
					{
						double value = scale.GetUnscaledValue( 0.5 * ( left + right ) );
						fill = this.ColorSwatchPane.Layer.GetScaledBrush( value );
					}

					// Each strip reuses the full rounded-rectangle geometry, clipped to its own
					// bar, so the rounded corners show only on the end strips.
					Path shadowPath = new Path( );
					shadowPath.Data = GeometryUtil.Duplicate( swatchPath.Data );
					shadowPath.Fill = fill;
					shadowPath.Clip = new RectangleGeometry { Rect = barRect };

					this.Children.Add( shadowPath );
				}
			}

			// Add border on top of gradient.
			this.Children.Add( swatchPath );
		}

		/// <summary>
		/// Sample labels ignore the values' positions and sit at the centres of equal cells. With 4
		/// stops and width 200, the centres are 25, 75, 125 and 175.
		/// </summary>
		private MapLabel[] GetSampleLabels( Rect labelRect, DoubleCollection valueStops, ValueScale scale )
		{
			MapLabel[] ret = new MapLabel[valueStops.Count];
			for ( int i = 0; i < valueStops.Count; i++ )
			{
				double value = valueStops[i];
				MapLabel label = new MapLabel( );
				TextBlock tb = new TextBlock( );
				tb.Style = this.ColorSwatchPane.TextStyle;
				tb.Text = string.Format( this.ColorSwatchPane.LabelFormatString, value );
				LabelTextBlock ltb = new LabelTextBlock( label, tb );
				label.TextBlock = ltb;
				TextBlock shadow = new TextBlock( );
				shadow.Style = this.ColorSwatchPane.TextShadowStyle;
				shadow.Text = tb.Text;
				LabelTextBlock ltbs = new LabelTextBlock( label, shadow );
				label.ShadowTextBlock = ltbs;

				double scaledValue = scale.GetScaledValue( value );
				label.ScaledValue = scaledValue;
				label.Center = labelRect.Left + ( i + 0.5 ) * ( labelRect.Width / valueStops.Count );

				ret[i] = label;
			}

			return ret;
		}

		/// <summary>
		/// Draws one box per stop, filled with the brush at that stop's value. Each box adds a
		/// shadow, then the fill, then the styled outline, so the outline ends on top.
		/// </summary>
		private void UpdateSamplePaths( Rect rect, DoubleCollection valueStops, ValueScale scale )
		{
			Rect interiorRect = RectUtil.Duplicate( rect );

			if ( rect.Width > 0 )
			{
				for ( int i = 0; i < valueStops.Count; i++ )
				{
					double left = (double)( i + 0 ) / (double)valueStops.Count;
					double right = (double)( i + 1 ) / (double)valueStops.Count;

					Path path = new Path( );
					path.Style = this.ColorSwatchPane.SwatchStyle;

					// Each box keeps a 2 px gap on both sides of its cell, and its width is
					// floored at 0. With width 200 and 4 stops, the cells are 50 wide and box 1
					// starts at 52 with width 46.
					Rect barRect = new Rect( interiorRect.Left + left * interiorRect.Width + 2, interiorRect.Top, Math.Max( ( right - left ) * interiorRect.Width - 4, 0 ), interiorRect.Height );

					barRect = RectUtil.GetInflated( barRect, -0.5 * path.StrokeThickness, -0.5 * path.StrokeThickness );
					path.Data = new RectangleGeometry { Rect = barRect, RadiusX = this.ColorSwatchPane.CornerRadius.X, RadiusY = this.ColorSwatchPane.CornerRadius.Y };

					Path swatchPath = new Path( );
					swatchPath.Data = GeometryUtil.Duplicate( path.Data );
					swatchPath.Fill = this.ColorSwatchPane.Layer.GetScaledBrush( valueStops[i] );

					Path swatchShadowPath = new Path( );
					swatchShadowPath.Data = GeometryUtil.Duplicate( path.Data );
					swatchShadowPath.Style = this.ColorSwatchPane.ShadowStyle;

					this.Children.Add( swatchShadowPath );
					this.Children.Add( swatchPath );
					this.Children.Add( path );
				}
			}
		}

		/// <summary>
		/// Range mode puts labels on the boundaries between ranges, from 0 to 1 in steps of
		/// 1/(Count-1). With a single stop the label is placed at 0.
		/// </summary>
		private MapLabel[] GetRangeLabels( Rect labelRect, DoubleCollection valueStops, ValueScale scale )
		{
			MapLabel[] ret = new MapLabel[valueStops.Count];
			for ( int i = 0; i < valueStops.Count; i++ )
			{
				double leftFrac = (double)( i + 0 ) / (double)Math.Max( 1, valueStops.Count - 1 );
				double value = valueStops[i];
				MapLabel label = new MapLabel( );
				TextBlock tb = new TextBlock( );
				tb.Style = this.ColorSwatchPane.TextStyle;
				tb.Text = string.Format( this.ColorSwatchPane.LabelFormatString, value );
				LabelTextBlock ltb = new LabelTextBlock( label, tb );
				label.TextBlock = ltb;
				TextBlock shadow = new TextBlock( );
				shadow.Style = this.ColorSwatchPane.TextShadowStyle;
				shadow.Text = tb.Text;
				LabelTextBlock ltbs = new LabelTextBlock( label, shadow );
				label.ShadowTextBlock = ltbs;

				double scaledValue = scale.GetScaledValue( value );
				label.ScaledValue = scaledValue;
				label.Center = labelRect.Left + ( leftFrac * labelRect.Width );

				ret[i] = label;
			}

			return ret;
		}

		private void UpdateRangePaths( Rect rect, DoubleCollection valueStops, ValueScale scale )
		{
			Rect interiorRect = RectUtil.Duplicate( rect );

			if ( rect.Width > 0 )
			{
				// One bar lies between each pair of neighbouring stops, filled with the brush at
				// their midpoint. Stops 0, 10, 20 give two bars, coloured at 5 and 15. With fewer
				// than two stops the loop does not run.
				int barCount = valueStops.Count - 1;

				for ( int i = 0; i < barCount; i++ )
				{
					double left = (double)( i + 0 ) / (double)barCount;
					double right = (double)( i + 1 ) / (double)barCount;

					Path path = new Path( );
					path.Style = this.ColorSwatchPane.SwatchStyle;

					Rect barRect = new Rect( interiorRect.Left + left * interiorRect.Width + 2, interiorRect.Top, Math.Max( ( right - left ) * interiorRect.Width - 4, 0 ), interiorRect.Height );

					Brush fill = this.ColorSwatchPane.Layer.GetScaledBrush( 0.5 * ( valueStops[i] + valueStops[i + 1] ) );

					barRect = RectUtil.GetInflated( barRect, -0.5 * path.StrokeThickness, -0.5 * path.StrokeThickness );
					path.Data = new RectangleGeometry { Rect = barRect, RadiusX = this.ColorSwatchPane.CornerRadius.X, RadiusY = this.ColorSwatchPane.CornerRadius.Y };

					Path swatchPath = new Path( );
					swatchPath.Data = GeometryUtil.Duplicate( path.Data );
					swatchPath.Fill = fill;

					Path swatchShadowPath = new Path( );
					swatchShadowPath.Data = GeometryUtil.Duplicate( path.Data );
					swatchShadowPath.Style = this.ColorSwatchPane.ShadowStyle;

					this.Children.Add( swatchShadowPath );
					this.Children.Add( swatchPath );
					this.Children.Add( path );
				}
			}
		}

		/// <summary>
		/// While UpdateHorizontal tests for overlap, each entry holds the right edge of the last
		/// label placed in that row. Afterwards the entries are overwritten with each row's top y,
		/// which ArrangeOverride reads.
		/// </summary>
		private List<double> Rows
		{
			get;
			set;
		}

		/// <summary>
		/// Returns null when there is no scale or its minimum or maximum is NaN. A
		/// DistributionScale's stops are returned as they are, and other scales' stops are used
		/// when there are at least 3. Otherwise new stops are generated if the panel has a size,
		/// using ValueStopCount, or width / 16 clamped to 2..10 when that count is under 3.
		/// </summary>
		private DoubleCollection GetValueStops( )
		{
			MapLayer layer = this.ColorSwatchPane.Layer;
			ValueScale scale = ( layer != null ) ? layer.ValueScale : null;

			DoubleCollection valueStops = null;
			if ( ( scale != null ) &&
				 ( !double.IsNaN( scale.MinimumValue ) ) && ( !double.IsNaN( scale.MaximumValue ) ) )
			{
				valueStops = scale.ValueStops;

				if ( scale is DistributionScale )
					return valueStops;

				if ( ( valueStops == null ) || ( valueStops.Count < 3 ) )
				{
					if ( ( this.ActualWidth > 0 ) && ( this.ActualHeight > 0 ) )
					{
						int count = scale.ValueStopCount;

						if ( count < 3 )
							count = (int)MathUtil.Clamp( Math.Ceiling( this.ActualWidth / 16.0 ), 2, 10 );

						double min = scale.MinimumValue;
						double max = scale.MaximumValue;
						// Stops lie on multiples of deltaValue between min and max. If deltaValue
						// comes out as 25 for min 3 and max 97, then start = 25 and stop = 75, and
						// the stops are 3, 25, 50, 75, 97.
						double deltaValue = MathUtilExtended.NiceRound( MathUtilExtended.NiceCeiling( max - min ) / ( count - 1 ) );
						double start = Math.Ceiling( min / deltaValue ) * deltaValue;
						double stop = Math.Floor( max / deltaValue ) * deltaValue;

						valueStops = new DoubleCollection( );
						// The exact min and max are added when they fall outside the rounded grid,
						// so both ends of the scale get a label.
						if ( min < start )
							valueStops.Add( min );
						for ( double i = start; i <= stop; i += deltaValue )
							valueStops.Add( i );
						if ( max > stop )
							valueStops.Add( max );
					}
				}
			}

			return valueStops;
		}

		private void UpdateHorizontal( )
		{
			MapLayer layer = this.ColorSwatchPane.Layer;
			ValueScale scale = ( layer != null ) ? layer.ValueScale : null;

			DoubleCollection valueStops = GetValueStops( );
			ColorSwatchPaneDisplayMode displayMode = this.ColorSwatchPane.DisplayMode;

			if ( ( scale == null ) || ( valueStops == null ) )
				return;

			// The drawing area is reduced so shadows fit inside. A negative offset moves the
			// origin, and a positive one shrinks the size; an offset of (2, 2) removes 2 from the
			// width and height.
			Rect rect = new Rect( 0, 0, this.ActualWidth, this.ActualHeight );
			rect.X -= Math.Min( 0, this.ColorSwatchPane.ShadowOffset.X );
			rect.Y -= Math.Min( 0, this.ColorSwatchPane.ShadowOffset.Y );
			rect.Width -= Math.Max( 0, this.ColorSwatchPane.ShadowOffset.X );
			rect.Height -= Math.Max( 0, this.ColorSwatchPane.ShadowOffset.Y );

			MapLabel[] labels = null;
			switch ( displayMode )
			{
				case ColorSwatchPaneDisplayMode.Swatch:
					labels = GetSwatchLabels( rect, valueStops, scale );
					break;
				case ColorSwatchPaneDisplayMode.Sample:
					labels = GetSampleLabels( rect, valueStops, scale );
					break;
				case ColorSwatchPaneDisplayMode.Range:
					labels = GetRangeLabels( rect, valueStops, scale );
					break;
			}

			// Finds how far labels overhang the rect's edges. With a rect from 0 to 200 and
			// 30-wide labels centred at 0 and 200, maxLeft = -15 and maxRight = 215.
			double maxLeft = rect.Left;
			double maxRight = rect.Right;
			foreach ( MapLabel label in labels )
			{
				maxLeft = Math.Min( maxLeft, label.Center - 0.5 * label.Size.Width );
				maxRight = Math.Max( maxRight, label.Center + 0.5 * label.Size.Width );
			}

			// The overhang is mirrored inward, so the example becomes 15 and 185, and the centres
			// are remapped linearly into that span so the labels fit. The swap handles labels
			// wider than the rect, where the span would be inverted.
			maxLeft = 2.0 * rect.Left - maxLeft;
			maxRight = 2.0 * rect.Right - maxRight;

			if ( maxLeft > maxRight )
			{
				double temp = maxLeft;
				maxLeft = maxRight;
				maxRight = temp;
			}

			foreach ( MapLabel label in labels )
			{
				double frac = ( label.Center - rect.Left ) / rect.Width;
				label.Center = maxLeft + frac * ( maxRight - maxLeft );
			}

			rect = new Rect( maxLeft, rect.Top, maxRight - maxLeft, rect.Height );

			// Tries 1 row, then 2, and so on. Label i goes to row i % rows, and an overlap occurs
			// when its left edge lies left of the previous right edge in that row. The loop ends
			// at the latest when there are as many rows as labels, or after one row when there are
			// no labels.
			this.Rows = new List<double>( );
			bool overlapping;
			do
			{
				overlapping = false;
				for ( int i = 0; i < this.Rows.Count; i++ )
					this.Rows[i] = double.MinValue;

				this.Rows.Add( double.MinValue );

				for ( int i = 0; i < labels.Length; i++ )
				{
					labels[i].Row = i % this.Rows.Count;
					if ( labels[i].Center - 0.5 * labels[i].Size.Width < this.Rows[labels[i].Row] )
					{
						overlapping = true;
						break;
					}
					this.Rows[labels[i].Row] = labels[i].Center + 0.5 * labels[i].Size.Width;
				}
			} while ( overlapping );

			int rowCount = this.Rows.Count;

			// Every row is given the first label's height.
			double labelHeight = ( labels.Length == 0 ) ? 0 : labels.First( ).Size.Height;

			Rect interiorRect = RectUtil.Duplicate( rect );

			MapColorSwatchPaneLabelMode labelMode = this.ColorSwatchPane.LabelMode;
			// In Alternate mode, even rows stack down from the top and odd rows stack up from the
			// bottom. With 3 rows of height 12, top 0 and bottom 60, the row tops are 0, 48 and
			// 12, and the interior starts at 24.
			switch ( labelMode )
			{
				case MapColorSwatchPaneLabelMode.Alternate:
					for ( int i = 0; i < this.Rows.Count; i++ )
					{
						if ( ( i & 0x1 ) == 0 )
						{
							this.Rows[i] = rect.Top + Math.Floor( i / 2.0 ) * labelHeight;
							interiorRect.Y += labelHeight;
						}
						else
						{
							this.Rows[i] = rect.Bottom - ( 1 + Math.Floor( i / 2.0 ) ) * labelHeight;
						}
					}
					break;
				case MapColorSwatchPaneLabelMode.Top:
					for ( int i = 0; i < this.Rows.Count; i++ )
					{
						this.Rows[i] = rect.Top + i * labelHeight;
						interiorRect.Y += labelHeight;
					}
					break;
				case MapColorSwatchPaneLabelMode.Bottom:
					for ( int i = 0; i < this.Rows.Count; i++ )
					{
						this.Rows[i] = rect.Bottom - ( i + 1 ) * labelHeight;
					}
					break;
			}
			// The height of all rows is removed from the bar area, so the example leaves 24. Once
			// this reaches 0, no bars are drawn.
			interiorRect.Height = Math.Max( 0, interiorRect.Height - this.Rows.Count * labelHeight );

			Path leaderPath = null;
			foreach ( MapLabel label in labels )
			{
				double top = this.Rows[label.Row];
				if ( label.ShadowTextBlock != null )
					this.Children.Add( label.ShadowTextBlock );
				this.Children.Add( label.TextBlock );
				// Labels in every row except the last get a vertical leader line to the bar.
				if ( label.Row < rowCount - 1 )
				{
					if ( leaderPath == null )
						leaderPath = new Path( ) { Style = this.ColorSwatchPane.LeaderStyle, Data = new GeometryGroup( ) };
					Geometry leader = null;
					// A row above the bar draws its line from the label's bottom to the bar's top;
					// a row below draws from the label's top to the bar's bottom.
					if ( top < interiorRect.Top )
					{
						leader = new LineGeometry { StartPoint = new Point( label.Center, ( top + labelHeight ) ), EndPoint = new Point( label.Center, interiorRect.Top ) };
					}
					else
					{
						leader = new LineGeometry { StartPoint = new Point( label.Center, top ), EndPoint = new Point( label.Center, interiorRect.Bottom ) };
					}
					( leaderPath.Data as GeometryGroup ).Children.Add( leader );
				}
			}
			if ( leaderPath != null )
			{
				// The leader shadow is added before the leaders so it lies beneath them.
				Path leaderShadowPath = new Path( ) { Data = GeometryUtil.Duplicate( leaderPath.Data ), Style = this.ColorSwatchPane.ShadowStyle };
				this.Children.Add( leaderShadowPath );
				this.Children.Add( leaderPath );
			}

			if ( interiorRect.Height > 0 )
			{
				switch ( displayMode )
				{
					case ColorSwatchPaneDisplayMode.Swatch:
						UpdateSwatchPaths( interiorRect, valueStops, scale );
						break;
					case ColorSwatchPaneDisplayMode.Sample:
						UpdateSamplePaths( interiorRect, valueStops, scale );
						break;
					case ColorSwatchPaneDisplayMode.Range:
						UpdateRangePaths( interiorRect, valueStops, scale );
						break;
				}
			}
		}
		#endregion // Private Methods

		#region Methods
		public void Update( )
		{
			// Returns with an empty panel when there is no layer, value scale or brushes, or when
			// the panel has zero size.
			this.Children.Clear( );

			if ( this.ColorSwatchPane.Layer == null ||
				this.ColorSwatchPane.Layer.ValueScale == null ||
				this.ColorSwatchPane.Layer.Brushes == null ||
				this.ActualWidth == 0 ||
				this.ActualHeight == 0 )
				return;

			// Constrain to bounds
			Thickness m = this.Margin;
			// The clip covers the margin as well, so content can extend into the margin but no
			// further.
			this.Clip = new RectangleGeometry( ) { Rect = new Rect( -m.Left, -m.Top, this.ActualWidth + m.Left + m.Right, this.ActualHeight + m.Top + m.Bottom ) };

			// All three modes go through UpdateHorizontal, which switches on the mode itself; any
			// other mode draws nothing.
			switch ( this.ColorSwatchPane.DisplayMode )
			{
				case ColorSwatchPaneDisplayMode.Range:
					UpdateHorizontal( );
					break;
				case ColorSwatchPaneDisplayMode.Sample:
					UpdateHorizontal( );
					break;
				case ColorSwatchPaneDisplayMode.Swatch:
					UpdateHorizontal( );
					break;
			}
		}
		#endregion
	}
}
