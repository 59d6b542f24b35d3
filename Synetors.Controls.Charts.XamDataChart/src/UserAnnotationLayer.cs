/*
 * Turns a collection of user annotations into helper chart layers and axis labels, and lets the
 * user create or delete annotations by clicking or dragging on the chart. Each annotation in
 * Annotations gets a UserAnnotationItems entry, kept at the same index in _userAnnotationItems,
 * holding the data contexts for slice, strip, axis-label or point display. EnsureItemsDisplayed
 * adds those contexts to collections shared per axis, creates one slice layer and one strip layer
 * per axis and a single callout layer for points, and registers them with the viewer's automatic
 * series manager. EnsureItemsRemoved undoes this, removing a layer when its last item goes.
 * Interactive creation runs as a flow: the annotation is added at once with a placeholder label,
 * an information request is raised, and FinishAnnotationFlow or CancelAnnotationFlow later
 * completes or removes it.
 */
using System;
using System.Windows;
using System.Collections.Specialized;
using Synetors.Controls.Description;
using System.Windows.Media;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Synetors.Controls.Charts.Util;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a layer that displays annotations created by the user on axes, data points, slices and strips.
    /// </summary> 
    public partial class UserAnnotationLayer : Series
    {
        static int ID = 0;
        /// <summary>
        /// Static count of constructed layers, shared by every instance in the process; each
        /// constructor increments it before building UserLayerID.
        /// </summary>
        static int UserLayerCounter = 0;
        /// <summary>
        /// Static suffix for generated layer names, incremented once per slice, strip or callout
        /// layer created by any user layer, so two user layers never produce the same name, e.g.
        /// "UserLayer1_SliceAnnotation0" then "UserLayer2_StripAnnotation1".
        /// </summary>
        static int AnnoLayerCounter = 0;
        /// <summary>
        /// Identity stamped as CreatedBy on every helper layer; GetDataLayersWith passes it to the
        /// series manager to find this layer's helpers again.
        /// </summary>
        internal String UserLayerID = "UserLayer";
        /// <summary>
        /// Fetched from the viewer in AttachToSeriesViewer; layer creation, removal and property
        /// propagation all go through it, so it must be set before any item is displayed.
        /// </summary>
        AutomaticSeriesManager _seriesManager;

        /// <summary>
        /// The constructor subscribes to its change events, so every Add, Remove, Replace or Reset
        /// here is mirrored into _userAnnotationItems and the helper layers.
        /// </summary>
        private UserAnnotationCollection _annotations = new UserAnnotationCollection();

        // <summary>
        // Gets UserAnnotations that should be added to the chart.
        // </summary>
        [DontObfuscate]
        [JsonAPITreatAsCollection]
        [WidgetDependencyProperty(false)]
        public UserAnnotationCollection Annotations
        {
            // Read-only reference: callers change annotations by mutating this collection, not by
            // assigning a new one.
            get
            {
                return this._annotations;
            }
        }

        /// <summary>
        /// Gets whether the layer is an annotation layer.
        /// </summary>
        public override bool IsAnnotationLayer
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets whether the layer is a user annotation layer.
        /// </summary>
        public override bool IsUserAnnotationLayer
        {
            // Both flags return true, so callers that check either one treat this series as the
            // user annotation layer.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets whether the layer can be shown in a legend.
        /// </summary>
        public override bool IsUsableInLegend
        {
            // Returns false so the layer never gets a legend entry of its own.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the annotations of the layer with those described by the given JSON string.
        /// </summary>
        public void LoadAnnotationsFromJson(string jsonString)
        {
            // The expected shape is an object with an "annotations" array of annotation objects,
            // the same shape SaveAnnotationsToJson writes.
            JsonDictionaryItem root = new JsonDictionaryParser().Parse(jsonString);
            JsonDictionaryObject rootObject = root as JsonDictionaryObject;
            // Existing annotations are cleared only when a usable "annotations" array is found, so
            // malformed or unrelated JSON leaves the layer unchanged.
            if (rootObject != null && rootObject.ContainsKey("annotations"))
            {
                JsonDictionaryArray annotationsArray = rootObject["annotations"] as JsonDictionaryArray;
                if (annotationsArray != null && annotationsArray.Items != null)
                {
                    // Clearing and each later Add go through Annotations_CollectionChanged, which
                    // tears down and rebuilds the helper layers and axis labels.
                    this.Annotations.Clear();
                    for (int i = 0; i < annotationsArray.Items.Length; i++)
                    {
                        JsonDictionaryObject item = annotationsArray.Items[i] as JsonDictionaryObject;
                        // Array entries that are not JSON objects are skipped rather than failing
                        // the whole load.
                        if (item != null)
                        {
                            UserBaseAnnotation anno = UserBaseAnnotation.FromJsonHelper(item);
                            this.Annotations.Add(anno);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the annotations of the layer as a JSON string.
        /// </summary>
        public string SaveAnnotationsToJson()
        {
            // An empty collection still produces an "annotations" key with an empty array, which
            // LoadAnnotationsFromJson accepts and turns into an empty layer.
            JsonDictionaryObject root = new JsonDictionaryObject();
            JsonDictionaryArray annotationsArray = new JsonDictionaryArray();
            root["annotations"] = annotationsArray;
            // The array is sized from Annotations.Count, and each slot is filled from the
            // annotation at the same index, so saved order matches collection order.
            annotationsArray.Items = new JsonDictionaryItem[this.Annotations.Count];
            for (int i = 0; i < annotationsArray.Items.Length; i++)
            {
                JsonDictionaryObject item = this.Annotations[i].ToJsonHelper();
                annotationsArray.Items[i] = item;
            }
            return ((JsonDictionaryItem)root).ToJson();
        }

        /// <summary>
        /// One callout layer serves every point annotation; it is created when the first point item
        /// is displayed and removed when the last one goes.
        /// </summary>
        private CalloutLayer _calloutLayer;

        List<Axis> _axesWithAnnotations = new List<Axis>();

        /// <summary>
        /// Keys are axes on which this layer switched on a companion axis itself; values are always
        /// null because an entry is only added when no companion was found.
        /// EnsureCompanionAxisHidden disables only axes listed here, so companions that existed
        /// beforehand are never turned off.
        /// </summary>
        Dictionary<Axis, Axis> _specificAxesWithCompanionAxis = new Dictionary<Axis, Axis>();
        /// <summary>
        /// Opaque white; the background below is opaque black. ResolveBrush returns these when an
        /// annotation leaves its own brush null.
        /// </summary>
        internal Brush DefaultAxisAnnoForeground = Synetors.BrushUtil.FromArgb(255, 255, 255, 255);
        internal Brush DefaultAxisAnnoBackground = Synetors.BrushUtil.FromArgb(255, 0, 0, 0);

        /// <summary>
        /// Creation flows waiting for user input, keyed by flow ID; TrackFlow adds them, and
        /// CancelAnnotationFlow or FinishAnnotationFlow remove them.
        /// </summary>
        Dictionary<string, UserAnnotationFlow> _flows = new Dictionary<string, UserAnnotationFlow>();

        /// <summary>
        /// Parallel to Annotations: entry i holds the display items for Annotations[i].
        /// Annotations_CollectionChanged uses the event's starting indices to keep both lists
        /// aligned.
        /// </summary>
        List<UserAnnotationItems> _userAnnotationItems = new List<UserAnnotationItems>();
        /// <summary>
        /// Lookup by annotation Identifier; an annotation added with an Identifier already present
        /// replaces the earlier entry.
        /// </summary>
        Dictionary<string, UserBaseAnnotation> _annotationsByID = new Dictionary<string, UserBaseAnnotation>();

        HashSet<Axis> _targetAxes = new HashSet<Axis>();
        /// <summary>
        /// Records each axis that has received an axis-label item in EnsureItemsDisplayed.
        /// </summary>
        HashSet<Axis> _modifiedAxes = new HashSet<Axis>();

        /// <summary>
        /// At most one slice layer and one strip layer per target axis; every annotation on that
        /// axis shares it.
        /// </summary>
        Dictionary<Axis, DataAnnotationSliceLayer> _sliceLayers = new Dictionary<Axis, DataAnnotationSliceLayer>();
        Dictionary<Axis, DataAnnotationStripLayer> _stripLayers = new Dictionary<Axis, DataAnnotationStripLayer>();

        /// <summary>
        /// Each axis has a set and an observable collection holding the same slice contexts. The
        /// set makes duplicate checks cheap, and the collection is the slice layer's ItemsSource,
        /// so the two are always changed together.
        /// </summary>
        Dictionary<Axis, HashSet<UserAnnotationDataContext>> _sliceDataItemsSets = new Dictionary<Axis, HashSet<UserAnnotationDataContext>>();
        Dictionary<Axis, ObservableCollection<UserAnnotationDataContext>> _sliceDataItemsCollections = new Dictionary<Axis, ObservableCollection<UserAnnotationDataContext>>();

        /// <summary>
        /// Same set-and-collection pair for strip contexts; the collection is the ItemsSource of
        /// that axis's strip layer.
        /// </summary>
        Dictionary<Axis, HashSet<UserAnnotationDataContext>> _stripDataItemsSets = new Dictionary<Axis, HashSet<UserAnnotationDataContext>>();
        Dictionary<Axis, ObservableCollection<UserAnnotationDataContext>> _stripDataItemsCollections = new Dictionary<Axis, ObservableCollection<UserAnnotationDataContext>>();

        /// <summary>
        /// Set for duplicate checks paired with the collection used as the callout layer's
        /// ItemsSource; both hold the same point contexts.
        /// </summary>
        HashSet<UserAnnotationDataContext> _pointDataItemsSet = new HashSet<UserAnnotationDataContext>();
        ObservableCollection<UserAnnotationDataContext> _pointDataItems = new ObservableCollection<UserAnnotationDataContext>();

        /// <summary>
        /// Axis-label contexts per axis; when a set becomes empty the companion axis this layer
        /// enabled for that axis is hidden again.
        /// </summary>
        Dictionary<Axis, HashSet<UserAnnotationDataContext>> _axisDataItemsSets = new Dictionary<Axis, HashSet<UserAnnotationDataContext>>();

        /// <summary>
        /// Creates a new user annotation layer.
        /// </summary> 
        public UserAnnotationLayer()
        {
            // The counter is incremented first, so the first layer is "UserLayer1", the third
            // "UserLayer3".
            UserLayerCounter++;
            this.UserLayerID = "UserLayer" + UserLayerCounter;
            // Subscribing in the constructor means annotations added before the layer joins a
            // chart are still tracked, and AttachToSeriesViewer displays them later.
            _annotations.CollectionChanged += this.Annotations_CollectionChanged;
            _annotations.CollectionResetting += this.Annotations_CollectionResetting;
        }

        /// <summary>
        /// Switches on a blank companion axis for an axis that gets annotation labels, so those
        /// labels have an axis to draw on. Charts with no viewer, no axes or fewer than two axes
        /// are left alone, and an axis already recorded is not touched again.
        /// </summary>
        private void EnsureCompanionAxis(Axis axis)
        {
            if (this.Chart == null)
                return;
            if (this.Chart.FullAxes == null)
                return;
            if (this.Chart.FullAxes.Count < 2)
                return;
            if (_specificAxesWithCompanionAxis.ContainsKey(axis))
                return;
            Axis companionAxis = this.GetCompanionAxisFor(axis);
            // Only when no companion exists does this layer enable one and take note of it; an
            // existing companion is used as is and is not recorded.
            if (companionAxis == null)
            {
                axis.CompanionAxisEnabled = true;
                // Alpha 0 makes the companion's own labels and ticks transparent, and a tick
                // length of 0 removes the ticks, so the companion shows only the annotation labels
                // placed on it.
                axis.CompanionAxisLabelColor = Synetors.BrushUtil.FromArgb(0, 255, 255, 255);
                axis.CompanionAxisTickStroke = Synetors.BrushUtil.FromArgb(0, 255, 255, 255);
                axis.CompanionAxisTickLength = 0;
                _specificAxesWithCompanionAxis.Add(axis, companionAxis);
            }
        }

        /// <summary>
        /// Reverses EnsureCompanionAxis, but only for axes this layer recorded, so a companion
        /// configured elsewhere stays enabled.
        /// </summary>
        private void EnsureCompanionAxisHidden(Axis axis)
        {
            if (this.Chart == null)
                return;
            if (this.Chart.FullAxes == null)
                return;
            if (this.Chart.FullAxes.Count < 2)
                return;
            if (_specificAxesWithCompanionAxis.ContainsKey(axis))
            {
                _specificAxesWithCompanionAxis.Remove(axis);
                Axis companionAxis = this.GetCompanionAxisFor(axis);
                axis.CompanionAxisEnabled = false;
            }
        }

        /// <summary>
        /// Linear scan of all axes, returning the first companion axis whose PrimaryAxis is the
        /// given axis, or null if none. It reads Chart.FullAxes directly, so the chart must exist.
        /// </summary>
        private Axis GetCompanionAxisFor(Axis axis)
        {
            for (int i = 0; i < this.Chart.FullAxes.Count; i++)
            {
                Axis possibleCompanion = this.Chart.FullAxes[i];
                if (possibleCompanion.IsCompanionAxis && possibleCompanion.PrimaryAxis == axis)
                    return possibleCompanion;
            }
            return null;
        }

        /// <summary>
        /// Null means the annotation did not set a brush, so the default is used; any other brush
        /// is returned as given.
        /// </summary>
        internal Brush ResolveBrush(Brush annoBrush, Brush defaultBrush)
        {
            if (annoBrush == null)
                return defaultBrush;
            return annoBrush;
        }

        /// <summary>
        /// Tells the callout layer which series a point callout belongs to. EnsureMatcher runs
        /// first so TargetSeries is resolved against the current viewer; items that are not point
        /// contexts leave args.Series as it was.
        /// </summary>
        [Weak]
        private void Layer_CalloutSeriesSelecting(object sender, CalloutSeriesSelectingEventArgs args)
        {
            UserAnnotationPointDataContext item = args.Item as UserAnnotationPointDataContext;
            if (item != null)
            {
                UserPointAnnotation upa = (UserPointAnnotation)item.UserAnnotation;
                if (upa != null)
                {

                    upa.EnsureMatcher(this.SeriesViewer);
                    args.Series = upa.TargetSeries;
                }
            }
        }

        [Weak]
        private void OnUserPointStyleUpdating(object sender, CalloutStyleUpdatingEventArgs args)
        {
            // Each setting overrides the callout default only when the annotation supplied one:
            // non-null brushes, non-NaN sizes, badge sizes of zero or more, and a badge size above
            // zero. BadgeVisible is the one value always copied.
            UserPointAnnotation item = (UserPointAnnotation)args.UserAnnotationDataContext.UserAnnotation;
            if (item != null)
            {
                if (item.LabelColor != null)
                    args.Foreground = item.LabelColor;
                if (item.LabelBackground != null )
                    args.Background = item.LabelBackground;
                // The border colour is also used for the leader line, so line and label border
                // match.
                if (item.LabelBorderColor != null)
                {
                    args.Outline = item.LabelBorderColor;
                    args.LeaderBrush = item.LabelBorderColor;
                }
                if (!double.IsNaN(item.LabelBorderThickness))
                    args.StrokeThickness = item.LabelBorderThickness;
                if (!double.IsNaN(item.LabelBorderRadius))
                    args.BackgroundCorner = item.LabelBorderRadius;
                // One padding value applies to all four sides; LabelPadding 4 gives 4 on the left,
                // right, top and bottom.
                if (!double.IsNaN(item.LabelPadding))
                {
                    args.BacgkroundPaddingLeft = item.LabelPadding;
                    args.BacgkroundPaddingBottom = item.LabelPadding;
                    args.BacgkroundPaddingTop = item.LabelPadding;
                    args.BacgkroundPaddingRight = item.LabelPadding;
                }

                if (!string.IsNullOrEmpty(item.BadgeImagePath))
                    args.BadgeImage = item.BadgeImagePath;
                if (item.BadgeBackground != null)
                    args.BadgeBackground = item.BadgeBackground;
                if (item.BadgeOutline != null)
                    args.BadgeOutline = item.BadgeOutline;
                if (item.BadgeThickness >= 0)
                    args.BadgeThickness = item.BadgeThickness;
                if (item.BadgeCornerRadius >= 0)
                    args.BadgeCorner = item.BadgeCornerRadius;
                if (item.BadgeMargin >= 0)
                    args.BadgeGap = item.BadgeMargin;
                // A single size sets both width and height, so badges are square; a size of 0
                // keeps the callout's own badge dimensions.
                if (item.BadgeSize > 0)
                {
                    args.BadgeWidth = item.BadgeSize;
                    args.BadgeHeight = item.BadgeSize;
                }
                args.BadgeVisible = item.BadgeVisible;
            }
        }


        /// <summary>
        /// Runs when the callout's actual size is known, which a pill shape needs: a corner radius
        /// of half the height fully rounds both ends. A label 20 high gets radius 10.
        /// </summary>
        [Weak]
        private void OnUserPointRenderStyleUpdating(object sender, CalloutRenderStyleUpdatingEventArgs args)
        {
            object dc = args.DataContext;
            UserAnnotationPointDataContext pdc = dc as UserAnnotationPointDataContext;
            if (pdc != null)
            {
                UserBaseAnnotation item = pdc.UserAnnotation;
                if (item != null && item.IsPillShaped)
                {
                    args.BackgroundCorner = args.Height * 0.5;
                }
            }
        }


        /// <summary>
        /// Shared by the slice and strip overlay handlers. Content, visibility, location and the
        /// three modes are always copied, even when unset; brushes and numbers are copied only when
        /// non-null or non-NaN, so unset ones keep the layer's values.
        /// </summary>
        private void OnUserAnnotationStyleOverlayText(OverlayTextUpdatingEventArgs args, UserShapeAnnotation anno)
        {
            if (anno != null)
            {
                args.TextContent = anno.OverlayText;
                args.TextVisible = anno.OverlayTextVisible;
                args.TextLocation = anno.OverlayTextLocation;
                args.BorderMode = anno.OverlayTextBorderMode;
                args.BackgroundMode = anno.OverlayTextBackgroundMode;
                args.TextColorMode = anno.OverlayTextColorMode;
                if (anno.OverlayTextBackground != null)
                    args.Background = anno.OverlayTextBackground;
                if (anno.OverlayTextBorderColor != null)
                    args.BorderStroke = anno.OverlayTextBorderColor;
                if (anno.OverlayTextColor != null)
                    args.TextColor = anno.OverlayTextColor;
                if (!double.IsNaN(anno.OverlayTextBorderShift))
                    args.BorderShift = anno.OverlayTextBorderShift;
                if (!double.IsNaN(anno.OverlayTextBorderRadius))
                    args.BorderRadius = anno.OverlayTextBorderRadius;
                if (!double.IsNaN(anno.OverlayTextBackgroundShift))
                    args.BackgroundShift = anno.OverlayTextBackgroundShift;
                if (!double.IsNaN(anno.OverlayTextColorShift))
                    args.TextColorShift = anno.OverlayTextColorShift;
                if (!double.IsNaN(anno.OverlayTextAngle))
                    args.TextAngle = anno.OverlayTextAngle;
                if (!double.IsNaN(anno.OverlayTextBorderThickness))
                    args.BorderThickness = anno.OverlayTextBorderThickness;
            }
        }

        /// <summary>
        /// args.DataIndex indexes the sender's ItemsSource, which is the per-axis slice collection
        /// set in EnsureItemsDisplayed, so the index leads straight to the annotation. Indices at
        /// or beyond the collection's count are ignored.
        /// </summary>
        [Weak]
        private void OnUserSliceStyleOverlayText(object sender, OverlayTextUpdatingEventArgs args)
        {
            int index = args.DataIndex;
            Series s = sender as Series;
            if (s != null)
            {
                ObservableCollection<UserAnnotationDataContext> items = s.ItemsSource as ObservableCollection<UserAnnotationDataContext>;
                if (items != null)
                {
                    if (items.Count > index)
                    {
                        UserBaseAnnotation anno = items[index].UserAnnotation;
                        this.OnUserAnnotationStyleOverlayText(args, (UserShapeAnnotation)anno);
                    }
                }
            }
        }

        /// <summary>
        /// Same index lookup as the slice handler, against the per-axis strip collection.
        /// </summary>
        [Weak]
        private void OnUserStripStyleOverlayText(object sender, OverlayTextUpdatingEventArgs args)
        {
            int index = args.DataIndex;
            Series s = sender as Series;
            if (s != null)
            {
                ObservableCollection<UserAnnotationDataContext> items = s.ItemsSource as ObservableCollection<UserAnnotationDataContext>;
                if (items != null)
                {
                    if (items.Count > index)
                    {
                        UserBaseAnnotation anno = items[index].UserAnnotation;
                        this.OnUserAnnotationStyleOverlayText(args, (UserShapeAnnotation)anno);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the slice annotation's fill, outline and thickness to the drawn shape, leaving
        /// layer defaults where the annotation gives null brushes or a NaN thickness.
        /// </summary>
        [Weak]
        private void OnUserSliceStyleShape(object sender, DataAnnotationItem args)
        {
            int index = args.DataIndex;
            Series s = sender as Series;
            if (s != null)
            {
                ObservableCollection<UserAnnotationDataContext> items = s.ItemsSource as ObservableCollection<UserAnnotationDataContext>;
                if (items != null)
                {
                    if (items.Count > index)
                    {
                        UserSliceAnnotation anno = (UserSliceAnnotation)items[index].UserAnnotation;
                        if(anno != null)
                        {
                            if (anno.ShapeBackground != null)
                                args.ShapeBrush = anno.ShapeBackground;
                            if (anno.ShapeOutline != null)
                                args.ShapeOutline = anno.ShapeOutline;
                            if (!double.IsNaN(anno.ShapeThickness))
                                args.ShapeThickness = anno.ShapeThickness;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hidden in ValueDisplayMode means "no override": the layer keeps its AxisValue mode. Any
        /// other mode replaces the display mode, but only for an axis whose label is currently
        /// visible.
        /// </summary>
        [Weak]
        private void OnUserSliceStyleAnnotation(object sender, DataAnnotationInfo args)
        {
            int index = (int)args.DataIndex;
            Series s = sender as Series;
            if (s != null)
            {
                ObservableCollection<UserAnnotationDataContext> items = s.ItemsSource as ObservableCollection<UserAnnotationDataContext>;
                if (items != null)
                {
                    if (items.Count > index)
                    {
                        UserSliceAnnotation anno = (UserSliceAnnotation)items[index].UserAnnotation;
                        if(anno != null)
                        {
                            if (args.XAxisLabelVisible && anno.ValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                args.XAxisDisplayMode = anno.ValueDisplayMode;
                            if (args.YAxisLabelVisible && anno.ValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                args.YAxisDisplayMode = anno.ValueDisplayMode;
                            if (!double.IsNaN(anno.LabelBorderRadius))
                                args.BorderRadius = anno.LabelBorderRadius;
                            if (!double.IsNaN(anno.LabelBorderThickness))
                                args.BorderThickness = anno.LabelBorderThickness;
                            if (anno.LabelColor != null)
                                args.TextColor = anno.LabelColor;
                            if (anno.LabelBackground != null)
                                args.Background = anno.LabelBackground;
                            if (anno.LabelBorderColor != null)
                                args.BorderColor = anno.LabelBorderColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Settings are applied from general to specific, so later ones win. ValueDisplayMode sets
        /// every label; StartValueDisplayMode or EndValueDisplayMode then replaces it on the start
        /// or end label unless that mode is Hidden. With ValueDisplayMode set and
        /// StartValueDisplayMode Hidden, the start label uses ValueDisplayMode.
        /// </summary>
        [Weak]
        private void OnUserStripStyleAnnotation(object sender, DataAnnotationInfo args)
        {
            int index = (int)args.DataIndex;
            Series s = sender as Series;
            if (s != null)
            {
                ObservableCollection<UserAnnotationDataContext> items = s.ItemsSource as ObservableCollection<UserAnnotationDataContext>;
                if (items != null)
                {
                    if (items.Count > index)
                    {
                        UserStripAnnotation anno = (UserStripAnnotation)items[index].UserAnnotation;
                        if (anno != null)
                        {
                            if (args.XAxisLabelVisible)
                            {
                                if (anno.ValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                    args.XAxisDisplayMode = anno.ValueDisplayMode;
                                if (args.IsStartLabel)
                                {
                                    if (anno.ValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                        args.XAxisDisplayMode = anno.ValueDisplayMode;
                                    if (anno.StartValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                        args.XAxisDisplayMode = anno.StartValueDisplayMode;
                                }
                                if (args.IsEndLabel)
                                {
                                    if (anno.ValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                        args.XAxisDisplayMode = anno.ValueDisplayMode;
                                    if (anno.EndValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                        args.XAxisDisplayMode = anno.EndValueDisplayMode;
                                }
                            }
                            if (args.YAxisLabelVisible)
                            {
                                if (anno.ValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                    args.YAxisDisplayMode = anno.ValueDisplayMode;
                                if (args.IsStartLabel)
                                {
                                    if (anno.ValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                        args.YAxisDisplayMode = anno.ValueDisplayMode;
                                    if (anno.StartValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                        args.YAxisDisplayMode = anno.StartValueDisplayMode;
                                }
                                if (args.IsEndLabel)
                                {
                                    if (anno.ValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                        args.YAxisDisplayMode = anno.ValueDisplayMode;
                                    if (anno.EndValueDisplayMode != DataAnnotationDisplayMode.Hidden)
                                        args.YAxisDisplayMode = anno.EndValueDisplayMode;
                                }
                            }
                            // The general label colours apply to all strip labels first, so the
                            // start and end overrides below take precedence. With LabelBackground
                            // and StartLabelBackground both set, the start label uses
                            // StartLabelBackground and the end label uses LabelBackground unless
                            // EndLabelBackground is set.
                            if (!double.IsNaN(anno.LabelBorderRadius))
                                args.BorderRadius = anno.LabelBorderRadius;
                            if (!double.IsNaN(anno.LabelBorderThickness))
                                args.BorderThickness = anno.LabelBorderThickness;
                            if (anno.LabelColor != null)
                                args.TextColor = anno.LabelColor;
                            if (anno.LabelBackground != null)
                                args.Background = anno.LabelBackground;
                            if (anno.LabelBorderColor != null)
                                args.BorderColor = anno.LabelBorderColor;

                            if (args.IsStartLabel)
                            {
                                if (anno.StartLabelColor != null)
                                    args.TextColor = anno.StartLabelColor;
                                if (anno.StartLabelBackground != null)
                                    args.Background = anno.StartLabelBackground;
                                if (anno.StartLabelBorderColor != null)
                                    args.BorderColor = anno.StartLabelBorderColor;
                            }
                            if(args.IsEndLabel)
                            {
                                if (anno.EndLabelColor != null)
                                    args.TextColor = anno.EndLabelColor;
                                if (anno.EndLabelBackground != null)
                                    args.Background = anno.EndLabelBackground;
                                if (anno.EndLabelBorderColor != null)
                                    args.BorderColor = anno.EndLabelBorderColor;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the strip annotation's fill, outline and thickness to the band shape, leaving
        /// layer defaults for null brushes and a NaN thickness.
        /// </summary>
        [Weak]
        private void OnUserStripStyleShape(object sender, DataAnnotationItem args)
        {
            int index = args.DataIndex;
            Series s = sender as Series;
            if (s != null)
            {
                ObservableCollection<UserAnnotationDataContext> items = s.ItemsSource as ObservableCollection<UserAnnotationDataContext>;
                if (items != null)
                {
                    if (items.Count > index)
                    {
                        UserStripAnnotation anno = (UserStripAnnotation)items[index].UserAnnotation;
                        if (anno != null)
                        {
                            if (anno.ShapeBackground != null)
                                args.ShapeBrush = anno.ShapeBackground;
                            if (anno.ShapeOutline != null)
                                args.ShapeOutline = anno.ShapeOutline;
                            if (!double.IsNaN(anno.ShapeThickness))
                                args.ShapeThickness = anno.ShapeThickness;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///this method has been overridden to propogate appropriate property changes to annotation
        ///calloutlayer or series
        /// </summary>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            // The base update runs first; then a viewer change moves event handlers and helper
            // layers from the old viewer to the new one, detaching before attaching, while any
            // other property is copied onto the helper layers.
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            if (propertyName == SeriesViewerPropertyName)
            {
                if (oldValue != null)
                    DetachFromSeriesViewer((SeriesViewer)oldValue);
                if (newValue != null)
                    this.AttachToSeriesViewer((SeriesViewer)newValue);
            }
            else
            {
                this.PropagateToLayers(propertyName);
            }
        }

        /// <summary>
        /// Asks the series manager for the helper layers created under this layer's ID for one
        /// purpose; it relies on _seriesManager already being set.
        /// </summary>
        private List<Series> GetDataLayersWith(AutomaticSeriesPurpose purpose)
        {
            return _seriesManager.GetSeriesWith(UserLayerID, purpose);
        }

        private void AttachToSeriesViewer(SeriesViewer sv)
        {
            sv.SeriesClick += this.Sv_SeriesClick;
            sv.AxisLabelMouseClick += this.Sv_AxisLabelMouseClick;
            sv.ViewerManipulationEnding += this.Sv_ViewerManipulationEnding;
            // The manager has to be fetched before the loop below, because EnsureItemsDisplayed
            // adds its layer requests to this manager.
            _seriesManager = this.SeriesViewer.GetAutomaticSeriesManager(this.SeriesViewer);
            // Every tracked item is displayed when the viewer is attached. Later Add or Replace
            // notifications call EnsureItemsDisplayed for new items.
            for (int i = 0; i < _userAnnotationItems.Count; i++)
                this.EnsureItemsDisplayed(_userAnnotationItems[i]);
            // RequestCompletion raises this event, so attaching here routes every new flow's
            // information request to the viewer.
            UserAnnotationInformationRequested += this.SeriesViewer.OnUserAnnotationInformationRequested;
        }

        /// <summary>
        /// Turns a drag selection made in create mode into a strip annotation on the first
        /// horizontal axis that is not a companion. Only a category axis that is not date-time
        /// qualifies; otherwise the drag passes through unchanged. The normal drag selection is
        /// cancelled whenever the rectangle is not empty, even if no strip is made.
        /// </summary>
        [Weak]
        private void Sv_ViewerManipulationEnding(object sender, SeriesViewerManipulationEventArgs e)
        {
            if(e.IsDragSelect && this.SeriesViewer != null && this.SeriesViewer.IsInCreateAnnotationMode)
            { 
                var dragRect = e.DragSelectRectangle;

                if(!dragRect.IsEmpty)
                {
                    e.IsDragSelectCancelled = true;
                    Axis dimAxis = null;
                    for (int i = 0; i < this.Chart.FullAxes.Count; i++)
                    {
                        var ax = this.Chart.FullAxes[i];
                        if (!ax.IsCompanionAxis && !ax.IsVertical)
                        {
                            dimAxis = ax;
                            break;
                        }
                    }
                    if (dimAxis != null && dimAxis.IsCategory && !dimAxis.IsDateTime)
                    {
                        // The drag rectangle is in world coordinates; it is converted to viewport
                        // pixels, and the scaler parameters then turn its left and right edges
                        // into axis values.
                        var vp = this.Chart.FromWorld(dragRect);
                        ScalerParams sp = new ScalerParams(this.Chart.ActualWindowRect,
                                                           this.Chart.ViewportRect,
                                                           dimAxis.IsInverted);

                        sp.EffectiveViewportRect = this.GetEffectiveViewport();

                        double axStart = dimAxis.GetUnscaledValue(vp.Left, sp);
                        double axEnd = dimAxis.GetUnscaledValue(vp.Right, sp);
                        // On an inverted axis the left edge has the larger value, so the two are
                        // swapped to keep start at or below end.
                        if (dimAxis.IsInverted)
                        {
                            var t = axStart;
                            axStart = axEnd;
                            axEnd = t;
                        }
                        // Rounding outward snaps the strip to whole categories: a drag from 2.3 to
                        // 4.6 becomes a strip from 2 to 5.
                        axStart = Math.Floor(axStart);
                        axEnd = Math.Ceiling(axEnd);

                        // The flow order matters: TrackFlow stamps the annotation with the flow ID
                        // before AddPartial inserts it, so the ID lookup and display items use
                        // that ID; the request is then raised and the viewer waits on the same ID.
                        UserAnnotationFlow f = StartAnnotation();
                        UserBaseAnnotation anno = CreateAxisStripAnnotation(dimAxis, axStart, axEnd);
                        f.Annotation = anno;
                        TrackFlow(f);
                        AddPartial(f);
                        RequestCompletion(f);
                        this.SeriesViewer.WaitingForAnnotationCompletion((f.ID));
                    }
                }
            }
        }

        /// <summary>
        /// A click on an axis label creates a slice annotation at that value in create mode, or
        /// deletes the matching axis annotation in delete mode. The two modes are checked
        /// separately, so both branches run if both are on.
        /// </summary>
        [Weak]
        private void Sv_AxisLabelMouseClick(object sender, AxisMouseEventArgs e)
        {
            var worldPos = e.WorldPosition;
            var axis = e.Axis;
            var axisValue = e.AxisValue;

            if (this.SeriesViewer.IsInCreateAnnotationMode)
            {
                // Category values are snapped to a whole category; CategoryMode Mode0 and Mode1
                // round to the nearest one and other modes round down, so a click at 2.6 gives 3
                // or 2.
                if (axis.IsCategory && !axis.IsDateTime)
                    axisValue = (axis as CategoryAxisBase).CategoryMode == CategoryMode.Mode0 || (axis as CategoryAxisBase).CategoryMode == CategoryMode.Mode1
                        ? Math.Round(axisValue)
                        : Math.Floor(axisValue);

                UserAnnotationFlow f = StartAnnotation();

                var anno = CreateAxisItemAnnotation(axis, worldPos, axisValue);
                f.Annotation = anno;
                TrackFlow(f);
                AddPartial(f);
                RequestCompletion(f);
                this.SeriesViewer.WaitingForAnnotationCompletion((f.ID));
            }

            if (this.SeriesViewer.IsInDeleteAnnotationMode)
            {
                // The same snapping as for creation, so a click anywhere on a category label
                // reaches the value stored when the slice was made.
                if (axis.IsCategory && !axis.IsDateTime)
                    axisValue = (axis as CategoryAxisBase).CategoryMode == CategoryMode.Mode0 || (axis as CategoryAxisBase).CategoryMode == CategoryMode.Mode1
                        ? Math.Round(axisValue)
                        : Math.Floor(axisValue);
                // !!! FindAxisPosition takes dependency on rounded value from above
                var found = DeleteAnnotation(axis, worldPos, axisValue);
            }
        }

        /// <summary>
        /// Scans from the end so RemoveAt never shifts an entry still to be visited, and stops at
        /// the first match, so only the most recently added matching annotation is removed. A slice
        /// matches when its Value equals axisValue exactly; a strip matches when the value lies
        /// inside its inclusive start–end range.
        /// </summary>
        private UserBaseAnnotation DeleteAnnotation(Axis a, Point pos, double axisValue)
        {
            for (int i = Annotations.Count - 1; i >= 0; i--)
            {
                UserBaseAnnotation ann = this.Annotations[i];
                if (ann.DataTarget == UserAnnotationTarget.Axis)
                {
                    UserSliceAnnotation us = this.Annotations[i] as UserSliceAnnotation;
                    if (us != null)
                    {
                        if (us.Value == axisValue)
                        {
                            this.Annotations.RemoveAt(i);
                            this.SeriesViewer.FinishAnnotationAction();

                            return ann;
                        }
                    }
                }
                if (ann.DataTarget == UserAnnotationTarget.Strip)
                {
                    UserStripAnnotation us = this.Annotations[i] as UserStripAnnotation;
                    if (us != null)
                    {
                        if (us.StartValue <= axisValue && us.EndValue >= axisValue)
                        {
                            this.Annotations.RemoveAt(i);
                            this.SeriesViewer.FinishAnnotationAction();

                            return ann;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Label is a single space as a placeholder until FinishAnnotationFlow fills in the user's
        /// label.
        /// </summary>
        private UserBaseAnnotation CreateAxisItemAnnotation(Axis a, Point pos, double axisValue)
        {
            return new UserSliceAnnotation()
            {
                TargetAxisMatcher = a.ResolveValidMatcher(),
                Value = axisValue,
                Label = " "
            };
        }

        /// <summary>
        /// Start and end are expected in ascending order; Sv_ViewerManipulationEnding swaps them on
        /// inverted axes before calling this.
        /// </summary>
        private UserBaseAnnotation CreateAxisStripAnnotation(Axis a, double start, double end)
        {
            return new UserStripAnnotation()
            {
                TargetAxisMatcher = a.ResolveValidMatcher(),
                StartValue = start,
                EndValue = end,
                Label = " "
            };
        }

        /// <summary>
        /// Clicks outside the plot area are ignored. In create mode a point annotation is made at
        /// the clicked data position; in delete mode point annotations there are removed. Both
        /// modes cancel the normal series selection.
        /// </summary>
        [Weak]
        private void Sv_SeriesClick(object sender, DataChartMouseButtonEventArgs e)
        {
            if (!this.SeriesViewer.ViewportRect.Contains(e.ChartPosition))
                return;

            Series series = e.Series;
            object item = e.Item;
            Point position = e.WorldPosition; 
            if (this.SeriesViewer.IsInCreateAnnotationMode)
            {
                e.CancelSelection = true;
                UserAnnotationFlow f = StartAnnotation();
                f.Annotation = CreateSeriesItemAnnotation(series, item, position);
                // A click that does not resolve to a data position yields no annotation, and the
                // flow is dropped before being tracked or added.
                if (f.Annotation == null)
                    return;
                TrackFlow(f);
                AddPartial(f);
                RequestCompletion(f);
                this.SeriesViewer.WaitingForAnnotationCompletion((f.ID));
            }

            if (this.SeriesViewer.IsInDeleteAnnotationMode)
            {
                e.CancelSelection = true;
                DeleteSeriesItemAnnotation(series, item, position);
                // The delete action is finished whether or not anything was removed.
                this.SeriesViewer.FinishAnnotationAction();
            }
        }

        /// <summary>
        /// Registers the flow once by ID and gives its annotation the same ID as Identifier, which
        /// FinishAnnotationFlow and _annotationsByID rely on. It must run before AddPartial,
        /// because the collection handler keys the annotation by Identifier when it is added.
        /// </summary>
        private void TrackFlow(UserAnnotationFlow annotationFlow)
        {
            if (_flows.ContainsKey(annotationFlow.ID) == false)
                _flows.Add(annotationFlow.ID, annotationFlow);
            if (annotationFlow.Annotation != null)
                annotationFlow.Annotation.Identifier = annotationFlow.ID;
        }

        public event UserAnnotationInformationRequestedEventHandler UserAnnotationInformationRequested;

        /// <summary>
        /// With no subscriber nothing is raised, and the flow stays in _flows until it is cancelled
        /// or finished by ID.
        /// </summary>
        private void RequestCompletion(UserAnnotationFlow annotationFlow)
        {
            if (UserAnnotationInformationRequested != null)
                UserAnnotationInformationRequested(this, new UserAnnotationInformationEventArgs()
                    {
                        AnnotationInfo = GetAnnotationInfo(annotationFlow)
                    }
                );
        }

        private UserAnnotationInformation GetAnnotationInfo(UserAnnotationFlow annotationFlow)
        {
            return annotationFlow.Info;
        }

        /// <summary>
        /// Removes the partially added annotation, if it is still in the collection, and forgets
        /// the flow; an unknown ID does nothing.
        /// </summary>
        public void CancelAnnotationFlow(string annotationFlowID)
        {
            if (_flows.ContainsKey(annotationFlowID))
            {
                UserBaseAnnotation annoToRemove = _flows[annotationFlowID].Annotation;
                if (this.Annotations.Contains(annoToRemove))
                    this.Annotations.Remove(annoToRemove);
                _flows.Remove(annotationFlowID);
            }
        }

        /// <summary>
        /// Copies the returned information into the flow's own info object and applies it to the
        /// annotation, then forgets the flow. A null or unknown AnnotationId does nothing.
        /// </summary>
        public void FinishAnnotationFlow(UserAnnotationInformation info)
        {
            if (info.AnnotationId != null && _flows.ContainsKey(info.AnnotationId))
            {
                UserAnnotationFlow flow = _flows[info.AnnotationId];
                this.CopyFlowInfomation(flow, info);
                this.UpdateAnnotationFromFlow(flow);
                _flows.Remove(info.AnnotationId);
            }
        }

        /// <summary>
        /// MainColor drives the label background and border for every target type. Strips also get
        /// a fill that is MainColor at 0.3 opacity, plus start and end label colours; slices get
        /// MainColor as their shape outline. Axis annotations get only the common settings.
        /// </summary>
        private void UpdateAnnotationFromFlow(UserAnnotationFlow flow)
        {
            UserAnnotationInformation info = flow.Info;
            UserBaseAnnotation anno = flow.Annotation;
            if (info != null)
            {
                if (anno != null)
                {
                    anno.Label = info.Label;
                    anno.AnnotationData = info.AnnotationData;
                    anno.BadgeBackground = info.BadgeColor;
                    anno.LabelBackground = info.MainColor;
                    anno.LabelBorderColor = info.MainColor;
                    anno.BadgeImagePath = info.BadgeImageUri;
                    switch (anno.DataTarget)
                    {
                        case UserAnnotationTarget.Axis:
                            break;
                        case UserAnnotationTarget.Strip:
                            UserStripAnnotation usa = (UserStripAnnotation)anno;
                            usa.ShapeBackground = Synetors.BrushUtil.ModifyOpacity(info.MainColor, 0.3);
                            usa.StartLabelBackground = info.MainColor;
                            usa.EndLabelBackground = info.MainColor;
                            usa.StartLabelBorderColor = info.MainColor;
                            usa.EndLabelBorderColor = info.MainColor;
                            break;
                        case UserAnnotationTarget.Slice:
                            UserSliceAnnotation us = (UserSliceAnnotation)anno;
                            us.ShapeOutline = info.MainColor;
                            us.LabelBackground = info.MainColor;
                            us.LabelBorderColor = info.MainColor;
                            break;
                        case UserAnnotationTarget.Point:
                            UserPointAnnotation p = (UserPointAnnotation)anno;
                            p.LabelBackground = info.MainColor;
                            p.BadgeBackground = info.BadgeColor;
                            p.LabelBorderColor = info.MainColor;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies into the existing info object instead of replacing it, so the flow keeps the
        /// instance created in StartAnnotation.
        /// </summary>
        private void CopyFlowInfomation(UserAnnotationFlow flow, UserAnnotationInformation info)
        {
            flow.Info.CopyFrom(info);
        }

        private void AddPartial(UserAnnotationFlow annotationFlow)
        {
            this.Annotations.Add(annotationFlow.Annotation);
        }

        /// <summary>
        /// The clicked world position is snapped to the series' value position and converted to
        /// data coordinates, so the annotation stores data X and Y rather than pixels. A NaN in
        /// either coordinate returns null and no annotation is made.
        /// </summary>
        private UserPointAnnotation CreateSeriesItemAnnotation(Series s, object item, Point world)
        {
            UserPointAnnotation us = new UserPointAnnotation();
            us.TargetSeriesMatcher = s.ResolveValidMatcher();
            Point scaledPoint = s.GetSeriesValuePosition(world, false, false);
            Point unscaledPoint = s.GetUnscaledPosition(scaledPoint);
            if (double.IsNaN(unscaledPoint.X) || double.IsNaN(unscaledPoint.Y))
                return null;
            us.XValue = unscaledPoint.X;
            us.YValue = unscaledPoint.Y;
            us.Label = " ";
            return us;
        }

        /// <summary>
        /// A click on the callout layer itself removes the one annotation whose callout was hit,
        /// matched by reference. A click on any other series converts the position to data
        /// coordinates and removes every point annotation at exactly that X and Y, since that loop
        /// does not stop at the first match.
        /// </summary>
        private void DeleteSeriesItemAnnotation(Series s, object item, Point world)
        {
            if (s.IsAnnotationCalloutLayer)
            {
                Tuple<bool, Point> categoryPosition = this.GetCategoryPosition(s, world);
                Tuple<CalloutAnnotationWrapper, CalloutView> element = s.GetItem(categoryPosition.Item2) as Tuple<CalloutAnnotationWrapper, CalloutView>;
                // Any missing link from the hit element to its annotation means no callout was
                // hit, so nothing is removed.
                if (element == null || element.Item1 == null || element.Item1.Callout == null || element.Item1.Callout.UserAnnotationDataContext == null)
                    return;
                UserBaseAnnotation anno = element.Item1.Callout.UserAnnotationDataContext.UserAnnotation;

                for (int i = Annotations.Count - 1; i >= 0; i--)
                {
                    UserBaseAnnotation ann = this.Annotations[i];
                    if (ann.DataTarget == UserAnnotationTarget.Point)
                    {
                        UserPointAnnotation up = (UserPointAnnotation)ann;
                        if ((object)up == (object)anno)
                        {
                            this.Annotations.RemoveAt(i);
                            return;
                        }
                    }
                }
            }
            else
            {
                Point scaledPoint = s.GetSeriesValuePosition(world, false, false);
                Point unscaledPoint = s.GetUnscaledPosition(scaledPoint);
                if (double.IsNaN(unscaledPoint.X) || double.IsNaN(unscaledPoint.Y))
                    return;

                for (int i = Annotations.Count - 1; i >= 0; i--)
                {
                    UserBaseAnnotation ann = this.Annotations[i];
                    if (ann.DataTarget == UserAnnotationTarget.Point)
                    {
                        UserPointAnnotation up = (UserPointAnnotation)ann;
                        if (up.XValue == unscaledPoint.X && up.YValue == unscaledPoint.Y)
                        {
                            this.Annotations.RemoveAt(i);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// A new flow gets default information carrying its own ID, so the information returned
        /// later can be matched back to the flow.
        /// </summary>
        private UserAnnotationFlow StartAnnotation()
        {
            UserAnnotationFlow f = new UserAnnotationFlow();
            f.Info = CreateAnnotationInfo(f.ID);
            return f;
        }

        /// <summary>
        /// Default information uses a single-space label, an opaque white badge and an opaque black
        /// main colour. The suggested dialog position is the viewer's centre, e.g. (400, 300) for
        /// an 800 by 600 viewer, converted to root-visual coordinates.
        /// </summary>
        internal UserAnnotationInformation CreateAnnotationInfo(string id)
        {
            UserAnnotationInformation ui = new UserAnnotationInformation();
            ui.BadgeColor = Synetors.BrushUtil.FromArgb(255, 255, 255, 255);
            ui.Label = " ";
            ui.MainColor = Synetors.BrushUtil.FromArgb(255, 0, 0, 0);
            ui.AnnotationId = id;

            if (this.SeriesViewer != null)
            {
                ui.DialogSuggestedXLocation = this.SeriesViewer.ActualWidth / 2.0;
                ui.DialogSuggestedYLocation = this.SeriesViewer.ActualHeight / 2.0;
            }

            Point abs = RelativeToAbsolute(new Point(ui.DialogSuggestedXLocation, ui.DialogSuggestedYLocation));
            ui.DialogSuggestedXLocation = abs.X;
            ui.DialogSuggestedYLocation = abs.Y;
            return ui;
        }

        /// <summary>
        /// Transforms a point from this layer's coordinates into the root visual's coordinates.
        /// Without a root visual or viewer, or if the transform throws, the result is NaN for both
        /// coordinates.
        /// </summary>
        private Point RelativeToAbsolute(Point point)
        {
            UIElement uie = PlatformProxy.GetRootVisual(this);
            
            Point result = new Point(double.NaN, double.NaN);

            try
            {
                if (uie != null)
                    if (this.SeriesViewer != null)
                        result = this.TransformToVisual(uie).Transform(point);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Removes the click handlers and every annotation's helper layers and axis labels from the
        /// viewer being left, using the series manager fetched at attach time.
        /// </summary>
        private void DetachFromSeriesViewer(SeriesViewer sv)
        {
            sv.SeriesClick -= this.Sv_SeriesClick;
            sv.AxisLabelMouseClick -= this.Sv_AxisLabelMouseClick;
            for (int i = 0; i < _userAnnotationItems.Count; i++)
                this.EnsureItemsRemoved(_userAnnotationItems[i]);
            UserAnnotationInformationRequested -= sv.OnUserAnnotationInformationRequested;
        }
        

        /// <summary>
        /// Copies only the named styling property from this layer onto every slice, strip and
        /// callout layer it created, so later style changes reach them. Before any viewer is
        /// attached there is no manager and nothing is done.
        /// </summary>
        private void PropagateToLayers(string propertyName)
        {
            if (_seriesManager == null)
                return;

            List<Series> layers = new List<Series>();
            layers.AddRange(this.GetDataLayersWith(AutomaticSeriesPurpose.UserSliceAnnotationLayer));
            layers.AddRange(this.GetDataLayersWith(AutomaticSeriesPurpose.UserStripAnnotationLayer));
            layers.AddRange(this.GetDataLayersWith(AutomaticSeriesPurpose.UserPointAnnotationLayer));

            foreach (Series s in layers)
            {
                if (propertyName == BrushPropertyName) { s.Brush = this.Brush; }
                else if (propertyName == OutlinePropertyName) { s.Outline = this.Outline; }
                else if (propertyName == OutlineModePropertyName) { s.OutlineMode = this.OutlineMode; }
                else if (propertyName == ThicknessPropertyName) { s.Thickness = this.Thickness; }
                else if (propertyName == ResolutionPropertyName) { s.Resolution = this.Resolution; }
                else if (propertyName == DashArrayPropertyName) { s.DashArray = this.DashArray; }
                else if (propertyName == DashCapPropertyName) { s.DashCap = this.DashCap; }
                else if (propertyName == StartCapPropertyName) { s.StartCap = this.StartCap; }
                else if (propertyName == EndCapPropertyName) { s.EndCap = this.EndCap; }
                else if (propertyName == AreaFillOpacityPropertyName) { s.AreaFillOpacity = this.AreaFillOpacity; }
            }
        }

        

        [Unowned]
        private void Annotations_CollectionResetting(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps _userAnnotationItems index-aligned with Annotations and the ID lookup current,
        /// displaying new items and removing the display of old ones.
        /// </summary>
        [Unowned]
        private void Annotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                        for (int i = 0; i < e.NewItems.Count; i++)
                        {
                            var t = e.NewItems[i];
                            var itemList = CreateUserAnnotationItems((UserBaseAnnotation)t);
                            if (t != null)
                                _annotationsByID[((UserBaseAnnotation)t).Identifier] = (UserBaseAnnotation)t;
                            // Items are inserted at the event's starting index plus their offset,
                            // e.g. two annotations added at index 3 go to positions 3 and 4.
                            _userAnnotationItems.Insert(i + e.NewStartingIndex, itemList);
                            EnsureItemsDisplayed(itemList);
                        }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems != null)
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            var t = e.OldItems[i];
                            if (t != null)
                                if (_annotationsByID.ContainsKey(((UserBaseAnnotation)t).Identifier))
                                    _annotationsByID.Remove(((UserBaseAnnotation)t).Identifier);
                            // Each removal uses OldStartingIndex, because the list shifts down
                            // after every RemoveAt; removing two items from index 1 takes index 1
                            // twice.
                            var itemListReplaced = _userAnnotationItems[e.OldStartingIndex];
                            _userAnnotationItems.RemoveAt(e.OldStartingIndex);
                            this.EnsureItemsRemoved(itemListReplaced);
                        }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // A replace removes the old display items at the shared starting index before
                    // the new ones are built and inserted there.
                    if (e.OldItems != null)
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            var t = e.OldItems[i];
                            if (t != null)
                                if (_annotationsByID.ContainsKey(((UserBaseAnnotation)t).Identifier))
                                    _annotationsByID.Remove(((UserBaseAnnotation)t).Identifier);
                            var itemListReplaced = _userAnnotationItems[e.OldStartingIndex];
                            _userAnnotationItems.RemoveAt(e.OldStartingIndex);
                            this.EnsureItemsRemoved(itemListReplaced);

                        }
                    if (e.NewItems != null)
                        for (int i = 0; i < e.NewItems.Count; i++)
                        {
                            var t = e.NewItems[i];
                            var itemList = CreateUserAnnotationItems((UserBaseAnnotation)t);
                            if (t != null)
                                _annotationsByID[((UserBaseAnnotation)t).Identifier] = (UserBaseAnnotation)t;
                            EnsureItemsDisplayed(itemList);
                            _userAnnotationItems.Insert(i + e.NewStartingIndex, itemList);
                        }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Walking backwards removes every tracked entry and its display; the ID lookup
                    // is cleaned only for entries that still have an annotation.
                    for (int i = _userAnnotationItems.Count -1; i>= 0; i--)
                    {
                        UserAnnotationItems ua = _userAnnotationItems[i];
                        if (ua.UserAnnotation != null)
                            if (_annotationsByID.ContainsKey(ua.UserAnnotation.Identifier))
                                _annotationsByID.Remove(ua.UserAnnotation.Identifier);
                        _userAnnotationItems.RemoveAt(i);
                        this.EnsureItemsRemoved(ua);
                    }
                    _userAnnotationItems.Clear();
                    break;
            }
        }

        private string ToMemberPath(string val)
        {
            return val;
        }

        /// <summary>
        /// Places an annotation's display items into the shared per-axis collections and creates
        /// the per-axis layers or the callout layer the first time they are needed. Items are
        /// skipped while there is no viewer; AttachToSeriesViewer displays them once one is
        /// attached.
        /// </summary>
        private void EnsureItemsDisplayed(UserAnnotationItems items)
        {
            if (items == null)
                return;
            if (items.UserAnnotation == null)
                return;
            if (this.SeriesViewer == null)
                return;

            // Resolves the annotation's target axis or series against this viewer; the TargetAxis
            // read below depends on it.
            items.UserAnnotation.EnsureMatcher(this.SeriesViewer);


            if (items.IsAxisBased)
            {
                var t = ((UserAxisAnnotation)items.UserAnnotation).TargetAxis;
                if (t != null)
                {
                    // The item is added to the axis's collection before the layer is created
                    // below, so a new layer's ItemsSource already holds its first item.
                    if (items.SliceItem != null)
                    {
                        if (_sliceLayers.ContainsKey(t))
                            items.SliceLayer = _sliceLayers[t];
                        if (_sliceDataItemsSets.ContainsKey(t) == false)
                            _sliceDataItemsSets.Add(t, new HashSet<UserAnnotationDataContext>());
                        if (_sliceDataItemsCollections.ContainsKey(t) == false)
                            _sliceDataItemsCollections.Add(t, new ObservableCollection<UserAnnotationDataContext>());

                        var dataSet = _sliceDataItemsSets[t];
                        var dataCol = _sliceDataItemsCollections[t];
                        if (dataSet.Contains(items.SliceItem) == false)
                        {
                            dataSet.Add(items.SliceItem);
                            dataCol.Add(items.SliceItem);
                        }
                    }

                    // The first slice on an axis creates that axis's layer. It takes this layer's
                    // styling, reads Label, Value and OverlayText from the data contexts, and is
                    // requested under the overlays.
                    if (items.SliceItem != null && _sliceLayers.ContainsKey(t) == false)
                    {
                        DataAnnotationSliceLayer sliceLayer = new DataAnnotationSliceLayer();
                        sliceLayer.EnsureExternalCreated(this.SeriesViewer);
                        _sliceLayers[t] = sliceLayer;
                        items.SliceLayer = sliceLayer;

                        sliceLayer.Brush = Brush;
                        sliceLayer.Outline = Outline;
                        sliceLayer.Thickness = Thickness;
                        sliceLayer.DashArray = DashArray;
                        sliceLayer.DashCap = DashCap;

                        var dset = _sliceDataItemsSets[t];
                        var dcol = _sliceDataItemsCollections[t];

                        sliceLayer.CreatedBy = UserLayerID;
                        sliceLayer.Name = UserLayerID + "_SliceAnnotation" + (AnnoLayerCounter++);
                        sliceLayer.OverlayTextMemberPath = this.ToMemberPath("OverlayText");
                        sliceLayer.AnnotationLabelDisplayMode = DataAnnotationDisplayMode.AxisValue;
                        sliceLayer.AnnotationLabelMemberPath = this.ToMemberPath("Label");
                        sliceLayer.AnnotationValueMemberPath = this.ToMemberPath("Value");
                        // The styling handlers look up the annotation by DataIndex in this layer's
                        // ItemsSource, which is why the per-axis collection is assigned below.
                        sliceLayer.StylingAxisAnnotation += OnUserSliceStyleAnnotation;
                        sliceLayer.StylingShapeAnnotation += OnUserSliceStyleShape;
                        sliceLayer.StylingOverlayText += OnUserSliceStyleOverlayText;
                        sliceLayer.TargetAxis = t;
                        sliceLayer.ItemsSource = dcol;
                        sliceLayer.UserAnnotation = items.UserAnnotation;

                        AutomaticSeriesRequest req = new AutomaticSeriesRequest();
                        req.Series = sliceLayer;
                        req.Purpose = AutomaticSeriesPurpose.UserSliceAnnotationLayer;
                        req.IsUnderOverlays = true;
                        _seriesManager.AutomaticSeries.Add(req);
                    }
                
                    if (items.StripItem != null)
                    {
                        if (_stripLayers.ContainsKey(t))
                            items.StripLayer = _stripLayers[t];
                        if (_stripDataItemsSets.ContainsKey(t) == false)
                            _stripDataItemsSets.Add(t, new HashSet<UserAnnotationDataContext>());
                        if (_stripDataItemsCollections.ContainsKey(t) == false)
                            _stripDataItemsCollections.Add(t, new ObservableCollection<UserAnnotationDataContext>());

                        var dataSet = _stripDataItemsSets[t];
                        var dataCol = _stripDataItemsCollections[t];
                        if (dataSet.Contains(items.StripItem) == false)
                        {
                            dataSet.Add(items.StripItem);
                            dataCol.Add(items.StripItem);
                        }
                    }

                    // The first strip on an axis creates its strip layer in the same way. The
                    // centre label is hidden and the start and end labels show axis values, which
                    // OnUserStripStyleAnnotation can then override per annotation.
                    if (items.StripItem != null && _stripLayers.ContainsKey(t) == false)
                    {
                        var dset = _stripDataItemsSets[t];
                        var dcol = _stripDataItemsCollections[t];
                        DataAnnotationStripLayer sliceLayer = new DataAnnotationStripLayer();
                        sliceLayer.EnsureExternalCreated(this.SeriesViewer);
                        _stripLayers[t] = sliceLayer;
                        items.StripLayer = sliceLayer;

                        sliceLayer.Brush = Brush;
                        sliceLayer.Outline = Outline;
                        sliceLayer.OutlineMode = OutlineMode;
                        sliceLayer.Thickness = Thickness;
                        sliceLayer.Resolution = Resolution;
                        sliceLayer.DashArray = DashArray;
                        sliceLayer.DashCap = DashCap;
                        sliceLayer.StartCap = StartCap;
                        sliceLayer.EndCap = EndCap;

                        sliceLayer.CreatedBy = UserLayerID;
                        sliceLayer.Name = UserLayerID + "_StripAnnotation" + (AnnoLayerCounter++);
                        sliceLayer.OverlayTextMemberPath = this.ToMemberPath("OverlayText");

                        sliceLayer.StartLabelDisplayMode = DataAnnotationDisplayMode.AxisValue;
                        sliceLayer.StartLabelMemberPath = this.ToMemberPath("StartLabel");
                        sliceLayer.StartValueMemberPath = this.ToMemberPath("StartValue");
                        sliceLayer.EndLabelDisplayMode = DataAnnotationDisplayMode.AxisValue;
                        sliceLayer.EndLabelMemberPath = this.ToMemberPath("EndLabel");
                        sliceLayer.EndValueMemberPath = this.ToMemberPath("EndValue");
                        sliceLayer.CenterLabelMemberPath = this.ToMemberPath("Label");
                        sliceLayer.CenterLabelDisplayMode = DataAnnotationDisplayMode.Hidden;

                        sliceLayer.StylingAxisAnnotation += OnUserStripStyleAnnotation;
                        sliceLayer.StylingShapeAnnotation += OnUserStripStyleShape;
                        sliceLayer.StylingOverlayText += OnUserStripStyleOverlayText;
                        sliceLayer.TargetAxis = t;
                        sliceLayer.ItemsSource = dcol;
                        sliceLayer.UserAnnotation = items.UserAnnotation;

                        AutomaticSeriesRequest req = new AutomaticSeriesRequest();
                        req.Series = sliceLayer;
                        req.Purpose = AutomaticSeriesPurpose.UserStripAnnotationLayer;
                        req.IsUnderOverlays = true;
                        _seriesManager.AutomaticSeries.Add(req);
                    }

                    // Ensures the per-axis label set exists before the block below reads it.
                    if (items.AxisItem != null)
                    {
                        if (_axisDataItemsSets.ContainsKey(t) == false)
                            _axisDataItemsSets.Add(t, new HashSet<UserAnnotationDataContext>());

                        var dataSet = _axisDataItemsSets[t];

                    }

                    if (items.AxisItem != null)
                    {
                        _modifiedAxes.Add(t);
                        // The companion axis has to exist before the lookup below; without it the
                        // annotation is not placed. EnsureCompanionAxis only creates one
                        // when the chart has at least two axes and no companion is found, so on a
                        // chart with fewer axes comp can be null.
                        this.EnsureCompanionAxis(t);

                        // A context already in the set is not added again, so each annotation adds
                        // at most one axis annotation to the companion.
                        var dataSet = _axisDataItemsSets[t];
                        if (dataSet.Contains(items.AxisItem) == false)
                        {
                            dataSet.Add(items.AxisItem);

                            var comp = GetCompanionAxisFor(t);
                            AxisAnnotation aa = new AxisAnnotation();
                            items.AxisAnnotation = aa;
                            items.UpdateAxisAnnotation();

                            // A category companion in any mode other than Mode0 marks the axis
                            // annotation with NeedsMode2Offset.
                            if (comp != null && comp.IsCategory && !comp.IsDateTime)
                            {
                                if ((comp as CategoryAxisBase).CategoryMode != CategoryMode.Mode0)
                                {
                                    aa.NeedsMode2Offset = true;
                                }
                            }

                            // Without a companion the axis annotation is built but not attached to
                            // any axis, so no label appears.
                            if (comp != null)
                                comp.AutoAnnotations.Add(aa);
                        }
                        
                    }
                }
            }

            // Every point annotation shares the single callout layer; its context is added once,
            // guarded by the set.
            if (items.PointItem != null)
            {
                if (_calloutLayer != null)
                    items.CalloutLayer = _calloutLayer;
                if (_pointDataItemsSet.Contains(items.PointItem) == false)
                {
                    _pointDataItemsSet.Add(items.PointItem);
                    _pointDataItems.Add(items.PointItem);
                }

            }
            // The first point annotation creates the callout layer. It reads XValue, YValue and
            // Label from the point contexts, has automatic callouts turned off, and has custom
            // style and render-style hooks turned on so the handlers above can style each callout.
            if (items.PointItem != null && _calloutLayer == null)
            {
                CalloutLayer calloutLayer = new CalloutLayer();
                calloutLayer.EnsureExternalCreated(this.SeriesViewer);
                _calloutLayer = calloutLayer;
                items.CalloutLayer = calloutLayer;

                calloutLayer.Brush = Brush;
                calloutLayer.Outline = Outline;
                calloutLayer.OutlineMode = OutlineMode;
                calloutLayer.Thickness = Thickness;
                calloutLayer.Resolution = Resolution;
                calloutLayer.DashArray = DashArray;
                calloutLayer.DashCap = DashCap;
                calloutLayer.StartCap = StartCap;
                calloutLayer.EndCap = EndCap;
                calloutLayer.CalloutSeriesSelecting += new CalloutSeriesSelectingEventHandler(Layer_CalloutSeriesSelecting);
                calloutLayer.CreatedBy = UserLayerID;
                calloutLayer.Name = UserLayerID + "_CalloutAnnotation" + (AnnoLayerCounter++);
                calloutLayer.XMemberPath = this.ToMemberPath("XValue");
                calloutLayer.YMemberPath = this.ToMemberPath("YValue");
                calloutLayer.ContentMemberPath = this.ToMemberPath("Label");
                calloutLayer.LabelMemberPath = this.ToMemberPath("Label");
                calloutLayer.IsAutoCalloutBehaviorEnabled = false;
                calloutLayer.UseValueForAutoCalloutLabels = false;
                calloutLayer.IsCustomCalloutStyleEnabled = true;
                calloutLayer.IsCustomCalloutRenderStyleEnabled = true;
                calloutLayer.CalloutStyleUpdating += OnUserPointStyleUpdating;
                calloutLayer.CalloutRenderStyleUpdating += OnUserPointRenderStyleUpdating;

                calloutLayer.ItemsSource = _pointDataItems;

                AutomaticSeriesRequest req = new AutomaticSeriesRequest();
                req.Series = calloutLayer;
                req.Purpose = AutomaticSeriesPurpose.UserPointAnnotationLayer;
                req.IsUnderOverlays = true;
                _seriesManager.AutomaticSeries.Add(req);
            }
        }

        /// <summary>
        /// Reverses EnsureItemsDisplayed for one annotation. An axis's slice or strip layer is
        /// removed once its collection is empty, the companion axis is hidden once the axis has no
        /// labels left, and the callout layer is removed once no point items remain.
        /// </summary>
        private void EnsureItemsRemoved(UserAnnotationItems items)
        {
            var ua = items.UserAnnotation;
            if (ua == null)
                return;
            if (items.IsAxisBased)
            {
                var t = ((UserAxisAnnotation)ua).TargetAxis;
                if (t == null)
                    return;

                if (items.SliceItem != null)
                {
                    items.SliceLayer = null;
                    if (_sliceDataItemsSets.ContainsKey(t))
                    {
                        var dataSet = _sliceDataItemsSets[t];
                        var dataCol = _sliceDataItemsCollections[t];
                        if (dataSet.Contains(items.SliceItem))
                        {
                            dataSet.Remove(items.SliceItem);
                            var index = dataCol.IndexOf(items.SliceItem);
                            dataCol.Remove(items.SliceItem);
                            // When the last slice on an axis goes, all three per-axis entries are
                            // dropped so a later slice on that axis starts with a new layer.
                            if (dataCol.Count == 0)
                            {
                                _sliceDataItemsCollections.Remove(t);
                                _sliceDataItemsSets.Remove(t);
                                var sliceLayer = _sliceLayers[t];
                                _sliceLayers.Remove(t);
                                RemoveLayer(sliceLayer);
                            }
                        }
                    }
                }
                if (items.StripItem != null)
                {
                    items.StripLayer = null;
                    if (_stripDataItemsSets.ContainsKey(t))
                    {
                        var dataSet = _stripDataItemsSets[t];
                        var dataCol = _stripDataItemsCollections[t];
                        if (dataSet.Contains(items.StripItem))
                        {
                            dataSet.Remove(items.StripItem);
                            var index = dataCol.IndexOf(items.StripItem);
                            dataCol.Remove(items.StripItem);
                            if (dataCol.Count == 0)
                            {
                                _stripDataItemsCollections.Remove(t);
                                _stripDataItemsSets.Remove(t);
                                var sliceLayer = _stripLayers[t];
                                _stripLayers.Remove(t);
                                RemoveLayer(sliceLayer);
                            }
                        }
                    }
                }

                // The axis annotation is taken off the companion found now; if none is found the
                // item keeps its reference.
                if (items.AxisItem != null && _axisDataItemsSets.ContainsKey(t))
                {
                    var dataSet = _axisDataItemsSets[t];
                    if (dataSet.Contains(items.AxisItem))
                    {
                        dataSet.Remove(items.AxisItem);

                        var comp = GetCompanionAxisFor(t);
                        if (comp != null && comp.AutoAnnotations.Contains(items.AxisAnnotation))
                        {
                            comp.AutoAnnotations.Remove(items.AxisAnnotation);
                            items.AxisAnnotation = null;
                        }

                        if (dataSet.Count == 0)
                            this.EnsureCompanionAxisHidden(t);
                    }
                }
            }
            if (items.PointItem != null)
            {
                if (_pointDataItemsSet.Contains(items.PointItem))
                {
                    _pointDataItemsSet.Remove(items.PointItem);
                    _pointDataItems.Remove(items.PointItem);
                }
                // Checked even when the item was not in the set, so the callout layer is also
                // removed whenever no point items remain.
                if (_pointDataItemsSet.Count == 0 && _calloutLayer != null)
                {
                    this.RemoveLayer(_calloutLayer);
                    _calloutLayer = null;
                }
            }
        }

        /// <summary>
        /// Removal goes through the series manager that created the layer, using the manager held
        /// since attach.
        /// </summary>
        private void RemoveLayer(Series layer)
        {
            _seriesManager.RemoveSpecificSeries(layer);
        }

        /// <summary>
        /// Chooses the display items by DataTarget. Slices and strips also get an axis-label
        /// context, so they label the axis as well as drawing a shape; point annotations get only a
        /// callout context. Any other target yields null, which EnsureItemsDisplayed ignores.
        /// </summary>
        private UserAnnotationItems CreateUserAnnotationItems(UserBaseAnnotation item)
        {
            switch (item.DataTarget)
            {
                case UserAnnotationTarget.Axis:
                    return this.CreateUserAxisAnnotationItems((UserAxisAnnotation)item);
                case UserAnnotationTarget.Slice:
                    return CreateUserSliceAnnotationItems((UserSliceAnnotation)item);
                case UserAnnotationTarget.Point:
                    return CreateUserPointAnnotationItems((UserPointAnnotation)item);
                case UserAnnotationTarget.Strip:
                    return CreateUserStripAnnotationItems((UserStripAnnotation)item);
            }
            return null;
        }

        /// <summary>
        /// A strip gets a band context for the strip layer and an axis context for its label on the
        /// companion axis.
        /// </summary>
        private UserAnnotationItems CreateUserStripAnnotationItems(UserStripAnnotation item)
        {
            return new UserAnnotationItems(this)
            {
                UserAnnotation = item,
                StripItem = new UserAnnotationStripDataContext(item),
                AxisItem = new UserAnnotationAxisDataContext(item)
            };
        }

        /// <summary>
        /// A point gets only a callout context, so it never touches axes or companion axes.
        /// </summary>
        private UserAnnotationItems CreateUserPointAnnotationItems(UserPointAnnotation item)
        {
            return new UserAnnotationItems(this)
            {
                UserAnnotation = item,
                PointItem = new UserAnnotationPointDataContext(item)
            };
        }

        /// <summary>
        /// A slice gets a line context for the slice layer and an axis context for its label on the
        /// companion axis.
        /// </summary>
        private UserAnnotationItems CreateUserSliceAnnotationItems(UserSliceAnnotation item)
        {
            return new UserAnnotationItems(this)
            {
                UserAnnotation = item,
                SliceItem = new UserAnnotationSliceDataContext(item),
                AxisItem = new UserAnnotationAxisDataContext(item)
            };
        }

        /// <summary>
        /// A plain axis annotation gets only an axis-label context, with no slice or strip layer.
        /// </summary>
        private UserAnnotationItems CreateUserAxisAnnotationItems(UserAxisAnnotation item)
        {
            return new UserAnnotationItems(this)
            {
                UserAnnotation = item,
                AxisItem = new UserAnnotationAxisDataContext(item)
            };
        }

        #region Events
        /// <summary>
        /// Occurs when one of the user annotations on the layer is having its styling applied
        /// to render the appearance of the annotation as an axis label.
        /// </summary>
        public event UserAxisAnnotationEventHandler StylingAxisAnnotation;

        /// <summary>
        /// Occurs when one of the user annotations on the layer is having its styling applied
        /// to render the appearance of the annotation as an slice of data.
        /// </summary>
        public event UserSliceAnnotationEventHandler StylingSliceAnnotation;

        /// <summary>
        /// Occurs when one of the user annotations on the layer is having its styling applied
        /// to render the appearance of the annotation as a strip of data.
        /// </summary>
        public event UserStripAnnotationEventHandler StylingStripAnnotation;

        /// <summary>
        /// Occurs when one of the user annotations on the layer is having its styling applied
        /// to render the appearance of the annotation of a scatter point of data.
        /// </summary>
        public event UserPointAnnotationEventHandler StylingPointAnnotation;
        #endregion //Events
    }
}
