/*
 * Builds the design-time attribute table for the radial menu control library and wires up its
 * designer features. The AttributeTable getter reaches the control assembly through
 * typeof(XamRadialMenu) and looks up each runtime type by its full name string. It attaches
 * toolbox visibility, description, display name and category attributes to each type and to its
 * named properties. AddCustomAttributes then adds feature providers and registers smart tag panels
 * whose actions call addItem or AddColorCategoryOneNote. Those helpers create model items through
 * ModelFactory and append them to the selected item's Items collection, with CreateColorCategory
 * building the nested color wells.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Controls;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Policy;
using Microsoft.Windows.Design.Interaction;

using Synetors.Windows.Design.SmartTagFramework;


namespace Synetors.Controls.Menus.XamRadialMenuDesign
{
	/// <summary>
	/// Supplies the attribute table through IProvideAttributeTable. The class has no fields, so
	/// per-read state lives only in the builder created inside the getter and in the registrations
	/// handed to SmartTagAdornerProvider.Register.
	/// </summary>
	internal class MetadataStore : IProvideAttributeTable
	{
		/// <summary>
		/// Nothing is cached. Each read builds a fresh table from scratch and repeats the
		/// reflection lookups, the Utility.SendWebRequest call and the smart tag registrations made
		/// in AddCustomAttributes.
		/// </summary>
		public AttributeTable AttributeTable
		{
			get
			{
                // True only when the current process's main module is named exactly devenv.exe,
                // because string.Equals(string) compares ordinally and is case-sensitive. A host
                // whose module name differs only in letter case gets false. Only the XamRadialMenu
                // toolbox flag below can be changed by this value.
                bool isDesignTimeLoad = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

                // Collects every attribute added below. CreateTable at the end turns it into the
                // table handed back to the designer.
                AttributeTableBuilder builder = new AttributeTableBuilder();

				#region "XamRadialMenu Connect Additions"
                // typeof(XamRadialMenu) is used to reach the control assembly. Every other runtime
                // type in the table is then found by its full name inside that same assembly.
                Type attribType = typeof(XamRadialMenu);
                // All the GetType lookups below search only this assembly, so a type must be
                // declared in the same assembly as XamRadialMenu to be found.
                Assembly assem = attribType.Assembly;
                // Called once per read of the table, before any attribute is added, with the
                // control assembly and the text "Read attributes". If this call throws, the getter
                // ends and no table is returned.
                Utility.SendWebRequest(new RequestData(assem, "Read attributes"));

                // Assembly.GetType(string) returns null rather than throwing when no type has this
                // exact full name. A renamed or moved type therefore leaves type null for the
                // calls that follow.
                Type type = assem.GetType("Synetors.Controls.Menus.RadialMenuColorItemBase");
                // string.IsNullOrEmpty("") is true, so the right operand is false and the whole
                // expression is false whatever isDesignTimeLoad holds. This type is therefore
                // always marked not browsable in the toolbox. The same expression repeats for
                // every helper type below.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                // Each property entry carries three attributes. The first is a description read
                // from a resource key shaped TypeName_PropertyName_Property. The second is a
                // display name equal to the property name. The third is a
                // CategoryAttributeAnalytics built from the shared XamRadialMenu_Properties text,
                // the assembly and the owning type name. The property name string is the only link
                // to the runtime property, so it must match exactly.
                builder.AddCustomAttributes(type, "Color", new DescriptionAttribute(SR.GetString("RadialMenuColorItemBase_Color_Property")), new DisplayNameAttribute("Color"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuColorItemBase"));
                // The type name passed to CategoryAttributeAnalytics is a literal and is not read
                // from type. It has to be kept in step by hand when a block is copied for another
                // type.
                builder.AddCustomAttributes(type, "ComputedColorName", new DescriptionAttribute(SR.GetString("RadialMenuColorItemBase_ComputedColorName_Property")), new DisplayNameAttribute("ComputedColorName"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuColorItemBase"));

                // type is reassigned for each block. Every AddCustomAttributes call uses whichever
                // type was looked up most recently, so a block's calls must stay below its own
                // GetType line.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuItem");
                // Same always-false toolbox expression as above, here for RadialMenuItem.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                // ChildItemPlacement is also set to Wedge on each color category that
                // CreateColorCategory builds, and it appears in the Common smart tag group of the
                // three item types.
                builder.AddCustomAttributes(type, "ChildItemPlacement", new DescriptionAttribute(SR.GetString("RadialMenuItem_ChildItemPlacement_Property")), new DisplayNameAttribute("ChildItemPlacement"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                // CheckBehavior, IsChecked and GroupName are the three properties the shared Check
                // smart tag group in addCheckItems lists.
                builder.AddCustomAttributes(type, "CheckBehavior", new DescriptionAttribute(SR.GetString("RadialMenuItem_CheckBehavior_Property")), new DisplayNameAttribute("CheckBehavior"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "IsChecked", new DescriptionAttribute(SR.GetString("RadialMenuItem_IsChecked_Property")), new DisplayNameAttribute("IsChecked"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "GroupName", new DescriptionAttribute(SR.GetString("RadialMenuItem_GroupName_Property")), new DisplayNameAttribute("GroupName"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "KeyTip", new DescriptionAttribute(SR.GetString("RadialMenuItem_KeyTip_Property")), new DisplayNameAttribute("KeyTip"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "AutoUpdateRecentItem", new DescriptionAttribute(SR.GetString("RadialMenuItem_AutoUpdateRecentItem_Property")), new DisplayNameAttribute("AutoUpdateRecentItem"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "Command", new DescriptionAttribute(SR.GetString("RadialMenuItem_Command_Property")), new DisplayNameAttribute("Command"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "CommandParameter", new DescriptionAttribute(SR.GetString("RadialMenuItem_CommandParameter_Property")), new DisplayNameAttribute("CommandParameter"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "CommandTarget", new DescriptionAttribute(SR.GetString("RadialMenuItem_CommandTarget_Property")), new DisplayNameAttribute("CommandTarget"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                // Only Header also gets a TypeConverterAttribute naming StringConverter, so the
                // property grid treats this property's value through a string converter.
                builder.AddCustomAttributes(type, "Header", new DescriptionAttribute(SR.GetString("RadialMenuItem_Header_Property")), new DisplayNameAttribute("Header"), new TypeConverterAttribute(typeof(StringConverter)), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "HeaderStringFormat", new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderStringFormat_Property")), new DisplayNameAttribute("HeaderStringFormat"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "HeaderTemplate", new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderTemplate_Property")), new DisplayNameAttribute("HeaderTemplate"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "HeaderTemplateSelector", new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderTemplateSelector_Property")), new DisplayNameAttribute("HeaderTemplateSelector"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "Icon", new DescriptionAttribute(SR.GetString("RadialMenuItem_Icon_Property")), new DisplayNameAttribute("Icon"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "IconOverlay", new DescriptionAttribute(SR.GetString("RadialMenuItem_IconOverlay_Property")), new DisplayNameAttribute("IconOverlay"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "IconOverlayValue", new DescriptionAttribute(SR.GetString("RadialMenuItem_IconOverlayValue_Property")), new DisplayNameAttribute("IconOverlayValue"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "ItemContainerTemplate", new DescriptionAttribute(SR.GetString("RadialMenuItem_ItemContainerTemplate_Property")), new DisplayNameAttribute("ItemContainerTemplate"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                // RadialMenuItem.Items also receives a NewItemTypes attribute from
                // AddCustomAttributes, so attributes for this property come from two places in the
                // builder.
                builder.AddCustomAttributes(type, "Items", new DescriptionAttribute(SR.GetString("RadialMenuItem_Items_Property")), new DisplayNameAttribute("Items"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "ItemsSource", new DescriptionAttribute(SR.GetString("RadialMenuItem_ItemsSource_Property")), new DisplayNameAttribute("ItemsSource"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                builder.AddCustomAttributes(type, "RecentItem", new DescriptionAttribute(SR.GetString("RadialMenuItem_RecentItem_Property")), new DisplayNameAttribute("RecentItem"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));
                // Last RadialMenuItem entry. Properties that RadialMenuItem inherits from
                // RadialMenuItemBase get their entries in the next block, under the base type's
                // own name.
                builder.AddCustomAttributes(type, "RecentItemContainer", new DescriptionAttribute(SR.GetString("RadialMenuItem_RecentItemContainer_Property")), new DisplayNameAttribute("RecentItemContainer"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItem"));

                // RadialMenuItemBase gets its own entries here. The keys and the category type
                // name use "RadialMenuItemBase", separate from those registered for RadialMenuItem
                // above.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuItemBase");
                // The base type is also hidden from the toolbox by the always-false expression.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "ToolTipTemplate", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_ToolTipTemplate_Property")), new DisplayNameAttribute("ToolTipTemplate"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "AutoRotateChildren", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_AutoRotateChildren_Property")), new DisplayNameAttribute("AutoRotateChildren"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "CheckedHighlightBrush", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_CheckedHighlightBrush_Property")), new DisplayNameAttribute("CheckedHighlightBrush"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "HighlightBrush", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_HighlightBrush_Property")), new DisplayNameAttribute("HighlightBrush"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "OuterRingButtonHotTrackFill", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackFill_Property")), new DisplayNameAttribute("OuterRingButtonHotTrackFill"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "OuterRingButtonHotTrackForeground", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackForeground_Property")), new DisplayNameAttribute("OuterRingButtonHotTrackForeground"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "OuterRingButtonHotTrackStroke", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackStroke_Property")), new DisplayNameAttribute("OuterRingButtonHotTrackStroke"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "OuterRingButtonFill", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonFill_Property")), new DisplayNameAttribute("OuterRingButtonFill"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "OuterRingButtonForeground", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonForeground_Property")), new DisplayNameAttribute("OuterRingButtonForeground"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "OuterRingButtonStroke", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonStroke_Property")), new DisplayNameAttribute("OuterRingButtonStroke"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "OuterRingButtonStrokeThickness", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonStrokeThickness_Property")), new DisplayNameAttribute("OuterRingButtonStrokeThickness"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "InnerAreaFill", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaFill_Property")), new DisplayNameAttribute("InnerAreaFill"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "InnerAreaHotTrackFill", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaHotTrackFill_Property")), new DisplayNameAttribute("InnerAreaHotTrackFill"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "InnerAreaHotTrackStroke", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaHotTrackStroke_Property")), new DisplayNameAttribute("InnerAreaHotTrackStroke"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "InnerAreaStroke", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaStroke_Property")), new DisplayNameAttribute("InnerAreaStroke"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "InnerAreaStrokeThickness", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaStrokeThickness_Property")), new DisplayNameAttribute("InnerAreaStrokeThickness"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                // WedgeIndex and WedgeSpan are the two properties shown in the Layout smart tag
                // group that addLayoutItems builds.
                builder.AddCustomAttributes(type, "WedgeIndex", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_WedgeIndex_Property")), new DisplayNameAttribute("WedgeIndex"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "WedgeSpan", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_WedgeSpan_Property")), new DisplayNameAttribute("WedgeSpan"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "Menu", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_Menu_Property")), new DisplayNameAttribute("Menu"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                builder.AddCustomAttributes(type, "ParentItem", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_ParentItem_Property")), new DisplayNameAttribute("ParentItem"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));
                // Last base-type entry. The next blocks cover the color well, gauge and numeric
                // item types.
                builder.AddCustomAttributes(type, "IsToolTipEnabled", new DescriptionAttribute(SR.GetString("RadialMenuItemBase_IsToolTipEnabled_Property")), new DisplayNameAttribute("IsToolTipEnabled"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuItemBase"));

                // RadialMenuColorWell gets only the toolbox attribute here, so its properties have
                // no description or category entries in this table. Its smart tag does list Color.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuColorWell");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));

                // RadialMenuNumericGauge is hidden from the toolbox like the other helper types,
                // but it has its own smart tag panel and features in AddCustomAttributes.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuNumericGauge");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                // Ticks, Value, SmallIncrement and ReserveFirstSlice from this block are the
                // properties the gauge's Common smart tag group lists.
                builder.AddCustomAttributes(type, "PendingValue", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_PendingValue_Property")), new DisplayNameAttribute("PendingValue"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "PendingValueNeedleBrush", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_PendingValueNeedleBrush_Property")), new DisplayNameAttribute("PendingValueNeedleBrush"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "ReserveFirstSlice", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_ReserveFirstSlice_Property")), new DisplayNameAttribute("ReserveFirstSlice"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "SmallIncrement", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_SmallIncrement_Property")), new DisplayNameAttribute("SmallIncrement"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "TickBrush", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TickBrush_Property")), new DisplayNameAttribute("TickBrush"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "Ticks", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_Ticks_Property")), new DisplayNameAttribute("Ticks"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "TrackStartColor", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TrackStartColor_Property")), new DisplayNameAttribute("TrackStartColor"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "TrackEndColor", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TrackEndColor_Property")), new DisplayNameAttribute("TrackEndColor"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "Value", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(type, "ValueNeedleBrush", new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_ValueNeedleBrush_Property")), new DisplayNameAttribute("ValueNeedleBrush"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericGauge"));

                // RadialMenuNumericItem has a single property entry, Value, which its Common smart
                // tag group also shows.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuNumericItem");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Value", new DescriptionAttribute(SR.GetString("RadialMenuNumericItem_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuNumericItem"));

                // ItemContainerDefinition and the match condition types below get only a
                // description and display name, with no CategoryAttributeAnalytics. Their
                // properties are therefore not placed in the shared XamRadialMenu_Properties
                // category by this table.
                type = assem.GetType("Synetors.Controls.ItemContainerDefinition");
                // These types live directly in the Controls namespace and not in Controls.Menus,
                // so their full names differ in prefix from the menu types.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "ItemContainerTemplate", new DescriptionAttribute(SR.GetString("ItemContainerDefinition_ItemContainerTemplate_Property")), new DisplayNameAttribute("ItemContainerTemplate"));
                builder.AddCustomAttributes(type, "Condition", new DescriptionAttribute(SR.GetString("ItemContainerDefinition_Condition_Property")), new DisplayNameAttribute("Condition"));

                // RadialMenuColorItem's Color comes from the RadialMenuColorItemBase block above.
                // Only its three color-well command properties are entered here.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuColorItem");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "ColorWellCommand", new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommand_Property")), new DisplayNameAttribute("ColorWellCommand"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuColorItem"));
                builder.AddCustomAttributes(type, "ColorWellCommandParameter", new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommandParameter_Property")), new DisplayNameAttribute("ColorWellCommandParameter"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuColorItem"));
                builder.AddCustomAttributes(type, "ColorWellCommandTarget", new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommandTarget_Property")), new DisplayNameAttribute("ColorWellCommandTarget"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuColorItem"));

                // The tool tip context type gets only a description and display name for its Item
                // and ToolTip properties.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuToolTipContext");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Item", new DescriptionAttribute(SR.GetString("RadialMenuToolTipContext_Item_Property")), new DisplayNameAttribute("Item"));
                builder.AddCustomAttributes(type, "ToolTip", new DescriptionAttribute(SR.GetString("RadialMenuToolTipContext_ToolTip_Property")), new DisplayNameAttribute("ToolTip"));

                // The match condition types from here to PropertyMatchCondition all follow the
                // same pattern of toolbox flag, description and display name, without a category.
                type = assem.GetType("Synetors.Controls.NegationMatchCondition");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Condition", new DescriptionAttribute(SR.GetString("NegationMatchCondition_Condition_Property")), new DisplayNameAttribute("Condition"));

                // MatchConditionGroup exposes Conditions and MustMatchAll. Both get a description
                // and display name only.
                type = assem.GetType("Synetors.Controls.MatchConditionGroup");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Conditions", new DescriptionAttribute(SR.GetString("MatchConditionGroup_Conditions_Property")), new DisplayNameAttribute("Conditions"));
                builder.AddCustomAttributes(type, "MustMatchAll", new DescriptionAttribute(SR.GetString("MatchConditionGroup_MustMatchAll_Property")), new DisplayNameAttribute("MustMatchAll"));

                // TypeMatchCondition has three entries: TypeName, Type and TypeResolved.
                type = assem.GetType("Synetors.Controls.TypeMatchCondition");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "TypeName", new DescriptionAttribute(SR.GetString("TypeMatchCondition_TypeName_Property")), new DisplayNameAttribute("TypeName"));
                builder.AddCustomAttributes(type, "Type", new DescriptionAttribute(SR.GetString("TypeMatchCondition_Type_Property")), new DisplayNameAttribute("Type"));
                builder.AddCustomAttributes(type, "TypeResolved", new DescriptionAttribute(SR.GetString("TypeMatchCondition_TypeResolved_Property")), new DisplayNameAttribute("TypeResolved"));

                // PropertyMatchCondition's Value and ValuePath complete the condition types.
                type = assem.GetType("Synetors.Controls.PropertyMatchCondition");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Value", new DescriptionAttribute(SR.GetString("PropertyMatchCondition_Value_Property")), new DisplayNameAttribute("Value"));
                builder.AddCustomAttributes(type, "ValuePath", new DescriptionAttribute(SR.GetString("PropertyMatchCondition_ValuePath_Property")), new DisplayNameAttribute("ValuePath"));

                // XamRadialMenu is looked up by name here even though typeof(XamRadialMenu) is
                // already known above. Both resolve within the same assembly.
                type = assem.GetType("Synetors.Controls.Menus.XamRadialMenu");
                // This is the one type whose toolbox flag can be true. It is true under a
                // devenv.exe host, and in other hosts only when the XamRadialMenuAssetLibrary
                // resource text is non-empty. Example: a host named other.exe with that text empty
                // gives false || false, so the control is hidden.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isDesignTimeLoad || !string.IsNullOrEmpty(global::SR.GetString("XamRadialMenuAssetLibrary"))));
                // The same XamRadialMenuAssetLibrary text is used as the toolbox category name.
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxCategoryAttribute(global::SR.GetString("XamRadialMenuAssetLibrary")));

                // Utility.AddTelemetryAttributes receives the builder and the control type before
                // the control's property entries are added.
                Utility.AddTelemetryAttributes(builder, type);
                // From here the pattern matches the helper types but is keyed to XamRadialMenu.
                // CenterButtonContent later also gets an AlternateContentPropertyAttribute, and
                // Items gets a NewItemTypes attribute, both from AddCustomAttributes.
                builder.AddCustomAttributes(type, "CenterButtonContentWidth", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContentWidth_Property")), new DisplayNameAttribute("CenterButtonContentWidth"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonContentHeight", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContentHeight_Property")), new DisplayNameAttribute("CenterButtonContentHeight"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonBackTemplate", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonBackTemplate_Property")), new DisplayNameAttribute("CenterButtonBackTemplate"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonClosedFill", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonClosedFill_Property")), new DisplayNameAttribute("CenterButtonClosedFill"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonClosedStroke", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonClosedStroke_Property")), new DisplayNameAttribute("CenterButtonClosedStroke"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonFill", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonFill_Property")), new DisplayNameAttribute("CenterButtonFill"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonHotTrackFill", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonHotTrackFill_Property")), new DisplayNameAttribute("CenterButtonHotTrackFill"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonHotTrackStroke", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonHotTrackStroke_Property")), new DisplayNameAttribute("CenterButtonHotTrackStroke"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonContent", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContent_Property")), new DisplayNameAttribute("CenterButtonContent"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonKeyTip", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonKeyTip_Property")), new DisplayNameAttribute("CenterButtonKeyTip"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonStroke", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonStroke_Property")), new DisplayNameAttribute("CenterButtonStroke"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "CenterButtonStrokeThickness", new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonStrokeThickness_Property")), new DisplayNameAttribute("CenterButtonStrokeThickness"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                // IsOpen, MinWedgeCount, RotationInDegrees and RotationAsPercentageOfWedge from
                // this block appear in the control's Common smart tag group.
                builder.AddCustomAttributes(type, "IsOpen", new DescriptionAttribute(SR.GetString("XamRadialMenu_IsOpen_Property")), new DisplayNameAttribute("IsOpen"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "KeyTipTemplate", new DescriptionAttribute(SR.GetString("XamRadialMenu_KeyTipTemplate_Property")), new DisplayNameAttribute("KeyTipTemplate"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "MenuBackground", new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuBackground_Property")), new DisplayNameAttribute("MenuBackground"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "MinWedgeCount", new DescriptionAttribute(SR.GetString("XamRadialMenu_MinWedgeCount_Property")), new DisplayNameAttribute("MinWedgeCount"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "OuterRingFill", new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingFill_Property")), new DisplayNameAttribute("OuterRingFill"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "OuterRingThickness", new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingThickness_Property")), new DisplayNameAttribute("OuterRingThickness"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "OuterRingStroke", new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingStroke_Property")), new DisplayNameAttribute("OuterRingStroke"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "OuterRingStrokeThickness", new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingStrokeThickness_Property")), new DisplayNameAttribute("OuterRingStrokeThickness"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "RotationInDegrees", new DescriptionAttribute(SR.GetString("XamRadialMenu_RotationInDegrees_Property")), new DisplayNameAttribute("RotationInDegrees"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "RotationAsPercentageOfWedge", new DescriptionAttribute(SR.GetString("XamRadialMenu_RotationAsPercentageOfWedge_Property")), new DisplayNameAttribute("RotationAsPercentageOfWedge"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "WedgePaddingInDegrees", new DescriptionAttribute(SR.GetString("XamRadialMenu_WedgePaddingInDegrees_Property")), new DisplayNameAttribute("WedgePaddingInDegrees"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "ItemContainerTemplate", new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemContainerTemplate_Property")), new DisplayNameAttribute("ItemContainerTemplate"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "ItemContainerTemplateDefinitions", new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemContainerTemplateDefinitions_Property")), new DisplayNameAttribute("ItemContainerTemplateDefinitions"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                // Items and ItemsSource here are separate entries from the same-named
                // RadialMenuItem properties, because each entry is keyed by its owning type.
                builder.AddCustomAttributes(type, "Items", new DescriptionAttribute(SR.GetString("XamRadialMenu_Items_Property")), new DisplayNameAttribute("Items"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "ItemsSource", new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemsSource_Property")), new DisplayNameAttribute("ItemsSource"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                // MenuOpenCloseAnimationDuration and MenuItemOpenCloseAnimationDuration are the
                // two properties in the control's Animations smart tag group.
                builder.AddCustomAttributes(type, "MenuOpenCloseAnimationDuration", new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuOpenCloseAnimationDuration_Property")), new DisplayNameAttribute("MenuOpenCloseAnimationDuration"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "MenuOpenCloseAnimationEasingFunction", new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuOpenCloseAnimationEasingFunction_Property")), new DisplayNameAttribute("MenuOpenCloseAnimationEasingFunction"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "MenuItemOpenCloseAnimationDuration", new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuItemOpenCloseAnimationDuration_Property")), new DisplayNameAttribute("MenuItemOpenCloseAnimationDuration"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                builder.AddCustomAttributes(type, "MenuItemOpenCloseAnimationEasingFunction", new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuItemOpenCloseAnimationEasingFunction_Property")), new DisplayNameAttribute("MenuItemOpenCloseAnimationEasingFunction"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));
                // Last XamRadialMenu entry. The remaining blocks cover the list types and the
                // event argument types.
                builder.AddCustomAttributes(type, "CurrentOpenMenuItem", new DescriptionAttribute(SR.GetString("XamRadialMenu_CurrentOpenMenuItem_Property")), new DisplayNameAttribute("CurrentOpenMenuItem"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "XamRadialMenu"));

                // RadialMenuList is hidden from the toolbox and has no smart tag or feature
                // registration in AddCustomAttributes.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuList");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                // The Pending, Selected and Recent property triples each have index, item and
                // value entries, all under the RadialMenuList type name.
                builder.AddCustomAttributes(type, "PendingSelectedIndex", new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedIndex_Property")), new DisplayNameAttribute("PendingSelectedIndex"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "PendingSelectedItem", new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedItem_Property")), new DisplayNameAttribute("PendingSelectedItem"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "PendingSelectedValue", new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedValue_Property")), new DisplayNameAttribute("PendingSelectedValue"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "SelectedIndex", new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedIndex_Property")), new DisplayNameAttribute("SelectedIndex"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "SelectedItem", new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedItem_Property")), new DisplayNameAttribute("SelectedItem"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "SelectedValue", new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedValue_Property")), new DisplayNameAttribute("SelectedValue"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "SelectedValuePath", new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedValuePath_Property")), new DisplayNameAttribute("SelectedValuePath"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "RecentSelectedIndex", new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedIndex_Property")), new DisplayNameAttribute("RecentSelectedIndex"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "RecentSelectedItem", new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedItem_Property")), new DisplayNameAttribute("RecentSelectedItem"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "RecentSelectedValue", new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedValue_Property")), new DisplayNameAttribute("RecentSelectedValue"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "DisplayMemberPath", new DescriptionAttribute(SR.GetString("RadialMenuList_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "ItemContainerStyle", new DescriptionAttribute(SR.GetString("RadialMenuList_ItemContainerStyle_Property")), new DisplayNameAttribute("ItemContainerStyle"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "ItemContainerStyleSelector", new DescriptionAttribute(SR.GetString("RadialMenuList_ItemContainerStyleSelector_Property")), new DisplayNameAttribute("ItemContainerStyleSelector"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "ItemTemplate", new DescriptionAttribute(SR.GetString("RadialMenuList_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));
                builder.AddCustomAttributes(type, "ItemTemplateSelector", new DescriptionAttribute(SR.GetString("RadialMenuList_ItemTemplateSelector_Property")), new DisplayNameAttribute("ItemTemplateSelector"), new CategoryAttributeAnalytics(global::SR.GetString("XamRadialMenu_Properties"), assem, "RadialMenuList"));

                // The two list primitives get only the always-false toolbox attribute and no
                // property entries.
                type = assem.GetType("Synetors.Controls.Menus.Primitives.RadialMenuListBox");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));

                type = assem.GetType("Synetors.Controls.Menus.Primitives.RadialMenuListBoxItem");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));

                // The `1 suffix is the runtime name of a generic type with one type parameter, so
                // GetType returns the open generic definition. The OldValue and NewValue entries
                // attach to that definition.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuValueChangedEventArgs`1");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                // The backtick is part of the resource key as written, so the resource must use
                // the same spelling for the lookup to match.
                builder.AddCustomAttributes(type, "OldValue", new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")), new DisplayNameAttribute("OldValue"));
                builder.AddCustomAttributes(type, "NewValue", new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")), new DisplayNameAttribute("NewValue"));

                // This and the next two concrete event argument types reuse the generic type's
                // RadialMenuValueChangedEventArgs`1 resource keys. They all show the same
                // description texts as the generic definition.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuNumericValueChangedEventArgs");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "OldValue", new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")), new DisplayNameAttribute("OldValue"));
                builder.AddCustomAttributes(type, "NewValue", new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")), new DisplayNameAttribute("NewValue"));

                // Same reused keys as the block above, here for the color-changed arguments.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuColorChangedEventArgs");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "OldValue", new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")), new DisplayNameAttribute("OldValue"));
                builder.AddCustomAttributes(type, "NewValue", new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")), new DisplayNameAttribute("NewValue"));

                // Same reused keys again, for the list value-changed arguments.
                type = assem.GetType("Synetors.Controls.Menus.RadialMenuListValueChangedEventArgs");
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDesignTimeLoad && !string.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "OldValue", new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")), new DisplayNameAttribute("OldValue"));
                builder.AddCustomAttributes(type, "NewValue", new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")), new DisplayNameAttribute("NewValue"));

                // Runs after all name-based entries, so the feature, new-item-type and
                // alternate-content attributes land in the same builder before CreateTable. The
                // call also repeats every SmartTagAdornerProvider.Register call on each read of
                // the table.
                AddCustomAttributes(builder);
				#endregion //XamRadialMenu Connect Additions
				
                // Turns everything added so far into the returned table. An attribute added to the
                // builder after this call would not be part of it.
                return builder.CreateTable();
			}
		}

		#region Custom Attributes

		/// <summary>
		/// Adds the attributes that need compile-time type references rather than name lookups, and
		/// registers the smart tag content for each control type. Every
		/// SmartTagAdornerProvider.Register call here has a matching
		/// FeatureAttribute(typeof(SmartTagAdornerProvider)) for the same type near the end of this
		/// method.
		/// </summary>
		void AddCustomAttributes( AttributeTableBuilder builder )
		{
			// Lets the designer create child items in the Items collection.
			builder.AddCustomAttributes( typeof( XamRadialMenu ), "Items", 
				Synetors.DesignTimeHelper.CreateNewItemTypesAttribute( typeof( RadialMenuItemBase ) ) );

			// RadialMenuItem.Items gets the same RadialMenuItemBase-based new-item attribute as
			// the control, so child items can also be created under an item in the designer.
			builder.AddCustomAttributes( typeof( RadialMenuItem ), "Items", 
				Synetors.DesignTimeHelper.CreateNewItemTypesAttribute( typeof( RadialMenuItemBase ) ) );

			// Lets the designer treat CenterButtonContent as an alternate content property.
			builder.AddCustomAttributes( typeof( XamRadialMenu ), "CenterButtonContent", new Microsoft.Windows.Design.PropertyEditing.AlternateContentPropertyAttribute() );

			// Attaches the control's default initializer, adorner provider and design-mode value
			// provider as features. More features for the same type are added at the end of this
			// method.
			builder.AddCustomAttributes( typeof( XamRadialMenu ), 
				new FeatureAttribute(typeof(XamRadialMenuDefaultInitializer)),
				new FeatureAttribute(typeof(XamRadialMenuAdornerProvider)),
				new FeatureAttribute(typeof(XamRadialMenuDesignModeValueProvider))
			);

			// Register takes a type and a callback that fills the action list builder b. For
			// XamRadialMenu the callback starts the Common group, then the Actions group through
			// addItemActions, then the Animations group.
			SmartTagAdornerProvider.Register(typeof(XamRadialMenu), b =>
			{
				// Each panel title comes from its own SmartTag_Title_ resource key.
				b.Title = SR.GetString("SmartTag_Title_XamRadialMenu");

				// AddProperty takes property names as strings. Visibility has no entry in the
				// attribute table above, while the other four names here do.
				b.StartGroup(global::SR.GetString("SmartTag_Group_Common"), true)
					.AddProperty("MinWedgeCount")
					.AddProperty("RotationInDegrees")
					.AddProperty("RotationAsPercentageOfWedge")
					.AddProperty("IsOpen")
					.AddProperty("Visibility");

				// Calling addItemActions at this point places the add-item commands after the
				// Common group and before the Animations group.
				addItemActions(b);

				// The Animations group is started with false as its second argument, as are the
				// Layout groups, while Common, Check and Actions pass true.
				b.StartGroup(global::SR.GetString("SmartTag_Group_Animations"), false)
					.AddProperty("MenuItemOpenCloseAnimationDuration")
					.AddProperty("MenuOpenCloseAnimationDuration");
			});

			// The three item types registered next share one layout. Each has a Common group with
			// its own properties, followed by the Check, Actions and Layout groups from the shared
			// helpers, in that order.
			SmartTagAdornerProvider.Register(typeof(RadialMenuItem), b =>
			{
				b.Title = SR.GetString("SmartTag_Title_RadialMenuItem");

				// Header and ChildItemPlacement both have entries under RadialMenuItem in the
				// attribute table.
				b.StartGroup(global::SR.GetString("SmartTag_Group_Common"), true)
					.AddProperty("Header")
					.AddProperty("ChildItemPlacement");

				// The helper calls append groups in order, so changing the order of these three
				// calls changes the order in which the groups are built.
				addCheckItems(b);
				addItemActions(b);
				addLayoutItems(b);
			});

			// The numeric item adds Value to the common set. Value's entry in the table is keyed
			// under RadialMenuNumericItem.
			SmartTagAdornerProvider.Register(typeof(RadialMenuNumericItem), b =>
			{
				b.Title = SR.GetString("SmartTag_Title_RadialMenuNumericItem");

				b.StartGroup(global::SR.GetString("SmartTag_Group_Common"), true)
					.AddProperty("Header")
					.AddProperty("Value")
					.AddProperty("ChildItemPlacement");

				addCheckItems(b);
				addItemActions(b);
				addLayoutItems(b);
			});

			// The color item adds Color to the common set. Color's entry in the table is keyed
			// under RadialMenuColorItemBase.
			SmartTagAdornerProvider.Register(typeof(RadialMenuColorItem), b =>
			{
				b.Title = SR.GetString("SmartTag_Title_RadialMenuColorItem");

				b.StartGroup(global::SR.GetString("SmartTag_Group_Common"), true)
					.AddProperty("Header")
					.AddProperty("Color")
					.AddProperty("ChildItemPlacement");

				addCheckItems(b);
				addItemActions(b);
				addLayoutItems(b);
			});

			// The gauge gets no Check or Actions groups, so no add-item commands are offered on
			// it; its panel has only Common and Layout.
			SmartTagAdornerProvider.Register(typeof(RadialMenuNumericGauge), b =>
			{
				b.Title = SR.GetString("SmartTag_Title_RadialMenuNumericGauge");

				b.StartGroup(global::SR.GetString("SmartTag_Group_Common"), true)
					.AddProperty("Ticks")
					.AddProperty("Value")
					.AddProperty("SmallIncrement")
					.AddProperty("ReserveFirstSlice");

				addLayoutItems(b);
			});

			// The color well's only command adds another RadialMenuColorWell to the selected
			// well's own Items collection through addItem.
			SmartTagAdornerProvider.Register(typeof(RadialMenuColorWell), b =>
			{
				b.Title = SR.GetString("SmartTag_Title_RadialMenuColorWell");

				// Here AddMethod is chained directly in the Common group instead of coming from
				// addItemActions, so the well offers just this one add command.
				b.StartGroup(global::SR.GetString("SmartTag_Group_Common"), true)
					.AddProperty("Color")
					.AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuColorWell"),
						e => addItem(e, typeof(RadialMenuColorWell)));

				addLayoutItems(b);
			});

            // These calls complete the feature lists. XamRadialMenu and RadialMenuItem get
            // RadialMenuContextMenuProvider, and every type registered with
            // SmartTagAdornerProvider.Register above also gets the SmartTagAdornerProvider feature
            // that pairs with its registration.
            builder.AddCustomAttributes(typeof(XamRadialMenu), new FeatureAttribute(typeof(RadialMenuContextMenuProvider)), new FeatureAttribute(typeof(SmartTagAdornerProvider)));
            // RadialMenuItem's default initializer, like those added for the gauge and the color
            // well below, is one that ModelFactory can run when addItem creates an item with
            // CreateOptions.InitializeDefaults.
            builder.AddCustomAttributes(typeof(RadialMenuItem), new FeatureAttribute(typeof(RadialMenuItemDefaultInitializer)), new FeatureAttribute(typeof(RadialMenuContextMenuProvider)), new FeatureAttribute(typeof(SmartTagAdornerProvider)));
            // The numeric and color item types get only the smart tag feature, with no context
            // menu provider or initializer in this table.
            builder.AddCustomAttributes(typeof(RadialMenuNumericItem), new FeatureAttribute(typeof(SmartTagAdornerProvider)));
            builder.AddCustomAttributes(typeof(RadialMenuColorItem), new FeatureAttribute(typeof(SmartTagAdornerProvider)));
            
            // The gauge uses SmartTagContextMenuProvider, while the control and RadialMenuItem use
            // RadialMenuContextMenuProvider.
            builder.AddCustomAttributes(typeof(RadialMenuNumericGauge),
                new FeatureAttribute(typeof(RadialMenuNumericGaugeDesignModeValueProvider)),
                new FeatureAttribute(typeof(RadialMenuNumericGaugeDefaultInitializer)),
                new FeatureAttribute(typeof(SmartTagContextMenuProvider)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider))
            );

            // The color well has a design-mode value provider and a default initializer, but no
            // context menu provider.
            builder.AddCustomAttributes(typeof(RadialMenuColorWell),
                new FeatureAttribute(typeof(RadialMenuColorWellDesignModeValueProvider)),
                new FeatureAttribute(typeof(RadialMenuColorWellDefaultInitializer)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider))
            );
        }

        #region SmartTags Helpers

        /// <summary>
        /// Adds three color categories, Fill, Font and Highlight, to the selected item's Items
        /// collection in that order. Fill is unchecked and the other two are checked.
        /// </summary>
        internal static void AddColorCategoryOneNote(ActionListExecuteInfo e)
        {
            // One ModelEditingScope wraps all three inserts, so they form a single undoable change
            // described by the OneNote_UndoDescription text.
            using (ModelEditingScope edit = e.ModelItem.BeginEdit(SR.GetString("OneNote_UndoDescription")))
            {
                // Call order sets child order: Fill is added first, then Font, then Highlight,
                // even though Highlight's method is declared before Font's.
                AddColorCategoryFill(e, false);
                AddColorCategoryFont(e, true);
                AddColorCategoryHighlight(e, true);

                // Complete commits the scope. If an insert throws first, the using block disposes
                // the scope without Complete and the partial edits are discarded.
                edit.Complete();
            }
        }

        /// <summary>
        /// Builds the Fill category with category color Aqua from five space-separated color lines
        /// and appends it to the selected item's Items. isChecked is passed through unchanged to
        /// the category's IsChecked.
        /// </summary>
        private static void AddColorCategoryFill(ActionListExecuteInfo e, bool isChecked)
        {
            // Each string becomes one top-level well in the category. Its first token is that
            // well's color, and every token, the first included, becomes a child well.
            ModelItem item = CreateColorCategory(e, SR.GetString("OneNote_Category_Fill"), "Aqua", isChecked,
                new[] {
                    "#FFEB9C Yellow #AC4D25 #D16227 #EB7C23 #F6901E #FFC000 #FFD55F",
                    "#F6A2A4 #FFC6CD #E8158D Fuchsia #630331 Maroon #C00000 Red",
                    "#C6EFCE Lime #1D421E #1D5A2D #1D5A2D Green #00B050 #92D050",
                    "#C5F7FF #7030A0 Purple #002060 Blue #0070C0 #00B0F0 Aqua",
                    "White Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0"
                });

            // Properties is indexed by the name Items, so the selected model item must expose a
            // property with that name.
            e.ModelItem.Properties["Items"].Collection.Add(item);
        }

        /// <summary>
        /// Builds the Highlight category with category color Yellow and the same line-to-well
        /// structure as Fill.
        /// </summary>
        private static void AddColorCategoryHighlight(ActionListExecuteInfo e, bool isChecked)
        {
            ModelItem item = CreateColorCategory(e, SR.GetString("OneNote_Category_Highlight"), "Yellow", isChecked,
                new[] {
                    "Yellow #AC4D25 #D16227 #EB7C23 #F6901E #FFC000 #FFD55F #FFEB9C",
                    "Red #F6A2A4 #FFC7CE #E8158D Fuchsia #630331 Maroon #C00000",
                    "Lime #1D421E #1D5A2D #1D5A2D Green #00B050 #92D050 #C6EFCE",
                    "Aqua #C5F7FF #7030A0 Purple #002060 Blue #0070C0 #00B0F0",
                    "White Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0"
                });

            e.ModelItem.Properties["Items"].Collection.Add(item);
        }

        /// <summary>
        /// Builds the Font category with category color Black and the same line-to-well structure.
        /// </summary>
        private static void AddColorCategoryFont(ActionListExecuteInfo e, bool isChecked)
        {
            ModelItem item = CreateColorCategory(e, SR.GetString("OneNote_Category_Font"), "Black", isChecked,
                new[] {
                    "#F6901E #FFC000 #FFD55F #FFEB9C Yellow #AC4D25 #D16227 #EB7C23",
                    "#C00000 Red #F6A2A4 #FFC7CE #E8158D Purple #630331 Maroon",
                    "Green #00B050 #92D050 #C6EECE Lime #1D421E #1D5A2D #1D5A2D",
                    "#002060 Blue #0070C0 #00B0F0 Aqua #C5F7FF #7030A0 Purple",
                    "Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0 White"
                });

            e.ModelItem.Properties["Items"].Collection.Add(item);
        }

        /// <summary>
        /// Creates a RadialMenuColorItem category with radio-button check behavior and wedge child
        /// placement. It then adds one RadialMenuColorWell per line of childColorArray, each with
        /// its own child wells. Example: the line "White Black #323232" gives a main well colored
        /// White with three children White, Black and #323232.
        /// </summary>
        private static ModelItem CreateColorCategory(ActionListExecuteInfo e, string header,
            string categoryColor, bool isChecked, string[] childColorArray)
        {
            // No CreateOptions are passed here, unlike addItem, so no default initializer is
            // requested. The category holds only the values set below.
            ModelItem category = ModelFactory.CreateItem(e.Context, typeof(RadialMenuColorItem));
            category.Properties["Header"].SetValue(header);
            category.Properties["Color"].SetValue(categoryColor);
            category.Properties["CheckBehavior"].SetValue(RadialMenuCheckBehavior.RadioButton);
            category.Properties["ChildItemPlacement"].SetValue(RadialMenuChildItemPlacement.Wedge);
            // isChecked comes from the caller: AddColorCategoryOneNote passes false for Fill and
            // true for Font and Highlight.
            category.Properties["IsChecked"].SetValue(isChecked);

            // An empty childColorArray gives a category with no wells. Each line is handled
            // independently of the others.
            foreach (string colorLine in childColorArray)
            {
                // RemoveEmptyEntries drops empty tokens, so doubled, leading or trailing spaces in
                // a line create no wells with empty colors.
                string[] colors = colorLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                ModelItem mainColor = ModelFactory.CreateItem(e.Context, typeof(RadialMenuColorWell));
                // FirstOrDefault gives null for a line with no tokens. Such a line still produces
                // a main well, with a null color and no children.
                mainColor.Properties["Color"].SetValue(colors.FirstOrDefault());

                // The child collection is fetched once per main well and filled before the main
                // well is attached to the category.
                ModelItemCollection items = mainColor.Properties["Items"].Collection;

                // The loop walks all tokens, not only those after the first, so the main well's
                // color also appears as its first child. A line of eight tokens gives eight
                // children.
                foreach (string subColor in colors)
                {
                    // Each child is a separate RadialMenuColorWell model item, even when the same
                    // color token appears twice in a line.
                    ModelItem color = ModelFactory.CreateItem(e.Context, typeof(RadialMenuColorWell));
                    color.Properties["Color"].SetValue(subColor);
                    items.Add(color);
                }

                // Main wells are appended in line order, so the first line becomes the category's
                // first child.
                category.Properties["Items"].Collection.Add(mainColor);
            }

            // The returned category is not yet part of the document until the caller adds it to an
            // Items collection.
            return category;
        }

        #endregion // SmartTags Helpers

        #region SmartTag setup

        /// <summary>
        /// Creates one item of itemType and appends it to the Items collection of the model item
        /// the smart tag action ran on. No editing scope is opened here, unlike
        /// AddColorCategoryOneNote.
        /// </summary>
        void addItem(ActionListExecuteInfo e, Type itemType)
        {
            // CreateOptions.InitializeDefaults lets any default initializer registered as a
            // feature for itemType run on the new item.
            ModelItem newItem = ModelFactory.CreateItem(e.Context, itemType, CreateOptions.InitializeDefaults);
            // The new item is appended at the end of Items. The selected item must have a property
            // named Items.
            e.ModelItem.Properties["Items"].Collection.Add(newItem);
        }

        /// <summary>
        /// Adds the Check group. It is used by the RadialMenuItem, numeric item and color item
        /// registrations, and not by the control, gauge or color well.
        /// </summary>
        void addCheckItems(ActionListBuilder b)
        {
            b.StartGroup(global::SR.GetString("SmartTag_Group_Check"), true)
                .AddProperty("CheckBehavior")
                .AddProperty("IsChecked")
                .AddProperty("GroupName");
        }

        /// <summary>
        /// Adds the Layout group with WedgeIndex and WedgeSpan, which have entries under
        /// RadialMenuItemBase in the table. It is used by every registration except the
        /// XamRadialMenu one.
        /// </summary>
        void addLayoutItems(ActionListBuilder b)
        {
            b.StartGroup(global::SR.GetString("SmartTag_Group_Layout"), false)
                .AddProperty("WedgeIndex")
                .AddProperty("WedgeSpan");
        }

        /// <summary>
        /// Adds the Actions group. Five commands each add one child of a given type through
        /// addItem, and a sixth adds the three color categories through AddColorCategoryOneNote.
        /// All of them act on the Items collection of the item whose smart tag was used.
        /// </summary>
        void addItemActions(ActionListBuilder b)
        {
            // Each lambda receives the ActionListExecuteInfo for the item being edited. The type
            // passed to addItem decides what gets created, and each label comes from a
            // SmartTag_Method_ resource key.
            b.StartGroup(global::SR.GetString("SmartTag_Group_Actions"), true)
                .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuItem"),
                    e => addItem(e, typeof(RadialMenuItem)))
                .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuColorItem"),
                    e => addItem(e, typeof(RadialMenuColorItem)))
                .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuColorWell"),
                    e => addItem(e, typeof(RadialMenuColorWell)))
                .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuNumericItem"),
                    e => addItem(e, typeof(RadialMenuNumericItem)))
                .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuNumericGauge"),
                    e => addItem(e, typeof(RadialMenuNumericGauge)))
                .AddMethod(SR.GetString("SmartTag_Method_Add_OneNoteColorCategories"),
                    e => AddColorCategoryOneNote(e));
        }

		#endregion
		#endregion Custom Attributes
	}
}
