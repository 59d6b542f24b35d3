using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Automation;
using Synetors.Controls.Maps;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Exposes <see cref="XamNetworkNode"/> types to UI Automation.
    /// </summary>
    public class XamNetworkNodeAutomationPeer : FrameworkElementAutomationPeer, ISelectionProvider
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XamNetworkNodeAutomationPeer"/> class.
        /// </summary>
        /// <param name="networkNode">The network node.</param>
        public XamNetworkNodeAutomationPeer(XamNetworkNode networkNode) : base(networkNode)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="XamNetworkNode"/> which the peer represents.
        /// </summary>
        public XamNetworkNode XamNetworkNode
        {
            // The constructor only accepts a XamNetworkNode, so this cast does not yield null for
            // peers built through that constructor.
            get { return this.Owner as XamNetworkNode; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the automation peer children associated with the owner.
        /// </summary>
        /// <returns>The automation peer children.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Children are the peers of the nodes' visual controls, in the order of Nodes. A null
            // Nodes collection gives an empty list, not null.
            IEnumerable<NetworkNodeNode> nodes = this.XamNetworkNode.Nodes;
            List<AutomationPeer> result = new List<AutomationPeer>();

            if (nodes != null)
            {
                foreach (NetworkNodeNode node in nodes)
                {
                    // A node whose Control is null has no visual element yet, so it is left out of
                    // the automation tree.
                    if (node.Control != null)
                    {
                        // FromElement returns the peer already cached on the element.
                        // CreatePeerForElement runs only when there is none, and it caches what it
                        // creates, so repeated calls give clients the same peer.
                        AutomationPeer automationPeer = UIElementAutomationPeer.FromElement(node.Control);

                        if (automationPeer == null)
                        {
                            automationPeer = UIElementAutomationPeer.CreatePeerForElement(node.Control);
                        }

                        if (automationPeer != null)
                        {
                            result.Add(automationPeer);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets a providers for the given pattern and specific interface.
        /// </summary>
        /// <param name="patternInterface">The pattern to get.</param>
        /// <returns></returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // The control itself serves the Selection pattern, and each node peer serves
            // SelectionItem.
            if (patternInterface == PatternInterface.Selection)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Gets the value that is returned to UI Automation to specify the control type for the element that is associated with this automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the value that is returned to UI Automation to describe the class of the element that is associated with this automation peer.
        /// </summary>
        /// <returns>The class name.</returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets the value that is returned to UI Automation as the element name of the element that is associated with this automation peer.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            // Classes that derive from AutomationPeer should override this method to provide an appropriate element name for their element...
            // For example, a Slider would return the value of Thumb.Name.
            string name = base.GetNameCore();
            // Names are looked up in order: the automation name from the base, then the labelling
            // element's name, then the control's own Name. A later source is used only while the
            // earlier result is null or empty.
            if (String.IsNullOrEmpty(name))
            {
                AutomationPeer labelPeer = this.GetLabeledByCore();
                if (labelPeer != null)
                {
                    name = labelPeer.GetName();
                }
                if (String.IsNullOrEmpty(name) && this.XamNetworkNode.Name != null)
                {
                    name = this.XamNetworkNode.Name;
                }
            }

            return name;
        }

        #endregion

        // --------------------------------------------------
        #region ISelectionProvider interface methods

        /// <summary>
        /// Gets a value indicating whether the UI control associated with this automation peer can be multi selected using keyboard.
        /// </summary>
        /// <value>
        /// <b>True</b> if multiple items can be selected; otherwise, <b>False</b>.
        /// </value>
        public bool CanSelectMultiple
        {
            get
            {

                // Only Extended and Multiple allow several selected nodes. Every other selection
                // type reports single selection.
                if ((this.XamNetworkNode.SelectionType == NetworkNodeSelectionType.Extended ||
                     this.XamNetworkNode.SelectionType == NetworkNodeSelectionType.Multiple))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        /// <summary>
        /// Returns the selected child element peers.
        /// </summary>
        /// <returns></returns>
        public IRawElementProviderSimple[] GetSelection()
        {
            List<IRawElementProviderSimple> result = new List<IRawElementProviderSimple>();

            // This gives one provider per selected node, in SelectedNodes order. An empty
            // selection returns an empty array.
            foreach (var node in this.XamNetworkNode.SelectedNodes)
            {
                if (node.Control == null)
                {
                    continue;
                }

                var peer =  UIElementAutomationPeer.FromElement(node.Control) ?? UIElementAutomationPeer.CreatePeerForElement(node.Control);
                result.Add(this.ProviderFromPeer(peer));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Gets a value indicating whether the UI control associated with this automation peer must have at least one item selected.
        /// </summary>
        /// <value>
        /// <b>True</b> if selection is required; otherwise, <b>False</b>.
        /// </value>
        public bool IsSelectionRequired
        {
            // Clients may leave nothing selected. RemoveFromSelection on the last selected node is
            // not refused.
            get { return false; }
        }


        #endregion
    }

    /// <summary>
    /// Exposes <see cref="NetworkNodeNodeControl"/> types to UI Automation.
    /// </summary>
    public class NetworkNodeNodeAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider, IValueProvider
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkNodeNodeAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="owner"/> is null.</exception>
        public NetworkNodeNodeAutomationPeer(NetworkNodeNodeControl owner) : base(owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            // The node must be non-null when the peer is created, even though later members allow
            // for a null Node. This subscription forwards selection changes made by mouse or code
            // to UI Automation. Nothing in this class unsubscribes, so the node keeps this peer
            // reachable while it lives.
            this.OwningNodeControl.Node.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OwningNodeControl_PropertyChanged);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the value that is returned to UI Automation to specify the control type for the element that is associated with this automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the value that is returned to UI Automation to describe the class of the element that is associated with this automation peer.
        /// </summary>
        /// <returns>The class name.</returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets the value that is returned to UI Automation as the element name of the element that is associated with this automation peer.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            // Classes that derive from AutomationPeer should override this method to provide an appropriate element name for their element...
            // For example, a Slider would return the value of Thumb.Name.
            string name = base.GetNameCore();
            if (String.IsNullOrEmpty(name))
            {
                AutomationPeer labelPeer = this.GetLabeledByCore();
                if (labelPeer != null)
                {
                    name = labelPeer.GetName();
                }
                // Falls back to the node data's text, the same string that Value returns.
                if (String.IsNullOrEmpty(name) && this.OwningNodeControl.Node != null && this.OwningNodeControl.Node.Data != null)
                {
                    name = this.OwningNodeControl.Node.Data.ToString();
                }
            }
            return name;
        }

        /// <summary>
        /// Gets a providers for the given pattern and specific interface.
        /// </summary>
        /// <param name="patternInterface">The pattern to get.</param>
        /// <returns></returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // This peer serves both the Value and the SelectionItem pattern.
            if (patternInterface == PatternInterface.Value ||
                patternInterface == PatternInterface.SelectionItem)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
        #endregion

        /// <summary>
        /// Gets the network node, which the peer represents.
        /// </summary>
        private NetworkNodeNodeControl OwningNodeControl
        {
            get { return (NetworkNodeNodeControl)this.Owner; }
        }

        /// <summary>
        /// Raise an IsSelected PropertyChangedEvent to 
        /// Window-based client can listen for IsSelected PropertyChanged events.
        /// </summary>
        /// <param name="isSelected">If true, then new value is true, if false new value is false.</param>
        internal void RaiseIsSelectedPropertyChangedEvent(bool isSelected)
        {
            // Skips building the event when no client listens for property changes.
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                // Get old and new values
                bool oldValue = !isSelected;
                bool newValue = isSelected;

                RaisePropertyChangedEvent(SelectionItemPatternIdentifiers.IsSelectedProperty, oldValue, newValue);
            }
        }

        // Listen for IsSelected PropertyChange in the owner node
        private void OwningNodeControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;

            // Only IsSelected is forwarded. Other node property changes raise nothing here.
            if (propertyName == "IsSelected")
            {
                // Reads the peer's IsSelected, which already reflects the node after the change.
                RaiseIsSelectedPropertyChangedEvent(this.IsSelected);
            }
        }

        #region ISelectionItemProvider interface methods

        /// <summary>
        /// Adds the UI control associated with this automation peer to the current selection.
        /// </summary>
        public void AddToSelection()
        {
            // Every selection member checks for a control first and enablement second.
            // ElementNotEnabledException is the exception UI Automation expects from a disabled
            // element.
            if (this.OwningNodeControl == null)
            {
                throw new InvalidOperationException();
            }

            if (!this.OwningNodeControl.IsEnabled)
            {
                throw new ElementNotEnabledException();
            }            

            // With no node, the call does nothing and does not throw.
            if (this.OwningNodeControl.Node != null)
            {
                // Adding goes through SelectNode, while RemoveFromSelection and Select set
                // IsSelected directly.
                this.OwningNodeControl.Node.NetworkNode.SelectNode(this.OwningNodeControl.Node, NetworkNodeInvokeAction.MouseMove);
            }
        }

        /// <summary>
        /// Removes the UI control associated with this automation peer to the current selection.
        /// </summary>
        public void RemoveFromSelection()
        {
            if (this.OwningNodeControl == null)
            {
                throw new InvalidOperationException();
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
        /// Clears the current selection and then selects the UI control associated with this automation peer.
        /// </summary>
        public void Select()
        {
            if (this.OwningNodeControl == null)
            {
                throw new InvalidOperationException();
            }

            if (!this.OwningNodeControl.IsEnabled)
            {
                throw new ElementNotEnabledException();
            }

            if (this.OwningNodeControl.Node != null)
            {
                // Clearing first leaves this node as the only selected one. Clearing after setting
                // it would deselect it again.
                this.OwningNodeControl.Node.NetworkNode.SelectedNodes.Clear();
                this.OwningNodeControl.Node.IsSelected = true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the UI control associated with this automation peer is selected.
        /// </summary>
        /// <value><b>True</b> if the node is selected; otherwise, <b>False</b>.</value>
        public bool IsSelected
        {
            get
            {
                if (this.OwningNodeControl == null)
                {
                    throw new InvalidOperationException();
                }

                // A control without a node counts as not selected.
                return (this.OwningNodeControl.Node != null && this.OwningNodeControl.Node.IsSelected);
            }
        }

        /// <summary>
        /// Gets the element that contains the item that is associated with this automation peer.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            get
            {
                if (this.OwningNodeControl.Node == null)
                {
                    return null;
                }

                XamNetworkNode networkNode = this.OwningNodeControl.Node.NetworkNode;
                AutomationPeer containerPeer = UIElementAutomationPeer.FromElement(networkNode) ?? UIElementAutomationPeer.CreatePeerForElement(networkNode);
                return containerPeer == null ? null : this.ProviderFromPeer(containerPeer);
            }
        }

        #endregion

        // --------------------------------------------------
        #region IValueProvider interface members

        /// <summary>
        /// Gets a value indicating whether the value of an automation peer can be modified.
        /// </summary>
        /// <value>If <b>True</b> - value is read only and can not be modified.</value>
        public bool IsReadOnly
        {
            // Reports the value as read-only, so clients should not call SetValue.
            get { return true; }
        }

        /// <summary>
        /// Overload. Sets the value of a control.
        /// </summary>
        /// <param name="value">string value.</param>
        /// <exception cref="NotImplementedException">Currently not supported.</exception>
        public void SetValue(string value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the value of the Automation peer.
        /// </summary>
        public string Value
        {
            get 
            {
                // Returns an empty string, not null, when there is no node or no data.
                if (this.OwningNodeControl.Node == null || this.OwningNodeControl.Node.Data == null)
                {
                    return string.Empty;
                }

                return this.OwningNodeControl.Node.Data.ToString(); 
            }
        }

        #endregion
    }
}
