/*
 * Adds designer metadata for the layout-assigned event-args type: a toolbox flag, and descriptions
 * for its NodeLayout and DataType properties, each read from a resource key named after the type
 * and the property.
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
        private static void GetNetworkNodeLayoutAssignedEventArgsAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeLayoutAssignedEventArgs");

            // False whenever the host is devenv.exe. Otherwise a fixed literal decides the flag,
            // not a resource lookup as for the two toolbox-visible controls.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "NodeLayout",
                new DescriptionAttribute(SR.GetString("NetworkNodeLayoutAssignedEventArgs_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout"));
            builder.AddCustomAttributes(my_type,
                "DataType",
                new DescriptionAttribute(SR.GetString("NetworkNodeLayoutAssignedEventArgs_DataType_Property")), new DisplayNameAttribute("DataType"));
        }
    }
}
