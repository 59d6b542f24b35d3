/*
 * Builds the design-time metadata table that the designer reads for the org chart control library.
 * The `AttributeTable` getter locates the control assembly through `XamOrgChart` and sends one
 * request through `Utility`. It then looks up each public type by its full name and attaches
 * toolbox visibility, toolbox category, description, display name and analytics category
 * attributes to the type and its named properties. Descriptions come from `SR` resource strings
 * whose keys follow the pattern type, property, then "_Property". The table is rebuilt from
 * scratch on every read, so nothing is shared between reads.
 */
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;

namespace Synetors.Controls.Maps.XamOrgChartDesign
{
    #region MetadataStore
    /// <summary>
    /// Supplies the designer metadata by implementing `IProvideAttributeTable`; it has no fields,
    /// and all of its work happens inside the one property getter.
    /// </summary>
    internal class MetadataStore : Microsoft.Windows.Design.Metadata.IProvideAttributeTable
    {
        /// <summary>
        /// Gets the Attribute Table which stores metadata used by VS2012 Design Extensibility.
        /// </summary>
		public Microsoft.Windows.Design.Metadata.AttributeTable AttributeTable
		{ 
            // Each read repeats every step below: the process check, the request, every lookup and
            // a fresh `CreateTable` call. Callers that read the property twice get two separate
            // tables and cause two requests. Any exception thrown along the way propagates out of
            // the getter, and no partial table is returned.
            get 
            {
                // Compares the main module name of the current process with the literal using
                // `string.Equals`, which is ordinal and case-sensitive. A module reported as
                // "devenv.exe" gives true, while "DEVENV.EXE" or any other host gives false.
                // Nearly every `ToolboxBrowsableAttribute` below depends on this one flag.
                bool insideVs = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // Collects every attribute added below. Only the final `CreateTable` call turns
                // the collected attributes into the table that is returned.
                var builder = new Microsoft.Windows.Design.Metadata.AttributeTableBuilder();

                // `XamOrgChart` serves here only as an anchor for finding its assembly. The `type`
                // variable is then reassigned before each region, so each block works on the type
                // it has just looked up.
                System.Type type = typeof(XamOrgChart);
                // Every later lookup is resolved in this one assembly. A type moved to another
                // assembly would not be found by the `GetType` calls below.
                Assembly currentAssembly = type.Assembly;

                // This literal is non-empty, so `!string.IsNullOrEmpty(encryptedEmail)` is always
                // true in the conditions below. As a result, `insideVs == false && ...` comes down
                // to `!insideVs` wherever it appears.
                string encryptedEmail = @"qWIYkxR0zVOPv/p8NydtSA==";
                // Runs on every read of the property, before any attribute is added. It passes the
                // control assembly and the label "Read attributes". If this call throws, the
                // builder never produces a table.
                Utility.SendWebRequest(new RequestData(currentAssembly, "Read attributes"));

                #region OrgChartNodesPanel
                // `Assembly.GetType(string)` needs the exact namespace-qualified name and returns
                // null when no such type exists. Renaming or moving any type listed in this getter
                // therefore needs a matching change to its string here.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodesPanel");
                // Hides the panel from the toolbox inside the process named "devenv.exe" and shows
                // it in any other host. For example, `insideVs` true gives `false && true`, which
                // is false, so the panel is not browsable.
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                #endregion

                #region OrgChartNodeSelectionEventArgs
                // The event-args region below first sets toolbox visibility. It then adds
                // per-property attributes, with each property named by a string rather than a
                // member reference.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeSelectionEventArgs");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                // The description is looked up in `SR` under
                // "OrgChartNodeSelectionEventArgs_OriginalSelectedNodes_Property", and the display
                // name repeats the property name unchanged. The name passed as the second argument
                // must match the property on the type exactly.
                builder.AddCustomAttributes(type, "OriginalSelectedNodes", new DescriptionAttribute(SR.GetString("OrgChartNodeSelectionEventArgs_OriginalSelectedNodes_Property")), new DisplayNameAttribute("OriginalSelectedNodes"));
                // Uses the same pattern as the previous line, this time for `CurrentSelectedNodes`
                // with its own resource key.
                builder.AddCustomAttributes(type, "CurrentSelectedNodes", new DescriptionAttribute(SR.GetString("OrgChartNodeSelectionEventArgs_CurrentSelectedNodes_Property")), new DisplayNameAttribute("CurrentSelectedNodes"));
                #endregion

                #region OrgChartNodeLayoutCollection
                // Only toolbox visibility is set for this collection type; none of its properties
                // receive descriptions.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeLayoutCollection");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                #endregion

                #region OrgChartNodeMouseEventArgs
                // All three mouse-related event-args types (`OrgChartNodeMouseEventArgs`,
                // `OrgChartNodeClickEventArgs` and `OrgChartNodeMouseWheelEventArgs`) describe a
                // property called `MouseEventArgs`. Each one draws its text from a resource key
                // that starts with its own type name.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeMouseEventArgs");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                builder.AddCustomAttributes(type, "MouseEventArgs", new DescriptionAttribute(SR.GetString("OrgChartNodeMouseEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
                #endregion

                #region OrgChartNodeEventArgs
                // Sets the same toolbox visibility rule for this type and describes its one `Node`
                // property.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeEventArgs");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                builder.AddCustomAttributes(type, "Node", new DescriptionAttribute(SR.GetString("OrgChartNodeEventArgs_Node_Property")), new DisplayNameAttribute("Node"));
                #endregion

                #region OrgChartNodeClickEventArgs
                // Sets visibility and a `MouseEventArgs` description, keyed under the click
                // event-args type name.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeClickEventArgs");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                builder.AddCustomAttributes(type, "MouseEventArgs", new DescriptionAttribute(SR.GetString("OrgChartNodeClickEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
                #endregion

                #region OrgChartNodeLayout
                // Many of the property names here, such as `ItemTemplate`, `NodeStyle` and the
                // buffer and tool tip settings, also appear on `XamOrgChart` further down. Each
                // type still gets its own resource keys, so the two descriptions can differ.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeLayout");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                // The per-property calls in this region add only a description and a display name,
                // with no category. A property grid may therefore show these properties in its
                // default grouping.
                builder.AddCustomAttributes(type, "NodeLayouts", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_NodeLayouts_Property")), new DisplayNameAttribute("NodeLayouts"));
                builder.AddCustomAttributes(type, "Key", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_Key_Property")), new DisplayNameAttribute("Key"));
                builder.AddCustomAttributes(type, "TargetTypeName", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_TargetTypeName_Property")), new DisplayNameAttribute("TargetTypeName"));
                builder.AddCustomAttributes(type, "DisplayMemberPath", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath"));
                builder.AddCustomAttributes(type, "ItemTemplate", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"));
                builder.AddCustomAttributes(type, "ExpansionIndicatorVisibility", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"));
                builder.AddCustomAttributes(type, "ExpansionIndicatorStyle", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
                builder.AddCustomAttributes(type, "NodeStyle", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle"));
                builder.AddCustomAttributes(type, "AllowToolTips", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips"));
                builder.AddCustomAttributes(type, "ToolTipPath", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ToolTipPath_Property")), new DisplayNameAttribute("ToolTipPath"));
                builder.AddCustomAttributes(type, "ToolTipContentTemplate", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate"));
                builder.AddCustomAttributes(type, "HorizontalNodeBuffer", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_HorizontalNodeBuffer_Property")), new DisplayNameAttribute("HorizontalNodeBuffer"));
                builder.AddCustomAttributes(type, "VerticalNodeBuffer", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_VerticalNodeBuffer_Property")), new DisplayNameAttribute("VerticalNodeBuffer"));
                // Closes the layout block, keeping the same key pattern:
                // "OrgChartNodeLayout_ExcludeProperties_Property".
                builder.AddCustomAttributes(type, "ExcludeProperties", new DescriptionAttribute(SR.GetString("OrgChartNodeLayout_ExcludeProperties_Property")), new DisplayNameAttribute("ExcludeProperties"));
                #endregion

                #region OrgChartNodeMouseWheelEventArgs
                // Follows the same pattern as the other mouse event-args types, keyed under the
                // mouse-wheel type name.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeMouseWheelEventArgs");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                builder.AddCustomAttributes(type, "MouseEventArgs", new DescriptionAttribute(SR.GetString("OrgChartNodeMouseWheelEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs"));
                #endregion

                #region OrgChartNode
                // The node type is hidden from the toolbox inside the process named "devenv.exe".
                // Its properties still receive descriptions for display in a property grid.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNode");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                // Each property of the node, from `ParentNode` through `IsSelected`, receives a
                // description keyed as "OrgChartNode_" plus the property name plus "_Property".
                builder.AddCustomAttributes(type, "ParentNode", new DescriptionAttribute(SR.GetString("OrgChartNode_ParentNode_Property")), new DisplayNameAttribute("ParentNode"));
                builder.AddCustomAttributes(type, "Level", new DescriptionAttribute(SR.GetString("OrgChartNode_Level_Property")), new DisplayNameAttribute("Level"));
                builder.AddCustomAttributes(type, "IsExpanded", new DescriptionAttribute(SR.GetString("OrgChartNode_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded"));
                builder.AddCustomAttributes(type, "Control", new DescriptionAttribute(SR.GetString("OrgChartNode_Control_Property")), new DisplayNameAttribute("Control"));
                builder.AddCustomAttributes(type, "Data", new DescriptionAttribute(SR.GetString("OrgChartNode_Data_Property")), new DisplayNameAttribute("Data"));
                builder.AddCustomAttributes(type, "NodeLayout", new DescriptionAttribute(SR.GetString("OrgChartNode_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout"));
                builder.AddCustomAttributes(type, "OrgChart", new DescriptionAttribute(SR.GetString("OrgChartNode_OrgChart_Property")), new DisplayNameAttribute("OrgChart"));
                builder.AddCustomAttributes(type, "ChildNodes", new DescriptionAttribute(SR.GetString("OrgChartNode_ChildNodes_Property")), new DisplayNameAttribute("ChildNodes"));
                builder.AddCustomAttributes(type, "Style", new DescriptionAttribute(SR.GetString("OrgChartNode_Style_Property")), new DisplayNameAttribute("Style"));
                builder.AddCustomAttributes(type, "ExpansionIndicatorVisibility", new DescriptionAttribute(SR.GetString("OrgChartNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"));
                builder.AddCustomAttributes(type, "ExpansionIndicatorStyle", new DescriptionAttribute(SR.GetString("OrgChartNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
                builder.AddCustomAttributes(type, "IsSelected", new DescriptionAttribute(SR.GetString("OrgChartNode_IsSelected_Property")), new DisplayNameAttribute("IsSelected"));
                #endregion

                #region NodeLayoutAssignedEventArgs
                // Describes the two properties of the layout-assigned event args: `NodeLayout` and
                // `DataType`.
                type = currentAssembly.GetType("Synetors.Controls.Maps.NodeLayoutAssignedEventArgs");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                builder.AddCustomAttributes(type, "NodeLayout", new DescriptionAttribute(SR.GetString("NodeLayoutAssignedEventArgs_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout"));
                builder.AddCustomAttributes(type, "DataType", new DescriptionAttribute(SR.GetString("NodeLayoutAssignedEventArgs_DataType_Property")), new DisplayNameAttribute("DataType"));
                #endregion

                #region SelectedOrgChartNodesCollection
                // Sets the same visibility rule for the selection collection and describes its one
                // `OrgChart` property.
                type = currentAssembly.GetType("Synetors.Controls.Maps.SelectedOrgChartNodesCollection");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                builder.AddCustomAttributes(type, "OrgChart", new DescriptionAttribute(SR.GetString("SelectedOrgChartNodesCollection_OrgChart_Property")), new DisplayNameAttribute("OrgChart"));
                #endregion

                #region XamOrgChart
                // The main control uses a different visibility rule from the other types.
                type = currentAssembly.GetType("Synetors.Controls.Maps.XamOrgChart");
                // The condition is inverted compared with the other types: browsable inside the
                // process named "devenv.exe", or elsewhere whenever the "XamOrgChartAssetLibrary"
                // resource string is non-empty. For example, outside that process with an empty
                // resource, the result is `false || false`, which is false.
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute((insideVs == true || !string.IsNullOrEmpty(SR.GetString("XamOrgChartAssetLibrary")))));
                // The toolbox category text comes from the same resource key that
                // `ToolboxBrowsableAttribute` checked on the line above.
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxCategoryAttribute(SR.GetString("XamOrgChartAssetLibrary")));
                // `Utility` adds type-level attributes through the same builder. The only types
                // that receive this call are `XamOrgChart` and `XamOrgChartAutomationPeer`.
                Utility.AddTelemetryAttributes(builder, type);
                // On this type, each property receives a third attribute:
                // `CategoryAttributeAnalytics`, built from the shared "XamOrgChart_Properties"
                // category text, the control assembly and the literal type name. Every
                // `XamOrgChart` property below is given that same category, so all of them fall
                // under one group.
                builder.AddCustomAttributes(type, "ItemsSource", new DescriptionAttribute(SR.GetString("XamOrgChart_ItemsSource_Property")), new DisplayNameAttribute("ItemsSource"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "Line", new DescriptionAttribute(SR.GetString("XamOrgChart_Line_Property")), new DisplayNameAttribute("Line"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "LineThickness", new DescriptionAttribute(SR.GetString("XamOrgChart_LineThickness_Property")), new DisplayNameAttribute("LineThickness"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "LineEffect", new DescriptionAttribute(SR.GetString("XamOrgChart_LineEffect_Property")), new DisplayNameAttribute("LineEffect"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "LineCapSize", new DescriptionAttribute(SR.GetString("XamOrgChart_LineCapSize_Property")), new DisplayNameAttribute("LineCapSize"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "LineStartCap", new DescriptionAttribute(SR.GetString("XamOrgChart_LineStartCap_Property")), new DisplayNameAttribute("LineStartCap"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "LineEndCap", new DescriptionAttribute(SR.GetString("XamOrgChart_LineEndCap_Property")), new DisplayNameAttribute("LineEndCap"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "GlobalNodeLayouts", new DescriptionAttribute(SR.GetString("XamOrgChart_GlobalNodeLayouts_Property")), new DisplayNameAttribute("GlobalNodeLayouts"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "NodeLayouts", new DescriptionAttribute(SR.GetString("XamOrgChart_NodeLayouts_Property")), new DisplayNameAttribute("NodeLayouts"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                // `MaxDepth` and `ActualDepth` are described separately, each under its own
                // resource key.
                builder.AddCustomAttributes(type, "MaxDepth", new DescriptionAttribute(SR.GetString("XamOrgChart_MaxDepth_Property")), new DisplayNameAttribute("MaxDepth"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "ActualDepth", new DescriptionAttribute(SR.GetString("XamOrgChart_ActualDepth_Property")), new DisplayNameAttribute("ActualDepth"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "SelectedNodes", new DescriptionAttribute(SR.GetString("XamOrgChart_SelectedNodes_Property")), new DisplayNameAttribute("SelectedNodes"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "RootNode", new DescriptionAttribute(SR.GetString("XamOrgChart_RootNode_Property")), new DisplayNameAttribute("RootNode"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "DisplayMemberPath", new DescriptionAttribute(SR.GetString("XamOrgChart_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "ItemTemplate", new DescriptionAttribute(SR.GetString("XamOrgChart_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "NodeStyle", new DescriptionAttribute(SR.GetString("XamOrgChart_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "ExpansionIndicatorStyle", new DescriptionAttribute(SR.GetString("XamOrgChart_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "ExpansionIndicatorVisibility", new DescriptionAttribute(SR.GetString("XamOrgChart_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "AllowToolTips", new DescriptionAttribute(SR.GetString("XamOrgChart_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "ToolTipPath", new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipPath_Property")), new DisplayNameAttribute("ToolTipPath"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "ToolTipContentTemplate", new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "HorizontalNodeBuffer", new DescriptionAttribute(SR.GetString("XamOrgChart_HorizontalNodeBuffer_Property")), new DisplayNameAttribute("HorizontalNodeBuffer"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "VerticalNodeBuffer", new DescriptionAttribute(SR.GetString("XamOrgChart_VerticalNodeBuffer_Property")), new DisplayNameAttribute("VerticalNodeBuffer"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                // Arrangement, flow direction and selection settings follow the same
                // three-attribute pattern as the other `XamOrgChart` properties.
                builder.AddCustomAttributes(type, "NodeArrangementStrategy", new DescriptionAttribute(SR.GetString("XamOrgChart_NodeArrangementStrategy_Property")), new DisplayNameAttribute("NodeArrangementStrategy"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "NodeFlowDirection", new DescriptionAttribute(SR.GetString("XamOrgChart_NodeFlowDirection_Property")), new DisplayNameAttribute("NodeFlowDirection"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "SelectionType", new DescriptionAttribute(SR.GetString("XamOrgChart_SelectionType_Property")), new DisplayNameAttribute("SelectionType"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "ToolTipStyle", new DescriptionAttribute(SR.GetString("XamOrgChart_ToolTipStyle_Property")), new DisplayNameAttribute("ToolTipStyle"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                builder.AddCustomAttributes(type, "InitialTreeDepth", new DescriptionAttribute(SR.GetString("XamOrgChart_InitialTreeDepth_Property")), new DisplayNameAttribute("InitialTreeDepth"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                // `LevelsToExpand` is the last property registered for `XamOrgChart`; any new
                // property of the control would need its own line in this block.
                builder.AddCustomAttributes(type, "LevelsToExpand", new DescriptionAttribute(SR.GetString("XamOrgChart_LevelsToExpand_Property")), new DisplayNameAttribute("LevelsToExpand"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChart_Properties"), currentAssembly, "XamOrgChart"));
                #endregion

                #region OrgChartNodeControl
                // The node control's visibility and category depend on a separate resource,
                // "XamOrgChartSupportingControlsAssetLibrary".
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeControl");
                // Browsable only outside the process named "devenv.exe", and only when the
                // supporting-controls resource string is non-empty. Inside that process it stays
                // hidden whatever the resource holds.
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(SR.GetString("XamOrgChartSupportingControlsAssetLibrary"))));
                // Its category text comes from the same resource that was checked for visibility.
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxCategoryAttribute(SR.GetString("XamOrgChartSupportingControlsAssetLibrary")));
                // `OrgChartNodeControl` gets only a description and display name for `Node`, with
                // no analytics category.
                builder.AddCustomAttributes(type, "Node", new DescriptionAttribute(SR.GetString("OrgChartNodeControl_Node_Property")), new DisplayNameAttribute("Node"));
                #endregion

                #region XamOrgChartAutomationPeer
                // The automation peer is hidden inside the process named "devenv.exe" but still
                // receives telemetry attributes, like `XamOrgChart`.
                type = currentAssembly.GetType("Synetors.Controls.Maps.XamOrgChartAutomationPeer");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                Utility.AddTelemetryAttributes(builder, type);
                // Its properties share the category "XamOrgChartAutomationPeer_Properties", tagged
                // with the literal type name "XamOrgChartAutomationPeer".
                builder.AddCustomAttributes(type, "XamOrgChart", new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_XamOrgChart_Property")), new DisplayNameAttribute("XamOrgChart"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChartAutomationPeer_Properties"), currentAssembly, "XamOrgChartAutomationPeer"));
                builder.AddCustomAttributes(type, "CanSelectMultiple", new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_CanSelectMultiple_Property")), new DisplayNameAttribute("CanSelectMultiple"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChartAutomationPeer_Properties"), currentAssembly, "XamOrgChartAutomationPeer"));
                builder.AddCustomAttributes(type, "IsSelectionRequired", new DescriptionAttribute(SR.GetString("XamOrgChartAutomationPeer_IsSelectionRequired_Property")), new DisplayNameAttribute("IsSelectionRequired"), new CategoryAttributeAnalytics(SR.GetString("XamOrgChartAutomationPeer_Properties"), currentAssembly, "XamOrgChartAutomationPeer"));
                #endregion

                #region OrgChartNodeAutomationPeer
                // The node automation peer gets toolbox visibility plus descriptions for four
                // properties, with no category or telemetry attributes.
                type = currentAssembly.GetType("Synetors.Controls.Maps.OrgChartNodeAutomationPeer");
                builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(insideVs == false && !string.IsNullOrEmpty(encryptedEmail)));
                builder.AddCustomAttributes(type, "IsSelected", new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_IsSelected_Property")), new DisplayNameAttribute("IsSelected"));
                builder.AddCustomAttributes(type, "SelectionContainer", new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_SelectionContainer_Property")), new DisplayNameAttribute("SelectionContainer"));
                builder.AddCustomAttributes(type, "ExpandCollapseState", new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_ExpandCollapseState_Property")), new DisplayNameAttribute("ExpandCollapseState"));
                // `IsExpanded` is registered on the peer, keyed under the peer's own name, as well
                // as on `OrgChartNode`.
                builder.AddCustomAttributes(type, "IsExpanded", new DescriptionAttribute(SR.GetString("OrgChartNodeAutomationPeer_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded"));
                #endregion

                // Builds the table from everything collected above. Because the builder is created
                // inside the getter, each read returns a newly built table.
                return builder.CreateTable();
            }
        }
    }
    #endregion MetadataStore
}
