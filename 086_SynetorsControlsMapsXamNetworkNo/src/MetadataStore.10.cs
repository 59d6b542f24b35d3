/*
 * Registers designer metadata for the node control type. It adds a toolbox flag and a toolbox
 * category, both driven by one resource string, and a localized description with a display name
 * for each of two properties. Everything goes into the builder passed in by the AttributeTable
 * getter.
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
        private static void GetNetworkNodeNodeControlAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeNodeControl");

            // The flag is false when the host's main module is devenv.exe. In any other host it is
            // true only if the category resource is non-empty; for example, designtime_dll false
            // with a non-empty string gives true && true = true.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty(SR.GetString("XamNetworkNodeSupportingControlsAssetLibrary")) ),
                new ToolboxCategoryAttribute(SR.GetString("XamNetworkNodeSupportingControlsAssetLibrary")));
            builder.AddCustomAttributes(my_type,
                "Node",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeControl_Node_Property")), new DisplayNameAttribute("Node"));
            builder.AddCustomAttributes(my_type,
                "CornerRadius",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeControl_CornerRadius_Property")), new DisplayNameAttribute("CornerRadius"));
        }
    }
}
