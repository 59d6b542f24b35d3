/*
 * Builds the designer metadata table for the grouping pivot-grid assembly each time AttributeTable
 * is read. The getter finds the control assembly through one of its types and checks whether the
 * current process is the Visual Studio shell. It then walks a fixed list of type names, looks each
 * one up by full name, adds a toolbox-browsable flag to the type, and adds description and
 * display-name attributes to chosen members. Three types also pass through
 * Utility.AddTelemetryAttributes, and the XamPivotGridGrouping members get an extra category
 * attribute. Everything is collected in one AttributeTableBuilder and becomes the returned table
 * only at the end.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;

namespace Synetors.Controls.Grids.XamPivotGridGroupingDesign
{
	/// <summary>
	/// Implements IProvideAttributeTable from the WPF designer metadata API, so a designer host can
	/// ask it for attributes to attach to the control types from outside those types. The class has
	/// no fields; all state lives in locals of the getter.
	/// </summary>
	internal class MetadataStore : IProvideAttributeTable
	{
		#region IProvideAttributeTable Members

		/// <summary>
		/// Holds no cached value: each read creates a fresh builder, repeats the process check and
		/// the Utility.SendWebRequest call, and returns a newly created table. A caller that reads
		/// it twice gets two separate tables with the same content and causes two SendWebRequest
		/// calls.
		/// </summary>
		public AttributeTable AttributeTable
		{
			get
			{
				// Compares the name of the running process's main module with the Visual Studio
				// shell executable name. String.Equals with one argument is ordinal and
				// case-sensitive, so a module reported as DEVENV.EXE would leave isVS false. When
				// isVS is true, the && in every ToolboxBrowsableAttribute below short-circuits,
				// and every type is marked not browsable.
				bool isVS = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
				// One builder collects the type-level and member-level attributes for every type
				// below. Nothing reaches the designer until CreateTable runs at the end.
				AttributeTableBuilder builder = new AttributeTableBuilder();
				// The command-source type is used here only to reach its assembly. Every other
				// type, including this one again further down, is looked up by its full name
				// string in that assembly.
				Type type = typeof(XamPivotGridGroupingCommandSource);
				Assembly asm = type.Assembly;

				// Runs once per read, before any attribute is added, and receives the control
				// assembly and a fixed label. If it throws, the getter stops here and returns no
				// table.
				Utility.SendWebRequest(new RequestData(asm, "Read attributes"));

				// Assembly.GetType with a name string returns null instead of throwing when no
				// type has that full name, so a renamed or moved class is not reported at this
				// point. The type variable is reused for each lookup, so each group of calls
				// applies to the type fetched just before it.
				type = asm.GetType("Synetors.Controls.Grids.PivotGroupByRowCellsPanel");
				// Every type gets its flag from the same expression. A type is browsable only when
				// the process is not the Visual Studio shell and the string check on the right is
				// also true. Changing visibility for one type means editing that type's own copy
				// of the expression.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.ColumnGroupBySettings");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				// Members are named by a property-name string. Each description comes from
				// SR.GetString with a key made of the type name, the member name and Property,
				// joined by underscores; for example, LevelStyles here uses
				// ColumnGroupBySettings_LevelStyles_Property. The display name is always the
				// member name itself, so renaming a property means updating both strings and the
				// resource key.
				builder.AddCustomAttributes(type, "LevelStyles", new DescriptionAttribute(SR.GetString("ColumnGroupBySettings_LevelStyles_Property")),new DisplayNameAttribute("LevelStyles"));

				type = asm.GetType("Synetors.Controls.Grids.GroupBySettings");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "ExpansionIndicatorStyle", new DescriptionAttribute(SR.GetString("GroupBySettings_ExpansionIndicatorStyle_Property")),new DisplayNameAttribute("ExpansionIndicatorStyle"));
				builder.AddCustomAttributes(type, "GroupByControlStyle", new DescriptionAttribute(SR.GetString("GroupBySettings_GroupByControlStyle_Property")),new DisplayNameAttribute("GroupByControlStyle"));
				builder.AddCustomAttributes(type, "HeaderPresenterStyle", new DescriptionAttribute(SR.GetString("GroupBySettings_HeaderPresenterStyle_Property")),new DisplayNameAttribute("HeaderPresenterStyle"));
				// Indent is also described on several cell and row types below. Each key is
				// prefixed with its owning type name, so the description text can differ from type
				// to type.
				builder.AddCustomAttributes(type, "Indent", new DescriptionAttribute(SR.GetString("GroupBySettings_Indent_Property")),new DisplayNameAttribute("Indent"));

				// Types in the Grouping sub-namespace include that segment in the full name.
				// Leaving it out would make GetType return null.
				type = asm.GetType("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "Handled", new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Handled_Property")),new DisplayNameAttribute("Handled"));
				builder.AddCustomAttributes(type, "PermissionRequestDetails", new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_PermissionRequestDetails_Property")),new DisplayNameAttribute("PermissionRequestDetails"));
				builder.AddCustomAttributes(type, "AcceptAction", new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_AcceptAction_Property")),new DisplayNameAttribute("AcceptAction"));
				builder.AddCustomAttributes(type, "Message", new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Message_Property")),new DisplayNameAttribute("Message"));

				type = asm.GetType("Synetors.Controls.Grids.PivotGroupByCellControl");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "GroupBySettings", new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_GroupBySettings_Property")),new DisplayNameAttribute("GroupBySettings"));
				builder.AddCustomAttributes(type, "Indent", new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_Indent_Property")),new DisplayNameAttribute("Indent"));

				// PivotRowGroupByCellControl describes only GroupBySettings, while
				// PivotGroupByCellControl above and PivotColumnGroupByCellControl below also
				// describe Indent.
				type = asm.GetType("Synetors.Controls.Grids.PivotRowGroupByCellControl");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "GroupBySettings", new DescriptionAttribute(SR.GetString("PivotRowGroupByCellControl_GroupBySettings_Property")),new DisplayNameAttribute("GroupBySettings"));

				type = asm.GetType("Synetors.Controls.Grids.PivotColumnGroupByCell");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "Indent", new DescriptionAttribute(SR.GetString("PivotColumnGroupByCell_Indent_Property")),new DisplayNameAttribute("Indent"));

				// RowGroupBySettings gets only the type-level flag, unlike ColumnGroupBySettings,
				// which also describes LevelStyles.
				type = asm.GetType("Synetors.Controls.Grids.RowGroupBySettings");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.PivotColumnGroupByCellControl");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "GroupBySettings", new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_GroupBySettings_Property")),new DisplayNameAttribute("GroupBySettings"));
				builder.AddCustomAttributes(type, "Indent", new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_Indent_Property")),new DisplayNameAttribute("Indent"));

				type = asm.GetType("Synetors.Controls.Grids.PivotHeaderAndDataCellsPanel");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.PivotRowGroupByCell");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "IsExpanded", new DescriptionAttribute(SR.GetString("PivotRowGroupByCell_IsExpanded_Property")),new DisplayNameAttribute("IsExpanded"));

				type = asm.GetType("Synetors.Controls.Grids.ColumnGroupByAxisProvider");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.PivotGroupByRow");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "GroupCells", new DescriptionAttribute(SR.GetString("PivotGroupByRow_GroupCells_Property")),new DisplayNameAttribute("GroupCells"));
				builder.AddCustomAttributes(type, "Indent", new DescriptionAttribute(SR.GetString("PivotGroupByRow_Indent_Property")),new DisplayNameAttribute("Indent"));
				builder.AddCustomAttributes(type, "Level", new DescriptionAttribute(SR.GetString("PivotGroupByRow_Level_Property")),new DisplayNameAttribute("Level"));
				builder.AddCustomAttributes(type, "RowInfo", new DescriptionAttribute(SR.GetString("PivotGroupByRow_RowInfo_Property")),new DisplayNameAttribute("RowInfo"));

				// GroupingFlatDataSource has the longest member list in this table, with seven
				// properties, and each one has its own resource key.
				type = asm.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "RowsGroups", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_RowsGroups_Property")),new DisplayNameAttribute("RowsGroups"));
				builder.AddCustomAttributes(type, "MergeHierarchySettings", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergeHierarchySettings_Property")),new DisplayNameAttribute("MergeHierarchySettings"));
				builder.AddCustomAttributes(type, "UseZerosOnEmptyTotals", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_UseZerosOnEmptyTotals_Property")),new DisplayNameAttribute("UseZerosOnEmptyTotals"));
				builder.AddCustomAttributes(type, "AllowRemainderTotalForColumns", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_AllowRemainderTotalForColumns_Property")),new DisplayNameAttribute("AllowRemainderTotalForColumns"));
				builder.AddCustomAttributes(type, "MergedRowsFilterViewModel", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedRowsFilterViewModel_Property")),new DisplayNameAttribute("MergedRowsFilterViewModel"));
				builder.AddCustomAttributes(type, "MergedRowsGroupsFilterViewModel", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedRowsGroupsFilterViewModel_Property")),new DisplayNameAttribute("MergedRowsGroupsFilterViewModel"));
				builder.AddCustomAttributes(type, "MergedColumnsFilterViewModel", new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedColumnsFilterViewModel_Property")),new DisplayNameAttribute("MergedColumnsFilterViewModel"));

				type = asm.GetType("Synetors.Controls.Grids.Grouping.AreaFieldSettingsEx");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "AllowRowsGroupsEditing", new DescriptionAttribute(SR.GetString("AreaFieldSettingsEx_AllowRowsGroupsEditing_Property")),new DisplayNameAttribute("AllowRowsGroupsEditing"));

				type = asm.GetType("Synetors.Controls.Grids.XamPivotGridGrouping");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
			
				// Runs after type has been set to XamPivotGridGrouping and before that type's
				// members are described, so whatever AddTelemetryAttributes adds goes into the
				// same builder for this type. Moving the call below the next reassignment would
				// apply it to ColumnLevelStyle instead.
				Utility.AddTelemetryAttributes(builder, type);
				// Only XamPivotGridGrouping members get a third attribute, a
				// CategoryAttributeAnalytics built from the XamPivotGridGrouping_Properties
				// resource text, the assembly and the control name. All five properties share the
				// same category text.
				builder.AddCustomAttributes(type, "UseColumnGroupByView", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseColumnGroupByView_Property")),new DisplayNameAttribute("UseColumnGroupByView"),new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), asm, "XamPivotGridGrouping"));
				builder.AddCustomAttributes(type, "UseRowGroupByView", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseRowGroupByView_Property")),new DisplayNameAttribute("UseRowGroupByView"),new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), asm, "XamPivotGridGrouping"));
				builder.AddCustomAttributes(type, "RowsManager", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowsManager_Property")),new DisplayNameAttribute("RowsManager"),new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), asm, "XamPivotGridGrouping"));
				builder.AddCustomAttributes(type, "ColumnGroupBySettings", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_ColumnGroupBySettings_Property")),new DisplayNameAttribute("ColumnGroupBySettings"),new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), asm, "XamPivotGridGrouping"));
				builder.AddCustomAttributes(type, "RowGroupBySettings", new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowGroupBySettings_Property")),new DisplayNameAttribute("RowGroupBySettings"),new CategoryAttributeAnalytics(SR.GetString("XamPivotGridGrouping_Properties"), asm, "XamPivotGridGrouping"));

				// ColumnLevelStyle describes Style, Hierarchy and Level, each under its own
				// ColumnLevelStyle-prefixed key. This Level key is separate from the
				// PivotGroupByRow_Level_Property key above.
				type = asm.GetType("Synetors.Controls.Grids.ColumnLevelStyle");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "Style", new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Style_Property")),new DisplayNameAttribute("Style"));
				builder.AddCustomAttributes(type, "Hierarchy", new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Hierarchy_Property")),new DisplayNameAttribute("Hierarchy"));
				builder.AddCustomAttributes(type, "Level", new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Level_Property")),new DisplayNameAttribute("Level"));

				type = asm.GetType("Synetors.Controls.Grids.Grouping.UserPermissionRequest");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "ActionDetails", new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionDetails_Property")),new DisplayNameAttribute("ActionDetails"));
				builder.AddCustomAttributes(type, "ActionId", new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionId_Property")),new DisplayNameAttribute("ActionId"));

				type = asm.GetType("Synetors.Controls.Grids.Grouping.Member");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "IsLoaded", new DescriptionAttribute(SR.GetString("Member_IsLoaded_Property")),new DisplayNameAttribute("IsLoaded"));

				type = asm.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataModelProvider");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.Grouping.GroupingConnectionSettings");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.RowsManager");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				// RowsManager is also a described member of XamPivotGridGrouping above. Here the
				// type's own RowsCount and RowsInfo members are described.
				builder.AddCustomAttributes(type, "RowsCount", new DescriptionAttribute(SR.GetString("RowsManager_RowsCount_Property")),new DisplayNameAttribute("RowsCount"));
				builder.AddCustomAttributes(type, "RowsInfo", new DescriptionAttribute(SR.GetString("RowsManager_RowsInfo_Property")),new DisplayNameAttribute("RowsInfo"));

				type = asm.GetType("Synetors.Controls.Grids.PivotGroupByCell");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "Indent", new DescriptionAttribute(SR.GetString("PivotGroupByCell_Indent_Property")),new DisplayNameAttribute("Indent"));

				type = asm.GetType("Synetors.Controls.Grids.PivotRowGroupingHeaderCell");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.PivotRowGroupingHeaderCellGroupBy");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				// The three Primitives types here, and RowHeaderAlignPanel below, sit in a further
				// sub-namespace and get only the type-level flag.
				type = asm.GetType("Synetors.Controls.Grids.Primitives.RowGroupsFieldDropAreaControl");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.Primitives.FieldsDropAreaControlEx");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.Primitives.FilterFieldItemControlEx");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.Grouping.MergeHierarchySettings");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "AllowMergeOfColumns", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfColumns_Property")),new DisplayNameAttribute("AllowMergeOfColumns"));
				builder.AddCustomAttributes(type, "AllowMergeOfRows", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRows_Property")),new DisplayNameAttribute("AllowMergeOfRows"));
				builder.AddCustomAttributes(type, "AllowMergeOfRowsGroups", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRowsGroups_Property")),new DisplayNameAttribute("AllowMergeOfRowsGroups"));
				builder.AddCustomAttributes(type, "MeasureListInFrontOfRows", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfRows_Property")),new DisplayNameAttribute("MeasureListInFrontOfRows"));
				builder.AddCustomAttributes(type, "MeasureListInFrontOfColumns", new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfColumns_Property")),new DisplayNameAttribute("MeasureListInFrontOfColumns"));

				// RowsViewGrouping and RowsGroupView below both describe FirstSeparator under
				// separate keys. GroupingGridLayout uses FirstColumnSeparator instead and shares
				// PivotRowsAreaPanel with RowsGroupView.
				type = asm.GetType("Synetors.Controls.Grids.RowsViewGrouping");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "FirstSeparator", new DescriptionAttribute(SR.GetString("RowsViewGrouping_FirstSeparator_Property")),new DisplayNameAttribute("FirstSeparator"));

				type = asm.GetType("Synetors.Controls.Grids.Primitives.RowHeaderAlignPanel");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.GroupingGridLayout");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "FirstColumnSeparator", new DescriptionAttribute(SR.GetString("GroupingGridLayout_FirstColumnSeparator_Property")),new DisplayNameAttribute("FirstColumnSeparator"));
				builder.AddCustomAttributes(type, "PivotRowsAreaPanel", new DescriptionAttribute(SR.GetString("GroupingGridLayout_PivotRowsAreaPanel_Property")),new DisplayNameAttribute("PivotRowsAreaPanel"));

				type = asm.GetType("Synetors.Controls.Grids.RowsGroupView");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				builder.AddCustomAttributes(type, "FirstSeparator", new DescriptionAttribute(SR.GetString("RowsGroupView_FirstSeparator_Property")),new DisplayNameAttribute("FirstSeparator"));
				builder.AddCustomAttributes(type, "PivotRowsAreaPanel", new DescriptionAttribute(SR.GetString("RowsGroupView_PivotRowsAreaPanel_Property")),new DisplayNameAttribute("PivotRowsAreaPanel"));

				type = asm.GetType("Synetors.Controls.Grids.XamDataSelectorGrouping");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				// Applies to XamDataSelectorGrouping, the type fetched just above, and must stay
				// before type is reassigned. This control gets no member descriptions.
				Utility.AddTelemetryAttributes(builder, type);

				// The command-source type from the first lookup is fetched again here by name. It
				// gets the same browsable flag and, on the next line, the telemetry attributes.
				type = asm.GetType("Synetors.Controls.Grids.XamPivotGridGroupingCommandSource");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));
				Utility.AddTelemetryAttributes(builder, type);

				// The two command types here and the remaining types to the end get only the
				// type-level flag.
				type = asm.GetType("Synetors.Controls.Grids.HideAxisCommandGroupping");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.RemoveFilterCellOnCenterCommand");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.RowInfo");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				type = asm.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataSourceExtension");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVS && (!String.IsNullOrEmpty(""))));

				// Produces the table from the builder as filled by all the calls above. It is
				// created once per read and is not stored.
				return builder.CreateTable();
			}
		}

		#endregion
	}
}
