/*
 * Builds the design-time attribute table for the diagram control library and hands it out through
 * the AttributeTable getter of IProvideAttributeTable. Each read of the getter does the following
 * in order. It checks the host process and a class member, makes one RequestData call, then walks
 * a fixed list of 107 type names in the assembly that holds DiagramCommands. For each type it
 * builds a browsable attribute with ConstructToolboxBrowsableAttribute and registers it at type
 * level. It then attaches a localized description and a literal display name to listed members,
 * plus a category on some. The class's own AddCustomAttributes(builder) runs last, and CreateTable
 * turns the builder's contents into the returned table.
 */
namespace Synetors.Controls.Charts.XamDiagramDesign
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Windows;
    using System.Windows.Media;
    using System.ComponentModel;

    using Microsoft.Windows.Design.Features;
    using Microsoft.Windows.Design.Model;
    using Microsoft.Windows.Design.Metadata;
    using Microsoft.Windows.Design.PropertyEditing;
    using Microsoft.Windows.Design.Interaction;

    partial class MetadataStore : IProvideAttributeTable
    {
        #region AttributeTable
        /// <summary>
        /// This property is the only member in this part of the class. It has no setter and no
        /// backing field, so every read runs the whole body again and returns a newly built table.
        /// A caller that wants one table should keep the returned value rather than read the
        /// property twice, because each read also repeats the host checks, the RequestData call and
        /// hundreds of SR lookups.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // The getter works in a fixed order: host checks, the RequestData call, the per-type
            // registrations, the class's own builder hook, and finally CreateTable. Each
            // registration only adds to builder, and the returned table is created from whatever
            // the builder holds at that last step. Any registration placed after the CreateTable
            // call would never reach the designer.
            get
            {
                // This is true only when the current process's main module is named exactly
                // "devenv.exe". String.Equals(string) is ordinal and case-sensitive, so a module
                // named "DevEnv.exe" would give false. The value is read once here and passed as
                // the first argument to every ConstructToolboxBrowsableAttribute call below, so
                // all 107 type-level attributes see the same host decision.
                bool isInVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // This reduces ToolboxBrowsableBehaviorType, another member of the class, to a yes
                // or no by a null test only; that member's value is not used further in this
                // getter. Like isInVS, it is computed once per read and passed unchanged as the
                // second argument to every browsable attribute built below, so a change to that
                // member takes effect on the next read of the property, not mid-build.
                bool isSskoWebHelpPluginUsed = ToolboxBrowsableBehaviorType != null;
                // One builder collects every registration made during this read. It is a local, so
                // two reads never share attributes, and nothing added while building one table
                // carries over into the next.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // DiagramCommands is named through typeof only to reach its containing assembly at
                // compile time. availableAssembly is never reassigned, so every GetType call below
                // searches that one assembly and every listed name must live there. t is
                // overwritten by the first lookup, and DiagramCommands itself is registered later
                // through the same string path as every other type.
                Type t = typeof(Synetors.Controls.Charts.DiagramCommands);
                Assembly availableAssembly = t.Assembly;
                // This holds the type-level attribute for whichever type is being registered. Each
                // block assigns it immediately before using it, so no type can pick up the
                // previous type's attribute as long as each block keeps the order "assign, then
                // register".
                Attribute browsable = null;
                // This call runs once per read of the property, before any registration, with the
                // library assembly and a fixed label. Its result is not read, so the table is
                // built the same way whatever the call does, as long as it returns normally. An
                // exception thrown here would end the getter before any attribute reached the
                // builder.
                Utility.SendWebRequest(new RequestData(availableAssembly, "Read attributes"));
// Each block follows one pattern: look the type up by its full name, build its browsable
// attribute, register that attribute against the same full name, then attach per-member
// attributes. Each member gets a DescriptionAttribute whose text comes from SR under the key
// ShortTypeName_Member_Property, and a DisplayNameAttribute equal to the member name itself, so
// display names are never localized. Here the four cap-presenter members (LineOffset, UseRotation,
// PlacementOffset and Connection) take keys such as
// DiagramConnectionCapPresenter_LineOffset_Property, with no category.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramConnectionCapPresenter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionCapPresenter", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionCapPresenter", "LineOffset", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenter_LineOffset_Property")), new DisplayNameAttribute("LineOffset")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionCapPresenter", "UseRotation", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenter_UseRotation_Property")), new DisplayNameAttribute("UseRotation")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionCapPresenter", "PlacementOffset", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenter_PlacementOffset_Property")), new DisplayNameAttribute("PlacementOffset")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionCapPresenter", "Connection", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenter_Connection_Property")), new DisplayNameAttribute("Connection")});
// This block uses the same uncategorised pattern as the cap presenter, for Title, Item,
// BeginEditOnDrop and Content. Content reappears on DiagramItem later under the key
// DiagramItem_Content_Property. Because the keys differ by type prefix, the two descriptions can
// read differently even though both show the display name Content.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramToolboxItem");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxItem", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxItem", "Title", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxItem_Title_Property")), new DisplayNameAttribute("Title")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxItem", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxItem_Item_Property")), new DisplayNameAttribute("Item")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxItem", "BeginEditOnDrop", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxItem_BeginEditOnDrop_Property")), new DisplayNameAttribute("BeginEditOnDrop")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxItem", "Content", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxItem_Content_Property")), new DisplayNameAttribute("Content")});
// This is one of only two blocks that pass false as the third argument to
// ConstructToolboxBrowsableAttribute; XamDiagram is the other, and every remaining type, including
// the automation peers, passes true. XamDiagramToolbox is also the first of four types sent to
// Utility.AddTelemetryAttributes. That call comes after the type-level registration and before any
// member.
t = availableAssembly.GetType("Synetors.Controls.Charts.XamDiagramToolbox");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, false, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", new Attribute[] { browsable });
// t must still refer to XamDiagramToolbox when this runs, so inserting another GetType call
// between the lookup and this line would send a different type. Assembly.GetType with a single
// string argument returns null rather than throwing when the name is not in the assembly. A name
// that does not match therefore reaches this call as null.
Utility.AddTelemetryAttributes(builder, t);
// All eight toolbox members carry a third attribute from CreateCategory: Header, HeaderBackground,
// HeaderBorderBrush, HeaderBorderThickness, HeaderForeground, Categories, CustomCategories and
// HeaderVisibility. Each category is built from the localized text under
// XamDiagramToolbox_Properties plus the full type name, so every member of this type lands in one
// shared category. A member added here without the CreateCategory entry would sit apart from the
// other eight.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", "Header", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagramToolbox_Header_Property")), new DisplayNameAttribute("Header")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagramToolbox_Properties"), "Synetors.Controls.Charts.XamDiagramToolbox")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", "HeaderBackground", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagramToolbox_HeaderBackground_Property")), new DisplayNameAttribute("HeaderBackground")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagramToolbox_Properties"), "Synetors.Controls.Charts.XamDiagramToolbox")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", "HeaderBorderBrush", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagramToolbox_HeaderBorderBrush_Property")), new DisplayNameAttribute("HeaderBorderBrush")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagramToolbox_Properties"), "Synetors.Controls.Charts.XamDiagramToolbox")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", "HeaderBorderThickness", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagramToolbox_HeaderBorderThickness_Property")), new DisplayNameAttribute("HeaderBorderThickness")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagramToolbox_Properties"), "Synetors.Controls.Charts.XamDiagramToolbox")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", "HeaderForeground", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagramToolbox_HeaderForeground_Property")), new DisplayNameAttribute("HeaderForeground")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagramToolbox_Properties"), "Synetors.Controls.Charts.XamDiagramToolbox")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", "Categories", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagramToolbox_Categories_Property")), new DisplayNameAttribute("Categories")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagramToolbox_Properties"), "Synetors.Controls.Charts.XamDiagramToolbox")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", "CustomCategories", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagramToolbox_CustomCategories_Property")), new DisplayNameAttribute("CustomCategories")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagramToolbox_Properties"), "Synetors.Controls.Charts.XamDiagramToolbox")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagramToolbox", "HeaderVisibility", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagramToolbox_HeaderVisibility_Property")), new DisplayNameAttribute("HeaderVisibility")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagramToolbox_Properties"), "Synetors.Controls.Charts.XamDiagramToolbox")});
// DrawingVisualHost gets only the type-level attribute. No member registrations follow, so no SR
// lookup runs for this type. Describing one of its members later would need a matching
// ShortTypeName_Member_Property key and a new AddCustomAttributes call.
t = availableAssembly.GetType("Synetors.Controls.Charts.DrawingVisualHost");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DrawingVisualHost", new Attribute[] { browsable });
// This block registers the single member Diagram, with key
// SelectedDiagramItemCollection_Diagram_Property. Diagram is also registered on DiagramItem
// (categorised there) and on Primitives.DiagramOptionsPane, each under its own type-prefixed key,
// so the three descriptions are independent.
t = availableAssembly.GetType("Synetors.Controls.Charts.SelectedDiagramItemCollection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SelectedDiagramItemCollection", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SelectedDiagramItemCollection", "Diagram", 
new Attribute[] { new DescriptionAttribute(SR.GetString("SelectedDiagramItemCollection_Diagram_Property")), new DisplayNameAttribute("Diagram")});
// This is the second type with false as the third browsable argument and the second telemetry
// call, in the same order as for XamDiagramToolbox: type-level attribute, telemetry, then members.
// XamDiagram registers 37 members, every one categorised under the localized XamDiagram_Properties
// text, which makes it the largest categorised group in the table; DiagramNode has 17 and
// DiagramConnection 15.
t = availableAssembly.GetType("Synetors.Controls.Charts.XamDiagram");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, false, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", new Attribute[] { browsable });
Utility.AddTelemetryAttributes(builder, t);
// CopiedItems is the only member anywhere in the table that also gets BrowsableAttribute.No, the
// System.ComponentModel instance whose Browsable flag is false. Property browsers that honour it
// hide the entry, even though it still carries a description, a display name and a category.
// Within the array the attributes run description, display name, browsable, category.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "CopiedItems", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_CopiedItems_Property")), new DisplayNameAttribute("CopiedItems")
, BrowsableAttribute.No, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// WorldRect, WindowRect, PreviewRect and ViewportRect follow as plain categorised entries. Each
// key is built by inserting the member name, for example XamDiagram_ViewportRect_Property. A new
// category object is created for each member, always from the same resource key and the same full
// type name.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "WorldRect", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_WorldRect_Property")), new DisplayNameAttribute("WorldRect")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "WindowRect", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_WindowRect_Property")), new DisplayNameAttribute("WindowRect")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "PreviewRect", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_PreviewRect_Property")), new DisplayNameAttribute("PreviewRect")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ViewportRect", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ViewportRect_Property")), new DisplayNameAttribute("ViewportRect")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// ZoomLevel, MinimumZoomLevel, MaximumZoomLevel and ZoomLevelDisplayText are registered as four
// independent entries. No range rule between the three numeric values is expressed in this
// metadata; each gets only description, display name and category.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ZoomLevel", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ZoomLevel_Property")), new DisplayNameAttribute("ZoomLevel")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "MinimumZoomLevel", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_MinimumZoomLevel_Property")), new DisplayNameAttribute("MinimumZoomLevel")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "MaximumZoomLevel", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_MaximumZoomLevel_Property")), new DisplayNameAttribute("MaximumZoomLevel")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ZoomLevelDisplayText", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ZoomLevelDisplayText_Property")), new DisplayNameAttribute("ZoomLevelDisplayText")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// ItemsSource, OptionsPanePlacement, ConnectionsSource and the three definition collections
// (NodeDefinitions, ConnectionDefinitions, ConnectionPointDefinitions) share the XamDiagram
// category. The NodeDefinition, ConnectionDefinition and ConnectionPointDefinition types are
// registered much later in their own blocks, without categories.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ItemsSource", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ItemsSource_Property")), new DisplayNameAttribute("ItemsSource")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "OptionsPanePlacement", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_OptionsPanePlacement_Property")), new DisplayNameAttribute("OptionsPanePlacement")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ConnectionsSource", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ConnectionsSource_Property")), new DisplayNameAttribute("ConnectionsSource")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "NodeDefinitions", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_NodeDefinitions_Property")), new DisplayNameAttribute("NodeDefinitions")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ConnectionDefinitions", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ConnectionDefinitions_Property")), new DisplayNameAttribute("ConnectionDefinitions")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ConnectionPointDefinitions", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ConnectionPointDefinitions_Property")), new DisplayNameAttribute("ConnectionPointDefinitions")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// DefaultDragInteraction, Layout, SelectionMode, Tool and IsDragging are categorised like the
// rest. IsDragging is registered with the same attribute set as every other member, and nothing in
// this table marks it read-only or hidden.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "DefaultDragInteraction", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_DefaultDragInteraction_Property")), new DisplayNameAttribute("DefaultDragInteraction")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "Layout", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_Layout_Property")), new DisplayNameAttribute("Layout")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "SelectionMode", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_SelectionMode_Property")), new DisplayNameAttribute("SelectionMode")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "Tool", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_Tool_Property")), new DisplayNameAttribute("Tool")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "IsDragging", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_IsDragging_Property")), new DisplayNameAttribute("IsDragging")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// Items, SelectedItems and SelectedDataItems are three separate entries, each with its own key,
// such as XamDiagram_SelectedDataItems_Property.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "Items", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_Items_Property")), new DisplayNameAttribute("Items")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "SelectedItems", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_SelectedItems_Property")), new DisplayNameAttribute("SelectedItems")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "SelectedDataItems", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_SelectedDataItems_Property")), new DisplayNameAttribute("SelectedDataItems")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ConnectionPointsDisplayMode", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ConnectionPointsDisplayMode_Property")), new DisplayNameAttribute("ConnectionPointsDisplayMode")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// UndoManager and IsUndoEnabled are two independent entries. The undo-unit types registered later
// each carry only a Target member, under keys of their own.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "UndoManager", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_UndoManager_Property")), new DisplayNameAttribute("UndoManager")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "IsUndoEnabled", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_IsUndoEnabled_Property")), new DisplayNameAttribute("IsUndoEnabled")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// NavigationPane, its horizontal and vertical alignment members, its visibility member and
// OptionsPaneVisibility follow. Their keys take the usual form, for example
// XamDiagram_NavigationPaneHorizontalAlignment_Property, and each gets the shared XamDiagram
// category.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "NavigationPane", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_NavigationPane_Property")), new DisplayNameAttribute("NavigationPane")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "NavigationPaneHorizontalAlignment", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_NavigationPaneHorizontalAlignment_Property")), new DisplayNameAttribute("NavigationPaneHorizontalAlignment")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "NavigationPaneVerticalAlignment", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_NavigationPaneVerticalAlignment_Property")), new DisplayNameAttribute("NavigationPaneVerticalAlignment")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "NavigationPaneVisibility", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_NavigationPaneVisibility_Property")), new DisplayNameAttribute("NavigationPaneVisibility")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "OptionsPaneVisibility", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_OptionsPaneVisibility_Property")), new DisplayNameAttribute("OptionsPaneVisibility")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// AllowEdit, AllowDelete and AllowResize on XamDiagram are categorised. The members with the same
// three names on DiagramItem, registered further down, are not. The keys also differ:
// XamDiagram_AllowEdit_Property here against DiagramItem_AllowEdit_Property there.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "AllowEdit", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_AllowEdit_Property")), new DisplayNameAttribute("AllowEdit")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "AllowDelete", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_AllowDelete_Property")), new DisplayNameAttribute("AllowDelete")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "AllowResize", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_AllowResize_Property")), new DisplayNameAttribute("AllowResize")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// EnterKeyBehavior and ConnectionLineJumps come next. ConnectionLineJumps is also registered on
// VisualData.DiagramConnectionVisualData, without a category and under a key prefixed
// DiagramConnectionVisualData_.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "EnterKeyBehavior", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_EnterKeyBehavior_Property")), new DisplayNameAttribute("EnterKeyBehavior")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "ConnectionLineJumps", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_ConnectionLineJumps_Property")), new DisplayNameAttribute("ConnectionLineJumps")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// SupportDataErrorInfo closes the XamDiagram group. A new XamDiagram member should use the same
// three-attribute array so that it lands in the shared category with the other 37.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamDiagram", "SupportDataErrorInfo", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("XamDiagram_SupportDataErrorInfo_Property")), new DisplayNameAttribute("SupportDataErrorInfo")
, DesignMetadataHelper.CreateCategory(SR.GetString("XamDiagram_Properties"), "Synetors.Controls.Charts.XamDiagram")});
// DiagramItem returns to true as the third browsable argument and has no telemetry call. Its first
// 13 members, EditTemplate through DisplayTemplate, are categorised under DiagramItem_Properties;
// the last four are not.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramItem");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "EditTemplate", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_EditTemplate_Property")), new DisplayNameAttribute("EditTemplate")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "Content", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_Content_Property")), new DisplayNameAttribute("Content")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "StrokeDashArray", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_StrokeDashArray_Property")), new DisplayNameAttribute("StrokeDashArray")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
// Fill, Stroke and StrokeThickness on DiagramItem are categorised. The same three names on
// Primitives.DiagramOptionsPaneDataContext are registered without a category and under that type's
// own keys.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "Fill", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_Fill_Property")), new DisplayNameAttribute("Fill")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "Stroke", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_Stroke_Property")), new DisplayNameAttribute("Stroke")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "StrokeThickness", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "Bounds", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_Bounds_Property")), new DisplayNameAttribute("Bounds")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
// IsInEditMode, Diagram, ZIndex, IsSelected and IsInView follow. ZIndex and IsSelected recur on
// VisualData.DiagramItemVisualData, uncategorised there and keyed with the DiagramItemVisualData_
// prefix.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "IsInEditMode", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_IsInEditMode_Property")), new DisplayNameAttribute("IsInEditMode")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "Diagram", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_Diagram_Property")), new DisplayNameAttribute("Diagram")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "ZIndex", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_ZIndex_Property")), new DisplayNameAttribute("ZIndex")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "IsSelected", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_IsSelected_Property")), new DisplayNameAttribute("IsSelected")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "IsInView", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_IsInView_Property")), new DisplayNameAttribute("IsInView")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "DisplayTemplate", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramItem_DisplayTemplate_Property")), new DisplayNameAttribute("DisplayTemplate")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramItem_Properties"), "Synetors.Controls.Charts.DiagramItem")});
// From here, AllowEdit, AllowDelete, AllowResize and DragDropData get only a description and a
// display name. They carry no category attribute from this table and sit outside the
// DiagramItem_Properties group that the 13 members above share.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "AllowEdit", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItem_AllowEdit_Property")), new DisplayNameAttribute("AllowEdit")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "AllowDelete", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItem_AllowDelete_Property")), new DisplayNameAttribute("AllowDelete")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "AllowResize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItem_AllowResize_Property")), new DisplayNameAttribute("AllowResize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItem", "DragDropData", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItem_DragDropData_Property")), new DisplayNameAttribute("DragDropData")});
// DiagramNode registers 17 members, every one categorised under DiagramNode_Properties.
// LeftContentOffset, RightContentOffset and ContentLayoutBehavior also appear on
// Primitives.DiagramItemContentPanel, and Geometry and ShapeType on
// VisualData.DiagramNodeVisualData. Each repeat uses a key prefixed with its own type's short
// name.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramNode");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "ActualGeometry", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_ActualGeometry_Property")), new DisplayNameAttribute("ActualGeometry")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
// Geometry and ActualGeometry are separate categorised entries, each with its own key. The
// VisualData node type later registers only Geometry, not ActualGeometry.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "Geometry", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_Geometry_Property")), new DisplayNameAttribute("Geometry")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "VerticalContentAlignment", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_VerticalContentAlignment_Property")), new DisplayNameAttribute("VerticalContentAlignment")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "HorizontalContentAlignment", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_HorizontalContentAlignment_Property")), new DisplayNameAttribute("HorizontalContentAlignment")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "ContentLayoutBehavior", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_ContentLayoutBehavior_Property")), new DisplayNameAttribute("ContentLayoutBehavior")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "Position", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_Position_Property")), new DisplayNameAttribute("Position")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "LeftContentOffset", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_LeftContentOffset_Property")), new DisplayNameAttribute("LeftContentOffset")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "RightContentOffset", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_RightContentOffset_Property")), new DisplayNameAttribute("RightContentOffset")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "ConnectionPoints", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_ConnectionPoints_Property")), new DisplayNameAttribute("ConnectionPoints")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "NodeDefinition", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_NodeDefinition_Property")), new DisplayNameAttribute("NodeDefinition")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
// ResizeRatio, MaintainAspectRatio and UniformHeight come next. UniformHeight also appears on
// Primitives.DiagramResizeHandleBase, and MaintainAspectRatio on
// Primitives.DiagramOptionsPaneDataContext; both are uncategorised there.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "ResizeRatio", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_ResizeRatio_Property")), new DisplayNameAttribute("ResizeRatio")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "MaintainAspectRatio", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_MaintainAspectRatio_Property")), new DisplayNameAttribute("MaintainAspectRatio")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "UniformHeight", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_UniformHeight_Property")), new DisplayNameAttribute("UniformHeight")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
// IncomingConnections and OutgoingConnections are registered like any other categorised member.
// Nothing here marks them read-only or hidden, unlike XamDiagram.CopiedItems.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "IncomingConnections", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_IncomingConnections_Property")), new DisplayNameAttribute("IncomingConnections")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "OutgoingConnections", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_OutgoingConnections_Property")), new DisplayNameAttribute("OutgoingConnections")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
// The description key for Key is DiagramNode_Key_Property. The same member name is registered on
// VisualData.DiagramItemVisualData as DiagramItemVisualData_Key_Property, so the two texts are
// kept apart.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "Key", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_Key_Property")), new DisplayNameAttribute("Key")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNode", "ShapeType", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramNode_ShapeType_Property")), new DisplayNameAttribute("ShapeType")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramNode_Properties"), "Synetors.Controls.Charts.DiagramNode")});
// The Added and Adding event-argument types each register one member, Category. Their keys differ
// only in the type prefix: DiagramToolboxCategoryAddedEventArgs_Category_Property and
// DiagramToolboxCategoryAddingEventArgs_Category_Property. Keeping the two texts parallel means
// editing both SR entries.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramToolboxCategoryAddedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategoryAddedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategoryAddedEventArgs", "Category", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxCategoryAddedEventArgs_Category_Property")), new DisplayNameAttribute("Category")});
// This is the Adding counterpart of the block above, with the same single member and the same
// attribute pair, registered under its own type name.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramToolboxCategoryAddingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategoryAddingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategoryAddingEventArgs", "Category", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxCategoryAddingEventArgs_Category_Property")), new DisplayNameAttribute("Category")});
// The category collection registers only its type-level attribute. The next block,
// DiagramToolboxCategory, registers three members.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramToolboxCategoryCollection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategoryCollection", new Attribute[] { browsable });
// This block registers IsExpanded, Items and Name, uncategorised. Items and Name recur on other
// types with other prefixes, for example DiagramToolboxCategoryVisualData_Items_Property and
// DiagramConnectionPoint_Name_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramToolboxCategory");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategory", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategory", "IsExpanded", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxCategory_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategory", "Items", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxCategory_Items_Property")), new DisplayNameAttribute("Items")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxCategory", "Name", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxCategory_Name_Property")), new DisplayNameAttribute("Name")});
// ConnectionDefinitionCollection registers only the type-level attribute, as
// DiagramToolboxCategoryCollection does above.
t = availableAssembly.GetType("Synetors.Controls.Charts.ConnectionDefinitionCollection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionDefinitionCollection", new Attribute[] { browsable });
// DiagramConnection registers 17 members. The first 15, ConnectionDefinition through StartNodeKey,
// carry the DiagramConnection_Properties category; StartPosition and EndPosition at the end do
// not. Node references appear both as StartNode and EndNode and as StartNodeKey and EndNodeKey,
// and all four are registered as independent entries.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramConnection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "ConnectionDefinition", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_ConnectionDefinition_Property")), new DisplayNameAttribute("ConnectionDefinition")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "StartNode", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_StartNode_Property")), new DisplayNameAttribute("StartNode")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "EndNode", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_EndNode_Property")), new DisplayNameAttribute("EndNode")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "StartNodeConnectionPointName", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_StartNodeConnectionPointName_Property")), new DisplayNameAttribute("StartNodeConnectionPointName")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "EndNodeConnectionPointName", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_EndNodeConnectionPointName_Property")), new DisplayNameAttribute("EndNodeConnectionPointName")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
// The cap members come as Type, Size and Style for each end, six categorised entries in all, with
// ContentPosition between the Type pair and the Size pair. VisualData.DiagramConnectionVisualData
// later registers Type and Size with Actual variants, but no Style.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "StartCapType", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_StartCapType_Property")), new DisplayNameAttribute("StartCapType")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "EndCapType", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_EndCapType_Property")), new DisplayNameAttribute("EndCapType")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "ContentPosition", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_ContentPosition_Property")), new DisplayNameAttribute("ContentPosition")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "StartCapSize", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_StartCapSize_Property")), new DisplayNameAttribute("StartCapSize")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "EndCapSize", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_EndCapSize_Property")), new DisplayNameAttribute("EndCapSize")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "StartCapStyle", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_StartCapStyle_Property")), new DisplayNameAttribute("StartCapStyle")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "EndCapStyle", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_EndCapStyle_Property")), new DisplayNameAttribute("EndCapStyle")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "ConnectionType", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_ConnectionType_Property")), new DisplayNameAttribute("ConnectionType")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "EndNodeKey", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_EndNodeKey_Property")), new DisplayNameAttribute("EndNodeKey")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "StartNodeKey", 
new Attribute[] {  new DescriptionAttribute(SR.GetString("DiagramConnection_StartNodeKey_Property")), new DisplayNameAttribute("StartNodeKey")
, DesignMetadataHelper.CreateCategory(SR.GetString("DiagramConnection_Properties"), "Synetors.Controls.Charts.DiagramConnection")});
// StartPosition and EndPosition get only a description and a display name. The same two names
// appear on VisualData.DiagramConnectionVisualData, also uncategorised, under keys prefixed
// DiagramConnectionVisualData_.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "StartPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnection_StartPosition_Property")), new DisplayNameAttribute("StartPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnection", "EndPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnection_EndPosition_Property")), new DisplayNameAttribute("EndPosition")});
// DiagramCommands is the type whose typeof fixed availableAssembly at the start. Here it is looked
// up again by name and registered like any other type. Its nine members, ShowOptionsPane through
// ToggleEditMode, are all uncategorised.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramCommands");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "ShowOptionsPane", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_ShowOptionsPane_Property")), new DisplayNameAttribute("ShowOptionsPane")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "CloseOptionsPane", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_CloseOptionsPane_Property")), new DisplayNameAttribute("CloseOptionsPane")});
// BringForward, SendBackward, BringToFront and SendToBack are registered separately.
// DiagramStringSettings later registers members with related names, such as
// ContextMenuBringForwardCommandText, under its own keys, and nothing here links the two sets.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "BringForward", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_BringForward_Property")), new DisplayNameAttribute("BringForward")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "SendBackward", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_SendBackward_Property")), new DisplayNameAttribute("SendBackward")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "BringToFront", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_BringToFront_Property")), new DisplayNameAttribute("BringToFront")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "SendToBack", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_SendToBack_Property")), new DisplayNameAttribute("SendToBack")});
// EnterEditMode, ExitEditMode and ToggleEditMode close the command list. The edit-mode
// event-argument types near the end, Entering, Entered, Exiting and Exited, each register a single
// Item member.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "EnterEditMode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_EnterEditMode_Property")), new DisplayNameAttribute("EnterEditMode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "ExitEditMode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_ExitEditMode_Property")), new DisplayNameAttribute("ExitEditMode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommands", "ToggleEditMode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommands_ToggleEditMode_Property")), new DisplayNameAttribute("ToggleEditMode")});
// The read-only connection collection gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.ReadOnlyDiagramConnectionCollection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ReadOnlyDiagramConnectionCollection", new Attribute[] { browsable });
// The three undo-unit types each register a single member named Target. Their keys are
// DiagramDependencyPropertyChangeUndoUnit_Target_Property,
// DiagramPropertyChangeUndoUnit`2_Target_Property and
// DiagramCollectionChangedUndoUnit`1_Target_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramDependencyPropertyChangeUndoUnit");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramDependencyPropertyChangeUndoUnit", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramDependencyPropertyChangeUndoUnit", "Target", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramDependencyPropertyChangeUndoUnit_Target_Property")), new DisplayNameAttribute("Target")});
// Generic types are named here in CLR reflection form: the simple name, a backtick, then the count
// of type parameters, so `2 means two. Assembly.GetType needs that form to find the open generic
// type. The same backtick text appears in the registration name and the SR key, so renaming the
// type means changing all three strings together.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramPropertyChangeUndoUnit`2");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramPropertyChangeUndoUnit`2", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramPropertyChangeUndoUnit`2", "Target", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramPropertyChangeUndoUnit`2_Target_Property")), new DisplayNameAttribute("Target")});
// This block uses the same generic naming with one type parameter, `1. A name written as
// DiagramCollectionChangedUndoUnit<T>, or without the suffix, would not be the CLR name of the
// type.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramCollectionChangedUndoUnit`1");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCollectionChangedUndoUnit`1", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCollectionChangedUndoUnit`1", "Target", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCollectionChangedUndoUnit`1_Target_Property")), new DisplayNameAttribute("Target")});
// This block has one member, DrawingVisual, under the key
// DrawingVisualPresenter_DrawingVisual_Property. DrawingVisualHost, earlier, registered no members
// at all.
t = availableAssembly.GetType("Synetors.Controls.Charts.DrawingVisualPresenter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DrawingVisualPresenter", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DrawingVisualPresenter", "DrawingVisual", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DrawingVisualPresenter_DrawingVisual_Property")), new DisplayNameAttribute("DrawingVisual")});
// Connection points register Position, Name and ConnectionPointDefinition. The
// ConnectionPointDefinition type later registers NameMemberPath and PositionMemberPath as its own
// entries, and nothing in this table links a definition's paths to these members.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramConnectionPoint");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionPoint", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionPoint", "Position", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPoint_Position_Property")), new DisplayNameAttribute("Position")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionPoint", "Name", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPoint_Name_Property")), new DisplayNameAttribute("Name")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionPoint", "ConnectionPointDefinition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPoint_ConnectionPointDefinition_Property")), new DisplayNameAttribute("ConnectionPointDefinition")});
// The connection point collection gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramConnectionPointCollection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionPointCollection", new Attribute[] { browsable });
// This is the first type in the Primitives sub-namespace. Its full registration name includes
// .Primitives, but the SR key drops the namespace and uses only the short type name, giving
// AdvancedFocusTextBox_FocusBehavior_Property. Because of this, two types with the same short name
// in different namespaces would share keys.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.AdvancedFocusTextBox");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.AdvancedFocusTextBox", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.AdvancedFocusTextBox", "FocusBehavior", 
new Attribute[] { new DescriptionAttribute(SR.GetString("AdvancedFocusTextBox_FocusBehavior_Property")), new DisplayNameAttribute("FocusBehavior")});
// The editable combo box gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.AdvancedEditableComboBox");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.AdvancedEditableComboBox", new Attribute[] { browsable });
// Three layout types are registered in separate blocks: GridDiagramLayout here, with ColumnCount,
// ColumnWidth, RowHeight and StartPoint; TreeDiagramLayout next; and
// ForceDirectedGraphDiagramLayout further down. None of their members carries a category.
t = availableAssembly.GetType("Synetors.Controls.Charts.GridDiagramLayout");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.GridDiagramLayout", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.GridDiagramLayout", "ColumnCount", 
new Attribute[] { new DescriptionAttribute(SR.GetString("GridDiagramLayout_ColumnCount_Property")), new DisplayNameAttribute("ColumnCount")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.GridDiagramLayout", "ColumnWidth", 
new Attribute[] { new DescriptionAttribute(SR.GetString("GridDiagramLayout_ColumnWidth_Property")), new DisplayNameAttribute("ColumnWidth")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.GridDiagramLayout", "RowHeight", 
new Attribute[] { new DescriptionAttribute(SR.GetString("GridDiagramLayout_RowHeight_Property")), new DisplayNameAttribute("RowHeight")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.GridDiagramLayout", "StartPoint", 
new Attribute[] { new DescriptionAttribute(SR.GetString("GridDiagramLayout_StartPoint_Property")), new DisplayNameAttribute("StartPoint")});
// TreeDiagramLayout adds HorizontalBuffer, VerticalBuffer, Mode and NodeFlowDirection. Mode is
// also a member name on Primitives.DiagramOptionsPaneDataContext, where its key is
// DiagramOptionsPaneDataContext_Mode_Property, so the two descriptions are independent.
t = availableAssembly.GetType("Synetors.Controls.Charts.TreeDiagramLayout");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TreeDiagramLayout", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TreeDiagramLayout", "HorizontalBuffer", 
new Attribute[] { new DescriptionAttribute(SR.GetString("TreeDiagramLayout_HorizontalBuffer_Property")), new DisplayNameAttribute("HorizontalBuffer")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TreeDiagramLayout", "VerticalBuffer", 
new Attribute[] { new DescriptionAttribute(SR.GetString("TreeDiagramLayout_VerticalBuffer_Property")), new DisplayNameAttribute("VerticalBuffer")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TreeDiagramLayout", "Mode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("TreeDiagramLayout_Mode_Property")), new DisplayNameAttribute("Mode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TreeDiagramLayout", "NodeFlowDirection", 
new Attribute[] { new DescriptionAttribute(SR.GetString("TreeDiagramLayout_NodeFlowDirection_Property")), new DisplayNameAttribute("NodeFlowDirection")});
// This Primitives type gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramToolboxCategoryItem");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramToolboxCategoryItem", new Attribute[] { browsable });
// This is the first of the VisualData types. It shares five member names with XamDiagramToolbox
// (HeaderBackground, HeaderForeground, HeaderBorderBrush, HeaderBorderThickness, Categories) but
// registers them without any category and under its own keys, and it adds Title and
// ToolboxItemsPanels. Its SR keys drop the VisualData namespace, for example
// DiagramToolboxVisualData_Title_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData", "Title", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxVisualData_Title_Property")), new DisplayNameAttribute("Title")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData", "HeaderBackground", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxVisualData_HeaderBackground_Property")), new DisplayNameAttribute("HeaderBackground")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData", "HeaderForeground", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxVisualData_HeaderForeground_Property")), new DisplayNameAttribute("HeaderForeground")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData", "HeaderBorderBrush", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxVisualData_HeaderBorderBrush_Property")), new DisplayNameAttribute("HeaderBorderBrush")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData", "HeaderBorderThickness", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxVisualData_HeaderBorderThickness_Property")), new DisplayNameAttribute("HeaderBorderThickness")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData", "Categories", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxVisualData_Categories_Property")), new DisplayNameAttribute("Categories")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxVisualData", "ToolboxItemsPanels", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxVisualData_ToolboxItemsPanels_Property")), new DisplayNameAttribute("ToolboxItemsPanels")});
// The plural categories visual-data type gets only a type-level attribute. The singular
// DiagramToolboxCategoryVisualData follows with Title and Items.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramToolboxCategoriesVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxCategoriesVisualData", new Attribute[] { browsable });
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramToolboxCategoryVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxCategoryVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxCategoryVisualData", "Title", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxCategoryVisualData_Title_Property")), new DisplayNameAttribute("Title")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxCategoryVisualData", "Items", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxCategoryVisualData_Items_Property")), new DisplayNameAttribute("Items")});
// The plural items visual-data type gets only a type-level attribute. The next block, the singular
// item type, registers four members.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramToolboxItemsVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxItemsVisualData", new Attribute[] { browsable });
// This block registers Title, Foreground, Item and ItemType. Item shares its name with
// DiagramToolboxItem.Item, but the keys differ by prefix:
// DiagramToolboxItemVisualData_Item_Property against DiagramToolboxItem_Item_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramToolboxItemVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxItemVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxItemVisualData", "Title", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxItemVisualData_Title_Property")), new DisplayNameAttribute("Title")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxItemVisualData", "Foreground", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxItemVisualData_Foreground_Property")), new DisplayNameAttribute("Foreground")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxItemVisualData", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxItemVisualData_Item_Property")), new DisplayNameAttribute("Item")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramToolboxItemVisualData", "ItemType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramToolboxItemVisualData_ItemType_Property")), new DisplayNameAttribute("ItemType")});
// This Primitives items control gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramToolboxCategoryItemsControl");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramToolboxCategoryItemsControl", new Attribute[] { browsable });
// This block has two uncategorised members, AverageNodeSize and Buffer. Buffer is separate from
// TreeDiagramLayout's HorizontalBuffer and VerticalBuffer, each with its own key.
t = availableAssembly.GetType("Synetors.Controls.Charts.ForceDirectedGraphDiagramLayout");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ForceDirectedGraphDiagramLayout", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ForceDirectedGraphDiagramLayout", "AverageNodeSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ForceDirectedGraphDiagramLayout_AverageNodeSize_Property")), new DisplayNameAttribute("AverageNodeSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ForceDirectedGraphDiagramLayout", "Buffer", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ForceDirectedGraphDiagramLayout_Buffer_Property")), new DisplayNameAttribute("Buffer")});
// This block registers three member names that DiagramNode also registers: LeftContentOffset,
// RightContentOffset and ContentLayoutBehavior. Here they have no DiagramNode_Properties category,
// and their keys are prefixed DiagramItemContentPanel_.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramItemContentPanel");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramItemContentPanel", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramItemContentPanel", "LeftContentOffset", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemContentPanel_LeftContentOffset_Property")), new DisplayNameAttribute("LeftContentOffset")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramItemContentPanel", "RightContentOffset", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemContentPanel_RightContentOffset_Property")), new DisplayNameAttribute("RightContentOffset")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramItemContentPanel", "ContentLayoutBehavior", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemContentPanel_ContentLayoutBehavior_Property")), new DisplayNameAttribute("ContentLayoutBehavior")});
// DiagramVisualData registers ten members: Width, Height, Items, HandlesLayer,
// ConnectionPointsLayer, MainGrid, BoundsManager, OptionsPane, OptionsPaneButton and Viewport.
// Several names resemble visual-data types registered below, such as DiagramHandlesLayer and
// DiagramMainGridVisualData, but this table records no link between a member and those types.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "Width", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_Width_Property")), new DisplayNameAttribute("Width")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "Height", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_Height_Property")), new DisplayNameAttribute("Height")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "Items", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_Items_Property")), new DisplayNameAttribute("Items")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "HandlesLayer", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_HandlesLayer_Property")), new DisplayNameAttribute("HandlesLayer")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "ConnectionPointsLayer", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_ConnectionPointsLayer_Property")), new DisplayNameAttribute("ConnectionPointsLayer")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "MainGrid", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_MainGrid_Property")), new DisplayNameAttribute("MainGrid")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "BoundsManager", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_BoundsManager_Property")), new DisplayNameAttribute("BoundsManager")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "OptionsPane", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_OptionsPane_Property")), new DisplayNameAttribute("OptionsPane")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "OptionsPaneButton", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_OptionsPaneButton_Property")), new DisplayNameAttribute("OptionsPaneButton")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramVisualData", "Viewport", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramVisualData_Viewport_Property")), new DisplayNameAttribute("Viewport")});
// DiagramConnectionVisualData registers 18 members, the third-largest VisualData group after
// DiagramOptionsPaneVisualData (33) and DiagramItemVisualData (27). None is categorised. The
// requested cap settings and their Actual variants are registered as separate entries, each with
// its own description key.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "StartNodeKey", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_StartNodeKey_Property")), new DisplayNameAttribute("StartNodeKey")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "EndNodeKey", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_EndNodeKey_Property")), new DisplayNameAttribute("EndNodeKey")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "ConnectionType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_ConnectionType_Property")), new DisplayNameAttribute("ConnectionType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "StartCapType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_StartCapType_Property")), new DisplayNameAttribute("StartCapType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "EndCapType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_EndCapType_Property")), new DisplayNameAttribute("EndCapType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "Path", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_Path_Property")), new DisplayNameAttribute("Path")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "StartCapSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_StartCapSize_Property")), new DisplayNameAttribute("StartCapSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "EndCapSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_EndCapSize_Property")), new DisplayNameAttribute("EndCapSize")});
// ActualStartCapType, ActualEndCapType, ActualStartCapSize and ActualEndCapSize sit beside the
// plain cap members. Editing one key, such as DiagramConnectionVisualData_StartCapType_Property,
// does not change its Actual counterpart, DiagramConnectionVisualData_ActualStartCapType_Property.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "ActualStartCapType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_ActualStartCapType_Property")), new DisplayNameAttribute("ActualStartCapType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "ActualEndCapType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_ActualEndCapType_Property")), new DisplayNameAttribute("ActualEndCapType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "ActualStartCapSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_ActualStartCapSize_Property")), new DisplayNameAttribute("ActualStartCapSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "ActualEndCapSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_ActualEndCapSize_Property")), new DisplayNameAttribute("ActualEndCapSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "DisplayedMemberPathValue", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_DisplayedMemberPathValue_Property")), new DisplayNameAttribute("DisplayedMemberPathValue")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "StartCapPresenter", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_StartCapPresenter_Property")), new DisplayNameAttribute("StartCapPresenter")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "EndCapPresenter", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_EndCapPresenter_Property")), new DisplayNameAttribute("EndCapPresenter")});
// StartPosition, EndPosition and ConnectionLineJumps repeat names registered on DiagramConnection
// and XamDiagram. Here they are uncategorised and keyed under DiagramConnectionVisualData_.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "StartPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_StartPosition_Property")), new DisplayNameAttribute("StartPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "EndPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_EndPosition_Property")), new DisplayNameAttribute("EndPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionVisualData", "ConnectionLineJumps", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionVisualData_ConnectionLineJumps_Property")), new DisplayNameAttribute("ConnectionLineJumps")});
// DiagramItemVisualData registers 27 members with no category. By name they fall into groups: Key,
// Content and Appearance; position and size (X, Y, Width, Height); flags and order (IsSelected,
// IsVisible, IsAttached, ZIndex); StrokeDashArray and five Font members; then ten Actual members.
// Each member is one AddCustomAttributes call.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramItemVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "Key", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_Key_Property")), new DisplayNameAttribute("Key")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "X", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_X_Property")), new DisplayNameAttribute("X")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "Y", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_Y_Property")), new DisplayNameAttribute("Y")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "Width", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_Width_Property")), new DisplayNameAttribute("Width")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "Height", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_Height_Property")), new DisplayNameAttribute("Height")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "Content", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_Content_Property")), new DisplayNameAttribute("Content")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "IsSelected", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_IsSelected_Property")), new DisplayNameAttribute("IsSelected")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "IsVisible", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_IsVisible_Property")), new DisplayNameAttribute("IsVisible")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "Appearance", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_Appearance_Property")), new DisplayNameAttribute("Appearance")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "StrokeDashArray", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_StrokeDashArray_Property")), new DisplayNameAttribute("StrokeDashArray")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "FontBrush", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_FontBrush_Property")), new DisplayNameAttribute("FontBrush")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "FontFamily", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_FontFamily_Property")), new DisplayNameAttribute("FontFamily")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "FontSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_FontSize_Property")), new DisplayNameAttribute("FontSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "FontStyle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_FontStyle_Property")), new DisplayNameAttribute("FontStyle")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "FontWeight", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_FontWeight_Property")), new DisplayNameAttribute("FontWeight")});
// In the ten Actual members, ActualFill, ActualStroke, ActualStrokeThickness and ActualOpacity
// have no plain counterpart on this type. The other six pair by name with StrokeDashArray and the
// five Font members above, for example ActualFontSize with FontSize.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualFill", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualFill_Property")), new DisplayNameAttribute("ActualFill")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualFontBrush", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualFontBrush_Property")), new DisplayNameAttribute("ActualFontBrush")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualFontFamily", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualFontFamily_Property")), new DisplayNameAttribute("ActualFontFamily")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualFontSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualFontSize_Property")), new DisplayNameAttribute("ActualFontSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualFontStyle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualFontStyle_Property")), new DisplayNameAttribute("ActualFontStyle")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualFontWeight", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualFontWeight_Property")), new DisplayNameAttribute("ActualFontWeight")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualStroke", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualStroke_Property")), new DisplayNameAttribute("ActualStroke")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualStrokeThickness", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualStrokeThickness_Property")), new DisplayNameAttribute("ActualStrokeThickness")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualStrokeDashArray", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualStrokeDashArray_Property")), new DisplayNameAttribute("ActualStrokeDashArray")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ActualOpacity", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ActualOpacity_Property")), new DisplayNameAttribute("ActualOpacity")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "IsAttached", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_IsAttached_Property")), new DisplayNameAttribute("IsAttached")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemVisualData", "ZIndex", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemVisualData_ZIndex_Property")), new DisplayNameAttribute("ZIndex")});
// This block registers seven members: the three from the very first block (LineOffset,
// UseRotation, PlacementOffset) plus X, Y, Transform and Angle. It does not repeat Connection, the
// fourth member of that first block.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData", "LineOffset", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenterVisualData_LineOffset_Property")), new DisplayNameAttribute("LineOffset")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData", "UseRotation", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenterVisualData_UseRotation_Property")), new DisplayNameAttribute("UseRotation")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData", "PlacementOffset", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenterVisualData_PlacementOffset_Property")), new DisplayNameAttribute("PlacementOffset")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData", "X", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenterVisualData_X_Property")), new DisplayNameAttribute("X")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData", "Y", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenterVisualData_Y_Property")), new DisplayNameAttribute("Y")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData", "Transform", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenterVisualData_Transform_Property")), new DisplayNameAttribute("Transform")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionCapPresenterVisualData", "Angle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionCapPresenterVisualData_Angle_Property")), new DisplayNameAttribute("Angle")});
// This block registers three members: DisplayedMemberPathValue, which DiagramConnectionVisualData
// also registers, and Geometry and ShapeType, which DiagramNode registers in categorised form.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramNodeVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramNodeVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramNodeVisualData", "DisplayedMemberPathValue", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeVisualData_DisplayedMemberPathValue_Property")), new DisplayNameAttribute("DisplayedMemberPathValue")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramNodeVisualData", "Geometry", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeVisualData_Geometry_Property")), new DisplayNameAttribute("Geometry")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramNodeVisualData", "ShapeType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeVisualData_ShapeType_Property")), new DisplayNameAttribute("ShapeType")});
// The items visual-data type gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramItemsVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramItemsVisualData", new Attribute[] { browsable });
// DiagramHandleVisualData registers X, Y, Width, Height and Appearance. The corner and side
// resize-handle visual-data types that follow register no members of their own in this table.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramHandleVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandleVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandleVisualData", "X", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramHandleVisualData_X_Property")), new DisplayNameAttribute("X")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandleVisualData", "Y", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramHandleVisualData_Y_Property")), new DisplayNameAttribute("Y")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandleVisualData", "Width", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramHandleVisualData_Width_Property")), new DisplayNameAttribute("Width")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandleVisualData", "Height", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramHandleVisualData_Height_Property")), new DisplayNameAttribute("Height")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandleVisualData", "Appearance", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramHandleVisualData_Appearance_Property")), new DisplayNameAttribute("Appearance")});
// The corner resize handle gets only a type-level attribute, built with the same arguments as its
// neighbours.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramCornerResizeHandleVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramCornerResizeHandleVisualData", new Attribute[] { browsable });
// The side resize handle also gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramSideResizeHandleVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramSideResizeHandleVisualData", new Attribute[] { browsable });
// This block registers one member, ConnectionPointPresenters, keyed
// DiagramConnectionPointsLayerVisualData_ConnectionPointPresenters_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramConnectionPointsLayerVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointsLayerVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointsLayerVisualData", "ConnectionPointPresenters", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointsLayerVisualData_ConnectionPointPresenters_Property")), new DisplayNameAttribute("ConnectionPointPresenters")});
// This block has nine members: X, Y, InnerRectangleX, InnerRectangleY, Width, Height, Visibility,
// InnerRectangle and OuterRectangle. InnerRectangleX and InnerRectangleY are registered separately
// from InnerRectangle, and there is no matching OuterRectangleX or OuterRectangleY.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "X", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_X_Property")), new DisplayNameAttribute("X")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "Y", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_Y_Property")), new DisplayNameAttribute("Y")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "InnerRectangleX", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_InnerRectangleX_Property")), new DisplayNameAttribute("InnerRectangleX")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "InnerRectangleY", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_InnerRectangleY_Property")), new DisplayNameAttribute("InnerRectangleY")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "Width", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_Width_Property")), new DisplayNameAttribute("Width")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "Height", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_Height_Property")), new DisplayNameAttribute("Height")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "Visibility", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_Visibility_Property")), new DisplayNameAttribute("Visibility")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "InnerRectangle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_InnerRectangle_Property")), new DisplayNameAttribute("InnerRectangle")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionPointPresenterVisualData", "OuterRectangle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenterVisualData_OuterRectangle_Property")), new DisplayNameAttribute("OuterRectangle")});
// The connection drawing handle gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramConnectionDrawingHandleVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramConnectionDrawingHandleVisualData", new Attribute[] { browsable });
// Unlike its neighbours, this type's name has no VisualData suffix, although it lives in the
// VisualData namespace. Its keys use the short name, for example
// DiagramHandlesLayer_Handles_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramHandlesLayer");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandlesLayer", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandlesLayer", "ResizeRectangle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramHandlesLayer_ResizeRectangle_Property")), new DisplayNameAttribute("ResizeRectangle")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramHandlesLayer", "Handles", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramHandlesLayer_Handles_Property")), new DisplayNameAttribute("Handles")});
// This block registers four members, X, Y, ScaleX and ScaleY, with keys such as
// DiagramMainGridVisualData_ScaleX_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramMainGridVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramMainGridVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramMainGridVisualData", "X", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramMainGridVisualData_X_Property")), new DisplayNameAttribute("X")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramMainGridVisualData", "Y", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramMainGridVisualData_Y_Property")), new DisplayNameAttribute("Y")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramMainGridVisualData", "ScaleX", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramMainGridVisualData_ScaleX_Property")), new DisplayNameAttribute("ScaleX")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramMainGridVisualData", "ScaleY", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramMainGridVisualData_ScaleY_Property")), new DisplayNameAttribute("ScaleY")});
// This block registers eight members in two sets of four sides: TopValues, LeftValues,
// BottomValues and RightValues, then TopIndexes, LeftIndexes, BottomIndexes and RightIndexes. Each
// set runs top, left, bottom, right, unlike the top, left, right, bottom order in the per-item
// block below. Each call names its member explicitly.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", "TopValues", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsManagerVisualData_TopValues_Property")), new DisplayNameAttribute("TopValues")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", "LeftValues", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsManagerVisualData_LeftValues_Property")), new DisplayNameAttribute("LeftValues")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", "BottomValues", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsManagerVisualData_BottomValues_Property")), new DisplayNameAttribute("BottomValues")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", "RightValues", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsManagerVisualData_RightValues_Property")), new DisplayNameAttribute("RightValues")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", "TopIndexes", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsManagerVisualData_TopIndexes_Property")), new DisplayNameAttribute("TopIndexes")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", "LeftIndexes", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsManagerVisualData_LeftIndexes_Property")), new DisplayNameAttribute("LeftIndexes")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", "BottomIndexes", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsManagerVisualData_BottomIndexes_Property")), new DisplayNameAttribute("BottomIndexes")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsManagerVisualData", "RightIndexes", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsManagerVisualData_RightIndexes_Property")), new DisplayNameAttribute("RightIndexes")});
// The bounds indexes list type gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesListVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesListVisualData", new Attribute[] { browsable });
// This block registers DiagramItem plus Top, Left, Right and Bottom, as five independent entries
// keyed with the DiagramBoundsIndexesVisualData_ prefix.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesVisualData", "DiagramItem", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsIndexesVisualData_DiagramItem_Property")), new DisplayNameAttribute("DiagramItem")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesVisualData", "Top", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsIndexesVisualData_Top_Property")), new DisplayNameAttribute("Top")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesVisualData", "Left", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsIndexesVisualData_Left_Property")), new DisplayNameAttribute("Left")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesVisualData", "Right", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsIndexesVisualData_Right_Property")), new DisplayNameAttribute("Right")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramBoundsIndexesVisualData", "Bottom", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramBoundsIndexesVisualData_Bottom_Property")), new DisplayNameAttribute("Bottom")});
// The Primitives drawing panel gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DrawingPanel");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DrawingPanel", new Attribute[] { browsable });
// The Added, Removed, Adding and Removing item event-argument types each register only Item. Their
// keys differ only in the type name, for example DiagramItemAddedEventArgs_Item_Property, so
// changing the text for all four means four SR entries.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramItemAddedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemAddedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemAddedEventArgs", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemAddedEventArgs_Item_Property")), new DisplayNameAttribute("Item")});
// This is the Removed counterpart, with the same single Item member.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramItemRemovedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemRemovedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemRemovedEventArgs", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemRemovedEventArgs_Item_Property")), new DisplayNameAttribute("Item")});
// This is the Adding counterpart, registered in the same way.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramItemAddingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemAddingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemAddingEventArgs", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemAddingEventArgs_Item_Property")), new DisplayNameAttribute("Item")});
// This is the Removing counterpart, registered in the same way.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramItemRemovingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemRemovingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemRemovingEventArgs", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemRemovingEventArgs_Item_Property")), new DisplayNameAttribute("Item")});
// RemovedItems is registered before AddedItems, and both keys are prefixed
// DiagramSelectionChangedEventArgs_.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramSelectionChangedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramSelectionChangedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramSelectionChangedEventArgs", "RemovedItems", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramSelectionChangedEventArgs_RemovedItems_Property")), new DisplayNameAttribute("RemovedItems")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramSelectionChangedEventArgs", "AddedItems", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramSelectionChangedEventArgs_AddedItems_Property")), new DisplayNameAttribute("AddedItems")});
// The resize-handle base registers UniformHeight, which DiagramNode also registers, categorised
// there. DiagramResizeHandle and DiagramResizeHandleLine, next, register no members.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramResizeHandleBase");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramResizeHandleBase", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramResizeHandleBase", "UniformHeight", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramResizeHandleBase_UniformHeight_Property")), new DisplayNameAttribute("UniformHeight")});
// This block registers a type-level attribute only.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramResizeHandle");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramResizeHandle", new Attribute[] { browsable });
// This block registers a type-level attribute only.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramResizeHandleLine");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramResizeHandleLine", new Attribute[] { browsable });
// The content presenter primitive gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramItemContentPresenter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramItemContentPresenter", new Attribute[] { browsable });
// This block registers one member, IsReadOnly, under DiagramItemsCollection_IsReadOnly_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramItemsCollection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemsCollection", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramItemsCollection", "IsReadOnly", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramItemsCollection_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly")});
// This block registers four members: HighlightBrush, IsHighlighted, Node and ConnectionPoint.
// DiagramConnectionPointPresenterVisualData, registered earlier, uses X, Y and rectangle members
// instead, and the two sets share no names.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramConnectionPointPresenter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionPointPresenter", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionPointPresenter", "HighlightBrush", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenter_HighlightBrush_Property")), new DisplayNameAttribute("HighlightBrush")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionPointPresenter", "IsHighlighted", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenter_IsHighlighted_Property")), new DisplayNameAttribute("IsHighlighted")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionPointPresenter", "Node", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenter_Node_Property")), new DisplayNameAttribute("Node")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionPointPresenter", "ConnectionPoint", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionPointPresenter_ConnectionPoint_Property")), new DisplayNameAttribute("ConnectionPoint")});
// DiagramStringSettings registers 39 uncategorised text members: header texts, shape and
// connection field labels, line labels, command texts, and two standalone entries,
// MaintainAspectRatioText and ConnectionText. Keys follow DiagramStringSettings_Member_Property,
// so ToolboxHeaderText uses DiagramStringSettings_ToolboxHeaderText_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramStringSettings");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ToolboxHeaderText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ToolboxHeaderText_Property")), new DisplayNameAttribute("ToolboxHeaderText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuGeneralHeaderText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuGeneralHeaderText_Property")), new DisplayNameAttribute("ContextMenuGeneralHeaderText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuShapeHeaderText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuShapeHeaderText_Property")), new DisplayNameAttribute("ContextMenuShapeHeaderText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuConnectionHeaderText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuConnectionHeaderText_Property")), new DisplayNameAttribute("ContextMenuConnectionHeaderText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuSizeHeaderText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuSizeHeaderText_Property")), new DisplayNameAttribute("ContextMenuSizeHeaderText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuTextHeaderText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuTextHeaderText_Property")), new DisplayNameAttribute("ContextMenuTextHeaderText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuShapeFillText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuShapeFillText_Property")), new DisplayNameAttribute("ContextMenuShapeFillText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuShapeOpacityText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuShapeOpacityText_Property")), new DisplayNameAttribute("ContextMenuShapeOpacityText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuShapeWidthText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuShapeWidthText_Property")), new DisplayNameAttribute("ContextMenuShapeWidthText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuShapeHeightText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuShapeHeightText_Property")), new DisplayNameAttribute("ContextMenuShapeHeightText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuShapeStartPointXText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuShapeStartPointXText_Property")), new DisplayNameAttribute("ContextMenuShapeStartPointXText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuShapeStartPointYText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuShapeStartPointYText_Property")), new DisplayNameAttribute("ContextMenuShapeStartPointYText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuConnectionStartPointXText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuConnectionStartPointXText_Property")), new DisplayNameAttribute("ContextMenuConnectionStartPointXText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuConnectionStartPointYText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuConnectionStartPointYText_Property")), new DisplayNameAttribute("ContextMenuConnectionStartPointYText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuConnectionEndPointXText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuConnectionEndPointXText_Property")), new DisplayNameAttribute("ContextMenuConnectionEndPointXText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuConnectionEndPointYText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuConnectionEndPointYText_Property")), new DisplayNameAttribute("ContextMenuConnectionEndPointYText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuLineStrokeText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuLineStrokeText_Property")), new DisplayNameAttribute("ContextMenuLineStrokeText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuLineThicknessText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuLineThicknessText_Property")), new DisplayNameAttribute("ContextMenuLineThicknessText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuLineDashTypeText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuLineDashTypeText_Property")), new DisplayNameAttribute("ContextMenuLineDashTypeText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuLineStartText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuLineStartText_Property")), new DisplayNameAttribute("ContextMenuLineStartText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuLineEndText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuLineEndText_Property")), new DisplayNameAttribute("ContextMenuLineEndText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuLineStartSizeText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuLineStartSizeText_Property")), new DisplayNameAttribute("ContextMenuLineStartSizeText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuLineEndSizeText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuLineEndSizeText_Property")), new DisplayNameAttribute("ContextMenuLineEndSizeText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuConnectionTypeStraightText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuConnectionTypeStraightText_Property")), new DisplayNameAttribute("ContextMenuConnectionTypeStraightText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuConnectionTypeRightAngleText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuConnectionTypeRightAngleText_Property")), new DisplayNameAttribute("ContextMenuConnectionTypeRightAngleText")});
// The command texts come in two forms. There are short texts for cut, copy, paste, delete and the
// four z-order operations, and FullText variants for the four z-order operations only. That gives
// twelve separate members, each with its own key.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuCutCommandText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuCutCommandText_Property")), new DisplayNameAttribute("ContextMenuCutCommandText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuCopyCommandText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuCopyCommandText_Property")), new DisplayNameAttribute("ContextMenuCopyCommandText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuPasteCommandText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuPasteCommandText_Property")), new DisplayNameAttribute("ContextMenuPasteCommandText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuDeleteCommandText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuDeleteCommandText_Property")), new DisplayNameAttribute("ContextMenuDeleteCommandText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuSendToBackCommandText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuSendToBackCommandText_Property")), new DisplayNameAttribute("ContextMenuSendToBackCommandText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuBringToFrontCommandText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuBringToFrontCommandText_Property")), new DisplayNameAttribute("ContextMenuBringToFrontCommandText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuSendBackwardCommandText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuSendBackwardCommandText_Property")), new DisplayNameAttribute("ContextMenuSendBackwardCommandText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuBringForwardCommandText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuBringForwardCommandText_Property")), new DisplayNameAttribute("ContextMenuBringForwardCommandText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuSendToBackCommandFullText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuSendToBackCommandFullText_Property")), new DisplayNameAttribute("ContextMenuSendToBackCommandFullText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuBringToFrontCommandFullText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuBringToFrontCommandFullText_Property")), new DisplayNameAttribute("ContextMenuBringToFrontCommandFullText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuSendBackwardCommandFullText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuSendBackwardCommandFullText_Property")), new DisplayNameAttribute("ContextMenuSendBackwardCommandFullText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ContextMenuBringForwardCommandFullText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ContextMenuBringForwardCommandFullText_Property")), new DisplayNameAttribute("ContextMenuBringForwardCommandFullText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "MaintainAspectRatioText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_MaintainAspectRatioText_Property")), new DisplayNameAttribute("MaintainAspectRatioText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramStringSettings", "ConnectionText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramStringSettings_ConnectionText_Property")), new DisplayNameAttribute("ConnectionText")});
// ConnectionPointDefinition registers TargetType, NameMemberPath and PositionMemberPath.
// TargetType recurs on ConnectionSourceDefinition and NodeDefinition, while ConnectionDefinition
// uses StartTargetType and EndTargetType instead.
t = availableAssembly.GetType("Synetors.Controls.Charts.ConnectionPointDefinition");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionPointDefinition", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionPointDefinition", "TargetType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionPointDefinition_TargetType_Property")), new DisplayNameAttribute("TargetType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionPointDefinition", "NameMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionPointDefinition_NameMemberPath_Property")), new DisplayNameAttribute("NameMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionPointDefinition", "PositionMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionPointDefinition_PositionMemberPath_Property")), new DisplayNameAttribute("PositionMemberPath")});
// This block registers eight members: TargetType; start and end pairs for the node, node key and
// node connection point name member paths; then DisplayMemberPath. Each start and end pair is two
// separate registrations.
t = availableAssembly.GetType("Synetors.Controls.Charts.ConnectionSourceDefinition");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", "TargetType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionSourceDefinition_TargetType_Property")), new DisplayNameAttribute("TargetType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", "StartNodeMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionSourceDefinition_StartNodeMemberPath_Property")), new DisplayNameAttribute("StartNodeMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", "EndNodeMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionSourceDefinition_EndNodeMemberPath_Property")), new DisplayNameAttribute("EndNodeMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", "StartNodeKeyMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionSourceDefinition_StartNodeKeyMemberPath_Property")), new DisplayNameAttribute("StartNodeKeyMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", "EndNodeKeyMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionSourceDefinition_EndNodeKeyMemberPath_Property")), new DisplayNameAttribute("EndNodeKeyMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", "StartNodeConnectionPointNameMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionSourceDefinition_StartNodeConnectionPointNameMemberPath_Property")), new DisplayNameAttribute("StartNodeConnectionPointNameMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", "EndNodeConnectionPointNameMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionSourceDefinition_EndNodeConnectionPointNameMemberPath_Property")), new DisplayNameAttribute("EndNodeConnectionPointNameMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionSourceDefinition", "DisplayMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionSourceDefinition_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath")});
// ConnectionDefinitionBase registers only ConnectionStyle. ConnectionDefinition, registered after
// the two collection types, adds StartTargetType and EndTargetType under its own keys and does not
// repeat ConnectionStyle.
t = availableAssembly.GetType("Synetors.Controls.Charts.ConnectionDefinitionBase");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionDefinitionBase", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionDefinitionBase", "ConnectionStyle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionDefinitionBase_ConnectionStyle_Property")), new DisplayNameAttribute("ConnectionStyle")});
// This definition collection, and NodeDefinitionCollection after it, get only type-level
// attributes.
t = availableAssembly.GetType("Synetors.Controls.Charts.ConnectionPointDefinitionCollection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionPointDefinitionCollection", new Attribute[] { browsable });
t = availableAssembly.GetType("Synetors.Controls.Charts.NodeDefinitionCollection");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinitionCollection", new Attribute[] { browsable });
// This block registers two members, StartTargetType and EndTargetType, keyed
// ConnectionDefinition_StartTargetType_Property and ConnectionDefinition_EndTargetType_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.ConnectionDefinition");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionDefinition", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionDefinition", "StartTargetType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionDefinition_StartTargetType_Property")), new DisplayNameAttribute("StartTargetType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.ConnectionDefinition", "EndTargetType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("ConnectionDefinition_EndTargetType_Property")), new DisplayNameAttribute("EndTargetType")});
// This block registers seven members: TargetType, NodeStyle, and five member paths
// (ConnectionPointsMemberPath, ChildrenMemberPath, ChildKeysMemberPath, DisplayMemberPath,
// KeyMemberPath). DisplayMemberPath is also on ConnectionSourceDefinition under a separate key.
t = availableAssembly.GetType("Synetors.Controls.Charts.NodeDefinition");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinition", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinition", "TargetType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("NodeDefinition_TargetType_Property")), new DisplayNameAttribute("TargetType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinition", "NodeStyle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("NodeDefinition_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinition", "ConnectionPointsMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("NodeDefinition_ConnectionPointsMemberPath_Property")), new DisplayNameAttribute("ConnectionPointsMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinition", "ChildrenMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("NodeDefinition_ChildrenMemberPath_Property")), new DisplayNameAttribute("ChildrenMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinition", "ChildKeysMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("NodeDefinition_ChildKeysMemberPath_Property")), new DisplayNameAttribute("ChildKeysMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinition", "DisplayMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("NodeDefinition_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.NodeDefinition", "KeyMemberPath", 
new Attribute[] { new DescriptionAttribute(SR.GetString("NodeDefinition_KeyMemberPath_Property")), new DisplayNameAttribute("KeyMemberPath")});
// The cap size helper gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramCapSizeHelper");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramCapSizeHelper", new Attribute[] { browsable });
// DiagramOptionsPaneDataContext registers 34 members, none categorised. Many names also appear on
// DiagramItem, DiagramNode or DiagramConnection, such as Fill, Stroke, StrokeDashArray,
// StartCapType, ConnectionType and MaintainAspectRatio. Each copy has its own key here, for
// example DiagramOptionsPaneDataContext_Fill_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Mode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Mode_Property")), new DisplayNameAttribute("Mode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Items", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Items_Property")), new DisplayNameAttribute("Items")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Fill", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Fill_Property")), new DisplayNameAttribute("Fill")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Stroke", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Stroke_Property")), new DisplayNameAttribute("Stroke")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "StrokeThickness", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "StrokeDashArray", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_StrokeDashArray_Property")), new DisplayNameAttribute("StrokeDashArray")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Text", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Text_Property")), new DisplayNameAttribute("Text")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Width", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Width_Property")), new DisplayNameAttribute("Width")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Height", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Height_Property")), new DisplayNameAttribute("Height")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "X", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_X_Property")), new DisplayNameAttribute("X")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Y", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Y_Property")), new DisplayNameAttribute("Y")});
// StartX, StartY, EndX and EndY are four separate scalar entries. The VisualData options pane
// later registers similarly named ConnectionStartX, ConnectionStartY, ConnectionEndX and
// ConnectionEndY under its own keys.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "StartX", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_StartX_Property")), new DisplayNameAttribute("StartX")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "StartY", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_StartY_Property")), new DisplayNameAttribute("StartY")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "EndX", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_EndX_Property")), new DisplayNameAttribute("EndX")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "EndY", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_EndY_Property")), new DisplayNameAttribute("EndY")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Opacity", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Opacity_Property")), new DisplayNameAttribute("Opacity")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "FontFamily", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_FontFamily_Property")), new DisplayNameAttribute("FontFamily")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "FontSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_FontSize_Property")), new DisplayNameAttribute("FontSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "StartCapType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_StartCapType_Property")), new DisplayNameAttribute("StartCapType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "StartCapSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_StartCapSize_Property")), new DisplayNameAttribute("StartCapSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "EndCapType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_EndCapType_Property")), new DisplayNameAttribute("EndCapType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "EndCapSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_EndCapSize_Property")), new DisplayNameAttribute("EndCapSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "ConnectionType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_ConnectionType_Property")), new DisplayNameAttribute("ConnectionType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "FontWeight", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_FontWeight_Property")), new DisplayNameAttribute("FontWeight")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "FontStyle", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_FontStyle_Property")), new DisplayNameAttribute("FontStyle")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "FontBrush", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_FontBrush_Property")), new DisplayNameAttribute("FontBrush")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "MaintainAspectRatio", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_MaintainAspectRatio_Property")), new DisplayNameAttribute("MaintainAspectRatio")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "IsColorPickerDropDownOpened", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_IsColorPickerDropDownOpened_Property")), new DisplayNameAttribute("IsColorPickerDropDownOpened")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "Error", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_Error_Property")), new DisplayNameAttribute("Error")});
// IsBold and IsItalic are separate entries from FontWeight and FontStyle. AllowResizeResolved,
// AllowEditResolved and IsContentReadOnly close the list.
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "IsBold", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_IsBold_Property")), new DisplayNameAttribute("IsBold")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "IsItalic", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_IsItalic_Property")), new DisplayNameAttribute("IsItalic")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "AllowResizeResolved", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_AllowResizeResolved_Property")), new DisplayNameAttribute("AllowResizeResolved")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "AllowEditResolved", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_AllowEditResolved_Property")), new DisplayNameAttribute("AllowEditResolved")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPaneDataContext", "IsContentReadOnly", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneDataContext_IsContentReadOnly_Property")), new DisplayNameAttribute("IsContentReadOnly")});
// DiagramOptionsPaneVisualData registers 33 uncategorised members. They include pane geometry, the
// four Is…Enabled command flags, node and connection coordinates, cap settings, Item appearance
// values, text flags, IsConnectionStraight and IsVisible. Where the data context above uses bare
// names, this type adds Node, Connection or Item prefixes, so Fill there becomes ItemFill here.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "Width", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_Width_Property")), new DisplayNameAttribute("Width")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "Height", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_Height_Property")), new DisplayNameAttribute("Height")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "X", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_X_Property")), new DisplayNameAttribute("X")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "Y", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_Y_Property")), new DisplayNameAttribute("Y")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "IsCutEnabled", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_IsCutEnabled_Property")), new DisplayNameAttribute("IsCutEnabled")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "IsCopyEnabled", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_IsCopyEnabled_Property")), new DisplayNameAttribute("IsCopyEnabled")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "IsPasteEnabled", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_IsPasteEnabled_Property")), new DisplayNameAttribute("IsPasteEnabled")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "IsDeleteEnabled", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_IsDeleteEnabled_Property")), new DisplayNameAttribute("IsDeleteEnabled")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "NodeWidth", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_NodeWidth_Property")), new DisplayNameAttribute("NodeWidth")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "NodeHeight", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_NodeHeight_Property")), new DisplayNameAttribute("NodeHeight")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "NodeX", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_NodeX_Property")), new DisplayNameAttribute("NodeX")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "NodeY", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_NodeY_Property")), new DisplayNameAttribute("NodeY")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ConnectionStartX", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ConnectionStartX_Property")), new DisplayNameAttribute("ConnectionStartX")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ConnectionStartY", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ConnectionStartY_Property")), new DisplayNameAttribute("ConnectionStartY")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ConnectionEndX", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ConnectionEndX_Property")), new DisplayNameAttribute("ConnectionEndX")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ConnectionEndY", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ConnectionEndY_Property")), new DisplayNameAttribute("ConnectionEndY")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ConnectionStartCapType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ConnectionStartCapType_Property")), new DisplayNameAttribute("ConnectionStartCapType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ConnectionStartCapSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ConnectionStartCapSize_Property")), new DisplayNameAttribute("ConnectionStartCapSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ConnectionEndCapType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ConnectionEndCapType_Property")), new DisplayNameAttribute("ConnectionEndCapType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ConnectionEndCapSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ConnectionEndCapSize_Property")), new DisplayNameAttribute("ConnectionEndCapSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemFill", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemFill_Property")), new DisplayNameAttribute("ItemFill")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemOpacity", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemOpacity_Property")), new DisplayNameAttribute("ItemOpacity")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemStroke", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemStroke_Property")), new DisplayNameAttribute("ItemStroke")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemStrokeThickness", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemStrokeThickness_Property")), new DisplayNameAttribute("ItemStrokeThickness")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemDashType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemDashType_Property")), new DisplayNameAttribute("ItemDashType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemText", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemText_Property")), new DisplayNameAttribute("ItemText")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemFontFamily", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemFontFamily_Property")), new DisplayNameAttribute("ItemFontFamily")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemFontSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemFontSize_Property")), new DisplayNameAttribute("ItemFontSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "ItemTextColor", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_ItemTextColor_Property")), new DisplayNameAttribute("ItemTextColor")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "IsTextBold", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_IsTextBold_Property")), new DisplayNameAttribute("IsTextBold")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "IsTextItalic", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_IsTextItalic_Property")), new DisplayNameAttribute("IsTextItalic")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "IsConnectionStraight", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_IsConnectionStraight_Property")), new DisplayNameAttribute("IsConnectionStraight")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneVisualData", "IsVisible", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneVisualData_IsVisible_Property")), new DisplayNameAttribute("IsVisible")});
// This block registers five members, IsVisible, Width, Height, X and Y, in that order; the pane
// block above lists IsVisible last.
t = availableAssembly.GetType("Synetors.Controls.Charts.VisualData.DiagramOptionsPaneButtonVisualData");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneButtonVisualData", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneButtonVisualData", "IsVisible", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneButtonVisualData_IsVisible_Property")), new DisplayNameAttribute("IsVisible")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneButtonVisualData", "Width", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneButtonVisualData_Width_Property")), new DisplayNameAttribute("Width")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneButtonVisualData", "Height", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneButtonVisualData_Height_Property")), new DisplayNameAttribute("Height")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneButtonVisualData", "X", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneButtonVisualData_X_Property")), new DisplayNameAttribute("X")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.DiagramOptionsPaneButtonVisualData", "Y", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPaneButtonVisualData_Y_Property")), new DisplayNameAttribute("Y")});
// Four converter types in a row register only their type-level attribute: this node options
// visibility converter and the three that follow.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramNodeOptionsVisibilityConverter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramNodeOptionsVisibilityConverter", new Attribute[] { browsable });
// The connection options visibility converter gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramConnectionOptionsVisibilityConverter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionOptionsVisibilityConverter", new Attribute[] { browsable });
// The cap-type-to-size converter gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramConnectionCapTypeToSizeConverter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionCapTypeToSizeConverter", new Attribute[] { browsable });
// The connection type converter gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramConnectionTypeConverter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionTypeConverter", new Attribute[] { browsable });
// Primitives.DiagramOptionsPane registers Diagram, StrokeDashArrays and FontSizes.
// StrokeDashArrays is plural and separate from the singular StrokeDashArray entries on other
// types.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramOptionsPane");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPane", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPane", "Diagram", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPane_Diagram_Property")), new DisplayNameAttribute("Diagram")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPane", "StrokeDashArrays", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPane_StrokeDashArrays_Property")), new DisplayNameAttribute("StrokeDashArrays")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramOptionsPane", "FontSizes", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramOptionsPane_FontSizes_Property")), new DisplayNameAttribute("FontSizes")});
// The node Moving and Moved event-argument types register the same three names, Node, OldPosition
// and NewPosition, in the same order. Their keys differ only by type prefix, so keeping the texts
// parallel means editing both.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramNodeMovingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeMovingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeMovingEventArgs", "Node", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeMovingEventArgs_Node_Property")), new DisplayNameAttribute("Node")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeMovingEventArgs", "OldPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeMovingEventArgs_OldPosition_Property")), new DisplayNameAttribute("OldPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeMovingEventArgs", "NewPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeMovingEventArgs_NewPosition_Property")), new DisplayNameAttribute("NewPosition")});
// This is the Moved counterpart of the block above, with identical member names.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramNodeMovedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeMovedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeMovedEventArgs", "Node", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeMovedEventArgs_Node_Property")), new DisplayNameAttribute("Node")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeMovedEventArgs", "OldPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeMovedEventArgs_OldPosition_Property")), new DisplayNameAttribute("OldPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeMovedEventArgs", "NewPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeMovedEventArgs_NewPosition_Property")), new DisplayNameAttribute("NewPosition")});
// The connection Moving and Moved event-argument types each register Connection plus old and new
// start and end positions, five members each. The old and new value for each endpoint are separate
// entries.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramConnectionMovingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovingEventArgs", "Connection", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovingEventArgs_Connection_Property")), new DisplayNameAttribute("Connection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovingEventArgs", "OldStartPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovingEventArgs_OldStartPosition_Property")), new DisplayNameAttribute("OldStartPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovingEventArgs", "NewStartPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovingEventArgs_NewStartPosition_Property")), new DisplayNameAttribute("NewStartPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovingEventArgs", "OldEndPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovingEventArgs_OldEndPosition_Property")), new DisplayNameAttribute("OldEndPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovingEventArgs", "NewEndPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovingEventArgs_NewEndPosition_Property")), new DisplayNameAttribute("NewEndPosition")});
// This is the Moved counterpart, with the same five member names in the same order.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramConnectionMovedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovedEventArgs", "Connection", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovedEventArgs_Connection_Property")), new DisplayNameAttribute("Connection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovedEventArgs", "OldStartPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovedEventArgs_OldStartPosition_Property")), new DisplayNameAttribute("OldStartPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovedEventArgs", "NewStartPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovedEventArgs_NewStartPosition_Property")), new DisplayNameAttribute("NewStartPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovedEventArgs", "OldEndPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovedEventArgs_OldEndPosition_Property")), new DisplayNameAttribute("OldEndPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionMovedEventArgs", "NewEndPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionMovedEventArgs_NewEndPosition_Property")), new DisplayNameAttribute("NewEndPosition")});
// The node Resizing and Resized event-argument types register Node, OldSize, NewSize, OldPosition
// and NewPosition, so they record position as well as size.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramNodeResizingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizingEventArgs", "Node", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizingEventArgs_Node_Property")), new DisplayNameAttribute("Node")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizingEventArgs", "OldSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizingEventArgs_OldSize_Property")), new DisplayNameAttribute("OldSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizingEventArgs", "NewSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizingEventArgs_NewSize_Property")), new DisplayNameAttribute("NewSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizingEventArgs", "OldPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizingEventArgs_OldPosition_Property")), new DisplayNameAttribute("OldPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizingEventArgs", "NewPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizingEventArgs_NewPosition_Property")), new DisplayNameAttribute("NewPosition")});
// This is the Resized counterpart, with the same five member names in the same order.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramNodeResizedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizedEventArgs", "Node", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizedEventArgs_Node_Property")), new DisplayNameAttribute("Node")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizedEventArgs", "OldSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizedEventArgs_OldSize_Property")), new DisplayNameAttribute("OldSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizedEventArgs", "NewSize", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizedEventArgs_NewSize_Property")), new DisplayNameAttribute("NewSize")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizedEventArgs", "OldPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizedEventArgs_OldPosition_Property")), new DisplayNameAttribute("OldPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramNodeResizedEventArgs", "NewPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramNodeResizedEventArgs_NewPosition_Property")), new DisplayNameAttribute("NewPosition")});
// The Connecting and Connected event-argument types register the same eight members in the same
// order: Connection, ConnectionHandleType, OldNode, NewNode, OldPosition,
// OldNodeConnectionPointName, NewPosition and NewNodeConnectionPointName. Each is an independent
// entry.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", "Connection", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectingEventArgs_Connection_Property")), new DisplayNameAttribute("Connection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", "ConnectionHandleType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectingEventArgs_ConnectionHandleType_Property")), new DisplayNameAttribute("ConnectionHandleType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", "OldNode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectingEventArgs_OldNode_Property")), new DisplayNameAttribute("OldNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", "NewNode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectingEventArgs_NewNode_Property")), new DisplayNameAttribute("NewNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", "OldPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectingEventArgs_OldPosition_Property")), new DisplayNameAttribute("OldPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", "OldNodeConnectionPointName", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectingEventArgs_OldNodeConnectionPointName_Property")), new DisplayNameAttribute("OldNodeConnectionPointName")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", "NewPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectingEventArgs_NewPosition_Property")), new DisplayNameAttribute("NewPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectingEventArgs", "NewNodeConnectionPointName", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectingEventArgs_NewNodeConnectionPointName_Property")), new DisplayNameAttribute("NewNodeConnectionPointName")});
// This is the Connected counterpart, with keys prefixed DiagramConnectionConnectedEventArgs_.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", "Connection", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectedEventArgs_Connection_Property")), new DisplayNameAttribute("Connection")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", "ConnectionHandleType", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectedEventArgs_ConnectionHandleType_Property")), new DisplayNameAttribute("ConnectionHandleType")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", "OldNode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectedEventArgs_OldNode_Property")), new DisplayNameAttribute("OldNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", "NewNode", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectedEventArgs_NewNode_Property")), new DisplayNameAttribute("NewNode")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", "OldPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectedEventArgs_OldPosition_Property")), new DisplayNameAttribute("OldPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", "OldNodeConnectionPointName", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectedEventArgs_OldNodeConnectionPointName_Property")), new DisplayNameAttribute("OldNodeConnectionPointName")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", "NewPosition", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectedEventArgs_NewPosition_Property")), new DisplayNameAttribute("NewPosition")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramConnectionConnectedEventArgs", "NewNodeConnectionPointName", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramConnectionConnectedEventArgs_NewNodeConnectionPointName_Property")), new DisplayNameAttribute("NewNodeConnectionPointName")});
// The edit-mode Entering, Entered, Exiting and Exited event-argument types, registered in that
// order, each register only Item, under keys such as
// DiagramEditModeEnteringEventArgs_Item_Property.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramEditModeEnteringEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramEditModeEnteringEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramEditModeEnteringEventArgs", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramEditModeEnteringEventArgs_Item_Property")), new DisplayNameAttribute("Item")});
// This is the Entered counterpart, registered in the same way.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramEditModeEnteredEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramEditModeEnteredEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramEditModeEnteredEventArgs", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramEditModeEnteredEventArgs_Item_Property")), new DisplayNameAttribute("Item")});
// This is the Exiting counterpart, registered in the same way.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramEditModeExitingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramEditModeExitingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramEditModeExitingEventArgs", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramEditModeExitingEventArgs_Item_Property")), new DisplayNameAttribute("Item")});
// This is the Exited counterpart, registered in the same way.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramEditModeExitedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramEditModeExitedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramEditModeExitedEventArgs", "Item", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramEditModeExitedEventArgs_Item_Property")), new DisplayNameAttribute("Item")});
// The Executing and Executed command event-argument types each register Command and
// CommandParameter.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramCommandExecutingEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommandExecutingEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommandExecutingEventArgs", "Command", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommandExecutingEventArgs_Command_Property")), new DisplayNameAttribute("Command")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommandExecutingEventArgs", "CommandParameter", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommandExecutingEventArgs_CommandParameter_Property")), new DisplayNameAttribute("CommandParameter")});
// This is the Executed counterpart, with keys prefixed DiagramCommandExecutedEventArgs_.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramCommandExecutedEventArgs");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommandExecutedEventArgs", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommandExecutedEventArgs", "Command", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommandExecutedEventArgs_Command_Property")), new DisplayNameAttribute("Command")});
DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramCommandExecutedEventArgs", "CommandParameter", 
new Attribute[] { new DescriptionAttribute(SR.GetString("DiagramCommandExecutedEventArgs_CommandParameter_Property")), new DisplayNameAttribute("CommandParameter")});
// The connection handle primitive gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DiagramConnectionHandle");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DiagramConnectionHandle", new Attribute[] { browsable });
// This block registers one member, FallbackFontFamily, keyed
// FallbackFontFamilyConverter_FallbackFontFamily_Property. The two converters after it register no
// members.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.FallbackFontFamilyConverter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.FallbackFontFamilyConverter", new Attribute[] { browsable });DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.FallbackFontFamilyConverter", "FallbackFontFamily", 
new Attribute[] { new DescriptionAttribute(SR.GetString("FallbackFontFamilyConverter_FallbackFontFamily_Property")), new DisplayNameAttribute("FallbackFontFamily")});
// The brush-to-color converter gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.SolidColorBrushToColorConverter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.SolidColorBrushToColorConverter", new Attribute[] { browsable });
// The collection-to-string converter gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.Controls.Charts.Primitives.DoubleCollectionToStringConverter");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Primitives.DoubleCollectionToStringConverter", new Attribute[] { browsable });
// Automation peers are in Synetors.AutomationPeers, outside Synetors.Controls.Charts, so
// their registration names start differently. Every peer registers only a type-level attribute.
t = availableAssembly.GetType("Synetors.AutomationPeers.DiagramConnectionAutomationPeer");
// Each peer still builds and registers a browsable attribute with true as the third argument. That
// includes the XamDiagram and XamDiagramToolbox peers, even though those two controls passed
// false.
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.DiagramConnectionAutomationPeer", new Attribute[] { browsable });
// This block registers a type-level attribute only.
t = availableAssembly.GetType("Synetors.AutomationPeers.DiagramItemAutomationPeer");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.DiagramItemAutomationPeer", new Attribute[] { browsable });
// This block registers a type-level attribute only.
t = availableAssembly.GetType("Synetors.AutomationPeers.DiagramNodeAutomationPeer");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.DiagramNodeAutomationPeer", new Attribute[] { browsable });
// XamDiagramAutomationPeer is one of two peers also sent to Utility.AddTelemetryAttributes. t is
// read right after this type-level registration, so no other lookup may be placed between them.
t = availableAssembly.GetType("Synetors.AutomationPeers.XamDiagramAutomationPeer");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.XamDiagramAutomationPeer", new Attribute[] { browsable });
// This is the third of four telemetry calls. Unlike the two control blocks, no member
// registrations follow for the peers.
Utility.AddTelemetryAttributes(builder, t);
// This block follows the same order as the XamDiagram peer: lookup, browsable attribute,
// type-level registration, telemetry.
t = availableAssembly.GetType("Synetors.AutomationPeers.XamDiagramToolboxAutomationPeer");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.XamDiagramToolboxAutomationPeer", new Attribute[] { browsable });
// This is the fourth and last telemetry call, for XamDiagramToolboxAutomationPeer; the remaining
// peers and DiagramToolboxItemsPanel get none.
Utility.AddTelemetryAttributes(builder, t);
// This peer gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.AutomationPeers.DiagramOptionsPaneAutomationPeer");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.DiagramOptionsPaneAutomationPeer", new Attribute[] { browsable });
// This peer also gets only a type-level attribute.
t = availableAssembly.GetType("Synetors.AutomationPeers.DiagramToolboxCategoryItemAutomationPeer");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.DiagramToolboxCategoryItemAutomationPeer", new Attribute[] { browsable });
// DiagramToolboxItemsPanel is back in Synetors.Controls.Charts after the peer group. It gets only
// a type-level attribute and is the last type in the fixed list.
t = availableAssembly.GetType("Synetors.Controls.Charts.DiagramToolboxItemsPanel");
browsable = ConstructToolboxBrowsableAttribute(isInVS, isSskoWebHelpPluginUsed, true, false, !string.IsNullOrEmpty(""));
					DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.DiagramToolboxItemsPanel", new Attribute[] { browsable });

                // The class's own AddCustomAttributes, which takes only the builder, runs after
                // all 107 types, so whatever it adds goes into the same builder and the same
                // table. It is distinct from the DesignMetadataHelper.AddCustomAttributes
                // overloads used above, which also take names and attribute arrays.
                AddCustomAttributes(builder);

                // CreateTable turns everything the builder holds into the table the designer
                // receives. Because each read starts a fresh builder, the returned table reflects
                // the host checks made at the start of the same read.
                return builder.CreateTable();
            }
        }        
        #endregion
        
    }
}
