/*
 * Draws one value-axis annotation per qualifying series at the position of that series' final
 * value. PrepareFrame picks the series: the TargetSeries if it validates, otherwise a walk over
 * every viewer series, its stacked sub-series and its layers. GetFinalValuePosition samples each
 * series at the viewport or world edge, and PrepareSeries hands that point, a resolved brush and
 * the layer's styling to AxisAnnotationFrameManager.Prepare to fill the frame. RenderFrame and
 * OnBeforeContentRefresh then pass the transition or current frame to UpdateAnnotations, which
 * keeps per-axis annotation pools alive across renders. Changing SeriesViewer detaches and empties
 * those pools.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Synetors;
using Synetors.Controls;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Declares no members of its own: every axis, value, position and style list that PrepareFrame
    /// clears is inherited, and the layer creates all three of its frames as this type and casts
    /// them back to it.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class FinalValueLayerFrame : AxisAnnotationFrame
    {
        public FinalValueLayerFrame()
        {
        }
    }

    /// <summary>
    /// Represents a chart layer that can display an annotation to the value axis pointing to the final value displayed by the chart.
    /// </summary>
    /// <remarks>
    /// For example, this may be used to display the last price value in a financial order book, as the current
    /// price in a milestone chart, or the current position in a timeline chart.
    /// </remarks>
    public class FinalValueLayer : AnnotationLayer
    {
        /// <summary>
        /// Creates a new clone instance
        /// </summary>
        protected override Series CreateCloneInstance()
        {
            // Builds a layer with only constructor defaults; this method itself copies no property
            // values from the current instance.
            FinalValueLayer layer = new FinalValueLayer();
            return layer;
        }

        /// <summary>
        /// Ask if the series is the final value layer
        /// </summary>
        public override bool IsAnnotationFinalValue
        {
            get
            {
                // Fixed at true for every instance; the getter reads no state.
                return true;
            }
        }

        /// <summary>
        /// Three separate frame objects keep the previous, current and transition snapshots from
        /// sharing lists. PrepareFrame, RenderFrame, OnBeforeContentRefresh and ClearRendering cast
        /// these frames to FinalValueLayerFrame, so assigning another frame type here would make
        /// those casts throw an InvalidCastException.
        /// </summary>
        public FinalValueLayer()
        {
            FinalValueLayerFrame previousFrame = new FinalValueLayerFrame();
            FinalValueLayerFrame currentFrame = new FinalValueLayerFrame();
            FinalValueLayerFrame transitionFrame = new FinalValueLayerFrame();

            this.PreviousFrame = previousFrame;
            this.CurrentFrame = currentFrame;
            this.TransitionFrame = transitionFrame;

            // Points style lookup at this exact type rather than at the base layer's style key.
            this.DefaultStyleKey = typeof(FinalValueLayer);
        }

        protected override SeriesView CreateView()
        {
            // Always returns a FinalValueLayerView, which the cast in OnViewCreated depends on.
            return new FinalValueLayerView(this);
        }

        protected internal override void OnViewCreated(SeriesView view)
        {
            // Base handling runs first; the typed reference is then cached so PrepareSeries can
            // ask the view for a lightened series brush.
            base.OnViewCreated(view);
            this.FinalValueView = (FinalValueLayerView)view;
        }

        /// <summary>
        /// Holds the view cached by OnViewCreated and stays null until that method has run.
        /// </summary>
        [TSSuppressSynthesizedInitializer]
        protected FinalValueLayerView FinalValueView
        {
            get;
            set;
        }

        #region TargetSeriesName
        internal const string TargetSeriesNamePropertyName = "TargetSeriesName";
        /// <summary>
        /// Null by default, which means IsSeriesValid applies no name filter. A non-null value is
        /// compared with string.Equals, so the match is exact and case-sensitive. The change
        /// callback raises a property change, and PropertyUpdatedOverride answers that name with an
        /// animated re-render.
        /// </summary>
        public static readonly DependencyProperty TargetSeriesNameProperty = DependencyProperty.Register(TargetSeriesNamePropertyName, typeof(string), typeof(FinalValueLayer), new PropertyMetadata((object)null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(TargetSeriesNamePropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Gets or sets the name of the series whose final value the layer will track.
        /// </summary>
        /// <remarks>
        /// Specify the final value series by the name that it shares with a data point in legends, tooltips, and annotations.
        /// It is possible to have multiple series with the same name, in which case the layer will search for the
        /// final value in all such series, choosing the final of those in proper sequence order, e.g. last chronologically
        /// in the <see cref="CategoryXAxis"/> case or vertically highest as in the <see cref="CategoryYAxis"/> case.
        /// </remarks>
        public string TargetSeriesName
        {
            get
            {
                return (string)GetValue(TargetSeriesNameProperty);
            }
            set
            {
                SetValue(TargetSeriesNameProperty, value);
            }
        }
        #endregion

        #region TargetSeries
        internal const string TargetSeriesPropertyName = "TargetSeries";
        /// <summary>
        /// When this series passes IsSeriesValid, PrepareFrame prepares only it. When it is null or
        /// fails validation, every series in the viewer is scanned instead. While it is null,
        /// OnDependentSeriesRender also re-renders for any dependent series.
        /// </summary>
        public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register(TargetSeriesPropertyName, typeof(Series), typeof(FinalValueLayer), new PropertyMetadata((object)null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(TargetSeriesPropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Gets or sets the series that this layer will track for it's final value.
        /// </summary>
        [WFSuppressWidgetMember]
        [JsonAPITreatAsRef]
        public Series TargetSeries
        {
            get
            {
                return (Series)GetValue(TargetSeriesProperty);
            }
            set
            {
                SetValue(TargetSeriesProperty, value);
            }
        }
        #endregion

        #region FinalValueSelectionMode
        internal const string FinalValueSelectionModePropertyName = "FinalValueSelectionMode";
        /// <summary>
        /// Defaults to Auto, which GetFinalValuePosition turns into FinalVisible before any branch
        /// is chosen; only FinalVisibleInterpolated asks GetSeriesValuePosition to interpolate.
        /// </summary>
        public static readonly DependencyProperty FinalValueSelectionModeProperty = DependencyProperty.Register(FinalValueSelectionModePropertyName, typeof(FinalValueSelectionMode), typeof(FinalValueLayer), new PropertyMetadata((object)FinalValueSelectionMode.Auto, (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(FinalValueSelectionModePropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Gets or sets how this layer chooses between a final value without interpolation or with.
        /// </summary>
        /// <remarks>
        /// The default value of this property is <strong>Auto</strong>.<br />
        /// Auto => falls back to FinalVisible.
        /// </remarks>
        [WidgetDefaultString("auto")]
        public FinalValueSelectionMode FinalValueSelectionMode
        {
            get
            {
                return (FinalValueSelectionMode)GetValue(FinalValueSelectionModeProperty);
            }
            set
            {
                SetValue(FinalValueSelectionModeProperty, value);
            }
        }
        #endregion

        #region AxisAnnotationTextColor
        internal const string AxisAnnotationTextColorPropertyName = "AxisAnnotationTextColor";
        /// <summary>
        /// Default null; PrepareSeries copies the same brush into both the X and the Y text color
        /// settings, so one value serves whichever axis gets the annotation.
        /// </summary>
        public static readonly DependencyProperty AxisAnnotationTextColorProperty = DependencyProperty.Register(AxisAnnotationTextColorPropertyName, typeof(Brush), typeof(FinalValueLayer), new PropertyMetadata((object)null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(AxisAnnotationTextColorPropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Gets or sets the <see cref="Brush"/> used to draw the text inside the annotation.
        /// </summary>
        /// <remarks>
        /// Setting this property takes precedence over the <see cref="Brush"/> proprty of the series.
        /// </remarks>
        public Brush AxisAnnotationTextColor
        {
            get
            {
                return (Brush)GetValue(AxisAnnotationTextColorProperty);
            }
            set
            {
                SetValue(AxisAnnotationTextColorProperty, value);
            }
        }
        #endregion

        #region AxisAnnotationBackground
        internal const string AxisAnnotationBackgroundPropertyName = "AxisAnnotationBackground";
        /// <summary>
        /// Default null; copied unchanged into both the X and the Y background settings in
        /// PrepareSeries.
        /// </summary>
        public static readonly DependencyProperty AxisAnnotationBackgroundProperty = DependencyProperty.Register(AxisAnnotationBackgroundPropertyName, typeof(Brush), typeof(FinalValueLayer), new PropertyMetadata((object)null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(AxisAnnotationBackgroundPropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Gets or sets the background brush of the outlines that this annotation uses to annotate items for this property with hightlighted values.
        /// </summary>
        public Brush AxisAnnotationBackground
        {
            get
            {
                return (Brush)GetValue(AxisAnnotationBackgroundProperty);
            }
            set
            {
                SetValue(AxisAnnotationBackgroundProperty, value);
            }
        }
        #endregion

        #region AxisAnnotationBackgroundCornerRadius
        internal const string AxisAnnotationBackgroundCornerRadiusPropertyName = "AxisAnnotationBackgroundCornerRadius";
        /// <summary>
        /// The default is DeviceUtils.ToPixelUnits(3), computed once when the static property is
        /// registered rather than on each read.
        /// </summary>
        public static readonly DependencyProperty AxisAnnotationBackgroundCornerRadiusProperty = DependencyProperty.Register(AxisAnnotationBackgroundCornerRadiusPropertyName, typeof(double), typeof(FinalValueLayer), new PropertyMetadata((object)DeviceUtils.ToPixelUnits(3), (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(AxisAnnotationBackgroundCornerRadiusPropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Gets or sets the corner radius of the backgrounds that this annotation uses to annotate items for this property with hightlighted values.
        /// </summary>
        [WidgetDefaultNumber(3.0)]
        public double AxisAnnotationBackgroundCornerRadius
        {
            get
            {
                return (double)GetValue(AxisAnnotationBackgroundCornerRadiusProperty);
            }
            set
            {
                SetValue(AxisAnnotationBackgroundCornerRadiusProperty, value);
            }
        }
        #endregion

        #region AxisAnnotationInterpolatedValuePrecision
        internal const string AxisAnnotationInterpolatedValuePrecisionPropertyName = "AxisAnnotationInterpolatedValuePrecision";
        /// <summary>
        /// Defaults to -1. UpdateAnnotations passes this one value as both precision arguments to
        /// AxisAnnotationFrameManager.UpdateAnnoations, so both precision parameters always receive
        /// the same number.
        /// </summary>
        public static readonly DependencyProperty AxisAnnotationInterpolatedValuePrecisionProperty = DependencyProperty.Register(AxisAnnotationInterpolatedValuePrecisionPropertyName, typeof(int), typeof(FinalValueLayer), new PropertyMetadata((object)-1, (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(AxisAnnotationInterpolatedValuePrecisionPropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Sets precision for the outputted final value.
        /// </summary>
        /// <remarks>
        /// This is value is -1 by default which intentionally signals the layer to rely on the precision specified by the formatter of the axis rather than directly.
        /// For example,
        ///
        /// If that series has the Y axis with the DecimalPrecision property set to 3, then the output will also have 3 decimal places.
        ///
        /// The precision will change based on the value if the AxisAnnotationInterpolatedValuePrecision property is not set and the DecimalPrecision property of the Y axis is not set.
        /// For example, If the value of the series is 130, then the interpolated value will also have 3 decimal places.
        /// If the value of the series is 13000, then the interpolated value will also have 0 decimal places.
        ///
        /// If the AxisAnnotationInterpolatedValuePrecision property is equal to 3, then the interpolated value will have 3 decimal places, regardless of the original value
        /// (In this case, if the value of the series is 13000, then the interpolated value will be displayed as 13000.000).
        /// </remarks>
        public int AxisAnnotationInterpolatedValuePrecision
        {
            get
            {
                return (int)GetValue(AxisAnnotationInterpolatedValuePrecisionProperty);
            }
            set
            {
                SetValue(AxisAnnotationInterpolatedValuePrecisionProperty, value);
            }
        }
        #endregion

        #region AxisAnnotationOutline
        internal const string AxisAnnotationOutlinePropertyName = "AxisAnnotationOutline";
        public static readonly DependencyProperty AxisAnnotationOutlineProperty = DependencyProperty.Register(AxisAnnotationOutlinePropertyName, typeof(Brush), typeof(FinalValueLayer), new PropertyMetadata((object)null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(AxisAnnotationOutlinePropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Gets or sets the outline brush of the boxes that this annotation uses to annotate items for this property with highlighted values.
        /// </summary>
        public Brush AxisAnnotationOutline
        {
            get
            {
                return (Brush)GetValue(AxisAnnotationOutlineProperty);
            }
            set
            {
                SetValue(AxisAnnotationOutlineProperty, value);
            }
        }
        #endregion

        #region AxisAnnotationPadding
        internal const string AxisAnnotationPaddingPropertyName = "AxisAnnotationPadding";
        /// <summary>
        /// The default Thickness has NaN on all four sides. PrepareSeries forwards it unchanged as
        /// both the X and the Y padding setting, and the frame keeps separate lists for each side,
        /// as the lists cleared in PrepareFrame show.
        /// </summary>
        public static readonly DependencyProperty AxisAnnotationPaddingProperty = DependencyProperty.Register(
            AxisAnnotationPaddingPropertyName,
            typeof(Thickness),
            typeof(FinalValueLayer),
            new PropertyMetadata(
                (object)new Thickness(double.NaN, double.NaN, double.NaN, double.NaN),
                delegate (DependencyObject sender, DependencyPropertyChangedEventArgs e)
                {
                    FinalValueLayer series = sender as FinalValueLayer;
                    series.RaisePropertyChanged(AxisAnnotationPaddingPropertyName, e.OldValue, e.NewValue);
                }));

        /// <summary>
        /// Gets or sets the padding that controls how much space will be used beyond the <see cref="Synetors.Controls.Charts.AxisAnnotation.Width"/>
        /// and <see cref="Synetors.Controls.Charts.AxisAnnotation.Height"/> of the boxes used to annotate annotated items for this property.
        /// </summary>
        public Thickness AxisAnnotationPadding
        {
            get
            {
                return (Thickness)this.GetValue(AxisAnnotationPaddingProperty);
            }
            set
            {
                this.SetValue(AxisAnnotationPaddingProperty, value);
            }
        }
        #endregion

        #region AxisAnnotationFormatLabel
        /// <summary>
        /// Handlers are not raised here; UpdateAnnotations passes the event's current delegate,
        /// which is null when nothing is attached, as both format-label arguments.
        /// </summary>
        [WFSuppressWidgetMember, XamSuppressWidgetMember]
        [BlazorSuppressNativeEvent]
        public event AxisFormatLabelEventHandler AxisAnnotationFormatLabel;
        /// <summary>
        /// True when at least one handler is attached to AxisAnnotationFormatLabel.
        /// </summary>
        internal bool HasAxisAnnotationFormatLabel()
        {
            return this.AxisAnnotationFormatLabel != null;
        }
        #endregion

        #region AxisAnnotationStrokeThickness
        internal const string AxisAnnotationStrokeThicknessPropertyName = "AxisAnnotationStrokeThickness";
        /// <summary>
        /// Defaults to NaN, matching the WidgetDefaultNumber attribute; forwarded unchanged to both
        /// the X and the Y stroke thickness settings.
        /// </summary>
        public static readonly DependencyProperty AxisAnnotationStrokeThicknessProperty = DependencyProperty.Register(AxisAnnotationStrokeThicknessPropertyName, typeof(double), typeof(FinalValueLayer), new PropertyMetadata(
            double.NaN,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) => { ((FinalValueLayer)sender).RaisePropertyChanged(AxisAnnotationStrokeThicknessPropertyName, e.OldValue, e.NewValue); }));

        /// <summary>
        /// Gets or sets the width of the outlines of the boxes used to annotate annotated items for this property.
        /// </summary>
        [WidgetDefaultNumberAttribute(double.NaN)]
        public double AxisAnnotationStrokeThickness
        {
            get
            {
                return (double)this.GetValue(AxisAnnotationStrokeThicknessProperty);
            }
            set
            {
                this.SetValue(AxisAnnotationStrokeThicknessProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Both collections stay null until the first UpdateAnnotations call creates them together.
        /// After that they are only emptied, never reset to null, so the map keeps one pool of
        /// AxisAnnotation objects per axis for reuse across renders.
        /// </summary>
        private List<Axis> _annotatedAxes;
        private Dictionary<Axis, Pool<AxisAnnotation>> _annotations;

        /// <summary>
        /// Re-renders this layer when its TargetSeries renders, or when any dependent series
        /// renders while no TargetSeries is set. A dirty content state suppresses the call, and
        /// OnBeforeContentRefresh refreshes annotations whenever ContentInfo.IsDirty is set.
        /// </summary>
        protected override void OnDependentSeriesRender(Series series, bool animate)
        {
            if (this.TargetSeries == null || this.TargetSeries == series)
            {
                if (!this.ContentInfo.IsDirty)
                {
    				// The animate flag from the dependent series is passed straight through.
    				RenderSeries(animate);
                }
            }
        }

        protected override void PrepareFrame(Frame frame, SeriesView view)
        {
            // The base prepares its own state first, then the frame is cast; a frame of any other
            // type throws here.
            base.PrepareFrame(frame, view);
            FinalValueLayerFrame f = (FinalValueLayerFrame)frame;

            // Every per-axis list is emptied before any series is prepared, so the frame holds
            // only what PrepareSeries adds during this pass.
            f.XAxes.Clear();
            f.YAxes.Clear();
            f.XAxisValues.Clear();
            f.YAxisValues.Clear();
            f.XAxisValuePositions.Clear();
            f.YAxisValuePositions.Clear();
            f.XAxisAnnotationBackgrounds.Clear();
            f.XAxisAnnotationBackgroundCornerRadius.Clear();
            f.XAxisAnnotationOutlines.Clear();
            f.XAxisAnnotationPaddingsLeft.Clear();
            f.XAxisAnnotationPaddingsTop.Clear();
            f.XAxisAnnotationPaddingsRight.Clear();
            f.XAxisAnnotationPaddingsBottom.Clear();
            f.XAxisAnnotationStrokeThicknesses.Clear();
            f.XAxisAnnotationTextColors.Clear();
            f.YAxisAnnotationBackgrounds.Clear();
            f.YAxisAnnotationBackgroundCornerRadius.Clear();
            f.YAxisAnnotationOutlines.Clear();
            f.YAxisAnnotationPaddingsLeft.Clear();
            f.YAxisAnnotationPaddingsTop.Clear();
            f.YAxisAnnotationPaddingsRight.Clear();
            f.YAxisAnnotationPaddingsBottom.Clear();
            f.YAxisAnnotationStrokeThicknesses.Clear();
            f.YAxisAnnotationTextColors.Clear();

            // A TargetSeries that passes validation, including the TargetSeriesName filter, is the
            // only series prepared. If it is set but fails validation, the code scans all series
            // rather than preparing nothing.
            if (this.IsSeriesValid(this.TargetSeries))
            {
                PrepareSeries(this.TargetSeries, f);
            }
            else
            {
                // The scan visits each entry of FullSeries, then the sub-series of a stacked
                // series and those sub-series' layers, then the series' own layers. Each candidate
                // is validated separately, so a name filter can match a single stacked fragment
                // without matching its parent.
                foreach (Series series in this.SeriesViewer.FullSeries)
                {
                    if (this.IsSeriesValid(series))
                    {
                        PrepareSeries(series, f);
                    }

                    if (series.IsStacked)
                    {
                        series.ForSubVisualSeries((s) =>
                        {
                            if (this.IsSeriesValid(s))
                            {
                                PrepareSeries(s, f);
                            }
                            if (s.HasLayers)
                            {
                                s.ForLayers((s2) =>
                                {
                                    if (this.IsSeriesValid(s2))
                                    {
                                        PrepareSeries(s2, f);
                                    }

                                    return true;
                                }
                                );
                            }

                            return true;
                        });
                    }


                    if (series.HasLayers)
                    {
                        series.ForLayers((s) =>
                        {
                            if (this.IsSeriesValid(s))
                            {
                                PrepareSeries(s, f);
                            }

                            return true;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Runs the base check first and rejects anything it rejects. With a TargetSeriesName set,
        /// fragment series are matched by ResolveFragmentName and all others by Name. For example,
        /// with TargetSeriesName "Revenue", a stacked fragment whose own Name differs but whose
        /// resolved name is "Revenue" passes. A plain series named "revenue" fails, because the
        /// comparison is case-sensitive.
        /// </summary>
        protected override bool IsSeriesValid(Series series)
        {
            if (!base.IsSeriesValid(series))
            {
                return false;
            }

            if (this.TargetSeriesName != null)
            {
                if (series.IsFragment)
                {
                    string resolvedName = series.ResolveFragmentName();
                    if (!this.TargetSeriesName.Equals(resolvedName))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!this.TargetSeriesName.Equals(series.Name))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Does nothing unless the content is dirty or an animation is running. Otherwise it
        /// updates annotations from the transition frame while animating and from the current frame
        /// at rest. In both cases it does not force an axis update, unlike RenderFrame during
        /// animation.
        /// </summary>
        protected internal override void OnBeforeContentRefresh()
        {
            base.OnBeforeContentRefresh();

            if (!this.ContentInfo.IsDirty && !AnimationActive())
            {
                return;
            }

            if (AnimationActive())
            {
                UpdateAnnotations((FinalValueLayerFrame)this.TransitionFrame, false);
            }
            else
            {
                UpdateAnnotations((FinalValueLayerFrame)this.CurrentFrame, false);
            }
        }

        /// <summary>
        /// Returns the data point to annotate. Only the category coordinate is chosen here and the
        /// other coordinate is fixed at 0; GetSeriesValuePosition resolves the actual point.
        /// Without a category axis the chosen coordinate stays NaN and is passed on as NaN.
        /// </summary>
        private Point GetFinalValuePosition(Series series)
        {
            double x = double.NaN;
            double y = double.NaN;

            FinalValueSelectionMode mode = this.FinalValueSelectionMode;
            // Auto is resolved first, so every later comparison sees FinalVisible instead of Auto.
            if (mode == FinalValueSelectionMode.Auto)
            {
                mode = FinalValueSelectionMode.FinalVisible;
            }

            bool isInterpolated = false;

            if (mode == FinalValueSelectionMode.FinalVisibleInterpolated)
            {
                isInterpolated = true;
            }

            // For a vertical series the searched coordinate is y and x stays 0; the horizontal
            // branch below mirrors this with x.
            if (series.IsVertical)
            {
                var axis = series.GetCategoryAxisIfPresent();
                if (axis != null)
                {
                    // Visible modes sample the edge of the content viewport converted by
                    // series.ToWorldPosition: the top edge normally, the bottom edge when the axis
                    // is inverted. Any other mode uses world 0, or 1 when inverted, so zoom and
                    // scrolling do not affect it.
                    if (mode == FinalValueSelectionMode.FinalVisible || mode == FinalValueSelectionMode.FinalVisibleInterpolated)
                    {
                        Rect rect = GetContentViewport(View);
                        if (axis.IsInverted)
                        {
                            Point rectPos = series.ToWorldPosition(new Point(rect.Right, rect.Bottom));
                            y = rectPos.Y;
                        }
                        else
                        {
                            Point rectPos = series.ToWorldPosition(new Point(rect.Right, rect.Top));

                            y = rectPos.Y;
                        }
                    }
                    else
                    {
                        if (axis.IsInverted)
                        {
                            y = 1d;
                        }
                        else
                        {
                            y = 0d;
                        }
                    }
                }

                // The third argument is true in both orientations; isInterpolated is true only for
                // FinalVisibleInterpolated.
                return series.GetSeriesValuePosition(new Point(0, y), isInterpolated, true);
            }
            else
            {
                var axis = series.GetCategoryAxisIfPresent();
                if (axis != null)
                {
                    // Visible modes use the right edge of the content viewport normally and the
                    // left edge when inverted. For example, if ToWorldPosition maps the viewport's
                    // right edge to world x 0.6, FinalVisible samples at 0.6, whereas any other
                    // mode samples at 1, or at 0 when inverted.
                    if (mode == FinalValueSelectionMode.FinalVisible || mode == FinalValueSelectionMode.FinalVisibleInterpolated)
                    {
                        Rect rect = GetContentViewport(View);
                        if (axis.IsInverted)
                        {
                            Point rectPos = series.ToWorldPosition(new Point(rect.Left, rect.Top));
                            x = rectPos.X;
                        }
                        else
                        {
                            Point rectPos = series.ToWorldPosition(new Point(rect.Right, rect.Top));
                            x = rectPos.X;
                        }
                    }
                    else
                    {
                        if (axis.IsInverted)
                        {
                            x = 0d;
                        }
                        else
                        {
                            x = 1d;
                        }
                    }
                }

                return series.GetSeriesValuePosition(new Point(x, 0d), isInterpolated, true);
            }
        }

        /// <summary>
        /// Resolves the annotation point and brush for one series and appends them, with the
        /// layer's styling, to the frame through AxisAnnotationFrameManager.Prepare.
        /// </summary>
        private void PrepareSeries(Series series, FinalValueLayerFrame f)
        {
            Point p0 = this.GetFinalValuePosition(series);
            this.ToWorldPosition(p0);

            // Brush precedence is the layer's ActualBrush, then its Brush, then a lightened brush
            // the view derives from the series' ActualBrush. If all three are null, the brush
            // passed on is null.
            Brush b = this.ActualBrush;
            if (b == null)
            {
                b = this.Brush;
            }
            if (b == null)
            {
                b = series.ActualBrush;
                if (b != null)
                {
                    b = this.FinalValueView.GetLightenedBrush(b);
                }
            }

            AxisAnnotationFramePrepareSettings axisAnnotationFramePrepareSettings = new AxisAnnotationFramePrepareSettings();
            axisAnnotationFramePrepareSettings.XAxisAnnotationBackground = this.AxisAnnotationBackground;
            axisAnnotationFramePrepareSettings.XAxisAnnotationTextColor = this.AxisAnnotationTextColor;
            axisAnnotationFramePrepareSettings.XAxisAnnotationOutline = this.AxisAnnotationOutline;
            axisAnnotationFramePrepareSettings.XAxisAnnotationBackgroundCornerRadius = this.AxisAnnotationBackgroundCornerRadius;
            axisAnnotationFramePrepareSettings.XAxisAnnotationPadding = this.AxisAnnotationPadding;
            axisAnnotationFramePrepareSettings.XAxisAnnotationStrokeThickness = this.AxisAnnotationStrokeThickness;
            // Only one axis is annotated per series: the X annotation for a vertical series and
            // the Y annotation otherwise, and neither when the layer is not Visible. Both sides
            // still receive the same style values.
            axisAnnotationFramePrepareSettings.ShowXAnnotation = this.Visibility == Visibility.Visible && series.IsVertical;

            axisAnnotationFramePrepareSettings.YAxisAnnotationBackground = this.AxisAnnotationBackground;
            axisAnnotationFramePrepareSettings.YAxisAnnotationTextColor = this.AxisAnnotationTextColor;
            axisAnnotationFramePrepareSettings.YAxisAnnotationOutline = this.AxisAnnotationOutline;
            axisAnnotationFramePrepareSettings.YAxisAnnotationBackgroundCornerRadius = this.AxisAnnotationBackgroundCornerRadius;
            axisAnnotationFramePrepareSettings.YAxisAnnotationPadding = this.AxisAnnotationPadding;
            axisAnnotationFramePrepareSettings.YAxisAnnotationStrokeThickness = this.AxisAnnotationStrokeThickness;
            axisAnnotationFramePrepareSettings.ShowYAnnotation = this.Visibility == Visibility.Visible && !series.IsVertical;

            // Receives the point from GetFinalValuePosition as computed, the chosen brush, the
            // viewer and the layer's effective viewport.
            AxisAnnotationFrameManager.Prepare(
                f, p0, series, this.SeriesViewer,
                this.GetEffectiveViewport(),
                b,
                axisAnnotationFramePrepareSettings);
        }

        /// <summary>
        /// Creates both annotation collections on first use and reports that through
        /// createdAnnotations, which is true only on that first call. Later calls reuse the same
        /// map and list, even after PropertyUpdatedOverride has emptied them.
        /// </summary>
        protected void UpdateAnnotations(FinalValueLayerFrame frame, bool forceAxisUpdate)
        {
            bool createdAnnotations = false;
            if (_annotations == null)
            {
                createdAnnotations = true;
                _annotatedAxes = new List<Axis>();
                _annotations = new Dictionary<Axis, Pool<AxisAnnotation>>();
            }

            // Precision and the format-label event are each passed twice, so each fills two
            // parameters.
            AxisAnnotationFrameManager.UpdateAnnoations(
                this,
                frame,
                createdAnnotations,
                _annotations,
                _annotatedAxes,
                forceAxisUpdate,
                this.AxisAnnotationInterpolatedValuePrecision,
                this.AxisAnnotationInterpolatedValuePrecision,
                this.AxisAnnotationFormatLabel,
                this.AxisAnnotationFormatLabel);
        }
        /// <summary>
        /// Draws through the base first, then syncs annotations: from the transition frame with a
        /// forced axis update while animating, otherwise from the current frame without one.
        /// </summary>
        protected override void RenderFrame(Frame frame, SeriesView view)
        {
            base.RenderFrame(frame, view);

            if (this.AnimationActive())
            {
                this.UpdateAnnotations((FinalValueLayerFrame)this.TransitionFrame, true);
            }
            else
            {
                this.UpdateAnnotations((FinalValueLayerFrame)this.CurrentFrame, false);
            }
        }

        /// <summary>
        /// Always true, so this layer always requests the prepare step that runs PrepareFrame.
        /// </summary>
        protected override bool RequiresPrepare()
        {
            return true;
        }

        /// <summary>
        /// The base runs first. Target changes and every styling property except precision trigger
        /// an animated RenderSeries. AxisAnnotationInterpolatedValuePrecision is not listed, so
        /// changing it alone does not re-render here.
        /// </summary>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch (propertyName)
            {
                case TargetSeriesNamePropertyName:
                case TargetSeriesPropertyName:
                    RenderSeries(true);
                    break;
                case AxisAnnotationBackgroundPropertyName:
                case AxisAnnotationBackgroundCornerRadiusPropertyName:
                case AxisAnnotationOutlinePropertyName:
                case AxisAnnotationPaddingPropertyName:
                case AxisAnnotationStrokeThicknessPropertyName:
                case AxisAnnotationTextColorPropertyName:
                case FinalValueSelectionModePropertyName:
                    RenderSeries(true);
                    break;
                // On a SeriesViewer change, every pooled annotation is removed from the
                // Annotations collection of the axis it was keyed under, then each pool, the axis
                // list and the map are emptied. The collections stay allocated, so the next
                // UpdateAnnotations reports createdAnnotations as false.
                case SeriesViewerPropertyName:
                    List<Axis> annotatedAxes = _annotatedAxes;

                    Dictionary<Axis, Pool<AxisAnnotation>> annotations = _annotations;
                    // Null only before the first UpdateAnnotations call, when there is nothing to
                    // detach.
                    if (annotations != null)
                    {
                        foreach (var pair in annotations)
                        {
                            Axis key = pair.Key;
                            Pool<AxisAnnotation> poolAnnotation = pair.Value;
                            poolAnnotation.DoToAll((annotation) =>
                            {
                                key.Annotations.Remove(annotation);
                            });
                            poolAnnotation.Clear();
                        }
                        annotatedAxes.Clear();
                        annotations.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// A wipe-clean pass empties the current frame via AxisAnnotationFrameManager.Clear and
        /// then runs UpdateAnnotations with that emptied frame. A pass without wipeClean leaves
        /// both the frame and the annotations as they are.
        /// </summary>
        protected internal override void ClearRendering(bool wipeClean, SeriesView view)
        {
            base.ClearRendering(wipeClean, view);
            if (wipeClean)
            {
                AxisAnnotationFrameManager.Clear((FinalValueLayerFrame)CurrentFrame);
                this.UpdateAnnotations((FinalValueLayerFrame)this.CurrentFrame, false);
            }

        }
    }
}
