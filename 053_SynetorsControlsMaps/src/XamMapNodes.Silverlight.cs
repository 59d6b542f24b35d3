namespace Synetors.Controls.Maps
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Synetors;
    using System.Windows.Data;
    using System.ComponentModel;
    using System.Windows.Media.Animation;
    using System.Windows.Markup;

    /// <summary>
    /// Provides content for a node control.
    /// </summary>
    [TemplateVisualState(Name = "Editing", GroupName = "EditStates")]
    [TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "ReadOnly", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "NotEditing", GroupName = "EditStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Pressed", GroupName = "CommonStates")]
    [TemplatePart(Name = "ExpanderButton", Type = typeof(ToggleButton))]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
    [TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
    public class NetworkNodeNodeControl : ContentControl, IUpdateVisualState
    {
        #region Constants

        private const string ExpanderButtonName = "ExpanderButton";

        private const string GroupEdit = "EditStates";

        private const string StateEditing = "Editing";

        private const string StateNotEditing = "NotEditing";

        internal const string CornerRadiusPropertyName = "CornerRadius";

        #endregion

        #region Type Members

        /// <summary>
        /// Identifies the <see cref="CornerRadius"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            CornerRadiusPropertyName,
            typeof(CornerRadius),
            typeof(NetworkNodeNodeControl),
            new PropertyMetadata(default(CornerRadius), OnCornerRadiusChanged));

        internal static readonly Size InfiniteSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

        #endregion

        #region Private properties

        private static readonly DependencyProperty InnerVisibilityProperty = DependencyProperty.Register("InnerVisibility", typeof(Visibility), typeof(NetworkNodeNodeControl), new PropertyMetadata(Visibility.Visible, OnInnerVisibilityChanged));

        private ToggleButton _toggleButton;

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when the value of a property changes. 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        static NetworkNodeNodeControl()
        {
            // Makes the control look up its default style by this type rather than by
            // ContentControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NetworkNodeNodeControl), new FrameworkPropertyMetadata(typeof(NetworkNodeNodeControl)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkNodeNodeControl"/> class.
        /// </summary>
        public NetworkNodeNodeControl()
        {
            // Created before any handler is hooked, because every mouse and focus override uses
            // it.
            this.Interaction = new InteractionHelper(this);

            this.SizeChanged += this.NodeControl_SizeChanged;
            this.IsEnabledChanged += this.NodeControl_EnabledChanged;
            // Binding this control's own Visibility to a private property gives a change callback.
            // OnInnerVisibilityChanged uses it to copy the value to the node.
            this.SetBinding(InnerVisibilityProperty, new Binding("Visibility") { Source = this });
            // Tab navigation is kept local to this control's subtree, so tabbing can reach the
            // template's parts, such as the expander button.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets/sets the interaction helper.
        /// </summary>
        internal InteractionHelper Interaction { get; set; }

        #endregion

        internal void NotifyPropertyChanged(string propertyName)
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // a null delegate.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">
        /// An object that contains the event data.
        /// </param>
        protected virtual void NotifyPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region IUpdateVisualState Implementation

        /// <summary>
        /// Updates the visual state of the control.
        /// </summary>
        public void UpdateVisualState(bool useTransitions)
        {
            // Common states come from the interaction helper first. The node-driven focus,
            // selection and edit groups follow.
            this.Interaction.UpdateVisualStateBase(useTransitions);

            if (this.Node != null)
            {
                // These three groups are always applied without transitions, whatever
                // useTransitions says. Nothing here changes when Node is null.
                if (this.Node.IsActive)
                    VisualStateManager.GoToState(this, "Focused", false);
                else
                    VisualStateManager.GoToState(this, "Unfocused", false);

                if (this.Node.IsSelected)
                    VisualStateManager.GoToState(this, "Selected", false);
                else
                    VisualStateManager.GoToState(this, "Unselected", false);

                if (this.Node.IsEditing)
                    VisualStateManager.GoToState(this, StateEditing, false);
                else
                    VisualStateManager.GoToState(this, StateNotEditing, false);
            }
        }

        void IUpdateVisualState.UpdateVisualState(bool useTransitions)
        {
            this.UpdateVisualState(useTransitions);
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Gets the node object associated with the node.
        /// </summary>
        public NetworkNodeNode Node { get; internal set; }

        /// <summary>
        /// Gets/sets the corner radius.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }
        private static void OnCornerRadiusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNodeControl)d).OnCornerRadiusChanged((CornerRadius)e.OldValue, (CornerRadius)e.NewValue);
        }

        private void OnCornerRadiusChanged(CornerRadius oldValue, CornerRadius newValue)
        {
            // Raised through PropertyChanged for listeners of this object as well as the
            // dependency property system.
            this.NotifyPropertyChanged(CornerRadiusPropertyName);
        }

        #endregion
        #region Private properties

        private Visibility InnerVisibility
        {
            get { return (Visibility)this.GetValue(InnerVisibilityProperty); }
            set { this.SetValue(InnerVisibilityProperty, value); }
        }

        private static void OnInnerVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkNodeNodeControl)d).OnInnerVisibilityChanged((Visibility)e.OldValue, (Visibility)e.NewValue);
        }

        private void OnInnerVisibilityChanged(Visibility oldValue, Visibility newValue)
        {
            if (this.Node != null)
            {
                // With no node yet, the change is dropped and not copied later by this control.
                this.Node.Visibility = newValue;
            }
        }
        private ToggleButton ExpanderButton
        {
            get
            {
                return this._toggleButton;
            }
            set
            {
                // Unhooks the previous button before replacing it. A re-applied template then
                // leaves no handlers on the old button and does not subscribe twice.
                if (this.ExpanderButton != null)
                {
                    this.ExpanderButton.Checked -= new RoutedEventHandler(this.ExpanderButton_Check);
                    this.ExpanderButton.Unchecked -= new RoutedEventHandler(this.ExpanderButton_Check);
                }

                this._toggleButton = value;

                if (this.ExpanderButton != null)
                {
                    this.ExpanderButton.Checked += new RoutedEventHandler(this.ExpanderButton_Check);
                    this.ExpanderButton.Unchecked += new RoutedEventHandler(this.ExpanderButton_Check);
                }
            }
        }
        #endregion

        #region Protected overrides methods

        /// <summary>
        /// Builds the visual tree for the control when a new template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ExpanderButton = this.GetTemplateChild(ExpanderButtonName) as ToggleButton;
			// Set before the expander is synced so that setting IsChecked, which raises Checked or
			// Unchecked, is not written back into Node.IsExpanded. Clear it again only after both
			// updates.
			this._isTemplateApplying = true;
            this.UpdateExpansionIndicatorVisibility();
            this.UpdateExpansionIndicatorStyle();
			this._isTemplateApplying = false;
            
        }

        private bool _isTemplateApplying;

        protected override Size MeasureOverride(Size availableSize)
        {
            // Visual states are refreshed on every measure pass, without transitions, so they
            // follow node state changes that reach the control through layout.
            this.UpdateVisualState(false);
            return base.MeasureOverride(availableSize);
        }
        

        /// <summary>
        /// Invoked when an unhandled MouseLeftButtonDown routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The MouseButtonEventArgs that contains the event data.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (this.Interaction.AllowMouseLeftButtonDown(e))
            {
                // Focusing first lets OnGotFocus make this node the active node before the click
                // is raised and selection runs.
                this.Focus();

                this.Interaction.OnMouseLeftButtonDownBase();
                base.OnMouseLeftButtonDown(e);

                if (this.Node != null && this.Node.NetworkNode != null)
                {
                    this.Node.NetworkNode.RaiseNodeMouseLeftButtonDown(this, e);
                }
                // The mouse-down event above is raised even for a disabled control. Selection
                // needs the control enabled and a selection type other than None.
                if (this.IsEnabled && this.Node != null && this.Node.NetworkNode != null && this.Node.NetworkNode.SelectionType != XamNetworkSelectionType.None)
                {
                    this.Node.NetworkNode.SelectNode(this.Node, NetworkNodeInvokeAction.Click);
                }
            }
        }

        /// <summary>
        /// Invoked when an unhandled MouseLeftButtonUp routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The MouseButtonEventArgs that contains the event data.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (this.Interaction.AllowMouseLeftButtonUp(e))
            {
                this.Interaction.OnMouseLeftButtonUpBase();
                base.OnMouseLeftButtonUp(e);

                if (this.Node != null && this.Node.NetworkNode != null)
                {
                    this.Node.NetworkNode.RaiseNodeMouseLeftButtonUp(this, e);
                }
            }
        }

        /// <summary>
        /// Invoked when an unhandled MouseRightButtonDown routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The MouseButtonEventArgs that contains the event data.</param>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            // Right-button, move, wheel and double-click events are forwarded without the
            // interaction helper's allow checks.
            base.OnMouseRightButtonDown(e);

            if (this.Node != null && this.Node.NetworkNode != null)
            {
                this.Node.NetworkNode.RaiseNodeMouseRightButtonDown(this, e);
            }
        }

        /// <summary>
        /// Invoked when an unhandled MouseRightButtonUp routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The MouseButtonEventArgs that contains the event data.</param>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);

            if (this.Node != null && this.Node.NetworkNode != null)
            {
                this.Node.NetworkNode.RaiseNodeMouseRightButtonUp(this, e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (this.Node != null && this.Node.NetworkNode != null)
            {
                this.Node.NetworkNode.RaiseNodeMouseMove(this, e);
            }
        }

        /// <summary>
        /// Invoked before the <see cref="E:System.Windows.UIElement.MouseEnter"/> event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // The base handler runs only when the helper allows the event. A rejected enter leaves
            // the common state unchanged.
            if (this.Interaction.AllowMouseEnter(e))
            {
                this.Interaction.OnMouseEnterBase();
            
                base.OnMouseEnter(e);
                
            }
        }

        /// <summary>
        /// Invoked before the <see cref="E:System.Windows.UIElement.MouseLeave"/> event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (this.Interaction.AllowMouseLeave(e))
            {
                this.Interaction.OnMouseLeaveBase();
                base.OnMouseLeave(e);
            }
        }

        /// <summary>
        /// Invoked immediately before a <see cref="E:System.Windows.UIElement.MouseWheel"/> event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            if (this.Node != null && this.Node.NetworkNode != null)
            {
                this.Node.NetworkNode.RaiseNodeMouseWheel(this, e);
            }
        }

        /// <summary>
        /// Returns class-specific AutomationPeer subclass to call the appropriate Define*Pattern methods.
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new NetworkNodeNodeAutomationPeer(this);
        }

        /// <summary>
        /// Occurs when the user double-clicks the mouse button while the pointer is over the NodeControl. 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (this.Node != null && this.Node.NetworkNode != null)
            {
                this.Node.NetworkNode.RaiseNodeMouseDoubleClick(new NetworkNodeClickEventArgs(this, e));
            }
        }

        /// <summary>
        /// Provides class handling for the <see cref="UIElement.GotFocus"/>
        /// event that occurs when a UI element receives focus.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing event
        /// information about the event and event data.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            if (this.Interaction.AllowGotFocus(e))
            {
                this.Interaction.OnGotFocusBase();

                base.OnGotFocus(e);

                // Assigned only when different, so refocusing the active node does not set
                // ActiveNode again.
                if (this.Node != null && this.Node.NetworkNode != null && this.Node.NetworkNode.ActiveNode != this.Node)
                    this.Node.NetworkNode.ActiveNode = this.Node;
            }
        }

        /// <summary>
        /// Called when the control no longer has focus.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            if (this.Interaction.AllowLostFocus(e))
            {
                this.Interaction.OnLostFocusBase();

                base.OnLostFocus(e);
            }
        }

        #endregion

        #region Methods
        internal void UpdateExpansionIndicatorVisibility()
        {
            if (this.Node != null && this.ExpanderButton != null)
            {
                this.ExpanderButton.Visibility = this.Node.IsExpansionIndicatorVisible ? Visibility.Visible : Visibility.Collapsed;
                // The toggle is inverted: an expanded node shows an unchecked button.
                this.ExpanderButton.IsChecked = !this.Node.IsExpanded;
            }
        }

        internal void UpdateExpansionIndicatorStyle()
        {
            if (this.Node != null && this.ExpanderButton != null)
            {
                // Style precedence is node, then node layout, then the network. If none is set,
                // the button keeps its current style.
                if (this.Node.ExpansionIndicatorStyle != null)
                    this.ExpanderButton.Style = this.Node.ExpansionIndicatorStyle;
                else if (this.Node.NodeLayout != null && this.Node.NodeLayout.ExpansionIndicatorStyle != null)
                    this.ExpanderButton.Style = this.Node.NodeLayout.ExpansionIndicatorStyle;
                else if (this.Node.NetworkNode != null && this.Node.NetworkNode.ExpansionIndicatorStyle != null)
                    this.ExpanderButton.Style = this.Node.NetworkNode.ExpansionIndicatorStyle;
            }
        }

        private void NodeControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Acts only when the new size differs from the one already stored on the node. A
            // re-layout that ends at the same size then does not trigger another rearrange.
            if (this.Node != null && this.Node.NetworkNode != null && e.NewSize != this.Node.Size)
            {
                this.Node.Size = e.NewSize;

                // During rendering the rearrange is deferred by setting a flag instead of being
                // run here.
                if (this.Node.NetworkNode.IsRendering)
                    this.Node.NetworkNode.ShouldResetRearrangement = true;
                else
                    this.Node.NetworkNode.RearrangeElements(false, true);
            }
        }

        private void NodeControl_EnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.Node != null)
            {
                // Copies the new enabled state to the node. While Node is null the change is not
                // recorded.
                this.Node.IsEnabled = (bool)e.NewValue;
            }
        }

        private void ExpanderButton_Check(object sender, RoutedEventArgs e)
        {
			// Ignores the Checked and Unchecked events raised while OnApplyTemplate syncs the
			// button from the node, so the node is not updated from its own value.
			if (_isTemplateApplying)
			{
				return;
			}

			ToggleButton localSender = (ToggleButton)sender;

            // Checked means collapsed. IsExpanded is true only when IsChecked is false. A null
            // (indeterminate) IsChecked fails HasValue and counts as collapsed.
            this.Node.IsExpanded = (!localSender.IsChecked.GetValueOrDefault() && localSender.IsChecked.HasValue);
        }
        #endregion
    }
}
