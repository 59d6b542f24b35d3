/*
 * Holds the state of one node in a network graph: its business Data item, its position (X, Y), its
 * outgoing and incoming connections, and its display settings as dependency properties. Each
 * property-changed callback pushes the new value to the attached NetworkNodeNodeControl when there
 * is one. It asks the owning XamNetworkNode to rearrange or re-arrange when layout is affected,
 * and then raises PropertyChanged. Outgoing connections are built from a FastItemsSource over the
 * collection found at the layout's ConnectionsMemberPath, and its events keep OutConnections in
 * the same order as that collection. Style, content and tooltip settings are looked up from the
 * node's own values, then its NodeLayout, then the network, wherever each of these offers one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Synetors;
namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents the view-model of a node in a network graph..
    /// </summary>
    public class NetworkNodeNode : DependencyObjectNotifier, ISelectableObject
    {
        #region Fields
        /// <summary>
        /// Each node owns its own expander; its Expand and Collapse return a count that
        /// OnIsExpandedChanged uses to choose between a full rearrange and a plain arrange.
        /// </summary>
        readonly GraphExpansion _graphExpansion;
        /// <summary>
        /// Created on the first SetConnectionsItemsSource call and then reused, so its event
        /// handler is subscribed exactly once.
        /// </summary>
        FastItemsSource _connectionsFis;
        /// <summary>
        /// Set when a connection item yields no target, or when the layout has no
        /// ConnectionTargetMemberPath. While it is set, OutConnections is kept empty, and later
        /// source events retry the whole insertion instead of patching by index.
        /// </summary>
        bool _isConnectionTargetMemberPathMissing;
        /// <summary>
        /// Written only through SetIsActiveSilince; the public IsActive setter never assigns this
        /// field directly.
        /// </summary>
        bool _isActive;
        NetworkNodeNodeLayout _nodeLayout;
        NetworkNodeNodeControl _control;
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Both connection lists start with room for three entries, so small node degrees need no
        /// reallocation.
        /// </summary>
        internal NetworkNodeNode()
        {
            // One reflection helper per node, shared by every member-path lookup in
            // GetMemberPathValue.
            this.ChildrenProperty = new FastReflectionHelper();
            this.OutConnections = new List<NetworkNodeConnection>(3);
            this.InConnections = new List<NetworkNodeConnection>(3);
            this._graphExpansion = new GraphExpansion();
        }
        #endregion // Constructors

        #region Dependency Properties
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.ExpansionIndicatorVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ExpansionIndicatorVisibilityProperty =
            DependencyProperty.Register("ExpansionIndicatorVisibility", typeof(Visibility?), typeof(NetworkNodeNode),
                new PropertyMetadata(null, OnExpansionIndicatorVisibilityChanged));
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.ExpansionIndicatorStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ExpansionIndicatorStyleProperty =
            DependencyProperty.Register("ExpansionIndicatorStyle", typeof(Style), typeof(NetworkNodeNode),
                new PropertyMetadata(null, OnExpansionIndicatorStyleChanged));
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.IsExpanded"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(NetworkNodeNode),
                new PropertyMetadata(true, OnIsExpandedChanged));
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.Style"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.Register("Style", typeof(Style), typeof(NetworkNodeNode),
                new PropertyMetadata((Style)null, OnStyleChanged));
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.Visibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(NetworkNodeNode),
                new PropertyMetadata(Visibility.Visible, OnVisibilityChanged));
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.IsEditing"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEditingProperty =
            DependencyProperty.Register("IsEditing", typeof(bool), typeof(NetworkNodeNode),
                new PropertyMetadata(false, OnIsEditingChanged));
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.IsReadOnly"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(NetworkNodeNode),
                new PropertyMetadata(false, OnIsReadOnlyChanged));
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.IsEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(NetworkNodeNode),
                new PropertyMetadata(true, OnIsEnabledChanged));
        /// <summary>
        /// Identifies the <see cref="NetworkNodeNode.ToolTipContentTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolTipContentTemplateProperty =
            DependencyProperty.Register("ToolTipContentTemplate", typeof(DataTemplate), typeof(NetworkNodeNode),
                new PropertyMetadata(null, OnToolTipContentTemplateChanged));
        #endregion // Dependency Properties

        #region Public
        #region ExpansionIndicatorVisibility

        /// <summary>
        /// Gets or sets the <see cref="System.Windows.Visibility"/> of the expansion indiator.
        /// </summary>
        [TypeConverter(typeof(NullableEnumTypeConverter<Visibility>))]
        public Visibility? ExpansionIndicatorVisibility
        {
            // A null value means the node sets no preference of its own, and
            // IsExpansionIndicatorVisible then falls back to the NodeLayout and network values.
            get { return (Visibility?)this.GetValue(ExpansionIndicatorVisibilityProperty); }
            set { this.SetValue(ExpansionIndicatorVisibilityProperty, value); }
        }
        private static void OnExpansionIndicatorVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnExpansionIndicatorVisibilityChanged((Visibility?)e.OldValue, (Visibility?)e.NewValue);
        }
        private void OnExpansionIndicatorVisibilityChanged(Visibility? oldValue, Visibility? newValue)
        {
            // The control reads the resolved visibility itself, so it only needs to be told to
            // refresh.
            if (this.Control != null)
                this.Control.UpdateExpansionIndicatorVisibility();
            this.OnPropertyChanged("ExpansionIndicatorVisibility");
        }

        #endregion // ExpansionIndicatorVisibility

        #region ExpansionIndicatorStyle

        /// <summary>
        /// Gets or sets a <see cref="Style"/> for the expansion indicator.
        /// </summary>
        public Style ExpansionIndicatorStyle
        {
            get { return (Style)this.GetValue(ExpansionIndicatorStyleProperty); }
            set { this.SetValue(ExpansionIndicatorStyleProperty, value); }
        }
        private static void OnExpansionIndicatorStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnExpansionIndicatorStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }
        private void OnExpansionIndicatorStyleChanged(Style oldValue, Style newValue)
        {
            if (this.Control != null)
                this.Control.UpdateExpansionIndicatorStyle();
            // The indicator style can change the node's appearance, so the whole network layout is
            // rearranged, not just this control.
            if (this.NetworkNode != null)
                this.NetworkNode.RearrangeElements(true, false);
            this.OnPropertyChanged("ExpansionIndicatorStyle");
        }

        #endregion // ExpansionIndicatorStyle

        #region IsExpanded

        /// <summary>
        /// Gets or sets a value indicating whether the node is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }
        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnIsExpandedChanged((bool)e.OldValue, (bool)e.NewValue);
        }
        /// <summary>
        /// The network-side work runs only when the node belongs to a network; PropertyChanged is
        /// raised in every case.
        /// </summary>
        private void OnIsExpandedChanged(bool oldValue, bool newValue)
        {
            if (this.NetworkNode != null)
            {
                int connectionsWeightsChangedDegree;
                // Expanding removes the node from the network's CollapsedNodes set and collapsing
                // adds it, so that set always mirrors IsExpanded for attached nodes.
                if (newValue)
                {
                    connectionsWeightsChangedDegree = this._graphExpansion.Expand(this);
                    this.NetworkNode.CollapsedNodes.Remove(this);
                }
                else
                {
                    connectionsWeightsChangedDegree = this._graphExpansion.Collapse(this);
                    this.NetworkNode.CollapsedNodes.Add(this);
                }
                // A non-zero result from the expander means connection weights changed, so the
                // layout is recomputed with the NodeExpansionChanged trigger. Otherwise only the
                // existing positions are re-applied.
                if (connectionsWeightsChangedDegree != 0)
                {
                    this.NetworkNode.LayoutUpdateTrigger = LayoutUpdateTriggerType.NodeExpansionChanged;
                    this.NetworkNode.RearrangeElementsAndSaveOrigin();
                }
                else
                {
                    this.NetworkNode.ArrangeElements(false, false);
                }
                // The expansion event is raised after the layout call, so handlers see the new
                // arrangement.
                this.NetworkNode.RaiseNodeExpansionChanged(this);
            }
            this.OnPropertyChanged("IsExpanded");
        }

        #endregion // IsExpanded

        #region Style

        /// <summary>
        /// Gets or sets a style for the node.
        /// </summary>
        public Style Style
        {
            get { return (Style)this.GetValue(StyleProperty); }
            set { this.SetValue(StyleProperty, value); }
        }
        private static void OnStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }
        private void OnStyleChanged(Style oldValue, Style newValue)
        {
            // InitStyle re-resolves the style from node, layout and network, so setting the node
            // Style back to null lets the layout or network style apply again.
            if (this.Control != null)
                this.InitStyle(this.Control);
            this.OnPropertyChanged("Style");
        }

        #endregion // Style

        #region Visibility

        /// <summary>
        /// Gets or sets a value indicating whether the node is visible.
        /// </summary>
        public Visibility Visibility
        {
            get { return (Visibility)this.GetValue(VisibilityProperty); }
            set { this.SetValue(VisibilityProperty, value); }
        }
        private static void OnVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnVisibilityChanged((Visibility)e.OldValue, (Visibility)e.NewValue);
        }
        private void OnVisibilityChanged(Visibility oldValue, Visibility newValue)
        {
            // Visibility feeds IsIncludedInLayout, so a change is treated as a change in graph
            // structure and the layout is recomputed.
            if (this.NetworkNode != null)
            {
                this.NetworkNode.LayoutUpdateTrigger = LayoutUpdateTriggerType.GraphStructureChanged;
                this.NetworkNode.RearrangeElements(false, true);
            }
            this.OnPropertyChanged("Visibility");
        }

        #endregion // Visibility

        #region IsEditing

        /// <summary>
        /// Gets or sets a value indicating whether this node is being edited.
        /// </summary>
        /// <remarks>
        /// Editing nodes have to be marked as such manually.
        /// </remarks>
        public bool IsEditing
        {
            get { return (bool)this.GetValue(IsEditingProperty); }
            set { this.SetValue(IsEditingProperty, value); }
        }
        private static void OnIsEditingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnIsEditingChanged((bool)e.OldValue, (bool)e.NewValue);
        }
        private void OnIsEditingChanged(bool oldValue, bool newValue)
        {
            // IsEditing and IsReadOnly exclude each other: turning editing on clears read-only.
            // That callback then sees false and leaves IsEditing alone, so the two callbacks
            // cannot loop.
            if (newValue && this.IsReadOnly)
                this.IsReadOnly = false;
            // Editing is shown only through the control's visual state.
            if (this.Control != null)
                this.Control.UpdateVisualState(false);
            this.OnPropertyChanged("IsEditing");
        }

        #endregion // IsEditing

        #region IsReadOnly

        /// <summary>
        /// Gets or sets a value indicating whether this node is read-only. 
        /// </summary>
        /// <remarks>Read-only node cannot be selected, but it can be made active via API method. </remarks>
        /// <seealso cref="XamNetworkNode.ActiveNode"/>.
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }
        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnIsReadOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
        }
        private void OnIsReadOnlyChanged(bool oldValue, bool newValue)
        {
            // Mirror of the rule in OnIsEditingChanged: a node made read-only stops editing.
            if (newValue && this.IsEditing)
                this.IsEditing = false;
            // Read-only handling is delegated to the control's Interaction object, which decides
            // what input is still accepted.
            if (this.Control != null)
                this.Control.Interaction.OnIsReadOnlyChanged(newValue);
            this.OnPropertyChanged("IsReadOnly");
        }

        #endregion // IsReadOnly

        #region IsEnabled

        /// <summary>
        /// Gets or sets a value indicating whether this node is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return (bool)this.GetValue(IsEnabledProperty); }
            set { this.SetValue(IsEnabledProperty, value); }
        }
        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnIsEnabledChanged((bool)e.OldValue, (bool)e.NewValue);
        }
        private void OnIsEnabledChanged(bool oldValue, bool newValue)
        {
            // The value is written only when it differs, so the control's IsEnabled is not set
            // again needlessly.
            if (this.Control != null && this.Control.IsEnabled != newValue)
            {
                this.Control.IsEnabled = newValue;
            }
            this.OnPropertyChanged("IsEnabled");
        }

        #endregion // IsEnabled

        #region ToolTipContentTemplate

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> used to display <see cref="ToolTip"/> for this node.
        /// </summary>
        /// <seealso cref="NetworkNodeNodeLayout.ToolTipContentTemplate"/>
        public DataTemplate ToolTipContentTemplate
        {
            get { return (DataTemplate)this.GetValue(ToolTipContentTemplateProperty); }
            set { this.SetValue(ToolTipContentTemplateProperty, value); }
        }
        private static void OnToolTipContentTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNode)d).OnToolTipContentTemplateChanged((DataTemplate)e.OldValue, (DataTemplate)e.NewValue);
        }
        private void OnToolTipContentTemplateChanged(DataTemplate oldValue, DataTemplate newValue)
        {
            // Rebuilds the control's tooltip with the new template. With no control attached, the
            // new template is picked up later by InitializeNode.
            if (this.Control != null)
                this.InitializeToolTip();
            this.OnPropertyChanged("ToolTipContentTemplate");
        }

        #endregion // ToolTipContentTemplate

        #region Location

        /// <summary>
        /// Gets the position of the node in the network.
        /// </summary>
        public Point Location
        {
            // Location is a view over the X and Y properties; the getter builds a new Point on
            // each call.
            get { return new Point(this.X, Y); }
            set
            {
                // Changes smaller than 1e-5 on both axes are ignored. For example, moving from
                // (10, 10) to (10.000001, 10) neither re-arranges nor raises PropertyChanged.
                if (Math.Abs(this.X - value.X) > 1e-5 || Math.Abs(this.Y - value.Y) > 1e-5)
                {
                    this.X = value.X;
                    this.Y = value.Y;
                    // Only this node is re-arranged, not the whole network.
                    if (this.NetworkNode != null)
                        this.NetworkNode.ArrangeElement(this);
                    this.OnPropertyChanged("Location");
                }
            }
        }

        #endregion // Location

        #region IsActive

        /// <summary>
        /// Gets a value indicating whether the node has a focus.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // The setter only forwards to NetworkNode.ActiveNode. The field changes only when
                // something calls SetIsActiveSilince, and this setter needs NetworkNode to be set.
                if (_isActive != value)
                {
                    if (value)
                    {
                        this.NetworkNode.ActiveNode = this;
                    }
                    else
                    {
                        // Deactivating clears the network's ActiveNode only when this node is the
                        // active one, so another active node is never cleared by mistake.
                        if (this.NetworkNode.ActiveNode == this)
                            this.NetworkNode.ActiveNode = null;
                    }
                }
            }
        }
        /// <summary>
        /// Updates the flag without touching the network's ActiveNode and without raising
        /// PropertyChanged.
        /// </summary>
        internal void SetIsActiveSilince(bool value)
        {
            _isActive = value;
        }

        #endregion // IsActive

        #region NetworkNode

        /// <summary>
        /// Gets the network.
        /// </summary>
        public XamNetworkNode NetworkNode { get; internal set; }

        #endregion // NetworkNode

        #region NodeLayout

        /// <summary>
        /// Gets the node layout based on which this node is generated.
        /// </summary>
        public NetworkNodeNodeLayout NodeLayout
        {
            get { return _nodeLayout; }
            internal set
            {
                // The assigned event passes the runtime type of Data, so Data must be set before a
                // layout is assigned while the node belongs to a network.
                if (_nodeLayout != value)
                {
                    _nodeLayout = value;
                    if (this.NetworkNode != null)
                        this.NetworkNode.RaiseNodeLayoutAssigned(_nodeLayout, this.Data.GetType());
                }
            }
        }

        #endregion // NodeLayout

        #region Degree

        /// <summary>
        /// Gets the degree of this node - total number of its incoming and outgoing connections.
        /// </summary>
        public int Degree { get { return this.IncomingDegree + this.OutgoingDegree; } }

        #endregion // Degree

        #region IncomingDegree

        /// <summary>
        /// Gets the incoming degree of this node.
        /// </summary>
        public int IncomingDegree { get { return this.InConnections.Count; } }

        #endregion // IncomingDegree

        #region OutgoingDegree

        /// <summary>
        /// Gets the outgoing degree of this node.
        /// </summary>
        public int OutgoingDegree { get { return this.OutConnections.Count; } }

        #endregion // OutgoingDegree

        #region IncomingConnections

        /// <summary>
        /// Gets the collection of incomming connections of this node.
        /// </summary>
        public IEnumerable<NetworkNodeConnection> IncomingConnections { get { return this.InConnections; } }

        #endregion // IncomingConnections

        #region OutgoingConnections

        /// <summary>
        /// Gets the collection of outgoing connections of this node.
        /// </summary>
        public IEnumerable<NetworkNodeConnection> OutgoingConnections { get { return this.OutConnections; } }

        #endregion // OutgoingConnections

        #region Connections

        /// <summary>
        /// Gets the collection of all the connections (incoming and outgoing) of this node.
        /// </summary>
        public IEnumerable<NetworkNodeConnection> Connections
        {
            // Yields the outgoing connections first, then the incoming ones. A self-loop
            // connection is therefore returned twice.
            get
            {
                foreach (var connection in this.OutConnections)
                    yield return connection;
                foreach (var connection in this.InConnections)
                    yield return connection;
            }
        }

        #endregion // Connections

        #region ConnectedNodes

        /// <summary>
        /// Gets the collection of nodes this node is connected to.
        /// </summary>
        public IEnumerable<NetworkNodeNode> ConnectedNodes
        {
            // Nodes are not deduplicated: a neighbour linked in both directions, or by several
            // connections, appears once per connection. This node appears for its own self-loops.
            get
            {
                foreach (var node in this.Successors)
                    yield return node;
                foreach (var node in this.Predecessors)
                    yield return node;
            }
        }

        #endregion // ConnectedNodes

        #region Data
        /// <summary>
        /// Gets the business data object.
        /// </summary>
        /// <seealso cref="NetworkNodeConnection.Data"/>
        public object Data { get; internal set; }
        #endregion // Data

        #region Control

        /// <summary>
        /// Swapping the control first strips content, template, style and DataContext from the old
        /// one, then fills the new one. A null value only detaches.
        /// </summary>
        public NetworkNodeNodeControl Control
        {
            get { return _control; }
            internal set
            {
                if (_control != value)
                {
                    this.UnInitializeNode();
                    _control = value;
                    this.InitializeNode();
                    if (_control != null)
                    {
                        // IsEnabled and the read-only state are pushed to the new control here,
                        // because their change callbacks only reach a control that was already
                        // attached.
                        _control.IsEnabled = this.IsEnabled;
                        if (this.Control.Interaction.IsReadOnly != this.IsReadOnly)
                            this.Control.Interaction.OnIsReadOnlyChanged(this.IsReadOnly);
                    }
                }
            }
        }

        #endregion // Control

        #region ISelectableObject members

        /// <summary>
        /// Gets or sets a value indicating whether this node is selected.
        /// </summary>
        public virtual bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                // The network decides the actual selection through SelectNode or UnselectNode,
                // which are expected to call SetSelected. The field is never written here;
                // PropertyChanged is raised when the requested value differs from the state before
                // the call.
                var oldIsSelected = this._isSelected;
                if (this.NetworkNode != null)
                {
                    if (value)
                        NetworkNode.SelectNode(this, NetworkNodeInvokeAction.Code);
                    else
                        NetworkNode.UnselectNode(this);
                }
                if (oldIsSelected != value)
                {
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }
        private bool _isSelected;
        /// <summary>
        /// Sets the <see cref="IsSelected"/> property without associated actions.
        /// </summary>
        /// <param name="isSelected"></param>
        protected internal virtual void SetSelected(bool isSelected)
        {
            this._isSelected = isSelected;
            if (this.Control != null)
                this.Control.UpdateVisualState(false);
        }

        /// <summary>
        /// The explicit interface members forward to the public ones, so selection behaves the same
        /// through either path.
        /// </summary>
        bool ISelectableObject.IsSelected
        {
            get { return this.IsSelected; }
            set { this.IsSelected = value; }
        }
        void ISelectableObject.SetSelected(bool isSelected)
        {
            this.SetSelected(isSelected);
        }
        #endregion // ISelectableObject members
        #endregion // Public

        #region Internal
        #region OutConnections

        /// <summary>
        /// Kept in the same order as the items of the connections source, so event positions from
        /// the FastItemsSource can be used directly as list indexes.
        /// </summary>
        internal List<NetworkNodeConnection> OutConnections { get; set; }

        #endregion // OutConnections

        #region InConnections

        /// <summary>
        /// Filled by other nodes: a source node adds each connection to its target's InConnections
        /// when the target exists.
        /// </summary>
        internal List<NetworkNodeConnection> InConnections { get; set; }

        #endregion // InConnections

        #region Successors

        /// <summary>
        /// Gets the enumerable of node layouts that are immediate successors of this node.
        /// </summary>
        internal IEnumerable<NetworkNodeNode> Successors
        {
            // The target can be null for a connection whose target item has no node yet.
            get { return this.OutConnections.Select(connection => connection.Target); }
        }

        #endregion // Successors

        #region Predecessors

        /// <summary>
        /// Gets the enumerable of node layouts that are immediate predecessors of this node.
        /// </summary>
        internal IEnumerable<NetworkNodeNode> Predecessors
        {
            get { return this.InConnections.Select(connection => connection.Source); }
        }

        #endregion // Predecessors

        #region Size

        /// <summary>
        /// Gets or sets the desired size of the node. 
        /// This information is used during the arrange phase of the node layout.
        /// </summary>
        internal Size Size { get; set; }

        #endregion // Size

        #region IsSizeComputed

        /// <summary>
        /// Gets a value indicating whether the size of this node is computed.
        /// </summary>
        internal bool IsSizeComputed { get; set; }

        #endregion // IsSizeComputed

        #region ChildrenProperty

        /// <summary>
        /// Provides access to child objects of a business object instance.
        /// </summary>
        internal FastReflectionHelper ChildrenProperty { get; set; }

        #endregion // ChildrenProperty

        #region X

        /// <summary>
        /// Written through Location, or directly by layout code, which bypasses the change
        /// threshold and PropertyChanged.
        /// </summary>
        internal double X { get; set; }

        #endregion // X

        #region Y

        internal double Y { get; set; }

        #endregion // Y

        #region Loop Degree

        internal int LoopDegree
        {
            // A self-loop is stored in both this node's OutConnections and its InConnections, so
            // counting it on the incoming side alone counts each loop once.
            get { return this.InConnections.Count(connection => connection.Source == connection.Target); }
        }

        #endregion // Loop Degree

        #region IsCollapsed

        /// <summary>
        /// Kept separate from IsExpanded: this flag marks the node as hidden by some collapsed
        /// node, and is set by code not shown here.
        /// </summary>
        internal bool IsCollapsed { get; set; }

        #endregion // IsCollapsed

        #region IsIncludedInLayout

        /// <summary>
        /// A node takes part in layout only if it is Visible and not hidden by a collapse; Hidden
        /// and Collapsed visibility both exclude it.
        /// </summary>
        internal bool IsIncludedInLayout { get { return this.IsVisible && !this.IsCollapsed; } }

        #endregion // IsIncludedInLayout

        #region IsVisible

        internal bool IsVisible { get { return this.Visibility == Visibility.Visible; } }

        #endregion // IsVisible

        #region IsExpansionIndicatorVisible

        internal bool IsExpansionIndicatorVisible
        {
            get
            {
                // A value set on the node itself wins outright, even for a node without outgoing
                // connections.
                if (this.ExpansionIndicatorVisibility != null)
                    return this.ExpansionIndicatorVisibility == Visibility.Visible;
                else
                {
                    Visibility? result = null;
                    if (this.NetworkNode != null)
                    {
                        var value = this.NetworkNode.ExpansionIndicatorVisibility;
                        if (value != null)
                            result = this.NetworkNode.ExpansionIndicatorVisibility;
                    }
                    // The NodeLayout value is checked after the network value, so a layout setting
                    // overrides the network default. For example, network Visible and layout
                    // Collapsed give Collapsed and therefore false.
                    if (this.NodeLayout != null)
                    {
                        var value = this.NodeLayout.ExpansionIndicatorVisibility;
                        if (value != null)
                            result = this.NodeLayout.ExpansionIndicatorVisibility;
                    }
                    // Without a node-level value, the indicator shows only if the inherited value
                    // is Visible and the node has at least one outgoing connection to expand or
                    // collapse. With no value anywhere, result stays null and this is false.
                    return result == Visibility.Visible && this.OutgoingDegree > 0;
                }
            }
        }

        #endregion // IsExpansionIndicatorVisible

        #region Methods

        internal void InitializeContent()
        {
            // Uses the currently attached control, so it must only be called when Control is set.
            this.InitializeContent(this.Control);
        }

        /// <summary>
        /// Content is chosen in this order: the layout's ItemTemplate, the layout's
        /// DisplayMemberPath, the network's ItemTemplate, and finally Data.ToString().
        /// </summary>
        internal void InitializeContent(NetworkNodeNodeControl control)
        {
            control.DataContext = this.Data;
            if (this.NodeLayout != null && this.NodeLayout.ItemTemplate != null)
            {
                control.ContentTemplate = this.NodeLayout.ItemTemplate;
                control.Content = this.Data;
            }
            // We know item template is not defined but we have DisplayMemberPath defined so we just want to use it
            else if (this.NodeLayout != null && !string.IsNullOrEmpty(this.NodeLayout.DisplayMemberPath))
            {
                // Only Content is set here, with the resolved member value; any ContentTemplate
                // left on the control is not cleared in this branch.
                control.Content = this.GetMemberPathValue(this.Data, this.NodeLayout.DisplayMemberPath);
            }
            else if (this.NetworkNode != null && this.NetworkNode.ItemTemplate != null)
            {
                control.ContentTemplate = this.NetworkNode.ItemTemplate;
                control.Content = this.Data;
            }
            else if (this.Data != null && (this.NodeLayout == null || this.NodeLayout.DisplayMemberPath != string.Empty))
            {
                control.Content = this.Data.ToString();
            }
            // Re-focuses the control when this node is the active one, so the keyboard focus
            // follows the active node onto a freshly assigned control.
            if (this.NetworkNode != null && this.NetworkNode.ActiveNode == this)
                control.Focus();
            this.InitStyle(control);
        }
        /// <summary>
        /// The first non-null style wins: node Style, then layout NodeStyle, then network
        /// NodeStyle. With none, the local style is cleared so the default style applies.
        /// </summary>
        private void InitStyle(NetworkNodeNodeControl control)
        {
            if (this.Style != null)
                control.Style = this.Style;
            else if (this.NodeLayout != null && this.NodeLayout.NodeStyle != null)
                control.Style = this.NodeLayout.NodeStyle;
            else if (this.NetworkNode != null && this.NetworkNode.NodeStyle != null)
                control.Style = this.NetworkNode.NodeStyle;
            else
                control.ClearValue(FrameworkElement.StyleProperty);
        }
        /// <summary>
        /// Undoes InitializeContent before the control is reused for another node. An active node
        /// loses active status, because its control no longer shows it.
        /// </summary>
        internal void UnInitializeContent(NetworkNodeNodeControl control)
        {
            control.ClearValue(FrameworkElement.DataContextProperty);
            control.ClearValue(ContentControl.ContentProperty);
            control.ClearValue(ContentControl.ContentTemplateProperty);
            control.ClearValue(FrameworkElement.StyleProperty);
            if (this.NetworkNode != null && this.NetworkNode.ActiveNode == this)
                this.NetworkNode.ActiveNode = null;
        }

        /// <summary>
        /// Wraps the whole Data object in a new ToolTip with the given template and applies the
        /// network's ToolTipStyle when one is set.
        /// </summary>
        private void SetControlToolTip(DataTemplate contentTemplate)
        {
            var toolTip = new ToolTip
            {
                Content = this.Data,
                ContentTemplate = contentTemplate
            };
            if (this.NetworkNode != null && this.NetworkNode.ToolTipStyle != null)
                toolTip.Style = this.NetworkNode.ToolTipStyle;
            ToolTipService.SetToolTip(this.Control, toolTip);
        }

        /// <summary>
        /// Tooltips need the network's AllowToolTips. Then the node's template wins, then the
        /// layout's (if the layout allows tooltips): its template, then the value at its
        /// ToolTipMemberPath. In every other case the tooltip is removed.
        /// </summary>
        internal void InitializeToolTip()
        {
            bool setToolTipToNull = false;
            if (this.NetworkNode != null && this.NetworkNode.AllowToolTips)
            {
                if (this.ToolTipContentTemplate != null)
                {
                    this.SetControlToolTip(this.ToolTipContentTemplate);
                }
                else if (this.NodeLayout != null && this.NodeLayout.AllowToolTips)
                {
                    if (this.NodeLayout.ToolTipContentTemplate != null)
                    {
                        this.SetControlToolTip(this.NodeLayout.ToolTipContentTemplate);
                    }
                    else if (!string.IsNullOrEmpty(this.NodeLayout.ToolTipMemberPath))
                    {
                        var toolTipContent = this.GetMemberPathValue(this.Data, this.NodeLayout.ToolTipMemberPath);
                        // A member-path value is set as the raw tooltip content unless a network
                        // style exists, in which case it is wrapped in a styled ToolTip.
                        var toolTip = this.NetworkNode.ToolTipStyle != null
                            ? (object)new ToolTip { Content = toolTipContent, Style = this.NetworkNode.ToolTipStyle }
                            : toolTipContent;
                        ToolTipService.SetToolTip(this.Control, toolTip);
                    }
                    else
                    {
                        setToolTipToNull = true;
                    }
                }
                else
                {
                    setToolTipToNull = true;
                }
            }
            else
            {
                setToolTipToNull = true;
            }

            // Clears the tooltip only when one is present, avoiding a needless write on a control
            // that has none.
            if (setToolTipToNull && ToolTipService.GetToolTip(this._control) != null)
                ToolTipService.SetToolTip(this._control, null);
        }

        /// <summary>
        /// Rebuilds all outgoing connections from scratch: removes the existing ones, then rebinds
        /// the source to the current Data.
        /// </summary>
        internal void UpdateConnectionsItemsSource()
        {
            this.UnsetConnectionsItemsSource();
            this.SetConnectionsItemsSource();
        }

        /// <summary>
        /// While the target path is marked missing, OutConnections is empty, so a full retry
        /// replaces the index-based update.
        /// </summary>
        internal void UpdateConnectionsTarget()
        {
            if (this._connectionsFis != null)
            {
                if (!this._isConnectionTargetMemberPathMissing)
                {
                    this.UpdateConnectionsTarget(this._connectionsFis, 0, this.OutgoingDegree);
                }
                else
                {
                    this.TryInsertConnections();
                }
            }
        }

        internal void UpdateConnectionsWeight()
        {
            this.UpdateConnectionsWeight(0, this.OutgoingDegree);
        }

        /// <summary>
        /// Does nothing without a NodeLayout, because the connections path comes from it. The
        /// lookup result is cast with as, so a value that is not IEnumerable sets ItemsSource to
        /// null.
        /// </summary>
        internal void SetConnectionsItemsSource()
        {
            if (this.NodeLayout != null)
            {
                if (this._connectionsFis == null)
                {
                    this._connectionsFis = new FastItemsSource();
                    this._connectionsFis.Event += this.ConnectionsFastItemsSource_Event;
                    if (this.NetworkNode != null)
                    {
                        // Gives the source the network's dispatcher, presumably so its events are
                        // raised on the UI thread that owns these objects.
                        this._connectionsFis.Dispatcher = this.NetworkNode.Dispatcher;
                    }
                }
                // The missing-path flag is cleared before rebinding, so the new source gets a
                // fresh attempt.
                this._isConnectionTargetMemberPathMissing = false;
                this._connectionsFis.ItemsSource = this.GetMemberPathValue(this.Data, this.NodeLayout.ConnectionsMemberPath) as IEnumerable;
            }
        }

        internal void UnsetConnectionsItemsSource()
        {
            // Connections are removed before the source is detached, so targets and the network's
            // orphan list drop every reference to them.
            this.RemoveOutConnections(0, this.OutgoingDegree);
            if (this._connectionsFis != null)
                this._connectionsFis.ItemsSource = null;
        }

        /// <summary>
        /// Runs the expander without updating CollapsedNodes, IsExpanded or the layout; the
        /// returned count is discarded.
        /// </summary>
        internal void Collapse()
        {
            this._graphExpansion.Collapse(this);
        }

        internal void Expand()
        {
            this._graphExpansion.Expand(this);
        }

        /// <summary>
        /// The Add, Subtract and Enter keys expand, collapse or toggle only when the expansion
        /// indicator is visible, and they mark the event handled. Space selects the node as if
        /// clicked but leaves the event unhandled.
        /// </summary>
        internal bool HandleKeyDown(KeyEventArgs e)
        {
            var key = e.Key;
            switch (key)
            {
                case Key.Add:
                    if (this.IsExpansionIndicatorVisible)
                    {
                        this.IsExpanded = true;
                        e.Handled = true;
                    }
                    break;
                case Key.Subtract:
                    if (this.IsExpansionIndicatorVisible)
                    {
                        this.IsExpanded = false;
                        e.Handled = true;
                    }
                    break;
                case Key.Enter:
                    if (this.IsExpansionIndicatorVisible)
                    {
                        this.IsExpanded = !this.IsExpanded;
                        e.Handled = true;
                    }
                    break;
                case Key.Space:
                    if (this.NetworkNode != null)
                        this.NetworkNode.SelectNode(this, NetworkNodeInvokeAction.Click);
                    break;
            }

            // Always returns false, so callers learn whether a key was consumed only through
            // e.Handled.
            return false;
        }

        /// <summary>
        /// Mirrors each change in the connections source into OutConnections and records whether
        /// the graph structure changed. In the missing-path state, most actions retry a full insert
        /// instead of patching by index.
        /// </summary>
        void ConnectionsFastItemsSource_Event(object sender, FastItemsSourceEventArgs e)
        {
            var fis = (FastItemsSource)sender;
            bool affectsLayout = false;
            switch (e.Action)
            {
                case FastItemsSourceEventAction.Insert:
                    if (!this._isConnectionTargetMemberPathMissing)
                    {
                        this.InsertConnections(fis, e.Position, e.Count);
                        // Layout is affected only when items were actually added; an insert of
                        // zero items changes nothing.
                        affectsLayout = e.Count > 0;
                    }
                    break;
                case FastItemsSourceEventAction.Remove:
                    if (!this._isConnectionTargetMemberPathMissing)
                    {
                        this.RemoveOutConnections(e.Position, e.Count);
                        affectsLayout = e.Count > 0;
                    }
                    else
                    {
                        this.TryInsertConnections();
                        // A retry can create connections for all items, so the layout is affected
                        // whenever the source still has any.
                        affectsLayout = fis.Count > 0;
                    }
                    break;
                case FastItemsSourceEventAction.Change:
                    if (!this._isConnectionTargetMemberPathMissing)
                    {
                        // Only changes to the target property affect layout; weight changes just
                        // mark weights stale.
                        affectsLayout = this.UpdateConnections(fis, e.Position, e.Count, e.PropertyName);
                    }
                    else
                    {
                        this.TryInsertConnections();
                        affectsLayout = fis.Count > 0;
                    }
                    break;
                case FastItemsSourceEventAction.Replace:
                    if (!this._isConnectionTargetMemberPathMissing)
                    {
                        // A replace is handled as removing the old connections at the range and
                        // inserting new ones at the same positions.
                        this.RemoveOutConnections(e.Position, e.Count);
                        this.InsertConnections(fis, e.Position, e.Count);
                        affectsLayout = e.Count > 0;
                    }
                    else
                    {
                        this.TryInsertConnections();
                        affectsLayout = fis.Count > 0;
                    }
                    break;
                case FastItemsSourceEventAction.Reset:
                    if (!this._isConnectionTargetMemberPathMissing)
                    {
                        // Computed before the removal below, because OutgoingDegree drops to zero
                        // there. For example, a reset from 3 connections to 0 items still counts
                        // as a layout change.
                        affectsLayout = this.OutgoingDegree > 0 || e.Count > 0;
                        this.RemoveOutConnections(0, this.OutgoingDegree);
                        this.InsertConnections(fis, 0, fis.Count);
                    }
                    else
                    {
                        // In the missing-path state a reset only clears the flag; no connections
                        // are built until a later event or UpdateConnectionsTarget.
                        this._isConnectionTargetMemberPathMissing = false;
                    }
                    break;
            }
            // Rearranging is skipped while the network is rebuilding the graph in bulk, and the
            // layout is recomputed as a change in structure.
            if (affectsLayout && this.NetworkNode != null && !this.NetworkNode.IsUpdatingGraph)
            {
                this.NetworkNode.LayoutUpdateTrigger = LayoutUpdateTriggerType.GraphStructureChanged;
                this.NetworkNode.RearrangeElements(true, true);
            }
        }

        /// <summary>
        /// Builds connections for source items position through position+count-1 and inserts them
        /// at the same indexes.
        /// </summary>
        void InsertConnections(FastItemsSource fis, int position, int count)
        {
            for (int i = 0; i < count; i++)
            {
                var connectionData = fis[position + i];
                // The target path is checked only on the first item, since it is the same for the
                // whole batch. Without it, nothing is inserted and the flag is set.
                if (i == 0 && string.IsNullOrEmpty(this.NodeLayout.ConnectionTargetMemberPath))
                {
                    this._isConnectionTargetMemberPathMissing = true;
                    break;
                }
                else
                {
                    var target = this.GetMemberPathValue(connectionData, this.NodeLayout.ConnectionTargetMemberPath);
                    if (target != null)
                    {
                        // The target node may not exist yet; then the connection is kept with a
                        // null Target and registered with the network as an orphan, keyed by the
                        // target item.
                        var targetNode = this.NetworkNode.GetNode(target);
                        var connection = this.CreateConnection(targetNode, connectionData);
                        this.OutConnections.Insert(position + i, connection);
                        if (connection.Target != null)
                        {
                            connection.Target.InConnections.Add(connection);
                        }
                        else
                        {
                            // Item does not exist, keep track of it
                            this.NetworkNode.AddOrphanConnection(connection, target);
                        }
                    }
                    else
                    {
                        // One item whose target resolves to null marks the whole path as missing
                        // and stops the batch.
                        this._isConnectionTargetMemberPathMissing = true;
                        break;
                    }

                }
            }
            // On failure, every outgoing connection is removed, including those inserted earlier
            // in this call. This keeps OutConnections empty while the flag is set.
            if (this._isConnectionTargetMemberPathMissing)
            {
                this.RemoveOutConnections(0, this.OutgoingDegree);
            }
        }

        /// <summary>
        /// Relies on OutConnections being empty while the flag is set, so a full insert from index
        /// 0 cannot duplicate connections.
        /// </summary>
        void TryInsertConnections()
        {
            this._isConnectionTargetMemberPathMissing = false;
            this.InsertConnections(this._connectionsFis, 0, this._connectionsFis.Count);
        }

        /// <summary>
        /// The same index is read on every pass because each removal shifts later items down. For
        /// example, position 2 with count 3 removes the items that were at indexes 2, 3 and 4.
        /// </summary>
        void RemoveOutConnections(int position, int count)
        {
            for (int i = 0; i < count; i++)
            {
                var connection = this.OutConnections[position];
                this.OutConnections.Remove(connection);
                // Each removal is mirrored on the other side: the target's InConnections, or the
                // network's orphan list when no target node existed.
                if (connection.Target != null)
                {
                    connection.Target.InConnections.Remove(connection);
                }
                else // When the target was removed we do not know its index, so check if the connection is there, and remove it.
                {
                    this.NetworkNode.RemoveOrphanConnection(connection);
                }
            }
        }

        /// <summary>
        /// The changed property name is compared against the layout's member paths, so only changes
        /// to the weight or target members do anything. Other properties are ignored.
        /// </summary>
        bool UpdateConnections(FastItemsSource fis, int position, int count, string propertyName)
        {
            bool affectsLayout = false;
            if (propertyName == this.NodeLayout.ConnectionWeightMemberPath)
                this.UpdateConnectionsWeight(position, count);
            else if (propertyName == this.NodeLayout.ConnectionTargetMemberPath)
            {
                this.UpdateConnectionsTarget(fis, position, count);
                affectsLayout = count > 0;
            }

            return affectsLayout;
        }

        /// <summary>
        /// Weights are only flagged as invalid here; they are recomputed elsewhere on demand.
        /// </summary>
        void UpdateConnectionsWeight(int position, int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.OutConnections[position + i].IsWeightInvalid = true;
            }
        }

        /// <summary>
        /// A target change is handled as removal and re-insertion at the same indexes, so the new
        /// target's InConnections are updated too.
        /// </summary>
        void UpdateConnectionsTarget(FastItemsSource fis, int position, int count)
        {
            this.RemoveOutConnections(position, count);
            this.InsertConnections(fis, position, count);
        }

        /// <summary>
        /// The target may be null; the connection still records its source, data and network.
        /// </summary>
        NetworkNodeConnection CreateConnection(NetworkNodeNode target, object connectionData)
        {
            var connection = new NetworkNodeConnection(this, target);
            connection.Data = connectionData;
            connection.NetworkNode = this.NetworkNode;
            return connection;
        }

        void UnInitializeNode()
        {
            if (this.Control != null)
            {
                this.UnInitializeContent(this.Control);
            }
        }
        /// <summary>
        /// Setting Control.Node first lets the control reach this node while its content and
        /// tooltip are filled in.
        /// </summary>
        void InitializeNode()
        {
            if (this.Control != null)
            {
                this.Control.Node = this;
                this.InitializeContent();
                this.InitializeToolTip();
            }
        }

        /// <summary>
        /// The shared ChildrenProperty helper is given the path before each lookup, so the two
        /// lines must run together. An empty or null path returns null without reading the context.
        /// </summary>
        private object GetMemberPathValue(object context, string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return null;
            this.ChildrenProperty.PropertyName = propertyName;
            return this.ChildrenProperty.GetPropertyValue(context);
        }
        #endregion
        #endregion // Internal
    }
}
