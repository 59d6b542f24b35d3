/*
 * Registers designer metadata for the main network control type: its toolbox visibility and
 * category, and for each listed property a localized description, a display name equal to the
 * property name, and a shared category. Unlike most types handled by this class, it can appear in
 * the toolbox. It is also the only type here whose browsable flag is true under devenv.exe.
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
        private static void GetXamNetworkNodeAttributes(AttributeTableBuilder builder, bool designtime_dll)
        {
            // The type is looked up by full name through the assembly that holds
            // NetworkNodeInvokeAction. A mismatch in this string gives a null Type rather than an
            // exception.
            Type my_type = typeof(NetworkNodeInvokeAction).Assembly.GetType("Synetors.Controls.Maps.XamNetworkNode");

            // Browsable is true under devenv.exe regardless of resources; in other hosts it needs
            // a non-empty XamNetworkNodeAssetLibrary string. For example, designtime_dll false
            // with that resource null or empty gives false || false = false, which hides the
            // control there. The same resource string also names the toolbox category, so one
            // resource setting controls both.
            builder.AddCustomAttributes(my_type, new ToolboxBrowsableAttribute(
                designtime_dll || !String.IsNullOrEmpty(SR.GetString("XamNetworkNodeAssetLibrary")) ),
                new ToolboxCategoryAttribute(SR.GetString("XamNetworkNodeAssetLibrary")));
            // Every property entry in this method carries a CategoryAttribute from the same
            // XamNetworkNode_Properties resource, which groups them under one property-grid
            // heading. A property added here needs that attribute too if it is to join the group.
            builder.AddCustomAttributes(my_type,
                "Nodes",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_Nodes_Property")), new DisplayNameAttribute("Nodes"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "Connections",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_Connections_Property")), new DisplayNameAttribute("Connections"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            // ItemsSource and ItemTemplate are registered with a description, a display name and a
            // category only. No editor or other designer attribute is attached to them here.
            builder.AddCustomAttributes(my_type,
                "ItemsSource",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_ItemsSource_Property")), new DisplayNameAttribute("ItemsSource"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "ItemTemplate",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "NodeStyle",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            // Line, LineThickness and LineEffect match the entries of the same names registered
            // for NetworkNodeConnection. Each one here uses its own resource key prefixed with
            // XamNetworkNode_.
            builder.AddCustomAttributes(my_type,
                "Line",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_Line_Property")), new DisplayNameAttribute("Line"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineThickness",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineThickness_Property")), new DisplayNameAttribute("LineThickness"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineEffect",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineEffect_Property")), new DisplayNameAttribute("LineEffect"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "SelectedNodes",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_SelectedNodes_Property")), new DisplayNameAttribute("SelectedNodes"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "GlobalNodeLayouts",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_GlobalNodeLayouts_Property")), new DisplayNameAttribute("GlobalNodeLayouts"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "SelectionType",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_SelectionType_Property")), new DisplayNameAttribute("SelectionType"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "NodeDistance",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_NodeDistance_Property")), new DisplayNameAttribute("NodeDistance"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            // AllowToolTips is also registered on NetworkNodeNodeLayout. Both entries coexist
            // because each is attached to a different type.
            builder.AddCustomAttributes(my_type,
                "AllowToolTips",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "ToolTipStyle",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_ToolTipStyle_Property")), new DisplayNameAttribute("ToolTipStyle"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            // The cap entries run as a general LineCapSize followed by separate start and end
            // sizes, caps and cap styles. The same set appears for NetworkNodeConnection, where
            // the entries carry no category.
            builder.AddCustomAttributes(my_type,
                "LineCapSize",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineCapSize_Property")), new DisplayNameAttribute("LineCapSize"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineStartCapSize",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineStartCapSize_Property")), new DisplayNameAttribute("LineStartCapSize"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineEndCapSize",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineEndCapSize_Property")), new DisplayNameAttribute("LineEndCapSize"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineStartCap",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineStartCap_Property")), new DisplayNameAttribute("LineStartCap"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineEndCap",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineEndCap_Property")), new DisplayNameAttribute("LineEndCap"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineStyle",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineStyle_Property")), new DisplayNameAttribute("LineStyle"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineStartCapStyle",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineStartCapStyle_Property")), new DisplayNameAttribute("LineStartCapStyle"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "LineEndCapStyle",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_LineEndCapStyle_Property")), new DisplayNameAttribute("LineEndCapStyle"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            // The expansion-indicator entries are listed Style first here, while NetworkNodeNode
            // and NetworkNodeNodeLayout list Visibility first. The order of registration does not
            // change which member each attribute attaches to, since every call names its member.
            builder.AddCustomAttributes(my_type,
                "ExpansionIndicatorStyle",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            builder.AddCustomAttributes(my_type,
                "ExpansionIndicatorVisibility",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
            // AddCustomAttributes is keyed by a member name string, so any property left out of
            // this list receives none of these attributes from this table.
            builder.AddCustomAttributes(my_type,
                "DefineConnectionCallback",
                new DescriptionAttribute(SR.GetString("XamNetworkNode_DefineConnectionCallback_Property")), new DisplayNameAttribute("DefineConnectionCallback"), new CategoryAttribute(SR.GetString("XamNetworkNode_Properties")));
        }
    }
}
