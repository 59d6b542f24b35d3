/*
 * Registers designer metadata for the per-node type. It adds a toolbox flag that is false under
 * devenv.exe, and a resource-backed description plus a display name for each of the twenty-two
 * listed properties. No category attribute is attached to any of them.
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
        private static void GetNetworkNodeNodeAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            // The type is resolved by its namespace-qualified name from the assembly that holds
            // NetworkNodeInvokeAction. If no type has that name, my_type is null.
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeNode");

            // The left operand makes this false under devenv.exe. In any other host the right
            // operand tests a fixed literal, so the outcome is not read from resources as it is
            // for XamNetworkNode.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            // Each entry pairs a description, read from a key in the
            // NetworkNodeNode_PropertyName_Property pattern, with a fixed, unlocalized display
            // name equal to the property name.
            builder.AddCustomAttributes(my_type,
                "NetworkNode",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode"));
            // Degree is listed separately from IncomingDegree and OutgoingDegree further down.
            // Each of the three has its own resource key, so their description texts can differ.
            builder.AddCustomAttributes(my_type,
                "Degree",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_Degree_Property")), new DisplayNameAttribute("Degree"));
            builder.AddCustomAttributes(my_type,
                "Connections",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_Connections_Property")), new DisplayNameAttribute("Connections"));
            builder.AddCustomAttributes(my_type,
                "ConnectedNodes",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_ConnectedNodes_Property")), new DisplayNameAttribute("ConnectedNodes"));
            // The remaining entries all follow this same three-argument shape, so registering
            // another property needs only one more call with its name and its resource key.
            builder.AddCustomAttributes(my_type,
                "Data",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_Data_Property")), new DisplayNameAttribute("Data"));
            builder.AddCustomAttributes(my_type,
                "Style",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_Style_Property")), new DisplayNameAttribute("Style"));
            builder.AddCustomAttributes(my_type,
                "Control",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_Control_Property")), new DisplayNameAttribute("Control"));
            builder.AddCustomAttributes(my_type,
                "IsSelected",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsSelected_Property")), new DisplayNameAttribute("IsSelected"));
            builder.AddCustomAttributes(my_type,
                "NodeLayout",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout"));
            builder.AddCustomAttributes(my_type,
                "ToolTipContentTemplate",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate"));
            builder.AddCustomAttributes(my_type,
                "Location",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_Location_Property")), new DisplayNameAttribute("Location"));
            builder.AddCustomAttributes(my_type,
                "IncomingDegree",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_IncomingDegree_Property")), new DisplayNameAttribute("IncomingDegree"));
            builder.AddCustomAttributes(my_type,
                "OutgoingDegree",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_OutgoingDegree_Property")), new DisplayNameAttribute("OutgoingDegree"));
            builder.AddCustomAttributes(my_type,
                "IncomingConnections",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_IncomingConnections_Property")), new DisplayNameAttribute("IncomingConnections"));
            builder.AddCustomAttributes(my_type,
                "OutgoingConnections",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_OutgoingConnections_Property")), new DisplayNameAttribute("OutgoingConnections"));
            // These expansion-indicator entries use NetworkNodeNode_ keys, distinct from the keys
            // used for the same-named properties on XamNetworkNode and NetworkNodeNodeLayout.
            builder.AddCustomAttributes(my_type,
                "ExpansionIndicatorVisibility",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"));
            builder.AddCustomAttributes(my_type,
                "ExpansionIndicatorStyle",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
            builder.AddCustomAttributes(my_type,
                "IsExpanded",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded"));
            // Visibility, IsEditing, IsReadOnly and IsEnabled are attached to this type alone.
            // Other types with members of these names get nothing from these calls, because every
            // call passes my_type.
            builder.AddCustomAttributes(my_type,
                "Visibility",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_Visibility_Property")), new DisplayNameAttribute("Visibility"));
            builder.AddCustomAttributes(my_type,
                "IsEditing",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsEditing_Property")), new DisplayNameAttribute("IsEditing"));
            builder.AddCustomAttributes(my_type,
                "IsReadOnly",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
            builder.AddCustomAttributes(my_type,
                "IsEnabled",
                new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsEnabled_Property")), new DisplayNameAttribute("IsEnabled"));
        }
    }
}
