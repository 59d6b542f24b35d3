/*
 * Supplies design-time metadata to the designer host. For a fixed list of grid, panel, settings
 * and grouping types, it decides how each type appears in the toolbox and attaches localized
 * descriptions and display names to selected properties. The designer reads the AttributeTable
 * property. Its getter detects whether the host process is Visual Studio and checks whether the
 * extensibility assembly exports a ToolboxBrowsableBehavior enum. It then asks
 * ConstructToolboxBrowsableAttribute for one toolbox attribute per type and adds type-level and
 * property-level attributes to an AttributeTableBuilder by full type name. The only shared state
 * is the static enum type found by reflection when the class is first used.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using Microsoft.VisualStudio.DesignTools.Extensibility;
using Microsoft.VisualStudio.DesignTools.Extensibility.Metadata;

namespace Synetors.Controls.Grids.XamPivotGridGroupingDesign
{
    #region Metadata Registration

    /// <summary>
    /// Exposes the metadata related to the Synetors.Controls.Grids.XamPivotGridGrouping.Design
    /// </summary>
    class MetadataStore : Microsoft.VisualStudio.DesignTools.Extensibility.Metadata.IProvideAttributeTable
    {
        /// <summary>
        /// Enum.ToObject turns these bytes into members of the reflected behavior enum by numeric
        /// value, not by name. Each value therefore has to equal the underlying value of the member
        /// it is meant to select.
        /// </summary>
        static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0; // (if component is not set as hidden from the Toolbox)
        static byte _toolBoxBrowsableBehavior_CanBeAdded = 1; // (if we can add a component from our VSIX to toolbox manually)
        static byte _toolBoxBrowsableBehaviur_Disabled = 2; // (if we decided to hide a component from toolbox)
        /// <summary>
        /// Resolved once during static initialization. It scans the public types of the assembly
        /// that defines ToolboxBrowsableAttribute for a type whose simple name is
        /// ToolboxBrowsableBehavior; the namespace is not checked and the first match wins. When no
        /// such type exists the field stays null, AttributeTable passes false for
        /// supportsToolboxBrowsableBehavior, and the enum-based branch below is never entered.
        /// </summary>
        internal static Type ToolboxBrowsableBehaviorType = typeof(Microsoft.VisualStudio.DesignTools.Extensibility.ToolboxBrowsableAttribute)
                .Assembly
                .GetExportedTypes()
                .FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");

        #region Construct toolbox attribute

        /// <summary>                
        /// Constructs the ToolBox Browsable Attribute
        /// </summary>
        private static Attribute ConstructToolboxBrowsableAttribute(
            bool isVS,
            bool supportsToolboxBrowsableBehavior,
            bool hideFromToolbox,
            bool couldBeAddedToToolboxManually,
            bool shouldAddIfNotVS)
        {
            // Chooses one of three strategies, tested in this order. An enum-valued attribute is
            // used when the host is Visual Studio and the enum was found. The static Yes or No
            // attribute is used when only the host is Visual Studio. In any other host,
            // shouldAddIfNotVS picks Yes or No.
            Attribute Result = null;
            // Typed as object because the enum type is only known at run time, so the converted
            // value travels boxed until it reaches the attribute constructor.
            object behaviorType = null;

            // Both operands are plain bools, so the non-short-circuit & gives the same outcome as
            // &&. Example: in another host with the enum available this is false, isVS below is
            // also false, and only shouldAddIfNotVS decides.
            if (supportsToolboxBrowsableBehavior & isVS)
            {
                // hideFromToolbox selects between the two hidden variants and the default one;
                // couldBeAddedToToolboxManually only matters when hiding. Worked case:
                // AttributeTable always passes true and false, so true & false is false, the next
                // test on hideFromToolbox succeeds, and the Disabled value is used. Passing false
                // for hiding picks AddedByDefault whatever the second flag says.
                if (hideFromToolbox & couldBeAddedToToolboxManually)
                {
                    // Enum.ToObject requires an enum type and throws ArgumentException otherwise.
                    // The caller only enters this branch once the reflected type is non-null.
                    behaviorType = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                }
                else if (hideFromToolbox)
                {
                    behaviorType = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                }
                else
                {
                    behaviorType = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                }
                // ToolboxBrowsableAttribute is named at compile time but the enum is not.
                // Activator.CreateInstance therefore picks, at run time, the constructor whose
                // parameter accepts the boxed enum value, and a constructor mismatch would surface
                // as an exception here rather than at compile time.
                if (behaviorType != null)
                    Result = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), behaviorType);
            }

            else if (isVS)
            {
                // Fallback for Visual Studio hosts without the behavior enum. Only hideFromToolbox
                // counts and the manual-add preference cannot be expressed, so hiding yields
                // ToolboxBrowsableAttribute.No, which is the result for every type in this table
                // in such hosts.
                Result = (hideFromToolbox) ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                // Outside Visual Studio both hiding flags are ignored. Only shouldAddIfNotVS
                // decides between Yes and No.
                Result = (shouldAddIfNotVS) ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }

            // The static Yes and No fields are returned as the same instances each time, so one
            // attribute object may end up attached to many types; the enum branch creates a new
            // instance per call.
            return Result;
        }


        #endregion //Construct toolbox attribute
        
        #region AttributeTable
        /// <summary>
        /// Builds a fresh table on every read with nothing cached. The process check, the attribute
        /// construction and every resource lookup run again each time the designer asks.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // Host detection compares the main module file name with devenv.exe using ordinary
                // case-sensitive string equality. A differently cased name, or any other designer
                // host, counts as not Visual Studio and sends every type through the
                // shouldAddIfNotVS path.
                bool isVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // Derived from the static reflection result, independent of isVS. The two facts
                // are only combined inside ConstructToolboxBrowsableAttribute.
                bool ToolboxBrowsableSupported = (ToolboxBrowsableBehaviorType != null);

                // Entries are keyed by full type name strings, so the builder needs no
                // compile-time reference to the control types. A name that does not match a real
                // type is not caught by the compiler.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                
// Each type gets its own call with identical arguments: hideFromToolbox true and
// couldBeAddedToToolboxManually false. In Visual Studio with the behavior enum that yields the
// Disabled value, and in Visual Studio without it yields No; elsewhere the last argument decides.
// The variable is reassigned before every type, so editing one call affects only the type
// registered right after it.
Attribute toolboxAttrib = null;
toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// Only a toolbox attribute is registered for this panel type; no property entries are added for
// it.
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByRowCellsPanel", toolboxAttrib);
toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.ColumnGroupBySettings", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.ColumnGroupBySettings", "LevelStyles", 
new DescriptionAttribute(SR.GetString("ColumnGroupBySettings_LevelStyles_Property")),
new DisplayNameAttribute("LevelStyles"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.GroupBySettings", toolboxAttrib);
// Each property is registered with its own call, so a property of GroupBySettings that is not
// listed here gets no description or display name from this table.
builder.AddCustomAttributes("Synetors.Controls.Grids.GroupBySettings", "ExpansionIndicatorStyle", 
new DescriptionAttribute(SR.GetString("GroupBySettings_ExpansionIndicatorStyle_Property")),
new DisplayNameAttribute("ExpansionIndicatorStyle"));
builder.AddCustomAttributes("Synetors.Controls.Grids.GroupBySettings", "GroupByControlStyle", 
new DescriptionAttribute(SR.GetString("GroupBySettings_GroupByControlStyle_Property")),
new DisplayNameAttribute("GroupByControlStyle"));
builder.AddCustomAttributes("Synetors.Controls.Grids.GroupBySettings", "HeaderPresenterStyle", 
new DescriptionAttribute(SR.GetString("GroupBySettings_HeaderPresenterStyle_Property")),
new DisplayNameAttribute("HeaderPresenterStyle"));
builder.AddCustomAttributes("Synetors.Controls.Grids.GroupBySettings", "Indent", 
new DescriptionAttribute(SR.GetString("GroupBySettings_Indent_Property")),
new DisplayNameAttribute("Indent"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// This event-argument type lives in the Grouping namespace, and the name string must carry that
// segment exactly as the type is declared.
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", "Handled", 
new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Handled_Property")),
new DisplayNameAttribute("Handled"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", "PermissionRequestDetails", 
new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_PermissionRequestDetails_Property")),
new DisplayNameAttribute("PermissionRequestDetails"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", "AcceptAction", 
new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_AcceptAction_Property")),
new DisplayNameAttribute("AcceptAction"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", "Message", 
new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Message_Property")),
new DisplayNameAttribute("Message"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// Indent is described on several types. Each entry is keyed by its own type and its own resource
// key, so the texts can differ per type even though the display name is the same.
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByCellControl", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByCellControl", "GroupBySettings", 
new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_GroupBySettings_Property")),
new DisplayNameAttribute("GroupBySettings"));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByCellControl", "Indent", 
new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_Indent_Property")),
new DisplayNameAttribute("Indent"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotRowGroupByCellControl", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotRowGroupByCellControl", "GroupBySettings", 
new DescriptionAttribute(SR.GetString("PivotRowGroupByCellControl_GroupBySettings_Property")),
new DisplayNameAttribute("GroupBySettings"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotColumnGroupByCell", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotColumnGroupByCell", "Indent", 
new DescriptionAttribute(SR.GetString("PivotColumnGroupByCell_Indent_Property")),
new DisplayNameAttribute("Indent"));
 // RowGroupBySettings receives only the toolbox attribute, while ColumnGroupBySettings above also
 // gets a LevelStyles description.
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.RowGroupBySettings", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotColumnGroupByCellControl", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotColumnGroupByCellControl", "GroupBySettings", 
new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_GroupBySettings_Property")),
new DisplayNameAttribute("GroupBySettings"));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotColumnGroupByCellControl", "Indent", 
new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_Indent_Property")),
new DisplayNameAttribute("Indent"));
 // The next two types follow the same arguments. Only the second also gets a property entry, for
 // IsExpanded.
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotHeaderAndDataCellsPanel", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotRowGroupByCell", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotRowGroupByCell", "IsExpanded", 
new DescriptionAttribute(SR.GetString("PivotRowGroupByCell_IsExpanded_Property")),
new DisplayNameAttribute("IsExpanded"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.ColumnGroupByAxisProvider", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByRow", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByRow", "GroupCells", 
new DescriptionAttribute(SR.GetString("PivotGroupByRow_GroupCells_Property")),
new DisplayNameAttribute("GroupCells"));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByRow", "Indent", 
new DescriptionAttribute(SR.GetString("PivotGroupByRow_Indent_Property")),
new DisplayNameAttribute("Indent"));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByRow", "Level", 
new DescriptionAttribute(SR.GetString("PivotGroupByRow_Level_Property")),
new DisplayNameAttribute("Level"));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByRow", "RowInfo", 
new DescriptionAttribute(SR.GetString("PivotGroupByRow_RowInfo_Property")),
new DisplayNameAttribute("RowInfo"));
 // GroupingFlatDataSource carries the largest set of property entries in this table, seven in all,
 // each with its own resource key.
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "RowsGroups", 
new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_RowsGroups_Property")),
new DisplayNameAttribute("RowsGroups"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "MergeHierarchySettings", 
new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergeHierarchySettings_Property")),
new DisplayNameAttribute("MergeHierarchySettings"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "UseZerosOnEmptyTotals", 
new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_UseZerosOnEmptyTotals_Property")),
new DisplayNameAttribute("UseZerosOnEmptyTotals"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "AllowRemainderTotalForColumns", 
new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_AllowRemainderTotalForColumns_Property")),
new DisplayNameAttribute("AllowRemainderTotalForColumns"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "MergedRowsFilterViewModel", 
new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedRowsFilterViewModel_Property")),
new DisplayNameAttribute("MergedRowsFilterViewModel"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "MergedRowsGroupsFilterViewModel", 
new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedRowsGroupsFilterViewModel_Property")),
new DisplayNameAttribute("MergedRowsGroupsFilterViewModel"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "MergedColumnsFilterViewModel", 
new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedColumnsFilterViewModel_Property")),
new DisplayNameAttribute("MergedColumnsFilterViewModel"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.AreaFieldSettingsEx", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.AreaFieldSettingsEx", "AllowRowsGroupsEditing", 
new DescriptionAttribute(SR.GetString("AreaFieldSettingsEx_AllowRowsGroupsEditing_Property")),
new DisplayNameAttribute("AllowRowsGroupsEditing"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// The main grouping grid control is registered with the same toolbox arguments as every helper
// type, so it is hidden in the same way.
builder.AddCustomAttributes("Synetors.Controls.Grids.XamPivotGridGrouping", toolboxAttrib);
// Only the properties of this type also receive a category. DesignMetadataHelper.CreateCategory is
// given the localized text for the key XamPivotGridGrouping_Properties plus the full type name.
// All five entries use that same key, so they share one category.
builder.AddCustomAttributes("Synetors.Controls.Grids.XamPivotGridGrouping", "UseColumnGroupByView", 
new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseColumnGroupByView_Property")),
new DisplayNameAttribute("UseColumnGroupByView"), DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
builder.AddCustomAttributes("Synetors.Controls.Grids.XamPivotGridGrouping", "UseRowGroupByView", 
new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseRowGroupByView_Property")),
new DisplayNameAttribute("UseRowGroupByView"), DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
builder.AddCustomAttributes("Synetors.Controls.Grids.XamPivotGridGrouping", "RowsManager", 
new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowsManager_Property")),
new DisplayNameAttribute("RowsManager"), DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
builder.AddCustomAttributes("Synetors.Controls.Grids.XamPivotGridGrouping", "ColumnGroupBySettings", 
new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_ColumnGroupBySettings_Property")),
new DisplayNameAttribute("ColumnGroupBySettings"), DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
builder.AddCustomAttributes("Synetors.Controls.Grids.XamPivotGridGrouping", "RowGroupBySettings", 
new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowGroupBySettings_Property")),
new DisplayNameAttribute("RowGroupBySettings"), DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
 // ColumnLevelStyle gets three property entries: Style, Hierarchy and Level, each looked up under
 // its own key.
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.ColumnLevelStyle", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.ColumnLevelStyle", "Style", 
new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Style_Property")),
new DisplayNameAttribute("Style"));
builder.AddCustomAttributes("Synetors.Controls.Grids.ColumnLevelStyle", "Hierarchy", 
new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Hierarchy_Property")),
new DisplayNameAttribute("Hierarchy"));
builder.AddCustomAttributes("Synetors.Controls.Grids.ColumnLevelStyle", "Level", 
new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Level_Property")),
new DisplayNameAttribute("Level"));
 // UserPermissionRequest describes ActionDetails and ActionId; it shares the Grouping namespace
 // with the event arguments registered earlier.
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.UserPermissionRequest", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.UserPermissionRequest", "ActionDetails", 
new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionDetails_Property")),
new DisplayNameAttribute("ActionDetails"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.UserPermissionRequest", "ActionId", 
new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionId_Property")),
new DisplayNameAttribute("ActionId"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.Member", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.Member", "IsLoaded", 
new DescriptionAttribute(SR.GetString("Member_IsLoaded_Property")),
new DisplayNameAttribute("IsLoaded"));
 // The next two grouping types attach only the toolbox attribute.
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataModelProvider", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingConnectionSettings", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// RowsManager describes RowsCount and RowsInfo, in addition to being a described property of the
// main grid control above.
builder.AddCustomAttributes("Synetors.Controls.Grids.RowsManager", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.RowsManager", "RowsCount", 
new DescriptionAttribute(SR.GetString("RowsManager_RowsCount_Property")),
new DisplayNameAttribute("RowsCount"));
builder.AddCustomAttributes("Synetors.Controls.Grids.RowsManager", "RowsInfo", 
new DescriptionAttribute(SR.GetString("RowsManager_RowsInfo_Property")),
new DisplayNameAttribute("RowsInfo"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByCell", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotGroupByCell", "Indent", 
new DescriptionAttribute(SR.GetString("PivotGroupByCell_Indent_Property")),
new DisplayNameAttribute("Indent"));
 // The following five registrations attach only the toolbox attribute. The Primitives types need
 // their namespace segment in the name string.
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotRowGroupingHeaderCell", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.PivotRowGroupingHeaderCellGroupBy", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Primitives.RowGroupsFieldDropAreaControl", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Primitives.FieldsDropAreaControlEx", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Primitives.FilterFieldItemControlEx", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// MergeHierarchySettings gets five property entries; its keys all start with the same type prefix,
// matching the pattern used throughout.
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.MergeHierarchySettings", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "AllowMergeOfColumns", 
new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfColumns_Property")),
new DisplayNameAttribute("AllowMergeOfColumns"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "AllowMergeOfRows", 
new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRows_Property")),
new DisplayNameAttribute("AllowMergeOfRows"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "AllowMergeOfRowsGroups", 
new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRowsGroups_Property")),
new DisplayNameAttribute("AllowMergeOfRowsGroups"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "MeasureListInFrontOfRows", 
new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfRows_Property")),
new DisplayNameAttribute("MeasureListInFrontOfRows"));
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "MeasureListInFrontOfColumns", 
new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfColumns_Property")),
new DisplayNameAttribute("MeasureListInFrontOfColumns"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// FirstSeparator is also registered on RowsGroupView below, each with its own resource key.
builder.AddCustomAttributes("Synetors.Controls.Grids.RowsViewGrouping", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.RowsViewGrouping", "FirstSeparator", 
new DescriptionAttribute(SR.GetString("RowsViewGrouping_FirstSeparator_Property")),
new DisplayNameAttribute("FirstSeparator"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.Primitives.RowHeaderAlignPanel", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// GroupingGridLayout describes FirstColumnSeparator and PivotRowsAreaPanel; RowsGroupView below
// describes a property named PivotRowsAreaPanel too, under its own key.
builder.AddCustomAttributes("Synetors.Controls.Grids.GroupingGridLayout", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.GroupingGridLayout", "FirstColumnSeparator", 
new DescriptionAttribute(SR.GetString("GroupingGridLayout_FirstColumnSeparator_Property")),
new DisplayNameAttribute("FirstColumnSeparator"));
builder.AddCustomAttributes("Synetors.Controls.Grids.GroupingGridLayout", "PivotRowsAreaPanel", 
new DescriptionAttribute(SR.GetString("GroupingGridLayout_PivotRowsAreaPanel_Property")),
new DisplayNameAttribute("PivotRowsAreaPanel"));
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.RowsGroupView", toolboxAttrib);
builder.AddCustomAttributes("Synetors.Controls.Grids.RowsGroupView", "FirstSeparator", 
new DescriptionAttribute(SR.GetString("RowsGroupView_FirstSeparator_Property")),
new DisplayNameAttribute("FirstSeparator"));
builder.AddCustomAttributes("Synetors.Controls.Grids.RowsGroupView", "PivotRowsAreaPanel", 
new DescriptionAttribute(SR.GetString("RowsGroupView_PivotRowsAreaPanel_Property")),
new DisplayNameAttribute("PivotRowsAreaPanel"));
 // From here to the end, each registration attaches only the toolbox attribute, with no property
 // entries.
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.XamDataSelectorGrouping", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.XamPivotGridGroupingCommandSource", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.HideAxisCommandGroupping", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.RemoveFilterCellOnCenterCommand", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
builder.AddCustomAttributes("Synetors.Controls.Grids.RowInfo", toolboxAttrib);
 toolboxAttrib = ConstructToolboxBrowsableAttribute(isVS, ToolboxBrowsableSupported, true, false, !string.IsNullOrEmpty(""));
// Last registration. After it, builder.CreateTable produces the table handed back to the designer,
// so any new type has to be added above this point.
builder.AddCustomAttributes("Synetors.Controls.Grids.Grouping.GroupingFlatDataSourceExtension", toolboxAttrib);
//Finish Constructing all the Attributes
                return builder.CreateTable();
            }
            #endregion //AttributeTable
        }
    }

    #endregion
}
