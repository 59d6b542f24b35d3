using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Exposes XamOrgChart functionality through UI automation.
    /// </summary>
    public class XamOrgChartAutomationPeer : FrameworkElementAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamOrgChartAutomationPeer"/> class and associates it with an instance of <see cref="XamOrgChart"/>.
        /// </summary>
        /// <param name="orgChart">The XamOrgChart that is associated with this <see cref="XamOrgChartAutomationPeer"/>.</param>
        public XamOrgChartAutomationPeer(XamOrgChart orgChart)
            : base(orgChart)
        {
        }

        /// <summary>
        /// Gets the XamOrgChart that is associated with this <see cref="XamOrgChartAutomationPeer"/>.
        /// </summary>
        public XamOrgChart XamOrgChart
        {
            get { return Owner as XamOrgChart; }
        }

        #region Overrides

        /// <summary>
        /// Called by GetChildren() to get the collection of child elements of the XamOrgChart this object represents. 
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Only the root's direct children are exposed here; deeper levels come from each node
            // peer's own GetChildrenCore. Nodes with no Control are skipped, so only nodes that
            // currently have a control appear in the automation tree.
            IEnumerable<OrgChartNode> nodes = this.XamOrgChart.RootNode.ChildNodes;

            List<AutomationPeer> peers = new List<AutomationPeer>();

            if (nodes != null)
            {
                foreach (OrgChartNode node in nodes)
                {
                    if (node.Control != null)
                    {
                        // FromElement returns null until a peer has been created for the control,
                        // so creation is the fallback.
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
            }

            return peers;
        }

        /// <summary>
        /// Gets the control pattern for the XamOrgChart that is associated with this <see cref="XamOrgChartAutomationPeer"/>
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Selection is the only pattern this peer serves itself; every other pattern is left
            // to the base class.
            if (patternInterface == PatternInterface.Selection)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Tree;
        }

        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets the string that describes the XamOrgChart that is associated with this <see cref="XamOrgChartAutomationPeer"/>
        /// </summary>
        protected override string GetNameCore()
        {
            // The name falls back in order: the explicit automation name, then the labelling
            // element's name, then the element's Name.
            string result = base.GetNameCore();

            if (string.IsNullOrEmpty(result))
            {
                AutomationPeer labelPeer = GetLabeledByCore();

                if (labelPeer != null)
                    result = labelPeer.GetName();

                if (string.IsNullOrEmpty(result) &&
                    this.XamOrgChart.Name != null)
                {
                    result = this.XamOrgChart.Name;
                }
            }
            return result;
        }

        #endregion //Overrides

        #region ISelectionPattern interface

        /// <summary>
        /// Gets a value indicating whether multiple nodes within the XamOrgChart that is associated with this <see cref="XamOrgChartAutomationPeer"/> can be selected.
        /// </summary>
        public bool CanSelectMultiple
        {
            get
            {
                // Only Extended and Multiple allow more than one node; any other selection type
                // reports false.
                if (this.XamOrgChart.SelectionType == OrgChartSelectionType.Extended ||
                    this.XamOrgChart.SelectionType == OrgChartSelectionType.Multiple)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a list of UI Automation providers that represent all the nodes currently selected in the XamOrgChart.
        /// </summary>
        public IRawElementProviderSimple[] GetSelection()
        {
            List<IRawElementProviderSimple> selectedPeers = new List<IRawElementProviderSimple>();

            // The returned providers follow the order of SelectedNodes.
            foreach (OrgChartNode node in this.XamOrgChart.SelectedNodes)
            {
                if (node.Control == null)
                    continue;

                var peer = UIElementAutomationPeer.FromElement(node.Control) ??
                           UIElementAutomationPeer.CreatePeerForElement(node.Control);
                selectedPeers.Add(ProviderFromPeer(peer));
            }

            return selectedPeers.ToArray();
        }

        /// <summary>
        /// Gets a value indicating whether nodes within the XamOrgChart that is associated with this <see cref="XamOrgChartAutomationPeer"/> must have at least one node selected.
        /// </summary>
        /// <remarks>
        /// Currently always returns false as selecting child nodes is optional.
        /// </remarks>
        public bool IsSelectionRequired
        {
            get { return false; }
        }

        #endregion //ISelectionPattern interface
    }
}
