using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Collections.Generic;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Exposes XamNetworkNode types to UI Automation.
	/// </summary>
	public class XamNetworkNodeAutomationPeer : FrameworkElementAutomationPeer, ISelectionProvider
	{
		/// <summary>
		/// Instantiates a new instance of the XamNetworkNodeAutomationPeer class.
		/// </summary>
		/// <param name="networkNode">The associated XamNetworkNode.</param>
		public XamNetworkNodeAutomationPeer(XamNetworkNode networkNode)
			: base(networkNode)
		{
		}

		/// <summary>
		/// Gets the associated XamNetworkNode.
		/// </summary>
		/// <value>The associated XamNetworkNode.</value>
		public XamNetworkNode XamNetworkNode
		{
			get { return this.Owner as XamNetworkNode; }
		}

		/// <summary>
		/// Gets the collection of child elements of the System.Windows.Controls.XamNetworkNode that are associated with UIElementAutomationPeer elements.
		/// </summary>
		/// <returns>A collection of heterogeneous child elements that are associated with UIElementAutomationPeer elements.</returns>
		protected override System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> GetChildrenCore()
		{
			// Nodes can be null; the method then returns an empty list.
			IEnumerable<NetworkNodeNode> children = this.XamNetworkNode.Nodes;
			List<AutomationPeer> childrenPeers = new List<AutomationPeer>();

			if (children != null)
			{
				AutomationPeer childPeer;
				foreach (NetworkNodeNode child in children)
				{
					// Nodes with no control have no visual element, so they are left out of the
					// automation tree.
					if (child.Control != null)
					{
						// FromElement returns only a peer that already exists. A new peer is built
						// only when there is none, so repeated queries reuse the same peers.
						childPeer = UIElementAutomationPeer.FromElement(child.Control);

						if (childPeer == null)
						{
							childPeer = UIElementAutomationPeer.CreatePeerForElement(child.Control);
						}

						// CreatePeerForElement can return null when the element supplies no peer,
						// and a null child must not be added.
						if (childPeer != null)
						{
							childrenPeers.Add(childPeer);
						}
					}
				}
			}

			return childrenPeers;
		}

		/// <summary>
		/// Returns the object that supports the specified control pattern.
		/// </summary>
		/// <param name="patternInterface">Enumeration value of System.Windows.Automation.Peers.PatternInterface.Special.</param>
		/// <returns>When the method returns, contains the control pattern.</returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			// This peer implements ISelectionProvider itself. Every other pattern falls through to
			// the base class.
			if (patternInterface == PatternInterface.Selection)
			{
				return this;
			}

			return base.GetPattern(patternInterface);
		}

		/// <summary>
		/// Gets the System.Windows.Automation.Peers.AutomationControlType.Custom enumeration value for the XamNetworkNode element.
		/// </summary>
		/// <returns>The System.Windows.Automation.Peers.AutomationControlType.Custom enumeration value.</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		/// <summary>
		/// Gets the name of the System.Windows.Controls.XamNetworkNode that is associated with this System.Windows.Automation.Peers.XamNetworkNodeAutomationPeer.
		/// </summary>
		/// <returns>The name.</returns>
		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		#region GetNameCore

		/// <summary>
		/// Gets the name of the XamNetworkNode that is associated with this XamNetworkNodeAutomationPeer.
		/// </summary>
		/// <returns>The name.</returns>
		protected override string GetNameCore()
		{
			string name = base.GetNameCore();

			if (string.IsNullOrEmpty(name))
			{
				// The name falls back in this order: the explicit automation name, then the name
				// of the labelling element, then the element's Name. The result can still be
				// empty.
				AutomationPeer peer = this.GetLabeledByCore();
				if (peer != null)
				{
					name = peer.GetName();
				}

				if (string.IsNullOrEmpty(name) && ((FrameworkElement)this.XamNetworkNode).Name != null)
				{
					name = ((FrameworkElement)this.XamNetworkNode).Name;
				}
			}

			return name;
		}
		#endregion

		#region ISelectionProvider Members

		/// <summary>
		/// Gets a value indicating whether the UI Automation provider allows more than one child element to be selected concurrently.
		/// </summary>
		/// <value><b>True</b> if multiple selection is allowed; otherwise, <b>false</b>.</value>
		public bool CanSelectMultiple
		{
			get
			{
				// Only Extended and Multiple count as multi-select. Every other selection type
				// reports single selection to clients.
				return this.XamNetworkNode.SelectionType == NetworkNodeSelectionType.Extended || this.XamNetworkNode.SelectionType == NetworkNodeSelectionType.Multiple;
			}
		}

		/// <summary>
		/// Gets the UI Automation provider that exposes the child UI Automation providers of this UI Automation provider.
		/// </summary>
		/// <returns>An array of UI Automation child providers.</returns>
		public IRawElementProviderSimple[] GetSelection()
		{
			List<IRawElementProviderSimple> elementProviderSimpleList = new List<IRawElementProviderSimple>();

			foreach (NetworkNodeNode node in this.XamNetworkNode.SelectedNodes)
			{
				// A selected node without a control has no visual element and is skipped, as in
				// GetChildrenCore.
				if (node.Control == null)
					continue;

				// A selected node that has no peer yet gets one here, so clients can reach every
				// selected node that has a peer.
				AutomationPeer nodePeer = UIElementAutomationPeer.FromElement(node.Control) ?? UIElementAutomationPeer.CreatePeerForElement(node.Control);
				if (nodePeer != null)
				{
					elementProviderSimpleList.Add(this.ProviderFromPeer(nodePeer));
				}
			}

			return elementProviderSimpleList.ToArray();
		}

		/// <summary>
		/// Gets a value indicating whether at least one child element must be selected.
		/// </summary>
		/// <value><b>True</b> if at least one chid element must be selected; otherwise, <b>false</b>.</value>
		public bool IsSelectionRequired
		{
			get
			{
				// The selection can be empty.
				return false;
			}
		}
		#endregion
	}
}
