using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Exposes XamOrgChart node functionality through UI Automation.
    /// </summary>
    public class OrgChartNodeAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider, IExpandCollapseProvider, IValueProvider
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="OrgChartNodeAutomationPeer"/> class and associates it with an instance of <see cref="OrgChartNode"/>.
        /// </summary>
        /// <param name="owner">The OrgChartNode that is associated with this <see cref="OrgChartNodeAutomationPeer"/>.</param>
        public OrgChartNodeAutomationPeer(OrgChartNodeControl owner)
            : base(owner)
        {
            if (owner != null)
            {
                // The constructor reads Node without a null check, so an owner passed here must
                // already have a Node. Node changes reach automation clients only through this
                // subscription.
                this.OwningNodeControl.Node.PropertyChanged += OwningNodeControl_PropertyChanged;
            }
        }
        #endregion //Constructur

        #region Properties

        /// <summary>
        /// Gets the OrgChartNode that is associated with this <see cref="OrgChartNodeAutomationPeer"/>.
        /// </summary>
        private OrgChartNodeControl OwningNodeControl
        {
            get { return (OrgChartNodeControl)Owner; }
        }
        #endregion //Properties

        #region Overrides

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.TreeItem;
        }

        /// <summary>
        /// Called by GetChildren() to get the collection of child elements of the OrgChartNode this object represents. 
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // A control that is not bound to a node has no children.
            if (OwningNodeControl != null && OwningNodeControl.Node == null)
            {
                return new List<AutomationPeer>();
            }
            List<AutomationPeer> peers = new List<AutomationPeer>(OwningNodeControl.Node.ChildNodes.Count);
            // Children without a control are skipped, as in the chart peer.
            foreach (OrgChartNode node in OwningNodeControl.Node.ChildNodes)
            {
                if (node.Control != null)
                {
                    AutomationPeer peer = UIElementAutomationPeer.FromElement(node.Control);

                    if (peer == null)
                    {
                        peer = UIElementAutomationPeer.CreatePeerForElement(node.Control);
                    }

                    if (peer != null)
                    {
                        peers.Add(peer);
                    }
                }
            }
            return peers;
        }

        protected override string GetClassNameCore()
        {
            if (this.Owner != null)
            {
                return this.Owner.GetType().Name;
            }

            // Used only when there is no owner to take a type name from.
            return "OrgChartNode";
        }

        /// <summary>
        /// Gets a description of the OrgChartNode that is associated with this <see cref="OrgChartNodeAutomationPeer"/>
        /// </summary>
        protected override string GetNameCore()
        {
            string result = base.GetNameCore();

            if (string.IsNullOrEmpty(result))
            {
                AutomationPeer labelPeer = GetLabeledByCore();

                if (labelPeer != null)
                    result = labelPeer.GetName();

                if (string.IsNullOrEmpty(result) &&
                    this.OwningNodeControl != null && 
                    this.OwningNodeControl.Node != null && 
                    this.OwningNodeControl.Node.Data != null)
                {
                    // The last fallback is the bound data's text, and only when a node and its
                    // data exist.
                    result = this.OwningNodeControl.Node.Data.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the control pattern for the OrgChartNode that is associated with this <see cref="OrgChartNodeAutomationPeer"/>
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // This peer itself serves the Value, SelectionItem and ExpandCollapse patterns.
            if (patternInterface == System.Windows.Automation.Peers.PatternInterface.Value ||
                patternInterface == System.Windows.Automation.Peers.PatternInterface.SelectionItem ||
                patternInterface == System.Windows.Automation.Peers.PatternInterface.ExpandCollapse)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        #endregion //Overrides

        #region IExpandCollapseProvider

        /// <summary>
        /// Hides all child node within this node's branch.
        /// </summary>
        public void Collapse()
        {
            if (OwningNodeControl != null && OwningNodeControl.Node != null)
            {
                // Clients hear about the change only if the node raises PropertyChanged for
                // IsExpanded, which the handler below turns into an automation event.
                this.OwningNodeControl.Node.IsExpanded = false;
            }
        }

        /// <summary>
        /// Shows all child node within this node's branch.
        /// </summary>
        public void Expand()
        {
            if (OwningNodeControl != null && OwningNodeControl.Node != null)
            {
                this.OwningNodeControl.Node.IsExpanded = true;
            }
        }

        /// <summary>
        /// Gets an <see cref="ExpandCollapseState"/> enumeration value that indicates the visibility of this nodes child nodes.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                if (OwningNodeControl != null && OwningNodeControl.Node != null)
                {
                    return this.OwningNodeControl.Node.IsExpanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
                }
                // A control without a node reports Collapsed, never an error.
                return ExpandCollapseState.Collapsed;
            }
        }

        #endregion IExpandCollapseProvider

        #region IValueProvider

        /// <summary>
        /// Gets a value indicating whether the value of underlying node is settable. This value is always false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Sets the value of the node. This is not supported, as the value is read-only.
        /// </summary>
        public void SetValue(string value)
        {
            // Always throws, matching IsReadOnly being true.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Gets the value of the node.
        /// </summary>
        public string Value
        {
            get
            {
                if (this.OwningNodeControl.Node == null || this.OwningNodeControl.Node.Data == null)
                {
                    // An unbound control reports an empty value.
                    return string.Empty;
                }
                else
                {
                    return this.OwningNodeControl.Node.Data.ToString();
                }
            }
        }

        #endregion IValueProvider

        #region ISelectionItemProvider

        /// <summary>
        /// Adds the node to the current selection.
        /// </summary>
        public void AddToSelection()
        {
            if (this.OwningNodeControl == null)
            {
                return;
            }
            // A null owner is silently ignored, but a disabled control throws
            // ElementNotEnabledException, as UI Automation expects.
            if (!this.OwningNodeControl.IsEnabled)
            {
                throw new ElementNotEnabledException();
            }
            if (this.OwningNodeControl.Node != null)
            {
                // Goes through the chart's SelectNode rather than setting IsSelected directly,
                // unlike Select and RemoveFromSelection.
                this.OwningNodeControl.Node.OrgChart.SelectNode(this.OwningNodeControl.Node, OrgChartInvokeAction.MouseMove);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this nodes is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                if (this.OwningNodeControl == null)
                {
                    return false;
                }
                return this.OwningNodeControl.Node != null && this.OwningNodeControl.Node.IsExpanded;
            }
        }


        /// <summary>
        /// Gets a value indicating whether this nodes is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                if (this.OwningNodeControl == null)
                {
                    return false;
                }
                return this.OwningNodeControl.Node != null && this.OwningNodeControl.Node.IsSelected;
            }
        }

        /// <summary>
        /// Gets a value indicating the parent peer associated with this node.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            get { return ProviderFromPeer(this); }
        }

        /// <summary>
        /// Removes this node from the current selection.
        /// </summary>
        public void RemoveFromSelection()
        {
            if (this.OwningNodeControl == null)
            {
                return;
            }
            if (!this.OwningNodeControl.IsEnabled)
            {
                throw new ElementNotEnabledException();
            }
            if (this.OwningNodeControl.Node != null)
            {
                this.OwningNodeControl.Node.IsSelected = false;
            }
        }

        /// <summary>
        /// Selects this node.
        /// </summary>
        public void Select()
        {
            if (this.OwningNodeControl == null)
            {
                return;
            }
            if (!this.OwningNodeControl.IsEnabled)
            {
                throw new ElementNotEnabledException();
            }
            if (this.OwningNodeControl.Node != null)
            {
                // The existing selection is cleared first, so this node ends up as the only
                // selected node.
                this.OwningNodeControl.Node.OrgChart.SelectedNodes.Clear();
                this.OwningNodeControl.Node.IsSelected = true;
            }
        }

        #endregion ISelectionItemProvider

        internal void RaiseExpandCollapsePropertyChangedEvent(bool newValue)
        {
            // Returns early when no client listens, so no event is built.
            if (!AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                return;
            }

            // The old state is taken as the opposite of the new one rather than tracked. For
            // example, true yields Collapsed to Expanded.
            RaisePropertyChangedEvent(ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty,
                newValue ? ExpandCollapseState.Collapsed : ExpandCollapseState.Expanded,
                newValue ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed);
        }

        internal void RaiseIsSelectedPropertyChangedEvent(bool isSelected)
        {
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                RaisePropertyChangedEvent(SelectionItemPatternIdentifiers.IsSelectedProperty, !isSelected, isSelected);
            }
        }

        private void OwningNodeControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes are ignored while the control has no visual parent.
            if (this.OwningNodeControl == null || this.OwningNodeControl.Parent == null)
            {
                return;
            }
            else
            {
                switch (e.PropertyName)
                {
                    // These strings must match the property names the node raises. A renamed
                    // property would stop the automation events without any error.
                    case "IsSelected":
                        this.RaiseIsSelectedPropertyChangedEvent(this.IsSelected);
                        break;
                    case "IsExpanded":
                        this.RaiseExpandCollapsePropertyChangedEvent(this.IsExpanded);
                        break;
                }
            }
        }
    }
}
