namespace Synetors.Controls.Maps.XamNetworkNodeDesign
{
    using System;
    using System.ComponentModel;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;

    using Synetors.Controls.Maps;

    internal partial class MetadataStore
    {
        private static void GetNetworkNodeSelectionEventArgsAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeSelectionEventArgs");

            // Under devenv.exe the && stops at its left operand and yields false. Otherwise the
            // test is on a constant literal rather than a resource, so no resource setting changes
            // the flag.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "OriginalSelectedNodes",
                new DescriptionAttribute(SR.GetString("NetworkNodeSelectionEventArgs_OriginalSelectedNodes_Property")), new DisplayNameAttribute("OriginalSelectedNodes"));
            builder.AddCustomAttributes(my_type,
                "CurrentSelectedNodes",
                new DescriptionAttribute(SR.GetString("NetworkNodeSelectionEventArgs_CurrentSelectedNodes_Property")), new DisplayNameAttribute("CurrentSelectedNodes"));
        }
    }
}
