/*
 * Adds designer metadata for the selected-nodes collection type to the shared builder: a toolbox
 * flag, and a localized description for its single listed property.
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
        private static void GetSelectedNetworkNodesCollectionAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.SelectedNetworkNodesCollection");

            // The second operand tests a literal, not a resource string, so only designtime_dll
            // and that constant decide the flag.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "NetworkNode",
                new DescriptionAttribute(SR.GetString("SelectedNetworkNodesCollection_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode"));
        }
    }
}
