/*
 * Exposes a treemap node to UI Automation as a custom control whose children are the peers of its
 * child nodes, found or created one per child when the automation tree asks. Its name is the
 * node's Text, or its type name when Text is null or empty.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Charts.AutomationPeers
{
    public class TreemapNodeAutomationPeer : FrameworkElementAutomationPeer
    {
        public TreemapNodeAutomationPeer(TreemapNode node)
            : base(node)
        {
            Node = node;
        }

        private TreemapNode Node
        {
            get;
            set;
        }
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var peers = new List<AutomationPeer>();
            AutomationPeer peer;
            foreach ( TreemapNode child in Node.Children )
            {
                // FromElement returns a peer already made for the child, so one is created only
                // when none exists yet. A null result is skipped rather than added.
                peer = UIElementAutomationPeer.FromElement(child) ?? UIElementAutomationPeer.CreatePeerForElement(child);
                if ( peer != null )
                {
                    peers.Add(peer);
                }
            }
            return peers;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return Node.GetType().Name;
        }

        protected override string GetNameCore()
        {
            if ( string.IsNullOrEmpty(Node.Text) )
            {
                // An unnamed node still gets a non-empty name, for example "TreemapNode".
                return Node.GetType().Name;
            }
            return Node.Text;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            return base.GetPattern(patternInterface);
        }
    }
}
