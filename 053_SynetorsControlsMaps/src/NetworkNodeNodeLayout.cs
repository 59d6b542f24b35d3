/*
 * Holds display settings for one node data type and forwards each change to the owning
 * XamNetworkNode. Every dependency property registered here sends its change callback into
 * OnPropertyUpdated. That method picks a refresh action by property name and then raises
 * PropertyChanged. The refresh actions go through NetworkNode, which
 * NetworkNodeNodeLayoutCollection assigns. Until NetworkNode is set, a change only raises the
 * notification. TargetTypeName is the key that the collection matches against the type name of
 * node data.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Maps
{
/// <summary>
/// A <see cref="FrameworkElement"/> that places the style  for a specific <see cref="NetworkNodeNodeControl"/>.
/// </summary>
[StyleTypedProperty(Property = "ExpansionIndicatorStyle", StyleTargetType = typeof(ToggleButton))]
[StyleTypedProperty(Property = "NodeStyle", StyleTargetType = typeof(NetworkNodeNodeControl))]
public class NetworkNodeNodeLayout : FrameworkElement, INotifyPropertyChanged
{
	#region Constants

	/// <summary>
	/// Each name serves both as the registered dependency property name and as a case label in
	/// OnPropertyUpdated. A renamed constant must still match its CLR wrapper property, or bindings
	/// and the dispatch stop working.
	/// </summary>
	private const string TargetTypeNamePropertyName = "TargetTypeName";
	private const string ItemTemplatePropertyName = "ItemTemplate";
	private const string NodeStylePropertyName = "NodeStyle";
	private const string AllowToolTipsPropertyName = "AllowToolTips";
	private const string DisplayMemberPathPropertyName = "DisplayMemberPath";
	private const string ToolTipMemberPathPropertyName = "ToolTipMemberPath";
	private const string ToolTipContentTemplatePropertyName = "ToolTipContentTemplate";
	/// <summary>
	/// These three are internal so that other types in the assembly can refer to the connection
	/// path names.
	/// </summary>
	internal const string ConnectionWeightMemberPathPropertyName = "ConnectionWeightMemberPath";
	internal const string ConnectionTargetMemberPathPropertyName = "ConnectionTargetMemberPath";
	internal const string ConnectionsMemberPathPropertyName = "ConnectionsMemberPath";
	private const string ExpansionIndicatorVisibilityPropertyName = "ExpansionIndicatorVisibility";
	private const string ExpansionIndicatorStylePropertyName = "ExpansionIndicatorStyle";

	#endregion // Constants

	#region Members

	/// <summary>		
	/// Identified the TargetTypeName dependency property.		
	/// </summary>		
	public static readonly DependencyProperty TargetTypeNameProperty = DependencyProperty.Register(
		TargetTypeNamePropertyName, 
		typeof(string), 
		typeof(NetworkNodeNodeLayout), 
		new PropertyMetadata(null, (sender, e) => ((NetworkNodeNodeLayout)sender).OnPropertyUpdated(TargetTypeNamePropertyName, e.OldValue, e.NewValue)));

	/// <summary>		
	/// Identified the ItemTemplate dependency property.		
	/// </summary>		
	public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
		ItemTemplatePropertyName, 
		typeof(DataTemplate), 
		typeof(NetworkNodeNodeLayout), 
		new PropertyMetadata(null, (sender, e) => ((NetworkNodeNodeLayout)sender).OnPropertyUpdated(ItemTemplatePropertyName, e.OldValue, e.NewValue)));

	/// <summary>		
	/// Identified the NodeStyle dependency property.		
	/// </summary>		
	public static readonly DependencyProperty NodeStyleProperty = DependencyProperty.Register(
		NodeStylePropertyName, 
		typeof(Style), 
		typeof(NetworkNodeNodeLayout), 
		new PropertyMetadata(null, (sender, e) => ((NetworkNodeNodeLayout)sender).OnPropertyUpdated(NodeStylePropertyName, e.OldValue, e.NewValue)));

	/// <summary>
	///  Identifies the AllowToolTips dependency property.
	/// </summary>
	public static readonly DependencyProperty AllowToolTipsProperty = DependencyProperty.Register(
		AllowToolTipsPropertyName, 
		typeof(bool), 
		typeof(NetworkNodeNodeLayout), 
		new PropertyMetadata(true, (sender, e) => ((NetworkNodeNodeLayout)sender).OnPropertyUpdated(AllowToolTipsPropertyName, e.OldValue, e.NewValue)));

	/// <summary>
	///  Identifies the DisplayMemberPath dependency property.
	/// </summary>
	public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
		DisplayMemberPathPropertyName, 
		typeof(string), 
		typeof(NetworkNodeNodeLayout), 
		new PropertyMetadata(null, (sender, e) => ((NetworkNodeNodeLayout)sender).OnPropertyUpdated(DisplayMemberPathPropertyName, e.OldValue, e.NewValue)));

	/// <summary>
	///  Identifies the ToolTipMemberPath dependency property.
	/// </summary>
	public static readonly DependencyProperty ToolTipMemberPathProperty = DependencyProperty.Register(
		ToolTipMemberPathPropertyName, 
		typeof(string), 
		typeof(NetworkNodeNodeLayout), 
		new PropertyMetadata(null, (sender, e) => ((NetworkNodeNodeLayout)sender).OnPropertyUpdated(ToolTipMemberPathPropertyName, e.OldValue, e.NewValue)));

	/// <summary>
	///  Identifies the ToolTipContentTemplate dependency property.
	/// </summary>
	public static readonly DependencyProperty ToolTipContentTemplateProperty = DependencyProperty.Register(
		ToolTipContentTemplatePropertyName, 
		typeof(DataTemplate), 
		typeof(NetworkNodeNodeLayout), 
		new PropertyMetadata(null, (sender, e) => ((NetworkNodeNodeLayout)sender).OnPropertyUpdated(ToolTipContentTemplatePropertyName, e.OldValue, e.NewValue)));

	/// <summary>
	/// Identifies the <see cref="ConnectionWeightMemberPath"/> dependency property.
	/// </summary>
	public static readonly DependencyProperty ConnectionWeightMemberPathProperty = DependencyProperty.Register(
		ConnectionWeightMemberPathPropertyName,
		typeof(string),
		typeof(NetworkNodeNodeLayout),
		new PropertyMetadata(null, OnConnectionWeightMemberPathChanged));

	/// <summary>
	/// Identifies the <see cref="ConnectionTargetMemberPath"/> dependency property.
	/// </summary>
	public static readonly DependencyProperty ConnectionTargetMemberPathProperty = DependencyProperty.Register(
		ConnectionTargetMemberPathPropertyName,
		typeof(string),
		typeof(NetworkNodeNodeLayout),
		new PropertyMetadata(null, OnConnectionTargetMemberPathChanged));

	/// <summary>
	/// Identifies the <see cref="ConnectionsMemberPath"/> dependency property.
	/// </summary>
	public static readonly DependencyProperty ConnectionsMemberPathProperty = DependencyProperty.Register(
		ConnectionsMemberPathPropertyName,
		typeof(string),
		typeof(NetworkNodeNodeLayout),
		new PropertyMetadata(null, OnConnectionsMemberPathChanged));

	/// <summary>
	/// Identifies the ExpansionIndicatorVisibility dependency property. 
	/// </summary>
	public static readonly DependencyProperty ExpansionIndicatorVisibilityProperty = DependencyProperty.Register(
		ExpansionIndicatorVisibilityPropertyName, typeof(Visibility?), typeof(NetworkNodeNodeLayout),
		new PropertyMetadata(null, (sender, e) => (sender as NetworkNodeNodeLayout).OnPropertyUpdated(ExpansionIndicatorVisibilityPropertyName, e.OldValue, e.NewValue)));

	/// <summary>
	/// Identifies the ExpansionIndicatorStyle dependency property. 
	/// </summary>
	public static readonly DependencyProperty ExpansionIndicatorStyleProperty = DependencyProperty.Register(
		ExpansionIndicatorStylePropertyName, typeof(Style), typeof(NetworkNodeNodeLayout),
		new PropertyMetadata(null, (sender, e) => (sender as NetworkNodeNodeLayout).OnPropertyUpdated(ExpansionIndicatorStylePropertyName, e.OldValue, e.NewValue)));

	#endregion // Members

	#region Properties

	/// <summary>
	/// Compared by FromTargetTypeName with the simple runtime type name of node data, which is
	/// Type.Name without a namespace. It must not be empty while a collection holding this layout
	/// is searched. A change re-runs the network node's initialization.
	/// </summary>
	public string TargetTypeName
	{
		get { return (string)GetValue(NetworkNodeNodeLayout.TargetTypeNameProperty); }
		set { SetValue(NetworkNodeNodeLayout.TargetTypeNameProperty, value); }
	}

	/// <summary>
	/// A change rearranges the nodes with scaleToFit set to true, the same as DisplayMemberPath and
	/// NodeStyle.
	/// </summary>
	public DataTemplate ItemTemplate
	{
		get { return (DataTemplate)GetValue(NetworkNodeNodeLayout.ItemTemplateProperty); }
		set { SetValue(NetworkNodeNodeLayout.ItemTemplateProperty, value); }
	}

	public Style NodeStyle
	{
		get { return (Style)GetValue(NetworkNodeNodeLayout.NodeStyleProperty); }
		set { SetValue(NetworkNodeNodeLayout.NodeStyleProperty, value); }
	}

	/// <summary>
	/// Defaults to true, while every other property here defaults to null. A change refreshes the
	/// node tooltips, the same as the two tooltip properties.
	/// </summary>
	public bool AllowToolTips
	{
		get { return (bool)GetValue(NetworkNodeNodeLayout.AllowToolTipsProperty); }
		set { SetValue(NetworkNodeNodeLayout.AllowToolTipsProperty, value); }
	}

	/// <summary>
	/// A change rearranges the nodes with scaleToFit set to true.
	/// </summary>
	public string DisplayMemberPath
	{
		get { return (string)GetValue(NetworkNodeNodeLayout.DisplayMemberPathProperty); }
		set { SetValue(NetworkNodeNodeLayout.DisplayMemberPathProperty, value); }
	}

	/// <summary>
	/// A change and a change to ToolTipContentTemplate both end in UpdateNodesTooltips on the
	/// network node.
	/// </summary>
	public string ToolTipMemberPath
	{
		get { return (string)GetValue(NetworkNodeNodeLayout.ToolTipMemberPathProperty); }
		set { SetValue(NetworkNodeNodeLayout.ToolTipMemberPathProperty, value); }
	}

	public DataTemplate ToolTipContentTemplate
	{
		get { return (DataTemplate)GetValue(NetworkNodeNodeLayout.ToolTipContentTemplateProperty); }
		set { SetValue(NetworkNodeNodeLayout.ToolTipContentTemplateProperty, value); }
	}

	/// <summary>
	/// Gets/sets the property path of a member on edge items that provides the weight of the edge.
	/// </summary>
	public string ConnectionWeightMemberPath
	{
		// A change refreshes the connection weights through the network node.
		get { return (string)GetValue(NetworkNodeNodeLayout.ConnectionWeightMemberPathProperty); }
		set { SetValue(NetworkNodeNodeLayout.ConnectionWeightMemberPathProperty, value); }
	}
	/// <summary>
	/// PropertyMetadata needs this static callback. It unpacks the old and new values as strings
	/// and passes them to the instance overload, which joins the same OnPropertyUpdated path as the
	/// lambda callbacks above.
	/// </summary>
	private static void OnConnectionWeightMemberPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((NetworkNodeNodeLayout)d).OnConnectionWeightMemberPathChanged((string)e.OldValue, (string)e.NewValue);
	}
	/// <summary>
	/// Only forwards the change under its constant name, so the weight refresh is chosen in
	/// OnPropertyUpdated.
	/// </summary>
	private void OnConnectionWeightMemberPathChanged(string oldValue, string newValue)
	{
		this.OnPropertyUpdated(NetworkNodeNodeLayout.ConnectionWeightMemberPathPropertyName, oldValue, newValue);
	}

	/// <summary>
	/// Gets/sets the property path of a member on edge items that provides the target of the edge.
	/// </summary>
	public string ConnectionTargetMemberPath
	{
		// A change calls UpdateConnectionsTarget on the network node.
		get { return (string)GetValue(NetworkNodeNodeLayout.ConnectionTargetMemberPathProperty); }
		set { SetValue(NetworkNodeNodeLayout.ConnectionTargetMemberPathProperty, value); }
	}
	/// <summary>
	/// Follows the same static-to-instance pattern as the weight path callback.
	/// </summary>
	private static void OnConnectionTargetMemberPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((NetworkNodeNodeLayout)d).OnConnectionTargetMemberPathChanged((string)e.OldValue, (string)e.NewValue);
	}
	private void OnConnectionTargetMemberPathChanged(string oldValue, string newValue)
	{
		this.OnPropertyUpdated(NetworkNodeNodeLayout.ConnectionTargetMemberPathPropertyName, oldValue, newValue);
	}

	/// <summary>
	/// Gets/sets the property path of a member on node items that provides the edges of the node.
	/// </summary>
	public string ConnectionsMemberPath
	{
		// A change calls UpdateConnectionsItemsSource on the network node.
		get { return (string)GetValue(NetworkNodeNodeLayout.ConnectionsMemberPathProperty); }
		set { SetValue(NetworkNodeNodeLayout.ConnectionsMemberPathProperty, value); }
	}
	private static void OnConnectionsMemberPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((NetworkNodeNodeLayout)d).OnConnectionsMemberPathChanged((string)e.OldValue, (string)e.NewValue);
	}
	private void OnConnectionsMemberPathChanged(string oldValue, string newValue)
	{
		this.OnPropertyUpdated(NetworkNodeNodeLayout.ConnectionsMemberPathPropertyName, oldValue, newValue);
	}

	/// <summary>
	/// Gets or sets the ExpansionIndicatorVisibility property. 
	/// </summary>
	[TypeConverter(typeof(NullableEnumTypeConverter<Visibility>))]
	public Visibility? ExpansionIndicatorVisibility
	{
		// Null is the default and means no value has been set. The TypeConverter attribute lets
		// the nullable enum be given as text, such as in XAML. A change calls ArrangeElements
		// rather than RearrangeElements.
		get { return (Visibility?)GetValue(NetworkNodeNodeLayout.ExpansionIndicatorVisibilityProperty); }
		set { SetValue(NetworkNodeNodeLayout.ExpansionIndicatorVisibilityProperty, value); }
	}

	/// <summary>
	/// Gets or sets the ExpansionIndicatorStyle property. 
	/// </summary>
	public Style ExpansionIndicatorStyle
	{
		// A change rearranges the nodes with scaleToFit set to false, unlike NodeStyle.
		get { return (Style)GetValue(NetworkNodeNodeLayout.ExpansionIndicatorStyleProperty); }
		set { SetValue(NetworkNodeNodeLayout.ExpansionIndicatorStyleProperty, value); }
	}

	/// <summary>
	/// NetworkNodeNodeLayoutCollection assigns this when it receives a network node, or when this
	/// layout is added to a collection that already has one. Every forwarding helper below checks
	/// it for null and does nothing without it.
	/// </summary>
	internal XamNetworkNode NetworkNode { get; set; }

	#endregion // Properties

	#region Methods

	/// <summary>
	/// When a property has changed.
	/// </summary>
	protected virtual void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
	{
		// Every registered property name has a case here. For example, setting NodeStyle lands in
		// the third group and calls RearrangeElements(true), while ExpansionIndicatorStyle calls
		// RearrangeElements(false). This method does not read oldValue or newValue; it passes them
		// on for overrides, which should call the base method to keep both the dispatch and the
		// notification.
		switch (propertyName)
		{
			case TargetTypeNamePropertyName:
				this.InitNetworkNode();
				break;
			case ConnectionsMemberPathPropertyName:
				this.UpdateConnectionsItemsSource();
				break;
			case ConnectionTargetMemberPathPropertyName:
				this.UpdateConnectionsTarget();
				break;
			case DisplayMemberPathPropertyName:
			case ItemTemplatePropertyName:
			case NodeStylePropertyName:
				this.RearrangeElements(true);
				break;
			case ExpansionIndicatorStylePropertyName:
				this.RearrangeElements(false);
				break;		
			case ToolTipMemberPathPropertyName:
			case ToolTipContentTemplatePropertyName:
			case AllowToolTipsPropertyName:
				this.UpdateNetworkNodeTooltips();
				break;	
			case ConnectionWeightMemberPathPropertyName:
				this.UpdateNetworkNodeConnectionsWeights();
				break;	
			case ExpansionIndicatorVisibilityPropertyName:
				this.ArrangeElements();
				break;
		}
		// Raised after the refresh action for every property, including when NetworkNode is null.
		// Listeners therefore see the change only after the node has been updated.
		this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
	}

	#endregion // Methods

	#region INotifyPropertyChanged Members
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Called when a property has changed to notify the binding system
	/// that the path that care bound to has been changed and should be
	/// updated.
	/// </summary>
	protected virtual void OnPropertyChanged(PropertyChangedEventArgs ea)
	{
		// Without subscribers, nothing is raised.
		if (this.PropertyChanged != null)
			this.PropertyChanged(this, ea);
	}

	#endregion // INotifyPropertyChanged Members

	/// <summary>
	/// Called when ConnectionsMemberPath changes. Like the other helpers, it does nothing until the
	/// layout is attached to a network node.
	/// </summary>
	private void UpdateConnectionsItemsSource()
	{
		if (NetworkNode != null)
		{
			NetworkNode.UpdateConnectionsItemsSource();
		}
	}

	/// <summary>
	/// Called when ConnectionTargetMemberPath changes.
	/// </summary>
	private void UpdateConnectionsTarget()
	{
		if (NetworkNode != null)
		{
			NetworkNode.UpdateConnectionsTarget();
		}
	}

	/// <summary>
	/// Shared by DisplayMemberPath, ItemTemplate, NodeStyle and ExpansionIndicatorStyle; only their
	/// scaleToFit value differs.
	/// </summary>
	private void RearrangeElements(bool scaleToFit)
	{
		if (NetworkNode != null)
		{
			// The first argument is always true here; only the scaleToFit flag depends on which
			// property changed.
			NetworkNode.RearrangeElements(true, scaleToFit);
		}
	}

	/// <summary>
	/// Reached only from ExpansionIndicatorVisibility changes.
	/// </summary>
	private void ArrangeElements()
	{
		if (NetworkNode != null)
		{
			// Passes false for both flags, whereas RearrangeElements passes true as the first
			// flag.
			NetworkNode.ArrangeElements(false, false);
		}
	}

	/// <summary>
	/// Triggered by TargetTypeName changes, because that name decides which node data this layout
	/// applies to.
	/// </summary>
	private void InitNetworkNode()
	{
		if (NetworkNode != null)
		{
			NetworkNode.InitNetworkNode();
		}
	}

	/// <summary>
	/// Handles AllowToolTips, ToolTipMemberPath and ToolTipContentTemplate.
	/// </summary>
	private void UpdateNetworkNodeTooltips()
	{
		if (NetworkNode != null)
		{
			NetworkNode.UpdateNodesTooltips();
		}
	}	

	private void UpdateNetworkNodeConnectionsWeights()
	{
		if (NetworkNode != null)
		{
			NetworkNode.UpdateConnectionsWeights();
		}
	}	
}
}
