using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections;
using System.Windows.Input;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Media.Effects;

namespace Synetors.Controls.Maps
{
	[StyleTypedProperty(Property = @"NodeStyle", StyleTargetType = typeof(Synetors.Controls.Maps.NetworkNodeNodeControl))]
	[StyleTypedProperty(Property = @"ExpansionIndicatorStyle", StyleTargetType = typeof(System.Windows.Controls.Primitives.ToggleButton))]
	[StyleTypedProperty(Property = @"LineStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	[StyleTypedProperty(Property = @"LineStartCapStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	[StyleTypedProperty(Property = @"LineEndCapStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	[StyleTypedProperty(Property = @"ToolTipStyle", StyleTargetType = typeof(System.Windows.Controls.ToolTip))]
	[TemplatePart(Name = @"NodesPanel", Type = typeof(Synetors.Controls.Maps.NetworkNodeNodesPanel))]
	[LicenseProvider(typeof(Synetors.Windows.Licensing.UltraLicenseProvider))]
	[Synetors.Windows.Licensing.UltraLicense("XamNetworkNode", Synetors.Windows.Licensing.UltraLicenseAttribute.WpfProductType.DataVisualization)]
	public class XamNetworkNode : SurfaceViewer
	{
		#region AppStyling

		private const string NodesPanelName = "NodesPanel";

		#endregion

		static XamNetworkNode()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamNetworkNode), new FrameworkPropertyMetadata(typeof(XamNetworkNode)));
		}

		#region NodeDistance

		internal const string NodeDistancePropertyName = @"NodeDistance";

		/// <summary>
		/// Dependency property identifier for NodeDistance property.
		/// </summary>
		public static readonly DependencyProperty NodeDistanceProperty = DependencyProperty.Register(
			NodeDistancePropertyName, typeof(Double), typeof(XamNetworkNode),
			new PropertyMetadata(Double.NaN, OnNodeDistanceChanged));

		/// <summary>
		/// Called when the value of <see cref="NodeDistanceProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnNodeDistanceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnNodeDistanceChanged((Double)e.OldValue, (Double)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="NodeDistanceProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnNodeDistanceChanged(Double oldValue, Double newValue)
		{
			OnPropertyUpdated(NodeDistancePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets the 'node distance' value indicating the proportion between a chosen node distance and the average node size for a given graph.
		/// </summary>
		public double NodeDistance
		{
			get
			{
				return (Double)(this.GetValue(NodeDistanceProperty));
			}

			set
			{
				this.SetValue(NodeDistanceProperty, value);
			}
		}

		#endregion // NodeDistance

		#region ItemsSource

		internal const string ItemsSourcePropertyName = @"ItemsSource";

		/// <summary>
		/// Dependency property identifier for ItemsSource property.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
			ItemsSourcePropertyName, typeof(IEnumerable), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnItemsSourceChanged));

		/// <summary>
		/// Called when the value of <see cref="ItemsSourceProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="ItemsSourceProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
		{
			OnPropertyUpdated(ItemsSourcePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets a data source that is used to generate the network node nodes.
		/// </summary>
		public System.Collections.IEnumerable ItemsSource
		{
			get
			{
				return (IEnumerable)(this.GetValue(ItemsSourceProperty));
			}

			set
			{
				this.SetValue(ItemsSourceProperty, value);
			}
		}

		#endregion // ItemsSource

		#region ItemTemplate

		internal const string ItemTemplatePropertyName = @"ItemTemplate";

		/// <summary>
		/// Dependency property identifier for ItemTemplate property.
		/// </summary>
		public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
			ItemTemplatePropertyName, typeof(DataTemplate), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnItemTemplateChanged));

		/// <summary>
		/// Called when the value of <see cref="ItemTemplateProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnItemTemplateChanged((DataTemplate)e.OldValue, (DataTemplate)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="ItemTemplateProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnItemTemplateChanged(DataTemplate oldValue, DataTemplate newValue)
		{
			OnPropertyUpdated(ItemTemplatePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets a data template that defines a visual look for node's content.
		/// </summary>
		public DataTemplate ItemTemplate
		{
			get
			{
				return (DataTemplate)(this.GetValue(ItemTemplateProperty));
			}

			set
			{
				this.SetValue(ItemTemplateProperty, value);
			}
		}

		#endregion // ItemTemplate

		#region NodeStyle

		internal const string NodeStylePropertyName = @"NodeStyle";

		/// <summary>
		/// Dependency property identifier for NodeStyle property.
		/// </summary>
		public static readonly DependencyProperty NodeStyleProperty = DependencyProperty.Register(
			NodeStylePropertyName, typeof(Style), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnNodeStyleChanged));

		/// <summary>
		/// Called when the value of <see cref="NodeStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnNodeStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnNodeStyleChanged((Style)e.OldValue, (Style)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="NodeStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnNodeStyleChanged(Style oldValue, Style newValue)
		{
			OnPropertyUpdated(NodeStylePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets a style used to set a visual appearance of a node.
		/// </summary>
		/// <remarks>A style can be applied only if the target type equals <see cref="Synetors.Controls.Maps.NetworkNodeNodeControl"/>.</remarks>
		public Style NodeStyle
		{
			get
			{
				return (Style)(this.GetValue(NodeStyleProperty));
			}

			set
			{
				this.SetValue(NodeStyleProperty, value);
			}
		}

		#endregion // NodeStyle

		#region GlobalNodeLayouts

		private const string GlobalNodeLayoutsPropertyName = @"GlobalNodeLayouts";

		/// <summary>
		/// Dependency property identifier for GlobalNodeLayouts property.
		/// </summary>
		public static readonly DependencyProperty GlobalNodeLayoutsProperty = DependencyProperty.Register(
			GlobalNodeLayoutsPropertyName, typeof(NetworkNodeNodeLayoutCollection), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnGlobalNodeLayoutsChanged));

		/// <summary>
		/// Called when the value of <see cref="GlobalNodeLayoutsProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnGlobalNodeLayoutsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnGlobalNodeLayoutsChanged((NetworkNodeNodeLayoutCollection)e.OldValue, (NetworkNodeNodeLayoutCollection)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="GlobalNodeLayoutsProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnGlobalNodeLayoutsChanged(NetworkNodeNodeLayoutCollection oldValue, NetworkNodeNodeLayoutCollection newValue)
		{
			if (newValue != null)
			{
				// The collection is told its owner, so later changes to the layouts can reach this
				// control.
				newValue.NetworkNode = this;
			}

			UpdateSettingsInVisualTree();

			OnPropertyUpdated(GlobalNodeLayoutsPropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets the collection of node layouts that are used to specify potentionally multiple group of nodes in network node and their contents.
		/// </summary>
		public NetworkNodeNodeLayoutCollection GlobalNodeLayouts
		{
			get
			{
				return (NetworkNodeNodeLayoutCollection)(this.GetValue(GlobalNodeLayoutsProperty));
			}

			set
			{
				this.SetValue(GlobalNodeLayoutsProperty, value);
			}
		}

		#endregion // GlobalNodeLayouts

		#region AllowToolTips

		private const string AllowToolTipsPropertyName = @"AllowToolTips";

		/// <summary>
		/// Dependency property identifier for AllowToolTips property.
		/// </summary>
		public static readonly DependencyProperty AllowToolTipsProperty = DependencyProperty.Register(
			AllowToolTipsPropertyName, typeof(bool), typeof(XamNetworkNode),
			new PropertyMetadata(true, OnAllowToolTipsChanged));

		/// <summary>
		/// Called when the value of <see cref="AllowToolTipsProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnAllowToolTipsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnAllowToolTipsChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="AllowToolTipsProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnAllowToolTipsChanged(bool oldValue, bool newValue)
		{
			OnPropertyUpdated(AllowToolTipsPropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets a value indicating whether tooltips are allowed for network nodes.
		/// </summary>
		public bool AllowToolTips
		{
			get
			{
				return (bool)GetValue(AllowToolTipsProperty);
			}
			
			set
			{
				SetValue(AllowToolTipsProperty, value);
			}
		}
		#endregion // AllowToolTips

		#region ToolTipStyle

		internal const string ToolTipStylePropertyName = @"ToolTipStyle";

		/// <summary>
		/// Dependency property identifier for ToolTipStyle property.
		/// </summary>
		public static readonly DependencyProperty ToolTipStyleProperty = DependencyProperty.Register(
			ToolTipStylePropertyName, typeof(Style), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnToolTipStyleChanged));

		/// <summary>
		/// Called when the value of <see cref="ToolTipStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnToolTipStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnToolTipStyleChanged((Style)e.OldValue, (Style)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="ToolTipStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnToolTipStyleChanged(Style oldValue, Style newValue)
		{
			OnPropertyUpdated(ToolTipStylePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets a style used to set a visual appearance of a node's tooltip.
		/// </summary>
		/// <remarks>A style can be applied only if the target type equals <see cref="System.Windows.Controls.ToolTip"/>.</remarks>
		public Style ToolTipStyle
		{
			get
			{
				return (Style)(this.GetValue(ToolTipStyleProperty));
			}

			set
			{
				this.SetValue(ToolTipStyleProperty, value);
			}
		}

		#endregion // ToolTipStyle  

		#region LineCapSize

		internal const string LineCapSizePropertyName = @"LineCapSize";

		/// <summary>
		/// Dependency property identifier for LineCapSize property.
		/// </summary>
		public static readonly DependencyProperty LineCapSizeProperty = DependencyProperty.Register(
			LineCapSizePropertyName, 
			typeof(double), 
			typeof(XamNetworkNode),
			new PropertyMetadata(8.0d, 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{ ((XamNetworkNode)sender).OnPropertyUpdated(XamNetworkNode.LineCapSizePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the size of the line caps of network nodes' connections.
		/// </summary>
		public double LineCapSize
		{
			get
			{
				return (Double)(this.GetValue(LineCapSizeProperty));
			}

			set
			{
				this.SetValue(LineCapSizeProperty, value);
			}
		}

		#endregion // LineCapSize

		#region LineStartCapSize

		private const string LineStartCapSizePropertyName = @"LineStartCapSize";

		/// <summary>
		/// Dependency property identifier for LineStartCapSize property.
		/// </summary>
		public static readonly DependencyProperty LineStartCapSizeProperty = DependencyProperty.Register(
			LineStartCapSizePropertyName, typeof(double?), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnLineStartCapSizeChanged));

		/// <summary>
		/// Called when the value of <see cref="LineStartCapSizeProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnLineStartCapSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnLineStartCapSizeChanged((double?)e.OldValue, (double?)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="LineStartCapSizeProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnLineStartCapSizeChanged(double? oldValue, double? newValue)
		{
			OnPropertyUpdated(LineStartCapSizePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets the size of the line start caps of network nodes' connections.
		/// </summary>
		/// <remarks>The value of the property overrides <see cref="LineCapSize"/>. Set it to null for default behavior.</remarks>
		public double? LineStartCapSize
		{
			get
			{
				return (double?)(this.GetValue(LineStartCapSizeProperty));
			}

			set
			{
				this.SetValue(LineStartCapSizeProperty, value);
			}
		}

		#endregion // LineStartCapSize

		#region LineEndCapSize

		private const string LineEndCapSizePropertyName = @"LineEndCapSize";

		/// <summary>
		/// Dependency property identifier for LineEndCapSize property.
		/// </summary>
		public static readonly DependencyProperty LineEndCapSizeProperty = DependencyProperty.Register(
			LineEndCapSizePropertyName, typeof(double?), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnLineEndCapSizeChanged));

		/// <summary>
		/// Called when the value of <see cref="LineEndCapSizeProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnLineEndCapSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnLineEndCapSizeChanged((double?)e.OldValue, (double?)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="LineEndCapSizeProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnLineEndCapSizeChanged(double? oldValue, double? newValue)
		{
			OnPropertyUpdated(LineEndCapSizePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets the size of the line end caps of network nodes' connections.
		/// </summary>
		/// <remarks>The value of the property overrides <see cref="LineCapSize"/>. Set it to null for default behavior.</remarks>
		public double? LineEndCapSize
		{
			get
			{
				return (double?)(this.GetValue(LineEndCapSizeProperty));
			}

			set
			{
				this.SetValue(LineEndCapSizeProperty, value);
			}
		}

		#endregion // LineEndCapSize

		#region LineStartCap

		internal const string LineStartCapPropertyName = @"LineStartCap";

		/// <summary>
		/// Dependency property identifier for LineStartCap property.
		/// </summary>
		public static readonly DependencyProperty LineStartCapProperty = DependencyProperty.Register(
			LineStartCapPropertyName, typeof(LineCap), typeof(XamNetworkNode), new PropertyMetadata(LineCap.None,
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{ ((XamNetworkNode)sender).OnPropertyUpdated(XamNetworkNode.LineStartCapPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the type of the line start cap of network nodes' connections.
		/// </summary>
		public LineCap LineStartCap
		{
			get
			{
				return (LineCap)(this.GetValue(LineStartCapProperty));
			}

			set
			{
				this.SetValue(LineStartCapProperty, value);
			}
		}

		#endregion // LineStartCap

		#region LineEndCap

		internal const string LineEndCapPropertyName = @"LineEndCap";

		/// <summary>
		/// Dependency property identifier for LineEndCap property.
		/// </summary>
		public static readonly DependencyProperty LineEndCapProperty = DependencyProperty.Register(
			LineEndCapPropertyName, typeof(LineCap), typeof(XamNetworkNode), new PropertyMetadata(LineCap.None,
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{ ((XamNetworkNode)sender).OnPropertyUpdated(XamNetworkNode.LineEndCapPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the type of the line end cap of network nodes' connections.
		/// </summary>
		public LineCap LineEndCap
		{
			get
			{
				return (LineCap)(this.GetValue(LineEndCapProperty));
			}

			set
			{
				this.SetValue(LineEndCapProperty, value);
			}
		}

		#endregion // LineEndCap

		#region LineStyle

		internal const string LineStylePropertyName = @"LineStyle";

		/// <summary>
		/// Dependency property identifier for LineStyle property.
		/// </summary>
		public static readonly DependencyProperty LineStyleProperty = DependencyProperty.Register(
			LineStylePropertyName, typeof(Style), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnLineStyleChanged));

		/// <summary>
		/// Called when the value of <see cref="LineStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnLineStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnLineStyleChanged((Style)e.OldValue, (Style)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="LineStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnLineStyleChanged(Style oldValue, Style newValue)
		{
			OnPropertyUpdated(LineStylePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets a style that is used by each network node connection.
		/// </summary>
		/// <remarks>A style can be applied only if the target type equals <see cref="System.Windows.Shapes.Path"/>.</remarks>
		public Style LineStyle
		{
			get
			{
				return (Style)(this.GetValue(LineStyleProperty));
			}

			set
			{
				this.SetValue(LineStyleProperty, value);
			}
		}

		#endregion // LineStyle

		#region LineStartCapStyle

		internal const string LineStartCapStylePropertyName = @"LineStartCapStyle";

		/// <summary>
		/// Dependency property identifier for LineStartCapStyle property.
		/// </summary>
		public static readonly DependencyProperty LineStartCapStyleProperty = DependencyProperty.Register(
			LineStartCapStylePropertyName, typeof(Style), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnLineStartCapStyleChanged));

		/// <summary>
		/// Called when the value of <see cref="LineStartCapStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnLineStartCapStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnLineStartCapStyleChanged((Style)e.OldValue, (Style)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="LineStartCapStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnLineStartCapStyleChanged(Style oldValue, Style newValue)
		{
			OnPropertyUpdated(LineStartCapStylePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets a style for the lines' start caps of all the network node's connections.
		/// </summary>
		/// <remarks>A style can be applied only if the target type equals <see cref="System.Windows.Shapes.Path"/>.</remarks>
		public Style LineStartCapStyle
		{
			get
			{
				return (Style)(this.GetValue(LineStartCapStyleProperty));
			}

			set
			{
				this.SetValue(LineStartCapStyleProperty, value);
			}
		}

		#endregion // LineStartCapStyle

		#region LineEndCapStyle

		internal const string LineEndCapStylePropertyName = @"LineEndCapStyle";

		/// <summary>
		/// Dependency property identifier for LineEndCapStyle property.
		/// </summary>
		public static readonly DependencyProperty LineEndCapStyleProperty = DependencyProperty.Register(
			LineEndCapStylePropertyName, typeof(Style), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnLineEndCapStyleChanged));

		/// <summary>
		/// Called when the value of <see cref="LineEndCapStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnLineEndCapStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnLineEndCapStyleChanged((Style)e.OldValue, (Style)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="LineEndCapStyleProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnLineEndCapStyleChanged(Style oldValue, Style newValue)
		{
			OnPropertyUpdated(LineEndCapStylePropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets a style for the lines' end caps of all the network node's connections.
		/// </summary>
		/// <remarks>A style can be applied only if the target type equals <see cref="System.Windows.Shapes.Path"/>.</remarks>
		public Style LineEndCapStyle
		{
			get
			{
				return (Style)(this.GetValue(LineEndCapStyleProperty));
			}

			set
			{
				this.SetValue(LineEndCapStyleProperty, value);
			}
		}

		#endregion // LineEndCapStyle

		#region Line

		internal const string LinePropertyName = @"Line";

		/// <summary>
		/// Dependency property identifier for Line property.
		/// </summary>
		public static readonly DependencyProperty LineProperty = DependencyProperty.Register(
			LinePropertyName, 
			typeof(Brush), 
			typeof(XamNetworkNode),
			new PropertyMetadata(new SolidColorBrush(Colors.Black), 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{ ((XamNetworkNode)sender).OnPropertyUpdated(XamNetworkNode.LinePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the line brush used by network nodes' connections.
		/// </summary>
		public Brush Line
		{
			get
			{
				return (Brush)(this.GetValue(LineProperty));
			}

			set
			{
				this.SetValue(LineProperty, value);
			}
		}

		#endregion // Line

		#region LineThickness

		internal const string LineThicknessPropertyName = @"LineThickness";

		/// <summary>
		/// Dependency property identifier for LineThickness property.
		/// </summary>
		public static readonly DependencyProperty LineThicknessProperty = DependencyProperty.Register(
			LineThicknessPropertyName, 
			typeof(double), 
			typeof(XamNetworkNode),
			new PropertyMetadata(1.0d, 
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{ ((XamNetworkNode)sender).OnPropertyUpdated(XamNetworkNode.LineThicknessPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the line thickness used by network nodes' connections.
		/// </summary>
		public double LineThickness
		{
			get
			{
				return (Double)(this.GetValue(LineThicknessProperty));
			}

			set
			{
				this.SetValue(LineThicknessProperty, value);
			}
		}

		#endregion // LineThickness

		#region LineEffect

		internal const string LineEffectPropertyName = @"LineEffect";

		/// <summary>
		/// Dependency property identifier for LineEffect property.
		/// </summary>
		public static readonly DependencyProperty LineEffectProperty = DependencyProperty.Register(
			LineEffectPropertyName, 
			typeof(Effect), 
			typeof(XamNetworkNode),
			new PropertyMetadata((PropertyChangedCallback)delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{ ((XamNetworkNode)sender).OnPropertyUpdated(XamNetworkNode.LineEffectPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the line effect used by network nodes' connections.
		/// </summary>
		public Effect LineEffect
		{
			get
			{
				return (Effect)(this.GetValue(LineEffectProperty));
			}

			set
			{
				this.SetValue(LineEffectProperty, value);
			}
		}

		#endregion // LineEffect

		#region DefineConnectionCallback

		private const string DefineConnectionCallbackPropertyName = @"DefineConnectionCallback";

		/// <summary>
		/// Dependency property identifier for DefineConnectionCallback property.
		/// </summary>
		public static readonly DependencyProperty DefineConnectionCallbackProperty = DependencyProperty.Register(
			DefineConnectionCallbackPropertyName, typeof(Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement>), typeof(XamNetworkNode),
			new PropertyMetadata(null, OnDefineConnectionCallbackChanged));

		/// <summary>
		/// Called when the value of <see cref="DefineConnectionCallbackProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="d">The dependency object that has the value changed.</param>
		/// <param name="e">Contains information about the property value change.</param>
		private static void OnDefineConnectionCallbackChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamNetworkNode)d).OnDefineConnectionCallbackChanged((Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement>)e.OldValue, (Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement>)e.NewValue);
		}

		/// <summary>
		/// Called when the value of <see cref="DefineConnectionCallbackProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		private void OnDefineConnectionCallbackChanged(Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement> oldValue, Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement> newValue)
		{
			OnPropertyUpdated(DefineConnectionCallbackPropertyName, oldValue, newValue);
		}

		/// <summary>
		/// Gets or sets the delegate that is used for every node connection (<see cref="NetworkNodeConnection"/>) to define how it should be rendered.
		/// </summary>
		public Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement> DefineConnectionCallback
		{
			get
			{
				return (Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement>)(this.GetValue(DefineConnectionCallbackProperty));
			}

			set
			{
				this.SetValue(DefineConnectionCallbackProperty, value);
			}
		}

		#endregion // DefineConnectionCallback

		#region ExpansionIndicatorStyle

		private const string ExpansionIndicatorStylePropertyName = @"ExpansionIndicatorStyle";

		/// <summary>
		/// Dependency property identifier for ExpansionIndicatorStyle property.
		/// </summary>
		public static readonly DependencyProperty ExpansionIndicatorStyleProperty = DependencyProperty.Register(
			ExpansionIndicatorStylePropertyName, typeof(Style), typeof(XamNetworkNode),
			new PropertyMetadata(null,
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{ ((XamNetworkNode)sender).OnPropertyUpdated(XamNetworkNode.ExpansionIndicatorStylePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets a style used to set a visual appearance of a node's expansion indicator.
		/// </summary>
		/// <remarks>A style can be applied only if the target type equals <see cref="System.Windows.Controls.Primitives.ToggleButton"/>.</remarks>
		public Style ExpansionIndicatorStyle
		{
			get
			{
				return (Style)(this.GetValue(ExpansionIndicatorStyleProperty));
			}

			set
			{
				this.SetValue(ExpansionIndicatorStyleProperty, value);
			}
		}

		#endregion // ExpansionIndicatorStyle

		#region ExpansionIndicatorVisibility

		private const string ExpansionIndicatorVisibilityPropertyName = @"ExpansionIndicatorVisibility";

		/// <summary>
		/// Dependency property identifier for ExpansionIndicatorVisibility property.
		/// </summary>
		public static readonly DependencyProperty ExpansionIndicatorVisibilityProperty = DependencyProperty.Register(
			ExpansionIndicatorVisibilityPropertyName, typeof(Visibility?), typeof(XamNetworkNode),
			new PropertyMetadata(null,
				delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{ ((XamNetworkNode)sender).OnPropertyUpdated(XamNetworkNode.ExpansionIndicatorVisibilityPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets visibility of network nodes' expansion indicators.
		/// </summary>
		[TypeConverter(typeof(Synetors.NullableEnumTypeConverter<Visibility>))]
		public Visibility? ExpansionIndicatorVisibility
		{
			get
			{
				return (Visibility?)this.GetValue(ExpansionIndicatorVisibilityProperty);
			}

			set
			{
				this.SetValue(ExpansionIndicatorVisibilityProperty, value);
			}
		}

		#endregion // ExpansionIndicatorVisibility

		#region SelectionType

		internal const string SelectionTypePropertyName = "SelectionType";

		/// <summary>
		/// Dependency property identifier for SelectionType property.
		/// </summary>
		public static readonly DependencyProperty SelectionTypeProperty = DependencyProperty.Register(
			SelectionTypePropertyName,
			typeof(NetworkNodeSelectionType),
			typeof(XamNetworkNode),
			new PropertyMetadata(NetworkNodeSelectionType.Single, new PropertyChangedCallback(SelectionTypeChanged)));

		/// <summary>
		/// Narrowing the selection type trims the selection: None clears it all, and Single clears
		/// it only when more than one node is selected.
		/// </summary>
		private static void SelectionTypeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamNetworkNode networkNode = (XamNetworkNode)obj;

			networkNode.OnPropertyChanged(new PropertyChangedEventArgs(SelectionTypePropertyName));

			// Single with more than one selected clears everything rather than keeping one node.
			if (networkNode.SelectionType == NetworkNodeSelectionType.None ||
				(networkNode.SelectionType == NetworkNodeSelectionType.Single && networkNode.SelectedNodes.Count > 1))
			{
				networkNode.SelectedNodes.Clear();
			}
		}

		/// <summary>
		/// Gets or sets the selection type.
		/// </summary>
		public NetworkNodeSelectionType SelectionType
		{
			get
			{
				return (NetworkNodeSelectionType)(this.GetValue(SelectionTypeProperty));
			}

			set
			{
				this.SetValue(SelectionTypeProperty, value);
			}
		}

		#endregion

		private SelectedNetworkNodesCollection _selectedNodes;
		/// <summary>
		/// Gets a collection of currently selected nodes.
		/// </summary>
		[Browsable(false)]
		public SelectedNetworkNodesCollection SelectedNodes
		{
			get
			{
				// Created on first access, so the selection collection exists before any selection
				// logic uses it.
				if (_selectedNodes == null)
					_selectedNodes = new SelectedNetworkNodesCollection(this);

				return _selectedNodes;
			}
		}

		internal NetworkNodeNodeLayoutManager NodeLayoutManager { get; private set; }
		internal FastItemsSource NodeFastItemsSource { get; set; }
		internal FastReflectionHelper ChildrenProperty { get; set; }
		internal NetworkNodeNodesPanel NodesPanel { get; set; }

		internal List<NetworkNodeNode> CollapsedNodes { get; set; }

		internal bool IsUpdatingGraph { get; set; }

		internal int NodesNumber
		{
			get
			{
				return _nodes.Count;
			}
		}

		internal LayoutUpdateTriggerType LayoutUpdateTrigger { get; set; }
		internal bool IsLayoutRandom { get; set; }
		internal bool IsRendering { get; set; }
		internal bool ShouldResetRearrangement { get; set; }

		bool _isLoaded;
		bool _isRendered;
		bool _isInitialized;
		readonly List<NetworkNodeNode> _nodes;
		readonly Dictionary<object, NetworkNodeNode> _objectToNodeMap;
		readonly Layout _layout;
		bool _refreshPending;
		NetworkNodeNode _activeNode;
		List<Tuple<NetworkNodeConnection, object>> _orphanConnections;
		List<Tuple<NetworkNodeConnection, object>> OrphanConnections
		{
			// The orphan list is created on first use; SetOrphanConnectionsTargetNode reads the
			// field directly so that it does not create the list.
			get { return _orphanConnections ?? (_orphanConnections = new List<Tuple<NetworkNodeConnection, object>>(3)); }
		}

		/// <summary>
		/// Build-in default constructor.
		/// </summary>
		public XamNetworkNode()
		{
			this.DefaultStyleKey = typeof(XamNetworkNode);
			// Collections and helpers are created before GlobalNodeLayouts is set, because its
			// change handler runs during that assignment.
			_objectToNodeMap = new Dictionary<object, NetworkNodeNode>();
			_nodes = new List<NetworkNodeNode>();
			_layout = new Layout(this);
			this.GlobalNodeLayouts = new NetworkNodeNodeLayoutCollection();
			this.NodeLayoutManager = new NetworkNodeNodeLayoutManager(this);
			this.NodeFastItemsSource = new FastItemsSource { Dispatcher = this.Dispatcher };
			// Every items source change goes through NodesFastItemsSource_Event, which keeps the
			// node list in step with the data.
			this.NodeFastItemsSource.Event += NodesFastItemsSource_Event;
			this.ChildrenProperty = new FastReflectionHelper();
			this.LayoutUpdateTrigger = LayoutUpdateTriggerType.GraphStructureChanged;
			this.CollapsedNodes = new List<NetworkNodeNode>(3);
			Loaded += NetworkNode_Loaded;
			// With TabNavigation set to Once, the Tab key enters and leaves the control as a
			// single stop.
			KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Once);
			Synetors.Windows.Utilities.ValidateLicense(typeof(XamNetworkNode), this);
		}

		/// <summary>
		/// Occurs when a node expansion state is changed.
		/// </summary>
		public event EventHandler<NodeExpansionChangedEventArgs> NodeExpansionChanged;

		/// <summary>
		/// Raises the <see cref="E:NodeExpansionChanged"/> event.
		/// </summary>
		/// <param name="e">The <see cref="NodeExpansionChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnNodeExpansionChanged(NodeExpansionChangedEventArgs e)
		{
			if (NodeExpansionChanged != null)
				NodeExpansionChanged(this, e);
		}

		internal void RaiseNodeExpansionChanged(NetworkNodeNode node)
		{
			if (NodeExpansionChanged != null)
				NodeExpansionChanged(this, new NodeExpansionChangedEventArgs(node));
		}

		/// <summary>
		/// Occurs when a node control is attached to a visual tree.
		/// </summary>
		public event EventHandler<NetworkNodeEventArgs> NodeControlAttachedEvent;

		/// <summary>
		/// Raises the <see cref="E:NodeControlAttachedEvent"/> event.
		/// </summary>
		/// <param name="e">The <see cref="NetworkNodeEventArgs"/> instance containing the event data.</param>
		protected virtual void OnNodeControlAttachedEvent(NetworkNodeEventArgs e)
		{
			if (NodeControlAttachedEvent != null)
				NodeControlAttachedEvent(this, e);
		}

		internal void RaiseNodeControlAttachedEvent(NetworkNodeNodeControl nodeControl)
		{
			if (NodeControlAttachedEvent != null)
				NodeControlAttachedEvent(this, new NetworkNodeEventArgs(nodeControl));
		}

		/// <summary>
		/// Occurs when a node control is detached from a visual tree.
		/// </summary>
		public event EventHandler<NetworkNodeEventArgs> NodeControlDetachedEvent;

		/// <summary>
		/// Raises the <see cref="E:NodeControlDetachedEvent"/> event.
		/// </summary>
		/// <param name="e">The <see cref="NetworkNodeEventArgs"/> instance containing the event data.</param>
		protected virtual void OnNodeControlDetachedEvent(NetworkNodeEventArgs e)
		{
			if (NodeControlDetachedEvent != null)
				NodeControlDetachedEvent(this, e);
		}

		internal void RaiseNodeControlDetachedEvent(NetworkNodeNodeControl nodeControl)
		{
			if (NodeControlDetachedEvent != null)
				NodeControlDetachedEvent(this, new NetworkNodeEventArgs(nodeControl));
		}

		/// <summary>
		/// Occurs when the collection of selected network nodes is changed.
		/// </summary>
		public event EventHandler<NetworkNodeSelectionEventArgs> SelectedNodesCollectionChanged;

		internal void RaiseSelectionChanged(SelectedNetworkNodesCollection originalSelectedNodes, SelectedNetworkNodesCollection currentSelectedNodes)
		{
			OnSelectedNodesCollectionChanged(originalSelectedNodes, currentSelectedNodes);
		}

		/// <summary>
		/// Called when the collection of selected network nodes is changed.
		/// </summary>
		/// <param name="originalSelectedNodes">The instance of a collection before a network node has been selected or unselected.</param>
		/// <param name="currentSelectedNodes">The instance of a collection after a network node has been selected or unselected.</param>
		protected virtual void OnSelectedNodesCollectionChanged(SelectedNetworkNodesCollection originalSelectedNodes, SelectedNetworkNodesCollection currentSelectedNodes)
		{
			if (SelectedNodesCollectionChanged != null)
			{
				NetworkNodeSelectionEventArgs e = new NetworkNodeSelectionEventArgs
				{
					OriginalSelectedNodes = originalSelectedNodes,
					CurrentSelectedNodes = currentSelectedNodes
				};

				SelectedNodesCollectionChanged(this, e);
			}
		}

		/// <summary>
		/// Occurs when the left mouse button is pressed while the mouse pointer is over a node control for a network node.
		/// </summary>
		public event EventHandler<NetworkNodeClickEventArgs> NodeMouseLeftButtonDown;

		/// <summary>
		/// Called when the left mouse button is pressed while the mouse pointer is over a node control for a network node.
		/// </summary>
		/// <param name="e">Contains data related to this event.</param>
		protected virtual void OnNodeMouseLeftButtonDown(NetworkNodeClickEventArgs e)
		{
			if (NodeMouseLeftButtonDown != null)
				NodeMouseLeftButtonDown(this, e);
		}

		internal void RaiseNodeMouseLeftButtonDown(NetworkNodeNodeControl nodeControl, MouseButtonEventArgs e)
		{
			if(this.NodeMouseLeftButtonDown != null)
				this.NodeMouseLeftButtonDown(this, new NetworkNodeClickEventArgs(nodeControl, e));
		}

		/// <summary>
		/// Occurs when the left mouse button is released over a node control for a network node.
		/// </summary>
		public event EventHandler<NetworkNodeClickEventArgs> NodeMouseLeftButtonUp;

		/// <summary>
		/// Called when the left mouse button is released over a node control for a network node.
		/// </summary>
		/// <param name="e">Contains data related to this event.</param>
		protected virtual void OnNodeMouseLeftButtonUp(NetworkNodeClickEventArgs e)
		{
			if (NodeMouseLeftButtonUp != null)
				NodeMouseLeftButtonUp(this, e);
		}

		internal void RaiseNodeMouseLeftButtonUp(NetworkNodeNodeControl nodeControl, MouseButtonEventArgs e)
		{
			if (this.NodeMouseLeftButtonUp != null)
				this.NodeMouseLeftButtonUp(this, new NetworkNodeClickEventArgs(nodeControl, e));
		}

		/// <summary>
		/// Occurs when the right mouse button is pressed while the mouse pointer is over a node control for a network node.
		/// </summary>
		public event EventHandler<NetworkNodeClickEventArgs> NodeMouseRightButtonDown;

		/// <summary>
		/// Called when the right mouse button is pressed while the mouse pointer is over a node control for a network node.
		/// </summary>
		/// <param name="e">Contains data related to this event.</param>
		protected virtual void OnNodeMouseRightButtonDown(NetworkNodeClickEventArgs e)
		{
			if (NodeMouseRightButtonDown != null)
				NodeMouseRightButtonDown(this, e);
		}

		internal void RaiseNodeMouseRightButtonDown(NetworkNodeNodeControl nodeControl, MouseButtonEventArgs e)
		{
			if (this.NodeMouseRightButtonDown != null)
				this.NodeMouseRightButtonDown(this, new NetworkNodeClickEventArgs(nodeControl, e));
		}

		/// <summary>
		/// Occurs when the right mouse button is released over a node control for a network node.
		/// </summary>
		public event EventHandler<NetworkNodeClickEventArgs> NodeMouseRightButtonUp;

		/// <summary>
		/// Called when the right mouse button is released over a node control for a network node.
		/// </summary>
		/// <param name="e">Contains data related to this event.</param>
		protected virtual void OnNodeMouseRightButtonUp(NetworkNodeClickEventArgs e)
		{
			if (NodeMouseRightButtonUp != null)
				NodeMouseRightButtonUp(this, e);
		}

		internal void RaiseNodeMouseRightButtonUp(NetworkNodeNodeControl nodeControl, MouseButtonEventArgs e)
		{
			if (this.NodeMouseRightButtonUp != null)
				this.NodeMouseRightButtonUp(this, new NetworkNodeClickEventArgs(nodeControl, e));
		}

		/// <summary>
		/// Occurs when the mouse pointer is moved while over a node control for a network node.
		/// </summary>
		public event EventHandler<NetworkNodeMouseEventArgs> NodeMouseMove;

		/// <summary>
		/// Called when the mouse pointer is moved while over a node control for a network node.
		/// </summary>
		/// <param name="e">Contains data related to this event.</param>
		protected virtual void OnNodeMouseMove(NetworkNodeMouseEventArgs e)
		{
			if (NodeMouseMove != null)
				NodeMouseMove(this, e);
		}

		internal void RaiseNodeMouseMove(NetworkNodeNodeControl nodeControl, MouseEventArgs e)
		{
			if (this.NodeMouseMove != null)
				this.NodeMouseMove(this, new NetworkNodeMouseEventArgs(nodeControl, e));
		}

		/// <summary>
		/// Occurs when the mouse wheel is rotated while over a node control for a network node.
		/// </summary>
		public event EventHandler<NetworkNodeMouseWheelEventArgs> NodeMouseWheel;

		/// <summary>
		/// Called when the mouse wheel is rotated while over a node control for a network node.
		/// </summary>
		/// <param name="e">Contains data related to this event.</param>
		protected virtual void OnNodeMouseWheel(NetworkNodeMouseWheelEventArgs e)
		{
			if (NodeMouseWheel != null)
				NodeMouseWheel(this, e);
		}

		internal void RaiseNodeMouseWheel(NetworkNodeNodeControl nodeControl, MouseWheelEventArgs e)
		{
			if (this.NodeMouseWheel != null)
				this.NodeMouseWheel(this, new NetworkNodeMouseWheelEventArgs(nodeControl, e));
		}

		/// <summary>
		/// Occurs when a node control is double clicked.
		/// </summary>
		public event EventHandler<NetworkNodeClickEventArgs> NodeMouseDoubleClick;

		/// <summary>
		/// Raises the <see cref="E:NodeMouseDoubleClick"/> event.
		/// </summary>
		/// <param name="e">The <see cref="NetworkNodeClickEventArgs"/> instance containing the event data.</param>
		protected virtual void OnNodeMouseDoubleClick(NetworkNodeClickEventArgs e)
		{
			if (NodeMouseDoubleClick != null)
				NodeMouseDoubleClick(this, e);
		}

		internal void RaiseNodeMouseDoubleClick(NetworkNodeClickEventArgs e)
		{
			OnNodeMouseDoubleClick(e);
		}

		/// <summary>
		/// Occurs when a node is assigned a different node layout.
		/// </summary>
		public event EventHandler<NetworkNodeLayoutAssignedEventArgs> NodeLayoutAssigned;

		/// <summary>
		/// Raises the <see cref="E:NodeLayoutAssigned"/> event.
		/// </summary>
		/// <param name="e">The <see cref="NetworkNodeLayoutAssignedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnNodeLayoutAssigned(NetworkNodeLayoutAssignedEventArgs e)
		{
			if (NodeLayoutAssigned != null)
				NodeLayoutAssigned(this, e);
		}

		internal void RaiseNodeLayoutAssigned(NetworkNodeNodeLayout nodeLayout, Type dataType)
		{
			if (NodeLayoutAssigned != null)
				NodeLayoutAssigned(this, new NetworkNodeLayoutAssignedEventArgs(nodeLayout, dataType));
		}

		/// <summary>
		/// Gets or sets the node that is active right now.
		/// </summary>
		public NetworkNodeNode ActiveNode
		{
			get
			{
				return _activeNode;
			}

			// Switching the active node updates both old and new nodes silently and re-measures
			// their controls, so the active look changes on both.
			set
			{
				if (_activeNode != value)
				{
					if (_activeNode != null)
					{
						_activeNode.SetIsActiveSilince(false);

						if (_activeNode.Control != null)
						{
							_activeNode.Control.InvalidateMeasure();
							_activeNode.Control.InvalidateArrange();
						}
					}

					_activeNode = value;

					if (_activeNode != null)
					{
						_activeNode.SetIsActiveSilince(true);

						if (_activeNode.Control != null)
						{
							_activeNode.Control.InvalidateMeasure();
							_activeNode.Control.InvalidateArrange();
						}

						// The new active node may have grown, so its bounds are checked against
						// the world rect.
						ArrangeElement(_activeNode);
					}

					OnPropertyChanged(new PropertyChangedEventArgs("ActiveNode"));
				}
			}
		}

		/// <summary>
		/// Gets an enumerable of all the nodes currently present in a network node.
		/// </summary>
		public IEnumerable<NetworkNodeNode> Nodes
		{
			get { return _nodes; }
		}

		/// <summary>
		/// Gets an enumerable of all the connections currently present in a network node.
		/// </summary>
		public IEnumerable<NetworkNodeConnection> Connections
		{
			// Each connection is listed once, from the out connections of its source node.
			get { return _nodes.SelectMany(node => node.OutConnections); }
		}

		protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
		{
			return new XamNetworkNodeAutomationPeer(this);
		}

		protected override void OnWindowRectChanged(Rect oldValue, Rect newValue)
		{
			base.OnWindowRectChanged(oldValue, newValue);

			// A window change makes the preview rect stale, so it is cleared before the deferred
			// render.
			this.PreviewRect = Rect.Empty;

			this.ArrangeElements(false, false);
		}

		protected override void OnViewportRectChanged(Rect oldValue, Rect newValue)
		{
			base.OnViewportRectChanged(oldValue, newValue);

			// Node visuals are clipped to the viewport so that nodes panned outside it are not
			// drawn over nearby controls.
			this.NodesPanel.Clip = new RectangleGeometry { Rect = this.ViewportRect };

			if (!ViewportRect.IsEmpty)
			{
				// An empty world means no layout has succeeded yet, usually because the viewport
				// had no size; now that it has one, a full layout with scale-to-fit is run.
				if (this.WorldRect.IsEmpty)
				{
					// Rearrange and render helper as the viewport size was updated.
					RearrangeElements(true, true);

					// Adjust the helper window rect as its inner value calculated in the Render method is not valid anymore.
					if (this.OverviewPlusDetailPane != null)
					{
						this.OverviewPlusDetailPane.Window = this.WindowRect;
					}
				}
				else
				{
					ArrangeElements(false, false);
				}
			}
		}

		protected override bool CanStartNavigation(MouseButtonEventArgs e)
		{
			// Panning must not start from a press on a node control, so the hit element's logical
			// parents, or templated parents when there is no logical parent, are walked looking
			// for one.
			IInputElement source = this.InputHitTest(e.GetPosition(this));

			var fe = source as FrameworkElement;
			while (fe != null)
			{
				if (fe is NetworkNodeNodeControl)
					return false;

				if (fe.Parent != null)
					fe = fe.Parent as FrameworkElement;
				else
					fe = fe.TemplatedParent as FrameworkElement;
			}

			return true;
		}

		public override void RenderPreview()
		{
			this.NodesPanel.RenderThumbnail();
		}

		protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			base.OnPropertyUpdated(propertyName, oldValue, newValue);

			// Each property asks for the least work it needs: data and layout changes rebuild the
			// graph, size-affecting styles relayout, tooltip settings only refresh tooltips, and
			// line settings only re-render.
			switch (propertyName)
			{
				case ItemsSourcePropertyName:
				case GlobalNodeLayoutsPropertyName:
					InitNetworkNode();
					break;

				case NodeStylePropertyName:
				case ItemTemplatePropertyName:
				case NodeDistancePropertyName:
					RearrangeElements(true, true);
					break;

				case ExpansionIndicatorStylePropertyName:
					// An expansion indicator style change re-measures nodes but keeps the current
					// zoom and window.
					RearrangeElements(true, false);
					break;

				case AllowToolTipsPropertyName:
				case ToolTipStylePropertyName:
					UpdateNodesTooltips();
					break;

				case ExpansionIndicatorVisibilityPropertyName:
				case LineStartCapPropertyName:
				case LineEndCapPropertyName:
				case LineCapSizePropertyName:
				case LineStartCapSizePropertyName:
				case LineEndCapSizePropertyName:
				case LinePropertyName:
				case LineThicknessPropertyName:
				case LineEffectPropertyName:
				case DefineConnectionCallbackPropertyName:
					ArrangeElements(false, false);
					break;

				case LineStylePropertyName:
				case LineStartCapStylePropertyName:
				case LineEndCapStylePropertyName:
					// Only a transition between null and non-null requires a new arrangement.
					if ((oldValue == null && newValue != null) || (oldValue != null && newValue == null))
					{
						ArrangeElements(false, false);
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Builds the visual tree of the control from its template and initializes the nodes panel.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// When the template is applied again, the old panel's settings and children are
			// dropped before the new panel is taken up.
			if (this.NodesPanel != null)
			{
				RemoveSettingsFromVisualTree();
				this.NodesPanel.Children.Clear();
			}

			this.NodesPanel = base.GetTemplateChild(NodesPanelName) as NetworkNodeNodesPanel;

			if (this.NodesPanel != null)
			{
				AddSettingsToVisualTree();
				this.NodesPanel.NetworkNode = this;

				// The first template application builds the graph; later ones reuse the nodes and
				// only redo the visuals.
				if (!_isLoaded)
				{
					InitNetworkNode();
				}
				else
				{
					// With an empty world no layout exists yet, so a full one is run; otherwise
					// the existing layout is kept and only re-rendered.
					if (WorldRect.IsEmpty)
					{
						RearrangeElements(true, true);
					}
					else	// Control reloads
					{
						// The node sizes are reset because the new template may measure nodes
						// differently.
						Derender(true);
						ArrangeElements(false, false);
					}
				}
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Handled)
				return;

			// The active node gets the key first; arrow panning only runs when the node leaves the
			// key unhandled.
			NetworkNodeNode activeNode = this.ActiveNode;
			if (activeNode != null)
				e.Handled = activeNode.HandleKeyDown(e);

			if (e.Handled)
				return;

			Key key = e.Key;

			// In right-to-left layout the Left and Right keys are swapped so that arrow panning
			// follows the mirrored screen direction.
			if (this.FlowDirection == FlowDirection.RightToLeft)
			{
				if (key == Key.Left)
					key = Key.Right;
				else if (key == Key.Right)
					key = Key.Left;
			}

			// Pan step is a fixed 10 screen units turned into world units, so panning feels the
			// same at any zoom: at ZoomLevel 2 each arrow press moves the window by 5.
			double delta = 10 / this.ZoomLevel;

			switch (key)
			{
				case Key.Right:
					if (NavigationSettings.AllowPan)
					{
						this.WindowRect = new Rect(WindowRect.Left + delta, WindowRect.Top, WindowRect.Width, WindowRect.Height);
						e.Handled = true;
					}
					break;

				case Key.Left:
					if (NavigationSettings.AllowPan)
					{
						this.WindowRect = new Rect(WindowRect.Left - delta, WindowRect.Top, WindowRect.Width, WindowRect.Height);
						e.Handled = true;
					}
					break;

				case Key.Up:
					if (NavigationSettings.AllowPan)
					{
						this.WindowRect = new Rect(WindowRect.Left, WindowRect.Top - delta, WindowRect.Width, WindowRect.Height);
						e.Handled = true;
					}
					break;

				case Key.Down:
					if (NavigationSettings.AllowPan)
					{
						this.WindowRect = new Rect(WindowRect.Left, WindowRect.Top + delta, WindowRect.Width, WindowRect.Height);
						e.Handled = true;
					}
					break;
			}
		}

		/// <summary>
		/// Gets an enumerable of nodes that are conditionally matched by <paramref name="predicate"/>.
		/// </summary>
		/// <typeparam name="T">The type of data which can be assigned as data to networkNode's nodes. Here you can leverage either C# initializers or CLR objects.</typeparam>
		/// <param name="predicate">The predicate using which a search is conducted. If the condition specifed by <paramref name="predicate"/> is <c>true</c>, a node is included in a returned collection.</param>
		/// <returns>An enumerable of nodes that are chosen by <paramref name="predicate"/>.</returns>
		public IEnumerable<NetworkNodeNode> Search<T>(Predicate<T> predicate)
		{
			// Every node's data must be castable to T; data of any other type throws
			// InvalidCastException while the result is being enumerated.
			return Nodes.Where(node => predicate((T)node.Data));
		}

		/// <summary>
		/// Forces the nodes to be rearranged.
		/// </summary>
		/// <remarks>The network nodes' rearrangement can be requred in the following cases: the nodes have been assigned a new (non-zero) weight, the nodes are expanded or collapsed, the graph structure has changed.</remarks>
		public void UpdateNodeArrangement()
		{
			// IsLayoutRandom is true only for the duration of this relayout.
			IsLayoutRandom = true;
			RearrangeElements(true, true);
			IsLayoutRandom = false;
		}

		/// <summary>
		/// Zooms the viewing area to fit the selected nodes.
		/// </summary>
		public void ZoomSelectedNodes()
		{
			ZoomNodes(SelectedNodes);
		}

		/// <summary>
		/// Zooms the viewing area to fit the <paramref name="nodes"/>.
		/// </summary>
		public void ZoomNodes(IEnumerable<NetworkNodeNode> nodes)
		{
			Rect windowRect = Rect.Empty;
			foreach (NetworkNodeNode node in nodes)
			{
				// Nodes left out of the layout or no longer in this control are skipped, so stale
				// nodes in the list are ignored.
				if (!node.IsIncludedInLayout)
					continue;

				if (!_nodes.Contains(node))
					continue;

				windowRect.Union(new Rect(node.X, node.Y, node.Size.Width, node.Size.Height));
			}

			if (!windowRect.IsEmpty)
			{
				// A margin of 10 world units is added on each side before the window is adjusted;
				// if no node qualifies, the window is left unchanged.
				windowRect.Inflate(10, 10);
				windowRect = this.Adjust(windowRect, AdjustmentPriority.WindowWins);
				this.WindowRect = windowRect;
			}
		}

		internal bool IsLayoutPossible()
		{
			Rect viewportRect = ViewportRect;
			if (!viewportRect.IsEmpty)
			{
				Rect windowRect = WindowRect;
				if (!windowRect.IsEmpty)
				{
					return !WorldRect.IsEmpty;
				}
			}
			return false;
		}

		internal NetworkNodeNode GetNode(object nodeData)
		{
			NetworkNodeNode node;
			// Returns null for data that has no node.
			if (!_objectToNodeMap.TryGetValue(nodeData, out node))
			{
				node = null;
			}
			return node;
		}

		internal void AddSettingsToVisualTree()
		{
			if (this.NodesPanel != null)
			{
				this.NodesPanel.AddSettingsToVisualTree();
			}
		}

		internal void RemoveSettingsFromVisualTree()
		{
			if (this.NodesPanel != null)
			{
				this.NodesPanel.RemoveSettingsFromVisualTree();
			}
		}

		internal void UpdateSettingsInVisualTree()
		{
			this.RemoveSettingsFromVisualTree();
			this.AddSettingsToVisualTree();
		}

		internal void AddOrphanConnection(NetworkNodeConnection connection, object targetNodeData)
		{
			// An orphan keeps its target's data but has no target node until a node with equal
			// data is inserted.
			connection.Target = null;
			this.OrphanConnections.Add(new Tuple<NetworkNodeConnection, object>(connection, targetNodeData));
		}

		internal void RemoveOrphanConnection(NetworkNodeConnection connection)
		{
			List<Tuple<NetworkNodeConnection, object>> orphanConnections = this.OrphanConnections;
			// Only the first matching entry is removed.
			for (int i = 0, n = orphanConnections.Count; i < n; i++)
			{
				if (orphanConnections[i].Item1 == connection)
				{
					orphanConnections.RemoveAt(i);
					break;
				}
			}
		}

		internal void SetOrphanConnectionsTargetNode(NetworkNodeNode targetNode)
		{
			if (_orphanConnections == null)
				return;

			List<Tuple<NetworkNodeConnection, object>> orphanConnections = OrphanConnections;

			// Iterating backwards keeps the indexes still to be visited valid while items are
			// removed; every orphan aimed at equal data is attached.
			for (int i = orphanConnections.Count - 1; 0 <= i; i--)
			{
				var orphanConnectionInfo = orphanConnections[i];
				if (orphanConnectionInfo.Item2.Equals(targetNode.Data))
				{
					orphanConnectionInfo.Item1.Target = targetNode;
					targetNode.InConnections.Add(orphanConnectionInfo.Item1);
					orphanConnections.RemoveAt(i);
				}
			}
		}

		internal void AddSettingToVisualTree(NetworkNodeNodeLayout nodeLayout)
		{
			if (this.NodesPanel != null)
			{
				this.NodesPanel.AddSettingToVisualTree(nodeLayout);
			}
		}

		internal void RemoveSettingFromVisualTree(NetworkNodeNodeLayout nodeLayout)
		{
			if (this.NodesPanel != null)
			{
				this.NodesPanel.RemoveSettingFromVisualTree(nodeLayout);
			}
		}

		/// <summary>
		/// Unselects a network node.
		/// </summary>
		/// <param name="node">The network node to be unselected.</param>
		protected internal void UnselectNode(NetworkNodeNode node)
		{
			if (SelectedNodes.Contains(node))
				SelectedNodes.Remove(node);
		}

		internal void UnselectNodeSilently(NetworkNodeNode node)
		{
			if (SelectedNodes.Contains(node))
			{
				var index = SelectedNodes.IndexOf(node);
				SelectedNodes.InternalRemoveItemSilently(index);
			}
		}

		/// <summary>
		/// Selects a network node.
		/// </summary>
		/// <param name="node">The network node to be selected.</param>
		/// <param name="action">The method by which the node should be selected.</param>
		protected internal void SelectNode(NetworkNodeNode node, NetworkNodeInvokeAction action)
		{
			if (node == null)
				return;

			// A snapshot of the selection is taken before any change, so the single change event
			// carries both the before and after sets.
			SelectedNetworkNodesCollection originalSelectedNodes = new SelectedNetworkNodesCollection(this);
			NetworkNodeSelectionType newSelectionType = SelectionType;

			originalSelectedNodes.InternalAddRangeSilently(SelectedNodes);

			// A MouseMove selection acts as if Shift is held, so dragging adds to the selection.
			bool isShiftKeyDown = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift || action == NetworkNodeInvokeAction.MouseMove;
			bool isControlKeyDown = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

			// Selection from code still works when SelectionType is None, treated as Single;
			// selection from user input is ignored in that case.
			if(newSelectionType == NetworkNodeSelectionType.None && action == NetworkNodeInvokeAction.Code)
				newSelectionType = NetworkNodeSelectionType.Single;

			if (newSelectionType != NetworkNodeSelectionType.None)
			{
				SelectedNetworkNodesCollection currentSelectedNodes = SelectedNodes;
				if (newSelectionType == NetworkNodeSelectionType.Single)
				{
					NetworkNodeNode selectedNode = null;

					if (SelectedNodes.Count != 0)
						selectedNode = SelectedNodes[0];

					// In Single mode, Ctrl on the already selected node deselects it; any other
					// case replaces the selection with this node.
					if (selectedNode == node && isControlKeyDown)
						currentSelectedNodes.InternalResetItemsSilently();
					else
					{
						currentSelectedNodes.InternalResetItemsSilently();
						currentSelectedNodes.SelectItem(node, false);
					}
				}
				else if (newSelectionType == NetworkNodeSelectionType.Multiple)
				{
					if (isShiftKeyDown)
						currentSelectedNodes.SelectItem(node, true);
					else
						if (isControlKeyDown)
						{
							// In Multiple mode, Ctrl only toggles on a Click; other Ctrl actions
							// leave the selection unchanged but still raise the event.
							if (action == NetworkNodeInvokeAction.Click)
								if (currentSelectedNodes.Contains(node))
								{
									int nodeIndex = currentSelectedNodes.IndexOf(node);
									currentSelectedNodes.InternalRemoveItemSilently(nodeIndex);

								}
								else
									currentSelectedNodes.SelectItem(node, false);
						}
						else
						{
							currentSelectedNodes.InternalResetItemsSilently();
							currentSelectedNodes.SelectItem(node, false);
						}
				}
				else if (newSelectionType == NetworkNodeSelectionType.Extended)
				{
					// In Extended mode, selecting a node also selects its directly connected
					// nodes.
					if (isShiftKeyDown)
					{
						if (!currentSelectedNodes.Contains(node))
						{
							currentSelectedNodes.SelectItem(node, false);
							SelectNodeExtend(node);
						}
					}
					else
						if (isControlKeyDown)
						{
							if (currentSelectedNodes.Contains(node))
							{
								int nodeIndex = currentSelectedNodes.IndexOf(node);
								currentSelectedNodes.InternalRemoveItemSilently(nodeIndex);
							}
							else
							{
								currentSelectedNodes.SelectItem(node, false);
								this.SelectNodeExtend(node);
							}
						}
						else
						{
							// In Extended mode, a plain click on a selected node deselects it and,
							// recursively, every selected node reachable through connections.
							if (currentSelectedNodes.Contains(node))
							{
								int nodeIndex = currentSelectedNodes.IndexOf(node);
								currentSelectedNodes.InternalRemoveItemSilently(nodeIndex);
								UnselectNodeExtend(node);
							}
							else
							{
								currentSelectedNodes.InternalResetItemsSilently();
								currentSelectedNodes.SelectItem(node, false);
								this.SelectNodeExtend(node);
							}
						}
				}
				// The change event is raised even when nothing actually changed.
				OnSelectedNodesCollectionChanged(originalSelectedNodes, SelectedNodes);
			}
		}

		private void NetworkNode_Loaded(object sender, EventArgs e)
		{
			// Loaded builds the graph only if the template step has not already done so.
			_isLoaded = true;

			if (!_isInitialized)
			{
				InitNetworkNode();
			}
		}

		private void CreateNode(object nodeData, int index)
		{
			var nodeLayout = this.NodeLayoutManager.GetNodeLayout(nodeData);
			var networkNodeNode = new NetworkNodeNode
			{
				Data = nodeData,
				NetworkNode = this,
				NodeLayout = nodeLayout
			};
			// Data items are map keys, so two equal items share one map entry and the later one
			// wins, while _nodes keeps both.
			_objectToNodeMap[nodeData] = networkNodeNode;
			_nodes.Insert(index, networkNodeNode);
		}

		private void SelectNodeExtend(NetworkNodeNode node)
		{
			foreach (NetworkNodeNode connectedNode in node.ConnectedNodes)
				if (!connectedNode.IsSelected)
					this.SelectedNodes.SelectItem(connectedNode, false);
		}

		private void UnselectNodeExtend(NetworkNodeNode node)
		{
			foreach (NetworkNodeNode connectedNode in node.ConnectedNodes)
			{
				if (this.SelectedNodes.Contains(connectedNode))
				{
					int index = this.SelectedNodes.IndexOf(connectedNode);
					this.SelectedNodes.InternalRemoveItemSilently(index);
					// The recursion stops at nodes that are already unselected, so cycles end
					// because each node is removed before its neighbours are visited.
					UnselectNodeExtend(connectedNode);
				}
			}
		}

		private void NodesFastItemsSource_Event(object sender, FastItemsSourceEventArgs e)
		{
			FastItemsSource fis = (FastItemsSource)sender;
			var triggerLayout = true;
			// IsUpdatingGraph stays true while nodes are being added, removed or changed, so code
			// reached from these calls can tell that the graph is mid-update.
			this.IsUpdatingGraph = true;

			switch (e.Action)
			{
				case FastItemsSourceEventAction.Add:
					InsertNodes(fis, e.Position, e.Count);
					triggerLayout = e.Count > 0;

					break;

				case FastItemsSourceEventAction.Remove:
					RemoveNodes(e.Position, e.Count, false);
					triggerLayout = e.Count > 0;
					break;

				case FastItemsSourceEventAction.Change:
					triggerLayout = UpdateNodes(fis, e.Position, e.Count, e.PropertyName);
					break;

				case FastItemsSourceEventAction.Replace:
					// Replace is a remove followed by an insert at the same position with the same
					// count, so indexes in _nodes stay aligned with the items source.
					RemoveNodes(e.Position, e.Count, false);
					InsertNodes(fis, e.Position, e.Count);
					triggerLayout = e.Count > 0;
					break;

				case FastItemsSourceEventAction.Reset:
					// The layout flag is computed before RemoveNodes empties _nodes; computed
					// afterwards, a reset that clears a filled graph would see zero nodes and skip
					// the relayout.
					triggerLayout = _nodes.Count > 0 || e.Count > 0;
					// Reset clears every node in uninitializing mode, so incoming connections are
					// not kept as orphans waiting for their targets.
					RemoveNodes(0, _nodes.Count, true);
					InsertNodes(fis, 0, fis.Count);
					break;

				default:
					break;
			}

			if (triggerLayout)
			{
				this.LayoutUpdateTrigger = LayoutUpdateTriggerType.GraphStructureChanged;
				RearrangeElements(true, true);
			}

			this.IsUpdatingGraph = false;
		}

		private bool UpdateNodes(FastItemsSource fis, int position, int count, string propertyName)
		{
			bool triggerLayout = false;

			for (int i = 0; i < count; i++)
			{
				// This assumes position + count stays inside _nodes, which holds when _nodes
				// mirrors the items source.
				NetworkNodeNode node = _nodes[position + i];

				if (node.NodeLayout != null)
				{
					// Only one member path is handled per change, checked in this order: display,
					// then tooltip, then connections. A property that is none of these changes
					// nothing.
					if (propertyName == node.NodeLayout.DisplayMemberPath)
					{
						// A display change causes a relayout only when the node already has a
						// control, since the new content can change the node's size.
						if (node.Control != null)
						{
							node.InitializeContent();
							triggerLayout = true;
						}
					}
					else
						if (propertyName == node.NodeLayout.ToolTipMemberPath)
						{
							if (node.Control != null)
								node.InitializeToolTip();
						}
						else
							if (propertyName == node.NodeLayout.ConnectionsMemberPath)
							{
								node.UpdateConnectionsItemsSource();
								triggerLayout = true;
							}
				}
			}
			return triggerLayout;
		}

		private void InsertNodes(FastItemsSource fis, int position, int count)
		{
			// Since we need to resolve the reference issue when node connections are being
			// initialized, firstly we need to create all the nodes.
			for (int i = 0; i < count; i++)
			{
				object itemData = fis[position + i];
				CreateNode(itemData, position + i);
			}

			for (int i = 0; i < count; i++)
			{
				NetworkNodeNode networkNode = _nodes[position + i];
				networkNode.SetConnectionsItemsSource();
				// After its connections are set, each new node adopts any orphan connections whose
				// stored target data equals its data.
				SetOrphanConnectionsTargetNode(networkNode);
			}
		}

		private void RemoveNodes(int position, int count, bool isUnitializingNetworkNode)
		{
			if (0 < count)
			{
				// The selection is copied before nodes are removed, so a single change event can
				// report the before and after sets; the removals themselves do not raise events.
				SelectedNetworkNodesCollection originalSelectedNodes = new SelectedNetworkNodesCollection(this);
				originalSelectedNodes.InternalAddRangeSilently(this.SelectedNodes);

				for (int i = 0; i < count; i++)
				{
					// The index stays at position because each RemoveAt shifts the next node into
					// that slot; count nodes starting at position are removed.
					NetworkNodeNode node = _nodes[position];

					// When a node with real incoming edges is removed, those edges are parked as
					// orphans keyed by the removed node's data, so a node re-added later with
					// equal data picks them back up. Self loops are skipped.
					if (!isUnitializingNetworkNode && node.IncomingDegree > 0 && node.LoopDegree != node.IncomingDegree)
					{
						foreach (NetworkNodeConnection incomingConnection in node.IncomingConnections)
						{
							if (incomingConnection.Source != incomingConnection.Target)
								AddOrphanConnection(incomingConnection, incomingConnection.Target.Data);
						}
					}

					node.UnsetConnectionsItemsSource();

					if (NodesPanel != null)
					{
						NodesPanel.Derender(node);
					}

					// Collapsed nodes are kept in CollapsedNodes, so a removed collapsed node must
					// be taken out of that list as well.
					if (!node.IsExpanded)
					{
						this.CollapsedNodes.Remove(node);
					}

					this.UnselectNodeSilently(node);

					// The map entry and the list entry are removed together, which keeps
					// _objectToNodeMap and _nodes in step.
					_objectToNodeMap.Remove(node.Data);
					_nodes.RemoveAt(position);
				}
				OnSelectedNodesCollectionChanged(originalSelectedNodes, SelectedNodes);
			}
		}

		/// <summary>
		/// Only does work after a render; the _isRendered flag makes repeated calls cheap.
		/// </summary>
		private void Derender(bool resetNodesSizes)
		{
			if (this._isRendered)
			{
				foreach (NetworkNodeNode node in _nodes)
				{
					NodesPanel.Derender(node);

					if (resetNodesSizes)
					{
						node.IsSizeComputed = false;
					}
				}

				this.NodesPanel.DerenderConnections();

				this._isRendered = false;
			}
		}

		internal void InitNetworkNode()
		{
			// Before a template panel exists and before Loaded, initialization is put off; the
			// Loaded handler or OnApplyTemplate runs it later.
			if (this.NodesPanel == null && !_isLoaded)
			{
				return;
			}

			// Any previous graph is torn down first, so setting the same ItemsSource again
			// rebuilds from scratch.
			UninitializeNetworkNode();

			// Setting the items source is what raises the FastItemsSource events that build the
			// nodes.
			NodeFastItemsSource.ItemsSource = ItemsSource;

			_isInitialized = true;
		}

		private void UninitializeNetworkNode()
		{
			RemoveNodes(0, _nodes.Count, true);

			if (this.NodesPanel != null)
			{
				this.NodesPanel.DerenderConnections();
			}

			// Emptying WorldRect marks the layout as invalid; IsLayoutPossible returns false until
			// a new layout supplies a world rect.
			WorldRect = Rect.Empty;

			NodeFastItemsSource.ItemsSource = null;

			_isInitialized = false;
		}

		/// <summary>
		/// This should be called when the connections member path is changed
		/// because in this case a set of network node's connections must be updated.
		/// Also, it even may cause changes in the graph structure.
		/// </summary>
		internal void UpdateConnectionsItemsSource()
		{
			foreach (NetworkNodeNode node in _nodes)
				node.UpdateConnectionsItemsSource();

			this.LayoutUpdateTrigger = LayoutUpdateTriggerType.GraphStructureChanged;
			RearrangeElements(true, true);
		}

		/// <summary>
		/// This should be called when the node layout related properties are changed.
		/// </summary>
		internal void UpdateNodesLayouts()
		{
			foreach (NetworkNodeNode node in _nodes)
			{
				NetworkNodeNodeLayout nodeLayout = this.NodeLayoutManager.GetNodeLayout(node.Data);
				if (nodeLayout != node.NodeLayout)
				{
					node.NodeLayout = nodeLayout;
					node.UpdateConnectionsItemsSource();
				}
			}

			this.LayoutUpdateTrigger = LayoutUpdateTriggerType.GraphStructureChanged;
			RearrangeElements(true, true);
		}

		/// <summary>
		/// This should be called when the node data is changed,
		/// because in this case a set of network node's connections must be updated.
		/// Also, it even may cause changes in the graph structure.
		/// </summary>
		internal void UpdateConnectionsTarget()
		{
			for (int i = 0; i < _nodes.Count; i++)
				_nodes[i].UpdateConnectionsTarget();

			this.LayoutUpdateTrigger = LayoutUpdateTriggerType.GraphStructureChanged;
			this.RearrangeElements(true, true);
		}

		internal void RearrangeElements(bool resetNodesSizes, bool scaleToFit = true)
		{
			// Layout runs only when the panel exists and the viewport has a size; otherwise it is
			// put off, and OnViewportRectChanged rearranges once the viewport becomes non-empty.
			if (this.NodesPanel == null || this.ViewportRect.IsEmpty)
			{
				return;
			}

			// The old visuals are removed before a new layout is applied; resetNodesSizes also
			// forces node sizes to be measured again.
			Derender(resetNodesSizes);

			Rect newWorldRect = this._layout.Apply();

			// An empty layout result, for example from no nodes, clears WorldRect so nothing is
			// rendered.
			if (!newWorldRect.IsEmpty)
			{
				WorldRect = newWorldRect;

				if (scaleToFit)
				{
					this.ScaleToFit();
				}

				// Derender cleared _isRendered above, so this renders right away unless a render
				// already happened during the layout or scaling.
				if (!this._isRendered)
				{
					ArrangeElements(true, false);
				}
			}
			else
			{
				this.WorldRect = Rect.Empty;
			}
		}

		internal void ArrangeElements(bool immediate, bool refreshThumbnail)
		{
			if (this.NodesPanel != null && IsLayoutPossible())
			{
				// Deferred requests are merged into one dispatcher call: while _refreshPending is
				// set, later calls are dropped, including their refreshThumbnail value.
				if (!immediate)
				{
					if (!this._refreshPending)
					{
						this._refreshPending = true;
						// The queued call runs with immediate set to true, which clears the
						// pending flag and renders.
						Dispatcher.BeginInvoke(new Action<bool, bool>(ArrangeElements), true, refreshThumbnail);
					}
				}
				else
				{
					this._refreshPending = false;

					// IsRendering is raised around the panel render so that code reached during
					// rendering can check it.
					this.IsRendering = true;

					this.NodesPanel.Render();

					if (refreshThumbnail)
					{
						RenderPreview();
					}

					this.IsRendering = false;
					this._isRendered = true;
				}
			}
		}

		/// <summary>
		/// Relayout without scale-to-fit, then shift the window back toward where it was, so the
		/// view does not jump.
		/// </summary>
		internal void RearrangeElementsAndSaveOrigin()
		{
			if (WindowRect.IsEmpty)
			{
				return;
			}

			Rect oldWindowRect = WindowRect;
			double oldZoom = this.ZoomLevel;

			this.RearrangeElements(true, false);

			Rect newWindowRect = WindowRect;
			// Example: the old window X is 100, the new X is 80 and the old zoom is 2. Delta is
			// 20, so the new X becomes 80 - 20/2 = 70.
			double deltaXOnPane = oldWindowRect.X - newWindowRect.X;
			double deltaYOnPane = oldWindowRect.Y - newWindowRect.Y;

			newWindowRect.X -= deltaXOnPane / oldZoom;
			newWindowRect.Y -= deltaYOnPane / oldZoom;

			// The pending flag is set before WindowRect changes so that the deferred render queued
			// by OnWindowRectChanged is suppressed; the immediate render below does the work.
			_refreshPending = true;
			WindowRect = newWindowRect;
			ArrangeElements(true, false);
		}

		/// <summary>
		/// Grows the world rect to fit one node that has moved or changed size, instead of running
		/// a full layout.
		/// </summary>
		internal void ArrangeElement(NetworkNodeNode node)
		{
			if (!node.IsIncludedInLayout)
			{
				return;
			}

			Rect worldRect = this.WorldRect;
			bool renderNewDetailPane = false;

			// figure whether X or Y got pushed into the negatives
			double deltaX = 0.0;
			double deltaY = 0.0;
			Point loc = node.Location;
			// A node pushed to negative coordinates shifts every node by the same amount back to
			// the origin, and the world grows by that amount. Example: X = -15 moves all nodes 15
			// to the right and adds 15 to the width.
			if (loc.X < 0.0)
			{
				deltaX = loc.X;
			}
			if (loc.Y < 0.0)
			{
				deltaY = loc.Y;
			}

			// Figure out if the rendering bounds changed
			if (deltaY < 0.0 || deltaX < 0.0)
			{
				// Adjust all nodes
				Layout.ShiftNodes(this.Nodes, -deltaX, -deltaY);
				worldRect.Width += -deltaX;
				worldRect.Height += -deltaY;
				WorldRect = worldRect;
			}
			else
			{
				Rect rect = new Rect(loc, node.Size);

				// We only need to do something if the node will be outside the bounds now
				if (!worldRect.Contains(rect))
				{
					worldRect.Union(rect);
					WorldRect = worldRect;
				}
				else
				{
					// If the node still fits in the world, only the thumbnail preview needs
					// refreshing; a world change already refreshes views through the WorldRect
					// update.
					renderNewDetailPane = true;
				}
			}

			ArrangeElements(false, renderNewDetailPane);
		}

		internal void UpdateNodesTooltips()
		{
			// _nodes is readonly and set in the constructor, so this check never returns early
			// once construction has finished.
			if (_nodes == null)
				return;
			foreach (NetworkNodeNode node in _nodes)
			{
				if (node.Control != null)
					node.InitializeToolTip();
			}
		}

		internal void UpdateConnectionsWeights()
		{
			foreach (NetworkNodeNode node in _nodes)
			{
				node.UpdateConnectionsWeight();
			}
		}

		#region SR Content Resource Registration
		/// <summary>
		/// Registers content resources 
		/// </summary>
		/// <param name="name">The unique name by which the resources can be identified when unregistering them.</param>
		/// <param name="assembly">The assembly of the calling code.</param>
		public static void RegisterResources(string name, System.Reflection.Assembly assembly)
		{
			global::SR.AddResource(name, assembly);
		}

		/// <summary>
		/// Unregisters resources from the current AppDomain according
		/// to the name specified. Unregistering resources is only needed
		/// in advanced scenarios.
		/// </summary>
		/// <param name="name">The name of the modifier assigned by <see cref="RegisterResources"/></param>
		public static void UnregisterResources(string name)
		{
			global::SR.RemoveResource(name);
		}
		#endregion // SR Content Resource Registration
	}
}
