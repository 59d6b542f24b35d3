/*
 * Adds designer metadata for the general node event-args type: a toolbox flag and a description
 * for NodeControl. The display name is hard-coded rather than localized.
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
        private static void GetNetworkNodeEventArgsAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeEventArgs");

            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            // The description key follows the TypeName_PropertyName_Property pattern used
            // throughout this class. Renaming the property therefore means renaming both the
            // member string and the resource key.
            builder.AddCustomAttributes(my_type,
                "NodeControl",
                new DescriptionAttribute(SR.GetString("NetworkNodeEventArgs_NodeControl_Property")), new DisplayNameAttribute("NodeControl"));
        }
    }
}
