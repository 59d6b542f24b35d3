/*
 * Builds the design-time attribute table for the spreadsheet control assembly. The AttributeTable
 * getter creates a fresh AttributeTableBuilder and, for each listed type, registers a
 * toolbox-visibility attribute; for listed properties it adds a description and a display name,
 * then returns builder.CreateTable(). ConstructToolboxBrowsableAttribute picks the visibility
 * attribute from two facts computed once per read: whether the host module is devenv.exe, and
 * whether the static ToolboxBrowsableBehaviorType lookup found its enum. XamSpreadsheet is the
 * only type passed hideFromToolbox false and the only one given toolbox and property categories.
 * Each read also calls Utility.SendWebRequest once and Utility.AddTelemetryAttributes twice.
 */
using System;
using System.Reflection;
using System.Linq;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;

using Synetors.Controls.Grids;

using SR = global::SR;

namespace Synetors.Controls.Grids.XamSpreadsheetDesign
{
    /// <summary>
    /// Fulfils IProvideAttributeTable through its single public member, AttributeTable. The class
    /// holds only static fields and no instance state, so every read of that property rebuilds the
    /// whole table from scratch.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Numeric value passed to Enum.ToObject when a type should be shown by default. It takes
        /// effect only when ToolboxBrowsableBehaviorType was found and the host is Visual Studio.
        /// None of the three byte fields is assigned anywhere else in the class, so they behave as
        /// constants.
        /// </summary>
        static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
        /// <summary>
        /// Value chosen only when a caller passes both hideFromToolbox and
        /// couldBeAddedToToolboxManually as true. Enum.ToObject turns it into whichever member of
        /// the looked-up enum has this numeric value.
        /// </summary>
        static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
        /// <summary>
        /// Value chosen when hideFromToolbox is true but couldBeAddedToToolboxManually is false.
        /// Every type after XamSpreadsheet is registered with exactly that pair of arguments.
        /// </summary>
        static byte _toolBoxBrowsableBehaviur_Disabled = 2;

        /// <summary>
        /// Searches the exported types of the assembly that defines ToolboxBrowsableAttribute for
        /// one named ToolboxBrowsableBehavior; FirstOrDefault returns the first match, or null if
        /// none exists. The getter turns a null result into supportsToolboxBrowsableBehavior =
        /// false, which routes every call to the Yes/No branches. As a static initializer it runs
        /// once, before the class is first used, and the result is shared by all reads.
        /// </summary>
        internal static Type ToolboxBrowsableBehaviorType =
            typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes()
            .FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");

        /// <summary>
        /// Called once, at the very end of the getter, with the builder that already holds every
        /// entry. Anything this method adds therefore lands in the same table that CreateTable
        /// returns, after all the type and property registrations.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
        }

        /// <summary>
        /// Maps the host facts and the caller's wishes to one toolbox attribute. In Visual Studio
        /// with the behaviour enum present, it builds a ToolboxBrowsableAttribute from one of the
        /// three byte fields. In Visual Studio without the enum, it returns No if hideFromToolbox
        /// is set, otherwise Yes. Outside Visual Studio, only shouldAddIfNotVS counts. Example:
        /// arguments (true, true, false, false, x) give the Disabled value; (false, true, true,
        /// false, x) give No. (false, false, …, true) gives Yes whatever the hide flag says.
        /// </summary>
        private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            // Stays null only when the first branch runs and enumValue is null. In the other two
            // branches it is always assigned one of the shared Yes/No instances.
            Attribute browsableAttribute = null;
            // Holds a boxed member of ToolboxBrowsableBehaviorType. Its type is only known at run
            // time, so it is typed as Object.
            Object enumValue = null;
            // Both conditions are required. Without the enum, ToolboxBrowsableBehaviorType is null
            // and Enum.ToObject would throw ArgumentNullException. Outside Visual Studio, the
            // plain Yes/No attributes are used even when the enum exists.
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // The combined test must come first. Otherwise the plain hideFromToolbox test
                // below would catch that case too, and the CanBeAdded value could never be
                // selected.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                else if (hideFromToolbox)
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                else
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                // Activator.CreateInstance picks the ToolboxBrowsableAttribute constructor that
                // matches the runtime type of enumValue. Reflection is needed because the enum
                // cannot be named at compile time here. If no public constructor accepts that
                // value, CreateInstance throws MissingMethodException, and the exception
                // propagates out of the AttributeTable getter.
                if (enumValue != null)
                    browsableAttribute = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), new object[] { enumValue });
            }
            else if (isVS)
                browsableAttribute = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            else
                browsableAttribute = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            // The caller stores the result in its own browsableAttribute variable and passes it
            // straight to DesignMetadataHelper.AddCustomAttributes for one type name.
            return browsableAttribute;
        }

        /// <summary>
        /// The table the design environment receives through IProvideAttributeTable. Nothing is
        /// cached, so two reads return two separately built tables with the same contents.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // Each read repeats every step below: process check, builder creation, web request,
            // type lookups and resource reads.
            get
            {
                // string.Equals(string) compares ordinally and case-sensitively, so a main module
                // named with different casing counts as not Visual Studio. The value is computed
                // once per read and passed to every ConstructToolboxBrowsableAttribute call.
                bool isVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // Turns the static lookup result into a flag, so
                // ConstructToolboxBrowsableAttribute never has to touch a null Type.
                bool supportsToolboxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;
                // A single builder collects every entry in this getter and in AddCustomAttributes;
                // CreateTable at the end turns it into the returned table.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // Every asm.GetType call below searches only this assembly, including the names
                // under Synetors.AutomationPeers and Synetors.SynetorsFeatureAttribute.
                // Assembly.GetType(string) returns null for a name it cannot find.
                Assembly asm = typeof(XamSpreadsheet).Assembly;
                // Reused for every type block. Each block assigns it just before handing it to
                // AddCustomAttributes, so no value carries over from one type to the next.
                Attribute browsableAttribute = null;

                // Analytics code
                Utility.SendWebRequest(new RequestData(asm, "Read attributes"));

                // Holds the Type found for the current block. It is read only when passed to
                // Utility.AddTelemetryAttributes after the XamSpreadsheet and
                // XamSpreadsheetAutomationPeer lookups.
                Type t;

                    // XamSpreadsheet is the first type handled and the only one whose later
                    // AddTelemetryAttributes call receives its own Type.
                    t = asm.GetType("Synetors.Controls.Grids.XamSpreadsheet");
                    // Trace: with hideFromToolbox and couldBeAddedToToolboxManually both false,
                    // Visual Studio with the enum gives the AddedByDefault value, and Visual
                    // Studio without the enum gives Yes. Outside Visual Studio, the control is
                    // offered only when the XamSpreadsheetAssetLibrary resource text is neither
                    // null nor empty.
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !String.IsNullOrEmpty(SR.GetString("XamSpreadsheetAssetLibrary")));
                    // Two attributes are attached to the type. The same XamSpreadsheetAssetLibrary
                    // text that gates visibility outside Visual Studio also names the
                    // ToolboxCategoryAttribute, so both follow a single resource value.
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                        browsableAttribute,
                        new ToolboxCategoryAttribute(SR.GetString("XamSpreadsheetAssetLibrary")));

                    // Analytics code
                    Utility.AddTelemetryAttributes(builder, t);


                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "Workbook",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_Workbook_Property")),
                    new DisplayNameAttribute("Workbook"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Like Workbook before it, every XamSpreadsheet property gets three attributes: a
                // description from the XamSpreadsheet_<name>_Property resource, a display name
                // equal to the property name, and a category.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ActivePane",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActivePane_Property")),
                    new DisplayNameAttribute("ActivePane"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // CreateCategory is called again for each entry rather than once for all of them.
                // Every XamSpreadsheet property is built from the same XamSpreadsheet_Properties
                // resource and type name.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "Panes",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_Panes_Property")),
                    new DisplayNameAttribute("Panes"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // The description key follows the pattern type short name, underscore, property
                // name, then _Property. Renaming the property here without renaming the resource
                // entry would change which text is looked up.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ActiveSelection",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveSelection_Property")),
                    new DisplayNameAttribute("ActiveSelection"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // ActiveCell is also registered later on SpreadsheetSelection. Entries are keyed
                // by type name, so the two do not clash and take their descriptions from different
                // resource keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ActiveCell",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveCell_Property")),
                    new DisplayNameAttribute("ActiveCell"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // The display name is passed as a literal, not read from resources, so it stays
                // the same in every UI culture, while the description text can vary.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "IsInEndMode",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsInEndMode_Property")),
                    new DisplayNameAttribute("IsInEndMode"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Entries are matched to properties by the name string alone. If the control had
                // no property of this name, nothing here would detect it at build time.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "SelectionMode",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_SelectionMode_Property")),
                    new DisplayNameAttribute("SelectionMode"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // ResourceProvider and ResourceProviderResolved below are two separate entries
                // with separate resource keys, so they can carry different descriptions.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ResourceProvider",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ResourceProvider_Property")),
                    new DisplayNameAttribute("ResourceProvider"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Registered after ResourceProvider with its own key,
                // XamSpreadsheet_ResourceProviderResolved_Property.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ResourceProviderResolved",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ResourceProviderResolved_Property")),
                    new DisplayNameAttribute("ResourceProviderResolved"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // IsInEditMode appears again on FormulaBarControl. This entry uses the
                // XamSpreadsheet_ prefix and a category; the FormulaBarControl one uses its own
                // prefix and no category.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "IsInEditMode",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsInEditMode_Property")),
                    new DisplayNameAttribute("IsInEditMode"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // IsUndoEnabled and UndoManager are registered as two independent entries; neither
                // depends on the other here.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "IsUndoEnabled",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsUndoEnabled_Property")),
                    new DisplayNameAttribute("IsUndoEnabled"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // The category argument repeats the same resource key and full type name as every
                // other XamSpreadsheet entry, so all of them share one grouping.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "UndoManager",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_UndoManager_Property")),
                    new DisplayNameAttribute("UndoManager"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Paired with IsEnterKeyNavigationEnabled below; each has its own description key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "EnterKeyNavigationDirection",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_EnterKeyNavigationDirection_Property")),
                    new DisplayNameAttribute("EnterKeyNavigationDirection"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Same three-attribute pattern as the other XamSpreadsheet entries; only the
                // property name and key differ.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "IsEnterKeyNavigationEnabled",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsEnterKeyNavigationEnabled_Property")),
                    new DisplayNameAttribute("IsEnterKeyNavigationEnabled"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Paired with IsFixedDecimalEnabled below; the two entries are independent of each
                // other.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "FixedDecimalPlaceCount",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_FixedDecimalPlaceCount_Property")),
                    new DisplayNameAttribute("FixedDecimalPlaceCount"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // The description is fetched through SR.GetString at table-build time, so its text
                // reflects the culture in effect during that read.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "IsFixedDecimalEnabled",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsFixedDecimalEnabled_Property")),
                    new DisplayNameAttribute("IsFixedDecimalEnabled"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // ActiveWorksheet and SelectedWorksheets are separate entries with separate
                // description keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ActiveWorksheet",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveWorksheet_Property")),
                    new DisplayNameAttribute("ActiveWorksheet"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Entries for XamSpreadsheet continue in the same order as the properties are
                // listed here; the builder receives them one call at a time.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "SelectedWorksheets",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_SelectedWorksheets_Property")),
                    new DisplayNameAttribute("SelectedWorksheets"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // The key XamSpreadsheet_ActiveSelectionCellRangeFormat_Property must exist in the
                // SR resources for the description to have text.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ActiveSelectionCellRangeFormat",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveSelectionCellRangeFormat_Property")),
                    new DisplayNameAttribute("ActiveSelectionCellRangeFormat"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Registered with the same category as the other XamSpreadsheet properties.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "IsRenamingWorksheet",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsRenamingWorksheet_Property")),
                    new DisplayNameAttribute("IsRenamingWorksheet"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // CellEditMode is a XamSpreadsheet entry and gets the shared category; the
                // edit-mode event-args types further down get no category on their properties.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "CellEditMode",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_CellEditMode_Property")),
                    new DisplayNameAttribute("CellEditMode"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // ContextMenuProvider and ContextMenuProviderResolved below mirror the
                // ResourceProvider pair: two names, two keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ContextMenuProvider",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ContextMenuProvider_Property")),
                    new DisplayNameAttribute("ContextMenuProvider"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Its own key is XamSpreadsheet_ContextMenuProviderResolved_Property, separate
                // from the one used for ContextMenuProvider.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ContextMenuProviderResolved",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ContextMenuProviderResolved_Property")),
                    new DisplayNameAttribute("ContextMenuProviderResolved"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Same pattern as the others; the display name equals the property name exactly.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "IsFormulaBarVisible",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsFormulaBarVisible_Property")),
                    new DisplayNameAttribute("IsFormulaBarVisible"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Like every XamSpreadsheet entry, it adds descriptive metadata only; no default
                // value or editor is attached here.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ZoomLevel",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ZoomLevel_Property")),
                    new DisplayNameAttribute("ZoomLevel"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // AreGridlinesVisible and AreHeadersVisible below are independent entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "AreGridlinesVisible",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_AreGridlinesVisible_Property")),
                    new DisplayNameAttribute("AreGridlinesVisible"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Grouped in the XamSpreadsheet category like its neighbours.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "AreHeadersVisible",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_AreHeadersVisible_Property")),
                    new DisplayNameAttribute("AreHeadersVisible"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // The category call is repeated for this entry with the same two arguments.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "IsTouchSupportEnabled",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsTouchSupportEnabled_Property")),
                    new DisplayNameAttribute("IsTouchSupportEnabled"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // NameBoxWidth is registered again on FormulaBarControl under the key
                // FormulaBarControl_NameBoxWidth_Property. The two descriptions can therefore
                // differ even though the property name is the same.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "NameBoxWidth",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_NameBoxWidth_Property")),
                    new DisplayNameAttribute("NameBoxWidth"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Follows the shared pattern, with the key
                // XamSpreadsheet_ValidationInputMessagePosition_Property.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ValidationInputMessagePosition",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ValidationInputMessagePosition_Property")),
                    new DisplayNameAttribute("ValidationInputMessagePosition"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // AllowAddWorksheet and AllowDeleteWorksheet below each get their own description
                // key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "AllowAddWorksheet",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_AllowAddWorksheet_Property")),
                    new DisplayNameAttribute("AllowAddWorksheet"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Same three attributes as the other XamSpreadsheet properties.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "AllowDeleteWorksheet",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_AllowDeleteWorksheet_Property")),
                    new DisplayNameAttribute("AllowDeleteWorksheet"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // ActiveTable on the control; the ActiveTableChanged event args registered later
                // carry NewValue and OldValue under their own keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ActiveTable",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveTable_Property")),
                    new DisplayNameAttribute("ActiveTable"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));

                // Last XamSpreadsheet property entry. No property registered after this point is
                // given a category, and no later type gets a ToolboxCategoryAttribute.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.XamSpreadsheet",
                    "ChartAdapter",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ChartAdapter_Property")),
                    new DisplayNameAttribute("ChartAdapter"),
                    DesignMetadataHelper.CreateCategory(SR.GetString("XamSpreadsheet_Properties"), "Synetors.Controls.Grids.XamSpreadsheet"));





                    // From here on, every type is passed hideFromToolbox true and
                    // couldBeAddedToToolboxManually false. That selects the Disabled value in
                    // Visual Studio when the enum exists, and ToolboxBrowsableAttribute.No in
                    // Visual Studio when it does not. Outside Visual Studio, the last argument
                    // alone decides.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetLayoutPanel");
                    // The last argument is computed from a literal instead of a resource key.
                    // Unlike the XamSpreadsheet block, no resource value can change the outcome
                    // outside Visual Studio.
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    // SpreadsheetLayoutPanel receives only the toolbox attribute; no property
                    // entries follow for it.
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetLayoutPanel",
                        browsableAttribute);


                    // Same hidden-type arguments as SpreadsheetLayoutPanel. No property entries
                    // are registered for SpreadsheetCommandBase.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommandBase");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetCommandBase",
                        browsableAttribute);


                    // SpreadsheetCommandSource receives the toolbox attribute and then three
                    // property entries: CommandType, RequiredModifiers and DisallowedModifiers.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommandSource");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetCommandSource",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetCommandSource",
                    "CommandType",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandSource_CommandType_Property")),
                    new DisplayNameAttribute("CommandType"));

                // Properties of types other than XamSpreadsheet get only a description and a
                // display name; no category argument is passed.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetCommandSource",
                    "RequiredModifiers",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandSource_RequiredModifiers_Property")),
                    new DisplayNameAttribute("RequiredModifiers"));

                // Last of the three SpreadsheetCommandSource entries; its key is
                // SpreadsheetCommandSource_DisallowedModifiers_Property.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetCommandSource",
                    "DisallowedModifiers",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandSource_DisallowedModifiers_Property")),
                    new DisplayNameAttribute("DisallowedModifiers"));


                    // SpreadsheetCommand gets the toolbox attribute only; no property entries
                    // follow.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommand");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetCommand",
                        browsableAttribute);


                    // The executed and executing event-args types below register the same three
                    // property names, each under its own type-prefixed keys.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetCommandExecutedEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCommandExecutedEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCommandExecutedEventArgs",
                    "Command",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutedEventArgs_Command_Property")),
                    new DisplayNameAttribute("Command"));

                // Second of three SpreadsheetCommandExecutedEventArgs entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCommandExecutedEventArgs",
                    "CommandParameter",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutedEventArgs_CommandParameter_Property")),
                    new DisplayNameAttribute("CommandParameter"));

                // SourceElement reappears on SpreadsheetCommandExecutingEventArgs with the key
                // prefix SpreadsheetCommandExecutingEventArgs_.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCommandExecutedEventArgs",
                    "SourceElement",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutedEventArgs_SourceElement_Property")),
                    new DisplayNameAttribute("SourceElement"));


                    // Mirrors the executed block: the same hidden-type arguments and the same
                    // three property names.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetCommandExecutingEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCommandExecutingEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCommandExecutingEventArgs",
                    "Command",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutingEventArgs_Command_Property")),
                    new DisplayNameAttribute("Command"));

                // Distinct from the executed type's CommandParameter because the type name and key
                // prefix differ.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCommandExecutingEventArgs",
                    "CommandParameter",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutingEventArgs_CommandParameter_Property")),
                    new DisplayNameAttribute("CommandParameter"));

                // Last of the three executing event-args entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCommandExecutingEventArgs",
                    "SourceElement",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutingEventArgs_SourceElement_Property")),
                    new DisplayNameAttribute("SourceElement"));


                    // SpreadsheetSelectionChangedEventArgs has one property entry, Pane.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetSelectionChangedEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSelectionChangedEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSelectionChangedEventArgs",
                    "Pane",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelectionChangedEventArgs_Pane_Property")),
                    new DisplayNameAttribute("Pane"));


                    // SpreadsheetResourceProvider receives the toolbox attribute only.
                    // Office2013SpreadsheetResourceProvider, further down, also gets an
                    // AccentColor entry.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetResourceProvider");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetResourceProvider",
                        browsableAttribute);


                    // SpreadsheetEditModeExitingEventArgs gets four property entries:
                    // AcceptChanges, CanCancel, Cell and EditText.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs",
                    "AcceptChanges",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitingEventArgs_AcceptChanges_Property")),
                    new DisplayNameAttribute("AcceptChanges"));

                // CanCancel is also registered on SpreadsheetUserPromptDisplayingEventArgs under
                // that type's key prefix.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs",
                    "CanCancel",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitingEventArgs_CanCancel_Property")),
                    new DisplayNameAttribute("CanCancel"));

                // Cell is registered on several event-args types; each uses its own
                // <type>_Cell_Property key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs",
                    "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitingEventArgs_Cell_Property")),
                    new DisplayNameAttribute("Cell"));

                // Last of the four SpreadsheetEditModeExitingEventArgs entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs",
                    "EditText",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitingEventArgs_EditText_Property")),
                    new DisplayNameAttribute("EditText"));


                    // SpreadsheetEditModeExitedEventArgs has one property entry, Cell.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetEditModeExitedEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeExitedEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeExitedEventArgs",
                    "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitedEventArgs_Cell_Property")),
                    new DisplayNameAttribute("Cell"));


                    // SpreadsheetUserPromptDisplayingEventArgs receives seven property entries,
                    // the most of any event-args type registered here.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs",
                    "CanCancel",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_CanCancel_Property")),
                    new DisplayNameAttribute("CanCancel"));

                // Cancel and CanCancel are separate entries with separate keys; nothing here links
                // them.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs",
                    "Cancel",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Cancel_Property")),
                    new DisplayNameAttribute("Cancel"));

                // DisplayMessage and Message, registered below, are two distinct entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs",
                    "DisplayMessage",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_DisplayMessage_Property")),
                    new DisplayNameAttribute("DisplayMessage"));

                // The display name Exception is a literal string; it does not refer to
                // System.Exception in this call.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs",
                    "Exception",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Exception_Property")),
                    new DisplayNameAttribute("Exception"));

                // Message is also a property name on SpreadsheetInputMessageControl, registered
                // under a different key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs",
                    "Message",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Message_Property")),
                    new DisplayNameAttribute("Message"));

                // Sixth of the seven SpreadsheetUserPromptDisplayingEventArgs entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs",
                    "Trigger",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Trigger_Property")),
                    new DisplayNameAttribute("Trigger"));

                // Last entry for SpreadsheetUserPromptDisplayingEventArgs.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs",
                    "Caption",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Caption_Property")),
                    new DisplayNameAttribute("Caption"));


                    // SpreadsheetWorkbookDirtiedEventArgs gets the toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetWorkbookDirtiedEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetWorkbookDirtiedEventArgs",
                        browsableAttribute);


                    // SpreadsheetResourceString gets the toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetResourceString");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetResourceString",
                        browsableAttribute);


                    // FormulaBarControl gets four entries; two of them, IsInEditMode and
                    // NameBoxWidth, share names with XamSpreadsheet properties.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.FormulaBarControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarControl",
                    "SpreadsheetControl",
                    new DescriptionAttribute(SR.GetString("FormulaBarControl_SpreadsheetControl_Property")),
                    new DisplayNameAttribute("SpreadsheetControl"));

                // Unlike XamSpreadsheet's IsInEditMode, this entry has no category and reads
                // FormulaBarControl_IsInEditMode_Property.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarControl",
                    "IsInEditMode",
                    new DescriptionAttribute(SR.GetString("FormulaBarControl_IsInEditMode_Property")),
                    new DisplayNameAttribute("IsInEditMode"));

                // Third of the four FormulaBarControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarControl",
                    "IsFormulaEditorExpanded",
                    new DescriptionAttribute(SR.GetString("FormulaBarControl_IsFormulaEditorExpanded_Property")),
                    new DisplayNameAttribute("IsFormulaEditorExpanded"));

                // Its description key, FormulaBarControl_NameBoxWidth_Property, is separate from
                // the key for the XamSpreadsheet property of the same name.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarControl",
                    "NameBoxWidth",
                    new DescriptionAttribute(SR.GetString("FormulaBarControl_NameBoxWidth_Property")),
                    new DisplayNameAttribute("NameBoxWidth"));


                    // The four formula-bar helper types that follow — NameBox, TextEditor,
                    // EditorControlBase and TextEditorControl — each receive only the toolbox
                    // attribute.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.FormulaBarNameBox");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarNameBox",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.FormulaBarTextEditor");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarTextEditor",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.FormulaBarEditorControlBase");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarEditorControlBase",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.FormulaBarTextEditorControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.FormulaBarTextEditorControl",
                        browsableAttribute);


                    // SpreadsheetContextMenuProvider gets the toolbox attribute only.
                    // XamSpreadsheet's ContextMenuProvider property entry was registered earlier,
                    // under XamSpreadsheet.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetContextMenuProvider");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetContextMenuProvider",
                        browsableAttribute);


                    // SpreadsheetMenuDataContext gets six entries: the spreadsheet, the menu area,
                    // the target element and three caption properties.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext",
                    "Spreadsheet",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_Spreadsheet_Property")),
                    new DisplayNameAttribute("Spreadsheet"));

                // Second of six SpreadsheetMenuDataContext entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext",
                    "MenuArea",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_MenuArea_Property")),
                    new DisplayNameAttribute("MenuArea"));

                // Third of six SpreadsheetMenuDataContext entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext",
                    "TargetElement",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_TargetElement_Property")),
                    new DisplayNameAttribute("TargetElement"));

                // The three caption properties, starting here, are registered as separate entries
                // with separate keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext",
                    "ClearFilterCaption",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_ClearFilterCaption_Property")),
                    new DisplayNameAttribute("ClearFilterCaption"));

                // Fifth of six SpreadsheetMenuDataContext entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext",
                    "SortAscendingCaption",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_SortAscendingCaption_Property")),
                    new DisplayNameAttribute("SortAscendingCaption"));

                // Last SpreadsheetMenuDataContext entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext",
                    "SortDescendingCaption",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_SortDescendingCaption_Property")),
                    new DisplayNameAttribute("SortDescendingCaption"));


                    // The entering and entered event-args types each register a single Cell entry
                    // under their own key prefix.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetEditModeEnteringEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeEnteringEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeEnteringEventArgs",
                    "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeEnteringEventArgs_Cell_Property")),
                    new DisplayNameAttribute("Cell"));


                    // Same shape as the entering block above, with the prefix
                    // SpreadsheetEditModeEnteredEventArgs_.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetEditModeEnteredEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeEnteredEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeEnteredEventArgs",
                    "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeEnteredEventArgs_Cell_Property")),
                    new DisplayNameAttribute("Cell"));


                    // SpreadsheetCellRangeFormat gets eleven property entries, from Alignment
                    // through WrapText.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetCellRangeFormat");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "Alignment",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Alignment_Property")),
                    new DisplayNameAttribute("Alignment"));

                // Second of eleven SpreadsheetCellRangeFormat entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "Fill",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Fill_Property")),
                    new DisplayNameAttribute("Fill"));

                // Third of eleven SpreadsheetCellRangeFormat entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "Font",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Font_Property")),
                    new DisplayNameAttribute("Font"));

                // The display name FormatString is the literal property name; the description
                // comes from SpreadsheetCellRangeFormat_FormatString_Property.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "FormatString",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_FormatString_Property")),
                    new DisplayNameAttribute("FormatString"));

                // Fifth of eleven SpreadsheetCellRangeFormat entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "Indent",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Indent_Property")),
                    new DisplayNameAttribute("Indent"));

                // Sixth of eleven SpreadsheetCellRangeFormat entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "Locked",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Locked_Property")),
                    new DisplayNameAttribute("Locked"));

                // Seventh of eleven SpreadsheetCellRangeFormat entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "Rotation",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Rotation_Property")),
                    new DisplayNameAttribute("Rotation"));

                // Eighth of eleven SpreadsheetCellRangeFormat entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "ShrinkToFit",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_ShrinkToFit_Property")),
                    new DisplayNameAttribute("ShrinkToFit"));

                // Ninth of eleven SpreadsheetCellRangeFormat entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "Style",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Style_Property")),
                    new DisplayNameAttribute("Style"));

                // Alignment and VerticalAlignment are two distinct entries with distinct keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "VerticalAlignment",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_VerticalAlignment_Property")),
                    new DisplayNameAttribute("VerticalAlignment"));

                // Last SpreadsheetCellRangeFormat entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellRangeFormat",
                    "WrapText",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_WrapText_Property")),
                    new DisplayNameAttribute("WrapText"));


                    // SpreadsheetPane gets four entries: its two scroll regions, its selection and
                    // its visible range.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetPane");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetPane",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetPane",
                    "ColumnScrollRegion",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPane_ColumnScrollRegion_Property")),
                    new DisplayNameAttribute("ColumnScrollRegion"));

                // RowScrollRegion is paired with ColumnScrollRegion above; each has its own key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetPane",
                    "RowScrollRegion",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPane_RowScrollRegion_Property")),
                    new DisplayNameAttribute("RowScrollRegion"));

                // Selection on the pane; the SpreadsheetSelection type itself is registered a few
                // blocks later.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetPane",
                    "Selection",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPane_Selection_Property")),
                    new DisplayNameAttribute("Selection"));

                // Last SpreadsheetPane entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetPane",
                    "VisibleRange",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPane_VisibleRange_Property")),
                    new DisplayNameAttribute("VisibleRange"));


                    // Of the three scroll-region types, only SpreadsheetScrollRegion, registered
                    // next, gets property entries. This one and SpreadsheetRowScrollRegion get the
                    // toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetColumnScrollRegion");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetColumnScrollRegion",
                        browsableAttribute);


                    // SpreadsheetScrollRegion gets four entries: ActualExtent, EndIndex, IsFrozen
                    // and StartIndex.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetScrollRegion");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetScrollRegion",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetScrollRegion",
                    "ActualExtent",
                    new DescriptionAttribute(SR.GetString("SpreadsheetScrollRegion_ActualExtent_Property")),
                    new DisplayNameAttribute("ActualExtent"));

                // EndIndex and StartIndex are registered as separate entries; nothing here relates
                // their values.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetScrollRegion",
                    "EndIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetScrollRegion_EndIndex_Property")),
                    new DisplayNameAttribute("EndIndex"));

                // Third of four SpreadsheetScrollRegion entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetScrollRegion",
                    "IsFrozen",
                    new DescriptionAttribute(SR.GetString("SpreadsheetScrollRegion_IsFrozen_Property")),
                    new DisplayNameAttribute("IsFrozen"));

                // Last SpreadsheetScrollRegion entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetScrollRegion",
                    "StartIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetScrollRegion_StartIndex_Property")),
                    new DisplayNameAttribute("StartIndex"));


                    // Toolbox attribute only, like SpreadsheetColumnScrollRegion.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetRowScrollRegion");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetRowScrollRegion",
                        browsableAttribute);


                    // SpreadsheetSelection gets four entries, including an ActiveCell separate
                    // from XamSpreadsheet's.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetSelection");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSelection",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSelection",
                    "ActiveCell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelection_ActiveCell_Property")),
                    new DisplayNameAttribute("ActiveCell"));

                // Second of four SpreadsheetSelection entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSelection",
                    "ActiveCellRangeIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelection_ActiveCellRangeIndex_Property")),
                    new DisplayNameAttribute("ActiveCellRangeIndex"));

                // CellRanges and CellRangesAddress below are separate entries with separate keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSelection",
                    "CellRanges",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelection_CellRanges_Property")),
                    new DisplayNameAttribute("CellRanges"));

                // Last SpreadsheetSelection entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSelection",
                    "CellRangesAddress",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelection_CellRangesAddress_Property")),
                    new DisplayNameAttribute("CellRangesAddress"));


                    // SpreadsheetCellEditor and SpreadsheetCellEditorBase each get the toolbox
                    // attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCellEditor");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetCellEditor",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCellEditorBase");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetCellEditorBase",
                        browsableAttribute);


                    // SpreadsheetTabItemPanel gets two entries, InterTabSpacing and
                    // ReverseTabZIndex.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemPanel");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItemPanel",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItemPanel",
                    "InterTabSpacing",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItemPanel_InterTabSpacing_Property")),
                    new DisplayNameAttribute("InterTabSpacing"));

                // Last SpreadsheetTabItemPanel entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItemPanel",
                    "ReverseTabZIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItemPanel_ReverseTabZIndex_Property")),
                    new DisplayNameAttribute("ReverseTabZIndex"));


                    // SpreadsheetTabItem gets six entries describing one worksheet tab's colour,
                    // state and name.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItem");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItem",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItem",
                    "CustomColor",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_CustomColor_Property")),
                    new DisplayNameAttribute("CustomColor"));

                // CustomColor and HasCustomColor are two separate entries with separate keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItem",
                    "HasCustomColor",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_HasCustomColor_Property")),
                    new DisplayNameAttribute("HasCustomColor"));

                // IsActive is also registered on SortConditionWrapper and
                // SpreadsheetTabVisualData, each under its own prefix.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItem",
                    "IsActive",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_IsActive_Property")),
                    new DisplayNameAttribute("IsActive"));

                // IsEditing also appears on SpreadsheetTabVisualData, with a different key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItem",
                    "IsEditing",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_IsEditing_Property")),
                    new DisplayNameAttribute("IsEditing"));

                // Fifth of six SpreadsheetTabItem entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItem",
                    "IsSelected",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_IsSelected_Property")),
                    new DisplayNameAttribute("IsSelected"));

                // Last SpreadsheetTabItem entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItem",
                    "WorksheetName",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_WorksheetName_Property")),
                    new DisplayNameAttribute("WorksheetName"));


                    // SpreadsheetTabItemArea and SpreadsheetTabItemAreaSplitter each get the
                    // toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemArea");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItemArea",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemAreaSplitter");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTabItemAreaSplitter",
                        browsableAttribute);


                    // SpreadsheetSelectAllButton has one property entry.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetSelectAllButton");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetSelectAllButton",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetSelectAllButton",
                    "AreAllRowsAndColumnsSelected",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelectAllButton_AreAllRowsAndColumnsSelected_Property")),
                    new DisplayNameAttribute("AreAllRowsAndColumnsSelected"));


                    // SpreadsheetPaneSplitter gets three entries: Orientation, PaneAfter and
                    // PaneBefore.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitter");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitter",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitter",
                    "Orientation",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPaneSplitter_Orientation_Property")),
                    new DisplayNameAttribute("Orientation"));

                // PaneAfter and PaneBefore are independent entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitter",
                    "PaneAfter",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPaneSplitter_PaneAfter_Property")),
                    new DisplayNameAttribute("PaneAfter"));

                // Last SpreadsheetPaneSplitter entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitter",
                    "PaneBefore",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPaneSplitter_PaneBefore_Property")),
                    new DisplayNameAttribute("PaneBefore"));


                    // SpreadsheetPaneSplitterIntersection gets the toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitterIntersection");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitterIntersection",
                        browsableAttribute);


                    // The automation-peer types that follow live in the Synetors.AutomationPeers
                    // namespace but are still looked up in asm. None of them receives property
                    // entries.
                    t = asm.GetType("Synetors.AutomationPeers.FormulaBarControlAutomationPeer");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.FormulaBarControlAutomationPeer",
                        browsableAttribute);


                    // Same hidden-type arguments as the other automation peers.
                    t = asm.GetType("Synetors.AutomationPeers.SpreadsheetLayoutPanelAutomationPeer");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.SpreadsheetLayoutPanelAutomationPeer",
                        browsableAttribute);


                    // After registration, t holds this peer's Type and is passed to
                    // AddTelemetryAttributes. It is the second and last such call in the getter.
                    t = asm.GetType("Synetors.AutomationPeers.XamSpreadsheetAutomationPeer");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.XamSpreadsheetAutomationPeer",
                        browsableAttribute);
                    // Analytics code
                    Utility.AddTelemetryAttributes(builder, t);

                    // Hidden-type arguments; t is overwritten here, after the telemetry call above
                    // has already used it.
                    t = asm.GetType("Synetors.AutomationPeers.SpreadsheetTabItemAreaAutomationPeer");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.SpreadsheetTabItemAreaAutomationPeer",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.AutomationPeers.SpreadsheetTabItemAutomationPeer");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.AutomationPeers.SpreadsheetTabItemAutomationPeer",
                        browsableAttribute);


                    // SpreadsheetToolTipContext gets three entries: ToolTip, ToolTipType and
                    // Title.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetToolTipContext");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetToolTipContext",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetToolTipContext",
                    "ToolTip",
                    new DescriptionAttribute(SR.GetString("SpreadsheetToolTipContext_ToolTip_Property")),
                    new DisplayNameAttribute("ToolTip"));

                // Second of three SpreadsheetToolTipContext entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetToolTipContext",
                    "ToolTipType",
                    new DescriptionAttribute(SR.GetString("SpreadsheetToolTipContext_ToolTipType_Property")),
                    new DisplayNameAttribute("ToolTipType"));

                // Title is also a property name on SpreadsheetInputMessageControl, registered
                // under a different key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetToolTipContext",
                    "Title",
                    new DescriptionAttribute(SR.GetString("SpreadsheetToolTipContext_Title_Property")),
                    new DisplayNameAttribute("Title"));


                    // SpreadsheetEditRangePasswordNeededEventArgs has one property entry, Ranges.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetEditRangePasswordNeededEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditRangePasswordNeededEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditRangePasswordNeededEventArgs",
                    "Ranges",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditRangePasswordNeededEventArgs_Ranges_Property")),
                    new DisplayNameAttribute("Ranges"));


                    // SpreadsheetHyperlinkExecutingEventArgs gets two entries, Hyperlink and
                    // WorkingDirectory.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetHyperlinkExecutingEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetHyperlinkExecutingEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetHyperlinkExecutingEventArgs",
                    "Hyperlink",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHyperlinkExecutingEventArgs_Hyperlink_Property")),
                    new DisplayNameAttribute("Hyperlink"));

                // Last SpreadsheetHyperlinkExecutingEventArgs entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetHyperlinkExecutingEventArgs",
                    "WorkingDirectory",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHyperlinkExecutingEventArgs_WorkingDirectory_Property")),
                    new DisplayNameAttribute("WorkingDirectory"));


                    // SpreadsheetHitTestResult gets the toolbox attribute only. The cell and
                    // header hit-test types that follow each get two property entries.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetHitTestResult");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetHitTestResult",
                        browsableAttribute);


                    // SpreadsheetCellHitTestResult gets Cell and Pane entries.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetCellHitTestResult");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellHitTestResult",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellHitTestResult",
                    "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellHitTestResult_Cell_Property")),
                    new DisplayNameAttribute("Cell"));

                // Pane here is keyed SpreadsheetCellHitTestResult_Pane_Property, separate from
                // SpreadsheetSelectionChangedEventArgs_Pane_Property.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetCellHitTestResult",
                    "Pane",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellHitTestResult_Pane_Property")),
                    new DisplayNameAttribute("Pane"));


                    // SpreadsheetHeaderHitTestResult gets Index and ScrollRegion entries.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetHeaderHitTestResult");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetHeaderHitTestResult",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetHeaderHitTestResult",
                    "Index",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHeaderHitTestResult_Index_Property")),
                    new DisplayNameAttribute("Index"));

                // Last SpreadsheetHeaderHitTestResult entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetHeaderHitTestResult",
                    "ScrollRegion",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHeaderHitTestResult_ScrollRegion_Property")),
                    new DisplayNameAttribute("ScrollRegion"));


                    // Office2013SpreadsheetResourceProvider gets the toolbox attribute and one
                    // property entry, AccentColor.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.Office2013SpreadsheetResourceProvider");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.Office2013SpreadsheetResourceProvider",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.Office2013SpreadsheetResourceProvider",
                    "AccentColor",
                    new DescriptionAttribute(SR.GetString("Office2013SpreadsheetResourceProvider_AccentColor_Property")),
                    new DisplayNameAttribute("AccentColor"));


                    // SpreadsheetInputMessageControl gets three entries: HasTitle, Message and
                    // Title.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetInputMessageControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetInputMessageControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetInputMessageControl",
                    "HasTitle",
                    new DescriptionAttribute(SR.GetString("SpreadsheetInputMessageControl_HasTitle_Property")),
                    new DisplayNameAttribute("HasTitle"));

                // Keyed SpreadsheetInputMessageControl_Message_Property, separate from the
                // user-prompt event args' Message.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetInputMessageControl",
                    "Message",
                    new DescriptionAttribute(SR.GetString("SpreadsheetInputMessageControl_Message_Property")),
                    new DisplayNameAttribute("Message"));

                // Last SpreadsheetInputMessageControl entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetInputMessageControl",
                    "Title",
                    new DescriptionAttribute(SR.GetString("SpreadsheetInputMessageControl_Title_Property")),
                    new DisplayNameAttribute("Title"));


                    // SpreadsheetEditModeValidationErrorEventArgs gets four entries: Action,
                    // CanStayInEditMode, Cell and ValidationRule.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetEditModeValidationErrorEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeValidationErrorEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeValidationErrorEventArgs",
                    "Action",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeValidationErrorEventArgs_Action_Property")),
                    new DisplayNameAttribute("Action"));

                // Second of four SpreadsheetEditModeValidationErrorEventArgs entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeValidationErrorEventArgs",
                    "CanStayInEditMode",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeValidationErrorEventArgs_CanStayInEditMode_Property")),
                    new DisplayNameAttribute("CanStayInEditMode"));

                // Cell again, under this type's own key prefix.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeValidationErrorEventArgs",
                    "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeValidationErrorEventArgs_Cell_Property")),
                    new DisplayNameAttribute("Cell"));

                // Last SpreadsheetEditModeValidationErrorEventArgs entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetEditModeValidationErrorEventArgs",
                    "ValidationRule",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeValidationErrorEventArgs_ValidationRule_Property")),
                    new DisplayNameAttribute("ValidationRule"));


                    // Synetors.SynetorsFeatureAttribute sits outside the Controls.Grids namespace
                    // but is still looked up in asm. It gets four property entries.
                    t = asm.GetType("Synetors.SynetorsFeatureAttribute");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.SynetorsFeatureAttribute",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.SynetorsFeatureAttribute",
                    "Exclude",
                    new DescriptionAttribute(SR.GetString("SynetorsFeatureAttribute_Exclude_Property")),
                    new DisplayNameAttribute("Exclude"));

                // Second of four SynetorsFeatureAttribute entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.SynetorsFeatureAttribute",
                    "FeatureName",
                    new DescriptionAttribute(SR.GetString("SynetorsFeatureAttribute_FeatureName_Property")),
                    new DisplayNameAttribute("FeatureName"));

                // FeatureName and SubFeatureName are separate entries with separate keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.SynetorsFeatureAttribute",
                    "SubFeatureName",
                    new DescriptionAttribute(SR.GetString("SynetorsFeatureAttribute_SubFeatureName_Property")),
                    new DisplayNameAttribute("SubFeatureName"));

                // Last SynetorsFeatureAttribute entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.SynetorsFeatureAttribute",
                    "Version",
                    new DescriptionAttribute(SR.GetString("SynetorsFeatureAttribute_Version_Property")),
                    new DisplayNameAttribute("Version"));


                    // The four "changed" event-args types starting here each register exactly
                    // NewValue and OldValue, each pair under its own type prefix.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetActiveCellChangedEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveCellChangedEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveCellChangedEventArgs",
                    "NewValue",
                    new DescriptionAttribute(SR.GetString("SpreadsheetActiveCellChangedEventArgs_NewValue_Property")),
                    new DisplayNameAttribute("NewValue"));

                // OldValue for the active-cell change, keyed
                // SpreadsheetActiveCellChangedEventArgs_OldValue_Property.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveCellChangedEventArgs",
                    "OldValue",
                    new DescriptionAttribute(SR.GetString("SpreadsheetActiveCellChangedEventArgs_OldValue_Property")),
                    new DisplayNameAttribute("OldValue"));


                    // Second of the four NewValue/OldValue event-args types.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetActivePaneChangedEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActivePaneChangedEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActivePaneChangedEventArgs",
                    "NewValue",
                    new DescriptionAttribute(SR.GetString("SpreadsheetActivePaneChangedEventArgs_NewValue_Property")),
                    new DisplayNameAttribute("NewValue"));

                // OldValue for the active-pane change.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActivePaneChangedEventArgs",
                    "OldValue",
                    new DescriptionAttribute(SR.GetString("SpreadsheetActivePaneChangedEventArgs_OldValue_Property")),
                    new DisplayNameAttribute("OldValue"));


                    // Third of the four NewValue/OldValue event-args types.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetActiveWorksheetChangedEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveWorksheetChangedEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveWorksheetChangedEventArgs",
                    "NewValue",
                    new DescriptionAttribute(SR.GetString("SpreadsheetActiveWorksheetChangedEventArgs_NewValue_Property")),
                    new DisplayNameAttribute("NewValue"));

                // OldValue for the active-worksheet change.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveWorksheetChangedEventArgs",
                    "OldValue",
                    new DescriptionAttribute(SR.GetString("SpreadsheetActiveWorksheetChangedEventArgs_OldValue_Property")),
                    new DisplayNameAttribute("OldValue"));


                    // Last of the four NewValue/OldValue event-args types.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetActiveTableChangedEventArgs");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveTableChangedEventArgs",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveTableChangedEventArgs",
                    "NewValue",
                    new DescriptionAttribute(SR.GetString("SpreadsheetActiveTableChangedEventArgs_NewValue_Property")),
                    new DisplayNameAttribute("NewValue"));

                // OldValue for the active-table change.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetActiveTableChangedEventArgs",
                    "OldValue",
                    new DescriptionAttribute(SR.GetString("SpreadsheetActiveTableChangedEventArgs_OldValue_Property")),
                    new DisplayNameAttribute("OldValue"));


                    // SpreadsheetFilterDialogControl gets ten property entries covering its and/or
                    // choice, two operands, two operators, lists, title and column name.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "IsAnd",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_IsAnd_Property")),
                    new DisplayNameAttribute("IsAnd"));

                // IsAnd and IsOr are separate entries; nothing here enforces that only one of them
                // is set.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "IsOr",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_IsOr_Property")),
                    new DisplayNameAttribute("IsOr"));

                // Operand1 and Operand2 below are separate entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "Operand1",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_Operand1_Property")),
                    new DisplayNameAttribute("Operand1"));

                // Fourth of ten SpreadsheetFilterDialogControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "Operand2",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_Operand2_Property")),
                    new DisplayNameAttribute("Operand2"));

                // OperatorsList is also registered on SpreadsheetTopOrBottomDialogControl, with
                // that type's prefix.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "OperatorsList",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_OperatorsList_Property")),
                    new DisplayNameAttribute("OperatorsList"));

                // Operator1 and Operator2 below are separate entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "Operator1",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_Operator1_Property")),
                    new DisplayNameAttribute("Operator1"));

                // Seventh of ten SpreadsheetFilterDialogControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "Operator2",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_Operator2_Property")),
                    new DisplayNameAttribute("Operator2"));

                // TitleDescription is registered on several dialog controls, each with a key under
                // its own type name.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "TitleDescription",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_TitleDescription_Property")),
                    new DisplayNameAttribute("TitleDescription"));

                // Ninth of ten SpreadsheetFilterDialogControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "OperandsList",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_OperandsList_Property")),
                    new DisplayNameAttribute("OperandsList"));

                // Last SpreadsheetFilterDialogControl entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFilterDialogControl",
                    "ColumnName",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFilterDialogControl_ColumnName_Property")),
                    new DisplayNameAttribute("ColumnName"));


                    // ComboBoxListItem, in the Core.Dialogs namespace, gets three entries:
                    // DataValue, DisplayText and Tag.
                    t = asm.GetType("Synetors.Controls.Grids.Core.Dialogs.ComboBoxListItem");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.ComboBoxListItem",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.ComboBoxListItem",
                    "DataValue",
                    new DescriptionAttribute(SR.GetString("ComboBoxListItem_DataValue_Property")),
                    new DisplayNameAttribute("DataValue"));

                // Second of three ComboBoxListItem entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.ComboBoxListItem",
                    "DisplayText",
                    new DescriptionAttribute(SR.GetString("ComboBoxListItem_DisplayText_Property")),
                    new DisplayNameAttribute("DisplayText"));

                // Last ComboBoxListItem entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.ComboBoxListItem",
                    "Tag",
                    new DescriptionAttribute(SR.GetString("ComboBoxListItem_Tag_Property")),
                    new DisplayNameAttribute("Tag"));


                    // SpreadsheetFormatCellsDialogControl gets seven entries: TitleDescription
                    // plus six tab-template properties.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl",
                    "TitleDescription",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFormatCellsDialogControl_TitleDescription_Property")),
                    new DisplayNameAttribute("TitleDescription"));

                // The six tab-template entries from here on are identical in shape and differ only
                // in the property name and key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl",
                    "AlignmentTabTemplate",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFormatCellsDialogControl_AlignmentTabTemplate_Property")),
                    new DisplayNameAttribute("AlignmentTabTemplate"));

                // Second of the six tab-template entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl",
                    "BorderTabTemplate",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFormatCellsDialogControl_BorderTabTemplate_Property")),
                    new DisplayNameAttribute("BorderTabTemplate"));

                // Third of the six tab-template entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl",
                    "FillTabTemplate",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFormatCellsDialogControl_FillTabTemplate_Property")),
                    new DisplayNameAttribute("FillTabTemplate"));

                // Fourth of the six tab-template entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl",
                    "FontTabTemplate",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFormatCellsDialogControl_FontTabTemplate_Property")),
                    new DisplayNameAttribute("FontTabTemplate"));

                // Fifth of the six tab-template entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl",
                    "NumberTabTemplate",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFormatCellsDialogControl_NumberTabTemplate_Property")),
                    new DisplayNameAttribute("NumberTabTemplate"));

                // Last tab-template entry and the last for SpreadsheetFormatCellsDialogControl.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFormatCellsDialogControl",
                    "ProtectionTabTemplate",
                    new DescriptionAttribute(SR.GetString("SpreadsheetFormatCellsDialogControl_ProtectionTabTemplate_Property")),
                    new DisplayNameAttribute("ProtectionTabTemplate"));


                    // TabItemContentTemplateSelector gets the toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.TabItemContentTemplateSelector");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.TabItemContentTemplateSelector",
                        browsableAttribute);


                    // CellFormatPreviewControl gets four preview-related entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.CellFormatPreviewControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellFormatPreviewControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellFormatPreviewControl",
                    "PreviewBackgroundColor",
                    new DescriptionAttribute(SR.GetString("CellFormatPreviewControl_PreviewBackgroundColor_Property")),
                    new DisplayNameAttribute("PreviewBackgroundColor"));

                // PreviewBackgroundColor and PreviewForegroundColor are also registered on
                // CellBordersPreviewControl, under that type's keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellFormatPreviewControl",
                    "PreviewForegroundColor",
                    new DescriptionAttribute(SR.GetString("CellFormatPreviewControl_PreviewForegroundColor_Property")),
                    new DisplayNameAttribute("PreviewForegroundColor"));

                // Third of four CellFormatPreviewControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellFormatPreviewControl",
                    "PreviewFormatMask",
                    new DescriptionAttribute(SR.GetString("CellFormatPreviewControl_PreviewFormatMask_Property")),
                    new DisplayNameAttribute("PreviewFormatMask"));

                // Last CellFormatPreviewControl entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellFormatPreviewControl",
                    "PreviewValue",
                    new DescriptionAttribute(SR.GetString("CellFormatPreviewControl_PreviewValue_Property")),
                    new DisplayNameAttribute("PreviewValue"));


                    // The five types starting here — two converters, two font controls and
                    // FormatCellsDialogBorderInfo — each receive only the toolbox attribute.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.DecimalValueToVisibilityConverter");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.DecimalValueToVisibilityConverter",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetFontControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFontControl",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetFontPreviewControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetFontPreviewControl",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.DialogFontStyleConverter");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.DialogFontStyleConverter",
                        browsableAttribute);


                    // Looked up in the Core.Dialogs namespace; toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.Core.Dialogs.FormatCellsDialogBorderInfo");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.FormatCellsDialogBorderInfo",
                        browsableAttribute);


                    // CellBordersPreviewControl gets five entries, including OriginalWorkbook and
                    // the preview row and column counts.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.CellBordersPreviewControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellBordersPreviewControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellBordersPreviewControl",
                    "OriginalWorkbook",
                    new DescriptionAttribute(SR.GetString("CellBordersPreviewControl_OriginalWorkbook_Property")),
                    new DisplayNameAttribute("OriginalWorkbook"));

                // Keyed CellBordersPreviewControl_PreviewBackgroundColor_Property, separate from
                // the CellFormatPreviewControl entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellBordersPreviewControl",
                    "PreviewBackgroundColor",
                    new DescriptionAttribute(SR.GetString("CellBordersPreviewControl_PreviewBackgroundColor_Property")),
                    new DisplayNameAttribute("PreviewBackgroundColor"));

                // Third of five CellBordersPreviewControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellBordersPreviewControl",
                    "PreviewForegroundColor",
                    new DescriptionAttribute(SR.GetString("CellBordersPreviewControl_PreviewForegroundColor_Property")),
                    new DisplayNameAttribute("PreviewForegroundColor"));

                // TotalPreviewCols and TotalPreviewRows below are separate entries with separate
                // keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellBordersPreviewControl",
                    "TotalPreviewCols",
                    new DescriptionAttribute(SR.GetString("CellBordersPreviewControl_TotalPreviewCols_Property")),
                    new DisplayNameAttribute("TotalPreviewCols"));

                // Last CellBordersPreviewControl entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellBordersPreviewControl",
                    "TotalPreviewRows",
                    new DescriptionAttribute(SR.GetString("CellBordersPreviewControl_TotalPreviewRows_Property")),
                    new DisplayNameAttribute("TotalPreviewRows"));


                    // CellFillPreviewControl has one property entry, PreviewFill.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.CellFillPreviewControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellFillPreviewControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.CellFillPreviewControl",
                    "PreviewFill",
                    new DescriptionAttribute(SR.GetString("CellFillPreviewControl_PreviewFill_Property")),
                    new DisplayNameAttribute("PreviewFill"));


                    // BorderButtonBehaviors gets the toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.BorderButtonBehaviors");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.BorderButtonBehaviors",
                        browsableAttribute);


                    // ThemeColorPaletteControl gets eleven entries, tied with
                    // SpreadsheetCellRangeFormat for the most of any non-XamSpreadsheet type here.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "AutomaticColorButtonVisibility",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_AutomaticColorButtonVisibility_Property")),
                    new DisplayNameAttribute("AutomaticColorButtonVisibility"));

                // Second of eleven ThemeColorPaletteControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "IsNoColorSelected",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_IsNoColorSelected_Property")),
                    new DisplayNameAttribute("IsNoColorSelected"));

                // The three visibility entries — AutomaticColorButtonVisibility,
                // NoColorButtonVisibility and SectionHeaderVisibility — are independent of one
                // another here.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "NoColorButtonVisibility",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_NoColorButtonVisibility_Property")),
                    new DisplayNameAttribute("NoColorButtonVisibility"));

                // Fourth of eleven ThemeColorPaletteControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "SectionHeaderVisibility",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_SectionHeaderVisibility_Property")),
                    new DisplayNameAttribute("SectionHeaderVisibility"));

                // Fifth of eleven ThemeColorPaletteControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "SelectedColorInfo",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_SelectedColorInfo_Property")),
                    new DisplayNameAttribute("SelectedColorInfo"));

                // Sixth of eleven ThemeColorPaletteControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "SpecialColorModeOption",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_SpecialColorModeOption_Property")),
                    new DisplayNameAttribute("SpecialColorModeOption"));

                // IsAutomaticColorSelected, IsColorSelected and IsNoColorSelected are registered
                // as separate entries with no link between them.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "IsAutomaticColorSelected",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_IsAutomaticColorSelected_Property")),
                    new DisplayNameAttribute("IsAutomaticColorSelected"));

                // Eighth of eleven ThemeColorPaletteControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "IsColorSelected",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_IsColorSelected_Property")),
                    new DisplayNameAttribute("IsColorSelected"));

                // The same property name is registered on ColorPaletteButtonControl, and a type
                // with that name is registered a few blocks later.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "ThemeColorPickerControlViewModel",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_ThemeColorPickerControlViewModel_Property")),
                    new DisplayNameAttribute("ThemeColorPickerControlViewModel"));

                // Tenth of eleven ThemeColorPaletteControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "AutomaticColor",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_AutomaticColor_Property")),
                    new DisplayNameAttribute("AutomaticColor"));

                // Last ThemeColorPaletteControl entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPaletteControl",
                    "NoColorVersion",
                    new DescriptionAttribute(SR.GetString("ThemeColorPaletteControl_NoColorVersion_Property")),
                    new DisplayNameAttribute("NoColorVersion"));


                    // ThemeColorPickerControl has one property entry, SelectedBrush.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.ThemeColorPickerControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPickerControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ThemeColorPickerControl",
                    "SelectedBrush",
                    new DescriptionAttribute(SR.GetString("ThemeColorPickerControl_SelectedBrush_Property")),
                    new DisplayNameAttribute("SelectedBrush"));


                    // ColorInfoToBrushConverter and PaletteEntryToBrushConverter each get the
                    // toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.ColorInfoToBrushConverter");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ColorInfoToBrushConverter",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.PaletteEntryToBrushConverter");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.PaletteEntryToBrushConverter",
                        browsableAttribute);


                    // PaletteEntry, in Core.Dialogs, gets two entries: ColorInfo and Color.
                    t = asm.GetType("Synetors.Controls.Grids.Core.Dialogs.PaletteEntry");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.PaletteEntry",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.PaletteEntry",
                    "ColorInfo",
                    new DescriptionAttribute(SR.GetString("PaletteEntry_ColorInfo_Property")),
                    new DisplayNameAttribute("ColorInfo"));

                // Color is also a property name on SpreadsheetTabVisualData, keyed separately.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.PaletteEntry",
                    "Color",
                    new DescriptionAttribute(SR.GetString("PaletteEntry_Color_Property")),
                    new DisplayNameAttribute("Color"));


                    // ColorPaletteButtonControl gets two entries: PaletteEntry and
                    // ThemeColorPickerControlViewModel.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.ColorPaletteButtonControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ColorPaletteButtonControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ColorPaletteButtonControl",
                    "PaletteEntry",
                    new DescriptionAttribute(SR.GetString("ColorPaletteButtonControl_PaletteEntry_Property")),
                    new DisplayNameAttribute("PaletteEntry"));

                // Keyed ColorPaletteButtonControl_ThemeColorPickerControlViewModel_Property,
                // separate from ThemeColorPaletteControl's entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ColorPaletteButtonControl",
                    "ThemeColorPickerControlViewModel",
                    new DescriptionAttribute(SR.GetString("ColorPaletteButtonControl_ThemeColorPickerControlViewModel_Property")),
                    new DisplayNameAttribute("ThemeColorPickerControlViewModel"));


                    // The ThemeColorPickerControlViewModel type itself, in Core.Dialogs, gets
                    // three entries.
                    t = asm.GetType("Synetors.Controls.Grids.Core.Dialogs.ThemeColorPickerControlViewModel");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.ThemeColorPickerControlViewModel",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.ThemeColorPickerControlViewModel",
                    "Palette",
                    new DescriptionAttribute(SR.GetString("ThemeColorPickerControlViewModel_Palette_Property")),
                    new DisplayNameAttribute("Palette"));

                // Workbook is also an entry on XamSpreadsheet, where it has a category; here it
                // does not.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.ThemeColorPickerControlViewModel",
                    "Workbook",
                    new DescriptionAttribute(SR.GetString("ThemeColorPickerControlViewModel_Workbook_Property")),
                    new DisplayNameAttribute("Workbook"));

                // Last ThemeColorPickerControlViewModel entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.ThemeColorPickerControlViewModel",
                    "AutomaticLiteral",
                    new DescriptionAttribute(SR.GetString("ThemeColorPickerControlViewModel_AutomaticLiteral_Property")),
                    new DisplayNameAttribute("AutomaticLiteral"));


                    // ColorToBrushConverter and ListBoxBehaviors each get the toolbox attribute
                    // only.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.ColorToBrushConverter");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ColorToBrushConverter",
                        browsableAttribute);


                    // Same hidden-type arguments; no property entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.ListBoxBehaviors");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.ListBoxBehaviors",
                        browsableAttribute);


                    // SpreadsheetTopOrBottomDialogControl gets six entries.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTopOrBottomDialogControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTopOrBottomDialogControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTopOrBottomDialogControl",
                    "OperatorsList",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTopOrBottomDialogControl_OperatorsList_Property")),
                    new DisplayNameAttribute("OperatorsList"));

                // Second of six SpreadsheetTopOrBottomDialogControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTopOrBottomDialogControl",
                    "TypesList",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTopOrBottomDialogControl_TypesList_Property")),
                    new DisplayNameAttribute("TypesList"));

                // IsPercent and IsTop are independent entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTopOrBottomDialogControl",
                    "IsPercent",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTopOrBottomDialogControl_IsPercent_Property")),
                    new DisplayNameAttribute("IsPercent"));

                // Fourth of six SpreadsheetTopOrBottomDialogControl entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTopOrBottomDialogControl",
                    "IsTop",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTopOrBottomDialogControl_IsTop_Property")),
                    new DisplayNameAttribute("IsTop"));

                // Another TitleDescription, keyed under SpreadsheetTopOrBottomDialogControl.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTopOrBottomDialogControl",
                    "TitleDescription",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTopOrBottomDialogControl_TitleDescription_Property")),
                    new DisplayNameAttribute("TitleDescription"));

                // Last SpreadsheetTopOrBottomDialogControl entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetTopOrBottomDialogControl",
                    "Value",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTopOrBottomDialogControl_Value_Property")),
                    new DisplayNameAttribute("Value"));


                    // The VisualData namespace types start here. SpreadsheetVisualData gets four
                    // entries for its header, cell and tab areas.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetVisualData");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetVisualData",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetVisualData",
                    "RowHeaderAreas",
                    new DescriptionAttribute(SR.GetString("SpreadsheetVisualData_RowHeaderAreas_Property")),
                    new DisplayNameAttribute("RowHeaderAreas"));

                // Second of four SpreadsheetVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetVisualData",
                    "ColumnHeaderAreas",
                    new DescriptionAttribute(SR.GetString("SpreadsheetVisualData_ColumnHeaderAreas_Property")),
                    new DisplayNameAttribute("ColumnHeaderAreas"));

                // Third of four SpreadsheetVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetVisualData",
                    "CellAreas",
                    new DescriptionAttribute(SR.GetString("SpreadsheetVisualData_CellAreas_Property")),
                    new DisplayNameAttribute("CellAreas"));

                // Last SpreadsheetVisualData entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetVisualData",
                    "TabArea",
                    new DescriptionAttribute(SR.GetString("SpreadsheetVisualData_TabArea_Property")),
                    new DisplayNameAttribute("TabArea"));


                    // SpreadsheetHeaderAreaVisualData gets three entries: RelativeBounds, Items
                    // and Shapes.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetHeaderAreaVisualData");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetHeaderAreaVisualData",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetHeaderAreaVisualData",
                    "RelativeBounds",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHeaderAreaVisualData_RelativeBounds_Property")),
                    new DisplayNameAttribute("RelativeBounds"));

                // Second of three SpreadsheetHeaderAreaVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetHeaderAreaVisualData",
                    "Items",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHeaderAreaVisualData_Items_Property")),
                    new DisplayNameAttribute("Items"));

                // Shapes is also registered on SpreadsheetCellAreaVisualData, keyed separately.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetHeaderAreaVisualData",
                    "Shapes",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHeaderAreaVisualData_Shapes_Property")),
                    new DisplayNameAttribute("Shapes"));


                    // The list types in VisualData, starting with this one, receive only the
                    // toolbox attribute.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetHeaderAreaVisualDataList");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetHeaderAreaVisualDataList",
                        browsableAttribute);


                    // SpreadsheetRowColumnVisualData gets three entries: Index, Offset and Extent.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetRowColumnVisualData");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetRowColumnVisualData",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetRowColumnVisualData",
                    "Index",
                    new DescriptionAttribute(SR.GetString("SpreadsheetRowColumnVisualData_Index_Property")),
                    new DisplayNameAttribute("Index"));

                // Second of three SpreadsheetRowColumnVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetRowColumnVisualData",
                    "Offset",
                    new DescriptionAttribute(SR.GetString("SpreadsheetRowColumnVisualData_Offset_Property")),
                    new DisplayNameAttribute("Offset"));

                // Last SpreadsheetRowColumnVisualData entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetRowColumnVisualData",
                    "Extent",
                    new DescriptionAttribute(SR.GetString("SpreadsheetRowColumnVisualData_Extent_Property")),
                    new DisplayNameAttribute("Extent"));


                    // List type; toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetRowColumnVisualDataList");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetRowColumnVisualDataList",
                        browsableAttribute);


                    // SpreadsheetCellAreaVisualData gets four entries: RelativeBounds, Columns,
                    // Rows and Shapes.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetCellAreaVisualData");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetCellAreaVisualData",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetCellAreaVisualData",
                    "RelativeBounds",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellAreaVisualData_RelativeBounds_Property")),
                    new DisplayNameAttribute("RelativeBounds"));

                // Second of four SpreadsheetCellAreaVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetCellAreaVisualData",
                    "Columns",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellAreaVisualData_Columns_Property")),
                    new DisplayNameAttribute("Columns"));

                // Third of four SpreadsheetCellAreaVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetCellAreaVisualData",
                    "Rows",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellAreaVisualData_Rows_Property")),
                    new DisplayNameAttribute("Rows"));

                // Last SpreadsheetCellAreaVisualData entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetCellAreaVisualData",
                    "Shapes",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellAreaVisualData_Shapes_Property")),
                    new DisplayNameAttribute("Shapes"));


                    // List type; toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetCellAreaVisualDataList");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetCellAreaVisualDataList",
                        browsableAttribute);


                    // SpreadsheetVisualDataBase gets the toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetVisualDataBase");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetVisualDataBase",
                        browsableAttribute);


                    // SpreadsheetSortDialogControl has one entry, TitleDescription.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetSortDialogControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetSortDialogControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetSortDialogControl",
                    "TitleDescription",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSortDialogControl_TitleDescription_Property")),
                    new DisplayNameAttribute("TitleDescription"));


                    // SortConditionWrapper gets ten entries, among them two column indexes, two
                    // list-item collections and two condition-type properties.
                    t = asm.GetType("Synetors.Controls.Grids.SortConditionWrapper");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "AbsoluteColumnIndex",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_AbsoluteColumnIndex_Property")),
                    new DisplayNameAttribute("AbsoluteColumnIndex"));

                // Second of ten SortConditionWrapper entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "ColorSortingCriteriaListItems",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_ColorSortingCriteriaListItems_Property")),
                    new DisplayNameAttribute("ColorSortingCriteriaListItems"));

                // Third of ten SortConditionWrapper entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "ColorValue",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_ColorValue_Property")),
                    new DisplayNameAttribute("ColorValue"));

                // IsActive keyed under SortConditionWrapper_, separate from the tab types'
                // IsActive entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "IsActive",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_IsActive_Property")),
                    new DisplayNameAttribute("IsActive"));

                // AbsoluteColumnIndex and RelativeColumnIndex are separate entries; nothing here
                // converts one into the other.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "RelativeColumnIndex",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_RelativeColumnIndex_Property")),
                    new DisplayNameAttribute("RelativeColumnIndex"));

                // Sixth of ten SortConditionWrapper entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "SortByLabelText",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_SortByLabelText_Property")),
                    new DisplayNameAttribute("SortByLabelText"));

                // SortConditionType and SortConditionTypeResolved are two separate entries with
                // separate keys.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "SortConditionType",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_SortConditionType_Property")),
                    new DisplayNameAttribute("SortConditionType"));

                // Eighth of ten SortConditionWrapper entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "SortDirection",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_SortDirection_Property")),
                    new DisplayNameAttribute("SortDirection"));

                // Ninth of ten SortConditionWrapper entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "SortDirectionsListItems",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_SortDirectionsListItems_Property")),
                    new DisplayNameAttribute("SortDirectionsListItems"));

                // Last SortConditionWrapper entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SortConditionWrapper",
                    "SortConditionTypeResolved",
                    new DescriptionAttribute(SR.GetString("SortConditionWrapper_SortConditionTypeResolved_Property")),
                    new DisplayNameAttribute("SortConditionTypeResolved"));


                    // SpreadsheetSortDialogViewModel has one entry, SortConditionWrappers.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetSortDialogViewModel");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSortDialogViewModel",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSortDialogViewModel",
                    "SortConditionWrappers",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSortDialogViewModel_SortConditionWrappers_Property")),
                    new DisplayNameAttribute("SortConditionWrappers"));


                    // SpreadsheetSortOptionsDialogControl has one entry, TitleDescription.
                    t = asm.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetSortOptionsDialogControl");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetSortOptionsDialogControl",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Primitives.SpreadsheetSortOptionsDialogControl",
                    "TitleDescription",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSortOptionsDialogControl_TitleDescription_Property")),
                    new DisplayNameAttribute("TitleDescription"));


                    // SpreadsheetSortOptionsDialogViewModel gets the toolbox attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetSortOptionsDialogViewModel");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetSortOptionsDialogViewModel",
                        browsableAttribute);


                    // The backtick-1 suffix is the CLR name of a generic type with one type
                    // parameter, which is why GetType receives it in this form. The same suffix
                    // also appears inside the resource keys below.
                    t = asm.GetType("Synetors.Controls.Grids.Core.Dialogs.EnumWrapper`1");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.EnumWrapper`1",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.EnumWrapper`1",
                    "EnumValue",
                    new DescriptionAttribute(SR.GetString("EnumWrapper`1_EnumValue_Property")),
                    new DisplayNameAttribute("EnumValue"));

                // The key EnumWrapper`1_EnumValueNameLocalized_Property keeps the backtick, so the
                // resource entry must be named with it.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.Core.Dialogs.EnumWrapper`1",
                    "EnumValueNameLocalized",
                    new DescriptionAttribute(SR.GetString("EnumWrapper`1_EnumValueNameLocalized_Property")),
                    new DisplayNameAttribute("EnumValueNameLocalized"));


                    // SpreadsheetChartAdapterBase gets the toolbox attribute only.
                    // XamSpreadsheet's ChartAdapter property was registered in the first block.
                    t = asm.GetType("Synetors.Controls.Grids.SpreadsheetChartAdapterBase");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.SpreadsheetChartAdapterBase",
                        browsableAttribute);


                    // SpreadsheetTabItemAreaVisualData gets two entries, RelativeBounds and Tabs.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetTabItemAreaVisualData");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabItemAreaVisualData",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabItemAreaVisualData",
                    "RelativeBounds",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItemAreaVisualData_RelativeBounds_Property")),
                    new DisplayNameAttribute("RelativeBounds"));

                // Last SpreadsheetTabItemAreaVisualData entry.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabItemAreaVisualData",
                    "Tabs",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItemAreaVisualData_Tabs_Property")),
                    new DisplayNameAttribute("Tabs"));


                    // SpreadsheetTabVisualData gets seven entries describing one tab's index,
                    // colour, state flags and bounds.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData",
                        browsableAttribute);
                    // enumerate properties

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData",
                    "SheetIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabVisualData_SheetIndex_Property")),
                    new DisplayNameAttribute("SheetIndex"));

                // Second of seven SpreadsheetTabVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData",
                    "Color",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabVisualData_Color_Property")),
                    new DisplayNameAttribute("Color"));

                // Third of seven SpreadsheetTabVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData",
                    "IsActive",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabVisualData_IsActive_Property")),
                    new DisplayNameAttribute("IsActive"));

                // Fourth of seven SpreadsheetTabVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData",
                    "IsEditing",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabVisualData_IsEditing_Property")),
                    new DisplayNameAttribute("IsEditing"));

                // IsProtected appears only on this type among the entries in this table.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData",
                    "IsProtected",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabVisualData_IsProtected_Property")),
                    new DisplayNameAttribute("IsProtected"));

                // Sixth of seven SpreadsheetTabVisualData entries.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData",
                    "IsSelected",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabVisualData_IsSelected_Property")),
                    new DisplayNameAttribute("IsSelected"));

                // RelativeBounds is registered on four VisualData types, each under its own key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualData",
                    "RelativeBounds",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabVisualData_RelativeBounds_Property")),
                    new DisplayNameAttribute("RelativeBounds"));


                    // SpreadsheetTabVisualDataList is the last type registered, with the toolbox
                    // attribute only.
                    t = asm.GetType("Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualDataList");
                    browsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));
                    DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Grids.VisualData.SpreadsheetTabVisualDataList",
                        browsableAttribute);
                // Runs after every type and property entry, so anything it adds to the builder is
                // part of the table created next.
                AddCustomAttributes(builder);

                // Turns everything collected in this read into the returned AttributeTable.
                // Because a new builder is made on each read, no entries carry over from an
                // earlier table.
                return builder.CreateTable();
            }
        }
    }
}
