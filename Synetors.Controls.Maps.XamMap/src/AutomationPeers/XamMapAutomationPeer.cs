/*
 * Exposes a XamMap to UI Automation as a custom control. It is named after the map's Name, or
 * after the map's runtime type name when Name is null or empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps.AutomationPeers
{
    public class XamMapAutomationPeer : FrameworkElementAutomationPeer
    {
        public XamMapAutomationPeer(XamMap map) :
            base(map)
        {
            Map = map;
        }

        private XamMap Map { get; set; }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return Map.GetType().Name;
        }

        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(Map.Name))
                return Map.GetType().Name;

            return Map.Name;
        }

        /// <summary>
        /// Adds no patterns of its own; every pattern request is answered by the base peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            return base.GetPattern(patternInterface);
        }
    }
}
