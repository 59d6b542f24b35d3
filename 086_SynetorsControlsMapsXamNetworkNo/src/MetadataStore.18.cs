/*
 * Adds designer metadata for the control-level automation-peer type: a toolbox flag and three
 * property entries, each with a description, a display name and a category. Apart from
 * XamNetworkNode, this is the only type registered by this class whose entries carry a category.
 */
namespace Synetors.Controls.Maps.XamNetworkNodeDesign
{
    using System;
    using System.ComponentModel;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;

    using Synetors.Controls.Maps;

    internal partial class MetadataStore
    {
        private static void GetXamNetworkNodeAutomationPeerAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.XamNetworkNodeAutomationPeer");

            // Uses the same browsable rule as the other non-control types: false under devenv.exe,
            // otherwise set by a literal.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            // All three entries read their category from the same
            // XamNetworkNodeAutomationPeer_Properties resource, so changing that one string
            // regroups all of them together.
            builder.AddCustomAttributes(my_type,
                "XamNetworkNode",
                new DescriptionAttribute(SR.GetString("XamNetworkNodeAutomationPeer_XamNetworkNode_Property")), new DisplayNameAttribute("XamNetworkNode"), new CategoryAttribute(SR.GetString("XamNetworkNodeAutomationPeer_Properties")));
            builder.AddCustomAttributes(my_type,
                "CanSelectMultiple",
                new DescriptionAttribute(SR.GetString("XamNetworkNodeAutomationPeer_CanSelectMultiple_Property")), new DisplayNameAttribute("CanSelectMultiple"), new CategoryAttribute(SR.GetString("XamNetworkNodeAutomationPeer_Properties")));
            builder.AddCustomAttributes(my_type,
                "IsSelectionRequired",
                new DescriptionAttribute(SR.GetString("XamNetworkNodeAutomationPeer_IsSelectionRequired_Property")), new DisplayNameAttribute("IsSelectionRequired"), new CategoryAttribute(SR.GetString("XamNetworkNodeAutomationPeer_Properties")));
        }
    }
}
