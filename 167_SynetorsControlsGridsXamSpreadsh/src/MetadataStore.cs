/*
 * Builds the design-time metadata table that a designer host reads for the spreadsheet control
 * assembly. The single property getter first checks whether the current process is devenv.exe. It
 * then takes the assembly from the XamSpreadsheet type and hands a request built from it to
 * Utility.SendWebRequest. After that it walks a fixed list of full type names, looking each one up
 * in that assembly, and registers a toolbox-visibility attribute per type plus a description and
 * display name for selected properties; only XamSpreadsheet properties also get a category
 * attribute. A final hook receives the same builder before the table is created. Nothing is cached
 * between reads, so every read repeats all of this.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;
using System.Diagnostics;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
namespace Synetors.Controls.Grids.XamSpreadsheetDesign
{
    /// <summary>
    /// Implements IProvideAttributeTable, whose only member is the AttributeTable property below.
    /// The class has no fields, so all state lives in locals of that getter, and separate reads
    /// share nothing.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {
        #region IProvideAttributeTable Members

        #region AttributeTable

        /// <summary>
        /// Each read of this property allocates a new AttributeTableBuilder and returns a new
        /// table. Callers that read it twice therefore get two separate tables and trigger the
        /// request and every type lookup twice.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // The steps run in a fixed order: host check, assembly lookup, request, per-type
            // registrations, extra hook, and finally CreateTable. Anything added to the builder
            // after CreateTable would not be in the returned table. Any exception thrown on the
            // way propagates out of the getter, and no table is returned.
            get
            {
                // ModuleName is the file name of the process's main executable, extension
                // included. String.Equals(string) compares ordinally and is case-sensitive. For
                // example, "devenv.exe" yields true, while "DEVENV.EXE" or any other host name
                // yields false. The flag is read once here and reused by every toolbox-visibility
                // attribute below.
                bool inDesigner = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // Create one AttributeTableBuilder for each distinct design-time
                // assembly that will need custom metadata.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                // We need the Assembly object for any custom metadata we want to apply.
                Type t = typeof(XamSpreadsheet);
                // All later GetType calls search only this one assembly, the one that holds
                // XamSpreadsheet. Assembly.GetType(string) returns null rather than throwing when
                // a name is not found. In that case t is null when it reaches the next
                // AddCustomAttributes call for that section.
                Assembly assembly = t.Assembly;
                // This runs on every read of the property, before any attribute is added to the
                // builder. It receives the assembly object and the fixed label "Read attributes".
                // Because there is no try/catch here, an exception from this call ends the getter
                // before any metadata is registered.
                Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));
                // ---------------------------------------------------------------------------------------

                // Type 'XamSpreadsheet'
                t = assembly.GetType("Synetors.Controls.Grids.XamSpreadsheet");
                #region Synetors.Controls.Grids.XamSpreadsheet

                // Category
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(inDesigner || !String.IsNullOrEmpty(SR.GetString("XamSpreadsheetAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamSpreadsheetAssetLibrary")));

                // Runs with t holding the XamSpreadsheet type and the shared builder, after the
                // type-level toolbox attributes and before the property attributes below. The same
                // helper is called again later with a different type in t.
                Utility.AddTelemetryAttributes(builder, t);

                // Workbook
                builder.AddCustomAttributes(t, "Workbook",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_Workbook_Property")), new DisplayNameAttribute("Workbook"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ActivePane
                builder.AddCustomAttributes(t, "ActivePane",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActivePane_Property")), new DisplayNameAttribute("ActivePane"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // Panes
                builder.AddCustomAttributes(t, "Panes",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_Panes_Property")), new DisplayNameAttribute("Panes"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ActiveSelection
                builder.AddCustomAttributes(t, "ActiveSelection",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveSelection_Property")), new DisplayNameAttribute("ActiveSelection"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ActiveCell
                builder.AddCustomAttributes(t, "ActiveCell",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveCell_Property")), new DisplayNameAttribute("ActiveCell"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // IsInEndMode
                builder.AddCustomAttributes(t, "IsInEndMode",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsInEndMode_Property")), new DisplayNameAttribute("IsInEndMode"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // SelectionMode
                builder.AddCustomAttributes(t, "SelectionMode",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_SelectionMode_Property")), new DisplayNameAttribute("SelectionMode"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ResourceProvider
                builder.AddCustomAttributes(t, "ResourceProvider",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ResourceProvider_Property")), new DisplayNameAttribute("ResourceProvider"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ResourceProviderResolved
                builder.AddCustomAttributes(t, "ResourceProviderResolved",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ResourceProviderResolved_Property")), new DisplayNameAttribute("ResourceProviderResolved"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // IsInEditMode
                builder.AddCustomAttributes(t, "IsInEditMode",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsInEditMode_Property")), new DisplayNameAttribute("IsInEditMode"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // IsUndoEnabled
                builder.AddCustomAttributes(t, "IsUndoEnabled",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsUndoEnabled_Property")), new DisplayNameAttribute("IsUndoEnabled"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // UndoManager
                builder.AddCustomAttributes(t, "UndoManager",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_UndoManager_Property")), new DisplayNameAttribute("UndoManager"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // EnterKeyNavigationDirection
                builder.AddCustomAttributes(t, "EnterKeyNavigationDirection",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_EnterKeyNavigationDirection_Property")), new DisplayNameAttribute("EnterKeyNavigationDirection"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // IsEnterKeyNavigationEnabled
                builder.AddCustomAttributes(t, "IsEnterKeyNavigationEnabled",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsEnterKeyNavigationEnabled_Property")), new DisplayNameAttribute("IsEnterKeyNavigationEnabled"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // FixedDecimalPlaceCount
                builder.AddCustomAttributes(t, "FixedDecimalPlaceCount",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_FixedDecimalPlaceCount_Property")), new DisplayNameAttribute("FixedDecimalPlaceCount"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // IsFixedDecimalEnabled
                builder.AddCustomAttributes(t, "IsFixedDecimalEnabled",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsFixedDecimalEnabled_Property")), new DisplayNameAttribute("IsFixedDecimalEnabled"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ActiveWorksheet
                builder.AddCustomAttributes(t, "ActiveWorksheet",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveWorksheet_Property")), new DisplayNameAttribute("ActiveWorksheet"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // SelectedWorksheets
                builder.AddCustomAttributes(t, "SelectedWorksheets",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_SelectedWorksheets_Property")), new DisplayNameAttribute("SelectedWorksheets"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ActiveSelectionCellRangeFormat
                builder.AddCustomAttributes(t, "ActiveSelectionCellRangeFormat",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ActiveSelectionCellRangeFormat_Property")), new DisplayNameAttribute("ActiveSelectionCellRangeFormat"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // IsRenamingWorksheet
                builder.AddCustomAttributes(t, "IsRenamingWorksheet",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsRenamingWorksheet_Property")), new DisplayNameAttribute("IsRenamingWorksheet"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // CellEditMode
                builder.AddCustomAttributes(t, "CellEditMode",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_CellEditMode_Property")), new DisplayNameAttribute("CellEditMode"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ContextMenuProvider
                builder.AddCustomAttributes(t, "ContextMenuProvider",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ContextMenuProvider_Property")), new DisplayNameAttribute("ContextMenuProvider"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ContextMenuProviderResolved
                builder.AddCustomAttributes(t, "ContextMenuProviderResolved",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ContextMenuProviderResolved_Property")), new DisplayNameAttribute("ContextMenuProviderResolved"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // IsFormulaBarVisible
                builder.AddCustomAttributes(t, "IsFormulaBarVisible",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsFormulaBarVisible_Property")), new DisplayNameAttribute("IsFormulaBarVisible"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // ZoomLevel
                builder.AddCustomAttributes(t, "ZoomLevel",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_ZoomLevel_Property")), new DisplayNameAttribute("ZoomLevel"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // AreGridlinesVisible
                builder.AddCustomAttributes(t, "AreGridlinesVisible",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_AreGridlinesVisible_Property")), new DisplayNameAttribute("AreGridlinesVisible"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // AreHeadersVisible
                builder.AddCustomAttributes(t, "AreHeadersVisible",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_AreHeadersVisible_Property")), new DisplayNameAttribute("AreHeadersVisible"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // IsTouchSupportEnabled
                builder.AddCustomAttributes(t, "IsTouchSupportEnabled",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_IsTouchSupportEnabled_Property")), new DisplayNameAttribute("IsTouchSupportEnabled"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                // NameBoxWidth
                builder.AddCustomAttributes(t, "NameBoxWidth",
                    new DescriptionAttribute(SR.GetString("XamSpreadsheet_NameBoxWidth_Property")), new DisplayNameAttribute("NameBoxWidth"), 
					new CategoryAttributeAnalytics(SR.GetString("XamSpreadsheet_Properties"), assembly, "XamSpreadsheet") 
					);

                #endregion

                // Type 'SpreadsheetLayoutPanel'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetLayoutPanel");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetLayoutPanel

                // From here on, every type's toolbox flag is !inDesigner && a string check, the
                // reverse pattern of XamSpreadsheet's inDesigner ||. Tracing it: inside
                // devenv.exe, inDesigner is true, so !inDesigner is false and the && is false
                // whatever the string check returns. Outside devenv.exe, the string check decides.
                // This layout panel gets only that attribute and no property metadata.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetCommandBase'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommandBase");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetCommandBase

                // Only the type-level toolbox attribute is registered for the command base type.
                // Its properties get no description or display name from this table. The flag is
                // built the same way as for the layout panel above.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetCommandSource'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommandSource");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetCommandSource

                // After the toolbox attribute, three properties of the command source are
                // described. The description keys follow the pattern type name, member name, then
                // "_Property". Display names repeat the member names exactly. Unlike
                // XamSpreadsheet, no category attribute is attached, so the designer's default
                // grouping applies.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // CommandType
                builder.AddCustomAttributes(t, "CommandType",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandSource_CommandType_Property")), new DisplayNameAttribute("CommandType"));

                // RequiredModifiers
                builder.AddCustomAttributes(t, "RequiredModifiers",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandSource_RequiredModifiers_Property")), new DisplayNameAttribute("RequiredModifiers"));

                // DisallowedModifiers
                builder.AddCustomAttributes(t, "DisallowedModifiers",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandSource_DisallowedModifiers_Property")), new DisplayNameAttribute("DisallowedModifiers"));

                #endregion

                // Type 'SpreadsheetCommand'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCommand");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetCommand

                // The command type gets only the toolbox-visibility attribute. The member names
                // used in AddCustomAttributes calls throughout this getter are plain strings, so
                // the compiler does not check them against the real properties. Renaming a
                // property in the control assembly leaves a stale name here.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetCommandExecutedEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetCommandExecutedEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetCommandExecutedEventArgs

                // The executed event args get the same three member names as the executing event
                // args further down. Each uses resource keys prefixed with its own type name, so
                // the two types can carry different descriptions for Command, CommandParameter and
                // SourceElement.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Command
                builder.AddCustomAttributes(t, "Command",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutedEventArgs_Command_Property")), new DisplayNameAttribute("Command"));

                // CommandParameter
                builder.AddCustomAttributes(t, "CommandParameter",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutedEventArgs_CommandParameter_Property")), new DisplayNameAttribute("CommandParameter"));

                // SourceElement
                builder.AddCustomAttributes(t, "SourceElement",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutedEventArgs_SourceElement_Property")), new DisplayNameAttribute("SourceElement"));

                #endregion

                // Type 'SpreadsheetCommandExecutingEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetCommandExecutingEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetCommandExecutingEventArgs

                // This mirrors the executed event args section above with this type's own key
                // prefix. Attributes added for a member name apply to the type currently held in
                // t, so the two registrations of "Command" do not collide.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Command
                builder.AddCustomAttributes(t, "Command",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutingEventArgs_Command_Property")), new DisplayNameAttribute("Command"));

                // CommandParameter
                builder.AddCustomAttributes(t, "CommandParameter",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutingEventArgs_CommandParameter_Property")), new DisplayNameAttribute("CommandParameter"));

                // SourceElement
                builder.AddCustomAttributes(t, "SourceElement",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCommandExecutingEventArgs_SourceElement_Property")), new DisplayNameAttribute("SourceElement"));

                #endregion

                // Type 'SpreadsheetSelectionChangedEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetSelectionChangedEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetSelectionChangedEventArgs

                // The selection-changed args register one property, Pane. The description text is
                // resolved through SR.GetString at the moment the table is built, not when the
                // designer later displays it.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Pane
                builder.AddCustomAttributes(t, "Pane",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelectionChangedEventArgs_Pane_Property")), new DisplayNameAttribute("Pane"));

                #endregion

                // Type 'SpreadsheetResourceProvider'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetResourceProvider");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetResourceProvider

                // The resource provider type gets only the toolbox attribute. XamSpreadsheet's
                // ResourceProvider and ResourceProviderResolved properties are described
                // separately in the XamSpreadsheet section above.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetEditModeExitingEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetEditModeExitingEventArgs

                // Three properties of the edit-mode-exiting args are described: AcceptChanges,
                // CanCancel and Cell. Each call passes exactly two attributes, a description from
                // resources and a display name equal to the member name.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // AcceptChanges
                builder.AddCustomAttributes(t, "AcceptChanges",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitingEventArgs_AcceptChanges_Property")), new DisplayNameAttribute("AcceptChanges"));

                // CanCancel
                builder.AddCustomAttributes(t, "CanCancel",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitingEventArgs_CanCancel_Property")), new DisplayNameAttribute("CanCancel"));

                // Cell
                builder.AddCustomAttributes(t, "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitingEventArgs_Cell_Property")), new DisplayNameAttribute("Cell"));

                #endregion

                // Type 'SpreadsheetEditModeExitedEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetEditModeExitedEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetEditModeExitedEventArgs

                // The exited args register only Cell, under its own key. The Cell entries for the
                // exiting, entering and entered args are independent registrations, one per type.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Cell
                builder.AddCustomAttributes(t, "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeExitedEventArgs_Cell_Property")), new DisplayNameAttribute("Cell"));

                #endregion

                // Type 'SpreadsheetUserPromptDisplayingEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetUserPromptDisplayingEventArgs

                // The user-prompt args have six described properties: CanCancel, Cancel,
                // DisplayMessage, Exception, Message and Trigger. This is the largest set in this
                // getter after XamSpreadsheet and the cell range format type. Each description key
                // is this type's name plus the member name plus "_Property".
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // CanCancel
                builder.AddCustomAttributes(t, "CanCancel",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_CanCancel_Property")), new DisplayNameAttribute("CanCancel"));

                // Cancel
                builder.AddCustomAttributes(t, "Cancel",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Cancel_Property")), new DisplayNameAttribute("Cancel"));

                // DisplayMessage
                builder.AddCustomAttributes(t, "DisplayMessage",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_DisplayMessage_Property")), new DisplayNameAttribute("DisplayMessage"));

                // Exception
                builder.AddCustomAttributes(t, "Exception",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Exception_Property")), new DisplayNameAttribute("Exception"));

                // Message
                builder.AddCustomAttributes(t, "Message",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Message_Property")), new DisplayNameAttribute("Message"));

                // Trigger
                builder.AddCustomAttributes(t, "Trigger",
                    new DescriptionAttribute(SR.GetString("SpreadsheetUserPromptDisplayingEventArgs_Trigger_Property")), new DisplayNameAttribute("Trigger"));

                #endregion

                // Type 'SpreadsheetWorkbookDirtiedEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetWorkbookDirtiedEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetWorkbookDirtiedEventArgs

                // The workbook-dirtied args get the toolbox attribute and nothing else. A type
                // section with no property calls still has one AddCustomAttributes call, so a
                // missing type name still passes a null t to the builder here.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetResourceString'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetResourceString");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetResourceString

                // The resource string type gets only the toolbox attribute. The flag expression is
                // identical to the other secondary types, so in devenv.exe this registers a false
                // value.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'FormulaBarControl'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarControl");
                #region Synetors.Controls.Grids.Primitives.FormulaBarControl

                // Four formula bar properties are described. NameBoxWidth also appears on
                // XamSpreadsheet, but there it uses the XamSpreadsheet key and carries a category.
                // Here it uses the FormulaBarControl key and has no category, so the same name can
                // read differently in the two property grids.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // SpreadsheetControl
                builder.AddCustomAttributes(t, "SpreadsheetControl",
                    new DescriptionAttribute(SR.GetString("FormulaBarControl_SpreadsheetControl_Property")), new DisplayNameAttribute("SpreadsheetControl"));

                // IsInEditMode
                builder.AddCustomAttributes(t, "IsInEditMode",
                    new DescriptionAttribute(SR.GetString("FormulaBarControl_IsInEditMode_Property")), new DisplayNameAttribute("IsInEditMode"));

                // IsFormulaEditorExpanded
                builder.AddCustomAttributes(t, "IsFormulaEditorExpanded",
                    new DescriptionAttribute(SR.GetString("FormulaBarControl_IsFormulaEditorExpanded_Property")), new DisplayNameAttribute("IsFormulaEditorExpanded"));

                // NameBoxWidth
                builder.AddCustomAttributes(t, "NameBoxWidth",
                    new DescriptionAttribute(SR.GetString("FormulaBarControl_NameBoxWidth_Property")), new DisplayNameAttribute("NameBoxWidth"));

                #endregion

                // Type 'FormulaBarNameBox'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarNameBox");
                #region Synetors.Controls.Grids.Primitives.FormulaBarNameBox

                // The name box part of the formula bar gets only a toolbox-visibility attribute.
                // None of its members are described by this table.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'FormulaBarTextEditor'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarTextEditor");
                #region Synetors.Controls.Grids.Primitives.FormulaBarTextEditor

                // The formula bar text editor likewise receives only the toolbox attribute,
                // computed from the same host flag.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'FormulaBarEditorControlBase'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarEditorControlBase");
                #region Synetors.Controls.Grids.Primitives.FormulaBarEditorControlBase

                // The editor base type is registered the same way as its derived editor types.
                // Whether attributes on a base type carry over to derived types is left to the
                // designer and is not set up here.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'FormulaBarTextEditorControl'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.FormulaBarTextEditorControl");
                #region Synetors.Controls.Grids.Primitives.FormulaBarTextEditorControl

                // This is the last formula bar type in the sequence. It has only the toolbox
                // attribute and no property metadata.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetContextMenuProvider'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetContextMenuProvider");
                #region Synetors.Controls.Grids.SpreadsheetContextMenuProvider

                // The context menu provider type gets the toolbox attribute only. XamSpreadsheet's
                // ContextMenuProvider and ContextMenuProviderResolved properties are described in
                // the XamSpreadsheet section.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));
                
                #endregion

                // Type 'SpreadsheetMenuDataContext'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetMenuDataContext

                // The menu data context gets three described properties: Spreadsheet, MenuArea and
                // TargetElement. Each uses this type's own key prefix for its description.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Spreadsheet
                builder.AddCustomAttributes(t, "Spreadsheet",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_Spreadsheet_Property")), new DisplayNameAttribute("Spreadsheet"));

                // MenuArea
                builder.AddCustomAttributes(t, "MenuArea",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_MenuArea_Property")), new DisplayNameAttribute("MenuArea"));

                // TargetElement
                builder.AddCustomAttributes(t, "TargetElement",
                    new DescriptionAttribute(SR.GetString("SpreadsheetMenuDataContext_TargetElement_Property")), new DisplayNameAttribute("TargetElement"));

                #endregion

                // Type 'SpreadsheetEditModeEnteringEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetEditModeEnteringEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetEditModeEnteringEventArgs

                // The edit-mode-entering args register the toolbox attribute and one described
                // property, Cell.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Cell
                builder.AddCustomAttributes(t, "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeEnteringEventArgs_Cell_Property")), new DisplayNameAttribute("Cell"));

                #endregion

                // Type 'SpreadsheetEditModeEnteredEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetEditModeEnteredEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetEditModeEnteredEventArgs

                // The entered args follow the same shape as the entering args, with a separate
                // resource key for Cell.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Cell
                builder.AddCustomAttributes(t, "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditModeEnteredEventArgs_Cell_Property")), new DisplayNameAttribute("Cell"));

                #endregion

                // Type 'SpreadsheetCellRangeFormat'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetCellRangeFormat");
                #region Synetors.Controls.Grids.SpreadsheetCellRangeFormat

                // The cell range format type has eleven described properties, from Alignment
                // through WrapText. It is the largest non-XamSpreadsheet section. None of them
                // gets a category, so the designer groups them by its default rules.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Alignment
                builder.AddCustomAttributes(t, "Alignment",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Alignment_Property")), new DisplayNameAttribute("Alignment"));

                // Fill
                builder.AddCustomAttributes(t, "Fill",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Fill_Property")), new DisplayNameAttribute("Fill"));

                // Font
                builder.AddCustomAttributes(t, "Font",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Font_Property")), new DisplayNameAttribute("Font"));

                // FormatString
                builder.AddCustomAttributes(t, "FormatString",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_FormatString_Property")), new DisplayNameAttribute("FormatString"));

                // Indent
                builder.AddCustomAttributes(t, "Indent",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Indent_Property")), new DisplayNameAttribute("Indent"));

                // Locked
                builder.AddCustomAttributes(t, "Locked",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Locked_Property")), new DisplayNameAttribute("Locked"));

                // Rotation
                builder.AddCustomAttributes(t, "Rotation",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Rotation_Property")), new DisplayNameAttribute("Rotation"));

                // ShrinkToFit
                builder.AddCustomAttributes(t, "ShrinkToFit",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_ShrinkToFit_Property")), new DisplayNameAttribute("ShrinkToFit"));

                // Style
                builder.AddCustomAttributes(t, "Style",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_Style_Property")), new DisplayNameAttribute("Style"));

                // VerticalAlignment
                builder.AddCustomAttributes(t, "VerticalAlignment",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_VerticalAlignment_Property")), new DisplayNameAttribute("VerticalAlignment"));

                // WrapText
                builder.AddCustomAttributes(t, "WrapText",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellRangeFormat_WrapText_Property")), new DisplayNameAttribute("WrapText"));

                #endregion

                // Type 'SpreadsheetPane'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetPane");
                #region Synetors.Controls.Grids.SpreadsheetPane

                // The pane type describes four properties: two scroll regions, Selection and
                // VisibleRange. Their values are of types that are registered further down under
                // their own sections.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // ColumnScrollRegion
                builder.AddCustomAttributes(t, "ColumnScrollRegion",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPane_ColumnScrollRegion_Property")), new DisplayNameAttribute("ColumnScrollRegion"));

                // RowScrollRegion
                builder.AddCustomAttributes(t, "RowScrollRegion",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPane_RowScrollRegion_Property")), new DisplayNameAttribute("RowScrollRegion"));

                // Selection
                builder.AddCustomAttributes(t, "Selection",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPane_Selection_Property")), new DisplayNameAttribute("Selection"));

                // VisibleRange
                builder.AddCustomAttributes(t, "VisibleRange",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPane_VisibleRange_Property")), new DisplayNameAttribute("VisibleRange"));

                #endregion

                // Type 'SpreadsheetColumnScrollRegion'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetColumnScrollRegion");
                #region Synetors.Controls.Grids.SpreadsheetColumnScrollRegion

                // The column scroll region type gets only the toolbox attribute. The scroll region
                // properties listed next are registered on the SpreadsheetScrollRegion type, not
                // on this one.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));
                
                #endregion

                // Type 'SpreadsheetScrollRegion'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetScrollRegion");
                #region Synetors.Controls.Grids.SpreadsheetScrollRegion

                // Four properties of the scroll region type are described: ActualExtent, EndIndex,
                // IsFrozen and StartIndex. The lookup uses the full name in the
                // Synetors.Controls.Grids namespace, not Primitives. Using the wrong namespace
                // would make GetType return null.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // ActualExtent
                builder.AddCustomAttributes(t, "ActualExtent",
                    new DescriptionAttribute(SR.GetString("SpreadsheetScrollRegion_ActualExtent_Property")), new DisplayNameAttribute("ActualExtent"));

                // EndIndex
                builder.AddCustomAttributes(t, "EndIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetScrollRegion_EndIndex_Property")), new DisplayNameAttribute("EndIndex"));

                // IsFrozen
                builder.AddCustomAttributes(t, "IsFrozen",
                    new DescriptionAttribute(SR.GetString("SpreadsheetScrollRegion_IsFrozen_Property")), new DisplayNameAttribute("IsFrozen"));

                // StartIndex
                builder.AddCustomAttributes(t, "StartIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetScrollRegion_StartIndex_Property")), new DisplayNameAttribute("StartIndex"));

                #endregion

                // Type 'SpreadsheetRowScrollRegion'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetRowScrollRegion");
                #region Synetors.Controls.Grids.SpreadsheetRowScrollRegion

                // The row scroll region type mirrors the column one and receives only the toolbox
                // attribute.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));
                

                #endregion

                // Type 'SpreadsheetSelection'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetSelection");
                #region Synetors.Controls.Grids.SpreadsheetSelection

                // The selection type describes ActiveCell, ActiveCellRangeIndex and CellRanges.
                // The ActiveCell key here is distinct from the XamSpreadsheet_ActiveCell_Property
                // key used in the XamSpreadsheet section.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // ActiveCell
                builder.AddCustomAttributes(t, "ActiveCell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelection_ActiveCell_Property")), new DisplayNameAttribute("ActiveCell"));

                // ActiveCellRangeIndex
                builder.AddCustomAttributes(t, "ActiveCellRangeIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelection_ActiveCellRangeIndex_Property")), new DisplayNameAttribute("ActiveCellRangeIndex"));

                // CellRanges
                builder.AddCustomAttributes(t, "CellRanges",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelection_CellRanges_Property")), new DisplayNameAttribute("CellRanges"));

                #endregion

                // Type 'SpreadsheetCellEditor'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCellEditor");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetCellEditor

                // The cell editor type receives only the toolbox attribute.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetCellEditorBase'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetCellEditorBase");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetCellEditorBase
                
                // The editor base type, like the other base types in this list, is registered
                // separately from its derived type, with the same flag.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetTabItemPanel'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemPanel");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetTabItemPanel

                // The tab item panel describes two properties, InterTabSpacing and
                // ReverseTabZIndex, each with its own key and a matching display name.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // InterTabSpacing
                builder.AddCustomAttributes(t, "InterTabSpacing",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItemPanel_InterTabSpacing_Property")), new DisplayNameAttribute("InterTabSpacing"));

                // ReverseTabZIndex
                builder.AddCustomAttributes(t, "ReverseTabZIndex",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItemPanel_ReverseTabZIndex_Property")), new DisplayNameAttribute("ReverseTabZIndex"));				

                #endregion

                // Type 'SpreadsheetTabItem'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItem");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetTabItem

                // Six tab item properties are described: CustomColor, HasCustomColor, IsActive,
                // IsEditing, IsSelected and WorksheetName. Display names are the raw member names,
                // not localized text; only the descriptions come from resources.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // CustomColor
                builder.AddCustomAttributes(t, "CustomColor",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_CustomColor_Property")), new DisplayNameAttribute("CustomColor"));

                // HasCustomColor
                builder.AddCustomAttributes(t, "HasCustomColor",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_HasCustomColor_Property")), new DisplayNameAttribute("HasCustomColor"));

                // IsActive
                builder.AddCustomAttributes(t, "IsActive",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_IsActive_Property")), new DisplayNameAttribute("IsActive"));

                // IsEditing
                builder.AddCustomAttributes(t, "IsEditing",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_IsEditing_Property")), new DisplayNameAttribute("IsEditing"));

                // IsSelected
                builder.AddCustomAttributes(t, "IsSelected",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_IsSelected_Property")), new DisplayNameAttribute("IsSelected"));

                // WorksheetName
                builder.AddCustomAttributes(t, "WorksheetName",
                    new DescriptionAttribute(SR.GetString("SpreadsheetTabItem_WorksheetName_Property")), new DisplayNameAttribute("WorksheetName"));

                #endregion

                // Type 'SpreadsheetTabItemArea'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemArea");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetTabItemArea

                // The tab item area type gets only the toolbox attribute.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetTabItemAreaSplitter'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetTabItemAreaSplitter");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetTabItemAreaSplitter

                // The splitter for the tab item area is registered with the toolbox attribute and
                // nothing more.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetSelectAllButton'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetSelectAllButton");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetSelectAllButton

                // The select-all button describes a single property, AreAllRowsAndColumnsSelected.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // AreAllRowsAndColumnsSelected
                builder.AddCustomAttributes(t, "AreAllRowsAndColumnsSelected",
                    new DescriptionAttribute(SR.GetString("SpreadsheetSelectAllButton_AreAllRowsAndColumnsSelected_Property")), new DisplayNameAttribute("AreAllRowsAndColumnsSelected"));

                #endregion

                // Type 'SpreadsheetPaneSplitter'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitter");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitter

                // The pane splitter describes Orientation, PaneBefore and PaneAfter, in the order
                // PaneAfter then PaneBefore. That order does not affect the table, since each
                // entry is keyed by member name.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Orientation
                builder.AddCustomAttributes(t, "Orientation",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPaneSplitter_Orientation_Property")), new DisplayNameAttribute("Orientation"));

                // PaneAfter
                builder.AddCustomAttributes(t, "PaneAfter",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPaneSplitter_PaneAfter_Property")), new DisplayNameAttribute("PaneAfter"));

                // PaneBefore
                builder.AddCustomAttributes(t, "PaneBefore",
                    new DescriptionAttribute(SR.GetString("SpreadsheetPaneSplitter_PaneBefore_Property")), new DisplayNameAttribute("PaneBefore"));

                #endregion

                // Type 'SpreadsheetPaneSplitterIntersection'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitterIntersection");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetPaneSplitterIntersection

                // The splitter intersection type gets only the toolbox attribute.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'FormulaBarControlAutomationPeer'
                t = assembly.GetType("Synetors.AutomationPeers.FormulaBarControlAutomationPeer");
                #region Synetors.AutomationPeers.FormulaBarControlAutomationPeer

                // This and the following types are looked up in the Synetors.AutomationPeers
                // namespace, which is still inside the assembly taken from XamSpreadsheet. Each
                // receives only the toolbox attribute.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetLayoutPanelAutomationPeer'
                t = assembly.GetType("Synetors.AutomationPeers.SpreadsheetLayoutPanelAutomationPeer");
                #region Synetors.AutomationPeers.SpreadsheetLayoutPanelAutomationPeer

                // The layout panel's automation peer is registered with the toolbox attribute
                // alone.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'XamSpreadsheetAutomationPeer'
                t = assembly.GetType("Synetors.AutomationPeers.XamSpreadsheetAutomationPeer");
                #region Synetors.AutomationPeers.XamSpreadsheetAutomationPeer

                // The XamSpreadsheet automation peer gets the toolbox attribute. This t is then
                // reused by the telemetry call that follows.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // At this point t holds the XamSpreadsheetAutomationPeer type looked up just
                // above, not XamSpreadsheet. So this second call receives the builder together
                // with the automation peer type.
                Utility.AddTelemetryAttributes(builder, t);

                // Type 'SpreadsheetTabItemAreaAutomationPeer'
                t = assembly.GetType("Synetors.AutomationPeers.SpreadsheetTabItemAreaAutomationPeer");
                #region Synetors.AutomationPeers.SpreadsheetTabItemAreaAutomationPeer

                // The tab item area automation peer gets only the toolbox attribute. The
                // assignment above overwrites the t that was used for the telemetry call.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetTabItemAutomationPeer'
                t = assembly.GetType("Synetors.AutomationPeers.SpreadsheetTabItemAutomationPeer");
                #region Synetors.AutomationPeers.SpreadsheetTabItemAutomationPeer

                // The tab item automation peer is the last automation peer type in this getter. It
                // is registered with the toolbox attribute only.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetToolTipContext'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.SpreadsheetToolTipContext");
                #region Synetors.Controls.Grids.Primitives.SpreadsheetToolTipContext

                // The tooltip context describes two properties, ToolTip and ToolTipType, with keys
                // prefixed by this type's name.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // ToolTip
                builder.AddCustomAttributes(t, "ToolTip",
                    new DescriptionAttribute(SR.GetString("SpreadsheetToolTipContext_ToolTip_Property")), new DisplayNameAttribute("ToolTip"));

                // ToolTipType
                builder.AddCustomAttributes(t, "ToolTipType",
                    new DescriptionAttribute(SR.GetString("SpreadsheetToolTipContext_ToolTipType_Property")), new DisplayNameAttribute("ToolTipType"));

                #endregion

                // Type 'SpreadsheetEditRangePasswordNeededEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetEditRangePasswordNeededEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetEditRangePasswordNeededEventArgs

                // The password-needed event args describe one property, Ranges.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Ranges
                builder.AddCustomAttributes(t, "Ranges",
                    new DescriptionAttribute(SR.GetString("SpreadsheetEditRangePasswordNeededEventArgs_Ranges_Property")), new DisplayNameAttribute("Ranges"));

                #endregion

                // Type 'SpreadsheetHyperlinkExecutingEventArgs'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetHyperlinkExecutingEventArgs");
                #region Synetors.Controls.Grids.SpreadsheetHyperlinkExecutingEventArgs

                // The hyperlink-executing args describe Hyperlink and WorkingDirectory. As
                // everywhere else in this getter, the description is the resource text and the
                // display name is the member name.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Hyperlink
                builder.AddCustomAttributes(t, "Hyperlink",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHyperlinkExecutingEventArgs_Hyperlink_Property")), new DisplayNameAttribute("Hyperlink"));

                // WorkingDirectory
                builder.AddCustomAttributes(t, "WorkingDirectory",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHyperlinkExecutingEventArgs_WorkingDirectory_Property")), new DisplayNameAttribute("WorkingDirectory"));

                #endregion

                // Type 'SpreadsheetHitTestResult'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetHitTestResult");
                #region Synetors.Controls.Grids.SpreadsheetHitTestResult

                // The base hit-test result type gets only the toolbox attribute. Its two derived
                // result types below are registered separately.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                #endregion

                // Type 'SpreadsheetCellHitTestResult'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetCellHitTestResult");
                #region Synetors.Controls.Grids.SpreadsheetCellHitTestResult

                // The cell hit-test result describes Cell and Pane with its own keys, separate
                // from the Pane key used by the selection-changed args.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Cell
                builder.AddCustomAttributes(t, "Cell",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellHitTestResult_Cell_Property")), new DisplayNameAttribute("Cell"));

                // Pane
                builder.AddCustomAttributes(t, "Pane",
                    new DescriptionAttribute(SR.GetString("SpreadsheetCellHitTestResult_Pane_Property")), new DisplayNameAttribute("Pane"));

                #endregion

                // Type 'SpreadsheetHeaderHitTestResult'
                t = assembly.GetType("Synetors.Controls.Grids.SpreadsheetHeaderHitTestResult");
                #region Synetors.Controls.Grids.SpreadsheetHeaderHitTestResult

                // The header hit-test result describes Index and ScrollRegion. ScrollRegion's
                // value is of a type registered earlier in this getter.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // Index
                builder.AddCustomAttributes(t, "Index",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHeaderHitTestResult_Index_Property")), new DisplayNameAttribute("Index"));

                // ScrollRegion
                builder.AddCustomAttributes(t, "ScrollRegion",
                    new DescriptionAttribute(SR.GetString("SpreadsheetHeaderHitTestResult_ScrollRegion_Property")), new DisplayNameAttribute("ScrollRegion"));

                #endregion

				// Type 'Office2013SpreadsheetResourceProvider'
                t = assembly.GetType("Synetors.Controls.Grids.Primitives.Office2013SpreadsheetResourceProvider");
                #region Synetors.Controls.Grids.Primitives.Office2013SpreadsheetResourceProvider

                // This resource provider type is the last one in the fixed list. It registers the
                // toolbox attribute and one described property, AccentColor.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!inDesigner && !String.IsNullOrEmpty("")));

                // AccentColor
                builder.AddCustomAttributes(t, "AccentColor",
                    new DescriptionAttribute(SR.GetString("Office2013SpreadsheetResourceProvider_AccentColor_Property")), new DisplayNameAttribute("AccentColor"));

                #endregion


                // Runs after every type above has been registered and before CreateTable, with the
                // same builder. Attributes added in that method therefore end up in the same
                // returned table.
                AddCustomAttributes(builder);

                // CreateTable builds the table from everything added to this builder so far. The
                // result is returned directly and is not kept by the class.
                return builder.CreateTable();
				}
        }

        #endregion // AttributeTable

        /// <summary>
        /// Receives the shared builder from the getter. It is called exactly once per read, after
        /// all fixed registrations, so any attribute added here for a type and member already
        /// registered is added on top of those earlier ones.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {   
           
        }

        #endregion // IProvideAttributeTable Members
    }
}
