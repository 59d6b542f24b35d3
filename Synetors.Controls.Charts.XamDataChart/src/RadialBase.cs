using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides a workflow layer for defining, manipulating and displaying radial series
	/// </summary>
	[WidgetModuleParent("RadialChart")]
	[AutoModuleName("DataChartRadial")]
	public abstract class RadialBase : MarkerSeries, IHasCategoryModePreference, IHasCategoryAxis
	{
		#region Constants

        internal const string AutoCalloutLabelPrecisionPropertyName = "AutoCalloutLabelPrecision";
		internal const string AutoCalloutPercentagePrecisionPropertyName = "AutoCalloutPercentagePrecision";
		internal const string AutoCalloutLabelValueSeparatorPropertyName = "AutoCalloutLabelValueSeparator";
		internal const string LegendRadialLabelModePropertyName = "LegendRadialLabelMode";
        internal const string CategoryCollisionModePropertyName = "CategoryCollisionMode";
        internal const string AutoCalloutRadialLabelModePropertyName = "AutoCalloutRadialLabelMode";
        internal const string AutoCalloutOthersLabelFormatPropertyName = "AutoCalloutOthersLabelFormat";
        internal const string AutoCalloutOthersLabelFormatSpecifiersPropertyName = "AutoCalloutOthersLabelFormatSpecifiers";
        internal const string ProportionalRadialLabelFormatPropertyName = "ProportionalRadialLabelFormat";
        internal const string ProportionalRadialLabelFormatSpecifiersPropertyName = "ProportionalRadialLabelFormatSpecifiers";
        internal const string LegendProportionalRadialLabelFormatPropertyName = "LegendProportionalRadialLabelFormat";
        internal const string LegendProportionalRadialLabelFormatSpecifiersPropertyName = "LegendProportionalRadialLabelFormatSpecifiers";
        internal const string OthersProportionalRadialLabelFormatPropertyName = "OthersProportionalRadialLabelFormat";
        internal const string OthersCategoryBrushPropertyName = "OthersCategoryBrush";
        internal const string OthersCategoryOutlinePropertyName = "OthersCategoryOutline";
        internal const string OthersProportionalRadialLabelFormatSpecifiersPropertyName = "OthersProportionalRadialLabelFormatSpecifiers";
        internal const string OthersLegendProportionalRadialLabelFormatPropertyName = "OthersLegendProportionalRadialLabelFormat";
        internal const string OthersLegendProportionalRadialLabelFormatSpecifiersPropertyName = "OthersLegendProportionalRadialLabelFormatSpecifiers";
        protected internal const string IsCustomRadialStyleAllowedPropertyName = "IsCustomRadialStyleAllowed";
        protected internal const string IsCustomRadialMarkerStyleAllowedPropertyName = "IsCustomRadialMarkerStyleAllowed";
        internal const string TransitionInModePropertyName = "TransitionInMode";
        internal const string IsTransitionInEnabledPropertyName = "IsTransitionInEnabled";
        internal const string AngleAxisPropertyName = "AngleAxis";
        internal const string ValueAxisPropertyName = "ValueAxis";
        internal const string ClipSeriesToBoundsPropertyName = "ClipSeriesToBounds";
        #endregion //Constants

		#region Members

        /// <summary>
        /// Defines the series is compatible with the radial series rendering manager. Needs
        /// to be set to an instance in the constructor.
        /// </summary>
        protected RadialSeriesRenderManager RenderManager;

        [DartClientName("i_axes")]
        internal RadialAxes _axes;

		#endregion  // Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="RadialSeries"/> class.
		/// </summary>
		internal RadialBase()
			: base()
		{
			// The frame preparer and the render manager must exist before any render, because
			// RenderSeriesOverride and the subclasses use them.
			this.SourceFramePreparer = new CategoryTransitionSourceFramePreparer();
            this.RenderManager = new RadialSeriesRenderManager();
		}
		#endregion //Constructor

		#region Overrides

        /// <summary>
        /// Called when the series view is created.
        /// </summary>
        protected internal override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            // The view must be a RadialBaseView, because bucket calculation and frame rendering go
            // through RadialView.
            this.RadialView = (RadialBaseView)view;
        }

        /// <summary>
        /// Three frames rotate roles during animation, between start (Previous), interpolated
        /// (Transition) and target (Current).
        /// </summary>
        internal RadialFrame PreviousFrame = new RadialFrame(4);
        internal RadialFrame TransitionFrame = new RadialFrame(4);
        internal RadialFrame CurrentFrame = new RadialFrame(4);

        internal abstract CategoryMode PreferredCategoryMode(CategoryAxisBase axis);

        /// <summary>
        /// Gets the offset value of the series.
        /// </summary>
        public abstract double GetOffsetValue();

        /// <summary>
        /// Gets the width of a category.
        /// </summary>
        [TreatAsPX]
        public abstract double GetCategoryWidth();

        [Unowned]
        internal abstract void PrepareFrame(RadialFrame radialFrame, RadialBaseView view);

        [Unowned]
        internal abstract void RenderFrame(RadialFrame radialFrame, RadialBaseView view);

        [Unowned]
        private void CheckFlush()
        {
            if (this.Animator.NeedsFlush)
            {
                this.Animator.Flush();
            }
        }

        CategoryMode IHasCategoryModePreference.PreferredCategoryMode(CategoryAxisBase axis)
        {
            return this.PreferredCategoryMode(axis);
        }

        CategoryAxisBase IHasCategoryAxis.CategoryAxis
        {
            get
            {
                return this.AngleAxis;
            }
        }

        protected internal override CategoryAxisBase GetCategoryAxisIfPresent()
        {
            return this.AngleAxis;
        }

        [TSSuppressSynthesizedInitializer]
        internal RadialBaseView RadialView
        {
            get;
            set;
        }

        /// <summary>
        /// Tests whether the series is over the specified point.
        /// </summary>
        /// <param name="position">The point on the current area chart to test against.</param>
        /// <param name="snapPosition">The snap position to get the collision from. This should be used when checking for a collision between the snap position and a hit test element.</param>
        /// <param name="isFinger">True if the input was touch</param>
        /// <returns>
        /// True if the series was over the point specified; otherwise false.
        /// </returns>
        /// <userlevel>Private</userlevel>
        protected virtual bool TestAreaOver(Point position, Point snapPosition, bool isFinger)
        {
            Rect window = this.View.WindowRect;
            Rect viewport = this.View.Viewport;
            Rect effectiveViewport = this.View.GetEffectiveViewport();

            Point[][] segs = this.GetLowStrokeSegments(position);

            // Inner point is the screen position at angle 0 on the inner radius extent. It is used
            // as the wedge apex, so the hit area is the slice from the inner radius out to the
            // stroke, not just the stroke itself.
            double innerX = this._axes.GetXValue(0, this.ValueAxis.InnerRadiusExtentScale, window, viewport, effectiveViewport);
            double innerY = this._axes.GetYValue(0, this.ValueAxis.InnerRadiusExtentScale, window, viewport, effectiveViewport);

            if (segs == null)
            {
                return false;
            }

            for (int i = 0; i < segs.Length; i++)
            {
                Point[] seg = segs[i];

                if (seg != null)
                {
                    // Polyline strokes close the polygon back through the inner point to the first
                    // point. Two-point strokes use a triangle. In both cases the two radial edges
                    // are tested with half the thickness plus the touch or mouse allowance.
                    if (seg.Length != 2)
                    {
                        // Hits are tested in increasing order of cost: the outer stroke, then both
                        // radial edges, then containment in the wedge polygon.
                        if (CoreGeometryUtil.IsPointNearPolyline(position, seg[0], seg, this.ActualThickness / 2 + this.GetHitTestAllowance(isFinger)))
                        {
                            return true;
                        }

                        if (CoreGeometryUtil.IsPointNearLineSegment(position, new Point(innerX, innerY), seg[0], this.ActualThickness / 2 + this.GetHitTestAllowance(isFinger)))
                        {
                            return true;
                        }

                        if (CoreGeometryUtil.IsPointNearLineSegment(position, seg[seg.Length - 1], new Point(innerX, innerY), this.ActualThickness / 2 + this.GetHitTestAllowance(isFinger)))
                        {
                            return true;
                        }

                        Point[] poly = new Point[seg.Length + 2];

                        for (int j = 0; j < seg.Length; j++)
                        {
                            poly[j] = seg[j];
                        }

                        poly[poly.Length - 2] = new Point(innerX, innerY);
                        poly[poly.Length - 1] = seg[0];

                        if (PolygonUtil.PolygonContainsPoint(poly, position))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (CoreGeometryUtil.IsPointNearLineSegment(position, seg[0], seg[1], this.ActualThickness / 2 + this.GetHitTestAllowance(isFinger)))
                        {
                            return true;
                        }

                        if (CoreGeometryUtil.IsPointNearLineSegment(position, new Point(innerX, innerY), seg[0], this.ActualThickness / 2 + this.GetHitTestAllowance(isFinger)))
                        {
                            return true;
                        }

                        if (CoreGeometryUtil.IsPointNearLineSegment(position, seg[1], new Point(innerX, innerY), this.ActualThickness / 2 + this.GetHitTestAllowance(isFinger)))
                        {
                            return true;
                        }

                        if (PolygonUtil.PolygonContainsPoint(
                                new Point[]
                                    {
                                        seg[0], seg[1],
                                        new Point(innerX, innerY),
                                        seg[0]
                                    },
                                    position
                            ))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Used to get the left and right segments of a specific radial category that a tooltip is over.
        /// </summary>
        /// <param name="position">The position to test at.</param>
        /// <returns>
        /// An array of point two tuples representing the segments.
        /// </returns>
        /// <userlevel>Private</userlevel>
        protected internal override Point[][] GetHighStrokeSegments(Point position)
        {
            RadialFrame currentFrame = (RadialFrame)this.GetActiveFrame();

            Rect window = this.View.WindowRect;
            Rect viewport = this.View.Viewport;
            Rect effectiveViewport = this.View.GetEffectiveViewport();

            // Buckets hold [angle, low radius, high radius]. High strokes use index 2 and low
            // strokes use index 1, and a null result means the position matches no bucket.
            double[][] localbucket = this.GetMatchingBuckets(
                this.GetCategoryAxisIfPresent(),
                currentFrame.Buckets,
                this.GetBucketSize(this.View), this.GetFirstBucket(this.View),
                this.ToWorldPosition(position), true);

            if (localbucket == null)
            {
                return null;
            }

            Debug.Assert(localbucket.Length == 2);

            double[] localb0 = localbucket[0],
                localb1 = localbucket[1];

            double oa_0_x = this._axes.GetXValue(localb0[0], localb0[2], window, viewport, effectiveViewport);
            double oa_0_y = this._axes.GetYValue(localb0[0], localb0[2], window, viewport, effectiveViewport);
            double oa_1_x = this._axes.GetXValue(localb1[0], localb1[2], window, viewport, effectiveViewport);
            double oa_1_y = this._axes.GetYValue(localb1[0], localb1[2], window, viewport, effectiveViewport);

            return new Point[][]
                   {
                       new Point[]
                       {
                           new Point(oa_0_x, oa_0_y),
                           new Point(oa_1_x, oa_1_y)
                       }
                   }
            ;
        }

        /// <summary>
        /// Used to get the inner segments of a specific radial category that a tooltip is over.
        /// </summary>
        /// <param name="position">The position to test at.</param>
        /// <returns>
        /// An array of point two tuples representing the segments.
        /// </returns>
        /// <userlevel>Private</userlevel>
        protected internal override Point[][] GetLowStrokeSegments(Point position)
        {
            RadialFrame currentFrame = (RadialFrame)this.GetActiveFrame();

            Rect window = this.View.WindowRect;
            Rect viewport = this.View.Viewport;
            Rect effectiveViewport = this.View.GetEffectiveViewport();

            double[][] localbucket = this.GetMatchingBuckets(
                this.GetCategoryAxisIfPresent(),
                currentFrame.Buckets,
                this.GetBucketSize(this.View), this.GetFirstBucket(this.View),
                this.ToWorldPosition(position), true);

            if (localbucket == null)
            {
                return null;
            }

            Debug.Assert(localbucket.Length == 2);

            double[] localb0 = localbucket[0],
                localb1 = localbucket[1];

            return new Point[][]
                   {
                       new Point[]
                           {
                               new Point(this._axes.GetXValue(localb0[0], localb0[1], window, viewport, effectiveViewport),
                                         this._axes.GetYValue(localb0[0], localb0[1], window, viewport, effectiveViewport)),
                               new Point(this._axes.GetXValue(localb1[0], localb1[1], window, viewport, effectiveViewport),
                                         this._axes.GetYValue(localb1[0], localb1[1], window, viewport, effectiveViewport))
                           }
                   }
            ;
        }

        /// <summary>
        /// Tests whether the series is over a specific point.
        /// </summary>
        /// <param name="position">The point to test at.</param>
        /// <returns>True if the point is inside a marker or any part of the Series high/low stroke; otherwise, false.</returns>
        public override bool TestHit(Point position, bool isFinger)
        {
            if (this.TestHighLowStrokeOver(position, isFinger))
            {
                return true;
            }
            if (this.TestMarkersOver(position, isFinger))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// <para>
        /// Returns a set of items based on provided start and end indices.
        /// </para>
        /// </summary>
        /// <param name="startIndex">
        /// <para>
        /// The index to start the item request from, inclusive.
        /// </para>
        /// </param>
        /// <param name="endIndex">
        /// <para>
        /// The index to end the item request from, inclusive.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// An <see cref="Array" /> of items between the start and end indices inclusive.
        /// </para>
        /// </returns>
        [SuppressWidgetMember]
        [UnownedAttribute]
        public virtual object[] GetCategoryItems(int startIndex, int endIndex)
        {
			return null;
        }

        /// <summary>
        /// Gets a value corresponding to a position on the screen with the chart series' axes.
        /// </summary>
        /// <param name="pos">The point on the screen.</param>
        /// <returns>A value representing the desired important value in chart coordinates.</returns>
        public override Point GetUnscaledPosition(Point pos)
        {
            CategoryAngleAxis angleAxis = this.AngleAxis;
            NumericRadiusAxis valueAxis = this.ValueAxis;

            if (angleAxis == null || valueAxis == null || this.SeriesViewer == null)
            {
                return new Point(double.NaN, double.NaN);
            }

            double angle = double.NaN;
            double distance = double.NaN;

            this._axes.GetUnscaledValues(pos.X, pos.Y,
                this.SeriesViewer.ActualWindowRect,
                this.SeriesViewer.ViewportRect,
                this.GetEffectiveViewport(),
                out angle, out distance);

            return new Point(angle, distance);
        }

		#endregion // Overrides

		#region Properties

		#region AutoCalloutLabelPrecision

		/// <summary>
		/// Identifies the <see cref="AutoCalloutLabelPrecision"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AutoCalloutLabelPrecisionProperty =
			DependencyProperty.Register("AutoCalloutLabelPrecision", typeof(int), typeof(RadialBase), new PropertyMetadata(-1, new PropertyChangedCallback((sender, e) =>
			{
				((RadialBase)sender).RaisePropertyChanged("AutoCalloutLabelPrecision", e.OldValue, e.NewValue);
			})));

		/// <summary>
		/// Gets/sets the number of floating point digits to include in the callout when auto-generating callouts around radial elements
		/// </summary>
		[WidgetDefaultNumber(2)]
		public int AutoCalloutLabelPrecision
		{
			get
			{
				return (int)this.GetValue(RadialBase.AutoCalloutLabelPrecisionProperty);
			}
			set
			{
				this.SetValue(RadialBase.AutoCalloutLabelPrecisionProperty, value);
			}
		}

		#endregion // AutoCalloutLabelPrecision

		#region AutoCalloutPercentagePrecision

		/// <summary>
		/// Identifies the <see cref="AutoCalloutPercentagePrecision"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AutoCalloutPercentagePrecisionProperty =
			DependencyProperty.Register("AutoCalloutPercentagePrecision", typeof(int), typeof(RadialBase), new PropertyMetadata(2, new PropertyChangedCallback((sender, e) =>
			{
				((RadialBase)sender).RaisePropertyChanged("AutoCalloutPercentagePrecision", e.OldValue, e.NewValue);
			})));

		/// <summary>
		/// Gets/sets the number of floating point digits to include in the callout when auto-generating callouts around radial elements.
		/// </summary>
		[WidgetDefaultNumber(2)]
		public int AutoCalloutPercentagePrecision
		{
			get
			{
				return (int)this.GetValue(RadialBase.AutoCalloutPercentagePrecisionProperty);
			}
			set
			{
				this.SetValue(RadialBase.AutoCalloutPercentagePrecisionProperty, value);
			}
		}

		#endregion // AutoCalloutPercentagePrecision

		#region AutoCalloutLabelValueSeparator

		/// <summary>
		/// Identifies the <see cref="AutoCalloutLabelValueSeparator"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AutoCalloutLabelValueSeparatorProperty =
			DependencyProperty.Register("AutoCalloutLabelValueSeparator", typeof(string), typeof(RadialBase), new PropertyMetadata(" - ", new PropertyChangedCallback((sender, e) =>
			{
				((RadialBase)sender).RaisePropertyChanged("AutoCalloutLabelValueSeparator", e.OldValue, e.NewValue);
			})));

		/// <summary>
		/// Gets/sets the string that should be placed between the category and the value in the auto-generated callout when using <see cref="RadialLabelMode.CategoryValue"/>
		/// </summary>
		[WidgetDefaultString(" - ")]
		public string AutoCalloutLabelValueSeparator
		{
			get
			{
				return (string)this.GetValue(RadialBase.AutoCalloutLabelValueSeparatorProperty);
			}
			set
			{
				this.SetValue(RadialBase.AutoCalloutLabelValueSeparatorProperty, value);
			}
		}

		#endregion //AutoCalloutLabelValueSeparator

		#region Legend Radial Label Mode

        /// <summary>
        /// Gets or sets a value indicating how to resolve the labels displayed in the Legend.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property specifies whether the value, category, a combination of both or a proportional value should be used
        /// for each item displayed in the Legend.
        /// </para>
        /// </remarks>
		public static readonly DependencyProperty LegendRadialLabelModeProperty =
			DependencyProperty.Register("LegendRadialLabelMode", typeof(RadialLabelMode), typeof(RadialBase), new PropertyMetadata(RadialLabelMode.Auto, new PropertyChangedCallback((sender, e) =>
			{
				((RadialBase)sender).RaisePropertyChanged("LegendRadialLabelMode", e.OldValue, e.NewValue);
			})));

        /// <summary>
        /// Gets or sets a value indicating how to resolve the labels displayed in the Legend.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property specifies whether the value, category, a combination of both or a proportional value should be used
        /// for each item displayed in the Legend.
        /// </para>
        /// </remarks>
		[WidgetDefaultString("auto")]
		public RadialLabelMode LegendRadialLabelMode
		{
			get
			{
				return (RadialLabelMode)this.GetValue(LegendRadialLabelModeProperty);
			}
			set
			{
				this.SetValue(LegendRadialLabelModeProperty, value);
			}
		}

		
		#endregion //Legend Radial Label Mode

		#region CategoryCollisionMode

        /// <summary>
        /// Gets or sets whether to use the category collision axis feature
        /// </summary>
		public static readonly DependencyProperty CategoryCollisionModeProperty =
			DependencyProperty.Register("CategoryCollisionMode", typeof(CategoryCollisionMode), typeof(RadialBase), new PropertyMetadata(CategoryCollisionMode.MatchHeight, new PropertyChangedCallback((sender, e) =>
			{
				((RadialBase)sender).RaisePropertyChanged("CategoryCollisionMode", e.OldValue, e.NewValue);
			})));

        /// <summary>
        /// Gets or sets whether to use the category collision axis feature
        /// </summary>
		[WidgetDefaultString("MathchHeigh")]
		public CategoryCollisionMode CategoryCollisionMode
		{
			get
			{
				return (CategoryCollisionMode)this.GetValue(RadialBase.CategoryCollisionModeProperty);
			}
			set
			{
				this.SetValue(RadialBase.CategoryCollisionModeProperty, value);
			}
		}

        #endregion //CategoryCollisionMode

        #region Auto Callout Radial Label Mode

        /// <summary>
        /// Gets or sets a value indicating how to resolve callouts displayed with <see cref="RadialSeries"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property specifies whether the category, value or combination of both will be used as callout content.
        /// </para>
        /// </remarks>
		public static readonly DependencyProperty AutoCalloutRadialLabelModeProperty =
			DependencyProperty.Register("AutoCalloutRadialLabelMode", typeof(RadialLabelMode), typeof(RadialBase), new PropertyMetadata(RadialLabelMode.Auto, new PropertyChangedCallback((sender, e) =>
			{
				((RadialBase)sender).RaisePropertyChanged("AutoCalloutRadialLabelMode", e.OldValue, e.NewValue);
			})));

        /// <summary>
        /// Gets/sets a value indicating how to resolve the auto-generated callouts around radial series.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property specifies whether the value, category or a combination of both will be used when auto-generating callouts around radial elements.
        /// </para>
        /// </remarks>
		[WidgetDefaultString("auto")]
		public RadialLabelMode AutoCalloutRadialLabelMode
		{
			get
			{
				return (RadialLabelMode)this.GetValue(RadialBase.AutoCalloutRadialLabelModeProperty);
			}
			set
			{
				this.SetValue(RadialBase.AutoCalloutRadialLabelModeProperty, value);
			}
		}

		#endregion //Auto Callout Radial Label Mode

        #region Auto Callout Others Label Format

        /// <summary>
        /// Identifies the <see cref="AutoCalloutOthersLabelFormat"/> dependency property.
        /// </summary>
        /// <seealso cref="AutoCalloutOthersLabelFormat"/>
        public static readonly DependencyProperty AutoCalloutOthersLabelFormatProperty = DependencyProperty.Register("AutoCalloutOthersLabelFormat", typeof(string), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("AutoCalloutOthersLabelFormat", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the format string to use for resolving auto-generated callouts for pie items in the others bucket.
        /// </summary>
        [WidgetDefaultString("null")]
        public string AutoCalloutOthersLabelFormat
        {
            get
            {
                return (string)this.GetValue(AutoCalloutOthersLabelFormatProperty);
            }
            set
            {
                this.SetValue(AutoCalloutOthersLabelFormatProperty, value);
            }
        }

        #endregion //Auto Callout Others Label Format

        #region Auto Callout Others Label Format Specifiers

        /// <summary>
        /// Identifies the <see cref="AutoCalloutOthersLabelFormatSpecifiers"/> dependency property.
        /// </summary>
        /// <seealso cref="AutoCalloutOthersLabelFormatSpecifiers"/>
        public static readonly DependencyProperty AutoCalloutOthersLabelFormatSpecifiersProperty = DependencyProperty.Register("AutoCalloutOthersLabelFormatSpecifiers", typeof(object[]), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("AutoCalloutOthersLabelFormatSpecifiers", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the specifiers to use for the output of the <see cref="AutoCalloutOthersLabelFormat"/>
        /// </summary>
        [WidgetDefaultString("null"), JsonAPITreatAsCollection("FormatSpecifier"), JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] AutoCalloutOthersLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(AutoCalloutOthersLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(AutoCalloutOthersLabelFormatSpecifiersProperty, value);
            }
        }

        #endregion // Auto Callout Others Label Format Specifiers

        #region Proportional Radial Label Format

        /// <summary>
        /// Identifies the <see cref="ProportionalRadialLabelFormat"/> dependency property.
        /// </summary>
        /// <seealso cref="ProportionalRadialLabelFormat"/>
        public static readonly DependencyProperty ProportionalRadialLabelFormatProperty = DependencyProperty.Register("ProportionalRadialLabelFormat", typeof(string), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("ProportionalRadialLabelFormat", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the format string to use for resolving proportional radial labels at pie item middles, stroke ends, callouts etc.
        /// </summary>
        [WidgetDefaultString("null")]
        public string ProportionalRadialLabelFormat
        {
            get
            {
                return (string)this.GetValue(ProportionalRadialLabelFormatProperty);
            }
            set
            {
                this.SetValue(ProportionalRadialLabelFormatProperty, value);
            }
        }

        #endregion //Proportional Radial Label Format

        #region Proportional Radial Label Format Specifiers

        /// <summary>
        /// Identifies the <see cref="ProportionalRadialLabelFormatSpecifiers"/> dependency property.
        /// </summary>
        /// <seealso cref="ProportionalRadialLabelFormatSpecifiers"/>
        public static readonly DependencyProperty ProportionalRadialLabelFormatSpecifiersProperty = DependencyProperty.Register("ProportionalRadialLabelFormatSpecifiers", typeof(object[]), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("ProportionalRadialLabelFormatSpecifiers", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the specifiers to use for the output of the <see cref="ProportionalRadialLabelFormat"/>
        /// </summary>
        [WidgetDefaultString("null"), JsonAPITreatAsCollection("FormatSpecifier"), JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] ProportionalRadialLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(ProportionalRadialLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(ProportionalRadialLabelFormatSpecifiersProperty, value);
            }
        }

        #endregion //Proportional Radial Label Format Specifiers

        #region Legend Proportional Radial Label Format

        /// <summary>
        /// Identifies the <see cref="LegendProportionalRadialLabelFormat"/> dependency property.
        /// </summary>
        /// <seealso cref="LegendProportionalRadialLabelFormat"/>
        public static readonly DependencyProperty LegendProportionalRadialLabelFormatProperty = DependencyProperty.Register("LegendProportionalRadialLabelFormat", typeof(string), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("LegendProportionalRadialLabelFormat", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the format string to use for resolving proportional radial labels at legend items.
        /// </summary>
        [WidgetDefaultString("null")]
        public string LegendProportionalRadialLabelFormat
        {
            get
            {
                return (string)this.GetValue(LegendProportionalRadialLabelFormatProperty);
            }
            set
            {
                this.SetValue(LegendProportionalRadialLabelFormatProperty, value);
            }
        }

        #endregion //Legend Proportional Radial Label Format

        #region Legend Proportional Radial Label Format Specifiers

        /// <summary>
        /// Identifies the <see cref="LegendProportionalRadialLabelFormatSpecifiers"/> dependency property.
        /// </summary>
        /// <seealso cref="LegendProportionalRadialLabelFormatSpecifiers"/>
        public static readonly DependencyProperty LegendProportionalRadialLabelFormatSpecifiersProperty = DependencyProperty.Register("LegendProportionalRadialLabelFormatSpecifiers", typeof(object[]), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("LegendProportionalRadialLabelFormatSpecifiers", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the specifiers to use for the output of the <see cref="LegendProportionalRadialLabelFormat"/>
        /// </summary>
        [WidgetDefaultString("null"), JsonAPITreatAsCollection("FormatSpecifier"), JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] LegendProportionalRadialLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(LegendProportionalRadialLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(LegendProportionalRadialLabelFormatSpecifiersProperty, value);
            }
        }

        #endregion //Proportional Radial Label Format Specifiers

        #region Others Proportional Radial Label Format

        /// <summary>
        /// Identifies the <see cref="OthersProportionalRadialLabelFormat"/> dependency property.
        /// </summary>
        /// <seealso cref="OthersProportionalRadialLabelFormat"/>
        public static readonly DependencyProperty OthersProportionalRadialLabelFormatProperty = DependencyProperty.Register("OthersProportionalRadialLabelFormat", typeof(string), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("OthersProportionalRadialLabelFormat", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the format string to use for resolving proportional radial labels in the others bucket.
        /// </summary>
        [WidgetDefaultString("null")]
        public string OthersProportionalRadialLabelFormat
        {
            get
            {
                return (string)this.GetValue(OthersProportionalRadialLabelFormatProperty);
            }
            set
            {
                this.SetValue(OthersProportionalRadialLabelFormatProperty, value);
            }
        }

        #endregion //Others Proportional Radial Label Format

        #region OthersCategoryBrush

        /// <summary>
        /// Identifies the <see cref="OthersCategoryBrush"/> dependency property.
        /// </summary>
        /// <seealso cref="OthersCategoryBrush"/>
        public static readonly DependencyProperty OthersCategoryBrushProperty = DependencyProperty.Register("OthersCategoryBrush", typeof(Brush), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("OthersCategoryBrush", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the brush to use for the others bucket.
        /// </summary>
        public Brush OthersCategoryBrush
        {
            get
            {
                return (Brush)this.GetValue(OthersCategoryBrushProperty);
            }
            set
            {
                this.SetValue(OthersCategoryBrushProperty, value);
            }
        }

        #endregion //OthersCategoryBrush

        #region OthersCategoryOutline

        /// <summary>
        /// Identifies the <see cref="OthersCategoryOutline"/> dependency property.
        /// </summary>
        /// <seealso cref="OthersCategoryOutline"/>
        public static readonly DependencyProperty OthersCategoryOutlineProperty = DependencyProperty.Register("OthersCategoryOutline", typeof(Brush), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("OthersCategoryOutline", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the outline to use for the others bucket.
        /// </summary>
        public Brush OthersCategoryOutline
        {
            get
            {
                return (Brush)this.GetValue(OthersCategoryOutlineProperty);
            }
            set
            {
                this.SetValue(OthersCategoryOutlineProperty, value);
            }
        }

        #endregion //OthersCategoryOutline

        #region Others Proportional Radial Label Format Specifiers

        /// <summary>
        /// Identifies the <see cref="OthersProportionalRadialLabelFormatSpecifiers"/> dependency property.
        /// </summary>
        /// <seealso cref="OthersProportionalRadialLabelFormatSpecifiers"/>
        public static readonly DependencyProperty OthersProportionalRadialLabelFormatSpecifiersProperty = DependencyProperty.Register("OthersProportionalRadialLabelFormatSpecifiers", typeof(object[]), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("OthersProportionalRadialLabelFormatSpecifiers", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the specifiers to use for the output of the <see cref="OthersProportionalRadialLabelFormat"/>.
        /// This property is to be used together with <see cref="OthersProportionalRadialLabelFormat"/>.
        /// One example of resolving units formatted as currency is to set the OthersProportionalRadialLabelFormat to {U0:c}
        /// while also adding a UnitsBindingFormatterSpecifier to the FormatSpecifiers collection.
        /// </summary>
        [WidgetDefaultString("null"), JsonAPITreatAsCollection("FormatSpecifier"), JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] OthersProportionalRadialLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(OthersProportionalRadialLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(OthersProportionalRadialLabelFormatSpecifiersProperty, value);
            }
        }

        #endregion //Others Proportional Radial Label Format Specifiers

        #region Others Legend Proportional Radial Label Format

        /// <summary>
        /// Identifies the <see cref="OthersLegendProportionalRadialLabelFormat"/> dependency property.
        /// </summary>
        /// <seealso cref="OthersLegendProportionalRadialLabelFormat"/>
        public static readonly DependencyProperty OthersLegendProportionalRadialLabelFormatProperty = DependencyProperty.Register("OthersLegendProportionalRadialLabelFormat", typeof(string), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("OthersLegendProportionalRadialLabelFormat", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the format string to use for resolving proportional radial labels at legend items in the others bucket.
        /// </summary>
        [WidgetDefaultString("null")]
        public string OthersLegendProportionalRadialLabelFormat
        {
            get
            {
                return (string)this.GetValue(OthersLegendProportionalRadialLabelFormatProperty);
            }
            set
            {
                this.SetValue(OthersLegendProportionalRadialLabelFormatProperty, value);
            }
        }

        #endregion //Others Legend Proportional Radial Label Format

        #region Others Legend Proportional Radial Label Format Specifiers

        /// <summary>
        /// Identifies the <see cref="OthersLegendProportionalRadialLabelFormatSpecifiers"/> dependency property.
        /// </summary>
        /// <seealso cref="OthersLegendProportionalRadialLabelFormatSpecifiers"/>
        public static readonly DependencyProperty OthersLegendProportionalRadialLabelFormatSpecifiersProperty = DependencyProperty.Register("OthersLegendProportionalRadialLabelFormatSpecifiers", typeof(object[]), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("OthersLegendProportionalRadialLabelFormatSpecifiers", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the specifiers to use for the output of the <see cref="OthersLegendProportionalRadialLabelFormat"/>
        /// </summary>
        [WidgetDefaultString("null"), JsonAPITreatAsCollection("FormatSpecifier"), JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] OthersLegendProportionalRadialLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(OthersLegendProportionalRadialLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(OthersLegendProportionalRadialLabelFormatSpecifiersProperty, value);
            }
        }

        #endregion //Others Proportional Radial Label Format Specifiers

        /// <summary>
        /// Ensures an item is selected for multi-select 
        /// </summary>
        /// <param name="item"></param>
        protected internal override void EnsureItemSelected(object item)
        {
            // An others context has no single source item. It is selected at the last category
            // index of the axis instead of through the base lookup.
            if (this.AngleAxis != null && this.AngleAxis.IsPiecewise && ((ProportionalCategoryAngleAxis)this.AngleAxis).IsOthersContext(item))
            {
                if (this.IsInteractivityLoaded)
                {
                    this.SeriesInteractionManager.AddToSelection(this, item, this.AngleAxis.ItemsCount - 1);
                }
            }
            else
            {
                base.EnsureItemSelected(item);
            }
        }

        protected internal override bool HasItem(object item)
        {
            // An others context counts as an item of this series whenever the axis currently has
            // an others category.
            if (this.AngleAxis != null && this.AngleAxis.IsPiecewise && ((ProportionalCategoryAngleAxis)this.AngleAxis).HasOthersCategory)
            {
                if (((ProportionalCategoryAngleAxis)this.AngleAxis).IsOthersContext(item))
                {
                    return true;
                }
            }
            return base.HasItem(item);
        }

        /// <summary>
        /// Ensures an item is deselected.
        /// </summary>
        /// <param name="item"></param>
        internal override void EnsureItemDeselected(object item)
        {
            if (this.AngleAxis != null && this.AngleAxis.IsPiecewise && ((ProportionalCategoryAngleAxis)this.AngleAxis).IsOthersContext(item))
            {
                if (this.IsInteractivityLoaded)
                {
                    this.SeriesInteractionManager.RemoveFromSelection(this, item, this.AngleAxis.ItemsCount - 1);
                }
            }
            else
            {
                base.EnsureItemDeselected(item);
            }
        }

        /// <summary>
        /// Gets the visible points of interest for legend/callout content. Point data is output in absolute scales.
        /// </summary>
        /// <param name="points">[Out] A list that will be filled with the currently visible points of interest for this series.</param>
        /// <param name="useValueAsLabel">True to use the value as the label, and false to use the category as the label.</param>
        /// <param name="useInterpolatedValueForLabel">True to use the interpolated value as the label, and false to use the data item value if any is available.</param>
        /// <param name="labelPrecision">The number of digits the labels should round to. If using values as labels, then the values will be rounded to this amount of digits.</param>
        /// <param name="forLegend">True if looking for absolute points of interest which should be in relevant sample positions.</param>
        /// <returns>True if points of interest could be obtained, false otherwise.</returns>
        [SuppressWidgetMember]
        public override bool GetVisiblePointsOfInterest(List<SeriesPointOfInterest> points, bool useValueAsLabel, bool useInterpolatedValueForLabel, int labelPrecision, bool forLegend)
        {
            if (!this.HasMarkers)
            {
                return false;
            }

            CategoryAngleAxis catAxis = this.AngleAxis;

            ScalerParams prmX = new ScalerParams(
                this.SeriesViewer.ActualWindowRect,
                this.Viewport,
                catAxis.IsInverted);

            prmX.EffectiveViewportRect = this.GetEffectiveViewport(this.View);

            NumericRadiusAxis numAxis = this.ValueAxis;

            ScalerParams prmY = new ScalerParams(
                this.SeriesViewer.ActualWindowRect,
                this.Viewport,
                numAxis.IsInverted);

            prmY.EffectiveViewportRect = this.GetEffectiveViewport(this.View);


            int percentagePrecision = this.AutoCalloutPercentagePrecision;

            points.Clear();
            this.MarkerView.DoToAllMarkers((m) =>
            {
                if (m.Visibility == Visibility.Visible)
                {
                    SeriesPointOfInterest poi = new SeriesPointOfInterest();
                    double x = 0, y = 0;
                    // The marker centre is taken from its render transform offset plus half its
                    // desired size. For example, an offset of (100, 50) with a 10×10 marker gives
                    // (105, 55).
                    if (m.RenderTransform is MatrixTransform)
                    {
                        Point p = ((MatrixTransform)m.RenderTransform).Transform(new Point(0, 0));
                        x = p.X + m.DesiredSize.Width / 2;
                        y = p.Y + m.DesiredSize.Height / 2;
                    }
                    else
                    {
                        TranslateTransform tt = (TranslateTransform)m.RenderTransform;
                        x = tt.X + m.DesiredSize.Width / 2;
                        y = tt.Y + m.DesiredSize.Height / 2;
                    }

                    // Callout points outside the viewport are dropped, but legend points are kept
                    // regardless of position.
                    if (!forLegend && (x < this.Viewport.Left || x > this.Viewport.Right || y < this.Viewport.Top || y > this.Viewport.Bottom))
                    {
                        return;
                    }

                    object item = null;

                    if (m.Content != null)
                    {
                        item = ((DataContext)m.Content).Item;
                    }

                    // convert to absolute values
                    double valX;
                    double valY;
                    // The screen point is converted back to angle and radius values, and the
                    // radius is what the label uses as the value.
                    this._axes.GetUnscaledValues(x, y, this.View.WindowRect,
                        this.View.Viewport, this.View.GetEffectiveViewport(), out valX, out valY);

                    poi.XValue = valX;
                    poi.YValue = valY;

                    object labelVal = poi.YValue;

                    int labelIndex = m.CurrentIndex;

                    poi.Label = this.ResolveRadialLabel(
                        labelVal, item, labelIndex,
                        labelPrecision, percentagePrecision,
                        useInterpolatedValueForLabel, useValueAsLabel,
                        false);


                    poi.DataContext = (DataContext)m.Content;
                    
                    poi.ItemBrush = this.CachedActualBrush;
                    poi.Index = m.CurrentIndex;

                    // Item-wise colours replace the series brush with the brush for the marker's
                    // index.
                    if (this.UseItemWiseColors)
                    {
                        poi.ItemBrush = this.GetItemWiseBrush(m.CurrentIndex);
                    }

                    poi.TargetExclusion = this.GetSeriesValueCollisionGeometryFromIndex(m.CurrentIndex, m.MarkerBucket);

                    points.Add(poi);
                }
            });

            return true;
        }

        /// <summary>
        /// Containts the logic to get an item wise label for a specific index
        /// Returns the <see cref="ItemLegendLabel"/> if an item is defined for the index, otherwise null.
        /// </summary>
        protected override object GetItemWiseLabel(int i, bool forLegend)
        {
            object labelVal = null;

            if (this.FastItemsSource != null)
            {
                if (i >= 0 && i < this.FastItemsSource.Count)
                {
                    labelVal = this.FastItemsSource[i];
                }

                // The others index may lie outside FastItemsSource, so the aggregated others
                // context replaces the item lookup for that index.
                if (this.AngleAxis != null && this.AngleAxis.IsPiecewise && i == ((ProportionalCategoryAngleAxis)this.AngleAxis).OthersIndex)
                {
                    // Get the cached other's context representing all aggregated items
                    labelVal = ((ProportionalCategoryAngleAxis)this.AngleAxis).GetOthersContext(false);
                }
            }
            double itemVal = double.NaN;
            if (labelVal != null)
            {
                itemVal = this.GetValueForItem(labelVal);
            }
            // A negative AutoCalloutLabelPrecision (the default is -1) means that no precision was
            // chosen. Item-wise labels then round to 5 digits, whereas ApplyLabelPrecision with a
            // negative value would not round at all.
            int labelPrecision = this.AutoCalloutLabelPrecision >= 0 ? this.AutoCalloutLabelPrecision : 5;
            string label = this.ResolveRadialLabel(
                itemVal, labelVal, i,
                labelPrecision, this.AutoCalloutPercentagePrecision,
                false, false,
                forLegend);
            // A null resolved label defers to the base item-wise label.
            if (label != null)
            {
                return label;
            }

            return base.GetItemWiseLabel(i, forLegend);
        }

        /// <summary>
        /// Resolves a radial label based on the <see cref="AutoCalloutRadialLabelMode"/> or legend version.
        /// </summary>
        /// <param name="labelVal">The currecntly interpolated value.</param>
        /// <param name="item">The data item.</param>
        /// <param name="labelIndex">The data item index.</param>
        /// <param name="labelPrecision">The specified label precision.</param>
        /// <param name="percentagePrecision">The proportional or percentage value precision.</param>
        /// <param name="useInterpolatedValueForLabel">Indicates whether the value is the currently interpolated value or the resolved final value.</param>
        /// <param name="useValueAsLabel"></param>
        /// <param name="forLegend">Indicates whether to resolve the label for the <see cref="DataLegend"/>.</param>
        protected string ResolveRadialLabel(object labelVal, object item, int labelIndex, int labelPrecision, int percentagePrecision, bool useInterpolatedValueForLabel, bool useValueAsLabel, bool forLegend)
        {
            string label = null;
            // ResolveRadialLabel dereferences AngleAxis without a null check, so callers must only
            // call it with an angle axis attached.
            bool isOthersCategory = this.AngleAxis.IsPiecewise && ((ProportionalCategoryAngleAxis)this.AngleAxis).IsOthersContext(item);
            RadialLabelMode mode = this.AutoCalloutRadialLabelMode;

            if (forLegend)
            {
                mode = this.LegendRadialLabelMode;
            }

            // Auto resolves differently per target. For example, a legend shows "Apples", and a
            // callout shows "Apples - 12" with the default " - " separator.
            if (mode == RadialLabelMode.Auto)
            {
                if (forLegend)
                {
                    mode = RadialLabelMode.Category;
                }
                else
                {
                    mode = RadialLabelMode.CategoryValue;
                }
            }

            // A proportional format string takes precedence over the label mode entirely. When a
            // formatter applies, the mode chosen above is ignored.
            if ((forLegend && (this.LegendProportionalRadialLabelBindingFormatter != null || (isOthersCategory && this.OthersLegendProportionalRadialLabelBindingFormatter != null))) ||
                (!forLegend && (this.ProportionalRadialLabelBindingFormatter != null || (isOthersCategory && this.OthersProportionalRadialLabelBindingFormatter != null))))
            {
                double valRaw = this.GetRadialLabelValueRaw(labelVal, item, labelIndex, labelPrecision, useInterpolatedValueForLabel);
                double percentRaw = this.GetRadialPercentageValueRaw(labelVal, item, labelIndex, percentagePrecision, useInterpolatedValueForLabel);
                string labelRaw = this.GetRadialCategoryLabel(labelIndex);
                ProportionalRadialLabelContext labelContext = new ProportionalRadialLabelContext()
                {
                    Value = valRaw,
                    Percent = percentRaw,
                    Label = labelRaw,
                    Item = item
                };

                BindingFormatter formatter = null;

                // For the others slice, the others-specific formatter is preferred, falling back
                // to the general proportional formatter of the same kind (legend or callout). The
                // condition above guarantees that at least one of the two is non-null here.
                if (isOthersCategory) 
                {
                    if (forLegend)
                    {
                        formatter = this.OthersLegendProportionalRadialLabelBindingFormatter;
                    }
                    else
                    {
                        formatter = this.OthersProportionalRadialLabelBindingFormatter;
                    }

                    if (formatter == null)
                    {
                        if (forLegend)
                        {
                            formatter = this.LegendProportionalRadialLabelBindingFormatter;
                        }
                        else
                        {
                            formatter = this.ProportionalRadialLabelBindingFormatter;
                        }
                    }
                }
                else if (forLegend)
                {
                    formatter = this.LegendProportionalRadialLabelBindingFormatter;
                }
                else
                {
                    formatter = this.ProportionalRadialLabelBindingFormatter;
                }

                label = formatter.Format(labelContext);
            }
            else
            {
                switch (mode)
                {
                    case RadialLabelMode.Value:
                        label = this.GetRadialLabelValue(labelVal, item, labelIndex, labelPrecision, useInterpolatedValueForLabel);
                        break;
                    case RadialLabelMode.Percent:
                        label = this.GetRadialPercentageValue(labelVal, item, labelIndex, percentagePrecision, useInterpolatedValueForLabel);
                        break;
                    case RadialLabelMode.ValuePercent:
                        string value = this.GetRadialLabelValue(labelVal, item, labelIndex, labelPrecision, useInterpolatedValueForLabel);
                        string percentage = this.GetRadialPercentageValue(labelVal, item, labelIndex, percentagePrecision, useInterpolatedValueForLabel);
                        // Composite modes join the parts with AutoCalloutLabelValueSeparator. For
                        // example, CategoryValuePercent gives "Apples - 12 - 30%".
                        label = value + this.AutoCalloutLabelValueSeparator + percentage;
                        break;
                    case RadialLabelMode.Category:
                        label = this.GetRadialCategoryLabel(labelIndex);
                        break;
                    case RadialLabelMode.CategoryValue:
                        string val = this.GetRadialLabelValue(labelVal, item, labelIndex, labelPrecision, useInterpolatedValueForLabel);
                        label = this.GetRadialCategoryLabel(labelIndex) + this.AutoCalloutLabelValueSeparator + val;
                        break;
                    case RadialLabelMode.CategoryPercent:
                        string perc = this.GetRadialPercentageValue(labelVal, item, labelIndex, percentagePrecision, useInterpolatedValueForLabel);
                        label = this.GetRadialCategoryLabel(labelIndex) + this.AutoCalloutLabelValueSeparator + perc;
                        break;
                    case RadialLabelMode.CategoryValuePercent:
                        string valu = this.GetRadialLabelValue(labelVal, item, labelIndex, labelPrecision, useInterpolatedValueForLabel);
                        string perce = this.GetRadialPercentageValue(labelVal, item, labelIndex, percentagePrecision, useInterpolatedValueForLabel);
                        string cat = this.GetRadialCategoryLabel(labelIndex);
                        label = cat + this.AutoCalloutLabelValueSeparator + valu + this.AutoCalloutLabelValueSeparator + perce;
                        break;
                    case RadialLabelMode.Default:
                        if (useValueAsLabel)
                        {
                            label = this.GetRadialLabelValue(labelVal, item, labelIndex, labelPrecision, useInterpolatedValueForLabel);
                        }
                        else
                        {
                            label = this.GetRadialCategoryLabel(labelIndex);
                        }
                        break;
                    default:
                        break;
                }
            }

            return label;
        }

        private string GetRadialCategoryLabel(int currentIndex)
        {
            CategoryAngleAxis ang = this.AngleAxis;

            // The category label prefers a formatter. Passing true selects the category formatter,
            // and for the others slice a non-null AutoCalloutOthersBindingFormatter overrides it.
            // Without any formatter, the axis label for the index is used.
            BindingFormatter formatter = this.ResolveAutoCalloutsBindingFormatter(true);

            if (this.AngleAxis != null && this.AngleAxis.IsPiecewise && 
                ((ProportionalCategoryAngleAxis)this.AngleAxis).HasOthersCategory && 
                currentIndex == ((ProportionalCategoryAngleAxis)this.AngleAxis).OthersIndex &&
                this.AutoCalloutOthersBindingFormatter != null)
            {
                formatter = this.AutoCalloutOthersBindingFormatter;
            }

            if (formatter != null)
            {
                // The formatter is applied to the base item-wise label, not to this class's
                // override, which avoids recursing back into ResolveRadialLabel.
                object item = base.GetItemWiseLabel(currentIndex, false);

                if (item == null)
                {
                    return null;
                }

                return formatter.Format(item);
            }

            return ang.GetValueLabel(currentIndex);
        }

        private string GetRadialLabelValue([MutableParameter]object value, object item, int labelIndex, int labelPrecision, bool useInterpolatedValueForLabel)
        {
            object o = value;
            o = this.DenormalizeLabelValue(labelIndex, o);

            // An interpolated label uses the animated value as given. Otherwise, the item's own
            // value is preferred, and the denormalized value is used only when the item yields
            // NaN.
            if (useInterpolatedValueForLabel)
            {
                return this.ApplyLabelPrecision((double)o, labelPrecision);
            }

            value = this.GetValueForItem(item);

            if (!double.IsNaN((double)value))
            {
                return this.ApplyLabelPrecision((double)value, labelPrecision);
            }

            return this.ApplyLabelPrecision((double)o, labelPrecision);
        }

        private double GetRadialLabelValueRaw([MutableParameter] object value, object item, int labelIndex, int labelPrecision, bool useInterpolatedValueForLabel)
        {
            object o = value;
            o = this.DenormalizeLabelValue(labelIndex, o);

            if (useInterpolatedValueForLabel)
            {
                return (double)o;
            }

            value = this.GetValueForItem(item);

            if (!double.IsNaN((double)value))
            {
                return (double)value;
            }

            return (double)o;
        }

        private string GetRadialPercentageValue([MutableParameter]object value, object item, int labelIndex, int labelPrecision, bool useInterpolatedValueForLabel)
        {
            // A non-piecewise angle axis has no percentages, so Percent modes fall back to the
            // plain value text.
            if (this.AngleAxis == null || !this.AngleAxis.IsPiecewise)
            {
                return this.GetRadialLabelValue(value, item, labelIndex, labelPrecision, useInterpolatedValueForLabel);
            }

            double result = ((ProportionalCategoryAngleAxis)this.AngleAxis).GetPercentageValue(labelIndex);

            if (useInterpolatedValueForLabel)
            {
                // The percentage comes from the proportional axis by index, so it is the same
                // whether or not the value is interpolated. The "%" suffix is appended after
                // formatting.
                return this.ApplyLabelPrecision((double)result, labelPrecision) + "%";
            }

            value = ((ProportionalCategoryAngleAxis)this.AngleAxis).GetPercentageValue(labelIndex);

            if (!double.IsNaN((double)value))
            {
                return this.ApplyLabelPrecision((double)value, labelPrecision) + "%";
            }

            return this.ApplyLabelPrecision((double)result, labelPrecision) + "%";
        }

        private double GetRadialPercentageValueRaw([MutableParameter] object value, object item, int labelIndex, int labelPrecision, bool useInterpolatedValueForLabel)
        {
            if (this.AngleAxis == null || !this.AngleAxis.IsPiecewise)
            {
                return this.GetRadialLabelValueRaw(value, item, labelIndex, labelPrecision, useInterpolatedValueForLabel);
            }

            double result = ((ProportionalCategoryAngleAxis)this.AngleAxis).GetPercentageValue(labelIndex);

            if (useInterpolatedValueForLabel)
            {
                return (double)result;
            }

            value = ((ProportionalCategoryAngleAxis)this.AngleAxis).GetPercentageValue(labelIndex);

            if (!double.IsNaN((double)value))
            {
                return (double)value;
            }

            return (double)result;
        }

        /// <summary>
        /// Convert value generated by logarithmic or other log based axis back to real-world space to show and process.
        /// </summary>
        protected virtual object DenormalizeLabelValue(int index, object labelVal)
        {
            return labelVal;
        }

        private string ApplyLabelPrecision(double val, int fixedPrecision)
        {
            double value;
            // A negative precision skips rounding. For example, precision 2 turns 3.14159 into
            // 3.14 before formatting.
            if (fixedPrecision >= 0)
            {
                value = Math.Round((double)val, fixedPrecision);
            }
            else
            {
                value = val;
            }

            // The value formatter (selected by false) overrides the default minimum-decimals text.
            var formatter = this.ResolveAutoCalloutsBindingFormatter(false);
            if (formatter != null)
            {
                return formatter.Format(value);
            }

            return MathUtil.NumberToMinDecimalsString(value);
        }

		#endregion // Properties

		#region Internal & Protected Properties

		/// <summary>
		/// Overridden. Returns true.
		/// </summary>
		public override bool IsRadial
		{
			get { return true; }
		}

        #region IsCustomRadialStyleAllowed

        /// <summary>
		/// Identifies the <see cref="IsCustomRadialStyleAllowed"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsCustomRadialStyleAllowedProperty =
			DependencyProperty.Register("IsCustomRadialStyleAllowed", typeof(bool), typeof(RadialBase), new PropertyMetadata(false, new PropertyChangedCallback((sender, e) =>
			{
				((RadialBase)sender).RaisePropertyChanged("IsCustomRadialStyleAllowed", e.OldValue, e.NewValue);
			})));

		/// <summary>
		/// Gets/sets a value that determines whether the multiple markers of the series will use individual brush styles when there are multiple contexts applied to the series (e.g. 100 data items).
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool IsCustomRadialStyleAllowed
		{
			get
			{
				return (bool)this.GetValue(RadialBase.IsCustomRadialStyleAllowedProperty);
			}
			set
			{
				this.SetValue(RadialBase.IsCustomRadialStyleAllowedProperty, value);
			}
		}

		#endregion // IsCustomRadialStyleAllowed

        #region IsCustomRadialMarkerStyleAllowed

        /// <summary>
		/// Identifies the <see cref="IsCustomRadialMarkerStyleAllowed"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsCustomRadialMarkerStyleAllowedProperty =
			DependencyProperty.Register("IsCustomRadialMarkerStyleAllowed", typeof(bool), typeof(RadialBase), new PropertyMetadata(false, new PropertyChangedCallback((sender, e) =>
			{
				((RadialBase)sender).RaisePropertyChanged("IsCustomRadialMarkerStyleAllowed", e.OldValue, e.NewValue);
			})));

		/// <summary>
		/// Gets/sets a value that determines whether the multiple markers of the series will use individual marker styles when there are multiple contexts applied to the series (e.g. 100 data items).
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool IsCustomRadialMarkerStyleAllowed
		{
			get
			{
				return (bool)this.GetValue(RadialBase.IsCustomRadialMarkerStyleAllowedProperty);
			}
			set
			{
				this.SetValue(RadialBase.IsCustomRadialMarkerStyleAllowedProperty, value);
			}
		}

		#endregion // IsCustomRadialMarkerStyleAllowed

        #region TransitionInMode

        /// <summary>
        /// Identifies the <see cref="TransitionInMode"/> dependency property
        /// </summary>
        public static readonly DependencyProperty TransitionInModeProperty =
            DependencyProperty.Register("TransitionInMode", typeof(CategoryTransitionInMode), typeof(RadialBase), new PropertyMetadata(CategoryTransitionInMode.Auto, new PropertyChangedCallback((sender, e) =>
            {
                ((RadialBase)sender).RaisePropertyChanged("TransitionInMode", e.OldValue, e.NewValue);
            })));

        /// <summary>
        /// Gets/sets the way the series displays its transition in. The default is Auto.
        /// </summary>
        [WidgetDefaultString("auto")]
        public CategoryTransitionInMode TransitionInMode
        {
            get
            {
                return (CategoryTransitionInMode)this.GetValue(RadialBase.TransitionInModeProperty);
            }
            set
            {
                this.SetValue(RadialBase.TransitionInModeProperty, value);
            }
        }

        #endregion // TransitionInMode

        #region IsTransitionInEnabled

        /// <summary>
        /// Identifies the <see cref="IsTransitionInEnabled"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IsTransitionInEnabledProperty =
            DependencyProperty.Register("IsTransitionInEnabled", typeof(bool), typeof(RadialBase), new PropertyMetadata(false, new PropertyChangedCallback((sender, e) =>
            {
                ((RadialBase)sender).RaisePropertyChanged("IsTransitionInEnabled", e.OldValue, e.NewValue);
            })));

        /// <summary>
        /// Gets/sets whether transition in is enabled for the series.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// When the Series is enabled for transition in, and has an animation easing function, the series will transition in with an animation every time it is added to the <see cref="XamDataChart.Series"/> collection of the XamDataChart object.
        /// </para>
        /// </remarks>
        [WidgetDefaultBoolean(false)]
        public bool IsTransitionInEnabled
        {
            get
            {
                return (bool)this.GetValue(RadialBase.IsTransitionInEnabledProperty);
            }
            set
            {
                this.SetValue(RadialBase.IsTransitionInEnabledProperty, value);
            }
        }

        #endregion // IsTransitionInEnabled

        /// <summary>
		/// Gets/Sets whether IsCustomRadialStyleAllowed is allowed to be true or not.
		/// </summary>
		protected bool ActualIsCustomRadialStyleAllowed
		{
			get;
			set;
		}

		/// <summary>
		/// Gets/Sets whether IsCustomRadialMarkerStyleAllowed is allowed to be true or not.
		/// </summary>
		protected bool ActualIsCustomRadialMarkerStyleAllowed
		{
			get;
			set;
		}

		#region IsHighlightingSupported

		/// <summary>
		/// Overridden. Returns true.
		/// </summary>
		protected override bool IsHighlightingSupported
		{
			get { return true; }
		}

		#endregion // IsHighlightingSupported

		#region PrevHighlightingInfo

		private HighlightingInfo PrevHighlightingInfo
		{
			get;
			set;
		}

		#endregion // PrevHighlightingInfo

        #region PrevMarkerHighlightingInfo

        /// <summary>
        /// Gets the PrevHighlightingInfo associated with the marker highlighting.
        /// </summary>
        private HighlightingInfo PrevMarkerHighlightingInfo
        {
            get;
            set;
        }

        #endregion // PrevMarkerHighlightingInfo

        /// <summary>
        /// Gets an instance of <see cref="HighlightingInfo"/> that represents the setup when highlighting the full series.
        /// </summary>
        /// <param name="item">The data item that was used to generate the highlighting information.</param>
        /// <param name="world">The world point that was used to generate the highlighting information.</param>
        /// <param name="prevValue">The previous instance that was used when generating the highlighting information.</param>
        /// <returns></returns>
        protected HighlightingInfo GetFullSeriesInfo(object item, Point world, HighlightingInfo prevValue)
        {
            var info = new HighlightingInfo();

            info.Context = this;
            info.StartIndex = 0;
            info.EndIndex = this.FastItemsSource.Count - 1;
            info.IsFullRange = true;

            // Full-series info is reused when the previous range matches [0, Count-1], so repeated
            // hover calls return the same instance.
            if (prevValue != null && prevValue.StartIndex == info.StartIndex && prevValue.EndIndex == info.EndIndex)
            {
                return prevValue;
            }

            return info;
        }

        /// <summary>
        /// Indicates whether the series should be shown as a shadow shape with a dashed outline. By default this is false.
        /// </summary>
        /// <returns>Whether to display a dashed shadow shape.</returns>
        protected virtual bool ShouldUseDashedStyleHighlightedValueGhost()
        {
            return false;
        }

        /// <summary>
        /// Gets the property for the series that are associated with the series highlighting.
        /// </summary>
        /// <returns>The list of <see cref="SeriesLayerPropertyOverlay"/>.</returns>
        protected override List<SeriesLayerPropertyOverlay> GetHighlightedValueLayerPropertyOverlaysOverride()
        {
            var overlays = base.GetHighlightedValueLayerPropertyOverlaysOverride();

            if (ShouldUseDashedStyleHighlightedValueGhost())
            {
                var dashArrayOverlay = new SeriesLayerPropertyOverlay
                {
                    IsSourceOverlay = true,
                    PropertyName = RadialBase.DashArrayPropertyName,
                    IsAlwaysApplied = true,
                    Value = new DoubleCollection() { 5, 5 },
                    IsInternalProperty = true,
                };

                overlays.Add(dashArrayOverlay);
            }

            if (!ShouldUseDashedStyleHighlightedValueGhost())
            {
                // Suppress any brushes being passed to the layer clone except the actual brushes because the renderer won't respect a custom brush unless it is already resolved to a color brush.
                var brushSuppressionOverlay = new SeriesLayerPropertyOverlay
                {
                    IsSourceOverlay = true,
                    PropertyName = RadialBase.BrushPropertyName,
                    IsAlwaysApplied = true,
                    CurrentValuePropertyName = ActualBrushPropertyName,
                    IsInternalProperty = true
                };

                brushSuppressionOverlay.ValueResolving += SeriesLayerPropertyOverlay_ValueResolving;
                overlays.Add(brushSuppressionOverlay);
            }

            if (!ShouldUseDashedStyleHighlightedValueGhost())
            {
                var outlineSuppressionOverlay = new SeriesLayerPropertyOverlay
                {
                    IsSourceOverlay = true,
                    PropertyName = RadialBase.OutlinePropertyName,
                    IsAlwaysApplied = true,
                    CurrentValuePropertyName = ActualOutlinePropertyName,
                    IsInternalProperty = true
                };

                outlineSuppressionOverlay.ValueResolving += SeriesLayerPropertyOverlay_ValueResolving;
                overlays.Add(outlineSuppressionOverlay);
            }

            // Highlight layers always transition in FromParent, taking their start frame from the
            // parent series through GetParentSourceFrame.
            var transitionInEnabledOverride = new SeriesLayerPropertyOverlay()
            {
                IsAlwaysApplied = true,
                PropertyName = RadialBase.IsTransitionInEnabledPropertyName,
                Value = true,
                IsInternalProperty = true
            };

            overlays.Add(transitionInEnabledOverride);

            var transitionInModeOverride = new SeriesLayerPropertyOverlay()
            {
                IsAlwaysApplied = true,
                PropertyName = RadialBase.TransitionInModePropertyName,
                Value = CategoryTransitionInMode.FromParent,
                IsInternalProperty = true
            };

            overlays.Add(transitionInModeOverride);

            return overlays;
        }

        /// <summary>
        /// Returns the source frame based on parent animation state
        /// </summary>
        internal override object GetParentSourceFrame()
        {
            // A layer mirrors its parent's visible frame, using the mid-animation frame while
            // animating and the settled frame otherwise. LayerParent must be a RadialBase.
            if (this.AnimationActive())
            {
                return ((RadialBase)this.LayerParent).TransitionFrame;
            }
            return ((RadialBase)this.LayerParent).CurrentFrame;
        }

		/// <summary>
		/// Gets an instance of <see cref="HighlightingInfo"/> that represents the setup when highlighting a subset of the series.
		/// </summary>
		/// <param name="item">The data item that was used to generate the highlighting information.</param>
		/// <param name="world">The world point that was used to generate the highlighting information.</param>
		/// <param name="prevValue">The previous instance that was used when generating the highlighting information.</param>
		/// <returns>An instance of <see cref="HighlightingInfo"/> that represents the setup when highlighting the subset.</returns>
		protected virtual HighlightingInfo GetSpecificHighlightingInfo(
			object item,
			Point world,
			HighlightingInfo prevValue)
		{
			if (this.FastItemsSource == null)
			{
				return null;
			}

			var first = this.RadialView.BucketCalculator.FirstBucket;
			var last = this.RadialView.BucketCalculator.LastBucket;
			var winSize = this.RadialView.BucketCalculator.BucketSize;

			// A bucket size of 0 is set by ValidateSeries for invalid state, and here it returns
			// null before any division by it.
			if (winSize == 0)
			{
				return null;
			}

			var localFrame = (RadialFrame)this.GetActiveFrame();

			var len = this.FastItemsSource.Count;

			var localMap = this.AngleAxis;

            Debug.Assert(!(localMap.IsPiecewise), "This case should be handled by a subclass.");

            int start = -1, end = -1;

			// A NaN world point means the highlight came from an item rather than the pointer, so
			// the index is looked up from the item, and the others context maps to OthersIndex.
			int winIndex = this.GetItemIndex(world);
			if (double.IsNaN(world.X) || double.IsNaN(world.Y))
			{
				if (item != null && this.FastItemsSource != null)
				{
					if (this.AngleAxis.IsPiecewise && ((ProportionalCategoryAngleAxis)this.AngleAxis).IsOthersContext(item))
					{
						winIndex = ((ProportionalCategoryAngleAxis)this.AngleAxis).OthersIndex;
					}
					else
					{
						winIndex = this.FastItemsSource.IndexOf(item);
					}
				}
			}

			// The index is snapped down to the start of its bucket. For example, with winIndex 7
			// and bucket size 3, start is 6 and end is 8. A result equal to the previous range
			// reuses the previous instance, so unchanged highlights keep their identity.
			start = (int)Math.Floor((double)(winIndex / winSize)) * winSize;
			end = start + (winSize - 1);

            if (prevValue != null && prevValue.StartIndex == start && prevValue.EndIndex == end)
            {
                return prevValue;
            }

			return new HighlightingInfo { Context = this, StartIndex = start, EndIndex = end };
		}

        /// <summary>
        /// Gets a <see cref="HighlightingInfo"/> over which should be highlighted on mouse over.
        /// </summary>
        /// <param name="item">The data item that was provided for highlighting.</param>
        /// <param name="world">The world point that was provided for highlighting.</param>
        /// <param name="prevValue">The last fetched <see cref="HighlightingInfo"/>.</param>
        /// <returns>An instance of <see cref="HighlightingInfo"/> that represents where the marker highlighting should be performed.</returns>
        protected HighlightingInfo GetSpecificMarkerHighlightingInfo(
            object item,
            Point world,
            HighlightingInfo prevValue)
        {
            if (this.FastItemsSource == null)
            {
                return null;
            }

            var first = this.RadialView.BucketCalculator.FirstBucket;
            var last = this.RadialView.BucketCalculator.LastBucket;
            var winSize = this.RadialView.BucketCalculator.BucketSize;

            if (winSize == 0)
            {
                return null;
            }

            var localFrame = (RadialFrame)this.GetActiveFrame();

            var len = this.FastItemsSource.Count;

            var localMap = this.AngleAxis;

            Debug.Assert(!(localMap.IsPiecewise), "This case should be handled by a subclass.");

            int start = -1, end = -1;

            int winIndex = this.GetItemIndex(world);
            if (double.IsNaN(world.X) || double.IsNaN(world.Y))
            {
                if (item != null && this.FastItemsSource != null)
                {
                    if (this.AngleAxis.IsPiecewise && ((ProportionalCategoryAngleAxis)this.AngleAxis).IsOthersContext(item))
                    {
                        winIndex = ((ProportionalCategoryAngleAxis)this.AngleAxis).OthersIndex;
                    }
                    else
                    {
                        winIndex = this.FastItemsSource.IndexOf(item);
                    }
                }
            }

            start = (int)Math.Floor((double)(winIndex / winSize)) * winSize;
            end = start + (winSize - 1);

            if (prevValue != null && prevValue.StartIndex == start && prevValue.EndIndex == end)
            {
                return prevValue;
            }

            return new HighlightingInfo { IsMarker = true, Context = this, StartIndex = start, EndIndex = end };
        }

        /// <summary>
        /// Gets an instance of <see cref="HighlightingInfo"/> that represents the setup when highlighting a subset of the series.
        /// </summary>
        /// <param name="item">The data item that was used to generate the highlighting information.</param>
        /// <param name="world">The world point that was used to generate the highlighting information.</param>
        /// <param name="forceFullRange">Indicates whether to enforce a full range highlight.</param>
        /// <returns>An instance of <see cref="HighlightingInfo"/> that represents the setup for highlighting a full series or subset of the series.</returns>
        protected internal override HighlightingInfo GetHighlightingInfo(object item, Point world, bool forceFullRange)
        {
            // Specific highlighting of the series body also requires individual elements, while
            // marker highlighting does not.
            if (this.HasIndividualElements && IsSpecificHighlightingMode(this.ActualHighlightingMode) && !forceFullRange)
            {
                var hi = this.GetSpecificHighlightingInfo(item, world, this.PrevHighlightingInfo);
                this.PrevHighlightingInfo = hi;
                return hi;
            }

            var fh = this.GetFullSeriesInfo(item, world, this.PrevHighlightingInfo);
            this.PrevHighlightingInfo = fh;
			return fh;
		}

        /// <summary>
        /// Gets an instance of <see cref="HighlightingInfo"/> that represents the setup when highlighting a subset of the series markers.
        /// </summary>
        /// <param name="item">The data item that was used to generate the highlighting information.</param>
        /// <param name="world">The world point that was used to generate the highlighting information.</param>
        /// <param name="forceFullRange">Indicates whether to enforce a full range highlight.</param>
        /// <returns>An instance of <see cref="HighlightingInfo"/> that represents the setup for highlighting a full series or subset of the series markers.</returns>
        protected internal override HighlightingInfo GetMarkerHighlightingInfo(object item, Point world, bool forceFullRange)
        {
            if (this.IsSpecificHighlightingMode(this.ActualHighlightingMode) && !forceFullRange)
            {
                var hi = this.GetSpecificMarkerHighlightingInfo(item, world, this.PrevMarkerHighlightingInfo);
                this.PrevMarkerHighlightingInfo = hi;
                return hi;
            }

            var fh = this.GetFullSeriesInfo(item, world, this.PrevMarkerHighlightingInfo);
            // The reused instance may be the previous marker info, so IsMarker is set on the
            // shared instance as well.
            fh.IsMarker = true;
            this.PrevMarkerHighlightingInfo = fh;
            return fh;
        }

        #endregion // Internal & Protected Properties

        #region Events

        /// <summary>
        /// An event which fires for each radial series styled as they are rendered.
        /// </summary>
		[WidgetHighFrequencyEvent]
		public event AssigningRadialStyleEventHandler AssigningRadialStyle;

		/// <summary>
		/// An event which fires for each radial marker styled as they are rendered.
		/// </summary>
		[WidgetHighFrequencyEvent]
		public event AssigningRadialMarkerStyleEventHandler AssigningRadialMarkerStyle;

		/// <summary>
		/// Determines if conditions exist that require overriding the radial series style.
		/// </summary>
		/// <returns>True if the radial style should be overridden. False if the radial style should not be overridden.</returns>
		protected bool ShouldOverrideRadialStyle()
		{
			return (this.AssigningRadialStyle != null && this.ActualIsCustomRadialStyleAllowed) ||
				this.ActualUseItemWiseColors ||
				this.ActualHighlightingMode != SeriesHighlightingMode.None ||
				this.ActualSelectionMode != SeriesSelectionMode.None ||
				this.ActualFocusMode != SeriesSelectionMode.None;
		}

		/// <summary>
		/// Determines if conditions exist that require overriding the radial marker style.
		/// </summary>
		/// <returns>True if the radial marker style should be overridden. False if the radial marker style should not be overridden.</returns>
		protected bool ShouldOverrideMarkerStyle()
		{
			return (this.AssigningRadialMarkerStyle != null && this.ActualIsCustomRadialMarkerStyleAllowed) ||
				this.ActualUseItemWiseColors ||
				this.ActualHighlightingMode != SeriesHighlightingMode.None ||
				this.ActualSelectionMode != SeriesSelectionMode.None ||
				this.ActualFocusMode != SeriesSelectionMode.None;
		}

		/// <summary>
		/// Raises the <see cref="AssigningRadialStyle"/> event.
		/// </summary>
		/// <param name="args">Event Args for the AssigningRadialStyle event.</param>
		protected void RaiseAssigningRadialStyles(AssigningRadialStyleEventArgs args)
		{
			if (this.AssigningRadialStyle != null && this.ActualIsCustomRadialStyleAllowed)
			{
				this.AssigningRadialStyle(this, args);
			}
		}

		/// <summary>
		/// Raises the <see cref="AssigningRadialMarkerStyle"/> event.
		/// </summary>
		/// <param name="args">Event Args for the AssigningRadialMarkerStyle event.</param>
		protected void RaiseAssigningRadialMarkerStyles(AssigningRadialMarkerStyleEventArgs args)
		{
			if (this.AssigningRadialMarkerStyle != null && this.ActualIsCustomRadialMarkerStyleAllowed)
			{
				this.AssigningRadialMarkerStyle(this, args);
			}
		}

        #endregion //Events

        #region Methods

        #region Internal and Protected Methods

        /// <summary>
        /// Gets a value that will determine how many indices wide each bucket should be.
        /// </summary>
        /// <param name="view">The radial view whose buckets to grab the sizing info from.</param>
        /// <returns>The size of the bucket.</returns>
        protected internal virtual int GetBucketSize(SeriesView view)
        {
		    return ((RadialBaseView)view).BucketCalculator.BucketSize;
        }

        /// <summary>
        /// Gets a value that will determine the first index in the batch of buckets.
        /// </summary>
        /// <param name="view">The radial view whose buckets to grab the sizing info from.</param>
        /// <returns>The first index of the bucket grid.</returns>
        protected internal virtual int GetFirstBucket(SeriesView view)
        {
		    return ((RadialBaseView)view).BucketCalculator.FirstBucket;
        }

        #endregion //Internal and Protected Methods

        #endregion //Methods

        #region Public Properties

        #region AngleAxis

        /// <summary>
        /// Identifies the <see cref="AngleAxis"/> dependency property.
        /// </summary>
        /// <seealso cref="AngleAxis"/>
        public static readonly DependencyProperty AngleAxisProperty = DependencyProperty.Register("AngleAxis", typeof(CategoryAngleAxis), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("AngleAxis", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// The associated <see cref="CategoryAngleAxis"/>.
        /// </summary>
        [WFSuppressWidgetMember]
        [JsonAPITreatAsRef]
        [TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
        public CategoryAngleAxis AngleAxis
        {
            get
            {
                return (CategoryAngleAxis)this.GetValue(AngleAxisProperty);
            }
            set
            {
                this.SetValue(AngleAxisProperty, value);
            }
        }

        #endregion //AngleAxis

        #region ValueAxis

        /// <summary>
        /// Identifies the <see cref="ValueAxis"/> dependency property.
        /// </summary>
        /// <seealso cref="ValueAxis"/>
        public static readonly DependencyProperty ValueAxisProperty = DependencyProperty.Register("ValueAxis", typeof(NumericRadiusAxis), typeof(RadialBase), new PropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("ValueAxis", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// The associated <see cref="NumericRadiusAxis"/>.
        /// </summary>
        [WFSuppressWidgetMember]
        [JsonAPITreatAsRef]
        [TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
        public NumericRadiusAxis ValueAxis
        {
            get
            {
                return (NumericRadiusAxis)this.GetValue(ValueAxisProperty);
            }
            set
            {
                this.SetValue(ValueAxisProperty, value);
            }
        }

        /// <summary>
        /// Returns an array containing the associated axes.
        /// </summary>
        public override Axis[] GetAxes()
        {
            return new Axis[] { this.AngleAxis, this.ValueAxis };
        }

        #endregion //ValueAxis

        #region ClipSeriesToBounds

        /// <summary>
        /// Identifies the <see cref="ClipSeriesToBounds"/> dependency property.
        /// </summary>
        /// <seealso cref="ClipSeriesToBounds"/>
        public static readonly DependencyProperty ClipSeriesToBoundsProperty = DependencyProperty.Register("ClipSeriesToBounds", typeof(bool), typeof(RadialBase), new PropertyMetadata(false, new PropertyChangedCallback((sender, e) =>
        {
            ((RadialBase)sender).RaisePropertyChanged("ClipSeriesToBounds", e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Whether to clip the series to the bounds of the plot area.
        /// </summary>
        [WidgetDefaultBoolean(false)]
        [JAVASuppressWidgetMember]
        [XamSuppressWidgetMember]
        [UwpSuppressWidgetMember]
        public bool ClipSeriesToBounds
        {
            get
            {
                return (bool)this.GetValue(ClipSeriesToBoundsProperty);
            }
            set
            {
                this.SetValue(ClipSeriesToBoundsProperty, value);
            }
        }

        #endregion //ClipSeriesToBounds

        #endregion //Public Properties

        #region Overrides

        /// <summary>
        /// Invoked when the window rect has changed.
        /// </summary>
        /// <param name="oldWindowRect"></param>
        /// <param name="newWindowRect"></param>
        protected override void WindowRectChangedOverride(Rect oldWindowRect, Rect newWindowRect)
        {

            // A window change invalidates the bucket layout, so buckets are recalculated before
            // rendering without animation.
            this.RadialView.BucketCalculator.CalculateBuckets(this.ActualResolution);
            this.RenderSeries(false);
        }

        /// <summary>
        /// Invoked when the viewport rect has changed.
        /// </summary>
        /// <param name="oldViewportRect"></param>
        /// <param name="newViewportRect"></param>
        protected override void ViewportRectChangedOverride(Rect oldViewportRect, Rect newViewportRect)
        {
            // During the first 5% of a transition in, a viewport change (other than one caused by
            // a zoom) re-arms the transition in and cancels any transition out. A resize early in
            // the entrance therefore restarts the entrance instead of jumping to the final shape.
            if (this.TransitionInIsInProgress
                && this.TransitionProgress < 0.05)
            {
                if (this.SeriesViewer == null
                    || !this.SeriesViewer.JustZoomed())
                {
                    this.TransitionInViable = true;
                    this.TransitionOutViable = false;
                    this.ShouldRemoveOnTransitionOut = false;
                }
            }

            this.RadialView.BucketCalculator.CalculateBuckets(this.ActualResolution);
            this.RenderSeries(false);
        }

        private BindingFormatter AutoCalloutOthersBindingFormatter { get; set; }

        private BindingFormatter ProportionalRadialLabelBindingFormatter { get; set; }

        private BindingFormatter LegendProportionalRadialLabelBindingFormatter { get; set; }

        private BindingFormatter OthersProportionalRadialLabelBindingFormatter { get; set; }

        private BindingFormatter OthersLegendProportionalRadialLabelBindingFormatter { get; set; }

		/// <summary>
		/// Called when the property supplied with the <see cref="PropertyUpdatedOverride" /> has been updated.
		/// </summary>
		/// <param name="sender">The object on which the property changed.</param>
		/// <param name="propertyName">The name of the property which changed.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch (propertyName)
            {
                case AutoCalloutRadialLabelModePropertyName:
					this.RenderSeries(false);
					break;
				case LegendRadialLabelModePropertyName:
					this.DirtyItemWiseContent();
					this.RenderSeries(false);
					break;
                case SeriesViewerPropertyName:
                        // Axis registration follows attachment to a viewer. Both axes are
                        // deregistered when the viewer goes away and registered again when a
                        // viewer is set, so that an axis only tracks series that are in a chart.
                        if (oldValue != null && newValue == null)
                        {
                            if (this.AngleAxis != null)
                            {
                                this.AngleAxis.DeregisterSeries(this);
                            }
                            if (this.ValueAxis != null)
                            {
                                this.ValueAxis.DeregisterSeries(this);
                            }
                        }
                        if (oldValue == null && newValue != null)
                        {
                            if (this.AngleAxis != null)
                            {
                                this.AngleAxis.RegisterSeries(this);
                            }
                            if (this.ValueAxis != null)
                            {
                                this.ValueAxis.RegisterSeries(this);
                            }
                        }

                        this.RadialView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                        this.RenderSeries(false);
                        break;
				case AngleAxisPropertyName:
                        // RadialAxes is rebuilt only when both axes are present. Until then, _axes
                        // keeps its previous value or stays null, and ValidateSeries treats a null
                        // _axes as invalid.
                        if (this.AngleAxis != null && this.ValueAxis != null)
                        {
                            this._axes = new RadialAxes(this.ValueAxis, this.AngleAxis);
                        }

                        if (oldValue != null)
                        {
                            ((Axis)oldValue).DeregisterSeries(this);
                        }
                        if (newValue != null)
                        {
                            ((Axis)newValue).RegisterSeries(this);
                        }

                        this.RadialView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                        this.RenderSeries(false);
                        break;
				case ValueAxisPropertyName:
                        if (this.AngleAxis != null && this.ValueAxis != null)
                        {
                            this._axes = new RadialAxes(this.ValueAxis, this.AngleAxis);
                        }

                        if (oldValue != null)
                        {
                            ((Axis)oldValue).DeregisterSeries(this);
                        }
                        if (newValue != null)
                        {
                            ((Axis)newValue).RegisterSeries(this);
                        }

                        this.RadialView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                        // When UpdateRange reports that the value axis range changed, the case
                        // breaks before RenderSeries. The render is presumably driven by the range
                        // change instead, so that the series is not drawn twice.
                        if (this.ValueAxis != null)
                        {
                            if (this.ValueAxis.UpdateRange())
                            {
                                break;
                            }
                        }
                        this.RenderSeries(false);
                        break;
				case AutoCalloutOthersLabelFormatPropertyName:
                case AutoCalloutOthersLabelFormatSpecifiersPropertyName:
                        // Each label format is compiled into a BindingFormatter only when its
                        // format string is non-null. Setting the specifiers alone without a format
                        // string leaves the formatter null, and the label falls back to the
                        // mode-based text.
                        if (this.AutoCalloutOthersLabelFormat != null)
                        {
                            this.AutoCalloutOthersBindingFormatter = new BindingFormatter();
                            this.AutoCalloutOthersBindingFormatter.FormatString = this.AutoCalloutOthersLabelFormat;
                            this.AutoCalloutOthersBindingFormatter.FormatSpecifiers = this.AutoCalloutOthersLabelFormatSpecifiers;
                        }
                        else
                        {
                            this.AutoCalloutOthersBindingFormatter = null;
                        }
                        break;
                case ProportionalRadialLabelFormatPropertyName:
                case ProportionalRadialLabelFormatSpecifiersPropertyName:
                        if (this.ProportionalRadialLabelFormat != null)
                        {
                            this.ProportionalRadialLabelBindingFormatter = new BindingFormatter();
                            this.ProportionalRadialLabelBindingFormatter.FormatString = this.ProportionalRadialLabelFormat;
                            this.ProportionalRadialLabelBindingFormatter.FormatSpecifiers = this.ProportionalRadialLabelFormatSpecifiers;
                        }
                        else
                        {
                            this.ProportionalRadialLabelBindingFormatter = null;
                        }
                        break;
                case LegendProportionalRadialLabelFormatPropertyName:
                case LegendProportionalRadialLabelFormatSpecifiersPropertyName:
                        if (this.LegendProportionalRadialLabelFormat != null)
                        {
                            this.LegendProportionalRadialLabelBindingFormatter = new BindingFormatter();
                            this.LegendProportionalRadialLabelBindingFormatter.FormatString = this.LegendProportionalRadialLabelFormat;
                            this.LegendProportionalRadialLabelBindingFormatter.FormatSpecifiers = this.LegendProportionalRadialLabelFormatSpecifiers;
                        }
                        else
                        {
                            this.LegendProportionalRadialLabelBindingFormatter = null;
                        }
                        break;
                case OthersProportionalRadialLabelFormatPropertyName:
                case OthersProportionalRadialLabelFormatSpecifiersPropertyName:
                        if (this.OthersProportionalRadialLabelFormat != null)
                        {
                            this.OthersProportionalRadialLabelBindingFormatter = new BindingFormatter();
                            this.OthersProportionalRadialLabelBindingFormatter.FormatString = this.OthersProportionalRadialLabelFormat;
                            this.OthersProportionalRadialLabelBindingFormatter.FormatSpecifiers = this.OthersProportionalRadialLabelFormatSpecifiers;
                        }
                        else
                        {
                            this.OthersProportionalRadialLabelBindingFormatter = null;
                        }
                        break;
                case OthersLegendProportionalRadialLabelFormatPropertyName:
                case OthersLegendProportionalRadialLabelFormatSpecifiersPropertyName:
                        if (this.OthersLegendProportionalRadialLabelFormat != null)
                        {
                            this.OthersLegendProportionalRadialLabelBindingFormatter = new BindingFormatter();
                            this.OthersLegendProportionalRadialLabelBindingFormatter.FormatString = this.OthersLegendProportionalRadialLabelFormat;
                            this.OthersLegendProportionalRadialLabelBindingFormatter.FormatSpecifiers = this.OthersLegendProportionalRadialLabelFormatSpecifiers;
                        }
                        else
                        {
                            this.OthersLegendProportionalRadialLabelBindingFormatter = null;
                        }
                        break;
				case SyncLinkPropertyName:
                        // Buckets are recalculated and the series rendered only when both SyncLink
                        // and SeriesViewer are set. In every other case, nothing happens.
                        if (this.SyncLink != null && this.SeriesViewer != null)
                        {
                            this.RadialView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                            this.RenderSeries(false);
                        }
                        else
                        {
                            break;
                        }
                        break;
                case TransitionProgressPropertyName:
                    // Each progress tick interpolates TransitionFrame between PreviousFrame and
                    // CurrentFrame. For example, progress 0.25 gives a frame one quarter of the
                    // way from the old shape to the new one.
                    TransitionFrame.Interpolate((float)TransitionProgress, PreviousFrame, CurrentFrame);

                    // The interpolation above still runs for invalid state, but nothing is
                    // rendered and no completion logic fires.
                    if (this.ClearAndAbortIfInvalid(this.View))
                    {
                        break;
                    }

                    // At progress 1 the settled CurrentFrame is drawn instead of the interpolated
                    // one. The speed modifiers are cleared, and the animator interval and easing
                    // revert from the transition-in or transition-out values to the normal
                    // transition values.
                    if (TransitionProgress == 1)
                    {
                        this.CurrentFrame.ClearSpeedModifiers();
                        this.RenderFrame((RadialFrame)CurrentFrame, this.RadialView);

                        if (this.TransitionInIsInProgress)
                        {
                            this.TransitionInIsInProgress = false;
                            this.ClearSpeedModifiers();
                            this.Animator.IntervalMilliseconds = (int)this.GetTotalMilliseconds();
                            this.Animator.EasingFunction = this.TransitionEasingFunction;
                        }

                        if (this.TransitionOutIsInProgress)
                        {
                            this.TransitionOutIsInProgress = false;
                            this.ClearSpeedModifiers();
                            this.Animator.IntervalMilliseconds = (int)this.GetTotalMilliseconds();
                            this.Animator.EasingFunction = this.TransitionEasingFunction;
                            // OnTransitionOutFinished runs only after the in-progress flag has
                            // been cleared and the animator has been reset, so that any work it
                            // triggers sees a finished transition out.
                            this.OnTransitionOutFinished();
                        }

                        this.OnAnimationCompleted();
                    }
                    else
                    {
                        this.RenderFrame(TransitionFrame, RadialView);
                    }

                    if (this.SeriesViewer != null)
                    {
                        this.SeriesViewer.RaiseSeriesAnimating(this);
                    }
                    break;
                case ClipSeriesToBoundsPropertyName:
                        this.RenderSeries(false);
                        this.NotifyThumbnailAppearanceChanged();
                        break;
                case VisibilityProxyPropertyName:
                        bool newVisibilityManual = (Visibility)newValue == Visibility.Visible;
                        bool oldVisibilityManual = (Visibility)oldValue == Visibility.Visible;
                        // Becoming hidden returns immediately, before the rest of the method.
                        // Buckets are recalculated only when the series becomes visible again.
                        if (oldVisibilityManual && !newVisibilityManual)
                        {
                            return;
                        }
                        if (!oldVisibilityManual && newVisibilityManual)
                        {
                            this.RadialView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                        }
                        break;
				case IsCustomRadialStyleAllowedPropertyName:
						// The Actual flag goes through an overridable resolver, so that a subclass
						// can veto custom styling even when the public property is true.
						this.ActualIsCustomRadialStyleAllowed = ResolveIsCustomRadialStyleAllowed();
						this.RenderSeries(false);
					break;
				case IsCustomRadialMarkerStyleAllowedPropertyName:
						this.ActualIsCustomRadialMarkerStyleAllowed = ResolveIsCustomRadialMarkerStyleAllowed();
						this.RenderSeries(false);
					break;
            }
        }

		/// <summary>
		/// Used to resolve the value for <see cref="ActualIsCustomRadialStyleAllowed"/>.
		/// </summary>
		/// <returns>True if the <see cref="ActualIsCustomRadialStyleAllowed"/> should be set to true.</returns>
		protected virtual bool ResolveIsCustomRadialStyleAllowed()
		{
			return this.IsCustomRadialStyleAllowed;
		}

		/// <summary>
		/// Used to resolve the value for <see cref="ActualIsCustomRadialMarkerStyleAllowed"/>.
		/// </summary>
		/// <returns>True if the <see cref="ActualIsCustomRadialMarkerStyleAllowed"/> should be set to true.</returns>
		protected virtual bool ResolveIsCustomRadialMarkerStyleAllowed()
		{
			return this.IsCustomRadialMarkerStyleAllowed;
		}

		/// <summary>
		/// Overridden. Returns true if the axis param is of type <see cref="NumericRadiusAxis"/>.
		/// </summary>
		[XamSuppressWidgetMember]
        [UwpSuppressWidgetMember]
        [WFSuppressWidgetMember]
        public bool CanUseAsValueAxis(object axis)
		{
			if (axis is NumericRadiusAxis)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Overridden. Returns true if the axis param is of type <see cref="CategoryAngleAxis"/>.
		/// </summary>
		[XamSuppressWidgetMember]
        [UwpSuppressWidgetMember]
        [WFSuppressWidgetMember]
        public bool CanUseAsAngleAxis(object axis)
		{
			if (axis is CategoryAngleAxis)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the data item at the specified point. The result may be null in cases where the data item is somewhere other than at a data point.
		/// </summary>
		/// <param name="world">The current position of the mouse cursor.</param>
		/// <returns>The data item for the data point for the given position or null.</returns>
		public override object GetItem(Point world)
		{
			int itemIndex = this.GetItemIndex(world);

            bool IsOthersIndex = false;

            if (this.AngleAxis != null && this.AngleAxis.IsPiecewise)
            {
                // The last cached index of a piecewise axis with an others category returns the
                // aggregated others context instead of a data item.
                IsOthersIndex = ((ICoalescingModerator)this.AngleAxis).HasOthersCategory && itemIndex == this.AngleAxis.CachedItemsCount - 1;
            }

            if (IsOthersIndex)
            {
                return ((ProportionalCategoryAngleAxis)this.AngleAxis).GetOthersContext(true);
            }

			if (itemIndex < 0 || this.FastItemsSource == null || itemIndex >= this.FastItemsSource.Count)
			{
				return null;
			}

			return this.FastItemsSource[itemIndex];
		}

		/// <summary>
		/// Gets an angle from an actual world value
		/// </summary>
		/// <param name="world">The world point from which we need to get the angle.</param>
		/// <returns>The appropriate angle.</returns>
        public virtual double GetAngleFromWorld(Point world)
        {
			var window = this.View.WindowRect;
			var viewport = this.View.Viewport;
			var effectiveViewport = this.View.GetEffectiveViewport();

            if (this.AngleAxis != null && !window.IsEmpty && !viewport.IsEmpty && this._axes != null)
            {
                double value = this._axes.GetAngleTo(world, window, viewport, effectiveViewport);

                // The axis angle is wrapped once into [0, 2π]. For example, -π/2 becomes 3π/2. A
                // NaN result is returned when the axis, window, viewport or _axes is unavailable.
                if (value < 0)
                {
                    value += 2 * Math.PI;
                }
                if (value > 2 * Math.PI)
                {
                    value -= 2 * Math.PI;
                }

                return value;
            }

            return double.NaN;
        }

		/// <summary>
		/// Gets the exact index of the item based on an actual world value
		/// </summary>
		/// <param name="world">The world point from which we need to get the index</param>
		/// <returns>The exact index of the item</returns>
        public override double GetExactItemIndex(Point world)
        {
			var window = this.View.WindowRect;
			var viewport = this.View.Viewport;
			var effectiveViewport = GetEffectiveViewport(this.View);

			double result = -1d;

            if (this.AngleAxis != null && !window.IsEmpty && !viewport.IsEmpty && this._axes != null)
            {
                double value = this._axes.GetAngleTo(world, window, viewport, effectiveViewport);

                if (value < 0)
                {
                    value += 2 * Math.PI;
                }
                if (value > 2 * Math.PI)
                {
                    value -= 2 * Math.PI;
                }

                double unscaled = this.AngleAxis.GetUnscaledAngle(value);
                // In category modes other than Mode0, categories are centred between ticks, so
                // half a category is subtracted. For example, an unscaled 3.5 becomes index 3. The
                // result is -1 when there is no geometry.
                if (this.AngleAxis.CategoryMode != CategoryMode.Mode0)
                {
                    unscaled -= 0.5;
                }
                result = unscaled;
            }

			return result;
        }

		/// <summary>
		/// Gets the width of the specified index
		/// </summary>
		/// <param name="index">The index from which we need to know the width.</param>
		/// <param name="windowRect">The world point from which we need to know the index.</param>
		/// <param name="viewportRect">The <see cref="Rect"/> representing the viewport.</param>
		/// <param name="effectiveViewportRect">The effective viewport rect. This value merges the effect of the viewport rect and the dynamic zoom scaler.</param>
		/// <returns>The width of the specified index</returns>
		internal virtual double GetItemGroupSize(int index, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
        {
            return this.AngleAxis.GetItemGroupSize(index, windowRect, viewportRect, effectiveViewportRect);
        }

		/// <summary>
		/// Gets item index based on an actual world value
		/// </summary>
		/// <param name="world">The position from which we need to know the index</param>
		/// <returns>The item index</returns>
		public override int GetItemIndex(Point world)
		{
			int result = (int)Math.Round(this.GetExactItemIndex(world));

			bool IsOthersIndex = false;

			if (this.AngleAxis != null && this.AngleAxis.IsPiecewise)
			{
				IsOthersIndex = ((ICoalescingModerator)this.AngleAxis).HasOthersCategory && result == this.AngleAxis.CachedItemsCount - 1;
			}
			
			if (IsOthersIndex)
			{
				ICoalescingModerator moderator = (ICoalescingModerator)this.AngleAxis;
				return this.AngleAxis.CachedItemsCount - 1;
			}

            // Rounding near the full circle can yield Count, which wraps to item 0. The others
            // slice keeps the last cached index, because it has no item in FastItemsSource.
            if (this.FastItemsSource != null && result == this.FastItemsSource.Count)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
		/// Scrolls the item into view.
		/// </summary>
		/// <param name="item">The item to scroll into view.</param>
		/// <returns>True if the item is scrolled into view; otherwise false.</returns>
		public override bool ScrollIntoView(object item)
		{
			return false;
		}

        internal RadialFrame GetActiveFrame()
        {
			RadialFrame currentFrame = this.CurrentFrame;

            // Flushing before returning TransitionFrame makes hit tests and highlighting see the
            // latest interpolated geometry.
            if (this.AnimationActive())
            {
                if (this.Animator.NeedsFlush)
                {
                    this.Animator.Flush();
                }

                currentFrame = this.TransitionFrame;
            }

            return currentFrame;
        }

		/// <summary>
		/// Expect derived types to override to invalidate their opposing axes.
		/// </summary>
		protected internal override void InvalidateAxes()
		{
			base.InvalidateAxes();

			if (this.AngleAxis != null)
			{
				this.AngleAxis.RenderAxis(false);
			}
			if (this.ValueAxis != null)
			{
				this.ValueAxis.RenderAxis(false);
			}
		}

        /// <summary>
        /// Validate the state required to render the chart.
        /// </summary>
		protected internal override bool ValidateSeries(Rect viewportRect, Rect windowRect, SeriesView view)
        {
            bool valid = true;

			var rview = (RadialBaseView)view;

            if (!base.ValidateSeries(viewportRect, windowRect, view))
            {
                valid = false;
            }
            else if (
                !view.HasSurface() ||
                windowRect.IsEmpty ||
                viewportRect.IsEmpty ||
                this.AngleAxis == null ||
                this.AngleAxis.ItemsSource == null ||
                this.ValueAxis == null ||
                this._axes == null ||
                this.FastItemsSource == null ||
                this.AngleAxis.SeriesViewer == null ||
                this.ValueAxis.SeriesViewer == null ||
                this.ValueAxis.ActualMinimumValue == this.ValueAxis.ActualMaximumValue)
            {
                // A bucket size of 0 marks invalid state for later readers. An empty value range
                // (minimum equal to maximum) is also invalid, because no radius can be scaled
                // against it.
                rview.BucketCalculator.BucketSize = 0;
                valid = false;
            }

            return valid;
        }

		/// <summary>
        /// Used for prepping frames and transition.
        /// </summary>
        internal CategoryTransitionSourceFramePreparer SourceFramePreparer
        {
            get;
            set;
        }

		/// <summary>
		/// Gets the default <see cref="ActualTransitionInMode"/> if in Auto.
		/// </summary>
		/// <returns>The default <see cref="ActualTransitionInMode"/> if in Auto.</returns>
		protected virtual CategoryTransitionInMode GetDefaultTransitionInMode()
        {
            return CategoryTransitionInMode.FromZero;
        }

		/// <summary>
		/// Gets the default value used with <see cref="GetDefaultTransitionInMode"/> as FromZero.
		/// </summary>
		/// <returns>The scaled default value used with <see cref="GetDefaultTransitionInMode"/> as FromZero.</returns>
		[Strong]
        protected virtual double GetTransitionFromZeroValue()
        {
            // Transition from zero starts at half the inner radius extent scale, clamped so that
            // it is never below 0.
            return Math.Max(0, 0.5 * this.ValueAxis.ActualInnerRadiusExtentScale);
        }

        /// <summary>
        /// Indicates whether the series should transition in.
        /// </summary>
        /// <returns>Whether to transition in.</returns>
        protected override bool ShouldTransitionIn()
        {
            return this.IsTransitionInEnabled;
        }

        /// <summary>
        /// Indicates whether the series should transition out.
        /// </summary>
        /// <returns>Whether to transition out.</returns>
        protected override bool ShouldTransitionOut()
        {
            // Transition out is always wanted, while transition in depends on
            // IsTransitionInEnabled.
            return true;
        }

        /// <summary>
        /// Invoked from RenderSeries.
        /// </summary>
        /// <param name="animate"></param>
        protected internal override void RenderSeriesOverride(bool animate)
        {
            base.RenderSeriesOverride(animate);
            // Buckets are recalculated before validation and before frame preparation, because
            // both read BucketSize and FirstBucket from the calculator.
            this.RadialView.BucketCalculator.CalculateBuckets(this.ActualResolution);

            // Invalid state resets all three frames, so that a later animation cannot interpolate
            // from geometry that was built for axes or data that no longer apply.
            if (this.ClearAndAbortIfInvalid(this.View))
            {
                CurrentFrame.ResetFrame();
                TransitionFrame.ResetFrame();
                PreviousFrame.ResetFrame();
                return;
            }

            // With SkipPrepare set, the existing frames are redrawn as they are, without
            // recomputing geometry. The frame shown is the mid-animation frame while animating,
            // otherwise the settled frame.
            if (SkipPrepare)
            {
                if (AnimationActive())
                {
                    if (this.Animator.NeedsFlush)
                    {
                        this.Animator.Flush();
                    }

                    RenderFrame((RadialFrame)this.TransitionFrame, this.RadialView);
                }
                else
                {
                    RenderFrame((RadialFrame)this.CurrentFrame, this.RadialView);
                }
            }
            else if (ShouldAnimate(animate))
            {
                // The three frames are rotated rather than allocated. The stale PreviousFrame is
                // recycled as the new target, and whichever frame is on screen (TransitionFrame
                // mid-animation, otherwise CurrentFrame) becomes the new starting point. This
                // keeps an interrupted animation continuous.
                RadialFrame recycled = this.PreviousFrame;

                // The animator is flushed before TransitionFrame is taken as the start frame, so
                // that it holds the latest interpolated values and not a stale step.
                if (AnimationActive())
                {
                    if (this.Animator.NeedsFlush)
                    {
                        this.Animator.Flush();
                    }

                    this.PreviousFrame = TransitionFrame;
                    this.TransitionFrame = recycled;
                }
                else
                {
                    this.PreviousFrame = CurrentFrame;
                    this.CurrentFrame = recycled;
                }
                bool inProgress = false;
                // Preparing the new target must happen after the rotation, because CurrentFrame
                // now refers to the recycled frame.
                this.PrepareFrame(this.CurrentFrame, this.RadialView);

                if (this.TransitionInViableResolved)
                {
                    Animator.Stop();
                    Animator.IntervalMilliseconds = (int)this.GetTotalTransitionInMilliseconds();
                    this.Animator.EasingFunction = this.TransitionInEasingFunction != null ? this.TransitionInEasingFunction : this.TransitionEasingFunction;

                    // While a transition out is still running, TransitionFrame and PreviousFrame
                    // are swapped around PrepareSourceFrame. The transition in is then seeded from
                    // the partially faded-out shape, and the second swap restores the roles
                    // afterward.
                    if (this.TransitionOutIsInProgress)
                    {
                        var tmp = this.TransitionFrame;
                        this.TransitionFrame = this.PreviousFrame;
                        this.PreviousFrame = tmp;

                        inProgress = true;
                    }
                    this.SourceFramePreparer.PrepareSourceFrame(this,
                        this.PreviousFrame, this.CurrentFrame,
                        this.IsVertical, this.AngleAxis, this.ValueAxis,
                        this.TransitionInMode, this.GetDefaultTransitionInMode(),
                        this.TransitionInSpeedType, this.GetDefaultTransitionInSpeedType(),
                        this.GetTransitionFromZeroValue,
                        this.RadialView.Viewport);

                    if (this.TransitionOutIsInProgress)
                    {
                        var tmp = this.TransitionFrame;
                        this.TransitionFrame = this.PreviousFrame;
                        this.PreviousFrame = tmp;
                    }
                    this.TransitionOutIsInProgress = false;
                }
                if (this.TransitionOutViableResolved)
                {
                    // Transition out mirrors the transition-in branch. The source frame is
                    // prepared into PreviousFrame, and then CurrentFrame and PreviousFrame are
                    // swapped so the animation runs from the live shape toward the prepared source
                    // shape. If a transition in is still running, TransitionFrame is swapped in
                    // before and after, so that its interpolated state is where the transition out
                    // starts from.
                    Animator.Stop();
                    Animator.IntervalMilliseconds = (int)this.GetTotalTransitionOutMilliseconds();
                    this.Animator.EasingFunction = this.TransitionOutEasingFunction != null ? this.TransitionOutEasingFunction : this.TransitionEasingFunction;

                    if (this.TransitionInIsInProgress)
                    {
                        var tmp = this.TransitionFrame;
                        this.TransitionFrame = this.PreviousFrame;
                        this.PreviousFrame = tmp;

                        inProgress = true;
                    }
                    this.SourceFramePreparer.PrepareSourceFrame(this,
                        this.PreviousFrame, this.CurrentFrame,
                        this.IsVertical, this.AngleAxis, this.ValueAxis,
                        this.TransitionInMode, this.GetDefaultTransitionInMode(),
                        this.TransitionInSpeedType, this.GetDefaultTransitionInSpeedType(),
                        this.GetTransitionFromZeroValue,
                        this.RadialView.Viewport);

                    RadialFrame tmp1 = this.CurrentFrame;
                    this.CurrentFrame = this.PreviousFrame;
                    this.PreviousFrame = tmp1;

                    if (this.TransitionInIsInProgress)
                    {
                        var tmp = this.TransitionFrame;
                        this.TransitionFrame = this.PreviousFrame;
                        this.PreviousFrame = tmp;
                    }
                    this.TransitionInIsInProgress = false;
                }

                this.ForceReplayTransitionIn = false;
                // CheckTransitionInterrupted is skipped when a transition was reversed mid-flight,
                // because that case has already been handled by the frame swaps above.
                if (!inProgress)
                {
                    CheckTransitionInterrupted();
                }

                this.StartAnimation();
                // The viable flags are consumed only after StartAnimation, so they flip to their
                // in-progress counterparts only once the animation has actually begun.
                if (this.TransitionInViableResolved)
                {
                    this.TransitionInViable = false;
                    this.TransitionInIsInProgress = true;
                }

                if (this.TransitionOutViableResolved)
                {
                    this.TransitionOutViable = false;
                    this.TransitionOutIsInProgress = true;
                }
            }
            else
            {
                this.PrepareFrame(this.CurrentFrame, this.RadialView);
                this.RenderFrame((RadialFrame)this.CurrentFrame, this.RadialView);
            }
        }

		internal int GetMode2Index()
        {
            if (this.LayerParent != null)
            {
                return ((RadialBase)this.LayerParent).GetMode2Index();
            }

            int mode2idx = 0;

            // The index counts preceding series on the same angle axis that prefer Mode2, so that
            // series sharing Mode2 can be told apart. Layers delegate to their parent, and -1
            // means the series was not found in FullSeries.
            foreach (Series s in this.SeriesViewer.FullSeries)
            {
                if (s == this || this.LayerParent == s)
                {
                    return mode2idx;
                }

                var rb = s as RadialBase;

                if (rb != null && rb.AngleAxis == this.AngleAxis &&
                    rb.PreferredCategoryMode(rb.AngleAxis) == CategoryMode.Mode2)
                {
                    mode2idx++;
                }
            }

            return -1;
        }

        /// <summary>
        /// Get the items from a provided ItemsSource that collide with a selection <see cref="Rect"/>.
        /// </summary>
        /// <param name="rect">The area from which to select the items from the <see cref="ItemsSource"/>.</param>
        /// <param name="selectionBehavior">The selection behavior of the series.</param>
        /// <returns>An array of data items from the given ItemsSource which are colliding with the given Rect</returns>
        public override ChartSelection[] GetItemsForSelection(Rect rect, SeriesSelectionBehavior selectionBehavior)
        {
            var results = new List<ChartSelection>();
            this.GetItemsForSelectionInternal(rect, results, selectionBehavior);
            return results.ToArray();
        }

        internal override void GetItemsForSelectionInternal(Rect rect, List<ChartSelection> selections, SeriesSelectionBehavior selectionBehavior)
        {
            Rect window = this.View.WindowRect;
            Rect viewport = this.View.Viewport;
            Rect effectiveViewport = this.View.GetEffectiveViewport();

            int firstIndex;
            int lastIndex;
            this._axes.GetIntersectingIndexes(this.SeriesViewer.FromWorld(rect), window, viewport, effectiveViewport, out firstIndex, out lastIndex);

            if (firstIndex == -1 || lastIndex == -1)
            {
                return;
            }

            // A selection rectangle crossing angle 0 gives firstIndex greater than lastIndex. For
            // example, with 10 items, first 8 and last 1, count is 10 - 8 + 1 + 1 = 4, and the
            // indices wrap through modulo as 8, 9, 0, 1.
            int count = lastIndex - firstIndex + 1;

            if (firstIndex > lastIndex)
            {
                count = this.AngleAxis.ItemsCount - firstIndex + lastIndex + 1;
            }

            // If the number of items equals the number of categories with a single select mode or multi select mode
            if (count > 0)
            {
                // Per-series behaviours need only one entry for the whole series when anything is
                // hit.
                if (selectionBehavior == SeriesSelectionBehavior.PerSeriesSingleSelect ||
                    selectionBehavior == SeriesSelectionBehavior.PerSeriesMultiSelect)
                {
                    selections.Add(new ChartSelection() { Series = this });
                    return;
                }
            }

            for (int i = 0; i < count; i++)
            {
                int index = (i + firstIndex) % this.AngleAxis.ItemsCount;
                if (selectionBehavior == SeriesSelectionBehavior.PerDataItemSingleSelect ||
                    selectionBehavior == SeriesSelectionBehavior.PerDataItemMultiSelect)
                {
                    selections.Add(new ChartSelection { Item = this.AngleAxis.FastItemsSource[index] });
                }
                else
                {
                    selections.Add(new ChartSelection { Item = this.AngleAxis.FastItemsSource[index], Series = this });
                }
            }
        }

        #endregion //Overrides
    }

    #region RadialLabelMode

    /// <summary>
    /// Specifies how to display the text displayed for the callout
    /// </summary>
    public enum RadialLabelMode
    {
        /// <summary>
        /// The default callout text will combine as CategoryValue.
        /// </summary>
        Auto,

        /// <summary>
        /// The callout text will be the value or the category, depending on what the caller requests.
        /// </summary>
        Default,

        /// <summary>
        /// The default callout text will be the value.
        /// </summary>
        Value,

        /// <summary>
        /// The default callout text will be the percentage.
        /// </summary>
        Percent,

        /// <summary>
        /// The default callout text will be the value and percentage.
        /// </summary>
        ValuePercent,

        /// <summary>
        /// The default callout text will be the category.
        /// </summary>
        Category,

        /// <summary>
        /// The default callout text will be the category and the value.
        /// </summary>
        CategoryValue,

        /// <summary>
        /// The default callout text will be the category and the percentage.
        /// </summary>
        CategoryPercent,

        /// <summary>
        /// The default callout text will be the category and the value and percentage.
        /// </summary>
        CategoryValuePercent,
    }

    #endregion //RadialLabelMode

    /// <summary>
    /// A context object holding state for the proportional radial label that can then be parsed by a binding formatter.
    /// </summary>
    public partial class ProportionalRadialLabelContext
    {
        internal ProportionalRadialLabelContext()
        {
        }

        /// <summary>
        /// Gets the value of the item before being proportionalized.
        /// </summary>
        public double Value
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the percentage to which <see cref="Value"/> will be proportionalized. In range 0 to 1.
        /// </summary>
        public double Percent
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the category label that may be resolved (based on the axis settings and the kind of series used.
        /// </summary>
        public string Label
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the raw item on which the current value is based.
        /// For example if the data is an <see cref="ObservableCollection{T}"/> where T is an declared custom class, this object will convert to an instance of that class.
        /// </summary>
        public object Item
        {
            get;
            set;
        }
    }

    #region CategoryCollisionMode enum

    /// <summary>
    /// Specifies the sizing policy
    /// </summary>
    public enum CategoryCollisionMode
    {
        /// <summary>
        /// Size policy will use the smallest size between the two.
        /// </summary>
        MatchHeight,

        /// <summary>
        /// Size policy will use the champ and y_position of the category.
        /// </summary>
        ChampHeight,
    }
    #endregion //AutoCalloutCollisionMode enum
}
