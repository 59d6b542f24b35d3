using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Synetors.Collections;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows;
using Synetors.Controls;

namespace Synetors.Controls.Maps
{
	/// <summary>
    /// Creates <see cref="AutomationPeer"/> for <see cref="XamOrgChart"/>class.
	/// </summary>
	public class XamOrgChartAutomationPeer : FrameworkElementAutomationPeer, ISelectionProvider
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XamOrgChartAutomationPeer"/> class.
		/// </summary>
		/// <param name="orgChart"><see cref="XamOrgChart"/> instance for which to create the automation peer object.</param>
		public XamOrgChartAutomationPeer(XamOrgChart orgChart)
			: base(orgChart)
		{
		}

		/// <summary>
		/// Returns the <see cref="XamOrgChart"/> component associated with this <see cref="XamOrgChartAutomationPeer"/> instance.
		/// </summary>
		public XamOrgChart XamOrgChart
		{
			get { return this.Owner as XamOrgChart; }
		}

		#region Overrides

		/// <summary>
		/// Returns the collection of child <see cref="AutomationPeer"/> objects.
		/// </summary>
		protected override List<AutomationPeer> GetChildrenCore()
		{
			// Only the root's direct children are exposed here, and the root node itself gets no
			// peer. Deeper nodes are reached through each node peer's own GetChildrenCore. Nodes
			// with no realized Control are skipped.
			IEnumerable<OrgChartNode> nodes = this.XamOrgChart.RootNode.ChildNodes;
			List<AutomationPeer> collection = new List<AutomationPeer>();
			if (nodes != null)
			{
				foreach (OrgChartNode node in nodes)
				{
					if (node.Control != null)
					{
						// An existing peer is reused, and one is created only when the element has
						// none yet.
						AutomationPeer peer = UIElementAutomationPeer.FromElement(node.Control);
						if (peer == null)
						{
							peer = UIElementAutomationPeer.CreatePeerForElement(node.Control);
						}
						if (peer != null)
						{
							collection.Add(peer);
						}
					}
				}
			}
			return collection;
		}

		/// <summary>
		/// Returns the object that supports the specified control pattern of the <see cref="XamOrgChart"/>.
		/// </summary>
		/// <param name="patternInterface">Enumeration value that specifies the pattern interface.</param>
		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.Selection)
			{
				// The chart peer serves as its own selection provider.
				return this;
			}

			return base.GetPattern(patternInterface);
		}

		/// <summary>
		/// Gets the <see cref="AutomationControlType"/> of the of the <see cref="XamOrgChart"/>.
		/// </summary>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Tree;
		}

		/// <summary>
		/// Gets the class name of the <see cref="XamOrgChart"/>.
		/// </summary>
		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		/// <summary>
		/// Gets the name of the <see cref="XamOrgChart"/>.
		/// </summary>
		protected override string GetNameCore()
		{
			string name = base.GetNameCore();
			if (string.IsNullOrEmpty(name))
			{
				AutomationPeer labelPeer = this.GetLabeledByCore();
				if (labelPeer != null)
				{
					name = labelPeer.GetName();
				}

				// This is the last fallback, used after AutomationProperties.Name and the
				// labelling element both give an empty name.
				if (string.IsNullOrEmpty(name) && this.XamOrgChart.Name != null)
				{
					name = this.XamOrgChart.Name;
				}
			}
			return name;
		}
		#endregion //Overrides

		#region Public Members

		#region CanSelectMultiple
		/// <summary>
		/// Gets a value indicating whether multiple nodes can be selected.
		/// </summary>
		public bool CanSelectMultiple
		{
			get
			{
				// Extended and Multiple both count as multi-select. Every other SelectionType
				// reports single selection.
				if (this.XamOrgChart.SelectionType == OrgChartSelectionType.Extended
					|| this.XamOrgChart.SelectionType == OrgChartSelectionType.Multiple)
				{
					return true;
				}
				return false;
			}
		}
		#endregion // CanSelectMultiple

		#region GetSelection

		/// <summary>
		/// Gets the element representing the currently selected node for the specified container.
		/// </summary>
		/// <returns>An array of UI Automation providers.</returns>
		public IRawElementProviderSimple[] GetSelection()
		{
			List<IRawElementProviderSimple> selection = new List<IRawElementProviderSimple>();

			// One provider is returned per selected node, in SelectedNodes order. An empty
			// selection yields an empty array.
			foreach (OrgChartNode node in this.XamOrgChart.SelectedNodes)
			{
				if (node.Control == null)
				{
					continue;
				}
				AutomationPeer peer = UIElementAutomationPeer.FromElement(node.Control) ?? UIElementAutomationPeer.CreatePeerForElement(node.Control);
				selection.Add(this.ProviderFromPeer(peer));
			}

			return selection.ToArray();
		}

		#endregion // GetSelection

		#region IsSelectionRequired
		/// <summary>
		/// Gets a value indicating whether at least one item is required to be selected.
		/// </summary>
		public bool IsSelectionRequired
		{
			// Selection is never required, so clearing every node is allowed.
			get { return false; }
		}
		#endregion //IsSelectionRequired
		#endregion //Public Members
	}
}
