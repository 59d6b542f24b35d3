/*
 * Builds and maintains the data model behind a treemap: a tree of node records that holds each
 * item's area, level, bounds, display mode, binder and value mappings. BuildNodeTree turns an
 * items source into child records breadth-first, then aggregates areas, prepares value mappers and
 * computes the showing depth. Setting DataContext reads the area and subscribes to the item's
 * child collection, so later insert, remove, replace, change and reset notifications patch
 * Children in place and then rearrange the root node. Layout is handed to one of three arrangement
 * routines, and the visual TreemapNode, when present, is reached through Node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Synetors.Windows.Helpers;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents the parameters of a treemap node.
	/// </summary>
	internal class TreemapNodeInfo
	{
		#region Constants
		/// <summary>
		/// Width or height below 3 makes a node TooSmall in DetermineDisplayMode, whatever the
		/// treemap's ItemMinSize.
		/// </summary>
		internal const int MinDisplaySize = 3;
		#endregion

		#region Private Members

        /// <summary>
        /// Binder chosen for this item's type; it supplies the value, text and items-source lookups
        /// used by RetrieveValue, RetrieveItemsSource and the change handler.
        /// </summary>
        private NodeBinder _nodeBinder = null;

        /// <summary>
        /// Wrapper over this item's child collection; its Event drives FastItemsSource_Event, and
        /// it is detached before being replaced or when the record is dropped by its parent's
        /// ClearChildren.
        /// </summary>
        private FastItemsSource _fastItemsSource = null;

		/// <summary>
		/// Area used for layout; NaN when no value could be read, or the sum of positive child
		/// areas when IsAggregatedArea is set.
		/// </summary>
		private double _area;

        /// <summary>
        /// True when the item gave no usable value (no binder, NaN or zero), so
        /// CalculateAggregatedAreas derives the area from the children.
        /// </summary>
        private bool _isAggregatedArea = false;

        /// <summary>
        /// Depth in the hierarchy; each child is built with its parent's level plus one.
        /// </summary>
        private int _level;

        private object _dataContext = null;

        /// <summary>
        /// Parent record; null at the top of the tree, and walked by LastParentNode.
        /// </summary>
        private TreemapNodeInfo _parent = null;

        private TreemapNodeDisplayMode _displayMode;

        /// <summary>
        /// Layout rectangle; the arrangement routines fill it and DetermineDisplayMode reads its
        /// size.
        /// </summary>
        private Rect _bounds;

        /// <summary>
        /// Visual bound to this record; may be null for records that have no element yet.
        /// </summary>
        private TreemapNode _node;

        /// <summary>
        /// Mapper applications recorded for this record; ClearMappingInfos resets each before
        /// removing it.
        /// </summary>
        private List<MappingInfo> _mappingInfos = new List<MappingInfo>();

        /// <summary>
        /// Child records in items-source order, minus any items left out because they had neither a
        /// value nor a child collection.
        /// </summary>
        private List<TreemapNodeInfo> _children = new List<TreemapNodeInfo>();

        private XamTreemap _treemap;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the TreemapNodeInfo class.
		/// </summary>
		/// <param name="treemap"></param>
        internal TreemapNodeInfo(XamTreemap treemap)
		{
          	this.Treemap = treemap;
		}
		#endregion

		#region NodeBinder
		/// <summary>
		/// Gets or sets the node binder for the node.
		/// </summary>
		internal NodeBinder NodeBinder
		{
			get
			{
				return _nodeBinder;
			}
			set
			{
                _nodeBinder = value;
			}
		}
		#endregion //Binder

		#region ItemsSource
        /// <summary>
        /// Gets or sets the ItemsSource object for the node.
        /// </summary>
        internal FastItemsSource FastItemsSource
        {
            get
            {
                return _fastItemsSource;
            }
            set
            {
                _fastItemsSource = value;
            }
        }
        #endregion //ItemsSource

		#region Area
		/// <summary>
		/// Gets or sets the area of the node.
		/// </summary>
		internal double Area
		{
            get
            {
                return _area;
            }
            set
            {
                _area = value;
            }
		}
        #endregion //Area

        #region IsAggregatedArea
        /// <summary>
        /// Gets or sets if the area is aggregated from all the children of this node.
        /// </summary>
        internal bool IsAggregatedArea
        {
            get
            {
                return _isAggregatedArea;
            }
            // Only RetrieveValue changes this flag, so it always reflects the last value read from
            // the data context.
            private set
            {
                _isAggregatedArea = value;
            }
        }
        #endregion //IsAggregatedArea

        #region Level
		/// <summary>
		/// Gets or sets the level of the node in the hierarchy.
		/// </summary>
		internal int Level
		{
			get
			{
				return _level;
			}
			set
			{
				_level = value;
			}
		}
        #endregion //Level

        #region MappingInfos
		/// <summary>
		/// Gets the list of mapping information specific to the tile.
		/// </summary>
		internal List<MappingInfo> MappingInfos
		{
			get
			{
				return _mappingInfos;
			}
            set
            {
                _mappingInfos = value;
            }
		}
        #endregion //MappingInfos

        #region DataContext
        /// <summary>
        /// Gets or sets the data context for the node.
        /// </summary>
        internal object DataContext
        {
            get
            {
                return _dataContext;
            }
            set
            {
                // SetDataContext reads NodeBinder, so callers set the binder before the data
                // context or the area comes out as NaN and the node is marked aggregated.
                _dataContext = value;
                SetDataContext();
            }
        }
        #endregion //DataContext

        #region Parent
        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        internal TreemapNodeInfo Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }
        #endregion //Parent

        #region Display Mode
        /// <summary>
        /// Gets or sets the display mode.
        /// </summary>
        internal TreemapNodeDisplayMode DisplayMode
        {
            get
            {
                return _displayMode;
            }
            set
            {
                _displayMode = value;
            }
        }
        #endregion //Display Mode

        #region Bounds
        /// <summary>
        /// Gets or sets the bounds.
        /// </summary>
        internal Rect Bounds
        {
            get
            {
                return _bounds;
            }
            set
            {
                _bounds = value;
            }
        }
        #endregion //Bounds

        #region Node
        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        internal TreemapNode Node
        {
            get
            {
                return _node;
            }
            set
            {
                _node = value;
                // Rebinding to another visual drops every mapping recorded for the previous one.
                ClearMappingInfos(null);
            }
        }
        #endregion //Node

        #region LastParentNode
        /// <summary>
        /// Gets the last parent node.
        /// </summary>
        internal TreemapNode LastParentNode
        {
            get
            {
                // Starts at this record and climbs Parent until a record with a visual is found; a
                // tree in which no ancestor has a Node would run past the root.
                TreemapNodeInfo nodeInfo = this;
                while (nodeInfo.Node == null)
                {
                    nodeInfo = nodeInfo.Parent;
                }
                return nodeInfo.Node;
            }
        }
        #endregion //LastParentNode

        #region Treemap
        /// <summary>
        /// Gets or sets the treemap.
        /// </summary>
        internal XamTreemap Treemap
        {
            get
            {
                return _treemap;
            }
            set
            {
                _treemap = value;
            }
        }
        #endregion //Treemap

        #region Children
        /// <summary>
        /// Gets the children of the parameters.
        /// </summary>
        internal List<TreemapNodeInfo> Children
        {
            get
            {
                return _children;
            }
        }
        #endregion //Children

        #region Methods
		/// <summary>
		/// Determines the display mode.
		/// </summary>
        internal void DetermineDisplayMode()
        {
            // first determine too small mode
            if (Bounds.Width < MinDisplaySize || Bounds.Height < MinDisplaySize)
            {
                // With a 2x50 bounds the node is TooSmall; with 20x50 and an ItemMinSize of 30 it
                // is drawn as Image; with 40x50 it gets a full UIElement.
                DisplayMode = TreemapNodeDisplayMode.TooSmall;
            }
            else
            {
                //set to the NodeInfo mode as determined by its size
                DisplayMode = Bounds.Width < Treemap.ItemMinSize ||
                     Bounds.Height < Treemap.ItemMinSize
                     ? TreemapNodeDisplayMode.Image
                     : TreemapNodeDisplayMode.UIElement;
            }
        }

        /// <summary>
        /// Arranges the children of the node.
        /// </summary>
        internal void ArrangeChildren()
        {
            // Each layout routine writes child Bounds from this record's Bounds; any other layout
            // value leaves the children's bounds untouched.
            switch (Treemap.LayoutType)
            {
                case LayoutType.SliceAndDice:
                    SliceAndDice.ArrangeTreemapNode(Treemap, this);
                    return;
                case LayoutType.Squarified:
                    Squarified.ArrangeTreemapNode(Treemap, this);
                    return;
                case LayoutType.Strip:
                    Stripped.ArrangeTreemapNode(Treemap, this);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Builds the node tree.
        /// </summary>
        /// <param name="itemsSource"></param>
        internal void BuildNodeTree(IEnumerable itemsSource)
        {
            // A null source leaves the tree and its derived values as they are.
            if (itemsSource == null)
                return;

            try
            {
                // Counts only records actually added, not items dequeued, and caps the size of the
                // built tree.
                int count = 0;
                Queue<QueueItem> queue = new Queue<QueueItem>();

                int itemIndex = 0;
                // Top-level items are queued with this record as parent, so the walk is
                // breadth-first: all of one level is enqueued before any of their children are
                // processed.
                foreach (object item in itemsSource)
                {
                    queue.Enqueue(new QueueItem()
                    {
                        Item = item,
                        ItemIndex = itemIndex++,
                        Parent = this
                    });
                }

                // The loop ends when the queue empties or once 100001 records have been added;
                // items still queued at that point are dropped.
                while (queue.Count > 0 && count <= 100000)
                {
                    QueueItem queueItem = queue.Dequeue();
                    // Binder is assigned before DataContext and Level before it as well, because
                    // setting DataContext immediately reads the value through the binder and
                    // subscribes to child changes.
                    NodeBinder binder = Treemap.NodeBinders.GetNodeBinder(queueItem.Item);
                    TreemapNodeInfo node = new TreemapNodeInfo(Treemap);
                    node.NodeBinder = binder;
                    node.Level = queueItem.Parent.Level + 1;
                    node.DataContext = queueItem.Item;
                    node.Parent = queueItem.Parent;

                    // Falls back to the item itself when the binder gives no source, so an item
                    // that is itself a collection is treated as a group; a non-collection item
                    // yields null here.
                    IEnumerable subItemsSource = RetrieveItemsSource(queueItem.Item, binder) as IEnumerable;

                    //if none of these is true - this node hasn't any bindings set ... do not include it
                    if (!double.IsNaN(node.Area) || subItemsSource != null)
                    {
                        // Records are appended, so callers that rebuild must clear Children first,
                        // as UpdateNode does.
                        queueItem.Parent.Children.Add(node);
                        count++;

                        if (subItemsSource != null)
                        {
                            // Child index restarts at zero for each parent's collection.
                            itemIndex = 0;

                            foreach (object child in subItemsSource)
                            {
                                queue.Enqueue(new QueueItem()
                                {
                                    Item = child,
                                    ItemIndex = itemIndex++,
                                    Parent = node
                                });
                            }
                        }
                    }
                }

                // Areas are aggregated bottom-up first, so mapper preparation and depth
                // calculation see final areas for every group.
                CalculateAggregatedAreas();
                Treemap.ValueMappers.ResetMappingValues();
                Treemap.RootNodeInfo.PrepareValueMappers();

                Treemap.CalculateActualShowingDepth();
            }
            catch (Exception e)
            {
                // Any failure during building is reported through the treemap rather than thrown
                // to the caller.
                Treemap.ErrorMessage(e.Message);
            }
        }

        internal void BuildSubТree()
        {
            // Uses this record's own binder; with no binder or no bound source, the data context
            // itself is used if it is a collection.
            IEnumerable subItemsSource = RetrieveItemsSource(DataContext) as IEnumerable;

            if (subItemsSource != null)
            {
                BuildNodeTree(subItemsSource);
            }
        }

        internal void PrepareValueMappers()
        {
            // Pre-order: this record is prepared before any of its descendants.
            Treemap.ValueMappers.PrepareMappers(this);

            if (Children.Count > 0)
            {
                foreach (var child in Children)
                {
                    child.PrepareValueMappers();
                }
            }
        }

        /// <summary>
        /// Retrieves the ItemsSource for the node.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal object RetrieveItemsSource(object item)
        {
            NodeBinder binder = this.NodeBinder;

            return RetrieveItemsSource(item, binder);
        }

        /// <summary>
        /// Counts the actual showing depth of the treemap.
        /// </summary>
        internal int CalculateActualShowingDepth()
        {
            // TooDeep nodes contribute nothing; TooSmall and Image nodes report their own level
            // without looking at children.
            if (DisplayMode == TreemapNodeDisplayMode.TooDeep)
                return 0;

            int depth = Level;

            // if its display mode is Control - then appraise the depth by the level ... else - recursevily answer
            if (DisplayMode == TreemapNodeDisplayMode.UIElement)
            {
                // Only UIElement nodes recurse. Example: a UIElement root at level 0 with a
                // UIElement child at level 1 whose child at level 2 is an Image gives 2.
                foreach (TreemapNodeInfo child in Children)
                {
                    int calculatedDepth = child.CalculateActualShowingDepth();
                    if (depth < calculatedDepth)
                        depth = calculatedDepth;
                }
            }

            return depth;
        }

        internal void UpdateNode(TreemapNode node, object itemsSource)
        {
            // Old children are detached from change notifications and removed before the tree is
            // rebuilt from scratch.
            ClearChildren();

            if (DataContext != null)
            {
                // Re-reading the value also resets IsAggregatedArea; a missing data context forces
                // NaN so the area will be aggregated.
                Area = RetrieveValue(DataContext);
            }
            else
            {
                Area = Double.NaN;
            }

            if (itemsSource != null)
            {
                IEnumerable enumerable = itemsSource as IEnumerable;
                if (enumerable != null)
                {
                    // After building, the whole tree from the root must contain some positive
                    // area; otherwise an error is shown and the visual is left untouched.
                    BuildNodeTree(enumerable);

                    if (Treemap.RootNodeInfo.IsValid() == false)
                    {
                        Treemap.ErrorMessage(SR.GetString("NoValidNodes"));
                        return;
                    }
                }

                if (node != null)
                {
                    // The visual is re-initialised from this record and its panel and cached image
                    // are cleared so ArrangeNode rebuilds them from the new children.
                    node.Init(this);
                    if (node.NodesPanel != null)
                    {
                        node.NodesPanel.Children.Clear();
                        node.Image = null;//clear the image of the current node         
                        node.ArrangeNode();

                        //recount the ActualShowingDepth
                        CalculateActualShowingDepth();
                    }
                }
            }
            else
            {
                // A null source means no nodes can be shown, which is reported as an error.
                Treemap.ErrorMessage(SR.GetString("NoValidNodes"));
            }
        }

        internal bool UpdateBindings(NodeBinder modifiedBinder)
        {
            // first verify if this node types match with the modified one
            bool isUpdateNeeded = false;

            // Only direct children are checked; a child is a match if it already uses the modified
            // binder or if its data type's short name equals the binder's target type name, in
            // which case that one child adopts the binder.
            foreach (TreemapNodeInfo child in Children)
            {
                if (child.NodeBinder == modifiedBinder)
                {
                    isUpdateNeeded = true;
                    break;
                }

                // Type matching uses only the class name, so equally named types in different
                // namespaces match the same binder.
                if (child.DataContext != null &&
                    child.DataContext.GetType().Name == modifiedBinder.TargetTypeName)
                {
                    child.NodeBinder = modifiedBinder;
                    isUpdateNeeded = true;
                    break;
                }
            }

            // if not - go deeper in the hierarchy
            if (isUpdateNeeded == false)
            {
                // The raw items are also checked, catching items that were left out of Children
                // because they had no value or collection.
                IEnumerable enumerable = RetrieveItemsSource(DataContext) as IEnumerable;

                if (enumerable != null)
                {
                    foreach (object child in enumerable)
                    {
                        if (child.GetType().Name == modifiedBinder.TargetTypeName)
                        {
                            isUpdateNeeded = true;
                            break;
                        }
                    }
                }
            }

            // An aggregated non-root record returns false without rebuilding; that false makes
            // each ancestor's loop below return false at once, so no further siblings are visited.
            if (isUpdateNeeded == true)
            {
                //update the children accordingly
                IEnumerable enumerable = RetrieveItemsSource(DataContext) as IEnumerable;

                //if the area is aggregated - then this node will be updated by parent - which should be root
                if (IsAggregatedArea && this != Treemap.RootNodeInfo)
                    return false;

                UpdateNode(Node, enumerable);
            }
            else
            {
                // No match here: each child is asked in turn, and the first false ends the walk.
                foreach (TreemapNodeInfo child in Children)
                {
                    if (child.UpdateBindings(modifiedBinder) == false)
                        return false;
                }
            }

            return true;
        }

        internal TreemapNodeInfo FindNodeByDataContext(object dataContext)
        {
            // Object operands compare by reference, so a boxed value or an equal but distinct
            // object is never found; the first match in pre-order is returned, or null.
            if (DataContext == dataContext)
                return this;

            foreach (TreemapNodeInfo child in Children)
            {

                TreemapNodeInfo node = child.FindNodeByDataContext(dataContext);
                if (node != null)
                    return node;
            }

            return null;
        }

        internal void SetMappings()
        {
            // Records without a visual are skipped but their children are still visited; group
            // mappers run after all descendants so they can see the children's mapped values.
            if (Node != null)
                Treemap.ValueMappers.SetMappers(Node);

            foreach (TreemapNodeInfo child in Children)
            {
                child.SetMappings();
            }

            // set the group mappers after all the children
            if (Node != null)
                Treemap.ValueMappers.SetGroupMappers(Node);
        }

        internal void ResetMappings(bool recursive, List<ValueMapper> mappers)
        {
            // A non-empty list resets only those mappers on this visual, last to first; an empty
            // list instead resets and removes every recorded mapping of this record.
            if (mappers.Count > 0)
            {
                for (int i = mappers.Count - 1; i >= 0; i--)
                {
                    if (Node != null)
                        mappers[i].ResetValue(Node);
                }
            }
            else
            {
                ClearMappingInfos(null);
            }

            if (recursive)
            {
                foreach (TreemapNodeInfo child in Children)
                {
                    child.ResetMappings(true, mappers);
                }
            }
        }

        internal bool IsValid()
        {
            // True when any record in the subtree has a positive area. Example: a leaf with area 0
            // or NaN is false; area 4 is true; a group with NaN area is true if any descendant has
            // a positive area.
            if (double.IsNaN(Area) || Area == 0)
            {
                if (Children.Count == 0)
                    return false;
            }

            if (!double.IsNaN(Area) && Area > 0)
                return true;

            foreach (TreemapNodeInfo child in Children)
            {
                if (child.IsValid() == true)
                    return true;
            }

            return false;
        }

        internal bool IsMapperAppliedToChildren(ValueMapper mapper)
        {
            // Looks only at direct children, not deeper descendants.
            foreach (TreemapNodeInfo child in Children)
            {
                foreach (MappingInfo info in child.MappingInfos)
                {
                    if (info.Mapper == mapper)
                        return true;
                }
            }

            return false;
        }

        internal void ClearMappingInfos(ValueMapper mapper)
        {
            if (MappingInfos.Count < 1)
                return;

            // A null mapper means all mappings: each is reset before the list is emptied.
            if (mapper == null)
            {
                for (int i = MappingInfos.Count - 1; i >= 0; i--)
                {
                    MappingInfos[i].Reset();
                }
                MappingInfos.Clear();
            }
            else
            {
                // Walking backwards lets RemoveAt drop matches without skipping the entry that
                // shifts into the removed slot.
                for (int i = MappingInfos.Count - 1; i >= 0; i--)
                {
                    if (MappingInfos[i].Mapper == mapper)
                    {
                        MappingInfos[i].Reset();
                        MappingInfos.RemoveAt(i);
                    }
                }
            }
        }

        internal bool IsMapperApplied(ValueMapper mapper)
        {
            foreach (MappingInfo info in MappingInfos)
            {
                if (info.Mapper == mapper)
                    return true;
            }
            return false;
        }

        internal void ResetStyles()
        {
            // Pre-order restyle of every visual in the subtree; records without a visual are
            // passed over.
            if (Node != null)
            {
                Node.SetStyle();
            }

            foreach (TreemapNodeInfo child in Children)
            {
                child.ResetStyles();
            }
        }

        #region PrivateMethods

        private void SetDataContext()
        {
            // A null data context leaves the previous area and aggregation flag unchanged.
            if (DataContext != null)
            {
                Area = RetrieveValue(DataContext);
            }

            // The data context itself is used when it is a collection, otherwise the binder's
            // items source; a plain item with no such source gets no subscription.
            IEnumerable enumerable = DataContext as IEnumerable;
            if (enumerable == null)
                enumerable = RetrieveItemsSource(DataContext) as IEnumerable;
            if (enumerable != null)
            {
                // The previous wrapper is detached first so the old collection stops raising
                // events into this record.
                if (this.FastItemsSource != null)
                    this.FastItemsSource.Detach();
                this.FastItemsSource = new FastItemsSource();
                this.FastItemsSource.ItemsSource = enumerable;
                this.FastItemsSource.Event += new EventHandler<FastItemsSourceEventArgs>(this.FastItemsSource_Event);
            }
        }

        private void FastItemsSource_Event(object sender, FastItemsSourceEventArgs e)
        {
            try
            {
                // Every notification patches Children, then recomputes aggregated areas if needed,
                // refreshes mappings, rearranges from the root and revalidates.
                switch (e.Action)
                {
                    case FastItemsSourceEventAction.Change:
                        // Position is taken directly as an index into Children; out-of-range
                        // positions are ignored.
                        if (e.Position >= 0 && e.Position < Children.Count)
                        {
                            TreemapNodeInfo child = Children[e.Position];
                            NodeBinder nodeBinder = child.NodeBinder;
                            if (nodeBinder != null)
                            {
                                // Only the property that changed is refreshed: the value path
                                // re-reads the area, the text path updates the visual's text.
                                if (e.PropertyName == nodeBinder.ValuePath)
                                    child.Area = child.RetrieveValue(child.DataContext);
                                if (e.PropertyName == nodeBinder.TextPath && child.Node != null)
                                    child.Node.Text = nodeBinder.RetrieveText(child.DataContext);
                                if (e.PropertyName == nodeBinder.ItemsSourcePath && child != null)
                                {
                                    // Reassigning the data context re-reads the area and
                                    // resubscribes to the new child collection before the subtree
                                    // is rebuilt from it.
                                    child.DataContext = this.FastItemsSource[e.Position];
                                    child.ClearChildren();
                                    child.BuildSubТree();
                                    if (child.Node != null)
                                        this.Node.RemoveChild(child);
                                }
                            }
                        }
                        break;
                    case FastItemsSourceEventAction.Insert:
                        // Items are added in order at consecutive positions, so each new record
                        // lands after the one added before it.
                        for (int i = 0; i < e.Count; i++)
                        {
                            AddNode(e.Position + i);
                        }
                        break;
                    case FastItemsSourceEventAction.Remove:
                        for (int i = 0; i < e.Count; i++)
                        {
                            // Removing at the same position repeatedly works because each removal
                            // shifts the rest down. Example: Position 2, Count 3 removes the
                            // records originally at 2, 3 and 4.
                            RemoveNode(e.Position);
                        }
                        break;
                    case FastItemsSourceEventAction.Replace:
                        for (int i = 0; i < e.Count; i++)
                        {
                            // Each replaced item is removed and a fresh record is built at the
                            // same position.
                            int position = e.Position + i;
                            RemoveNode(position);
                            AddNode(position);
                        }
                        break;
                    case FastItemsSourceEventAction.Reset:
                        // A reset clears the visuals and records without rebuilding them here.
                        if (Node != null && Node.NodesPanel != null)
                            Node.NodesPanel.Children.Clear();
                        this.ClearChildren();
                        break;
                }

                // Aggregated totals are recomputed from the root because a change in this record
                // can alter every aggregated ancestor's area.
                if (this.IsAggregatedArea || (this.Parent != null && this.Parent.IsAggregatedArea))
                    this.Treemap.RootNodeInfo.CalculateAggregatedAreas();

                // Mappings are refreshed with an empty mapper list before the root is rearranged.
                Treemap.UpdateMappings(new List<ValueMapper>());

                // Layout restarts from the root node, not from this record, since areas above it
                // may have changed.
                if (Treemap.RootNode != null)
                    Treemap.RootNode.ArrangeNode();

                //now - count the actual showing depth
                CalculateActualShowingDepth();

                //validate if node tree is valid
                if (!Treemap.ExceptionOccured && !Treemap.IsValid())
                {
                    // The invalid-tree message is skipped when an exception has already been
                    // reported.
                    Treemap.ErrorMessage(SR.GetString("NoValidNodes"));
                    return;
                }
            }
            catch (Exception ex)
            {
                Treemap.ErrorMessage(ex.Message);
            }
        }

        private void AddNode(int index)
        {
            // The index refers to the source collection. Unlike BuildNodeTree, the record is
            // always added even without a value or child collection, and its whole subtree is
            // built at once.
            if (index >= 0 && index < this.FastItemsSource.Count)
            {
                object item = this.FastItemsSource[index];
                TreemapNodeInfo node = new TreemapNodeInfo(Treemap);
                node.NodeBinder = Treemap.NodeBinders.GetNodeBinder(item);
                node.Level = Level + 1;
                node.DataContext = item;
                node.Parent = this;
                node.BuildSubТree();
                // Source and Children indexes can differ when some items were left out, so the
                // insert position is recomputed.
                int nodeDataIndex = this.DetermineNodeIndex(index);
                Children.Insert(nodeDataIndex, node);
            }
        }

        private int DetermineNodeIndex(int itemsSourceIndex)
        {
            // When the source has exactly one more item than Children, every other item has a
            // record and the indexes line up.
            if (this.FastItemsSource.Count == this.Children.Count + 1)
                return itemsSourceIndex;

            int nodeDataIndex = 0;

            // Otherwise counts records whose data context matches source items up to the given
            // index. Example: source a, b, c, d with records for a and c, inserting d at 3: a and
            // c match, so d is inserted at 2.
            for (int i = 0; i <= itemsSourceIndex; i++)
            {
                for (int j = 0; j < this.Children.Count; j++)
                {
                    if (this.FastItemsSource[i] == this.Children[j].DataContext)
                    {
                        nodeDataIndex++;
                    }
                }
            }

            return nodeDataIndex;
        }

        private void RemoveNode(int index)
        {
            // The index refers to Children; out-of-range indexes are ignored. The child's visual,
            // if any, is also removed from this record's panel.
            if (index >= 0 && (index < this.Children.Count))
            {
                TreemapNodeInfo nodeInfo = this.Children[index];
                this.Children.Remove(nodeInfo);
                if (nodeInfo.Node != null)
                {
                    Node.NodesPanel.Children.Remove(nodeInfo.Node);
                }
            }
        }

        private void CalculateAggregatedAreas()
        {
            // Post-order: children are totalled first, so nested groups feed their sums upward.
            if (this.Children.Count > 0)
            {                            
                foreach (TreemapNodeInfo child in this.Children)
                {
                    child.CalculateAggregatedAreas();
                }

                if (this.IsAggregatedArea)
                {
                    double area = 0;

                    // Only positive areas count; NaN, zero and negative values are skipped.
                    // Example: children 5, NaN, -2 and 3 give 8.
                    foreach (TreemapNodeInfo child in this.Children)
                    {
                        if (child.Area > 0)
                            area += child.Area;
                    }

                    Area = area;
                }
            }
            else if (this.Children.Count == 0 && this.IsAggregatedArea && !double.IsNaN(this.Area))
            {
                // A childless aggregated leaf with a numeric area of zero stays 0, while a NaN
                // area stays NaN and keeps the node out by IsValid.
                Area = 0;
            }
        }

        /// <summary>
        /// Retrieves the value and sets the IsAggregatedArea flag.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private double RetrieveValue(object item)
        {
            NodeBinder binder = this.NodeBinder;

            // Without a binder the area is unknown, so the node is marked for aggregation from its
            // children.
            if (binder == null)
            {
                IsAggregatedArea = true;
                return Double.NaN;
            }

            double value = binder.RetrieveValue(item);

            // Example: a value of 0 or NaN marks the node as aggregated; 12.5 clears the flag and
            // becomes the area.
            IsAggregatedArea = Double.IsNaN(value) || value == 0;

            return value;
        }

        /// <summary>
        /// Retrieves the items source.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="binder"></param>
        /// <returns></returns>
        private object RetrieveItemsSource(object item, NodeBinder binder)
        {
            object source = null;
            if (binder != null)
                source = binder.RetrieveItemsSource(item);

            // Falls back to the item itself; callers cast with as IEnumerable, so only an item
            // that is a collection survives as a source.
            if (source == null)
                source = item;

            return source;
        }

        private void ClearChildren()
        {
            // Only the direct children's wrappers are detached, stopping their change events
            // before the records are dropped.
            foreach (TreemapNodeInfo child in Children)
            {
                if (child.FastItemsSource != null)
                    child.FastItemsSource.Detach();
            }

            this.Children.Clear();
        }
        #endregion //PrivateMethods

        #endregion //Methods
    }
}
