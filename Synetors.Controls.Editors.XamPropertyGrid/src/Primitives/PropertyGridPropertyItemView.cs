/*
 * A templated ContentControl that shows one property item of the grid. It takes its
 * PropertyGridPropertyItem from DataContext, and when its template is applied it connects the
 * item's editor into EditorElement and looks up four required template parts. It binds the options
 * button's visibility to the grid and tracks the item's IsSelected to switch between the Selected
 * and UnSelected visual states. Focus and left clicks select the item. For recycling, OnQuiesced
 * and OnDiscarded drop the tracker, the button binding and the editor, and OnAwakened attaches a
 * new item and repeats the setup.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Automation.Peers;
using Synetors.Windows.Themes;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Editors.AutomationPeers;

namespace Synetors.Controls.Editors.Primitives
{
    /// <summary>
    /// Represents an individual property item view in <see cref="XamPropertyGrid"/>/
    /// </summary>
    [TemplatePart(Name = DisplayNameBorder_PartName, Type = typeof(Border))]
    [TemplatePart(Name = RemoveListEntryButton_PartName, Type = typeof(Button))]
    [TemplatePart(Name = EditorSiteContentControl_PartName, Type = typeof(ContentControl))]
    [TemplatePart(Name = OptionsMenuButton_PartName, Type = typeof(Button))]
    public class PropertyGridPropertyItemView : ContentControl, IPropertyGridRecyclableElement
    {
        #region Member Variables

        /// <summary>
        /// Names of the template parts that OnApplyTemplate looks up. A part that is missing, or is
        /// not of the listed type, makes OnApplyTemplate throw InvalidOperationException.
        /// </summary>
        private const string DisplayNameBorder_PartName = "PART_DisplayNameBorder";
        private const string RemoveListEntryButton_PartName = "PART_RemoveListEntryButton";
        private const string EditorSiteContentControl_PartName = "PART_EditorSiteContentControl";
        private const string OptionsMenuButton_PartName = "PART_OptionsMenuButton";

        /// <summary>
        /// Cached template parts. They stay null until OnApplyTemplate has run, so members that use
        /// them need the template to be applied first.
        /// </summary>
        private Border _displayNameBorder;
        private Button _removeListEntryButton;
        private ContentControl _editorSiteContentControl;
        private Button _optionsMenuButton;
        
        /// <summary>
        /// Watches IsSelected on the current PropertyItem. OnApplyTemplate and OnAwakened create a
        /// new one, and OnQuiesced and OnDiscarded deactivate it and set it to null.
        /// </summary>
        private Synetors.Windows.Internal.PropertyValueTracker _isSelectedPropertyTracker;

        #endregion Member Variables

        #region Static Constructor

        /// <summary>
        /// Overrides the default style key so that the theme style for this exact type is used, not
        /// the ContentControl style.
        /// </summary>
        static PropertyGridPropertyItemView()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridPropertyItemView), new FrameworkPropertyMetadata(typeof(PropertyGridPropertyItemView)));
        }

        #endregion Static Constructor

        #region Base class overrides

        #region OnApplyTemplate
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The editor is connected before any part lookup. PropertyItem must already be set
            // from DataContext, because a null item throws here.
            this.EditorElement = this.PropertyItem.ConnectEditor();

            // The 'as' cast turns a part of the wrong type into null, so a wrong type is reported
            // the same way as a missing part.
            this._displayNameBorder = this.GetTemplateChild(DisplayNameBorder_PartName) as Border;
            if (this._displayNameBorder == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    DisplayNameBorder_PartName, typeof(Border).Name, typeof(PropertyGridPropertyItemView).Name));
            }
            this._removeListEntryButton = this.GetTemplateChild(RemoveListEntryButton_PartName) as Button;
            if (this._removeListEntryButton == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    RemoveListEntryButton_PartName, typeof(Button).Name, typeof(PropertyGridPropertyItemView).Name));
            }

            this._editorSiteContentControl = this.GetTemplateChild(EditorSiteContentControl_PartName) as ContentControl;
            if (this._editorSiteContentControl == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    EditorSiteContentControl_PartName, typeof(ContentControl).Name, typeof(PropertyGridPropertyItemView).Name));
            }

            // Bindings on the previous template's button are cleared before the field is replaced,
            // so an old button stops binding to the grid.
            if (this._optionsMenuButton != null)
                BindingOperations.ClearAllBindings(this._optionsMenuButton);

            // Each missing-part message is built from the LE_MissingTemplatePart resource, using
            // the part name, the expected type name and this control's type name.
            this._optionsMenuButton = this.GetTemplateChild(OptionsMenuButton_PartName) as Button;

            if (this._optionsMenuButton == null)
            {
                throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart",
                    OptionsMenuButton_PartName, typeof(Button).Name, typeof(PropertyGridPropertyItemView).Name));
            }

            // bind the Visibility of the options menu button to the grid's OptionsMenuVisibility property
            this._optionsMenuButton.SetBinding(
                Button.VisibilityProperty,
                new Binding()
                {
                    Source = this.PropertyGrid,
                    Mode = BindingMode.OneWay,
                    Path = new PropertyPath("OptionsMenuVisibility")
                });

            // Use PropertyValueTracker instead of binding to avoid unnecessary binding exceptions
            this._isSelectedPropertyTracker = new Synetors.Windows.Internal.PropertyValueTracker(
                this.PropertyItem,
                PropertyGridItem.IsSelectedProperty,
                this.OnIsSelectedChanged);

            // Runs once now so that the visual state matches the current selection without waiting
            // for a change notification from the tracker.
            this.OnIsSelectedChanged();
        }
        #endregion //OnApplyTemplate

        #region OnCreateAutomationPeer
		/// <summary>
		/// Returns class-specific AutomationPeer subclass to call into for accessibility
		/// </summary>
		/// <returns>The class-specific subclass of AutomationPeer </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Supplies the automation peer that accessibility clients use for this view.
            return new PropertyGridItemViewAutomationPeer(this);
        }
        #endregion //OnCreateAutomationPeer

        #region OnGotFocus
        /// <summary>
        /// Called when the item receives focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Selects the item only when it is not already selected, so focusing a selected row
            // does not call Select again.
            if (!this.PropertyItem.IsSelected)
                this.PropertyItem.Select();

            base.OnGotFocus(e);
        }
        #endregion //OnGotFocus

        #region OnIsKeyboardFocusWithinChanged
        /// <summary>
        /// Called when this element or any element contained in it receives or loses focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            // Also reacts when focus moves into a child, such as the editor. Only gaining focus
            // (NewValue true) selects, and losing focus never deselects.
            if (((bool)e.NewValue) == true && !this.PropertyItem.IsSelected)
                this.PropertyItem.Select();

            base.OnIsKeyboardFocusWithinChanged(e);
        }
        #endregion //OnIsKeyboardFocusWithinChanged
        
        #region OnMouseEnter
        /// <summary>
        /// Called when the mouse cursor enters this element's region.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            // The MouseOver state is requested only for unselected items. Hovering a selected item
            // leaves its state as it is.
            PropertyGridPropertyItem item = this.PropertyItem;
            if (item != null && !item.IsSelected)
                VisualStateManager.GoToState(this, "MouseOver", true);
        }
        #endregion //OnMouseEnter

        #region OnMouseLeave
        /// <summary>
        /// Called when the mouse cursor leaves this element's region.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            PropertyGridPropertyItem item = this.PropertyItem;

            // On leave, Normal is requested whenever an item is attached, whatever the selection
            // is.
            if(item != null)
                VisualStateManager.GoToState(this, "Normal", true);
        }
        #endregion //OnMouseLeave

        #region OnPreviewMouseLeftButtonDown
        /// <summary>
        /// Called before (tunneling) the MouseLeftButtonDown event is fired.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Because this runs in the tunneling phase, the item is selected before elements
            // inside the view, such as the editor, handle their bubbling MouseLeftButtonDown.
            base.OnPreviewMouseLeftButtonDown(e);

            // select the property item
            this.PropertyItem.Select();

            // Focus is taken only when it is not already inside the view, so a click inside the
            // editor does not move focus away from it.
            if (!this.IsKeyboardFocusWithin)
                this.Focus();
        }
        #endregion //OnPreviewMouseLeftButtonDown

        #region OnPropertyChanged
        /// <summary>
        /// Called when the value of a dependency property on this element changes.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // DataContext is the only source of PropertyItem. OnAwakened sets DataContext, and
            // that reaches this point. A DataContext that is not a PropertyGridPropertyItem makes
            // PropertyItem null.
            if (e.Property.Name == "DataContext")
            {
                this.PropertyItem = this.DataContext as PropertyGridPropertyItem;
            }
        }
        #endregion //OnPropertyChanged
        
        #endregion //Base class overrides

        #region DependencyProperties

        #region EditorElement

        /// <summary>
        /// Identifies the <see cref="EditorElement"/> dependency property	
        /// </summary>
        public static readonly DependencyProperty EditorElementProperty = DependencyPropertyUtilities.Register("EditorElement",
            typeof(FrameworkElement), typeof(PropertyGridPropertyItemView),
            DependencyPropertyUtilities.CreateMetadata(null, OnEditorElementPropertyChanged));

        /// <summary>
        /// Returns or sets the value of the EditorElement dependency property

        /// </summary>
        /// <seealso cref="EditorElementProperty"/>
        public FrameworkElement EditorElement
        {
            get
            {
                return (FrameworkElement)this.GetValue(PropertyGridPropertyItemView.EditorElementProperty);
            }
            set
            {
                this.SetValue(PropertyGridPropertyItemView.EditorElementProperty, value);
            }
        }

        /// <summary>
        /// This callback has no body, so setting EditorElement has no side effect here.
        /// </summary>
        private static void OnEditorElementPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion //EditorElement

        #region IsCategorizedItem

        /// <summary>
        /// Returns a boolean indicating whether the property grid is sorted by category.
        /// </summary>
        public bool IsCategorizedItem
        {
            get
            {
                // Reads through PropertyGrid, so it throws when no PropertyItem is attached.
                return this.PropertyGrid.IsCategorized;
            }
        }
        #endregion //IsCategorizedItem

        #region PropertyGrid

        /// <summary>
        /// Returns the parent <see cref="XamPropertyGrid"/>
        /// </summary>
        public XamPropertyGrid PropertyGrid
        {
            get
            {
                // Reaches the grid through the attached item, so it throws when PropertyItem is
                // null.
                return this.PropertyItem.PropertyGrid;
            }
        }
        #endregion //PropertyGrid

        #region PropertyItem

        /// <summary>
        /// Identifies the <see cref="PropertyItem"/> read-only dependency property
        /// </summary>
        private static readonly DependencyPropertyKey PropertyItemPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("PropertyItem",
            typeof(PropertyGridPropertyItem), typeof(PropertyGridPropertyItemView),
            null, null);

        /// <summary>
        /// Identifies the <see cref="PropertyItem"/> dependency property
        /// </summary>
        public static readonly DependencyProperty PropertyItemProperty =
            PropertyItemPropertyKey.DependencyProperty;

        /// <summary>
        /// Returns the PropertyGridPropertyItem associated with this view
        /// </summary>
        /// <seealso cref="PropertyItemProperty"/>
        public PropertyGridPropertyItem PropertyItem
        {
            get
            {
                return (PropertyGridPropertyItem)this.GetValue(PropertyGridPropertyItemView.PropertyItemProperty);
            }
            // The setter writes through the private key. Outside code can read the property but
            // cannot set it, and changes arrive only through DataContext.
            private set
            {
                this.SetValue(PropertyGridPropertyItemView.PropertyItemPropertyKey, value);
            }
        }

        #endregion //PropertyItem

        #region RemoveListEntryButtonStyleKey

        /// <summary>
        /// Identifies the resource key of the style used for the remove list entry button.
        /// </summary>
        public static readonly ResourceKey RemoveListEntryButtonStyleKey = new StaticPropertyResourceKey(typeof(PropertyGridPropertyItemView), "RemoveListEntryButtonStyleKey");

        #endregion //RemoveListEntryButtonStyleKey
        #endregion // DependencyProperties

        #region Properties

        #region Internal

        /// <summary>
        /// Gives internal code the cached display-name border. It is null until the template has
        /// been applied.
        /// </summary>
        internal Border DisplayNameBorder
        {
            get
            {
                return this._displayNameBorder;
            }
        }

        #endregion //Internal

        #endregion // Properties

        #region Methods

        #region Private
        /// <summary>
        /// The state names must match the visual states that the control template defines.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (this.PropertyItem.IsSelected)
            {
                VisualStateManager.GoToState(this, "Selected", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "UnSelected", true);
            }
        }
        #endregion //Private

        #region Interfaces

        #region IPropertyGridRecyclableElement

        #region OnDiscarded
        /// <summary>
        /// Uninitializes this instance for use by the recycling mechanism.
        /// </summary>
        public void OnDiscarded()
        {
            // Stops tracking the item and drops the visibility binding, so a discarded view no
            // longer follows the item or the grid.
            if (this._isSelectedPropertyTracker != null)
            {
                this._isSelectedPropertyTracker.Deactivate();
                this._isSelectedPropertyTracker = null;
            }

            if (this._optionsMenuButton != null)
                BindingOperations.ClearAllBindings(this._optionsMenuButton);

            // Clearing EditorElement removes the editor that ConnectEditor returned from this
            // view.
            this.EditorElement = null;
        }
        #endregion //OnDiscarded

        #region OnQuiesced
        /// <summary>
        /// Reinitializes this instance for use by the recycling mechanism.
        /// </summary>
        public void OnQuiesced()
        {
            // While parked, the view is disabled and taken out of the tab order. OnAwakened turns
            // both back on.
            this.IsEnabled = false;
            this.IsTabStop = false;

            // The same teardown as OnDiscarded, so an idle view keeps no tracker or grid binding
            // alive.
            if (this._isSelectedPropertyTracker != null)
            {
                this._isSelectedPropertyTracker.Deactivate();
                this._isSelectedPropertyTracker = null;
            }

            if (this._optionsMenuButton != null)
                BindingOperations.ClearAllBindings(this._optionsMenuButton);

            this.EditorElement = null;
        }
        #endregion //OnQuiesced

        #region OnAwakened
        /// <summary>
        /// Reinitializes this instance for use by the recycling mechanism.
        /// </summary>
        /// <param name="item">The item with which it is being associated</param>
        public void OnAwakened(PropertyGridItem item)
        {
            // An item that is not a PropertyGridPropertyItem casts to null. PropertyItem then
            // stays null or becomes null, and the code below throws.
            PropertyGridPropertyItem propertyItem = item as PropertyGridPropertyItem;

            this.IsEnabled = true;
            this.IsTabStop = true;

            // DataContext is set only when the item differs. Setting it runs OnPropertyChanged,
            // which updates PropertyItem. When the same item comes back, that round trip is
            // skipped.
            if (this.PropertyItem != propertyItem)
                this.DataContext = propertyItem;

            // EditorElement is assigned only when ConnectEditor returns a different element, which
            // avoids a redundant property change.
            FrameworkElement editor = this.PropertyItem.ConnectEditor();
            if (editor != this.EditorElement)
                this.EditorElement = editor;

            // Use PropertyValueTracker instead of binding to avoid unnecessary binding exceptions
            this._isSelectedPropertyTracker = new Synetors.Windows.Internal.PropertyValueTracker(
                this.PropertyItem,
                PropertyGridItem.IsSelectedProperty,
                this.OnIsSelectedChanged);

            // Brings the visual state in line with the new item's selection right away.
            this.OnIsSelectedChanged();

            // Restores the binding that OnQuiesced cleared. This uses the cached button, so the
            // template must have been applied before the view is awakened.
            this._optionsMenuButton.SetBinding(

                // set the dependencyproperty on visibility
                Button.VisibilityProperty,

                new Binding()
                {
                    Source = this.PropertyGrid,
                    Mode = BindingMode.OneWay,
                    Path = new PropertyPath("OptionsMenuVisibility")
                });

            // The view, the editor-site content and the first ContentPresenter below the editor
            // site all get a new measure. A recycled view can still hold sizes from the item it
            // showed before.
            this.InvalidateMeasure();

            UIElement element = this._editorSiteContentControl.Content as UIElement;
            if (element != null)
            {
                element.InvalidateMeasure();
            }

            // The search starts at the editor-site control, and the step is skipped when no
            // ContentPresenter is found.
            ContentPresenter cp = PresentationUtilities.GetVisualDescendant<ContentPresenter>(this._editorSiteContentControl);
            if (cp != null)
            {
                Synetors.Windows.Utilities.InvalidateMeasure(cp, this);
            }
        }
        #endregion //OnAwakened

        #endregion //IPropertyGridRecyclableElement

        #endregion //Interfaces

        #endregion //Methods
    }
}
