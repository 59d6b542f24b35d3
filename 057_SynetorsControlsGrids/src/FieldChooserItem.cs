using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Olap;
using IOlapElement = Synetors.Olap.Data.IOlapElement;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Represents an item in a FieldChooserGroup contained by a FieldChooser.
    /// </summary>
    /// <seealso cref="Synetors.Controls.Grids.FieldChooser"/>
    [TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
    public class FieldChooserItem : ContentControl, INotifyPropertyChanged
    {
        /// <summary>
        /// This records whether CaptureMouse succeeded on button down, so button up releases
        /// capture only when this item actually took it.
        /// </summary>
        private bool _isCaprtureMouse;

        #region Member Variables
        /// <summary>
        /// Identifies the <see cref="FieldOrdinal"/> DependencyProperty.
        /// </summary>
        /// <seealso cref="FieldOrdinal"/>
        public static readonly DependencyProperty FieldOrdinalProperty = DependencyProperty.Register(
            "FieldOrdinal",
            typeof(int),
            typeof(FieldChooserItem),
            new PropertyMetadata(-1));

        /// <summary>
        /// Identifies the <see cref="FieldUniqueName"/> DependencyProperty.
        /// </summary>
        /// <seealso cref="FieldUniqueName"/>
        public static readonly DependencyProperty FieldUniqueNameProperty = DependencyProperty.Register(
            "FieldUniqueName",
            typeof(string),
            typeof(FieldChooserItem),
            null);

        /// <summary>
        /// Identifies the <see cref="IsSelected"/> DependencyProperty.
        /// </summary>
        /// <seealso cref="IsSelected"/>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected",
            typeof(bool),
            typeof(FieldChooserItem),
            new PropertyMetadata(OnIsSelectedChanged));

        #region Event members

        /// <summary>
        /// This is the backing delegate for PropertyChanged. The event accessors below update it
        /// without a lock.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        #endregion Event members

        #endregion Member Variables

        #region Constructor

        static FieldChooserItem()
        {
            // These resolvers give the name compared against FieldUniqueName. Measures use the
            // measure's unique name and filters use the hierarchy's unique name. Each cast assumes
            // the matching type, which ResolveNameOfItem checks before calling.
            measureNameResolver = f => ((IMeasureViewModel)f).Measure.UniqueName;
            filterNameResolver = f => ((IFilterViewModel)f).Hierarchy.UniqueName;
        }

        /// <summary>
        /// Creates a new instance of a FieldChooserItem control.
        /// </summary>
        public FieldChooserItem()
        {
            DefaultStyleKey = typeof(FieldChooserItem);
            // Returning to Normal whenever IsEnabled changes keeps a MouseOver state from staying
            // on an item that was disabled under the pointer.
            this.IsEnabledChanged += FieldChooserItem_IsEnabledChanged;
        }

        #endregion Constructor

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when the value of a property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // This is a compare-and-swap loop. It combines the handler with a snapshot and
                // retries if another thread replaced the field in between, so no concurrent
                // subscription is lost.
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                // This follows the same retry pattern. Removing a handler that was never added
                // leaves the list unchanged, because Delegate.Remove returns the source.
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, handler2);
                }
                while (handler != handler2);
            }
        }
        #endregion INotifyPropertyChanged

        #region Properties

        #region Public

        #region ChooserGroup

        /// <summary>
        /// Gets the FieldChooserGroup that contains this FieldChooserItem.
        /// </summary>
        /// <value>
        /// A reference to the FieldChooserGroup that contains this FieldChooserItem.
        /// </value>
        public FieldChooserGroup ChooserGroup
        {
            get;
            internal set;
        }

        #endregion ChooserGroup

        #region IsSelected

        /// <summary>
        /// Gets or sets a value indicating whether this FieldChooserItem is selected.
        /// </summary>
        /// <value>
        /// <b>true</b> if this FieldChooserItem is selected, <b>false</b> if not.  The default is <b>false</b>.
        /// </value>
        /// <seealso cref="IsSelectedProperty"/>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        #endregion IsSelected

        #region FieldUniqueName

        /// <summary>
        /// Gets or sets the unique name of the field associated with the FieldChooserItem.
        /// </summary>
        /// <value>
        /// The unique name of the field associated with the FieldChooserItem.  The default is <b>null</b>.
        /// </value>
        /// <seealso cref="IOlapElement.UniqueName"/>
        /// <seealso cref="FieldUniqueNameProperty"/>
        public string FieldUniqueName
        {
            get { return (string)GetValue(FieldUniqueNameProperty); }
            set { SetValue(FieldUniqueNameProperty, value); }
        }

        #endregion FieldUniqueName

        #region FieldOrdinal

        /// <summary>
        /// Gets or sets the ordinal number within the cube of the field associated with the FieldChooserItem.
        /// </summary>
        /// <value>
        /// The ordinal number within the cube of the field associated with the FieldChooserItem.  The default is -1.
        /// </value>
        /// <seealso cref="IOlapElement.UniqueName"/>
        /// <seealso cref="FieldOrdinalProperty"/>
        public int FieldOrdinal
        {
            get { return (int)GetValue(FieldOrdinalProperty); }
            set { SetValue(FieldOrdinalProperty, value); }
        }

        #endregion FieldOrdinal

        #endregion Public

        #region Internal

        #region IsSyncToDataSource

        /// <summary>
        /// Gets or sets a value indicating whether a value has been syncronized from the data souce.
        /// </summary>
        /// <value>
        /// <b>true</b> if the value of the <see cref="IsSelected"/> property has been syncronized from the data source, <b>false</b> if it has not.
        /// </value>
        /// <seealso cref="VerifyItemIsSelected" />
        internal bool IsSyncToDataSource
        {
            get;
            set;
        }

        #endregion IsSyncToDataSource

        #endregion Internal

        #endregion Properties

        #region Methods

        #region Overridden

        #region FrameworkElement

        /// <summary>
        /// Builds the visual tree for the item and brings its selection and visual states up to date.
        /// </summary>
        /// <seealso cref="VerifyItemIsSelected"/>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Selection is synced from the data source before the visual states are applied. This
            // way the new template shows Selected or Unselected to match the pivot areas.
            VerifyItemIsSelected();
            EnsureSelectionState();
            EnsureCommonState("Normal");
        }

        #endregion FrameworkElement

        #region UIElement

        /// <summary>
        /// Handles the mouse release event, causing the FieldChooser to hide (if StaysOpen is <b>false</b>) and releasing mouse capture.
        /// </summary>
        /// <param name="e">Event arguments provided by the framework.</param>
        /// <see cref="CaptureMouse"/>
        /// <see cref="ReleaseMouseCapture"/>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Releasing the button leaves the chooser open only when StaysOpen is true.
            // ChooserGroup and its FieldChooser must be non-null here.
            ChooserGroup.FieldChooser.IsOpen = ChooserGroup.FieldChooser.StaysOpen;

            if (this._isCaprtureMouse)
            {
                this.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Handles the mouse left button down event, capturing the mouse and updating the selection state.
        /// </summary>
        /// <param name="e">Event arguments provided by the framework.</param>
        /// <see cref="CaptureMouse"/>
        /// <see cref="IsSelected"/>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Capturing the mouse lets this item receive button up even if the pointer leaves it
            // during the press.
            this._isCaprtureMouse = this.CaptureMouse();

            base.OnMouseLeftButtonDown(e);

            // Each press toggles the selection. OnIsSelectedChanged then updates the visual state
            // and notifies the FieldChooser.
            IsSelected = !IsSelected;
        }

        /// <summary>
        /// Handles the mouse entered event updating the visual state of the item as active.
        /// </summary>
        /// <param name="e">Event arguments provided by the framework.</param>
        /// <seealso cref="GoToState"/>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            EnsureCommonState("MouseOver");
        }

        /// <summary>
        /// Handles the mouse leave event updating the visual state of the item as inactive.
        /// </summary>
        /// <param name="e">Event arguments provided by the framework.</param>
        /// <seealso cref="GoToState"/>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            EnsureCommonState("Normal");
        }

        #endregion UIElement

        #endregion Overridden

        #region Protected

        /// <summary>
        /// Updates the current animated state, to match the specified state name.
        /// </summary>
        /// <param name="stateName">The name of the new animation state.</param>
        /// <param name="useTransitions">If set to <b>true</b>, a state transition animation will play.</param>
        protected virtual void GoToState(string stateName, bool useTransitions)
        {
            VisualStateManager.GoToState(this, stateName, useTransitions);
        }

        /// <summary>
        /// Called when a dependency property value changes.
        /// </summary>
        /// <param name="propertyName">The name of the property changed.</param>
        /// <seealso cref="OnPropertyChanged(string)"/>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this._propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Protected

        #region Private

        #region Event handlers

        #region UIElement

        /// <summary>
        /// Updates the visual state of the control to <b>Normal</b>.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Event arguments provided by the framework.</param>
        /// <seealso cref="IsEnabled"/>
        private void FieldChooserItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            EnsureCommonState("Normal");
        }
        #endregion UIElement

        #endregion Event handlers

        #region Event handler helpers

        #region IsSelected

        /// <summary>
        /// Updates the selection state of the item in response to a change to the <see cref="IsSelected"/> property.
        /// </summary>
        /// <param name="d">The object that raised the event.</param>
        /// <param name="e">Event arguments provided by the framework.</param>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldChooserItem fieldChooserItem = (FieldChooserItem)d;
            // The group is found through the container relationship rather than ChooserGroup. An
            // item not hosted by a FieldChooserGroup only updates its visual state.
            FieldChooserGroup fieldChooserGroup = ItemsControl.ItemsControlFromItemContainer(fieldChooserItem) as FieldChooserGroup;

            fieldChooserItem.EnsureSelectionState();

            if (fieldChooserGroup != null)
            {
                // This also runs for assignments made in VerifyItemIsSelected. IsSyncToDataSource
                // is true during those, so a change coming from the data source can be told apart
                // from a user click. The callback fires only when the value actually changes.
                fieldChooserGroup.FieldChooser.ItemSelectionChanged(fieldChooserItem);
            }
        }

        #endregion IsSelected

        #endregion Event handler helpers

        #region Methods

        #region Utility Methods

        /// <summary>
        /// Changes to the correct visual state to indicate the correct selection state.
        /// </summary>
        /// <seealso cref="GoToState"/>
        private void EnsureSelectionState()
        {
            if (IsSelected)
            {
                // No transitions are used, so the state switches at once, including on first
                // template application.
                GoToState("Selected", false);
            }
            else
            {
                GoToState("Unselected", false);
            }
        }

        /// <summary>
        /// Updates the common visual state to the specified value.
        /// </summary>
        /// <param name="stateName">The name of the new state.</param>
        private void EnsureCommonState(string stateName)
        {
            GoToState(stateName, false);
        }

        #endregion Utility Methods

        /// <summary>
        /// Updates the value of the <see cref="IsSelected"/> property to reflect an item's actual selected state.
        /// </summary>
        internal void VerifyItemIsSelected()
        {
            // There is nothing to compare before a group has prepared this item, or after the
            // group has cleared it.
            if (ChooserGroup == null)
            {
                return;
            }

            IOlapViewModel dataSource = this.ChooserGroup.FieldChooser.Owner.DataSource;

            if (dataSource == null)
            {
                return;
            }

            // The flag stays true only while IsSelected is being assigned from the data source.
            IsSyncToDataSource = true;

            ChooserGroupType groupType = this.ChooserGroup.GroupType;

            // An item is selected when its group's area holds an entry with the same unique name.
            // Group types not listed here leave IsSelected unchanged.
            switch (groupType)
            {
                case ChooserGroupType.Rows:
                    IFilterViewModel filterRows = this.GetAreaItem<IFilterViewModel>(dataSource.Rows, FieldUniqueName);
                    IsSelected = filterRows != null;
                    break;
                case ChooserGroupType.Columns:
                    IFilterViewModel filterColumns = this.GetAreaItem<IFilterViewModel>(dataSource.Columns, FieldUniqueName);
                    IsSelected = filterColumns != null;
                    break;
                case ChooserGroupType.Filters:
                    IFilterViewModel filters = this.GetAreaItem<IFilterViewModel>(dataSource.Filters, FieldUniqueName);
                    IsSelected = filters != null;
                    break;
                case ChooserGroupType.Measures:
                    IMeasureViewModel measures = this.GetAreaItem<IMeasureViewModel>(dataSource.Measures, FieldUniqueName);
                    IsSelected = measures != null;
                    break;
            }

            IsSyncToDataSource = false;
        }

        #region Get Area Item

        /// <summary>
        /// This returns the first item of type T whose resolved name equals lookupItemName, or null
        /// if none does. OfType skips items of other types. A null lookupItemName matches an item
        /// whose resolved name is also null, because string equality treats two nulls as equal.
        /// </summary>
        private T GetAreaItem<T>(IList<IAreaItemViewModel> items, string lookupItemName) where T : class,
                                                                                                      IAreaItemViewModel
        {
            IEnumerable<T> stronglyTypedItems = items.OfType<T>();

            foreach (var item in stronglyTypedItems)
            {
                if (ResolveNameOfItem(item) == lookupItemName)
                    return item;
            }

            return null;
        }

        private static Func<IAreaItemViewModel, string> measureNameResolver;
        private static Func<IAreaItemViewModel, string> filterNameResolver;

        /// <summary>
        /// The measure check comes first, so an item implementing both interfaces resolves as a
        /// measure. Any other item type yields null.
        /// </summary>
        private string ResolveNameOfItem(IAreaItemViewModel areaItem)
        {
            if (areaItem is IMeasureViewModel)
            {
                return measureNameResolver(areaItem);
            }

            if (areaItem is IFilterViewModel)
            {
                return filterNameResolver(areaItem);
            }

            return null;
        }

        #endregion Get Area Item
        #endregion Methods
        #endregion Private

        #endregion Methods

    }
}
