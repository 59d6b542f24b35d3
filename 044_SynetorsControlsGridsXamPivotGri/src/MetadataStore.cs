/*
 * Builds the design-time attribute table that a designer host reads through IProvideAttributeTable
 * for the grid grouping controls. Each read of the AttributeTable getter first checks whether the
 * running process is devenv.exe. It then creates a fresh AttributeTableBuilder and resolves each
 * control type by its full name from the assembly that holds XamPivotGridGroupingCommandSource.
 * Every resolved type gets a ToolboxBrowsableAttribute, and selected properties also get
 * description and display-name attributes. The builder lives only for one call of the getter, and
 * CreateTable is called once at the end to produce the returned table.
 */
using System;
using System.Text;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;
using System.ComponentModel;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.PropertyEditing;
using System.Windows;
using Microsoft.Windows.Design.Model;
using System.ComponentModel.Design;
using Microsoft.Windows.Design.Interaction;
using System.Diagnostics;

namespace Synetors.Controls.Grids.XamPivotGridGroupingDesign
{
    #region MetadataStore
    /// <summary>
    /// Implements IProvideAttributeTable so the design environment can ask this class for metadata.
    /// The class declares no fields, so all working state lives in local variables inside the
    /// getter.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {
        #region IProvideAttributeTable Members
        /// <summary>
        /// Nothing is cached between reads. Every access repeats the process check, all the type
        /// lookups and all the attribute construction, then returns a table built from a new
        /// builder.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // String.Equals with one argument compares ordinally and is case-sensitive, so a
                // main module name that differs only in letter case does not set this flag. The
                // result feeds every ToolboxBrowsableAttribute below.
                bool isDevMode = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

                // This one builder collects every registration made in this getter. Attributes
                // added for the same type accumulate on that type's entry until CreateTable runs
                // at the end.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                
                #region XamPivotGridGrouping Namespace

                // typeof is used here only to reach the assembly. The same type is resolved again
                // later by its string name, like every other registered type.
                Type type = typeof(XamPivotGridGroupingCommandSource);
                // Every later lookup runs against this single assembly, so each registered type
                // must live in the same assembly as XamPivotGridGroupingCommandSource.
                var asm = type.Assembly;

                #region PivotGroupByRowCellsPanel

                // Assembly.GetType with a full name returns null when no type matches. The
                // namespace prefix in each string must therefore track the class's real namespace,
                // or a moved or renamed class stops matching here without a compile error.
                type = asm.GetType("Synetors.Controls.Grids.PivotGroupByRowCellsPanel");

                // The browsable flag joins isDevMode with a string test. The identical expression
                // is repeated for each type below, so any change to the toolbox rule has to be
                // made at every one of these calls.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion //PivotGroupByRowCellsPanel

                #region ColumnGroupBySettings

                // The single type variable is overwritten at the start of each section. Each
                // assignment must stay ahead of that section's AddCustomAttributes calls, or the
                // attributes would land on the previous type.
                type = asm.GetType("Synetors.Controls.Grids.ColumnGroupBySettings");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                // The member name string must match the property name exactly. The description key
                // follows the pattern TypeName_PropertyName_Property, here
                // ColumnGroupBySettings_LevelStyles_Property, and the display name repeats the
                // member name unchanged.
                builder.AddCustomAttributes(type, "LevelStyles",
                    new DescriptionAttribute(SR.GetString("ColumnGroupBySettings_LevelStyles_Property")),
                    new DisplayNameAttribute("LevelStyles"));

                #endregion

                #region GroupBySettings

                // GroupBySettings gets four property descriptions. All of their keys share the
                // GroupBySettings_ prefix, so its Indent key does not clash with the Indent keys
                // of other types.
                type = asm.GetType("Synetors.Controls.Grids.GroupBySettings");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                // Each property call pairs one DescriptionAttribute with one DisplayNameAttribute.
                // Adding a property means adding a matching resource key under the same naming
                // pattern.
                builder.AddCustomAttributes(type, "ExpansionIndicatorStyle",
                    new DescriptionAttribute(SR.GetString("GroupBySettings_ExpansionIndicatorStyle_Property")),
                    new DisplayNameAttribute("ExpansionIndicatorStyle"));

                builder.AddCustomAttributes(type, "GroupByControlStyle",
                    new DescriptionAttribute(SR.GetString("GroupBySettings_GroupByControlStyle_Property")),
                    new DisplayNameAttribute("GroupByControlStyle"));

                builder.AddCustomAttributes(type, "HeaderPresenterStyle",
                    new DescriptionAttribute(SR.GetString("GroupBySettings_HeaderPresenterStyle_Property")),
                    new DisplayNameAttribute("HeaderPresenterStyle"));

                // Indent is described separately on GroupBySettings, PivotGroupByCellControl,
                // PivotColumnGroupByCell, PivotColumnGroupByCellControl, PivotGroupByRow and
                // PivotGroupByCell. Each uses a key prefixed by its own type name, so each can
                // carry its own text.
                builder.AddCustomAttributes(type, "Indent",
                    new DescriptionAttribute(SR.GetString("GroupBySettings_Indent_Property")),
                    new DisplayNameAttribute("Indent"));

                #endregion

                #region QueryUserPermissionEventArgs

                // Types in the Grouping sub-namespace need that segment in the lookup string.
                // Without it GetType would return null for this event-args class.
                type = asm.GetType("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                // Handled, PermissionRequestDetails, AcceptAction and Message each get their own
                // key under the QueryUserPermissionEventArgs_ prefix.
                builder.AddCustomAttributes(type, "Handled",
                    new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Handled_Property")),
                    new DisplayNameAttribute("Handled"));

                builder.AddCustomAttributes(type, "PermissionRequestDetails",
                    new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_PermissionRequestDetails_Property")),
                    new DisplayNameAttribute("PermissionRequestDetails"));

                builder.AddCustomAttributes(type, "AcceptAction",
                    new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_AcceptAction_Property")),
                    new DisplayNameAttribute("AcceptAction"));

                builder.AddCustomAttributes(type, "Message",
                    new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Message_Property")),
                    new DisplayNameAttribute("Message"));

                #endregion

                #region PivotGroupByCellControl

                // PivotGroupByCellControl, PivotRowGroupByCellControl and
                // PivotColumnGroupByCellControl each describe a GroupBySettings property under
                // their own key, for example PivotRowGroupByCellControl_GroupBySettings_Property.
                type = asm.GetType("Synetors.Controls.Grids.PivotGroupByCellControl");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "GroupBySettings",
                    new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_GroupBySettings_Property")),
                    new DisplayNameAttribute("GroupBySettings"));

                builder.AddCustomAttributes(type, "Indent",
                    new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_Indent_Property")),
                    new DisplayNameAttribute("Indent"));

                #endregion

                #region PivotRowGroupByCellControl

                type = asm.GetType("Synetors.Controls.Grids.PivotRowGroupByCellControl");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "GroupBySettings",
                    new DescriptionAttribute(SR.GetString("PivotRowGroupByCellControl_GroupBySettings_Property")),
                    new DisplayNameAttribute("GroupBySettings"));

                #endregion

                #region PivotColumnGroupByCell

                type = asm.GetType("Synetors.Controls.Grids.PivotColumnGroupByCell");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Indent",
                    new DescriptionAttribute(SR.GetString("PivotColumnGroupByCell_Indent_Property")),
                    new DisplayNameAttribute("Indent"));

                #endregion

                #region RowGroupBySettings

                // Some types, such as RowGroupBySettings here, receive only the toolbox attribute
                // and no property descriptions.
                type = asm.GetType("Synetors.Controls.Grids.RowGroupBySettings");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region PivotColumnGroupByCellControl

                type = asm.GetType("Synetors.Controls.Grids.PivotColumnGroupByCellControl");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "GroupBySettings",
                    new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_GroupBySettings_Property")),
                    new DisplayNameAttribute("GroupBySettings"));

                builder.AddCustomAttributes(type, "Indent",
                    new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_Indent_Property")),
                    new DisplayNameAttribute("Indent"));

                #endregion

                #region PivotHeaderAndDataCellsPanel

                type = asm.GetType("Synetors.Controls.Grids.PivotHeaderAndDataCellsPanel");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region PivotRowGroupByCell

                // IsExpanded is the only property described for PivotRowGroupByCell.
                type = asm.GetType("Synetors.Controls.Grids.PivotRowGroupByCell");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "IsExpanded",
                    new DescriptionAttribute(SR.GetString("PivotRowGroupByCell_IsExpanded_Property")),
                    new DisplayNameAttribute("IsExpanded"));

                #endregion

                #region ColumnGroupByAxisProvider

                type = asm.GetType("Synetors.Controls.Grids.ColumnGroupByAxisProvider");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region PivotGroupByRow

                type = asm.GetType("Synetors.Controls.Grids.PivotGroupByRow");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                // PivotGroupByRow describes GroupCells, Indent and Level. Level is also described
                // on ColumnLevelStyle, under that type's own key.
                builder.AddCustomAttributes(type, "GroupCells",
                    new DescriptionAttribute(SR.GetString("PivotGroupByRow_GroupCells_Property")),
                    new DisplayNameAttribute("GroupCells"));

                builder.AddCustomAttributes(type, "Indent",
                    new DescriptionAttribute(SR.GetString("PivotGroupByRow_Indent_Property")),
                    new DisplayNameAttribute("Indent"));

                builder.AddCustomAttributes(type, "Level",
                    new DescriptionAttribute(SR.GetString("PivotGroupByRow_Level_Property")),
                    new DisplayNameAttribute("Level"));

                #endregion

                #region GroupingFlatDataSource

                // GroupingFlatDataSource is resolved in the Grouping sub-namespace. It describes
                // four properties, one of which, MergeHierarchySettings, has the same name as a
                // type registered further down.
                type = asm.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "RowsGroups",
                    new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_RowsGroups_Property")),
                    new DisplayNameAttribute("RowsGroups"));

                builder.AddCustomAttributes(type, "MergeHierarchySettings",
                    new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergeHierarchySettings_Property")),
                    new DisplayNameAttribute("MergeHierarchySettings"));

                // The member name and the key fragment must both be spelled as the property is
                // declared. UseZerosOnEmptyTotals appears identically in both places.
                builder.AddCustomAttributes(type, "UseZerosOnEmptyTotals",
                    new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_UseZerosOnEmptyTotals_Property")),
                    new DisplayNameAttribute("UseZerosOnEmptyTotals"));

                builder.AddCustomAttributes(type, "AllowRemainderTotalForColumns",
                    new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_AllowRemainderTotalForColumns_Property")),
                    new DisplayNameAttribute("AllowRemainderTotalForColumns"));

                #endregion

                #region AreaFieldSettingsEx

                type = asm.GetType("Synetors.Controls.Grids.Grouping.AreaFieldSettingsEx");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "AllowRowsGroupsEditing",
                    new DescriptionAttribute(SR.GetString("AreaFieldSettingsEx_AllowRowsGroupsEditing_Property")),
                    new DisplayNameAttribute("AllowRowsGroupsEditing"));

                #endregion

                #region XamPivotGridGrouping

                // XamPivotGridGrouping is the only type in this getter whose properties also
                // receive a CategoryAttribute.
                type = asm.GetType("Synetors.Controls.Grids.XamPivotGridGrouping");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));
                // All five properties in this section take their category name from the single key
                // XamPivotGridGrouping_Properties, so they appear under one heading in a property
                // grid. A new property added here needs the same CategoryAttribute to join that
                // group.
                builder.AddCustomAttributes(type, "UseColumnGroupByView",
                    new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseColumnGroupByView_Property")),
                    new DisplayNameAttribute("UseColumnGroupByView"),
                    new CategoryAttribute(SR.GetString("XamPivotGridGrouping_Properties")));

                builder.AddCustomAttributes(type, "UseRowGroupByView",
                    new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseRowGroupByView_Property")),
                    new DisplayNameAttribute("UseRowGroupByView"),
                    new CategoryAttribute(SR.GetString("XamPivotGridGrouping_Properties")));

                // RowsManager is described here as a property of XamPivotGridGrouping. The
                // RowsManager type itself is registered separately further down.
                builder.AddCustomAttributes(type, "RowsManager",
                    new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowsManager_Property")),
                    new DisplayNameAttribute("RowsManager"),
                    new CategoryAttribute(SR.GetString("XamPivotGridGrouping_Properties")));

                builder.AddCustomAttributes(type, "ColumnGroupBySettings",
                    new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_ColumnGroupBySettings_Property")),
                    new DisplayNameAttribute("ColumnGroupBySettings"),
                    new CategoryAttribute(SR.GetString("XamPivotGridGrouping_Properties")));

                builder.AddCustomAttributes(type, "RowGroupBySettings",
                    new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowGroupBySettings_Property")),
                    new DisplayNameAttribute("RowGroupBySettings"),
                    new CategoryAttribute(SR.GetString("XamPivotGridGrouping_Properties")));

                #endregion

                #region ColumnLevelStyle

                type = asm.GetType("Synetors.Controls.Grids.ColumnLevelStyle");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                // ColumnLevelStyle describes Style, Hierarchy and Level. The closing parenthesis
                // on its own line does not change the arguments passed.
                builder.AddCustomAttributes(type, "Style",
                    new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Style_Property")),
                    new DisplayNameAttribute("Style")
                    );

                builder.AddCustomAttributes(type, "Hierarchy",
                    new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Hierarchy_Property")),
                    new DisplayNameAttribute("Hierarchy")
                    );

                builder.AddCustomAttributes(type, "Level",
                    new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Level_Property")),
                    new DisplayNameAttribute("Level"));

                #endregion

                #region UserPermissionRequest

                // UserPermissionRequest is resolved in the Grouping sub-namespace and describes
                // ActionDetails and ActionId.
                type = asm.GetType("Synetors.Controls.Grids.Grouping.UserPermissionRequest");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ActionDetails",
                    new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionDetails_Property")),
                    new DisplayNameAttribute("ActionDetails"));

                builder.AddCustomAttributes(type, "ActionId",
                    new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionId_Property")),
                    new DisplayNameAttribute("ActionId"));

                #endregion

                #region Member

                // Member is looked up under the Grouping namespace, and IsLoaded is its only
                // described property.
                type = asm.GetType("Synetors.Controls.Grids.Grouping.Member");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "IsLoaded",
                    new DescriptionAttribute(SR.GetString("Member_IsLoaded_Property")),
                    new DisplayNameAttribute("IsLoaded"));

                #endregion

                #region GroupingFlatDataModelProvider

                type = asm.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataModelProvider");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region GroupingConnectionSettings

                type = asm.GetType("Synetors.Controls.Grids.Grouping.GroupingConnectionSettings");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region RowsManager

                // RowsManager is resolved in the root Grids namespace, not in Grouping, even
                // though several grouping types around it live in Grouping.
                type = asm.GetType("Synetors.Controls.Grids.RowsManager");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "RowsCount",
                    new DescriptionAttribute(SR.GetString("RowsManager_RowsCount_Property")),
                    new DisplayNameAttribute("RowsCount"));

                #endregion

                #region PivotGroupByCell

                // PivotGroupByCell describes Indent under its own prefix, separate from
                // PivotGroupByCellControl's Indent key registered earlier.
                type = asm.GetType("Synetors.Controls.Grids.PivotGroupByCell");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Indent",
                    new DescriptionAttribute(SR.GetString("PivotGroupByCell_Indent_Property")),
                    new DisplayNameAttribute("Indent"));

                #endregion

                #region PivotRowGroupingHeaderCell

                type = asm.GetType("Synetors.Controls.Grids.PivotRowGroupingHeaderCell");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region PivotRowGroupingHeaderCellGroupBy

                type = asm.GetType("Synetors.Controls.Grids.PivotRowGroupingHeaderCellGroupBy");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region RowGroupsFieldDropAreaControl

                // Types in the Primitives sub-namespace need that segment in the lookup string, as
                // here and in the next two sections.
                type = asm.GetType("Synetors.Controls.Grids.Primitives.RowGroupsFieldDropAreaControl");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region FieldsDropAreaControlEx

                type = asm.GetType("Synetors.Controls.Grids.Primitives.FieldsDropAreaControlEx");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region FilterFieldItemControlEx

                type = asm.GetType("Synetors.Controls.Grids.Primitives.FilterFieldItemControlEx");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region MergeHierarchySettings

                // MergeHierarchySettings describes five properties. The first three are AllowMerge
                // flags and the last two are MeasureListInFrontOf flags, each with its own key.
                type = asm.GetType("Synetors.Controls.Grids.Grouping.MergeHierarchySettings");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "AllowMergeOfColumns",
                    new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfColumns_Property")),
                    new DisplayNameAttribute("AllowMergeOfColumns"));

                builder.AddCustomAttributes(type, "AllowMergeOfRows",
                    new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRows_Property")),
                    new DisplayNameAttribute("AllowMergeOfRows"));

                builder.AddCustomAttributes(type, "AllowMergeOfRowsGroups",
                    new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRowsGroups_Property")),
                    new DisplayNameAttribute("AllowMergeOfRowsGroups"));

                builder.AddCustomAttributes(type, "MeasureListInFrontOfRows",
                    new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfRows_Property")),
                    new DisplayNameAttribute("MeasureListInFrontOfRows"));

                builder.AddCustomAttributes(type, "MeasureListInFrontOfColumns",
                    new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfColumns_Property")),
                    new DisplayNameAttribute("MeasureListInFrontOfColumns"));

                #endregion

                #region RowsViewGrouping

                // RowsViewGrouping and RowsGroupView both describe FirstSeparator, each under a
                // key with its own type prefix.
                type = asm.GetType("Synetors.Controls.Grids.RowsViewGrouping");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "FirstSeparator",
                    new DescriptionAttribute(SR.GetString("RowsViewGrouping_FirstSeparator_Property")),
                    new DisplayNameAttribute("FirstSeparator"));

                #endregion

                #region RowHeaderAlignPanel

                type = asm.GetType("Synetors.Controls.Grids.Primitives.RowHeaderAlignPanel");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region GroupingGridLayout

                // GroupingGridLayout and RowsGroupView both describe PivotRowsAreaPanel.
                // GroupingGridLayout's separator property is named FirstColumnSeparator rather
                // than FirstSeparator.
                type = asm.GetType("Synetors.Controls.Grids.GroupingGridLayout");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "FirstColumnSeparator",
                    new DescriptionAttribute(SR.GetString("GroupingGridLayout_FirstColumnSeparator_Property")),
                    new DisplayNameAttribute("FirstColumnSeparator"));

                builder.AddCustomAttributes(type, "PivotRowsAreaPanel",
                    new DescriptionAttribute(SR.GetString("GroupingGridLayout_PivotRowsAreaPanel_Property")),
                    new DisplayNameAttribute("PivotRowsAreaPanel"));

                #endregion

                #region RowsGroupView

                type = asm.GetType("Synetors.Controls.Grids.RowsGroupView");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "FirstSeparator",
                    new DescriptionAttribute(SR.GetString("RowsGroupView_FirstSeparator_Property")),
                    new DisplayNameAttribute("FirstSeparator"));

                builder.AddCustomAttributes(type, "PivotRowsAreaPanel",
                    new DescriptionAttribute(SR.GetString("RowsGroupView_PivotRowsAreaPanel_Property")),
                    new DisplayNameAttribute("PivotRowsAreaPanel"));

                #endregion

                #region XamDataSelectorGrouping

                // XamDataSelectorGrouping and the command types that follow receive only the
                // toolbox attribute.
                type = asm.GetType("Synetors.Controls.Grids.XamDataSelectorGrouping");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region XamPivotGridGroupingCommandSource

                // This resolves the same type that typeof supplied at the start, this time by
                // name, so it gets its toolbox attribute like the rest.
                type = asm.GetType("Synetors.Controls.Grids.XamPivotGridGroupingCommandSource");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region HideAxisCommandGroupping

                // The lookup string must match the declared class name character for character,
                // spelled as it stands here.
                type = asm.GetType("Synetors.Controls.Grids.HideAxisCommandGroupping");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion

                #region RemoveFilterCellOnCenterCommand

                type = asm.GetType("Synetors.Controls.Grids.RemoveFilterCellOnCenterCommand");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevMode && !String.IsNullOrEmpty("")));

                #endregion
                #endregion //XamPivotGridGrouping Namespace

                // CreateTable runs once, after every registration, and its result is returned
                // straight to the caller.
                return builder.CreateTable();
            }
        }
        #endregion
    }

    #endregion //MetadataStore
}
