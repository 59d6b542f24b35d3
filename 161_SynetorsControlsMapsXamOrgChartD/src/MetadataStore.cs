/*
 * Builds the design-time metadata table that a designer host reads to attach toolbox, description,
 * display-name and category attributes to the org chart library's types. The AttributeTable getter
 * first checks whether the current process is devenv.exe. It then looks up each type by full name
 * in the assembly that holds XamOrgChart and adds type-level and member-level attributes to one
 * AttributeTableBuilder. Finally it turns the builder into a table. The host check decides which
 * types may show in the toolbox: the chart itself, one supporting node control, and a set of
 * helper types whose condition never passes. Nothing is cached, so every read of the property
 * repeats the whole build.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Synetors.Controls.Maps;
using Microsoft.Windows.Design.Model;
namespace Synetors.Controls.Maps.XamOrgChartDesign
{
    /// <summary>
    /// Implements IProvideAttributeTable, so the designer framework can ask it for the table. The
    /// class has no fields, so the only state is what the getter builds in its own locals.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Each get creates a new builder, reads the process name again and returns a newly created
        /// table. Two reads give two separate tables built the same way.
        /// </summary>
        public AttributeTable AttributeTable
        {
			get
			{
				// String.Equals here is ordinal and case-sensitive, so only a main module named
				// exactly devenv.exe counts as Visual Studio. Nothing in this getter catches an
				// exception thrown while reading Process.MainModule.
				bool HostIsVisualStudio = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
				
				// Instantiate a table builder.
				AttributeTableBuilder builder = new AttributeTableBuilder();

				// The typeof reference is the one compile-time link to the control library. Every
				// other type below is found by name in this same assembly, so each name must be a
				// type that lives there.
				Type controlType = typeof(XamOrgChart);

				Assembly controlAssembly = controlType.Assembly;
				
				// Assembly.GetType(string) takes a namespace-qualified name and returns null when
				// no such type exists. A renamed or moved class therefore gives null here instead
				// of a compile error.
				Type OrgChartNodesPanelType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodesPanel" );
				// String.IsNullOrEmpty(null) is always true, so its negation is false and the
				// whole argument is false whatever HostIsVisualStudio holds. Example: inside
				// devenv.exe, !true && !true gives false; in any other host, !false && !true still
				// gives false. Every helper type below that uses this expression is marked as not
				// browsable in every host.
				builder.AddCustomAttributes(OrgChartNodesPanelType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				// The event-args types get the same always-false toolbox attribute before their
				// members are described.
				Type OrgChartNodeSelectionEventArgsType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeSelectionEventArgs" );
				builder.AddCustomAttributes(OrgChartNodeSelectionEventArgsType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				// This overload attaches attributes to the member whose name is passed as a
				// string. DisplayNameAttribute repeats that name unchanged. The description text
				// comes from SR.GetString with a key built as TypeName_Member_Property. No
				// CategoryAttribute is added, so unlike the XamOrgChart members these are not put
				// into a named group.
				builder.AddCustomAttributes(OrgChartNodeSelectionEventArgsType, "OriginalSelectedNodes", new DescriptionAttribute(SR.GetString("OrgChartNodeSelectionEventArgs_OriginalSelectedNodes_Property")), new DisplayNameAttribute("OriginalSelectedNodes"));
				builder.AddCustomAttributes(OrgChartNodeSelectionEventArgsType, "CurrentSelectedNodes", new DescriptionAttribute(SR.GetString("OrgChartNodeSelectionEventArgs_CurrentSelectedNodes_Property")), new DisplayNameAttribute("CurrentSelectedNodes"));
				// The layout collection only gets the toolbox attribute; none of its members are
				// described.
				Type OrgChartNodeLayoutCollectionType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeLayoutCollection" );
				builder.AddCustomAttributes(OrgChartNodeLayoutCollectionType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				// Several args types below each expose a member named MouseEventArgs. Each gets
				// its own key prefixed with the owning type, so their description texts can
				// differ.
				Type OrgChartNodeMouseEventArgsType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeMouseEventArgs" );
				builder.AddCustomAttributes(OrgChartNodeMouseEventArgsType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				builder.AddCustomAttributes(OrgChartNodeMouseEventArgsType, "MouseEventArgs", new DescriptionAttribute(SR.GetString("OrgChartNodeMouseEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
				// Only the Node member of this args type is described.
				Type OrgChartNodeEventArgsType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeEventArgs" );
				builder.AddCustomAttributes(OrgChartNodeEventArgsType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				builder.AddCustomAttributes(OrgChartNodeEventArgsType, "Node", new DescriptionAttribute(SR.GetString("OrgChartNodeEventArgs_Node_Property")), new DisplayNameAttribute("Node"));
				// Same pattern as the mouse args above: the type is hidden, and its MouseEventArgs
				// member gets a key with its own prefix.
				Type OrgChartNodeClickEventArgsType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeClickEventArgs" );
				builder.AddCustomAttributes(OrgChartNodeClickEventArgsType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				builder.AddCustomAttributes(OrgChartNodeClickEventArgsType, "MouseEventArgs", new DescriptionAttribute(SR.GetString("OrgChartNodeClickEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
				// Many OrgChartNodeLayout member names match XamOrgChart members
				// (DisplayMemberPath, ItemTemplate, NodeStyle, the tooltip and buffer members).
				// The type-name prefix in each key keeps their descriptions separate from the
				// chart's.
				Type OrgChartNodeLayoutType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeLayout" );
				builder.AddCustomAttributes(OrgChartNodeLayoutType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				// NodeLayouts appears both here and on XamOrgChart. Each registration applies only
				// to the type passed as the first argument.
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "NodeLayouts", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_NodeLayouts_Property")), new DisplayNameAttribute("NodeLayouts"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "Key", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_Key_Property")), new DisplayNameAttribute("Key"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "TargetTypeName", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_TargetTypeName_Property")), new DisplayNameAttribute("TargetTypeName"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "DisplayMemberPath", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "ItemTemplate", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "ExpansionIndicatorVisibility", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "ExpansionIndicatorStyle", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "NodeStyle", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "AllowToolTips", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "ToolTipPath", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ToolTipPath_Property")), new DisplayNameAttribute("ToolTipPath"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "ToolTipContentTemplate", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate"));
				// The horizontal and vertical buffers are registered one after the other with
				// matching keys, one for each direction.
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "HorizontalNodeBuffer", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_HorizontalNodeBuffer_Property")), new DisplayNameAttribute("HorizontalNodeBuffer"));
				builder.AddCustomAttributes(OrgChartNodeLayoutType, "VerticalNodeBuffer", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_VerticalNodeBuffer_Property")), new DisplayNameAttribute("VerticalNodeBuffer"));
				// The mouse-wheel args type uses the same hidden-type and MouseEventArgs-member
				// pattern as the other mouse args.
				Type OrgChartNodeMouseWheelEventArgsType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeMouseWheelEventArgs" );
				builder.AddCustomAttributes(OrgChartNodeMouseWheelEventArgsType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				builder.AddCustomAttributes(OrgChartNodeMouseWheelEventArgsType, "MouseEventArgs", new DescriptionAttribute(SR.GetString("OrgChartNodeMouseWheelEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
				// OrgChartNode is hidden like the other helpers. Its members are all described
				// without a category.
				Type OrgChartNodeType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNode" );
				builder.AddCustomAttributes(OrgChartNodeType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				// ParentNode, ChildNodes and OrgChart are described here like any other members;
				// these attribute calls record text only, not any link between nodes.
				builder.AddCustomAttributes(OrgChartNodeType, "ParentNode", new DescriptionAttribute(SR.GetString("OrgChartNode_ParentNode_Property")), new DisplayNameAttribute("ParentNode"));
				builder.AddCustomAttributes(OrgChartNodeType, "Level", new DescriptionAttribute(SR.GetString("OrgChartNode_Level_Property")), new DisplayNameAttribute("Level"));
				builder.AddCustomAttributes(OrgChartNodeType, "IsExpanded", new DescriptionAttribute(SR.GetString("OrgChartNode_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded"));
				builder.AddCustomAttributes(OrgChartNodeType, "Control", new DescriptionAttribute(SR.GetString("OrgChartNode_Control_Property")), new DisplayNameAttribute("Control"));
				builder.AddCustomAttributes(OrgChartNodeType, "Data", new DescriptionAttribute(SR.GetString("OrgChartNode_Data_Property")), new DisplayNameAttribute("Data"));
				builder.AddCustomAttributes(OrgChartNodeType, "NodeLayout", new DescriptionAttribute(SR.GetString("OrgChartNode_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout"));
				builder.AddCustomAttributes(OrgChartNodeType, "OrgChart", new DescriptionAttribute(SR.GetString("OrgChartNode_OrgChart_Property")), new DisplayNameAttribute("OrgChart"));
				builder.AddCustomAttributes(OrgChartNodeType, "ChildNodes", new DescriptionAttribute(SR.GetString("OrgChartNode_ChildNodes_Property")), new DisplayNameAttribute("ChildNodes"));
				builder.AddCustomAttributes(OrgChartNodeType, "Style", new DescriptionAttribute(SR.GetString("OrgChartNode_Style_Property")), new DisplayNameAttribute("Style"));
				// ExpansionIndicatorVisibility and ExpansionIndicatorStyle on the node use
				// OrgChartNode-prefixed keys, separate from the layout and chart versions.
				builder.AddCustomAttributes(OrgChartNodeType, "ExpansionIndicatorVisibility", new DescriptionAttribute(SR.GetString("OrgChartNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"));
				builder.AddCustomAttributes(OrgChartNodeType, "ExpansionIndicatorStyle", new DescriptionAttribute(SR.GetString("OrgChartNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
				builder.AddCustomAttributes(OrgChartNodeType, "IsSelected", new DescriptionAttribute(SR.GetString("OrgChartNode_IsSelected_Property")), new DisplayNameAttribute("IsSelected"));
				// NodeLayoutAssignedEventArgs gets two described members, NodeLayout and DataType.
				Type NodeLayoutAssignedEventArgsType = controlAssembly.GetType( "Synetors.Controls.Maps.NodeLayoutAssignedEventArgs" );
				builder.AddCustomAttributes(NodeLayoutAssignedEventArgsType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				builder.AddCustomAttributes(NodeLayoutAssignedEventArgsType, "NodeLayout", new DescriptionAttribute(SR.GetString("NodeLayoutAssignedEventArgs_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout"));
				builder.AddCustomAttributes(NodeLayoutAssignedEventArgsType, "DataType", new DescriptionAttribute(SR.GetString("NodeLayoutAssignedEventArgs_DataType_Property")), new DisplayNameAttribute("DataType"));
				// The selected-nodes collection is hidden, and only its OrgChart member is
				// described.
				Type SelectedOrgChartNodesCollectionType = controlAssembly.GetType( "Synetors.Controls.Maps.SelectedOrgChartNodesCollection" );
				builder.AddCustomAttributes(SelectedOrgChartNodesCollectionType, new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));
				builder.AddCustomAttributes(SelectedOrgChartNodesCollectionType, "OrgChart", new DescriptionAttribute(SR.GetString("SelectedOrgChartNodesCollection_OrgChart_Property")), new DisplayNameAttribute("OrgChart"));

				// XamOrgChart
				Type XamOrgChartType = controlAssembly.GetType( "Synetors.Controls.Maps.XamOrgChart" );
			
				// Unlike the helper types, the chart is browsable whenever the host is devenv.exe,
				// and in other hosts only when SR.GetString("XamOrgChartAssetLibrary") returns a
				// non-empty string. Example: outside devenv.exe with an empty value, false ||
				// false gives false; with a non-empty value, false || true gives true. The same
				// string also becomes the ToolboxCategoryAttribute, so both attributes depend on
				// one key.
				builder.AddCustomAttributes(XamOrgChartType,
					new ToolboxBrowsableAttribute(HostIsVisualStudio || !String.IsNullOrEmpty(SR.GetString("XamOrgChartAssetLibrary"))),
				    new ToolboxCategoryAttribute(SR.GetString("XamOrgChartAssetLibrary")));

				// Each chart property gets a third attribute, a CategoryAttribute from the shared
				// XamOrgChart_Properties key, which puts them all in one property-grid group. A
				// new chart property needs the same three attributes and its own description key.
				builder.AddCustomAttributes(XamOrgChartType, "ItemsSource",
					new DescriptionAttribute(SR.GetString("XamOrgChart_ItemsSource_Property")),
					new DisplayNameAttribute("ItemsSource"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				// The Line members (brush, thickness, effect, cap size, start and end caps) are
				// registered one by one. Each uses its own key, even though they share the same
				// category.
				builder.AddCustomAttributes(XamOrgChartType, "Line",
					new DescriptionAttribute(SR.GetString("XamOrgChart_Line_Property")),
					new DisplayNameAttribute("Line"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "LineThickness",
					new DescriptionAttribute(SR.GetString("XamOrgChart_LineThickness_Property")),
					new DisplayNameAttribute("LineThickness"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "LineEffect",
					new DescriptionAttribute(SR.GetString("XamOrgChart_LineEffect_Property")),
					new DisplayNameAttribute("LineEffect"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "LineCapSize",
					new DescriptionAttribute(SR.GetString("XamOrgChart_LineCapSize_Property")),
					new DisplayNameAttribute("LineCapSize"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "LineStartCap",
					new DescriptionAttribute(SR.GetString("XamOrgChart_LineStartCap_Property")),
					new DisplayNameAttribute("LineStartCap"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "LineEndCap",
					new DescriptionAttribute(SR.GetString("XamOrgChart_LineEndCap_Property")),
					new DisplayNameAttribute("LineEndCap"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				// GlobalNodeLayouts and NodeLayouts are two separate members, each with its own
				// description key.
				builder.AddCustomAttributes(XamOrgChartType, "GlobalNodeLayouts",
					new DescriptionAttribute(SR.GetString("XamOrgChart_GlobalNodeLayouts_Property")),
					new DisplayNameAttribute("GlobalNodeLayouts"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "NodeLayouts",
					new DescriptionAttribute(SR.GetString("XamOrgChart_NodeLayouts_Property")),
					new DisplayNameAttribute("NodeLayouts"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				// MaxDepth and ActualDepth are registered the same way. These attributes record
				// only description, name and category, not how the two values relate.
				builder.AddCustomAttributes(XamOrgChartType, "MaxDepth",
					new DescriptionAttribute(SR.GetString("XamOrgChart_MaxDepth_Property")),
					new DisplayNameAttribute("MaxDepth"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "ActualDepth",
					new DescriptionAttribute(SR.GetString("XamOrgChart_ActualDepth_Property")),
					new DisplayNameAttribute("ActualDepth"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				// SelectedNodes and RootNode follow the same three-attribute pattern as the other
				// chart properties.
				builder.AddCustomAttributes(XamOrgChartType, "SelectedNodes",
					new DescriptionAttribute(SR.GetString("XamOrgChart_SelectedNodes_Property")),
					new DisplayNameAttribute("SelectedNodes"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "RootNode",
					new DescriptionAttribute(SR.GetString("XamOrgChart_RootNode_Property")),
					new DisplayNameAttribute("RootNode"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				// From DisplayMemberPath through VerticalNodeBuffer, the chart's members mirror
				// the names described on OrgChartNodeLayout, but here they carry the XamOrgChart
				// prefix and the shared category.
				builder.AddCustomAttributes(XamOrgChartType, "DisplayMemberPath",
					new DescriptionAttribute(SR.GetString("XamOrgChart_DisplayMemberPath_Property")),
					new DisplayNameAttribute("DisplayMemberPath"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "ItemTemplate",
					new DescriptionAttribute(SR.GetString("XamOrgChart_ItemTemplate_Property")),
					new DisplayNameAttribute("ItemTemplate"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "NodeStyle",
					new DescriptionAttribute(SR.GetString("XamOrgChart_NodeStyle_Property")),
					new DisplayNameAttribute("NodeStyle"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "ExpansionIndicatorStyle",
					new DescriptionAttribute(SR.GetString("XamOrgChart_ExpansionIndicatorStyle_Property")),
					new DisplayNameAttribute("ExpansionIndicatorStyle"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "ExpansionIndicatorVisibility",
					new DescriptionAttribute(SR.GetString("XamOrgChart_ExpansionIndicatorVisibility_Property")),
					new DisplayNameAttribute("ExpansionIndicatorVisibility"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "AllowToolTips",
					new DescriptionAttribute(SR.GetString("XamOrgChart_AllowToolTips_Property")),
					new DisplayNameAttribute("AllowToolTips"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "ToolTipPath",
					new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipPath_Property")),
					new DisplayNameAttribute("ToolTipPath"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "ToolTipContentTemplate",
					new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipContentTemplate_Property")),
					new DisplayNameAttribute("ToolTipContentTemplate"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "HorizontalNodeBuffer",
					new DescriptionAttribute(SR.GetString("XamOrgChart_HorizontalNodeBuffer_Property")),
					new DisplayNameAttribute("HorizontalNodeBuffer"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "VerticalNodeBuffer",
					new DescriptionAttribute(SR.GetString("XamOrgChart_VerticalNodeBuffer_Property")),
					new DisplayNameAttribute("VerticalNodeBuffer"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				// NodeArrangementStrategy, NodeFlowDirection and SelectionType are described with
				// text only; the member string must match the real member name on the chart.
				builder.AddCustomAttributes(XamOrgChartType, "NodeArrangementStrategy",
					new DescriptionAttribute(SR.GetString("XamOrgChart_NodeArrangementStrategy_Property")),
					new DisplayNameAttribute("NodeArrangementStrategy"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "NodeFlowDirection",
					new DescriptionAttribute(SR.GetString("XamOrgChart_NodeFlowDirection_Property")),
					new DisplayNameAttribute("NodeFlowDirection"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "SelectionType",
					new DescriptionAttribute(SR.GetString("XamOrgChart_SelectionType_Property")),
					new DisplayNameAttribute("SelectionType"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "ToolTipStyle",
					new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipStyle_Property")),
					new DisplayNameAttribute("ToolTipStyle"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				// InitialTreeDepth and LevelsToExpand are the last chart properties added before
				// the supporting control.
				builder.AddCustomAttributes(XamOrgChartType, "InitialTreeDepth",
					new DescriptionAttribute(SR.GetString("XamOrgChart_InitialTreeDepth_Property")),
					new DisplayNameAttribute("InitialTreeDepth"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));
				builder.AddCustomAttributes(XamOrgChartType, "LevelsToExpand",
					new DescriptionAttribute(SR.GetString("XamOrgChart_LevelsToExpand_Property")),
					new DisplayNameAttribute("LevelsToExpand"),
					new CategoryAttribute(SR.GetString("XamOrgChart_Properties")));

				// OrgChartNodeControl
				Type OrgChartNodeControlType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeControl" );
			
				// This condition is the reverse of the chart's: it needs the host not to be
				// devenv.exe and a non-empty value for the supporting-controls key. Example:
				// inside devenv.exe, !true gives false whatever the key holds; elsewhere with a
				// non-empty value, true && true gives true. The key also sets the toolbox
				// category.
				builder.AddCustomAttributes(OrgChartNodeControlType,
					new ToolboxBrowsableAttribute(!HostIsVisualStudio && !string.IsNullOrEmpty(SR.GetString("XamOrgChartSupportingControlsAssetLibrary"))),
				    new ToolboxCategoryAttribute(SR.GetString("XamOrgChartSupportingControlsAssetLibrary")));

				// The node control's single described member, Node, gets no category, like the
				// helper types' members.
				builder.AddCustomAttributes(OrgChartNodeControlType, "Node",
					new DescriptionAttribute(SR.GetString("OrgChartNodeControl_Node_Property")),
					new DisplayNameAttribute("Node"));

				// XamOrgChartAutomationPeer
				Type XamOrgChartAutomationPeerType = controlAssembly.GetType( "Synetors.Controls.Maps.XamOrgChartAutomationPeer" );
			
				// The automation peer uses the same always-false toolbox expression as the helper
				// types, so it is never browsable.
				builder.AddCustomAttributes(XamOrgChartAutomationPeerType,
					new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));

				// Unlike the node-level helpers, the chart's automation peer members do get a
				// category, taken from their own XamOrgChartAutomationPeer_Properties key rather
				// than the chart's.
				builder.AddCustomAttributes(XamOrgChartAutomationPeerType, "XamOrgChart",
					new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_XamOrgChart_Property")),
					new DisplayNameAttribute("XamOrgChart"),
					new CategoryAttribute(SR.GetString("XamOrgChartAutomationPeer_Properties")));
				builder.AddCustomAttributes(XamOrgChartAutomationPeerType, "CanSelectMultiple",
					new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_CanSelectMultiple_Property")),
					new DisplayNameAttribute("CanSelectMultiple"),
					new CategoryAttribute(SR.GetString("XamOrgChartAutomationPeer_Properties")));
				// IsSelectionRequired is the last member registered for the chart peer.
				builder.AddCustomAttributes(XamOrgChartAutomationPeerType, "IsSelectionRequired",
					new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_IsSelectionRequired_Property")),
					new DisplayNameAttribute("IsSelectionRequired"),
					new CategoryAttribute(SR.GetString("XamOrgChartAutomationPeer_Properties")));
				// OrgChartNodeAutomationPeer
				Type OrgChartNodeAutomationPeerType = controlAssembly.GetType( "Synetors.Controls.Maps.OrgChartNodeAutomationPeer" );
			
				// The node automation peer is hidden by the same always-false toolbox expression.
				builder.AddCustomAttributes(OrgChartNodeAutomationPeerType,
					new ToolboxBrowsableAttribute(!HostIsVisualStudio && !String.IsNullOrEmpty(null)));

				// The node peer's four members are described without any CategoryAttribute.
				builder.AddCustomAttributes(OrgChartNodeAutomationPeerType, "IsSelected",
					new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_IsSelected_Property")),
					new DisplayNameAttribute("IsSelected"));
				builder.AddCustomAttributes(OrgChartNodeAutomationPeerType, "SelectionContainer",
					new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_SelectionContainer_Property")),
					new DisplayNameAttribute("SelectionContainer"));
				builder.AddCustomAttributes(OrgChartNodeAutomationPeerType, "ExpandCollapseState",
					new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_ExpandCollapseState_Property")),
					new DisplayNameAttribute("ExpandCollapseState"));
				// This is the last member registration. The table is created from the builder only
				// at the return that follows, so every attribute must be added before that point.
				builder.AddCustomAttributes(OrgChartNodeAutomationPeerType, "IsExpanded",
					new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_IsExpanded_Property")),
					new DisplayNameAttribute("IsExpanded"));


				// Return the table.
				return builder.CreateTable();
			}
		}
    }
}
