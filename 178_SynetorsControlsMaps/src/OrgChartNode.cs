/*
 * Represents one node of an org chart tree: it holds a data object, the chart that owns it and its
 * child nodes, and it handles expanding, collapsing, measuring, keyboard focus movement and
 * selection. Child nodes are built from one or more items sources, each wrapped in a
 * FastItemsSource whose events insert, remove or replace nodes in ChildItems. ChildItems is split
 * into consecutive runs, one per source, in the order the sources dictionary enumerates them.
 * Changes to expansion, style or items mark nodes as unmeasured and ask the owning XamOrgChart to
 * rearrange, unless IsStoppedRearrange or the chart's IsInitializing flag suppresses that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Synetors;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Provides data, setting accessing and expanding collapsing mechanics for a particular org chart node.
    /// </summary>
    public class OrgChartNode : DependencyObjectNotifier, ISelectableObject
    {

        #region Static Fields

        /// <summary>
        /// Identifies the <see cref="P:Style"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), typeof(OrgChartNode), new PropertyMetadata(null, new PropertyChangedCallback(OnStyleChanged)));

        /// <summary>
        /// Identifies the <see cref="P:ExpansionIndicatorVisibility"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ExpansionIndicatorVisibilityProperty = DependencyProperty.Register("ExpansionIndicatorVisibility", typeof(Nullable<Visibility>), typeof(OrgChartNode), new PropertyMetadata((object)null, new PropertyChangedCallback(OnExpansionIndicatorVisibilityChanged))); 

        /// <summary>
        /// Identifies the <see cref="P:ExpansionIndicatorStyle"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ExpansionIndicatorStyleProperty = DependencyProperty.Register("ExpansionIndicatorStyle", typeof(Style), typeof(OrgChartNode), new PropertyMetadata(null, new PropertyChangedCallback(OnExpansionIndicatorStyleChanged))); 

        #endregion

        #region Private Fields
        
        /// <summary>
        /// Property name passed to OnPropertyChanged when the IsExpanded setter finishes.
        /// </summary>
        private const string IsExpandedProperyName = "IsExpanded";

        /// <summary>
        /// Written only by SetSelected; the IsSelected setter goes through the chart instead of
        /// writing this.
        /// </summary>
        private bool _isSelected;

        private OrgChartNodeControl _nodeControl;

        /// <summary>
        /// New nodes start expanded; InsertChildItems collapses those at or below the chart's
        /// InitialTreeDepth.
        /// </summary>
        private bool _isExpanded = true;

        private XamOrgChart _orgChart;

        private OrgChartNodeLayout _nodeLayout;

        /// <summary>
        /// Internal backing field of AccumulatedSize, so other types in the assembly can reach it
        /// directly.
        /// </summary>
        internal Size _accumulatedSize;
        
        /// <summary>
        /// Size.Empty means the buffer has not been computed yet; ActualBuffer fills it on first
        /// read and MeasureChildren resets it.
        /// </summary>
        private Size _actualBuffer = Size.Empty;

        /// <summary>
        /// Weight applied to the off-axis distance when arrow keys pick the next node, so a
        /// candidate in the same row or column wins over a nearer one that lies diagonally.
        /// </summary>
        private double NavigationConstant = 2d;

        #endregion

        #region Constructor

        /// <summary>
        /// Nodes are created only inside the assembly; both sizes start as Size.Empty to mark them
        /// as not yet measured.
        /// </summary>
        internal OrgChartNode()
        {
            ChildItems = new List<OrgChartNode>();
            ItemsSources = new ObservableCollection<IEnumerable>();
            FastItemsSourcesByItemsSource = new Dictionary<IEnumerable, FastItemsSource>();
            ChildPropertyNamesByItemsSource = new Dictionary<IEnumerable, string>();
            ElementSize = Size.Empty;
            AccumulatedSize = Size.Empty;
        }

        #endregion //Constructor

        #region Public Properties

        /// <summary>
        /// Gets the parent node of this node.
        /// </summary>
        public OrgChartNode ParentNode { get; internal set; }

        /// <summary>
        /// Gets the zero based level of the immediate parent of the node. Root node's level equals 0.
        /// </summary>
        public int Level { get; internal set; }

        /// <summary>
        /// Gets or sets the value indicating whether this node and all its children are expanded.
        /// </summary>
        public bool IsExpanded
        {
            // The stored flag alone does not make children visible; AreChildrenVisible also checks
            // the chart's MaxDepth.
            get { return _isExpanded; }
            set
            {
                // Setting the same value does nothing, so no rearrange and no change notification
                // happen.
                if (_isExpanded == value)
                    return;

                _isExpanded = value;

                // With IsStoppedRearrange set, only the flag changes: no cascade, no rearrange and
                // no PropertyChanged. SetExpansionLevel and InsertChildItems rely on this to
                // change many nodes and rearrange once at the end.
                if (IsStoppedRearrange)
                    return;

                // Expanding also resets the expansion of the whole subtree. Example: Level 2 and
                // LevelsToExpand 1 gives SetExpansionLevel(3, true), so descendants at level 3 and
                // deeper are collapsed. With LevelsToExpand at 0 or below, every descendant is
                // expanded. Collapsing leaves the descendants' flags as they are.
                if (value == true)
                {
                    if (OrgChart.LevelsToExpand > 0)
                        SetExpansionLevel(OrgChart.LevelsToExpand + Level, true);
                    else
                        SetExpansionLevel(int.MaxValue, true);
                }
                // One rearrange for the whole subtree, after the cascade has run with rearranging
                // suppressed on each child.
                OrgChart.RearrangeElementsAndSaveOrigin(false);
                OnPropertyChanged(IsExpandedProperyName);
            }
        }

        /// <summary>
        /// Gets the control that is displayed in the org chart and represents this node.
        /// </summary>
        public OrgChartNodeControl Control
        {
            get
            {
                return _nodeControl;
            }

            // Assigning the same control is a no-op. Otherwise the old control is cleared before
            // the new one is filled, so the two never share content or a tooltip.
            internal set
            {
                if (_nodeControl != value)
                {
                    CleanupNode();

                    _nodeControl = value;
                    InitializeNode();
                }
            }
        }

        /// <summary>
        /// Gets the data object corresponding to this org chart node.
        /// </summary>
        public object Data { get; protected internal set; }


        /// <summary>
        /// Gets the node layout associated with this org chart node.
        /// </summary>
        public OrgChartNodeLayout NodeLayout
        {
            get
            {
                return this._nodeLayout;
            }
            internal set
            {
                OrgChartNodeLayout updatedLayout = value;

                // The NodeLayoutAssigned event runs only when both chart and data exist. A handler
                // can swap the layout through e.NodeLayout, and the result is what gets stored.
                // Otherwise the value is stored unchanged.
                if (null != this.OrgChart && null != this.Data)
                {
                    Type t = this.Data.GetType();
                    NodeLayoutAssignedEventArgs e = new NodeLayoutAssignedEventArgs(value, t);
                    this.OrgChart.RaiseNodeLayoutAssigned(e);

                    updatedLayout = e.NodeLayout;
                }

                this._nodeLayout = updatedLayout;

                
            }

        }
        /// <summary>
        /// Gets the <see cref="XamOrgChart"/> owning this org chart node.
        /// </summary>
        public XamOrgChart OrgChart
        {
            get
            {
                return _orgChart;
            }

            // Every FastItemsSource already created takes the chart's dispatcher, or null once the
            // node is detached from a chart.
            internal set
            {
                _orgChart = value;

                foreach (FastItemsSource fis in this.FastItemsSourcesByItemsSource.Values)
                {
                    fis.Dispatcher = this.OrgChart != null ? this.OrgChart.Dispatcher : null;
                }
            }
        }

        
        /// <summary>
        /// Gets the node control's children nodes.
        /// </summary>
        public ReadOnlyCollection<OrgChartNode> ChildNodes
        {
            get
            {
                // A new read-only wrapper over the live ChildItems list on each call, so later
                // inserts and removals show through it.
                ReadOnlyCollection<OrgChartNode> childNodes = new ReadOnlyCollection<OrgChartNode>(ChildItems);
                return childNodes;
            }
        }

        /// <summary>
        /// Gets or sets the style that is used when rendering the org chart node.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note: </b> However, if the <see cref="P:NodeStyle"/> is also set,
        /// the specifications set by the <see cref="P:Style"/> property have precedence over the
        /// ones set by the <see cref="P:NodeStyle"/>.</para>
        /// </remarks>
        /// <seealso cref="XamOrgChart.NodeStyle"/>
        public Style Style
        {
            get
            {
                return (Style)GetValue(StyleProperty);
            }
            set
            {
                SetValue(StyleProperty, value);
            }
        }
        /// <summary>
        /// The static callback forwards the change to the instance method of the node whose style
        /// changed.
        /// </summary>
        private static void OnStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OrgChartNode).OnStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }

        /// <summary>
        /// Clears IsMeasured on this node and, through recursion, on every ancestor up to the root.
        /// MeasureItem will then measure them again instead of skipping them.
        /// </summary>
        internal void RemeasureParents()
        {
            this.IsMeasured = false;
            if (this.ParentNode != null)
                this.ParentNode.RemeasureParents();
        }

        /// <summary>
        /// The new style can change this node's size, so the node and all its ancestors are marked
        /// for measuring. The style is applied to the control at once, but the full rearrange is
        /// queued on the dispatcher and runs after the current work finishes.
        /// </summary>
        private void OnStyleChanged(Style oldValue, Style newValue)
        {
            this.IsMeasured = false;
            if (this.ParentNode != null)
            {
                RemeasureParents();
            }

            if (null != this.Control)
            {
                this.InitStyle(this.Control);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    OrgChart.RearrangeElements(true);
                }));
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the <b>ExpansionIndicator</b> is shown or hidden in this org chart node.
        /// </summary>        
        /// <seealso cref="XamOrgChart.ExpansionIndicatorVisibility"/>
        /// <seealso cref="P:ExpansionIndicatorStyle"/>
        [TypeConverter(typeof(NullableEnumTypeConverter<Visibility>))]
        public Nullable<Visibility> ExpansionIndicatorVisibility
        {
            get
            {
                return (Nullable<Visibility>)GetValue(ExpansionIndicatorVisibilityProperty);
            }
            set
            {
                SetValue(ExpansionIndicatorVisibilityProperty, value);
            }
        }
        private static void OnExpansionIndicatorVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OrgChartNode).OnExpansionIndicatorVisibilityChanged((Nullable<Visibility>)e.OldValue, (Nullable<Visibility>)e.NewValue);
        }

        /// <summary>
        /// Only a realized control needs updating; a node without a control has nothing to refresh.
        /// </summary>
        private void OnExpansionIndicatorVisibilityChanged(Nullable<Visibility> oldValue, Nullable<Visibility> newValue)
        {
            if (this.Control != null)
            {
                this.Control.UpdateExpansionIndicatorVisibility();
            }
        }

        /// <summary>
        /// Gets or sets the style that is to be applied to the <b>ExpansionIndicator</b> in the current node.
        /// </summary>
        /// <seealso cref="XamOrgChart.ExpansionIndicatorStyle"/>
        /// <seealso cref="P:ExpansionIndicatorVisibility"/>
        public Style ExpansionIndicatorStyle
        {
            get
            {
                return (Style)GetValue(ExpansionIndicatorStyleProperty);
            }
            set
            {
                SetValue(ExpansionIndicatorStyleProperty, value);
            }
        }
        private static void OnExpansionIndicatorStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OrgChartNode).OnExpansionIndicatorStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }
        private void OnExpansionIndicatorStyleChanged(Style oldValue, Style newValue)
        {
            if (null != this.Control)
            {
                this.Control.UpdateExpansionIndicatorStyle();
            }
        } 
        #endregion //Public Properties

        #region Internal Properties

        internal double X { get; set; }
        internal double Y { get; set; }

        internal Rect Bounds { get; set; }

        internal bool IsSizeChanged { get; set; }
        /// <summary>
        /// A negative MaxDepth means no depth limit. Example: with MaxDepth 2, a node at Level 2
        /// returns true, so its children are hidden even when it is expanded.
        /// </summary>
        internal bool IsMaxDepthAchieved
        {
            get
            {
                int maxDepth = this.OrgChart.MaxDepth;
                if (maxDepth > -1 && this.Level >= maxDepth)
                    return true;
                return false;
            }
        }
        internal bool AreChildrenVisible
        {
            get
            {
                return !this.IsMaxDepthAchieved && this.IsExpanded;
            }
        }
        /// <summary>
        /// Size of this node's control as last recorded. InitializeNode compares it with a newly
        /// assigned control's size to set IsSizeChanged.
        /// </summary>
        internal Size ElementSize { get; set; }

        internal Size AccumulatedSize
        {
            get { return _accumulatedSize; }
            set { _accumulatedSize = value; }
        }
        /// <summary>
        /// Horizontal and vertical spacing around this node, cached in _actualBuffer until it is
        /// reset to Size.Empty.
        /// </summary>
        internal Size ActualBuffer
        {
            get
            {
                if (false == this._actualBuffer.IsEmpty)
                    return this._actualBuffer;

                // The root always gets zero spacing. That value is returned without being cached.
                XamOrgChart orgChart = this.OrgChart;
                if (orgChart.RootNode == this)
                    return new Size(0, 0);

                // The node layout's buffer wins unless it is NaN, in which case the chart's buffer
                // is used. Example: layout NaN and chart 20 gives 20; a chart value of -5 is then
                // clamped to 0 below.
                double horizontalBuffer = this.NodeLayout == null || double.IsNaN(this.NodeLayout.HorizontalNodeBuffer) ? orgChart.HorizontalNodeBuffer : this.NodeLayout.HorizontalNodeBuffer;
                double verticalBuffer = this.NodeLayout == null || double.IsNaN(this.NodeLayout.VerticalNodeBuffer) ? orgChart.VerticalNodeBuffer : this.NodeLayout.VerticalNodeBuffer;

                if (double.IsNaN(horizontalBuffer) || horizontalBuffer < 0)
                    horizontalBuffer = 0;

                if (double.IsNaN(verticalBuffer) || verticalBuffer < 0)
                    verticalBuffer = 0;

                this._actualBuffer = new Size(horizontalBuffer, verticalBuffer);

                return _actualBuffer;
            }
            set { _actualBuffer = value; }
        }
        /// <summary>
        /// Child nodes from all items sources, one after another, in the order of
        /// FastItemsSourcesByItemsSource.
        /// </summary>
        internal List<OrgChartNode> ChildItems { get; set; }
        /// <summary>
        /// While true, changing IsExpanded only stores the flag and skips the cascade, the
        /// rearrange and the notification.
        /// </summary>
        internal bool IsStoppedRearrange { get; set; }
        /// <summary>
        /// Set by MeasureItem and cleared whenever this node's size or its children may have
        /// changed. While it is set and no measure is forced, a non-root node skips measuring.
        /// </summary>
        internal bool IsMeasured { get; set; }
        /// <summary>
        /// Maps each items source to the child property name registered with it. Used to choose
        /// layouts for new children and to spot a property change that replaces a child collection.
        /// </summary>
        private Dictionary<IEnumerable, string> ChildPropertyNamesByItemsSource
        {
            get;
            set;
        }
        /// <summary>
        /// Its enumeration order fixes where each source's run of nodes starts in ChildItems, as
        /// computed by GetItemsSourceStartIndex.
        /// </summary>
        private Dictionary<IEnumerable, FastItemsSource> FastItemsSourcesByItemsSource { get; set; }
        private ObservableCollection<IEnumerable> ItemsSources { get; set; }
        /// <summary>
        /// The parent's FastItemsSource that produced this node; RemoveChildItems removes a node
        /// only when it matches the source being changed.
        /// </summary>
        private FastItemsSource ParentFastItemsSource { get; set; }

        /// <summary>
        /// Null when no items-source event is being handled; FastItemsSourceEvent sets it on entry
        /// and clears it after remeasuring and rearranging.
        /// </summary>
        private OrgChartNode ChangeNode { get; set; }
        #endregion //Internal Properties

        #region Highlight Methods

        /// <summary>
        /// Returns all the nodes between this node and the one that is passed as a parameter. Ordered from the top node to the bottom node.
        /// </summary>
        public IEnumerable<OrgChartNode> Highlight(OrgChartNode toNode)
        {
            List<OrgChartNode> toReturn = new List<OrgChartNode>();
            // A node highlighted against itself yields an empty list.
            if (toNode == this)
                return toReturn;

            List<OrgChartNode> firstBatch = new List<OrgChartNode>();
            firstBatch.Add(this);

            List<OrgChartNode> secondBatch = new List<OrgChartNode>();
            secondBatch.Add(toNode);

            OrgChartNode firstParent = this;
            // When this node is deeper, walk up from it until its level matches toNode or its
            // parent is toNode. In the second case toNode is an ancestor, and the path returned
            // runs from this node up to toNode.
            if (firstParent.Level > toNode.Level)
            {
                while (firstParent.Level > toNode.Level && firstParent.ParentNode != toNode)
                {
                    firstParent = firstParent.ParentNode;
                    firstBatch.Add(firstParent);
                }

                if (firstParent.ParentNode == toNode)
                {
                    firstBatch.Add(toNode);
                    return firstBatch;
                }
            }
            else if (firstParent.Level < toNode.Level)
            {
                // The mirror case, walking up from toNode. Reversing gives a path that starts at
                // this node and goes down to toNode.
                while (toNode.Level > firstParent.Level && toNode.ParentNode != firstParent)
                {
                    toNode = toNode.ParentNode;
                    secondBatch.Add(toNode);

                }

                if (toNode.ParentNode == firstParent)
                {
                    secondBatch.Add(firstParent);
                    secondBatch.Reverse();
                    return secondBatch;
                }
            }
            // Both nodes are now at the same level, and each is already the last item of its
            // batch. Step both up in lockstep until they meet at the common ancestor.
            firstParent = firstParent.ParentNode;
            toNode = toNode.ParentNode;

            // A node at the same level with no parent (the root) has no common ancestor, so the
            // result is empty.
            if (firstParent == null || toNode == null)
                return toReturn;
            while (firstParent != toNode)
            {
                firstBatch.Add(firstParent);
                secondBatch.Add(toNode);
                firstParent = firstParent.ParentNode;
                toNode = toNode.ParentNode;
            }

            // The common ancestor is added once, then the other side is reversed. Example:
            // siblings A and B under P give [A, P, B].
            firstBatch.Add(firstParent);
            toReturn.AddRange(firstBatch);
            secondBatch.Reverse();

            toReturn.AddRange(secondBatch);
            toReturn.TrimExcess();

            return toReturn;
        }

        /// <summary>
        /// Returns the specified number of parent levels all the way up to the root node.
        /// </summary>
        public IEnumerable<OrgChartNode> HighlightParents(int levels)
        {
            List<OrgChartNode> toReturn = new List<OrgChartNode>();

            // Nearest parent first; stops after levels parents or at the root. Zero or a negative
            // levels value gives an empty list.
            for (OrgChartNode parent = this.ParentNode; parent != null && levels > 0; parent = parent.ParentNode, levels--)
            {
                toReturn.Add(parent);
            }
            return toReturn;
        }

        /// <summary>
        /// Returns the specified number of child levels all the way up to the last node that has children.
        /// </summary>
        public IEnumerable<OrgChartNode> HighlightChildren(int levels)
        {
            List<OrgChartNode> toReturn = new List<OrgChartNode>();
            // Fewer than one level gives an empty list.
            if (levels < 1)
                return toReturn;

            List<OrgChartNode> lastLevelNodes = new List<OrgChartNode>();
            // Breadth-first by level. Example: levels 2 returns all children, then all
            // grandchildren. ChildItems is used, so nodes under collapsed parents are included
            // too.
            lastLevelNodes.AddRange(this.ChildItems);

            toReturn.AddRange(lastLevelNodes);
            levels--;
            while (levels > 0)
            {
                List<OrgChartNode> newLevelNodes = new List<OrgChartNode>();
                foreach (OrgChartNode node in lastLevelNodes)
                {
                    newLevelNodes.AddRange(node.ChildItems);
                }
                levels--;
                toReturn.AddRange(newLevelNodes);
                lastLevelNodes = newLevelNodes;
            }
            toReturn.TrimExcess();
            return toReturn;
        }
        #endregion //Highlight Methods

        #region Internal Methods
        /// <summary>
        /// Returns true when the key was used, so the caller can mark the event handled.
        /// </summary>
        internal bool HandleKeyDown(KeyEventArgs e)
        {
            bool handled = false;
            Key key = e.Key;

            XamOrgChart orgChart = this.OrgChart;

            // In right-to-left layout the left and right arrows are swapped, so they follow the
            // on-screen direction.
            if (orgChart.FlowDirection == FlowDirection.RightToLeft)
            {
                if (key == Key.Left)
                    key = Key.Right;
                else if (key == Key.Right)
                    key = Key.Left;
            }


            switch (key)
            {
                // Key.Add and Key.Subtract are the numeric keypad plus and minus keys; they expand
                // or collapse this node through the IsExpanded setter.
                case Key.Add:
                    this.IsExpanded = true;
                    handled = true;
                    break;
                case Key.Subtract:
                    this.IsExpanded = false;
                    handled = true;
                    break;
                case Key.Return:
                    this.IsExpanded = !this.IsExpanded;
                    handled = true;
                    break;
                case Key.Right:
                    FocusRight();
                    handled = true;
                    break;
                case Key.Left:
                    FocusLeft();
                    handled = true;
                    break;
                case Key.Up:
                    FocusTop();
                    handled = true;
                    break;
                case Key.Down:
                    FocusBottom();
                    handled = true;
                    break;
                // Space selects the node as a click would, but handled stays false, so the key is
                // reported as unused.
                case Key.Space:
                    this.OrgChart.SelectNode(this, OrgChartInvokeAction.Click);
                    break;
                // These keys are listed only to be ignored; they return false.
                case Key.Prior:
                case Key.Next:
                case Key.End:
                case Key.Home:
                case Key.Separator:
                    break;
            }
            return handled;
        }

        internal void InitializeContent(OrgChartNodeControl nodeCtrl)
        {
            // DataContext is always the data object, whatever content is chosen below.
            nodeCtrl.DataContext = this.Data;

            if (this.NodeLayout != null)
            {
                // Content priority: the layout's ItemTemplate with the data as content, then the
                // value at DisplayMemberPath, then the data's ToString. With null data and no
                // template or path, Content is left as it was.
                if (this.NodeLayout.ItemTemplate != null)
                {
                    nodeCtrl.ContentTemplate = this.NodeLayout.ItemTemplate;
                    nodeCtrl.Content = this.Data;
                }
                else if (!string.IsNullOrEmpty(this.NodeLayout.DisplayMemberPath))
                {
                    FastReflectionHelper frh = new FastReflectionHelper(false, this.NodeLayout.DisplayMemberPath);
                    nodeCtrl.Content = frh.GetPropertyValue(this.Data);
                }
                else if (this.Data != null)
                    nodeCtrl.Content = this.Data.ToString();
            }
            else if (this.Data != null)
                nodeCtrl.Content = this.Data.ToString();

            // Style is applied last, using the precedence in InitStyle.
            this.InitStyle(nodeCtrl);
        }
        /// <summary>
        /// Deepest Level reached in the visible part of this subtree. A collapsed node, or one at
        /// MaxDepth, counts only itself. Example: an expanded root with a collapsed child at level
        /// 1 gives 1, even if that child has children of its own.
        /// </summary>
        internal int CalculateActualDepth()
        {
            if (!AreChildrenVisible)
                return Level;

            int max = Level;
            int temp;
            foreach (OrgChartNode node in ChildItems)
            {
                temp = node.CalculateActualDepth();
                if (max < temp)
                    max = temp;
            }
            return max;
        }

        /// <summary>
        /// A source already registered with the same child property name is ignored. Otherwise it
        /// is recorded with a new FastItemsSource whose events feed FastItemsSourceEvent.
        /// </summary>
        internal void AddItemsSource(IEnumerable itemsSource, string childrenPropertyName)
        {
            if (this.ChildPropertyNamesByItemsSource.ContainsKey(itemsSource) &&
                     this.ChildPropertyNamesByItemsSource[itemsSource] == childrenPropertyName) 
                return;

            ItemsSources.Add(itemsSource);
            this.ChildPropertyNamesByItemsSource[itemsSource] = childrenPropertyName;

            FastItemsSource fis = new FastItemsSource();
            fis.Event += new EventHandler<FastItemsSourceEventArgs>(FastItemsSourceEvent);
            fis.Dispatcher = this.OrgChart != null ? this.OrgChart.Dispatcher : null;
            FastItemsSourcesByItemsSource[itemsSource] = fis;
            // The IsInitializing flag is set around the assignment, so any FastItemsSourceEvent
            // raised during it builds child nodes without triggering RearrangeElements.
            OrgChart.IsInitializing = true;
            fis.ItemsSource = itemsSource;
            OrgChart.IsInitializing = false;

        }

        /// <summary>
        /// The source must be registered, or the dictionary lookup throws. Child nodes already
        /// built from it stay in ChildItems; the PropertyChanged branch of FastItemsSourceEvent
        /// removes them first with RemoveChildItems.
        /// </summary>
        internal void RemoveItemsSource(IEnumerable itemsSource)
        {
            FastItemsSourcesByItemsSource[itemsSource].Event -= new EventHandler<FastItemsSourceEventArgs>(FastItemsSourceEvent);
            FastItemsSourcesByItemsSource.Remove(itemsSource);
            this.ChildPropertyNamesByItemsSource.Remove(itemsSource);
            ItemsSources.Remove(itemsSource);
        }

        /// <summary>
        /// Always removes index 0, because each RemoveItemsSource call shrinks ItemsSources.
        /// </summary>
        internal void ClearItemsSources()
        {
            while (ItemsSources.Count > 0)
            {
                RemoveItemsSource(ItemsSources[0]);
            }

            // Recursion detaches the sources of the whole subtree; the child nodes themselves
            // remain.
            foreach (OrgChartNode child in this.ChildNodes)
            {
                child.ClearItemsSources();
            }
        }

        /// <summary>
        /// Measuring is post-order: visible children are measured before the node itself. Every
        /// visited node is counted in TotalNodesCount, and its cached ActualBuffer is cleared so
        /// buffer settings are read again.
        /// </summary>
        internal void MeasureChildren(bool forceMeasure = false)
        {
            this.ActualBuffer = Size.Empty;

            OrgChart.TotalNodesCount++;
            // Children of collapsed nodes, or of nodes at MaxDepth, are neither measured nor
            // counted.
            if (AreChildrenVisible)
            {
                for (int i = 0; i < ChildItems.Count; i++)
                {
                    OrgChartNode childAt = ChildItems[i];
                    childAt.MeasureChildren(forceMeasure);
                }
            }
            this.MeasureItem(forceMeasure);
        }

        /// <summary>
        /// Valid only on the root; any other node throws InvalidOperationException.
        /// </summary>
        internal Rect ItemRect()
        {
            if (this != OrgChart.RootNode)
            {
                throw new InvalidOperationException();
            }
            // A zero width or height gives Rect.Empty. Example: an accumulated size of 300 by 0
            // returns Rect.Empty, not a flat rectangle.
            return AccumulatedSize.Width == 0 || AccumulatedSize.Height == 0 ? Rect.Empty : new Rect(0, 0, AccumulatedSize.Width, AccumulatedSize.Height);
        }

        /// <summary>
        /// Nodes at Level &gt;= level are collapsed and shallower ones expanded; the root at Level
        /// 0 is always expanded. Example: level 2 leaves levels 0 and 1 expanded and collapses
        /// levels 2 and below.
        /// </summary>
        internal void SetExpansionLevel(int level, bool isInExpandingMode = false)
        {
            // Recursive calls pass false, so every descendant suppresses rearranging. From the
            // IsExpanded setter (true) the node's own flag is already set, so the assignment below
            // returns early.
            if (!isInExpandingMode)
                IsStoppedRearrange = true;
            // Every visited node must be measured again, since its visible children may change.
            IsMeasured = false;
            if (Level >= level && Level > 0)
                IsExpanded = false;
            else
                IsExpanded = true;
  
            foreach (OrgChartNode child in this.ChildNodes)
            {
                child.SetExpansionLevel(level);
            }
            // Cleared after the whole subtree is done; the caller is left to rearrange.
            IsStoppedRearrange = false;
        }
        #endregion //Internal Methods

        #region Private Methods

        /// <summary>
        /// Does nothing for a node whose control is not realized.
        /// </summary>
        private void Focus()
        {
            if (this.Control != null)
            {
                Control.Focus();
            }
        }

        /// <summary>
        /// Chooses, among navigable nodes whose center is strictly left of this one, the one with
        /// the lowest score dx + NavigationConstant * dy. Example: from (100,50), a node at (40,50)
        /// scores 60 and one at (90,80) scores 10 + 60 = 70, so the first wins. On a tie the node
        /// found first is kept, because the comparison is strict.
        /// </summary>
        private void FocusLeft()
        {
            List<OrgChartNode> metrics = OrgChart.NodesPanel.GetNodes();
            OrgChartNode nodeByDistance = null;

            Point thisCenter = Bounds.GetCenter();
            double bestDistance = double.MaxValue;

            foreach (OrgChartNode node in metrics)
            {
                if (CanNavigateTo(node))
                {
                    Point itemCenter = node.Bounds.GetCenter();
                    if (node != this && itemCenter.X < thisCenter.X)
                    {
                        double distance = Math.Abs(thisCenter.X - itemCenter.X) + NavigationConstant * Math.Abs(thisCenter.Y - itemCenter.Y);
                        if (bestDistance > distance)
                        {
                            nodeByDistance = node;
                            bestDistance = distance;
                        }
                    }
                }
            }
            // With no candidate, focus stays where it is.
            if (nodeByDistance != null)
                nodeByDistance.Focus();
        }

        /// <summary>
        /// Same as FocusLeft, but only nodes whose center is strictly to the right are candidates.
        /// </summary>
        private void FocusRight()
        {
            List<OrgChartNode> metrics = OrgChart.NodesPanel.GetNodes();
            OrgChartNode nodeByDistance = null;

            Point thisCenter = Bounds.GetCenter();
            double bestDistance = double.MaxValue;
            foreach (OrgChartNode node in metrics)
            {
                if (CanNavigateTo(node))
                {
                    Point itemCenter = node.Bounds.GetCenter();
                    if (node != this && itemCenter.X > thisCenter.X)
                    {
                        double distance = Math.Abs(thisCenter.X - itemCenter.X) + NavigationConstant * Math.Abs(thisCenter.Y - itemCenter.Y);
                        if (bestDistance > distance)
                        {
                            nodeByDistance = node;
                            bestDistance = distance;
                        }
                    }
                }
            }
            if (nodeByDistance != null)
                nodeByDistance.Focus();
        }

        /// <summary>
        /// For vertical moves the weight is on the horizontal offset, so nodes in the same column
        /// are preferred. Only nodes strictly above this one's center are candidates.
        /// </summary>
        private void FocusTop()
        {
            List<OrgChartNode> metrics = OrgChart.NodesPanel.GetNodes();
            OrgChartNode nodeByDistance = null;

            Point thisCenter = Bounds.GetCenter();
            double bestDistance = double.MaxValue;
            foreach (OrgChartNode node in metrics)
            {
                if (CanNavigateTo(node))
                {
                    Point itemCenter = node.Bounds.GetCenter();
                    if (node != this && itemCenter.Y < thisCenter.Y)
                    {
                        double distance = NavigationConstant * Math.Abs(thisCenter.X - itemCenter.X) + Math.Abs(thisCenter.Y - itemCenter.Y);
                        if (bestDistance > distance)
                        {
                            nodeByDistance = node;
                            bestDistance = distance;
                        }
                    }
                }
            }
            if (nodeByDistance != null)
                nodeByDistance.Focus();
        }

        /// <summary>
        /// Same scoring as FocusTop, but only nodes strictly below are candidates.
        /// </summary>
        private void FocusBottom()
        {
            List<OrgChartNode> metrics = OrgChart.NodesPanel.GetNodes();
            OrgChartNode nodeByDistance = null;

            Point thisCenter = Bounds.GetCenter();
            double bestDistance = double.MaxValue;
            foreach (OrgChartNode node in metrics)
            {
                if (CanNavigateTo(node))
                {
                    Point itemCenter = node.Bounds.GetCenter();
                    if (node != this && itemCenter.Y > thisCenter.Y)
                    {
                        double distance = NavigationConstant * Math.Abs(thisCenter.X - itemCenter.X) + Math.Abs(thisCenter.Y - itemCenter.Y);
                        if (bestDistance > distance)
                        {
                            nodeByDistance = node;
                            bestDistance = distance;
                        }
                    }
                }
            }
            if (nodeByDistance != null)
                nodeByDistance.Focus();
        }

        /// <summary>
        /// A node is reachable only when its control exists, is Visible and is enabled.
        /// </summary>
        private bool CanNavigateTo(OrgChartNode node)
        {
            if (node.Control == null ||
               node.Control.Visibility != Visibility.Visible ||
               !node.Control.IsEnabled)
                return false;
            return true;
        }

        /// <summary>
        /// The child sits one level below this node and shares its chart.
        /// </summary>
        private OrgChartNode CreateChildNode() { return new OrgChartNode { Level = Level + 1, ParentNode = this, OrgChart = OrgChart }; }

        /// <summary>
        /// The root is measured on every call. Other nodes already measured are skipped unless
        /// forceMeasure is set. IsMeasured is set before the chart's layout measures the node, and
        /// the layout's result is returned.
        /// </summary>
        private bool MeasureItem(bool forceMeasure = false)
        {
            if (!forceMeasure && IsMeasured && this != OrgChart.RootNode)
                return false;
            IsMeasured = true;

            return OrgChart.Layout.MeasureItem(this);
        }

        /// <summary>
        /// Used to release the data from the org chart item visual.
        /// </summary>
        private void CleanupNode()
        {
            // Strips the tooltip, content, template and local style from the outgoing control. If
            // the chart's ActiveNode points to this node, it is cleared.
            if (this.Control == null)
                return;
            ToolTipService.SetToolTip(Control, null);
            Control.Content = null;
            Control.ContentTemplate = null;
            this.Control.ClearValue(OrgChartNodeControl.StyleProperty);
            if (OrgChart.ActiveNode == this)
                OrgChart.ActiveNode = null;
        }

        /// <summary>
        /// Gives the new control its back-reference to this node, its content and its tooltip.
        /// IsSizeChanged is true only when a size was recorded earlier and the new control's size
        /// differs from it.
        /// </summary>
        private void InitializeNode()
        {
            if (this.Control != null)
            {
                this.Control.Node = this;
                InitializeContent(this.Control);
                InitializeToolTip(this.Control);
                if (!ElementSize.IsEmpty)
                {
                    Size newSize = Control.GetSize();
                    IsSizeChanged = ElementSize != newSize;
                }
                else
                {
                    IsSizeChanged = false;
                }
            }
            else
            {
                IsSizeChanged = false;
            }
        }

        private void InitializeToolTip(OrgChartNodeControl node)
        {
            // A tooltip is attached only when the node has a layout and both the chart and the
            // layout allow tooltips. A ToolTipContentTemplate takes precedence over ToolTipPath.
            if (this.NodeLayout == null || !this.OrgChart.AllowToolTips || !this.NodeLayout.AllowToolTips)
            {
                // This will not clear the tooltip.
                // We are not settings it to null, because in certain static configuration this can cause a memory leak
            }
            else if (null != this.NodeLayout.ToolTipContentTemplate)
            {
                // The template case shows the whole data object, with the chart's ToolTipStyle
                // applied when one is set.
                ToolTip astp = new ToolTip();
                astp.Content = this.Data;
                astp.ContentTemplate = this.NodeLayout.ToolTipContentTemplate;
                if (null != this.OrgChart.ToolTipStyle)
                {
                    astp.Style = this.OrgChart.ToolTipStyle;
                }

                ToolTipService.SetToolTip(node, astp);

            }
            else if (!string.IsNullOrEmpty(this.NodeLayout.ToolTipPath))
            {
                // The path case shows the value read from the data at ToolTipPath.
                FastReflectionHelper frh = new FastReflectionHelper(false, this.NodeLayout.ToolTipPath);
                ToolTip astp = new ToolTip();
                astp.Content = frh.GetPropertyValue(this.Data);
                astp.ContentTemplate = this.NodeLayout.ToolTipContentTemplate;
                if (null != this.OrgChart.ToolTipStyle)
                {
                    astp.Style = this.OrgChart.ToolTipStyle;
                }
                ToolTipService.SetToolTip(node, astp);
            }
        }

        /// <summary>
        /// Style precedence: this node's Style, then the layout's NodeStyle, then the chart's
        /// NodeStyle. With none of these set, the control's local style is cleared.
        /// </summary>
        private void InitStyle(OrgChartNodeControl nodeCtrl)
        {
            if (null != this.Style)
            {
                nodeCtrl.Style = this.Style;
            }
            else if (null != this.NodeLayout && null != this.NodeLayout.NodeStyle)
            {
                nodeCtrl.Style = this.NodeLayout.NodeStyle;
            }
            else if (null != this.OrgChart && null != this.OrgChart.NodeStyle)
            {
                nodeCtrl.Style = this.OrgChart.NodeStyle;
            }
            else
            {
                nodeCtrl.ClearValue(OrgChartNodeControl.StyleProperty);
            }
        }
        #endregion //Private Methods

        #region Event

        /// <summary>
        /// Runs for events from each of this node's FastItemsSources; sender identifies which
        /// source's run of ChildItems is affected.
        /// </summary>
        private void FastItemsSourceEvent(object sender, FastItemsSourceEventArgs ea)
        {
            if (ChangeNode == null)
                ChangeNode = this;

            FastItemsSource fis = sender as FastItemsSource;

            switch (ea.Action)
            {
                case FastItemsSourceEventAction.PropertyChanged:
                    // ea.Position is offset by this items source's start index to find the child
                    // in ChildItems.
                    OrgChartNode node = this.ChildItems[GetItemsSourceStartIndex(fis) + ea.Position];
                    OrgChartNodeLayout oldLayout = node.NodeLayout;
                    // A data property that names one of the child's own child collections means
                    // that collection was replaced. The child's nodes for it are removed, the
                    // source is unregistered, and the layout manager rebuilds the child's
                    // collections.
                    if (oldLayout != null && node.ChildPropertyNamesByItemsSource.ContainsValue(ea.PropertyName))
                    {
                        IEnumerable itemsSource = null;
                        foreach (KeyValuePair<IEnumerable, string> pair in node.ChildPropertyNamesByItemsSource)
                        {
                            if (pair.Value == ea.PropertyName)
                            {
                                itemsSource = pair.Key;
                                break;
                            }
                        }

                        if (itemsSource != null)
                        {
                            FastItemsSource f = node.FastItemsSourcesByItemsSource[itemsSource];
                            node.RemoveChildItems(f, 0, f.Count);
                            node.RemoveItemsSource(itemsSource);
                        }

                        OrgChart.NodeLayoutManager.InitializeChildCollections(node);
                    }
                    break;
                // Reset removes the nodes this source contributed, starting at its start index;
                // RemoveChildItems clamps the count.
                case FastItemsSourceEventAction.Reset:
                    RemoveChildItems(fis, 0, ChildItems.Count);
                    break;

                case FastItemsSourceEventAction.Add:
                    InsertChildItems(fis, ea.Position, ea.Count);
                    break;

                // The selection is copied before removal, because RemoveChildItems unselects the
                // removed nodes and their descendants. The chart then gets the old and new
                // selection for its change notification.
                case FastItemsSourceEventAction.Remove:
                    SelectedOrgChartNodesCollection prevSelected = new SelectedOrgChartNodesCollection(this.OrgChart);
                    prevSelected.InternalAddRangeSilently(OrgChart.SelectedNodes);
                    RemoveChildItems(fis, ea.Position, ea.Count);
                    this.OrgChart.OnSelectedNodesCollectionChanged(prevSelected, this.OrgChart.SelectedNodes);
                    break;
                // Replace is a remove followed by an insert of the same count at the same
                // position.
                case FastItemsSourceEventAction.Replace:
                    RemoveChildItems(fis, ea.Position, ea.Count);
                    InsertChildItems(fis, ea.Position, ea.Count);
                    break;
            }

            // This node and its parent are marked for measuring. A rearrange follows unless the
            // chart is still initializing, as it is during AddItemsSource.
            if (ChangeNode == this)
            {
                IsMeasured = false;
                if (ParentNode != null)
                    ParentNode.IsMeasured = false;
                if (!OrgChart.IsInitializing)
                {
                    OrgChart.RearrangeElements(true);
                }

                ChangeNode = null;
            }
        }
        /// <summary>
        /// Builds count new child nodes from sender items starting at position, then splices them
        /// into this source's run of ChildItems.
        /// </summary>
        private void InsertChildItems(FastItemsSource sender, int position, int count)
        {

            List<OrgChartNode> children = new List<OrgChartNode>() { Capacity = count };

            #region Create new nodes

            for (int n = 0; n < count; n++)
            {
                OrgChartNode node = CreateChildNode();
                node.Data = sender[position + n];
                node.ParentFastItemsSource = sender;
                // A negative one InitialTreeDepth means no initial limit. Example: with
                // InitialTreeDepth 2, a new node at Level 2 starts collapsed. IsStoppedRearrange
                // stops this collapse from rearranging or notifying.
                if (OrgChart.InitialTreeDepth != -1 && node.Level >= OrgChart.InitialTreeDepth)
                {
                    node.IsStoppedRearrange = true;
                    node.IsExpanded = false;
                    node.IsStoppedRearrange = false;
                }

                // The layout depends on the data, this node's layout and level, and the child
                // property name registered for this source. Assigning it through NodeLayout lets
                // NodeLayoutAssigned handlers replace it.
                OrgChartNodeLayout nodeLayout = OrgChart.NodeLayoutManager.GetNodeLayout(node.Data, this.NodeLayout, this.Level, this.ChildPropertyNamesByItemsSource[sender.ItemsSource]);
                node.NodeLayout = nodeLayout;

                children.Add(node);
            }
            #endregion //Create new nodes

            // The source's position is offset by the combined size of the sources before it.
            // Example: if the first source has 3 items, position 0 of the second source goes to
            // ChildItems[3].
            int itemsSourceStartIndex = GetItemsSourceStartIndex(sender);
            ChildItems.InsertRange(itemsSourceStartIndex + position, children);

            #region Init Child Collections

            // Child collections are set up only after the insert, so each new node is already in
            // ChildItems when its own children are built.
            for (int i = 0; i < count; i++)
            {
                OrgChartNode node = ChildItems[itemsSourceStartIndex + position + i];
                OrgChart.NodeLayoutManager.InitializeChildCollections(node);
            }

            #endregion //Init Child Collections

        }

        /// <summary>
        /// Removes up to count nodes at the source's start plus position. Each removed node is
        /// unselected together with its descendants and taken off the nodes panel.
        /// </summary>
        private void RemoveChildItems(FastItemsSource sender, int position, int count)
        {
            int itemsSourceStartIndex = GetItemsSourceStartIndex(sender);
            int toRemovePosition = itemsSourceStartIndex + position;

            // Count is clamped to the nodes from the source's start onward. Example: 5 children,
            // start 3, count 10 gives 2.
            count = Math.Min(ChildItems.Count - itemsSourceStartIndex, count);

            for (int i = 0; i < count; i++)
            {
                OrgChartNode node = ChildItems[toRemovePosition];
                // The index does not advance. A node from another source at that spot is left in
                // place and checked again on each remaining pass, so removal stops at the end of
                // this source's run.
                if (node.ParentFastItemsSource == sender)
                {
                    OrgChart.UnselectNodeHierarchicaly(node);
                    OrgChart.NodesPanel.Derender(node);
                    ChildItems.RemoveAt(toRemovePosition);
                }
            }
        }

        /// <summary>
        /// Sums the Count of every source enumerated before fis. A source not found gives the total
        /// of all counts.
        /// </summary>
        private int GetItemsSourceStartIndex(FastItemsSource fis)
        {
            int i = 0;
            foreach (KeyValuePair<IEnumerable, FastItemsSource> pair in this.FastItemsSourcesByItemsSource)
            {
                if (pair.Value == fis)
                    break;
                i += pair.Value.Count;
            }
            return i;
        }
        #endregion //Event

        #region ISelectableObject Members
        /// <summary>
        /// Gets or sets whether this node is selected. 
        /// </summary>
        public virtual bool IsSelected
        {
            get { return this._isSelected; }
            // Nothing happens without a NodeLayout. Otherwise selection goes through the chart,
            // and PropertyChanged is raised when the requested value differs from the state before
            // the call.
            set
            {
                if (null != this.NodeLayout)
                {
                    bool wasSelected = this._isSelected;
                    if (value)
                        this.OrgChart.SelectNode(this, OrgChartInvokeAction.Code);
                    else
                        this.OrgChart.UnselectNode(this);

                    if (wasSelected != value)
                        this.OnPropertyChanged("IsSelected");
                }
          
            }
        }

        /// <summary>
        /// Sets the selection state from the XamOrgChart that controls this node's selection against the internal selection variable.
        /// </summary>
        protected internal virtual void SetSelected(bool isSelected)
        {
            // Called with the chart's selection decision; stores it and refreshes the control's
            // visual state if a control exists.
            this._isSelected = isSelected;
            if (this.Control != null)
            {
                this.Control.UpdateVisualState(false);
            }
        }

        /// <summary>
        /// The interface members forward to the public ones, so overrides of the virtual members
        /// also apply through ISelectableObject.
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

        #endregion //ISelectableObject Members
    }
}
