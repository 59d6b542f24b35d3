namespace Synetors.Controls.Maps.XamNetworkNodeDesign
{
    using System;
    using System.ComponentModel;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;

    using Synetors.Controls.Maps;

    internal partial class MetadataStore
    {
        private static void GetNetworkNodeNodeLayoutAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            // Assembly.GetType returns null instead of throwing when no type has this exact
            // namespace-qualified name, so the string must track the type's real full name.
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.NetworkNodeNodeLayout");

            // False under a devenv.exe host. Elsewhere the result comes from a fixed literal
            // rather than a resource lookup.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                !designtime_dll && !String.IsNullOrEmpty("") ));
            // The description text comes from a resource key built as
            // TypeName_PropertyName_Property. The display name is the bare property name and is
            // not localized.
            builder.AddCustomAttributes(my_type,
                "TargetTypeName",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_TargetTypeName_Property")), new DisplayNameAttribute("TargetTypeName"));
            builder.AddCustomAttributes(my_type,
                "ItemTemplate",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"));
            builder.AddCustomAttributes(my_type,
                "NodeStyle",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle"));
            // AllowToolTips also has an entry on XamNetworkNode. The two descriptions come from
            // different keys and can be edited independently.
            builder.AddCustomAttributes(my_type,
                "AllowToolTips",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips"));
            builder.AddCustomAttributes(my_type,
                "DisplayMemberPath",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath"));
            builder.AddCustomAttributes(my_type,
                "ToolTipMemberPath",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ToolTipMemberPath_Property")), new DisplayNameAttribute("ToolTipMemberPath"));
            builder.AddCustomAttributes(my_type,
                "ToolTipContentTemplate",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate"));
            builder.AddCustomAttributes(my_type,
                "ConnectionWeightMemberPath",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ConnectionWeightMemberPath_Property")), new DisplayNameAttribute("ConnectionWeightMemberPath"));
            builder.AddCustomAttributes(my_type,
                "ConnectionTargetMemberPath",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ConnectionTargetMemberPath_Property")), new DisplayNameAttribute("ConnectionTargetMemberPath"));
            builder.AddCustomAttributes(my_type,
                "ConnectionsMemberPath",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ConnectionsMemberPath_Property")), new DisplayNameAttribute("ConnectionsMemberPath"));
            // The expansion-indicator pair also appears on XamNetworkNode and NetworkNodeNode.
            // Each owner reads its text from keys prefixed with its own type name.
            builder.AddCustomAttributes(my_type,
                "ExpansionIndicatorVisibility",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"));
            builder.AddCustomAttributes(my_type,
                "ExpansionIndicatorStyle",
                new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
        }
    }
}
