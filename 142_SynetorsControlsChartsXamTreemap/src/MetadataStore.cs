/*
 * Builds design-time metadata for the XamTreemap control and its related types, for a designer
 * that asks an IProvideAttributeTable for its attributes. The AttributeTable getter first checks
 * whether the host process is Visual Studio. It then fills one AttributeTableBuilder type by type:
 * whether each type is shown in the toolbox and under which category, plus a description and
 * display name (and sometimes a category) for each listed property. The private
 * AddCustomAttributes helper runs last to add the item types offered for the ValueMappers
 * collection, and then the builder's contents become the returned table.
 */
using System;
using System.Text;
using System.Diagnostics;
using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.PropertyEditing;


namespace Synetors.Controls.Charts.XamTreemapDesign
{
  internal class MetadataStore : IProvideAttributeTable
  {
    #region IProvideAttributeTable Members

    /// <summary>
    /// Every read of this property builds a new table from scratch, so the process check, every
    /// SR.GetString lookup and every builder call are repeated on each access; nothing is cached
    /// between reads.
    /// </summary>
    public AttributeTable AttributeTable
    {
      get
      {
        // The check is a case-sensitive, ordinal comparison of the main module's file name. A host
        // whose module is named "devenv.exe" gives true; any other name, including a different
        // casing of the same name, gives false. The result decides toolbox visibility for every
        // type below.
        bool isVisualStudio = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

        Microsoft.Windows.Design.Metadata.AttributeTableBuilder builder = new Microsoft.Windows.Design.Metadata.AttributeTableBuilder();
        Type type;
        // typeof only provides the assembly. Every later type, including this one, is looked up by
        // its full name string in that assembly. Assembly.GetType(string) returns null for a name
        // it cannot find, and the compiler does not check these strings, so renaming or moving a
        // type means updating its string here too.
        type = typeof(Synetors.Controls.Charts.XamTreemap);
        System.Reflection.Assembly assembly = type.Assembly;
        type = assembly.GetType("Synetors.Controls.Charts.XamTreemap");

        // The control is browsable in Visual Studio in any case; in another host it is browsable
        // only when the string SR.GetString gives for "XamTreemapAssetLibrary" is non-empty. For
        // example, with isVisualStudio false and an empty string, the first argument is false ||
        // false = false, so the type is hidden. The same string is used as the toolbox category.
        builder.AddCustomAttributes(type,
            new ToolboxBrowsableAttribute(isVisualStudio || !String.IsNullOrEmpty(SR.GetString("XamTreemapAssetLibrary"))),
            new ToolboxCategoryAttribute(SR.GetString("XamTreemapAssetLibrary")));

        // Each property is named by a plain string that must match the control's property name
        // exactly. The description key follows the pattern TypeName_PropertyName_Property. All the
        // control's properties share the category key "XamTreemap_Properties", so they are grouped
        // together.
        builder.AddCustomAttributes(type, "NodeBinders",
          new DescriptionAttribute(SR.GetString("XamTreemap_NodeBinders_Property")),
          new DisplayNameAttribute("NodeBinders"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        // ValueMappers gets a second set of attributes later in AddCustomAttributes, which lists
        // the item types the designer offers when adding to this collection.
        builder.AddCustomAttributes(type, "ValueMappers",
          new DescriptionAttribute(SR.GetString("XamTreemap_ValueMappers_Property")),
          new DisplayNameAttribute("ValueMappers"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        builder.AddCustomAttributes(type, "LayoutType",
          new DescriptionAttribute(SR.GetString("XamTreemap_LayoutType_Property")),
          new DisplayNameAttribute("LayoutType"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        builder.AddCustomAttributes(type, "LayoutOrientation",
          new DescriptionAttribute(SR.GetString("XamTreemap_LayoutOrientation_Property")),
          new DisplayNameAttribute("LayoutOrientation"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        builder.AddCustomAttributes(type, "ShowingDepth",
          new DescriptionAttribute(SR.GetString("XamTreemap_ShowingDepth_Property")),
          new DisplayNameAttribute("ShowingDepth"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        builder.AddCustomAttributes(type, "ItemMinSize",
          new DescriptionAttribute(SR.GetString("XamTreemap_ItemMinSize_Property")),
          new DisplayNameAttribute("ItemMinSize"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        builder.AddCustomAttributes(type, "ItemsSource",
          new DescriptionAttribute(SR.GetString("XamTreemap_ItemsSource_Property")),
          new DisplayNameAttribute("ItemsSource"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        // ItemsSourceRoot is the only property here that gets a type converter. StringConverter
        // makes the designer treat the value as plain text, so it can be typed in directly.
        builder.AddCustomAttributes(type, "ItemsSourceRoot",
          new DescriptionAttribute(SR.GetString("XamTreemap_ItemsSourceRoot_Property")),
          new DisplayNameAttribute("ItemsSourceRoot"),
          new System.ComponentModel.TypeConverterAttribute(typeof(StringConverter)),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        builder.AddCustomAttributes(type, "ActualShowingDepth",
          new DescriptionAttribute(SR.GetString("XamTreemap_ActualShowingDepth_Property")),
          new DisplayNameAttribute("ActualShowingDepth"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        builder.AddCustomAttributes(type, "DefaultStyle",
          new DescriptionAttribute(SR.GetString("XamTreemap_DefaultStyle_Property")),
          new DisplayNameAttribute("DefaultStyle"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

        builder.AddCustomAttributes(type, "CustomValueMappers",
          new DescriptionAttribute(SR.GetString("XamTreemap_CustomValueMappers_Property")),
          new DisplayNameAttribute("CustomValueMappers"),
          new CategoryAttribute(SR.GetString("XamTreemap_Properties")));




        // From here on, every type whose toolbox flag is !isVisualStudio &&
        // !String.IsNullOrEmpty("") gets false in any host, because IsNullOrEmpty("") is true and
        // its negation false makes the whole && false. Those types never appear in the toolbox.
        type = assembly.GetType("Synetors.Controls.Charts.TreemapNodeClickEventArgs");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        // Properties of the event-args and mapper types get only a description and a display name,
        // with no CategoryAttribute, unlike the control's own properties.
        builder.AddCustomAttributes(type, "Node",
          new DescriptionAttribute(SR.GetString("TreemapNodeClickEventArgs_Node_Property")),
          new DisplayNameAttribute("Node"));

        builder.AddCustomAttributes(type, "MouseEventArgs",
          new DescriptionAttribute(SR.GetString("TreemapNodeClickEventArgs_MouseEventArgs_Property")),
          new DisplayNameAttribute("MouseEventArgs"));


        type = assembly.GetType("Synetors.Controls.Charts.ValueMapper");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        // ValueMapper's properties are registered on ValueMapper itself. The derived mapper types
        // below register only their own From/To or group-related properties.
        builder.AddCustomAttributes(type, "TargetName",
          new DescriptionAttribute(SR.GetString("ValueMapper_TargetName_Property")),
          new DisplayNameAttribute("TargetName"));

        builder.AddCustomAttributes(type, "TargetProperty",
          new DescriptionAttribute(SR.GetString("ValueMapper_TargetProperty_Property")),
          new DisplayNameAttribute("TargetProperty"));

        builder.AddCustomAttributes(type, "ValueTypeName",
          new DescriptionAttribute(SR.GetString("ValueMapper_ValueTypeName_Property")),
          new DisplayNameAttribute("ValueTypeName"));

        builder.AddCustomAttributes(type, "ValuePath",
          new DescriptionAttribute(SR.GetString("ValueMapper_ValuePath_Property")),
          new DisplayNameAttribute("ValuePath"));

        builder.AddCustomAttributes(type, "MappingMode",
          new DescriptionAttribute(SR.GetString("ValueMapper_MappingMode_Property")),
          new DisplayNameAttribute("MappingMode"));


        type = assembly.GetType("Synetors.Controls.Charts.GroupValueMapper");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "GroupValues",
          new DescriptionAttribute(SR.GetString("GroupValueMapper_GroupValues_Property")),
          new DisplayNameAttribute("GroupValues"));

        builder.AddCustomAttributes(type, "Order",
          new DescriptionAttribute(SR.GetString("GroupValueMapper_Order_Property")),
          new DisplayNameAttribute("Order"));


        type = assembly.GetType("Synetors.Controls.Charts.TreemapNode");
        builder.AddCustomAttributes(type,
            new ToolboxBrowsableAttribute(isVisualStudio || !String.IsNullOrEmpty(SR.GetString("XamTreemapSupportingControlsAssetLibrary"))),
            new ToolboxCategoryAttribute(SR.GetString("XamTreemapSupportingControlsAssetLibrary")));

        builder.AddCustomAttributes(type, "Text",
          new DescriptionAttribute(SR.GetString("TreemapNode_Text_Property")),
          new DisplayNameAttribute("Text"));

        builder.AddCustomAttributes(type, "Fill",
          new DescriptionAttribute(SR.GetString("TreemapNode_Fill_Property")),
          new DisplayNameAttribute("Fill"));

        builder.AddCustomAttributes(type, "CornerRadius",
          new DescriptionAttribute(SR.GetString("TreemapNode_CornerRadius_Property")),
          new DisplayNameAttribute("CornerRadius"));


        // ColorMapper, DoubleMapper and RadialColorMapper each register only From and To, under
        // type-specific description keys, so the same property name can get a different
        // description on each type.
        type = assembly.GetType("Synetors.Controls.Charts.ColorMapper");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "From",
          new DescriptionAttribute(SR.GetString("ColorMapper_From_Property")),
          new DisplayNameAttribute("From"));

        builder.AddCustomAttributes(type, "To",
          new DescriptionAttribute(SR.GetString("ColorMapper_To_Property")),
          new DisplayNameAttribute("To"));


        type = assembly.GetType("Synetors.Controls.Charts.NodeBinder");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        // NodeBinder has its own CornerRadius and ValuePath entries. They are separate from
        // TreemapNode.CornerRadius and ValueMapper.ValuePath because attributes are attached per
        // type, even when the property names match.
        builder.AddCustomAttributes(type, "TargetTypeName",
          new DescriptionAttribute(SR.GetString("NodeBinder_TargetTypeName_Property")),
          new DisplayNameAttribute("TargetTypeName"));

        builder.AddCustomAttributes(type, "ValuePath",
          new DescriptionAttribute(SR.GetString("NodeBinder_ValuePath_Property")),
          new DisplayNameAttribute("ValuePath"));

        builder.AddCustomAttributes(type, "TextPath",
          new DescriptionAttribute(SR.GetString("NodeBinder_TextPath_Property")),
          new DisplayNameAttribute("TextPath"));

        builder.AddCustomAttributes(type, "ItemsSourcePath",
          new DescriptionAttribute(SR.GetString("NodeBinder_ItemsSourcePath_Property")),
          new DisplayNameAttribute("ItemsSourcePath"));

        builder.AddCustomAttributes(type, "NodeStyle",
          new DescriptionAttribute(SR.GetString("NodeBinder_NodeStyle_Property")),
          new DisplayNameAttribute("NodeStyle"));

        builder.AddCustomAttributes(type, "CornerRadius",
          new DescriptionAttribute(SR.GetString("NodeBinder_CornerRadius_Property")),
          new DisplayNameAttribute("CornerRadius"));



        // NodesPanel is registered with toolbox visibility and category only; none of its
        // properties get attributes here.
        type = assembly.GetType("Synetors.Controls.Charts.NodesPanel");
        builder.AddCustomAttributes(type,
            new ToolboxBrowsableAttribute(isVisualStudio || !String.IsNullOrEmpty(SR.GetString("XamTreemapSupportingControlsAssetLibrary"))),
            new ToolboxCategoryAttribute(SR.GetString("XamTreemapSupportingControlsAssetLibrary")));

        // RangeMapper registers both the settable DataMinimum/DataMaximum and the
        // ActualDataMinimum/ActualDataMaximum pair, each with its own description key.
        type = assembly.GetType("Synetors.Controls.Charts.RangeMapper");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "DataMinimum",
          new DescriptionAttribute(SR.GetString("RangeMapper_DataMinimum_Property")),
          new DisplayNameAttribute("DataMinimum"));

        builder.AddCustomAttributes(type, "DataMaximum",
          new DescriptionAttribute(SR.GetString("RangeMapper_DataMaximum_Property")),
          new DisplayNameAttribute("DataMaximum"));

        builder.AddCustomAttributes(type, "ActualDataMinimum",
          new DescriptionAttribute(SR.GetString("RangeMapper_ActualDataMinimum_Property")),
          new DisplayNameAttribute("ActualDataMinimum"));

        builder.AddCustomAttributes(type, "ActualDataMaximum",
          new DescriptionAttribute(SR.GetString("RangeMapper_ActualDataMaximum_Property")),
          new DisplayNameAttribute("ActualDataMaximum"));


        type = assembly.GetType("Synetors.Controls.Charts.DoubleMapper");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "From",
          new DescriptionAttribute(SR.GetString("DoubleMapper_From_Property")),
          new DisplayNameAttribute("From"));

        builder.AddCustomAttributes(type, "To",
          new DescriptionAttribute(SR.GetString("DoubleMapper_To_Property")),
          new DisplayNameAttribute("To"));


       type = assembly.GetType("Synetors.Controls.Charts.RadialColorMapper");
       builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "From",
          new DescriptionAttribute(SR.GetString("RadialColorMapper_From_Property")),
          new DisplayNameAttribute("From"));

        builder.AddCustomAttributes(type, "To",
          new DescriptionAttribute(SR.GetString("RadialColorMapper_To_Property")),
          new DisplayNameAttribute("To"));


       // The two collection types get only the hidden-toolbox flag; no property-level attributes
       // are added for them.
       type = assembly.GetType("Synetors.Controls.Charts.NodeBinderCollection");
       builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));


       type = assembly.GetType("Synetors.Controls.Charts.ValueMapperCollection");
       builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

       // The layout-changed event-args types each expose a single described property,
       // NewLayoutType or NewLayoutOrientation.
       type = assembly.GetType("Synetors.Controls.Charts.LayoutTypeChangedEventArgs");
       builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "NewLayoutType",
          new DescriptionAttribute(SR.GetString("LayoutTypeChangedEventArgs_NewLayoutType_Property")),
          new DisplayNameAttribute("NewLayoutType"));


        type = assembly.GetType("Synetors.Controls.Charts.LayoutOrientationChangedEventArgs");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "NewLayoutOrientation",
          new DescriptionAttribute(SR.GetString("LayoutOrientationChangedEventArgs_NewLayoutOrientation_Property")),
          new DisplayNameAttribute("NewLayoutOrientation"));



        // The automation peer type lives in the AutomationPeers sub-namespace, so its lookup
        // string carries that extra segment. Unlike the other non-control types, its properties
        // get a CategoryAttribute, keyed "XamTreemapAutomationPeer_Properties".
        type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "Treemap",
          new DescriptionAttribute(SR.GetString("XamTreemapAutomationPeer_Treemap_Property")),
          new DisplayNameAttribute("Treemap"),
          new CategoryAttribute(SR.GetString("XamTreemapAutomationPeer_Properties")));

        builder.AddCustomAttributes(type, "CurrentView",
          new DescriptionAttribute(SR.GetString("XamTreemapAutomationPeer_CurrentView_Property")),
          new DisplayNameAttribute("CurrentView"),
          new CategoryAttribute(SR.GetString("XamTreemapAutomationPeer_Properties")));


        // The mouse and mouse-wheel event-args types each register Node and MouseEventArgs under
        // their own description keys, the same way TreemapNodeClickEventArgs does.
        type = assembly.GetType("Synetors.Controls.Charts.TreemapNodeMouseEventArgs");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "Node",
          new DescriptionAttribute(SR.GetString("TreemapNodeMouseEventArgs_Node_Property")),
          new DisplayNameAttribute("Node"));

        builder.AddCustomAttributes(type, "MouseEventArgs",
          new DescriptionAttribute(SR.GetString("TreemapNodeMouseEventArgs_MouseEventArgs_Property")),
          new DisplayNameAttribute("MouseEventArgs"));


        type = assembly.GetType("Synetors.Controls.Charts.TreemapNodeMouseWheelEventArgs");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

        builder.AddCustomAttributes(type, "Node",
          new DescriptionAttribute(SR.GetString("TreemapNodeMouseWheelEventArgs_Node_Property")),
          new DisplayNameAttribute("Node"));

        builder.AddCustomAttributes(type, "MouseEventArgs",
          new DescriptionAttribute(SR.GetString("TreemapNodeMouseWheelEventArgs_MouseEventArgs_Property")),
          new DisplayNameAttribute("MouseEventArgs"));


        // TreemapNodeAutomationPeer only gets the hidden-toolbox flag; none of its properties are
        // described.
        type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.TreemapNodeAutomationPeer");
        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));


        // This runs after all the by-name registrations and before CreateTable, so its attributes
        // are included in the returned table alongside the ones added above.
        AddCustomAttributes(builder);

        // CreateTable turns everything accumulated in the builder into the table the designer
        // reads.
        return builder.CreateTable();
      }
    }
        #endregion

        #region AddCustomAttributes
        /// <summary>
        /// Unlike the getter, this refers to types with typeof, so a rename here is caught at
        /// compile time. The NewItemTypesAttribute lists four concrete mapper types
        /// (GroupValueMapper, DoubleMapper, ColorMapper and RadialColorMapper) that the designer
        /// can create when adding items to the control's ValueMappers property. ValueMapper and
        /// RangeMapper, which have metadata registered above, are not in this list.
        /// </summary>
        private void AddCustomAttributes(Microsoft.Windows.Design.Metadata.AttributeTableBuilder builder)
        {
            builder.AddCustomAttributes(typeof(XamTreemap), "ValueMappers",
                new Microsoft.Windows.Design.PropertyEditing.NewItemTypesAttribute(new Type[] {
                                                                                        typeof(GroupValueMapper), 
                                                                                        typeof(DoubleMapper), 
                                                                                        typeof(ColorMapper),
                                                                                        typeof(RadialColorMapper)}));
        }
        #endregion //AddCustomAttributes
    }
}
