/*
 * Builds the design-time metadata that a designer host reads for the types of the control
 * assembly, so they can be shown or hidden in its toolbox and described in its property grid. The
 * single getter looks up each type by its full name in the assembly that holds
 * NetworkNodeInvokeAction. It gives each type a toolbox visibility flag, and gives two of them a
 * toolbox category. It then attaches a description, a display name and sometimes a category to
 * named members, with descriptions and categories read from resource strings through SR.GetString.
 * The host process is checked once per read and feeds the visibility flags. The finished table is
 * rebuilt from nothing on every read.
 */
namespace Synetors.Controls.Maps.XamNetworkNodeDesign
{
    using System;
    using System.Text;
    using Microsoft.Windows.Design.Metadata;
    using Microsoft.Windows.Design.Features;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Windows;
    using System.Reflection;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Interaction;
    using Microsoft.Windows.Design.Model;

    /// <summary>
    /// Implements the attribute table provider that a designer host queries. The class declares no
    /// fields, so each table it hands out is assembled entirely inside the AttributeTable getter,
    /// and no state carries over from one read to the next.
    /// </summary>
    class MetadataStore : Microsoft.Windows.Design.Metadata.IProvideAttributeTable
    {
        #region IProvideAttributeTable Members

        /// <summary>
        /// Returns a new AttributeTable on every read because nothing is cached. Each read repeats
        /// the process lookup, every type lookup by name and every resource string fetch, so the
        /// cost grows with the number of entries listed below.
        /// </summary>
        public AttributeTable AttributeTable
        {
            #region AttributeTable
            // The body runs strictly in sequence. A type is resolved into _attempt, and each
            // following AddCustomAttributes call targets that type until the next GetType line
            // reassigns it. A new member entry must go after its own type's GetType line; placed
            // anywhere else, it would be attached to whichever type was resolved last.
            get
            {
                // True only when the file name of the current process's main module is exactly
                // devenv.exe. string.Equals with one argument compares ordinally and
                // case-sensitively, so any other host, or another casing of that name, gives
                // false. The result is read by every toolbox flag below.
                bool runningInVS = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");


                // Collects type-level and member-level attributes. Nothing added here reaches the
                // designer until CreateTable at the end turns the collection into the returned
                // table.
                AttributeTableBuilder _builder = new AttributeTableBuilder();
				// The type is used only as an anchor to reach its assembly. Every later name is
				// looked up in that same assembly, so all the types listed below must be compiled
				// into it.
				Type _attempt = typeof(NetworkNodeInvokeAction);
				Assembly _asm = _attempt.Assembly;
				// Assembly.GetType(string) needs the full namespace-qualified name, matches it
				// case-sensitively and returns null rather than throwing when nothing matches. The
				// compiler does not check these strings, so renaming or moving a type means
				// editing the matching string by hand.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeClickEventArgs");
				// Type-level entry carrying only the toolbox flag. The same flag expression, built
				// from the host check plus a constant string test, recurs for every type below
				// except XamNetworkNode and NetworkNodeNodeControl, which test a resource string
				// instead.
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				// Member-level entry: the member is named by a string, DisplayName repeats that
				// string, and the description text is read under the key pattern
				// Type_Member_Property. For example, here the type is NetworkNodeClickEventArgs
				// and the member is MouseEventArgs, giving
				// NetworkNodeClickEventArgs_MouseEventArgs_Property. No CategoryAttribute is given
				// for this type's members.
				_builder.AddCustomAttributes(_attempt, "MouseEventArgs", new DescriptionAttribute(global::SR.GetString("NetworkNodeClickEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
				// From this line on, the following entries annotate NetworkNodeEventArgs, because
				// _attempt now refers to that type.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeEventArgs");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				// NodeControl is the only member annotated on this type; its other members get no
				// entries.
				_builder.AddCustomAttributes(_attempt, "NodeControl", new DescriptionAttribute(global::SR.GetString("NetworkNodeEventArgs_NodeControl_Property")), new DisplayNameAttribute("NodeControl"));
				// This type shares the member name MouseEventArgs with the click args above.
				// Entries are given per type and member name together, so it gets its own entry
				// and its own resource key, and the two descriptions can differ.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeMouseEventArgs");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "MouseEventArgs", new DescriptionAttribute(global::SR.GetString("NetworkNodeMouseEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
				// Only the toolbox flag is set for this type; none of its members gets a
				// description or display name.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeNodesPanel");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				// XamNetworkNode gets the largest group of member entries. Every one of them
				// carries the same category.
				_attempt = _asm.GetType("Synetors.Controls.Maps.XamNetworkNode");
				// Unlike the others, this flag is an OR. Inside devenv.exe the first operand is
				// true and the resource test is skipped, because || short-circuits. In any other
				// host the type is browsable only when the XamNetworkNodeAssetLibrary resource
				// string is non-empty. That same string also becomes the toolbox category, so this
				// key is fetched twice outside devenv.exe.
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS || string.IsNullOrEmpty(global::SR.GetString("XamNetworkNodeAssetLibrary")) == false), new ToolboxCategoryAttribute(global::SR.GetString("XamNetworkNodeAssetLibrary")));
				// Every XamNetworkNode member from here through DefineConnectionCallback gets the
				// category text stored under XamNetworkNode_Properties. Apart from the automation
				// peer further down, the other types' members carry no CategoryAttribute.
				_builder.AddCustomAttributes(_attempt, "Nodes", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_Nodes_Property")), new DisplayNameAttribute("Nodes"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "Connections", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_Connections_Property")), new DisplayNameAttribute("Connections"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				// ItemsSource and ItemTemplate are separate entries. Annotating one does not cover
				// the other, and each reads its own description key.
				_builder.AddCustomAttributes(_attempt, "ItemsSource", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_ItemsSource_Property")), new DisplayNameAttribute("ItemsSource"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "ItemTemplate", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "NodeStyle", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				// The Line, LineThickness and LineEffect names appear again on
				// NetworkNodeConnection. These entries apply only to XamNetworkNode and read
				// XamNetworkNode_ keys.
				_builder.AddCustomAttributes(_attempt, "Line", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_Line_Property")), new DisplayNameAttribute("Line"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "LineThickness", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineThickness_Property")), new DisplayNameAttribute("LineThickness"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "LineEffect", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineEffect_Property")), new DisplayNameAttribute("LineEffect"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "SelectedNodes", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_SelectedNodes_Property")), new DisplayNameAttribute("SelectedNodes"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				// GlobalNodeLayouts is annotated with description, display name and category in
				// the same way as the members around it.
				_builder.AddCustomAttributes(_attempt, "GlobalNodeLayouts", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_GlobalNodeLayouts_Property")), new DisplayNameAttribute("GlobalNodeLayouts"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "SelectionType", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_SelectionType_Property")), new DisplayNameAttribute("SelectionType"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "NodeDistance", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_NodeDistance_Property")), new DisplayNameAttribute("NodeDistance"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "AllowToolTips", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "ToolTipStyle", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_ToolTipStyle_Property")), new DisplayNameAttribute("ToolTipStyle"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				// LineCapSize, LineStartCapSize and LineEndCapSize are three independent entries.
				// A description shown for one says nothing about the others, so each needs its own
				// line and resource key.
				_builder.AddCustomAttributes(_attempt, "LineCapSize", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineCapSize_Property")), new DisplayNameAttribute("LineCapSize"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "LineStartCapSize", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineStartCapSize_Property")), new DisplayNameAttribute("LineStartCapSize"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "LineEndCapSize", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineEndCapSize_Property")), new DisplayNameAttribute("LineEndCapSize"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				// The cap and cap-style members follow the same per-member pattern, with one entry
				// each for the start and end variants.
				_builder.AddCustomAttributes(_attempt, "LineStartCap", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineStartCap_Property")), new DisplayNameAttribute("LineStartCap"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "LineEndCap", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineEndCap_Property")), new DisplayNameAttribute("LineEndCap"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "LineStyle", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineStyle_Property")), new DisplayNameAttribute("LineStyle"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "LineStartCapStyle", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineStartCapStyle_Property")), new DisplayNameAttribute("LineStartCapStyle"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "LineEndCapStyle", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_LineEndCapStyle_Property")), new DisplayNameAttribute("LineEndCapStyle"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				// ExpansionIndicatorStyle and ExpansionIndicatorVisibility are also annotated,
				// under separate keys, on NetworkNodeNode and NetworkNodeNodeLayout.
				_builder.AddCustomAttributes(_attempt, "ExpansionIndicatorStyle", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				_builder.AddCustomAttributes(_attempt, "ExpansionIndicatorVisibility", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				// DefineConnectionCallback is the last XamNetworkNode member. Anything added after
				// the next GetType line belongs to NetworkNodeNode instead.
				_builder.AddCustomAttributes(_attempt, "DefineConnectionCallback", new DescriptionAttribute(global::SR.GetString("XamNetworkNode_DefineConnectionCallback_Property")), new DisplayNameAttribute("DefineConnectionCallback"), new CategoryAttribute(global::SR.GetString("XamNetworkNode_Properties")));
				// NetworkNodeNode members get a description and display name but no
				// CategoryAttribute, in contrast to the XamNetworkNode block above.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeNode");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "NetworkNode", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode"));
				_builder.AddCustomAttributes(_attempt, "Degree", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_Degree_Property")), new DisplayNameAttribute("Degree"));
				// Connections is also annotated on XamNetworkNode. Because entries are given per
				// type, this one stays separate and reads the NetworkNodeNode_Connections_Property
				// key.
				_builder.AddCustomAttributes(_attempt, "Connections", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_Connections_Property")), new DisplayNameAttribute("Connections"));
				_builder.AddCustomAttributes(_attempt, "ConnectedNodes", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_ConnectedNodes_Property")), new DisplayNameAttribute("ConnectedNodes"));
				_builder.AddCustomAttributes(_attempt, "Data", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_Data_Property")), new DisplayNameAttribute("Data"));
				_builder.AddCustomAttributes(_attempt, "Style", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_Style_Property")), new DisplayNameAttribute("Style"));
				_builder.AddCustomAttributes(_attempt, "Control", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_Control_Property")), new DisplayNameAttribute("Control"));
				_builder.AddCustomAttributes(_attempt, "IsSelected", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_IsSelected_Property")), new DisplayNameAttribute("IsSelected"));
				_builder.AddCustomAttributes(_attempt, "NodeLayout", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout"));
				_builder.AddCustomAttributes(_attempt, "ToolTipContentTemplate", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate"));
				_builder.AddCustomAttributes(_attempt, "Location", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_Location_Property")), new DisplayNameAttribute("Location"));
				// IncomingDegree and OutgoingDegree sit beside Degree as separate members, each
				// with its own description key.
				_builder.AddCustomAttributes(_attempt, "IncomingDegree", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_IncomingDegree_Property")), new DisplayNameAttribute("IncomingDegree"));
				_builder.AddCustomAttributes(_attempt, "OutgoingDegree", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_OutgoingDegree_Property")), new DisplayNameAttribute("OutgoingDegree"));
				// IncomingConnections and OutgoingConnections are annotated separately from
				// Connections above, with their own description keys.
				_builder.AddCustomAttributes(_attempt, "IncomingConnections", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_IncomingConnections_Property")), new DisplayNameAttribute("IncomingConnections"));
				_builder.AddCustomAttributes(_attempt, "OutgoingConnections", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_OutgoingConnections_Property")), new DisplayNameAttribute("OutgoingConnections"));
				_builder.AddCustomAttributes(_attempt, "ExpansionIndicatorVisibility", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"));
				_builder.AddCustomAttributes(_attempt, "ExpansionIndicatorStyle", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
				_builder.AddCustomAttributes(_attempt, "IsExpanded", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded"));
				// Visibility, IsEditing, IsReadOnly and IsEnabled close the NetworkNodeNode block;
				// the next GetType line switches the target to NetworkNodeConnection.
				_builder.AddCustomAttributes(_attempt, "Visibility", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_Visibility_Property")), new DisplayNameAttribute("Visibility"));
				_builder.AddCustomAttributes(_attempt, "IsEditing", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_IsEditing_Property")), new DisplayNameAttribute("IsEditing"));
				_builder.AddCustomAttributes(_attempt, "IsReadOnly", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				_builder.AddCustomAttributes(_attempt, "IsEnabled", new DescriptionAttribute(global::SR.GetString("NetworkNodeNode_IsEnabled_Property")), new DisplayNameAttribute("IsEnabled"));
				// The connection type repeats most of XamNetworkNode's line-drawing member names.
				// It reads its own NetworkNodeConnection_ keys and, again, sets no category.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeConnection");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "Data", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_Data_Property")), new DisplayNameAttribute("Data"));
				_builder.AddCustomAttributes(_attempt, "Weight", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_Weight_Property")), new DisplayNameAttribute("Weight"));
				// Source and Target are annotated as two plain members, in the same way as Data
				// and Weight above.
				_builder.AddCustomAttributes(_attempt, "Source", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_Source_Property")), new DisplayNameAttribute("Source"));
				_builder.AddCustomAttributes(_attempt, "Target", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_Target_Property")), new DisplayNameAttribute("Target"));
				_builder.AddCustomAttributes(_attempt, "NetworkNode", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode"));
				_builder.AddCustomAttributes(_attempt, "LineCapSize", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineCapSize_Property")), new DisplayNameAttribute("LineCapSize"));
				_builder.AddCustomAttributes(_attempt, "LineStartCapSize", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineStartCapSize_Property")), new DisplayNameAttribute("LineStartCapSize"));
				_builder.AddCustomAttributes(_attempt, "LineEndCapSize", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineEndCapSize_Property")), new DisplayNameAttribute("LineEndCapSize"));
				_builder.AddCustomAttributes(_attempt, "LineStartCap", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineStartCap_Property")), new DisplayNameAttribute("LineStartCap"));
				_builder.AddCustomAttributes(_attempt, "LineEndCap", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineEndCap_Property")), new DisplayNameAttribute("LineEndCap"));
				_builder.AddCustomAttributes(_attempt, "LineStyle", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineStyle_Property")), new DisplayNameAttribute("LineStyle"));
				_builder.AddCustomAttributes(_attempt, "LineStartCapStyle", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineStartCapStyle_Property")), new DisplayNameAttribute("LineStartCapStyle"));
				_builder.AddCustomAttributes(_attempt, "LineEndCapStyle", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineEndCapStyle_Property")), new DisplayNameAttribute("LineEndCapStyle"));
				// Line, LineThickness and LineEffect follow the cap entries here, the reverse of
				// their order on XamNetworkNode. The order of entries within one type does not
				// change which type they attach to.
				_builder.AddCustomAttributes(_attempt, "Line", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_Line_Property")), new DisplayNameAttribute("Line"));
				_builder.AddCustomAttributes(_attempt, "LineThickness", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineThickness_Property")), new DisplayNameAttribute("LineThickness"));
				_builder.AddCustomAttributes(_attempt, "LineEffect", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_LineEffect_Property")), new DisplayNameAttribute("LineEffect"));
				_builder.AddCustomAttributes(_attempt, "Visibility", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_Visibility_Property")), new DisplayNameAttribute("Visibility"));
				_builder.AddCustomAttributes(_attempt, "DefineConnectionCallback", new DescriptionAttribute(global::SR.GetString("NetworkNodeConnection_DefineConnectionCallback_Property")), new DisplayNameAttribute("DefineConnectionCallback"));
				// The mouse-wheel args annotate a member named MouseEventArgs as well, keyed under
				// their own type name.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeMouseWheelEventArgs");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "MouseEventArgs", new DescriptionAttribute(global::SR.GetString("NetworkNodeMouseWheelEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
				// NetworkNodeNodeControl is the only type besides XamNetworkNode whose flag tests
				// a resource string, and it also receives a toolbox category.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeNodeControl");
				// This flag is an AND: the type is browsable only outside devenv.exe and only when
				// the XamNetworkNodeSupportingControlsAssetLibrary resource string is non-empty.
				// Inside devenv.exe the && short-circuits to false whatever the resource holds,
				// which is the reverse of the XamNetworkNode rule. The category still reads the
				// same key in every host.
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty(global::SR.GetString("XamNetworkNodeSupportingControlsAssetLibrary")) == false), new ToolboxCategoryAttribute(global::SR.GetString("XamNetworkNodeSupportingControlsAssetLibrary")));
				// Node and CornerRadius are the only members annotated for this control, neither
				// with a category.
				_builder.AddCustomAttributes(_attempt, "Node", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeControl_Node_Property")), new DisplayNameAttribute("Node"));
				_builder.AddCustomAttributes(_attempt, "CornerRadius", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeControl_CornerRadius_Property")), new DisplayNameAttribute("CornerRadius"));
				// The selection args expose two selection lists, the original and the current one,
				// each annotated as its own member.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeSelectionEventArgs");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "OriginalSelectedNodes", new DescriptionAttribute(global::SR.GetString("NetworkNodeSelectionEventArgs_OriginalSelectedNodes_Property")), new DisplayNameAttribute("OriginalSelectedNodes"));
				_builder.AddCustomAttributes(_attempt, "CurrentSelectedNodes", new DescriptionAttribute(global::SR.GetString("NetworkNodeSelectionEventArgs_CurrentSelectedNodes_Property")), new DisplayNameAttribute("CurrentSelectedNodes"));
				// Only the NetworkNode member of the selected-nodes collection gets an entry here.
				_attempt = _asm.GetType("Synetors.Controls.Maps.SelectedNetworkNodesCollection");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "NetworkNode", new DescriptionAttribute(global::SR.GetString("SelectedNetworkNodesCollection_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode"));
				// Only the toolbox flag is set here, with no member entries, as with the nodes
				// panel.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeNodeLayoutCollection");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				// The layout type's members are annotated without a category; the entries run from
				// TargetTypeName through the expansion indicator members.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeNodeLayout");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "TargetTypeName", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_TargetTypeName_Property")), new DisplayNameAttribute("TargetTypeName"));
				_builder.AddCustomAttributes(_attempt, "ItemTemplate", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"));
				_builder.AddCustomAttributes(_attempt, "NodeStyle", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle"));
				_builder.AddCustomAttributes(_attempt, "AllowToolTips", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips"));
				// DisplayMemberPath and ToolTipMemberPath are distinct members, so each needs its
				// own entry to get a description.
				_builder.AddCustomAttributes(_attempt, "DisplayMemberPath", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath"));
				_builder.AddCustomAttributes(_attempt, "ToolTipMemberPath", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_ToolTipMemberPath_Property")), new DisplayNameAttribute("ToolTipMemberPath"));
				_builder.AddCustomAttributes(_attempt, "ToolTipContentTemplate", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate"));
				// The three Connection*MemberPath members are annotated separately; each reads a
				// key built from its full member name.
				_builder.AddCustomAttributes(_attempt, "ConnectionWeightMemberPath", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_ConnectionWeightMemberPath_Property")), new DisplayNameAttribute("ConnectionWeightMemberPath"));
				_builder.AddCustomAttributes(_attempt, "ConnectionTargetMemberPath", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_ConnectionTargetMemberPath_Property")), new DisplayNameAttribute("ConnectionTargetMemberPath"));
				_builder.AddCustomAttributes(_attempt, "ConnectionsMemberPath", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_ConnectionsMemberPath_Property")), new DisplayNameAttribute("ConnectionsMemberPath"));
				_builder.AddCustomAttributes(_attempt, "ExpansionIndicatorVisibility", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"));
				_builder.AddCustomAttributes(_attempt, "ExpansionIndicatorStyle", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeLayout_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
				// The layout-assigned args annotate NodeLayout and DataType, both without a
				// category.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeLayoutAssignedEventArgs");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "NodeLayout", new DescriptionAttribute(global::SR.GetString("NetworkNodeLayoutAssignedEventArgs_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout"));
				_builder.AddCustomAttributes(_attempt, "DataType", new DescriptionAttribute(global::SR.GetString("NetworkNodeLayoutAssignedEventArgs_DataType_Property")), new DisplayNameAttribute("DataType"));
				// Layout gets only the toolbox flag and no member entries.
				_attempt = _asm.GetType("Synetors.Controls.Maps.Layout");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				// The per-node automation peer annotates IsSelected and SelectionContainer,
				// neither with a category.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NetworkNodeNodeAutomationPeer");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "IsSelected", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeAutomationPeer_IsSelected_Property")), new DisplayNameAttribute("IsSelected"));
				_builder.AddCustomAttributes(_attempt, "SelectionContainer", new DescriptionAttribute(global::SR.GetString("NetworkNodeNodeAutomationPeer_SelectionContainer_Property")), new DisplayNameAttribute("SelectionContainer"));
				// Besides XamNetworkNode, this is the only type whose members get a
				// CategoryAttribute, read here from XamNetworkNodeAutomationPeer_Properties.
				_attempt = _asm.GetType("Synetors.Controls.Maps.XamNetworkNodeAutomationPeer");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "XamNetworkNode", new DescriptionAttribute(global::SR.GetString("XamNetworkNodeAutomationPeer_XamNetworkNode_Property")), new DisplayNameAttribute("XamNetworkNode"), new CategoryAttribute(global::SR.GetString("XamNetworkNodeAutomationPeer_Properties")));
				// CanSelectMultiple and IsSelectionRequired share the category text fetched for
				// XamNetworkNode above, but each has its own description key.
				_builder.AddCustomAttributes(_attempt, "CanSelectMultiple", new DescriptionAttribute(global::SR.GetString("XamNetworkNodeAutomationPeer_CanSelectMultiple_Property")), new DisplayNameAttribute("CanSelectMultiple"), new CategoryAttribute(global::SR.GetString("XamNetworkNodeAutomationPeer_Properties")));
				_builder.AddCustomAttributes(_attempt, "IsSelectionRequired", new DescriptionAttribute(global::SR.GetString("XamNetworkNodeAutomationPeer_IsSelectionRequired_Property")), new DisplayNameAttribute("IsSelectionRequired"), new CategoryAttribute(global::SR.GetString("XamNetworkNodeAutomationPeer_Properties")));
				// This is the last type in the sequence; its single member Node gets a description
				// and display name.
				_attempt = _asm.GetType("Synetors.Controls.Maps.NodeExpansionChangedEventArgs");
				_builder.AddCustomAttributes(_attempt, new ToolboxBrowsableAttribute(runningInVS == false && string.IsNullOrEmpty("") == false));
				_builder.AddCustomAttributes(_attempt, "Node", new DescriptionAttribute(global::SR.GetString("NodeExpansionChangedEventArgs_Node_Property")), new DisplayNameAttribute("Node"));
				// The builder is local, so returning the created table is the only way these
				// entries leave the getter. A later read starts again from an empty builder.
				return _builder.CreateTable();

            }
            #endregion //AttributeTable
        }

        #endregion
    }
}
