/*
 * Renders one org chart node as a content control, passes mouse and focus input through an
 * InteractionHelper, and forwards most mouse events to the owning chart. The templated
 * ExpanderButton toggles the node's expansion. OnApplyTemplate connects that button and syncs its
 * visibility, checked state and style while IsInitializing mutes the check handler, then marks the
 * node for remeasuring. Expander clicks, visibility changes and most size changes end in the chart
 * rearranging its elements. IsRendering lets one size change pass without a rearrange, and most
 * members check Node and Node.OrgChart for null first.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Synetors;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// The template may supply a ToggleButton named ExpanderButton; every use of the button checks
    /// for null, so a template without one simply has no expander.
    /// </summary>
    [TemplatePart(Name = "ExpanderButton", Type = typeof(ToggleButton))]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Pressed", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "ReadOnly", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
    [TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [StyleTypedProperty(Property = "ExpansionIndicatorStyle", StyleTargetType = typeof(ToggleButton))]
    public class OrgChartNodeControl : ContentControl, IUpdateVisualState
    {
        #region Constants and Local Variables

        /// <summary>
        /// Must match the TemplatePart name above, because OnApplyTemplate looks the button up by
        /// this string.
        /// </summary>
        private const string ExpanderButtonName = "ExpanderButton";
        /// <summary>
        /// Only assigned through the ExpanderButton property, so event handlers always follow the
        /// current button.
        /// </summary>
        private ToggleButton _toggleButton;

        #endregion // Constants and Local Variables

        #region Constructors

        public OrgChartNodeControl()
        {
            // Makes the control resolve its default style by its own type rather than by
            // ContentControl.
            this.DefaultStyleKey = typeof(OrgChartNodeControl);
            // Every mouse-button, enter, leave and focus override below asks this helper whether
            // to proceed before running.
            Interaction = new InteractionHelper(this);
            // The handler turns size changes caused by content or expansion into a chart
            // rearrange.
            this.SizeChanged +=
                new SizeChangedEventHandler(OrgChartNodeControl_SizeChanged);
            // Local mode orders Tab by the tab indexes inside this node's subtree before focus
            // moves on beyond the node.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);
        }

        #endregion // Constructors

        #region Properties

        #region Public Properties

        #region Node

        /// <summary>
        /// Gets/sets the <see cref="OrgChartNode"/> the <see cref="OrgChartNodeControl"/> is bound to.
        /// </summary>
		public OrgChartNode Node
        {
            get;
			// The setter is internal, so only library code can attach a node to the control.
			internal set;
        }
	
		#endregion // Node

		#endregion // Public Properties

		#region Internal Properties

        #region Interaction

        internal InteractionHelper Interaction { get; set; }

        #endregion // Interaction

        #region IsInitializing

        /// <summary>
        /// True only while OnApplyTemplate syncs the expander button, so setting IsChecked there
        /// does not run ExpanderButton_Check and change expansion.
        /// </summary>
        internal bool IsInitializing{get;set;}

        #endregion // IsInitializing

        #region IsRendering

        /// <summary>
        /// Read by the SizeChanged handler as a one-shot flag: the next size change with a nonzero
        /// previous width clears it and skips the rearrange.
        /// </summary>
        internal bool IsRendering{get;set;}

        #endregion // IsRendering

        #region IsExpansionIndicatorVisible

        /// <summary>
        /// Resolves whether the expander shows. A node-level value wins outright. Otherwise the
        /// chart value is used, overridden by a non-null layout value. It then shows only if the
        /// node has children and is not at max depth, and the resolved value is not Collapsed.
        /// Example: no node value, layout Hidden, chart Visible, three children, depth not reached:
        /// the result is Hidden, which is not Collapsed, so the result is true. A null resolved
        /// value also yields true.
        /// </summary>
        internal bool IsExpansionIndicatorVisible
        {
            get
            {
                // No node
                if (Node == null || Node.OrgChart == null || Node.NodeLayout == null)
                    return false;

                // Node is expandable/collapsable?
                if (Node.ExpansionIndicatorVisibility != null)
                    return Node.ExpansionIndicatorVisibility == Visibility.Visible;

                // Regular checks
                Visibility? visibility =
                    Node.OrgChart.ExpansionIndicatorVisibility;
                // The layout value takes precedence over the chart value.
                if (Node.NodeLayout.ExpansionIndicatorVisibility != null)
                    visibility = Node.NodeLayout.ExpansionIndicatorVisibility;

                // Has children and is not at max depth
                if (Node.ChildItems.Count > 0 && !Node.IsMaxDepthAchieved)
                    return visibility != Visibility.Collapsed;
                // Leaf nodes and nodes at the maximum depth never show the expander.
                return false;
            }
        }

        #endregion // IsExpansionIndicatorVisible

        #region InnerVisibility Property

        /// <summary>
        /// This private property is bound to the control's own Visibility in OnApplyTemplate, so
        /// hiding or showing the control reaches OnInnerVisibilityChanged.
        /// </summary>
        private static readonly DependencyProperty InnerVisibilityProperty =
            DependencyProperty.Register("InnerVisibility", typeof(Visibility),
            typeof(OrgChartNodeControl), new PropertyMetadata(Visibility.Visible,
                OnInnerVisibilityChanged));

        private Visibility InnerVisibility
        {
            get { return (Visibility)GetValue(InnerVisibilityProperty); }
            set { SetValue(InnerVisibilityProperty, value); }
        }

        private static void OnInnerVisibilityChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            (d as OrgChartNodeControl).OnInnerVisibilityChanged(
                (Visibility)e.OldValue, (Visibility)e.NewValue);
        }

        /// <summary>
        /// A node that appears or disappears changes the chart layout, so the chart rearranges
        /// itself when one is attached.
        /// </summary>
        private void OnInnerVisibilityChanged(Visibility oldValue,
            Visibility newValue)
        {
            if (Node != null && Node.OrgChart != null)
            {
                Node.OrgChart.RearrangeElements(true, false);
            }
        }

        #endregion // InnerVisibility Property

		#endregion // Internal Properties

		#region Private Properties

		#region ExpanderButton

		/// <summary>
		/// The setter detaches Checked and Unchecked from the previous button before attaching them
		/// to the new one. Without this, a reapplied template would leave the old button still
		/// driving expansion. Both events share one handler, which reads IsChecked to decide what
		/// to do.
		/// </summary>
		private ToggleButton ExpanderButton
		{
			get
			{
				return _toggleButton;
			}
			set
			{
				if (ExpanderButton != null)
				{
					ExpanderButton.Checked -= ExpanderButton_Check;
					ExpanderButton.Unchecked -= ExpanderButton_Check;
				}
				
				_toggleButton = value;

				if (ExpanderButton != null)
				{
					ExpanderButton.Checked += ExpanderButton_Check;
					ExpanderButton.Unchecked += ExpanderButton_Check;
				}
			}
		}

		#endregion // ExpanderButton

		#endregion // Private Properties

		#endregion // Properties

		#region Methods

		#region Protected Methods

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			// Supplies the node-specific automation peer used by accessibility clients.
			return new OrgChartNodeAutomationPeer(this);
		}

		#endregion // Protected Methods

		#region Public Methods

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			
			// Connect parts
			ExpanderButton = this.GetTemplateChild(ExpanderButtonName) as ToggleButton;

            // The flag must stay set across both updates, because setting IsChecked fires Checked
            // or Unchecked.
            IsInitializing = true;
			UpdateExpansionIndicatorVisibility();
			UpdateExpansionIndicatorStyle();
            IsInitializing = false;

            // A new template can change the node's size, so the node is marked to be measured
            // again.
            if (Node != null)
                Node.IsMeasured = false;

            // Connects InnerVisibility to Visibility only after the template is applied, so the
            // callback runs when the control's visibility changes afterwards.
            this.SetBinding(InnerVisibilityProperty, new Binding("Visibility") { Source = this });
		}

        /// <summary>
        /// Lets the interaction helper set its base states first, then sets the selection group.
        /// The selection states never use transitions, whatever useTransitions says.
        /// </summary>
        public void UpdateVisualState(bool useTransitions)
        {
            Interaction.UpdateVisualStateBase(useTransitions);

            if (Node != null && Node.IsSelected)
            {
                VisualStateManager.GoToState(this, "Selected", false);
                return;
            }

            VisualStateManager.GoToState(this, "Unselected", false);
        }

        /// <summary>
        /// Satisfies IUpdateVisualState by calling the public method, so both paths behave the
        /// same.
        /// </summary>
        void IUpdateVisualState.UpdateVisualState(bool useTransitions)
        {
            UpdateVisualState(useTransitions);
        }

        #endregion // Public Methods

		#region Overriden Methods

		protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
		{
			// Refreshes the visual state on every measure pass, without transitions, so selection
			// changes appear when the chart re-lays out.
			UpdateVisualState(false);
			return base.MeasureOverride(availableSize);
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			// Order matters here. Focus comes first so OnGotFocus makes this the active node
			// before anything else happens. Then the helper and base handlers run, the chart
			// raises its NodeMouseLeftButtonDown event, and only afterwards is the node selected.
			// Selection happens only if the control is enabled and the chart's SelectionType is
			// not None.
			if (Interaction.AllowMouseLeftButtonDown(e))
			{
                this.Focus();
				Interaction.OnMouseLeftButtonDownBase();
				base.OnMouseLeftButtonDown(e);

                if (Node != null && Node.OrgChart != null)
                {
                    Node.OrgChart.RaiseNodeMouseLeftButtonDown( new OrgChartNodeClickEventArgs( this, e ) );
                }

                if (IsEnabled && Node != null && Node.OrgChart != null
                    && Node.OrgChart.SelectionType != SelectionType.None)
                {
                    Node.OrgChart.SelectNode(Node, OrgChartInvokeAction.Click);
                }
			}
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			// Unlike the down handler, the button-up path only raises the chart event and does not
			// change focus or selection.
			if (Interaction.AllowMouseLeftButtonUp(e))
			{
				Interaction.OnMouseLeftButtonUpBase();
				base.OnMouseLeftButtonUp(e);

                if (Node != null && Node.OrgChart != null)
                {
                    Node.OrgChart.RaiseNodeMouseLeftButtonUp( new OrgChartNodeClickEventArgs( this, e ) );
                }

			}
		}

		/// <summary>
		/// Right-button, move, wheel and double-click events skip the interaction check and always
		/// reach the chart after the base handler runs.
		/// </summary>
		protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonDown(e);
            if (Node != null && Node.OrgChart != null)
            {
                Node.OrgChart.RaiseNodeMouseRightButtonDown( new OrgChartNodeClickEventArgs( this, e ) );
            }
		}

		protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonUp(e);
            if (Node != null && Node.OrgChart != null)
            {
                Node.OrgChart.RaiseNodeMouseRightButtonUp( new OrgChartNodeClickEventArgs( this, e ) );
            }
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (Node != null && Node.OrgChart != null)
            {
                Node.OrgChart.RaiseNodeMouseMove( new OrgChartNodeMouseEventArgs( this, e ) );
            }
		}

		/// <summary>
		/// Enter and leave go only through the interaction helper and are not forwarded to the
		/// chart.
		/// </summary>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			if (Interaction.AllowMouseEnter(e))
			{
				Interaction.OnMouseEnterBase();
				base.OnMouseEnter(e);
			}
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			if (Interaction.AllowMouseLeave(e))
			{
				Interaction.OnMouseLeaveBase();
				base.OnMouseLeave(e);
			}
		}

		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			base.OnMouseWheel(e);

            if (Node != null && Node.OrgChart != null)
            {
                Node.OrgChart.RaiseNodeMouseWheel( new OrgChartNodeMouseWheelEventArgs( this, e ) );
            }
		}

		protected override void OnMouseDoubleClick( MouseButtonEventArgs e )
		{
            base.OnMouseDoubleClick( e );

            if ( Node != null && Node.OrgChart != null )
            {
                Node.OrgChart.RaiseNodeMouseDoubleClick( new OrgChartNodeClickEventArgs( this, e ) );
            }
		}

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            if (Interaction.AllowGotFocus(e))
            {
                Interaction.OnGotFocusBase();
                base.OnGotFocus(e);

                // A focused node becomes the chart's active node.
                if (Node != null)
                    Node.OrgChart.ActiveNode = Node;
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            if (Interaction.AllowLostFocus(e))
            {
                Interaction.OnLostFocusBase();
                base.OnLostFocus(e);
            }
        }

		#endregion // Overriden Methods

		#region Internal Methods

        /// <summary>
        /// IsChecked holds the inverse of IsExpanded, so a checked button means collapsed. For
        /// example, an expanded node gets an unchecked button.
        /// </summary>
        internal void UpdateExpansionIndicatorVisibility()
        {
            if (ExpanderButton != null)
            {
                ExpanderButton.Visibility = IsExpansionIndicatorVisible ?
                    Visibility.Visible : Visibility.Collapsed;

                if (Node != null)
                    ExpanderButton.IsChecked = !Node.IsExpanded;
            }
        }

        /// <summary>
        /// Picks the expander style by precedence: node, then layout, then chart. If none of them
        /// is set, the button keeps its current style. This exits early without the button, the
        /// node, the chart or the layout.
        /// </summary>
        internal void UpdateExpansionIndicatorStyle()
        {
            if (ExpanderButton == null || Node == null || Node.OrgChart == null ||
                Node.NodeLayout == null)
                return;

            if (Node.ExpansionIndicatorStyle != null)
                ExpanderButton.Style = Node.ExpansionIndicatorStyle;
            else if (Node.NodeLayout.ExpansionIndicatorStyle != null)
                ExpanderButton.Style = Node.NodeLayout.ExpansionIndicatorStyle;
            else if (Node.OrgChart.ExpansionIndicatorStyle != null)
                ExpanderButton.Style = Node.OrgChart.ExpansionIndicatorStyle;
        }

        #region GetSize

        /// <summary>
        /// UpdateLayout forces a synchronous layout pass so DesiredSize reflects the current
        /// content before it is returned.
        /// </summary>
        internal Size GetSize()
        {
            this.UpdateLayout();
            return this.DesiredSize;
        }

        #endregion // GetSize

		#endregion // Internal Methods

		#region Private Methods

        #region ExpanderButton_Check

        /// <summary>
        /// Handles both Checked and Unchecked. Unchecked expands and Checked collapses to the
        /// node's own level. Before the expansion level changes, the node, its parents and its
        /// direct children are marked for measuring, so the rearrange afterwards works with fresh
        /// sizes.
        /// </summary>
        private void ExpanderButton_Check(object sender, RoutedEventArgs e)
        {
            // Ignores the IsChecked writes that happen during OnApplyTemplate.
            if (IsInitializing)
                return;

            ToggleButton tb =
                sender as ToggleButton;
            if (tb != null)
            {
                // Get initial level
                int level = Node.Level;

                // Measure desired size again
                Node.IsMeasured = false;
                Node.RemeasureParents();
                foreach (OrgChartNode child in Node.ChildItems)
                    child.IsMeasured = false;

                // The chart reference is captured before expansion changes and is used for the
                // final rearrange.
                XamOrgChart orgChart = Node.OrgChart;

                // Update Expanded state
                if (tb.IsChecked == false)
                {
                    // A negative LevelsToExpand means expand without a limit, so the level passed
                    // is int.MaxValue.
                    if (Node.OrgChart.LevelsToExpand < 0)
                    {
                        // Otherwise the limit is relative to this node. For example, at level 2
                        // with LevelsToExpand 1, SetExpansionLevel receives 3.
                        Node.SetExpansionLevel(
                            int.MaxValue, false);
                    }
                    else
                    {
                        // Calc max level
                        Node.SetExpansionLevel(
                            level + Node.OrgChart.LevelsToExpand, false);
                    }
                }
                else
                {
                    // Update expansion to only show until 
                    // this level
                        Node.SetExpansionLevel(
                            level, false);
                }

                // Arrange elements and save origins
                orgChart.RearrangeElementsAndSaveOrigin(false);
            }
        }
        #endregion // ExpanderButton_Check

        #region OrgChartNodeControl_SizeChanged

        /// <summary>
        /// Rearranges the chart when the node's size changes. It is skipped when the previous width
        /// was zero, which covers the first sizing and a node that was hidden. It is also skipped
        /// once while IsRendering is set.
        /// </summary>
        private void OrgChartNodeControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // If previous size = 0, then it
            // was certainly measured probably due 
            // to a hidden node
            if (e.PreviousSize.Width == 0)
                return;

            // Is Rendering
            if (IsRendering)
            {
                // Update IsRendering to false
                IsRendering = false;
                // Clearing the flag here means only the first qualifying size change after
                // rendering is ignored.
                return;
            }

            // Is Expanded due to user interaction
            if (Node != null && Node.OrgChart != null)
                Node.OrgChart.RearrangeElements(true, false);
        }
        #endregion // OrgChartNodeControl_SizeChanged
        #endregion // Private Methods

        #endregion // Methods
    }
}
