/*
 * Supplies design-time metadata for the radial menu controls to the WPF designer. The
 * AttributeTable getter resolves each control type by name from the assembly that defines
 * XamRadialMenu. It adds description, display-name and category attributes to their properties and
 * gives every type a toolbox-browsable flag. It then calls AddCustomAttributes for new-item types,
 * designer features and smart-tag layouts before CreateTable produces the result, and each read of
 * the property repeats the whole build. The static AddColorCategoryOneNote helper runs inside one
 * editing scope and appends three preset color categories to a selected model item's Items, each
 * built by CreateColorCategory as a tree of color items and wells.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Media;

using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Features;
using System.ComponentModel;
using Synetors.Windows.Design.SmartTagFramework;

namespace Synetors.Controls.Menus.XamRadialMenuDesign
{
    /// <summary>
    /// Implements IProvideAttributeTable, the interface through which the WPF designer obtains this
    /// assembly's metadata. The class declares no fields, so all state lives in the builder created
    /// on each read and in the callbacks handed to SmartTagAdornerProvider.Register.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        #region IProvideAttributeTable Members



        /// <summary>
        /// Builds a complete attribute table on every get, with nothing cached. Each access repeats
        /// the host check, the Utility.SendWebRequest call, every reflection lookup and the
        /// smart-tag registrations in AddCustomAttributes. AddCustomAttributes runs after the
        /// per-property entries and before CreateTable. Attributes added for the same type or
        /// member in separate calls all go into the one builder.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // True only when the main module of the hosting process is named exactly
                // devenv.exe. String.Equals with one argument is ordinal and case-sensitive, so a
                // module reported as DEVENV.EXE yields false. The flag feeds every
                // ToolboxBrowsableAttribute below, and for the root XamRadialMenu a true value
                // alone makes it browsable.
                bool isDevEnv = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

                // One builder collects all attributes for this read. It is also passed to
                // Utility.AddTelemetryAttributes and to AddCustomAttributes, so their additions
                // end up in the same table.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                Type t = typeof(XamRadialMenu);
                // Anchors every name lookup below. nativeAssembly.GetType searches only the
                // assembly that defines XamRadialMenu, so each fully qualified name used here must
                // exist in that one assembly. That includes the names in the Synetors.Controls and
                // Synetors.Controls.Menus.Primitives namespaces.
                Assembly nativeAssembly = t.Assembly;

                // Runs before any attribute is registered. An exception thrown from this call
                // propagates out of the getter, and no table is returned for that read.
                Utility.SendWebRequest(new RequestData(nativeAssembly, "Read attributes"));

                #region XamRadialMenu component

                #region RadialMenuColorItemBase type

                // Assembly.GetType(string) returns null when the name does not match a type
                // exactly. A changed namespace or class name in the control assembly therefore
                // leaves this variable null for the calls in this block. For these entries the
                // string is the only link between this file and the control.
                Type RadialMenuColorItemBaseType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuColorItemBase"); 
                // Every type except XamRadialMenu gets a flag built the same way, isDevEnv negated
                // and ANDed with a second condition. The root menu entry further down is the only
                // one whose flag uses OR together with an SR.GetString key.
                builder.AddCustomAttributes(RadialMenuColorItemBaseType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // Each property entry follows one pattern. A DescriptionAttribute is built from
                // SR.GetString with the key <Type>_<Property>_Property, and a DisplayNameAttribute
                // repeats the literal property name. A CategoryAttributeAnalytics takes the
                // SR.GetString value for XamRadialMenu_Properties, the control assembly and the
                // owning type's short name. For Color on this type the key is
                // RadialMenuColorItemBase_Color_Property.
                builder.AddCustomAttributes(RadialMenuColorItemBaseType, "Color",
                    new DescriptionAttribute(SR.GetString("RadialMenuColorItemBase_Color_Property")),
                    new DisplayNameAttribute("Color"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuColorItemBase"));
                // The display name is the literal string ComputedColorName. Only the description
                // passes through SR.GetString, so renaming the property means changing the member
                // name, the display name and the key together.
                builder.AddCustomAttributes(RadialMenuColorItemBaseType, "ComputedColorName",
                    new DescriptionAttribute(SR.GetString("RadialMenuColorItemBase_ComputedColorName_Property")),
                    new DisplayNameAttribute("ComputedColorName"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuColorItemBase"));

                #endregion // RadialMenuColorItemBase type

                #region RadialMenuItem type

                // RadialMenuItem is resolved here by name, while AddCustomAttributes later uses
                // typeof(RadialMenuItem) for its Items property, features and smart tag. Both sets
                // of metadata meet on one type only if the name and the compiled reference resolve
                // to the same class.
                Type RadialMenuItemType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuItem"); 
                builder.AddCustomAttributes(RadialMenuItemType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // ChildItemPlacement is also set in CreateColorCategory, to AsSiblingsWhenChecked.
                // It appears in the Common smart-tag group of RadialMenuItem,
                // RadialMenuNumericItem and RadialMenuColorItem, always after the type-specific
                // properties.
                builder.AddCustomAttributes(RadialMenuItemType, "ChildItemPlacement",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_ChildItemPlacement_Property")),
                    new DisplayNameAttribute("ChildItemPlacement"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                // CheckBehavior, IsChecked and GroupName together make up the Check smart-tag
                // group built by addCheckItems. CreateColorCategory sets CheckBehavior to
                // RadioButton and IsChecked from its argument.
                builder.AddCustomAttributes(RadialMenuItemType, "CheckBehavior",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_CheckBehavior_Property")),
                    new DisplayNameAttribute("CheckBehavior"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "IsChecked",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_IsChecked_Property")),
                    new DisplayNameAttribute("IsChecked"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "GroupName",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_GroupName_Property")),
                    new DisplayNameAttribute("GroupName"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                // The menu has a parallel entry, CenterButtonKeyTip, registered under
                // XamRadialMenu with its own key.
                builder.AddCustomAttributes(RadialMenuItemType, "KeyTip",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_KeyTip_Property")),
                    new DisplayNameAttribute("KeyTip"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "AutoUpdateRecentItem",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_AutoUpdateRecentItem_Property")),
                    new DisplayNameAttribute("AutoUpdateRecentItem"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                // Command, CommandParameter and CommandTarget are described one by one.
                // RadialMenuColorItem registers a separate ColorWellCommand trio under its own
                // type name.
                builder.AddCustomAttributes(RadialMenuItemType, "Command",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_Command_Property")),
                    new DisplayNameAttribute("Command"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "CommandParameter",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_CommandParameter_Property")),
                    new DisplayNameAttribute("CommandParameter"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "CommandTarget",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_CommandTarget_Property")),
                    new DisplayNameAttribute("CommandTarget"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                // Header is the only property in this getter that also receives a
                // TypeConverterAttribute. It names StringConverter, so property-grid editing of
                // Header goes through that converter. Header is also the first property in the
                // Common smart-tag groups of the three item types.
                builder.AddCustomAttributes(RadialMenuItemType, "Header",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_Header_Property")),
                    new DisplayNameAttribute("Header"),
                    new TypeConverterAttribute(typeof(StringConverter)),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "HeaderStringFormat",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderStringFormat_Property")),
                    new DisplayNameAttribute("HeaderStringFormat"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "HeaderTemplate",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderTemplate_Property")),
                    new DisplayNameAttribute("HeaderTemplate"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "HeaderTemplateSelector",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderTemplateSelector_Property")),
                    new DisplayNameAttribute("HeaderTemplateSelector"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "Icon",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_Icon_Property")),
                    new DisplayNameAttribute("Icon"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "IconOverlay",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_IconOverlay_Property")),
                    new DisplayNameAttribute("IconOverlay"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "IconOverlayValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_IconOverlayValue_Property")),
                    new DisplayNameAttribute("IconOverlayValue"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "ItemContainerTemplate",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_ItemContainerTemplate_Property")),
                    new DisplayNameAttribute("ItemContainerTemplate"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                // Items receives more metadata in AddCustomAttributes, where the attribute from
                // DesignTimeHelper.CreateNewItemTypesAttribute is added for RadialMenuItem. The
                // builder keeps both sets for the same property.
                builder.AddCustomAttributes(RadialMenuItemType, "Items",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_Items_Property")),
                    new DisplayNameAttribute("Items"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "ItemsSource",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_ItemsSource_Property")),
                    new DisplayNameAttribute("ItemsSource"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                // RecentItem, RecentItemContainer and AutoUpdateRecentItem are separate entries.
                // RadialMenuList has its own Recent* set below, keyed under RadialMenuList.
                builder.AddCustomAttributes(RadialMenuItemType, "RecentItem",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_RecentItem_Property")),
                    new DisplayNameAttribute("RecentItem"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));
                builder.AddCustomAttributes(RadialMenuItemType, "RecentItemContainer",
                    new DescriptionAttribute(SR.GetString("RadialMenuItem_RecentItemContainer_Property")),
                    new DisplayNameAttribute("RecentItemContainer"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItem"));

                #region RadialMenuItemBase type

                // RadialMenuItemBase sits inside the RadialMenuItem region but is a separate
                // lookup, and its entries attach to this base type. AddCustomAttributes passes
                // typeof(RadialMenuItemBase) to the new-item-types helper for both Items
                // collections.
                Type RadialMenuItemBaseType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuItemBase"); 
                builder.AddCustomAttributes(RadialMenuItemBaseType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // ToolTipTemplate and IsToolTipEnabled open and close this type's list.
                // RadialMenuToolTipContext, registered later, exposes Item and ToolTip without any
                // category attribute.
                builder.AddCustomAttributes(RadialMenuItemBaseType, "ToolTipTemplate",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_ToolTipTemplate_Property")),
                    new DisplayNameAttribute("ToolTipTemplate"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "AutoRotateChildren",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_AutoRotateChildren_Property")),
                    new DisplayNameAttribute("AutoRotateChildren"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                // The brush and thickness entries that follow come in normal and hot-track
                // variants for the outer ring button and the inner area. Each entry has its own
                // key, so adding a variant means adding both the entry and the string SR.GetString
                // returns for it.
                builder.AddCustomAttributes(RadialMenuItemBaseType, "CheckedHighlightBrush",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_CheckedHighlightBrush_Property")),
                    new DisplayNameAttribute("CheckedHighlightBrush"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "HighlightBrush",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_HighlightBrush_Property")),
                    new DisplayNameAttribute("HighlightBrush"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "OuterRingButtonHotTrackFill",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackFill_Property")),
                    new DisplayNameAttribute("OuterRingButtonHotTrackFill"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "OuterRingButtonHotTrackForeground",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackForeground_Property")),
                    new DisplayNameAttribute("OuterRingButtonHotTrackForeground"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "OuterRingButtonHotTrackStroke",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackStroke_Property")),
                    new DisplayNameAttribute("OuterRingButtonHotTrackStroke"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "OuterRingButtonFill",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonFill_Property")),
                    new DisplayNameAttribute("OuterRingButtonFill"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "OuterRingButtonForeground",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonForeground_Property")),
                    new DisplayNameAttribute("OuterRingButtonForeground"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "OuterRingButtonStroke",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonStroke_Property")),
                    new DisplayNameAttribute("OuterRingButtonStroke"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "OuterRingButtonStrokeThickness",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonStrokeThickness_Property")),
                    new DisplayNameAttribute("OuterRingButtonStrokeThickness"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "InnerAreaFill",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaFill_Property")),
                    new DisplayNameAttribute("InnerAreaFill"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "InnerAreaHotTrackFill",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaHotTrackFill_Property")),
                    new DisplayNameAttribute("InnerAreaHotTrackFill"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "InnerAreaHotTrackStroke",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaHotTrackStroke_Property")),
                    new DisplayNameAttribute("InnerAreaHotTrackStroke"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "InnerAreaStroke",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaStroke_Property")),
                    new DisplayNameAttribute("InnerAreaStroke"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "InnerAreaStrokeThickness",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaStrokeThickness_Property")),
                    new DisplayNameAttribute("InnerAreaStrokeThickness"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                // WedgeIndex and WedgeSpan are the two properties of the Layout smart-tag group
                // built by addLayoutItems. That group is used in the item, numeric item, color
                // item, gauge and color well registrations.
                builder.AddCustomAttributes(RadialMenuItemBaseType, "WedgeIndex",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_WedgeIndex_Property")),
                    new DisplayNameAttribute("WedgeIndex"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "WedgeSpan",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_WedgeSpan_Property")),
                    new DisplayNameAttribute("WedgeSpan"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "Menu",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_Menu_Property")),
                    new DisplayNameAttribute("Menu"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "ParentItem",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_ParentItem_Property")),
                    new DisplayNameAttribute("ParentItem"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));
                builder.AddCustomAttributes(RadialMenuItemBaseType, "IsToolTipEnabled",
                    new DescriptionAttribute(SR.GetString("RadialMenuItemBase_IsToolTipEnabled_Property")),
                    new DisplayNameAttribute("IsToolTipEnabled"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuItemBase"));

                #endregion // RadialMenuItemBase type

                #endregion // RadialMenuItem type

                #region RadialMenuColorWell type

                // RadialMenuColorWell gets no per-property entries in this block.
                // CreateColorCategory still sets Color and Items on model items of this type, and
                // its smart tag lists Color.
                Type RadialMenuColorWellType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuColorWell"); 
                builder.AddCustomAttributes(RadialMenuColorWellType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));

                #endregion // RadialMenuColorWell type

                #region RadialMenuNumericGauge type

                // The gauge's entries cover both Value and PendingValue, each with its own needle
                // brush. Its Common smart-tag group lists Ticks, Value, SmallIncrement and
                // ReserveFirstSlice but neither pending property.
                Type RadialMenuNumericGaugeType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuNumericGauge"); 
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "PendingValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_PendingValue_Property")),
                    new DisplayNameAttribute("PendingValue"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "PendingValueNeedleBrush",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_PendingValueNeedleBrush_Property")),
                    new DisplayNameAttribute("PendingValueNeedleBrush"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "ReserveFirstSlice",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_ReserveFirstSlice_Property")),
                    new DisplayNameAttribute("ReserveFirstSlice"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "SmallIncrement",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_SmallIncrement_Property")),
                    new DisplayNameAttribute("SmallIncrement"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "TickBrush",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TickBrush_Property")),
                    new DisplayNameAttribute("TickBrush"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "Ticks",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_Ticks_Property")),
                    new DisplayNameAttribute("Ticks"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "TrackStartColor",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TrackStartColor_Property")),
                    new DisplayNameAttribute("TrackStartColor"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "TrackEndColor",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TrackEndColor_Property")),
                    new DisplayNameAttribute("TrackEndColor"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "Value",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_Value_Property")),
                    new DisplayNameAttribute("Value"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));
                builder.AddCustomAttributes(RadialMenuNumericGaugeType, "ValueNeedleBrush",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_ValueNeedleBrush_Property")),
                    new DisplayNameAttribute("ValueNeedleBrush"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericGauge"));

                #endregion // RadialMenuNumericGauge type

                #region RadialMenuNumericItem type

                // RadialMenuNumericItem has a single entry, Value. Its key,
                // RadialMenuNumericItem_Value_Property, differs from the gauge's
                // RadialMenuNumericGauge_Value_Property, though both show the display name Value.
                Type RadialMenuNumericItemType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuNumericItem"); 
                builder.AddCustomAttributes(RadialMenuNumericItemType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(RadialMenuNumericItemType, "Value",
                    new DescriptionAttribute(SR.GetString("RadialMenuNumericItem_Value_Property")),
                    new DisplayNameAttribute("Value"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuNumericItem"));

                #endregion // RadialMenuNumericItem type

                #region ItemContainerDefinition type

                // The condition and definition types in the Synetors.Controls namespace get a
                // description and a display name only, with no CategoryAttributeAnalytics. This
                // table gives them no category.
                Type ItemContainerDefinitionType = nativeAssembly.GetType("Synetors.Controls.ItemContainerDefinition"); 
                builder.AddCustomAttributes(ItemContainerDefinitionType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(ItemContainerDefinitionType, "ItemContainerTemplate",
                    new DescriptionAttribute(SR.GetString("ItemContainerDefinition_ItemContainerTemplate_Property")),
                    new DisplayNameAttribute("ItemContainerTemplate"));
                builder.AddCustomAttributes(ItemContainerDefinitionType, "Condition",
                    new DescriptionAttribute(SR.GetString("ItemContainerDefinition_Condition_Property")),
                    new DisplayNameAttribute("Condition"));

                #endregion // ItemContainerDefinition type

                #region RadialMenuColorItem type

                // The color item's extra entries are the ColorWellCommand trio.
                // CreateColorCategory creates model items of this type and sets Header, Color,
                // CheckBehavior, ChildItemPlacement and IsChecked on them.
                Type RadialMenuColorItemType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuColorItem"); 
                builder.AddCustomAttributes(RadialMenuColorItemType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(RadialMenuColorItemType, "ColorWellCommand",
                    new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommand_Property")),
                    new DisplayNameAttribute("ColorWellCommand"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuColorItem"));
                builder.AddCustomAttributes(RadialMenuColorItemType, "ColorWellCommandParameter",
                    new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommandParameter_Property")),
                    new DisplayNameAttribute("ColorWellCommandParameter"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuColorItem"));
                builder.AddCustomAttributes(RadialMenuColorItemType, "ColorWellCommandTarget",
                    new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommandTarget_Property")),
                    new DisplayNameAttribute("ColorWellCommandTarget"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuColorItem"));

                #endregion // RadialMenuColorItem type
                
                #region RadialMenuToolTipContext type

                // Like the condition types, the tooltip context gets a description and a display
                // name but no category.
                Type RadialMenuToolTipContextType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuToolTipContext"); 
                builder.AddCustomAttributes(RadialMenuToolTipContextType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(RadialMenuToolTipContextType, "Item",
                    new DescriptionAttribute(SR.GetString("RadialMenuToolTipContext_Item_Property")),
                    new DisplayNameAttribute("Item"));
                builder.AddCustomAttributes(RadialMenuToolTipContextType, "ToolTip",
                    new DescriptionAttribute(SR.GetString("RadialMenuToolTipContext_ToolTip_Property")),
                    new DisplayNameAttribute("ToolTip"));

                #endregion // RadialMenuToolTipContext type

                #region NegationMatchCondition type

                Type NegationMatchConditionType = nativeAssembly.GetType("Synetors.Controls.NegationMatchCondition"); 
                builder.AddCustomAttributes(NegationMatchConditionType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(NegationMatchConditionType, "Condition",
                    new DescriptionAttribute(SR.GetString("NegationMatchCondition_Condition_Property")),
                    new DisplayNameAttribute("Condition"));

                #endregion // NegationMatchCondition type

                #region MatchConditionGroup type

                // MatchConditionGroup exposes Conditions and MustMatchAll, while
                // NegationMatchCondition above has a single Condition. Each uses keys built from
                // its own type name.
                Type MatchConditionGroupType = nativeAssembly.GetType("Synetors.Controls.MatchConditionGroup"); 
                builder.AddCustomAttributes(MatchConditionGroupType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(MatchConditionGroupType, "Conditions",
                    new DescriptionAttribute(SR.GetString("MatchConditionGroup_Conditions_Property")),
                    new DisplayNameAttribute("Conditions"));
                builder.AddCustomAttributes(MatchConditionGroupType, "MustMatchAll",
                    new DescriptionAttribute(SR.GetString("MatchConditionGroup_MustMatchAll_Property")),
                    new DisplayNameAttribute("MustMatchAll"));

                #endregion // MatchConditionGroup type

                #region TypeMatchCondition type

                // TypeMatchCondition has three entries, TypeName, Type and TypeResolved, each
                // keyed TypeMatchCondition_<Property>_Property.
                Type TypeMatchConditionType = nativeAssembly.GetType("Synetors.Controls.TypeMatchCondition"); 
                builder.AddCustomAttributes(TypeMatchConditionType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(TypeMatchConditionType, "TypeName",
                    new DescriptionAttribute(SR.GetString("TypeMatchCondition_TypeName_Property")),
                    new DisplayNameAttribute("TypeName"));
                builder.AddCustomAttributes(TypeMatchConditionType, "Type",
                    new DescriptionAttribute(SR.GetString("TypeMatchCondition_Type_Property")),
                    new DisplayNameAttribute("Type"));
                builder.AddCustomAttributes(TypeMatchConditionType, "TypeResolved",
                    new DescriptionAttribute(SR.GetString("TypeMatchCondition_TypeResolved_Property")),
                    new DisplayNameAttribute("TypeResolved"));

                #endregion // TypeMatchCondition type

                #region PropertyMatchCondition type

                // Value and ValuePath here use PropertyMatchCondition keys, distinct from the
                // numeric Value entries, though the display name Value is the same.
                Type PropertyMatchConditionType = nativeAssembly.GetType("Synetors.Controls.PropertyMatchCondition"); 
                builder.AddCustomAttributes(PropertyMatchConditionType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(PropertyMatchConditionType, "Value",
                    new DescriptionAttribute(SR.GetString("PropertyMatchCondition_Value_Property")),
                    new DisplayNameAttribute("Value"));
                builder.AddCustomAttributes(PropertyMatchConditionType, "ValuePath",
                    new DescriptionAttribute(SR.GetString("PropertyMatchCondition_ValuePath_Property")),
                    new DisplayNameAttribute("ValuePath"));

                #endregion // PropertyMatchCondition type

                #region XamRadialMenu type

                // The root control is resolved by name like the rest. Its toolbox attributes are
                // the only ones in this getter that depend on the XamRadialMenuAssetLibrary key.
                Type XamRadialMenuType = nativeAssembly.GetType("Synetors.Controls.Menus.XamRadialMenu"); 
                // Browsable when the host is devenv.exe. Otherwise it is browsable only when
                // SR.GetString returns a non-empty string for XamRadialMenuAssetLibrary. Outside
                // devenv.exe, a null or empty value hides the menu from the toolbox. The same
                // value names the toolbox category, so both attributes change together.
                builder.AddCustomAttributes(XamRadialMenuType, 
                    new ToolboxBrowsableAttribute(isDevEnv || !String.IsNullOrEmpty(SR.GetString("XamRadialMenuAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamRadialMenuAssetLibrary")));

                // Utility.AddTelemetryAttributes receives the shared builder and the root type, so
                // whatever it adds lands in this table. It is called only for XamRadialMenu, not
                // for the item types.
                Utility.AddTelemetryAttributes(builder, XamRadialMenuType);

                // The menu's own entries pass XamRadialMenu as the last CategoryAttributeAnalytics
                // argument. The category text is the same XamRadialMenu_Properties value used for
                // every item type.
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonContentWidth",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContentWidth_Property")),
                    new DisplayNameAttribute("CenterButtonContentWidth"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonContentHeight",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContentHeight_Property")),
                    new DisplayNameAttribute("CenterButtonContentHeight"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonBackTemplate",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonBackTemplate_Property")),
                    new DisplayNameAttribute("CenterButtonBackTemplate"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonClosedFill",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonClosedFill_Property")),
                    new DisplayNameAttribute("CenterButtonClosedFill"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonClosedStroke",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonClosedStroke_Property")),
                    new DisplayNameAttribute("CenterButtonClosedStroke"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonFill",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonFill_Property")),
                    new DisplayNameAttribute("CenterButtonFill"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonHotTrackFill",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonHotTrackFill_Property")),
                    new DisplayNameAttribute("CenterButtonHotTrackFill"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonHotTrackStroke",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonHotTrackStroke_Property")),
                    new DisplayNameAttribute("CenterButtonHotTrackStroke"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonContent",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContent_Property")),
                    new DisplayNameAttribute("CenterButtonContent"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonKeyTip",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonKeyTip_Property")),
                    new DisplayNameAttribute("CenterButtonKeyTip"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonStroke",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonStroke_Property")),
                    new DisplayNameAttribute("CenterButtonStroke"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CenterButtonStrokeThickness",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonStrokeThickness_Property")),
                    new DisplayNameAttribute("CenterButtonStrokeThickness"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                // IsOpen is one of the five properties in the menu's Common smart-tag group, next
                // to MinWedgeCount and the two rotation properties.
                builder.AddCustomAttributes(XamRadialMenuType, "IsOpen",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_IsOpen_Property")),
                    new DisplayNameAttribute("IsOpen"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "KeyTipTemplate",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_KeyTipTemplate_Property")),
                    new DisplayNameAttribute("KeyTipTemplate"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "MenuBackground",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuBackground_Property")),
                    new DisplayNameAttribute("MenuBackground"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "MinWedgeCount",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_MinWedgeCount_Property")),
                    new DisplayNameAttribute("MinWedgeCount"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "OuterRingFill",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingFill_Property")),
                    new DisplayNameAttribute("OuterRingFill"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "OuterRingThickness",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingThickness_Property")),
                    new DisplayNameAttribute("OuterRingThickness"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "OuterRingStroke",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingStroke_Property")),
                    new DisplayNameAttribute("OuterRingStroke"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "OuterRingStrokeThickness",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingStrokeThickness_Property")),
                    new DisplayNameAttribute("OuterRingStrokeThickness"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                // RotationInDegrees and RotationAsPercentageOfWedge are separate entries with
                // separate keys. The table describes each but does not relate them.
                builder.AddCustomAttributes(XamRadialMenuType, "RotationInDegrees",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_RotationInDegrees_Property")),
                    new DisplayNameAttribute("RotationInDegrees"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "RotationAsPercentageOfWedge",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_RotationAsPercentageOfWedge_Property")),
                    new DisplayNameAttribute("RotationAsPercentageOfWedge"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "WedgePaddingInDegrees",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_WedgePaddingInDegrees_Property")),
                    new DisplayNameAttribute("WedgePaddingInDegrees"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "ItemContainerTemplate",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemContainerTemplate_Property")),
                    new DisplayNameAttribute("ItemContainerTemplate"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "ItemContainerTemplateDefinitions",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemContainerTemplateDefinitions_Property")),
                    new DisplayNameAttribute("ItemContainerTemplateDefinitions"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                // The menu's Items gets a second attribute in AddCustomAttributes, the same
                // DesignTimeHelper-built attribute that RadialMenuItem.Items receives.
                builder.AddCustomAttributes(XamRadialMenuType, "Items",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_Items_Property")),
                    new DisplayNameAttribute("Items"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "ItemsSource",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemsSource_Property")),
                    new DisplayNameAttribute("ItemsSource"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                // This duration and MenuItemOpenCloseAnimationDuration are the two properties in
                // the menu's Animations smart-tag group. The two easing-function properties are
                // described here but left out of that group.
                builder.AddCustomAttributes(XamRadialMenuType, "MenuOpenCloseAnimationDuration",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuOpenCloseAnimationDuration_Property")),
                    new DisplayNameAttribute("MenuOpenCloseAnimationDuration"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "MenuOpenCloseAnimationEasingFunction",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuOpenCloseAnimationEasingFunction_Property")),
                    new DisplayNameAttribute("MenuOpenCloseAnimationEasingFunction"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "MenuItemOpenCloseAnimationDuration",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuItemOpenCloseAnimationDuration_Property")),
                    new DisplayNameAttribute("MenuItemOpenCloseAnimationDuration"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "MenuItemOpenCloseAnimationEasingFunction",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuItemOpenCloseAnimationEasingFunction_Property")),
                    new DisplayNameAttribute("MenuItemOpenCloseAnimationEasingFunction"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));
                builder.AddCustomAttributes(XamRadialMenuType, "CurrentOpenMenuItem",
                    new DescriptionAttribute(SR.GetString("XamRadialMenu_CurrentOpenMenuItem_Property")),
                    new DisplayNameAttribute("CurrentOpenMenuItem"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "XamRadialMenu"));

                #endregion // XamRadialMenu type

                #region RadialMenuList type

                // The RadialMenuList region closes after its toolbox attribute. The property
                // entries that follow still use RadialMenuListType and attach to the same type.
                Type RadialMenuListType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuList"); 
                builder.AddCustomAttributes(RadialMenuListType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));

                #endregion // RadialMenuList type
                
                // Selection is described in parallel sets, Pending*, Selected* and Recent*, each
                // with Index, Item and Value, plus SelectedValuePath. Every entry passes
                // RadialMenuList as the owning type name.
                builder.AddCustomAttributes(RadialMenuListType, "PendingSelectedIndex",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedIndex_Property")),
                    new DisplayNameAttribute("PendingSelectedIndex"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "PendingSelectedItem",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedItem_Property")),
                    new DisplayNameAttribute("PendingSelectedItem"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "PendingSelectedValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedValue_Property")),
                    new DisplayNameAttribute("PendingSelectedValue"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "SelectedIndex",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedIndex_Property")),
                    new DisplayNameAttribute("SelectedIndex"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "SelectedItem",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedItem_Property")),
                    new DisplayNameAttribute("SelectedItem"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "SelectedValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedValue_Property")),
                    new DisplayNameAttribute("SelectedValue"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "SelectedValuePath",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedValuePath_Property")),
                    new DisplayNameAttribute("SelectedValuePath"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "RecentSelectedIndex",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedIndex_Property")),
                    new DisplayNameAttribute("RecentSelectedIndex"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "RecentSelectedItem",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedItem_Property")),
                    new DisplayNameAttribute("RecentSelectedItem"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "RecentSelectedValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedValue_Property")),
                    new DisplayNameAttribute("RecentSelectedValue"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "DisplayMemberPath",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_DisplayMemberPath_Property")),
                    new DisplayNameAttribute("DisplayMemberPath"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "ItemContainerStyle",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_ItemContainerStyle_Property")),
                    new DisplayNameAttribute("ItemContainerStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "ItemContainerStyleSelector",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_ItemContainerStyleSelector_Property")),
                    new DisplayNameAttribute("ItemContainerStyleSelector"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "ItemTemplate",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_ItemTemplate_Property")),
                    new DisplayNameAttribute("ItemTemplate"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));
                builder.AddCustomAttributes(RadialMenuListType, "ItemTemplateSelector",
                    new DescriptionAttribute(SR.GetString("RadialMenuList_ItemTemplateSelector_Property")),
                    new DisplayNameAttribute("ItemTemplateSelector"),
                    new CategoryAttributeAnalytics(SR.GetString("XamRadialMenu_Properties"), nativeAssembly, "RadialMenuList"));

                #region RadialMenuListBox type

                // The two Primitives types are resolved from the
                // Synetors.Controls.Menus.Primitives namespace. They receive only the toolbox
                // attribute and no property entries.
                Type RadialMenuListBoxType = nativeAssembly.GetType("Synetors.Controls.Menus.Primitives.RadialMenuListBox"); 
                builder.AddCustomAttributes(RadialMenuListBoxType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));

                #endregion // RadialMenuListBox type

                #region RadialMenuListBoxItem type

                Type RadialMenuListBoxItemType = nativeAssembly.GetType("Synetors.Controls.Menus.Primitives.RadialMenuListBoxItem"); 
                builder.AddCustomAttributes(RadialMenuListBoxItemType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));

                #endregion // RadialMenuListBoxItem type

                #region RadialMenuValueChangedEventArgs type

                // The `1 suffix is the CLR metadata name of a generic type definition with one
                // type parameter, and without it GetType finds nothing. The attributes attach to
                // that open definition, not to any constructed form.
                Type RadialMenuValueChangedEventArgsType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuValueChangedEventArgs`1"); 
                builder.AddCustomAttributes(RadialMenuValueChangedEventArgsType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // The key passed to SR.GetString keeps the backtick, as in
                // RadialMenuValueChangedEventArgs`1_OldValue_Property.
                builder.AddCustomAttributes(RadialMenuValueChangedEventArgsType, "OldValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")),
                    new DisplayNameAttribute("OldValue"));
                builder.AddCustomAttributes(RadialMenuValueChangedEventArgsType, "NewValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")),
                    new DisplayNameAttribute("NewValue"));

                #endregion // RadialMenuValueChangedEventArgs type

                #region RadialMenuNumericValueChangedEventArgs type

                // The numeric, color and list event-args types reuse the generic type's OldValue
                // and NewValue keys rather than keys of their own. All four types therefore show
                // the same description text for these two properties.
                Type RadialMenuNumericValueChangedEventArgsType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuNumericValueChangedEventArgs"); 
                builder.AddCustomAttributes(RadialMenuNumericValueChangedEventArgsType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(RadialMenuNumericValueChangedEventArgsType, "OldValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")),
                    new DisplayNameAttribute("OldValue"));
                builder.AddCustomAttributes(RadialMenuNumericValueChangedEventArgsType, "NewValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")),
                    new DisplayNameAttribute("NewValue"));

                #endregion // RadialMenuNumericValueChangedEventArgs type

                #region RadialMenuColorChangedEventArgs type

                Type RadialMenuColorChangedEventArgsType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuColorChangedEventArgs"); 
                builder.AddCustomAttributes(RadialMenuColorChangedEventArgsType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(RadialMenuColorChangedEventArgsType, "OldValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")),
                    new DisplayNameAttribute("OldValue"));
                builder.AddCustomAttributes(RadialMenuColorChangedEventArgsType, "NewValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")),
                    new DisplayNameAttribute("NewValue"));

                #endregion // RadialMenuColorChangedEventArgs type
                
                #region RadialMenuListValueChangedEventArgs type

                Type RadialMenuListValueChangedEventArgsType = nativeAssembly.GetType("Synetors.Controls.Menus.RadialMenuListValueChangedEventArgs"); 
                builder.AddCustomAttributes(RadialMenuListValueChangedEventArgsType, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(RadialMenuListValueChangedEventArgsType, "OldValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")),
                    new DisplayNameAttribute("OldValue"));
                builder.AddCustomAttributes(RadialMenuListValueChangedEventArgsType, "NewValue",
                    new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")),
                    new DisplayNameAttribute("NewValue"));

                #endregion // RadialMenuListValueChangedEventArgs type

                #endregion RadialMenu component

                // Runs after all name-based entries. Its typeof-based attributes, features and
                // smart-tag registrations join the same builder before the table is created.
                AddCustomAttributes(builder);

                // CreateTable turns everything collected during this read into the AttributeTable
                // returned to the caller.
                return builder.CreateTable();
            }
        }

        /// <summary>
        /// Adds metadata that refers to control types through compile-time typeof instead of name
        /// lookup. This covers new-item types for both Items collections, the
        /// AlternateContentPropertyAttribute on CenterButtonContent, designer feature providers,
        /// and smart-tag layouts. The smart-tag layouts are passed to
        /// SmartTagAdornerProvider.Register as callbacks, composed from shared group lambdas
        /// defined first so the item types share their Check and Layout groups.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // The menu and RadialMenuItem get the same helper call with the same base type, so
            // their new-item lists stay consistent. Changing the argument for one collection but
            // not the other would make the two lists differ.
            builder.AddCustomAttributes(typeof(XamRadialMenu), "Items", Synetors.DesignTimeHelper.CreateNewItemTypesAttribute(typeof(RadialMenuItemBase)));
            builder.AddCustomAttributes(typeof(RadialMenuItem), "Items", Synetors.DesignTimeHelper.CreateNewItemTypesAttribute(typeof(RadialMenuItemBase)));
            // Only CenterButtonContent on the menu is marked with
            // AlternateContentPropertyAttribute.
            builder.AddCustomAttributes(typeof(XamRadialMenu), "CenterButtonContent", new AlternateContentPropertyAttribute());

            // Three feature providers for the menu: a default initializer, an adorner provider and
            // a design-mode value provider. FeatureAttribute tells the designer which feature
            // types to use for XamRadialMenu instances. A second call at the end of this method
            // adds RadialMenuContextMenuProvider and SmartTagAdornerProvider, and the builder
            // keeps both sets.
            builder.AddCustomAttributes(typeof(XamRadialMenu),
                new FeatureAttribute(typeof(XamRadialMenuDesign.XamRadialMenuDefaultInitializer)),
                new FeatureAttribute(typeof(XamRadialMenuDesign.XamRadialMenuAdornerProvider)),
                new FeatureAttribute(typeof(XamRadialMenuDesign.XamRadialMenuDesignModeValueProvider)));

            #region Smart tag (SmartTagFramework)

            Action<ActionListBuilder> addItemActions = (b) =>
                {
                };
               
            // addCheckItems opens a group titled by SR.GetString for SmartTag_Group_Check and
            // lists CheckBehavior, IsChecked and GroupName. The names are plain strings, so the
            // compiler does not check them against the control's properties.
            Action<ActionListBuilder> addCheckItems = (b) => 
                {
                    b.StartGroup(SR.GetString("SmartTag_Group_Check"), true)
                        .AddProperty("CheckBehavior", "IsChecked", "GroupName");
                };
            
            // addLayoutItems opens a group titled by SR.GetString for SmartTag_Group_Layout,
            // holding WedgeIndex and WedgeSpan. It is the last group in every tag that uses it,
            // and the only shared group in the gauge and color well tags.
            Action<ActionListBuilder> addLayoutItems = (b) =>
                {
                    b.StartGroup(SR.GetString("SmartTag_Group_Layout"), false)
                        .AddProperty("WedgeIndex", "WedgeSpan");
                };

            // The menu's tag has a title, then a Common group with MinWedgeCount, the two rotation
            // properties, IsOpen and Visibility, then an Animations group with the two duration
            // properties. Visibility is the only property name in these smart-tag lists that has
            // no description entry anywhere in this table.
            SmartTagAdornerProvider.Register(typeof(XamRadialMenu), (b) =>
            {
                b.Title = SR.GetString("SmartTag_Title_XamRadialMenu"); 
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("MinWedgeCount", "RotationInDegrees", "RotationAsPercentageOfWedge", "IsOpen", "Visibility");
                addItemActions(b);
                b.StartGroup(SR.GetString("SmartTag_Group_Animations"), false)
                    .AddProperty("MenuItemOpenCloseAnimationDuration", "MenuOpenCloseAnimationDuration");
            });

            // The three item types share one layout: Common, Check, then Layout. They differ only
            // in the title and in the middle Common property. RadialMenuItem has none there, the
            // numeric item has Value and the color item has Color, each placed between Header and
            // ChildItemPlacement.
            SmartTagAdornerProvider.Register(typeof(RadialMenuItem), (b) =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuItem"); 
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Header", "ChildItemPlacement");
                addCheckItems(b);
                addItemActions(b);
                addLayoutItems(b);
            });

            SmartTagAdornerProvider.Register(typeof(RadialMenuNumericItem), (b) =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuNumericItem"); 
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Header", "Value", "ChildItemPlacement");
                addCheckItems(b);
                addItemActions(b);
                addLayoutItems(b);
            });

            SmartTagAdornerProvider.Register(typeof(RadialMenuColorItem), (b) =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuColorItem"); 
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Header", "Color", "ChildItemPlacement");
                addCheckItems(b);
                addItemActions(b);
                addLayoutItems(b);
            });

            // The gauge's tag has no Check group. Its Common group lists Ticks, Value,
            // SmallIncrement and ReserveFirstSlice, followed by Layout.
            SmartTagAdornerProvider.Register(typeof(RadialMenuNumericGauge), (b) =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuNumericGauge"); 
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Ticks", "Value", "SmallIncrement", "ReserveFirstSlice");
                addLayoutItems(b);
            });

            // The color well's tag shows only Color in Common, then Layout. Color is also the
            // value CreateColorCategory writes on every well it creates.
            SmartTagAdornerProvider.Register(typeof(RadialMenuColorWell), (b) =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuColorWell");
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Color");
                addLayoutItems(b);
            });

            // Every type passed to SmartTagAdornerProvider.Register above also receives
            // FeatureAttribute(typeof(SmartTagAdornerProvider)) in this final block. All six types
            // are covered: the menu, the three items, the gauge and the color well.
            builder.AddCustomAttributes(typeof(XamRadialMenu),
                new FeatureAttribute(typeof(XamRadialMenuDesign.RadialMenuContextMenuProvider)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            // RadialMenuItem gets its own default initializer plus the same
            // RadialMenuContextMenuProvider the menu uses.
            builder.AddCustomAttributes(typeof(RadialMenuItem),
                new FeatureAttribute(typeof(RadialMenuItemDefaultInitializer)),
                new FeatureAttribute(typeof(RadialMenuContextMenuProvider)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            builder.AddCustomAttributes(typeof(RadialMenuNumericItem),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            builder.AddCustomAttributes(typeof(RadialMenuColorItem),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            // The gauge is the only type given SmartTagContextMenuProvider, alongside its own
            // design-mode value provider and default initializer.
            builder.AddCustomAttributes(typeof(RadialMenuNumericGauge),
                new FeatureAttribute(typeof(RadialMenuNumericGaugeDesignModeValueProvider)),
                new FeatureAttribute(typeof(RadialMenuNumericGaugeDefaultInitializer)),
                new FeatureAttribute(typeof(SmartTagContextMenuProvider)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            // The color well gets its own design-mode value provider and default initializer but
            // no context-menu provider.
            builder.AddCustomAttributes(typeof(RadialMenuColorWell),
                new FeatureAttribute(typeof(RadialMenuColorWellDesignModeValueProvider)),
                new FeatureAttribute(typeof(RadialMenuColorWellDefaultInitializer)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));
            #endregion
        }

        #endregion

        /// <summary>
        /// Appends three preset color categories, Fill, Font and Highlight, to the Items of the
        /// model item in e, inside one editing scope. Fill is passed isChecked false, and Font and
        /// Highlight are passed true. The model item must have a collection-valued Items property,
        /// since each helper adds to e.ModelItem.Properties["Items"].Collection.
        /// </summary>
        internal static void AddColorCategoryOneNote(ActionListExecuteInfo e)
        {
            // BeginEdit opens a ModelEditingScope described by the SR.GetString value for
            // OneNote_UndoDescription. If the using block is left without Complete having run, as
            // when a helper throws, disposing the scope reverts the edits made inside it.
            using (var scope = e.ModelItem.BeginEdit(SR.GetString("OneNote_UndoDescription")))
            {
                // Categories are appended in call order, so after any existing items the
                // collection ends with Fill, Font, Highlight. This differs from the order in which
                // the three helper methods are declared.
                AddColorCategoryFill(e, false);
                AddColorCategoryFont(e, true);
                AddColorCategoryHighlight(e, true);

                // Complete commits the three additions as one change. It is reached only when all
                // three helpers have returned.
                scope.Complete();
            }
        }

        /// <summary>
        /// Builds the Fill category, with its header from SR.GetString for OneNote_Category_Fill
        /// and category color Aqua, then appends it to the selected item's Items.
        /// </summary>
        private static void AddColorCategoryFill(ActionListExecuteInfo e, bool isChecked)
        {
            // Five rows of eight space-separated tokens. Each row becomes one color well whose own
            // color is the row's first token, so the first row gives a well colored #FFEB9C.
            var categoryColor = CreateColorCategory(e, SR.GetString("OneNote_Category_Fill"), "Aqua", isChecked, new string[]
            {
                "#FFEB9C Yellow #AC4D25 #D16227 #EB7C23 #F6901E #FFC000 #FFD55F",
                "#F6A2A4 #FFC6CD #E8158D Fuchsia #630331 Maroon #C00000 Red",
                "#C6EFCE Lime #1D421E #1D5A2D #1D5A2D Green #00B050 #92D050",
                "#C5F7FF #7030A0 Purple #002060 Blue #0070C0 #00B0F0 Aqua",
                "White Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0"
            });
            // The addition goes through the designer model. When called from
            // AddColorCategoryOneNote it falls inside that method's editing scope.
            e.ModelItem.Properties["Items"].Collection.Add(categoryColor);
        }

        /// <summary>
        /// Highlight uses category color Yellow. Its rows share many tokens with Fill but start
        /// with Yellow, Red, Lime, Aqua and White, which become the colors of the five wells.
        /// </summary>
        private static void AddColorCategoryHighlight(ActionListExecuteInfo e, bool isChecked)
        {
            var categoryColor = CreateColorCategory(e, SR.GetString("OneNote_Category_Highlight"), "Yellow", isChecked, new string[]
            {
                "Yellow #AC4D25 #D16227 #EB7C23 #F6901E #FFC000 #FFD55F #FFEB9C",
                "Red #F6A2A4 #FFC7CE #E8158D Fuchsia #630331 Maroon #C00000",
                "Lime #1D421E #1D5A2D #1D5A2D Green #00B050 #92D050 #C6EFCE",
                "Aqua #C5F7FF #7030A0 Purple #002060 Blue #0070C0 #00B0F0",
                "White Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0"
            });
            e.ModelItem.Properties["Items"].Collection.Add(categoryColor);
        }

        /// <summary>
        /// Font uses category color Black. Its rows start with #F6901E, #C00000, Green, #002060 and
        /// Black, which become the colors of its five wells.
        /// </summary>
        private static void AddColorCategoryFont(ActionListExecuteInfo e, bool isChecked)
        {
            var categoryColor = CreateColorCategory(e, SR.GetString("OneNote_Category_Font"), "Black", isChecked, new string[]
            {
                "#F6901E #FFC000 #FFD55F #FFEB9C Yellow #AC4D25 #D16227 #EB7C23",
                "#C00000 Red #F6A2A4 #FFC7CE #E8158D Purple #630331 Maroon",
                "Green #00B050 #92D050 #C6EECE Lime #1D421E #1D5A2D #1D5A2D",
                "#002060 Blue #0070C0 #00B0F0 Aqua #C5F7FF #7030A0 Purple",
                "Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0 White"
            });
            e.ModelItem.Properties["Items"].Collection.Add(categoryColor);
        }

        /// <summary>
        /// Creates a RadialMenuColorItem model item without attaching it anywhere. Its Items hold
        /// one RadialMenuColorWell per entry of childColorArray, and each well holds one child well
        /// per token of its row. The caller adds the result to a collection.
        /// </summary>
        private static ModelItem CreateColorCategory(ActionListExecuteInfo e, string header, string categoryColor, bool isChecked, string[] childColorArray)
        {
            // ModelFactory.CreateItem builds the item in the editing context carried by e. It
            // joins the document only when a caller adds it to a collection.
            var item = ModelFactory.CreateItem(e.Context, typeof(RadialMenuColorItem));
            item.Properties["Header"].SetValue(header);
            item.Properties["Color"].SetValue(categoryColor);
            // RadioButton check behavior and AsSiblingsWhenChecked placement are fixed for every
            // category built here. Only Header, Color and IsChecked vary with the arguments.
            item.Properties["CheckBehavior"].SetValue(RadialMenuCheckBehavior.RadioButton);
            item.Properties["ChildItemPlacement"].SetValue(RadialMenuChildItemPlacement.AsSiblingsWhenChecked);
            item.Properties["IsChecked"].SetValue(isChecked);

            // Worked example: each Fill row has eight tokens, so this loop creates five wells with
            // eight children apiece, 40 child wells in all. With the category item itself, that
            // makes 46 new model items.
            foreach (var colorArray in childColorArray)
            {
                // Splits on single spaces and drops empty entries, so doubled, leading or trailing
                // spaces never produce an empty color. For example "A  B" yields the two tokens A
                // and B.
                var colorStrings = colorArray.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                var container = ModelFactory.CreateItem(e.Context, typeof(RadialMenuColorWell));
                // The well's color is the row's first token. For a row with no tokens
                // FirstOrDefault gives null, so Color is set to null and the inner loop adds no
                // children.
                container.Properties["Color"].SetValue(colorStrings.FirstOrDefault());
                var containerItems = container.Properties["Items"].Collection;

                // Every token, including the first, becomes a child well, so a well's own color
                // also appears as its first child. The row White Black #323232 and so on gives a
                // White well whose children start White, Black.
                foreach (var itemString in colorStrings)
                {
                    var childItem = ModelFactory.CreateItem(e.Context, typeof(RadialMenuColorWell));
                    childItem.Properties["Color"].SetValue(itemString);
                    containerItems.Add(childItem);
                }

                // Each well is added only after its children, and wells are added in the order of
                // childColorArray, so the category's Items follow the row order.
                item.Properties["Items"].Collection.Add(container);
            }
            // Returned unattached. AddColorCategoryFill, AddColorCategoryHighlight and
            // AddColorCategoryFont each add it to e.ModelItem's Items.
            return item;
        }
    }
}
