using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Synetors;
using Synetors.Controls;



namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a <see cref="ValueOverlay"/> series.
	/// </summary>
	[HybridJavaSuppressWidget]
	[AutoModuleName( "DataChartAnnotation" )]
	public class ValueOverlay : Series, IHasCategoryModePreference, IHasCategoryAxis
	{
		/// <summary>
		/// These names must match the registered dependency property names, because
		/// PropertyUpdatedOverride switches on them.
		/// </summary>
		internal const string AxisPropertyName = "Axis";
		private const string ValuePropertyName = "Value";
		private const string DateValuePropertyName = "DateValue";

		#region Private members
		// Variables storing the previous, transition and current values.
		internal double PreviousValue;

		/// <summary>
		/// TransitionValue is the position drawn during animation, and it becomes the start point
		/// if a new animation interrupts this one.
		/// </summary>
		internal double TransitionValue;

		/// <summary>
		/// CurrentValue is the target of the latest render, in viewport coordinates.
		/// </summary>
		internal double CurrentValue;
		#endregion

 
		#region Annotation Fields
		/// <summary>
		/// Gets or sets whether to show the x and y-axis annotation for the overlay.
		/// </summary>
		internal const string IsAxisAnnotationEnabledPropertyName = "IsAxisAnnotationEnabled";
		

		/// <summary>
		/// Gets or sets the axis annotation label format.
		/// </summary>
		internal const string AxisAnnotationFormatLabelPropertyName = "AxisAnnotationFormatLabel";

           
		/// <summary>
		/// Gets or sets text color of the axis annotation.
		/// </summary>
		internal const string AxisAnnotationTextColorPropertyName = "AxisAnnotationTextColor";
      

		/// <summary>
		/// Gets or sets the background of the axis annotation.
		/// </summary>
		internal const string AxisAnnotationBackgroundPropertyName = "AxisAnnotationBackground";

        
		/// <summary>
		/// Gets or sets the background corner radius of the axis annotation.
		/// </summary>
		internal const string AxisAnnotationBackgroundCornerRadiusPropertyName = "AxisAnnotationBackgroundCornerRadius";

 
		/// <summary>
		/// Gets or sets the number of significant digits to round the axis
		/// annotation interpolated value to.
		/// </summary>
		internal const string AxisAnnotationInterpolatedValuePrecisionPropertyName = "AxisAnnotationInterpolatedValuePrecision";

         
		/// <summary>
		/// Gets or sets the stroke of outline in the axis annotation.
		/// </summary>
		internal const string AxisAnnotationOutlinePropertyName = "AxisAnnotationOutline";

		
		/// <summary>
		/// Padding has no case in PropertyUpdatedOverride, so changing it alone does not trigger a
		/// render here.
		/// </summary>
		internal const string AxisAnnotationPaddingPropertyName = "AxisAnnotationPadding";
		
		internal const string AxisAnnotationStrokeThicknessPropertyName = "AxisAnnotationStrokeThickness";
				
		/// <summary>
		/// The current axis annotation frame of the overlay.
		/// </summary>
		private AxisAnnotationFrame _annotationFrame;

		/// <summary>
		/// A private list of axes currently annotated by the series.
		/// Used internally to track this series' current annotated axes.
		/// </summary>
		private List<Axis> _annotatedAxes;

		/// <summary>
		/// A dictionary mapping annotated axis to its corresponding axis
		/// annotation.
		/// </summary>
		private Dictionary<Axis, Pool<AxisAnnotation>> _annotations;

		#endregion

		#region Overlay Text Members

		/// <summary>
		/// Each of these names must equal its registration string for the matching case in
		/// PropertyUpdatedOverride to fire.
		/// </summary>
		internal const string OverlayTextLocationPropertyName = "OverlayTextLocation";
		internal const string OverlayTextHorizontalMarginPropertyName = "OverlayTextHorizontalMargin";
		internal const string OverlayTextVerticalMarginPropertyName = "OverlayTextVerticalMargin";
		internal const string OverlayTextHorizontalPaddingPropertyName = "OverlayTextHorizontalPadding";
		internal const string OverlayTextVerticalPaddingPropertyName = "OverlayTextVerticalPadding";
		internal const string OverlayTextAnglePropertyName = "OverlayTextAngle";
		internal const string OverlayTextColorPropertyName = "OverlayTextColor";
		internal const string OverlayTextBackgroundPropertyName = "OverlayTextBackground";
		internal const string OverlayTextBorderColorPropertyName = "OverlayTextBorderColor";
		internal const string OverlayTextBorderRadiusPropertyName = "OverlayTextBorderRadius";
		internal const string OverlayTextBorderThicknessPropertyName = "OverlayTextBorderThickness";
		internal const string OverlayTextVisiblePropertyName = "OverlayTextVisible";
		internal const string OverlayTextPropertyName = "OverlayText";
		internal const string OverlayTextColorShiftPropertyName = "OverlayTextColorShift";
		internal const string OverlayTextColorModePropertyName = "OverlayTextColorMode";
		internal const string OverlayTextColorMatchLayerPropertyName = "OverlayTextColorMatchLayer";
		internal const string OverlayTextBackgroundShiftPropertyName = "OverlayTextBackgroundShift";
		internal const string OverlayTextBackgroundModePropertyName = "OverlayTextBackgroundMode";
		internal const string OverlayTextBackgroundMatchLayerPropertyName = "OverlayTextBackgroundMatchLayer";
		internal const string OverlayTextBorderShiftPropertyName = "OverlayTextBorderShift";
		internal const string OverlayTextBorderModePropertyName = "OverlayTextBorderMode";
		internal const string OverlayTextBorderMatchLayerPropertyName = "OverlayTextBorderMatchLayer";
		
		internal const string OverlayTextFontFamilyPropertyName = "OverlayTextFontFamily";
		internal const string OverlayTextFontSizePropertyName = "OverlayTextFontSize";
		internal const string OverlayTextFontStretchPropertyName = "OverlayTextFontStretch";
		internal const string OverlayTextFontStylePropertyName = "OverlayTextFontStyle";
		internal const string OverlayTextFontWeightPropertyName = "OverlayTextFontWeight";
		

		/// <summary>
		/// This is rebuilt only when a font property changes, and UpdateAnnotation reads it through
		/// OverlayTextStyle.
		/// </summary>
		private FontInfo _OverlayTextStyle;

		#endregion

        #region Overrides
		/// <summary>
		/// Creates a plain instance of this type.
		/// </summary>
		/// <returns></returns>
		protected override Series CreateCloneInstance( )
		{
			return new ValueOverlay( );
		}
		#endregion

		/// <summary>
		/// This tooltip template name is returned by DefaultTooltipTemplateName.
		/// </summary>
		private string _defaultTooltipTemplateName = "ValueOverlayTooltipTemplate";

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ValueOverlay"/> class.
		/// </summary>
		public ValueOverlay( )
		{
			this.DefaultStyleKey = typeof( ValueOverlay );
			// A default font is set so captions can be measured before any font property changes.
			_OverlayTextStyle = OverlayTextUtil.GetDefaultOverlayTextFont();
		}
		#endregion

		#region Public properties

		#region Axis


		/// <summary>
		/// Gets or sets the <see cref="Axis"/> property of the <see cref="ValueOverlay"/>.
		/// </summary>
		/// <seealso cref="Axis"/>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[TSWidgetNameBinding( "bindAxes:axes:Ig*AxisComponent" )]
		public Axis Axis
		{
			get
			{
				return ( Axis )this.GetValue( ValueOverlay.AxisProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.AxisProperty, value );
			}
		}

		#endregion

		#region Value

		/// <summary>
		/// Gets or sets a constant <see cref="double"/> value for the <see cref="ValueOverlay"/>.
		/// </summary>
		/// <seealso cref="Axis.GetInterpretedValue"/>
		[WidgetDefaultNumber( 0 )]
		public double Value
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.ValueProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.ValueProperty, value );
			}
		}

		#endregion

		#region DateValue

		/// <summary>
		/// Gets or sets a <see cref="DateTime"/> value for the <see cref="ValueOverlay"/>.
		/// </summary>
		public DateTime DateValue
		{
			get
			{
				return ( DateTime )this.GetValue( ValueOverlay.DateValueProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.DateValueProperty, value );
			}
		}

		#endregion

		#endregion

		#region Methods

		#region GetSeriesValue
		/// <summary>
		/// Returns a vlaue based on an input point in world space coordinates.
		/// </summary>
		/// <param name="world">An input point in world space coordinates.</param>
		/// <param name="useInterpolation">True, when the <paramref name="world" /> coordinates need to remove the series transformation matrix.</param>
		/// <param name="skipUnknowns">Set to true to skip empty values.</param>
		/// <returns>A value based on an input point in world space coordinates.</returns>
		public override double GetSeriesValue( Point world, bool useInterpolation, bool skipUnknowns )
		{
			// The line is constant, so the world point and both flags are ignored.
			return ResolveActualValue();
		}

		/// <summary>
		/// Determines the actual value of the series based on its <see cref="Value"/>
		/// and <see cref="DateValue"/> properties.
		/// </summary>
		protected internal double ResolveActualValue()
		{
			// A DateValue equal to DateTime.MinValue counts as unset, since that is the registered
			// default, so Value is used instead. Any other date is returned as its Ticks count
			// converted to double. The axis must therefore work in tick units when DateValue is in
			// use.
			if ( this.DateValue != DateTime.MinValue )
			{
				return this.DateValue.Ticks;
			}
			else
			{
				return Value;
			}
		}
		#endregion

        /// <summary>
		/// Gets the angle between two points measured from the horizontal plane.
		/// </summary>
		/// <param name="world">World point to calculate angle underneath.</param>
		/// <param name="center">Center point of rotation.</param>
		/// <returns>Angle between the point and the horizontal plane.</returns>
		internal double GetAngleTo( Point world, Point center )
		{
			// This yields the polar angle of world around center, in radians within [0, 2π). Acos
			// alone only gives [0, π], so points with a smaller Y than the center are mirrored to
			// 2π - angle. For example, world (0.5, 0.0) with center (0.5, 0.5) gives rad 0.5 and
			// acos(0) = π/2, which becomes 3π/2. When world equals center, rad is 0 and the result
			// is NaN.
			double rad = Math.Sqrt( Math.Pow( world.X - center.X, 2 ) + Math.Pow( world.Y - center.Y, 2 ) );
			double angle = Math.Acos( ( world.X - center.X ) / rad );
			
			if ( world.Y - center.Y < 0)
			{
				angle = ( 2 * Math.PI ) - angle;
			}
			return angle;
		}

		#region GetSeriesValuePosition
		/// <summary>
		/// Returns the coordinates in Viewport space for the specified point world.
		/// </summary>
		/// <param name="world">A point in world space coordinates.</param>
		/// <param name="useInterpolation">true, when the <paramref name="world" /> coordinates need to remove the series transformation matrix.</param>
		/// <param name="skipUnknowns">Set to true to skip empty values.</param>
		/// <returns>The position in viewport space of the specified point in world space.</returns>
		public override Point GetSeriesValuePosition( Point world, bool useInterpolation, bool skipUnknowns )
		{
			if ( this.Axis == null )
			{
				return new Point( double.NaN, double.NaN );
			}

			var uValue = PrepareValue( );

			double objX = double.NaN;
			double objY = double.NaN;
			double angle = double.NaN;
			// The polar cases treat world point (0.5, 0.5) as the centre of the plot.
			var center = new Point(0.5, 0.5);
			double rad = double.NaN;
			switch ( this.Axis.Orientation )
			{
				case AxisOrientation.Angular:
					// For an angular axis, the result keeps the world point's distance from the
					// centre and puts it at the overlay's angle. In other words, it is the point
					// on the overlay ray nearest in radius to the cursor. The scaled value is used
					// directly as the angle in radians.
					rad = Math.Sqrt( Math.Pow( world.X - center.X, 2 ) + Math.Pow( world.Y - center.Y, 2 ) );
					angle = uValue;
					objX = center.X + Math.Cos( angle ) * rad;
					objY = center.Y + Math.Sin( angle ) * rad;
					// This maps world to viewport coordinates. For example, with WindowRect Top 0
					// and Height 1 and Viewport Top 0 and Height 400, a world Y of 0.25 becomes
					// 100. With a zoomed WindowRect of Top 0.25 and Height 0.5, the same Y becomes
					// 0.
					objY = View.Viewport.Top + View.Viewport.Height * ( objY - View.WindowRect.Top ) / View.WindowRect.Height;
					objX = View.Viewport.Left + View.Viewport.Width * ( objX - View.WindowRect.Left ) / View.WindowRect.Width;

					break;

				case AxisOrientation.Horizontal:
					// The scaled value is already in viewport space, so only the other coordinate
					// needs converting from world.
					objX = uValue;
					objY = world.Y;
					objY = View.Viewport.Top + View.Viewport.Height * ( objY - View.WindowRect.Top ) / View.WindowRect.Height;

					break;

				case AxisOrientation.Vertical:
					objY = uValue;
					objX = world.X;
					objX = View.Viewport.Left + View.Viewport.Width * ( objX - View.WindowRect.Left ) / View.WindowRect.Width;
					
					break;

				case AxisOrientation.Radial:
					// For a radial axis the roles swap. The angle comes from the world point, and
					// the scaled value is used as the radius.
					angle = this.GetAngleTo( world, center );
					rad = uValue;
					objX = center.X + Math.Cos( angle ) * rad;
					objY = center.Y + Math.Sin( angle ) * rad;
					objY = View.Viewport.Top + View.Viewport.Height * ( objY - View.WindowRect.Top ) / View.WindowRect.Height;
					objX = View.Viewport.Left + View.Viewport.Width * ( objX - View.WindowRect.Left ) / View.WindowRect.Width;
																				  			
					break;
			}

			// An axis orientation not matched above leaves both coordinates NaN.
			return new Point( objX, objY );
		}
		#endregion

		#region GetItemIndex
		/// <summary>
		/// Returns the index of an item in the DataSource collection that is closest
		/// to a point in world space coordinates.
		/// </summary>
		/// <param name="world">The point in world space coordinates.</param>
		/// <returns>Index of an item in the DataSource collection.</returns>
		public override int GetItemIndex( Point world )
		{
			// The overlay is not bound to a data source, so there is never an item index.
			return -1;
		}
		#endregion

		#region GetItem
		/// <summary>
		/// Returns an item in the DataSource collection that is closest to a specified point
		/// in world space coordinates.
		/// </summary>
		/// <param name="world">A point in world space coordinates.</param>
		/// <returns>An item in the DataSource collection.</returns>
		public override object GetItem( Point world )
		{
			// The overlay itself stands in for the hovered item. For example, tooltip content can
			// bind to LabelResolved.
			return this;
		}
		#endregion

		#region ScrollIntoView
		/// <summary>
		/// Scrolls an item in the DataSource of the series into view. The default implementation always returns false.
		/// </summary>
		/// <param name="item">An item in the DataSource.</param>
		/// <returns>Flag stating whether the item has been scrolled in to view.</returns>
		public override bool ScrollIntoView( object item )
		{
			return false;
		}
		#endregion

        #region GetRange
		/// <summary>
		/// Returns the Axis range covered by the overlay value.
		/// </summary>
		/// <param name="axis">The input Axis.</param>
		/// <returns>An instance of an Axis range.</returns>
		protected internal override AxisRange GetRange( Axis axis )
		{
			// The overlay covers a zero-width range at its own value. For example, Value 5 gives
			// AxisRange(5, 5). NaN or infinite values return null so the axis range ignores this
			// series.
			double val = this.ResolveActualValue();

			if (double.IsNaN(val) || double.IsInfinity(val))
			{
				return null;
			}

			return new AxisRange( val, val );
		}
		#endregion

        #region RenderSeriesOverride
		/// <summary>
		/// Public render series call. Used to call overridden render series call in 
		/// Synetors.Controls.Charts.Series
		/// </summary>
		/// <param name="animate"><see langword="true"/> to animate series rendering</param>
		protected internal override void RenderSeriesOverride( bool animate )
		{
			// Previous drawing is always cleared first, so every early return below leaves nothing
			// from the last render behind.
			this.ClearRendering( true, this.View );

			if ( !this.ShouldRenderOverlay() )
			{
				// When the overlay cannot render, axis annotations are removed as well. This is
				// skipped if none were ever built.
				if ( _annotationFrame != null )
				{
					this.UpdateAnnotation(Double.NaN, AnimationActive());
				}
				return;
			}

			if ( this.ShouldAnimate( animate ) )
			{
				// An earlier animation is still running. TransitionValue holds the position
				// currently on screen, so it becomes the new start point and the line does not
				// jump back to the old PreviousValue. The swap stores the old PreviousValue in
				// TransitionValue, but the next TransitionProgress change recomputes that field
				// anyway.
				if (this.AnimationActive())
				{
					if (Animator.NeedsFlush)
					{
						Animator.Flush();
					}

					// Swap their meaning.
					double swap = this.PreviousValue;
					this.PreviousValue = this.TransitionValue;
					this.TransitionValue = swap;
				}
				else
				{
					// Move the current value to the prev.
					this.PreviousValue = this.CurrentValue;
				}
				// Assign the new current.
				this.CurrentValue = this.PrepareValue();

				// Progress is reported through TransitionProgress changes, which
				// PropertyUpdatedOverride turns into RenderValue calls.
				this.StartAnimation();
			}
			else
			{
				// Without animation, the line jumps straight to the new value and the animation
				// fields other than CurrentValue are left as they are.
				this.CurrentValue = this.PrepareValue();

				this.RenderValue( this.CurrentValue, ValueOverlayView );
			}
		}
		#endregion

		#region PrepareValue
		internal double PrepareValue( )
		{
			Rect uWindowRect, uViewport;
			this.GetViewInfo( out uViewport, out uWindowRect );
			Rect effectiveViewport = this.GetEffectiveViewport(View);
			var scalerParams = new ScalerParams(uWindowRect, uViewport, this.Axis.IsInverted, effectiveViewport);
			// The value is returned in scaled (viewport) coordinates, not data units. Axis must be
			// non-null, and the callers check for that first. PreviousValue, TransitionValue and
			// CurrentValue all hold values from here.
			return this.Axis.GetScaledValue(ResolveActualValue(), scalerParams);
		}
		#endregion

		#region RenderValue

		/// <summary>
		/// scaledValue is in viewport coordinates. It may be shifted by half a category below
		/// before use.
		/// </summary>
		internal void RenderValue( [MutableParameter]double scaledValue, ValueOverlayView view )
		{
			if ( this.Axis == null )
			{
				return;
			}

			// Range and category checks use the unscaled value, with dates as ticks, while drawing
			// uses scaledValue.
			var actualValue = this.ResolveActualValue( );

			// Categories might actually sit on .5 steps, which will determine the value of the first and 
			// last entry in the viewport. By subtracting this half we get the correct value for the 
			// category entry at the transition from one category to the other.
			var category = this.Axis as CategoryAxisBase;
			if ( category != null && !category.IsDateTime )
			{
				// The comparison uses the unscaled value against the last item index. With 10
				// items, any value above 9 draws nothing, while fractional values up to 9 still
				// draw.
				if ( actualValue > ( category.ItemsCount - 1 ) )
				{
					// For a category axis, if the value we're rendering is outside of the item collection
					// then we skip this.
					return;
				}

				if ( category.CategoryMode != CategoryMode.Mode0 )
				{
					Rect effectiveViewport = this.GetEffectiveViewport( view );
					// For category modes other than Mode0, items sit at the middle of a category
					// slot. Half a category is added so the line lands on the item rather than on
					// the slot edge. For example, a 40 px category shifts the line by 20 px, or by
					// -20 px when the axis runs in reverse.
					double categorySize = 0.5 * category.GetCategorySize( view.WindowRect, view.Viewport, effectiveViewport );
					bool isReverseCategory = false;
					// A vertical category axis that is not inverted runs against the viewport's Y
					// direction, and so does an inverted CategoryXAxis. In both cases the
					// half-category shift is negated.
					if (category.IsVertical && !category.IsInverted)
					{
						isReverseCategory = true;
					}
					CategoryXAxis xAxis = category as CategoryXAxis;
					if (xAxis != null && xAxis.IsInverted)
					{
						isReverseCategory = true;
					}
					if( isReverseCategory )
					{
						categorySize = -categorySize;
					}
					scaledValue = scaledValue + categorySize;
				}
			}

			var num = this.Axis as NumericAxisBase;
			if ( num != null )
			{
				// The line is only drawn when the unscaled value lies within the axis's actual
				// minimum and maximum, inclusive. Values on either bound are still drawn.
				if ( actualValue < num.ActualMinimumValue ||
					 actualValue > num.ActualMaximumValue )
				{
					// we're outside the range of the axis so we don't want to draw anything.
					return;
				}

				// On a logarithmic axis, negative values return before any geometry is built. A
				// value of exactly 0 passes this check.
				if ( num.IsReallyLogarithmic && 
					 actualValue < 0 )
				{
					// In the case of a logarithmic axis, if the actualvalue is negative
					// don't render it because we can't display negative values on a log scale.
					return; 
				}
			}

			Geometry geometry;
			AxisOrientation orient = this.Axis.Orientation;
			if ( orient == AxisOrientation.Angular || orient == AxisOrientation.Radial )
			{
				geometry = this.Axis.GetOverlayGeometry(
					scaledValue,
					view.WindowRect,
					view.Viewport,
					this.GetEffectiveViewport(view),
					GetContentViewport(view ) );
			}
			else
			{
				geometry = this.Axis.GetOverlayGeometry(
					scaledValue,
					view.WindowRect,
					view.Viewport,
					this.GetEffectiveViewport(view),
					this.GetContentViewport(view) );
			}
			// A null geometry leaves the path untouched.
			if(geometry != null)
			{
				view.SetPathData( geometry );
			}

			// Thumbnail views draw only the line. Axis annotations and the caption belong to the
			// main view.
			if ( !view.IsThumbnailView )
			{
				
				this.UpdateAnnotation(scaledValue, this.AnimationActive());
			}
			
		}
		#endregion

		#region ValidateSeries
		/// <summary>
		/// Returns a value whether certain conditions have been met to render the Series.
		/// </summary>
		/// <param name="viewportRect">Size of the render surface.</param>
		/// <param name="windowRect">Rectangular region of the viewport.</param>
		/// <param name="view">View being validated.</param>
		/// <returns>
		/// Flag stating whether the basic render conditions for the Series have been met.
		/// </returns>
		protected internal override bool ValidateSeries( Rect viewportRect, Rect windowRect, SeriesView view )
		{
			bool returnVal = true;

			returnVal = base.ValidateSeries( viewportRect, windowRect, view );

			// The base result is overridden to false when there is no surface, either rectangle is
			// empty, or the axis is missing or detached from a viewer.
			if( !view.HasSurface()
				|| windowRect.IsEmpty || viewportRect.IsEmpty
				|| this.Axis == null || this.Axis.SeriesViewer == null 
				)
			{
				returnVal = false;
			}

			return returnVal;
		}
		#endregion

		#region WindowRectChangedOverride
		/// <summary>
		/// Performs processing when a change occurs in the property WindowRect that represents the region of the Series that is
		/// currently visible.
		/// </summary>
		/// <param name="oldWindowRect">Old value of the WindowRect property.</param>
		/// <param name="newWindowRect">New value of the WindowRect property.</param>
		protected override void WindowRectChangedOverride( Rect oldWindowRect, Rect newWindowRect )
		{
			// Zoom and pan redraw immediately without animation so the line tracks the window.
			RenderSeries( false );
		}
		#endregion

		#region ViewportRectChangedOverride
		/// <summary>
		/// Performs processing when a change occurs in the property ViewportRect that represents the region in pixel coordinates
		/// where the Series is displayed.
		/// </summary>
		/// <param name="oldViewportRect">Old value of the ViewportRect property.</param>
		/// <param name="newViewportRect">New value of the ViewportRect property.</param>
		protected override void ViewportRectChangedOverride( Rect oldViewportRect, Rect newViewportRect )
		{
			// Resizing also redraws without animation.
			RenderSeries( false );
		}
		#endregion

		#region DataUpdatedOverride
		/// <summary>
		/// Informs the Series that the data in the data source has changed.
		/// </summary>
		/// <param name="action">The <b>Action</b> enumeration.</param>
		/// <param name="position">The position where the operation occurred.</param>
		/// <param name="count">The number of items involved in the operation.</param>
		/// <param name="propertyName">Name of a property of the data item that has been changed, if any.</param>
		protected override void DataUpdatedOverride( Synetors.FastItemsSourceEventAction action, int position, int count, string propertyName )
		{
		}
		#endregion

		#region PropertyUpdatedOverride
		/// <summary>
		/// Handles notification of Property being updated.
		/// </summary>
		/// <param name="sender">Element where the notification was triggered.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="oldValue">Old property value.</param>
		/// <param name="newValue">New property value.</param>
		protected override void PropertyUpdatedOverride( object sender, string propertyName, object oldValue, object newValue )
		{
			base.PropertyUpdatedOverride( sender, propertyName, oldValue, newValue );

			switch ( propertyName )
			{
				case AxisPropertyName:
					// The old axis is deregistered and the new one registered so only the current
					// axis counts this overlay.
					if ( oldValue != null )
					{
						( ( Axis )oldValue ).DeregisterSeries( this );
					}
					if ( newValue != null )
					{
						( ( Axis )newValue ).RegisterSeries( this );
					}
					RenderSeries( false );
					NotifyThumbnailAppearanceChanged( );
					break;
                case TransitionProgressPropertyName:
					{
						// Linear interpolation in scaled (viewport) space. For example, with
						// PreviousValue 100, CurrentValue 300 and progress 0.25, TransitionValue =
						// 100 + 0.25 * 200 = 150.
						this.TransitionValue = this.PreviousValue + this.TransitionProgress * ( this.CurrentValue - this.PreviousValue );

						// If the view can no longer render, the frame is dropped, and the
						// completion and animating notifications are skipped for it.
						if ( this.ClearAndAbortIfInvalid( View ) )
						{
							return;
						}

						// The final frame draws CurrentValue itself rather than the interpolated
						// value. This keeps rounding in the interpolation from leaving the line
						// slightly off its target, and animation completion is raised only here.
						if ( this.TransitionProgress == 1.0d )
						{
							this.RenderValue( this.CurrentValue, ValueOverlayView );
							this.OnAnimationCompleted( );
						}
						else
						{
							this.RenderValue( this.TransitionValue, ValueOverlayView );
						}
						if ( this.SeriesViewer != null )
							this.SeriesViewer.RaiseSeriesAnimating( this );
					}
					break;
				case ValuePropertyName:
				case DateValuePropertyName:
					{
						// Numeric axes recompute their range first because GetRange reports the
						// overlay value. A value outside the old range would otherwise be skipped
						// by the range check in RenderValue.
						var numeric = this.Axis as NumericAxisBase;
						if ( numeric != null )
						{
							numeric.UpdateRange();
						}
						// Value changes animate from the previous position.
						RenderSeries( true );
                        this.NotifyThumbnailDataChanged();
					}
					break;

				// Annotation Properties
				case IsAxisAnnotationEnabledPropertyName:
				// Annotation styling changes go through a full render, which rebuilds the
				// annotation frame.
				case AxisAnnotationTextColorPropertyName:
				case AxisAnnotationBackgroundPropertyName:
				case AxisAnnotationBackgroundCornerRadiusPropertyName:                
                case AxisAnnotationInterpolatedValuePrecisionPropertyName:                 
                case AxisAnnotationOutlinePropertyName:                
                case AxisAnnotationStrokeThicknessPropertyName:
					this.RenderSeries( true );
					break;

					// Overlay Text
				case OverlayTextPropertyName:
				case OverlayTextVisiblePropertyName:
				case OverlayTextLocationPropertyName:
				case OverlayTextAnglePropertyName:				
				case OverlayTextColorMatchLayerPropertyName:
				case OverlayTextColorModePropertyName:
				case OverlayTextColorShiftPropertyName:
				case OverlayTextColorPropertyName:
				case OverlayTextBackgroundMatchLayerPropertyName:
				case OverlayTextBackgroundModePropertyName:
				case OverlayTextBackgroundShiftPropertyName:
				case OverlayTextBackgroundPropertyName:
				case OverlayTextBorderMatchLayerPropertyName:
				case OverlayTextBorderModePropertyName:
				case OverlayTextBorderShiftPropertyName:
				case OverlayTextBorderColorPropertyName:
				case OverlayTextBorderRadiusPropertyName:
				case OverlayTextBorderThicknessPropertyName:
				case OverlayTextHorizontalMarginPropertyName:
				case OverlayTextHorizontalPaddingPropertyName:
				case OverlayTextVerticalPaddingPropertyName:
				case OverlayTextVerticalMarginPropertyName:
					RenderSeries(true );
					break;
				case OverlayTextFontFamilyPropertyName:
				case OverlayTextFontSizePropertyName:
				case OverlayTextFontStylePropertyName:
				case OverlayTextFontWeightPropertyName:
				case OverlayTextFontStretchPropertyName:
					// FontInfo is cached and only rebuilt here when one of the five font
					// properties changes. UpdateAnnotation reads the cached value, not the
					// properties.
					this._OverlayTextStyle = OverlayTextUtil.ResolveFont(this.OverlayTextFontSize, 
						this.OverlayTextFontFamily, this.OverlayTextFontWeight, 
						this.OverlayTextFontStyle, this.OverlayTextFontStretch);
					RenderSeries( true );
					break;
				case SeriesViewerPropertyName:
					// Handle the case where our thumbnail is being removed.
					// In that case, we need to clear out our annotations.
					if(newValue == null)
					{
						// When the viewer is removed (newValue null), annotations already placed
						// on its axes are cleared so they do not linger. Without a built frame
						// there is nothing to clear.
						if (this._annotations != null && this._annotations.Count > 0 && this._annotationFrame != null)
						{
							this.UpdateAnnotation(Double.NaN, AnimationActive());
						}
					}
					break;
			}
		}
		#endregion

		#region InvalidateAxes
		/// <summary>
		/// Invalidates any Axes that are used directly or indirectly by this series.
		/// </summary>
		protected internal override void InvalidateAxes( )
		{
			base.InvalidateAxes( );

			if ( this.Axis != null )
			{
				// Annotations are drawn on the axis, so the axis itself is re-rendered along with
				// the series.
				this.Axis.RenderAxis( false );
			}
		}
		#endregion

		#region ClearRendering
		/// <summary>
		/// Clears the Series chart element.
		/// </summary>
		/// <param name="wipeClean">Flag indicating whether to clear the element cache pools.</param>
		/// <param name="view">View reference passed in.</param>
		protected internal override void ClearRendering( bool wipeClean, SeriesView view )
		{
			// Views come from CreateView, which always produces a ValueOverlayView. The cast below
			// relies on that.
			base.ClearRendering( wipeClean, view );

			( ( ValueOverlayView )view ).ClearRendering( );
		}
		#endregion

		#region ShouldRenderOverlay
		private bool ShouldRenderOverlay()
		{
			// Rendering requires an axis that belongs to a viewer, a non-NaN value and Visible
			// state. An empty category axis also stops rendering.
			if (this.Axis == null ||this.Axis.SeriesViewer == null || double.IsNaN(this.ResolveActualValue( ) ) || this.Visibility != System.Windows.Visibility.Visible)
			{ 
				return false;
			}

			var category = this.Axis as CategoryAxisBase;
			if ( category != null && category.ItemsCount == 0 )
			{
				// cancel rendering of axes with no items.
				return false;
			}
			return true;
		}
		#endregion

		#region IHasCategoryModePreference Members

		/// <summary>
		/// This overlay asks for Mode0 so it never forces category offsets on a shared axis. Other
		/// series can still set a mode, which RenderValue accounts for.
		/// </summary>
		CategoryMode IHasCategoryModePreference.PreferredCategoryMode( CategoryAxisBase axis )
		{
			// as global/default as this get at the slice level.
			return CategoryMode.Mode0;
		}

		#endregion

		#region IHasCategoryAxis Members

		CategoryAxisBase IHasCategoryAxis.CategoryAxis
		{
			get { return this.Axis as CategoryAxisBase; }
		}

		#endregion
				
		#region VIEWS

		protected override SeriesView CreateView( )
		{
			return new ValueOverlayView( this );
		}

		protected internal override void OnViewCreated( SeriesView view )
		{
			base.OnViewCreated( view );
			// The typed view is cached for RenderValue and for the caption pools. It is null if
			// the view is of another type.
			this.ValueOverlayView = view as ValueOverlayView;
		}

		/// <summary>
		/// Gets the view that supports this series.
		/// </summary>
		[TSSuppressSynthesizedInitializer]
		private ValueOverlayView ValueOverlayView
		{
			get;
			set;
		}

		#region Thumbnails

		protected internal override void RenderThumbnail( Rect viewportRect, RenderSurface surface )
		{
			base.RenderThumbnail( viewportRect, surface );

			// The surface is prepared in both paths. A clean thumbnail returns early and keeps its
			// previous drawing.
			if ( !this.ThumbnailDirty )
			{
				View.PrepSurface( surface );
				return;
			}

			View.PrepSurface( surface );

			if ( this.ClearAndAbortIfInvalid( this.ThumbnailView ) ||
				 !this.ShouldRenderOverlay( ) )
			{
				return;
			}
						
			Rect effectiveViewport = this.GetEffectiveViewport(View);
			// The value is scaled against the thumbnail's window and the given viewport rather
			// than the main view's, so the line sits at the right place in the smaller surface.
			var scale = Axis.GetScaledValue(ResolveActualValue(), new ScalerParams(ThumbnailView.WindowRect, viewportRect, Axis.IsInverted, effectiveViewport));
			this.RenderValue( scale, ThumbnailView as ValueOverlayView );
			
			// The dirty flag is reset only after a successful draw. An early return above leaves
			// it set for the next attempt.
			ThumbnailDirty = false;
		}

		#endregion

		#endregion

		/// <summary>
		/// The overlay has no item offset or width of its own to report for the category axis.
		/// </summary>
		double IHasCategoryAxis.GetOffsetValue()
		{
			return 0;
		}

		double IHasCategoryAxis.GetCategoryWidth()
		{
			return 0;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Provides a default tooltip template to use for this series.
		/// </summary>
		internal override string DefaultTooltipTemplateName
		{
			get
			{
				return this._defaultTooltipTemplateName;
			}
		}

		#region IsAxisAnnotationEnabled
		/// <summary>
		/// Gets or sets whether to show the x and y-axis annotation for the overlay.
		/// </summary>
		/// <seealso cref="AxisAnnotationFormatLabel"/>
		[WidgetDefaultBoolean( false )]
		public bool IsAxisAnnotationEnabled
		{
			get
			{
				return ( bool )this.GetValue( IsAxisAnnotationEnabledProperty );
			}
			set
			{
				this.SetValue( IsAxisAnnotationEnabledProperty, value );
			}
		}
		#endregion

		#region AxisAnnotationFormatLabel

		/// <summary>
		/// Occurs when the axis label is going to be drawn.
		/// </summary>
		public event AxisFormatLabelEventHandler AxisAnnotationFormatLabel;

		internal bool HasAxisAnnotationFormatLabel()
		{
			return this.AxisAnnotationFormatLabel != null;
		}

		/// <summary>
		/// Returns null when no handler is attached.
		/// </summary>
		internal string RaiseAxisAnnotationFormatLabel(object item)
		{
			if ( this.AxisAnnotationFormatLabel != null )
			{
				return this.AxisAnnotationFormatLabel( this, item );
			}
			return null;
		}

		#endregion

		#region AxisAnnotationTextColor

		/// <summary>
		/// Gets or sets text color of the axis annotation.
		/// </summary>
		/// <remarks>
		/// This property applies to both the x and y-axis annotations of the overlay.
		/// </remarks>
		public Brush AxisAnnotationTextColor
		{
			get
			{
				return ( Brush )this.GetValue( ValueOverlay.AxisAnnotationTextColorProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.AxisAnnotationTextColorProperty, value );
			}
		}
		#endregion

		#region AxisAnnotationBackground

		/// <summary>
		/// Gets or sets the background of the axis annotation.
		/// </summary>
		/// <remarks>
		/// This property applies to both the x and y-axis annotations of the 
		/// overlay.
		/// </remarks>
		/// <seealso cref="AxisAnnotationBackgroundCornerRadius"/>
		public Brush AxisAnnotationBackground
		{
			get
			{
				return ( Brush )this.GetValue( ValueOverlay.AxisAnnotationBackgroundProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.AxisAnnotationBackgroundProperty, value );
			}
		}
		#endregion

		#region AxisAnnotationBackgroundCornerRadius

		/// <summary>
		/// Gets or sets the background corner radius of the axis annotation.
		/// </summary>
		/// <remarks>
		/// This property applies to both the x and y-axis annotations of the 
		/// series.
		/// </remarks>
		/// <seealso cref="AxisAnnotationBackground"/>
		[WidgetDefaultNumber( 3 )]
		public double AxisAnnotationBackgroundCornerRadius
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.AxisAnnotationBackgroundCornerRadiusProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.AxisAnnotationBackgroundCornerRadiusProperty, value );
			}
		}
		#endregion

		#region AxisAnnotationInterpolatedValuePrecision

		/// <summary>
		/// Gets or sets the number of significant digits to round the axis
		/// annotation interpolated value to.
		/// </summary>
		/// <remarks> 
		/// This property applies to both the x and y-axis annotations of the 
		/// overlay.
		/// <para />
		/// If this property is set to a value of -1 and the 
		/// property has NOT been data bound, the interpolated value will be
		/// rounded to the nearest integer. If this property is set to a value 
		/// of -1 and it has been data bound, the interpolated value will
		/// be rounded based on the data type of the axis the annotation is on.
		/// For example, if the underlying data type of the axis the annotation
		/// is on is <see cref="DateTime"/>, the annotation will round the 
		/// interpolated value off to the second.
		/// </remarks>
		public int AxisAnnotationInterpolatedValuePrecision
		{
			get
			{
				return ( int )this.GetValue( ValueOverlay.AxisAnnotationInterpolatedValuePrecisionProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.AxisAnnotationInterpolatedValuePrecisionProperty, value );
			}
		}
		#endregion

		#region AxisAnnotationOutline

		/// <summary>
		/// Gets or sets the stroke of outline in the axis annotation.
		/// </summary>
		/// <remarks>
		/// This property applies to both the x and y-axis annotations of the 
		/// overlay.
		/// </remarks>
		/// <seealso cref="AxisAnnotationStrokeThickness"/>
		public Brush AxisAnnotationOutline
		{
			get
			{
				return ( Brush )this.GetValue( ValueOverlay.AxisAnnotationOutlineProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.AxisAnnotationOutlineProperty, value );
			}
		}
		#endregion

		#region AxisAnnotationPadding

		/// <summary>
		/// Gets or sets the amount of space between the axis annotation and
		/// the axis the annotation is drawn on.
		/// </summary>
		/// <remarks>
		/// This property applies to both the x and y-axis annotations of the
		/// overlay.
		/// </remarks>
		public Thickness AxisAnnotationPadding
		{
			get
			{
				return ( Thickness )this.GetValue( ValueOverlay.AxisAnnotationPaddingProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.AxisAnnotationPaddingProperty, value );
			}
		}
		#endregion

		#region AxisAnnotationStrokeThickness

		/// <summary>
		/// Gets or sets the stroke thickness of outline in the axis annotation.
		/// </summary>
		/// <remarks>
		/// This property applies to both the x and y-axis annotations of the 
		/// overlay.
		/// </remarks>
		/// <seealso cref="AxisAnnotationOutline"/>
		[WidgetDefaultNumber( double.NaN )]
		public double AxisAnnotationStrokeThickness
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.AxisAnnotationStrokeThicknessProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.AxisAnnotationStrokeThicknessProperty, value );
			}
		}
		#endregion

		#region IMutableSeries

		/// <summary>
		/// Gets all the axes used by this instance.
		/// </summary>
		/// <returns>
		/// Axes used by this instance.
		/// Does not return <c>null</c>.
		/// </returns> 
		public override Axis[] GetAxes()
		{
			// The array always has one element, which is null while Axis is unset.
			return new Axis[] { this.Axis };
		}

		#endregion
		
		#region OverlayText

		/// <summary>
		/// Is called prior to rendering the axis annotation, allowing an injection point
		/// for changing overlay title properties such as text or color.
		/// </summary>
		public event OverlayTextUpdatingEventHandler StylingOverlayText;

		private void PrepareFont( )
        {
            // If the cached font is unset, the default overlay font is restored before it is read.
            if ( OverlayTextUtil.IsUnset( _OverlayTextStyle ) )
            {
                _OverlayTextStyle = OverlayTextUtil.GetDefaultOverlayTextFont( );
            }
        }

		#region UpdateAnnotation
		/// <summary>
		/// Handles the actual annotation drawing/updating for the slice based on
		/// the collected fields.
		/// </summary>
		protected void UpdateAnnotation(double value, bool forceAxisUpdate)
		{
			// NaN means remove. The current frame is cleared and then pushed to the axes so they
			// drop this overlay's annotations. Nothing happens if no frame was ever built.
			if (double.IsNaN(value))
			{
				if (this._annotationFrame != null)
				{
					AxisAnnotationFrameManager.Clear(this._annotationFrame);
					AxisAnnotationFrameManager.UpdateAnnoations(this,
						_annotationFrame, true, this._annotations,
						this._annotatedAxes, forceAxisUpdate,
						this.AxisAnnotationInterpolatedValuePrecision,
						this.AxisAnnotationInterpolatedValuePrecision,
						this.AxisAnnotationFormatLabel,
						this.AxisAnnotationFormatLabel);
				}
				return;
			}


			bool createAnnotations = false;
			// The collections are created on first use only. createAnnotations is true just for
			// that first call, and later calls reuse the pools.
			if (this._annotations == null)
			{
				createAnnotations = true;
				this._annotatedAxes = new List<Axis>();
				this._annotations = new Dictionary<Axis, Pool<AxisAnnotation>>();
			}

			// A fresh frame is built on every update, so stale settings from the previous one
			// never carry over.
			this._annotationFrame = new AxisAnnotationFrame();

   
			// ActualBrush can be null before the series has resolved its appearance. In that case
			// the user-set Brush is used for the annotation.
			Brush thisBrush = this.ActualBrush;
			if ( thisBrush == null )
			{
				thisBrush = this.Brush;
			}

			// Set Up Overlay Title
			ValueOverlayView.ClearOverlayText( );
			
			
			// The overlay caption is only laid out for horizontal and vertical axes. Angular and
			// radial overlays get axis annotations only.
			if ( this.Axis.Orientation == AxisOrientation.Horizontal ||
				this.Axis.Orientation == AxisOrientation.Vertical )
			{
				this.PrepareFont();
				FontInfo olFont = this.OverlayTextStyle;

				bool titleVisible = OverlayTextUtil.IsRenderable( olFont, this.OverlayTextVisible );
				// Hidden overrides OverlayTextVisible, and so does an unrenderable font. A null or
				// empty OverlayText also suppresses the caption.
				if ( this.OverlayTextLocation == OverlayTextLocation.Hidden )
					titleVisible = false;

				if ( titleVisible && !string.IsNullOrEmpty( this.OverlayText ) )
				{
					bool isVerticalLayout = this.Axis.IsVertical;

					Brush actualBrush = this.ActualBrush;

					// prepare default colors with "match fill" if required
					Brush olColor = this.OverlayTextColor;
					// An explicit brush always wins. When none is set and the match flag is on,
					// the caption takes the layer's brush; otherwise it stays null. Only text
					// colour matches by default, while background and border do not.
					if ( olColor == null &&	this.OverlayTextColorMatchLayer )
					{
						olColor = actualBrush;
					}

					Brush olBackground = this.OverlayTextBackground;
					if ( olBackground == null &&	this.OverlayTextBackgroundMatchLayer )
					{
						olBackground = actualBrush;
					}

					Brush olBorderColor = this.OverlayTextBorderColor;
					if ( olBorderColor == null &&	this.OverlayTextBorderMatchLayer )
					{
						olBorderColor = actualBrush;
					}		
								
					OverlayTextUpdatingEventArgs e = new OverlayTextUpdatingEventArgs( );

					// setup props for event
					e.TextLocation = this.OverlayTextLocation;
					e.TextAngle = this.OverlayTextAngle;
					e.TextVisible = this.OverlayTextVisible;
					e.TextContent = this.OverlayText;

					// set _whatever values by mode
					e.TextColorMode = this.OverlayTextColorMode;	
					e.TextColorShift = this.OverlayTextColorShift;
					e.TextColor = olColor;

					e.BackgroundMode = this.OverlayTextBackgroundMode;
					e.BackgroundShift = this.OverlayTextBackgroundShift;
					e.Background = olBackground;

					e.BorderMode = this.OverlayTextBorderMode;
					e.BorderShift = this.OverlayTextBorderShift;
					e.BorderStroke = olBorderColor;
					
					e.BorderRadius = this.OverlayTextBorderRadius;
					e.BorderThickness = this.OverlayTextBorderThickness;

					// set shape
					e.ShapeBrush = this.ActualBrush;
					e.ShapeOutline = this.ActualOutline;

					// A vertical axis carries values along Y, so its overlay is a horizontal line.
					// That is why the shape orientation is taken from Axis.IsVertical.
					e.ShapeIsHorizontal = isVerticalLayout;

					// set padding/margin
					e.HorizontalMargin = this.OverlayTextHorizontalMargin;
					e.VerticalPadding = this.OverlayTextVerticalPadding;
					e.VerticalMargin = this.OverlayTextVerticalMargin;
					e.HorizontalPadding = this.OverlayTextHorizontalPadding;

					// StylingOverlayText handlers may change any of these fields. Anything they
					// set takes effect only through the validation and OverlayTextInfo step that
					// follows.
					if ( this.StylingOverlayText != null )
						this.StylingOverlayText( this, e );

					// validate
					OverlayTextUtil.ValidateEvent( e );

					// get collected info and update
					OverlayTextInfo tInfo = OverlayTextInfo.From( e );

					// These checks use the validated event values, so a handler can hide the
					// caption or blank its text here even though the checks above passed.
					if ( tInfo.TextVisible && !tInfo.TextEmpty )
					{
						// Exactly one text element and one background rectangle are used. They are
						// pooled on the view so redraws reuse the same elements.
						this.ValueOverlayView.OverlayTextPool.Count = 1;
						this.ValueOverlayView.OverlayRectPool.Count = 1;

						tInfo.TextFont = olFont;
						// Measurement uses the resolved font, so TextFont must be assigned first.
						tInfo.TextSize = View.MeasureText( tInfo.TextContent, tInfo.TextFont );
						
						tInfo.TextElement = this.ValueOverlayView.OverlayTextPool[ 0 ];
						tInfo.RectElement = this.ValueOverlayView.OverlayRectPool[ 0 ];
						
						// must set shape here
						if ( tInfo.ShapeIsHorizontal )
						{
							// The line spans the full world width, from world X 0 to 1, converted
							// to pixels. For example, if these map to 50 and 450, the shape is
							// Rect(50, value, 400, 1), a 1 px tall band at the line's position
							// that the caption is placed against.
							var start = SeriesViewer.FromWorld(new Point(0, double.NaN));
							var end = SeriesViewer.FromWorld(new Point(1, double.NaN));

							var length = end.X - start.X;

							tInfo.ShapeBounds = new Rect( start.X, value, length, 1 );	
						}
						else
						{
							// This is the vertical counterpart of the branch above. The band is 1
							// px wide at X = value and spans world Y 0 to 1.
							var start = SeriesViewer.FromWorld(new Point(double.NaN, 0));
							var end = SeriesViewer.FromWorld(new Point(double.NaN, 1));

							var length = end.Y - start.Y;

							tInfo.ShapeBounds = new Rect( value, start.Y, 1, length );	
						}
										
						// Font and metrics are applied after layout so the text element reflects
						// TextFont when it is drawn.
						OverlayTextUtil.UpdateOverlayText( tInfo );

						// ensure font
						View.EnsureFont( tInfo.TextElement, tInfo.TextFont );
						View.EnsureMetrics( tInfo.TextElement, tInfo.TextFont );
					}
				}
							
			}
			
			
			// Only the annotation for the axis that carries the value is shown. A vertical axis
			// gets the Y annotation, and any other axis gets the X annotation.
			bool isYorCatValue = this.Axis.IsVertical;

			// Make a new prepare settings and populate it.
			var prepareSettings = new AxisAnnotationFramePrepareSettings();
			prepareSettings.XAxisAnnotationBackground = this.AxisAnnotationBackground;
			prepareSettings.XAxisAnnotationTextColor = this.AxisAnnotationTextColor;
			prepareSettings.XAxisAnnotationOutline = this.AxisAnnotationOutline;
			prepareSettings.XAxisAnnotationBackgroundCornerRadius = this.AxisAnnotationBackgroundCornerRadius;
			prepareSettings.XAxisAnnotationPadding = this.AxisAnnotationPadding;
			prepareSettings.XAxisAnnotationStrokeThickness = this.AxisAnnotationStrokeThickness;
			prepareSettings.ShowXAnnotation = !isYorCatValue && this.IsAxisAnnotationEnabled;
			prepareSettings.YAxisAnnotationBackground = this.AxisAnnotationBackground;
			prepareSettings.YAxisAnnotationTextColor = this.AxisAnnotationTextColor;
			prepareSettings.YAxisAnnotationOutline = this.AxisAnnotationOutline;
			prepareSettings.YAxisAnnotationBackgroundCornerRadius = this.AxisAnnotationBackgroundCornerRadius;
			prepareSettings.YAxisAnnotationPadding = this.AxisAnnotationPadding;
			prepareSettings.YAxisAnnotationStrokeThickness = this.AxisAnnotationStrokeThickness;
			prepareSettings.ShowYAnnotation = isYorCatValue && this.IsAxisAnnotationEnabled;
			// Both coordinates get the same scaled value because only one of the X and Y
			// annotations is enabled. The other coordinate is ignored.
			AxisAnnotationFrameManager.Prepare(this._annotationFrame,
				new Point(value, value),
				this,
				this.SeriesViewer,
				GetEffectiveViewport(),
				thisBrush,
				prepareSettings);
			
			// The same precision and format-label handler are passed for both the X and Y roles,
			// because only one of them is ever shown.
			AxisAnnotationFrameManager.UpdateAnnoations(this,
				this._annotationFrame, createAnnotations,
				this._annotations, this._annotatedAxes,
				forceAxisUpdate,
				this.AxisAnnotationInterpolatedValuePrecision,
				this.AxisAnnotationInterpolatedValuePrecision,
				this.AxisAnnotationFormatLabel,
				this.AxisAnnotationFormatLabel);
            
		}
		#endregion
		#endregion

		#region IsValueOverlay

		/// <summary>
		/// Gets a value indicating whether the series represents a ValueOverlay.
		/// </summary>
		public override bool IsValueOverlay
		{
			get { return true; }
		} 

		#endregion

		#region GetLabel
		/// <summary>
		/// Gets the string label for a specified value (based on the <see cref="Axis"/> that is assigned to the <see cref="ValueOverlay"/>.
		/// </summary>
		/// <param name="value">The value for which to retrieve the label.</param>
		/// <returns>The string label (based on the <see cref="Axis"/>, which is assigned to the <see cref="ValueOverlay"/>.</returns>
		public string GetLabel( double value )
		{
			if ( this.Axis != null )
			{
				return this.Axis.GetValueLabel( value );
			}

			return null;
		}
		#endregion

		#region LabelResolved
		/// <summary>
		/// Returns the value to use to format the tooltip through the TooltipLabelFormat
		/// for the ValueOverlay
		/// (e.g. "_l = value = Value: {0}").
		/// </summary>
		public string LabelResolved
		{
			get
			{
				// The axis label is used when an axis exists. Otherwise the raw value is formatted
				// with up to two decimals, so 3.14159 gives "3.14" and 2 gives "2". A date value
				// falls back to its tick count.
				string resolved = this.GetLabel( this.ResolveActualValue( ) );
				if ( resolved == null )
				{
					return string.Format( "{0:0.##}", this.ResolveActualValue( ) );
				}
				else
				{
					return resolved;
				}
			}
		}
		#endregion

		#region OverlayTextLocation

		/// <summary>
		/// Gets or sets the <see cref="OverlayTextLocation"/> used for layout of the <see cref="ValueOverlay"/>.
		/// </summary>		
		[WidgetDefaultString( "auto" )]
		public OverlayTextLocation OverlayTextLocation
		{
			get
			{
				return ( OverlayTextLocation )this.GetValue( ValueOverlay.OverlayTextLocationProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextLocationProperty, value );
			}
		}

		#endregion

		#region OverlayTextHorizontalMargin
		/// <summary>
		/// Gets or sets the horizontal margin for <see cref="OverlayText" />.
		/// </summary>
		[WidgetDefaultNumber( double.NaN )]
		public double OverlayTextHorizontalMargin
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextHorizontalMarginProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextHorizontalMarginProperty, value );
			}
		}
		#endregion

		#region OverlayTextVerticalMargin

		/// <summary>
		/// Gets or sets the vertical margin for <see cref="OverlayText" />.
		/// </summary>
		[WidgetDefaultNumber( double.NaN )]
		public double OverlayTextVerticalMargin
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextVerticalMarginProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextVerticalMarginProperty, value );
			}
		}

		#endregion

		#region OverlayTextHorizontalPadding
		/// <summary>
		/// Gets or sets the horizontal padding for the <see cref="OverlayText" />.
		/// </summary>
		[WidgetDefaultNumber( double.NaN )]
		public double OverlayTextHorizontalPadding
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextHorizontalPaddingProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextHorizontalPaddingProperty, value );
			}
		}
		#endregion

		#region OverlayTextVerticalPadding
		/// <summary>
		/// Gets or sets the vertical padding for <see cref="OverlayText" />.
		/// </summary>
		[WidgetDefaultNumber( double.NaN )]
		public double OverlayTextVerticalPadding
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextVerticalPaddingProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextVerticalPaddingProperty, value );
			}
		}
		#endregion

		#region OverlayTextAngle
		/// <summary>
		/// Gets or sets an angle by which to rotate the <see cref="OverlayText" />.
		/// </summary>
		[WidgetDefaultNumber( double.NaN )]
		public double OverlayTextAngle
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextAngleProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextAngleProperty, value );
			}
		}

		#endregion
		
		#region OverlayTextColor

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> for the <see cref="OverlayText"/>.
		/// </summary>
		public Brush OverlayTextColor
		{
			get
			{
				return ( Brush )this.GetValue( ValueOverlay.OverlayTextColorProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextColorProperty, value );
			}
		}
		#endregion

		#region OverlayTextBackground

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> for displaying background for the <see cref="OverlayText"/>.
		/// </summary>
		public Brush OverlayTextBackground
		{
			get
			{
				return ( Brush )this.GetValue( ValueOverlay.OverlayTextBackgroundProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBackgroundProperty, value );
			}
		}
		#endregion
		
		#region OverlayTextBorderColor

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> for displaying the border color for the <see cref="OverlayText"/>.
		/// </summary>
		public Brush OverlayTextBorderColor
		{
			get
			{
				return ( Brush )this.GetValue( ValueOverlay.OverlayTextBorderColorProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBorderColorProperty, value );
			}
		}
		#endregion

		#region OverlayTextBorderRadius
		/// <summary>
		/// Gets or sets the border radius for the <see cref="OverlayText"/>.
		/// </summary>
		[WidgetDefaultNumber(double.NaN ) ]
		public double OverlayTextBorderRadius
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextBorderRadiusProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBorderRadiusProperty, value );
			}
		}
		#endregion

		#region OverlayTextBorderThickness

		/// <summary>
		/// Gets or sets the border thickness for the <see cref="OverlayText"/>.
		/// </summary>
		[WidgetDefaultNumber( 1 )]
		public double OverlayTextBorderThickness
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextBorderThicknessProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBorderThicknessProperty, value );
			}
		}
		#endregion

		#region OverlayTextVisible
		/// <summary>
		/// Gets or sets whether the <see cref="OverlayText"/> is visible.
		/// </summary>
		[WidgetDefaultBoolean( true ) ]
		public bool OverlayTextVisible
		{
			get
			{
				return ( bool )this.GetValue( ValueOverlay.OverlayTextVisibleProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextVisibleProperty, value );
			}
		}
		#endregion

		#region OverlayText

		/// <summary>
		/// Gets or sets the text block content for the <see cref="ValueOverlay"/>.
		/// </summary>
		[XamTwoWayProperty( true )]
		[WidgetDefaultString( "null" )]
		public string OverlayText
		{
			get
			{
				return ( string )this.GetValue( ValueOverlay.OverlayTextProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextProperty, value );
			}
		}
		#endregion

		#region OverlayTextColorShift
		/// <summary>
		/// Gets or sets the color shift to apply to the <see cref="ActualBrush"/> of the annotations.
		/// </summary>
		[WidgetDefaultNumber( double.NaN )]
		public double OverlayTextColorShift
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextColorShiftProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextColorShiftProperty, value );
			}
		}
		#endregion

		#region OverlayTextColorMode

		/// <summary>
		/// Gets or sets the action to use by default for coloring the <see cref="OverlayText"/>.
		/// </summary>
		[WidgetDefaultString( "auto" )]
		public AnnotationAppearanceMode OverlayTextColorMode
		{
			get
			{
				return ( AnnotationAppearanceMode )this.GetValue( ValueOverlay.OverlayTextColorModeProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextColorModeProperty, value );
			}
		}
		#endregion

		#region OverlayTextColorMatchLayer

		/// <summary>
		/// Gets or sets the flag for the <see cref="OverlayText"/> to match actual slice coloring if no alternative format is provided
		/// </summary>
		[WidgetDefaultBoolean( true ) ]
		public bool OverlayTextColorMatchLayer
		{
			get
			{
				return ( bool )this.GetValue( ValueOverlay.OverlayTextColorMatchLayerProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextColorMatchLayerProperty, value );
			}
		}
		#endregion
		
		#region OverlayTextBackgroundShift
		/// <summary>
		/// Gets or sets the color shift to apply to the <see cref="ActualBrush"/> of the annotations.
		/// </summary>
		[WidgetDefaultNumber( double.NaN ) ]
		public double OverlayTextBackgroundShift
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextBackgroundShiftProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBackgroundShiftProperty, value );
			}
		}
		#endregion

		#region OverlayTextBackgroundMode

		/// <summary>
		/// Gets or sets the action to use by default for coloring the overlay background.
		/// </summary>
		[WidgetDefaultString( "auto" )]
		public AnnotationAppearanceMode OverlayTextBackgroundMode
		{
			get
			{
				return ( AnnotationAppearanceMode )this.GetValue( ValueOverlay.OverlayTextBackgroundModeProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBackgroundModeProperty, value );
			}
		}
		#endregion

		#region OverlayTextBackgroundMatchLayer

		/// <summary>
		/// Gets or sets the flag for the <see cref="OverlayText"/> to match actual slice coloring if no alternative format is provided
		/// </summary>
		[WidgetDefaultBoolean( false ) ]
		public bool OverlayTextBackgroundMatchLayer
		{
			get
			{
				return ( bool )this.GetValue( ValueOverlay.OverlayTextBackgroundMatchLayerProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBackgroundMatchLayerProperty, value );
			}
		}
		#endregion

		#region OverlayTextBorderShift
		/// <summary>
		/// Gets or sets the color shift to apply to the <see cref="ActualBrush"/> of the annotations.
		/// </summary>
		[WidgetDefaultNumber( double.NaN ) ]
		public double OverlayTextBorderShift
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextBorderShiftProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBorderShiftProperty, value );
			}
		}
		#endregion

		#region OverlayTextBorderMode
		/// <summary>
		/// Gets or sets the action to use by default for coloring the <see cref="OverlayText"/> border.
		/// </summary>
		[WidgetDefaultString( "auto" )]
		public AnnotationAppearanceMode OverlayTextBorderMode
		{
			get
			{
				return ( AnnotationAppearanceMode )this.GetValue( ValueOverlay.OverlayTextBorderModeProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBorderModeProperty, value );
			}
		}
		#endregion

		#region OverlayTextBorderMatchLayer
		/// <summary>
		/// Gets or sets the flag for the <see cref="OverlayText"/> to match actual slice coloring if no alternative format is provided
		/// </summary>
		[WidgetDefaultBoolean( false ) ]
		public bool OverlayTextBorderMatchLayer
		{
			get
			{
				return ( bool )this.GetValue( ValueOverlay.OverlayTextBorderMatchLayerProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextBorderMatchLayerProperty, value );
			}
		}
		
		#endregion

		#region Font Properties

		#region OverlayTextFontFamily

		/// <summary>
		/// Gets or sets the font family to use for the value overlay text.
		/// </summary>
		public FontFamily OverlayTextFontFamily
		{
			get
			{
				return ( FontFamily )this.GetValue( ValueOverlay.OverlayTextFontFamilyProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextFontFamilyProperty, value );
			}
		}

		#endregion

		#region OverlayTextFontSize

		/// <summary>
		/// Gets or sets the font size to use for the value overlay text.
		/// </summary>
		public double OverlayTextFontSize
		{
			get
			{
				return ( double )this.GetValue( ValueOverlay.OverlayTextFontSizeProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextFontSizeProperty, value );
			}
		}

		#endregion

		#region OverlayTextFontStretch

		/// <summary>
		/// Gets or sets the font stretch to use for the value overlay text.
		/// </summary>
		public FontStretch OverlayTextFontStretch
		{
			get
			{
				return ( FontStretch )this.GetValue( ValueOverlay.OverlayTextFontStretchProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextFontStretchProperty, value );
			}
		}

		#endregion

		#region OverlayTextFontStyle

		/// <summary>
		/// Gets or sets the font style to use for the value overlay text.
		/// </summary>
		public FontStyle OverlayTextFontStyle
		{
			get
			{
				return ( FontStyle )this.GetValue( ValueOverlay.OverlayTextFontStyleProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextFontStyleProperty, value );
			}
		}

		#endregion

		#region OverlayTextFontWeight

		/// <summary>
		/// Gets or sets the font weight to use for the value overlay.
		/// </summary>
		public FontWeight OverlayTextFontWeight
		{
			get
			{
				return ( FontWeight )this.GetValue( ValueOverlay.OverlayTextFontWeightProperty );
			}
			set
			{
				this.SetValue( ValueOverlay.OverlayTextFontWeightProperty, value );
			}
		}
		#endregion

		/// <summary>
		/// UpdateAnnotation reads the font from here. Setting it directly bypasses the font
		/// properties until one of them changes again.
		/// </summary>
		internal FontInfo OverlayTextStyle
        {
            get
            {
                return _OverlayTextStyle;
            }
            set
            {
                _OverlayTextStyle = value;
            }
        }

		#endregion

		#endregion

		#region Dependency Properties
		#region Axis
		/// <summary>
		/// Identifies the <see cref="Axis"/> dependency property.
		/// </summary>
		/// <value>Identifies the <see cref="Axis"/> dependency property.</value>
		/// <seealso cref="Axis"/>
		/// <seealso cref="ValueOverlay.Axis"/>
		public static readonly DependencyProperty AxisProperty = DependencyProperty.Register( "Axis", typeof( Axis ), typeof( ValueOverlay ), new PropertyMetadata( ( s, e ) => ( ( ValueOverlay )s ).RaisePropertyChanged( "Axis", e.OldValue, e.NewValue ) ) );
		#endregion

		#region Value
		/// <summary>
		/// Identifies the <see cref="Value"/> dependency property.
		/// </summary>
		/// <value>Identifies the <see cref="Value"/> dependency property.</value>
		/// <seealso cref="Value"/>
		/// <seealso cref="ValueOverlay.Value"/>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register( "Value", typeof( double ), typeof( ValueOverlay ), new PropertyMetadata( ( double )0, ( s, e ) => ( ( ValueOverlay )s ).RaisePropertyChanged( "Value", e.OldValue, e.NewValue ) ) );
		#endregion

		#region DateValue

		/// <summary>
		/// Identifies the <see cref="DateValue"/> dependency property.
		/// </summary>
		/// <value>Identifies the <see cref="DateValue"/> dependency property.</value>
		/// <seealso cref="DateValue"/>
		/// <seealso cref="ValueOverlay.DateValue"/>
		public static readonly DependencyProperty DateValueProperty = DependencyProperty.Register( "DateValue", typeof( DateTime ), typeof( ValueOverlay ), new PropertyMetadata( DateTime.MinValue, ( s, e ) => ( ( ValueOverlay )s ).RaisePropertyChanged( "DateValue", e.OldValue, e.NewValue ) ) );
		#endregion

		#region Annotation Dependency Properties

		#region IsAxisAnnotationEnabled
		/// <summary>
		/// Identifies the <see cref="IsAxisAnnotationEnabled"/> dependency 
		/// property.
		/// </summary>
		/// <value>
		/// Identifies the <see cref="IsAxisAnnotationEnabled"/> dependency 
		/// property.
		/// </value>
		public static readonly DependencyProperty IsAxisAnnotationEnabledProperty =
			DependencyProperty.Register("IsAxisAnnotationEnabled",
			typeof(bool), typeof(ValueOverlay), new PropertyMetadata(false,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("IsAxisAnnotationEnabled",
			e.OldValue, e.NewValue)));
		#endregion

		#region AxisAnnotationTextColor
		/// <summary>
		/// Identifies the <see cref="AxisAnnotationTextColor"/> dependency 
		/// property.
		/// </summary>
		/// <value>
		/// Identifies the <see cref="AxisAnnotationTextColor"/> dependency 
		/// property.
		/// </value>
		public static readonly DependencyProperty AxisAnnotationTextColorProperty =
			DependencyProperty.Register("AxisAnnotationTextColor",
			typeof(Brush), typeof(ValueOverlay), new PropertyMetadata(null,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("AxisAnnotationTextColor",
			e.OldValue, e.NewValue)));
		#endregion

		#region AxisAnnotationBackground
		/// <summary>
		/// Identifies the <see cref="AxisAnnotationBackground"/> dependency 
		/// property.
		/// </summary>
		/// <value>
		/// Identifies the <see cref="AxisAnnotationBackground"/> dependency 
		/// property.
		/// </value>
		public static readonly DependencyProperty AxisAnnotationBackgroundProperty =
			DependencyProperty.Register("AxisAnnotationBackground",
			typeof(Brush), typeof(ValueOverlay), new PropertyMetadata(null,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("AxisAnnotationBackground",
			e.OldValue, e.NewValue)));
		#endregion

		#region AxisAnnotationBackgroundCornerRadius
		/// <summary>
		/// Identifies the <see cref="AxisAnnotationBackgroundCornerRadius"/> 
		/// dependency property.
		/// </summary>
		/// <value>
		/// Identifies the <see cref="AxisAnnotationBackgroundCornerRadius"/> 
		/// dependency property.
		/// </value>
		public static readonly DependencyProperty AxisAnnotationBackgroundCornerRadiusProperty =
			DependencyProperty.Register("AxisAnnotationBackgroundCornerRadius",
			typeof(double), typeof(ValueOverlay), new PropertyMetadata(DeviceUtils.ToPixelUnits(3),
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("AxisAnnotationBackgroundCornerRadius",
			e.OldValue, e.NewValue)));
		#endregion

		#region AxisAnnotationInterpolatedValuePrecision
		/// <summary>
		/// Identifies the <see cref="AxisAnnotationInterpolatedValuePrecision"/>
		/// dependency property.
		/// </summary>
		/// <value>
		/// Identifies the <see cref="AxisAnnotationInterpolatedValuePrecision"/>
		/// dependency property.
		/// </value>
		public static readonly DependencyProperty AxisAnnotationInterpolatedValuePrecisionProperty =
			DependencyProperty.Register("AxisAnnotationInterpolatedValuePrecision",
			typeof(int), typeof(ValueOverlay), new PropertyMetadata(-1,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("AxisAnnotationInterpolatedValuePrecision",
			e.OldValue, e.NewValue)));
		#endregion

		#region AxisAnnotationOutline
		/// <summary>
		/// Identifies the <see cref="AxisAnnotationOutline"/> dependency 
		/// property.
		/// </summary>
		/// <value>
		/// Identifies the <see cref="AxisAnnotationOutline"/> dependency 
		/// property.
		/// </value>
		public static readonly DependencyProperty AxisAnnotationOutlineProperty =
			DependencyProperty.Register("AxisAnnotationOutline",
			typeof(Brush), typeof(ValueOverlay), new PropertyMetadata(null,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("AxisAnnotationOutline",
			e.OldValue, e.NewValue)));
		#endregion

		#region AxisAnnotationPadding
		/// <summary>
		/// Identifies the <see cref="AxisAnnotationPadding"/> dependency 
		/// property.
		/// </summary>
		/// <value>
		/// Identifies the <see cref="AxisAnnotationPadding"/> dependency 
		/// property.
		/// </value>
		public static readonly DependencyProperty AxisAnnotationPaddingProperty =
			DependencyProperty.Register("AxisAnnotationPadding",
			typeof(Thickness), typeof(ValueOverlay),
			new PropertyMetadata(new Thickness(double.NaN, double.NaN, double.NaN, double.NaN),
			(sender, e) => (sender as ValueOverlay).RaisePropertyChanged("AxisAnnotationPadding",
			e.OldValue, e.NewValue)));
		#endregion

		#region AxisAnnotationStrokeThickness
		/// <summary>
		/// Identifies the <see cref="AxisAnnotationStrokeThickness"/> dependency 
		/// property.
		/// </summary>
		/// <value>
		/// Identifies the <see cref="AxisAnnotationStrokeThickness"/> dependency 
		/// property.
		/// </value>
		public static readonly DependencyProperty AxisAnnotationStrokeThicknessProperty =
			DependencyProperty.Register("AxisAnnotationStrokeThickness",
			typeof(double), typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("AxisAnnotationStrokeThickness",
			e.OldValue, e.NewValue)));
		#endregion

		#region Overlay Text Dependency Properties

		#region OverlayTextLocation
		/// <summary>
		/// Identifies the <see cref="OverlayTextLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextLocationProperty =
			DependencyProperty.Register("OverlayTextLocation",
			typeof(OverlayTextLocation), typeof(ValueOverlay),
			new PropertyMetadata(Charts.OverlayTextLocation.Auto,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextLocation",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextHorizontalMargin
		/// <summary>
		/// Identifies the <see cref="OverlayTextHorizontalMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextHorizontalMarginProperty =
			DependencyProperty.Register("OverlayTextHorizontalMargin", typeof(double),
			typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextHorizontalMargin",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextVerticalMargin

		/// <summary>
		/// Identifies the <see cref="OverlayTextVerticalMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVerticalMarginProperty =
			DependencyProperty.Register("OverlayTextVerticalMargin", typeof(double),
			typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextVerticalMargin",
			e.OldValue, e.NewValue)));

		#endregion

		#region OverlayTextHorizontalPadding
		/// <summary>
		/// Identifies the <see cref="OverlayTextHorizontalPadding"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextHorizontalPaddingProperty =
			DependencyProperty.Register("OverlayTextHorizontalPadding", typeof(double),
			typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextHorizontalPadding",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextVerticalPadding
		/// <summary>
		/// Identifies the <see cref="OverlayTextVerticalPadding"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVerticalPaddingProperty =
			DependencyProperty.Register("OverlayTextVerticalPadding", typeof(double),
			typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextVerticalPadding",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextAngle
		/// <summary>
		/// Identifies the <see cref="OverlayTextAngle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextAngleProperty =
			DependencyProperty.Register("OverlayTextAngle", typeof(double),
			typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextAngle",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextColor

		/// <summary>
		/// The null default lets OverlayTextColorMatchLayer supply the layer brush instead.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorProperty =
			DependencyProperty.Register("OverlayTextColor",
			typeof(Brush), typeof(ValueOverlay), new PropertyMetadata(null,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextColor",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBackground
		/// <summary>
		/// Identifies the <see cref="OverlayTextBackground"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundProperty =
			DependencyProperty.Register("OverlayTextBackground",
			typeof(Brush), typeof(ValueOverlay), new PropertyMetadata(null,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBackground",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBorderColor
		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderColorProperty =
			DependencyProperty.Register("OverlayTextBorderColor",
			typeof(Brush), typeof(ValueOverlay), new PropertyMetadata(null,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBorderColor",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBorderRadius
		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderRadius"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderRadiusProperty =
			DependencyProperty.Register("OverlayTextBorderRadius",
			typeof(double), typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBorderRadius",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBorderThickness
		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderThickness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderThicknessProperty =
			DependencyProperty.Register("OverlayTextBorderThickness",
			typeof(double), typeof(ValueOverlay), new PropertyMetadata(1d,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBorderThickness",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextVisible

		/// <summary>
		/// Identifies the <see cref="OverlayTextVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVisibleProperty =
			DependencyProperty.Register("OverlayTextVisible",
			typeof(bool), typeof(ValueOverlay), new PropertyMetadata(true,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextVisible",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayText

		/// <summary>
		/// Identifies the <see cref="OverlayText"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextProperty =
			DependencyProperty.Register("OverlayText",
			typeof(string), typeof(ValueOverlay), new PropertyMetadata(null,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayText",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextColorShift

		/// <summary>
		/// Identifies the <see cref="OverlayTextColorShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorShiftProperty =
			DependencyProperty.Register("OverlayTextColorShift",
			typeof(double), typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextColorShift",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextColorMode
		/// <summary>
		/// Identifies the <see cref="OverlayTextColorMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorModeProperty =
			DependencyProperty.Register("OverlayTextColorMode",
			typeof(AnnotationAppearanceMode), typeof(ValueOverlay),
			new PropertyMetadata(AnnotationAppearanceMode.Auto,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextColorMode",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextColorMatchLayer
		/// <summary>
		/// Identifies the <see cref="OverlayTextColorMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorMatchLayerProperty =
			DependencyProperty.Register("OverlayTextColorMatchLayer",
			typeof(bool), typeof(ValueOverlay), new PropertyMetadata(true,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextColorMatchLayer",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBackgroundShift
		/// <summary>
		/// Identifies the <see cref="OverlayTextBackgroundShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundShiftProperty =
			DependencyProperty.Register("OverlayTextBackgroundShift",
			typeof(double), typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBackgroundShift",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBackgroundMode
		/// <summary>
		/// Identifies the <see cref="OverlayTextBackgroundMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundModeProperty =
			DependencyProperty.Register("OverlayTextBackgroundMode",
			typeof(AnnotationAppearanceMode), typeof(ValueOverlay),
			new PropertyMetadata(AnnotationAppearanceMode.Auto,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBackgroundMode",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBackgroundMatchLayer

		/// <summary>
		/// Identifies the <see cref="OverlayTextBackgroundMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundMatchLayerProperty =
			DependencyProperty.Register("OverlayTextBackgroundMatchLayer",
			typeof(bool), typeof(ValueOverlay), new PropertyMetadata(false,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBackgroundMatchLayer",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBorderShift
		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderShiftProperty =
			DependencyProperty.Register("OverlayTextBorderShift",
			typeof(double), typeof(ValueOverlay), new PropertyMetadata(double.NaN,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBorderShift",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBorderMode
		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderModeProperty =
			DependencyProperty.Register("OverlayTextBorderMode",
			typeof(AnnotationAppearanceMode), typeof(ValueOverlay),
			new PropertyMetadata(AnnotationAppearanceMode.Auto,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBorderMode",
			e.OldValue, e.NewValue)));
		#endregion

		#region OverlayTextBorderMatchLayer
		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderMatchLayerProperty =
			DependencyProperty.Register("OverlayTextBorderMatchLayer",
			typeof(bool), typeof(ValueOverlay), new PropertyMetadata(false,
			(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextBorderMatchLayer",
			e.OldValue, e.NewValue)));

		#endregion


		#region Font

		#region OverlayTextFontFamily

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontFamilyProperty =
			DependencyProperty.Register("OverlayTextFontFamily",
			typeof(FontFamily), typeof(ValueOverlay),
			new PropertyMetadata(Defaults.DataAnnotationOverlayFontFamily,
			( s, e ) => ( ( ValueOverlay )s ).RaisePropertyChanged( "OverlayTextFontFamily",
			e.OldValue, e.NewValue)));

		#endregion

		#region OverlayTextFontSize

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontSizeProperty =
			DependencyProperty.Register("OverlayTextFontSize",
			typeof(double), typeof(ValueOverlay),
			new PropertyMetadata(Defaults.DataAnnotationOverlayFontSize,
			( s, e ) => ( ( ValueOverlay )s ).RaisePropertyChanged( "OverlayTextFontSize",
			e.OldValue, e.NewValue)));

		#endregion

		#region OverlayTextFontStretch

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontStretchProperty =
			DependencyProperty.Register("OverlayTextFontStretch",
			typeof(FontStretch), typeof(ValueOverlay),
			new PropertyMetadata(Defaults.DataAnnotationOverlayFontStretch,
			( s, e ) => ( ( ValueOverlay )s ).RaisePropertyChanged( "OverlayTextFontStretch",
			e.OldValue, e.NewValue)));

		#endregion

		#region OverlayTextFontStyle

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontStyleProperty =
			DependencyProperty.Register("OverlayTextFontStyle",
			typeof(FontStyle), typeof(ValueOverlay),
			new PropertyMetadata(Defaults.DataAnnotationOverlayFontStyle,
			( s, e ) => ( ( ValueOverlay )s ).RaisePropertyChanged( "OverlayTextFontStyle",
			e.OldValue, e.NewValue)));

		#endregion

		#region OverlayTextFontWeight

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontWeightProperty =
			DependencyProperty.Register("OverlayTextFontWeight",
				typeof(FontWeight), typeof(ValueOverlay),
				new PropertyMetadata(Defaults.DataAnnotationOverlayFontWeight,
				(s, e) => ((ValueOverlay)s).RaisePropertyChanged("OverlayTextFontWeight",
					e.OldValue, e.NewValue)));

		#endregion

		#endregion

		#endregion

		#endregion
		#endregion
	}
}
