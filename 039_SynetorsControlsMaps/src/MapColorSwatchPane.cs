#region Using directives

using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Shapes;
using Synetors.Controls.Maps.AutomationPeers;

#endregion // Using directives

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents the contained displayed within a <see cref="XamMap"/>.
    /// </summary>
	[TemplatePart(Name="RootElement", Type=typeof(ContentPresenter))]
	[TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
	[TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
	[StyleTypedProperty(Property = "LeaderStyle", StyleTargetType = typeof(Path))]
	[StyleTypedProperty(Property = "SwatchStyle", StyleTargetType = typeof(Path))]
	[StyleTypedProperty(Property = "ShadowStyle", StyleTargetType = typeof(Path))]
	[StyleTypedProperty(Property = "TextStyle", StyleTargetType = typeof(TextBlock))]
	[StyleTypedProperty(Property = "TextShadowStyle", StyleTargetType = typeof(TextBlock))]
    public sealed class MapColorSwatchPane : ContentControl, ILogicalObject
    {
        #region Constants

        /// <summary>
        /// This has to stay equal to the name in the TemplatePart attribute and in the control
        /// template.
        /// </summary>
        private const string ContentPresenterName = "RootElement";

        #endregion // Constants

        #region Fields

        private ILogicalObject _logicalParent;

        #endregion // Fields

        #region Properties

		/// <summary>
		/// When the parent changes, the pane stops listening to the old map's LayersChanged before
		/// it starts listening to the new map's. This keeps it from being subscribed to a map it no
		/// longer belongs to, and keeps the old map's event from holding a reference to the pane.
		/// </summary>
		public ILogicalObject LogicalParent
		{
			set
			{
				// Map is found by walking up from the current parent, so this cleanup has to run
				// before _logicalParent is replaced. Afterwards Map would already point at the new
				// map.
				if (this.Map != null)
				{
					Map.LayersChanged -= new MapLayersChangedEventHandler(Map_LayersChanged);
					if (LayerName != null)
					{
						// Clearing Layer runs OnLayerChanged, which removes this pane's
						// ValueScaleChanged and BrushesChanged handlers from the old map's layer.
						// This happens only when the layer is chosen by LayerName. A layer
						// assigned directly through Layer is kept when the parent changes.
						Layer = null;
					}
				}

				// From here on, Map refers to the XamMap found through the new parent chain, or
				// null if there is none.
				_logicalParent = value;

				if (this.Map != null)
				{					
					// A layer chosen by name is resolved again whenever the new map's layers
					// change. See Map_LayersChanged.
					Map.LayersChanged += new MapLayersChangedEventHandler(Map_LayersChanged);
					if (this.Map != null && LayerName != null)
					{
						// This looks the named layer up in the new map. If LayerName is set before
						// the pane has a map, this is the point where the name first takes effect.
						Layer = Map.Layers[LayerName];
					}
				}

				// ColorSwatchContent exists only once the template has supplied RootElement.
				// Before that there is nothing to refresh, and the ContentPresenter setter will
				// update the content when it is created.
				if (this.ColorSwatchContent != null)
				{
					this.ColorSwatchContent.Update();

				}
			}
			get
			{
				return _logicalParent;
			}
		}

        /// <summary>
        /// Gets the <see cref="XamMap"/> reference containing this element.
        /// </summary>
        /// <value>A reference to the <see cref="XamMap"/>.</value>
        public XamMap Map
        {
            get
            {
				// This walks up the ILogicalObject chain to the first XamMap. The pane can
				// therefore sit inside other logical objects within the map and still find it. It
				// returns null while the pane has no parent or no XamMap above it.
				ILogicalObject p = LogicalParent;
				while (p != null && !(p is XamMap))
				{
					p = p.LogicalParent;
				}
                return p as XamMap;
            }
        }
        #endregion // Properties

		#region LabelMode

		/// <summary>
		/// Identifies the <see cref="LabelMode"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="LabelMode"/> dependency property.</value>
		public static readonly DependencyProperty LabelModeProperty = DependencyProperty.Register("LabelMode",
			typeof(MapColorSwatchPaneLabelMode), typeof(MapColorSwatchPane),
			new PropertyMetadata(MapColorSwatchPaneLabelMode.Top, new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// All appearance properties share this callback, so a change to any of them rebuilds the
		/// content through Update. Before the template is applied there is no content to rebuild.
		/// </summary>
		private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapColorSwatchPane l = d as MapColorSwatchPane;
			if (l.ColorSwatchContent != null)
				l.ColorSwatchContent.Update();
		}

		/// <summary>
		/// Gets or sets the <see cref="MapColorSwatchPaneLabelMode"/> used for labels.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="MapColorSwatchPaneLabelMode"/> enumeration contains members that specify how labels 
		/// in the <see cref="MapColorSwatchPane"/> should be positioned. The default value of the 
		/// <b>LabelMode</b> property is the <see cref="MapColorSwatchPaneLabelMode.Top"/> member.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="MapColorSwatchPaneLabelMode"/> used for labels.
		/// </value>
		public MapColorSwatchPaneLabelMode LabelMode
		{
			get { return (MapColorSwatchPaneLabelMode)GetValue(LabelModeProperty); }
			set { SetValue(LabelModeProperty, value); }
		}

		#endregion //LabelMode

		#region LabelFormatString

		/// <summary>
		/// Identifies the <see cref="LabelFormatString"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="LabelFormatString"/> dependency property.</value>
		public static readonly DependencyProperty LabelFormatStringProperty = DependencyProperty.Register("LabelFormatString",
			typeof(string), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the formatting string used for labels.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="string"/> specified by the <b>LabelFormatString</b> property can be used to 
		/// format the labels in the <see cref="MapColorSwatchPane"/>. The default value of the 
		/// <b>LabelFormatString</b> property is null.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="string"/> specified by the <b>LabelFormatString</b> property is used to format 
		/// the labels in the <see cref="MapColorSwatchPane"/>.
		/// </value>
		public string LabelFormatString
		{
			get { return GetValue(LabelFormatStringProperty) as string; }
			set { SetValue(LabelFormatStringProperty, value); }
		}

		#endregion // LabelFormatString

		#region DisplayMode

		/// <summary>
		/// Identifies the <see cref="DisplayMode"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="DisplayMode"/> dependency property.</value>
		public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode",
			typeof(ColorSwatchPaneDisplayMode), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the <see cref="ColorSwatchPaneDisplayMode"/> used for displaying swatches.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="ColorSwatchPaneDisplayMode"/> enumeration contains members that specify how swatches 
		/// in the <see cref="MapColorSwatchPane"/> should be displayed. The default value of the <b>DisplayMode</b> \
		/// property is the <see cref="ColorSwatchPaneDisplayMode.Palette"/> member.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="ColorSwatchPaneDisplayMode"/> used for displaying swatches.
		/// </value>
		public ColorSwatchPaneDisplayMode DisplayMode
		{
			get { return (ColorSwatchPaneDisplayMode)GetValue(DisplayModeProperty); }
			set { SetValue(DisplayModeProperty, value); }
		}

		#endregion // DisplayMode

		#region ShadowOffset

		/// <summary>
		/// Identifies the <see cref="ShadowOffset"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="ShadowOffset"/> dependency property.</value>
		public static readonly DependencyProperty ShadowOffsetProperty = DependencyProperty.Register("ShadowOffset",
			typeof(Point), typeof(MapColorSwatchPane),
			new PropertyMetadata((object)new Point(2, 2), new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the shadow offset of the <see cref="MapColorSwatchPane"/> shadow.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="Point"/> specified by the <b>ShadowOffset</b> property can be used to 
		/// set the horizontal and vertical offsets of the shadow render for the 
		/// <see cref="MapColorSwatchPane"/>. The default value of the 
		/// <b>ShadowOffset</b> property is a <see cref="Point"/> with a 
		/// <see cref="Point.X"/> and <see cref="Point.Y"/> values of 2 and 2 pixels.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="Point"/> specified by the <b>ShadowOffset</b> property is used to 
		/// set the horizontal and vertical offsets of the shadow for the 
		/// <see cref="MapColorSwatchPane"/>.
		/// </value>
		public Point ShadowOffset
		{
			get { return (Point)GetValue(ShadowOffsetProperty); }
			set { SetValue(ShadowOffsetProperty, value); }
		}

		#endregion // ShadowOffset

		#region CornerRadius

		/// <summary>
		/// Identifies the <see cref="CornerRadius"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="CornerRadius"/> dependency property.</value>
		public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius",
			typeof(Point), typeof(MapColorSwatchPane),
			new PropertyMetadata((object)new Point(3, 3), new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the corner radius of the <see cref="MapColorSwatchPane"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="Point"/> specified by the <b>CornerRadius</b> property can be used to 
		/// set the horizontal and vertical radii of the corner radius of the 
		/// <see cref="MapColorSwatchPane"/>. The default value of the 
		/// <b>CornerRadius</b> property is a <see cref="Point"/> with a 
		/// <see cref="Point.X"/> and <see cref="Point.Y"/> values of 3 and 3 pixels.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="Point"/> specified by the <b>CornerRadius</b> property is used to 
		/// set the horizontal and vertical radii of the corner radius of the 
		/// <see cref="MapColorSwatchPane"/>.
		/// </value>
		public Point CornerRadius
		{
			get { return (Point)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}

		#endregion // CornerRadius

		#region LeaderStyle

		/// <summary>
		/// Identifies the <see cref="LeaderStyle"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="LeaderStyle"/> dependency property.</value>
		public static readonly DependencyProperty LeaderStyleProperty = DependencyProperty.Register("LeaderStyle",
			typeof(Style), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the leader style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="Style"/> specified by the <b>LeaderStyle</b> property can be 
		/// used to set the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// The default value of the <b>LeaderStyle</b> property is null.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The MapColorSwatchPane class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="Style"/> specified by the <b>LeaderStyle</b> property is used to set 
		/// the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </value>
		public Style LeaderStyle
		{
			get { return GetValue(LeaderStyleProperty) as Style; }
			set { SetValue(LeaderStyleProperty, value); }
		}

		#endregion // LeaderStyle

		#region SwatchStyle

		/// <summary>
		/// Identifies the <see cref="SwatchStyle"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="SwatchStyle"/> dependency property.</value>
		public static readonly DependencyProperty SwatchStyleProperty = DependencyProperty.Register("SwatchStyle",
			typeof(Style), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the swatch style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="Style"/> specified by the <b>SwatchStyle</b> property can be 
		/// used to set the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// The default value of the <b>SwatchStyle</b> property is null.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="Style"/> specified by the <b>SwatchStyle</b> property is used to set 
		/// the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </value>
		public Style SwatchStyle
		{
			get { return GetValue(SwatchStyleProperty) as Style; }
			set { SetValue(SwatchStyleProperty, value); }
		}

		#endregion // SwatchStyle

		#region ShadowStyle

		/// <summary>
		/// Identifies the <see cref="ShadowStyle"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="ShadowStyle"/> dependency property.</value>
		public static readonly DependencyProperty ShadowStyleProperty = DependencyProperty.Register("ShadowStyle",
			typeof(Style), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the shadow style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="Style"/> specified by the <b>ShadowStyle</b> property can be 
		/// used to set the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// The default value of the <b>ShadowStyle</b> property is null.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="Style"/> specified by the <b>ShadowStyle</b> property is used to set 
		/// the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </value>
		public Style ShadowStyle
		{
			get { return GetValue(ShadowStyleProperty) as Style; }
			set { SetValue(ShadowStyleProperty, value); }
		}

		#endregion // ShadowStyle

		#region TextStyle

		/// <summary>
		/// Identifies the <see cref="TextStyle"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="TextStyle"/> dependency property.</value>
		public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle",
			typeof(Style), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the text style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="Style"/> specified by the <b>TextStyle</b> property can be 
		/// used to set the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// The default value of the <b>TextStyle</b> property is null.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="Style"/> specified by the <b>TextStyle</b> property is used to set 
		/// the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </value>
		public Style TextStyle
		{
			get { return GetValue(TextStyleProperty) as Style; }
			set { SetValue(TextStyleProperty, value); }
		}

		#endregion // TextStyle

		#region TextShadowStyle

		/// <summary>
		/// Identifies the <see cref="TextShadowStyle"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="TextShadowStyle"/> dependency property.</value>
		public static readonly DependencyProperty TextShadowStyleProperty = DependencyProperty.Register("TextShadowStyle",
			typeof(Style), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

		/// <summary>
		/// Gets or sets the text shadow style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="Style"/> specified by the <b>TextShadowStyle</b> property can be 
		/// used to set the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// The default value of the <b>TextShadowStyle</b> property is null.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="Style"/> specified by the <b>TextShadowStyle</b> property is used to set 
		/// the render style of the <see cref="MapColorSwatchPane"/> swatches.
		/// </value>
		public Style TextShadowStyle
		{
			get { return GetValue(TextShadowStyleProperty) as Style; }
			set { SetValue(TextShadowStyleProperty, value); }
		}
		#endregion // TextShadowStyle

		#region ContentPresenter

		/// <summary>
		/// The presenter is assigned first because its setter creates the content, places it and
		/// updates it. The visual state is set afterwards, on the template that was just applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The name has to match the RootElement TemplatePart. If the template has no such
			// ContentPresenter, the property becomes null and no content is shown.
			this.ContentPresenter = this.GetTemplateChild(MapColorSwatchPane.ContentPresenterName) as ContentPresenter;

			// The pane starts in Normal with no transition, so the first state change does not
			// animate.
			VisualStateManager.GoToState(this, NormalState, false);

			// This refreshes content that was created by an earlier template even when the new
			// template yields no presenter.
			if (this.ColorSwatchContent != null)
				this.ColorSwatchContent.Update();

		}

		private ContentPresenter _contentPresenter;
		/// <summary>
		/// Gets the <see cref="ContentPresenter"/> in the template of the control.
		/// </summary>
		public ContentPresenter ContentPresenter
		{
			get { return _contentPresenter; }
			private set
			{
				// The content is detached from the old presenter before the reference is replaced.
				// This lets the same content instance be placed into the new presenter, since a
				// WPF element can have only one parent.
				if (_contentPresenter != null)
				{
					_contentPresenter.Content = null;
				}

				_contentPresenter = value;

				if (_contentPresenter != null)
				{
					// The content is created once and then reused every time the template is
					// applied again, so its link back to this pane is made only once.
					if (this.ColorSwatchContent == null)
					{
						this.ColorSwatchContent = new MapColorSwatchContent()
						{
							ColorSwatchPane = this
						};
					}

					_contentPresenter.Content = this.ColorSwatchContent;

					// The content is updated right after it is placed, so it reflects properties
					// and a Layer that were set before the template was applied.
					this.ColorSwatchContent.Update();
				}
			}
		}

		#endregion // ContentPresenter

		#region Layer

		/// <summary>
		/// Identifies the <see cref="Layer"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="Layer"/> dependency property.</value>
		public static readonly DependencyProperty LayerProperty = DependencyProperty.Register("Layer",
			typeof(MapLayer), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnLayerChanged)));

		/// <summary>
		/// Gets or sets the <see cref="MapLayer"/> specified to be used as the data source map layer.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="MapLayer"/> specified by the <b>Layer</b> property specifies the <see cref="MapLayer"/>
		/// to be used as the data source for the <see cref="MapColorSwatchPane"/>.
		/// The default value of the <b>Layer</b> property is null.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="MapLayer"/> specified by the <b>Layer</b> property is used to set 
		/// the data source map layer of the <see cref="MapColorSwatchPane"/>.
		/// </value>
		public MapLayer Layer
		{
			get { return (MapLayer)GetValue(LayerProperty); }
			set { SetValue(LayerProperty, value); }
		}

		/// <summary>
		/// The handlers are removed from the old layer before they are added to the new one.
		/// Otherwise the pane would keep refreshing for a layer it no longer shows, and that
		/// layer's events would keep referencing the pane. Setting Layer to null only unsubscribes.
		/// </summary>
		private static void OnLayerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapColorSwatchPane mcs = d as MapColorSwatchPane;

			MapLayer oLayer = (e.OldValue != null ? e.OldValue as MapLayer : null);

			MapLayer nLayer = (e.NewValue != null ? e.NewValue as MapLayer : null);

			if (oLayer != null)
			{
				oLayer.ValueScaleChanged -= mcs.Layer_ValueScaleChanged;
				oLayer.BrushesChanged -= mcs.Layer_BrushesChanged;
			}

			if (nLayer != null)
			{
				nLayer.ValueScaleChanged += mcs.Layer_ValueScaleChanged;
				nLayer.BrushesChanged += mcs.Layer_BrushesChanged;
			}

			// The content is refreshed for every change of Layer, including a change to null, so
			// the display never shows colours from the previous layer.
			if (mcs.ColorSwatchContent != null)
				mcs.ColorSwatchContent.Update();

		}

		#endregion // Layer

		#region LayerName

		/// <summary>
		/// Identifies the <see cref="LayerName"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="LayerName"/> dependency property.</value>
		public static readonly DependencyProperty LayerNameProperty = DependencyProperty.Register("LayerName",
			typeof(string), typeof(MapColorSwatchPane),
			new PropertyMetadata(new PropertyChangedCallback(OnLayerNameChanged)));

		/// <summary>
		/// Gets or sets the name of the map layer to be used as the data source.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="String"/> specified by the <b>LayerName</b> property specifies the <see cref="MapLayer"/>
		/// to be used as the data source for the <see cref="MapColorSwatchPane"/>.
		/// The default value of the <b>LayerName</b> property is null.
		/// </p>
		/// <p class="note">
		/// <b>Note:</b> The #topic# class is sealed.
		/// </p>
		/// </remarks>
		/// <value>
		/// The <see cref="String"/> specified by the <b>LayerName</b> property is used to set 
		/// the data source map layer of the <see cref="MapColorSwatchPane"/>.
		/// </value>
		public string LayerName
		{
			get { return (string)GetValue(LayerNameProperty); }
			set { SetValue(LayerNameProperty, value); }
		}

		/// <summary>
		/// A name can only be resolved once the pane has a map. Without a map, the LogicalParent
		/// setter resolves it later. Setting LayerName to null leaves the current Layer unchanged.
		/// </summary>
		private static void OnLayerNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapColorSwatchPane mcs = d as MapColorSwatchPane;
			if (mcs.Map != null && mcs.LayerName != null)
				mcs.Layer = mcs.Map.Layers[mcs.LayerName];
		}


		#endregion // LayerName

		/// <summary>
		/// A change to the layer's value scale changes the range the swatches describe, so the
		/// content is rebuilt.
		/// </summary>
		private void Layer_ValueScaleChanged(object sender, MapValueScaleChangedEventArgs e)
		{
			if (this.ColorSwatchContent != null)
				this.ColorSwatchContent.Update();
		}

		/// <summary>
		/// A change to the layer's brushes changes the swatch colours, so the content is rebuilt.
		/// </summary>
		private void Layer_BrushesChanged(object sender, MapBrushesChangedEventArgs e)
		{
			if (this.ColorSwatchContent != null)
				this.ColorSwatchContent.Update();
		}

		#region Methods

		/// <summary>
		/// The named layer is looked up again whenever the map's layer collection changes, so
		/// adding or replacing a layer with that name rebinds the pane. A Layer set directly, with
		/// no LayerName, is not touched here.
		/// </summary>
		private void Map_LayersChanged(object sender, MapLayersChangedEventArgs e)
		{
			if (this.Map != null && LayerName != null)
				Layer = Map.Layers[LayerName];
		}

        #endregion // Methods

		#region Visual States

		/// <summary>
		/// Visual state name for the normal visual state.
		/// </summary>
		private static readonly string NormalState = "Normal";

		/// <summary>
		/// Visual state name for the MouseOver visual state.
		/// </summary>
		private static readonly string MouseOverState = "MouseOver";

		/// <summary>
		/// Visual state name for the Focused visual state.
		/// </summary>
		private static readonly string FocusedState = "Focused";

		/// <summary>
		/// Visual state name for the Unfocused visual state.
		/// </summary>
		private static readonly string UnfocusedState = "Unfocused";


		#region MapColorSwatchPane

		/// <summary>
		/// This is null until the first template with a RootElement presenter is applied. Every
		/// refresh path checks it for that reason.
		/// </summary>
		private MapColorSwatchContent ColorSwatchContent;

		/// <summary>
		/// Initiializes a new instance of the <see cref="MapColorSwatchPane"/> class.
		/// </summary>
		public MapColorSwatchPane()
            : base()
        {
			BrushCollection b = new BrushCollection();

			// This makes WPF look up the theme style keyed on this type.
			this.DefaultStyleKey = typeof(MapColorSwatchPane);

			// MouseOver and Normal belong to CommonStates, while Focused and Unfocused belong to
			// FocusStates. A mouse state and a focus state can therefore be active at the same
			// time. Leaving the pane with the mouse returns it to Normal.
			this.MouseEnter += (o, e) => { VisualStateManager.GoToState(this, MouseOverState, true); };
			this.MouseLeave += (o, e) => { VisualStateManager.GoToState(this, NormalState, true); };

			this.GotFocus += (o, e) => { VisualStateManager.GoToState(this, FocusedState, true); };
			this.LostFocus += (o, e) => { VisualStateManager.GoToState(this, UnfocusedState, true); };

        }

		#endregion // MapColorSwatchPane

		/// <summary>
		/// Creates the automation peer for this control.
		/// </summary>
		/// <returns>
		/// <see cref="AutomationPeer"/> object for the <see cref="MapColorSwatchPane"/> object.
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
            return new MapColorSwatchPaneAutomationPeer(this);
		}

		#endregion // Visual States
    }
}
