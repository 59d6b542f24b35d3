/*
 * Builds the design-time attribute table that a Microsoft.Windows.Design host reads through
 * IProvideAttributeTable. The table attaches toolbox visibility, a toolbox category, property
 * descriptions and display names to types in the spreadsheet control assembly. All the work
 * happens in one pass of the AttributeTable getter. It checks whether the process is devenv.exe,
 * takes the assembly from typeof(XamSpreadsheet) and calls Utility.SendWebRequest once. It then
 * walks type after type, reusing one Type variable and one AttributeTableBuilder. The empty
 * private AddCustomAttributes hook runs last on the same builder, and CreateTable produces the
 * returned table.
 */
namespace Synetors.Controls.Grids.XamSpreadsheetDesign
{
    using System;
    using System.Reflection;
    using System.Diagnostics;
    using System.ComponentModel;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;
    using Microsoft.Windows.Design.Model;
    using Microsoft.Win32;
    using Utility = global::Synetors.Controls.Grids.XamSpreadsheetDesign.Utility;
    using RequestData = Synetors.Controls.Grids.XamSpreadsheetDesign.RequestData;

    /// <summary>
    /// Implements IProvideAttributeTable, whose AttributeTable property is what the design host
    /// reads. The class holds no fields, so every read of that property starts from an empty
    /// builder and rebuilds everything.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Private hook that receives the shared builder after every type below has been registered
        /// and just before CreateTable. Anything added here ends up in the same returned table; its
        /// body currently adds nothing.
        /// </summary>
        void AddCustomAttributes(AttributeTableBuilder builder)
        {
        }

        /// <summary>
        /// Nothing is cached between reads. Each get queries the current process again, calls
        /// Utility.SendWebRequest again and builds a new builder and table from scratch.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // The order of steps here matters. The designer flag must exist before the first
            // ToolboxBrowsableAttribute, currentAssembly must be set before any GetType lookup,
            // and CreateTable comes only after the last AddCustomAttributes call, including the
            // private hook.
            get
            { 
                 // Compares the main module's file name with string.Equals, which is ordinal and
                 // case-sensitive. A module named exactly devenv.exe gives true; DevEnv.exe or any
                 // other host gives false. The flag feeds every ToolboxBrowsableAttribute below:
                 // it is OR-ed in for XamSpreadsheet and negated and AND-ed in for every other
                 // type.
                 var isInDesignerMode = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

                // The single builder shared by every block below and by the private hook; all
                // attributes for all types accumulate in it until CreateTable at the end.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                // t is reassigned at the start of each type block, and every following
                // AddCustomAttributes call targets whatever t holds at that moment. Moving a
                // member call above its block's GetType line would attach that member's attributes
                // to the previous type instead.
                Type t;
                // Set once from the XamSpreadsheet type and used for every later GetType lookup,
                // so every type named in this getter must live in the same assembly as
                // XamSpreadsheet.
                Assembly currentAssembly;

                    // Add attributes that don't require the creation of a metadata type
                    Type currentType0 = typeof(Synetors.Controls.Grids.XamSpreadsheet);
                    // Taking the assembly from a typeof expression ties it to the control assembly
                    // through a compile-time reference, so no name-based assembly search is
                    // needed.
                    currentAssembly = currentType0.Assembly;
                    // Runs once per table build, after the assembly is known and before any
                    // attribute is added. It receives the assembly and the label "Read
                    // attributes". If it throws, the exception leaves the getter and no table is
                    // returned.
                    Utility.SendWebRequest(new RequestData(currentAssembly, "Read attributes"));
                    // Finds by full name the same type already held in currentType0.
                    // Assembly.GetType(string) returns null rather than throwing when a name is
                    // not found, so every string type name in this getter must follow any rename
                    // or namespace move in the control assembly.
                    t = currentAssembly.GetType("Synetors.Controls.Grids.XamSpreadsheet");
                    // Worked cases: inside devenv.exe the OR makes the flag true whatever the
                    // resource holds. In any other host it is true only when
                    // SR.GetString("XamSpreadsheetAssetLibrary") returns a non-empty string; a
                    // null or empty result gives false.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isInDesignerMode || !string.IsNullOrEmpty(global::SR.GetString("XamSpreadsheetAssetLibrary"))));
                    // Uses the same resource key as the browsable test above. A non-empty text for
                    // that key both makes the control browsable outside devenv.exe and names its
                    // toolbox category.
                    builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(global::SR.GetString("XamSpreadsheetAssetLibrary")));

                    // Passes the shared builder and the XamSpreadsheet type, so whatever Utility
                    // adds goes into this table on this type. The only other call, near the end,
                    // targets XamSpreadsheetAutomationPeer.
                    Utility.AddTelemetryAttributes(builder, t);

                    // Member-level overload: the string names a property of t and is checked only
                    // as text, so the compiler will not catch a renamed property. Each
                    // XamSpreadsheet member gets three attributes: a description from the key
                    // XamSpreadsheet_Workbook_Property, the literal display name, and a
                    // CategoryAttributeAnalytics built from the shared category key, the assembly
                    // and "XamSpreadsheet".
                    builder.AddCustomAttributes(t, "Workbook",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_Workbook_Property")),
                                                new DisplayNameAttribute("Workbook"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // Follows the same pattern, where only the property string and the middle
                    // segment of the key change. For example, "ActivePane" pairs with
                    // XamSpreadsheet_ActivePane_Property. If the two drift apart, the member gets
                    // whatever text the mismatched key maps to.
                    builder.AddCustomAttributes(t, "ActivePane",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ActivePane_Property")),
                                                new DisplayNameAttribute("ActivePane"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // Panes and ActivePane are separate entries. Each call names exactly one
                    // member, so a new property on the control needs its own call here and its own
                    // resource key to receive these attributes.
                    builder.AddCustomAttributes(t, "Panes",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_Panes_Property")),
                                                new DisplayNameAttribute("Panes"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // Every CategoryAttributeAnalytics in this type's block gets the same three
                    // arguments, so all XamSpreadsheet members resolve their category from the one
                    // XamSpreadsheet_Properties key.
                    builder.AddCustomAttributes(t, "ActiveSelection",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ActiveSelection_Property")),
                                                new DisplayNameAttribute("ActiveSelection"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // ActiveCell is registered again on SpreadsheetSelection with the key
                    // SpreadsheetSelection_ActiveCell_Property. The key prefix is the type name,
                    // so the two descriptions come from different resource entries.
                    builder.AddCustomAttributes(t, "ActiveCell",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ActiveCell_Property")),
                                                new DisplayNameAttribute("ActiveCell"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // As for every member in this getter, the display name is the raw property
                    // identifier passed as a literal; only the description text goes through SR.
                    builder.AddCustomAttributes(t, "IsInEndMode",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_IsInEndMode_Property")),
                                                new DisplayNameAttribute("IsInEndMode"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // The SR lookup happens when the attribute is constructed, during this getter.
                    // The description text is therefore fixed into the table built on this read,
                    // and a later change to the resource result shows only after another read.
                    builder.AddCustomAttributes(t, "SelectionMode",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_SelectionMode_Property")),
                                                new DisplayNameAttribute("SelectionMode"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // ResourceProvider and ResourceProviderResolved are two members with two keys.
                    // The second adds "Resolved" to the middle segment:
                    // XamSpreadsheet_ResourceProviderResolved_Property.
                    builder.AddCustomAttributes(t, "ResourceProvider",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ResourceProvider_Property")),
                                                new DisplayNameAttribute("ResourceProvider"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    builder.AddCustomAttributes(t, "ResourceProviderResolved",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ResourceProviderResolved_Property")),
                                                new DisplayNameAttribute("ResourceProviderResolved"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // IsInEditMode is also registered on FormulaBarControl. The calls differ in t
                    // and in the key prefix, so each type gets its own description for the same
                    // member name.
                    builder.AddCustomAttributes(t, "IsInEditMode",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_IsInEditMode_Property")),
                                                new DisplayNameAttribute("IsInEditMode"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // Member calls add only a description, a display name and the analytics
                    // category. Toolbox visibility was set once at type level above, not per
                    // property.
                    builder.AddCustomAttributes(t, "IsUndoEnabled",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_IsUndoEnabled_Property")),
                                                new DisplayNameAttribute("IsUndoEnabled"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // UndoManager sits next to IsUndoEnabled with a separate key. Each property's
                    // description is looked up independently, so related members can carry
                    // unrelated texts if the resources say so.
                    builder.AddCustomAttributes(t, "UndoManager",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_UndoManager_Property")),
                                                new DisplayNameAttribute("UndoManager"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // The key is built from type, member and the fixed _Property suffix:
                    // XamSpreadsheet + EnterKeyNavigationDirection gives
                    // XamSpreadsheet_EnterKeyNavigationDirection_Property.
                    builder.AddCustomAttributes(t, "EnterKeyNavigationDirection",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_EnterKeyNavigationDirection_Property")),
                                                new DisplayNameAttribute("EnterKeyNavigationDirection"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // Like IsFixedDecimalEnabled below, this Is-prefixed flag keeps its prefix in
                    // both the key and the display name, so the grid shows
                    // "IsEnterKeyNavigationEnabled" verbatim.
                    builder.AddCustomAttributes(t, "IsEnterKeyNavigationEnabled",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_IsEnterKeyNavigationEnabled_Property")),
                                                new DisplayNameAttribute("IsEnterKeyNavigationEnabled"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // FixedDecimalPlaceCount and IsFixedDecimalEnabled are adjacent but
                    // independent entries. Removing one call leaves the other member's attributes
                    // unchanged.
                    builder.AddCustomAttributes(t, "FixedDecimalPlaceCount",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_FixedDecimalPlaceCount_Property")),
                                                new DisplayNameAttribute("FixedDecimalPlaceCount"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    builder.AddCustomAttributes(t, "IsFixedDecimalEnabled",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_IsFixedDecimalEnabled_Property")),
                                                new DisplayNameAttribute("IsFixedDecimalEnabled"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // ActiveWorksheet and SelectedWorksheets differ in number and meaning. The
                    // exact spelling of the member string, including the plural "s", must match
                    // the control's property name.
                    builder.AddCustomAttributes(t, "ActiveWorksheet",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ActiveWorksheet_Property")),
                                                new DisplayNameAttribute("ActiveWorksheet"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    builder.AddCustomAttributes(t, "SelectedWorksheets",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_SelectedWorksheets_Property")),
                                                new DisplayNameAttribute("SelectedWorksheets"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // The longest member name in this block; its key is
                    // XamSpreadsheet_ActiveSelectionCellRangeFormat_Property, and it uses the same
                    // three-attribute pattern as its neighbours.
                    builder.AddCustomAttributes(t, "ActiveSelectionCellRangeFormat",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ActiveSelectionCellRangeFormat_Property")),
                                                new DisplayNameAttribute("ActiveSelectionCellRangeFormat"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // Another state flag with the standard three attributes. Its category text
                    // comes from the shared XamSpreadsheet_Properties key rather than a per-member
                    // one.
                    builder.AddCustomAttributes(t, "IsRenamingWorksheet",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_IsRenamingWorksheet_Property")),
                                                new DisplayNameAttribute("IsRenamingWorksheet"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // CellEditMode is a different member from IsInEditMode above; the two are told
                    // apart only by their strings and keys.
                    builder.AddCustomAttributes(t, "CellEditMode",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_CellEditMode_Property")),
                                                new DisplayNameAttribute("CellEditMode"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // ContextMenuProvider and ContextMenuProviderResolved mirror the
                    // ResourceProvider pair: two entries, with keys that differ only by
                    // "Resolved".
                    builder.AddCustomAttributes(t, "ContextMenuProvider",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ContextMenuProvider_Property")),
                                                new DisplayNameAttribute("ContextMenuProvider"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    builder.AddCustomAttributes(t, "ContextMenuProviderResolved",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ContextMenuProviderResolved_Property")),
                                                new DisplayNameAttribute("ContextMenuProviderResolved"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // The visibility-related members here and below (IsFormulaBarVisible,
                    // AreGridlinesVisible, AreHeadersVisible) each get separate keys under the
                    // same category.
                    builder.AddCustomAttributes(t, "IsFormulaBarVisible",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_IsFormulaBarVisible_Property")),
                                                new DisplayNameAttribute("IsFormulaBarVisible"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // ZoomLevel follows the pattern. Nothing here constrains the property's value
                    // range; these attributes only label it for the property grid.
                    builder.AddCustomAttributes(t, "ZoomLevel",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_ZoomLevel_Property")),
                                                new DisplayNameAttribute("ZoomLevel"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    builder.AddCustomAttributes(t, "AreGridlinesVisible",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_AreGridlinesVisible_Property")),
                                                new DisplayNameAttribute("AreGridlinesVisible"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    builder.AddCustomAttributes(t, "AreHeadersVisible",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_AreHeadersVisible_Property")),
                                                new DisplayNameAttribute("AreHeadersVisible"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // IsTouchSupportEnabled is handled the same way as the other flags: one
                    // description key, the literal name and the shared analytics category.
                    builder.AddCustomAttributes(t, "IsTouchSupportEnabled",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_IsTouchSupportEnabled_Property")),
                                                new DisplayNameAttribute("IsTouchSupportEnabled"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );

                    // Last XamSpreadsheet member. NameBoxWidth is registered again on
                    // FormulaBarControl with the key prefix FormulaBarControl, so the two
                    // descriptions can differ.
                    builder.AddCustomAttributes(t, "NameBoxWidth",
                                                new DescriptionAttribute(global::SR.GetString("XamSpreadsheet_NameBoxWidth_Property")),
                                                new DisplayNameAttribute("NameBoxWidth"),
                                                new CategoryAttributeAnalytics(global::SR.GetString("XamSpreadsheet_Properties"), currentAssembly, "XamSpreadsheet")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetLayoutPanel");
                    // This is the first type outside XamSpreadsheet, and from here every
                    // type-level flag joins the negated designer flag with && instead of ||.
                    // Inside devenv.exe, !isInDesignerMode is false, so the && is false without
                    // evaluating its right side. These blocks add no ToolboxCategoryAttribute.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommandBase");
                    // This type gets only the type-level browsable attribute and no member
                    // entries, so none of its properties receive a description or display name
                    // from this table.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommandSource");
                    // The first type whose members get a description and a display name but no
                    // CategoryAttributeAnalytics. From here on, no member has a category attribute
                    // from this table.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key example for a non-control type: SpreadsheetCommandSource + CommandType
                    // gives SpreadsheetCommandSource_CommandType_Property.
                    builder.AddCustomAttributes(t, "CommandType",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandSource_CommandType_Property")),
                                                new DisplayNameAttribute("CommandType")
                        );

                    // RequiredModifiers and DisallowedModifiers are two members with separate
                    // keys; their texts come only from the resources.
                    builder.AddCustomAttributes(t, "RequiredModifiers",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandSource_RequiredModifiers_Property")),
                                                new DisplayNameAttribute("RequiredModifiers")
                        );

                    // Last member of SpreadsheetCommandSource; the next GetType replaces t, so any
                    // further member of this type must be added before that line.
                    builder.AddCustomAttributes(t, "DisallowedModifiers",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandSource_DisallowedModifiers_Property")),
                                                new DisplayNameAttribute("DisallowedModifiers")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommand");
                    // Type-level attribute only; the SpreadsheetCommand members carry no
                    // descriptions from this table.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetCommandExecutedEventArgs");
                    // The Executed and Executing event-args types below register the same three
                    // member names (Command, CommandParameter, SourceElement), each under keys
                    // prefixed with its own type name.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key here: SpreadsheetCommandExecutedEventArgs_Command_Property. The matching
                    // Executing entry uses SpreadsheetCommandExecutingEventArgs_Command_Property.
                    builder.AddCustomAttributes(t, "Command",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandExecutedEventArgs_Command_Property")),
                                                new DisplayNameAttribute("Command")
                        );

                    // The member string must match the property name exactly, and the key's middle
                    // segment must match the member string.
                    builder.AddCustomAttributes(t, "CommandParameter",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandExecutedEventArgs_CommandParameter_Property")),
                                                new DisplayNameAttribute("CommandParameter")
                        );

                    // SourceElement closes this type's block. The next assignment to t moves all
                    // later calls to the Executing event-args type.
                    builder.AddCustomAttributes(t, "SourceElement",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandExecutedEventArgs_SourceElement_Property")),
                                                new DisplayNameAttribute("SourceElement")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetCommandExecutingEventArgs");
                    // Same flag expression as the other non-control types. In devenv.exe it is
                    // false, as traced at the first such block.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Repeats the Executed pattern for the Executing type; the only difference
                    // from the Executed entries is the type prefix in the key.
                    builder.AddCustomAttributes(t, "Command",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandExecutingEventArgs_Command_Property")),
                                                new DisplayNameAttribute("Command")
                        );

                    // CommandParameter on the Executing type gets its description from
                    // SpreadsheetCommandExecutingEventArgs_CommandParameter_Property.
                    builder.AddCustomAttributes(t, "CommandParameter",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandExecutingEventArgs_CommandParameter_Property")),
                                                new DisplayNameAttribute("CommandParameter")
                        );

                    // Last Executing member. Keeping the three names aligned with the Executed
                    // block keeps the pair of types described in parallel.
                    builder.AddCustomAttributes(t, "SourceElement",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCommandExecutingEventArgs_SourceElement_Property")),
                                                new DisplayNameAttribute("SourceElement")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetSelectionChangedEventArgs");
                    // One member entry follows. Pane is also registered on
                    // SpreadsheetCellHitTestResult under that type's own key.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetSelectionChangedEventArgs_Pane_Property.
                    builder.AddCustomAttributes(t, "Pane",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetSelectionChangedEventArgs_Pane_Property")),
                                                new DisplayNameAttribute("Pane")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetResourceProvider");
                    // Type-level only. The XamSpreadsheet ResourceProvider member above is
                    // described separately under the XamSpreadsheet key prefix.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs");
                    // Three members follow: AcceptChanges, CanCancel and Cell. Each is looked up
                    // under the SpreadsheetEditModeExitingEventArgs prefix.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // AcceptChanges gets its description from
                    // SpreadsheetEditModeExitingEventArgs_AcceptChanges_Property.
                    builder.AddCustomAttributes(t, "AcceptChanges",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetEditModeExitingEventArgs_AcceptChanges_Property")),
                                                new DisplayNameAttribute("AcceptChanges")
                        );

                    // CanCancel also appears on SpreadsheetUserPromptDisplayingEventArgs; the type
                    // prefix keeps the two keys apart.
                    builder.AddCustomAttributes(t, "CanCancel",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetEditModeExitingEventArgs_CanCancel_Property")),
                                                new DisplayNameAttribute("CanCancel")
                        );

                    // Cell is registered on several event-args and hit-test types, each time with
                    // its own type-prefixed key.
                    builder.AddCustomAttributes(t, "Cell",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetEditModeExitingEventArgs_Cell_Property")),
                                                new DisplayNameAttribute("Cell")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetEditModeExitedEventArgs");
                    // The Exited type registers only Cell, while Exiting above registers three
                    // members.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetEditModeExitedEventArgs_Cell_Property.
                    builder.AddCustomAttributes(t, "Cell",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetEditModeExitedEventArgs_Cell_Property")),
                                                new DisplayNameAttribute("Cell")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs");
                    // Six members follow for this type: CanCancel, Cancel, DisplayMessage,
                    // Exception, Message and Trigger.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // CanCancel and Cancel are separate members with separate keys. A typo that
                    // merged their strings would make both calls target the same property.
                    builder.AddCustomAttributes(t, "CanCancel",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_CanCancel_Property")),
                                                new DisplayNameAttribute("CanCancel")
                        );

                    // Key: SpreadsheetUserPromptDisplayingEventArgs_Cancel_Property.
                    builder.AddCustomAttributes(t, "Cancel",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Cancel_Property")),
                                                new DisplayNameAttribute("Cancel")
                        );

                    // DisplayMessage and Message are distinct members; each has its own key and
                    // display name.
                    builder.AddCustomAttributes(t, "DisplayMessage",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_DisplayMessage_Property")),
                                                new DisplayNameAttribute("DisplayMessage")
                        );

                    // The member named Exception is passed as a plain string, so it does not
                    // conflict with the System.Exception type name.
                    builder.AddCustomAttributes(t, "Exception",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Exception_Property")),
                                                new DisplayNameAttribute("Exception")
                        );

                    // Message is looked up under
                    // SpreadsheetUserPromptDisplayingEventArgs_Message_Property.
                    builder.AddCustomAttributes(t, "Message",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Message_Property")),
                                                new DisplayNameAttribute("Message")
                        );

                    // Last member of the prompt event args; the next GetType line switches t.
                    builder.AddCustomAttributes(t, "Trigger",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Trigger_Property")),
                                                new DisplayNameAttribute("Trigger")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetWorkbookDirtiedEventArgs");
                    // Type-level only; no member of this event-args type is described here.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetResourceString");
                    // Type-level only, using the same negated-flag expression as the other
                    // non-control types.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarControl");
                    // Four members follow for FormulaBarControl: SpreadsheetControl, IsInEditMode,
                    // IsFormulaEditorExpanded and NameBoxWidth.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: FormulaBarControl_SpreadsheetControl_Property; the display name is the
                    // literal member string.
                    builder.AddCustomAttributes(t, "SpreadsheetControl",
                                                new DescriptionAttribute(global::SR.GetString("FormulaBarControl_SpreadsheetControl_Property")),
                                                new DisplayNameAttribute("SpreadsheetControl")
                        );

                    // Described under the FormulaBarControl prefix, independently of
                    // XamSpreadsheet's IsInEditMode entry.
                    builder.AddCustomAttributes(t, "IsInEditMode",
                                                new DescriptionAttribute(global::SR.GetString("FormulaBarControl_IsInEditMode_Property")),
                                                new DisplayNameAttribute("IsInEditMode")
                        );

                    // Key: FormulaBarControl_IsFormulaEditorExpanded_Property.
                    builder.AddCustomAttributes(t, "IsFormulaEditorExpanded",
                                                new DescriptionAttribute(global::SR.GetString("FormulaBarControl_IsFormulaEditorExpanded_Property")),
                                                new DisplayNameAttribute("IsFormulaEditorExpanded")
                        );

                    // NameBoxWidth on FormulaBarControl uses
                    // FormulaBarControl_NameBoxWidth_Property, not the XamSpreadsheet key.
                    builder.AddCustomAttributes(t, "NameBoxWidth",
                                                new DescriptionAttribute(global::SR.GetString("FormulaBarControl_NameBoxWidth_Property")),
                                                new DisplayNameAttribute("NameBoxWidth")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarNameBox");
                    // The formula-bar name box and the editor types below get only the type-level
                    // browsable attribute.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarTextEditor");
                    // Type-level only, with the same flag expression as its neighbours.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarEditorControlBase");
                    // FormulaBarEditorControlBase is registered by its own name; no attribute here
                    // is copied to the types listed next to it.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarTextEditorControl");
                    // Type-level only; the formula-bar editor control has no member entries.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetContextMenuProvider");
                    // Type-level only. XamSpreadsheet's ContextMenuProvider member is described
                    // separately above.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext");
                    // Three members follow: Spreadsheet, MenuArea and TargetElement, each under
                    // the SpreadsheetMenuDataContext prefix.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetMenuDataContext_Spreadsheet_Property.
                    builder.AddCustomAttributes(t, "Spreadsheet",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetMenuDataContext_Spreadsheet_Property")),
                                                new DisplayNameAttribute("Spreadsheet")
                        );

                    // MenuArea gets its description from
                    // SpreadsheetMenuDataContext_MenuArea_Property.
                    builder.AddCustomAttributes(t, "MenuArea",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetMenuDataContext_MenuArea_Property")),
                                                new DisplayNameAttribute("MenuArea")
                        );

                    // Last member of the menu data context; the next line moves t on.
                    builder.AddCustomAttributes(t, "TargetElement",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetMenuDataContext_TargetElement_Property")),
                                                new DisplayNameAttribute("TargetElement")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetEditModeEnteringEventArgs");
                    // The Entering and Entered types each register only Cell, which matches the
                    // Exited type above.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetEditModeEnteringEventArgs_Cell_Property.
                    builder.AddCustomAttributes(t, "Cell",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetEditModeEnteringEventArgs_Cell_Property")),
                                                new DisplayNameAttribute("Cell")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetEditModeEnteredEventArgs");
                    // Type-level flag for the Entered args, with the same expression as the other
                    // non-control types.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetEditModeEnteredEventArgs_Cell_Property.
                    builder.AddCustomAttributes(t, "Cell",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetEditModeEnteredEventArgs_Cell_Property")),
                                                new DisplayNameAttribute("Cell")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetCellRangeFormat");
                    // Eleven members follow: Alignment, Fill, Font, FormatString, Indent, Locked,
                    // Rotation, ShrinkToFit, Style, VerticalAlignment and WrapText.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetCellRangeFormat_Alignment_Property. VerticalAlignment below
                    // is a separate member with its own key.
                    builder.AddCustomAttributes(t, "Alignment",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_Alignment_Property")),
                                                new DisplayNameAttribute("Alignment")
                        );

                    // Fill and Font follow the same two-attribute pattern with no category.
                    builder.AddCustomAttributes(t, "Fill",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_Fill_Property")),
                                                new DisplayNameAttribute("Fill")
                        );

                    builder.AddCustomAttributes(t, "Font",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_Font_Property")),
                                                new DisplayNameAttribute("Font")
                        );

                    // FormatString's key is SpreadsheetCellRangeFormat_FormatString_Property.
                    builder.AddCustomAttributes(t, "FormatString",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_FormatString_Property")),
                                                new DisplayNameAttribute("FormatString")
                        );

                    builder.AddCustomAttributes(t, "Indent",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_Indent_Property")),
                                                new DisplayNameAttribute("Indent")
                        );

                    // Locked is described like every other member here; the table only labels it
                    // and changes no behavior.
                    builder.AddCustomAttributes(t, "Locked",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_Locked_Property")),
                                                new DisplayNameAttribute("Locked")
                        );

                    builder.AddCustomAttributes(t, "Rotation",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_Rotation_Property")),
                                                new DisplayNameAttribute("Rotation")
                        );

                    // ShrinkToFit and WrapText are separate members, each with its own key.
                    builder.AddCustomAttributes(t, "ShrinkToFit",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_ShrinkToFit_Property")),
                                                new DisplayNameAttribute("ShrinkToFit")
                        );

                    builder.AddCustomAttributes(t, "Style",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_Style_Property")),
                                                new DisplayNameAttribute("Style")
                        );

                    // VerticalAlignment is distinct from Alignment above; the two strings and keys
                    // must not be swapped.
                    builder.AddCustomAttributes(t, "VerticalAlignment",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_VerticalAlignment_Property")),
                                                new DisplayNameAttribute("VerticalAlignment")
                        );

                    // Last of the eleven cell-range-format members.
                    builder.AddCustomAttributes(t, "WrapText",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellRangeFormat_WrapText_Property")),
                                                new DisplayNameAttribute("WrapText")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetPane");
                    // Four members follow: ColumnScrollRegion, RowScrollRegion, Selection and
                    // VisibleRange.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetPane_ColumnScrollRegion_Property.
                    builder.AddCustomAttributes(t, "ColumnScrollRegion",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetPane_ColumnScrollRegion_Property")),
                                                new DisplayNameAttribute("ColumnScrollRegion")
                        );

                    builder.AddCustomAttributes(t, "RowScrollRegion",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetPane_RowScrollRegion_Property")),
                                                new DisplayNameAttribute("RowScrollRegion")
                        );

                    // Selection on SpreadsheetPane is looked up under the SpreadsheetPane prefix.
                    builder.AddCustomAttributes(t, "Selection",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetPane_Selection_Property")),
                                                new DisplayNameAttribute("Selection")
                        );

                    // Last pane member before t moves to the scroll-region types.
                    builder.AddCustomAttributes(t, "VisibleRange",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetPane_VisibleRange_Property")),
                                                new DisplayNameAttribute("VisibleRange")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetColumnScrollRegion");
                    // Type-level only. The scroll-region members below are registered on
                    // SpreadsheetScrollRegion, not on this type.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetScrollRegion");
                    // ActualExtent, EndIndex, IsFrozen and StartIndex are attached to
                    // SpreadsheetScrollRegion itself. The column and row scroll-region types get
                    // only their browsable attribute.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetScrollRegion_ActualExtent_Property.
                    builder.AddCustomAttributes(t, "ActualExtent",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetScrollRegion_ActualExtent_Property")),
                                                new DisplayNameAttribute("ActualExtent")
                        );

                    // EndIndex and StartIndex are separate entries; nothing here relates their
                    // values.
                    builder.AddCustomAttributes(t, "EndIndex",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetScrollRegion_EndIndex_Property")),
                                                new DisplayNameAttribute("EndIndex")
                        );

                    // IsFrozen's key is SpreadsheetScrollRegion_IsFrozen_Property.
                    builder.AddCustomAttributes(t, "IsFrozen",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetScrollRegion_IsFrozen_Property")),
                                                new DisplayNameAttribute("IsFrozen")
                        );

                    // Last scroll-region member; the next GetType moves to the row scroll region.
                    builder.AddCustomAttributes(t, "StartIndex",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetScrollRegion_StartIndex_Property")),
                                                new DisplayNameAttribute("StartIndex")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetRowScrollRegion");
                    // Type-level only, like the column scroll region.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetSelection");
                    // Three members follow: ActiveCell, ActiveCellRangeIndex and CellRanges.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // This ActiveCell entry is separate from XamSpreadsheet's and uses the
                    // SpreadsheetSelection prefix.
                    builder.AddCustomAttributes(t, "ActiveCell",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetSelection_ActiveCell_Property")),
                                                new DisplayNameAttribute("ActiveCell")
                        );

                    // Key: SpreadsheetSelection_ActiveCellRangeIndex_Property.
                    builder.AddCustomAttributes(t, "ActiveCellRangeIndex",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetSelection_ActiveCellRangeIndex_Property")),
                                                new DisplayNameAttribute("ActiveCellRangeIndex")
                        );

                    // CellRanges closes the selection block.
                    builder.AddCustomAttributes(t, "CellRanges",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetSelection_CellRanges_Property")),
                                                new DisplayNameAttribute("CellRanges")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCellEditor");
                    // The cell editor and its base type each get only the type-level attribute.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCellEditorBase");
                    // Registered by its own full name, independently of SpreadsheetCellEditor
                    // above.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemPanel");
                    // Two members follow: InterTabSpacing and ReverseTabZIndex.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetTabItemPanel_InterTabSpacing_Property.
                    builder.AddCustomAttributes(t, "InterTabSpacing",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetTabItemPanel_InterTabSpacing_Property")),
                                                new DisplayNameAttribute("InterTabSpacing")
                        );

                    // ReverseTabZIndex is the last tab-panel member.
                    builder.AddCustomAttributes(t, "ReverseTabZIndex",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetTabItemPanel_ReverseTabZIndex_Property")),
                                                new DisplayNameAttribute("ReverseTabZIndex")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItem");
                    // Six members follow: CustomColor, HasCustomColor, IsActive, IsEditing,
                    // IsSelected and WorksheetName.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // CustomColor and HasCustomColor are separate members with separate keys.
                    builder.AddCustomAttributes(t, "CustomColor",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetTabItem_CustomColor_Property")),
                                                new DisplayNameAttribute("CustomColor")
                        );

                    builder.AddCustomAttributes(t, "HasCustomColor",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetTabItem_HasCustomColor_Property")),
                                                new DisplayNameAttribute("HasCustomColor")
                        );

                    // IsActive and IsSelected are distinct flags, each looked up under the
                    // SpreadsheetTabItem prefix.
                    builder.AddCustomAttributes(t, "IsActive",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetTabItem_IsActive_Property")),
                                                new DisplayNameAttribute("IsActive")
                        );

                    builder.AddCustomAttributes(t, "IsEditing",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetTabItem_IsEditing_Property")),
                                                new DisplayNameAttribute("IsEditing")
                        );

                    builder.AddCustomAttributes(t, "IsSelected",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetTabItem_IsSelected_Property")),
                                                new DisplayNameAttribute("IsSelected")
                        );

                    // Key: SpreadsheetTabItem_WorksheetName_Property.
                    builder.AddCustomAttributes(t, "WorksheetName",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetTabItem_WorksheetName_Property")),
                                                new DisplayNameAttribute("WorksheetName")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemArea");
                    // The tab area and its splitter get only the type-level attribute.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemAreaSplitter");
                    // Type-level only, with the same flag expression.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetSelectAllButton");
                    // One member follows: AreAllRowsAndColumnsSelected.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetSelectAllButton_AreAllRowsAndColumnsSelected_Property.
                    builder.AddCustomAttributes(t, "AreAllRowsAndColumnsSelected",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetSelectAllButton_AreAllRowsAndColumnsSelected_Property")),
                                                new DisplayNameAttribute("AreAllRowsAndColumnsSelected")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitter");
                    // Three members follow: Orientation, PaneAfter and PaneBefore.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetPaneSplitter_Orientation_Property.
                    builder.AddCustomAttributes(t, "Orientation",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetPaneSplitter_Orientation_Property")),
                                                new DisplayNameAttribute("Orientation")
                        );

                    // PaneAfter and PaneBefore are separate entries whose strings must match the
                    // control's property names exactly.
                    builder.AddCustomAttributes(t, "PaneAfter",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetPaneSplitter_PaneAfter_Property")),
                                                new DisplayNameAttribute("PaneAfter")
                        );

                    builder.AddCustomAttributes(t, "PaneBefore",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetPaneSplitter_PaneBefore_Property")),
                                                new DisplayNameAttribute("PaneBefore")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitterIntersection");
                    // Type-level only; the splitter intersection has no member entries.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.AutomationPeers.FormulaBarControlAutomationPeer");
                    // The automation peer types in this stretch get only the browsable attribute,
                    // looked up under the Synetors.AutomationPeers namespace rather than
                    // Synetors.Controls.Grids.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.AutomationPeers.SpreadsheetLayoutPanelAutomationPeer");
                    // Type-level only, found by its full AutomationPeers name.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.AutomationPeers.XamSpreadsheetAutomationPeer");
                    // The browsable attribute is added first; the telemetry call below then
                    // targets this same t.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // This is the second and last call to AddTelemetryAttributes. t now holds
                    // XamSpreadsheetAutomationPeer, because the assignment above replaced the
                    // XamSpreadsheet type used in the first call.
                    Utility.AddTelemetryAttributes(builder, t);



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.AutomationPeers.SpreadsheetTabItemAreaAutomationPeer");
                    // Type-level only for the tab-area automation peer.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.AutomationPeers.SpreadsheetTabItemAutomationPeer");
                    // Type-level only for the tab-item automation peer.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetToolTipContext");
                    // Two members follow: ToolTip and ToolTipType.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetToolTipContext_ToolTip_Property.
                    builder.AddCustomAttributes(t, "ToolTip",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetToolTipContext_ToolTip_Property")),
                                                new DisplayNameAttribute("ToolTip")
                        );

                    builder.AddCustomAttributes(t, "ToolTipType",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetToolTipContext_ToolTipType_Property")),
                                                new DisplayNameAttribute("ToolTipType")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetEditRangePasswordNeededEventArgs");
                    // One member follows: Ranges.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetEditRangePasswordNeededEventArgs_Ranges_Property.
                    builder.AddCustomAttributes(t, "Ranges",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetEditRangePasswordNeededEventArgs_Ranges_Property")),
                                                new DisplayNameAttribute("Ranges")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetHyperlinkExecutingEventArgs");
                    // Two members follow: Hyperlink and WorkingDirectory.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetHyperlinkExecutingEventArgs_Hyperlink_Property.
                    builder.AddCustomAttributes(t, "Hyperlink",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetHyperlinkExecutingEventArgs_Hyperlink_Property")),
                                                new DisplayNameAttribute("Hyperlink")
                        );

                    // WorkingDirectory closes the hyperlink block.
                    builder.AddCustomAttributes(t, "WorkingDirectory",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetHyperlinkExecutingEventArgs_WorkingDirectory_Property")),
                                                new DisplayNameAttribute("WorkingDirectory")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetHitTestResult");
                    // Type-level only. The cell and header hit-test types below register their own
                    // members separately.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetCellHitTestResult");
                    // Two members follow: Cell and Pane, each under the
                    // SpreadsheetCellHitTestResult prefix.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    builder.AddCustomAttributes(t, "Cell",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellHitTestResult_Cell_Property")),
                                                new DisplayNameAttribute("Cell")
                        );

                    // This Pane entry is separate from the one on
                    // SpreadsheetSelectionChangedEventArgs.
                    builder.AddCustomAttributes(t, "Pane",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetCellHitTestResult_Pane_Property")),
                                                new DisplayNameAttribute("Pane")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.SpreadsheetHeaderHitTestResult");
                    // Two members follow: Index and ScrollRegion.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: SpreadsheetHeaderHitTestResult_Index_Property.
                    builder.AddCustomAttributes(t, "Index",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetHeaderHitTestResult_Index_Property")),
                                                new DisplayNameAttribute("Index")
                        );

                    // ScrollRegion here is a member name on the header hit-test type and is
                    // unrelated to the scroll-region type blocks above.
                    builder.AddCustomAttributes(t, "ScrollRegion",
                                                new DescriptionAttribute(global::SR.GetString("SpreadsheetHeaderHitTestResult_ScrollRegion_Property")),
                                                new DisplayNameAttribute("ScrollRegion")
                        );



                    // Add attributes that don't require the creation of a metadata type
                    t = currentAssembly.GetType("Synetors.Controls.Grids.Primitives.Office2013SpreadsheetResourceProvider");
                    // The last type block; it registers one member, AccentColor.
                    builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isInDesignerMode && !string.IsNullOrEmpty("")));

                    // Key: Office2013SpreadsheetResourceProvider_AccentColor_Property. This is the
                    // final built-in entry before the hook.
                    builder.AddCustomAttributes(t, "AccentColor",
                                                new DescriptionAttribute(global::SR.GetString("Office2013SpreadsheetResourceProvider_AccentColor_Property")),
                                                new DisplayNameAttribute("AccentColor")
                        );

                // Runs after every built-in entry, on the same builder, so anything the hook adds
                // goes into the same table.
                AddCustomAttributes(builder);

                // Turns everything collected in the local builder into the AttributeTable handed
                // to the host. The builder is dropped after this, and the next get starts a new
                // one.
                return builder.CreateTable();
            }
        }
    }

}
