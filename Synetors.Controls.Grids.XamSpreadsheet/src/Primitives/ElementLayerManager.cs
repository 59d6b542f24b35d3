/*
 * Builds a stack of layer panels inside a host panel and lays them out. ElementLayerManager asks
 * each LayerContentGeneratorProvider for a generator and sorts the distinct z-order positions of
 * the generators' layers with PositionSorter. It then creates one ElementLayerPanel per layer
 * through the supplied delegate, adds it to the host panel, and hands each generator to its
 * layer's panel; a change to the provider collection or a new host panel rebuilds all of this.
 * ElementLayerPanel measures and arranges by asking its generators. ElementLayerContainer overlays
 * all children on one rectangle and measures them in an order built from each layer's measure
 * constraints, recomputed only when its children change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using System.Linq;
using Synetors;

namespace Synetors.Controls.Primitives
{
    #region ElementLayerContainer
    /// <summary>
    /// A panel that is used to parent child panels which participate in measuring but perform
    /// no layout of their own.
    /// </summary>
    /// <typeparam name="TControl">The type of control being layed out.</typeparam>
    internal class ElementLayerContainer<TControl> : Panel
        where TControl : class
    {
        /// <summary>
        /// Snapshot of the children as of the last ordering; MeasureOverride compares the current
        /// children against it to decide whether the order must be rebuilt.
        /// </summary>
        private Collections.WeakList<System.Windows.UIElement> _lastVerifiedChildren;
        private Collections.WeakList<System.Windows.UIElement> _measureOrderChildren;


        #region Ctor

        /// <summary>
        /// Creates a new instance of the <see cref="ElementLayerContainer"/> class.
        /// </summary>
        internal ElementLayerContainer()
        {
            _lastVerifiedChildren = new Collections.WeakList<System.Windows.UIElement>();
            _measureOrderChildren = new Collections.WeakList<System.Windows.UIElement>();
        }

        #endregion //Ctor
        
        #region Base class overrides

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            System.Windows.Rect rect = new System.Windows.Rect(0, 0, finalSize.Width, finalSize.Height);
            foreach (System.Windows.UIElement child in this.Children)
            {
                child.Arrange(rect);
            }

            return finalSize;
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
        {
            System.Windows.Size resultSize = new System.Windows.Size();
            // The order is rebuilt only when the children differ from the snapshot, so the sort is
            // skipped on most measure passes.
            if (false == Synetors.CoreUtilities.AreEqual<System.Windows.UIElement>(_lastVerifiedChildren, new CoreUtilities.TypedList<System.Windows.UIElement>(this.Children), null))
            {
                this.BuildMeasureOrderChildren();
            }

            // Every child gets the same available size, and the result is the largest width and
            // largest height taken separately. For example, children of 100x20 and 50x80 give
            // 100x80.
            foreach (System.Windows.UIElement child in _measureOrderChildren)
            {
                child.Measure(availableSize);
                System.Windows.Size childSize = child.DesiredSize;
                resultSize.Width = Math.Max(childSize.Width, resultSize.Width);
                resultSize.Height = Math.Max(childSize.Height, resultSize.Height);
            }
            return resultSize;
        }
        #endregion //Base class overrides
        #region Private

        /// <summary>
        /// Children that are not ElementLayerPanels each get their own EmptySortPosition. The
        /// lookup maps every position back to its child, so the sorted positions can be turned back
        /// into elements.
        /// </summary>
        private void BuildMeasureOrderChildren()
        {
            _lastVerifiedChildren.Clear();
            _measureOrderChildren.Clear();
 
            List<ISupportPositioning> sortList = new List<ISupportPositioning>();
            List<ISupportPositioning> originalOrderList = new List<ISupportPositioning>();
            Dictionary<ISupportPositioning, System.Windows.UIElement> lookup = new Dictionary<ISupportPositioning, System.Windows.UIElement>();

            foreach (System.Windows.UIElement child in this.Children)
            {
                _lastVerifiedChildren.Add(child);
                var panel = child as ElementLayerPanel<TControl>;
                var position = panel == null ? new EmptySortPosition() : (ISupportPositioning)panel.LayerInfo.MeasureOrderPositioning;

                sortList.Add(position);
                originalOrderList.Add(position);
                lookup[position] = child;
            }

            bool sortedSuccessfully;

            //Generates a Ordering Item for each entry in the list, and uses graph sort to generate the order.              
            PositionSorter.Sort(sortList, out sortedSuccessfully, new DefaultMeasureComparer(originalOrderList));

            // An over-constrained set keeps the children's collection order.
            if (!sortedSuccessfully)
            { 
                //if the graph sort fails (over-constrained) then base it on the existing list.
                sortList = originalOrderList;
            }

            //go back and reorder the source list
            foreach (ISupportPositioning item in sortList)
            {
                _measureOrderChildren.Add(lookup[item]);
            }
        }

        /// <summary>
        /// Has no Before or After constraints, so DefaultMeasureComparer orders it among the
        /// unconstrained positions by its original index.
        /// </summary>
        private class EmptySortPosition : ISupportPositioning
        {
            #region ISupportPositioning Members

            public IEnumerable<string> After
            {
                get { return null; }
            }

            public IEnumerable<string> Before
            {
                get { return null; }
            }

            public string Key
            {
                get { return String.Empty; }
            }

            #endregion
        }

        /// <summary>
        /// Puts positions that have any Before or After constraint ahead of those that have none;
        /// ties keep the original child order.
        /// </summary>
        private class DefaultMeasureComparer : IComparer<ISupportPositioning>
        {
            private IList<ISupportPositioning> _originalOrderList;

            internal DefaultMeasureComparer(IList<ISupportPositioning> originalOrder)
            {
                _originalOrderList = originalOrder;
            }

            public int Compare(ISupportPositioning x, ISupportPositioning y)
            {
                if (x == y)
                    return 0;

                bool xHasEditorLayer = CoreUtilities.HasItems(x.After) || CoreUtilities.HasItems(x.Before);
                bool yHasEditorLayer = CoreUtilities.HasItems(y.After) || CoreUtilities.HasItems(y.Before);

                if (xHasEditorLayer != yHasEditorLayer)
                {
                    // Example: x has no constraints and y has some, so true.CompareTo(false) is 1
                    // and x sorts after y.
                    return yHasEditorLayer.CompareTo(xHasEditorLayer);
                }

                // IndexOf is a linear search of the original list, so each comparison costs time
                // proportional to the child count.
                return _originalOrderList.IndexOf(x).CompareTo(_originalOrderList.IndexOf(y));
            }
        }
        #endregion //Private
    }
    #endregion //ElementLayerContainer

    #region ElementLayerInfo
    /// <summary>
    /// Describes an element layer by its identifier and its rendering and measuring order.
    /// </summary>
    internal class ElementLayerInfo
    {
        #region Static
        /// <summary>
        /// Identifiers are compared case-insensitively, so "Cells" and "CELLS" name the same layer
        /// in the manager's dictionaries.
        /// </summary>
        internal static readonly IEqualityComparer<String> IdComparer = StringComparer.InvariantCultureIgnoreCase;
        #endregion //Static
        
        #region Private Members
        private readonly String _identifier;
        private ElementOrderInfo _zIndexOrdering;
        private ElementOrderInfo _measureOrdering;
        #endregion //Private Members
        
        /// <summary>
        /// Layers built this way carry no measure-order constraints.
        /// </summary>
        public ElementLayerInfo(String identifier, IEnumerable<String> renderBelow, IEnumerable<String> renderAbove)
            : this(identifier, renderBelow, renderAbove, null, null)
        {
        }

        #region Constructor
        internal ElementLayerInfo(String identifier, IEnumerable<String> renderBelow,
            IEnumerable<String> renderAbove, IEnumerable<String> measureBefore, IEnumerable<String> measureAfter)
        {
            CoreUtilities.ValidateNotNull(identifier, "identifier");

            this._identifier = identifier;
            // renderAbove is passed as Before and renderBelow as After; InitializeLayers adds
            // sorted layers in reverse, so a position sorted earlier is added later and drawn on
            // top.
            this._zIndexOrdering = new ElementOrderInfo(this, renderAbove, renderBelow);
            this._measureOrdering = new ElementOrderInfo(this, measureBefore, measureAfter);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the unique identifier for the layer info.
        /// </summary>
        public String Identifier
        {
            get { return this._identifier; }
        }

        internal ElementOrderInfo MeasureOrderPositioning
        {
            get { return this._measureOrdering; }
        }

        internal ElementOrderInfo ZIndexPositioning
        {
            get { return this._zIndexOrdering; }
        }
        #endregion

        #region ElementOrderInfo

        /// <summary>
        /// Adapts one ordering of a layer to ISupportPositioning. Layer is the back reference the
        /// manager uses to recover the layer after sorting.
        /// </summary>
        internal class ElementOrderInfo : ISupportPositioning
        {
            public readonly ElementLayerInfo Layer;

            private IEnumerable<String> _before;
            private IEnumerable<String> _after;

            internal ElementOrderInfo(ElementLayerInfo layer, IEnumerable<String> before, IEnumerable<String> after)
            {
                this.Layer = layer;
                this._before = before;
                this._after = after;
            }

            #region ISupportPositioning Members

            public IEnumerable<string> After
            {
                get { return this._after; }
            }

            public IEnumerable<string> Before
            {
                get { return this._before; }
            }

            public string Key
            {
                get { return this.Layer._identifier; }
            }

            #endregion
        }
        #endregion

    }
    #endregion

    #region ElementLayerManager
    /// <summary>
    /// Manages the layout of various layers within a panel.
    /// </summary>
    /// <typeparam name="TControl">The type of control being layed out.</typeparam>
    internal class ElementLayerManager<TControl> where TControl : class
    {
        #region Private Members

        // Stores the owner of this manager.
        private TControl _owner;

        // The lookup of existing Layers, keyed by the Layer's identifier.
        private Dictionary<String, ElementLayerPanel<TControl>> _layers;

        // The lookup of existing LayerInfos, keyed by the info's identifier.
        private Dictionary<String, ElementLayerInfo> _layerInfos;

        // The panel into which the layer panels will be injected.
        private Panel _panel;

        // Stores the LayerContentGeneratorProvider objects associated with the control. 
        private Synetors.Collections.ObservableCollectionExtended<LayerContentGeneratorProvider<TControl>> _generatorProviders;

        // This holds the delegate to create new layer panels.
        private Func<ElementLayerInfo, ElementLayerPanel<TControl>> _panelCreator;
        #endregion

        #region Constructor
        /// <summary>
        /// Intitializes a new instance of the <see cref="ElementLayerManager"/> class.
        /// </summary>
        /// <param name="owner">The control that owns this ElementLayerManager.</param>
        /// <param name="panelCreator">Method to create new panels to put information in.</param>
        public ElementLayerManager(TControl owner, Func<ElementLayerInfo, ElementLayerPanel<TControl>> panelCreator)
        {
            // Both dictionaries use IdComparer, and any change to the provider collection rebuilds
            // every layer through OnGeneratorProvidersChanged.
            CoreUtilities.ValidateNotNull(owner);
            CoreUtilities.ValidateNotNull(panelCreator);
            this._owner = owner;
            this._panelCreator = panelCreator;
            this._layers = new Dictionary<String, ElementLayerPanel<TControl>>(ElementLayerInfo.IdComparer);
            this._layerInfos = new Dictionary<String, ElementLayerInfo>(ElementLayerInfo.IdComparer);
            this._generatorProviders = new Synetors.Collections.ObservableCollectionExtended<LayerContentGeneratorProvider<TControl>>();
            this._generatorProviders.CollectionChanged += OnGeneratorProvidersChanged;
        }
        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the collection of <see cref="LayerContentGeneratorProvider"/>s which can supply content to a layer.
        /// </summary>
        internal Synetors.Collections.ObservableCollectionExtended<LayerContentGeneratorProvider<TControl>> GeneratorProviders
        {
            get { return _generatorProviders; }
        }

        internal Panel RootPanel
        {
            get { return this._panel; }
        }
        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Gets the <see cref="ElementLayerPanel"/> instance that is associated with the specified <see cref="ElementLayerInfo"/>.
        /// </summary>
        /// <param name="info">The local definition.</param>
        public ElementLayerPanel<TControl> GetLayer(ElementLayerInfo info)
        {
            // Returns null for an unknown identifier. It throws when another ElementLayerInfo
            // instance already holds the same identifier; ElementLayerInfo does not override
            // Equals, so two infos built with the same arguments still conflict.
            CoreUtilities.ValidateNotNull(info, "info");

            String id = info.Identifier;
            ElementLayerInfo existingInfo;
           
            ElementLayerPanel<TControl> result = null;

            if(this._layerInfos.TryGetValue(id, out existingInfo)) 
            {
                if(false == existingInfo.Equals(info))
                    throw new ArgumentException("The specified layer info has the same key as another but is a different instance.");
                result = this._layers[id];
            }
            return result;
        }

        public void InvalidateMeasure(Func<ElementLayerInfo, bool> match = null)
        {
            // Invalidate the measure of each layer that matches.
            foreach (var pair in this._layers)
            {
                // A null match invalidates every layer.
                if (match == null || match(pair.Value.LayerInfo))
                {
                    pair.Value.InvalidateMeasure();
                }
            }
        }
        #endregion

        #region Internal

        internal void InitializePanel(Panel panel)
        {
            // Clearing first removes the old panels from the old host while _panel still refers to
            // it.
            this.ClearLayers();
            this._panel = panel;
            this.InitializeLayers();
        }


        #endregion

        #region Private
        /// <summary>
        /// An identifier can be added only once: the same instance again throws
        /// InvalidOperationException, and a different instance with the same id makes GetLayer
        /// throw ArgumentException.
        /// </summary>
        private void AddLayer(ElementLayerPanel<TControl> panel)
        {
            ElementLayerInfo info = panel.LayerInfo;
            
            if(this.GetLayer(info) != null)
                throw new InvalidOperationException();

            this._layerInfos[info.Identifier] = info;
            this._layers[info.Identifier] = panel;

            this._panel.Children.Add(panel);
        }

        private void ClearLayers()
        {
            // The panels are copied before the dictionaries are cleared. Each panel is then
            // removed from the host and releases its generators.
            ElementLayerPanel<TControl>[] oldPanels = this._layers.Values.ToArray();
            this._layers.Clear();
            this._layerInfos.Clear();
            foreach(ElementLayerPanel<TControl> panel in oldPanels)
            {
                this._panel.Children.Remove(panel);
                panel.OnReleased();
            }
        }

        private void InitializeLayers()
        {
            this.ClearLayers();
            // With no host panel the layers stay empty until InitializePanel supplies one.
            if (null == this._panel) return;
            
            List<LayerContentGenerator<TControl>> generators = new List<LayerContentGenerator<TControl>>(_generatorProviders.Count);
            //ZIndex
            List<ISupportPositioning> zIndexSortList = new List<ISupportPositioning>();

            foreach (LayerContentGeneratorProvider<TControl> provider in this._generatorProviders)
            {
                // A provider may return null, and that provider then contributes no layer.
                LayerContentGenerator<TControl> generator = provider.CreateContentGenerator(this._owner);

                if (null != generator)
                {
                    generators.Add(generator);

                    // Generators that share one ElementLayerInfo share one ZIndexPositioning
                    // instance, so the layer gets a single panel that holds all of them.
                    if (!zIndexSortList.Contains(generator.LayerInfo.ZIndexPositioning))
                        zIndexSortList.Add(generator.LayerInfo.ZIndexPositioning);
                }
            }
            
            bool ok;
            //Generates a Ordering Item for each entry in the list, and uses graph sort to generate the order.              
            PositionSorter.Sort(zIndexSortList, out ok, null);

            // go back and reorder the source list
            for (int i = zIndexSortList.Count - 1; i >= 0; i-- )
            {
                // Every entry came from ZIndexPositioning, so the cast yields an ElementOrderInfo
                // with its Layer.
                var info = zIndexSortList[i] as ElementLayerInfo.ElementOrderInfo;
                var panel = this._panelCreator(info.Layer);
                this.AddLayer(panel);
            }

            //for each generator, put stuff into each layer
            foreach (LayerContentGenerator<TControl> generator in generators)
            {
                // The panel for each generator's layer was added in the loop above, so the lookup
                // finds it.
                ElementLayerPanel<TControl> panel = this.GetLayer(generator.LayerInfo);
                panel.AddGenerator(generator);
            }            
        }

        private void OnGeneratorProvidersChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any change, including a single add, recreates every generator from the providers.
            this.InitializeLayers();
        }

        #endregion

        #endregion
    }
    #endregion
    #region ElementLayerPanel
    /// <summary>
    /// Manages the layout of various layers within a panel.
    /// </summary>
    /// <typeparam name="TControl">The type of control being displayed.</typeparam>
    internal class ElementLayerPanel<TControl> : Panel where TControl : class
    {
        #region Private Members

        // Holds the layer info for this panel.
        private ElementLayerInfo _layerInfo;

        /// <summary>
        /// Generators are kept in the order AddGenerator received them, which is the order used for
        /// measure and arrange.
        /// </summary>
        private List<LayerContentGenerator<TControl>> _generators;
        #endregion

        #region Constructor
        /// <summary>
        /// Intitializes a new instance of the <see cref="ElementLayerPanel"/> class.
        /// </summary>
        internal ElementLayerPanel(ElementLayerInfo layerInfo)
        {
            CoreUtilities.ValidateNotNull(layerInfo);
            this._layerInfo = layerInfo;
            this._generators = new List<LayerContentGenerator<TControl>>();
        }
        #endregion // Constructor

        #region ElementLayerPanel<TControl> Members
        #region Base class overrides

        /// <summary>
        /// The result is the union of the full rectangle and each generator's arrange rectangle.
        /// For example, a final size of 200x100 and a generator rect at (150, 0, 100, 50) give a
        /// 250x100 result.
        /// </summary>
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            System.Windows.Rect rect = new System.Windows.Rect(0, 0, finalSize.Width, finalSize.Height);
            foreach (LayerContentGenerator<TControl> generator in this._generators)
            {
                System.Windows.Rect arrangeResult = generator.ArrangeOverride(finalSize);
                rect.Union(arrangeResult);
            }

            return new System.Windows.Size(rect.Width, rect.Height);
        }

        /// <summary>
        /// The desired size is the largest width and the largest height returned by any generator,
        /// taken separately.
        /// </summary>
        protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
        {
            var desired = new System.Windows.Size();
            foreach (LayerContentGenerator<TControl> child in this._generators)
            {
                System.Windows.Size childSize = child.MeasureOverride(availableSize);
                desired.Width = Math.Max(desired.Width, childSize.Width);
                desired.Height = Math.Max(desired.Height, childSize.Height);
            }
            return desired;
        }
        #endregion //Override
        #endregion //ElementLayerPanel<TControl> Members

        #region Properties

        internal ElementLayerInfo LayerInfo
        {
            get { return this._layerInfo; }
        }
        #endregion

        #region Methods

        internal void AddGenerator(LayerContentGenerator<TControl> generator)
        {
            // The generator is bound to this panel before it is listed, and the measure is
            // invalidated so its content gets laid out.
            generator.InitializePanel(this);
            this._generators.Add(generator);
            this.InvalidateMeasure();
        }

        internal void OnReleased()
        {
            // The list is copied and cleared first, and then each generator is unbound by passing
            // null to InitializePanel.
            LayerContentGenerator<TControl>[] oldGenerators = this._generators.ToArray();
            this._generators.Clear();

            foreach(LayerContentGenerator<TControl> generator in oldGenerators)
            {
                generator.InitializePanel(null);
            }
        }
        
        #endregion
    }

    #endregion
}
