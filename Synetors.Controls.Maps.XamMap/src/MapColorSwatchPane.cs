using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a control that visualizes colors associated with values in a <see cref="XamMap"/> control.
    /// </summary>
    [System.Windows.TemplatePart(Name = "RootElement", Type = typeof(ContentPresenter))]
    [System.Windows.TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [System.Windows.TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [System.Windows.TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [System.Windows.TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [System.Windows.StyleTypedProperty(Property = "LeaderStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
    [System.Windows.StyleTypedProperty(Property = "SwatchStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
    [System.Windows.StyleTypedProperty(Property = "ShadowStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
    [System.Windows.StyleTypedProperty(Property = "TextStyle", StyleTargetType = typeof(System.Windows.Controls.TextBlock))]
    [System.Windows.StyleTypedProperty(Property = "TextShadowStyle", StyleTargetType = typeof(System.Windows.Controls.TextBlock))]
    public sealed class MapColorSwatchPane : ContentControl, ILogicalObject
    {
        private ILogicalObject logicalParent;

        private const string ContentPresenterName = "RootElement";

        private ContentPresenter contentPresenter;
        /// <summary>
        /// Stays null until a template supplies a presenter. Every Update call is guarded for that
        /// case.
        /// </summary>
        private MapColorSwatchContent ColorSwatchContent;

        private static readonly string NormalState = "Normal";
        private static readonly string MouseOverState = "MouseOver";

        private static readonly string FocusedState = "Focused";
        private static readonly string UnfocusedState = "Unfocused";
        /// <summary>
        /// Identifies the <see cref="LabelMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelModeProperty = DependencyProperty.Register("LabelMode",
            typeof(MapColorSwatchPaneLabelMode), typeof(MapColorSwatchPane), new PropertyMetadata(MapColorSwatchPaneLabelMode.Top, new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="LabelFormatString"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelFormatStringProperty = DependencyProperty.Register("LabelFormatString",
            typeof(string), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="DisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode",
            typeof(ColorSwatchPaneDisplayMode), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="ShadowOffset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShadowOffsetProperty = DependencyProperty.Register("ShadowOffset",
            typeof(Point), typeof(MapColorSwatchPane), new PropertyMetadata(new Point(2, 2), new PropertyChangedCallback(OnPropertyChanged)));


        /// <summary>
        /// Identifies the <see cref="CornerRadius"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius",
            typeof(Point), typeof(MapColorSwatchPane), new PropertyMetadata(new Point(3, 3), new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="LeaderStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LeaderStyleProperty = DependencyProperty.Register("LeaderStyle",
            typeof(Style), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="SwatchStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SwatchStyleProperty = DependencyProperty.Register("SwatchStyle",
            typeof(Style), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="ShadowStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShadowStyleProperty = DependencyProperty.Register("ShadowStyle",
            typeof(Style), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="TextStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle",
            typeof(Style), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="TextShadowStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextShadowStyleProperty = DependencyProperty.Register("TextShadowStyle",
            typeof(Style), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="Layer"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LayerProperty = DependencyProperty.Register("Layer",
            typeof(MapLayer), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnLayerChanged)));

        /// <summary>
        /// Identifies the <see cref="LayerName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LayerNameProperty = DependencyProperty.Register("LayerName",
            typeof(string), typeof(MapColorSwatchPane), new PropertyMetadata(new PropertyChangedCallback(OnLayerNameChanged)));


        /// <summary>
        /// Constructs and initializes a new instance of a <see cref="MapColorSwatchPane"/> class.
        /// </summary>
        public MapColorSwatchPane()
        {
            var magicColTheSecond = new BrushCollection();

            DefaultStyleKey = typeof(MapColorSwatchPane);

            MouseEnter += (o, e) => VisualStateManager.GoToState(this, MouseOverState, true);
            MouseLeave += (o, e) => VisualStateManager.GoToState(this, NormalState, true);
            GotFocus += (o, e) => VisualStateManager.GoToState(this, FocusedState, true);
            LostFocus += (o, e) => VisualStateManager.GoToState(this, UnfocusedState, true);
        }

        #region ILogicalObject Implementation

        /// <summary>
        /// Gets/sets the <see cref="ILogicalObject"/> that contains this instance.
        /// </summary>
        public ILogicalObject LogicalParent
        {
            get { return this.logicalParent; }
            // Map is derived from logicalParent, so the old map has to be unsubscribed before the
            // field changes. After the assignment, Map resolves against the new parent.
            set
            {
                // update subscriptions to changes which propagate through ILogicalObject
                if (this.Map != null)
                {
                    this.Map.LayersChanged -= new MapLayersChangedEventHandler(Map_LayersChanged);

                    // and clear this pane's layer if the logical tree is changing
                    if (LayerName != null) Layer = null;
                }

                this.logicalParent = value;

                if (this.Map != null)
                {
                    // Layer changes on the new map re-resolve LayerName through Map_LayersChanged.
                    this.Map.LayersChanged += new MapLayersChangedEventHandler(Map_LayersChanged);

                    // update
                    if (Map != null && LayerName != null) Layer = this.Map.Layers[LayerName];
                }

                // The swatch is redrawn even when no layer changed, because the parent map may
                // differ.
                if (ColorSwatchContent != null)
                    ColorSwatchContent.Update();
            }
        }

        /// <summary>
        /// Gets a reference to the <see cref="XamMap"/> that contains this instance.
        /// </summary>
        public XamMap Map
        {
            // Walks up the logical parents until it finds a XamMap. Returns null when there is no
            // such ancestor, or when LogicalParent is null.
            get
            {
                ILogicalObject parent = this.LogicalParent;
                while (parent != null && !(parent is XamMap))
                    parent = parent.LogicalParent;

                return (XamMap)parent;
            }
        }

        #endregion // ILogicalObject Implementation

        #region LabelMode
        /// <summary>
        /// This callback is shared by all appearance properties. Changes made before the template
        /// is applied are not lost, because OnApplyTemplate and the ContentPresenter setter run
        /// Update themselves.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as MapColorSwatchPane).ColorSwatchContent != null)
                (d as MapColorSwatchPane).ColorSwatchContent.Update();
        }

        /// <summary>
        /// Gets/sets a value indicating how labels will appear in the color swatch.
        /// </summary>
        public MapColorSwatchPaneLabelMode LabelMode
        {
            get { return (MapColorSwatchPaneLabelMode)GetValue(LabelModeProperty); }
            set { SetValue(LabelModeProperty, value); }
        }
        #endregion // LabelMode

        #region LabelFormatString

        /// <summary>
        /// No default is registered, so the value stays null until it is set.
        /// </summary>
        public string LabelFormatString
        {
            get { return GetValue(LabelFormatStringProperty) as string; }
            set { SetValue(LabelFormatStringProperty, value); }
        }
        #endregion // LabelFormatString

        #region DisplayMode

        /// <summary>
        /// No default is registered, so the default value of the ColorSwatchPaneDisplayMode enum
        /// applies.
        /// </summary>
        public ColorSwatchPaneDisplayMode DisplayMode
        {
            get { return (ColorSwatchPaneDisplayMode)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }
        #endregion // DisplayMode

        #region ShadowOffset

        /// <summary>
        /// Gets/sets the offset of the Swatch graphic's shadow.
        /// </summary>
        public Point ShadowOffset
        {
            // X and Y are separate offsets. The default is (2, 2).
            get { return (Point)GetValue(ShadowOffsetProperty); }
            set { SetValue(ShadowOffsetProperty, value); }
        }
        #endregion // ShadowOffset

        #region CornerRadius

        /// <summary>
        /// Gets/sets the size of the Swatch graphic's rounded corners.
        /// </summary>
        public Point CornerRadius
        {
            // X and Y are separate radii, which allows elliptical corners. The default is (3, 3).
            get { return (Point)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        #endregion // CornerRadius

        #region LeaderStyle

        /// <summary>
        /// Gets/sets the style of the line that connects the swatch to the map location represented by the label.
        /// </summary>
        public Style LeaderStyle
        {
            get { return GetValue(LeaderStyleProperty) as Style; }
            set { SetValue(LeaderStyleProperty, value); }
        }
        #endregion // LeaderStyle

        #region SwatchStyle

        /// <summary>
        /// Gets/sets the style of the color swatch.
        /// </summary>
        public Style SwatchStyle
        {
            get { return GetValue(SwatchStyleProperty) as Style; }
            set { SetValue(SwatchStyleProperty, value); }
        }
        #endregion // SwatchStyle

        #region ShadowStyle

        /// <summary>
        /// Gets/sets the style of the shadow of the Swatch graphic.
        /// </summary>
        public Style ShadowStyle
        {
            get { return GetValue(ShadowStyleProperty) as Style; }
            set { SetValue(ShadowStyleProperty, value); }
        }
        #endregion // ShadowStyle

        #region TextStyle

        /// <summary>
        /// Gets/sets the style of text associated with value range displayed in the swatch.
        /// </summary>
        public Style TextStyle
        {
            get { return GetValue(TextStyleProperty) as Style; }
            set { SetValue(TextStyleProperty, value); }
        }
        #endregion // TextStyle

        #region TextShadowStyle

        /// <summary>
        /// Gets/sets the style of the shadow of the text associated with value range displayed in the swatch.
        /// </summary>
        public Style TextShadowStyle
        {
            get { return GetValue(TextShadowStyleProperty) as Style; }
            set { SetValue(TextShadowStyleProperty, value); }
        }
        #endregion // TextShadowStyle

        #region Template Part Implementations

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Assigning through the setter moves the swatch into the new presenter and creates the
            // swatch on first use.
            ContentPresenter = this.GetTemplateChild(ContentPresenterName) as ContentPresenter;

            // Starts in the Normal state without a transition. The mouse and focus handlers in the
            // constructor drive the later state changes.
            VisualStateManager.GoToState(this, NormalState, false);

            // prepare the swatch
            if (ColorSwatchContent != null)
                ColorSwatchContent.Update();
        }
        #endregion // Template Part Implementations

        #region Methods

        public ContentPresenter ContentPresenter
        {
            get { return contentPresenter; }
            private set
            {
                // The swatch is detached from the previous presenter so the same element can be
                // hosted by the new one. A WPF element can have only one visual parent.
                if (contentPresenter != null)
                    contentPresenter.Content = null;

                contentPresenter = value;

                if (contentPresenter != null)
                {
                    // lazily create the swatch
                    if (ColorSwatchContent == null)
                        ColorSwatchContent = new MapColorSwatchContent() { ColorSwatchPane = this };

                    // prepare the parent for the new level swatch
                    contentPresenter.Content = ColorSwatchContent;
                    // The swatch needs an update after being placed, because earlier property
                    // changes were skipped while it did not exist.
                    ColorSwatchContent.Update();
                }
            }
        }
        #endregion // Methods

        #region Layer

        public MapLayer Layer
        {
            get { return (MapLayer)GetValue(LayerProperty); }
            set { SetValue(LayerProperty, value); }
        }

        private static void OnLayerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MapColorSwatchPane pane = (d as MapColorSwatchPane);

            // The as-casts yield null for a missing layer and for a value that is not a MapLayer.
            MapLayer oldLayer = e.OldValue != null ? e.OldValue as MapLayer : null;
            MapLayer newLayer = e.NewValue != null ? e.NewValue as MapLayer : null;

            // Unsubscribing stops updates from a layer that is no longer shown. It also removes
            // the old layer's references to this pane.
            if (oldLayer != null)
            {
                oldLayer.ValueScaleChanged -= pane.Layer_ValueScaleChanged;
                oldLayer.BrushesChanged -= pane.Layer_BrushesChanged;
            }

            // Scale and brush changes on the layer redraw the swatch without Layer itself
            // changing.
            if (newLayer != null)
            {
                newLayer.ValueScaleChanged += pane.Layer_ValueScaleChanged;
                newLayer.BrushesChanged += pane.Layer_BrushesChanged;
            }

            if (pane.ColorSwatchContent != null)
                pane.ColorSwatchContent.Update();
        }

        #endregion

        #region LayerName

        public string LayerName
        {
            get { return (string)GetValue(LayerNameProperty); }
            set { SetValue(LayerNameProperty, value); }
        }

        static void OnLayerNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MapColorSwatchPane pane = (d as MapColorSwatchPane);
            // Resolves only while the pane is attached to a map. Otherwise the LogicalParent
            // setter resolves the name later. Setting LayerName to null leaves the current Layer
            // unchanged.
            if (pane.Map != null && pane.LayerName != null) pane.Layer = pane.Map.Layers[pane.LayerName];
        }
        #endregion

        #region Event Handlers

        private void Layer_ValueScaleChanged(object sender, MapValueScaleChangedEventArgs e)
        {
            if (ColorSwatchContent != null)
                ColorSwatchContent.Update();
        }

        private void Layer_BrushesChanged(object sender, MapBrushesChangedEventArgs e)
        {
            if (ColorSwatchContent != null)
                ColorSwatchContent.Update();
        }

        private void Map_LayersChanged(object sender, MapLayersChangedEventArgs e)
        {
            // The name is looked up again whenever the map's layer collection changes, so Layer
            // follows whichever layer currently has that name.
            if (Map != null && LayerName != null) Layer = Map.Layers[LayerName];
        }

        #endregion // Event Handlers

        /// <summary>
        /// Returns class specific <see cref="Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer"/> implementation to the call to OnCreateAutomationPeer().
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer(this);
        }
    }
}
