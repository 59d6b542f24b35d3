/*
 * Adds designer metadata for the click event-args type: a toolbox flag, and a resource-backed
 * description for its MouseEventArgs property, written into the builder the AttributeTable getter
 * passes in.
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
        private static void GetNetworkNodeClickEventArgsAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeClickEventArgs");

            // A designtime_dll value of true forces false here. Without it, the value rests on a
            // literal rather than on a resource.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "MouseEventArgs",
                new DescriptionAttribute(SR.GetString("NetworkNodeClickEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
        }
    }
}
