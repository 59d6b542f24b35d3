using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Synetors.Controls;
using Synetors.Controls.Editors;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Primitives;
using Synetors.Windows;
using Synetors.Windows.Licensing;
using System.Reflection;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Property grid control
    /// </summary>
    [TemplatePart(Name = ItemLayoutPanel_PartName, Type = typeof(PropertyGridItemLayoutPanel))]
    [TemplatePart(Name = PropertyGridFilterAreaControl_PartName, Type = typeof(PropertyGridFilterAreaControl))]
    [TemplatePart(Name = VerticalScrollBar_PartName, Type = typeof(System.Windows.Controls.Primitives.ScrollBar))]
    [TemplatePart(Name = NameColumnDragThumb_PartName, Type = typeof(System.Windows.Controls.Primitives.Thumb))]
    [TemplatePart(Name = DescriptionAreaSplitter_PartName, Type = typeof(GridSplitter))]
    [UltraLicense("XamPropertyGrid")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    public class XamPropertyGrid : Control, ICommandTarget
    {
        #region Constructors

        static XamPropertyGrid()
        {
            XamPropertyGrid.ColumnResizeThumbOffsetPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ColumnResizeThumbOffset", typeof(double), typeof(XamPropertyGrid), NAME_COLUMN_DEFAULT_WIDTH, null);
            XamPropertyGrid.ColumnResizeThumbOffsetProperty = XamPropertyGrid.ColumnResizeThumbOffsetPropertyKey.DependencyProperty;
            XamPropertyGrid.ColumnResizeThumbVisibilityPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ColumnResizeThumbVisibility", typeof(System.Windows.Visibility), typeof(XamPropertyGrid), KnownBoxes.VisibilityVisibleBox);
            XamPropertyGrid.ColumnResizeThumbVisibilityProperty = XamPropertyGrid.ColumnResizeThumbVisibilityPropertyKey.DependencyProperty;

            XamPropertyGrid.DescriptionAreaVisibilityProperty = DependencyPropertyUtilities.Register("DescriptionAreaVisibility",
                    typeof(System.Windows.Visibility), typeof(XamPropertyGrid),
                    DependencyPropertyUtilities.CreateMetadata(KnownBoxes.VisibilityVisibleBox, new PropertyChangedCallback(OnDescriptionAreaVisibilityPropertyChanged)));

            XamPropertyGrid.EditorDefinitionsProperty = DependencyPropertyUtilities.Register("EditorDefinitions", typeof(PropertyGridEditorDefinitionCollection), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(null));

            XamPropertyGrid.FilterAreaVisibilityProperty = DependencyPropertyUtilities.Register("FilterAreaVisibility", typeof(System.Windows.Visibility), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(KnownBoxes.VisibilityVisibleBox, new PropertyChangedCallback(OnFilterAreaVisibilityPropertyChanged)));

            XamPropertyGrid.FilterTextProperty = DependencyPropertyUtilities.Register("FilterText", typeof(string), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(string.Empty, new PropertyChangedCallback(OnFilterTextPropertyChanged)));
            
            XamPropertyGrid.IsCategorizedProperty = DependencyPropertyUtilities.Register("IsCategorized", typeof(bool), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox, new PropertyChangedCallback(OnIsCategorizedPropertyChanged)));
            
            XamPropertyGrid.ItemFiltersProperty = DependencyPropertyUtilities.Register("ItemFilters", typeof(Synetors.Windows.Controls.ICondition), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnItemFiltersPropertyChanged)));

			XamPropertyGrid.ItemsProperty = DependencyPropertyUtilities.Register("Items", typeof(PropertyGridItemCollection), typeof(XamPropertyGrid),
				DependencyPropertyUtilities.CreateMetadata(null));

			XamPropertyGrid.NameColumnWidthProperty = DependencyPropertyUtilities.Register("NameColumnWidth", typeof(double), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(NAME_COLUMN_DEFAULT_WIDTH, new PropertyChangedCallback(OnNameColumnWidthPropertyChanged)));

            XamPropertyGrid.OptionsMenuProperty = DependencyPropertyUtilities.Register("OptionsMenu",
                    typeof(ContextMenu), typeof(XamPropertyGrid),
                    DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnOptionsMenuPropertyChanged)));

            XamPropertyGrid.OptionsMenuVisibilityProperty = DependencyPropertyUtilities.Register("OptionsMenuVisibility",
                    typeof(System.Windows.Visibility), typeof(XamPropertyGrid),
                    DependencyPropertyUtilities.CreateMetadata(KnownBoxes.VisibilityVisibleBox, new PropertyChangedCallback(OnOptionsMenuVisibilityPropertyChanged)));

            XamPropertyGrid.PropertyGeneratorProperty = DependencyPropertyUtilities.Register("PropertyGenerator", typeof(PropertyGeneratorBase), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnPropertyGeneratorPropertyChanged)));

            XamPropertyGrid.ScrollBarVisibilityProperty = DependencyPropertyUtilities.Register("ScrollBarVisibility", typeof(ScrollBarVisibility), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(ScrollBarVisibility.Auto, new PropertyChangedCallback(OnScrollBarVisibilityPropertyChanged)));

            XamPropertyGrid.SelectedItemProperty = DependencyPropertyUtilities.Register("SelectedItem", typeof(PropertyGridItem), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnSelectedItemPropertyChanged)));

            XamPropertyGrid.SelectedObjectProperty = DependencyPropertyUtilities.Register("SelectedObject", typeof(object), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnSelectedObjectPropertyChanged)));

            XamPropertyGrid.SelectedObjectsProperty = DependencyPropertyUtilities.Register("SelectedObjects", typeof(IEnumerable), typeof(XamPropertyGrid),
                DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnSelectedObjectsPropertyChanged)));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamPropertyGrid),
                    new FrameworkPropertyMetadata(typeof(XamPropertyGrid)));

            InitializeHandlersForFrameworkCommands();
            
            Synetors.Themes.ThemeManager.RegisterControl(typeof(XamPropertyGrid));
        }

        /// <summary>
        /// Initializes a <see cref="XamPropertyGrid"/>
        /// </summary>
        public XamPropertyGrid()
        {
            Utilities.ValidateLicense(typeof(XamPropertyGrid), this);

			// The collection change handler regenerates properties, so editing the definitions
			// rebuilds every item.
			this.EditorDefinitions = new PropertyGridEditorDefinitionCollection(this);
			this.EditorDefinitions.CollectionChanged += this.OnEditorDefinitionsCollectionChanged;
			
			_items = new Synetors.Collections.ObservableCollectionExtended<PropertyGridItem>();
			this.Items = new PropertyGridItemCollection(_items, this);

			CommandSourceManager.RegisterCommandTarget(this);
            _commands = new PropertyGridCommandsHelper();

			this.Loaded += new RoutedEventHandler(OnXamPropertyGridLoaded);
        }

        #endregion // Constructors

        #region Base Overrides

        /// <summary>
        /// Invoked when the element is constructed, and its visual tree is returned.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            #region ScrollBar

            System.Windows.Controls.Primitives.ScrollBar scrollBar = this.GetTemplateChild(VerticalScrollBar_PartName) as System.Windows.Controls.Primitives.ScrollBar;
            if (scrollBar == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    new object[] { VerticalScrollBar_PartName, typeof(System.Windows.Controls.Primitives.ScrollBar).Name, typeof(XamPropertyGrid).Name }));
            }

            #endregion // ScrollBar

            #region ItemLayoutPanel

            _itemLayoutPanel = this.GetTemplateChild(ItemLayoutPanel_PartName) as PropertyGridItemLayoutPanel;
            if (_itemLayoutPanel == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    new object[] { ItemLayoutPanel_PartName, typeof(PropertyGridItemLayoutPanel).Name, typeof(XamPropertyGrid).Name }));
            }

            // The scroll bar visibility is also updated later by
            // OnScrollBarVisibilityPropertyChanged, once the mediator exists.
            ScrollInfo scrollInfo = new ScrollInfo();
            scrollInfo.ScrollBarVisibility = ScrollBarVisibilityCoordinator.ToScrollInfoBarVisibility(this.ScrollBarVisibility);

            _scrollBarInfoMediator = new ScrollBarInfoMediator(scrollInfo);
            _scrollBarInfoMediator.ScrollBar = scrollBar;

            //: initialize the panel w/ the scroll info
            _itemLayoutPanel.Initialize(this, scrollInfo);

            #endregion // ItemLayoutPanel

            #region PropertyGridFilterAreaControl

            _propertyGridFilterAreaControl = this.GetTemplateChild(PropertyGridFilterAreaControl_PartName) as PropertyGridFilterAreaControl;
            if (_propertyGridFilterAreaControl == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    new object[] { PropertyGridFilterAreaControl_PartName, typeof(PropertyGridFilterAreaControl).Name, typeof(XamPropertyGrid).Name }));
            }

            _propertyGridFilterAreaControl.Initialize(this);

            #endregion // PropertyGridFilterAreaControl

            #region PropertyGridDescriptionAreaControl

            _propertyGridDescriptionAreaControl = this.GetTemplateChild(PropertyGridDescriptionAreaControl_PartName) as PropertyGridDescriptionAreaControl;
            if (_propertyGridDescriptionAreaControl == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    new object[] { PropertyGridDescriptionAreaControl_PartName, typeof(PropertyGridDescriptionAreaControl).Name, typeof(XamPropertyGrid).Name }));
            }

            _propertyGridDescriptionAreaControl.Initialize(this);

            #endregion // PropertyGridDescriptionAreaControl

            #region Name Column Drag

            // When the template is re-applied, the old thumb is unhooked and its bindings are
            // cleared, so the old part no longer tracks this grid.
            if (_columnResizeThumb != null)
            {
                _columnResizeThumb.DragDelta -= new DragDeltaEventHandler(this.OnColumnResizeThumb_DragDelta);
                BindingOperations.ClearAllBindings(_columnResizeThumb);
                BindingOperations.ClearAllBindings(_columnResizeThumb.RenderTransform);
                _columnResizeThumb.RenderTransform = null;
            }

            _columnResizeThumb = GetTemplateChild(NameColumnDragThumb_PartName) as System.Windows.Controls.Primitives.Thumb;
            if (_columnResizeThumb == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    new object[] { NameColumnDragThumb_PartName, typeof(System.Windows.Controls.Primitives.Thumb).Name, typeof(XamPropertyGrid).Name }));
            }

            _columnResizeThumb.DragDelta += new DragDeltaEventHandler(this.OnColumnResizeThumb_DragDelta);

            // set up bindings for the resizer thumb
            _columnResizeThumb.SetBinding(FrameworkElement.VisibilityProperty, new Binding()
            {
                Source = this,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("ColumnResizeThumbVisibility")
            });

            TranslateTransform translateTransform = new TranslateTransform();
            BindingOperations.SetBinding(translateTransform, TranslateTransform.XProperty, new Binding()
            {
                Source = this,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("ColumnResizeThumbOffset")
            });

            _columnResizeThumb.RenderTransform = translateTransform;

            #endregion // Name Column Drag

            #region Description Area Splitter

            GridSplitter descriptionAreaSplitter = this.GetTemplateChild(DescriptionAreaSplitter_PartName) as GridSplitter;
            if (descriptionAreaSplitter == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    new object[] { DescriptionAreaSplitter_PartName, typeof(GridSplitter).Name, typeof(XamPropertyGrid).Name }));
            }

            #endregion // Description Area Splitter

            // The name column width is resolved after the thumb's offset binding exists.
            this.ResolveNameColumnWidth();

            // After a re-applied template, such as a theme switch, the new parts hold no items, so
            // properties are regenerated. On the first application, Loaded handles that instead.
            if (_hasTemplateBeenAppliedPreviously)
            {
                // This is not the first call to OnApplyTemplate - it has been called again for some reason, probably
                // due to switching themes.
                this.ProcessSelectedObjectsChanged();
            }
            else
            {
                _hasTemplateBeenAppliedPreviously = true;
            }
        }

        /// <summary>
        /// Returns an automation peer for the control.
        /// </summary>
        /// <returns>The automation peer.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new Synetors.AutomationPeers.XamPropertyGridAutomationPeer(this);
        }

        /// <summary>
        /// Called before the System.Windows.UIElement.KeyDown event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.ProcessKeyDown(e);

            if (!e.Handled)
                base.OnKeyDown(e);
        }

        /// <summary>
        /// Called when the left mouse button is pressed over the control.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Called when the mouse wheel is rotated over the control.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // With no items there is nothing to scroll, and the event is left unhandled for
            // ancestors.
            if (this.FlatItemList.Count > 0)
            {
                // One wheel notch is a Delta of 120. The negation makes scrolling down give a
                // positive line count. For example, Delta = -120 with WheelScrollLines = 3 gives 3
                // lines, and with an estimated item height of 20 that is an offset of 60. Integer
                // division drops partial notches, so a Delta of 60 scrolls 0.
                int lines = -e.Delta / 120 * SystemParameters.WheelScrollLines;
                int offset = lines * (int)this.ItemLayoutPanel.EstimatedItemHeight;

                _scrollBarInfoMediator.ScrollInfo.Scroll(offset);
                e.Handled = true;
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Called when the System.Windows.UIElement.PreviewKeyDown event occurs.
        /// </summary>
        /// <param name="args">The data for the event.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs args)
        {
            //: any time we have to handle the 'Tab' key
            ModifierKeys modifiers = Keyboard.Modifiers;
            Key key = PresentationUtilities.GetKey(args);

            if (key == Key.Tab && (modifiers == ModifierKeys.None || modifiers == ModifierKeys.Shift))
            {
                //: if there is a selected item, tab-ing should be handled
                if (this.SelectedItem != null)
                {
                    PropertyGridRecyclingManager recyclingManager = ItemLayoutPanel.RecyclingManager;
                    PropertyGridPropertyItemView selectedItemView = recyclingManager.ElementFromItem(this.SelectedItem) as PropertyGridPropertyItemView;

                    if (selectedItemView != null)
                    {
                        FrameworkElement editorElement = selectedItemView.EditorElement;

                        if (
                            //: if the focus is within the editor
                            editorElement.IsKeyboardFocusWithin
                            )
                        {
                            bool isShiftTab = modifiers == ModifierKeys.Shift;

                            FrameworkElement oldFocusedElement = Keyboard.FocusedElement as FrameworkElement;

                            // This one-shot handler vetoes a focus change that would take focus
                            // outside the editor element. That lets the MoveFocus below probe
                            // whether another focusable element exists inside the editor without
                            // focus actually leaving it. The handler detaches itself on its first
                            // call.
                            void onPreviewLostKeyboardFocus (object s, KeyboardFocusChangedEventArgs e)
                            {
                                if (e.NewFocus != null && !selectedItemView.EditorElement.IsAncestorOf(e.NewFocus as FrameworkElement))
                                    e.Handled = true;

                                oldFocusedElement.PreviewLostKeyboardFocus -= onPreviewLostKeyboardFocus;
                            }

                            // we're going to abuse this in a sec to move focus to the next element in a cell so that
                            // we can determine if the editor is the last visible tabbable editor
                            oldFocusedElement.PreviewLostKeyboardFocus += onPreviewLostKeyboardFocus;

                            // attempt to move focus forwards or backwards to the next focusable element
                            oldFocusedElement.MoveFocus(
                                new TraversalRequest(isShiftTab ? FocusNavigationDirection.Previous :                     //: shift-tab
                                    FocusNavigationDirection.Next));                                                                //: tab

                            // If focus moved, it stayed inside the editor, so Tab was consumed
                            // within it. Marking the event handled stops a second Tab behavior
                            // from moving focus again.
                            if (Keyboard.FocusedElement != oldFocusedElement)
                            {
                                //: If the focused element has changed, then we should handle this event so that we don't get
                                //: a second behavior executed after this one that messes up the focus.
                                args.Handled = true;
                            }
                            else
                            {
                                //: the focus was not moved, which means there are no more editors inside the selectedItemView
                                //: we should move the the next/previous propertyItem
                                PropertyGridPropertyItem adjacentProp = this.FlatItemList.GetAdjacentItem(isShiftTab, this.SelectedItem, true, ItemType.Property) as PropertyGridPropertyItem;

                                if (adjacentProp != null)
                                {
                                    PropertyGridPropertyItemView propView = recyclingManager.ElementFromItem(adjacentProp) as PropertyGridPropertyItemView;
                                    // If the adjacent item has no realized view, it is probably
                                    // scrolled out. It can only be brought into view and selected,
                                    // not focused.
                                    if (propView != null)
                                    {
                                        //: set the adjacentProp as the selected item
                                        this.SelectedItem = adjacentProp;

                                        propView.Focus();

                                        this.EnsureItemIsInView(adjacentProp, true, null, true);
                                    }
                                    else
                                    {
                                        this.EnsureItemIsInView(adjacentProp, true, null, true);
                                    }
                                }

                                // Tab'ing is fully handled in these cases so set the handled to true.
                                args.Handled = true;
                            }
                        }
                        else
                        {
                            bool isShiftTab = modifiers == ModifierKeys.Shift;

                            // Get the adjacent property item.
                            //
                            PropertyGridPropertyItem adjacentPropertyItem = FlatItemList.GetAdjacentItem(isShiftTab,
                                this.SelectedItemResolved, true, ItemType.Property) as PropertyGridPropertyItem;
                            
                            // If the selected item is property and is not in edit mode, then enter the edit mode
                            // and if successful edit mode then scroll the new selected item into view. Otherwise
                            // if not able to enter edit mode then scroll the adjacent item into view.
                            //
                            if (null != this.SelectedItemResolved && this.SelectedItemResolved.ItemType == ItemType.Property)
                            {
                                PropertyGridPropertyItem selectedPropertyItem = this.SelectedItemResolved as PropertyGridPropertyItem;
                                // With focus outside the editor, the first Tab puts the selected
                                // property into edit mode rather than moving on. The return skips
                                // the adjacent-item scroll below.
                                if (!selectedPropertyItem.IsInEditMode)
                                {
                                    bool success = false;
                                    selectedPropertyItem.EnterEditMode();
                                    success = selectedPropertyItem.IsInEditMode;

                                    if (success)
                                        this.EnsureItemIsInView(selectedPropertyItem, false, null, true);
                                    else if (null != adjacentPropertyItem)
                                        this.EnsureItemIsInView(adjacentPropertyItem, true, null, true);

                                    args.Handled = true;
                                    return;
                                }
                            }

                            // At this point we just need to ensure that the adjacent item is in the view.
                            //
                            if (null != adjacentPropertyItem)
                                this.EnsureItemIsInView(adjacentPropertyItem, true, null, true);

                            // Tab'ing is fully handled in these cases so set the handled to true.
                            args.Handled = true;
                        }
                    }
                }
            }

            base.OnPreviewKeyDown(args);
        }

        #endregion // Base Overrides

        #region Public Properties

        #region CategorySortComparer

        /// <summary>
        /// Gets/sets an <see cref="IComparer{T}"/> of <see cref="PropertyGridCategoryItem"/> instances that is used to sort a collection of categories.
        /// </summary>
        /// <value>
        /// Setting this property to a non-null value assigns the <see cref="IComparer{T}"/> to an internal property in the XamPropertyGrid so 
        /// that it can be utilized when the 'Categorized' mode is active and the list of categories is being sorted. If the value of this property is null,
        /// the default <see cref="IComparer{T}"/> class, Synetors.Controls.Editors.Primitives.FlatItemList.PropertyGridCategoryItemComparer, is
        /// used to sort the categories; otherwise the content of the collection is sorted using the <see cref="IComparer{T}"/>.
        /// </value>
        /// <remarks>
        /// <p class="notes">This property has no effect in the Alphabetical Sort mode.</p>
        /// </remarks>
        public IComparer<PropertyGridCategoryItem> CategorySortComparer
        {
            get { return _categorySortComparer; }
            set
            {
                _categorySortComparer = value;
                this.UpdateItemListsFromCurrentGeneratedPropertyItems(false);
            }
        }
        #endregion // CategorySortComparer

        #region ColumnResizeThumbOffset

        internal static readonly DependencyPropertyKey ColumnResizeThumbOffsetPropertyKey;

        /// <summary>
        /// Identifies the <see cref="ColumnResizeThumbOffset" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty ColumnResizeThumbOffsetProperty;

        /// <summary>
        /// Offset value of the thumb control (moveable resizer of the property names column).
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double ColumnResizeThumbOffset
        {
            get { return (double)this.GetValue(ColumnResizeThumbOffsetProperty); }
            private set { this.SetValue(ColumnResizeThumbOffsetPropertyKey, value); }
        }
        #endregion // ColumnResizeThumbOffset

        #region ColumnResizeThumbVisibility

        internal static readonly DependencyPropertyKey ColumnResizeThumbVisibilityPropertyKey;

        /// <summary>
        /// Identifies the <see cref="ColumnResizeThumbVisibility" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty ColumnResizeThumbVisibilityProperty;

        /// <summary>
        /// Visibility value of the custom dragging thumb control (moveable resizer of the property names column).
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Visibility ColumnResizeThumbVisibility
        {
            get { return (Visibility)this.GetValue(ColumnResizeThumbVisibilityProperty); }
            private set { this.SetValue(ColumnResizeThumbVisibilityPropertyKey, value); }
        }
        #endregion ColumnResizeThumbVisibility //

        #region DescriptionAreaVisibility

        /// <summary>
        /// Identifies the <see cref="DescriptionAreaVisibility" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty DescriptionAreaVisibilityProperty;

        private static void OnDescriptionAreaVisibilityPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Description area visibility
        /// </summary>
        [Bindable(true), EditorBrowsable(EditorBrowsableState.Never)]
        public Visibility DescriptionAreaVisibility
        {
            get { return (Visibility)this.GetValue(XamPropertyGrid.DescriptionAreaVisibilityProperty); }
            set { this.SetValue(XamPropertyGrid.DescriptionAreaVisibilityProperty, value); }
        }

        #endregion // DescriptionAreaVisibility

        #region EditorDefinitions

        /// <summary>
        /// Identifies the <see cref="EditorDefinitions"/> dependency property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty EditorDefinitionsProperty;

        /// <summary>
        /// Contains a collection of <see cref="PropertyGridEditorDefinition"/> instances that are used to determine the editors to be used by the XamPropertyGrid
        /// when generating property editors for its items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(true)]
        public PropertyGridEditorDefinitionCollection EditorDefinitions
        {
            get { return (PropertyGridEditorDefinitionCollection)this.GetValue(EditorDefinitionsProperty); }
            set { this.SetValue(EditorDefinitionsProperty, value); }
        }

        #endregion // EditorDefinitions

        #region FilterAreaVisibility

        /// <summary>
        /// Identifies the <see cref="FilterAreaVisibility" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty FilterAreaVisibilityProperty;

        private static void OnFilterAreaVisibilityPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // if a command is hiding the filter area, force requeries all the commands so that
            // the states can be updated with the new visibility state
            CommandSourceManager.NotifyCanExecuteChanged(typeof(PropertyGridCommand));
            CommandSourceManager.NotifyCanExecuteChanged(typeof(PropertyGridPropertyItemCommand));
        }

        /// <summary>
        /// Gets/sets the visibility of the filter area of the <see cref="XamPropertyGrid"/>
        /// </summary>
        /// <seealso cref="FilterAreaVisibilityProperty"/>
        [Bindable(true)]
        public Visibility FilterAreaVisibility
        {
            get
            {
                return (Visibility)this.GetValue(XamPropertyGrid.FilterAreaVisibilityProperty);
            }
            set
            {
                this.SetValue(XamPropertyGrid.FilterAreaVisibilityProperty, value);
            }
        }

        #endregion // FilterAreaVisibility

        #region FilterText

        /// <summary>
        /// Identifies the <see cref="FilterText" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty FilterTextProperty;

        private static void OnFilterTextPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;
            pg.ApplyItemFilters();
        }

        /// <summary>
        /// Gets/sets the text used to implicitly construct the 'ItemFilters' condition
        /// of the <see cref="XamPropertyGrid"/>.
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string FilterText
        {
            get { return (string)this.GetValue(XamPropertyGrid.FilterTextProperty); }
            set { this.SetValue(XamPropertyGrid.FilterTextProperty, value); }
        }
        #endregion // FilterText

        #region IsCategorized

        /// <summary>
        /// Identifies the <see cref="IsCategorized" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty IsCategorizedProperty;

        private static void OnIsCategorizedPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;

            // Any open editor is closed before the lists are rebuilt, because its item may be
            // replaced.
            PropertyGridPropertyItem selectedPropItem = pg.SelectedItemResolved as PropertyGridPropertyItem;
            if (selectedPropItem != null)
                selectedPropItem.ExitEditMode();

            pg.UpdateItemListsFromCurrentGeneratedPropertyItems(false);

            // A selected category has no row in alphabetical mode, so the first displayable item
            // is selected instead.
            if ((bool)e.NewValue == false)
            {
                // we're switching to alphabetical, so we may need to update the selected
                // item since the selected item may have been a category
                PropertyGridCategoryItem selectedCatItem = pg.SelectedItem as PropertyGridCategoryItem;
                if (selectedCatItem != null)
                {
                    PropertyGridItem newSelectedItem = pg.FlatItemList.GetFirstOrLastDisplayableItem(true);
                    if (newSelectedItem != null)
                        newSelectedItem.Select();
                }
            }
            pg.ResolveSelectionAndFocus(ResolutionTrigger.SortChange);
        }

        /// <summary>
        /// Gets/sets whether the property listing is sorted by category
        /// or is displayed alphabetically.
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsCategorized
        {
            get { return (bool)this.GetValue(XamPropertyGrid.IsCategorizedProperty); }
            set { this.SetValue(XamPropertyGrid.IsCategorizedProperty, value); }
        }
        #endregion // IsCategorized

        #region ItemFilters

        /// <summary>
        /// Identifies the <see cref="ItemFilters" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty ItemFiltersProperty;

        private static void OnItemFiltersPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;
            pg.ApplyItemFilters();
        }

        /// <summary>
        /// Gets/sets a condition object used to filter the <see cref="PropertyGridItem"/>
        /// instances displayed within the <see cref="XamPropertyGrid"/>.
        /// </summary>
        /// <seealso cref="Synetors.Windows.Controls.ICondition"/>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Synetors.Windows.Controls.ICondition ItemFilters
        {
            get
            {
                return this.GetValue(XamPropertyGrid.ItemFiltersProperty) as Synetors.Windows.Controls.ICondition;
            }
            set
            {
                this.SetValue(XamPropertyGrid.ItemFiltersProperty, value);
            }
        }
        #endregion // ItemFilters

        #region Items
        /// <summary>
        /// Identifies the <see cref="Items"/> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty ItemsProperty;

        /// <summary>
        /// Property Grid items
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(false)]
        public PropertyGridItemCollection Items
        {
            get { return (PropertyGridItemCollection)this.GetValue(XamPropertyGrid.ItemsProperty); }
            private set { this.SetValue(XamPropertyGrid.ItemsProperty, value); }
        }
        #endregion // Items

        #region NameColumnWidth

        /// <summary>
        /// Identifies the <see cref="NameColumnWidth" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty NameColumnWidthProperty;

        private static void OnNameColumnWidthPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;

            // A set from outside makes the width authoritative and moves the thumb. A set made
            // inside ResolveNameColumnWidth keeps the thumb authoritative.
            if (pg._internallySettingNameColumnWidth == false)
                pg.ResolveNameColumnWidth(false, true);
            else
                pg.ResolveNameColumnWidth();
        }

        /// <summary>
        /// Gets/sets the width of the XamPropertyGrid's first, name column.
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double NameColumnWidth
        {
            get { return (double)this.GetValue(XamPropertyGrid.NameColumnWidthProperty); }
            set { this.SetValue(XamPropertyGrid.NameColumnWidthProperty, value); }
        }
        #endregion // NameColumnWidth

        #region OptionsMenu

        /// <summary>
        /// Identifies the <see cref="OptionsMenu" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty OptionsMenuProperty;

        private static void OnOptionsMenuPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Properties' options menu.
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public System.Windows.Controls.ContextMenu OptionsMenu
        {
            get { return (System.Windows.Controls.ContextMenu)this.GetValue(XamPropertyGrid.OptionsMenuProperty); }
            set { this.SetValue(XamPropertyGrid.OptionsMenuProperty, value); }
        }
        #endregion // XamPropertyGrid.OptionsMenu

        #region OptionsMenuVisibility

        /// <summary>
        /// Identifies the <see cref="OptionsMenuVisibility" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty OptionsMenuVisibilityProperty;

        private static void OnOptionsMenuVisibilityPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Options menu visibility
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Visibility OptionsMenuVisibility
        {
            get { return (Visibility)this.GetValue(XamPropertyGrid.OptionsMenuVisibilityProperty); }
            set { this.SetValue(XamPropertyGrid.OptionsMenuVisibilityProperty, value); }
        }

        #endregion // OptionsMenuVisibility

        #region PropertyGenerator
        /// <summary>
        /// Identifies the <see cref="PropertyGenerator"/> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty PropertyGeneratorProperty;

        private static void OnPropertyGeneratorPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;
            pg.ProcessSelectedObjectsChanged();
        }

        /// <summary>
        /// Gets/sets the <see cref="PropertyGeneratorBase"/> used to reflect the <see cref="SelectedObject"/>/<see cref="SelectedObjects"/> for its properties.
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public PropertyGeneratorBase PropertyGenerator
        {
            get { return this.GetValue(XamPropertyGrid.PropertyGeneratorProperty) as PropertyGeneratorBase; }
            set { this.SetValue(XamPropertyGrid.PropertyGeneratorProperty, value); }
        }

        internal PropertyGeneratorBase PropertyGeneratorResolved
        {
            get
            {
                return this.PropertyGenerator != null ? this.PropertyGenerator : this.DefaultPropertyGenerator;
            }
        }
        #endregion // PropertyGenerator

        #region PropertyGenerationOptions
        /// <summary>
        /// Gets/sets options to be used by the <see cref="PropertyGeneratorBase"/> when generating item properties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public PropertyGenerationOptions PropertyGenerationOptions
        {
            get
            {
                return _propertyGenerationOptions;
            }
            set
            {
                if (value != _propertyGenerationOptions)
                {
                    _propertyGenerationOptions = value;
                }
            }
        }
        #endregion // PropertyGenerationOptions
        #region PropertySortComparer

        /// <summary>
        /// Gets/sets an <see cref="IComparer{T}"/> of <see cref="PropertyGridPropertyItem"/> instances that is used to sort a collection of property items.
        /// </summary>
        /// <value>
        /// Setting this property to a non-null value assigns the <see cref="IComparer{T}"/> to an internal property in the XamPropertyGrid so 
        /// that it can be utilized wehn the <see cref="IsCategorized"/> property is true and the collection of property items contained within a category item are being
        /// sorted; activities that involve sorting all the property items (such as being in an alphabetical mode) use an internal <see cref="IComparer{T}"/>,
        /// Synetors.Controls.Editors.Primitives.FlatItemList.PropertyGridPropertyItemComparer, and do not utilize the <see cref="IComparer{T}"/> assigned to this property.</value>
        /// <remarks>
        /// <p class="notes">This property has no affect in the Alphabetical Sort mode.</p>
        /// </remarks>
        public IComparer<PropertyGridPropertyItem> PropertySortComparer
        {
            get { return _propertySortComparer; }
            set
            {
                _propertySortComparer = value;
                this.UpdateItemListsFromCurrentGeneratedPropertyItems(false);
            }
        }
        #endregion // PropertySortComparer

        #region ScrollBarVisibility
        /// <summary>
        /// Identifies the <see cref="ScrollBarVisibility"/> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty ScrollBarVisibilityProperty;

        private static void OnScrollBarVisibilityPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;

            // Before the template is applied there is no mediator, and the value is picked up in
            // OnApplyTemplate.
            if (pg != null && pg._scrollBarInfoMediator != null && pg._scrollBarInfoMediator.ScrollInfo != null)
                pg._scrollBarInfoMediator.ScrollInfo.ScrollBarVisibility =
                    ScrollBarVisibilityCoordinator.ToScrollInfoBarVisibility((ScrollBarVisibility)e.NewValue);
        }

        /// <summary>
        /// Gets/sets the visibility value for the ScrollBar of the <see cref="XamPropertyGrid"/>
        /// </summary>
        /// <seealso cref="ScrollBarVisibilityProperty"/>
        /// <seealso cref="ScrollBarVisibility"/>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ScrollBarVisibility ScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)this.GetValue(XamPropertyGrid.ScrollBarVisibilityProperty);
            }
            set
            {
                this.SetValue(XamPropertyGrid.ScrollBarVisibilityProperty, value);
            }
        }
        #endregion // ScrollBarVisibility

        #region SelectedItem

        /// <summary>
        /// Identifies the <see cref="SelectedItem" /> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty SelectedItemProperty;

        private static void OnSelectedItemPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;

            // A null SelectedItem skips resolution, because resolution could pick a default item
            // and undo the clear. The old item is deselected directly instead.
            if (e.NewValue == null && e.OldValue != null)
            {
                // we're probably being cleared, so turn this into a no resolution as well
                pg.RaiseSelectedItemChanged(
                    new SelectedItemChangedEventArgs(e.OldValue as PropertyGridItem, e.NewValue as PropertyGridItem));

                (e.OldValue as PropertyGridItem).IsSelected = false;
                return;
            }

            // When set through SetSelectedItemWithNoResolution, only the event is raised.
            if (pg._bypassSelectionResolution == true)
            {
                pg.RaiseSelectedItemChanged(
                    new SelectedItemChangedEventArgs(e.OldValue as PropertyGridItem, e.NewValue as PropertyGridItem));
            }
            else
                pg.ResolveSelectionAndFocus(ResolutionTrigger.SelectionChange);
        }

        /// <summary>
        /// Gets/sets the currently selected <see cref="PropertyGridItem"/> within the <see cref="XamPropertyGrid"/>.
        /// </summary>
        /// <seealso cref="SelectedItemProperty"/>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public PropertyGridItem SelectedItem
        {
            get { return this.GetValue(XamPropertyGrid.SelectedItemProperty) as PropertyGridItem; }
            set { this.SetValue(XamPropertyGrid.SelectedItemProperty, value); }
        }
        #endregion // SelectedItem

        #region SelectedObject

        /// <summary>
        /// Identifies the <see cref="SelectedObject" /> dependency property.
        /// </summary>
        /// <seealso cref="SelectedObject"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty SelectedObjectProperty;

        private static void OnSelectedObjectPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;
            // SelectedObject and SelectedObjects each set the other. This flag breaks the
            // recursion so the mirror set returns at once, without a second event or a second
            // regeneration.
            if (pg._selectedObjectsProcessingInProgress)
                return;

            pg._selectedObjectsProcessingInProgress = true;
            try
            {
                // A single object is mirrored as a one-element array, so SelectedObjects is the
                // only input that regeneration reads.
                if (e.NewValue == null)
                    pg.SelectedObjects = null;
                else
                    pg.SelectedObjects = new object[] { e.NewValue };
            }
            finally
            {
                pg._selectedObjectsProcessingInProgress = false;
            }

            // This compares references, so setting an equal but distinct instance still raises the
            // event.
            if (e.NewValue != e.OldValue)
                pg.RaiseSelectedObjectsChanged(new SelectedObjectsChangedEventArgs());

            pg.ProcessSelectedObjectsChanged();
        }

        /// <summary>
        /// Gets/sets the first object being viewed or edited through the XamPropertyGrid.
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object SelectedObject
        {
            get { return this.GetValue(XamPropertyGrid.SelectedObjectProperty); }
            set { this.SetValue(XamPropertyGrid.SelectedObjectProperty, value); }
        }
        #endregion // SelectedObject

        #region SelectedObjects
        /// <summary>
        /// Identifies the <see cref="SelectedObjects"/> dependency property.
        /// </summary>
        /// <seealso cref="SelectedObjects"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty SelectedObjectsProperty;

        private static void OnSelectedObjectsPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XamPropertyGrid pg = o as XamPropertyGrid;
            if (pg._selectedObjectsProcessingInProgress)
                return;

            pg._selectedObjectsProcessingInProgress = true;
            try
            {
                // An empty array is treated like null. Otherwise SelectedObject mirrors the first
                // element, and the remaining elements are visible only through SelectedObjects.
                object[] newObjects = pg.SelectedObjects;
                if (newObjects == null || newObjects.Length < 1)
                    pg.SelectedObject = null;
                else
                    pg.SelectedObject = newObjects[0];
            }
            finally
            {
                pg._selectedObjectsProcessingInProgress = false;
            }

            if (e.NewValue != e.OldValue)
                pg.RaiseSelectedObjectsChanged(new SelectedObjectsChangedEventArgs());

            pg.ProcessSelectedObjectsChanged();
        }

        /// <summary>
        /// Gets/sets the collection of objects being viewed or edited through the XamPropertyGrid.
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object[] SelectedObjects
        {
            get
            {
                // Other enumerables are read as an array of their items; the value itself, which
                // may come from a binding, stays as it was set.
                IEnumerable value = (IEnumerable)this.GetValue(XamPropertyGrid.SelectedObjectsProperty);
                return value as object[] ?? (value == null ? null : value.Cast<object>().ToArray());
            }
            set { this.SetValue(XamPropertyGrid.SelectedObjectsProperty, value); }
        }
        #endregion // SelectedObjects

        #endregion // Public Properties

        #region Internal Properties

        #region CategorySortComparerResolved
        internal IComparer<PropertyGridCategoryItem> CategorySortComparerResolved
        {
            get
            {
                if (_categorySortComparer != null)
                {
                    return _categorySortComparer;
                }

                // When no custom comparer is set, a new default comparer is created on each
                // access.
                return new FlatItemList.PropertyGridCategoryItemComparer();
            }
        }
        #endregion // CategorySortComparerResolved

        #region DefaultPropertyGenerator
        private PropertyGeneratorBase DefaultPropertyGenerator
        {
            get
            {
                if (_defaultPropertyGenerator == null)
                    _defaultPropertyGenerator = new TypeDescriptorPropertyGenerator();

                return _defaultPropertyGenerator;
            }
        }
        #endregion // DefaultPropertyGenerator

        #region DisplayableItems
        internal IEnumerable<PropertyGridItem> DisplayableItems
        {
            get
            {
                foreach (PropertyGridItem item in this.FlatItemList)
                {
                    if (item.IsDisplayableResolved == true)
                        yield return item;
                }
            }
        }
        #endregion // DisplayableItems

        #region FlatItemList

        internal FlatItemList FlatItemList
        {
            get
            {
                if (_flatItemList == null)
                {
                    _flatItemList = new FlatItemList(this);
                }

                return _flatItemList;
            }
            private set
            {
                _flatItemList = value;
            }
        }
        #endregion // FlatItemList

        #region IsListFiltered
        internal bool IsListFiltered
        {
            get { return null != this.ItemFiltersResolved; }
        }
        #endregion // IsListFiltered

        #region ItemFiltersResolved
        internal Synetors.Windows.Controls.ICondition ItemFiltersResolved
        {
            get
            {
                // if there's no explicitly created item filter conditions, create an implict filter from
                // the filter text
                if (this.ItemFilters == null)
                    return this.CreateFilterConditionFromFilterText();

                // if there's both explicit and implicit filters, peform an AND between the 2 filters
                Synetors.Windows.Controls.ICondition filtersFromFilterText = this.CreateFilterConditionFromFilterText();
                // An explicit ItemFilters and the text filter must both pass, so they are wrapped
                // in an AND group. Each access builds a new group.
                if (filtersFromFilterText != null)
                {
                    PropertyGridConditionGroup conditionGroup = new PropertyGridConditionGroup();
                    conditionGroup.LogicalOperator = Synetors.Windows.Controls.LogicalOperator.And;
                    conditionGroup.Add(this.ItemFilters);
                    conditionGroup.Add(filtersFromFilterText);

                    return conditionGroup;
                }

                return this.ItemFilters;
            }
        }
        #endregion // ItemFiltersResolved

        #region ItemLayoutPanel
        internal PropertyGridItemLayoutPanel ItemLayoutPanel { get { return _itemLayoutPanel; } }
        #endregion // ItemLayoutPanel

        #region PropertyDescriptorCollectionCache

        private Dictionary<object, PropertyDescriptorCollection> PropertyDescriptorCollectionCache
        {
            get
            {
                if (_propertyDescriptorCollectionCache == null)
                    _propertyDescriptorCollectionCache = new Dictionary<object, PropertyDescriptorCollection>(5);

                return _propertyDescriptorCollectionCache;
            }
        }
        #endregion // PropertyDescriptorCollectionCache

        #region PropertySortComparerResolved
        internal IComparer<PropertyGridPropertyItem> PropertySortComparerResolved
        {
            get
            {
                if (_propertySortComparer != null)
                {
                    return _propertySortComparer;
                }
                
                return new FlatItemList.PropertyGridPropertyItemComparer();
			}
        }
        #endregion // PropertySortComparerResolved

        #region ScrollBarInfoMediator
        internal ScrollBarInfoMediator ScrollBarInfoMediator { get { return _scrollBarInfoMediator; } }
        #endregion // ScrollBarInfoMediator

        #region SelectedItemResolved
        internal PropertyGridItem SelectedItemResolved { get; private set; }
        #endregion // SelectedItemResolved

        #endregion // Internal Properties

        #region Private Methods
        private System.Collections.Generic.Dictionary<string, int> CustomCategorySortOrders
        {
            get { return _customCategorySortOrders; }
        }

        private List<PropertyGridItem> CategorizePropertyList(List<PropertyGridItem> propertyList)
        {
            this.UpdateCustomCategorySortOrders();

            Dictionary<string, PropertyGridCategoryItem> catNameToItemDictionary = new Dictionary<string, PropertyGridCategoryItem>(10);

            for (int i = 0; i < propertyList.Count; i++)
            {
                PropertyGridPropertyItem property = propertyList[i] as PropertyGridPropertyItem;

                string catName = property.CategoryName;

                // Categories are created lazily on the first property naming them. Every item in
                // the list must be a PropertyGridPropertyItem, or property is null here.
                if (!catNameToItemDictionary.ContainsKey(catName))
                {
                    PropertyGridCategoryItem catItem = new PropertyGridCategoryItem();
                    catItem.DisplayName = catName;

                    int? sortOrder;
                    int val;

                    if (this.CustomCategorySortOrders.TryGetValue(catName, out val))
                        sortOrder = val;
                    else
                        sortOrder = null;

                    // Categories without a custom order keep their default SortOrder.
                    if (sortOrder.HasValue)
                        catItem.SortOrder = sortOrder.Value;

                    catNameToItemDictionary.Add(property.CategoryName, catItem);
                }

                catNameToItemDictionary[property.CategoryName].ChildrenInternal.Add(property);
            }

            // NOTE: Dictionary enumeration is not deterministic! We'll sort the categories later, or in the
            //       case of the FlatItemList.SetItemsCollection method, it'll use either an explicit or implicit
            //       sort.

            return new List<PropertyGridItem>(catNameToItemDictionary.Values);
        }

        private Synetors.Windows.Controls.ICondition CreateFilterConditionFromFilterText()
        {
            // A null or whitespace-only text means no implicit filter.
            if (this.FilterText == null)
                return null;

            string filterText = this.FilterText.Trim();

            if (string.IsNullOrEmpty(filterText))
                return null;

            // Segments separated by '|' are ORed Contains matches on DisplayName. For example,
            // "Name | Width" matches either. "a|" yields one real segment in a group, and "|"
            // alone has no non-empty segments, which gives null, meaning no filter.
            string[] filters = filterText.Split('|');

            // single filter
            if (filters.Length == 1)
            {
                return new PropertyGridComparisonCondition(Synetors.Windows.Controls.ComparisonOperator.Contains, filterText)
                {
                    OperandSource = PropertyGridFilterOperandSource.DisplayName
                };
            }

            // multilple filters
            PropertyGridConditionGroup conditionGroup = new PropertyGridConditionGroup();
            conditionGroup.LogicalOperator = Synetors.Windows.Controls.LogicalOperator.Or;

            foreach (string filter in filters)
            {
                string normalizedFilter = filter.Trim();

                if (normalizedFilter.Length > 0)
                {
                    conditionGroup.Add(new PropertyGridComparisonCondition(Synetors.Windows.Controls.ComparisonOperator.Contains, normalizedFilter)
                    {
                        OperandSource = PropertyGridFilterOperandSource.DisplayName
                    });
                }
            }

            if (conditionGroup.Count > 0)
                return conditionGroup;

            return null;
        }

        private void EnsureItemIsInView(PropertyGridItem targetItem, bool selectTargetItem = true, System.Action postScrollAction = null, bool enterEditMode = false )
        {       
            if (targetItem == null)
                return;

            var panel = this.ItemLayoutPanel;
            // Returns true when the item is already in view. Select and edit are then deferred to
            // after arrange, and otherwise they run at once.
            bool itemIsAlreadyInView = panel.EnsureItemIsInView(targetItem, true);

            if (itemIsAlreadyInView)
            {
                // With neither select nor edit requested, postScrollAction runs immediately.
                if (selectTargetItem || enterEditMode)
                    panel.PostArrangeAction = () =>
                    {
                        if (selectTargetItem)
                            targetItem.Select();

                        if (enterEditMode)
                        {
                            PropertyGridPropertyItem prop = targetItem as PropertyGridPropertyItem;
                            if (prop != null)
                                prop.EnterEditMode();
                        }

                        // The post-arrange action clears itself so it runs only once.
                        panel.PostArrangeAction = null;

                        if ( postScrollAction != null)
                            postScrollAction();
                    };
                else if (postScrollAction != null)
                    postScrollAction();
            }
            else
            {
                if (selectTargetItem)
                    targetItem.Select();

                if (enterEditMode)
                {
                    PropertyGridPropertyItem prop = targetItem as PropertyGridPropertyItem;
                    if (prop != null)
                        prop.EnterEditMode();
                }

                if (postScrollAction != null)
                    postScrollAction();
            }
        }

        private double _columnResizeThumbOffsetLastActual = NAME_COLUMN_DEFAULT_WIDTH;

        private PropertyGridStates GetCurrentState(PropertyGridCommandType command, object commandParameter)
        {
            var commandDefinition = _commands.GetDefinition(command);
            // When a command has no definition, every state bit is queried. Otherwise only the
            // bits its required and disallowed masks mention are computed, which keeps the checks
            // cheap.
            long statesToQuery = (commandDefinition == null) ? 0xFFFFFFFFL : (commandDefinition._disallowedState | commandDefinition._requiredState);

            return this.GetCurrentState((PropertyGridStates)statesToQuery, commandParameter);
        }

        /// <summary>
        /// A bit is set in the result only if it was asked for in statesToQuery and its condition
        /// holds. Unqueried bits always stay 0.
        /// </summary>
        private PropertyGridStates GetCurrentState(PropertyGridStates statesToQuery, object commandParameter)
        {
            PropertyGridStates state = 0;

            PropertyGridItem selectedItem = this.SelectedItemResolved;
            PropertyGridPropertyItem selectedProperty = this.SelectedItemResolved as PropertyGridPropertyItem;

            if ((statesToQuery & PropertyGridStates.HasSelectedItem) != 0)
            {
                if (this.SelectedItemResolved != null)
                    state |= PropertyGridStates.HasSelectedItem;
            }

            if ((statesToQuery & PropertyGridStates.SelectedItemIsExpandable) != 0)
            {
                if (selectedItem != null && selectedItem.IsExpandableResolved)
                    state |= PropertyGridStates.SelectedItemIsExpandable;
            }

            if ((statesToQuery & PropertyGridStates.SelectedItemIsNotExpandable) != 0)
            {
                if (selectedItem != null && selectedItem.IsExpandableResolved == false)
                    state |= PropertyGridStates.SelectedItemIsNotExpandable;
            }

            if ((statesToQuery & PropertyGridStates.SelectedItemIsExpanded) != 0)
            {
                if (selectedItem != null && selectedItem.IsExpanded)
                    state |= PropertyGridStates.SelectedItemIsExpanded;
            }

            if ((statesToQuery & PropertyGridStates.SelectedItemIsCollapsed) != 0)
            {
                if (selectedItem != null && selectedItem.IsExpanded == false)
                    state |= PropertyGridStates.SelectedItemIsCollapsed;
            }

            if ((statesToQuery & PropertyGridStates.SelectedItemIsProperty) != 0)
            {
                if (selectedItem != null && selectedItem.ItemType == ItemType.Property)
                    state |= PropertyGridStates.SelectedItemIsProperty;
            }

            if ((statesToQuery & PropertyGridStates.SelectedItemIsCategory) != 0)
            {
                if (selectedItem != null && selectedItem.ItemType == ItemType.Category)
                    state |= PropertyGridStates.SelectedItemIsCategory;
            }

            if ((statesToQuery & PropertyGridStates.SelectedPropertyIsDirectlyEditable) != 0)
            {
                if (selectedProperty != null && selectedProperty.IsDirectlyEditable)
                    state |= PropertyGridStates.SelectedPropertyIsDirectlyEditable;
            }

            if ((statesToQuery & PropertyGridStates.SelectedPropertyIsInEditMode) != 0)
            {
                // The edit-mode bits also require IsDirectlyEditable. A property that is not
                // directly editable therefore reports neither in edit mode nor not in edit mode.
                if (selectedProperty != null && selectedProperty.IsDirectlyEditable && selectedProperty.IsInEditMode)
                    state |= PropertyGridStates.SelectedPropertyIsInEditMode;
            }

            if ((statesToQuery & PropertyGridStates.SelectedPropertyIsNotInEditMode) != 0)
            {
                if (selectedProperty != null && selectedProperty.IsDirectlyEditable && selectedProperty.IsInEditMode == false)
                    state |= PropertyGridStates.SelectedPropertyIsNotInEditMode;
            }

            if ((statesToQuery & PropertyGridStates.HasDisplayableItems) != 0)
            {
                if (this.FlatItemList.GetHasDisplayableItems())
                    state |= PropertyGridStates.HasDisplayableItems;
            }

            if ((statesToQuery & PropertyGridStates.FilterAreaIsVisible) != 0)
            {
                if (this.FilterAreaVisibility == System.Windows.Visibility.Visible)
                    state |= PropertyGridStates.FilterAreaIsVisible;
            }

            return state;
        }

        private bool _hasTemplateBeenAppliedPreviously;
        private bool _resolvingSelectedItemAndFocus = false;
        private bool _bypassSelectionResolution = false;
        private bool _internallySettingNameColumnWidth = false;
        private PropertyGridCommandType[] _commandsToIgnore;

        internal bool CanExecuteCommand(PropertyGridCommandType command, object commandParameter)
        {
            var state = this.GetCurrentState(command, commandParameter);
            return this.CanExecuteCommand(command, commandParameter, (long)state);
        }

        private bool CanExecuteCommand(PropertyGridCommandType command, object commandParameter, long currentState)
        {
            if (this._commands.DoesMinimumStateMatch(command, currentState) == false)
                return false;

            return true;
        }

        internal bool ExecuteCommand(PropertyGridCommandType command, object commandParameter, FrameworkElement sourceElement, bool showErrorMessage = false)
        {
            var state = (long)this.GetCurrentState(command, commandParameter);

            return this.ExecuteCommand(command, commandParameter, sourceElement, state, showErrorMessage);
        }

        private bool ExecuteCommand(PropertyGridCommandType command, object commandParameter, FrameworkElement sourceElement, long currentState, bool showErrorMessage)
        {
            if (!CanExecuteCommand(command, commandParameter, currentState))
                return false;

            bool returnValue = true;

            // _commandsToIgnore suppresses re-entrant execution while a sort command sets
            // IsCategorized. In that case the command is not run again, its events are not raised,
            // and the result is still true.
            if (_commandsToIgnore == null || _commandsToIgnore.Contains(command) == false)
            {
                PropertyGridCommandExecutingEventArgs args = new PropertyGridCommandExecutingEventArgs(command, commandParameter, sourceElement);
                this.OnCommandExecuting(args);
                // A cancelled command reports true, meaning handled, even though nothing ran.
                if (args.Cancel)
                    return true;

                PropertyGridItem selectedItem = this.SelectedItemResolved;
                PropertyGridPropertyItem selectedPropItem = this.SelectedItemResolved as PropertyGridPropertyItem;

                switch (command)
                {
                    // Edit area
                    //
                    case PropertyGridCommandType.AddListEntry:
                        {
                            // the commandParameter may become the selected item when commands are replaced,
                            // so let's account for either the selectedItem or the param itself as 
                            // overrides
                            PropertyGridPropertyItem propItem = commandParameter as PropertyGridPropertyItem;

                            if (propItem != null)
                                propItem.AddListEntry();
                            break;
                        }

                    case PropertyGridCommandType.RemoveListEntry:
                        {
                            // the commandParameter may become the selected item when commands are replaced,
                            // so let's account for either the selectedItem or the param itself as 
                            // overrides
                            PropertyGridPropertyItem propItem = commandParameter as PropertyGridPropertyItem;

                            if (propItem != null)
                                propItem.RemoveFromList();
                            break;
                        }

                    case PropertyGridCommandType.SelectNextItem:
                        {
                            PropertyGridItem newSelectedItem = this.FlatItemList.GetAdjacentItem(false, this.SelectedItemResolved);

                            if (newSelectedItem != null)
                            {
                                this.EnsureItemIsInView(newSelectedItem);
                            }
                            break;
                        }

                    case PropertyGridCommandType.SelectPreviousItem:
                        {
                            PropertyGridItem newSelectedItem = this.FlatItemList.GetAdjacentItem(true, this.SelectedItemResolved);

                            if (newSelectedItem != null)
                            {
                                this.EnsureItemIsInView(newSelectedItem);
                            }
                            break;
                        }

                    case PropertyGridCommandType.ExpandSelectedItem:
                        {
                            if (selectedItem != null)
                                selectedItem.IsExpanded = true;
                            break;
                        }

                    case PropertyGridCommandType.CollapseSelectedItem:
                        {
                            if (selectedItem != null)
                                selectedItem.IsExpanded = false;
                            break;
                        }

                    case PropertyGridCommandType.ToggleSelectedItemExpandedState:
                        {
                            if (selectedItem != null)
                                selectedItem.IsExpanded = !selectedItem.IsExpanded;
                            break;
                        }

                    case PropertyGridCommandType.EnterEditMode:
                        {
                            if (selectedPropItem != null)
                            {
                                Action action = () => selectedPropItem.EnterEditMode();
                                this.EnsureItemIsInView(selectedPropItem, false, action);
                            }                               
                            break;
                        }

                    case PropertyGridCommandType.ExitEditMode:
                        {
                            if (selectedPropItem != null)
                                selectedPropItem.ExitEditMode();
                            break;
                        }

                    case PropertyGridCommandType.SortByCategory:
                        {
                            // we'll need to force these off temporarily so that it doesn't cause
                            // the IsCategorized from recanceling the effects
                            this._commandsToIgnore = new PropertyGridCommandType[] { PropertyGridCommandType.SortByCategory };
                            this.IsCategorized = true;
                            this._commandsToIgnore = null;
                            break;
                        }

                    case PropertyGridCommandType.SortAlphabetically:
                        {
                            this._commandsToIgnore = new PropertyGridCommandType[] { PropertyGridCommandType.SortAlphabetically };
                            this.IsCategorized = false;
                            this._commandsToIgnore = null;
                            break;
                        }

                    case PropertyGridCommandType.ToggleSortType:
                        {
                            this._commandsToIgnore = new PropertyGridCommandType[] { PropertyGridCommandType.SortAlphabetically, PropertyGridCommandType.SortByCategory };
                            this.IsCategorized = !this.IsCategorized;
                            this._commandsToIgnore = null;
                            break;
                        }

                    case PropertyGridCommandType.ClearFilterText:
                        {
                            this.FilterText = string.Empty;
                            break;
                        }

                    case PropertyGridCommandType.ToggleFilterAreaFocus:
                        {
                            if (!_propertyGridFilterAreaControl.IsKeyboardFocusWithin)
                                _propertyGridFilterAreaControl.SetFocusToTextBox();
                            else
                                this.Focus();
                            break;
                        }

                    case PropertyGridCommandType.MoveToHome:
                    case PropertyGridCommandType.MoveToEnd:
                        {
                            bool fromStart = command == PropertyGridCommandType.MoveToHome;
                            PropertyGridItem item = this.FlatItemList.GetFirstOrLastDisplayableItem(fromStart);

                            if (item != null)
                            {
                                this.EnsureItemIsInView(item);
                            }

                            break;
                        }

                    case PropertyGridCommandType.ScrollLineUp:
                        {
                            ItemLayoutPanel.ScrollLineUp();
                            this.Focus();
                            break;
                        }

                    case PropertyGridCommandType.ScrollLineDown:
                        {
                            ItemLayoutPanel.ScrollLineDown();
                            this.Focus();
                            break;
                        }

                    case PropertyGridCommandType.ScrollPageUp:
                    case PropertyGridCommandType.ScrollPageDown:
                        {
                            bool up = command == PropertyGridCommandType.ScrollPageUp;
                            PropertyGridItemLayoutPanel panel = this.ItemLayoutPanel;
                            PropertyGridItem item = panel.GetFirstOrLastDisplayedItem(up, true);

                            // Make sure the page up/down scrolls so that the focus is changed as ovewr the first
                            // or last item that's displayed. So we can't operate on the item we are returned by
                            // GetFirstOrLastDisplayedItem because that item may change as we post arrangement.
                            // Also call the post arrangement action only once.
                            //
                            if (this.SelectedItemResolved != item)
                            {
                                item.Select();
                            }
                            else
                            {
                                panel.PostArrangeAction = () =>
                                    {
                                        item = panel.GetFirstOrLastDisplayedItem(up, true);
                                        if (null != item)
                                            item.Select();

                                        // The action clears itself so it runs after one arrange
                                        // only.
                                        panel.PostArrangeAction = null;
                                        this.Focus();
                                    };

                                if (up)
                                    panel.ScrollPageUp();
                                else
                                    panel.ScrollPageDown();
                            }

                            break;
                        }

                    case PropertyGridCommandType.CreateExpandableObject:
                        {
                            PropertyGridPropertyItem propItem = commandParameter as PropertyGridPropertyItem;
                            if (propItem != null)
                                propItem.CreateExpandableObjectInstance();

                            break;
                        }

                    case PropertyGridCommandType.ResetPropertyValue:
                        {
                            PropertyGridPropertyItem propItem = commandParameter as PropertyGridPropertyItem;
                            if (propItem != null)
                            {
                                propItem.ResetValue();
                            }
                            break;
                        }

                    case PropertyGridCommandType.ShowOptionsMenu:
                        {
                            PropertyGridPropertyItem propItem = commandParameter as PropertyGridPropertyItem;
                            if (propItem != null)
                            {

                                ContextMenu optionsMenu = this.OptionsMenu;
                                // A default menu is built only when OptionsMenu is unset. It holds
                                // a single Reset entry wired to ResetPropertyValue for this item,
                                // and it is rebuilt on every call.
                                if (optionsMenu == null)
                                {
                                    // create a context menu because the user has not assigned a menu to be show
                                    // when the options menu is clicked
                                    optionsMenu = new ContextMenu();

                                    // add our reset command
                                    MenuItem item = new MenuItem()
                                    {
                                        Header = PropertyGridUtilities.GetString("OptionsMenu_Reset")
                                    };

                                    // assign a command that the XPG will know how to handle; this is a little
                                    // different than writing it in XAML since you can't pass a to-be existing
                                    // command object into the XamlCommandSourceExtension to set up the binding
                                    var cs = new Synetors.Controls.Editors.Primitives.PropertyGridPropertyItemCommandSource()
                                    {
                                        // assign the reset value command
                                        CommandType = PropertyGridCommandType.ResetPropertyValue,

                                        // pass the property item to our parameter
                                        Parameter = propItem,

                                        // have it handle the menu item's click event
                                        EventName = "Click",

                                        // be sure the xpg receives the command when its handled
                                        Target = this
                                    };
                                    item.SetValue(Synetors.Controls.Commanding.CommandsProperty, new CommandSourceCollection() { cs });                                  

                                    // add the menu item to the options menu
                                    optionsMenu.Items.Add(item);
                                }

                                // get the commands of the options menu updated so that it enables/disables
                                // correctly
                                CommandSourceManager.NotifyCanExecuteChanged(typeof(PropertyGridPropertyItemCommand));

                                // attach it to the context of the property item
                                optionsMenu.DataContext = propItem;

                                // and pop it open
                                optionsMenu.IsOpen = true;
                            }
                            break;
                        }

                    default:
                        {
                            // Unknown commands return false, yet CommandExecuted below is still
                            // raised for them.
                            returnValue = false;
                            break;
                        }
                }

                // CommandExecuted is raised for every command that was not ignored or cancelled,
                // after its case has run.
                this.OnCommandExecuted(new PropertyGridCommandExecutedEventArgs(command, commandParameter, sourceElement));

            }

            return returnValue;
        }

        internal PropertyGenerationOptions GetCurrentGenerationOptions(bool generatingRootItems)
        {
            if (this.PropertyGenerationOptions != null)
                return this.PropertyGenerationOptions;

            // When no options are set, attached and read-only properties are included. The
            // generatingRootItems argument does not affect the result.
            return new PropertyGenerationOptions()
            {
                IncludeAttachedProperties = true,
                IncludeReadOnlyProperties = true
            };
        }

        internal PropertyDescriptor GetPropertyDescriptor(object sourceObject, string property)
        {
            PropertyDescriptorCollection propertyDescriptors = null;

            Dictionary<object, PropertyDescriptorCollection> cache = this.PropertyDescriptorCollectionCache;

            // The cache is keyed by the source object itself. Entries for objects no longer
            // selected are pruned in VerifyPropertyDescriptorCollectionCache, so the cache holds
            // no references to them.
            if (cache.TryGetValue(sourceObject, out propertyDescriptors))
                return propertyDescriptors[property];

            propertyDescriptors = TypeDescriptor.GetProperties(sourceObject);
            this.PropertyDescriptorCollectionCache.Add(sourceObject, propertyDescriptors);

            return propertyDescriptors[property];
        }

        internal void InvalidateLayout()
        {
            if (_propertyGridDescriptionAreaControl != null)
                _propertyGridDescriptionAreaControl.InvalidateMeasure();

            if (_propertyGridFilterAreaControl != null)
                _propertyGridFilterAreaControl.InvalidateMeasure();

            if (this.ItemLayoutPanel != null)
                this.ItemLayoutPanel.InvalidateMeasure();
        }

        /// <summary>
        /// Returns the PropertyGridPropertyItem containing the specified property, as long as it was set via the SelectedObject properties during generation.
        /// </summary>
        /// <param name="sourceObject">The source object being reflected against for editing.</param>
        /// <param name="propertyName">Name of the property on the sourceObject or a defined EditorDefinition name.</param>
        /// <returns>Property matching the criteria or null if none is found.</returns>
        public PropertyGridPropertyItem FindPropertyItem(object sourceObject, string propertyName)
        {
            CoreUtilities.ValidateNotNull(sourceObject, "sourceObject");
            CoreUtilities.ValidateNotEmpty(propertyName, "propertyName");

            // Returns null when nothing is selected.
            if (this.SelectedObject == null || null == this.FlatItemList)
				return null;

            return this.FlatItemList.FindPropertyItem(sourceObject, propertyName);
        }

        /// <summary>
        /// Regenerates the list of properties for the currently selected object(s) and updates the UI.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This method creates a new collection of <see cref="PropertyGridItem"/> instances for the currently selected object(s) by using the current
        /// <see cref="PropertyGenerator"/> to obtain the basic set of properties and then gathering additional 
        /// data for each of these via callbacks to the <see cref="XamPropertyGrid"/> instance, its <see cref="EditorDefinitions"/>, property bag types, 
        /// Dictionaries, etc.
        /// </p>
        /// <p class="body">At this time, this method will result in all the UI such as expanded items, the currently selected item, etc. being restored to its default
        /// state since the collection of objects is regenerated.</p>
        /// </remarks>
        public void RegenerateProperties()
        {
            ProcessSelectedObjectsChanged();
        }

        internal void OnItemCollapsed(PropertyGridItem collapsedItem)
        {
            ResolveSelectionAndFocus(ResolutionTrigger.ItemCollapsed, collapsedItem);
        }

        internal void ProcessKeyDown(KeyEventArgs args)
        {
            var handled = false;

            Key key = PresentationUtilities.GetKey(args);
            ModifierKeys modifiers = Keyboard.Modifiers;

            var state = (long)this.GetCurrentState(PropertyGridStates.All, null);
            var commands = this._commands.GetMatchingCommands(key, modifiers, state);
            if ( null != commands )
            {
                foreach (var command in commands)
                {
                    ExecuteCommand(command, null, this, state, true);
                    handled = true;
                }
            }

            if (handled)
                args.Handled = true;
        }
        
        internal void ResolveNameColumnWidth(bool updateAsync = false, bool givePriorityToNameColumnWidth = false )
        {
            // The first item view that is not quiesced supplies the left edge of the name cell.
            // Its X position relative to the grid is the gap that separates the thumb offset from
            // the name column width.
            var firstItemView = PresentationUtilities.GetVisualDescendant<PropertyGridPropertyItemView>(this, p => PropertyGridItemLayoutPanel.GetIsQuiesced(p) == false);
            double offsetFromRightSide = 0;

            if (firstItemView != null)
                offsetFromRightSide = firstItemView.DisplayNameBorder.TransformToAncestor(this).Transform(new Point(0, 0)).X;

            this.UpdateColumnResizeThumbOffset();

            double newNameColumnWidth = 0;
            // The two quantities are kept in step: ColumnResizeThumbOffset = NameColumnWidth +
            // offsetFromRightSide. For example, a width of 150 and a gap of 30 put the thumb at
            // 180. When NameColumnWidth was set from outside, the width wins and the thumb moves
            // to match. Otherwise the thumb wins and the width is derived from it.
            if (givePriorityToNameColumnWidth)
            {
                this.ColumnResizeThumbOffset = this.NameColumnWidth + offsetFromRightSide;
                // The thumb drag baseline is stored here so the next drag delta starts from the
                // offset just applied rather than from a stale one.
                _columnResizeThumbOffsetLastActual = this.ColumnResizeThumbOffset;
            }
            else
            {
                // For example, a thumb at 180 with a gap of 30 gives a width of 150. The value is
                // written back only when it differs beyond PropertyGridUtilities.DoublesAreClose.
                // This stops the property callback from looping on rounding noise.
                newNameColumnWidth = this.ColumnResizeThumbOffset - offsetFromRightSide;

                if (!PropertyGridUtilities.DoublesAreClose(newNameColumnWidth, this.NameColumnWidth))
                {
                    if (updateAsync)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // The flag tells OnNameColumnWidthPropertyChanged that this set came
                            // from the thumb. The callback then re-resolves with the thumb taking
                            // priority, not the width. It is reset in finally so an exception
                            // cannot leave it stuck.
                            _internallySettingNameColumnWidth = true;

                            try
                            {
                                this.NameColumnWidth = newNameColumnWidth;
                            }
                            finally
                            {
                                _internallySettingNameColumnWidth = false;
                            }
                        }));
                    }
                    else
                    {
                        _internallySettingNameColumnWidth = true;

                        try
                        {
                            this.NameColumnWidth = newNameColumnWidth;
                        }
                        finally
                        {
                            _internallySettingNameColumnWidth = false;
                        }
                    }
                }
            }
        }

        internal void UpdateColumnResizeThumbVisibility(bool visible)
        {
            // The property is written only on a real change, which avoids needless binding
            // updates.
            var newVisiblity = visible ? Visibility.Visible : Visibility.Collapsed;
            if (newVisiblity != this.ColumnResizeThumbVisibility)
                this.ColumnResizeThumbVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ApplyItemFilters()
        {
            // With no items there is nothing to filter, so selection is also left unresolved.
            if (this.FlatItemList.Count < 1)
                return;

            this.FlatItemList.ApplyItemFilters(this.ItemFiltersResolved, true);
            ResolveSelectionAndFocus(ResolutionTrigger.FilterChange);
        }

        private void OnEditorDefinitionsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RegenerateProperties();
        }

        #region XamPropertyGridLoaded

        private void OnXamPropertyGridLoaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;

            // Loaded and Unloaded handlers swap so that exactly one is attached at a time, and
            // reloading regenerates the properties.
            this.Loaded -= new RoutedEventHandler(OnXamPropertyGridLoaded);
            this.Unloaded += new RoutedEventHandler(OnXamPropertyGridUnloaded);

            if (this.SelectedObjects != null)
                ProcessSelectedObjectsChanged(true);
        }

        private void OnXamPropertyGridUnloaded(object sender, RoutedEventArgs e)
        {
            this._isLoaded = false;

            this.Unloaded -= new RoutedEventHandler(OnXamPropertyGridUnloaded);
            this.Loaded += new RoutedEventHandler(OnXamPropertyGridLoaded);
        } 
        #endregion // XamPropertyGridLoaded

        #region ColumnResizeThumb_DragDelta

        private void OnColumnResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The thumb sets its RenderTransform x offset value, we need to detect
            // changes in that value, validate it and update the ColumnResizeThumbOffset's
            // offset value with the result of this method

            _columnResizeThumbOffsetLastActual = NormalizeColumnResizeThumbOffsetValue(
                ((TranslateTransform)_columnResizeThumb.RenderTransform).X + e.HorizontalChange);

            // Order matters here. The thumb offset must be published before ResolveNameColumnWidth
            // reads it to derive the new width.
            this.UpdateColumnResizeThumbOffset();

            this.ResolveNameColumnWidth();
        }
        #endregion // ColumnResizeThumb_DragDelta

        #region ProcessSelectedObjectsChanged

        private void ProcessSelectedObjectsChanged(bool forceIsLoadedTrue = false)
        {
            // Generation is deferred until Loaded. OnXamPropertyGridLoaded passes true because
            // _isLoaded has just been set.
            if (this._isLoaded == false && forceIsLoadedTrue == false)
                return;

            // Selection is cleared without resolution so that no default is picked against the old
            // item list.
            this.SetSelectedItemWithNoResolution(null);

            // let's make sure we're not holding onto any PropertyDescriptorCollection's that we dont' need to any longer
            this.VerifyPropertyDescriptorCollectionCache();

            // Category sort orders are read from the selected object's type, so a new selection
            // must drop them. They are rebuilt lazily by UpdateCustomCategorySortOrders.
            this._customCategorySortOrders = null;

            if (this.SelectedObjects != null && this.SelectedObjects.Count() > 0)
            {
                PropertyGeneratorBase generator = this.PropertyGeneratorResolved;

                List<PropertyGridPropertyItem>[] propertyItemLists = new List<PropertyGridPropertyItem>[this.SelectedObjects.Length];
                for (int i = 0; i < this.SelectedObjects.Length; i++)
                {
                    propertyItemLists[i] = generator.GenerateProperties(this.SelectedObjects[i], this.GetCurrentGenerationOptions(true), null);
                    foreach (PropertyGridPropertyItem item in propertyItemLists[i])
                    {
                        // Each generated item is bound to this grid before the lists are merged.
                        item.PropertyGrid = this;
                    }
                }
                _currentGeneratedPropertyItems = new List<PropertyGridItem>(this.MergePropertyLists(propertyItemLists));
            }
            else
            {
                _currentGeneratedPropertyItems = null;
            }

            this.UpdateItemListsFromCurrentGeneratedPropertyItems(true);
        }

        #endregion // ProcessSelectedObjectsChanged

        #region ResolveScrollBarVisibility

        private void ResolveScrollBarVisibility()
        {
        }
        #endregion // ResolveScrollBarVisibility

        #region ResolveSelectionAndFocus

        private void ResolveSelectionAndFocus(ResolutionTrigger resolutionTrigger, PropertyGridItem collapsedItem = null)
        {
            // we don't want this code to run when in design mode
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            // This guard stops re-entry. Setting SelectedItem below fires
            // OnSelectedItemPropertyChanged, which would call back into this method.
            if (_resolvingSelectedItemAndFocus == true)
                return;

            _resolvingSelectedItemAndFocus = true;

            try
            {
                // The early return still runs the finally block, so the guard flag is always
                // reset.
                if (resolutionTrigger == ResolutionTrigger.ItemCollapsed && collapsedItem == null)
                    return;

                PropertyGridItem oldSelectedItemResolved = this.SelectedItemResolved;
                PropertyGridItem newSelectedItemResolved = null;
                PropertyGridItem selectedItem = this.SelectedItem;

                // if we're in the process of collapsing an item, and the currently selected item
                // is a descendent of that item, remember it and use it as the newselected item
                if (newSelectedItemResolved == null && resolutionTrigger == ResolutionTrigger.ItemCollapsed &&
                    oldSelectedItemResolved != null &&
                    collapsedItem.GetIsItemDescendant(oldSelectedItemResolved))
                {
                    newSelectedItemResolved = collapsedItem;
                }

                // first let's see if something is already explicitly selected
                // due to user or property interaction, if so, verify that it's visible
                // and let's use that
                if (newSelectedItemResolved == null && selectedItem != null)
                {
                    // Always invoke IsDisplayableResolved before accessing the ParentItem if IsDisplayableResolved
                    // is true, such that if not already done so, the parent items get setup. IsDisplayable property
                    // will trigger the parents to setup the children.
                    if ( ! selectedItem.IsDisplayableResolved )
                        {
                        // we can't display the item…let's expand the parent item(s)
                        for (PropertyGridItem parentItem = selectedItem.ParentItem; parentItem != null; parentItem = parentItem.ParentItem)
                        {
                            if (parentItem.IsExpandableResolved == true &&
                                parentItem.IsExpanded == false)
                                parentItem.IsExpanded = true;
                        }
                    }

                    if (selectedItem.IsDisplayableResolved)
                    {
                        // Categories exist as selectable rows only in categorized mode. In
                        // alphabetical mode a category selection resolves to nothing and falls
                        // through to the defaults below.
                        if (selectedItem.ItemType == ItemType.Category)
                        {
                            // we can select categories
                            if (this.IsCategorized)
                                newSelectedItemResolved = selectedItem;
                        }
                        else
                            newSelectedItemResolved = selectedItem;
                    }
                }

                // if we don't have a resolved item yet and we don't have a selection
                // let's attempt to locate the default property
                if (newSelectedItemResolved == null && this.SelectedObjects != null && _currentGeneratedPropertyItems != null && this.FlatItemList.Count > 0)
                {
                    if (this.SelectedObjects != null && this.SelectedObjects.Length > 0)
                    {
                        // See if the object has the DefaultProperty attribute applied,
                        // if so, let's use the property specified as the first selected item
                        string defaultPropertyName = ReflectionExtensions.DefaultPropertyAttributeValue(this.SelectedObjects[0].GetType());

                        if (!string.IsNullOrEmpty(defaultPropertyName))
                        {
                            PropertyGridItem defaultPropItem = this.FlatItemList.FirstOrDefault<PropertyGridItem>(
                                delegate(PropertyGridItem i)
                                {
                                    return i.ItemType == ItemType.Property &&
                                        i.DisplayName == defaultPropertyName;
                                });

                            if (defaultPropItem != null)
                                newSelectedItemResolved = defaultPropItem;
                        }
                    }

                    // then let's just attempt to locate the first property in the list
                    if (newSelectedItemResolved == null)
                        newSelectedItemResolved = this.FlatItemList.GetFirstOrLastDisplayableItem(true);
                }

                // we've located a new resolved item, update/trigger all the necessary updating
                if (oldSelectedItemResolved != newSelectedItemResolved)
                {
                    // SelectedItemResolved is assigned before SelectedItem. When the SelectedItem
                    // change re-enters, this method is guarded, so the resolved value is already
                    // final.
                    this.SelectedItemResolved = newSelectedItemResolved;

                    // notify the old one of its change
                    if (null != oldSelectedItemResolved)
                        oldSelectedItemResolved.IsSelected = false;

                    // notify the new one of its change
                    if (null != newSelectedItemResolved)
                        newSelectedItemResolved.IsSelected = true;

                    // change the items being presented before RaiseSelectedItemChanged below so the
                    // property is in sync once that code is called.
                    if (this.SelectedItem != newSelectedItemResolved)
                        this.SelectedItem = newSelectedItemResolved;

                    this.RaiseSelectedItemChanged(new SelectedItemChangedEventArgs(oldSelectedItemResolved, newSelectedItemResolved));
                }

                // If focus was previously in the grid (which will be the case on this calls when
                // the filter text was changed) then set the focus back to the control.
                if (this.IsKeyboardFocusWithin && null != _propertyGridFilterAreaControl && false == _propertyGridFilterAreaControl.IsKeyboardFocusWithin)
                    this.Focus();

                // Make sure the newly selected item is in view.
                //
                if (null != this.ItemLayoutPanel && null != newSelectedItemResolved && newSelectedItemResolved.IsDisplayableResolved)
                {
                    this.ItemLayoutPanel.InvalidateArrange();
                    Action action = null;
                    // The item is scrolled into view once after the next arrange, and again on the
                    // dispatcher. The second pass covers a FlatItemList rebuilt during measure,
                    // which leaves the first pass without a realized element.
                    action = () =>
                        {
                            this.EnsureItemIsInView(newSelectedItemResolved, false);
                            this.ItemLayoutPanel.PostArrangeAction = null;
                            // The dispatcher pass runs after the action has cleared
                            // PostArrangeAction, so it does not re-arm itself.
                            this.Dispatcher.BeginInvoke((Action)(() => this.EnsureItemIsInView(newSelectedItemResolved, false)));
                        };

                    // Schedule the ensure item is in view to happen after the layout has been arranged. The problem is that
                    // if we try to scroll the item into view right when there is a sort change, the FlatItemList gets recreated
                    // in the XamPropertyGridItemLayoutPanel.MeasureOverride, so we'll have a cached PropertyGridPropertyItem,
                    // but the list will have new instances of the items, and GetRecyclingElement(cachedPropertyGridPropertyItem)
                    // will return null, which means we wont have an view/element to perform the scrolling with.
                    this.ItemLayoutPanel.PostArrangeAction = action;
                }

                // notify XPG's command sources
                CommandSourceManager.NotifyCanExecuteChanged(typeof(PropertyGridCommand));
                CommandSourceManager.NotifyCanExecuteChanged(typeof(PropertyGridPropertyItemCommand));
            }
            finally
            {
                _resolvingSelectedItemAndFocus = false;
            }
        }
        #endregion // ResolveSelectionAndFocus

        #region SetSelectedItemWithNoResolution

        private void SetSelectedItemWithNoResolution(PropertyGridItem selectedItem)
        {
            _bypassSelectionResolution = true;

            try
            {
                this.SelectedItem = this.SelectedItemResolved = selectedItem;
            }
            finally
            {
                _bypassSelectionResolution = false;
            }
        }
        #endregion // SetSelectedItemWithNoResolution

        #region UpdateColumnResizeThumbOffset

        private void UpdateColumnResizeThumbOffset()
        {
            double offset = this.NormalizeColumnResizeThumbOffsetValue(_columnResizeThumbOffsetLastActual);

            this.ColumnResizeThumbOffset = offset;
        }
        #endregion // UpdateColumnResizeThumbOffset

        #region UpdateColumnResizeThumbLimits

        private void UpdateColumnResizeThumbLimits()
        {
            //: DesiredSize is the Panel's overall size (any margin/padding has been taken into account)
            //: ActualWidth is the Column Width of the Panel
            if (this.DesiredSize.Width > 0 && this.ActualWidth > 0)
            {
                // The thumb may move no closer than 95 to the right edge. For example, an
                // ActualWidth of 400 gives a max of 305. Math.Max keeps the max at least 95 when
                // the grid is narrower than 190, so for an ActualWidth of 150 the max is 95, not
                // -> -45 negative.
                _columnResizeThumbOffsetMax = Math.Max(COLUMN_RESIZE_OFFSET_PADDING_RIGHT,
                    this.ActualWidth - COLUMN_RESIZE_OFFSET_PADDING_RIGHT);
            }
            else
            {
                // the XPG hasn't been laid out yet, set _columnResizeThumbOffsetMax to proper
                // value
                _columnResizeThumbOffsetMax = NAME_COLUMN_DEFAULT_WIDTH;
            }

            // The min is always 75, and the computed max is always at least 95. The clamp range
            // therefore never inverts.
            _columnResizeThumbOffsetMin = COLUMN_RESIZE_OFFSET_PADDING_LEFT;
        }

        private void UpdateCustomCategorySortOrders()
        {
            if (_customCategorySortOrders != null)
                return;

            _customCategorySortOrders = new Dictionary<string, int>(10);

            // Precondition: SelectedObjects is not empty. This holds because categorizing only
            // runs when generated items exist, and those exist only for a non-empty selection.
            // Only the first object's type is consulted.
            var attributeData = CustomAttributeData.GetCustomAttributes(this.SelectedObjects[0].GetType());
            foreach (var attr in attributeData)
            {
                Type declaringType = attr.Constructor.DeclaringType;

                // The attribute is matched by type name alone, so a CategorySortOrder attribute
                // from any namespace is accepted.
                if (declaringType.Name != "CategorySortOrder" && declaringType.Name != "CategorySortOrderAttribute")
                    continue;

                if (attr.ConstructorArguments.Count == 2)
                {
                    bool foundString = false, foundInt = false;
                    CustomAttributeTypedArgument stringArg = default(CustomAttributeTypedArgument),
                        intArg = default(CustomAttributeTypedArgument);

                    // The string and int constructor arguments may appear in either order.
                    for (int i = 0; i < 2; i++)
                    {
                        var arg = attr.ConstructorArguments[i];
                        if (arg.ArgumentType == typeof(string))
                        {
                            stringArg = arg;
                            foundString = true;
                        }
                        else if (arg.ArgumentType == typeof(int))
                        {
                            intArg = arg;
                            foundInt = true;
                        }
                    }

                    if (foundString)
                    {
                        if (foundInt)
                        {
                            try
                            {
                                // The catch discards duplicate category names, so the first
                                // attribute read for a name wins.
                                _customCategorySortOrders.Add((string)stringArg.Value, (int)intArg.Value);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
        }

        private void UpdateItemListsFromCurrentGeneratedPropertyItems(bool generatedPropertyItemsAreNew)
        {
            List<PropertyGridItem> propertyAndCategoryItems = null;

            if (_currentGeneratedPropertyItems != null)
            {
                if (this.IsCategorized)
                    propertyAndCategoryItems = this.CategorizePropertyList(_currentGeneratedPropertyItems);
                else
                    propertyAndCategoryItems = _currentGeneratedPropertyItems;
            }

            // With no generated items, both the public Items collection and the flat list are
            // emptied, and the flat items are disposed.
            if (propertyAndCategoryItems == null)
            {
                _items.BeginUpdate();
                _items.Clear();
                _items.EndUpdate();

                this.FlatItemList.BeginUpdate();
                this.FlatItemList.ClearAndDisposeItems();
                this.FlatItemList.EndUpdate(null);
            }
            else
            {
                if (this.IsCategorized)
                {
                    // categories are sorted with CategorySortComparerResolved
                    propertyAndCategoryItems = propertyAndCategoryItems.OrderBy(i => (PropertyGridCategoryItem)i, this.CategorySortComparerResolved).ToList();
                }
                else
                {
                    // properties sort explicitly based on PropertySortComparerResolved which may use the BrowsableOrder
                    propertyAndCategoryItems = propertyAndCategoryItems.OrderBy(i => (PropertyGridPropertyItem)i, this.PropertySortComparerResolved).ToList();
                }

                _items.BeginUpdate();
                _items.Clear();
                _items.AddRange(propertyAndCategoryItems);
                _items.EndUpdate();

                this.FlatItemList.PopulateFromGeneratedItems(propertyAndCategoryItems, generatedPropertyItemsAreNew);
            }

            this.FlatItemList.InvalidateAggregateInfoOnAllNodes();

            // PropertiesGenerated fires only for a fresh generation that produced items. A
            // re-sort, or an empty result, does not raise it.
            if (generatedPropertyItemsAreNew && this.FlatItemList.Count > 0)
                RaisePropertiesGenerated(new PropertiesGeneratedEventArgs());

            // Resolution runs last, after both lists hold the new items.
            this.ResolveSelectionAndFocus(ResolutionTrigger.SelectedObjectsChanged);
        }

        private List<PropertyGridPropertyItem> MergePropertyLists(List<PropertyGridPropertyItem>[] propertyLists)
        {
            //: go through the properties and find the property items that
            //: are common to every item in the merge

            if (propertyLists == null || propertyLists.Length < 1)
                throw new ArgumentException("propertyLists parameter cannot be empty/null in MergePropertyLists!");

            //: if the propertyLists only contains 1 item, merge functionality is not required,
            //: we can just return the single propertyList
            if (propertyLists.Length == 1)
                return propertyLists[0];

            //: otherwise, we are dealing with a real 'merge' going on...
            Dictionary<string, PropertyGridPropertyItem>[] propertyLookupsByPropName = new Dictionary<string, PropertyGridPropertyItem>[propertyLists.Length];

            //: create a dictionary for each propertyItem list that can quickly find the property by name
            for (int i = 0; i < propertyLists.Length; i++)
            {
                Dictionary<string, PropertyGridPropertyItem> lookup = new Dictionary<string, PropertyGridPropertyItem>();
                propertyLookupsByPropName[i] = lookup;

                foreach (PropertyGridPropertyItem item in propertyLists[i])
                {
                    item.ResolvePropertyKind();

                    // Properties from different objects are matched on name, type, read-only flag,
                    // kind and type-converter flag together. For example,
                    // "Width|System.Double|False|<kind>|False". ResolvePropertyKind must run first
                    // because PropertyKind.Value is read here. Two items in one list with the same
                    // key make Add throw.
                    lookup.Add(item.PropertyName + "|" + item.PropertyType.ToString() + "|" + item.IsReadOnly.ToString() + "|" + item.PropertyKind.Value.ToString() + "|" + item.IsTypeConverterCustomProperty.ToString(), item);
                }
            }

            //: find the property that is common to every one of the propertylists...
            //: we'll locate the property in this list and use it as our key above all others...
            Dictionary<string, PropertyGridPropertyItem> lookupWithFewestProps = null;
            {
                // The list with the fewest properties bounds the result, because a property can be
                // common to all lists only if it appears in the smallest one.
                int lowestCount = Int32.MaxValue;
                for (int i = 0; i < propertyLookupsByPropName.Count(); i++)
                {
                    int count = propertyLookupsByPropName[i].Count;
                    if (count < lowestCount)
                    {
                        lookupWithFewestProps = propertyLookupsByPropName[i];
                        lowestCount = count;
                    }
                }
            }

            //: using this list, iterate and find all the properties that are common to *all* of the propertyLists...
            {
                List<string> commonProp = new List<string>();

                foreach (string propKey in lookupWithFewestProps.Keys)
                {
                    bool commonPropertyFound = false;
                    for (int i = 0; i < propertyLookupsByPropName.Count(); i++)
                    {
                        Dictionary<string, PropertyGridPropertyItem> lookup = propertyLookupsByPropName[i];

                        if (lookup == lookupWithFewestProps)
                            continue;

                        if (lookup.ContainsKey(propKey) == false)
                        {
                            // The flag is set when some list lacks the key. Only keys present in
                            // every list are kept in commonProp.
                            commonPropertyFound = true;
                            break;
                        }
                    }

                    if (commonPropertyFound == false)
                        commonProp.Add(propKey);
                }

                {
                    // we now have the list of properties - let's merge them...
                    List<PropertyGridPropertyItem> mergedList = new List<PropertyGridPropertyItem>(commonProp.Count);
                    {
                        for (int i = 0; i < commonProp.Count; i++)
                        {
                            string propKey = commonProp[i];
                            PropertyGridPropertyItem mergedPropItem = new PropertyGridPropertyItem();
                            bool cancelMerge = false;

                            for (int j = 0; j < propertyLookupsByPropName.Count(); j++)
                            {
                                PropertyGridPropertyItem propertyToMerge;
                                if (propertyLookupsByPropName[j].TryGetValue(propKey, out propertyToMerge))
                                {
                                    // If any object's copy is not mergable, the whole property is
                                    // dropped from the merged list, not just that copy.
                                    if (propertyToMerge.IsMergable == false)
                                    {
                                        cancelMerge = true;
                                        break;
                                    }

                                    mergedPropItem.MergedChildren.Add(propertyToMerge);
                                }
                            }

                            if (cancelMerge == false)
                            {
                                // The merged item is initialized only after all its per-object
                                // children are added.
                                mergedPropItem.InitializeFromMergedChildren();

                                mergedList.Add(mergedPropItem);
                            }
                        }

                        return mergedList;
                    }
                }
            }
        }

        private double NormalizeColumnResizeThumbOffsetValue(double offset)
        {
            // The limits are recomputed on every call because ActualWidth changes with each resize
            // of the grid.
            this.UpdateColumnResizeThumbLimits();

            // clamp the value to the min/max limits
            if (offset < _columnResizeThumbOffsetMin)
                offset = _columnResizeThumbOffsetMin;

            if (offset > _columnResizeThumbOffsetMax)
                offset = _columnResizeThumbOffsetMax;

            return offset;
        }

        private void VerifyPropertyDescriptorCollectionCache()
        {
            if (this.SelectedObjects == null || this.SelectedObjects.Count() < 1)
                this.PropertyDescriptorCollectionCache.Clear();
            else
            {
                List<object> keys = this.PropertyDescriptorCollectionCache.Keys.ToList();
                foreach (var key in keys)
                {
                    // Keys are copied to a list first because entries are removed while iterating.
                    if (!this.SelectedObjects.Contains(key))
                        this.PropertyDescriptorCollectionCache.Remove(key);
                }
            }
        }
        #endregion // UpdateItemListsFromCurrentGeneratedPropertyItems
        #endregion // Private Methods

        #region Fields

        #region Private Fields

        #region Static / Const

        private const string ItemLayoutPanel_PartName = "PART_ItemLayoutPanel";
        private const string PropertyGridFilterAreaControl_PartName = "PART_PropertyGridFilterAreaControl";
        private const string PropertyGridDescriptionAreaControl_PartName = "PART_PropertyGridDescriptionAreaControl";
        private const string VerticalScrollBar_PartName = "PART_VerticalScrollBar";
        private const string NameColumnDragThumb_PartName = "PART_NameColumnDragThumb";
        private const string DescriptionAreaSplitter_PartName = "PART_DescriptionAreaSplitter";

        private const double COLUMN_RESIZE_OFFSET_PADDING_LEFT = 75d;
        private const double COLUMN_RESIZE_OFFSET_PADDING_RIGHT = 95d;
        private const double NAME_COLUMN_DEFAULT_WIDTH = 150d;

        #endregion // Static / Const

        #region Template Parts

        private PropertyGridItemLayoutPanel _itemLayoutPanel = null;
        private PropertyGridFilterAreaControl _propertyGridFilterAreaControl = null;
        private PropertyGridDescriptionAreaControl _propertyGridDescriptionAreaControl = null;
        private System.Windows.Controls.Primitives.Thumb _columnResizeThumb = null;

        #endregion // Template Parts

        private double _columnResizeThumbOffsetMin;
        private double _columnResizeThumbOffsetMax;
        private Synetors.Collections.ObservableCollectionExtended<PropertyGridItem> _items;

        PropertyGeneratorBase _defaultPropertyGenerator = null;

        private bool _selectedObjectsProcessingInProgress = false;
        private List<PropertyGridItem> _currentGeneratedPropertyItems;
        private PropertyGenerationOptions _propertyGenerationOptions = null;

        private FlatItemList _flatItemList = null;
        private ScrollBarInfoMediator _scrollBarInfoMediator = null;

        // since we get and hold references to the XPGCollectionAssociate's, we can, in turn, end up holding references to the underlying objects being
        // reflected against including the objects referenced by their relationed collection. This can lead to memory leaks if the XPG is holding onto
        // objects that are no longer needed.
        private Dictionary<object, PropertyDescriptorCollection> _propertyDescriptorCollectionCache = null;
        private PropertyGridCommandsHelper _commands;

        private bool _isLoaded = false;

        System.Collections.Generic.IComparer<PropertyGridCategoryItem> _categorySortComparer;
        private System.Collections.Generic.IComparer<PropertyGridPropertyItem> _propertySortComparer;

        private System.Collections.Generic.Dictionary<string, int> _customCategorySortOrders = null;

        #endregion // Private Fields

        #endregion // Fields

        #region Enums

        private enum ResolutionTrigger
        {
            SortChange,
            SelectionChange,
            FilterChange,
            ItemCollapsed,
            SelectedObjectsChanged
        }

        #endregion // Enums

        #region Command Support

        private void HandleFrameworkCommandExecute(PropertyGridCommandType propertyGridCommandType, ExecutedRoutedEventArgs e)
        {
            var command = new Synetors.Controls.Editors.Primitives.PropertyGridCommand(propertyGridCommandType);
            command.Execute(this);
        }

        private void HandleFrameworkCommandCanExecute(PropertyGridCommandType propertyGridCommandType, CanExecuteRoutedEventArgs e)
        {
            var command = new Synetors.Controls.Editors.Primitives.PropertyGridCommand(propertyGridCommandType);
            e.CanExecute = command.CanExecute(this);

            // When the grid cannot run the command, routing continues so an ancestor may handle
            // it.
            if (!e.CanExecute)
                e.ContinueRouting = true;
        }


        private static void InitializeHandlersForFrameworkCommands()
        {
            RegisterClassCommandBinding(ComponentCommands.MoveToHome, PropertyGridCommandType.MoveToHome);
            RegisterClassCommandBinding(ComponentCommands.MoveToEnd, PropertyGridCommandType.MoveToEnd);
            RegisterClassCommandBinding(ComponentCommands.MoveToPageUp, PropertyGridCommandType.ScrollPageUp);
            RegisterClassCommandBinding(ComponentCommands.MoveToPageDown, PropertyGridCommandType.ScrollPageDown);
            RegisterClassCommandBinding(ComponentCommands.MoveUp, PropertyGridCommandType.SelectPreviousItem);
            RegisterClassCommandBinding(ComponentCommands.MoveDown, PropertyGridCommandType.SelectNextItem);

            // Also handle ComponentCommands.ScrollPageDown and ComponentCommands.ScrollPageUp.
            // 
            RegisterClassCommandBinding(ComponentCommands.ScrollByLine, PropertyGridCommandType.ScrollLineUp);
            RegisterClassCommandBinding(ComponentCommands.ScrollPageDown, PropertyGridCommandType.ScrollPageDown);
            RegisterClassCommandBinding(ComponentCommands.ScrollPageUp, PropertyGridCommandType.ScrollPageUp);
        }

        private static void RegisterClassCommandBinding(RoutedUICommand applicationCommand, PropertyGridCommandType propertyGridCommandType)
        {
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(XamPropertyGrid), new CommandBinding(
                applicationCommand, delegate(object o, ExecutedRoutedEventArgs e)
                    {
                        (o as XamPropertyGrid).HandleFrameworkCommandExecute(propertyGridCommandType, e);
                    }, delegate(object o, CanExecuteRoutedEventArgs e)
                    {
                        (o as XamPropertyGrid).HandleFrameworkCommandCanExecute(propertyGridCommandType, e);
                    }));
        }

        #endregion Command Support

        #region Events

        #region CommandExecuted
        /// <summary>
        /// Triggered when a command has been executed.
        /// </summary>
        /// <seealso cref="PropertyGridCommandExecutedEventArgs"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<PropertyGridCommandExecutedEventArgs> CommandExecuted;

        /// <summary>
        /// Invokes the <see cref="CommandExecuted"/> event.
        /// </summary>
        /// <param name="e">Contains the event arguments.</param>
        protected virtual void OnCommandExecuted(PropertyGridCommandExecutedEventArgs e)
        {
            EventHandler<PropertyGridCommandExecutedEventArgs> handler = this.CommandExecuted;
            if (handler != null)
                handler(this, e);
        }
        #endregion // CommandExecuted

        #region CommandExecuting
        /// <summary>
        /// Triggered just before a command is executed.
        /// </summary>
        /// <seealso cref="PropertyGridCommandExecutingEventArgs"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<PropertyGridCommandExecutingEventArgs> CommandExecuting;

        /// <summary>
        /// Invokes the <see cref="CommandExecuting"/> event.
        /// </summary>
        /// <param name="e">Contains the event arguments.</param>
        protected virtual void OnCommandExecuting(PropertyGridCommandExecutingEventArgs e)
        {
            EventHandler<PropertyGridCommandExecutingEventArgs> handler = this.CommandExecuting;
            if (handler != null)
                handler(this, e);
        }
        #endregion // CommandExecuting

        #region PropertiesGenerated
        /// <summary>
        /// Invoked any time the collection of properties has been generated for the SelectedObject or SelectedObjects.
        /// </summary>
        /// <param name="args">Contains the event arguments.</param>
        protected virtual void OnPropertiesGenerated(PropertiesGeneratedEventArgs args)
        {
            EventHandler<PropertiesGeneratedEventArgs> handler = this.PropertiesGenerated;
            if (handler != null)
                handler(this, args);
        }

        internal void RaisePropertiesGenerated(PropertiesGeneratedEventArgs args)
        {
            this.OnPropertiesGenerated(args);
        }

        /// <summary>
        /// Triggered when the collection of properties has been generated for the SelectedObject or SelectedObjects.
        /// </summary>
        /// <seealso cref="PropertiesGeneratedEventArgs"/>
        public event EventHandler<PropertiesGeneratedEventArgs> PropertiesGenerated;
        #endregion // PropertiesGenerated

        #region PropertyItemValueChanged
        /// <summary>
        /// Invoked when a property item value has been changed.
        /// </summary>
        /// <param name="args">Contains the event arguments.</param>
        protected virtual void OnPropertyItemValueChanged(PropertyItemEventArgs args)
        {
            EventHandler<PropertyItemEventArgs> handler = this.PropertyItemValueChanged;
            if (handler != null)
                handler(this, args);
        }

        internal void RaisePropertyItemValueChanged(PropertyItemEventArgs args)
        {
            this.OnPropertyItemValueChanged(args);
        }

        /// <summary>
        /// Triggered when a property item value has been changed.
        /// </summary>
        /// <seealso cref="PropertyItemEventArgs"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<PropertyItemEventArgs> PropertyItemValueChanged;
        #endregion // PropertyItemValueChanged

        #region PropertyItemValueChanging
        /// <summary>
        /// Invoked when a property item value is about to be changed.
        /// </summary>
        /// <param name="args">Contains the event arguments.</param>
        protected virtual void OnPropertyItemValueChanging(PropertyItemEventArgs args)
        {
            EventHandler<PropertyItemEventArgs> handler = this.PropertyItemValueChanging;
            if (handler != null)
                handler(this, args);
        }

        internal void RaisePropertyItemValueChanging(PropertyItemEventArgs args)
        {
            this.OnPropertyItemValueChanging(args);
        }

        /// <summary>
        /// Triggered before a property item value has been changed.
        /// </summary>
        /// <seealso cref="PropertyItemEventArgs"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<PropertyItemEventArgs> PropertyItemValueChanging;
        #endregion // PropertyItemValueChanging

        #region SelectedItemChanged
        /// <summary>
        /// Invoked when the <see cref="SelectedItem"/> has been changed.
        /// </summary>
        /// <param name="args">Contains the event arguments.</param>
        protected virtual void OnSelectedItemChanged(SelectedItemChangedEventArgs args)
        {
            EventHandler<SelectedItemChangedEventArgs> handler = this.SelectedItemChanged;
            if (handler != null)
                handler(this, args);
        }

        internal void RaiseSelectedItemChanged(SelectedItemChangedEventArgs args)
        {
            this.OnSelectedItemChanged(args);
        }

        /// <summary>
        /// Triggered when the <see cref="SelectedItem"/> has been changed.
        /// </summary>
        /// <remarks>
        /// <p class="body">In addition to the actions that directly changes the selected item, such as the user selecting a new property item,
        /// actions that change the SelectedObject/SelectedObjects may also result in an implicit change of the selected item.</p>
        /// </remarks>
        /// <seealso cref="SelectedItemChangedEventArgs"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;
        #endregion // SelectedItemChanged

        #region SelectedObjectsChanged
        /// <summary>
        /// Invoked when the <see cref="SelectedObject"/> or <see cref="SelectedObjects"/> properties have been changed.
        /// </summary>
        /// <param name="args">Contains the event arguments.</param>
        protected virtual void OnSelectedObjectsChanged(SelectedObjectsChangedEventArgs args)
        {
            EventHandler<SelectedObjectsChangedEventArgs> handler = this.SelectedObjectsChanged;
            if (handler != null)
                handler(this, args);
        }

        internal void RaiseSelectedObjectsChanged(SelectedObjectsChangedEventArgs args)
        {
            this.OnSelectedObjectsChanged(args);
        }

        /// <summary>
        /// Triggered when the source object(s) of the XamPropertyGrid has been changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<SelectedObjectsChangedEventArgs> SelectedObjectsChanged;
        #endregion // SelectedObjectsChanged

        #endregion // Events
        #region ICommandTarget

        object ICommandTarget.GetParameter(Synetors.Controls.CommandSource source)
        {
            if (source.Command is Synetors.Controls.Editors.Primitives.PropertyGridCommand ||
                source.Command is Synetors.Controls.Editors.Primitives.PropertyGridPropertyItemCommand)
            {
                // Grid commands take the grid itself as their parameter, and other commands get no
                // parameter.
                return this;
            }
            else
            {
                return null;
            }
        }

        bool ICommandTarget.SupportsCommand(System.Windows.Input.ICommand command)
        {
            return
                command is Synetors.Controls.Editors.Primitives.PropertyGridCommand ||
                command is Synetors.Controls.Editors.Primitives.PropertyGridPropertyItemCommand;
        }

        #endregion
    }
}
