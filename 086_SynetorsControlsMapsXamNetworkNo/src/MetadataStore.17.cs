/*
 * Adds designer metadata for the node automation-peer type: a toolbox flag, and descriptions for
 * IsSelected and SelectionContainer. The display names equal the property names, and no category
 * is attached.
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
        private static void GetNetworkNodeNodeAutomationPeerAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeNodeAutomationPeer");

            // With designtime_dll true, the && stops at its left side and yields false. Otherwise
            // the right side tests a literal, so no resource value is consulted.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "IsSelected",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeAutomationPeer_IsSelected_Property")), new DisplayNameAttribute("IsSelected"));
            builder.AddCustomAttributes(my_type,
                "SelectionContainer",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeAutomationPeer_SelectionContainer_Property")), new DisplayNameAttribute("SelectionContainer"));
        }
    }
}
