using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Automation.Peers;
using Synetors.Windows.DataVisualization;
using Synetors.Windows.Licensing;
using System.ComponentModel;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents Control for visualizing Treemap Charts.
    /// </summary>
    [LicenseProvider(typeof(UltraLicenseProvider))] 
    [UltraLicense("XamTreemap", UltraLicenseAttribute.WpfProductType.Charts)]  
    [TemplatePart(Name = "RootElement", Type = typeof(ContentPresenter))]
    public class XamTreemap : Control
    {
        #region Members
        private const string RootElementName = "RootElement";

        /// <summary>
        /// Updated only when ShowingDepth changes on a built tree. It starts at 0.
        /// </summary>
        private int _actualShowingDepth;
        private TreemapNode _rootNode;

        private ContentPresenter _layoutContainer;
        private Grid _layoutGrid;
        private Grid _mappersGrid;
        private Grid _bindersGrid;

        private TreemapNodeInfo _rootNodeInfo; 
        private bool _exceptionOccurred;

        /// <summary>
        /// This holds the members of ValueMappers for which IsCustomMapper is true. It is kept in
        /// step by ValueMappers_CollectionChanged and OnApplyTemplate.
        /// </summary>
        private List<ValueMapper> _customValueMappers = new List<ValueMapper>();
        #endregion //Members

        #region Properties
        #region Public Properties
        #region NodeBinders

        /// <summary>
        /// Identifies the <see cref="NodeBinders"/> dependency property.
        /// </summary>
        /// <seealso cref="NodeBinders"/>
        public static readonly DependencyProperty NodeBindersProperty = DependencyProperty.Register("NodeBinders", typeof(NodeBinderCollection), typeof(XamTreemap),
            new PropertyMetadata(null, new PropertyChangedCallback(OnNodeBindersChanged)));

        /// <summary>
        /// Gets or sets a collection of <see cref="NodeBinder"/> objects which describe the treemap node binding operations.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// NodeBinders are used to indicate how data should be bound to treemap nodes. They contain Data Paths to a number of properties that should be tied to the node data.
        /// </para>
        /// <para class="body">
        /// To indicate which part of the input data should be passed to the node as a whole use Path - so that if Path is specified as "/Employee" - an employee object wil be passed to the node. 
        /// If Path is specified as "/" or "." the whole object will be passed to the node. Having "/Employee/Name" as Path 
        /// will cause bind "Name" field of Employee object to the node.
        /// </para>
        /// <para class="body">
        /// If there's an inconsistency with the path and data specified (or required data is missing) the node will be marked as invalid (command error highlighter will appear on it) - other valid nodes will be drown correctly.
        /// </para>
        /// </remarks>
        public NodeBinderCollection NodeBinders
        {
            get
            {
                return (NodeBinderCollection)this.GetValue(NodeBindersProperty);
            }
            set
            {
                this.SetValue(NodeBindersProperty, value);
            }
        }

        private static void OnNodeBindersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnNodeBindersChanged((NodeBinderCollection)e.OldValue, (NodeBinderCollection)e.NewValue);
        }

        private void OnNodeBindersChanged(NodeBinderCollection oldValue, NodeBinderCollection newValue)
        {
            // The old collection is unhooked so it no longer triggers binding updates once
            // replaced.
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= NodeBinders_CollectionChanged;
            }

            if (newValue != null)
            {
                newValue.CollectionChanged += NodeBinders_CollectionChanged;
            }

            NodeBinders.Treemap = this;
        }

        private void NodeBinders_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add, Remove, Replace and Reset are handled. A Move leaves the bindings as they
            // are. For Replace only the new binders are applied.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (NodeBinder newNodeBinder in e.NewItems)
                        {
                            UpdateBindings(newNodeBinder);
                        }                        
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (NodeBinder oldNodeBinder in e.OldItems)
                        {
                            UpdateBindings(oldNodeBinder);
                        }                        
                        break;
                    }
                case NotifyCollectionChangedAction.Replace:
                    {
                        foreach (NodeBinder newNodeBinder in e.NewItems)
                        {
                            UpdateBindings(newNodeBinder);
                        }                        
                        break;
                    }
                case NotifyCollectionChangedAction.Reset:
                    {
                        // if items are reset then update bindings to all nodes
                        RootNodeInfo.UpdateNode(RootNode, ItemsSource);
                        break;
                    }
            }
        }
        #endregion //NodeBinders

        #region ValueMappers

        /// <summary>
        /// Identifies the <see cref="ValueMappers"/> dependency property.
        /// </summary>
        /// <seealso cref="ValueMappers"/>
        public static readonly DependencyProperty ValueMappersProperty = DependencyProperty.Register("ValueMappers", typeof(ValueMapperCollection), typeof(XamTreemap),
            new PropertyMetadata(null, new PropertyChangedCallback(OnValueMappersChanged)));
        
        /// <summary>
        /// Gets or set a collection of <see cref="ValueMapper"/> objects which contain the treemap item property mapping data.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Value Mappers are special mechanism provided by Treemap control to enable a mechanism for translating the actual data value into rendering info, in other words it converts real-world (data) values like "Sum of expenses" to colors, shapes, etc. 
        /// </para>
        /// <para class="body">
        /// Mappers are used to correctly assign properties to treemap nodes depending on some conditions and data. For example having a list of employees by age groups it might be good to color the node with green color when the age is 30 and with red color when age is 45.
        /// </para>
        /// <para class="body">
        /// ValueMapper exposes many different properties that can be set, however the most widely used are: 
        /// </para>
        /// <para class="body">
        /// <b>ProportionalValuePath</b> - describes which exactly value must be passed to the mapper to calculate correct mapping, for example if data has "/Employee/Wage" value and 10 is specified as ProportionalValuePath then the value of 200 will cause 20 to be calculated as mapping value and passed to the node which satisfies the mapper conditions
        /// </para>
        /// <para class="body">
        /// <b>MapperType</b> - determines the type of mapping which will be performed from now on will be called Mapping Functions, each of them also influence on the required and additional properties that must be defined on the mapper
        /// </para>
        /// <para class="body">
        /// Treemap is capable of doing Quantitative mappings (it accepts double values as inputs) and Ordinal mappings (non-numerical, wide range of values as inputs).
        /// </para>
        /// <para class="body">
        /// Mapping functions define the behavior of property mapping (how the input value is related to result value), available Mapping Functions are:
        /// <ul class="styled">
        /// <li>Linear </li>
        /// <li>Quadratic </li>
        /// <li>Cubic </li>
        /// <li>Exponential </li>
        /// <li>Logarithmic </li>
        /// <li>StepByValue </li>
        /// </ul>
        /// Mappers are used as Data Binding extensions - this means custom mapping properties can be defined this way which helps developing Alerting behavior for Treemaps
        /// </para>
        /// </remarks>
        public ValueMapperCollection ValueMappers
        {
            get
            {
                return (ValueMapperCollection)this.GetValue(ValueMappersProperty);
            }
            set
            {
                this.SetValue(ValueMappersProperty, value);
            }
        }

        private static void OnValueMappersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnValueMappersChanged((ValueMapperCollection)e.OldValue, (ValueMapperCollection)e.NewValue);
        }

        private void OnValueMappersChanged(ValueMapperCollection oldValue, ValueMapperCollection newValue)
        {
            // The old collection is unhooked so it no longer triggers mapping updates once
            // replaced.
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= ValueMappers_CollectionChanged;
            }

            if (newValue != null)
            {
                newValue.CollectionChanged += ValueMappers_CollectionChanged;
            }

            ValueMappers.Treemap = this;            
        }

        private void ValueMappers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Just in case settings are initialized before the control is initialized
            if (this.LayoutContainer == null)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    {
                        // Add, Remove and Replace share one path. New custom mappers join
                        // CustomValueMappers, and removed ones leave it.
                        if (e.NewItems != null)
                        {
                            foreach (object item in e.NewItems)
                            {
                                ValueMapper mapper = item as ValueMapper;

                                if (mapper != null)
                                {
                                    if (mapper.IsCustomMapper())
                                    {
                                        CustomValueMappers.Add(mapper);
                                    }
                                }
                            }
                        }

                        // This collects the mappers whose node mappings must be reset before all
                        // mappings are applied again. It holds each removed mapper and every other
                        // mapper that shares its TargetProperty, so that target is recomputed from
                        // the mappers that remain.
                        List<ValueMapper> oldMappers = new List<ValueMapper>();

                        if (e.OldItems != null)
                        {
                            foreach (object item in e.OldItems)
                            {
                                ValueMapper oldMapper = item as ValueMapper;

                                if (oldMapper != null)
                                {
                                    if (oldMapper.IsCustomMapper())
                                    {
                                        CustomValueMappers.Remove(oldMapper);
                                    }

                                    foreach (ValueMapper mapper in ValueMappers)
                                    {
                                        if (ValueMappers.IndexOf(mapper) >= e.OldStartingIndex)
                                        {
                                            oldMappers.Add(oldMapper);
                                        }

                                        if ((object)oldMapper != (object)mapper && oldMapper.TargetProperty == mapper.TargetProperty)
                                        {
                                            oldMappers.Add(mapper);
                                        }
                                    }

                                    // This ensures a removed mapper is reset even when no other
                                    // mapper matched it in the loop above.
                                    if (!oldMappers.Contains(oldMapper))
                                    {
                                        oldMappers.Add(oldMapper);
                                    }
                                }
                            }
                        }

                        // For a plain Add this list is empty, and the mappings are simply
                        // reapplied.
                        UpdateMappings(oldMappers);
                        break;
                    }
                case NotifyCollectionChangedAction.Reset:
                    {
                        // Update all mappings to remove the old mapping values
                        UpdateMappings(CustomValueMappers);

                        // Emptied only after the reset above, so the custom mappers' values are
                        // cleared from the nodes first.
                        CustomValueMappers.Clear();

                        List<ValueMapper> standardMappers = new List<ValueMapper>();

                        // After a Reset every mapper now in the collection is treated as old, so
                        // all of their mapping values are reset before being applied again.
                        standardMappers.AddRange(ValueMappers);

                        UpdateMappings(standardMappers);

                        break;
                    }
            }
        }        
        #endregion //ValueMappers

        #region LayoutType

        /// <summary>
        /// Identifies the <see cref="LayoutType"/> dependency property
        /// </summary>
        /// <seealso cref="LayoutType"/>
        /// <seealso cref="LayoutTypeChanged"/>
        public static readonly DependencyProperty LayoutTypeProperty = DependencyProperty.Register("LayoutType", typeof(LayoutType), typeof(XamTreemap),
            new PropertyMetadata(Synetors.Controls.Charts.LayoutType.Squarified, new PropertyChangedCallback(OnLayoutTypeChanged)));

        /// <summary>
        /// Gets/sets the layout type of the treemap. Possible values are <b>SliceAndDice</b> and <b>Squarified</b>.
        /// </summary>
        /// <seealso cref="LayoutTypeProperty"/>
        public LayoutType LayoutType
        {
            get
            {
                return (LayoutType)this.GetValue(LayoutTypeProperty);
            }
            set
            {
                this.SetValue(LayoutTypeProperty, value);
            }
        }

        private static void OnLayoutTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnLayoutTypeChanged((LayoutType)e.OldValue, (LayoutType)e.NewValue);
        }

        /// <summary>
        /// Before a root node exists, nothing is rearranged and no event is raised. The new type is
        /// used when the tree is built.
        /// </summary>
        private void OnLayoutTypeChanged(LayoutType oldValue, LayoutType newValue)
        {
            if (RootNode != null)
            {
                RootNode.ArrangeNode();
                // An empty list reapplies every mapping without resetting any mapper's old values.
                UpdateMappings(new List<ValueMapper>());
                // The event is raised only after the new layout and mappings are in place.
                RaiseLayoutTypeChanged(new LayoutTypeChangedEventArgs(newValue));
            }
        }
        #endregion //LayoutType

        #region LayoutOrientation

        /// <summary>
        /// Identifies the <see cref="LayoutOrientation"/> dependency property
        /// </summary>
        /// <seealso cref="LayoutOrientation"/>
        /// <seealso cref="LayoutOrientationChanged"/>
        public static readonly DependencyProperty LayoutOrientationProperty = DependencyProperty.Register("LayoutOrientation", typeof(Orientation), typeof(XamTreemap),
            new PropertyMetadata(Orientation.Horizontal, new PropertyChangedCallback(OnLayoutOrientationChanged)));

        /// <summary>
        /// Gets/sets the orientation of the layout of elements of the treemap. Possible values are <b>Horizontal</b> and <b>Vertical</b>. 
        /// This property has no influence onto the <b>Squarified</b> layout.
        /// </summary>
        /// <seealso cref="LayoutOrientationProperty"/>
        /// <seealso cref="LayoutType"/>
        public Orientation LayoutOrientation
        {
            get
            {
                return (Orientation)this.GetValue(LayoutOrientationProperty);
            }
            set
            {
                this.SetValue(LayoutOrientationProperty, value);
            }
        }

        private static void OnLayoutOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnLayoutOrientationChanged((Orientation)e.OldValue, (Orientation)e.NewValue);
        }

        private void OnLayoutOrientationChanged(Orientation oldValue, Orientation newValue)
        {
            // For Squarified layouts the orientation has no effect, so there is no rearrange and
            // no LayoutOrientationChanged event.
            if (RootNode != null && LayoutType != LayoutType.Squarified)
            {
                RootNode.ArrangeNode();
                UpdateMappings(new List<ValueMapper>());
                RaiseLayoutOrientationChanged(new LayoutOrientationChangedEventArgs(newValue));
            }
        }
        #endregion //LayoutOrientation

        #region ShowingDepth

        /// <summary>
        /// Identifies the <see cref="ShowingDepth"/> dependency property
        /// </summary>
        /// <seealso cref="ShowingDepth"/>
        public static readonly DependencyProperty ShowingDepthProperty = DependencyProperty.Register("ShowingDepth", typeof(int), typeof(XamTreemap),
            new PropertyMetadata(-1, new PropertyChangedCallback(OnShowingDepthChanged)));

        /// <summary>
        /// Gets/sets the maximum depth of nodes visualized on the treemap. Default value is <b>-1</b> - showing all depths
        /// </summary>
        /// <seealso cref="ShowingDepthProperty"/>
        public int ShowingDepth
        {
            get
            {
                return (int)this.GetValue(ShowingDepthProperty);
            }
            set
            {
                this.SetValue(ShowingDepthProperty, value);
            }
        }        

        private static void OnShowingDepthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnShowingDepthChanged((int)e.OldValue, (int)e.NewValue);
        }

        /// <summary>
        /// The node is arranged at the new depth before ActualShowingDepth is recalculated. Before
        /// a template exists, neither runs and ActualShowingDepth stays unchanged.
        /// </summary>
        private void OnShowingDepthChanged(int oldValue, int newValue)
        {
            if (RootNode != null)
            {
                RootNode.ArrangeNode();
                CalculateActualShowingDepth();
            }
        }        
        #endregion //ShowingDepth

        #region ItemMinSize

        /// <summary>
        /// Identifies the <see cref="ItemMinSize"/> dependency property
        /// </summary>
        /// <seealso cref="ItemMinSize"/>
        public static readonly DependencyProperty ItemMinSizeProperty = DependencyProperty.Register("ItemMinSize", typeof(double), typeof(XamTreemap),
            new PropertyMetadata((double)3, new PropertyChangedCallback(OnItemMinSizeChanged)));        

        /// <summary>
        /// Gets/sets the <b>minimum allowed size</b> of width and height of a node. Value of 15px means that if a node area is smaller than 15x15 this node will not be visualized.
        /// </summary>
        /// <seealso cref="ItemMinSizeProperty"/>
        public double ItemMinSize
        {
            get
            {
                return (double)this.GetValue(ItemMinSizeProperty);
            }
            set
            {
                this.SetValue(ItemMinSizeProperty, value);
            }
        }

        private static void OnItemMinSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnItemMinSizeChanged((double)e.OldValue, (double)e.NewValue);
        }

        private void OnItemMinSizeChanged(double oldValue, double newValue)
        {
            // Only the layout is redone. Mappings are not reapplied.
            if (RootNode != null)
            {
                RootNode.ArrangeNode();
            }
        }

        #endregion //ItemMinSize

        #region ItemsSource

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property
        /// </summary>
        /// <seealso cref="ItemsSource"/>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(XamTreemap),
            new PropertyMetadata(null, new PropertyChangedCallback(OnItemsSourceChanged)));
                
        /// <summary>
        /// Gets/sets the source of data to visualize on the treemap. This can be any type of enumerable item like List.
        /// </summary>
        /// <seealso cref="ItemsSourceProperty"/>        
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue);
        }

        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // A starting node belongs to the old data, so it is cleared first. When it was
            // non-null, this already runs SetItemsSourceRoot(null), which rebuilds the tree from
            // the new ItemsSource, because the property already holds the new value during this
            // callback.
            ItemsSourceRoot = null;

            // Before a template is applied there is nothing to update. OnApplyTemplate builds the
            // tree later.
            if (LayoutContainer != null)
            {
                // While an error is shown, ClearError rebuilds everything from the new
                // ItemsSource. ErrorMessage cleared DataContext, so InitRootNode takes the build
                // path.
                if (ExceptionOccured)
                {
                    ClearError();
                    return;
                }

                // DataContext and Node are set before UpdateNode so the update works against the
                // new source and the current root node.
                RootNodeInfo.DataContext = newValue;

                RootNodeInfo.Node = RootNode;

                RootNodeInfo.UpdateNode(RootNode, newValue);
            }            
        }

        #endregion //ItemsSource

        #region ItemsSourceRoot

        /// <summary>
        /// Identifies the <see cref="ItemsSourceRoot"/> dependency property
        /// </summary>
        /// <seealso cref="ItemsSourceRoot"/>
        public static readonly DependencyProperty ItemsSourceRootProperty =
            DependencyProperty.Register("ItemsSourceRoot", typeof(object), typeof(XamTreemap),
            new PropertyMetadata(null, new PropertyChangedCallback(OnItemsSourceRootChanged))
            );

        /// <summary>
        /// Gets/sets the source of data to base the initial treemap root by going downwards into data hierarchy (not upwards like going into parent node) It doesn't prevent the user from going upwards.
        /// </summary>
        /// <seealso cref="ItemsSourceRootProperty"/>        
        /// <seealso cref="ItemsSource"/>
        public object ItemsSourceRoot
        {
            get
            {
                return this.GetValue(ItemsSourceRootProperty);
            }
            set
            {
                this.SetValue(ItemsSourceRootProperty, value);
            }
        }

        private static void OnItemsSourceRootChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnItemsSourceRootChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="E:ItemsSourceRootChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnItemsSourceRootChanged(DependencyPropertyChangedEventArgs e)
        {
            SetItemsSourceRoot(e.NewValue);
        }

        #endregion //ItemsSourceRoot

        #region DefaultStyle

        /// <summary>
        /// Identifies the <see cref="DefaultStyle"/> dependency property.
        /// </summary>
        /// <seealso cref="DefaultStyle"/>
        public static readonly DependencyProperty DefaultStyleProperty = DependencyProperty.Register("DefaultStyle",
            typeof(Style), typeof(XamTreemap), new PropertyMetadata(null, new PropertyChangedCallback(OnDefaultStyleChanged)));

        /// <summary>
        /// Gets/sets the default style of the visualization element used as the treemap node visualization if not explicitely specified by the user
        /// </summary>
        public Style DefaultStyle
        {
            get
            {
                return (Style)this.GetValue(DefaultStyleProperty);
            }
            set
            {
                this.SetValue(DefaultStyleProperty, value);
            }
        }

        private static void OnDefaultStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreemap treemap = (XamTreemap)d;
            treemap.OnDefaultStyleChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="E:DefaultStyleChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnDefaultStyleChanged(DependencyPropertyChangedEventArgs e)
        {
            // A reference comparison: setting the same Style instance again does not reset node
            // styles.
            if (e.OldValue != e.NewValue)
            {
                if (RootNodeInfo != null)
                {
                    RootNodeInfo.ResetStyles();
                }
            }
        }

        #endregion
        #endregion //Public Properties 
  
        #region Internal Properties
        #region ActualShowingDepth

        /// <summary>
        /// Gets the actual showing depth of the treemap, if the <see cref="ShowingDepth"/> is bigger than the actual depth in underlying data hierarchy this property can be used to find out the actual depth being currently showed on the treemap.
        /// </summary>
        public int ActualShowingDepth
        {
            get
            {
                return _actualShowingDepth;
            }
            internal set
            {
                _actualShowingDepth = value;
            }
        }        
        #endregion //ActualShowingDepth

        #region RootNode

        /// <summary>
        /// Gets the <see cref="TreemapNode"/> object which is the root of the treemap displayed currently on the control.
        /// </summary>
        public TreemapNode RootNode
        {
            get
            {
                return _rootNode;
            }
            internal set
            {
                _rootNode = value;
            }
        }
        #endregion //RootNode       

        #region LayoutContainer

        /// <summary>
        /// Gets/sets the <see cref="ContentPresenter"/> object which has the whole tree hierarchy of the treemap nodes as its Content source.
        /// </summary>
        private ContentPresenter LayoutContainer
        {
            get
            {
                return _layoutContainer;
            }
            set
            {
                _layoutContainer = value;
            }
        }

        #endregion //LayoutContainer

        #region LayoutGrid

        /// <summary>
        /// Gets/sets the <see cref="Grid"/> object which has all the visualization elements of the treemap nodes as its children.
        /// </summary>
        internal Grid LayoutGrid
        {
            get
            {
                return _layoutGrid;
            }
            set
            {
                _layoutGrid = value;
            }
        }
        #endregion //LayoutGrid

        #region MappersGrid
        
        /// <summary>
        /// Gets/sets the <see cref="Grid"/> object which has the <see cref="ValueMapper"/> objects specified on the control as its children.
        /// </summary>
        internal Grid MappersGrid
        {
            get
            {
                return _mappersGrid;
            }
            set
            {
                _mappersGrid = value;
            }
        }
        #endregion //MappersGrid        

        #region BindersGrid

        /// <summary>
        /// Gets/sets the <see cref="Grid"/> object which has the <see cref="NodeBinder"/> objects specified on the control as its children.
        /// </summary>
        internal Grid BindersGrid
        {
            get
            {
                return _bindersGrid;
            }
            set
            {
                _bindersGrid = value;
            }
        }
        #endregion //BindersGrid       

        #region RootNodeInfo

        /// <summary>
        /// Gets/sets the representation of the treemap using <see cref="TreemapNodeInfo" /> objects.
        /// </summary>
        internal TreemapNodeInfo RootNodeInfo
        {
            get
            {
                return _rootNodeInfo;
            }
            set
            {
                _rootNodeInfo = value;
            }
        }
        #endregion //RootNodeInfo

        #region ExceptionOccured

        /// <summary>
        /// Gets/sets a value that indicates if an exception occured while drawing the treemap.
        /// </summary>
        internal bool ExceptionOccured
        {
            get
            {
                return _exceptionOccurred;
            }
            set
            {
                _exceptionOccurred = value;
            }
        }
        #endregion //ExceptionOccured

        #region CustomValueMappers

        /// <summary>
        /// Gets/Sets a List of custom value mappers.
        /// </summary>
        public List<ValueMapper> CustomValueMappers
        {
            get
            {
                return _customValueMappers;
            }
            set
            {
                _customValueMappers = value;
            }
        }
        #endregion //CustomValueMappers

        #endregion //Internal Properties       
        #endregion //Properties

        #region Events

        #region NodeMouseLeftButtonDown
        private EventHandler<TreemapNodeClickEventArgs> _nodeMouseLeftButtonDown;
        internal void RaiseNodeMouseLeftButtonDown(TreemapNodeClickEventArgs e)
        {
            this.OnNodeMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Occurs when Left Mouse Button is pressed on a node of the <see cref="XamTreemap"/>
        /// </summary>
        public event EventHandler<TreemapNodeClickEventArgs> NodeMouseLeftButtonDown
        {
            // Lock-free subscription. The handler list is rebuilt from a snapshot and swapped in
            // only if the field still holds that snapshot. If another thread changed it in
            // between, the loop retries with the newer value, so no subscription is lost.
            add
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseLeftButtonDown;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseLeftButtonDown, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            // Same compare-and-swap retry as add. Removing a handler that is not subscribed leaves
            // the list unchanged.
            remove
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseLeftButtonDown;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseLeftButtonDown, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Called before the <see cref="XamTreemap.NodeMouseLeftButtonDown"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnNodeMouseLeftButtonDown(TreemapNodeClickEventArgs e)
        {
            // The delegate is copied to a local before the null check, so a handler removed on
            // another thread between check and call cannot leave a null to invoke.
            EventHandler<TreemapNodeClickEventArgs> handler = _nodeMouseLeftButtonDown;
            if (null != handler)
                handler(this, e);
        }
        #endregion //NodeMouseLeftButtonDown

        #region NodeMouseLeftButtonUp
        private EventHandler<TreemapNodeClickEventArgs> _nodeMouseLeftButtonUp;
        internal void RaiseNodeMouseLeftButtonUp(TreemapNodeClickEventArgs e)
        {
            this.OnNodeMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Occurs when Left Mouse Button is released on a node of the <see cref="XamTreemap"/> 
        /// </summary>
        public event EventHandler<TreemapNodeClickEventArgs> NodeMouseLeftButtonUp
        {
            add
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseLeftButtonUp;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseLeftButtonUp, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseLeftButtonUp;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseLeftButtonUp, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Called before the <see cref="XamTreemap.NodeMouseLeftButtonUp"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnNodeMouseLeftButtonUp(TreemapNodeClickEventArgs e)
        {
            EventHandler<TreemapNodeClickEventArgs> handler = _nodeMouseLeftButtonUp;
            if (null != handler)
                handler(this, e);
        }
        #endregion //NodeMouseLeftButtonUp

        #region NodeMouseRightButtonDown
        private EventHandler<TreemapNodeClickEventArgs> _nodeMouseRightButtonDown;
        internal void RaiseNodeMouseRightButtonDown(TreemapNodeClickEventArgs e)
        {
            this.OnNodeMouseRightButtonDown(e);
        }
        /// <summary>
        /// Rise when Right Mouse Button is pressed on a node <see cref="XamTreemap"/>.
        /// </summary>
        public event EventHandler<TreemapNodeClickEventArgs> NodeMouseRightButtonDown
        {
            add
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseRightButtonDown;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseRightButtonDown, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseRightButtonDown;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseRightButtonDown, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }
        /// <summary>
        /// Called before the <see cref="XamTreemap.NodeMouseRightButtonDown"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnNodeMouseRightButtonDown(TreemapNodeClickEventArgs e)
        {
            EventHandler<TreemapNodeClickEventArgs> handler = _nodeMouseRightButtonDown;
            if (null != handler)
                handler(this, e);
        }
        #endregion //NodeMouseRightButtonDown 

        #region NodeMouseRightButtonUp
        private EventHandler<TreemapNodeClickEventArgs> _nodeMouseRightButtonUp;
        internal void RaiseNodeMouseRightButtonUp(TreemapNodeClickEventArgs e)
        {
            this.OnNodeMouseRightButtonUp(e);
        }
        /// <summary>
        /// Rise when Right Mouse Button is released on a node <see cref="XamTreemap"/>.
        /// </summary>
        public event EventHandler<TreemapNodeClickEventArgs> NodeMouseRightButtonUp
        {
            add
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseRightButtonUp;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseRightButtonUp, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseRightButtonUp;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseRightButtonUp, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }
        /// <summary>
        /// Called before the <see cref="XamTreemap.NodeMouseRightButtonUp"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnNodeMouseRightButtonUp(TreemapNodeClickEventArgs e)
        {
            EventHandler<TreemapNodeClickEventArgs> handler = _nodeMouseRightButtonUp;
            if (null != handler)
                handler(this, e);
        }
        #endregion //NodeMouseRightButtonUp

        #region NodeMouseMove
        private EventHandler<TreemapNodeMouseEventArgs> _nodeMouseMove;
        internal void RaiseNodeMouseMove(TreemapNodeMouseEventArgs e)
        {
            this.OnNodeMouseMove(e);
        }
        /// <summary>
        /// Occurs when Mouse is moved over a node of the <see cref="XamTreemap"/> 
        /// </summary>
        public event EventHandler<TreemapNodeMouseEventArgs> NodeMouseMove
        {
            add
            {
                EventHandler<TreemapNodeMouseEventArgs> prevHandler;
                EventHandler<TreemapNodeMouseEventArgs> newHandler = _nodeMouseMove;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeMouseEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeMouseEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeMouseEventArgs>>(ref _nodeMouseMove, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<TreemapNodeMouseEventArgs> prevHandler;
                EventHandler<TreemapNodeMouseEventArgs> newHandler = _nodeMouseMove;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeMouseEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeMouseEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeMouseEventArgs>>(ref _nodeMouseMove, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Called before the <see cref="XamTreemap.NodeMouseMove"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnNodeMouseMove(TreemapNodeMouseEventArgs e)
        {
            EventHandler<TreemapNodeMouseEventArgs> handler = _nodeMouseMove;
            if (null != handler)
                handler(this, e);
        }
        #endregion //NodeMouseMove

        #region NodeMouseWheel
        private EventHandler<TreemapNodeMouseWheelEventArgs> _nodeMouseWheel;
        internal void RaiseNodeMouseWheel(TreemapNodeMouseWheelEventArgs e)
        {
            this.OnNodeMouseWheel(e);
        }

        /// <summary>
        /// Occurs when Mouse wheel is turned on a node of the <see cref="XamTreemap"/> 
        /// </summary>
        public event EventHandler<TreemapNodeMouseWheelEventArgs> NodeMouseWheel
        {
            add
            {
                EventHandler<TreemapNodeMouseWheelEventArgs> prevHandler;
                EventHandler<TreemapNodeMouseWheelEventArgs> newHandler = _nodeMouseWheel;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeMouseWheelEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeMouseWheelEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeMouseWheelEventArgs>>(ref _nodeMouseWheel, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<TreemapNodeMouseWheelEventArgs> prevHandler;
                EventHandler<TreemapNodeMouseWheelEventArgs> newHandler = _nodeMouseWheel;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeMouseWheelEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeMouseWheelEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeMouseWheelEventArgs>>(ref _nodeMouseWheel, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Called before the <see cref="XamTreemap.NodeMouseWheel"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnNodeMouseWheel(TreemapNodeMouseWheelEventArgs e)
        {
            EventHandler<TreemapNodeMouseWheelEventArgs> handler = _nodeMouseWheel;
            if (null != handler)
                handler(this, e);
        }
        #endregion //NodeMouseWheel

        #region NodeMouseDoubleClick
        private EventHandler<TreemapNodeClickEventArgs> _nodeMouseDoubleClick;
        internal void RaiseNodeMouseDoubleClick(TreemapNodeClickEventArgs e)
        {
            this.OnNodeMouseDoubleClick(e);
        }

        /// <summary>
        /// Occurs when Mouse double click occurs on the node of the <see cref="XamTreemap"/>
        /// </summary>
        public event EventHandler<TreemapNodeClickEventArgs> NodeMouseDoubleClick
        {
            add
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseDoubleClick;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseDoubleClick, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<TreemapNodeClickEventArgs> prevHandler;
                EventHandler<TreemapNodeClickEventArgs> newHandler = _nodeMouseDoubleClick;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<TreemapNodeClickEventArgs> newHandlerTemp =
                        (EventHandler<TreemapNodeClickEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<TreemapNodeClickEventArgs>>(ref _nodeMouseDoubleClick, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Called before the <see cref="XamTreemap.NodeMouseDoubleClick"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnNodeMouseDoubleClick(TreemapNodeClickEventArgs e)
        {
            EventHandler<TreemapNodeClickEventArgs> handler = _nodeMouseDoubleClick;
            if (null != handler)
                handler(this, e);
        }
        #endregion //NodeMouseDoubleClick

        #region LayoutTypeChanged
        private EventHandler<LayoutTypeChangedEventArgs> _layoutTypeChanged;
        internal void RaiseLayoutTypeChanged(LayoutTypeChangedEventArgs e)
        {
            this.OnLayoutTypeChanged(e);
        }
        /// <summary>
        /// Rise when <see cref="LayoutType"/> changed.
        /// </summary>
        public event EventHandler<LayoutTypeChangedEventArgs> LayoutTypeChanged
        {
            add
            {
                EventHandler<LayoutTypeChangedEventArgs> prevHandler;
                EventHandler<LayoutTypeChangedEventArgs> newHandler = _layoutTypeChanged;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<LayoutTypeChangedEventArgs> newHandlerTemp =
                        (EventHandler<LayoutTypeChangedEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<LayoutTypeChangedEventArgs>>(ref _layoutTypeChanged, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<LayoutTypeChangedEventArgs> prevHandler;
                EventHandler<LayoutTypeChangedEventArgs> newHandler = _layoutTypeChanged;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<LayoutTypeChangedEventArgs> newHandlerTemp =
                        (EventHandler<LayoutTypeChangedEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<LayoutTypeChangedEventArgs>>(ref _layoutTypeChanged, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }


        /// <summary>
        /// Called before the <see cref="XamTreemap.LayoutTypeChanged"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnLayoutTypeChanged(LayoutTypeChangedEventArgs e)
        {
            EventHandler<LayoutTypeChangedEventArgs> handler = _layoutTypeChanged;
            if (null != handler)
                handler(this, e);
        }
        #endregion //LayoutTypeChanged

        #region LayoutOrientationChanged
        private EventHandler<LayoutOrientationChangedEventArgs> _layoutOrientationChanged;
        internal void RaiseLayoutOrientationChanged(LayoutOrientationChangedEventArgs e)
        {
            this.OnLayoutOrientationChanged(e);
        }

        /// <summary>
        /// Rise when <see cref="LayoutOrientation"/> is changed.
        /// </summary>
        public event EventHandler<LayoutOrientationChangedEventArgs> LayoutOrientationChanged
        {
            add
            {
                EventHandler<LayoutOrientationChangedEventArgs> prevHandler;
                EventHandler<LayoutOrientationChangedEventArgs> newHandler = _layoutOrientationChanged;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<LayoutOrientationChangedEventArgs> newHandlerTemp =
                        (EventHandler<LayoutOrientationChangedEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<LayoutOrientationChangedEventArgs>>(ref _layoutOrientationChanged, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<LayoutOrientationChangedEventArgs> prevHandler;
                EventHandler<LayoutOrientationChangedEventArgs> newHandler = _layoutOrientationChanged;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<LayoutOrientationChangedEventArgs> newHandlerTemp =
                        (EventHandler<LayoutOrientationChangedEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<LayoutOrientationChangedEventArgs>>(ref _layoutOrientationChanged, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Called before the <see cref="XamTreemap.LayoutOrientationChanged"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnLayoutOrientationChanged(LayoutOrientationChangedEventArgs e)
        {
            EventHandler<LayoutOrientationChangedEventArgs> handler = _layoutOrientationChanged;
            if (null != handler)
                handler(this, e);
        }
        #endregion //LayoutOrientationChanged

        #region ErrorMessageDisplaying
        private EventHandler<ErrorMessageDisplayingEventArgs> _errorMessageDisplaying;
        internal void RaiseErrorMessageDisplaying(ErrorMessageDisplayingEventArgs e)
        {
            this.OnErrorMessageDisplaying(e);
        }

        /// <summary>
        /// Rise when Error message is displing in treemap
        /// </summary>
        public event EventHandler<ErrorMessageDisplayingEventArgs> ErrorMessageDisplaying
        {
            add
            {
                EventHandler<ErrorMessageDisplayingEventArgs> prevHandler;
                EventHandler<ErrorMessageDisplayingEventArgs> newHandler = _errorMessageDisplaying;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<ErrorMessageDisplayingEventArgs> newHandlerTemp =
                        (EventHandler<ErrorMessageDisplayingEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<ErrorMessageDisplayingEventArgs>>(ref _errorMessageDisplaying, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<ErrorMessageDisplayingEventArgs> prevHandler;
                EventHandler<ErrorMessageDisplayingEventArgs> newHandler = _errorMessageDisplaying;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<ErrorMessageDisplayingEventArgs> newHandlerTemp =
                        (EventHandler<ErrorMessageDisplayingEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<EventHandler<ErrorMessageDisplayingEventArgs>>(ref _errorMessageDisplaying, newHandlerTemp, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Called before the <see cref="XamTreemap.ErrorMessageDisplaying"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>		
        protected virtual void OnErrorMessageDisplaying(ErrorMessageDisplayingEventArgs e)
        {
            EventHandler<ErrorMessageDisplayingEventArgs> handler = _errorMessageDisplaying;
            if (null != handler)
                handler(this, e);
        }
        #endregion //ErrorMessageDisplaying
        #endregion //Events

        #region Methods

        #region Public
        /// <summary>
        /// Cached once per process by IsInDesignMode. Null means not yet computed.
        /// </summary>
        private static bool? isInDesignMode;

        /// <summary>
        /// Initializes the <see cref="XamTreemap"/> class.
        /// </summary>
        public XamTreemap()
        {
            // DefaultStyleKey makes the theme's XamTreemap style, and with it the template, apply.
            this.DefaultStyleKey = typeof(XamTreemap);

            // RootNodeInfo is created before anything else, because property callbacks such as
            // OnItemsSourceChanged use it without a null check.
            RootNodeInfo = new TreemapNodeInfo(this);
            // Assigning new collections runs the change callbacks, which hook CollectionChanged
            // and set Treemap.
            NodeBinders = new NodeBinderCollection();
            ValueMappers = new ValueMapperCollection();

            Synetors.Windows.Utilities.ValidateLicense(typeof(XamTreemap), this);            
        }

        /// <summary>
        /// Builds a visual automation peer for this <see cref="System.Windows.Controls.Control"/>.
        /// </summary>
        /// <returns>
        /// An automation peer for this <see cref="System.Windows.Controls.Control"/>.
        /// </returns>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer(this);
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call System.Windows.Controls.Control.ApplyTemplate() 
        /// overriden for <see cref="XamTreemap"/> class purposes
        /// </summary>
        public override void OnApplyTemplate()
        {
            // LayoutGrid is reused across template applications. It must be detached from the old
            // presenter before InitLayoutGrids assigns it to the new one, because a WPF element
            // can have only one parent.
            base.OnApplyTemplate();

            if (this.LayoutContainer != null)
            {
                LayoutContainer.Content = null;
            }

            // InitRootNode rebuilds the node tree only when RootNodeInfo.DataContext is null.
            // Clearing it here forces a full rebuild from ItemsSource for the new template.
            RootNodeInfo.DataContext = null;            

            // If the template has no RootElement, this is null, and InitRootNode then does
            // nothing. A RootElement of another type makes the cast throw.
            LayoutContainer = (ContentPresenter)GetTemplateChild(RootElementName);

            InitRootNode();

            NodeBinders.Treemap = this;

            ValueMappers.Treemap = this;

            // Changes to ValueMappers before a template exists are ignored by
            // ValueMappers_CollectionChanged, so custom mappers are collected here. The Contains
            // check keeps a mapper from being listed twice when the template is applied again.
            foreach (ValueMapper mapper in ValueMappers)
            {
                if (mapper.IsCustomMapper() && !CustomValueMappers.Contains(mapper))
                {
                    CustomValueMappers.Add(mapper);
                }
            }
        }                         
#endregion Overrides

        #region Private 
        /// <summary>
        /// Measures the size in layout required for child elements and determines a size for the <see cref="T:System.Windows.Controls.Control"/>-derived class.
        /// </summary>
        /// <param name="availableSize">The available size that parent elements can give to child elements.</param>
        /// <returns>
        /// The size that this element determines it needs during layout, based on its calculations of child element sizes.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Under a parent that measures with unbounded space, such as a ScrollViewer or a
            // StackPanel, infinity cannot be used as node bounds or returned from MeasureOverride.
            // That direction is therefore treated as 0. In a vertical StackPanel 300 wide, the
            // root bounds become (0, 0, 300, 0).
            if (double.IsInfinity(availableSize.Width))
                availableSize.Width = 0;

            if (double.IsInfinity(availableSize.Height))
                availableSize.Height = 0;

            // The root bounds are set before the base measure, so the node layout that follows
            // sees the space this control was given.
            if (RootNode != null && RootNode.NodeInfo != null)
                RootNode.NodeInfo.Bounds = new System.Windows.Rect(0, 0, availableSize.Width, availableSize.Height);

            base.MeasureOverride(availableSize);

            // The control reports the whole available size (after the infinity clamp) rather than
            // its children's desired size.
            return availableSize;
        }

        #region UpdateBindings
        /// <summary>
        /// Updates the bindings.
        /// </summary>
        /// <param name="modifiedBinder">The modified <see cref="NodeBinder"/>.</param>
        internal void UpdateBindings(NodeBinder modifiedBinder)
        {
            // Once an error is shown, any update only clears it and rebuilds the whole tree from
            // ItemsSource. The modified binder is not applied on its own, and no mappings are
            // updated in this call.
            if (ExceptionOccured)
            {
                ClearError();
                return;
            }

            if (ItemsSourceRoot == null)
            {
                // A false result means the existing tree could not absorb the binder change, so
                // the tree is rebuilt from ItemsSource under a new root node.
                if (!RootNodeInfo.UpdateBindings(modifiedBinder))
                {
                    // The update failed, so start with a new root node and try to update
                    // once more
                    RootNode = new TreemapNode();
                    // This must follow the new RootNode, because InitLayoutGrids adds the current
                    // RootNode to LayoutGrid.
                    InitLayoutGrids();
                    RootNodeInfo.UpdateNode(RootNode, this.ItemsSource);
                }
            }
            else
            {
                // With a starting node set, the subtree is rebuilt from that node rather than
                // patched in place.
                SetItemsSourceRoot(ItemsSourceRoot);
            }

            // The steps above can call ErrorMessage. In that case the error text stays, and no
            // validity check or mapping is done.
            if (!ExceptionOccured)
            {
                // With no template there is nowhere to show the message, so the check is skipped.
                if (LayoutContainer != null && !IsValid())
                {
                    ErrorMessage(SR.GetString("NoValidNodes"));
                    return;
                }

                // An empty list means no mapper's old values are reset. Current mappings are
                // simply applied again to the rebuilt nodes.
                UpdateMappings(new List<ValueMapper>());

                if (RootNode != null)
                {
                    RootNode.ArrangeNode();
                }
            }
        }

        /// <summary>
        /// Updates the mappings.
        /// </summary>
        /// <param name="oldMappers">The old mappers.</param>
        internal void UpdateMappings(List<ValueMapper> oldMappers)
        {
            // As in UpdateBindings, an error on screen is only cleared and the tree rebuilt. This
            // call applies no mappings.
            if (ExceptionOccured)
            {
                ClearError();
                return;
            }

            try
            {
                // The order matters. Mapper values are reset, mappers are prepared against the
                // current nodes, the listed old mappers' effects are removed, and only then are
                // mappings set. Setting them first would leave values from removed or changed
                // mappers on the nodes.
                ValueMappers.ResetMappingValues();

                RootNodeInfo.PrepareValueMappers();

                RootNodeInfo.ResetMappings(true, oldMappers);

                RootNodeInfo.SetMappings();

                // Mappings can change node values that affect layout, so the root is arranged
                // again. RootNode is null after ErrorMessage.
                if (RootNode != null)
                {
                    RootNode.ArrangeNode();
                }
            }
            catch (Exception exc)
            {
                // Any failure while mapping replaces the chart with the exception message. The
                // next update call then clears it and rebuilds.
                ErrorMessage(exc.Message);
            }
        }
        #endregion //UpdateBindings

        #region Other Methods 
        /// <summary>
        /// Calculates the actual showing depth.
        /// </summary>
        internal void CalculateActualShowingDepth()
        {
            // The depth is counted from the displayed starting node when it exists. Otherwise it
            // is counted from the full data root. A starting node that is not found falls back to
            // the full root.
            if (ItemsSourceRoot != null)
            {
                TreemapNodeInfo nodeInfo = RootNodeInfo.FindNodeByDataContext(ItemsSourceRoot);

                if (nodeInfo != null)
                {
                    // Example: a starting node at Level 3 gives a root level of 2. If its depth
                    // calculation returns 5, ActualShowingDepth is 3.
                    ActualShowingDepth = nodeInfo.CalculateActualShowingDepth() - CalculateRootLevel();
                }
                else
                {
                    ActualShowingDepth = RootNodeInfo.CalculateActualShowingDepth();
                }
            }
            else
            {
                ActualShowingDepth = RootNodeInfo.CalculateActualShowingDepth();
            }
        }

        /// <summary>
        /// Calculates the level of the root.
        /// </summary>
        /// <returns>Returns the actual root level.</returns>
        internal int CalculateRootLevel()
        {
            if (ItemsSourceRoot != null)
            {
                TreemapNodeInfo nodeInfo = RootNodeInfo.FindNodeByDataContext(ItemsSourceRoot);

                if (nodeInfo != null)
                {
                    // Levels 0 and 1 both give 0, and Level 4 gives 3. The result is never
                    // negative.
                    if (nodeInfo.Level <= 1)
                    {
                        return 0;
                    }
                    else
                    {
                        return nodeInfo.Level - 1;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsValid()
        {
            TreemapNodeInfo node = null;

            // A starting node set but absent from the tree counts as invalid, so callers show the
            // "no valid nodes" message instead of an empty chart.
            if (ItemsSourceRoot != null)
            {
                node = RootNodeInfo.FindNodeByDataContext(ItemsSourceRoot);

                if (node == null)
                {
                    return false;
                }
            }

            if (node != null)
            {
                return node.IsValid();
            }
            else
            {
                return RootNodeInfo.IsValid();
            }
        }

        #region Error Message
        /// <summary>
        /// Prints the error message.
        /// </summary>
        /// <param name="errorMessage">The message to be printed.</param>
        internal void ErrorMessage(string errorMessage)
        {
            // The flag is set even when there is no template yet. InitRootNode then builds nothing
            // until ClearError resets it.
            ExceptionOccured = true;

            if (LayoutContainer == null)
            {
                return;
            }

            // Raise ErrorMessageDisplaying
            ErrorMessageDisplayingEventArgs e = new ErrorMessageDisplayingEventArgs(errorMessage);
            // The text is read from the event args after the handlers run, so a handler's change
            // to the message, where the args allow it, is what is shown.
            RaiseErrorMessageDisplaying(e);

            TextBlock text = new System.Windows.Controls.TextBlock();
            text.TextWrapping = System.Windows.TextWrapping.Wrap;
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = e.ErrorMessage;

            if (RootNode != null)
            {
                if (LayoutGrid.Children.Contains(RootNode))
                {
                    LayoutGrid.Children.Remove(RootNode);
                }
            }

            // RootNode and DataContext are both cleared. After ClearError, InitRootNode then
            // builds a new tree from ItemsSource instead of reusing the failed one.
            RootNode = null;

            RootNodeInfo.DataContext = null;

            // This also detaches MappersGrid and BindersGrid. InitLayoutGrids adds them back on
            // the next rebuild.
            LayoutGrid.Children.Clear();

            LayoutGrid.Children.Add(text); 
        }

        /// <summary>
        /// This removes the error text and rebuilds. The flag must be reset first, because
        /// InitRootNode returns at once while it is set.
        /// </summary>
        internal void ClearError()
        {
            ExceptionOccured = false;      
      
            InitRootNode();            
        }
        #endregion
        #endregion

        #region ItemsSourceRoot
        /// <summary>
        /// A null value shows the whole data tree again. A value that is not found in the node tree
        /// changes nothing. A found value becomes the displayed root, with its descendants rebuilt
        /// under a new RootNode.
        /// </summary>
        private void SetItemsSourceRoot(object itemsSourceRoot)
        {
            if (itemsSourceRoot == null)
            {
                RootNodeInfo.DataContext = null;

                InitRootNode();

                UpdateMappings(new List<ValueMapper>());     

                return;
            }

            TreemapNodeInfo node = RootNodeInfo.FindNodeByDataContext(itemsSourceRoot);

            if (node != null)
            {
                RootNode = new TreemapNode();

                // This must follow the new RootNode, because InitLayoutGrids places the current
                // RootNode in LayoutGrid.
                InitLayoutGrids();

                IEnumerable source = null;

                // The node's binder supplies the children only if it is still in NodeBinders. A
                // binder that was removed from the collection is dropped from the node, and the
                // data itself is tried instead.
                if (node.NodeBinder != null)
                {
                    if (NodeBinders.Contains(node.NodeBinder))
                    {
                        source = node.NodeBinder.RetrieveItemsSource(node.DataContext);
                    }
                    else
                    {
                        node.NodeBinder = null;
                    }
                }

                // Fallback: the data object itself is used as the child list when it is
                // enumerable. Otherwise it is passed as a single item.
                if (source == null)
                {
                    source = node.DataContext as IEnumerable;
                }

                if (source != null)
                {
                    node.UpdateNode(RootNode, source);
                }
                else
                {
                    node.UpdateNode(RootNode, node.DataContext);
                }

                // The ancestors' links to visual nodes are cleared, so only the new subtree refers
                // to a TreemapNode. The recursion goes one call per level up to the top.
                ClearParentNodeInfos(node);

                UpdateMappings(new List<ValueMapper>());
            }            
        }

        private void ClearParentNodeInfos(TreemapNodeInfo nodeInfo)
        {
            if (nodeInfo.Parent != null)
            {
                nodeInfo.Parent.Node = null;

                ClearParentNodeInfos(nodeInfo.Parent);
            }
        }
        #endregion

        #region Internals)        
        /// <summary>
        /// This does nothing before a template is applied or while an error is shown.
        /// </summary>
        private void InitRootNode()
        {
            if (ExceptionOccured || LayoutContainer == null)
            {
                return;
            }

            // Each call replaces the root node. InitLayoutGrids must come after, because it adds
            // this node to LayoutGrid.
            RootNode = new TreemapNode();

            InitLayoutGrids();

            // The tree is built from ItemsSource only when no data context is set, which is after
            // OnApplyTemplate, ErrorMessage or a reset of the starting node. Otherwise the
            // existing node infos are reused.
            if (RootNodeInfo.DataContext == null && ItemsSource != null)
            {
                RootNodeInfo.DataContext = ItemsSource;

                RootNodeInfo.Children.Clear();

                RootNodeInfo.BuildNodeTree(ItemsSource);

                // BuildNodeTree may already have shown an error. The "no valid nodes" message is
                // raised only if it did not.
                if (!ExceptionOccured && !IsValid())
                {
                    ErrorMessage(SR.GetString("NoValidNodes"));
                    return;                    
                }
            }
            
            if (!ExceptionOccured)
            {
                // This runs even with no ItemsSource, giving an empty root.
                RootNode.Init(RootNodeInfo);

                // If the ItemsSourceRoot is set then update the root in order to display
                // the treemap from that root. Otherwise, display the whole treemap structure.                
                if (ItemsSourceRoot != null)
                {
                    // This replaces RootNode again with one built from the starting node's
                    // subtree.
                    SetItemsSourceRoot(ItemsSourceRoot);
                }
            }
        }

        /// <summary>
        /// The grids are reused between rebuilds and only emptied. Mappers and binders are placed
        /// in the element tree under LayoutGrid, beside the root node.
        /// </summary>
        private void InitLayoutGrids()
        {
            if (LayoutGrid == null)
            {
                LayoutGrid = new Grid();
            }
            else
            {
                LayoutGrid.Children.Clear();
            }

            if (MappersGrid == null)
            {
                MappersGrid = new Grid();
            }
            else
            {
                // Clearing detaches the mappers from this grid before they are added again. A WPF
                // element cannot be added as a child while it already has a parent.
                MappersGrid.Children.Clear();
            }

            foreach(ValueMapper mapper in ValueMappers)
            {
                MappersGrid.Children.Add(mapper);
            }

            if (BindersGrid == null)
            {
                BindersGrid = new Grid();
            }
            else
            {
                BindersGrid.Children.Clear();
            }

            foreach (NodeBinder binder in NodeBinders)
            {
                // This check avoids adding the same binder element twice when the collection holds
                // it more than once. A second add would throw.
                if (!BindersGrid.Children.Contains(binder))
                {
                    BindersGrid.Children.Add(binder);
                }
            }

            // In one Grid cell, later children draw above earlier ones, so the mappers and binders
            // grids sit over the root node.
            LayoutGrid.Children.Add(RootNode);
            LayoutGrid.Children.Add(MappersGrid);
            LayoutGrid.Children.Add(BindersGrid);

            // This is what puts the treemap on screen. Until it runs, the template's presenter has
            // no content.
            LayoutContainer.Content = LayoutGrid;
        }
        #endregion //Internals

        /// <summary>
        /// The designer changes the default value of IsInDesignModeProperty, so reading that
        /// default tells design time from run time without needing an element instance.
        /// </summary>
        private static bool IsInDesignMode()
        {
            if (!isInDesignMode.HasValue)
            {
                DependencyProperty prop = DesignerProperties.IsInDesignModeProperty;
                isInDesignMode = (bool)DependencyPropertyDescriptor
                    .FromProperty(prop, typeof(FrameworkElement))
                    .Metadata.DefaultValue;
            }

            return isInDesignMode.Value;
        }
        #endregion //Private 

        #region WPF Designer 
        /// <summary>
        /// Allows to register the resource used by the component and localized
        /// </summary>        
        /// <param name="name">Name of the assembly containing localized resources</param>
        /// <param name="assembly">An assembly object of the assembly containing localized resources</param>
        public static void RegisterResources(string name, System.Reflection.Assembly assembly)
        {
            // Registration affects the static SR lookup, so it applies to every XamTreemap in the
            // process.
            SR.AddResource(name, assembly);
        }

        /// <summary>
        /// Allows to unregister the resource used by the component and localized
        /// </summary>        
        /// <param name="name">Name of the assembly containing localized resources</param>
        public static void UnregisterResources(string name)
        {
            // Removal also affects every XamTreemap in the process.
            SR.RemoveResource(name);
        }
        #endregion //WPF Designer
        #endregion //Methods   
    }
}
