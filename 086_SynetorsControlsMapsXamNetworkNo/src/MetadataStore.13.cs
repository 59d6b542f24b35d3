/*
 * Adds only a toolbox browsable flag for the node-layout collection type to the shared builder.
 * Unlike most sibling helpers, it registers no per-property descriptions.
 */
namespace Synetors.Controls.Maps.XamNetworkNodeDesign
{
    using System;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;

    using Synetors.Controls.Maps;

    internal partial class MetadataStore
    {
        private static void GetNetworkNodeNodeLayoutCollectionAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeNodeLayoutCollection");

            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
        }
    }
}
