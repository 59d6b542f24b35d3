/*
 * Draws a map scale: for each enabled unit system it picks a unit and a round distance that fits
 * the control's width at the map's current zoom, then lays out a label and bar or line shapes on a
 * canvas. The template's presenter hosts one canvas that Update clears and rebuilds from scratch.
 * Resizes, property changes, template application and the map's window-rectangle events all lead
 * into Update. The map is found by walking the logical-parent chain, and its event subscription
 * follows changes to LogicalParent. MeasureOverride sizes the control when layout gives no bound,
 * and mouse and focus events switch visual states.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using Synetors.Controls.Maps.AutomationPeers;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// MapScalePane represents the pane that shows the scale of the map. 
    /// The pane supports the metric system, the Anglo-American system called the Imperial System and custom defined units
    /// of measurement. See the IsMetric, IsImperial, MetricUnits and ImperialUnits properties.
    /// </summary>
    [TemplatePart(Name = ContentPresenterName, Type = typeof(ContentPresenter))]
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
        #region Constructor

        public MapScalePane()
        {
            // Both systems start enabled, so a fresh pane shows two stacked scales, metric above
            // imperial.
            isMetric = true;
            isImperial = true;

            // Units are added in ascending size because GetUnit scans for the first unit larger
            // than the distance; a list out of order would make it pick the wrong unit.
            MetricUnits = new LinearUnitCollection();
            MetricUnits.Add(LinearUnitUtil.GetUnit(LinearUnitType.CM));
            MetricUnits.Add(LinearUnitUtil.GetUnit(LinearUnitType.M));
            MetricUnits.Add(LinearUnitUtil.GetUnit(LinearUnitType.KM));

            ImperialUnits = new LinearUnitCollection();
            ImperialUnits.Add(LinearUnitUtil.GetUnit(LinearUnitType.IN));
            ImperialUnits.Add(LinearUnitUtil.GetUnit(LinearUnitType.FT));
            ImperialUnits.Add(LinearUnitUtil.GetUnit(LinearUnitType.MI));

            // THIS CODE IS REQUIRED FOR CUSTOMIZING THE CONTROL STYLE AND TEMPLATE
            this.DefaultStyleKey = typeof(MapScalePane);

            // Update reads the canvas's actual width and height, so every resize triggers a full
            // rebuild of the shapes.
            this.SizeChanged += delegate(object o, System.Windows.SizeChangedEventArgs e) { Update(); };

            // Mouse and focus events only switch the template's visual states; they do not redraw
            // the scale.
            this.MouseEnter += delegate(object o, System.Windows.Input.MouseEventArgs e) { VisualStateManager.GoToState(this, MouseOverState, true); };
            this.MouseLeave += delegate(object o, System.Windows.Input.MouseEventArgs e) { VisualStateManager.GoToState(this, NormalState, true); };
            this.GotFocus += delegate(object o, RoutedEventArgs e) { VisualStateManager.GoToState(this, FocusedState, true); };
            this.LostFocus += delegate(object o, RoutedEventArgs e) { VisualStateManager.GoToState(this, UnfocusedState, true); };
        }

        #endregion

        #region Public
        #region Overrides

        protected override Size MeasureOverride(Size availableSize)
        {
            // Width-to-height factor used both ways below: a width divided by it gives a height,
            // and a height multiplied by it gives a width.
            double phi = 10 * MathUtil.PHI;

            // With unbounded height the control picks its own: one font line per enabled pane plus
            // (panes + 2) slices of width/phi. For two panes that is 2*FontSize + 4*width/phi;
            // with none enabled it is just 2*width/phi.
            if (availableSize.Height == double.PositiveInfinity)
            {
                if (availableSize.Width == double.PositiveInfinity)
                {
                    // Unbounded in both directions falls back to a 160-pixel-wide scale before the
                    // height is derived from it.
                    availableSize.Width = 160;
                }

                int panes = (IsMetric ? 1 : 0) + (IsImperial ? 1 : 0);

                availableSize.Height = FontSize * panes + (panes + 2) * availableSize.Width / phi;
            }

            // Here the height is finite, either given or just computed above, so an unbounded
            // width is derived from it.
            if (availableSize.Width == double.PositiveInfinity)
            {
                availableSize.Width = availableSize.Height * phi;
            }

            // The content's desired size is not consulted; the pane claims the whole available
            // size as adjusted above.
            return availableSize;
        }

        #endregion
        #region Properties
        #region Internal

        public ILogicalObject LogicalParent
        {
            get
            {
                return logicalParent;
            }
            set
            {
                // The handler is removed from the map reached through the old parent before the
                // parent changes; doing it afterwards would detach from the new map and leave the
                // old one calling Update.
                if (Map != null)
                {
                    Map.WindowRectChanged -= new MapWindowRectChangedEventHandler(Map_WindowRectChanged);
                }

                logicalParent = value;

                if (Map != null)
                {
                    // Map is recomputed from the new parent, so the subscription follows the
                    // nearest XamMap ancestor, and none is made when there is no such ancestor.
                    Map.WindowRectChanged += new MapWindowRectChangedEventHandler(Map_WindowRectChanged);
                }
            }
        }

        public XamMap Map
        {
            get
            {
                // Walks up the logical-parent chain until an XamMap is found and returns null when
                // the chain ends first. It is evaluated on every access; nothing is cached.
                ILogicalObject parent = LogicalParent;

                while (parent != null && !(parent is XamMap))
                {
                    parent = parent.LogicalParent;
                }

                return (XamMap)parent;
            }
        }
        #endregion
        #region Template

        public ContentPresenter ContentPresenter
        {
            get
            {
                return contentPresenter;
            }
            set
            {
                // The canvas is detached from the old presenter first because an element can be
                // the content of only one presenter; the same RootCanvas is then handed to the new
                // one.
                if (contentPresenter != null)
                {
                    contentPresenter.Content = null;
                }

                contentPresenter = value;

                if (contentPresenter != null)
                {
                    // Created once and kept across template changes, so Update always draws into
                    // the same canvas.
                    if (RootCanvas == null)
                    {
                        RootCanvas = new Canvas();
                    }

                    contentPresenter.Content = RootCanvas;
                    // Requests a redraw at once; Update returns early until layout has given the
                    // canvas a nonzero width.
                    Update();
                }
            }
        }

        /// <summary>
        /// The only drawing surface: Update clears its children on every pass and adds label and
        /// shape elements for each pane.
        /// </summary>
        private Canvas RootCanvas
        {
            get;
            set;
        }

        // Called when the template's tree is generated.
        public override void OnApplyTemplate()
        {
            // The part named "RootElement" is fetched with an as-cast, so a missing or differently
            // typed part leaves ContentPresenter null and nothing is drawn.
            base.OnApplyTemplate();

            ContentPresenter = GetTemplateChild(ContentPresenterName) as ContentPresenter;
            // Goes to Normal without transition so the initial look is set before any mouse or
            // focus event.
            VisualStateManager.GoToState(this, NormalState, false);
            Update();
        }
        #endregion
        #region Style
        // target: Path
        public Style PrimaryStyle
        {
            get
            {
                // Set on the main bar or line path (paths[1]); its StrokeThickness also becomes
                // the inset of the drawing rectangle in UpdatePaths.
                return GetValue(PrimaryStyleProperty) as Style;
            }
            set
            {
                SetValue(PrimaryStyleProperty, value);
            }
        }

        // target: Path
        public Style ShadowStyle
        {
            get
            {
                // Set on the shadow path (paths[0]), which is shifted by ShadowOffset and added to
                // the canvas before the main shapes, so it is drawn behind them.
                return GetValue(ShadowStyleProperty) as Style;
            }
            set
            {
                SetValue(ShadowStyleProperty, value);
            }
        }

        // target: Path
        public Style SecondaryStyle
        {
            get
            {
                // Set on the third path, which holds the alternate cells in Bar mode and the tick
                // marks in Line mode; that path exists only when subdivisions are drawn.
                return GetValue(SecondaryStyleProperty) as Style;
            }
            set
            {
                SetValue(SecondaryStyleProperty, value);
            }
        }

        // target: TextBlock
        public Style TextStyle
        {
            get
            {
                // Set on the foreground label text block of each pane.
                return GetValue(TextStyleProperty) as Style;
            }
            set
            {
                SetValue(TextStyleProperty, value);
            }
        }

        // target: TextBlock
        public Style TextShadowStyle
        {
            get
            {
                // Set on the label copy shifted by ShadowOffset; it is added before the label, so
                // it renders behind it.
                return GetValue(TextShadowStyleProperty) as Style;
            }
            set
            {
                SetValue(TextShadowStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the x- y- rounding radii for the corners of the bounding rectangle.
        /// </summary>
        public Point CornerRadius
        {
            get
            {
                // Defaults to (3, 3); only Bar mode uses it, as the radii of the rectangle
                // geometry.
                return (Point)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal and vertical offsets used for drawing the shadow that appears behind the content.
        /// </summary>
        public Point ShadowOffset
        {
            get
            {
                // Defaults to (2, 2); applied as a translation to both the shadow path and the
                // shadow label.
                return (Point)GetValue(ShadowOffsetProperty);
            }
            set
            {
                SetValue(ShadowOffsetProperty, value);
            }
        }
        #endregion
        #region DisplayMode
        /// <summary>
        /// Gets or sets flag indicating whether to display the scale subdivisions.
        /// </summary>
        public bool IsDisplaySubdivisions
        {
            get
            {
                // Defaults to false, in which case num_subdivisions stays 0, no secondary path is
                // created and the bar is drawn as one piece.
                return (bool)GetValue(IsDisplaySubdivisionsProperty);
            }
            set
            {
                SetValue(IsDisplaySubdivisionsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the display mode of the scale pane.
        /// </summary>
        public ScalePaneDisplayMode DisplayMode
        {
            get
            {
                // Bar and Line are drawn; any other value makes UpdatePaths throw
                // NotImplementedException.
                return (ScalePaneDisplayMode)GetValue(DisplayModeProperty);
            }
            set
            {
                SetValue(DisplayModeProperty, value);
            }
        }
        #endregion
        #region Metric

        /// <summary>
        /// Gets or sets whether to display the units in the metric system.
        /// </summary>
        public bool IsMetric
        {
            get
            {
                return isMetric;
            }
            set
            {
                // A plain field rather than a dependency property; assigning the current value
                // does nothing. Measure is invalidated because MeasureOverride's height depends on
                // the number of enabled panes.
                if (value != isMetric)
                {
                    isMetric = value;
                    InvalidateMeasure();
                    Update();
                }
            }
        }

        /// <summary>
        /// Array of units in the metric system.
        /// </summary>
        public LinearUnitCollection MetricUnits
        {
            get
            {
                return metricUnits;
            }
            set
            {
                // Only replacing the collection triggers Update here; this class does not listen
                // to edits within it. A null collection drops the metric pane.
                metricUnits = value;
                Update();
            }
        }
        #endregion
        #region Imperial

        /// <summary>
        /// Gets or sets whether to display the units in the imperial system.
        /// </summary>
        public bool IsImperial
        {
            get
            {
                return isImperial;
            }
            set
            {
                if (value != isImperial)
                {
                    // Same handling as IsMetric: a change re-measures and redraws, a repeated
                    // value is ignored.
                    isImperial = value;
                    InvalidateMeasure();
                    Update();
                }
            }
        }

        /// <summary>
        /// Array of units in the imperial system.
        /// </summary>
        public LinearUnitCollection ImperialUnits
        {
            get
            {
                return imperialUnits;
            }
            set
            {
                // Only replacing the collection triggers Update; a null collection drops the
                // imperial pane.
                imperialUnits = value;
                Update();
            }
        }
        #endregion
        #endregion
        #endregion

        #region Private

        private ILogicalObject logicalParent;

        /// <summary>
        /// These names must match the TemplateVisualState attributes on the class, or GoToState
        /// finds no state.
        /// </summary>
        private static readonly string NormalState = "Normal";
        private static readonly string MouseOverState = "MouseOver";
        private static readonly string FocusedState = "Focused";
        private static readonly string UnfocusedState = "Unfocused";

        private ContentPresenter contentPresenter;
        /// <summary>
        /// Name the template must give its ContentPresenter part.
        /// </summary>
        private const string ContentPresenterName = "RootElement";

        #region Properties

        /// <summary>
        /// Every dependency property shares OnPropertyChanged, so any change to a style, radius,
        /// offset or mode rebuilds the whole canvas.
        /// </summary>
        public static readonly DependencyProperty PrimaryStyleProperty = DependencyProperty.Register("PrimaryStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));
        public static readonly DependencyProperty ShadowStyleProperty = DependencyProperty.Register("ShadowStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));
        public static readonly DependencyProperty SecondaryStyleProperty = DependencyProperty.Register("SecondaryStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));
        public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));
        public static readonly DependencyProperty TextShadowStyleProperty = DependencyProperty.Register("TextShadowStyle", typeof(Style), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(Point), typeof(MapScalePane), new PropertyMetadata(new Point(3, 3), OnPropertyChanged));
        public static readonly DependencyProperty ShadowOffsetProperty = DependencyProperty.Register("ShadowOffset", typeof(Point), typeof(MapScalePane), new PropertyMetadata(new Point(2, 2), OnPropertyChanged));

        public static readonly DependencyProperty IsDisplaySubdivisionsProperty = DependencyProperty.Register("IsDisplaySubdivisions", typeof(bool), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode", typeof(ScalePaneDisplayMode), typeof(MapScalePane), new PropertyMetadata(OnPropertyChanged));
        #endregion

        #region Metric

        private bool isMetric;
        private LinearUnitCollection metricUnits;
        #endregion
        #region Imperial
        private bool isImperial;
        private LinearUnitCollection imperialUnits;
        #endregion
        #region Subdivisions
        /// <summary>
        /// Candidate subdivision counts for each snapped leading value, tried from most to fewest;
        /// each splits the value into round steps, e.g. 7.5 split 5 ways gives steps of 1.5 and
        /// split 3 ways gives 2.5.
        /// </summary>
        static int[] subdivisions90 = { 9, 3 };
        static int[] subdivisions80 = { 8, 4, 2 };
        static int[] subdivisions75 = { 5, 3 };
        static int[] subdivisions60 = { 6, 3 };
        static int[] subdivisions50 = { 5, 2 };
        static int[] subdivisions40 = { 8, 4, 2 };
        static int[] subdivisions30 = { 6, 3 };
        static int[] subdivisions25 = { 10, 5 };
        static int[] subdivisions20 = { 10, 5, 4 };
        static int[] subdivisions15 = { 5, 3 };
        static int[] subdivisions12 = { 4, 3 };
        static int[] subdivisions10 = { 10, 5, 2 };
        #endregion




        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MapScalePane)d).Update();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Supplies the automation peer used for this control.
            return new MapScalePaneAutomationPeer(this);
        }

        #region Update

        // Create a text block for the specified label.
        private TextBlock[] UpdateTextBlocks(string label)
        {
            // Builds the same shadow-and-label pair that Update creates inline, with the shadow
            // first so it sits behind.
            TextBlock[] text_blocks = new TextBlock[]
                {
                    new TextBlock()
                    {
                        Style = TextShadowStyle,
                        Text = label,
                        RenderTransform = new TranslateTransform()
                        {
                            X = ShadowOffset.X,
                            Y = ShadowOffset.Y
                        }
                    },
                    new TextBlock()
                    {
                        Style = TextStyle,
                        Text = label,
                    }
                };

            return text_blocks;
        }

        // Create path representing shape description of the scale pane.
        private void UpdatePaths(Path[] paths, double width, double height, int subdivision_count)
        {
            // The primary stroke thickness is the inset on each side, keeping the drawn shapes
            // within the given width and height.
            double half_border = paths[1].StrokeThickness;

            // When the height leaves no room inside the inset, the shapes are left without
            // geometry.
            if (height <= 2 * half_border)
            {
                return; // invalid state, not enough place to show (too small window) probably will be valid eventually with maximized window
            }

            // Example: width 120, height 20, thickness 1 gives a rectangle at (1, 1) sized 118 by
            // 18.
            Rect rect = new Rect(half_border, half_border, width - 2 * half_border, height - 2 * half_border);

            switch (DisplayMode)
            {
                case ScalePaneDisplayMode.Bar:
                    {
                        // draw the background bar
                        if (paths[1] != null)
                        {
                            paths[1].Data = new RectangleGeometry()
                            {
                                Rect = rect,
                                RadiusX = CornerRadius.X,
                                RadiusY = CornerRadius.Y,
                            };
                        }

                        // With subdivisions both paths carry the same rounded rectangle, each
                        // clipped to alternating cells. For 4 cells over width 100, cells start 0,
                        // 25, 50, 75 from the left; cells 0 and 2 go to paths[1], cells 1 and 3 to
                        // paths[2].
                        if (paths[2] != null)
                        {
                            // paths[1] is the chess board; paths[2] is the frame
                            paths[1].Clip = new GeometryGroup();
                            paths[2].Data = GeometryUtil.Duplicate(paths[1].Data);
                            paths[2].Clip = new GeometryGroup();

                            double subunit_width = rect.Width / subdivision_count;

                            for (int i = 0; i < subdivision_count; i++)
                            {
                                // share
                                double share = (double)(i) / subdivision_count;

                                // rectangle
                                Rect left_rect = new Rect(rect.Left + share * rect.Width, rect.Top, subunit_width, rect.Height);

                                RectangleGeometry left_rectangle_geometry = new RectangleGeometry()
                                {
                                    Rect = left_rect
                                };

                                ((GeometryGroup)paths[1 + (i % 2)].Clip).Children.Add(left_rectangle_geometry);
                            }
                        }

                        // The shadow copies the primary geometry without the clips, so it outlines
                        // the whole bar.
                        if (paths[0] != null)
                        {
                            paths[0].Data = GeometryUtil.Duplicate(paths[1].Data);
                        }

                        break;
                    }
                case ScalePaneDisplayMode.Line:
                    {
                        // Line mode draws an open bracket: down the left edge, across the bottom,
                        // up the right edge.
                        if (paths[1] != null)
                        {
                            paths[1].Data = new PathGeometry();
                            paths[1].Clip = null;

                            PathFigure segment2 = new PathFigure()
                            {
                                IsClosed = false,
                                IsFilled = false,
                                StartPoint = new Point(rect.Left, rect.Top)
                            };

                            segment2.Segments.Add(new LineSegment()
                            {
                                Point = new Point(rect.Left, rect.Bottom)
                            });

                            segment2.Segments.Add(new LineSegment()
                            {
                                Point = new Point(rect.Right, rect.Bottom)
                            });

                            segment2.Segments.Add(new LineSegment()
                            {
                                Point = new Point(rect.Right, rect.Top)
                            });

                            ((PathGeometry)paths[1].Data).Figures.Add(segment2);

                            if (paths[0] != null)
                            {
                                paths[0].Data = GeometryUtil.Duplicate(paths[1].Data);
                            }
                        }

                        if (paths[2] != null)
                        {
                            paths[2].Data = new PathGeometry();
                            paths[1].Clip = null;

                            for (int i = 1; i < subdivision_count; i++)
                            {
                                // Ticks sit only at inner boundaries, i from 1 to count - 1,
                                // rising half the height from the bottom. For 4 cells with left 1
                                // and width 100, x is 26, 51 and 76.
                                double x = rect.Left + rect.Width * i / subdivision_count;

                                PathFigure segment = new PathFigure()
                                {
                                    IsClosed = false,
                                    IsFilled = false,
                                    StartPoint = new Point(x, rect.Bottom)
                                };

                                segment.Segments.Add(new LineSegment()
                                {
                                    Point = new Point(x, rect.Bottom - rect.Height * 0.5)
                                });

                                ((PathGeometry)paths[2].Data).Figures.Add(segment);

                                // The shadow gets a copy of each tick appended to the bracket
                                // copied above.
                                if (paths[0] != null)
                                {
                                    ((PathGeometry)paths[0].Data).Figures.Add(PathFigureUtil.Duplicate(segment));
                                }
                            }
                        }

                        break;
                    }
                default:
                    {
                        // Any display mode other than Bar or Line ends the rebuild with an
                        // exception.
                        throw new NotImplementedException(DisplayMode.ToString());
                    }
            }
        }

        private void Update()
        {
            // Before the template is applied or before first layout there is nothing to size the
            // scale against.
            if (RootCanvas == null || RootCanvas.ActualWidth == 0)
            {
                return; // no update while control is not fully instantiated
            }

            // determine the active units
            List<LinearUnitCollection> combos = new List<LinearUnitCollection>();

            // The order of adding decides the stacking order: metric is the upper pane when both
            // are on.
            if (IsMetric == true && MetricUnits != null)
            {
                combos.Add(MetricUnits);
            }

            if (IsImperial == true && ImperialUnits != null)
            {
                combos.Add(ImperialUnits);
            }

            // prepare canvas
            Thickness margin = RootCanvas.Margin;

            // The clip extends past the canvas by its margin on each side, so shapes may spill
            // into the margin but no further.
            RootCanvas.Clip = new RectangleGeometry()
            {
                Rect = new Rect(-margin.Left, -margin.Top, RootCanvas.ActualWidth + margin.Left + margin.Right, RootCanvas.ActualHeight + margin.Top + margin.Bottom)
            };

            // Children are cleared before the early returns below, so with no units or a bad scale
            // the canvas ends up empty.
            RootCanvas.Children.Clear();

            if (combos.Count == 0)
            {
                return; // no active unit combinations
            }

            // prepare units
            double width = RootCanvas.ActualWidth;
            // Each enabled system gets an equal share of the height.
            double pane_height = RootCanvas.ActualHeight / combos.Count;

            // Pixels per map unit, taken as viewport width over window width; 1000 is used when
            // there is no map or either rectangle is empty.
            double scale_ratio = 1000;


            if (this.Map != null)
            {
                Rect wRect = this.Map.WindowRect;
                if (!wRect.IsEmpty)
                {
                    Rect vRect = this.Map.ViewportRect;
                    if (!vRect.IsEmpty)
                    {
                        Rect windowWorldRect = this.Map.WindowRect;
                        double windowWidth = windowWorldRect.Width;
                        double viewportWidth = Map.ViewportRect.Width;

                        scale_ratio = viewportWidth / windowWidth;
                    }
                }
            }


            // A zero window width, for example, gives an infinite ratio; the pass stops and leaves
            // the canvas empty.
            if (double.IsNaN(scale_ratio) ||
                double.IsInfinity(scale_ratio) == true)
            {
                return;
            }

            for (int panel_index = 0; panel_index < combos.Count; panel_index++)
            {
                // Converts the full pane width into map distance. Example: width 200 at ratio 0.05
                // gives 4000.
                double distance_repr = width / scale_ratio; // distance in displayed pixels to show

                // determine the unit marks
                UltraUnit unit = GetUnit(distance_repr, combos[panel_index]);

                // A null or empty unit collection yields no unit, and that pane is left blank.
                if (unit == null)
                {
                    continue;
                }

                // Distance expressed in the chosen unit, then split into a power of ten n and a
                // leading value in [1, 10). Example: 3700 gives n = 3 and 3.7.
                distance_repr /= unit.Size;

                int n = (int)Math.Floor(Math.Log10(distance_repr));
                double distance_repr_normalized = distance_repr / Math.Pow(10, n);

                // normalize and determine subdivisions
                int[] subdivisions = null;

                if (n == 0)
                {
                    // For n = 0 the leading value is floored to an integer (3.7 becomes 3) and the
                    // unit's own subdivision list is used.
                    subdivisions = unit.DisplaySubdivisions;

                    distance_repr_normalized = Math.Floor(distance_repr_normalized);
                }
                else if (distance_repr_normalized >= 9)
                {
                    // Otherwise the leading value snaps down along 9, 8, 7.5, 6, 5, 4, 3, 2.5, 2,
                    // 1.5, 1.2, 1; 3.7 becomes 3 with counts {6, 3}. Snapping down keeps the scale
                    // no wider than the pane.
                    distance_repr_normalized = 9;
                    subdivisions = subdivisions90;
                }
                else if (distance_repr_normalized >= 8)
                {
                    distance_repr_normalized = 8;
                    subdivisions = subdivisions80;
                }
                else if (distance_repr_normalized >= 7.5)
                {
                    distance_repr_normalized = 7.5;
                    subdivisions = subdivisions75;
                }
                else if (distance_repr_normalized >= 6)
                {
                    distance_repr_normalized = 6;
                    subdivisions = subdivisions60;
                }
                else if (distance_repr_normalized >= 5)
                {
                    distance_repr_normalized = 5;
                    subdivisions = subdivisions50;
                }
                else if (distance_repr_normalized >= 4)
                {
                    distance_repr_normalized = 4;
                    subdivisions = subdivisions40;
                }
                else if (distance_repr_normalized >= 3)
                {
                    distance_repr_normalized = 3;
                    subdivisions = subdivisions30;
                }
                else if (distance_repr_normalized >= 2.5)
                {
                    distance_repr_normalized = 2.5;
                    subdivisions = subdivisions25;
                }
                else if (distance_repr_normalized >= 2)
                {
                    distance_repr_normalized = 2;
                    subdivisions = subdivisions20;
                }
                else if (distance_repr_normalized >= 1.5)
                {
                    distance_repr_normalized = 1.5;
                    subdivisions = subdivisions15;
                }
                else if (distance_repr_normalized >= 1.2)
                {
                    distance_repr_normalized = 1.2;
                    subdivisions = subdivisions12;
                }
                else if (distance_repr_normalized >= 1)
                {
                    distance_repr_normalized = 1;
                    subdivisions = subdivisions10;
                }

                // Example: 3 * 10^3 gives the label "3000" plus the unit abbreviation; with n = -1
                // the same value gives 0.3.
                double exact_number = distance_repr_normalized * Math.Pow(10, n);
                string label = exact_number.ToString() + unit.Abbreviation;

                int num_subdivisions = 0;

                // Converts the rounded value back to pixels; since the leading value was snapped
                // down, it does not exceed the pane width.
                distance_repr = distance_repr_normalized * Math.Pow(10, n) * unit.Size * scale_ratio;

                // Takes the first count that leaves more than 8 pixels per subdivision, or the
                // last one if none does. With {6, 3}: 150 px gives 25 per cell, so 6; 40 px gives
                // 6.7, then 13.3, so 3.
                if (subdivisions != null && IsDisplaySubdivisions == true)
                {
                    for (int i = 0; i < subdivisions.Length; i++)
                    {
                        num_subdivisions = subdivisions[i];

                        if (distance_repr / num_subdivisions > 8)
                        {
                            break;
                        }
                    }
                }

                TextBlock[] text_blocks = new TextBlock[]
                {
                    new TextBlock()
                    {
                        Style = TextShadowStyle,
                        Text = label,
                        RenderTransform = new TranslateTransform()
                        {
                            X = ShadowOffset.X,
                            Y = ShadowOffset.Y
                        }
                    },
                    new TextBlock()
                    {
                        Style = TextStyle,
                        Text = label,
                    },
                };

                // UpdatePaths relies on this layout: index 0 shadow, 1 primary, 2 secondary, which
                // is null when no subdivisions are drawn.
                Path[] paths = new Path[]
                {
                    new Path()
                    {
                        Style = ShadowStyle,
                        RenderTransform = new TranslateTransform()
                        {
                            X = ShadowOffset.X,
                            Y = ShadowOffset.Y
                        }
                    },
                    new Path()
                    {
                        Style = PrimaryStyle,
                    },
                    (num_subdivisions > 0)
                        ? new Path()
                        {
                            Style = SecondaryStyle,
                        }
                        : null,
                };

                // measure-arrange
                double label_height = text_blocks[1].ActualHeight;

                // A new text block not yet in the tree reports height 0, so it is measured against
                // the control's size to get the label line height.
                if (label_height == 0)
                {
                    text_blocks[1].Measure(new Size(ActualWidth, ActualHeight));
                    label_height = text_blocks[1].DesiredSize.Height;
                }

                // The shapes fill the pane height left after the label line.
                UpdatePaths(paths, distance_repr, pane_height - label_height, num_subdivisions);

                // Even panes put the label above the shapes, odd panes below, so two panes keep
                // their labels on the outer edges. Example with pane height 30 and label 12: pane
                // 0 label at 0 and shapes at 12; pane 1 shapes at 30 and label at 48.
                if (panel_index % 2 == 0)
                {
                    Canvas.SetTop(text_blocks[0], panel_index * pane_height);
                    Canvas.SetTop(text_blocks[1], panel_index * pane_height);
                    Canvas.SetTop(paths[0], panel_index * pane_height + label_height);
                    Canvas.SetTop(paths[1], panel_index * pane_height + label_height);

                    if (paths[2] != null)
                    {
                        Canvas.SetTop(paths[2], panel_index * pane_height + label_height);
                    }
                }
                else
                {
                    Canvas.SetTop(paths[0], panel_index * pane_height);
                    Canvas.SetTop(paths[1], panel_index * pane_height);

                    if (paths[2] != null)
                    {
                        Canvas.SetTop(paths[2], panel_index * pane_height);
                    }

                    Canvas.SetTop(text_blocks[0], (panel_index + 1) * pane_height - label_height);
                    Canvas.SetTop(text_blocks[1], (panel_index + 1) * pane_height - label_height);
                }

                // Later children render on top: shadow label, label, shadow path, primary path,
                // then secondary path.
                RootCanvas.Children.Add(text_blocks[0]);
                RootCanvas.Children.Add(text_blocks[1]);
                RootCanvas.Children.Add(paths[0]);
                RootCanvas.Children.Add(paths[1]);

                if (paths[2] != null)
                {
                    RootCanvas.Children.Add(paths[2]);
                }
            }
        }
        #endregion

        #region Helpers

        private UltraUnit GetUnit(double value, LinearUnitCollection units)
        {
            // A missing or empty list returns null, which makes Update skip the pane.
            if (units == null || units.Count == 0)
            {
                return null;
            }

            int i = 0;

            // Returns the unit just below the first larger one. With sizes 1, 100, 1000 and value
            // 250 the loop stops at index 2 and returns the 100 unit; a value under all sizes
            // returns the first, one over all sizes the last.
            for (i = 1; i < units.Count; i++)
            {
                if (value < units[i].Size)
                {
                    break;
                }
            }

            return units[i - 1];
        }
        #endregion
        #region Event Handlers

        private void Map_WindowRectChanged(object sender, MapWindowRectChangedEventArgs e)
        {
            // Any change to the map's window rectangle redraws the scale; the subscription is
            // managed by the LogicalParent setter.
            Update();
        }
        #endregion
        #endregion
    }
}
