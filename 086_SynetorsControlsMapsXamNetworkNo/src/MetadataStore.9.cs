/*
 * Adds designer metadata for the mouse-wheel event-args type: a toolbox flag and a description for
 * MouseEventArgs. The key is prefixed NetworkNodeMouseWheelEventArgs_, so it differs from the keys
 * of the click and mouse variants.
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
        private static void GetNetworkNodeMouseWheelEventArgsAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeMouseWheelEventArgs");

            // Hidden under devenv.exe; otherwise fixed by a literal test rather than a resource.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "MouseEventArgs",
                new DescriptionAttribute(SR.GetString("NetworkNodeMouseWheelEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
        }
    }
}
