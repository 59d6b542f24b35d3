/*
 * Draws a map scale legend on a Canvas, with one row for metric units and one for imperial units,
 * each holding a label over or under a ruler or bar graphic. The pane finds its XamMap by walking
 * the logical parent chain and subscribes to that map's WindowRectChanged event. Size changes,
 * style and property changes, template application and map window changes all funnel into Update.
 * Update rebuilds every child from scratch: it derives pixels per world unit from the map, picks a
 * unit and a rounded length that fits the pane width, chooses a subdivision count, and has
 * UpdatePaths build the geometry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media; 
using System.Windows.Shapes;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// The template must supply a ContentPresenter named RootElement; the pane puts its own Canvas
    /// into it, so the drawing has nowhere to appear if the part is absent.
    /// </summary>
    [TemplatePart(Name = "RootElement", Type = typeof(ContentPresenter))]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [StyleTypedProperty(Property = "PrimaryStyle", StyleTargetType = typeof(Path))]
    [StyleTypedProperty(Property = "SecondaryStyle", StyleTargetType = typeof(Path))]
    [StyleTypedProperty(Property = "ShadowStyle", StyleTargetType = typeof(Path))]
    [StyleTypedProperty(Property = "TextStyle", StyleTargetType = typeof(TextBlock))]
    [StyleTypedProperty(Property = "TextShadowStyle", StyleTargetType = typeof(TextBlock))]

    public sealed class MapScalePane : ContentControl, ILogicalObject
    {
        #region Member Variables

        /// <summary>
        /// Backing field for LogicalParent; the setter moves the WindowRectChanged subscription
        /// whenever it changes.
        /// </summary>
        private ILogicalObject logicalParent;

        /// <summary>
        /// Presenter taken from the template that hosts RootCanvas.
        /// </summary>
        private ContentPresenter contentPresenter;
        private const string ContentPresenterName = "RootElement";

        /// <summary>
        /// The four state names match the TemplateVisualState attributes and are used by the mouse
        /// and focus handlers in the constructor.
        /// </summary>
        static readonly string NormalState = "Normal";

        static readonly string MouseOverState = "MouseOver";

        static readonly string FocusedState = "Focused";

        static readonly string UnfocusedState = "Unfocused";

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="MapScalePane"/> class.
        /// </summary>
        public MapScalePane()
        {
            var colors = new BrushCollection();

            // Each collection is listed from smallest to largest unit, which GetUnit relies on
            // when it scans for the first unit larger than the measured length.
            this.MetricUnits = new LinearUnitCollection
            {
                LinearUnitUtil.GetUnit(LinearUnitType.CM),
                LinearUnitUtil.GetUnit(LinearUnitType.M),
                LinearUnitUtil.GetUnit(LinearUnitType.KM),
            };

            this.ImperialUnits = new LinearUnitCollection
            {
                LinearUnitUtil.GetUnit(LinearUnitType.IN),
                LinearUnitUtil.GetUnit(LinearUnitType.FT),
                LinearUnitUtil.GetUnit(LinearUnitType.MI),
            };

            // DefaultStyleKey lets the theme template for this type be found; without a template,
            // RootCanvas is never created and Update does nothing.
            this.DefaultStyleKey = typeof(MapScalePane);
            // Update returns early while RootCanvas has zero ActualWidth, so a redraw on every
            // size change is what first draws the scale once layout has run.
            this.SizeChanged += (o, e) => this.Update();
            this.MouseEnter += (o, e) => VisualStateManager.GoToState(this, MouseOverState, true);
            this.MouseLeave += (o, e) => VisualStateManager.GoToState(this, NormalState, true);
            this.GotFocus += (o, e) => VisualStateManager.GoToState(this, FocusedState, true);
            this.LostFocus += (o, e) => VisualStateManager.GoToState(this, UnfocusedState, true);
        }

        /// <summary>
        /// Returns the available size, so the pane fills whatever finite space it gets; only
        /// infinite dimensions are replaced by computed ones.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Proportion constant used to turn width into row height and height into width.
            double Golden = 10.0 * MathUtil.PHI;

            // With unbounded height, the height comes from the width: one text line per enabled
            // row plus (rows + 2) slices of width / Golden. With both rows enabled and width 160,
            // that is 2 * FontSize + 4 * 160 / Golden.
            if (availableSize.Height == double.PositiveInfinity)
            {
                if (availableSize.Width == double.PositiveInfinity)
                    availableSize.Width = 160;

                // Counts only the IsMetric and IsImperial flags, not whether their unit
                // collections are null, so an enabled but null collection still reserves a row
                // here.
                var rows = (IsMetric ? 1 : 0) + (IsImperial ? 1 : 0);

                availableSize.Height = FontSize * rows + (rows + 2) * availableSize.Width / Golden;
            }

            // Runs after the height may have been filled in above, so with both dimensions
            // infinite, width is first set to 160 and then kept, because it is no longer infinite.
            if (availableSize.Width == double.PositiveInfinity)
                availableSize.Width = availableSize.Height * Golden;

            return availableSize;
        }
        #endregion // Constructor

        #region ILogicalObject Implementation

        public ILogicalObject LogicalParent
        {
            get { return logicalParent; }
            set 
            {
                // Unsubscribes from the map found through the old parent before replacing it, so a
                // reparented pane stops redrawing for its previous map.
                if (this.Map != null)
                    this.Map.WindowRectChanged -= Map_WindowRectChanged;

                logicalParent = value;

                // Map is recomputed from the new parent chain, so the subscription follows
                // whichever XamMap is now an ancestor.
                if (this.Map != null)
                    this.Map.WindowRectChanged += Map_WindowRectChanged;
            }
        }

        public XamMap Map
        {
            // Walks up LogicalParent until a XamMap is met and returns null if the chain ends
            // first; this runs on every access, including several times per Update.
            get
            {
                var parent = this.LogicalParent;

                while (parent != null && parent as XamMap == null)
                    parent = parent.LogicalParent;

                return parent as XamMap;
            }
        }

#endregion // ILogicalObject Implementation

        #region Public Properties

        /// <summary>
        /// Gets the ContentPresenter that contains the RootElement.
        /// The RootElement contains the ScalePane visualization.
        /// </summary>
        public ContentPresenter ContentPresenter
        {
            get
            {
                return this.contentPresenter;
            }

            set
            {
                // Detaches RootCanvas from the old presenter first, because one UIElement cannot
                // be the content of two presenters.
                if (this.contentPresenter != null)
                    this.contentPresenter.Content = null;

                this.contentPresenter = value;

                if (this.contentPresenter != null)
                {
                    // RootCanvas is created once and reused across template changes, so only its
                    // children are rebuilt later.
                    if (this.RootCanvas == null)
                        this.RootCanvas = new Canvas();

                    this.contentPresenter.Content = (UIElement)this.RootCanvas;
                    // Redraws right away, although Update still waits until the canvas has a
                    // nonzero ActualWidth.
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Builds the Visual Tree from the Template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as-cast yields null when the part is missing or of another type; the
            // ContentPresenter setter then only detaches the old presenter.
            ContentPresenter = this.GetTemplateChild(ContentPresenterName) as ContentPresenter;
            // Sets the initial visual state without transitions; the constructor's handlers take
            // over from here.
            VisualStateManager.GoToState(this, NormalState, false);

            this.Update();
        }

        public Style PrimaryStyle
        {
            get { return this.GetValue(PrimaryStyleProperty) as Style; }
            set { this.SetValue(PrimaryStyleProperty, value); }
        }
        /// <summary>
        /// Every dependency property below shares OnPropertyChanged, so any style, offset, corner
        /// or mode change triggers a full rebuild through Update.
        /// </summary>
        public static readonly DependencyProperty PrimaryStyleProperty = DependencyProperty.Register("PrimaryStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));



        public Style ShadowStyle
        {
            get { return this.GetValue(ShadowStyleProperty) as Style; }
            set { this.SetValue(ShadowStyleProperty, value); }
        }
        public static readonly DependencyProperty ShadowStyleProperty = DependencyProperty.Register("ShadowStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));

        public Style SecondaryStyle
        {
            get { return this.GetValue(SecondaryStyleProperty) as Style; }
            set { this.SetValue(SecondaryStyleProperty, value); }
        }
        public static readonly DependencyProperty SecondaryStyleProperty = DependencyProperty.Register("SecondaryStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));


        public Style TextStyle
        {
            get { return this.GetValue(TextStyleProperty) as Style; }
            set { this.SetValue(TextStyleProperty, value); }
        }
        public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));

        public Style TextShadowStyle
        {
            get { return this.GetValue(TextShadowStyleProperty) as Style; }
            set { this.SetValue(TextShadowStyleProperty, value); }
        }
        public static readonly DependencyProperty TextShadowStyleProperty = DependencyProperty.Register("TextShadowStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));
        
        public Point CornerRadius
        {
            get { return (Point)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }
        /// <summary>
        /// Default (3, 3) becomes RadiusX and RadiusY of the rounded rectangle used in Bar mode.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(Point), typeof(MapScalePane), new PropertyMetadata(new Point(3, 3), OnPropertyChanged));


        public Point ShadowOffset
        {
            get { return (Point)this.GetValue(ShadowOffsetProperty); }
            set { this.SetValue(ShadowOffsetProperty, value); }
        }
        /// <summary>
        /// Default (2, 2) shifts both the shadow text and the shadow path right and down by that
        /// many pixels.
        /// </summary>
        public static readonly DependencyProperty ShadowOffsetProperty = DependencyProperty.Register("ShadowOffset", typeof(Point), typeof(MapScalePane), new PropertyMetadata(new Point(2, 2), OnPropertyChanged));

        public bool IsDisplaySubdivisions
        {
            get { return (bool)this.GetValue(IsDisplaySubdivisionsProperty); }
            set { this.SetValue(IsDisplaySubdivisionsProperty, value); }
        }
        /// <summary>
        /// Without metadata defaults, this is false, so subdivisions are not drawn unless it is
        /// set.
        /// </summary>
        public static readonly DependencyProperty IsDisplaySubdivisionsProperty = DependencyProperty.Register("IsDisplaySubdivisions", typeof(bool), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));



        public ScalePaneDisplayMode DisplayMode
        {
            get { return (ScalePaneDisplayMode)this.GetValue(DisplayModeProperty); }
            set { this.SetValue(DisplayModeProperty, value); }
        }
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode", typeof(ScalePaneDisplayMode), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));



        public bool IsMetric
        {
            get { return this.isMetric; }
            set
            {
                // Plain CLR properties rather than dependency properties; measure is invalidated
                // because MeasureOverride's row count depends on this flag.
                if (value != this.isMetric)
                {
                    this.isMetric = value;
                    this.InvalidateMeasure();
                    this.Update();
                }
            }
        }
        private bool isMetric = true;

        public LinearUnitCollection MetricUnits
        {
            get { return this.metricUnits; }
            set
            {
                // No equality check: every assignment, even of the same collection, triggers a
                // rebuild, and later edits to the collection are not observed.
                this.metricUnits = value;
                this.Update();
            }
        }
        private LinearUnitCollection metricUnits;


        public bool IsImperial
        {
            get { return this.isImperial; }
            set
            {
                if (value != this.isImperial)
                {
                    this.isImperial = value;
                    this.InvalidateMeasure();
                    this.Update();
                }
            }
        }
        private bool isImperial = true;

        public LinearUnitCollection ImperialUnits
        {
            get { return this.imperialUnits; }
            set
            {
                this.imperialUnits = value;
                this.Update();
            }
        }
        private LinearUnitCollection imperialUnits;

#endregion // Public Properties

        #region Private Helpers

        /// <summary>
        /// Static callback shared by the dependency properties; casts the owner and rebuilds it.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MapScalePane)d).Update();
        }



        /// <summary>
        /// Supplies the map scale pane's own automation peer for UI automation clients.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            var peer = new Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer(this);

            return peer;
        }

        #endregion // Private Helpers

        #region Update

        private Canvas RootCanvas { get; set; }

        /// <summary>
        /// Element 0 is the shadow copy offset by ShadowOffset and element 1 is the main text;
        /// Update adds them in that order so the main text draws above its shadow.
        /// </summary>
        private TextBlock[] UpdateTextBlocks(string label)
        {
            return new TextBlock[]
            {
                            new TextBlock
                            {
                                Style = this.TextShadowStyle,
                                Text = label,
                                RenderTransform = new TranslateTransform
                                {
                                    X = this.ShadowOffset.X,
                                    Y = this.ShadowOffset.Y,
                                },
                            },
                            new TextBlock
                            {
                                Style = this.TextStyle,
                                Text = label,
                            },
            };
        }
        /// <summary>
        /// paths[0] is the shadow, paths[1] the primary outline and paths[2] the secondary
        /// subdivision path, or null when subdivision_count is 0. width is the bar length in pixels
        /// and height the space left under or over the label.
        /// </summary>
        private void UpdatePaths(Path[] paths, double width, double height, int subdivision_count)
        {
            // paths[1] is read without a null check; Update always creates it.
            var stroke_thickness = paths[1].StrokeThickness;

            // Too short to draw inside the stroke, so the paths are left without Data and render
            // nothing.
            if (height <= 2 * stroke_thickness)
                return;

            // Insets by one stroke thickness on each side so strokes centered on the edges stay
            // inside width by height.
            var rect = new Rect(stroke_thickness, stroke_thickness, width - 2 * stroke_thickness, height - 2 * stroke_thickness);

            switch (this.DisplayMode)
            {
                case ScalePaneDisplayMode.Ruler:
                    // Ruler draws an open U shape: down the left edge, along the bottom, up the
                    // right edge.
                    if (paths[1] != null)
                    {
                        paths[1].Data = new PathGeometry
                        {
                            Figures =
                                {
                                    new PathFigure
                                    {
                                        IsClosed = false,
                                        IsFilled = false,
                                        StartPoint = new Point(rect.Left, rect.Top),
                                        Segments =
                                        {
                                            new LineSegment { Point = new Point(rect.Left, rect.Bottom) },
                                            new LineSegment { Point = new Point(rect.Right, rect.Bottom) },
                                            new LineSegment { Point = new Point(rect.Right, rect.Top) },
                                        },
                                    },
                                },
                        };

                        paths[1].Clip = null;

                        // The shadow gets its own copy of the geometry rather than sharing it,
                        // because the tick figures are added to the shadow separately below.
                        if (paths[0] != null)
                            paths[0].Data = GeometryUtil.Duplicate(paths[1].Data);
                    }

                    // Tick marks run from the bottom edge up half the rectangle height at each
                    // interior division; with subdivision_count 4, rect.Left 1 and rect.Width 100,
                    // ticks sit at x = 26, 51 and 76, and no tick is drawn at either end.
                    if (paths[2] != null)
                    {
                        paths[2].Data = new PathGeometry();

                        paths[1].Clip = null;

                        // add subdivision lines

                        for (int i = 1; i < subdivision_count; i++)
                        {
                            // Multiplying before dividing keeps i / subdivision_count from being
                            // integer division.
                            var x = rect.Left + rect.Width * i / subdivision_count;

                            var figure = new PathFigure
                            {
                                IsClosed = false,
                                IsFilled = false,
                                StartPoint = new Point(x, rect.Bottom),
                                Segments =
                                {
                                     new LineSegment { Point = new Point(x, rect.Bottom - 0.5 * rect.Height) },
                                },
                            };

                            ((PathGeometry)paths[2].Data).Figures.Add(figure);

                            // add to shadow also
                            if (paths[0] != null)
                                ((PathGeometry)paths[0].Data).Figures.Add(PathFigureUtil.Duplicate(figure));
                        }
                    }
                    break;

                case ScalePaneDisplayMode.Bar:
                    if (paths[1] != null)
                    {
                        // Bar draws a filled rounded rectangle; with subdivisions it is split into
                        // alternating segments below.
                        paths[1].Data = new RectangleGeometry
                        {
                            Rect = rect,
                            RadiusX = this.CornerRadius.X,
                            RadiusY = this.CornerRadius.Y,
                        };
                    }

                    // add subdivision bars
                    if (paths[2] != null)
                    {
                        // Primary and secondary each hold the full rectangle but are clipped to
                        // alternate segments, so segments 0, 2, 4 show the primary style and 1, 3,
                        // 5 the secondary style.
                        paths[1].Clip = new GeometryGroup();
                        paths[2].Data = GeometryUtil.Duplicate(paths[1].Data);
                        paths[2].Clip = new GeometryGroup();

                        // Each segment has equal width; for rect.Width 120 and 4 segments, each is
                        // 30 pixels wide.
                        var subdivision_width = rect.Width / subdivision_count;

                        for (int i = 0; i < subdivision_count; i++)
                        {
                            // Fraction of the bar where segment i starts; the 1.0 factor forces
                            // floating point division.
                            var hack = 1.0 * i / subdivision_count;

                            var rect2 = new Rect(rect.Left + hack * rect.Width, rect.Top, subdivision_width, rect.Height);
                            // Even segments clip into the primary path and odd segments into the
                            // secondary path.
                            var path = i % 2 == 0 ? paths[1] : paths[2];
                            ((GeometryGroup)path.Clip).Children.Add(new RectangleGeometry { Rect = rect2 });
                        }
                    }

                    // The shadow copies the primary Data but not its Clip, so the shadow covers
                    // the whole bar.
                    if (paths[0] != null)
                        paths[0].Data = GeometryUtil.Duplicate(paths[1].Data);

                    break;

                // Any display mode other than Ruler and Bar throws, which aborts the whole Update.
                default:
                    throw new NotImplementedException(this.DisplayMode.ToString());
            }
        }

        /// <summary>
        /// Candidate subdivision counts for each rounded leading value (9, 8, 7.5 and so on), tried
        /// in order; the first whose segments are wider than 8 pixels is used, so larger counts are
        /// preferred.
        /// </summary>
        private static readonly int[] subdivisions90 = { 9, 3 };
        private static readonly int[] subdivisions80 = { 8, 4, 2 };
        private static readonly int[] subdivisions75 = { 5, 3 };
        private static readonly int[] subdivisions60 = { 6, 3 };
        private static readonly int[] subdivisions50 = { 5, 2 };
        private static readonly int[] subdivisions40 = { 8, 4, 2 };
        private static readonly int[] subdivisions30 = { 6, 3 };
        private static readonly int[] subdivisions25 = { 10, 5 };
        private static readonly int[] subdivisions20 = { 10, 5, 4 };
        private static readonly int[] subdivisions15 = { 5, 3 };
        private static readonly int[] subdivisions12 = { 4, 3 };
        private static readonly int[] subdivisions10 = { 10, 5, 2 };

        /// <summary>
        /// Rebuilds the whole legend: clears RootCanvas and adds new TextBlocks and Paths for each
        /// enabled unit system, stacking rows in equal horizontal bands.
        /// </summary>
        private void Update()
        {
            // Not yet templated or laid out; SizeChanged will call again once there is a width.
            if (this.RootCanvas == null || this.RootCanvas.ActualWidth == 0)
                return;

            var units = new List<LinearUnitCollection>();

            // Metric always comes before imperial, so metric takes row 0 (label on top) and
            // imperial row 1 (label underneath) when both are shown.
            if (this.IsMetric && this.MetricUnits != null)
                units.Add(this.MetricUnits);

            if (this.IsImperial && this.ImperialUnits != null)
                units.Add(this.ImperialUnits);

            var margin = this.RootCanvas.Margin;
            // Clips to the canvas bounds grown by its Margin, so shadows and strokes can spill
            // into the margin but not beyond it.
            this.RootCanvas.Clip = new RectangleGeometry
            {
                Rect = new Rect(
                    -margin.Left, 
                    -margin.Top,
                    this.RootCanvas.ActualWidth + margin.Left + margin.Right,
                    this.RootCanvas.ActualHeight + margin.Top + margin.Bottom),
            };
            // Clearing happens before the empty check, so turning off both systems leaves an empty
            // pane instead of stale rows.
            this.RootCanvas.Children.Clear();

            if (units.Count == 0)
                return;

            var width = this.RootCanvas.ActualWidth;
            // Each row gets an equal share of the canvas height.
            var height = this.RootCanvas.ActualHeight / units.Count;

            // Fallback scale used when there is no map or its rectangles are empty.
            var map_scale = 1000.0;

            if (this.Map != null)
            {
                if (!this.Map.WindowRect.IsEmpty)
                {
                    if (!this.Map.ViewportRect.IsEmpty)
                    {
                        var scale_x = this.Map.WindowRect.Width / 1;
                        // Pixels per world unit: viewport width in pixels divided by window width
                        // in world units. A viewport 800 wide showing a window 8000 wide gives
                        // 0.1.
                        map_scale = this.Map.ViewportRect.Width / scale_x;
                    }
                }
            }

            // A zero-width window makes the ratio infinite; rather than draw nonsense, the canvas
            // stays cleared.
            if (double.IsNaN(map_scale) || double.IsInfinity(map_scale))
                return;

            for (int i = 0; i < units.Count; i++)
            {
                // World length spanned by the full pane width, e.g. 160 pixels at 0.1 pixels per
                // unit is 1600.
                var unit_map_width = width / map_scale;
                // Picks the largest unit in the collection not larger than that length; a null
                // result skips the row.
                var unit = this.GetUnit(unit_map_width, units[i]);

                if (unit == null)
                    continue;

                // minimum unit
                unit_map_width /= unit.Size;

                // magnitude of the unit
                var power_10 = (int)Math.Floor(Math.Log10(unit_map_width));
                // After dividing by unit.Size, the length is split into a power of ten and a
                // leading value in [1, 10); a length of 1600 in a unit of Size 1 gives power_10 3
                // and mod_10 1.6.
                var mod_10 = unit_map_width / Math.Pow(10, power_10);

                int[] subdivisions = null;

                // When the length is already between 1 and 10 of the unit, the unit's own
                // subdivision table is used and the leading value is floored to a whole number.
                if (power_10 == 0)
                {
                    subdivisions = unit.DisplaySubdivisions;
                    mod_10 = Math.Floor(mod_10);
                }
                else if (mod_10 >= 9)
                {
                    // Otherwise the leading value snaps down to the nearest of 9, 8, 7.5, 6, 5, 4,
                    // 3, 2.5, 2, 1.5, 1.2 or 1, so the bar never exceeds the pane width; 1.6
                    // becomes 1.5.
                    mod_10 = 9;
                    subdivisions = MapScalePane.subdivisions90;
                }
                else if (mod_10 >= 8)
                {
                    mod_10 = 8;
                    subdivisions = MapScalePane.subdivisions80;
                }
                else if (mod_10 >= 7.5)
                {
                    mod_10 = 7.5;
                    subdivisions = MapScalePane.subdivisions75;
                }
                else if (mod_10 >= 6)
                {
                    mod_10 = 6;
                    subdivisions = MapScalePane.subdivisions60;
                }
                else if (mod_10 >= 5)
                {
                    mod_10 = 5;
                    subdivisions = MapScalePane.subdivisions50;
                }
                else if (mod_10 >= 4)
                {
                    mod_10 = 4;
                    subdivisions = MapScalePane.subdivisions40;
                }
                else if (mod_10 >= 3)
                {
                    mod_10 = 3;
                    subdivisions = MapScalePane.subdivisions30;
                }
                else if (mod_10 >= 2.5)
                {
                    mod_10 = 2.5;
                    subdivisions = MapScalePane.subdivisions25;
                }
                else if (mod_10 >= 2)
                {
                    mod_10 = 2;
                    subdivisions = MapScalePane.subdivisions20;
                }
                else if (mod_10 >= 1.5)
                {
                    mod_10 = 1.5;
                    subdivisions = MapScalePane.subdivisions15;
                }
                else if (mod_10 >= 1.2)
                {
                    mod_10 = 1.2;
                    subdivisions = MapScalePane.subdivisions12;
                }
                else if (mod_10 >= 1)
                {
                    mod_10 = 1;
                    subdivisions = MapScalePane.subdivisions10;
                }

                // Label is the rounded length in the chosen unit, such as 1500 followed by the
                // unit abbreviation for the 1.6 example.
                var display_value = (mod_10 * Math.Pow(10, power_10)).ToString() + unit.Abbreviation;
                int subdivision_count = 0;
                
                // Turns the rounded length back into pixels: 1.5 * 10^3 * 1 * 0.1 = 150 pixels,
                // the actual drawn bar length.
                unit_map_width = mod_10 * Math.Pow(10, power_10) * unit.Size * map_scale;

                if (subdivisions != null && this.IsDisplaySubdivisions)
                {
                    foreach (var count in subdivisions)
                    {
                        // If no count leaves segments wider than 8 pixels, the last count in the
                        // table is kept. For a 150 pixel bar with table {5, 3}, 150 / 5 = 30 so 5
                        // is chosen.
                        subdivision_count = count;

                        if (unit_map_width / count > 8)
                            break;
                    }
                }

                // Labels are created fresh each rebuild and are not in the tree yet, so their
                // ActualHeight is normally zero.
                var labels = this.UpdateTextBlocks(display_value);

                // A null third path means no subdivisions, which UpdatePaths checks before drawing
                // ticks or segments.
                var paths = new Path[]
                {
                    new Path
                    {
                        Style = this.ShadowStyle,
                        RenderTransform = new TranslateTransform
                        {
                            X = this.ShadowOffset.X,
                            Y = this.ShadowOffset.Y,
                        },
                    },
                    new Path
                    {
                        Style = this.PrimaryStyle,
                    },
                    subdivision_count <= 0 ? null : new Path
                    {
                        Style = this.SecondaryStyle,
                    },
                };

                var text_height = labels[1].ActualHeight;

                if (text_height == 0)
                {
                    // Measures the detached label against the control's size to get its text
                    // height.
                    labels[1].Measure(new Size(this.ActualWidth, this.ActualHeight));
                    text_height = labels[1].DesiredSize.Height;
                }
                // The graphic gets the row height minus the text height; if that is no more than
                // twice the stroke, UpdatePaths draws nothing.
                this.UpdatePaths(paths, unit_map_width, height - text_height, subdivision_count);

                // Even rows put the label at the top of the band and the graphic under it; odd
                // rows put the graphic at the top and the label at the bottom, so two rows sit
                // back to back around the bars.
                if (i % 2 == 0)
                {
                    // text first
                    Canvas.SetTop(labels[0], i * height);
                    // No Canvas.Left is set, so every element starts at the left edge and the bar
                    // grows to the right.
                    Canvas.SetTop(labels[1], i * height);
                    Canvas.SetTop(paths[0], i * height + text_height);
                    Canvas.SetTop(paths[1], i * height + text_height);

                    if (paths[2] != null)
                        Canvas.SetTop(paths[2], i * height + text_height);
                }
                else
                {
                    // bar first
                    Canvas.SetTop(paths[0], i * height);
                    Canvas.SetTop(paths[1], i * height);

                    if (paths[2] != null)
                        Canvas.SetTop(paths[2], i * height);

                    // Anchors the label so its bottom meets the bottom of this row's band.
                    Canvas.SetTop(labels[0], (i + 1) * height - text_height);
                    Canvas.SetTop(labels[1], (i + 1) * height - text_height);
                }

                // Children are added shadow first, then primary, so later elements draw on top of
                // their shadows.
                RootCanvas.Children.Add(labels[0]);
                RootCanvas.Children.Add(labels[1]);

                RootCanvas.Children.Add(paths[0]);
                RootCanvas.Children.Add(paths[1]);

                if (paths[2] != null)
                    RootCanvas.Children.Add(paths[2]);
            }
        }

        /// <summary>
        /// Returns null for a null or empty collection; otherwise assumes ascending Size order.
        /// </summary>
        private UltraUnit GetUnit(double value, LinearUnitCollection units)
        {
            if (units == null || units.Count == 0)
                return null;

            var index = 0;

            // Stops at the first unit larger than value and returns the one before it. With sizes
            // 1, 10, 100 and value 50, index 2 breaks and the 10 unit is returned. A value below
            // every size returns the first unit, and one above every size returns the last.
            for (index = 1; index < units.Count; index++)
            {
                if (value < units[index].Size)
                    break;
            }

            return units[index - 1];
        }

        /// <summary>
        /// Handler subscribed through LogicalParent; panning or zooming the map changes the scale,
        /// so the legend is rebuilt.
        /// </summary>
        private void Map_WindowRectChanged(object sender, MapWindowRectChangedEventArgs e)
        {
            this.Update();
        }

        #endregion // Update
    }
}
