using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Annotation layer whose three CalloutLayerFrame instances carry the parallel per-callout
    /// lists. PrepareFrame fills them, and RenderFrame and OnBeforeContentRefresh read them through
    /// casts. Placement state (placed callouts, collision manager, dirty flags) lives on the
    /// instance and persists across frames.
    /// </summary>
    public class CalloutLayer : AnnotationLayer
    {
        #region Callout Bounds Members

        /// <summary>
        /// Starts true so the first DirtyCallouts call recalculates the axis range buffer once.
        /// GetCalloutsAxisBufferExpansion and DirtyCallouts set it back to false.
        /// RefreshAxisBufferAndCalloutPositions raises it only for the length of its own
        /// recalculation.
        /// </summary>
        private bool _calloutBufferExpansionDirty = true;
        /// <summary>
        /// Last computed callout buffer in pixels. ExpandRangeForMargin uses Width to pad
        /// horizontal axes and Height to pad vertical axes. It starts at 0 x 0, so the first size
        /// comparison in RecalculateAxisRangeBuffer differs whenever expansion is enabled and
        /// yields a non-zero size.
        /// </summary>
        private System.Windows.Size _calloutBufferExpansionSize = new System.Windows.Size(0.0, 0.0);
        /// <summary>
        /// When false, GetCalloutsAxisBufferExpansion returns the cached size without measuring.
        /// RecalculateAxisRangeBuffer clears it for the length of its axis loop, so every axis that
        /// calls ExpandRangeForMargin during that loop sees one identical size and no test prepare
        /// runs per axis.
        /// </summary>
        private bool _calculateNewBufferExpansionSize = true;

        /// <summary>
        /// Set and list together record callouts whose XValue or YValue changed since the last
        /// PrepareCallouts. The set keeps each wrapper to a single entry and a single render
        /// request, and PrepareCallouts clears both collections when it consumes them.
        /// </summary>
        private HashSet<CalloutAnnotationWrapper> _repositionedCalloutsSet = new HashSet<CalloutAnnotationWrapper>();
        private List<CalloutAnnotationWrapper> _repositionedCallouts = new List<CalloutAnnotationWrapper>();
        
        #endregion
        /// <summary>
        /// One wrapper per item of FastItemsSource, index-aligned with the registered data columns.
        /// DataUpdatedOverride inserts, removes and resets entries at the same positions as the
        /// source, so index i here always describes item i of the source.
        /// </summary>
        private List<CalloutAnnotationWrapper> _userCallouts = new List<CalloutAnnotationWrapper>();

        /// <summary>
        /// Replaced with a new list in every PrepareFrame and filled with the auto callouts that
        /// passed the viewport and lane checks. GetCalloutsAxisBufferExpansion reads it after a
        /// test prepare to measure callout sizes, so its contents always reflect the most recent
        /// prepare, real or test.
        /// </summary>
        private List<CalloutAnnotationWrapper> activeSeriesCallouts = new List<CalloutAnnotationWrapper>();
        private List<CalloutAnnotationWrapper> activeUserCallouts   = new List<CalloutAnnotationWrapper>();

        /// <summary>
        /// Container size recorded by PrepareFrame. It starts at -1 so the first frame always
        /// records a size.
        /// </summary>
        private double _previousChartWidth = -1.0;
        private double _previousChartHeight = -1.0;

        /// <summary>
        /// Callouts currently placed, in the order they were added. That order is the order in
        /// which PrepareCallouts writes entries into the frame lists and pushes targets to the
        /// collision manager.
        /// </summary>
        private LinkedList<CalloutAnnotationWrapper> _currentCallouts = new LinkedList<CalloutAnnotationWrapper>();
        /// <summary>
        /// Gives constant-time membership checks and node lookup for removal from _currentCallouts.
        /// PrepareSeries probes it with a freshly built wrapper carrying a CalloutKey and, on a
        /// hit, switches to the stored wrapper. Reuse across frames therefore depends on how
        /// wrappers compare as dictionary keys.
        /// </summary>
        private Dictionary<CalloutAnnotationWrapper, LinkedListNode<CalloutAnnotationWrapper>> _currentCalloutsMap = new Dictionary<CalloutAnnotationWrapper, LinkedListNode<CalloutAnnotationWrapper>>();
        /// <summary>
        /// Reused buffer that GetVisiblePointsOfInterest fills for each series in PrepareSeries.
        /// Its contents are only meaningful until the next series is prepared.
        /// </summary>
        private List<SeriesPointOfInterest> _points = new List<SeriesPointOfInterest>();
        /// <summary>
        /// True when data or styling changed, so that OnBeforeContentRefresh must recalculate the
        /// axis buffer and rebuild user callouts from data. It starts true so the first refresh
        /// does this. DirtyCallouts only requests a render when it flips the flag from false to
        /// true.
        /// </summary>
        private bool _calloutsDirty = true;

        public CalloutLayer()
        {
            // Null means no placement restriction; ToCachedAllowedPositions also yields null for
            // an empty collection, so the collision manager gets no allowed-position list until
            // entries are added.
            CachedAllowedPositions = null;
            _allowedPositions = new CalloutPlacementPositionsCollection();
            // Subscribing here covers the initial collection. PropertyUpdatedOverride moves the
            // handler to a new collection when AllowedPositions is replaced.
            _allowedPositions.CollectionChanged += _allowedPositions_CollectionChanged;
            UseIndex = true;

            // All three frames must be CalloutLayerFrame, because PrepareFrame, RenderFrame and
            // OnBeforeContentRefresh cast them to that type.
            var previousFrame = new CalloutLayerFrame();
            var currentFrame = new CalloutLayerFrame();
            var transitionFrame = new CalloutLayerFrame();

            PreviousFrame = previousFrame;
            CurrentFrame = currentFrame;
            TransitionFrame = transitionFrame;

            // Makes the control look up its default style by this exact type rather than by a base
            // type.
            DefaultStyleKey = typeof(CalloutLayer);
        }

        /// <summary>
        /// Returns a new default-constructed layer. None of this instance's callouts or placement
        /// state is carried over here.
        /// </summary>
        protected override Series CreateCloneInstance()
        {
            return new CalloutLayer();
        }
        /// <summary>
        /// Always true, marking this layer as the callout kind of annotation layer.
        /// </summary>
        public override bool IsAnnotationCalloutLayer
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Drops every user callout wrapper and requests a render without animation. The wrappers
        /// are rebuilt from data later, by EnsureCallouts or a Reset data update.
        /// </summary>
        private void _callouts_CollectionResetting(object sender, EventArgs e)
        {
            _userCallouts.Clear();
            RenderSeries(false);
        }

        /// <summary>
        /// After base handling, keeps _userCallouts index-aligned with the items source, so a
        /// position in the event refers to the same index in the list and in every registered
        /// column. The series name map is built once per event and shared by every UpdateCallout
        /// call in it.
        /// </summary>
        protected override void DataUpdatedOverride(FastItemsSourceEventAction action, int position, int count, string propertyName)
        {
            base.DataUpdatedOverride(action, position, count, propertyName);

            var seriesMap = GetSeriesMap();

            switch (action)
            {
                // A single changed item is refreshed in place and its collision label is
                // re-measured, since the new text may have a different size.
                case FastItemsSourceEventAction.Change:
                    UpdateCallout(position, seriesMap, true);
                    break;

                // New wrappers are inserted at ascending indexes. For example, position 2 with
                // count 3 inserts at 2, 3 and 4, shifting later wrappers right just as the source
                // shifted its items. No re-measure is requested because a new wrapper has no Label
                // yet.
                case FastItemsSourceEventAction.Insert:
                    for (int i = position; i < position + count; i++)
                    {
                        var callout = new CalloutAnnotation();
                        var wrap = new CalloutAnnotationWrapper();
                        wrap.Callout = callout;
                        // New user callouts default to TargetSeries. A CalloutSeriesSelecting
                        // handler in UpdateCallout can still replace it.
                        wrap.Callout.Series = TargetSeries;
                        _userCallouts.Insert(i, wrap);
                        UpdateCallout(i, seriesMap, false);
                    }
                    break;

                // Removes the matching range. RemoveRange throws if position plus count exceeds
                // the list length, so this relies on the list having stayed aligned with the
                // source.
                case FastItemsSourceEventAction.Remove:
                    _userCallouts.RemoveRange(position, count);
                    break;

                // Replaced items keep their wrappers. Each one is refreshed from the new data and
                // its label is re-measured.
                case FastItemsSourceEventAction.Replace:
                    for (int i = position; i < position + count; i++)
                    {
                        UpdateCallout(i, seriesMap, true);
                    }
                    break;

                // A reset discards all wrappers and rebuilds one per current item, so wrapper
                // identity is not preserved across a reset.
                case FastItemsSourceEventAction.Reset:
                    _userCallouts.Clear();
                    for (int i = 0; i < FastItemsSource.Count; i++)
                    {
                        var callout = new CalloutAnnotation();
                        var wrap = new CalloutAnnotationWrapper();
                        wrap.Callout = callout;
                        wrap.Callout.Series = TargetSeries;
                        _userCallouts.Add(wrap);
                        UpdateCallout(i, seriesMap, false);
                    }
                    break;
            }

            // Requests a render so the changed callouts are prepared and placed.
            RenderSeries(true);
        }

        /// <summary>
        /// Callouts never animate, whatever the caller asks for.
        /// </summary>
        internal override bool ShouldAnimate(bool animate)
        {
            return false;
        }

        #region Callout Buffer Properties

        /// <summary>
        /// These names are passed to RaisePropertyChanged by the callbacks below, and
        /// PropertyUpdatedOverride switches on them. Each must match its case label there, or a
        /// change will have no effect.
        /// </summary>
        internal const string CalloutExpandsAxisBufferEnabledPropertyName = "CalloutExpandsAxisBufferEnabled";
        internal const string CalloutExpandsAxisBufferOnlyWhenVisiblePropertyName = "CalloutExpandsAxisBufferOnlyWhenVisible";
        internal const string CalloutExpandsAxisBufferOnInitialVisibilityPropertyName = "CalloutExpandsAxisBufferOnInitialVisibility";
        internal const string CalloutSuspendedWhenShiftingToVisiblePropertyName = "CalloutSuspendedWhenShiftingToVisible";
        internal const string CalloutExpandsAxisBufferMinHeightPropertyName = "CalloutExpandsAxisBufferMinHeight";
        internal const string CalloutExpandsAxisBufferMaxHeightPropertyName = "CalloutExpandsAxisBufferMaxHeight";
        internal const string CalloutExpandsAxisBufferMinWidthPropertyName = "CalloutExpandsAxisBufferMinWidth";
        internal const string CalloutExpandsAxisBufferMaxWidthPropertyName = "CalloutExpandsAxisBufferMaxWidth";

        /// <summary>
        /// Identifies the <see cref="CalloutExpandsAxisBufferEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutExpandsAxisBufferEnabledProperty = DependencyProperty.Register(
            "CalloutExpandsAxisBufferEnabled", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                                                                                               ((CalloutLayer)sender).RaisePropertyChanged(CalloutExpandsAxisBufferEnabledPropertyName,
                                                                                                                                            e.OldValue,
                                                                                                                                            e.NewValue)));

        /// <summary>
        /// Identifies the <see cref="CalloutExpandsAxisBufferOnlyWhenVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutExpandsAxisBufferOnlyWhenVisibleProperty = DependencyProperty.Register(
            "CalloutExpandsAxisBufferOnlyWhenVisible", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                                                                                                     ((CalloutLayer)sender).RaisePropertyChanged(CalloutExpandsAxisBufferOnlyWhenVisiblePropertyName,
                                                                                                                                                  e.OldValue,
                                                                                                                                                  e.NewValue)));

        /// <summary>
        /// Identifies the <see cref="CalloutExpandsAxisBufferOnInitialVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutExpandsAxisBufferOnInitialVisibilityProperty = DependencyProperty.Register(
            "CalloutExpandsAxisBufferOnInitialVisibility", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                                                                                                         ((CalloutLayer)sender).RaisePropertyChanged(CalloutExpandsAxisBufferOnInitialVisibilityPropertyName,
                                                                                                                                                      e.OldValue,
                                                                                                                                                      e.NewValue)));

        /// <summary>
        /// Identifies the <see cref="CalloutSuspendedWhenShiftingToVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutSuspendedWhenShiftingToVisibleProperty = DependencyProperty.Register(
            "CalloutSuspendedWhenShiftingToVisible", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                                                                                                                      ((CalloutLayer)sender).RaisePropertyChanged(CalloutSuspendedWhenShiftingToVisiblePropertyName,
                                                                                                                                                                   e.OldValue,
                                                                                                                                                                   e.NewValue)));

        /// <summary>
        /// Identifies the <see cref="CalloutExpandsAxisBufferMinHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutExpandsAxisBufferMinHeightProperty = DependencyProperty.Register(
            "CalloutExpandsAxisBufferMinHeight", typeof(double), typeof(CalloutLayer), new PropertyMetadata(20.0, (sender, e) =>
                                                                                                 ((CalloutLayer)sender).RaisePropertyChanged(CalloutExpandsAxisBufferMinHeightPropertyName,
                                                                                                                                              e.OldValue,
                                                                                                                                              e.NewValue)));

        /// <summary>
        /// Identifies the <see cref="CalloutExpandsAxisBufferMaxHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutExpandsAxisBufferMaxHeightProperty = DependencyProperty.Register(
            "CalloutExpandsAxisBufferMaxHeight", typeof(double), typeof(CalloutLayer), new PropertyMetadata(400.0, (sender, e) =>
                                                                                                 ((CalloutLayer)sender).RaisePropertyChanged(CalloutExpandsAxisBufferMaxHeightPropertyName,
                                                                                                                                              e.OldValue,
                                                                                                                                              e.NewValue)));

        /// <summary>
        /// Identifies the <see cref="CalloutExpandsAxisBufferMinWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutExpandsAxisBufferMinWidthProperty = DependencyProperty.Register(
            "CalloutExpandsAxisBufferMinWidth", typeof(double), typeof(CalloutLayer), new PropertyMetadata(20.0, (sender, e) =>
                                                                                                 ((CalloutLayer)sender).RaisePropertyChanged(CalloutExpandsAxisBufferMinWidthPropertyName,
                                                                                                                                              e.OldValue,
                                                                                                                                              e.NewValue)));

        /// <summary>
        /// Identifies the <see cref="CalloutExpandsAxisBufferMaxWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutExpandsAxisBufferMaxWidthProperty = DependencyProperty.Register(
            "CalloutExpandsAxisBufferMaxWidth", typeof(double), typeof(CalloutLayer), new PropertyMetadata(400.0, (sender, e) =>
                                                                                                 ((CalloutLayer)sender).RaisePropertyChanged(CalloutExpandsAxisBufferMaxWidthPropertyName,
                                                                                                                                              e.OldValue,
                                                                                                                                              e.NewValue)));

        /// <summary>
        /// Gets or Sets the ability to expand the end of axis to accommodate callouts.
        /// </summary>
        [WidgetDefaultBoolean(false)]
        public bool CalloutExpandsAxisBufferEnabled
        {
            // Off by default. While false, GetCalloutsAxisBufferExpansion returns 0 x 0 and no
            // axis is widened by callouts.
            get { return (bool)GetValue(CalloutExpandsAxisBufferEnabledProperty); }
            set { SetValue(CalloutExpandsAxisBufferEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or Sets the ability for callouts to not expand the axis when the callouts are not visible (per axis).
        /// </summary>
        [WidgetDefaultBoolean(false)]
        public bool CalloutExpandsAxisBufferOnlyWhenVisible
        {
            // When true, the buffer is zero whenever a test prepare finds no auto callouts inside
            // the viewport.
            get { return (bool)GetValue(CalloutExpandsAxisBufferOnlyWhenVisibleProperty); }
            set { SetValue(CalloutExpandsAxisBufferOnlyWhenVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or Sets the ability for callouts to expand the axes once on initial callout visibility.
        /// </summary>
        [WidgetDefaultBoolean(false)]
        public bool CalloutExpandsAxisBufferOnInitialVisibility
        {
            // Enables the one-time buffer refresh at the end of PrepareFrame on the first real
            // frame with visible callouts in DedicatedLanes mode.
            get { return (bool)GetValue(CalloutExpandsAxisBufferOnInitialVisibilityProperty); }
            set { SetValue(CalloutExpandsAxisBufferOnInitialVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ability to suppress the callout display when the axis range expands and some callouts now become visible.
        /// </summary>
        [WidgetDefaultBoolean(false)]
        public bool CalloutSuspendedWhenShiftingToVisible
        {
            // While true, PrepareFrame skips placement on frames where callouts go from none to
            // some, and both buffer recalculation methods return immediately.
            get { return (bool)GetValue(CalloutSuspendedWhenShiftingToVisibleProperty); }
            set { SetValue(CalloutSuspendedWhenShiftingToVisibleProperty, value); }
        }

        /// <summary>
        /// Uses CalloutPadding only when all four sides are numbers. A single NaN side, as in the
        /// default Thickness of NaNs, replaces the whole padding with 3 device-independent units
        /// converted to pixels on every side.
        /// </summary>
        private Thickness ResolveContentPadding()
        {
            const double padding = 3.0;
            Thickness thickness = new Thickness(DeviceUtils.ToPixelUnits(padding));
            if (!double.IsNaN(CalloutPadding.Left) && !double.IsNaN(CalloutPadding.Top) && !double.IsNaN(CalloutPadding.Right) && !double.IsNaN(CalloutPadding.Bottom))
            {
                thickness = CalloutPadding;
            }
            else
            {
                thickness = new Thickness(DeviceUtils.ToPixelUnits(padding));
            }

            return thickness;
        }

        /// <summary>
        /// Gets or sets the minimum height of the callouts expandable range buffer.
        /// </summary>
        [WidgetDefaultNumberAttribute(20.0)]
        public double CalloutExpandsAxisBufferMinHeight
        {
            // Lower clamp for the vertical buffer in pixels, default 20. It is applied before the
            // maximum, so if it exceeds CalloutExpandsAxisBufferMaxHeight the maximum wins. NaN
            // disables this clamp.
            get { return (double)GetValue(CalloutExpandsAxisBufferMinHeightProperty); }
            set { SetValue(CalloutExpandsAxisBufferMinHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum height of the callouts expandable range buffer.
        /// </summary>
        [WidgetDefaultNumberAttribute(400.0)]
        public double CalloutExpandsAxisBufferMaxHeight
        {
            // Upper clamp for the vertical buffer in pixels, default 400. NaN disables this clamp.
            get { return (double)GetValue(CalloutExpandsAxisBufferMaxHeightProperty); }
            set { SetValue(CalloutExpandsAxisBufferMaxHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum width of the callouts expandable range buffer.
        /// </summary>
        [WidgetDefaultNumberAttribute(20.0)]
        public double CalloutExpandsAxisBufferMinWidth
        {
            // Lower clamp for the horizontal buffer in pixels, default 20. It is applied before
            // the maximum, so the maximum wins when they conflict.
            get { return (double)GetValue(CalloutExpandsAxisBufferMinWidthProperty); }
            set { SetValue(CalloutExpandsAxisBufferMinWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum width of the callouts expandable range buffer.
        /// </summary>
        [WidgetDefaultNumberAttribute(400.0)]
        public double CalloutExpandsAxisBufferMaxWidth
        {
            // Upper clamp for the horizontal buffer in pixels, default 400.
            get { return (double)GetValue(CalloutExpandsAxisBufferMaxWidthProperty); }
            set { SetValue(CalloutExpandsAxisBufferMaxWidthProperty, value); }
        }


        /// <summary>
        /// Number of active auto callouts in the previous PrepareFrame. It is used to detect the
        /// first frame in which callouts appear, that is, none before and some now. The test
        /// prepare also updates it.
        /// </summary>
        private int _previousVisibleCallouts;
        /// <summary>
        /// Latches true after the initial-visibility buffer refresh, so that refresh happens at
        /// most once per layer instance.
        /// </summary>
        bool _calloutBufferExpandedOnInitialVisibility = false;
        /// <summary>
        /// Re-entry guard that is true while RefreshAxisBufferAndCalloutPositions runs. It blocks
        /// nested refreshes and lets RecalculateAxisRangeBuffer skip its unchanged-size check,
        /// which would otherwise see the sizes the refresh has just cached and stop.
        /// </summary>
        bool _calloutBufferUpdating = false;

        /// <summary>
        /// True only during the test prepare in GetCalloutsAxisBufferExpansion. PrepareFrame then
        /// collects active callouts but skips PrepareCallouts and the initial-visibility refresh,
        /// so the collision manager and the real frames are not touched by the measurement.
        /// </summary>
        private bool _calloutUsingTestFrame = false;


        /// <summary>
        /// Returns how much room, in pixels, callouts need beyond the data range: Width for
        /// horizontal axes and Height for vertical ones. The value is the largest measured callout
        /// text plus CalloutPositionPadding, clamped by the Min and Max properties, and is cached
        /// in _calloutBufferExpansionSize for later comparisons.
        /// </summary>
        protected internal override System.Windows.Size GetCalloutsAxisBufferExpansion()
        {
            // False only during RecalculateAxisRangeBuffer's axis loop, so every axis gets the
            // same cached size rather than triggering a new test prepare.
            if (!_calculateNewBufferExpansionSize) 
                return _calloutBufferExpansionSize;

            var calloutHeightBufferExpansion = 0.0;
            var calloutWidthBufferExpansion = 0.0;

            if (!CalloutExpandsAxisBufferEnabled)
            {
                // If the CalloutExpandsAxisBufferProperty is false, none of the callout layers should expand the axes
                _calloutBufferExpansionSize = new System.Windows.Size(0.0, 0.0);
                return _calloutBufferExpansionSize;
            }

            if (CalloutExpandsAxisBufferOnlyWhenVisible)
            {
                // Prepare a test frame to check if callouts would be visible
                _calloutUsingTestFrame = true;
                var testFrame = new CalloutLayerFrame();
                // Running PrepareFrame on a throwaway frame repopulates activeSeriesCallouts from
                // the current view. The flag around it keeps placement and collision state
                // unchanged.
                PrepareFrame(testFrame, View);
                _calloutUsingTestFrame = false;

                // The test prepare fills the activeSeriesCallouts field in PrepareFrame, and this
                // check reads it. This branch returns zero only when the field list is
                // empty.
                if (activeSeriesCallouts != null && activeSeriesCallouts.Count == 0)
                {
                    // If there are no visible callouts, return size of empty so the callouts do not expand the axis' range
                    _calloutBufferExpansionSize = new System.Windows.Size(0.0, 0.0);
                    return _calloutBufferExpansionSize;
                }
            }

            // Same padding rule as UpdateCalloutVisuals, so the measured size matches how callouts
            // are styled.
            var thickness = ResolveContentPadding();

            // Starting at MinValue lets any measured size win. With an empty list the value stays
            // hugely negative until the Min clamps below lift it, for example to 20 with the
            // defaults.
            double maxCalloutWidth = Double.MinValue;
            double maxCalloutHeight = Double.MinValue;

            // Measures text and padding only, with no badge information. When
            // CalloutExpandsAxisBufferOnlyWhenVisible is off, this list is whatever the most
            // recent PrepareFrame left behind.
            for (int i = 0; i < activeSeriesCallouts.Count; i++)
            {
                var text = activeSeriesCallouts[i].Callout.Text;
                var textSize = CalloutView.GetSizeForContent(text, thickness, null);
     
                // NaN measurements are ignored, so a callout that cannot be measured does not
                // poison the maximum.
                if (!System.Double.IsNaN(textSize.Height))
                    maxCalloutHeight = Math.Max(textSize.Height, maxCalloutHeight);

                if (!System.Double.IsNaN(textSize.Width))
                    maxCalloutWidth = Math.Max(textSize.Width, maxCalloutWidth);

            }

            // Example: the widest text is 80 x 24 px. With the default position padding of 10 this
            // becomes 90 x 34, and the default clamps of 20 to 400 on each side leave it at 90 x
            // 34.
            calloutHeightBufferExpansion = maxCalloutHeight;
            calloutWidthBufferExpansion = maxCalloutWidth;

            // must add callout position padding
            if (!double.IsNaN(CalloutPositionPadding))
                calloutHeightBufferExpansion += CalloutPositionPadding;
            if (!double.IsNaN(CalloutPositionPadding))
                calloutWidthBufferExpansion += CalloutPositionPadding;
            if (!double.IsNaN(CalloutExpandsAxisBufferMinHeight))
                calloutHeightBufferExpansion = Math.Max(calloutHeightBufferExpansion, CalloutExpandsAxisBufferMinHeight);
            if (!double.IsNaN(CalloutExpandsAxisBufferMaxHeight))
                calloutHeightBufferExpansion = Math.Min(calloutHeightBufferExpansion, CalloutExpandsAxisBufferMaxHeight);
            if (!double.IsNaN(CalloutExpandsAxisBufferMinWidth))
                calloutWidthBufferExpansion = Math.Max(calloutWidthBufferExpansion, CalloutExpandsAxisBufferMinWidth);
            if (!double.IsNaN(CalloutExpandsAxisBufferMaxWidth))
                calloutWidthBufferExpansion = Math.Min(calloutWidthBufferExpansion, CalloutExpandsAxisBufferMaxWidth);
           
            // Marks the buffer as computed, so the next DirtyCallouts call does not trigger
            // another recalculation.
            _calloutBufferExpansionDirty = false;
            // Size takes width first and height second, matching how ExpandRangeForMargin reads
            // Width for horizontal axes and Height for vertical ones.
            _calloutBufferExpansionSize = new System.Windows.Size(calloutWidthBufferExpansion, calloutHeightBufferExpansion);
            return _calloutBufferExpansionSize;
        }

        /// <summary>
        /// Maps series names to series from the viewer's full series list, so
        /// CalloutSeriesSelecting handlers can answer with a name. Unnamed series are skipped and,
        /// when names repeat, the first series in FullSeries order wins. Without a viewer the map
        /// is empty.
        /// </summary>
        private Dictionary<string, Series> GetSeriesMap()
        {
            var map = new Dictionary<string, Series>();

            if (SeriesViewer != null)
            {
                for (int i = 0; i < SeriesViewer.FullSeries.Count; ++i)
                {
                    Series series = SeriesViewer.FullSeries[i];

                    if (series.Name != null && !map.ContainsKey(series.Name)) {
                        map.Add(series.Name, series);
                    }
                }
            }

            return map;
        }

        /// <summary>
        /// Copies one data item's X, Y, key, label, content and badge image into the user wrapper
        /// at the same index. Handlers may then override the label and the series, and the wrapper
        /// is restyled. Does nothing until both the Y and label columns are registered.
        /// </summary>
        private void UpdateCallout(int position, Dictionary<string, Series> seriesMap, bool collisionInfoChanged)
        {
            if (YColumn == null || LabelColumn == null) return;

            // Without an X column the item's index serves as its X value. For example, the third
            // item gets X = 2.
            object x = position;
            if (XColumn != null)
            {
                x = XColumn[position];
            }
            object y = YColumn[position];
            object label = LabelColumn[position];
            // Throws if position is past the end of _userCallouts, so callers must add or insert
            // the wrapper before calling this.
            CalloutAnnotationWrapper callout = _userCallouts[position];

            if (KeyColumn != null && callout.Callout.CachedKey != KeyColumn[position])
                callout.Callout.Key = KeyColumn[position];

            // If this wrapper is already placed, it takes the CalloutAnnotation held by the placed
            // node. The edits below then reach the annotation that the collision manager and view
            // pool are tracking.
            if (_currentCalloutsMap.ContainsKey(callout))
                callout.Callout = _currentCalloutsMap[callout].Value.Callout;

            // Callout_PropertyChanged listens for exactly these two property names to queue placed
            // callouts for repositioning.
            callout.Callout.XValue = x;
            callout.Callout.YValue = y;

            callout.Callout.BadgeImage = GetBadgeImageUri(position);

            // With a CalloutLabelUpdating handler, the handler's Label decides the text. A null
            // Label, or one equal to the cached text, leaves the text unchanged. A handler that
            // clears Label therefore keeps the previous text rather than falling back to the
            // column label.
            if (CalloutLabelUpdating != null)
            {
                var eventArgs = new CalloutLabelUpdatingEventArgs
                {
                    XValue = x,
                    YValue = y,
                    Item   = FastItemsSource[position],
                    Label  = label
                };

                CalloutLabelUpdating(this, eventArgs);

                if (eventArgs.Label != null && 
                    !Object.Equals(eventArgs.Label, callout.Callout.CachedText))
                {
                    var value = eventArgs.Label;
                    // The formatter exists only while LabelFormat is non-null; otherwise the
                    // value's ToString is used, and null becomes the empty string.
                    if (BindingFormatter != null)
                    {
                        callout.Callout.Text = BindingFormatter.Format(value);
                    }
                    else
                    {
                        callout.Callout.Text = value == null ? "" : value.ToString();
                    }
                }
            }
            else if (BindingFormatter != null)
            {
                callout.Callout.Text = BindingFormatter.Format(label);
            }
            else
            {
                callout.Callout.Text = label == null ? "" : label.ToString();
            }

            // Content comes from the content column when one is bound, otherwise from the whole
            // data item.
            if (ContentColumn != null)
            {
                callout.Callout.Content = ContentColumn[position];
            }
            else
            {
                callout.Callout.Content = FastItemsSource[position];
            }
            // Null unless the item is a UserAnnotationDataContext. The value is passed on to style
            // handlers.
            callout.Callout.UserAnnotationDataContext = FastItemsSource[position] as UserAnnotationDataContext;
            // A handler may choose the callout's series by instance, which takes priority, or by
            // name through the series map. A name not found in the map leaves the series
            // unchanged.
            if (CalloutSeriesSelecting != null)
            {
                var eventArgs = new CalloutSeriesSelectingEventArgs
                {
                    XValue = x,
                    YValue = y,
                    Item = FastItemsSource[position]
                };
                CalloutSeriesSelecting(this, eventArgs);

                if (eventArgs.Series != null)
                {
                    callout.Callout.Series = eventArgs.Series;
                }
                else if (eventArgs.SeriesName != null)
                {
                    if (seriesMap.ContainsKey(eventArgs.SeriesName))
                    {
                        callout.Callout.Series = seriesMap[eventArgs.SeriesName];
                    }
                }
            }

            // Restyling happens before measurement, because label size depends on the padding and
            // badge values set here.
            UpdateCalloutVisuals(callout);

            // Re-measures only when asked and when a label exists. A wrapper that has never been
            // placed gets its size when GetActiveUserCallouts first creates its label.
            if (collisionInfoChanged && callout.Label != null)
                UpdateLabelCollisionInfoSize(callout.Label, callout);
        }

        /// <summary>
        /// Resolves every style value for one callout from layer properties, series defaults and
        /// the item colour. When custom styling is enabled it lets CalloutStyleUpdating override
        /// them, then stores the results on the CalloutAnnotation. PrepareCallouts reads the cached
        /// copies every frame, and UpdateLabelCollisionInfoSize uses the padding and badge values
        /// for measurement.
        /// </summary>
        private void UpdateCalloutVisuals(CalloutAnnotationWrapper callout)
        {
            const double padding = 3.0;
            Thickness thickness = new Thickness(DeviceUtils.ToPixelUnits(padding));
            if (!double.IsNaN(CalloutPadding.Left) && !double.IsNaN(CalloutPadding.Top) && !double.IsNaN(CalloutPadding.Right) && !double.IsNaN(CalloutPadding.Bottom))
            {
                thickness = CalloutPadding;
            }
            else
            {
                thickness = new Thickness(DeviceUtils.ToPixelUnits(padding));
            }

            // NaN, the default, means a corner radius of 3 device-independent units converted to
            // pixels.
            double cornerRadius = DeviceUtils.ToPixelUnits(padding);
            if (double.IsNaN(CalloutCornerRadius))
            {
                cornerRadius = DeviceUtils.ToPixelUnits(padding);
            }
            else
            {
                cornerRadius = CalloutCornerRadius;
            }
            // Series defaults are computed from the callout's own series and item colour, so
            // callouts from different series get different default colours.
            Brush seriesBackground = CalloutView.GetDefaultCalloutBackground(callout.Callout.CachedSeries, callout.Callout.ItemColor);
            Brush seriesOutline = CalloutView.GetDefaultCalloutOutline(callout.Callout.CachedSeries, callout.Callout.ItemColor);
            Brush seriesLeaderBrush = CalloutView.GetDefaultCalloutLeaderBrush(callout.Callout.CachedSeries, callout.Callout.ItemColor);
            // An explicit CalloutBackground applies only while UseItemColorForFill is false;
            // otherwise the series or item default is used. Outline follows the same rule with
            // UseItemColorForOutline. The leader brush has no such switch.
            Brush background = CalloutBackground != null && UseItemColorForFill == false ? CalloutBackground : seriesBackground;
            Brush foreground = CalloutTextColor !=null ? CalloutTextColor : null;
            Brush lightTextColor = CalloutLightTextColor != null ? CalloutLightTextColor : CalloutView.GetDefaultCalloutLightTextColor();
            Brush darkTextColor = CalloutDarkTextColor != null ? CalloutDarkTextColor : CalloutView.GetDefaultCalloutDarkTextColor();
            Brush outline = CalloutOutline != null && UseItemColorForOutline == false ? CalloutOutline : seriesOutline;
            Brush leaderBrush = CalloutLeaderBrush !=null ? CalloutLeaderBrush : seriesLeaderBrush;
            // A NaN stroke thickness becomes 0, which later makes UpdateAnnotations draw the
            // outline with a transparent brush.
            double strokeThickness = double.IsNaN(CalloutStrokeThickness) ? 0 : CalloutStrokeThickness;

            // Text colour is chosen automatically only when no CalloutTextColor is set and
            // contrast is requested, either by UseAutoContrastingLabelColors or by supplying a
            // light or dark text colour.
            if (foreground == null)
            {
                if (this.UseAutoContrastingLabelColors == true ||
                    this.CalloutLightTextColor != null ||
                    this.CalloutDarkTextColor != null)
                {
                    // The colour to contrast against is the callout background. A missing or fully
                    // transparent background falls back to the plot area background. For labels
                    // placed inside the item (InsideOffsetUp or InsideOffsetDown) it is the item
                    // colour instead. Any remaining null or transparent case becomes opaque white.
                    Brush contrastingUnder = background;
                    if (contrastingUnder == null || BrushUtil.IsFullyTransparent(background))
                    {
                        contrastingUnder = this.SeriesViewer != null ? this.SeriesViewer.PlotAreaBackground : null;

                        if (callout.Label != null)
                        {
                            if (callout.Label.ActualPosition == LabelCollisionPlacementPositions.InsideOffsetUp ||
                                callout.Label.ActualPosition == LabelCollisionPlacementPositions.InsideOffsetDown)
                            {
                                contrastingUnder = callout.Callout.ItemColor;
                            }
                        }

                        if (contrastingUnder == null || BrushUtil.IsFullyTransparent(contrastingUnder))
                        {
                            contrastingUnder = BrushUtil.FromArgb(255, 255, 255, 255);
                        }
                    }

                    // Picks whichever of the dark or light text brush contrasts with the chosen
                    // brush underneath.
                    foreground = BrushUtil.GetContrastingBrush(contrastingUnder, darkTextColor, lightTextColor);
                }
            }

            // Final fallback when neither an explicit nor a contrasting colour was chosen.
            if (foreground == null)
            {
                foreground = this.CalloutView.GetDefaultCalloutLightTextColor();
            }

            // Badge brush priority: an explicit badge brush first, then the series colours when
            // CalloutBadgeMatchSeries is set, otherwise the resolved text colour.
            Brush badgeBackground = CalloutBadgeBackground != null ? CalloutBadgeBackground : CalloutBadgeMatchSeries ? seriesBackground : foreground;
            Brush badgeOutline = CalloutBadgeOutline != null ? CalloutBadgeOutline : CalloutBadgeMatchSeries ? seriesOutline: foreground;

            // The fallbacks apply only to NaN. With the registered defaults, only
            // CalloutBadgeThickness (default NaN) normally takes its fallback of 1.
            // CalloutBadgeCorner's default of 0 is used as is, not the fallback of 5.
            double badgeThickness   = !double.IsNaN(CalloutBadgeThickness) ? CalloutBadgeThickness : 1.0;
            double badgeHeight      = !double.IsNaN(CalloutBadgeHeight) ? CalloutBadgeHeight : 10.0;
            double badgeWidth       = !double.IsNaN(CalloutBadgeWidth) ? CalloutBadgeWidth : 10.0;
            double badgeGap         = !double.IsNaN(CalloutBadgeGap) ? CalloutBadgeGap : 5.0;
            double badgeCorner      = !double.IsNaN(CalloutBadgeCorner) ? CalloutBadgeCorner : 5.0;
            bool badgeVisible       = CalloutBadgeVisible;
            string badgeUri         = callout.Callout.CachedBadgeImage;

            // A hidden badge has its geometry zeroed and its image removed, so measurement
            // reserves no room for it.
            if (!badgeVisible)
            {
                badgeGap = 0;
                badgeThickness = 0;
                badgeHeight = 0;
                badgeWidth = 0;
                badgeUri = null;
            }

            // Only runs when custom styling is enabled and a handler is attached. The handler sees
            // the resolved values and may replace them, and its four padding values replace the
            // thickness.
            if (IsCustomCalloutStyleEnabled && CalloutStyleUpdating != null)
            {
                var eventArgs = new CalloutStyleUpdatingEventArgs
                {
                    Item = callout.Callout.CachedContent,
                    XValue = callout.Callout.CachedXValue,
                    YValue = callout.Callout.CachedYValue,
                    Series = callout.Callout.CachedSeries,
                    Background = background,
                    BackgroundCorner = cornerRadius,
                    Foreground = foreground,
                    Outline = outline,
                    LeaderBrush = leaderBrush,
                    StrokeThickness = strokeThickness,
                    BadgeOutline = badgeOutline, 
                    BadgeCorner = badgeCorner,
                    BadgeBackground = badgeBackground,
                    BadgeThickness = badgeThickness,
                    BadgeHeight = badgeHeight,
                    BadgeWidth = badgeWidth,
                    BadgeVisible = badgeVisible,
                    BadgeGap = badgeGap,
                    BadgeImage = badgeUri,
                    BacgkroundPaddingLeft = thickness.Left,
                    BacgkroundPaddingTop = thickness.Top,
                    BacgkroundPaddingBottom = thickness.Bottom,
                    BacgkroundPaddingRight = thickness.Right,
                    UserAnnotationDataContext = callout.Callout.UserAnnotationDataContext
                };
                CalloutStyleUpdating(this, eventArgs);
                background = eventArgs.Background;
                foreground = eventArgs.Foreground;
                outline = eventArgs.Outline;
                leaderBrush = eventArgs.LeaderBrush;
                strokeThickness = eventArgs.StrokeThickness;
                cornerRadius = eventArgs.BackgroundCorner;
                badgeOutline = eventArgs.BadgeOutline;
                badgeBackground = eventArgs.BadgeBackground;
                badgeVisible = eventArgs.BadgeVisible;

                thickness = new Thickness(eventArgs.BacgkroundPaddingLeft,
                   eventArgs.BacgkroundPaddingTop,
                   eventArgs.BacgkroundPaddingRight,
                   eventArgs.BacgkroundPaddingBottom);

                // If the handler leaves the badge visible, its geometry and image are taken. If it
                // hides the badge, the geometry is zeroed again, regardless of the sizes the
                // handler set.
                if (badgeVisible)
                {
                    badgeThickness = eventArgs.BadgeThickness;
                    badgeHeight = eventArgs.BadgeHeight;
                    badgeWidth = eventArgs.BadgeWidth;
                    badgeGap = eventArgs.BadgeGap;
                    badgeUri = eventArgs.BadgeImage;
                    badgeCorner = eventArgs.BadgeCorner;
                }
                else
                {
                    badgeGap = 0;
                    badgeThickness = 0;
                    badgeHeight = 0;
                    badgeWidth = 0;
                    badgeUri = null;
                }
            }

            // These stored values are the only styling PrepareCallouts sees. A style property
            // change must therefore reach this method, through DirtyCallouts and EnsureCallouts or
            // PrepareSeries, before it shows on screen.
            callout.Callout.BackgroundPadding = thickness;
            callout.Callout.BackgroundCornerRadius = cornerRadius;
            callout.Callout.Background = background;
            callout.Callout.Foreground = foreground;
            callout.Callout.Outline = outline;
            callout.Callout.LeaderBrush = leaderBrush;
            callout.Callout.StrokeThickness = strokeThickness;

            callout.Callout.BadgeGap = badgeGap;
            callout.Callout.BadgeCorner = badgeCorner;
            callout.Callout.BadgeBackground = badgeBackground;
            callout.Callout.BadgeOutline = badgeOutline;
            callout.Callout.BadgeThickness = badgeThickness;
            callout.Callout.BadgeHeight = badgeHeight;
            callout.Callout.BadgeWidth = badgeWidth;
            callout.Callout.BadgeVisible = badgeVisible;
            callout.Callout.BadgeImage = badgeUri;
        }


        /// <summary>
        /// Raised to style callout content.
        /// </summary>
        public event CalloutStyleUpdatingEventHandler CalloutStyleUpdating;


        /// <summary>
        /// Raised to style callouts during rendering.
        /// </summary>
        public event CalloutRenderStyleUpdatingEventHandler CalloutRenderStyleUpdating;

        #endregion

        #region Callout Layer Properties

        /// <summary>
        /// A label path change re-registers LabelColumn in PropertyUpdatedOverride when a source is
        /// present.
        /// </summary>
        internal const string LabelMemberPathPropertyName = "LabelMemberPath";

        /// <summary>
        /// Identifies the <see cref="LabelMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelMemberPathProperty = DependencyProperty.Register(
            "LabelMemberPath", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(LabelMemberPathPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the property name or path to use for labels.
        /// </summary>
        [WidgetDefaultStringAttribute("null")]
        [XamTwoWayProperty(true)]
        public string LabelMemberPath
        {
            // A null path, the default, leaves no label column, and user callouts stay empty until
            // one is set.
            get { return (string)GetValue(LabelMemberPathProperty); }
            set { SetValue(LabelMemberPathProperty, value); }
        }

        /// <summary>
        /// Gets the specified value from the item.
        /// </summary>
        /// <param name="item">The item to get the value from.</param>
        /// <param name="memberPathName">
        /// Member path name for the developer to use to retrieve the value.
        /// Ex: "YValue", or "XValue", or "Label", or "Key"
        /// </param>
        /// <returns>The value of the specified member path name for the specified item.</returns>
        public override object GetItemValue(object item, string memberPathName)
        {
            // Resolves the caller's alias (for example "Label" or "XValue") through
            // ResolveMemberPath to one of this layer's member path property names, then reads the
            // matching path from the item. Any other name goes to the base class.
            var resolvedMemberPathName = ResolveMemberPath(memberPathName);
            if (resolvedMemberPathName == LabelMemberPathPropertyName)
            {
                return GetItemValueByMemberPath(item, memberPathName, LabelMemberPath);
            }
            else if (resolvedMemberPathName == XMemberPathPropertyName)
            {
                return GetItemValueByMemberPath(item, memberPathName, XMemberPath);
            }
            else if (resolvedMemberPathName == YMemberPathPropertyName)
            {
                return GetItemValueByMemberPath(item, memberPathName, YMemberPath);
            }
            else if (resolvedMemberPathName == KeyMemberPathPropertyName)
            {
                return GetItemValueByMemberPath(item, memberPathName, KeyMemberPath);
            }
            else if (resolvedMemberPathName == ContentMemberPathPropertyName)
            {
                return GetItemValueByMemberPath(item, memberPathName, ContentMemberPath);
            }
            else
            {
                return base.GetItemValue(item, memberPathName);
            }
        }

        /// <summary>
        /// Gets the member path value for the specified item.
        /// </summary>
        /// <param name="memberPathName">
        /// Member path name for the developer to use to retrieve the value.
        /// Ex: "YValue", or "XValue", or "Label", or "Key"
        /// </param>
        /// <returns>The property value of the specified member path name.</returns>
        public override string GetMemberPathValue(string memberPathName)
        {
            // Same alias resolution as GetItemValue, but returns the configured path string itself
            // instead of reading an item.
            var resolvedMemberPathName = ResolveMemberPath(memberPathName);
            if (resolvedMemberPathName == LabelMemberPathPropertyName)
            {
                return LabelMemberPath;
            }
            else if (resolvedMemberPathName == XMemberPathPropertyName)
            {
                return XMemberPath;
            }
            else if (resolvedMemberPathName == YMemberPathPropertyName)
            {
                return YMemberPath;
            }
            else if (resolvedMemberPathName == KeyMemberPathPropertyName)
            {
                return KeyMemberPath;
            }
            else if (resolvedMemberPathName == ContentMemberPathPropertyName)
            {
                return ContentMemberPath;
            }
            else
            {
                return base.GetMemberPathValue(memberPathName);
            }
        }

        /// <summary>
        /// The setter raises a change only when a different column instance is assigned.
        /// PropertyUpdatedOverride then marks the callouts dirty.
        /// </summary>
        internal const string LabelColumnPropertyName = "LabelColumn";

        private IFastItemColumn<object> _labelColumn;

        protected internal IFastItemColumn<object> LabelColumn
        {
            get { return _labelColumn; }
            set
            {
                if (_labelColumn != value)
                {
                    var oldValue = _labelColumn;
                    _labelColumn = value;
                    RaisePropertyChanged(LabelColumnPropertyName, oldValue, _labelColumn);
                }
            }
        }

        /// <summary>
        /// An empty or null X path leaves XColumn null, and user callouts then use item indexes as
        /// X values.
        /// </summary>
        internal const string XMemberPathPropertyName = "XMemberPath";

        /// <summary>
        /// Identifies the <see cref="XMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty XMemberPathProperty = DependencyProperty.Register(
            "XMemberPath", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(XMemberPathPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the property name or path to use for X values.
        /// </summary>
        [WidgetDefaultStringAttribute("null")]
        [XamTwoWayProperty(true)]
        public string XMemberPath
        {
            get { return (string)GetValue(XMemberPathProperty); }
            set { SetValue(XMemberPathProperty, value); }
        }

        internal const string XColumnPropertyName = "XColumn";

        /// <summary>
        /// Optional column. When it is null, UpdateCallout uses the item index as the X value.
        /// </summary>
        private IFastItemColumn<object> _xColumn;

        protected internal IFastItemColumn<object> XColumn
        {
            get { return _xColumn; }
            set
            {
                if (_xColumn != value)
                {
                    var oldValue = _xColumn;
                    _xColumn = value;
                    RaisePropertyChanged(XColumnPropertyName, oldValue, _xColumn);
                }
            }
        }

        /// <summary>
        /// A Y path change re-registers YColumn when a source is present.
        /// </summary>
        internal const string YMemberPathPropertyName = "YMemberPath";

        /// <summary>
        /// Identifies the <see cref="YMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YMemberPathProperty = DependencyProperty.Register(
            "YMemberPath", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(YMemberPathPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the property name or path to use for Y values.
        /// </summary>
        [WidgetDefaultStringAttribute("null")]
        [XamTwoWayProperty(true)]
        public string YMemberPath
        {
            get { return (string)GetValue(YMemberPathProperty); }
            set { SetValue(YMemberPathProperty, value); }
        }

        internal const string YColumnPropertyName = "YColumn";
        
        /// <summary>
        /// Required together with LabelColumn. While either is null, UpdateCallout and
        /// EnsureCallouts build no user callouts from data.
        /// </summary>
        private IFastItemColumn<object> _yColumn;
        
        protected internal IFastItemColumn<object> YColumn
        {
            get { return _yColumn; }
            set
            {
                if (_yColumn != value)
                {
                    var oldValue = _yColumn;
                    _yColumn = value;
                    RaisePropertyChanged(YColumnPropertyName, oldValue, _yColumn);
                }
            }
        }

        internal const string KeyMemberPathPropertyName = "KeyMemberPath";

        /// <summary>
        /// Identifies the <see cref="KeyMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty KeyMemberPathProperty = DependencyProperty.Register(
            "KeyMemberPath", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(KeyMemberPathPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the property name or path to use for the key values.
        /// </summary>
        [WidgetDefaultStringAttribute("null")]
        [XamTwoWayProperty(true)]
        public string KeyMemberPath
        {
            get { return (string)GetValue(KeyMemberPathProperty); }
            set { SetValue(KeyMemberPathProperty, value); }
        }

        internal const string KeyColumnPropertyName = "KeyColumn";

        /// <summary>
        /// When set, each user callout's key is taken from this column in UpdateCallout.
        /// </summary>
        private IFastItemColumn<object> _keyColumn;

        protected internal IFastItemColumn<object> KeyColumn
        {
            get { return _keyColumn; }
            set
            {
                if (_keyColumn != value)
                {
                    var oldValue = _keyColumn;
                    _keyColumn = value;
                    RaisePropertyChanged(KeyColumnPropertyName, oldValue, _keyColumn);
                }
            }
        }

        /// <summary>
        /// Passed to the collision manager only when PrepareCallouts constructs one. Changing it
        /// marks the callouts dirty.
        /// </summary>
        internal const string IsCalloutOffsettingEnabledPropertyName = "IsCalloutOffsettingEnabled";

        /// <summary>
        /// Identifies the <see cref="IsCalloutOffsettingEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCalloutOffsettingEnabledProperty = DependencyProperty.Register(
            "IsCalloutOffsettingEnabled", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(true, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(IsCalloutOffsettingEnabledPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether callouts are offset.
        /// </summary>
        /// <remarks>
        /// If this property is set to true, callouts will be offset from their targets.
        /// </remarks>
        [WidgetDefaultBooleanAttribute(true)]
        [XamTwoWayProperty(true)]
        public bool IsCalloutOffsettingEnabled
        {
            get { return (bool)GetValue(IsCalloutOffsettingEnabledProperty); }
            set { SetValue(IsCalloutOffsettingEnabledProperty, value); }
        }

        /// <summary>
        /// Changing LabelFormat or its specifiers rebuilds BindingFormatter in
        /// PropertyUpdatedOverride. A null format removes the formatter and labels fall back to
        /// ToString.
        /// </summary>
        internal const string LabelFormatPropertyName = "LabelFormat";

        /// <summary>
        /// Identifies the <see cref="LabelFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelFormatProperty = DependencyProperty.Register(
            "LabelFormat", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(LabelFormatPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the format applied to the value.
        /// </summary>
        [WidgetDefaultStringAttribute("null")]
        public string LabelFormat
        {
            get { return (string)GetValue(LabelFormatProperty); }
            set { SetValue(LabelFormatProperty, value); }
        }

        /// <summary>
        /// Only read when LabelFormat is non-null, because the formatter is built only then.
        /// </summary>
        internal const string LabelFormatSpecifiersPropertyName = "LabelFormatSpecifiers";

        /// <summary>
        /// Identifies the <see cref="LabelFormatSpecifiers"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelFormatSpecifiersProperty = DependencyProperty.Register(
            "LabelFormatSpecifiers", typeof(object[]), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(LabelFormatSpecifiersPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the format specifiers applied to the value.
        /// </summary>
        [WidgetDefaultString("null")]
        [JsonAPITreatAsCollection("FormatSpecifier")]
        [JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
        public object[] LabelFormatSpecifiers
        {
            get { return (object[])GetValue(LabelFormatSpecifiersProperty); }
            set { SetValue(LabelFormatSpecifiersProperty, value); }
        }

        /// <summary>
        /// A null content path registers a column for null; UpdateCallout then uses the whole item
        /// as content only when ContentColumn itself is null.
        /// </summary>
        internal const string ContentMemberPathPropertyName = "ContentMemberPath";

        /// <summary>
        /// Identifies the <see cref="ContentMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContentMemberPathProperty = DependencyProperty.Register(
            "ContentMemberPath", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(ContentMemberPathPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the property name or path to use for content values.
        /// </summary>
        [WidgetDefaultStringAttribute("null")]
        [XamTwoWayProperty(true)]
        public string ContentMemberPath
        {
            get { return (string)GetValue(ContentMemberPathProperty); }
            set { SetValue(ContentMemberPathProperty, value); }
        }


        internal const string ContentColumnPropertyName = "ContentColumn";

        /// <summary>
        /// When non-null, user callout content comes from this column instead of the whole data
        /// item.
        /// </summary>
        private IFastItemColumn<object> _contentColumn;

        protected internal IFastItemColumn<object> ContentColumn
        {
            get { return _contentColumn; }
            set
            {
                if (_contentColumn != value)
                {
                    var oldValue = _contentColumn;
                    _contentColumn = value;
                    RaisePropertyChanged(ContentColumnPropertyName, oldValue, _contentColumn);
                }
            }
        }

        /// <summary>
        /// Queues a wrapper for repositioning when its X or Y value changes. The set stops the same
        /// wrapper from being queued twice or requesting more than one render before
        /// PrepareCallouts consumes the queue. The handler is attached when a callout joins
        /// _currentCallouts and detached when it leaves.
        /// </summary>
        [Unowned]
        private void Callout_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "XValue" ||
                e.PropertyName == "YValue")
            {
                // The annotation's wrapper back-reference identifies which placed callout moved.
                CalloutAnnotationWrapper w = ((CalloutAnnotation)sender).Wrapper;

                if (!_repositionedCalloutsSet.Contains(w))
                {
                    _repositionedCalloutsSet.Add(w);
                    _repositionedCallouts.Add(w);
                    RenderSeries(false);
                }
            }
        }

        #endregion

        /// <summary>
        /// The view type created here is what OnViewCreated casts to and what every CalloutView
        /// call relies on.
        /// </summary>
        protected override SeriesView CreateView()
        {
            return new CalloutLayerView(this);
        }

        /// <summary>
        /// Keeps a typed reference to the view, so pool and measurement calls need no cast. Any
        /// code using CalloutView assumes the view has already been created.
        /// </summary>
        protected internal override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            CalloutView = (CalloutLayerView)view;

        }



        [TSSuppressSynthesizedInitializer]
        internal CalloutLayerView CalloutView { get; set; }




        #region Series Layer Properties


        /// <summary>
        /// IsSeriesValid uses it to filter series for auto callouts by name. Fragment series are
        /// compared by their resolved fragment name instead of Name.
        /// </summary>
        internal const string TargetSeriesNamePropertyName = "TargetSeriesName";

        /// <summary>
        /// Identifies the <see cref="TargetSeriesName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TargetSeriesNameProperty = DependencyProperty.Register(
            "TargetSeriesName", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(TargetSeriesNamePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets which series to target.
        /// </summary>
        public string TargetSeriesName
        {
            get { return (string)GetValue(TargetSeriesNameProperty); }
            set { SetValue(TargetSeriesNameProperty, value); }
        }


        /// <summary>
        /// When set, auto callouts are gathered only from this series, a vertical target gets left
        /// and right radial positions, and new user callouts default to it.
        /// </summary>
        internal const string TargetSeriesPropertyName = "TargetSeries";

        /// <summary>
        /// Identifies the <see cref="TargetSeries"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register(
            "TargetSeries", typeof(Series), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(TargetSeriesPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets which series to target.
        /// </summary>
        [WFSuppressWidgetMember]
        [JsonAPITreatAsRef]
        public Series TargetSeries
        {
            get { return (Series)GetValue(TargetSeriesProperty); }
            set { SetValue(TargetSeriesProperty, value); }
        }


        /// <summary>
        /// Layers with the same non-null channel share one LabelCollisionManager, found by
        /// GetChannelManager, so their callouts avoid each other. Changing the channel detaches the
        /// current manager on the next prepare.
        /// </summary>
        internal const string CollisionChannelPropertyName = "CollisionChannel";

        /// <summary>
        /// Identifies the <see cref="CollisionChannel"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CollisionChannelProperty = DependencyProperty.Register(
            "CollisionChannel", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CollisionChannelPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the channel through which callout layers share collision detection.
        /// </summary>
        public string CollisionChannel
        {
            get { return (string)GetValue(CollisionChannelProperty); }
            set { SetValue(CollisionChannelProperty, value); }
        }

        protected const string AllowedPositionsPropertyName = "AllowedPositions";
        private CalloutPlacementPositionsCollection _allowedPositions;

        [WFSuppressWidgetMember]
        [JsonAPITreatAsCollection]
        public CalloutPlacementPositionsCollection AllowedPositions
        {
            // The setter raises a change only for a different collection instance.
            // PropertyUpdatedOverride then moves the collection handler and refreshes
            // CachedAllowedPositions.
            get { return _allowedPositions; }
            set
            {
                var oldValue = AllowedPositions;
                if (value != oldValue)
                {
                    _allowedPositions = value;
                    RaisePropertyChanged(AllowedPositionsPropertyName, oldValue, AllowedPositions);
                }
            }
        }

        /// <summary>
        /// Fires for edits inside the current collection, as opposed to replacement of the whole
        /// collection.
        /// </summary>
        [Weak]
        private void _allowedPositions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnAllowedPositionsChanged();
        }

        /// <summary>
        /// Takes a snapshot of the collection as an array and schedules a refresh. The array
        /// reaches a collision manager only when PrepareCallouts constructs a new one.
        /// </summary>
        private void OnAllowedPositionsChanged()
        {
            CachedAllowedPositions = ToCachedAllowedPositions(AllowedPositions);
            DirtyCallouts();
        }

        /// <summary>
        /// Null when AllowedPositions is null or empty; otherwise a copy in collection order.
        /// </summary>
        internal LabelCollisionPlacementPositions[] CachedAllowedPositions { get; set; }


        /// <summary>
        /// When true, PrepareFrame also collects callouts from points of interest reported by valid
        /// series.
        /// </summary>
        internal const string IsAutoCalloutBehaviorEnabledPropertyName = "IsAutoCalloutBehaviorEnabled";

        /// <summary>
        /// Identifies the <see cref="IsAutoCalloutBehaviorEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsAutoCalloutBehaviorEnabledProperty = DependencyProperty.Register(
            "IsAutoCalloutBehaviorEnabled", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(IsAutoCalloutBehaviorEnabledPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether auto callout behavior is enabled.
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool IsAutoCalloutBehaviorEnabled
        {
            get { return (bool)GetValue(IsAutoCalloutBehaviorEnabledProperty); }
            set { SetValue(IsAutoCalloutBehaviorEnabledProperty, value); }
        }


        /// <summary>
        /// Passed to GetVisiblePointsOfInterest in PrepareSeries.
        /// </summary>
        internal const string UseInterpolatedValueForAutoCalloutLabelsPropertyName = "UseInterpolatedValueForAutoCalloutLabels";

        /// <summary>
        /// Identifies the <see cref="UseInterpolatedValueForAutoCalloutLabels"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UseInterpolatedValueForAutoCalloutLabelsProperty = DependencyProperty.Register(
            "UseInterpolatedValueForAutoCalloutLabels", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(UseInterpolatedValueForAutoCalloutLabelsPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether the interpolated value should be shown in callouts labels. 
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool UseInterpolatedValueForAutoCalloutLabels
        {
            get { return (bool)GetValue(UseInterpolatedValueForAutoCalloutLabelsProperty); }
            set { SetValue(UseInterpolatedValueForAutoCalloutLabelsProperty, value); }
        }


        internal const string UseSeriesColorForOutlinePropertyName = "UseSeriesColorForOutline";

        /// <summary>
        /// Identifies the <see cref="UseSeriesColorForOutline"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UseSeriesColorForOutlineProperty = DependencyProperty.Register(
            "UseSeriesColorForOutline", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(UseSeriesColorForOutlinePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether callouts use the series color for outlines.
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool UseSeriesColorForOutline
        {
            get { return (bool)GetValue(UseSeriesColorForOutlineProperty); }
            set { SetValue(UseSeriesColorForOutlineProperty, value); }
        }

        /// <summary>
        /// With no TargetSeries every series is targeted; otherwise only that one.
        /// </summary>
        internal override bool Targets(Series series)
        {
            // no target supplied, draw everywhere
            if (TargetSeries == null)
            {
                return true;
            }

            if (TargetSeries == series)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// One of three triggers for automatic text contrast in UpdateCalloutVisuals. The other two
        /// are supplying a light or dark text colour.
        /// </summary>
        internal const string UseAutoContrastingLabelColorsPropertyName = "UseAutoContrastingLabelColors";

        /// <summary>
        /// Identifies the <see cref="UseAutoContrastingLabelColors"/> dependency property.
        /// </summary>

        public static readonly DependencyProperty UseAutoContrastingLabelColorsProperty = DependencyProperty.Register(
            "UseAutoContrastingLabelColors", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(UseAutoContrastingLabelColorsPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether the contrasting colors should be used for labels.
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool UseAutoContrastingLabelColors
        {
            get { return (bool)GetValue(UseAutoContrastingLabelColorsProperty); }
            set { SetValue(UseAutoContrastingLabelColorsProperty, value); }
        }

        internal const string UseItemColorForFillPropertyName = "UseItemColorForFill";

        /// <summary>
        /// Identifies the <see cref="UseItemColorForFill"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UseItemColorForFillProperty = DependencyProperty.Register(
            "UseItemColorForFill", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(UseItemColorForFillPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether the color the item directly should override the default value for callout backgrounds.
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool UseItemColorForFill
        {
            get { return (bool)GetValue(UseItemColorForFillProperty); }
            set { SetValue(UseItemColorForFillProperty, value); }
        }

        internal const string UseItemColorForOutlinePropertyName = "UseItemColorForOutline";

        /// <summary>
        /// Identifies the <see cref="UseItemColorForOutline"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UseItemColorForOutlineProperty = DependencyProperty.Register(
            "UseItemColorForOutline", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(UseItemColorForOutlinePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether the color the item directly should override the default value for callout outlines.
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool UseItemColorForOutline
        {
            get { return (bool)GetValue(UseItemColorForOutlineProperty); }
            set { SetValue(UseItemColorForOutlineProperty, value); }
        }

        /// <summary>
        /// Passed to GetVisiblePointsOfInterest. It defaults to true, unlike the other auto callout
        /// switches.
        /// </summary>
        internal const string UseValueForAutoCalloutLabelsPropertyName = "UseValueForAutoCalloutLabels";

        /// <summary>
        /// Identifies the <see cref="UseValueForAutoCalloutLabels"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UseValueForAutoCalloutLabelsProperty = DependencyProperty.Register(
            "UseValueForAutoCalloutLabels", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(true, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(UseValueForAutoCalloutLabelsPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether the value is used for labels.
        /// </summary>
        [WidgetDefaultBooleanAttribute(true)]
        public bool UseValueForAutoCalloutLabels
        {
            get { return (bool)GetValue(UseValueForAutoCalloutLabelsProperty); }
            set { SetValue(UseValueForAutoCalloutLabelsProperty, value); }
        }

        /// <summary>
        /// Decides in PrepareFrame whether a series' layers, the series itself, or both supply auto
        /// callouts.
        /// </summary>
        internal const string HighlightedValueLabelModePropertyName = "HighlightedValueLabelMode";

        /// <summary>
        /// Identifies the <see cref="HighlightedValueLabelMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighlightedValueLabelModeProperty = DependencyProperty.Register(
            "HighlightedValueLabelMode", typeof(HighlightedValueLabelMode), typeof(CalloutLayer), new PropertyMetadata(Charts.HighlightedValueLabelMode.Auto, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(HighlightedValueLabelModePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the mode used for value labels on highlighted items.
        /// </summary>
        [WidgetDefaultStringAttribute("auto")]
        public HighlightedValueLabelMode HighlightedValueLabelMode
        {
            get { return (HighlightedValueLabelMode)GetValue(HighlightedValueLabelModeProperty); }
            set { SetValue(HighlightedValueLabelModeProperty, value); }
        }

        /// <summary>
        /// Resolved into ActualAutoCalloutVisibilityMode when it changes. Only DedicatedLanes
        /// changes PrepareFrame's behavior in this code.
        /// </summary>
        internal const string AutoCalloutVisibilityModePropertyName = "AutoCalloutVisibilityMode";

        /// <summary>
        /// Identifies the <see cref="AutoCalloutVisibilityMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutVisibilityModeProperty = DependencyProperty.Register(
            "AutoCalloutVisibilityMode", typeof(AutoCalloutVisibilityMode), typeof(CalloutLayer), new PropertyMetadata(AutoCalloutVisibilityMode.Auto, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(AutoCalloutVisibilityModePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the mode for determining what labels are visible.
        /// </summary>
        [WidgetDefaultStringAttribute("auto")]
        public AutoCalloutVisibilityMode AutoCalloutVisibilityMode
        {
            get { return (AutoCalloutVisibilityMode)GetValue(CalloutVisibilityModeProperty); }
            set { SetValue(CalloutVisibilityModeProperty, value); }
        }

        /// <summary>
        /// Resolved mode, in which Auto maps to Normal. It is only updated when
        /// AutoCalloutVisibilityMode changes, and it starts as Normal, which is also what the
        /// dependency property's default Auto resolves to.
        /// </summary>
        private AutoCalloutVisibilityMode _actualAutoCalloutVisibilityMode = AutoCalloutVisibilityMode.Normal;

        internal AutoCalloutVisibilityMode ActualAutoCalloutVisibilityMode
        {
            get { return _actualAutoCalloutVisibilityMode; }
            private set
            {
                _actualAutoCalloutVisibilityMode = value;
            }
        }

        /// <summary>
        /// NaN, the default, means 3 device-independent units converted to pixels.
        /// </summary>
        internal const string CalloutCornerRadiusPropertyName = "CalloutCornerRadius";

        /// <summary>
        /// Identifies the <see cref="CalloutCornerRadius"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutCornerRadiusProperty = DependencyProperty.Register(
            "CalloutCornerRadius", typeof(double), typeof(CalloutLayer), new PropertyMetadata(Double.NaN, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutCornerRadiusPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the callout corner radius.
        /// </summary>
        public double CalloutCornerRadius
        {
            get { return (double)GetValue(CalloutCornerRadiusProperty); }
            set { SetValue(CalloutCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Off by default, in which case UpdateCalloutVisuals zeroes all badge geometry and drops
        /// the badge image.
        /// </summary>
        internal const string CalloutBadgeVisiblePropertyName = "CalloutBadgeVisible";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeVisibleProperty = DependencyProperty.Register(
            "CalloutBadgeVisible", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBadgeVisiblePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether the callout badge is visible. 
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool CalloutBadgeVisible
        {
            get { return (bool)GetValue(CalloutBadgeVisibleProperty); }
            set { SetValue(CalloutBadgeVisibleProperty, value); }
        }

        internal const string CalloutBadgeWidthPropertyName = "CalloutBadgeWidth";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeWidthProperty = DependencyProperty.Register(
            "CalloutBadgeWidth", typeof(double), typeof(CalloutLayer), new PropertyMetadata(10.0, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBadgeWidthPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the width of the callout badge.
        /// </summary>
        [WidgetDefaultNumberAttribute(10.0)]
        public double CalloutBadgeWidth
        {
            get { return (double)GetValue(CalloutBadgeWidthProperty); }
            set { SetValue(CalloutBadgeWidthProperty, value); }
        }

        internal const string CalloutBadgeHeightPropertyName = "CalloutBadgeHeight";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeHeightProperty = DependencyProperty.Register(
            "CalloutBadgeHeight", typeof(double), typeof(CalloutLayer), new PropertyMetadata(10.0, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBadgeHeightPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the height of the callout badge.
        /// </summary>
        [WidgetDefaultNumberAttribute(10.0)]
        public double CalloutBadgeHeight
        {
            get { return (double)GetValue(CalloutBadgeHeightProperty); }
            set { SetValue(CalloutBadgeHeightProperty, value); }
        }

        /// <summary>
        /// NaN by default, which UpdateCalloutVisuals replaces with 1.
        /// </summary>
        internal const string CalloutBadgeThicknessPropertyName = "CalloutBadgeThickness";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeThicknessProperty = DependencyProperty.Register(
            "CalloutBadgeThickness", typeof(double), typeof(CalloutLayer), new PropertyMetadata(Double.NaN, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBadgeThicknessPropertyName, e.OldValue, e.NewValue)));
        /// <summary>
        /// Gets or sets the outline thickness of the callout badge.
        /// </summary>
        [WidgetDefaultNumberAttribute(double.NaN)]
        public double CalloutBadgeThickness
        {
            get { return (double)GetValue(CalloutBadgeThicknessProperty); }
            set { SetValue(CalloutBadgeThicknessProperty, value); }
        }

        internal const string CalloutBadgeOutlinePropertyName = "CalloutBadgeOutline";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeOutline"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeOutlineProperty = DependencyProperty.Register(
            "CalloutBadgeOutline", typeof(Brush), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBadgeOutlinePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the outline brush for the callout badge.
        /// </summary>
        public Brush CalloutBadgeOutline
        {
            get { return (Brush)GetValue(CalloutBadgeOutlineProperty); }
            set { SetValue(CalloutBadgeOutlineProperty, value); }
        }

        internal const string CalloutBadgeBackgroundPropertyName = "CalloutBadgeBackground";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeBackgroundProperty = DependencyProperty.Register(
            "CalloutBadgeBackground", typeof(Brush), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBadgeBackgroundPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets the background brush for the callout badge.
        /// </summary>
        public Brush CalloutBadgeBackground
        {
            get { return (Brush)GetValue(CalloutBadgeBackgroundProperty); }
            set { SetValue(CalloutBadgeBackgroundProperty, value); }
        }

        internal const string CalloutBadgeMatchSeriesPropertyName = "CalloutBadgeMatchSeries";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeMatchSeries"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeMatchSeriesProperty = DependencyProperty.Register(
            "CalloutBadgeMatchSeries", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBadgeMatchSeriesPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether to match series colors for the callout badge.
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool CalloutBadgeMatchSeries
        {
            get { return (bool)GetValue(CalloutBadgeMatchSeriesProperty); }
            set { SetValue(CalloutBadgeMatchSeriesProperty, value); }
        }

        internal const string CalloutBadgeGapPropertyName = "CalloutBadgeGap";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeGap"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeGapProperty = DependencyProperty.Register(
            "CalloutBadgeGap", typeof(double), typeof(CalloutLayer), new PropertyMetadata(5.0, (o, e) =>
                ((CalloutLayer)o).RaisePropertyChanged(CalloutBadgeGapPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets the gap size for the callout badge.
        /// </summary>
        [WidgetDefaultNumberAttribute(5.0)]
        public double CalloutBadgeGap
        {
            get { return (double)GetValue(CalloutBadgeGapProperty); }
            set { SetValue(CalloutBadgeGapProperty, value); }
        }

        /// <summary>
        /// Defaults to 0, so the NaN fallback of 5 in UpdateCalloutVisuals only applies if the
        /// value is explicitly set to NaN.
        /// </summary>
        internal const string CalloutBadgeCornerPropertyName = "CalloutBadgeCorner";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeCorner"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeCornerProperty = DependencyProperty.Register(
            "CalloutBadgeCorner", typeof(double), typeof(CalloutLayer), new PropertyMetadata(0.0, (o, e) =>
                ((CalloutLayer)o).RaisePropertyChanged(CalloutBadgeCornerPropertyName, e.OldValue, e.NewValue)));
        
        /// <summary>
        /// Gets or sets the corner radius of the callout badge.
        /// </summary>
        [WidgetDefaultNumberAttribute(0)]
        public double CalloutBadgeCorner
        {
            get { return (double)GetValue(CalloutBadgeCornerProperty); }
            set { SetValue(CalloutBadgeCornerProperty, value); }
        }

        /// <summary>
        /// Parsed by ImageLoadParam.From with '{' and '}' as delimiters. The column is registered
        /// for the parsed Value, and each item's string is turned into a path by GetPath.
        /// </summary>
        internal const string CalloutBadgeImageMemberPathPropertyName = "CalloutBadgeImageMemberPath";

        /// <summary>
        /// Identifies the <see cref="CalloutBadgeImageMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBadgeImageMemberPathProperty = DependencyProperty.Register(
            "CalloutBadgeImageMemberPath", typeof(string), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBadgeImageMemberPathPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the image path to use for the badges position.
        /// </summary>
        [WidgetDefaultStringAttribute("null")]
        [XamTwoWayProperty(true)]
        public string CalloutBadgeImageMemberPath
        {
            get { return (string)GetValue(CalloutBadgeImageMemberPathProperty); }
            set { SetValue(CalloutBadgeImageMemberPathProperty, value); }
        }

        internal const string CalloutBadgeImageColumnPropertyName = "CalloutBadgeImageColumn";

        private IFastItemColumn<object> _calloutBadgeImageColumn;

        /// <summary>
        /// Parsed member path kept from ResolveBadgeImageColumn, so GetBadgeImageUri can build each
        /// item's path with the same template.
        /// </summary>
        private ImageLoadParam _calloutBadgeImageParam;

        /// <summary>
        /// The setter raises a change only for a new column, which marks the callouts dirty.
        /// </summary>
        protected internal IFastItemColumn<object> CalloutBadgeImageColumn
        {
            get
            {
                return _calloutBadgeImageColumn;
            }
            set
            {
                if (_calloutBadgeImageColumn != value)
                {
                    var oldValue = _calloutBadgeImageColumn;
                    _calloutBadgeImageColumn = value;
                    RaisePropertyChanged(CalloutBadgeImageColumnPropertyName, oldValue, _calloutBadgeImageColumn);
                }
            }
        }



        /// <summary>
        /// Replaces the badge image column after a member path or source change. It deregisters the
        /// old column, which may be null, parses the path, and registers a column for the parsed
        /// value or sets the column to null when that value is empty. It needs FastItemsSource to
        /// be non-null, which both callers check.
        /// </summary>
        private void ResolveBadgeImageColumn()
        {
            FastItemsSource.DeregisterColumn(CalloutBadgeImageColumn);

            _calloutBadgeImageParam = ImageLoadParam.From(CalloutBadgeImageMemberPath, "{", "}");

            if (string.IsNullOrEmpty(_calloutBadgeImageParam.Value))
            {
                CalloutBadgeImageColumn = null;
            }
            else
            {
                CalloutBadgeImageColumn = RegisterObjectColumn(_calloutBadgeImageParam.Value);
            }
        }

        /// <summary>
        /// Returns null when there is no column or the index is at or past the column's end.
        /// Otherwise it casts the item value to string, which throws InvalidCastException for a
        /// non-string value.
        /// </summary>
        private string GetBadgeImageUri(int position)
        {
            if (CalloutBadgeImageColumn != null &&
                CalloutBadgeImageColumn.Count > position)
            {
                var value = (string)CalloutBadgeImageColumn[position];
                return _calloutBadgeImageParam.GetPath(value);
            }
            return null;
        }

        /// <summary>
        /// Gates CalloutStyleUpdating in UpdateCalloutVisuals. Attaching the event without setting
        /// this flag has no effect.
        /// </summary>
        internal const string IsCustomCalloutStyleEnabledPropertyName = "IsCustomCalloutStyleEnabled";
        
        /// <summary>
        /// Identifies the <see cref="IsCustomCalloutStyleEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCustomCalloutStyleEnabledProperty = DependencyProperty.Register(
            "IsCustomCalloutStyleEnabled", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(IsCustomCalloutStyleEnabledPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets whether to allow callout styling per callout.
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool IsCustomCalloutStyleEnabled
        {
            get { return (bool)GetValue(IsCustomCalloutStyleEnabledProperty); }
            set { SetValue(IsCustomCalloutStyleEnabledProperty, value); }
        }

        /// <summary>
        /// Gates CalloutRenderStyleUpdating, which PrepareCallouts raises for every placed callout
        /// on every frame.
        /// </summary>
        internal const string IsCustomCalloutRenderStyleEnabledPropertyName = "IsCustomCalloutRenderStyleEnabled";

        /// <summary>
        /// Identifies the <see cref="IsCustomCalloutRenderStyleEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCustomCalloutRenderStyleEnabledProperty = DependencyProperty.Register(
            "IsCustomCalloutRenderStyleEnabled", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(IsCustomCalloutRenderStyleEnabledPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets whether to allow callout styling per rendering callout.
        /// </summary>
        [WidgetDefaultBooleanAttribute(false)]
        public bool IsCustomCalloutRenderStyleEnabled
        {
            get { return (bool)GetValue(IsCustomCalloutRenderStyleEnabledProperty); }
            set { SetValue(IsCustomCalloutRenderStyleEnabledProperty, value); }
        }

        /// <summary>
        /// Passed to GetVisiblePointsOfInterest as the label precision for auto callouts.
        /// </summary>
        internal const string AutoCalloutLabelPrecisionPropertyName = "AutoCalloutLabelPrecision";

        /// <summary>
        /// Identifies the <see cref="AutoCalloutLabelPrecision"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoCalloutLabelPrecisionProperty = DependencyProperty.Register(
            "AutoCalloutLabelPrecision", typeof(int), typeof(CalloutLayer), new PropertyMetadata(5, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(AutoCalloutLabelPrecisionPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the precision applied to labels.
        /// </summary>
        [WidgetDefaultNumberAttribute(5)]
        public int AutoCalloutLabelPrecision
        {
            get { return (int)GetValue(AutoCalloutLabelPrecisionProperty); }
            set { SetValue(AutoCalloutLabelPrecisionProperty, value); }
        }

        /// <summary>
        /// When set, it wins over automatic contrast, and badge brushes that fall back to the text
        /// colour use it too.
        /// </summary>
        internal const string CalloutTextColorPropertyName = "CalloutTextColor";

        /// <summary>
        /// Identifies the <see cref="CalloutTextColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutTextColorProperty = DependencyProperty.Register(
            "CalloutTextColor", typeof(Brush), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutTextColorPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets the text color of the callout.
        /// </summary>
        public Brush CalloutTextColor
        {
            get { return (Brush)GetValue(CalloutTextColorProperty); }
            set { SetValue(CalloutTextColorProperty, value); }
        }

        /// <summary>
        /// Also used as the light choice for automatic contrast, and its presence alone switches
        /// contrast on.
        /// </summary>
        internal const string CalloutLightTextColorPropertyName = "CalloutLightTextColor";

        /// <summary>
        /// Identifies the <see cref="CalloutLightTextColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutLightTextColorProperty = DependencyProperty.Register(
            "CalloutLightTextColor", typeof(Brush), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutLightTextColorPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets the text color used for light text.
        /// </summary>
        public Brush CalloutLightTextColor
        {
            get { return (Brush)GetValue(CalloutLightTextColorProperty); }
            set { SetValue(CalloutLightTextColorProperty, value); }
        }

        /// <summary>
        /// Also used as the dark choice for automatic contrast, and its presence alone switches
        /// contrast on.
        /// </summary>
        internal const string CalloutDarkTextColorPropertyName = "CalloutDarkTextColor";

        /// <summary>
        /// Identifies the <see cref="CalloutDarkTextColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutDarkTextColorProperty = DependencyProperty.Register(
            "CalloutDarkTextColor", typeof(Brush), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutDarkTextColorPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets the text color used for dark text.
        /// </summary>
        public Brush CalloutDarkTextColor
        {
            get { return (Brush)GetValue(CalloutDarkTextColorProperty); }
            set { SetValue(CalloutDarkTextColorProperty, value); }
        }
        /// <summary>
        /// Ignored while UseItemColorForFill is true.
        /// </summary>
        internal const string CalloutBackgroundPropertyName = "CalloutBackground";

        /// <summary>
        /// Identifies the <see cref="CalloutBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutBackgroundProperty = DependencyProperty.Register(
            "CalloutBackground", typeof(Brush), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutBackgroundPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        public Brush CalloutBackground
        {
            get { return (Brush)GetValue(CalloutBackgroundProperty); }
            set { SetValue(CalloutBackgroundProperty, value); }
        }

        /// <summary>
        /// Also copied to the collision manager's AllowRadialEdgeCollisions, both when a manager is
        /// created and whenever this value changes.
        /// </summary>
        internal const string ShouldTruncateOnBoundaryCollisionsPropertyName = "ShouldTruncateOnBoundaryCollisions";

        /// <summary>
        /// Identifies the <see cref="ShouldTruncateOnBoundaryCollisions"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShouldTruncateOnBoundaryCollisionsProperty = DependencyProperty.Register(
            "ShouldTruncateOnBoundaryCollisions", typeof(bool), typeof(CalloutLayer), new PropertyMetadata(false, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(ShouldTruncateOnBoundaryCollisionsPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets whether the callout text is truncated using an ellipsis when bordering the plot area.
        /// </summary>
        public bool ShouldTruncateOnBoundaryCollisions
        {
            get
            {
                return (bool)GetValue(ShouldTruncateOnBoundaryCollisionsProperty);
            }
            set
            {
                SetValue(ShouldTruncateOnBoundaryCollisionsProperty, value);
            }
        }


        internal const string CalloutInterpolatedValuePrecisionPropertyName = "CalloutInterpolatedValuePrecision";

        /// <summary>
        /// Identifies the <see cref="CalloutInterpolatedValuePrecision"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutInterpolatedValuePrecisionProperty = DependencyProperty.Register(
            "CalloutInterpolatedValuePrecision", typeof(int), typeof(CalloutLayer), new PropertyMetadata(-1, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutInterpolatedValuePrecisionPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the number of significant digits used for value and label conversion.
        /// </summary>
        public int CalloutInterpolatedValuePrecision
        {
            get { return (int)GetValue(CalloutInterpolatedValuePrecisionProperty); }
            set { SetValue(CalloutInterpolatedValuePrecisionProperty, value); }
        }


        internal const string CalloutOutlinePropertyName = "CalloutOutline";

        /// <summary>
        /// Identifies the <see cref="CalloutOutline"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutOutlineProperty = DependencyProperty.Register(
            "CalloutOutline", typeof(Brush), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutOutlinePropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets an outline color that applies to all the callouts.
        /// </summary>
        public Brush CalloutOutline
        {
            get { return (Brush)GetValue(CalloutOutlineProperty); }
            set { SetValue(CalloutOutlineProperty, value); }
        }

        internal const string CalloutLeaderBrushPropertyName = "CalloutLeaderBrush";

        /// <summary>
        /// Identifies the <see cref="CalloutLeaderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutLeaderBrushProperty = DependencyProperty.Register(
            "CalloutLeaderBrush", typeof(Brush), typeof(CalloutLayer), new PropertyMetadata(null, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutLeaderBrushPropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// Gets or sets a brush that applies to the leaders for callouts.
        /// </summary>
        public Brush CalloutLeaderBrush
        {
            get { return (Brush)GetValue(CalloutLeaderBrushProperty); }
            set { SetValue(CalloutLeaderBrushProperty, value); }
        }

        /// <summary>
        /// Defaults to NaN on all sides, which selects the 3-unit padding. Any NaN side discards
        /// all four values.
        /// </summary>
        internal const string CalloutPaddingPropertyName = "CalloutPadding";

        /// <summary>
        /// Identifies the <see cref="CalloutPadding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutPaddingProperty = DependencyProperty.Register(
            "CalloutPadding", typeof(Thickness), typeof(CalloutLayer), new PropertyMetadata(new Thickness(Double.NaN, Double.NaN, Double.NaN, Double.NaN), (sender, e) =>
                (sender as CalloutLayer).RaisePropertyChanged(CalloutPaddingPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the padding for callout content.
        /// </summary>
        public Thickness CalloutPadding
        {
            get { return (Thickness)GetValue(CalloutPaddingProperty); }
            set { SetValue(CalloutPaddingProperty, value); }
        }

        /// <summary>
        /// Default ParetoOrthogonal. Changing it makes PrepareCallouts detach the manager on the
        /// next pass when the mapped manager mode differs.
        /// </summary>
        internal const string CalloutCollisionModePropertyName = "CalloutCollisionMode";

        /// <summary>
        /// Identifies the <see cref="CalloutCollisionMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutCollisionModeProperty = DependencyProperty.Register(
            "CalloutCollisionMode", typeof(CalloutCollisionMode), typeof(CalloutLayer), new PropertyMetadata(CalloutCollisionMode.ParetoOrthogonal, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutCollisionModePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the callout collision mode to use.
        /// </summary>
        public CalloutCollisionMode CalloutCollisionMode
        {
            get { return (CalloutCollisionMode)GetValue(CalloutCollisionModeProperty); }
            set { SetValue(CalloutCollisionModeProperty, value); }
        }

        /// <summary>
        /// Passed to the collision manager and added to the axis buffer on both axes. NaN adds
        /// nothing to the buffer.
        /// </summary>
        internal const string CalloutPositionPaddingPropertyName = "CalloutPositionPadding";

        /// <summary>
        /// Identifies the <see cref="CalloutPositionPadding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutPositionPaddingProperty = DependencyProperty.Register(
            "CalloutPositionPadding", typeof(double), typeof(CalloutLayer), new PropertyMetadata(10.0, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutPositionPaddingPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the outset size of the metrics used to determine callout position.
        /// </summary>
        public double CalloutPositionPadding
        {
            get { return (double)GetValue(CalloutPositionPaddingProperty); }
            set { SetValue(CalloutPositionPaddingProperty, value); }
        }

        /// <summary>
        /// NaN by default, which becomes 0 and makes the outline transparent in UpdateAnnotations.
        /// </summary>
        internal const string CalloutStrokeThicknessPropertyName = "CalloutStrokeThickness";

        /// <summary>
        /// Identifies the <see cref="CalloutStrokeThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalloutStrokeThicknessProperty = DependencyProperty.Register(
            "CalloutStrokeThickness", typeof(double), typeof(CalloutLayer), new PropertyMetadata(Double.NaN, (sender, e) =>
                ((CalloutLayer)sender).RaisePropertyChanged(CalloutStrokeThicknessPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the thickness of the outline.
        /// </summary>
        public double CalloutStrokeThickness
        {
            get { return (double)GetValue(CalloutStrokeThicknessProperty); }
            set { SetValue(CalloutStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Raised to get the callout content to be displayed on the chart.
        /// </summary>
        public event CalloutContentUpdatingEventHandler CalloutContentUpdating;

        /// <summary>
        /// Raised to get the callout label content to be displayed on the chart.
        /// </summary>
        public event CalloutLabelUpdatingEventHandler CalloutLabelUpdating;

        /// <summary>
        /// Raised to specify the series to use for custom callout styling.
        /// </summary>
        public event CalloutSeriesSelectingEventHandler CalloutSeriesSelecting;

        #endregion



        /// <summary>
        /// Built once, on first read, from the font properties current at that moment, and then
        /// returned as is.
        /// </summary>
        internal Synetors.FontInfo FontInfo
        {
            get
            {
                if (_fontInfo == null)
                    _fontInfo = new Synetors.FontInfo()
                    {
                        FontFamily = FontFamily,
                        FontSize = FontSize,
                        FontStretch = FontStretch,
                        FontStyle = FontStyle,
                        FontWeight = FontWeight
                    };

                return _fontInfo;
            }
        }
        private FontInfo _fontInfo;

        /// <summary>
        /// Re-renders when the targeted series, or any series when no target is set, renders. It is
        /// skipped while ContentInfo is dirty.
        /// </summary>
        protected override void OnDependentSeriesRender(Series series, bool animate)
        {
            if (TargetSeries == null || TargetSeries == series)
            {
                if (!ContentInfo.IsDirty)
                {
                    RenderSeries(animate);
                }
            }
        }

        /// <summary>
        /// Rebuilds the frame from scratch on each render. It clears every parallel list, collects
        /// active user callouts and, with auto behavior on, series callouts, drops all series
        /// callouts if DedicatedLanes finds they cannot fit, then lets PrepareCallouts place them
        /// and fill the lists. It also serves as the measurement pass for the axis buffer while
        /// _calloutUsingTestFrame is set.
        /// </summary>
        protected override void PrepareFrame(Frame frame, SeriesView view)
        {
            base.PrepareFrame(frame, view);

            var f = (CalloutLayerFrame)frame;

            // These lists are indexed together. Every one must be cleared here and appended
            // exactly once per callout in PrepareCallouts, or the indexes read in
            // UpdateAnnotations fall out of step.
            f.Contents.Clear();
            f.Contexts.Clear();
            f.Callouts.Clear();
            f.CalloutBackgrounds.Clear();
            f.CalloutOutlines.Clear();
            f.CalloutLeaderBrushes.Clear();
            f.CalloutPaddingsLeft.Clear();
            f.CalloutPaddingsTop.Clear();
            f.CalloutPaddingsRight.Clear();
            f.CalloutPaddingsBottom.Clear();
            f.CalloutCornerRadius.Clear();
            f.CalloutStrokeThicknesses.Clear();
            f.CalloutTextColors.Clear();
            f.TargetXPositions.Clear();
            f.TargetYPositions.Clear();
            f.LabelXPositions.Clear();
            f.LabelYPositions.Clear();
            f.BadgeBackground.Clear();
            f.BadgeOutline.Clear();
            f.BadgeHeight.Clear();
            f.BadgeWidth.Clear();
            f.BadgeGap.Clear();
            f.BadgeCorner.Clear();
            f.BadgeThickness.Clear();
            f.BadgeVisible.Clear();
            f.BadgeImage.Clear();

            // User callouts are filtered to those whose target lies inside the viewport. Each gets
            // a collision label on first use.
            var activeUserCallouts = GetActiveUserCallouts();
            // A new list on every prepare, so the list GetCalloutsAxisBufferExpansion reads is
            // always the one from the latest prepare.
            activeSeriesCallouts = new List<CalloutAnnotationWrapper>();

            // Stays infinite when no category series reports a positive finite span. The lane test
            // then falls back to gaps between targets.
            double minItemSpan = double.PositiveInfinity;
            // Becomes false on the first non-annotation series that is not vertical. It is only
            // updated in the no-target branch, so with a valid TargetSeries it stays true and the
            // lane test compares heights.
            bool allVertical = true;

            if (IsAutoCalloutBehaviorEnabled)
            {
                // A valid TargetSeries limits auto callouts to that series alone. Its layers are
                // not consulted here.
                if (IsSeriesValid(TargetSeries))
                {
                    if (TargetSeries is IHasCategoryAxis)
                    {
                        // Prefers the series' item span when positive, otherwise the category
                        // width. Only finite positive values can shrink minItemSpan.
                        double itemSpan = TargetSeries.GetItemSpan() > 0 ? TargetSeries.GetItemSpan() : ((IHasCategoryAxis)TargetSeries).GetCategoryWidth();
                        if (!double.IsNaN(itemSpan) && !double.IsInfinity(itemSpan) && itemSpan > 0)
                        {
                            minItemSpan = Math.Min(minItemSpan, itemSpan);
                        }
                    }

                    PrepareSeries(TargetSeries, f, activeSeriesCallouts);
                }
                else
                {
                    foreach (Series series in SeriesViewer.FullSeries)
                    {
                        if (!IsSeriesValid(series))
                        {
                            continue;
                        }

                        if (series is IHasCategoryAxis)
                        {
                            double itemSpan = series.GetItemSpan() > 0 ? series.GetItemSpan() : ((IHasCategoryAxis)series).GetCategoryWidth();
                            if (!double.IsNaN(itemSpan) && !double.IsInfinity(itemSpan) && itemSpan > 0)
                            {
                                minItemSpan = Math.Min(minItemSpan, itemSpan);
                            }
                        }

                        // Annotation layers do not count against the all-vertical test.
                        if (!series.IsAnnotationLayer && !series.IsVertical)
                        {
                            allVertical = false;
                        }

                        // Auto on a series with layers, and Highlight, use only the series'
                        // layers. Both uses the layers and the series. Auto without layers, or any
                        // other mode, uses only the series. For example, Auto on a series with a
                        // highlight layer takes callouts from that layer, not from the base
                        // series.
                        bool layersOnly = false;
                        if ((series.HasLayers && HighlightedValueLabelMode == HighlightedValueLabelMode.Auto) ||
                            HighlightedValueLabelMode == HighlightedValueLabelMode.Both ||
                            HighlightedValueLabelMode == HighlightedValueLabelMode.Highlight)
                        {
                            if (HighlightedValueLabelMode == HighlightedValueLabelMode.Auto ||
                                HighlightedValueLabelMode == HighlightedValueLabelMode.Highlight)
                            {
                                layersOnly = true;
                            }

                            series.ForLayers((layer) =>
                            {
                                PrepareSeries(layer, f, activeSeriesCallouts);
                                return true;
                            });
                        }

                        if (!layersOnly)
                        {
                            PrepareSeries(series, f, activeSeriesCallouts);
                        }
                    }
                }
            }

            // All-or-nothing fit test. If the largest callout is taller (on all-vertical charts)
            // or wider than the narrowest lane, every series callout is dropped for this frame.
            // The lane is the smallest category item span when one is known, otherwise the
            // smallest non-zero distance from the first target along that axis.
            if (IsAutoCalloutBehaviorEnabled && ActualAutoCalloutVisibilityMode == AutoCalloutVisibilityMode.DedicatedLanes)
            {
                // If the first wrapper has no label, the reference point stays at (0, 0).
                double firstX = 0;
                double firstY = 0;
                double minXGap = double.MaxValue;
                double minYGap = double.MaxValue;
                double maxWidth = double.MinValue;
                double maxHeight = double.MinValue;

                if (activeSeriesCallouts.Count > 0)
                {
                    if (activeSeriesCallouts[0].Label != null)
                    {
                        firstX = activeSeriesCallouts[0].TempTargetX;
                        firstY = activeSeriesCallouts[0].TempTargetY;
                    }

                    for (int i = 0; i < activeSeriesCallouts.Count; i++)
                    {
                        var wrapper = activeSeriesCallouts[i];
                        if (wrapper.Label != null)
                        {
                            double x = wrapper.TempTargetX;
                            double y = wrapper.TempTargetY;
                            if (x != firstX)
                            {
                                // Gaps are measured from the first target, not between neighbours.
                                // For example, targets at x = 100, 140 and 220 give a minXGap of
                                // 40.
                                minXGap = Math.Min(minXGap, Math.Abs(x - firstX));
                            }
                            if (y != firstY)
                            {
                                minYGap = Math.Min(minYGap, Math.Abs(y - firstY));
                            }
                            // Full width and height are twice the stored half sizes.
                            maxWidth = Math.Max(wrapper.Label.LabelHalfWidth + wrapper.Label.LabelHalfWidth, maxWidth);
                            maxHeight = Math.Max(wrapper.Label.LabelHalfHeight + wrapper.Label.LabelHalfHeight, maxHeight);
                        }
                    }

                    // hide all callouts when they don't fit into their lanes
                    if (allVertical)
                    {
                        // Example: a category span of 30 px and a tallest callout of 34 px on an
                        // all-vertical chart. Since 34 > 30, all series callouts are cleared.
                        if (!double.IsNaN(minItemSpan) && !double.IsInfinity(minItemSpan))
                        {
                            if (maxHeight > minItemSpan)
                            {
                                activeSeriesCallouts.Clear();
                            }
                        }
                        else if (maxHeight > minYGap)
                        {
                            activeSeriesCallouts.Clear();
                        }
                    }
                    else if (!double.IsNaN(minItemSpan) && !double.IsInfinity(minItemSpan))
                    {
                        if (maxWidth > minItemSpan)
                        {
                            activeSeriesCallouts.Clear();
                        }
                    }
                    else if (maxWidth > minXGap)
                    {
                        activeSeriesCallouts.Clear();
                    }
                }
            }

            // True on the first frame with callouts after a frame with none, and on the very first
            // frame that has any.
            bool becomingVisible = _previousVisibleCallouts <= 0 && activeSeriesCallouts.Count > 0;

            // With suspension on, such a frame returns before placement, leaving the frame lists
            // empty. _previousVisibleCallouts is not updated, so the next frame meets the same
            // condition.
            if (becomingVisible && CalloutSuspendedWhenShiftingToVisible)
            {
                return;
            }

            // The test prepare stops here without placing anything, so the collision manager and
            // placed callouts are untouched.
            if (!_calloutUsingTestFrame)
            {
                PrepareCallouts(f, activeUserCallouts, activeSeriesCallouts);
            }

            double containerWidth = Chart.GetContainerWidth();
            double containerHeight = Chart.GetContainerHeight();
            if (containerWidth != _previousChartWidth || containerHeight != _previousChartHeight)
            {
                _previousChartWidth = containerWidth;
                _previousChartHeight = containerHeight;
            }

            // Stored for the becoming-visible test on the next frame. A test prepare updates it as
            // well.
            _previousVisibleCallouts = activeSeriesCallouts.Count;

            if (_calloutUsingTestFrame)
            {
                return;
            }

            // Runs once, on the first real frame with visible callouts, and only when buffer
            // expansion and initial-visibility expansion are both on and the resolved mode is
            // DedicatedLanes.
            if (!_calloutBufferExpandedOnInitialVisibility &&
                CalloutExpandsAxisBufferEnabled &&
                CalloutExpandsAxisBufferOnInitialVisibility &&
                activeSeriesCallouts.Count > 0 &&
                activeSeriesCallouts.Count == _previousVisibleCallouts &&
                ActualAutoCalloutVisibilityMode == AutoCalloutVisibilityMode.DedicatedLanes)
            {
                _calloutBufferExpandedOnInitialVisibility = true;
                RefreshAxisBufferAndCalloutPositions();
            }
        }

        /// <summary>
        /// Classifies a window change as a zoom in or out relative to the window of the last
        /// PrepareCallouts. The larger of the width and height changes (in window units of 0 to 1)
        /// is scaled by the viewport size into pixels, and more than 5 px counts. For example, a
        /// window width going from 0.5 to 0.6 on an 800 px viewport gives +80 px, a zoom out.
        /// </summary>
        protected override void WindowRectChangedOverride(Rect oldWindowRect, Rect newWindowRect)
        {
            base.WindowRectChangedOverride(oldWindowRect, newWindowRect);

            double widthChange = newWindowRect.Width - _lastPrepareWindow.Width;
            double heightChange = newWindowRect.Height - _lastPrepareWindow.Height;
            double change = 0;

            if (Math.Abs(widthChange) > Math.Abs(heightChange))
            {
                change = widthChange;
                _zoomPixelChange = widthChange * Viewport.Width;
            }
            else
            {
                change = heightChange;
                _zoomPixelChange = heightChange * Viewport.Height;
            }

            if (change > 0 && _zoomPixelChange > 5)
            {
                _zoomedOut = true;
            }

            if (change < 0 && Math.Abs(_zoomPixelChange) > 5)
            {
                _zoomedIn = true;
            }
        }

        /// <summary>
        /// The flag is consumed by the next PrepareCallouts, which resizes the collision manager
        /// and requests a collision pass.
        /// </summary>
        protected override void ViewportRectChangedOverride(Rect oldViewportRect, Rect newViewportRect)
        {
            base.ViewportRectChangedOverride(oldViewportRect, newViewportRect);

            if (!oldViewportRect.Equals(newViewportRect))
            {
                _viewportChanged = true;
            }
        }

        #region Callouts

        #region Fields

        /// <summary>
        /// Placement engine for this layer's labels. It may belong to another layer on the same
        /// collision channel. It is created lazily in PrepareCallouts and dropped by
        /// DetachCollisionManager.
        /// </summary>
        private LabelCollisionManager _collisionManager;

        /// <summary>
        /// Forces a collision run even when nothing collides. RefreshLabelPositions and buffer
        /// refreshes set it, and it is cleared when a run starts.
        /// </summary>
        private bool _forceCollision = false;
        /// <summary>
        /// Collects reasons for a collision run across frames. It is cleared only when a run starts
        /// or a channel run is deferred.
        /// </summary>
        private bool _needsCollision = false;
        /// <summary>
        /// Best collision count reported during the current run. It is set to int.MaxValue when a
        /// run starts, so the first LabelsMoved report records a count without re-rendering.
        /// </summary>
        private int _currentColliding;

        /// <summary>
        /// Set when the items source changes, and turned into a collision request by the next
        /// PrepareCallouts.
        /// </summary>
        private bool _dataSourceChanged;
        /// <summary>
        /// Set by InvalidateCalloutContent and consumed by the first PrepareSeries call afterwards,
        /// so only the first series prepared in that frame refreshes the content of its existing
        /// callouts.
        /// </summary>
        private bool _mustInvalidateContent;
        
        /// <summary>
        /// Zoom flags set by WindowRectChangedOverride and consumed by PrepareCallouts.
        /// </summary>
        private bool _zoomedIn;
        private bool _zoomedOut;
        private double _zoomPixelChange;
        private bool _viewportChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Viewport used in this layer's last placement. Peers on the same channel compare it with
        /// the shared manager's viewport before starting a collision run.
        /// </summary>
        private Rect _calloutsViewport = Rect.Empty;
        internal Rect CalloutsViewport
        {
            get { return _calloutsViewport; }
            set { _calloutsViewport = value; }
        }

        #endregion

        #region Methods

        private bool _calloutsBufferRefreshing;

        /// <summary>
        /// Reconciles the active callouts with the placed set, drives the collision manager, and
        /// then appends one entry per placed callout to every frame list. Steps: attach or rebuild
        /// the manager, turn zoom and viewport flags into a need for collision, diff the callout
        /// sets, push target moves, decide whether to start a collision run, and finally emit
        /// styling and positions.
        /// </summary>
        private void PrepareCallouts
        (
            CalloutLayerFrame f,
            List<CalloutAnnotationWrapper> activeUserCallouts,
            List<CalloutAnnotationWrapper> activeSeriesCallouts
        )
        {
            if (SeriesViewer != null)
            {
                // Snapshot that WindowRectChangedOverride compares against to detect zooming.
                _lastPrepareWindow = SeriesViewer.ActualWindowRect;
            }

            // With an empty viewport nothing is placed, and the frame lists stay empty for this
            // pass.
            if (Viewport.IsEmpty)
            {
                return;
            }

            CalloutsViewport = new Rect(Viewport.Left, Viewport.Top, Viewport.Width, Viewport.Height);

            // A channel change detaches the manager, which also clears every placed callout and
            // the view pool, so placement restarts from nothing.
            if (_collisionManager != null && CollisionChannel != null)
            {
                if (CollisionChannel != _collisionManager.CollisionChannel)
                {
                    DetachCollisionManager();
                }
            }

            // A manager built for another mode is discarded in the same way. Modes that map to the
            // same manager mode keep the existing manager.
            if (_collisionManager != null)
            {
                if (_collisionManager.Mode != ResolveCollisionMode())
                {
                    DetachCollisionManager();
                }
            }

            if (_collisionManager == null)
            {
                // A manager shared through the channel is reused as is. This layer's radial
                // positions and allowed positions are not applied to it.
                var sharedCollider = GetChannelManager();
                if (sharedCollider != null)
                {
                    _collisionManager = sharedCollider;
                    _collisionManager.LabelsMoved += _collisionManager_LabelsMoved;
                }
                else
                {
                    var contentViewport = GetContentViewport(View);

                    // Default radial positions are above and below the target. A vertical target
                    // series switches them to left and right.
                    var allowedRadialPositions = new LabelCollisionPlacementPositions[]
                    {
                        LabelCollisionPlacementPositions.CenterTop,
                        LabelCollisionPlacementPositions.CenterBottom
                    };

                    // special handling for specific instances
                    if (TargetSeries != null)
                    {
                        if (TargetSeries.IsVertical)
                        {
                            allowedRadialPositions = new LabelCollisionPlacementPositions[]
                            {
                                LabelCollisionPlacementPositions.Left,
                                LabelCollisionPlacementPositions.Right
                            };
                        }
                    }
                    else
                    {
                        // True when the viewer has series and every non-annotation series is
                        // vertical. In that case left and right positions are used as well.
                        bool allLayerSeries = false;

                        if (SeriesViewer != null && SeriesViewer.FullSeries.Count > 0)
                        {
                            allLayerSeries = true;
                            foreach (var s in SeriesViewer.FullSeries)
                            {
                                if (!s.IsAnnotationLayer && !s.IsVertical)
                                {
                                    allLayerSeries = false;
                                }
                            }
                        }

                        if (allLayerSeries)
                        {
                            allowedRadialPositions = new LabelCollisionPlacementPositions[]
                            {
                                LabelCollisionPlacementPositions.Left,
                                LabelCollisionPlacementPositions.Right
                            };
                        }
                    }

                    // These collision modes replace the orientation-based positions with the four
                    // inside-offset positions, each mode in its own order.
                    if (CalloutCollisionMode == CalloutCollisionMode.AnnealingOrthogonal ||
                        CalloutCollisionMode == CalloutCollisionMode.ParetoQuadInsetOrthogonal)
                    {
                        allowedRadialPositions = new LabelCollisionPlacementPositions[]
                        {
                            LabelCollisionPlacementPositions.InsideOffsetLeft,
                            LabelCollisionPlacementPositions.InsideOffsetRight,
                            LabelCollisionPlacementPositions.InsideOffsetUp,
                            LabelCollisionPlacementPositions.InsideOffsetDown
                        };
                    }

                    if (CalloutCollisionMode == CalloutCollisionMode.AnnealingInnerOffset)
                    {
                        allowedRadialPositions = new LabelCollisionPlacementPositions[]
                        {
                            LabelCollisionPlacementPositions.InsideOffsetDown,
                            LabelCollisionPlacementPositions.InsideOffsetLeft,
                            LabelCollisionPlacementPositions.InsideOffsetRight,
                            LabelCollisionPlacementPositions.InsideOffsetUp
                        };
                    }

                    if (CalloutCollisionMode == CalloutCollisionMode.AnnealingInnerOffsetOrthogonal)
                    {
                        allowedRadialPositions = new LabelCollisionPlacementPositions[]
                        {
                            LabelCollisionPlacementPositions.InsideOffsetUp,
                            LabelCollisionPlacementPositions.InsideOffsetLeft,
                            LabelCollisionPlacementPositions.InsideOffsetRight,
                            LabelCollisionPlacementPositions.InsideOffsetDown
                        };
                    }

                    // Constructed with the viewport's right and bottom edges as the area size, the
                    // position padding, the mapped mode, the radial and allowed positions, and
                    // fixed annealing limits of 300 steps and 20000 ms.
                    _collisionManager = new LabelCollisionManager
                        (
                            Viewport.Right, Viewport.Bottom, Viewport, CalloutView.GetExecutionContext(),
                            CalloutPositionPadding,
                            ResolveCollisionMode(),
                            allowedRadialPositions,
                            ResolveAnnealingStepCount(),
                            ResolveAnnealingMilliseconds(),
                            IsCalloutOffsettingEnabled, CachedAllowedPositions
                        );

                    // Boundary truncation lets labels touch the edges; TruncateText then shortens
                    // them at render time.
                    _collisionManager.AllowRadialEdgeCollisions = ShouldTruncateOnBoundaryCollisions;

                    // Only a manager with a channel records this layer as its owner and becomes
                    // findable by GetChannelManager.
                    if (CollisionChannel != null)
                    {
                        _collisionManager.CollisionChannel = CollisionChannel;
                        _collisionManager.Owner = this;
                    }

                    _collisionManager.LabelsMoved += _collisionManager_LabelsMoved;
                }

            }

            // Zooming in only triggers a run when more than 2 collisions were present.
            if (_zoomedIn)
            {
                _zoomedIn = false;
                if (_collisionManager.CollisionsCount > 2)
                {
                    _needsCollision = true;
                }
            }

            if (_zoomedOut)
            {
                _zoomedOut = false;
                if (_zoomPixelChange > 5)
                {
                    _needsCollision = true;
                }
            }
            // A viewport change always resizes the manager to the new edges and requests a run.
            if (_viewportChanged)
            {
                _viewportChanged = false;
                _collisionManager.Resize(Viewport.Right, Viewport.Bottom, Viewport);
                _needsCollision = true;
            }

            var addedCallouts = new HashSet<CalloutAnnotationWrapper>();
            var removedCallouts = new HashSet<CalloutAnnotationWrapper>();
            var addedUserCallouts = new List<CalloutAnnotationWrapper>();
            var removedCalloutLabels = new List<CalloutAnnotationWrapper>();

            // Union of both active lists, used to find placed callouts that are no longer active.
            var currentCalloutSet = new HashSet<CalloutAnnotationWrapper>();
            for (int i = 0; i < activeUserCallouts.Count; i++)
            {
                currentCalloutSet.Add(activeUserCallouts[i]);
            }
            for (int i = 0; i < activeSeriesCallouts.Count; i++)
            {
                currentCalloutSet.Add(activeSeriesCallouts[i]);
            }

            // Remove callouts no longer present
            for (var node = _currentCallouts.First; node != null; )
            {
                // Next is read before removal, because LinkedList.Remove detaches the node and
                // clears its Next.
                var next = node.Next;
                if (!currentCalloutSet.Contains(node.Value))
                {
                    removedCalloutLabels.Add(node.Value);
                    removedCallouts.Add(node.Value);
                    // Unsubscribing here pairs with the subscription made when the callout was
                    // added, so removed callouts stop queueing repositioning.
                    node.Value.Callout.PropertyChanged -= Callout_PropertyChanged;
                    _currentCallouts.Remove(node);
                    _currentCalloutsMap.Remove(node.Value);
                    // Removes the label from the manager, which may be shared, so peer layers no
                    // longer avoid it.
                    _collisionManager.RemoveLabel(node.Value.Label);
                }

                node = next;
            }

            // Add new user callouts
            for (int i = 0; i < activeUserCallouts.Count; i++)
            {
                // If not an existing value
                if (!_currentCalloutsMap.ContainsKey(activeUserCallouts[i]))
                {
                    // New callouts are appended, so they take the last slots in the frame lists.
                    _currentCallouts.AddLast(activeUserCallouts[i]);

                    activeUserCallouts[i].Callout.PropertyChanged += Callout_PropertyChanged;

                    _currentCalloutsMap.Add(activeUserCallouts[i], _currentCallouts.Last);

                    addedUserCallouts.Add(activeUserCallouts[i]);
                    addedCallouts.Add(activeUserCallouts[i]);
                    _needsCollision = true;
                }
            }

            // Add new series callouts
            for (int i = 0; i < activeSeriesCallouts.Count; i++)
            {
                // If not an existing value
                if (!_currentCalloutsMap.ContainsKey(activeSeriesCallouts[i]))
                {
                    _currentCallouts.AddLast(activeSeriesCallouts[i]);
                    _currentCalloutsMap.Add(activeSeriesCallouts[i], _currentCallouts.Last);
                    activeSeriesCallouts[i].Callout.PropertyChanged += Callout_PropertyChanged;
                    addedUserCallouts.Add(activeSeriesCallouts[i]);
                    addedCallouts.Add(activeSeriesCallouts[i]);
                    _needsCollision = true;
                }
            }

            // A new items source always requests a collision run.
            if (_dataSourceChanged)
            {
                _dataSourceChanged = false;
                _needsCollision = true;
            }

            // Whether any placed callout moved since the last pass. The queue is emptied here so
            // later changes are seen afresh.
            bool repositionedCallouts = false;
            if (_repositionedCallouts.Count > 0)
            {
                repositionedCallouts = true;
                _repositionedCallouts.Clear();
                _repositionedCalloutsSet.Clear();
            }

            // Update changed targets
            for (var node = _currentCallouts.First; node != null; node = node.Next)
            {
                // Recomputes each placed callout's target point from its current data and axes. If
                // any target cannot be resolved (no series, or a missing or invalid axis), the
                // method returns here and the frame lists stay empty for this pass.
                var targetBox = GetTargetBox(node.Value);
                if (targetBox == null)
                {
                    return;
                }

                // Only targets whose box differs from the box stored on the label are pushed to
                // the manager.
                if (!targetBox.Equals(node.Value.Label.TargetBox))
                {
                    bool wholeMove = false;

                    // A null stored box marks a label that has not yet been given a target here.
                    // Such a label goes through AddLabel and all others through MoveTarget.
                    if (node.Value.Label.TargetBox == null)
                    {
                        wholeMove = true;
                    }

                    var label = node.Value.Label;

                    label.TargetX = targetBox.CenterX;
                    label.TargetY = targetBox.CenterY;

                    // NaN coordinates, for example from a missing data value, are not pushed to
                    // the manager. The label keeps its previous size and placement.
                    if (!double.IsNaN(label.TargetX) && !double.IsNaN(label.TargetY))
                    {
                        label.TargetHalfWidth = targetBox.HalfWidth;
                        label.TargetHalfHeight = targetBox.HalfHeight;

                        // A label without a placed box gets an initial position before it is
                        // added, so collisions can be counted right away.
                        if (label.ActualLabelBox == null)
                        {
                            _collisionManager.FindOptimisticPosition(label, false);
                        }

                        if (wholeMove)
                        {
                            _collisionManager.AddLabel(label);
                        }
                        else
                        {
                            _collisionManager.MoveTarget(label);
                        }
                    }
                }
            }

            // Counts taken after all target updates, so they reflect this frame's targets.
            var currentColliding = _collisionManager.GetCurrentCollisionCount();
            bool hasBoundaryCollisions = _collisionManager.HasBoundaryCollisions();

            // Moved callouts only request a run if they caused collisions or edge overlaps.
            if (!_needsCollision)
            {
                if (repositionedCallouts)
                {
                    // check if moving callouts generated collisions
                    if (currentColliding != 0 || hasBoundaryCollisions)
                    {
                        _needsCollision = true;
                    }
                }
            }

            // Boundary collisions only trigger a new collision pass when they can still be resolved.
            if (hasBoundaryCollisions)
            {
                if (_collisionManager.BoundaryCollisionsHavePotentialResolution())
                {
                    _needsCollision = true;
                }
            }

            // A run starts only when there is something to resolve (collisions or boundary hits)
            // or a run is forced. Otherwise _needsCollision stays true and only the moved-labels
            // cache is cleared.
            if (_needsCollision)
            {
                if (currentColliding != 0 || hasBoundaryCollisions || _forceCollision)
                {
                    _forceCollision = false;
                    _needsCollision = false;
                    // Resets the best count, so the first LabelsMoved report of this run is
                    // recorded without re-rendering.
                    _currentColliding = int.MaxValue;

                    // if there are other callouts with this channel property
                    // make sure they share the same viewport,
                    // otherwise delay the collision
                    if (CollisionChannel != null)
                    {
                        // A channel run starts only when every layer on this channel has the same
                        // CalloutsViewport as the manager. If a peer still has another viewport,
                        // the run is cancelled and the cache cleared, while this layer's
                        // _needsCollision has already been reset.
                        bool isLiveZoom = true;
                        for (int i = 0; i < SeriesViewer.FullSeries.Count; i++)
                        {
                            var zoomTest = SeriesViewer.FullSeries[i];
                            if (zoomTest.IsAnnotationLayer)
                            {
                                if (zoomTest is CalloutLayer)
                                {
                                    var calloutTest = (CalloutLayer)zoomTest;
                                    if (calloutTest.CollisionChannel == CollisionChannel)
                                    {
                                        if (!(calloutTest.CalloutsViewport.Equals(_collisionManager.Viewport)))
                                        {
                                            isLiveZoom = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (isLiveZoom)
                        {
                            _collisionManager.StartCollision();
                        }
                        else
                        {
                            _collisionManager.Cancel();
                            _collisionManager.ClearMovedLabelsCache();
                        }
                    }
                    else
                    {
                        _collisionManager.StartCollision();
                    }
                }
                else
                {
                    // it will be repopulated if we need to collide again
                    _collisionManager.ClearMovedLabelsCache();
                }
            }
            else
            {
                // it will be repopulated if we need to collide again
                _collisionManager.ClearMovedLabelsCache();
            }

            // Update colliding callouts
            var node2 = _currentCallouts.First;

            // Read once here rather than on every loop iteration.
            var isCustomCalloutRenderEnabled = this.IsCustomCalloutRenderStyleEnabled;
            var isTruncatedOnBoundaryCollisions = this.ShouldTruncateOnBoundaryCollisions;

            // Used as the leader brush for inside placements, so no leader line shows.
            var defaultForeground = View.GetTransparentBrush();

            while (node2 != null)
            {
                var calloutWrapper = node2.Value;
                var callout = calloutWrapper.Callout;
                var background = callout.CachedBackground;
                var outline = callout.CachedOutline;
                var leaderBrush = callout.CachedLeaderBrush;
                var left = callout.BackgroundPadding.Left;
                var top = callout.BackgroundPadding.Top;
                var right = callout.BackgroundPadding.Right;
                var bottom = callout.BackgroundPadding.Bottom;
                var cornerRadius = callout.BackgroundCornerRadius;
                var strokeThickness = callout.CachedStrokeThickness;
                var foreground = callout.CachedForeground;
                var text = callout.CachedText;
                var context = callout.CachedContent;

                var badgeBackground = callout.CachedBadgeBackground;
                var badgeOutline = callout.CachedBadgeOutline;
                var badgeThickness = callout.CachedBadgeThickness;
                var badgeHeight = callout.CachedBadgeHeight;
                var badgeWidth = callout.CachedBadgeWidth;
                var badgeVisible = callout.CachedBadgeVisible;
                var badgeGap = callout.CachedBadgeGap;
                var badgeCorner = callout.CachedBadgeCorner;
                var badgeImage = callout.CachedBadgeImage;

                var label = calloutWrapper.Label;

                // Target position relative to the label's top-left corner. For example, target
                // (200, 150) with label centre (230, 120) and half size 20 x 10 gives a top-left
                // of (210, 110) and a relative target of (-10, 40).
                var leaderToLabelCenterX = label.TargetX - (label.ActualCenterX - label.LabelHalfWidth);
                var leaderToLabelCenterY = label.TargetY - (label.ActualCenterY - label.LabelHalfHeight);
                var labelX = label.ActualCenterX - label.LabelHalfWidth;
                var labelY = label.ActualCenterY - label.LabelHalfHeight;

                bool truncateCurrentItem = false;
                if (isTruncatedOnBoundaryCollisions)
                {
                    // Check at render time where the labels sit, as the earlier calculations use pessimistic estimates
                    if (label.ActualLabelBox != null && _collisionManager.CollidesWithEdge(label.ActualLabelBox))
                    {
                        truncateCurrentItem = true;
                    }
                }


                // A hidden label that is not being truncated gets NaN positions. UpdateAnnotations
                // skips those entries, which releases their pooled views.
                if (calloutWrapper.Label.IsHidden && truncateCurrentItem == false)
                {
                    leaderToLabelCenterX = double.NaN;
                    leaderToLabelCenterY = double.NaN;
                    labelX = double.NaN;
                    labelY = double.NaN;
                }

                // For inside placements the target coordinates are replaced by the label centre
                // itself, and the leader is transparent.
                if (!calloutWrapper.Label.IsHidden)
                {
                    if (calloutWrapper.Label.ActualPosition == LabelCollisionPlacementPositions.InsideOffsetUp ||
                        calloutWrapper.Label.ActualPosition == LabelCollisionPlacementPositions.InsideOffsetDown)
                    {
                        leaderBrush = defaultForeground;
                        leaderToLabelCenterX = label.ActualCenterX;
                        leaderToLabelCenterY = label.ActualCenterY;
                    }
                }


                // Truncated text starts at the left edge: the label is shifted right by the left
                // overlap and the relative target is shifted left by the same amount. For example,
                // a 12 px left overlap moves labelX +12 and the target offset -12, so the absolute
                // target stays put.
                if (truncateCurrentItem)
                {
                    text = TruncateText(calloutWrapper, text);
                    var textTruncOverflow = _collisionManager.EdgeCollisionAmountLeft(calloutWrapper.Label.ActualLabelBox);

                    if (textTruncOverflow > 0)
                    {
                        labelX = labelX + textTruncOverflow;
                        leaderToLabelCenterX = leaderToLabelCenterX - textTruncOverflow;
                    }
                }

                // The render-style handler runs on every frame for every placed callout and can
                // change brushes, stroke, badge and corner values, but not size or position.
                if (isCustomCalloutRenderEnabled)
                {
                    var args = new CalloutRenderStyleUpdatingEventArgs();
                    args.Background = background;
                    args.Outline = outline;
                    args.LeaderBrush = leaderBrush;
                    args.StrokeThickness = strokeThickness;
                    args.TextColor = foreground;
                    args.Item = context;
                    args.Series = callout.CachedSeries;
                    args.ActualPosition = label.ActualPosition;
                    args.XValue = callout.CachedXValue;
                    args.YValue = callout.CachedYValue;
                    // Width and height are reported as full sizes, twice the stored halves.
                    args.Width = label.LabelHalfWidth * 2.0;
                    args.Height = label.LabelHalfHeight * 2.0;
                    args.BadgeOutline = badgeOutline;
                    args.BadgeBackground = badgeBackground;
                    args.BadgeThickness = badgeThickness;
                    args.BadgeImage = badgeImage;
                    args.BackgroundCorner = cornerRadius;
                    args.DataContext = calloutWrapper.Callout.UserAnnotationDataContext;

                    if (CalloutRenderStyleUpdating != null)
                    {
                        CalloutRenderStyleUpdating(this, args);
                        background = args.Background;
                        outline = args.Outline;
                        leaderBrush = args.LeaderBrush;
                        strokeThickness = args.StrokeThickness;
                        foreground = args.TextColor;
                        badgeOutline = args.BadgeOutline;
                        badgeBackground = args.BadgeBackground;
                        badgeThickness = args.BadgeThickness;
                        badgeImage = args.BadgeImage;
                        cornerRadius = args.BackgroundCorner;
                    }
                }

                // One append per list per callout, in the same order, keeps every frame list
                // index-aligned for UpdateAnnotations.
                f.Callouts.Add(calloutWrapper);
                f.CalloutBackgrounds.Add(background);
                f.CalloutOutlines.Add(outline);
                f.CalloutLeaderBrushes.Add(leaderBrush);
                f.CalloutPaddingsLeft.Add(left);
                f.CalloutPaddingsTop.Add(top);
                f.CalloutPaddingsRight.Add(right);
                f.CalloutPaddingsBottom.Add(bottom);
                f.CalloutCornerRadius.Add(cornerRadius);
                f.CalloutStrokeThicknesses.Add(strokeThickness);
                f.CalloutTextColors.Add(foreground);
                f.Contents.Add(text);
                f.Contexts.Add(context);

                // badge values
                f.BadgeBackground.Add(badgeBackground);
                f.BadgeOutline.Add(badgeOutline);
                f.BadgeHeight.Add(badgeHeight);
                f.BadgeWidth.Add(badgeWidth);
                f.BadgeCorner.Add(badgeCorner);
                f.BadgeGap.Add(badgeGap);
                f.BadgeThickness.Add(badgeThickness);
                f.BadgeVisible.Add(badgeVisible);
                f.BadgeImage.Add(badgeImage);
                f.TargetXPositions.Add(leaderToLabelCenterX);
                f.TargetYPositions.Add(leaderToLabelCenterY);
                f.LabelXPositions.Add(labelX);
                f.LabelYPositions.Add(labelY);

                node2 = node2.Next;
            }
        }

        /// <summary>
        /// Shortens text one character at a time with a trailing ellipsis, re-measuring with the
        /// callout's padding after each cut. It stops once the measured width has dropped by at
        /// least the larger edge overlap, or when no characters remain. For example, 120 px of text
        /// with a 15 px overlap is cut until the width including '…' is at most 105 px.
        /// </summary>
        private string TruncateText(CalloutAnnotationWrapper callout, [MutableParameter] string text)
        {
            // if the manager reports no edge collision there is nothing to truncate
            var editBoundaryCollisions = Math.Max(_collisionManager.EdgeCollisionAmountLeft(callout.Label.ActualLabelBox),
                                _collisionManager.EdgeCollisionAmountRight(callout.Label.ActualLabelBox));
            if (editBoundaryCollisions <= 0.0)
            {
                return text;
            }

            int originalLength = text.Length;

            var textMeasure = CalloutView.GetSizeForContent(text, callout.Callout.BackgroundPadding, null);
            double textSize = textMeasure.Width;
            double textOverflow = textSize - editBoundaryCollisions;
            // textOverflow stays fixed at the original width minus the overlap, so the loop runs
            // while the current width exceeds that target.
            while ((textSize - textOverflow) > 0.0001 && originalLength > 0)
            {
                originalLength--;

                // After the first cut the text is one character shorter plus '…', so its length
                // again equals originalLength and the next Substring stays in range.
                text = text.Substring(0, originalLength) + "…";
                textMeasure = CalloutView.GetSizeForContent(text, callout.Callout.BackgroundPadding, null);
                textSize = textMeasure.Width;
            }
            return text;
        }

        /// <summary>
        /// Removes this layer's labels from the manager, which may be shared and kept by other
        /// layers, unhooks the moved handler and drops the reference. It then clears the placed
        /// callouts and the view pool, so the next PrepareCallouts rebuilds everything.
        /// ClearCallouts runs even when no manager was attached.
        /// </summary>
        private void DetachCollisionManager()
        {
            if (_collisionManager != null)
            {
                for (var node = _currentCallouts.First; node != null; node = node.Next)
                {
                    var label = node.Value.Label;
                    if (label != null)
                    {
                        _collisionManager.RemoveLabel(label);
                    }
                }
                _collisionManager.LabelsMoved -= _collisionManager_LabelsMoved;
                _collisionManager = null;
            }

            ClearCallouts();
        }

        /// <summary>
        /// Finds the first other CalloutLayer in FullSeries with the same channel that already has
        /// a manager. Because the peer's channel must be non-null and equal to this one, a null
        /// channel on this layer always yields null.
        /// </summary>
        private LabelCollisionManager GetChannelManager()
        {
            if (SeriesViewer == null) { return null; }
            for (int i = 0; i < SeriesViewer.FullSeries.Count; i++)
            {
                var series = SeriesViewer.FullSeries[i];
                if (series.IsAnnotationLayer)
                {
                    if (series is CalloutLayer)
                    {
                        var test = (CalloutLayer)series;
                        if (test != this && test.CollisionChannel != null &&
                            test.CollisionChannel == CollisionChannel)
                        {
                            if (test._collisionManager != null)
                            {
                                return test._collisionManager;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Fixed time budget for annealing modes, passed to the manager when it is constructed.
        /// </summary>
        private int ResolveAnnealingMilliseconds()
        {
            return 20000;
        }

        /// <summary>
        /// Fixed annealing step count, passed to the manager when it is constructed.
        /// </summary>
        private int ResolveAnnealingStepCount()
        {
            return 300;
        }

        /// <summary>
        /// Maps the public collision mode to the manager's mode. Pareto and ParetoOrthogonal both
        /// map to ParetoPreload, as does any unlisted value, so switching among them keeps the
        /// existing manager.
        /// </summary>
        private LabelCollisionManagerCollisionMode ResolveCollisionMode()
        {
            switch (CalloutCollisionMode)
            {
                case CalloutCollisionMode.Pareto:
                case CalloutCollisionMode.ParetoOrthogonal:
                    return LabelCollisionManagerCollisionMode.ParetoPreload;
                case CalloutCollisionMode.AnnealingInteractive:
                    return LabelCollisionManagerCollisionMode.InteractiveAnnealing;
                case CalloutCollisionMode.ParetoOffset:
                    return LabelCollisionManagerCollisionMode.Pareto;
                case CalloutCollisionMode.AnnealingOrthogonal:
                    return LabelCollisionManagerCollisionMode.PreloadAnnealing;
                case CalloutCollisionMode.AnnealingInnerOffsetOrthogonal:
                    return LabelCollisionManagerCollisionMode.InnerOffsetOrthogonalAnnealing;
                case CalloutCollisionMode.AnnealingInnerOffset:
                    return LabelCollisionManagerCollisionMode.InnerOffsetAnnealing;
                case CalloutCollisionMode.ParetoQuadInsetOrthogonal:
                    return LabelCollisionManagerCollisionMode.ParetoQuadInsetOrthogonal;
                default:
                    return LabelCollisionManagerCollisionMode.ParetoPreload;
            }
        }

        /// <summary>
        /// Called by the manager as a run improves placements. It re-renders only when the
        /// collision count drops below the best seen in this run and a best had already been
        /// recorded. For example, reports of 9, 6, 6 and 2 after a start render after 6 and after
        /// 2.
        /// </summary>
        [Unowned]
        private void _collisionManager_LabelsMoved(List<LabelCollisionInfo> obj)
        {
            // Only render again when the collision count has improved
            // and this is not the first result of a new collision run.
            int count = _collisionManager.GetCurrentCollisionCount();
            int oldColliding = _currentColliding;

            if (count < _currentColliding)
            {
                _currentColliding = count;

                if (oldColliding != int.MaxValue)
                {
                    RenderSeries(false);
                }
            }
        }

        /// <summary>
        /// Converts a callout's cached X and Y data values into pixel coordinates using the axes of
        /// its series. It returns a 6 x 6 px box (half sizes of 3) centred on that point, or null
        /// when no series or no valid axis pair is available.
        /// </summary>
        private QuadTreeBoundingBox GetTargetBox(CalloutAnnotationWrapper value)
        {
            // Series priority: the callout's own series, then TargetSeries, then the first
            // non-annotation series in FullSeries.
            var series = TargetSeries;
            if (value.Callout.CachedSeries != null)
            {
                series = value.Callout.CachedSeries;
            }

            // if no target series specified, use first
            if (series == null)
            {
                for (int i = 0; i < SeriesViewer.FullSeries.Count; i++)
                {
                    var seriesTest = SeriesViewer.FullSeries[i];
                    if (!seriesTest.IsAnnotationLayer)
                    {
                        series = seriesTest;
                        break;
                    }
                }
            }

            if (series == null) { return null; }

            var axes = series.GetAxes();
            var seriesReferenceValue = series.GetReferenceValue();

            Axis xAxis = null;
            Axis yAxis = null;
            bool isAngular = false;
            // Angular axes supply X and radial axes supply Y. Otherwise vertical axes supply Y and
            // the rest supply X. A later axis of the same role replaces an earlier one.
            for (int i = 0; i < axes.Length; i++)
            {
                if (axes[i] != null)
                {
                    if (axes[i].IsAngular)
                    {
                        isAngular = true;
                        xAxis = axes[i];
                        // X value binds to the angular axis.
                    }
                    else if (axes[i].IsRadial)
                    {
                        isAngular = true;
                        yAxis = axes[i];
                        // Y value binds to the radial axis.
                    }
                    else
                    {
                        if (axes[i].IsVertical)
                            yAxis = axes[i];
                        else
                            xAxis = axes[i];
                    }
                }
            }

            // Both roles must be filled and valid, or no target can be computed.
            if (xAxis == null || yAxis == null) return null;

            if (!xAxis.IsValid() || !yAxis.IsValid()) return null;

            double categoryShiftX = 0.0;
            double categoryShiftY = 0.0;

            // only category and financial series provide the offset into the category
            if (xAxis.IsCategory && ((CategoryAxisBase)xAxis).CategoryMode != CategoryMode.Mode0)
            {
                if (series.IsFinancial)
                {
                    categoryShiftX = ((IHasCategoryAxis)series).GetOffsetValue();
                }
                else if (series.IsCategory)
                {
                    categoryShiftX = ((IHasCategoryAxis)series).GetOffsetValue();
                }
            }
            // The Y category offset applies only to category series; financial series get an X
            // offset only.
            if (yAxis.IsCategory && ((CategoryAxisBase)yAxis).CategoryMode != CategoryMode.Mode0 && series.IsCategory)
            {
                categoryShiftY = ((IHasCategoryAxis)series).GetOffsetValue();
            }

            // Both scalers share the viewer's window and the series reference value but use their
            // own axis's viewport and inversion.
            var screenParams = new ScalerParams(SeriesViewer.ActualWindowRect, xAxis.ViewportRect, xAxis.IsInverted,
                                                xAxis.GetCurrentEffectiveViewport());

            screenParams.ReferenceValue = seriesReferenceValue;
            var yScreenParams = new ScalerParams(SeriesViewer.ActualWindowRect, yAxis.ViewportRect, yAxis.IsInverted,
                                                yAxis.GetCurrentEffectiveViewport());

            yScreenParams.ReferenceValue = seriesReferenceValue;
            double currentCalloutX = 0;
            double currentCalloutY = 0;
            // The angular axis yields an angle and the radial axis a radius. The point is placed
            // at centre (0.5, 0.5) of normalized space plus radius times the cosine and sine of
            // the angle, then transformed to viewport pixels. For example, angle 0 and radius 0.25
            // give (0.75, 0.5). Category offsets are added before this conversion.
            if (isAngular)
            {
                currentCalloutX = xAxis.GetScaledValue(
                    ConvertToDouble(value.Callout.CachedXValue), screenParams) + categoryShiftX;
                currentCalloutY = yAxis.GetScaledValue(
                    ConvertToDouble(value.Callout.CachedYValue), yScreenParams) + categoryShiftY;

                // render point
                var angle = currentCalloutX;
                var radius = currentCalloutY;

                var normalCenter = new Point(0.5, 0.5);

                var realAngle = angle;
                var realRadius = radius;

                currentCalloutX = ViewportUtils.TransformXToViewport
                                                (
                                                    normalCenter.X + realRadius * Math.Cos(realAngle),
                                                    screenParams.WindowRect,
                                                    screenParams.ViewportRect,
                                                    screenParams.EffectiveViewportRect
                                                    );
                currentCalloutY = ViewportUtils.TransformYToViewport
                                                (
                                                    normalCenter.Y + realRadius * Math.Sin(realAngle),
                                                    yScreenParams.WindowRect,
                                                    yScreenParams.ViewportRect,
                                                    yScreenParams.EffectiveViewportRect
                                                    );
            }
            else
            {
                currentCalloutX = xAxis.GetScaledValue(
                    ConvertToDouble(value.Callout.CachedXValue), screenParams) + categoryShiftX;
                currentCalloutY = yAxis.GetScaledValue(
                    ConvertToDouble(value.Callout.CachedYValue), yScreenParams) + categoryShiftY;
            }

            // The fixed half size of 3 px gives every target the same small box. Data links the
            // box back to its annotation.
            var rect = new QuadTreeBoundingBox
            {
                CenterX = currentCalloutX,
                CenterY = currentCalloutY,
                HalfWidth = 3.0,
                HalfHeight = 3.0,
                Data = value.Callout
            };

            return rect;
        }

        private double ConvertToDouble(object x)
        {
            // The as-cast unboxes a boxed DateTime and gives null for any other type.
            var hardNonDouble = x as DateTime?;
            if (hardNonDouble != null) return hardNonDouble.Value.Ticks;
            return Convert.ToDouble(x);
        }

        /// <summary>
        /// Starts as the full window (0, 0, 1, 1) and is updated by each PrepareCallouts.
        /// </summary>
        Rect _lastPrepareWindow = new Rect(0, 0, 1, 1);

        /// <summary>
        /// Filters user callouts to those with non-empty text whose target point lies inside the
        /// viewport, edges included. Each wrapper's collision label is created and sized on first
        /// use, even if the wrapper is then filtered out.
        /// </summary>
        private List<CalloutAnnotationWrapper> GetActiveUserCallouts()
        {
            var result = new List<CalloutAnnotationWrapper>();
            for (int i = 0; i < _userCallouts.Count; i++)
            {
                // Empty text is skipped before any label is created, so empty items never reach
                // the collision manager.
                if (string.IsNullOrEmpty(_userCallouts[i].Callout.CachedText))
                {
                    continue;
                }

                if (_userCallouts[i].Label == null)
                {
                    LabelCollisionInfo label = new LabelCollisionInfo();
                    _userCallouts[i].Label = label;
                    var wrap = _userCallouts[i];
                    UpdateLabelCollisionInfoSize(label, wrap);
                }

                var box = GetTargetBox(_userCallouts[i]);

                if (box == null) { continue; }

                if (box.CenterX < Viewport.Left)
                {
                    continue;
                }

                if (box.CenterX > Viewport.Right)
                {
                    continue;
                }

                if (box.CenterY < Viewport.Top)
                {
                    continue;
                }

                if (box.CenterY > Viewport.Bottom)
                {
                    continue;
                }

                result.Add(_userCallouts[i]);
            }

            return result;
        }

        /// <summary>
        /// Update dimensions of the label on collision info based on how the text will be rendered.
        /// </summary>
        /// <param name="l">Label collision info to set dimensions on.</param>
        /// <param name="_wrapper">Callout wrapper of the label collision info.</param>
        private void UpdateLabelCollisionInfoSize(LabelCollisionInfo l, CalloutAnnotationWrapper _wrapper)
        {
            // Measures text plus padding and badge through the view and stores half sizes. For
            // example, a 90 x 30 measure gives half sizes of 45 x 15. A placed box, when one
            // exists, is resized in place, so collision checks see the new size without waiting
            // for a new placement.
            var badgeInfo = new CalloutBadgeInfo()
            {
                BadgeHeight = _wrapper.Callout.BadgeHeight,
                BadgeWidth = _wrapper.Callout.BadgeWidth,
                BadgeVisible = _wrapper.Callout.BadgeVisible,
                BadgeThickness = _wrapper.Callout.BadgeThickness,
                BadgeGap = _wrapper.Callout.BadgeGap,
                BadgeCorner = _wrapper.Callout.BadgeCorner,
                BadgeImage = _wrapper.Callout.BadgeImage
            };

            var target = CalloutView.GetSizeForContent
            (
                ResolveContent(_wrapper),
                _wrapper.Callout.BackgroundPadding,
                badgeInfo
            );

            if (l.ActualLabelBox != null)
            {
                l.ActualLabelBox.HalfHeight = target.Height / 2.0;
                l.ActualLabelBox.HalfWidth = target.Width / 2.0;
            }

            l.LabelHalfHeight = target.Height / 2.0;
            l.LabelHalfWidth = target.Width / 2.0;
        }

        /// <summary>
        /// Only the cached text is measured, not the content object.
        /// </summary>
        private object ResolveContent(CalloutAnnotationWrapper calloutAnnotationWrapper)
        {
            return calloutAnnotationWrapper.Callout.CachedText;
        }

        /// <summary>
        /// The base check runs first. A null TargetSeriesName accepts every series the base
        /// accepts; otherwise names must match exactly.
        /// </summary>
        protected override bool IsSeriesValid(Series series)
        {
            if (!base.IsSeriesValid(series))
                return false;

            if (TargetSeriesName != null)
            {
                if (series.IsFragment)
                {
                    var fragmentSeriesName = series.ResolveFragmentName();
                    if (!TargetSeriesName.Equals(fragmentSeriesName))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!TargetSeriesName.Equals(series.Name))
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Runs before the content refresh and is skipped unless content is dirty or an animation
        /// is running. When callouts are dirty it recalculates the axis buffer and rebuilds user
        /// callouts from data, then pushes the frame on screen (the transition frame during
        /// animation, the current frame otherwise) to the pooled views.
        /// </summary>
        protected internal override void OnBeforeContentRefresh()
        {
            base.OnBeforeContentRefresh();

            if (!ContentInfo.IsDirty && !AnimationActive()) { return; }

            if (_calloutsDirty)
            {
                // Cleared before the work, so DirtyCallouts calls made during it can mark the
                // callouts dirty again for the next refresh.
                _calloutsDirty = false;
                RecalculateAxisRangeBuffer();
                EnsureCallouts();
            }

            // update callouts visible properties
            if (AnimationActive())
            {
                UpdateAnnotations((CalloutLayerFrame)TransitionFrame, false);
            }
            else
            {
                UpdateAnnotations((CalloutLayerFrame)CurrentFrame, false);
            }
        }

        /// <summary>
        /// Asks the next prepare to refresh the text and content of existing auto callouts, not
        /// only new ones.
        /// </summary>
        public void InvalidateCalloutContent()
        {
            // don't re-queue up multiple times
            if (!_mustInvalidateContent)
            {
                _mustInvalidateContent = true;
                RenderSeries(true); // queue up another frame, but animate
            }
        }

        /// <summary>
        /// Turns one series' visible points of interest into callout wrappers. It reuses the placed
        /// wrapper when the key matches, updates value, colour, series, text and content, and
        /// appends those whose target lies inside the viewport to activeSeriesCallouts. The layer's
        /// formatter is lent to the series for this call and removed at the end.
        /// </summary>
        private void PrepareSeries(Series series, CalloutLayerFrame f, List<CalloutAnnotationWrapper> activeSeriesCallouts)
        {
            var needsContent = false;
            if (_mustInvalidateContent)
            {
                _mustInvalidateContent = false;
                needsContent = true;
            }

            series.CalloutBindingFormatter = BindingFormatter;

            // Series that hide auto callouts, or report no visible points, contribute nothing.
            if (!series.ShouldHideAutoCallouts && series.GetVisiblePointsOfInterest(
                                                              _points,
                                                              UseValueForAutoCalloutLabels,
                                                              UseInterpolatedValueForAutoCalloutLabels,
                                                              AutoCalloutLabelPrecision,
                                                              false))
            {
                var pts = _points;

                for (int i = 0; i < _points.Count; i++)
                {
                    var point = pts[i];

                    // Content prefers the underlying data item and falls back to the point's data
                    // context.
                    object item = (point.DataContext != null) ? point.DataContext.Item : null;
                    object dataContext = (item != null) ? item : point.DataContext;
                    Brush brush = point.ItemBrush;
                    Series s = series;

                    // The key pairs the data context with the series, so equal data in two series
                    // gives two distinct callouts.
                    var key = new CalloutKey(dataContext, s);

                    var wrapper = new CalloutAnnotationWrapper();
                    var callout = new CalloutAnnotation();
                    wrapper.Callout = callout;

                    callout.Key = key;
                    callout.BadgeImage = GetBadgeImageUri(point.Index);


                    // New wrappers are always updated. Existing ones only when content was
                    // invalidated, or below when the raw label changed.
                    bool needsUpdate = false;

                    if (_currentCalloutsMap.ContainsKey(wrapper))
                    {
                        // possible update of existing
                        wrapper = _currentCalloutsMap[wrapper].Value;
                        callout = wrapper.Callout;
                        needsUpdate = needsContent;
                    }
                    else
                    {
                        needsUpdate = true;
                    }

                    var currentX = callout.CachedXValue;
                    var currentY = callout.CachedYValue;

                    // NaN != NaN is true, so the inner check keeps two NaNs from counting as a
                    // change.
                    if (ConvertToDouble(currentX) != ConvertToDouble(point.XValue))
                    {
                        // values differ and are not both NaN, update the value
                        if (!double.IsNaN(ConvertToDouble(currentX)) || !double.IsNaN(ConvertToDouble(point.XValue)))
                            callout.XValue = point.XValue;
                    }

                    if (ConvertToDouble(currentY) != ConvertToDouble(point.YValue))
                    {
                        // values differ and are not both NaN, update the value
                        if (!double.IsNaN(ConvertToDouble(currentY)) || !double.IsNaN(ConvertToDouble(point.YValue)))
                            callout.YValue = point.YValue;
                    }
                    // Colour and series are refreshed on every frame, even when text is not.
                    callout.ItemColor = brush;
                    callout.Series = series;

                    var newLabel = false;
                    // The raw label is kept separately from the formatted text, so a changed raw
                    // label can be detected on every frame.
                    if (point.Label != callout.UnformattedText)
                    {
                        callout.UnformattedText = point.Label;
                        newLabel = true;
                    }

                    if (needsUpdate || newLabel)
                    {
                        // With a handler, the handler's label replaces the text only when it is
                        // non-null and differs from the cached text.
                        if (CalloutLabelUpdating != null)
                        {
                            var args = new CalloutLabelUpdatingEventArgs
                            {
                                XValue = callout.CachedXValue,
                                YValue = callout.CachedYValue,
                                Item = item,
                                Series = series,
                                SeriesName = series.Name,
                                Label = point.Label
                            };

                            CalloutLabelUpdating(this, args);

                            // set the text only if the provided label differs from the current text
                            if (args.Label != null &&
                                !Object.Equals(args.Label, wrapper.Callout.CachedText))
                            {
                                var value = args.Label;
                                if (BindingFormatter != null)
                                {
                                    wrapper.Callout.Text = BindingFormatter.Format(value);
                                }
                                else
                                {
                                    wrapper.Callout.Text = value == null ? "" : value.ToString();
                                }
                            }
                        }
                        else
                        {
                            // Without a handler the point's label is used as the series delivered
                            // it, and the layer's formatter is not applied here.
                            if (point.Label != null)
                                callout.Text = point.Label;
                        }
                    }

                    // A callout with no text is never made active.
                    if (callout.CachedText != null)
                    {
                        if (needsUpdate || newLabel)
                        {
                            // A content handler may supply other content. A null result, or the
                            // same instance, keeps the cached content.
                            if (CalloutContentUpdating != null)
                            {
                                var args = new CalloutContentUpdatingEventArgs
                                {
                                    XValue = callout.CachedXValue,
                                    YValue = callout.CachedYValue,
                                    Item = item,
                                    Content = dataContext
                                };

                                CalloutContentUpdating(this, args);

                                // may return the same
                                if (args.Content != null &&
                                    args.Content != wrapper.Callout.CachedContent)
                                {
                                    wrapper.Callout.Content = args.Content;
                                }
                            }
                            else
                            {
                                if (dataContext != null)
                                {
                                    if (dataContext != wrapper.Callout.CachedContent)
                                        wrapper.Callout.Content = dataContext;
                                }
                            }
                        }

                        // Restyling runs only for new or invalidated callouts. A raw label change
                        // alone keeps the previous style values.
                        if (needsUpdate)
                        {
                            UpdateCalloutVisuals(wrapper);
                        }

                        // The label is measured once when created. Later text changes do not
                        // re-measure it here.
                        if (wrapper.Label == null)
                        {
                            LabelCollisionInfo label = new LabelCollisionInfo();
                            wrapper.Label = label;

                            UpdateLabelCollisionInfoSize(label, wrapper);
                        }

                        // Same inclusive viewport test as GetActiveUserCallouts.
                        var box = GetTargetBox(wrapper);

                        if (box == null)
                        {
                            continue;
                        }

                        if (box.CenterX < Viewport.Left)
                        {
                            continue;
                        }

                        if (box.CenterX > Viewport.Right)
                        {
                            continue;
                        }

                        if (box.CenterY < Viewport.Top)
                        {
                            continue;
                        }

                        if (box.CenterY > Viewport.Bottom)
                        {
                            continue;
                        }

                        // Pixel target kept for the DedicatedLanes fit test in PrepareFrame.
                        wrapper.TempTargetX = box.CenterX;
                        wrapper.TempTargetY = box.CenterY;

                        if (point.TargetExclusion != null)
                        {
                            wrapper.Label.ExtraTargetGeometry = point.TargetExclusion;
                        }

                        activeSeriesCallouts.Add(wrapper);
                    }
                }
            }

            // Removes the formatter lent to the series, so other users of the series do not see
            // it.
            series.CalloutBindingFormatter = null;
        }

        /// <summary>
        /// Hits are decided by the collision manager's placed labels. Without a manager nothing is
        /// hit.
        /// </summary>
        public override bool TestHit(Point position, bool isFinger)
        {
            if (_collisionManager == null) return false;

            var result = _collisionManager.TestHit(position, isFinger);
            if (result != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies a prepared frame to the view's callout pool. For each entry with a valid target,
        /// it gets the pooled view for that wrapper, copies styling, padding and badge values,
        /// positions it and sets its target point. Pooled views not used by this frame are removed
        /// afterwards.
        /// </summary>
        protected void UpdateAnnotations(CalloutLayerFrame frame, bool forceAxisUpdate)
        {
            int annotationsUpdatedCount = 0;

            // callouts used by this frame; the rest are released from the pool
            var usedCallouts = new HashSet<CalloutAnnotationWrapper>();

            for (annotationsUpdatedCount = 0; annotationsUpdatedCount < frame.Contents.Count; annotationsUpdatedCount++)
            {
                var key = (CalloutAnnotationWrapper)frame.Callouts[annotationsUpdatedCount];

                // NaN targets mark hidden labels. Skipping them leaves them out of usedCallouts,
                // so their pooled views are removed below.
                if (double.IsNaN(frame.TargetXPositions[annotationsUpdatedCount]) ||
                    double.IsNaN(frame.TargetYPositions[annotationsUpdatedCount])) { continue; }

                var callout = CalloutView.CalloutPool[key];

                usedCallouts.Add(key);

                // The view is re-measured only when its content actually changes.
                if (callout.Content != frame.Contents[annotationsUpdatedCount])
                {
                    callout.Content = frame.Contents[annotationsUpdatedCount];
                    callout.GetSize();
                }

                callout.CalloutStrokeThickness = frame.CalloutStrokeThicknesses[annotationsUpdatedCount];
                callout.CalloutBackground = frame.CalloutBackgrounds[annotationsUpdatedCount];
                callout.CalloutTextColor = frame.CalloutTextColors[annotationsUpdatedCount];
                // A stroke thickness of zero or less draws the outline with a transparent brush.
                callout.CalloutOutline = (callout.CalloutStrokeThickness > 0)
                    ? frame.CalloutOutlines[annotationsUpdatedCount]
                    : View.GetTransparentBrush();
                callout.CalloutLeaderBrush = frame.CalloutLeaderBrushes[annotationsUpdatedCount];
                callout.CalloutPadding = new Thickness(
                    frame.CalloutPaddingsLeft[annotationsUpdatedCount],
                    frame.CalloutPaddingsTop[annotationsUpdatedCount],
                    frame.CalloutPaddingsRight[annotationsUpdatedCount],
                    frame.CalloutPaddingsBottom[annotationsUpdatedCount]
                    );
                callout.CalloutCornerRadius = frame.CalloutCornerRadius[annotationsUpdatedCount];

                // callout badge here:
                callout.BadgeBackground = frame.BadgeBackground[annotationsUpdatedCount];
                callout.BadgeThickness = frame.BadgeThickness[annotationsUpdatedCount];
                callout.BadgeOutline = frame.BadgeOutline[annotationsUpdatedCount];
                callout.BadgeHeight = frame.BadgeHeight[annotationsUpdatedCount];
                callout.BadgeWidth = frame.BadgeWidth[annotationsUpdatedCount];
                callout.BadgeVisible = frame.BadgeVisible[annotationsUpdatedCount];
                callout.BadgeGap = frame.BadgeGap[annotationsUpdatedCount];
                callout.BadgeCorner = frame.BadgeCorner[annotationsUpdatedCount];
                callout.BadgeImagePath = frame.BadgeImage[annotationsUpdatedCount] as string;

                // Mark it as used, so we leave it alone at the end.
                usedCallouts.Add(key);

                if (callout.Content != frame.Contents[annotationsUpdatedCount])
                {
                    callout.Content = frame.Contents[annotationsUpdatedCount];
                    callout.GetSize();
                }


                // The top-left is the smaller of the label corner and the label corner plus the
                // relative target. For example, label x 210 with relative target -10 places the
                // view at x 200, while a relative target of +40 leaves it at 210.
                CalloutView.SetCalloutPosition(
                                                callout,
                                                Math.Min(frame.LabelXPositions[annotationsUpdatedCount], frame.LabelXPositions[annotationsUpdatedCount] + frame.TargetXPositions[annotationsUpdatedCount]),
                                                Math.Min(frame.LabelYPositions[annotationsUpdatedCount], frame.LabelYPositions[annotationsUpdatedCount] + frame.TargetYPositions[annotationsUpdatedCount])
                                              );

                CalloutView.UpdateContext(callout, key, frame.Contexts[annotationsUpdatedCount]);

                // The target point is relative, or the label centre for inside placements, as set
                // in PrepareCallouts.
                callout.TargetPoint = new Point(frame.TargetXPositions[annotationsUpdatedCount], frame.TargetYPositions[annotationsUpdatedCount]);
            }

            // Sync up with items that had unused values. 
            var lastPoolList = new List<CalloutAnnotationWrapper>();
            // Unused keys are collected first, because the pool cannot be modified while
            // ActiveKeys is being enumerated.
            foreach (var item in CalloutView.CalloutPool.ActiveKeys)
            {
                if (!usedCallouts.Contains(item))
                {
                    lastPoolList.Add(item);
                }
            }

            // remove any unused items
            for (int i = 0; i < lastPoolList.Count; i++)
            {
                CalloutView.CalloutPool.Remove(lastPoolList[i]);
            }
        }

        /// <summary>
        /// Pushes the transition frame during animation and the current frame otherwise, the same
        /// choice as OnBeforeContentRefresh.
        /// </summary>
        protected override void RenderFrame
        (
            Frame frame,
            SeriesView view
        )
        {
            base.RenderFrame(frame, view);


            if (AnimationActive())
            {
                UpdateAnnotations((CalloutLayerFrame)TransitionFrame, true);
            }
            else
            {
                UpdateAnnotations((CalloutLayerFrame)CurrentFrame, false);
            }
        }

        /// <summary>
        /// Always prepares, so callouts are re-placed on every render.
        /// </summary>
        protected override bool RequiresPrepare()
        {
            return true;
        }

        private BindingFormatter BindingFormatter { get; set; }

        /// <summary>
        /// Routes each property change to its effect: immediate re-render for targeting and channel
        /// changes, formatter rebuild, viewer event rewiring, column re-registration against
        /// FastItemsSource, axis buffer refresh, or DirtyCallouts for style and data-shape changes.
        /// </summary>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue,
                                                        object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch (propertyName)
            {
                case TargetSeriesNamePropertyName:
                case TargetSeriesPropertyName:
                case CollisionChannelPropertyName:
                case HighlightedValueLabelModePropertyName:
                    RenderSeries(true);
                    break;

                // Both properties rebuild the formatter from the current pair, so setting the
                // specifiers before the format is also picked up.
                case LabelFormatPropertyName:
                case LabelFormatSpecifiersPropertyName:
                    if (LabelFormat != null)
                    {
                        BindingFormatter = new BindingFormatter();
                        BindingFormatter.FormatString = LabelFormat;
                        BindingFormatter.FormatSpecifiers = LabelFormatSpecifiers;
                    }
                    else
                    {
                        BindingFormatter = null;
                    }
                    break;

                // Moves the SeriesAnimating subscription from the old viewer to the new one.
                // Removal from a viewer detaches the collision manager, which also clears placed
                // callouts.
                case SeriesViewerPropertyName:
                    if (oldValue != null)
                    {
                        ((SeriesViewer)oldValue).SeriesAnimating -= SeriesAnimating;
                    }
                    if (newValue != null)
                    {
                        ((SeriesViewer)newValue).SeriesAnimating += SeriesAnimating;
                    }
                    if (newValue == null)
                    {
                        DetachCollisionManager();
                    }
                    break;

                // Re-resolves the effective visibility mode, so Auto becomes Normal.
                case AutoCalloutVisibilityModePropertyName:
                    ActualAutoCalloutVisibilityMode = ResolveCalloutVisibilityMode();
                    DirtyCallouts();
                    break;

                // Moves the collection handler to the new collection before taking a new snapshot
                // of it.
                case AllowedPositionsPropertyName:
                    if (oldValue != null)
                    {
                        ((CalloutPlacementPositionsCollection)oldValue).CollectionChanged -= _allowedPositions_CollectionChanged;
                    }
                    if (newValue != null)
                    {
                        ((CalloutPlacementPositionsCollection)newValue).CollectionChanged += _allowedPositions_CollectionChanged;
                    }
                    CachedAllowedPositions = ToCachedAllowedPositions(AllowedPositions);
                    DirtyCallouts();
                    break;

                case IsAutoCalloutBehaviorEnabledPropertyName:
                case IsCalloutOffsettingEnabledPropertyName:
                case CalloutBackgroundPropertyName:
                case CalloutOutlinePropertyName:
                case CalloutLeaderBrushPropertyName:
                case UseInterpolatedValueForAutoCalloutLabelsPropertyName:
                case UseSeriesColorForOutlinePropertyName:
                case IsCustomCalloutStyleEnabledPropertyName:
                case IsCustomCalloutRenderStyleEnabledPropertyName:
                case CalloutPaddingPropertyName:
                case CalloutPositionPaddingPropertyName:
                case CalloutStrokeThicknessPropertyName:
                case CalloutTextColorPropertyName:
                case CalloutCollisionModePropertyName:
                case LabelColumnPropertyName:
                case CalloutBadgeOutlinePropertyName:
                case CalloutBadgeBackgroundPropertyName:
                case CalloutBadgeThicknessPropertyName:
                case CalloutBadgeWidthPropertyName:
                case CalloutBadgeHeightPropertyName:
                case CalloutBadgeMatchSeriesPropertyName:
                case CalloutBadgeVisiblePropertyName:
                case CalloutBadgeGapPropertyName:
                case CalloutBadgeCornerPropertyName:
                case CalloutBadgeImageColumnPropertyName:
                case ContentColumnPropertyName:
                case XColumnPropertyName:
                case YColumnPropertyName:
                case KeyColumnPropertyName:
                    DirtyCallouts();
                    break;

                // Buffer settings go through the guarded refresh, which acts only when the buffer
                // size actually changes.
                case CalloutExpandsAxisBufferEnabledPropertyName:
                case CalloutExpandsAxisBufferOnlyWhenVisiblePropertyName:
                case CalloutExpandsAxisBufferOnInitialVisibilityPropertyName:
                case CalloutExpandsAxisBufferMinHeightPropertyName:
                case CalloutExpandsAxisBufferMaxHeightPropertyName:
                case CalloutExpandsAxisBufferMinWidthPropertyName:
                case CalloutExpandsAxisBufferMaxWidthPropertyName:
                case CalloutSuspendedWhenShiftingToVisiblePropertyName:
                    RefreshAxisBufferAndCalloutPositions();
                    break;

                // Updates an existing manager directly, since the value is otherwise only read
                // when a manager is created.
                case ShouldTruncateOnBoundaryCollisionsPropertyName:
                    DirtyCallouts();
                    if (_collisionManager != null)
                    {
                        _collisionManager.AllowRadialEdgeCollisions = (bool)newValue;
                    }
                    break;

                // Re-registers the column on the current source. Without a source, the
                // FastItemsSource case registers it later.
                case LabelMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(LabelColumn);
                        LabelColumn = RegisterObjectColumn(LabelMemberPath);
                    }
                    break;

                case CalloutBadgeImageMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        ResolveBadgeImageColumn();
                    }
                    break;

                case ContentMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(ContentColumn);
                        ContentColumn = RegisterObjectColumn(ContentMemberPath);
                    }
                    break;

                // An empty path leaves X unbound, so item indexes serve as X values.
                case XMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(XColumn);
                        XColumn = string.IsNullOrEmpty(XMemberPath) ? null : RegisterObjectColumn(XMemberPath);
                    }
                    break;

                case YMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(YColumn);
                        YColumn = RegisterObjectColumn(YMemberPath);
                    }
                    break;

                case KeyMemberPathPropertyName:
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(KeyColumn);
                        KeyColumn = RegisterObjectColumn(KeyMemberPath);
                    }
                    break;

                // Deregisters every column from the old source, then registers all of them on the
                // new one and builds one user callout per item. The old-source block clears
                // _userCallouts, so changing to a null source leaves no user callouts.
                case FastItemsSourcePropertyName:
                    _dataSourceChanged = true;
                    if (oldValue is IFastItemsSource)
                    {
                        ((IFastItemsSource)oldValue).DeregisterColumn(LabelColumn);
                        ((IFastItemsSource)oldValue).DeregisterColumn(ContentColumn);
                        ((IFastItemsSource)oldValue).DeregisterColumn(XColumn);
                        ((IFastItemsSource)oldValue).DeregisterColumn(YColumn);
                        ((IFastItemsSource)oldValue).DeregisterColumn(KeyColumn);
                        ((IFastItemsSource)oldValue).DeregisterColumn(CalloutBadgeImageColumn);
                        // Columns are set to null after deregistering, so nothing reads the old
                        // source's columns.
                        CalloutBadgeImageColumn = null;
                        LabelColumn = null;
                        ContentColumn = null;
                        XColumn = null;
                        YColumn = null;
                        KeyColumn = null;
                        _userCallouts.Clear();
                    }
                    if (newValue is IFastItemsSource)
                    {
                        ResolveBadgeImageColumn();
                        LabelColumn = RegisterObjectColumn(LabelMemberPath);
                        ContentColumn = RegisterObjectColumn(ContentMemberPath);
                        if (!string.IsNullOrEmpty(XMemberPath))
                        {
                            XColumn = RegisterObjectColumn(XMemberPath);
                        }
                        YColumn = RegisterObjectColumn(YMemberPath);
                        KeyColumn = RegisterObjectColumn(KeyMemberPath);
                        _userCallouts.Clear();
                        // The map is built after the columns, so handlers in UpdateCallout can
                        // resolve series names.
                        var seriesMap = GetSeriesMap();
                        if (FastItemsSource.Count > 0)
                        {
                            for (int i = 0; i < FastItemsSource.Count; i++)
                            {
                                var callout = new CalloutAnnotation();
                                var wrap = new CalloutAnnotationWrapper();
                                wrap.Callout = callout;
                                wrap.Callout.Series = TargetSeries;
                                _userCallouts.Add(wrap);
                                UpdateCallout(i, seriesMap, false);
                            }
                        }
                    }
                    DirtyCallouts();
                    break;
            }
        }

        /// <summary>
        /// Auto resolves to Normal. Every other mode is used as given.
        /// </summary>
        private AutoCalloutVisibilityMode ResolveCalloutVisibilityMode()
        {
            if (AutoCalloutVisibilityMode == Charts.AutoCalloutVisibilityMode.Auto)
            {
                return Charts.AutoCalloutVisibilityMode.Normal;
            }
            else
            {
                return AutoCalloutVisibilityMode;
            }
        }

        /// <summary>
        /// Copies the collection into an array in collection order. A null or empty collection
        /// gives null.
        /// </summary>
        private LabelCollisionPlacementPositions[] ToCachedAllowedPositions(CalloutPlacementPositionsCollection allowedPositions)
        {
            if (allowedPositions == null || allowedPositions.Count == 0)
                return null;

            var list = new LabelCollisionPlacementPositions[allowedPositions.Count];
            for (int i = 0; i < allowedPositions.Count; i++)
            {
                list[i] = allowedPositions[i];
            }

            return list;
        }

        /// <summary>
        /// Re-renders without animation while a targeted, non-annotation series animates, but only
        /// when auto callouts are on.
        /// </summary>
        [Unowned]
        private void SeriesAnimating(Series s)
        {
            if (s.IsAnnotationLayer) return;
            if (s == TargetSeries || TargetSeries == null)
            {
                // only update series if I'm targeted...
                if (IsAutoCalloutBehaviorEnabled)
                {
                    RenderSeries(false);
                }
            }
        }

        /// <summary>
        /// Specifies that the callouts layer should process updated properties in Callout layer and Series, and
        /// refresh the callouts display and collisions accordingly.
        /// </summary>
        internal void DirtyCallouts()
        {
            // The axis buffer is recalculated here only on the first call after construction, or
            // while a buffer refresh has marked it dirty. The render request is issued only on the
            // change to dirty, so repeated calls within one frame queue one render.
            if (_calloutBufferExpansionDirty)
            {
                RecalculateAxisRangeBuffer();
                _calloutBufferExpansionDirty = false;
            }
            if (!_calloutsDirty)
            {
                _calloutsDirty = true;
                RenderSeries(false);
            }
        }


        #endregion

        /// <summary>
        /// Widens a numeric axis range by the callout buffer converted from pixels to axis units,
        /// by taking the difference between the unscaled values at the buffer size and at 0 px.
        /// Vertical axes use the height and horizontal axes the width. Because the absolute
        /// difference is used, the inversion flag does not change the amount. For example, a 34 px
        /// buffer where 1 px equals 0.5 units widens 10..50 to -7..67.
        /// </summary>
        protected internal override AxisRange ExpandRangeForMargin(AxisRange range, NumericAxisBase valueAxis, Rect forWindow)
        {
            Rect effectiveViewport = GetEffectiveViewport();
            Rect viewport = SeriesViewer.ViewportRect;

            // Usually the frozen size set up by RecalculateAxisRangeBuffer, so all axes in one
            // pass agree.
            System.Windows.Size size = GetCalloutsAxisBufferExpansion();
            double calloutExpansionAmount = 0;
            if (valueAxis.IsVertical)
            {
                ScalerParams p = new ScalerParams(forWindow, viewport, !valueAxis.IsInverted,
                                                  effectiveViewport);
  
                double origin = valueAxis.GetUnscaledValue(0, p);
                calloutExpansionAmount = Math.Abs(valueAxis.GetUnscaledValue(size.Height, p) - origin);
               

                return new AxisRange(range.Minimum - calloutExpansionAmount, range.Maximum + calloutExpansionAmount);
            }
            else
            {
                ScalerParams p = new ScalerParams(forWindow, viewport, valueAxis.IsInverted,
                                                  effectiveViewport);
                double origin = valueAxis.GetUnscaledValue(0, p);
                calloutExpansionAmount = Math.Abs(valueAxis.GetUnscaledValue(size.Width, p) - origin);


                return new AxisRange(range.Minimum - calloutExpansionAmount,
                                     range.Maximum + calloutExpansionAmount);
            }
        }


        /// <summary>
        /// Recalculates the range buffers of all axes so that the callouts fit within the plot area.
        /// </summary>
        public void RecalculateAxisRangeBuffer()
        {
            // Skips work when the buffer size is unchanged, except during
            // RefreshAxisBufferAndCalloutPositions, which has already compared sizes. While the
            // axes update, the size cache is frozen, so each axis's ExpandRangeForMargin call
            // reuses the same size.
            if (Chart == null) { return; }

            if (Chart.FullSeries == null) { return; }

            var axesList = Chart.FullAxes;
            if (axesList == null) { return; }

            if (CalloutSuspendedWhenShiftingToVisible)
                return;                            // Temporarily suspend Callouts to prevent a secondary infinite loop.

            if (!_calloutBufferUpdating)
            {
                var oldSize = _calloutBufferExpansionSize;
                // This call also refreshes the cached size, so it is the one measurement the
                // frozen axis loop below reuses.
                var newSize = GetCalloutsAxisBufferExpansion();
                if (oldSize.Width == newSize.Width && oldSize.Height == newSize.Height)
                    return;
            }

            _calculateNewBufferExpansionSize = false;

            foreach (var axis in axesList)
            {
                // Clearing the buffers before updating makes each axis ask ExpandRangeForMargin
                // again for its range.
                axis.ClearRangeBuffers();
                axis.UpdateRange(true);
            }

            // Unfreezes the cache, so the next request measures again.
            _calculateNewBufferExpansionSize = true;
        }

        /// <summary>
        /// Recalculates axis buffers and forces a fresh collision run when the buffer size has
        /// changed. It is guarded against re-entry and skipped without a viewer or while suspension
        /// is on.
        /// </summary>
        public void RefreshAxisBufferAndCalloutPositions()
        {
            // If the series viewer is null, we don't want to try to update the buffer...
            if (this.SeriesViewer == null)
                return;

            if (_calloutBufferUpdating)
                return;
            
            if (CalloutSuspendedWhenShiftingToVisible)
                return;                                     // Temporarily suspend Callouts to prevent a secondary infinite loop.

            // GetCalloutsAxisBufferExpansion updates the cached size, so the nested
            // RecalculateAxisRangeBuffer would see no change. The updating flag set below lets it
            // proceed anyway.
            var oldSize = _calloutBufferExpansionSize;
            var newSize = GetCalloutsAxisBufferExpansion();
            if (oldSize.Width == newSize.Width && oldSize.Height == newSize.Height)
                return;

            _calloutBufferUpdating = true;

            // New axis ranges move every target, so a full run is forced even if nothing collides
            // yet.
            _forceCollision = true;
            _needsCollision = true;
            _calloutBufferExpansionDirty = true;
            RecalculateAxisRangeBuffer();
            _calloutBufferExpansionDirty = false;
            // Requests one render unless the callouts are already dirty and a render is pending.
            if (!_calloutsDirty)
            {
                _calloutsDirty = true;
                RenderSeries(false);
            }

            _calloutBufferUpdating = false;
        }

        #region Callout Entries

        /// <summary>
        /// Empties the view pool and the placed set together, so no pooled view outlives its placed
        /// callout.
        /// </summary>
        private void ClearCallouts()
        {
            CalloutView.CalloutPool.Clear();
            _currentCallouts.Clear();
            _currentCalloutsMap.Clear();
        }

        /// <summary>
        /// Brings user callouts in line with the Y column. Without Y or label columns it only
        /// restyles the placed callouts. Otherwise it appends missing wrappers up to YColumn.Count
        /// and refreshes each index from data. Wrappers beyond YColumn.Count are left in place.
        /// </summary>
        private void EnsureCallouts()
        {
            if (YColumn == null || LabelColumn == null)
            {
                for (var node = _currentCallouts.First; node != null; node = node.Next)
                {
                    UpdateCalloutVisuals(node.Value);
                }

                return;
            }

            var seriesMap = GetSeriesMap();

            for (int i = 0; i < YColumn.Count; i++)
            {
                CalloutAnnotationWrapper callout;

                if (_userCallouts.Count <= i)
                {
                    CalloutAnnotation calloutItem = new CalloutAnnotation();
                    callout = new CalloutAnnotationWrapper();
                    callout.Callout = calloutItem;
                    callout.Callout.Series = TargetSeries;
                    callout.Callout.BadgeImage = GetBadgeImageUri(i);
                    _userCallouts.Add(callout);
                }
                else
                {
                    callout = _userCallouts[i];
                }

                UpdateCallout(i, seriesMap, false);
            }
        }

        /// <summary>
        /// Requests a forced collision run on the next prepare, even when no labels currently
        /// overlap.
        /// </summary>
        public void RefreshLabelPositions()
        {
            _forceCollision = true;
            _needsCollision = true;

            DirtyCallouts();
        }

        /// <summary>
        /// Returns the pixel top-left of the first active pooled callout whose box, converted to
        /// world coordinates, strictly contains the world point. The box's top-left is pushed out
        /// by the stroke thickness. When no callout matches, the base lookup is used.
        /// </summary>
        public override Point GetSeriesValuePosition(Point world, bool useInterpolation, bool skipUnknowns)
        {
            foreach (var callout in CalloutView.CalloutPool.ActiveKeys)
            {
                var labelHalfWidth = callout.Label.LabelHalfWidth;
                var labelHalfHeight = callout.Label.LabelHalfHeight;


                var actualUpperLeftX = callout.Label.ActualCenterX - labelHalfWidth - callout.Callout.StrokeThickness;
                var actualUpperLeftY = callout.Label.ActualCenterY - labelHalfHeight - callout.Callout.StrokeThickness;


                var labelTopLeftPosition = new Point
                              (
                                  actualUpperLeftX,
                                  actualUpperLeftY
                              );

                var worldTopLeftPosition = ToWorldPosition(labelTopLeftPosition);

                var actualBottomRightX = callout.Label.ActualCenterX + labelHalfWidth;
                var actualBottomRightY = callout.Label.ActualCenterY + labelHalfHeight;

                var labelBottomRightPosition = new Point
                                        (
                                            actualBottomRightX,
                                            actualBottomRightY
                                        );

                var worldBottomRightPosition = ToWorldPosition(labelBottomRightPosition);

                if (world.X > worldTopLeftPosition.X &&
                    world.Y > worldTopLeftPosition.Y &&
                    world.X < worldBottomRightPosition.X &&
                    world.Y < worldBottomRightPosition.Y)
                {
                    return labelTopLeftPosition;
                }
            }

            return base.GetSeriesValuePosition(world, useInterpolation, skipUnknowns);
        }

        /// <summary>
        /// Returns the wrapper and its pooled view for the first active callout whose area contains
        /// the world point, otherwise the base result. The far edge is the label's world top-left
        /// plus the world position of the viewport's top-left shifted by the label size.
        /// </summary>
        public override object GetItem(Point world)
        {
            foreach (var callout in CalloutView.CalloutPool.ActiveKeys)
            {
                var labelHalfWidth = callout.Label.LabelHalfWidth;
                var labelHalfHeight = callout.Label.LabelHalfHeight;
                var actualUpperLeftX = callout.Label.ActualCenterX - labelHalfWidth;
                var actualUpperLeftY = callout.Label.ActualCenterY - labelHalfHeight;


                var labelTopLeftPosition = new Point
                              (
                                  actualUpperLeftX,
                                  actualUpperLeftY
                              );



                var worldTopLeftPosition = ToWorldPosition(labelTopLeftPosition);

                var realUpperLeftX = Viewport.Left + labelHalfWidth * 2;
                var realUpperLeftY = Viewport.Top + labelHalfHeight * 2;
                var realScreenPosition = new Point(realUpperLeftX, realUpperLeftY);

                var worldBottomRightPosition = ToWorldPosition(realScreenPosition);


                if (world.X > worldTopLeftPosition.X &&
                    world.Y > worldTopLeftPosition.Y &&
                    world.X < worldTopLeftPosition.X + worldBottomRightPosition.X &&
                    world.Y < worldTopLeftPosition.Y + worldBottomRightPosition.Y)
                {
                    return new Tuple<CalloutAnnotationWrapper, CalloutView>(callout, CalloutView.CalloutPool[callout]);
                }
            }

            return base.GetItem(world);
        }

        /// <summary>
        /// Always true, so the chart's default tooltip is turned off for this layer.
        /// </summary>
        internal override bool IsDefaultTooltipBehaviorDisabledForSeries
        {
            get
            {
                return true;
            }
        }

        #endregion

        #endregion
    }
}
