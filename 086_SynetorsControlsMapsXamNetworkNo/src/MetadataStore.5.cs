/*
 * Adds only a toolbox browsable flag for the nodes-panel type. It registers no property
 * descriptions, so this single entry is all the shared builder receives for that type.
 */
namespace Synetors.Controls.Maps.XamNetworkNodeDesign
{
    using System;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;

    using Synetors.Controls.Maps;

    internal partial class MetadataStore
    {
        private static void GetNetworkNodeNodesPanelAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeNodesPanel");

            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
        }
    }
}
