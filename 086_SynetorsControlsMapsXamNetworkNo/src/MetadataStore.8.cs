/*
 * Registers designer metadata for the connection type: a toolbox flag, then for each of the
 * eighteen listed properties a description from a NetworkNodeConnection_ resource key and a plain
 * display name, with no category. The line and cap entries repeat the set registered on
 * XamNetworkNode. Here they are attached to the connection type and read their text from
 * connection-specific keys.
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
        private static void GetNetworkNodeConnectionAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            // The type is found through the assembly that holds NetworkNodeInvokeAction.
            // Assembly.GetType yields null, not an exception, if this full name matches no type.
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeConnection");

            // Under devenv.exe the && short-circuits to false. In other hosts a constant literal
            // settles the flag instead of a resource string.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            builder.AddCustomAttributes(my_type,
                "Data",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Data_Property")), new DisplayNameAttribute("Data"));
            builder.AddCustomAttributes(my_type,
                "Weight",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Weight_Property")), new DisplayNameAttribute("Weight"));
            builder.AddCustomAttributes(my_type,
                "Source",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Source_Property")), new DisplayNameAttribute("Source"));
            builder.AddCustomAttributes(my_type,
                "Target",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Target_Property")), new DisplayNameAttribute("Target"));
            // This NetworkNode entry belongs to the connection type and is distinct from the
            // NetworkNode entries on NetworkNodeNode and SelectedNetworkNodesCollection. Those
            // calls use separate keys and share no attributes.
            builder.AddCustomAttributes(my_type,
                "NetworkNode",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode"));
            // The cap entries run as general size, start and end sizes, start and end caps, then
            // styles. The same sequence appears in XamNetworkNode's helper, which adds a category
            // to each entry.
            builder.AddCustomAttributes(my_type,
                "LineCapSize",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineCapSize_Property")), new DisplayNameAttribute("LineCapSize"));
            builder.AddCustomAttributes(my_type,
                "LineStartCapSize",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineStartCapSize_Property")), new DisplayNameAttribute("LineStartCapSize"));
            builder.AddCustomAttributes(my_type,
                "LineEndCapSize",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineEndCapSize_Property")), new DisplayNameAttribute("LineEndCapSize"));
            builder.AddCustomAttributes(my_type,
                "LineStartCap",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineStartCap_Property")), new DisplayNameAttribute("LineStartCap"));
            builder.AddCustomAttributes(my_type,
                "LineEndCap",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineEndCap_Property")), new DisplayNameAttribute("LineEndCap"));
            builder.AddCustomAttributes(my_type,
                "LineStyle",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineStyle_Property")), new DisplayNameAttribute("LineStyle"));
            builder.AddCustomAttributes(my_type,
                "LineStartCapStyle",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineStartCapStyle_Property")), new DisplayNameAttribute("LineStartCapStyle"));
            builder.AddCustomAttributes(my_type,
                "LineEndCapStyle",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineEndCapStyle_Property")), new DisplayNameAttribute("LineEndCapStyle"));
            // Line, LineThickness and LineEffect follow the cap entries here but precede them in
            // XamNetworkNode's helper. The order does not matter, because each call names its
            // target member.
            builder.AddCustomAttributes(my_type,
                "Line",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Line_Property")), new DisplayNameAttribute("Line"));
            builder.AddCustomAttributes(my_type,
                "LineThickness",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineThickness_Property")), new DisplayNameAttribute("LineThickness"));
            builder.AddCustomAttributes(my_type,
                "LineEffect",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineEffect_Property")), new DisplayNameAttribute("LineEffect"));
            builder.AddCustomAttributes(my_type,
                "Visibility",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Visibility_Property")), new DisplayNameAttribute("Visibility"));
            // DefineConnectionCallback is registered on both this type and XamNetworkNode, each
            // with its own resource key, so editing one description leaves the other unchanged.
            builder.AddCustomAttributes(my_type,
                "DefineConnectionCallback",
                new DescriptionAttribute(SR.GetString("NetworkNodeConnection_DefineConnectionCallback_Property")), new DisplayNameAttribute("DefineConnectionCallback"));
        }
    }
}
