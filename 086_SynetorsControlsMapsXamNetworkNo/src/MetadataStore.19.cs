/*
 * Adds designer metadata for the expansion-changed event-args type: a toolbox flag, and one
 * description for Node read from the NodeExpansionChangedEventArgs_Node_Property resource.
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
        private static void GetNodeExpansionChangedEventArgsAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NodeExpansionChangedEventArgs");

            // Hidden under devenv.exe. In other hosts the flag follows the literal test rather
            // than any resource, so editing resources leaves it unchanged.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "Node",
                new DescriptionAttribute(SR.GetString("NodeExpansionChangedEventArgs_Node_Property")), new DisplayNameAttribute("Node"));
        }
    }
}
