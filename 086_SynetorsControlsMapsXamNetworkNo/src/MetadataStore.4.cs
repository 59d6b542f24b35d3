/*
 * Adds designer metadata for the mouse event-args type: a toolbox flag and a description for its
 * MouseEventArgs property. The description is keyed by type and property name, so it stays
 * separate from the click and wheel variants.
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
        private static void GetNetworkNodeMouseEventArgsAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeMouseEventArgs");

            // False under devenv.exe; elsewhere fixed by a literal.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "MouseEventArgs",
                new DescriptionAttribute(SR.GetString("NetworkNodeMouseEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
        }
    }
}
