/*
 * Supplies design-time metadata for the grouping pivot grid's assembly by building an attribute
 * table that a WPF designer host reads through IProvideAttributeTable. The AttributeTable getter
 * is the only member. It finds the assembly through one known type and calls
 * Utility.SendWebRequest once, then resolves each listed type of that assembly by its full name
 * and attaches attributes to it. Each resolved type gets a ToolboxBrowsableAttribute whose flag
 * depends on whether the current process is devenv.exe, and selected properties also get a
 * resource-backed description and a display name equal to the property name. Nothing is cached, so
 * every read of the property repeats all of this and returns a newly created table.
 */
namespace Synetors.Controls.Grids.XamPivotGridGroupingDesign
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;

    using Synetors.Windows.Design;

    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;
    using Synetors.Controls.Grids;






    /// <summary>
    /// Stores Metadata for imported Types
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {


        ///<summary>
        /// Gets design attribute table
        ///</summary>
        public AttributeTable AttributeTable
        {
            // Builds the table from scratch on every call. No field holds an earlier result, so
            // the process check, the Utility.SendWebRequest call and all the reflection below run
            // again each time the property is read.
            get
            {
                // Compares only the main module's file name, using the ordinal, case-sensitive
                // String.Equals overload. The flag is therefore true only when the host executable
                // is named exactly devenv.exe, and any other host yields false. Reading
                // Process.MainModule can throw when the process's module information isn't
                // accessible.
                Boolean bIsDevEnv = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // One local builder collects every registration in this getter. Attributes added
                // to the same type or property accumulate until CreateTable at the end turns them
                // into the returned table.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // The typeof reference gives a compile-time anchor into the control assembly.
                // Every other type below is looked up by name in that same assembly instead of
                // being referenced directly.
                Type exampleType = typeof(XamPivotGridGroupingCommandSource);
                // Each GetType call below searches only this assembly. A type that lives in
                // another assembly, or whose name string is misspelled or has the wrong namespace,
                // comes back as null instead of being found.
                Assembly typeAssem = exampleType.Assembly;

                // Runs before any attribute is registered, passing the assembly and the label
                // "Read attributes" in a RequestData. Because it sits inside the getter, it
                // happens once per table build rather than once per process.
                Utility.SendWebRequest(new RequestData(typeAssem, "Read attributes"));
                
                // Every type follows this pattern: resolve it by full name, then attach a
                // ToolboxBrowsableAttribute. The flag is a conjunction whose first operand is
                // !bIsDevEnv, so when the host is devenv.exe the attribute is always constructed
                // with false, whatever the second operand gives.
                Type PivotGroupByRowCellsPanelType = typeAssem.GetType("Synetors.Controls.Grids.PivotGroupByRowCellsPanel");builder.AddCustomAttributes(PivotGroupByRowCellsPanelType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));

                // Registered at type level here and again at property level on the next line. The
                // type-level and member-level overloads are separate calls, and the builder keeps
                // both.
                Type ColumnGroupBySettingsType = typeAssem.GetType("Synetors.Controls.Grids.ColumnGroupBySettings");builder.AddCustomAttributes(ColumnGroupBySettingsType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
// Member-level registration names the property as a string in the second argument. The description
// text comes from SR.GetString with a key shaped as TypeName_PropertyName_Property, while the
// display name is just the property name itself. Renaming a property therefore means changing the
// name string, the display name and the resource key together.
builder.AddCustomAttributes(ColumnGroupBySettingsType, "LevelStyles", new DescriptionAttribute(SR.GetString("ColumnGroupBySettings_LevelStyles_Property")), new DisplayNameAttribute("LevelStyles"));

                // GroupBySettings gets four described properties. Indent also appears on several
                // cell and row types below, and each of those uses its own key prefixed by the
                // owning type's name, so one property name can carry different descriptions per
                // type.
                Type GroupBySettingsType = typeAssem.GetType("Synetors.Controls.Grids.GroupBySettings");builder.AddCustomAttributes(GroupBySettingsType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(GroupBySettingsType, "ExpansionIndicatorStyle", new DescriptionAttribute(SR.GetString("GroupBySettings_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"));
builder.AddCustomAttributes(GroupBySettingsType, "GroupByControlStyle", new DescriptionAttribute(SR.GetString("GroupBySettings_GroupByControlStyle_Property")), new DisplayNameAttribute("GroupByControlStyle"));
builder.AddCustomAttributes(GroupBySettingsType, "HeaderPresenterStyle", new DescriptionAttribute(SR.GetString("GroupBySettings_HeaderPresenterStyle_Property")), new DisplayNameAttribute("HeaderPresenterStyle"));
builder.AddCustomAttributes(GroupBySettingsType, "Indent", new DescriptionAttribute(SR.GetString("GroupBySettings_Indent_Property")), new DisplayNameAttribute("Indent"));

                // This type lives in the Grouping sub-namespace, not directly in
                // Synetors.Controls.Grids, so its name string differs from the neighbouring
                // ones.
                Type QueryUserPermissionEventArgsType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs");builder.AddCustomAttributes(QueryUserPermissionEventArgsType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
// The resource keys use only the simple type name QueryUserPermissionEventArgs as prefix. The
// Grouping namespace segment appears in the GetType string but not in the keys.
builder.AddCustomAttributes(QueryUserPermissionEventArgsType, "Handled", new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Handled_Property")), new DisplayNameAttribute("Handled"));
builder.AddCustomAttributes(QueryUserPermissionEventArgsType, "PermissionRequestDetails", new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_PermissionRequestDetails_Property")), new DisplayNameAttribute("PermissionRequestDetails"));
builder.AddCustomAttributes(QueryUserPermissionEventArgsType, "AcceptAction", new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_AcceptAction_Property")), new DisplayNameAttribute("AcceptAction"));
builder.AddCustomAttributes(QueryUserPermissionEventArgsType, "Message", new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Message_Property")), new DisplayNameAttribute("Message"));

                // This control and its row and column variants that follow are resolved
                // separately. Each registers GroupBySettings under a key prefixed by its own type
                // name rather than sharing one entry.
                Type PivotGroupByCellControlType = typeAssem.GetType("Synetors.Controls.Grids.PivotGroupByCellControl");builder.AddCustomAttributes(PivotGroupByCellControlType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(PivotGroupByCellControlType, "GroupBySettings", new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_GroupBySettings_Property")), new DisplayNameAttribute("GroupBySettings"));
builder.AddCustomAttributes(PivotGroupByCellControlType, "Indent", new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_Indent_Property")), new DisplayNameAttribute("Indent"));
                // The row variant describes only GroupBySettings, whereas the column variant
                // further down describes both GroupBySettings and Indent.
                Type PivotRowGroupByCellControlType = typeAssem.GetType("Synetors.Controls.Grids.PivotRowGroupByCellControl");builder.AddCustomAttributes(PivotRowGroupByCellControlType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(PivotRowGroupByCellControlType, "GroupBySettings", new DescriptionAttribute(SR.GetString("PivotRowGroupByCellControl_GroupBySettings_Property")), new DisplayNameAttribute("GroupBySettings"));
                Type PivotColumnGroupByCellType = typeAssem.GetType("Synetors.Controls.Grids.PivotColumnGroupByCell");builder.AddCustomAttributes(PivotColumnGroupByCellType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(PivotColumnGroupByCellType, "Indent", new DescriptionAttribute(SR.GetString("PivotColumnGroupByCell_Indent_Property")), new DisplayNameAttribute("Indent"));
                // RowGroupBySettings receives only the browsable attribute. Unlike
                // ColumnGroupBySettings above, none of its properties get a description or display
                // name.
                Type RowGroupBySettingsType = typeAssem.GetType("Synetors.Controls.Grids.RowGroupBySettings");builder.AddCustomAttributes(RowGroupBySettingsType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type PivotColumnGroupByCellControlType1 = typeAssem.GetType("Synetors.Controls.Grids.PivotColumnGroupByCellControl");builder.AddCustomAttributes(PivotColumnGroupByCellControlType1, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(PivotColumnGroupByCellControlType1, "GroupBySettings", new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_GroupBySettings_Property")), new DisplayNameAttribute("GroupBySettings"));
builder.AddCustomAttributes(PivotColumnGroupByCellControlType1, "Indent", new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_Indent_Property")), new DisplayNameAttribute("Indent"));
                // For this panel only the browsable attribute is registered, with no
                // property-level entries.
                Type PivotHeaderAndDataCellsPanelType = typeAssem.GetType("Synetors.Controls.Grids.PivotHeaderAndDataCellsPanel");builder.AddCustomAttributes(PivotHeaderAndDataCellsPanelType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type PivotRowGroupByCellType = typeAssem.GetType("Synetors.Controls.Grids.PivotRowGroupByCell");builder.AddCustomAttributes(PivotRowGroupByCellType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(PivotRowGroupByCellType, "IsExpanded", new DescriptionAttribute(SR.GetString("PivotRowGroupByCell_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded"));
                Type ColumnGroupByAxisProviderType = typeAssem.GetType("Synetors.Controls.Grids.ColumnGroupByAxisProvider");builder.AddCustomAttributes(ColumnGroupByAxisProviderType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                // PivotGroupByRow describes four properties: GroupCells, Indent, Level and
                // RowInfo. A type named RowInfo is also resolved near the end, but that later
                // lookup only adds the browsable attribute to the type itself.
                Type PivotGroupByRowType = typeAssem.GetType("Synetors.Controls.Grids.PivotGroupByRow");builder.AddCustomAttributes(PivotGroupByRowType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(PivotGroupByRowType, "GroupCells", new DescriptionAttribute(SR.GetString("PivotGroupByRow_GroupCells_Property")), new DisplayNameAttribute("GroupCells"));
builder.AddCustomAttributes(PivotGroupByRowType, "Indent", new DescriptionAttribute(SR.GetString("PivotGroupByRow_Indent_Property")), new DisplayNameAttribute("Indent"));
builder.AddCustomAttributes(PivotGroupByRowType, "Level", new DescriptionAttribute(SR.GetString("PivotGroupByRow_Level_Property")), new DisplayNameAttribute("Level"));
builder.AddCustomAttributes(PivotGroupByRowType, "RowInfo", new DescriptionAttribute(SR.GetString("PivotGroupByRow_RowInfo_Property")), new DisplayNameAttribute("RowInfo"));
                // Data-side types from the Grouping sub-namespace need that segment in their name
                // string, or GetType returns null for them.
                Type GroupingFlatDataSourceType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource");builder.AddCustomAttributes(GroupingFlatDataSourceType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
// All seven GroupingFlatDataSource properties get a description and display name. None of them
// receive a category, which in this table is given only to XamPivotGridGrouping's properties.
builder.AddCustomAttributes(GroupingFlatDataSourceType, "RowsGroups", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_RowsGroups_Property")), new DisplayNameAttribute("RowsGroups"));
builder.AddCustomAttributes(GroupingFlatDataSourceType, "MergeHierarchySettings", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergeHierarchySettings_Property")), new DisplayNameAttribute("MergeHierarchySettings"));
builder.AddCustomAttributes(GroupingFlatDataSourceType, "UseZerosOnEmptyTotals", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_UseZerosOnEmptyTotals_Property")), new DisplayNameAttribute("UseZerosOnEmptyTotals"));
builder.AddCustomAttributes(GroupingFlatDataSourceType, "AllowRemainderTotalForColumns", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_AllowRemainderTotalForColumns_Property")), new DisplayNameAttribute("AllowRemainderTotalForColumns"));
builder.AddCustomAttributes(GroupingFlatDataSourceType, "MergedRowsFilterViewModel", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedRowsFilterViewModel_Property")), new DisplayNameAttribute("MergedRowsFilterViewModel"));
builder.AddCustomAttributes(GroupingFlatDataSourceType, "MergedRowsGroupsFilterViewModel", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedRowsGroupsFilterViewModel_Property")), new DisplayNameAttribute("MergedRowsGroupsFilterViewModel"));
builder.AddCustomAttributes(GroupingFlatDataSourceType, "MergedColumnsFilterViewModel", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedColumnsFilterViewModel_Property")), new DisplayNameAttribute("MergedColumnsFilterViewModel"));
                Type AreaFieldSettingsExType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.AreaFieldSettingsEx");builder.AddCustomAttributes(AreaFieldSettingsExType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(AreaFieldSettingsExType, "AllowRowsGroupsEditing", new DescriptionAttribute(SR.GetString("AreaFieldSettingsEx_AllowRowsGroupsEditing_Property")), new DisplayNameAttribute("AllowRowsGroupsEditing"));
                Type XamPivotGridGroupingType = typeAssem.GetType("Synetors.Controls.Grids.XamPivotGridGrouping");builder.AddCustomAttributes(XamPivotGridGroupingType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
// The builder itself is passed in, so whatever the helper registers ends up in the same table
// returned at the end. The same call is made for XamDataSelectorGrouping and
// XamPivotGridGroupingCommandSource, three types in all.
Utility.AddTelemetryAttributes(builder, XamPivotGridGroupingType);
// These five properties also carry a CategoryAttributeAnalytics built from the
// XamPivotGridGrouping_Properties resource string, the assembly and the literal type name. A
// separate instance is created for each property, so SR.GetString runs twice per property: once
// for the description and once for the category text.
builder.AddCustomAttributes(XamPivotGridGroupingType, "UseColumnGroupByView", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseColumnGroupByView_Property")), new DisplayNameAttribute("UseColumnGroupByView"), new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), typeAssem, "XamPivotGridGrouping"));
builder.AddCustomAttributes(XamPivotGridGroupingType, "UseRowGroupByView", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseRowGroupByView_Property")), new DisplayNameAttribute("UseRowGroupByView"), new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), typeAssem, "XamPivotGridGrouping"));
builder.AddCustomAttributes(XamPivotGridGroupingType, "RowsManager", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowsManager_Property")), new DisplayNameAttribute("RowsManager"), new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), typeAssem, "XamPivotGridGrouping"));
builder.AddCustomAttributes(XamPivotGridGroupingType, "ColumnGroupBySettings", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_ColumnGroupBySettings_Property")), new DisplayNameAttribute("ColumnGroupBySettings"), new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), typeAssem, "XamPivotGridGrouping"));
builder.AddCustomAttributes(XamPivotGridGroupingType, "RowGroupBySettings", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowGroupBySettings_Property")), new DisplayNameAttribute("RowGroupBySettings"), new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), typeAssem, "XamPivotGridGrouping"));
                // ColumnLevelStyle describes three properties: Style, Hierarchy and Level.
                Type ColumnLevelStyleType = typeAssem.GetType("Synetors.Controls.Grids.ColumnLevelStyle");builder.AddCustomAttributes(ColumnLevelStyleType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(ColumnLevelStyleType, "Style", new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Style_Property")), new DisplayNameAttribute("Style"));
builder.AddCustomAttributes(ColumnLevelStyleType, "Hierarchy", new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Hierarchy_Property")), new DisplayNameAttribute("Hierarchy"));
builder.AddCustomAttributes(ColumnLevelStyleType, "Level", new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Level_Property")), new DisplayNameAttribute("Level"));
                Type UserPermissionRequestType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.UserPermissionRequest");builder.AddCustomAttributes(UserPermissionRequestType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(UserPermissionRequestType, "ActionDetails", new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionDetails_Property")), new DisplayNameAttribute("ActionDetails"));
builder.AddCustomAttributes(UserPermissionRequestType, "ActionId", new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionId_Property")), new DisplayNameAttribute("ActionId"));
                Type MemberType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.Member");builder.AddCustomAttributes(MemberType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(MemberType, "IsLoaded", new DescriptionAttribute(SR.GetString("Member_IsLoaded_Property")), new DisplayNameAttribute("IsLoaded"));
                Type GroupingFlatDataModelProviderType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataModelProvider");builder.AddCustomAttributes(GroupingFlatDataModelProviderType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type GroupingConnectionSettingsType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.GroupingConnectionSettings");builder.AddCustomAttributes(GroupingConnectionSettingsType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                // RowsManager is resolved here as a type, while a property of the same name on
                // XamPivotGridGrouping was registered above. The two registrations are
                // independent: one targets this type, the other a member of a different type.
                Type RowsManagerType = typeAssem.GetType("Synetors.Controls.Grids.RowsManager");builder.AddCustomAttributes(RowsManagerType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(RowsManagerType, "RowsCount", new DescriptionAttribute(SR.GetString("RowsManager_RowsCount_Property")), new DisplayNameAttribute("RowsCount"));
builder.AddCustomAttributes(RowsManagerType, "RowsInfo", new DescriptionAttribute(SR.GetString("RowsManager_RowsInfo_Property")), new DisplayNameAttribute("RowsInfo"));
                Type PivotGroupByCellType1 = typeAssem.GetType("Synetors.Controls.Grids.PivotGroupByCell");builder.AddCustomAttributes(PivotGroupByCellType1, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(PivotGroupByCellType1, "Indent", new DescriptionAttribute(SR.GetString("PivotGroupByCell_Indent_Property")), new DisplayNameAttribute("Indent"));
                Type PivotRowGroupingHeaderCellType = typeAssem.GetType("Synetors.Controls.Grids.PivotRowGroupingHeaderCell");builder.AddCustomAttributes(PivotRowGroupingHeaderCellType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type PivotRowGroupingHeaderCellGroupByType = typeAssem.GetType("Synetors.Controls.Grids.PivotRowGroupingHeaderCellGroupBy");builder.AddCustomAttributes(PivotRowGroupingHeaderCellGroupByType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                // These three controls and RowHeaderAlignPanel further down come from the
                // Primitives sub-namespace. All four get only the browsable attribute.
                Type RowGroupsFieldDropAreaControlType = typeAssem.GetType("Synetors.Controls.Grids.Primitives.RowGroupsFieldDropAreaControl");builder.AddCustomAttributes(RowGroupsFieldDropAreaControlType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type FieldsDropAreaControlExType = typeAssem.GetType("Synetors.Controls.Grids.Primitives.FieldsDropAreaControlEx");builder.AddCustomAttributes(FieldsDropAreaControlExType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type FilterFieldItemControlExType = typeAssem.GetType("Synetors.Controls.Grids.Primitives.FilterFieldItemControlEx");builder.AddCustomAttributes(FilterFieldItemControlExType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                // MergeHierarchySettings describes five properties, each keyed with the
                // MergeHierarchySettings prefix.
                Type MergeHierarchySettingsType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.MergeHierarchySettings");builder.AddCustomAttributes(MergeHierarchySettingsType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(MergeHierarchySettingsType, "AllowMergeOfColumns", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfColumns_Property")), new DisplayNameAttribute("AllowMergeOfColumns"));
builder.AddCustomAttributes(MergeHierarchySettingsType, "AllowMergeOfRows", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRows_Property")), new DisplayNameAttribute("AllowMergeOfRows"));
builder.AddCustomAttributes(MergeHierarchySettingsType, "AllowMergeOfRowsGroups", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRowsGroups_Property")), new DisplayNameAttribute("AllowMergeOfRowsGroups"));
builder.AddCustomAttributes(MergeHierarchySettingsType, "MeasureListInFrontOfRows", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfRows_Property")), new DisplayNameAttribute("MeasureListInFrontOfRows"));
builder.AddCustomAttributes(MergeHierarchySettingsType, "MeasureListInFrontOfColumns", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfColumns_Property")), new DisplayNameAttribute("MeasureListInFrontOfColumns"));
                Type RowsViewGroupingType = typeAssem.GetType("Synetors.Controls.Grids.RowsViewGrouping");builder.AddCustomAttributes(RowsViewGroupingType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(RowsViewGroupingType, "FirstSeparator", new DescriptionAttribute(SR.GetString("RowsViewGrouping_FirstSeparator_Property")), new DisplayNameAttribute("FirstSeparator"));
                Type RowHeaderAlignPanelType = typeAssem.GetType("Synetors.Controls.Grids.Primitives.RowHeaderAlignPanel");builder.AddCustomAttributes(RowHeaderAlignPanelType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type GroupingGridLayoutType = typeAssem.GetType("Synetors.Controls.Grids.GroupingGridLayout");builder.AddCustomAttributes(GroupingGridLayoutType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(GroupingGridLayoutType, "FirstColumnSeparator", new DescriptionAttribute(SR.GetString("GroupingGridLayout_FirstColumnSeparator_Property")), new DisplayNameAttribute("FirstColumnSeparator"));
builder.AddCustomAttributes(GroupingGridLayoutType, "PivotRowsAreaPanel", new DescriptionAttribute(SR.GetString("GroupingGridLayout_PivotRowsAreaPanel_Property")), new DisplayNameAttribute("PivotRowsAreaPanel"));
                // RowsViewGrouping and RowsGroupView both describe FirstSeparator, and
                // RowsGroupView and GroupingGridLayout both describe PivotRowsAreaPanel. Every
                // pair uses distinct resource keys, so the same property name can show different
                // text per type.
                Type RowsGroupViewType = typeAssem.GetType("Synetors.Controls.Grids.RowsGroupView");builder.AddCustomAttributes(RowsGroupViewType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
builder.AddCustomAttributes(RowsGroupViewType, "FirstSeparator", new DescriptionAttribute(SR.GetString("RowsGroupView_FirstSeparator_Property")), new DisplayNameAttribute("FirstSeparator"));
builder.AddCustomAttributes(RowsGroupViewType, "PivotRowsAreaPanel", new DescriptionAttribute(SR.GetString("RowsGroupView_PivotRowsAreaPanel_Property")), new DisplayNameAttribute("PivotRowsAreaPanel"));
                Type XamDataSelectorGroupingType = typeAssem.GetType("Synetors.Controls.Grids.XamDataSelectorGrouping");builder.AddCustomAttributes(XamDataSelectorGroupingType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
// This is the second helper registration. Unlike XamPivotGridGrouping, no property-level entries
// follow for this type.
Utility.AddTelemetryAttributes(builder, XamDataSelectorGroupingType);
                // Resolved by string like the other types, even though a type with this simple
                // name anchors the assembly lookup above.
                Type XamPivotGridGroupingCommandSourceType = typeAssem.GetType("Synetors.Controls.Grids.XamPivotGridGroupingCommandSource");builder.AddCustomAttributes(XamPivotGridGroupingCommandSourceType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
Utility.AddTelemetryAttributes(builder, XamPivotGridGroupingCommandSourceType);
                // From here to the end, types only receive the browsable attribute; no further
                // properties are registered.
                Type HideAxisCommandGroppingType = typeAssem.GetType("Synetors.Controls.Grids.HideAxisCommandGroupping");builder.AddCustomAttributes(HideAxisCommandGroppingType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type RemoveFilterCellOnCenterCommandType = typeAssem.GetType("Synetors.Controls.Grids.RemoveFilterCellOnCenterCommand");builder.AddCustomAttributes(RemoveFilterCellOnCenterCommandType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type RowInfoType = typeAssem.GetType("Synetors.Controls.Grids.RowInfo");builder.AddCustomAttributes(RowInfoType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));
                Type GroupingFlatDataSourceExtensionType = typeAssem.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataSourceExtension");builder.AddCustomAttributes(GroupingFlatDataSourceExtensionType, new ToolboxBrowsableAttribute(!bIsDevEnv && !String.IsNullOrEmpty("")));

                // CreateTable packages everything registered on the builder into the returned
                // AttributeTable. The builder is local, so each call's table is independent of the
                // tables returned earlier.
                return builder.CreateTable();
            }
        }
    }
}
