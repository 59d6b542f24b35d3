/*
 * Builds the design-time attribute table that a designer host reads for the org chart control
 * library, by registering toolbox visibility, descriptions, display names and property-grid
 * categories for types named by their full names in the XamOrgChart assembly. The AttributeTable
 * getter works out two flags on each call: whether the process is devenv.exe, and whether the
 * design assembly exposes a ToolboxBrowsableBehavior enum. It passes both flags to
 * ConstructToolboxBrowsableAttribute for each type. That helper expresses toolbox visibility in
 * one of three ways: a reflected enum-based attribute, the fixed Yes/No attribute, or a Yes/No
 * choice made by the caller outside Visual Studio. Every attribute goes into one
 * AttributeTableBuilder, and the table is created only after the last registration, so any new
 * registration must come before the final CreateTable call. The only shared state is the static
 * behavior-type lookup and the three byte values, which the shown code reads but never writes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Policy;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Interaction;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

namespace Synetors.Controls.Maps.XamOrgChartDesign
{
	/// <summary>
	/// Summary description for XamOrgChartMetadata.cs
	/// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        // 0 - CanAddDontHide / CanBeAdded
        // 1 - CanAddHide / AddedByDefault
        // 2 - CannotAddHide / Disabled
        static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
        /// <summary>
        /// Each of these bytes becomes an enum member through Enum.ToObject in
        /// ConstructToolboxBrowsableAttribute, so the member chosen is whichever
        /// ToolboxBrowsableBehavior member has that underlying number; the field names play no part
        /// in the match. This one is used only when a type is hidden from the toolbox but may still
        /// be added by hand, a case no registration below requests.
        /// </summary>
        static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
        /// <summary>
        /// Used when a type is hidden and cannot be added by hand. Every type registered below
        /// except XamOrgChart passes hideFromToolbox true and couldBeAddedToToolboxManually false,
        /// so inside Visual Studio, when the behavior enum is present, each of those types gets
        /// this value.
        /// </summary>
        static byte _toolBoxBrowsableBehaviur_Disabled = 2;

        // roughly - ToolboxBrowsableBehavior.CanBeAdded or ToolboxBrowsableBehavior.AddedByDefault or ToolboxBrowsableBehavior.Disabled
        internal static System.Type ToolboxBrowsableBehaviorType = typeof(Microsoft.Windows.Design.ToolboxBrowsableAttribute)
                                                                .Assembly
                                                                .GetExportedTypes()
                                                                .FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");
        #region IProvideAttributeTable Members

        /// <summary>
        /// Picks the toolbox visibility attribute for one type. The branches are tried in order:
        /// enum-based behavior (Visual Studio with the enum present), plain Yes/No from
        /// hideFromToolbox (Visual Studio without the enum), then Yes/No from shouldAddIfNotVS (any
        /// other host). Outside Visual Studio, hideFromToolbox and couldBeAddedToToolboxManually
        /// are ignored. Trace for XamOrgChart in devenv.exe without the enum: hideFromToolbox is
        /// false, so the second branch returns ToolboxBrowsableAttribute.Yes.
        /// </summary>
        static private Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            // Stays null only if the first branch runs and enumValue is null; every other path
            // assigns one of the static Yes/No instances.
            Attribute attribute = null;
            // Boxed ToolboxBrowsableBehavior member; it is held as object because the enum type is
            // known only as a runtime Type, found by name in the static
            // ToolboxBrowsableBehaviorType lookup.
            object enumValue = null;

            // supportsToolboxBrowsableBehavior is true only when ToolboxBrowsableBehaviorType was
            // found. That matters because Enum.ToObject below needs a non-null enum type. The isVS
            // check makes hosts other than devenv.exe fall through to the last branch even when
            // the enum exists.
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // Checked first because it is the narrower case. If it came after the plain
                // hideFromToolbox test, a hidden type that may be added by hand would get the
                // disabled value instead.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    // Enum.ToObject converts the byte to the enum's underlying type and boxes it
                    // as the enum. A number that matches no declared member still yields a boxed
                    // value rather than an error.
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                }
                else if (hideFromToolbox)
                {
                    // Reached for every type registered here except XamOrgChart: hideFromToolbox
                    // is true and couldBeAddedToToolboxManually is false in all of those calls.
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                }
                else
                {
                    // Reached when hideFromToolbox is false, whatever
                    // couldBeAddedToToolboxManually is; in the shown calls only XamOrgChart gets
                    // here.
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                }

                // The attribute is built only from a value that was actually produced; if
                // enumValue stayed null, the method returns null from this branch.
                if (enumValue != null)
                {
                    // Activator picks the ToolboxBrowsableAttribute constructor whose parameter
                    // type matches the runtime type of the boxed enum. If no public constructor
                    // accepts it, CreateInstance throws MissingMethodException, and the exception
                    // leaves the AttributeTable getter unhandled.
                    attribute = (Attribute)Activator.CreateInstance(
                                                            typeof(ToolboxBrowsableAttribute), new object[] { enumValue });
                }
            }
            else if (isVS)
            {
                // Visual Studio without the behavior enum has only the two-state form, so
                // couldBeAddedToToolboxManually cannot be expressed here and is dropped.
                attribute = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                // Any host other than devenv.exe. Callers pass !string.IsNullOrEmpty of an asset
                // library string: the literal "" gives No, and an SR lookup gives Yes only if the
                // resource text is non-empty.
                attribute = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }
            // The result goes straight into an Attribute array for
            // DesignMetadataHelper.AddCustomAttributes, so a null here would be passed on as a
            // null array element.
            return attribute;
        }

        /// <summary>
        /// Implements IProvideAttributeTable. Each read builds a new AttributeTableBuilder, repeats
        /// every lookup and registration, and returns a fresh table; nothing is cached between
        /// reads, so the host-detection and SendWebRequest steps run again on every access.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // The suppression covers only this getter, which calls Process and reflection APIs.
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
            get
            {
                // string.Equals(string) is an ordinal, case-sensitive comparison, so only a main
                // module named exactly "devenv.exe" counts as Visual Studio; any other casing or
                // designer host takes the non-VS paths in ConstructToolboxBrowsableAttribute.
                bool isVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // Reads the static lookup done once when the class is first initialized. It scans
                // the exported types of the assembly holding ToolboxBrowsableAttribute for a type
                // named ToolboxBrowsableBehavior, and FirstOrDefault leaves it null when there is
                // none, which turns this flag false.
                bool supportsToolboxBrowsabilityBehavior = ToolboxBrowsableBehaviorType != null;

                // One builder collects all registrations below; CreateTable at the end turns them
                // into the table, so every AddCustomAttributes call has to run before that return.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                // The bottom assembly (the one we are building metadata for) 
                Type type = typeof(XamOrgChart);
                // The control assembly is reached through the compile-time XamOrgChart reference,
                // and each later assembly.GetType call resolves a full type name inside it.
                Assembly assembly = type.Assembly;

                // the toolbix behavior attribute will be applied to all available classes                                
                Attribute toolboxBrowsabilityAttribute = null;

                // Runs before any metadata is registered, with the control assembly and a fixed
                // label; its return value, if any, is not used, and any exception it raises ends
                // the getter before a table is built.
                Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));

                #region Augment Metatada

                
                #region XamOrgChart classes
                // Assembly.GetType(string) returns null rather than throwing when the name is not
                // found. The registrations below still address the type by its name string.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodesPanel");
                // Hidden from the toolbox, not addable by hand, and an empty string for the non-VS
                // flag, so every host gets a hiding attribute: the disabled behavior value in
                // Visual Studio with the enum, otherwise ToolboxBrowsableAttribute.No.
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                // Type-level overload: the attributes attach to the class named by the string, so
                // renaming the class in the control assembly means updating this string as well as
                // the GetType name above.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodesPanel", new Attribute[] { toolboxBrowsabilityAttribute });
                #endregion
                #region provides information about node selections
                // Event-args types get the same hidden, not-addable toolbox treatment as the
                // panel, plus descriptions for their public properties.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeSelectionEventArgs");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeSelectionEventArgs", new Attribute[] { toolboxBrowsabilityAttribute });
                // Member-level overload: the property name string must match the real member name.
                // The description text comes from an SR resource keyed
                // TypeName_PropertyName_Property, and the display name repeats the member name
                // unchanged.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeSelectionEventArgs", "OriginalSelectedNodes", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeSelectionEventArgs_OriginalSelectedNodes_Property")), new DisplayNameAttribute("OriginalSelectedNodes") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeSelectionEventArgs", "CurrentSelectedNodes", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeSelectionEventArgs_CurrentSelectedNodes_Property")), new DisplayNameAttribute("CurrentSelectedNodes") });
                #endregion
                #region NodeLayoutCollection - XmalNodeLayoutCollection usre class to inherit from
                // Registered only for toolbox visibility; no member descriptions are added for
                // this collection type.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeLayoutCollection");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayoutCollection", new Attribute[] { toolboxBrowsabilityAttribute });
                #endregion
                #region provides information about mouse events.
                // Same flag pattern as the other event-args types: hidden everywhere, with the
                // non-VS flag fed from an empty literal.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeMouseEventArgs");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeMouseEventArgs", new Attribute[] { toolboxBrowsabilityAttribute });
                // The key starts with this type's own name, so it differs from the key for the
                // same-named MouseEventArgs member on the click and wheel event-args types.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeMouseEventArgs", "MouseEventArgs", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeMouseEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs") });
                #endregion
                #region provides information abot a node event.
                // Registers only the Node property of this event-args type; any other public
                // members keep whatever designer metadata they already have.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeEventArgs");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeEventArgs", new Attribute[] { toolboxBrowsabilityAttribute });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeEventArgs", "Node", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeEventArgs_Node_Property")), new DisplayNameAttribute("Node") });
                #endregion
                #region provide data about a node click event
                // The click event-args type follows the mouse event-args pattern, with its own
                // resource key for MouseEventArgs.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeClickEventArgs");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeClickEventArgs", new Attribute[] { toolboxBrowsabilityAttribute });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeClickEventArgs", "MouseEventArgs", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeClickEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs") });
                #endregion
                #region used to define layout properties for nodes of a specific type or nodes with the same key
                // The node layout type gets the most member registrations of the hidden types;
                // each one below pairs an SR description with a display name equal to the property
                // name.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeLayout");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", new Attribute[] { toolboxBrowsabilityAttribute });
                // NodeLayouts is registered on the layout type itself as well as on XamOrgChart
                // further down, each with its own resource key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "NodeLayouts", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_NodeLayouts_Property")), new DisplayNameAttribute("NodeLayouts") });
                // Key and TargetTypeName are registered one after another, with separate
                // descriptions for each.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "Key", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_Key_Property")), new DisplayNameAttribute("Key") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "TargetTypeName", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_TargetTypeName_Property")), new DisplayNameAttribute("TargetTypeName") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "DisplayMemberPath", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "ItemTemplate", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "ExpansionIndicatorVisibility", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "ExpansionIndicatorStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "NodeStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "AllowToolTips", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "ToolTipPath", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ToolTipPath_Property")), new DisplayNameAttribute("ToolTipPath") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "ToolTipContentTemplate", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "HorizontalNodeBuffer", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_HorizontalNodeBuffer_Property")), new DisplayNameAttribute("HorizontalNodeBuffer") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "VerticalNodeBuffer", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_VerticalNodeBuffer_Property")), new DisplayNameAttribute("VerticalNodeBuffer") });
                // Last member registration for the layout type; none of these node layout members
                // get a category, so their grouping is left to the host.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeLayout", "ExcludeProperties", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ExcludeProperties_Property")), new DisplayNameAttribute("ExcludeProperties") });
                #endregion
                #region dat a about a mouse wheel event.
                // The mouse wheel event-args type follows the same pattern as the other mouse
                // event types.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeMouseWheelEventArgs");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeMouseWheelEventArgs", new Attribute[] { toolboxBrowsabilityAttribute });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeMouseWheelEventArgs", "MouseEventArgs", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeMouseWheelEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs") });
                #endregion
                #region represents a node in the orgchart
                // The node model type is hidden from the toolbox like the other supporting types;
                // its members below get descriptions only, with no category.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNode");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", new Attribute[] { toolboxBrowsabilityAttribute });
                // ParentNode, Level, IsExpanded and the following members each need a matching SR
                // key; a missing resource affects only that member's description text.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "ParentNode", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_ParentNode_Property")), new DisplayNameAttribute("ParentNode") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "Level", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_Level_Property")), new DisplayNameAttribute("Level") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "IsExpanded", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "Control", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_Control_Property")), new DisplayNameAttribute("Control") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "Data", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_Data_Property")), new DisplayNameAttribute("Data") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "NodeLayout", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "OrgChart", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_OrgChart_Property")), new DisplayNameAttribute("OrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "ChildNodes", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_ChildNodes_Property")), new DisplayNameAttribute("ChildNodes") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "Style", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_Style_Property")), new DisplayNameAttribute("Style") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "ExpansionIndicatorVisibility", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "ExpansionIndicatorStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle") });
                // IsSelected is the last node member registered; node properties left out of this
                // list get no added description.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNode", "IsSelected", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNode_IsSelected_Property")), new DisplayNameAttribute("IsSelected") });
                #endregion
                #region provides information for the NodeLayoutAssigned event.
                // Event-args type for node layout assignment, registered for its NodeLayout and
                // DataType properties.
                type = assembly.GetType("Synetors.Controls.Maps.NodeLayoutAssignedEventArgs");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NodeLayoutAssignedEventArgs", new Attribute[] { toolboxBrowsabilityAttribute });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NodeLayoutAssignedEventArgs", "NodeLayout", new Attribute[] { new DescriptionAttribute(SR.GetString("NodeLayoutAssignedEventArgs_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NodeLayoutAssignedEventArgs", "DataType", new Attribute[] { new DescriptionAttribute(SR.GetString("NodeLayoutAssignedEventArgs_DataType_Property")), new DisplayNameAttribute("DataType") });
                #endregion
                #region represents a collection of nodes.
                // The selected-nodes collection registers only its OrgChart property beyond
                // toolbox visibility.
                type = assembly.GetType("Synetors.Controls.Maps.SelectedOrgChartNodesCollection");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SelectedOrgChartNodesCollection", new Attribute[] { toolboxBrowsabilityAttribute });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SelectedOrgChartNodesCollection", "OrgChart", new Attribute[] { new DescriptionAttribute(SR.GetString("SelectedOrgChartNodesCollection_OrgChart_Property")), new DisplayNameAttribute("OrgChart") });
                #endregion
                #region Display organizational information in the form of collapsible tree.
                // This GetType result is used below by Utility.AddTelemetryAttributes; if the name
                // were not found, that call would receive null.
                type = assembly.GetType("Synetors.Controls.Maps.XamOrgChart");
                // The only call with hideFromToolbox false. In Visual Studio this yields the
                // behavior value 0 or ToolboxBrowsableAttribute.Yes; elsewhere the control is
                // shown only when the XamOrgChartAssetLibrary resource string is non-empty.
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, false, false, !string.IsNullOrEmpty(SR.GetString("XamOrgChartAssetLibrary")));
                // Besides visibility, the control gets a ToolboxCategoryAttribute whose text is
                // that same asset library resource, so the shown/hidden decision outside Visual
                // Studio and the category name come from one string.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", new Attribute[] { 
                    toolboxBrowsabilityAttribute, 
                    new ToolboxCategoryAttribute(SR.GetString("XamOrgChartAssetLibrary"))
                });
                // Called after the type-level attributes and before the member attributes, with
                // the same builder, so whatever it adds goes into the same table.
                Utility.AddTelemetryAttributes(builder, type);
                // Unlike the hidden types, every XamOrgChart property also gets a category from
                // DesignMetadataHelper.CreateCategory, built from the XamOrgChart_Properties
                // resource and the type name, so all of them share one group in the property grid.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ItemsSource", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ItemsSource_Property")),
                    new DisplayNameAttribute("ItemsSource"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // The Line properties (Line, LineThickness, LineEffect, cap size and caps) each
                // follow the same description, display name and category pattern.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "Line", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_Line_Property")),
                    new DisplayNameAttribute("Line"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "LineThickness", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_LineThickness_Property")),
                    new DisplayNameAttribute("LineThickness"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "LineEffect", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_LineEffect_Property")),
                    new DisplayNameAttribute("LineEffect"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "LineCapSize", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_LineCapSize_Property")),
                    new DisplayNameAttribute("LineCapSize"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "LineStartCap", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_LineStartCap_Property")),
                    new DisplayNameAttribute("LineStartCap"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "LineEndCap", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_LineEndCap_Property")),
                    new DisplayNameAttribute("LineEndCap"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // GlobalNodeLayouts and NodeLayouts are registered as separate properties with
                // separate descriptions; the layout type registered earlier carries its own
                // NodeLayouts entry too.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "GlobalNodeLayouts", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_GlobalNodeLayouts_Property")),
                    new DisplayNameAttribute("GlobalNodeLayouts"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "NodeLayouts", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_NodeLayouts_Property")),
                    new DisplayNameAttribute("NodeLayouts"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // MaxDepth and ActualDepth are registered in the same way; the attribute lists do
                // not show whether either property is read-only.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "MaxDepth", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_MaxDepth_Property")),
                    new DisplayNameAttribute("MaxDepth"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ActualDepth", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ActualDepth_Property")),
                    new DisplayNameAttribute("ActualDepth"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // SelectedNodes and RootNode follow; the description keys keep the
                // XamOrgChart_Name_Property form.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "SelectedNodes", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_SelectedNodes_Property")),
                    new DisplayNameAttribute("SelectedNodes"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "RootNode", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_RootNode_Property")),
                    new DisplayNameAttribute("RootNode"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // DisplayMemberPath through ToolTipContentTemplate repeat member names also
                // registered on the node layout type, but each set is keyed by its own type name,
                // so the two sets do not collide.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "DisplayMemberPath", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_DisplayMemberPath_Property")),
                    new DisplayNameAttribute("DisplayMemberPath"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ItemTemplate", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ItemTemplate_Property")),
                    new DisplayNameAttribute("ItemTemplate"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "NodeStyle", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_NodeStyle_Property")),
                    new DisplayNameAttribute("NodeStyle"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ExpansionIndicatorStyle", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ExpansionIndicatorStyle_Property")),
                    new DisplayNameAttribute("ExpansionIndicatorStyle"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ExpansionIndicatorVisibility", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ExpansionIndicatorVisibility_Property")),
                    new DisplayNameAttribute("ExpansionIndicatorVisibility"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "AllowToolTips", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_AllowToolTips_Property")),
                    new DisplayNameAttribute("AllowToolTips"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ToolTipPath", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipPath_Property")),
                    new DisplayNameAttribute("ToolTipPath"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ToolTipContentTemplate", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipContentTemplate_Property")),
                    new DisplayNameAttribute("ToolTipContentTemplate"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // The buffer properties repeat the names registered on the layout type, with
                // XamOrgChart-prefixed resource keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "HorizontalNodeBuffer", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_HorizontalNodeBuffer_Property")),
                    new DisplayNameAttribute("HorizontalNodeBuffer"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "VerticalNodeBuffer", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_VerticalNodeBuffer_Property")),
                    new DisplayNameAttribute("VerticalNodeBuffer"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // Arrangement, flow direction and selection type settings are grouped under the
                // same XamOrgChart category as everything else.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "NodeArrangementStrategy", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_NodeArrangementStrategy_Property")),
                    new DisplayNameAttribute("NodeArrangementStrategy"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "NodeFlowDirection", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_NodeFlowDirection_Property")),
                    new DisplayNameAttribute("NodeFlowDirection"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "SelectionType", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_SelectionType_Property")),
                    new DisplayNameAttribute("SelectionType"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ToolTipStyle", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipStyle_Property")),
                    new DisplayNameAttribute("ToolTipStyle"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // The category call here has the same arguments as its neighbours; the missing
                // space makes no difference to the result.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "InitialTreeDepth", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_InitialTreeDepth_Property")),
                    new DisplayNameAttribute("InitialTreeDepth"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"),"Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "LevelsToExpand", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_LevelsToExpand_Property")),
                    new DisplayNameAttribute("LevelsToExpand"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // The drag stroke properties (stroke, thickness, dash array) are registered one
                // per call with the shared category.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "DragStroke", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_DragStroke_Property")),
                    new DisplayNameAttribute("DragStroke"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "DragStrokeThickness", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_DragStrokeThickness_Property")),
                    new DisplayNameAttribute("DragStrokeThickness"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "DragStrokeDashArray", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_DragStrokeDashArray_Property")),
                    new DisplayNameAttribute("DragStrokeDashArray"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // Zoom limits are registered here, and the current ZoomLevel is registered last in
                // this region.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "MinimumZoomLevel", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_MinimumZoomLevel_Property")),
                    new DisplayNameAttribute("MinimumZoomLevel"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "MaximumZoomLevel", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_MaximumZoomLevel_Property")),
                    new DisplayNameAttribute("MaximumZoomLevel"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // The overview-plus-detail pane group covers alignment in both directions,
                // visibility and style, each registered as its own property.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "HorizontalOverviewPlusDetailPaneAlignment", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_HorizontalOverviewPlusDetailPaneAlignment_Property")),
                    new DisplayNameAttribute("HorizontalOverviewPlusDetailPaneAlignment"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "VerticalOverviewPlusDetailPaneAlignment", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_VerticalOverviewPlusDetailPaneAlignment_Property")),
                    new DisplayNameAttribute("VerticalOverviewPlusDetailPaneAlignment"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "OverviewPlusDetailPaneVisibility", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_OverviewPlusDetailPaneVisibility_Property")),
                    new DisplayNameAttribute("OverviewPlusDetailPaneVisibility"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "OverviewPlusDetailPaneStyle", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_OverviewPlusDetailPaneStyle_Property")),
                    new DisplayNameAttribute("OverviewPlusDetailPaneStyle"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // WindowRect, PreviewRect, PreviewBrush and WorldRect are registered in sequence,
                // each with its own description key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "WindowRect", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_WindowRect_Property")),
                    new DisplayNameAttribute("WindowRect"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "PreviewRect", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_PreviewRect_Property")),
                    new DisplayNameAttribute("PreviewRect"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "PreviewBrush", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_PreviewBrush_Property")),
                    new DisplayNameAttribute("PreviewBrush"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "WorldRect", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_WorldRect_Property")),
                    new DisplayNameAttribute("WorldRect"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });
                // Final XamOrgChart member registration; any later property added to the control
                // needs its own call here and a matching SR resource to appear with a description.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChart", "ZoomLevel", new Attribute[] {
                    new DescriptionAttribute(SR.GetString("XamOrgChart_ZoomLevel_Property")),
                    new DisplayNameAttribute("ZoomLevel"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChart_Properties"), "Synetors.Controls.Maps.XamOrgChart") });

                #endregion
                #region provides the node for the ExpansionIndicatorControl.
                // The node control is the second type given a toolbox category, taken from the
                // supporting-controls asset library resource.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeControl");
                // hideFromToolbox is true, so in Visual Studio it is hidden; outside Visual Studio
                // it is shown only when the XamOrgChartSupportingControlsAssetLibrary resource
                // string is non-empty, the same string that names its category.
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamOrgChartSupportingControlsAssetLibrary")));
                // Visibility and category are registered in one call, so both attach to the same
                // type entry in the builder.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeControl", new Attribute[] { toolboxBrowsabilityAttribute,
                    new ToolboxCategoryAttribute(SR.GetString("XamOrgChartSupportingControlsAssetLibrary"))
                });
                // Only the Node property of the node control gets a description.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeControl", "Node", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeControl_Node_Property")), new DisplayNameAttribute("Node") });
                #endregion
                #region Defines the UI Automation client interface for themes.
                // The chart automation peer is hidden in every host, with the non-VS flag fed from
                // an empty literal.
                type = assembly.GetType("Synetors.Controls.Maps.XamOrgChartAutomationPeer");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChartAutomationPeer", new Attribute[] { toolboxBrowsabilityAttribute });
                // The second telemetry registration, given the looked-up automation peer type;
                // like the XamOrgChart call, it receives null if that name is not found.
                Utility.AddTelemetryAttributes(builder, type);
                // The automation peer members get their own category from the
                // XamOrgChartAutomationPeer_Properties resource, separate from the control's
                // category.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChartAutomationPeer", "XamOrgChart", new Attribute[] { new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_XamOrgChart_Property")), new DisplayNameAttribute("XamOrgChart"), DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChartAutomationPeer_Properties"), "Synetors.Controls.Maps.XamOrgChartAutomationPeer") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChartAutomationPeer", "CanSelectMultiple", new Attribute[] { new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_CanSelectMultiple_Property")), new DisplayNameAttribute("CanSelectMultiple"), DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChartAutomationPeer_Properties"), "Synetors.Controls.Maps.XamOrgChartAutomationPeer") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamOrgChartAutomationPeer", "IsSelectionRequired", new Attribute[] { new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_IsSelectionRequired_Property")), new DisplayNameAttribute("IsSelectionRequired"), DesignMetadataHelper.CreateCategory(SR.GetString("XamOrgChartAutomationPeer_Properties"), "Synetors.Controls.Maps.XamOrgChartAutomationPeer") });
                #endregion
                #region Defines the UI Automation client interface for themes.
                // The node automation peer is registered like the chart peer but with no category
                // and no telemetry call.
                type = assembly.GetType("Synetors.Controls.Maps.OrgChartNodeAutomationPeer");
                toolboxBrowsabilityAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsabilityBehavior, true, false, !string.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeAutomationPeer", new Attribute[] { toolboxBrowsabilityAttribute });
                // IsSelected, SelectionContainer, ExpandCollapseState and IsExpanded are described
                // one per call, keyed by this peer's type name.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeAutomationPeer", "IsSelected", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_IsSelected_Property")), new DisplayNameAttribute("IsSelected") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeAutomationPeer", "SelectionContainer", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_SelectionContainer_Property")), new DisplayNameAttribute("SelectionContainer") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeAutomationPeer", "ExpandCollapseState", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_ExpandCollapseState_Property")), new DisplayNameAttribute("ExpandCollapseState") });
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OrgChartNodeAutomationPeer", "IsExpanded", new Attribute[] { new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded") });
                #endregion

                #endregion

                // Builds the table from every registration collected above; the getter returns it
                // directly and keeps no reference to it or to the builder.
                return builder.CreateTable();
            }
        }

        #endregion
    }
}
