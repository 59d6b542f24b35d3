/*
 * Builds the design-time AttributeTable for the grouping pivot grid controls, and rebuilds it
 * every time the AttributeTable property is read. For each type, given by its full name,
 * ConstructToolboxBrowsableAttribute picks a toolbox visibility attribute. That choice depends on
 * whether the host process is devenv.exe and whether the designer assembly exports a
 * ToolboxBrowsableBehavior enum. The property then attaches a localized DescriptionAttribute and a
 * DisplayNameAttribute to listed properties, and for three types it also calls
 * Utility.AddTelemetryAttributes. The reflected enum type and the three byte constants are static
 * and shared; no other state survives between reads.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using System.Reflection;
using System.Diagnostics;
namespace Synetors.Controls.Grids.XamPivotGridGroupingDesign
{
    // This class provides all the metadata for the control and is called when the control is loaded.
    internal class  MetadataStore : Microsoft.Windows.Design.Metadata.IProvideAttributeTable
    {
		/// <summary>
		/// The three bytes are the underlying numbers handed to Enum.ToObject to make values of the
		/// reflected ToolboxBrowsableBehavior enum. They pick the intended member only if that enum
		/// numbers its members the same way, and they are used only when the enum type was found.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
		private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
		private static byte _toolBoxBrowsableBehaviur_Disabled = 2;
        /// <summary>
        /// Resolved once, when the class is first used, by scanning the public types of the
        /// assembly that defines ToolboxBrowsableAttribute for one whose simple name is
        /// ToolboxBrowsableBehavior. Matching is on Name alone, so namespace is ignored and the
        /// first match wins. FirstOrDefault yields null when no such type exists, which
        /// AttributeTable turns into supportsToolboxBrowsableBehavior being false.
        /// </summary>
        internal static Type ToolboxBrowsableBehaviorType = typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");
        /// <summary>
        /// Chooses the toolbox visibility attribute for one type from five flags. Only in
        /// devenv.exe with the enum available does it build an attribute from an enum value through
        /// reflection; otherwise it returns the shared Yes or No instance. Worked case, with
        /// hideFromToolbox true and couldBeAddedToToolboxManually false as every call in
        /// AttributeTable passes: in devenv.exe with the enum present, the result wraps the value
        /// from _toolBoxBrowsableBehaviur_Disabled. In devenv.exe without the enum, it is
        /// ToolboxBrowsableAttribute.No. In any other host only shouldAddIfNotVS counts.
        /// </summary>
        private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            Attribute toolboxBrowsableAttribute = null;
            // Held as object because the enum type is only known at run time through
            // ToolboxBrowsableBehaviorType, so no typed variable can be declared for it.
            object toolBoxBrowsableBehavior = null;
            // Both conditions must hold: outside devenv.exe the enum-based attribute is never
            // built, even when the enum type exists.
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // couldBeAddedToToolboxManually is consulted only when hideFromToolbox is true.
                // With hideFromToolbox false the manual flag is ignored and the default-added
                // value is used.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    // Enum.ToObject boxes the byte as a value of the reflected enum type. It does
                    // not check that the number names a defined member.
                    toolBoxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                }
				else if (hideFromToolbox)
				{
					// Hidden and not addable by hand: this is the branch every call in
					// AttributeTable reaches when running in devenv.exe with the enum available.
					toolBoxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
				}
				else
				{
					// Reached only when hideFromToolbox is false, whatever the manual flag says.
					toolBoxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
				}
              
                if (toolBoxBrowsableBehavior != null)
                {
                    // The constructor is chosen by reflection from the boxed enum argument,
                    // because the enum type cannot be named at compile time. If the loaded
                    // assembly has no ToolboxBrowsableAttribute constructor accepting that value,
                    // Activator.CreateInstance throws MissingMethodException.
                    toolboxBrowsableAttribute = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), toolBoxBrowsableBehavior);
                }
            }
            else if (isVS && hideFromToolbox)
            {
                toolboxBrowsableAttribute = ToolboxBrowsableAttribute.No;
            }
            else if (isVS)
            {
                // In devenv.exe without the enum and without hiding, the type is shown in the
                // toolbox through the shared Yes instance.
                toolboxBrowsableAttribute = ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                // Outside devenv.exe, hideFromToolbox and couldBeAddedToToolboxManually are
                // ignored; shouldAddIfNotVS alone picks Yes or No.
                toolboxBrowsableAttribute = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }
            return toolboxBrowsableAttribute;
        }

        /// <summary>
        /// The designer reads this through IProvideAttributeTable. Each read repeats the whole
        /// build, including the process check, the Utility.SendWebRequest call and all the
        /// SR.GetString lookups, and ends with a new table from builder.CreateTable.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // Compares the main module's file name using string.Equals, which is ordinal and
                // case-sensitive, so only the exact text devenv.exe counts. Every other host takes
                // the non-VS branches of ConstructToolboxBrowsableAttribute.
                bool isVS = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // Computed once per read, so every type in this table gets the same decision about
                // using the reflected enum.
                bool supportsToolboxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;
                 
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // The assembly is taken from a type known at compile time, so the GetType calls
                // below search the assembly that holds that type.
                Type myType = typeof(XamPivotGridGroupingCommandSource);
                Assembly thisAssembly = myType.Assembly;

                Attribute toolboxBrowsableAttribute = null;

				// Called once per read, before any attribute is added, with this assembly and a
				// fixed label. What it does is defined in Utility.
				Utility.SendWebRequest(new RequestData(thisAssembly, "Read attributes"));
                // Every block below follows one pattern. It looks up the type by full name into
                // myType, computes its toolbox attribute, registers that attribute on the type
                // name, and then adds property metadata. Assembly.GetType returns null for a name
                // it cannot find, but registration uses the name string, so the entries do not
                // depend on that lookup.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotGroupByRowCellsPanel");
                // The flags true, false mean hidden and not addable by hand; the last argument
                // decides Yes or No when the host is not devenv.exe.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				// The overload without a property name applies the attributes to the type itself;
				// the calls that pass a property name such as LevelStyles target that property.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByRowCellsPanel",toolboxBrowsableAttribute					);


                myType = thisAssembly.GetType("Synetors.Controls.Grids.ColumnGroupBySettings");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.ColumnGroupBySettings",toolboxBrowsableAttribute					);
															// Description text comes from SR.GetString with a
															// key built as TypeName_PropertyName_Property, while
															// the display name is the literal property name.
															// Renaming a property therefore means changing both
															// this string and the matching resource key.
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.ColumnGroupBySettings", "LevelStyles"
					, new DescriptionAttribute(SR.GetString("ColumnGroupBySettings_LevelStyles_Property"))					, new DisplayNameAttribute("LevelStyles")					);


                // Four GroupBySettings properties get metadata here. Indent also appears on
                // several cell and row types below, each under its own key prefix, so the same
                // name can carry different descriptions.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.GroupBySettings");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.GroupBySettings",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.GroupBySettings", "ExpansionIndicatorStyle"
					, new DescriptionAttribute(SR.GetString("GroupBySettings_ExpansionIndicatorStyle_Property"))					, new DisplayNameAttribute("ExpansionIndicatorStyle")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.GroupBySettings", "GroupByControlStyle"
					, new DescriptionAttribute(SR.GetString("GroupBySettings_GroupByControlStyle_Property"))					, new DisplayNameAttribute("GroupByControlStyle")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.GroupBySettings", "HeaderPresenterStyle"
					, new DescriptionAttribute(SR.GetString("GroupBySettings_HeaderPresenterStyle_Property"))					, new DisplayNameAttribute("HeaderPresenterStyle")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.GroupBySettings", "Indent"
					, new DescriptionAttribute(SR.GetString("GroupBySettings_Indent_Property"))					, new DisplayNameAttribute("Indent")					);


                // Types in the Grouping namespace need the extra .Grouping segment in every string
                // here. A mismatch makes GetType return null and registers metadata against a name
                // no real type has.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", "Handled"
					, new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Handled_Property"))					, new DisplayNameAttribute("Handled")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", "PermissionRequestDetails"
					, new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_PermissionRequestDetails_Property"))					, new DisplayNameAttribute("PermissionRequestDetails")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", "AcceptAction"
					, new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_AcceptAction_Property"))					, new DisplayNameAttribute("AcceptAction")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.QueryUserPermissionEventArgs", "Message"
					, new DescriptionAttribute(SR.GetString("QueryUserPermissionEventArgs_Message_Property"))					, new DisplayNameAttribute("Message")					);


                // GroupBySettings and Indent are described under keys prefixed with
                // PivotGroupByCellControl, separately from the same-named properties of
                // GroupBySettings and PivotColumnGroupByCellControl.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotGroupByCellControl");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByCellControl",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByCellControl", "GroupBySettings"
					, new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_GroupBySettings_Property"))					, new DisplayNameAttribute("GroupBySettings")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByCellControl", "Indent"
					, new DescriptionAttribute(SR.GetString("PivotGroupByCellControl_Indent_Property"))					, new DisplayNameAttribute("Indent")					);


                // Only GroupBySettings is described for this row cell control; Indent is not
                // listed here, unlike on the column and base cell controls.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotRowGroupByCellControl");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotRowGroupByCellControl",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotRowGroupByCellControl", "GroupBySettings"
					, new DescriptionAttribute(SR.GetString("PivotRowGroupByCellControl_GroupBySettings_Property"))					, new DisplayNameAttribute("GroupBySettings")					);


                // Only Indent is described; the key prefix PivotColumnGroupByCell keeps it apart
                // from PivotColumnGroupByCellControl below.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotColumnGroupByCell");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotColumnGroupByCell",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotColumnGroupByCell", "Indent"
					, new DescriptionAttribute(SR.GetString("PivotColumnGroupByCell_Indent_Property"))					, new DisplayNameAttribute("Indent")					);


                // Registered with the toolbox attribute only; no property metadata is added for
                // RowGroupBySettings here.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.RowGroupBySettings");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowGroupBySettings",toolboxBrowsableAttribute					);


                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotColumnGroupByCellControl");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotColumnGroupByCellControl",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotColumnGroupByCellControl", "GroupBySettings"
					, new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_GroupBySettings_Property"))					, new DisplayNameAttribute("GroupBySettings")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotColumnGroupByCellControl", "Indent"
					, new DescriptionAttribute(SR.GetString("PivotColumnGroupByCellControl_Indent_Property"))					, new DisplayNameAttribute("Indent")					);


                // Panel type with the toolbox attribute only and no property entries.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotHeaderAndDataCellsPanel");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotHeaderAndDataCellsPanel",toolboxBrowsableAttribute					);


                // IsExpanded is the one property described for this row cell.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotRowGroupByCell");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotRowGroupByCell",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotRowGroupByCell", "IsExpanded"
					, new DescriptionAttribute(SR.GetString("PivotRowGroupByCell_IsExpanded_Property"))					, new DisplayNameAttribute("IsExpanded")					);


                // Toolbox attribute only; no property metadata for ColumnGroupByAxisProvider.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.ColumnGroupByAxisProvider");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.ColumnGroupByAxisProvider",toolboxBrowsableAttribute					);


                // Four properties are described, GroupCells, Indent, Level and RowInfo, each under
                // the PivotGroupByRow key prefix.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotGroupByRow");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByRow",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByRow", "GroupCells"
					, new DescriptionAttribute(SR.GetString("PivotGroupByRow_GroupCells_Property"))					, new DisplayNameAttribute("GroupCells")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByRow", "Indent"
					, new DescriptionAttribute(SR.GetString("PivotGroupByRow_Indent_Property"))					, new DisplayNameAttribute("Indent")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByRow", "Level"
					, new DescriptionAttribute(SR.GetString("PivotGroupByRow_Level_Property"))					, new DisplayNameAttribute("Level")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByRow", "RowInfo"
					, new DescriptionAttribute(SR.GetString("PivotGroupByRow_RowInfo_Property"))					, new DisplayNameAttribute("RowInfo")					);


                // This has the longest property list in the table: seven properties, each with a
                // localized description and a display name equal to its own name.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataSource");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSource",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "RowsGroups"
					, new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_RowsGroups_Property"))					, new DisplayNameAttribute("RowsGroups")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "MergeHierarchySettings"
					, new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergeHierarchySettings_Property"))					, new DisplayNameAttribute("MergeHierarchySettings")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "UseZerosOnEmptyTotals"
					, new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_UseZerosOnEmptyTotals_Property"))					, new DisplayNameAttribute("UseZerosOnEmptyTotals")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "AllowRemainderTotalForColumns"
					, new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_AllowRemainderTotalForColumns_Property"))					, new DisplayNameAttribute("AllowRemainderTotalForColumns")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "MergedRowsFilterViewModel"
					, new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedRowsFilterViewModel_Property"))					, new DisplayNameAttribute("MergedRowsFilterViewModel")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "MergedRowsGroupsFilterViewModel"
					, new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedRowsGroupsFilterViewModel_Property"))					, new DisplayNameAttribute("MergedRowsGroupsFilterViewModel")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSource", "MergedColumnsFilterViewModel"
					, new DescriptionAttribute(SR.GetString("GroupingFlatDataSource_MergedColumnsFilterViewModel_Property"))					, new DisplayNameAttribute("MergedColumnsFilterViewModel")					);


                // A single property, AllowRowsGroupsEditing, is described for this settings type.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.AreaFieldSettingsEx");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.AreaFieldSettingsEx",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.AreaFieldSettingsEx", "AllowRowsGroupsEditing"
					, new DescriptionAttribute(SR.GetString("AreaFieldSettingsEx_AllowRowsGroupsEditing_Property"))					, new DisplayNameAttribute("AllowRowsGroupsEditing")					);


                // XamPivotGridGrouping is one of three types, with XamDataSelectorGrouping and
                // XamPivotGridGroupingCommandSource, that are also passed to
                // Utility.AddTelemetryAttributes. That call receives the builder and the Type
                // found here, so for these types the GetType result is used.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.XamPivotGridGrouping");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamPivotGridGrouping",toolboxBrowsableAttribute					);
				// Unlike every other type's properties, its five properties also get a category
				// attribute from DesignMetadataHelper.CreateCategory. That attribute is built from
				// the XamPivotGridGrouping_Properties resource and the owning type name.
				Utility.AddTelemetryAttributes(builder, myType);															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamPivotGridGrouping", "UseColumnGroupByView"
					, new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseColumnGroupByView_Property"))					, new DisplayNameAttribute("UseColumnGroupByView")					, DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamPivotGridGrouping", "UseRowGroupByView"
					, new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_UseRowGroupByView_Property"))					, new DisplayNameAttribute("UseRowGroupByView")					, DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamPivotGridGrouping", "RowsManager"
					, new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowsManager_Property"))					, new DisplayNameAttribute("RowsManager")					, DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamPivotGridGrouping", "ColumnGroupBySettings"
					, new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_ColumnGroupBySettings_Property"))					, new DisplayNameAttribute("ColumnGroupBySettings")					, DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamPivotGridGrouping", "RowGroupBySettings"
					, new DescriptionAttribute(SR.GetString("XamPivotGridGrouping_RowGroupBySettings_Property"))					, new DisplayNameAttribute("RowGroupBySettings")					, DesignMetadataHelper.CreateCategory(SR.GetString("XamPivotGridGrouping_Properties"), "Synetors.Controls.Grids.XamPivotGridGrouping"));


                // Style, Hierarchy and Level are described without a category, like all types
                // except XamPivotGridGrouping.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.ColumnLevelStyle");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.ColumnLevelStyle",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.ColumnLevelStyle", "Style"
					, new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Style_Property"))					, new DisplayNameAttribute("Style")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.ColumnLevelStyle", "Hierarchy"
					, new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Hierarchy_Property"))					, new DisplayNameAttribute("Hierarchy")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.ColumnLevelStyle", "Level"
					, new DescriptionAttribute(SR.GetString("ColumnLevelStyle_Level_Property"))					, new DisplayNameAttribute("Level")					);


                // ActionDetails and ActionId are described under the UserPermissionRequest key
                // prefix.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.UserPermissionRequest");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.UserPermissionRequest",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.UserPermissionRequest", "ActionDetails"
					, new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionDetails_Property"))					, new DisplayNameAttribute("ActionDetails")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.UserPermissionRequest", "ActionId"
					, new DescriptionAttribute(SR.GetString("UserPermissionRequest_ActionId_Property"))					, new DisplayNameAttribute("ActionId")					);


                // Only IsLoaded is described for Member.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.Member");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.Member",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.Member", "IsLoaded"
					, new DescriptionAttribute(SR.GetString("Member_IsLoaded_Property"))					, new DisplayNameAttribute("IsLoaded")					);


                // Toolbox attribute only; no property entries for this provider.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataModelProvider");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataModelProvider",toolboxBrowsableAttribute					);


                // Toolbox attribute only; no property entries for the connection settings type.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.GroupingConnectionSettings");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingConnectionSettings",toolboxBrowsableAttribute					);


                // RowsCount and RowsInfo are described; the RowsManager property of
                // XamPivotGridGrouping was registered above under its own key.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.RowsManager");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowsManager",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowsManager", "RowsCount"
					, new DescriptionAttribute(SR.GetString("RowsManager_RowsCount_Property"))					, new DisplayNameAttribute("RowsCount")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowsManager", "RowsInfo"
					, new DescriptionAttribute(SR.GetString("RowsManager_RowsInfo_Property"))					, new DisplayNameAttribute("RowsInfo")					);


                // Indent is described again under the PivotGroupByCell prefix, the fifth type in
                // this table with an Indent entry.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotGroupByCell");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByCell",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotGroupByCell", "Indent"
					, new DescriptionAttribute(SR.GetString("PivotGroupByCell_Indent_Property"))					, new DisplayNameAttribute("Indent")					);


                // Header cell type with the toolbox attribute only.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotRowGroupingHeaderCell");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotRowGroupingHeaderCell",toolboxBrowsableAttribute					);


                // Toolbox attribute only; the full name differs from the previous entry only by
                // the GroupBy suffix.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.PivotRowGroupingHeaderCellGroupBy");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.PivotRowGroupingHeaderCellGroupBy",toolboxBrowsableAttribute					);


                // Types in the Primitives namespace need the .Primitives segment in their name
                // strings.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Primitives.RowGroupsFieldDropAreaControl");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.RowGroupsFieldDropAreaControl",toolboxBrowsableAttribute					);


                // Toolbox attribute only for this drop area control.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Primitives.FieldsDropAreaControlEx");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FieldsDropAreaControlEx",toolboxBrowsableAttribute					);


                // Toolbox attribute only for this filter item control.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Primitives.FilterFieldItemControlEx");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FilterFieldItemControlEx",toolboxBrowsableAttribute					);


                // Five flags are described here, separately from the MergeHierarchySettings
                // property of GroupingFlatDataSource registered above.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.MergeHierarchySettings");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.MergeHierarchySettings",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "AllowMergeOfColumns"
					, new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfColumns_Property"))					, new DisplayNameAttribute("AllowMergeOfColumns")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "AllowMergeOfRows"
					, new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRows_Property"))					, new DisplayNameAttribute("AllowMergeOfRows")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "AllowMergeOfRowsGroups"
					, new DescriptionAttribute(SR.GetString("MergeHierarchySettings_AllowMergeOfRowsGroups_Property"))					, new DisplayNameAttribute("AllowMergeOfRowsGroups")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "MeasureListInFrontOfRows"
					, new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfRows_Property"))					, new DisplayNameAttribute("MeasureListInFrontOfRows")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.MergeHierarchySettings", "MeasureListInFrontOfColumns"
					, new DescriptionAttribute(SR.GetString("MergeHierarchySettings_MeasureListInFrontOfColumns_Property"))					, new DisplayNameAttribute("MeasureListInFrontOfColumns")					);


                // FirstSeparator is keyed as RowsViewGrouping_FirstSeparator_Property, while the
                // same property name on RowsGroupView uses its own key.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.RowsViewGrouping");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowsViewGrouping",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowsViewGrouping", "FirstSeparator"
					, new DescriptionAttribute(SR.GetString("RowsViewGrouping_FirstSeparator_Property"))					, new DisplayNameAttribute("FirstSeparator")					);


                // Toolbox attribute only for this panel.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Primitives.RowHeaderAlignPanel");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.RowHeaderAlignPanel",toolboxBrowsableAttribute					);


                // FirstColumnSeparator and PivotRowsAreaPanel are described under the
                // GroupingGridLayout prefix.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.GroupingGridLayout");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.GroupingGridLayout",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.GroupingGridLayout", "FirstColumnSeparator"
					, new DescriptionAttribute(SR.GetString("GroupingGridLayout_FirstColumnSeparator_Property"))					, new DisplayNameAttribute("FirstColumnSeparator")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.GroupingGridLayout", "PivotRowsAreaPanel"
					, new DescriptionAttribute(SR.GetString("GroupingGridLayout_PivotRowsAreaPanel_Property"))					, new DisplayNameAttribute("PivotRowsAreaPanel")					);


                // Shares the FirstSeparator and PivotRowsAreaPanel property names with other
                // layout types but reads its own resource keys.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.RowsGroupView");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowsGroupView",toolboxBrowsableAttribute					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowsGroupView", "FirstSeparator"
					, new DescriptionAttribute(SR.GetString("RowsGroupView_FirstSeparator_Property"))					, new DisplayNameAttribute("FirstSeparator")					);
															DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowsGroupView", "PivotRowsAreaPanel"
					, new DescriptionAttribute(SR.GetString("RowsGroupView_PivotRowsAreaPanel_Property"))					, new DisplayNameAttribute("PivotRowsAreaPanel")					);


                // No property metadata: only the toolbox attribute and the telemetry attributes.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.XamDataSelectorGrouping");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamDataSelectorGrouping",toolboxBrowsableAttribute					);
				Utility.AddTelemetryAttributes(builder, myType);				

// Add types attributes

                myType = thisAssembly.GetType("Synetors.Controls.Grids.XamPivotGridGroupingCommandSource");
                // The same type that supplied thisAssembly above is registered here and also gets
                // telemetry attributes.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamPivotGridGroupingCommandSource",toolboxBrowsableAttribute					);
				Utility.AddTelemetryAttributes(builder, myType);
                // The type name string is taken as it stands and must match the real full name
                // exactly for GetType to find it.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.HideAxisCommandGroupping");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.HideAxisCommandGroupping",toolboxBrowsableAttribute					);


                // Command type with the toolbox attribute only.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.RemoveFilterCellOnCenterCommand");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RemoveFilterCellOnCenterCommand",toolboxBrowsableAttribute					);


                // Toolbox attribute only; RowInfo gets no property metadata of its own here.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.RowInfo");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.RowInfo",toolboxBrowsableAttribute					);


                // Last entry; it gets the toolbox attribute and nothing else.
                myType = thisAssembly.GetType("Synetors.Controls.Grids.Grouping.GroupingFlatDataSourceExtension");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior,true,false, !String.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Grouping.GroupingFlatDataSourceExtension",toolboxBrowsableAttribute					);

                // Returns the table built from every entry added above; the designer applies it to
                // the named types and properties.
                return builder.CreateTable();
            }
        }
    }
}
