/*
 * Supplies design-time metadata for the timeline control library to a designer host that asks for
 * an attribute table. A single getter first checks whether it is running inside the Visual Studio
 * process. It then walks the control assembly type by type: each type is marked as shown or hidden
 * in the toolbox, sometimes with a toolbox category, and selected properties get descriptions,
 * display names, type converters and property-grid categories. A private helper then adds the
 * concrete types the property editor may create for the timeline's Series and Axis properties.
 * Only after that is the builder turned into the finished table, and no state survives between
 * reads.
 */
namespace Synetors.Controls.Timelines.XamTimelineDesign
{
    using System;
    using System.Text;
    using Microsoft.Windows.Design.Metadata;
    using Microsoft.Windows.Design;
    using System.ComponentModel;
    using System.Windows;
    using Synetors.Controls.Timelines;

    /// <summary>
    /// Implements IProvideAttributeTable so a design host can ask for an AttributeTable. The class
    /// declares no fields. Every value it produces comes from the AttributeTable getter and the one
    /// helper that getter calls with its own builder.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        #region IProvideAttributeTable Members

        /// <summary>
        /// The returned table links attributes to types and members of the control assembly without
        /// those attributes being compiled into the controls. The getter creates a new builder and
        /// repeats the whole scan on every access. Two reads therefore give two separate tables,
        /// built the same way as long as the host process and the SR.GetString results are the
        /// same.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // The steps run in a fixed order. First the host process is detected and the builder
            // is created. Next the assembly is resolved, and each type gets its toolbox attributes
            // followed by its property attributes. Then the helper is called, and last the table
            // is created. Every addition must come before CreateTable, because attributes added to
            // the builder after that call are not in the table it returned.
            get
            {
                // The current process is the designer that loaded this code. The name of its main
                // module decides which of the two toolbox rules below each type follows.
                System.Diagnostics.Process pr = System.Diagnostics.Process.GetCurrentProcess();
                // String.Equals(string) compares ordinally and is case-sensitive, so only a main
                // module named exactly "devenv.exe" sets the flag; the same name in other casing
                // gives false. The flag turns toolbox visibility around. In Visual Studio the
                // timeline itself shows and the supporting controls hide; in other hosts both
                // depend on their asset-library strings. Worked case: with the flag true,
                // "!isVisualStudio && ..." short-circuits to false for every supporting type, and
                // "isVisualStudio || ..." gives true for XamTimeline without evaluating its string
                // check at all.
                bool isVisualStudio = pr.MainModule.ModuleName.Equals("devenv.exe");

                // One builder collects every attribute added in this getter and in
                // AddCustomAttributes. It is passed to the helper as an argument rather than kept
                // in a field, which keeps the class free of shared state between reads.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                // typeof(XamTimeline) is resolved at compile time, so this line only provides a
                // way into the control assembly. The variable is reassigned by name lookup before
                // any attribute is attached to it.
                Type type = typeof(XamTimeline);
                // Every later lookup resolves a name against this assembly with
                // Assembly.GetType(string). That call needs the full namespace-qualified name and
                // returns null, rather than throwing, when nothing matches. A renamed or moved
                // control is therefore not caught by the compiler here, and its string must be
                // changed to match. The typeof references in the helper are checked at compile
                // time instead.
                var metadataAssembly = type.Assembly;

                //// Synetors.Controls.Timelines

                // Synetors.Controls.Timelines.AxisThumb
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.AxisThumb");
                // AxisThumb gets the supporting-controls rule shared by many types below. It is
                // browsable in the toolbox only outside Visual Studio, and only when SR.GetString
                // for "XamWebTimelineSupportingControlsAssetLibrary" gives a non-null, non-empty
                // string; that same string becomes its toolbox category. Example: in a host other
                // than devenv.exe where the key gives "Timeline Parts", the flag is true and the
                // type is listed under that category. If the key gives null or an empty string,
                // the flag is false and the type is hidden.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // Synetors.Controls.Timelines.StripeGroup
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.StripeGroup");
                // StripeGroup uses the second toolbox pattern. The second operand of its
                // visibility flag tests a fixed literal rather than a resource string, and no
                // ToolboxCategoryAttribute is added, so no SR.GetString result affects this type's
                // toolbox entry. The UnitOffset call that follows applies to StripeGroup only
                // because the variable was just reassigned. Each property block binds to whichever
                // type was assigned last, so moving a block above its assignment would attach it
                // to the previous type.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //UnitOffset Property
                builder.AddCustomAttributes(type, "UnitOffset",
                    new DescriptionAttribute(SR.GetString("StripeGroup_UnitOffset_Property")),
                    new DisplayNameAttribute("UnitOffset"));

                // Synetors.Controls.Timelines.EventDetails
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.EventDetails");
                // EventDetails follows the supporting-controls rule and evaluates the same key
                // twice, once in the visibility test and once for the category, so both attributes
                // come from one key. No property attributes follow, so the table changes only its
                // toolbox placement.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // Synetors.Controls.Timelines.EventControl
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.EventControl");
                // EventControl gets the fixed-literal flag and then the first long run of property
                // entries. Time, Duration, Title and Details also get
                // TypeConverterAttribute(StringConverter), so the property grid converts their
                // values as plain text. Fill, Stroke, HollowFill, FormattedText,
                // PointStringFormat, SpanStringFormat and EventEntry get only a description and a
                // display name. Every description key is built as type name, underscore, property
                // name, then "_Property"; for example Time here uses "EventControl_Time_Property".
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Time Property
                builder.AddCustomAttributes(type, "Time",
                    new DescriptionAttribute(SR.GetString("EventControl_Time_Property")),
                    new DisplayNameAttribute("Time"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //Duration Property
                builder.AddCustomAttributes(type, "Duration",
                    new DescriptionAttribute(SR.GetString("EventControl_Duration_Property")),
                    new DisplayNameAttribute("Duration"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //Title Property
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("EventControl_Title_Property")),
                    new DisplayNameAttribute("Title"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //Details Property
                builder.AddCustomAttributes(type, "Details",
                    new DescriptionAttribute(SR.GetString("EventControl_Details_Property")),
                    new DisplayNameAttribute("Details"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //Fill Property
                builder.AddCustomAttributes(type, "Fill",
                    new DescriptionAttribute(SR.GetString("EventControl_Fill_Property")),
                    new DisplayNameAttribute("Fill"));

                //Stroke Property
                builder.AddCustomAttributes(type, "Stroke",
                    new DescriptionAttribute(SR.GetString("EventControl_Stroke_Property")),
                    new DisplayNameAttribute("Stroke"));

                //HollowFill Property
                builder.AddCustomAttributes(type, "HollowFill",
                    new DescriptionAttribute(SR.GetString("EventControl_HollowFill_Property")),
                    new DisplayNameAttribute("HollowFill"));

                //FormattedText Property
                builder.AddCustomAttributes(type, "FormattedText",
                    new DescriptionAttribute(SR.GetString("EventControl_FormattedText_Property")),
                    new DisplayNameAttribute("FormattedText"));

                //PointStringFormat Property
                builder.AddCustomAttributes(type, "PointStringFormat",
                    new DescriptionAttribute(SR.GetString("EventControl_PointStringFormat_Property")),
                    new DisplayNameAttribute("PointStringFormat"));

                //SpanStringFormat Property
                builder.AddCustomAttributes(type, "SpanStringFormat",
                    new DescriptionAttribute(SR.GetString("EventControl_SpanStringFormat_Property")),
                    new DisplayNameAttribute("SpanStringFormat"));

                //EventEntry Property
                builder.AddCustomAttributes(type, "EventEntry",
                    new DescriptionAttribute(SR.GetString("EventControl_EventEntry_Property")),
                    new DisplayNameAttribute("EventEntry"));

                // Synetors.Controls.Timelines.Title
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.Title");
                // Title gets the supporting-controls toolbox rule and no property entries. The
                // Title properties registered on EventControl, EventEntry, XamTimeline,
                // TimelineSeries and TimelineLegend are separate entries, each tied to its own
                // type by name.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // Synetors.Controls.Timelines.NumericTimeSeries
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.NumericTimeSeries");
                // NumericTimeSeries gets the fixed-literal flag. Its Entries, MinTime and MaxTime
                // properties receive descriptions and display names that match those given to
                // DateTimeSeries further down. The keys differ only in the type prefix, so each
                // series type can show its own text.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Entries Property
                builder.AddCustomAttributes(type, "Entries",
                    new DescriptionAttribute(SR.GetString("NumericTimeSeries_Entries_Property")),
                    new DisplayNameAttribute("Entries"));

                //MinTime Property
                builder.AddCustomAttributes(type, "MinTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeSeries_MinTime_Property")),
                    new DisplayNameAttribute("MinTime"));

                //MaxTime Property
                builder.AddCustomAttributes(type, "MaxTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeSeries_MaxTime_Property")),
                    new DisplayNameAttribute("MaxTime"));

                // Synetors.Controls.Timelines.RangeAxis
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.RangeAxis");
                // RangeAxis gets the fixed-literal flag. Its nine described properties cover major
                // and minor tick marks, labels, the axis pane and pane styles, and ActualUnit.
                // This table adds no converter or category to any of them; only the description
                // and display name are set.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //ShowMajorTickMarks Property
                builder.AddCustomAttributes(type, "ShowMajorTickMarks",
                    new DescriptionAttribute(SR.GetString("RangeAxis_ShowMajorTickMarks_Property")),
                    new DisplayNameAttribute("ShowMajorTickMarks"));

                //MajorTickMarkStyle Property
                builder.AddCustomAttributes(type, "MajorTickMarkStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_MajorTickMarkStyle_Property")),
                    new DisplayNameAttribute("MajorTickMarkStyle"));

                //ShowMinorTickMarks Property
                builder.AddCustomAttributes(type, "ShowMinorTickMarks",
                    new DescriptionAttribute(SR.GetString("RangeAxis_ShowMinorTickMarks_Property")),
                    new DisplayNameAttribute("ShowMinorTickMarks"));

                //MinorTickMarkStyle Property
                builder.AddCustomAttributes(type, "MinorTickMarkStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_MinorTickMarkStyle_Property")),
                    new DisplayNameAttribute("MinorTickMarkStyle"));

                //AxisPaneStyle Property
                builder.AddCustomAttributes(type, "AxisPaneStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_AxisPaneStyle_Property")),
                    new DisplayNameAttribute("AxisPaneStyle"));

                //ShowLabels Property
                builder.AddCustomAttributes(type, "ShowLabels",
                    new DescriptionAttribute(SR.GetString("RangeAxis_ShowLabels_Property")),
                    new DisplayNameAttribute("ShowLabels"));

                //LabelStyle Property
                builder.AddCustomAttributes(type, "LabelStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_LabelStyle_Property")),
                    new DisplayNameAttribute("LabelStyle"));

                //PaneStyle Property
                builder.AddCustomAttributes(type, "PaneStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_PaneStyle_Property")),
                    new DisplayNameAttribute("PaneStyle"));

                //ActualUnit Property
                builder.AddCustomAttributes(type, "ActualUnit",
                    new DescriptionAttribute(SR.GetString("RangeAxis_ActualUnit_Property")),
                    new DisplayNameAttribute("ActualUnit"));

                // Synetors.Controls.Timelines.TickMarksPanel
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.TickMarksPanel");
                // TickMarksPanel gets only the fixed-literal visibility flag. It has no toolbox
                // category and no property entries.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                // Synetors.Controls.Timelines.EventTitle
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.EventTitle");
                // EventTitle gets the supporting-controls toolbox rule and then a description for
                // LineStyle. The LineStyle call must stay below the reassignment just above it;
                // placed earlier, it would be looked up on TickMarksPanel, the type assigned
                // before.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //LineStyle Property
                builder.AddCustomAttributes(type, "LineStyle",
                    new DescriptionAttribute(SR.GetString("EventTitle_LineStyle_Property")),
                    new DisplayNameAttribute("LineStyle"));

                // Synetors.Controls.Timelines.MessageControl
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.MessageControl");
                // MessageControl gets only the fixed-literal flag, with no category and no
                // property entries.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                // Synetors.Controls.Timelines.GridLinesPanel
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.GridLinesPanel");
                // GridLinesPanel, like LabelsPanel, StripesPanel and AxisEventsPanel, gets the
                // fixed-literal flag and nothing else.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                // Synetors.Controls.Timelines.DateTimeChangedEventArgs
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.DateTimeChangedEventArgs");
                // DateTimeChangedEventArgs gets the same fixed-literal visibility attribute as the
                // controls, followed by a description and display name for NewTime.
                // NumericTimeChangedEventArgs below has an entry of the same shape.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //NewTime Property
                builder.AddCustomAttributes(type, "NewTime",
                    new DescriptionAttribute(SR.GetString("DateTimeChangedEventArgs_NewTime_Property")),
                    new DisplayNameAttribute("NewTime"));

                // Synetors.Controls.Timelines.LabelsPanel
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.LabelsPanel");
                // LabelsPanel gets only the fixed-literal flag.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                // Synetors.Controls.Timelines.Mark
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.Mark");
                // Mark gets the supporting-controls rule and then a description for Unit. Stripe
                // further down has an identically shaped Unit entry under its own key.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //Unit Property
                builder.AddCustomAttributes(type, "Unit",
                    new DescriptionAttribute(SR.GetString("Mark_Unit_Property")),
                    new DisplayNameAttribute("Unit"));

                // Synetors.Controls.Timelines.EventSpan
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.EventSpan");
                // EventSpan gets the supporting-controls rule and no property entries.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // Synetors.Controls.Timelines.Stripe
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.Stripe");
                // Stripe gets the supporting-controls rule plus a Unit description keyed
                // "Stripe_Unit_Property". That key differs from Mark's only in the prefix, so the
                // two types can show different text for a property with the same name.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //Unit Property
                builder.AddCustomAttributes(type, "Unit",
                    new DescriptionAttribute(SR.GetString("Stripe_Unit_Property")),
                    new DisplayNameAttribute("Unit"));

                // Synetors.Controls.Timelines.DateTimeEntry
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.DateTimeEntry");
                // DateTimeEntry gets the fixed-literal flag and descriptions for Time, Duration
                // and EndTime. Unlike EventControl's Time and Duration, these entries add no
                // StringConverter, so this table leaves the converter of these properties
                // unchanged.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Time Property
                builder.AddCustomAttributes(type, "Time",
                    new DescriptionAttribute(SR.GetString("DateTimeEntry_Time_Property")),
                    new DisplayNameAttribute("Time"));

                //Duration Property
                builder.AddCustomAttributes(type, "Duration",
                    new DescriptionAttribute(SR.GetString("DateTimeEntry_Duration_Property")),
                    new DisplayNameAttribute("Duration"));

                //EndTime Property
                builder.AddCustomAttributes(type, "EndTime",
                    new DescriptionAttribute(SR.GetString("DateTimeEntry_EndTime_Property")),
                    new DisplayNameAttribute("EndTime"));

                // Synetors.Controls.Timelines.EventEntry
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.EventEntry");
                // EventEntry gets the fixed-literal flag and nine described properties. Title,
                // Details and ToolTip also get a StringConverter, so the grid edits them as text.
                // TitleStyle, DetailsStyle, PointStyle, SpanStyle, Series and Control get only a
                // description and a display name.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Title Property
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("EventEntry_Title_Property")),
                    new DisplayNameAttribute("Title"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //Details Property
                builder.AddCustomAttributes(type, "Details",
                    new DescriptionAttribute(SR.GetString("EventEntry_Details_Property")),
                    new DisplayNameAttribute("Details"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //ToolTip Property
                builder.AddCustomAttributes(type, "ToolTip",
                    new DescriptionAttribute(SR.GetString("EventEntry_ToolTip_Property")),
                    new DisplayNameAttribute("ToolTip"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //TitleStyle Property
                builder.AddCustomAttributes(type, "TitleStyle",
                    new DescriptionAttribute(SR.GetString("EventEntry_TitleStyle_Property")),
                    new DisplayNameAttribute("TitleStyle"));

                //DetailsStyle Property
                builder.AddCustomAttributes(type, "DetailsStyle",
                    new DescriptionAttribute(SR.GetString("EventEntry_DetailsStyle_Property")),
                    new DisplayNameAttribute("DetailsStyle"));

                //PointStyle Property
                builder.AddCustomAttributes(type, "PointStyle",
                    new DescriptionAttribute(SR.GetString("EventEntry_PointStyle_Property")),
                    new DisplayNameAttribute("PointStyle"));

                //SpanStyle Property
                builder.AddCustomAttributes(type, "SpanStyle",
                    new DescriptionAttribute(SR.GetString("EventEntry_SpanStyle_Property")),
                    new DisplayNameAttribute("SpanStyle"));

                //Series Property
                builder.AddCustomAttributes(type, "Series",
                    new DescriptionAttribute(SR.GetString("EventEntry_Series_Property")),
                    new DisplayNameAttribute("Series"));

                //Control Property
                builder.AddCustomAttributes(type, "Control",
                    new DescriptionAttribute(SR.GetString("EventEntry_Control_Property")),
                    new DisplayNameAttribute("Control"));

                // Synetors.Controls.Timelines.PreviewAxis
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.PreviewAxis");
                // PreviewAxis gets the supporting-controls toolbox rule, and only ActualUnit is
                // described. Its key is separate from the ActualUnit keys used for RangeAxis and
                // TimelineAxis.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //ActualUnit Property
                builder.AddCustomAttributes(type, "ActualUnit",
                    new DescriptionAttribute(SR.GetString("PreviewAxis_ActualUnit_Property")),
                    new DisplayNameAttribute("ActualUnit"));

                // Synetors.Controls.Timelines.NumericTimeAxis
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.NumericTimeAxis");
                // NumericTimeAxis is visible in the toolbox under the supporting-controls rule,
                // whereas RangeAxis and TimelineAxis get the fixed-literal flag. It is also one of
                // the two types the helper offers for XamTimeline.Axis, and that attribute is not
                // computed from this flag. Seven properties are described, covering the selected
                // time, the set, actual and visible minimum and maximum.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //SelectedTime Property
                builder.AddCustomAttributes(type, "SelectedTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_SelectedTime_Property")),
                    new DisplayNameAttribute("SelectedTime"));

                //Maximum Property
                builder.AddCustomAttributes(type, "Maximum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_Maximum_Property")),
                    new DisplayNameAttribute("Maximum"));

                //Minimum Property
                builder.AddCustomAttributes(type, "Minimum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_Minimum_Property")),
                    new DisplayNameAttribute("Minimum"));

                //ActualMinimum Property
                builder.AddCustomAttributes(type, "ActualMinimum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_ActualMinimum_Property")),
                    new DisplayNameAttribute("ActualMinimum"));

                //ActualMaximum Property
                builder.AddCustomAttributes(type, "ActualMaximum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_ActualMaximum_Property")),
                    new DisplayNameAttribute("ActualMaximum"));

                //VisibleMinimum Property
                builder.AddCustomAttributes(type, "VisibleMinimum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_VisibleMinimum_Property")),
                    new DisplayNameAttribute("VisibleMinimum"));

                //VisibleMaximum Property
                builder.AddCustomAttributes(type, "VisibleMaximum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_VisibleMaximum_Property")),
                    new DisplayNameAttribute("VisibleMaximum"));

                // Synetors.Controls.Timelines.DraggingTool
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.DraggingTool");
                // DraggingTool gets only the fixed-literal flag.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                // Synetors.Controls.Timelines.Scene
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.Scene");
                // Scene gets the supporting-controls rule and a description for SceneGridStyle.
                // XamTimeline's SceneStyle entry further down belongs to the timeline type, not to
                // Scene.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //SceneGridStyle Property
                builder.AddCustomAttributes(type, "SceneGridStyle",
                    new DescriptionAttribute(SR.GetString("Scene_SceneGridStyle_Property")),
                    new DisplayNameAttribute("SceneGridStyle"));

                // Synetors.Controls.Timelines.NumericTimeEntry
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.NumericTimeEntry");
                // NumericTimeEntry mirrors DateTimeEntry. It gets the fixed-literal flag and the
                // same three property names, Time, Duration and EndTime, each under a key with its
                // own prefix and without a converter.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Time Property
                builder.AddCustomAttributes(type, "Time",
                    new DescriptionAttribute(SR.GetString("NumericTimeEntry_Time_Property")),
                    new DisplayNameAttribute("Time"));

                //Duration Property
                builder.AddCustomAttributes(type, "Duration",
                    new DescriptionAttribute(SR.GetString("NumericTimeEntry_Duration_Property")),
                    new DisplayNameAttribute("Duration"));

                //EndTime Property
                builder.AddCustomAttributes(type, "EndTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeEntry_EndTime_Property")),
                    new DisplayNameAttribute("EndTime"));

                // Synetors.Controls.Timelines.EventTitlesPanel
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.EventTitlesPanel");
                // EventTitlesPanel gets the fixed-literal flag and a description for Position.
                // TimelineSeries also has a Position entry, under a different key.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Position Property
                builder.AddCustomAttributes(type, "Position",
                    new DescriptionAttribute(SR.GetString("EventTitlesPanel_Position_Property")),
                    new DisplayNameAttribute("Position"));

                // Synetors.Controls.Timelines.EventTitleLayoutSettings
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.EventTitleLayoutSettings");
                // EventTitleLayoutSettings gets the fixed-literal flag and then entries for
                // HorizontalOffset, VerticalOffset and Enabled. The EventTitleLayoutSettings
                // property of XamTimeline is registered separately on the timeline type, together
                // with its category.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //HorizontalOffset Property
                builder.AddCustomAttributes(type, "HorizontalOffset",
                    new DescriptionAttribute(SR.GetString("EventTitleLayoutSettings_HorizontalOffset_Property")),
                    new DisplayNameAttribute("HorizontalOffset"));

                //VerticalOffset Property
                builder.AddCustomAttributes(type, "VerticalOffset",
                    new DescriptionAttribute(SR.GetString("EventTitleLayoutSettings_VerticalOffset_Property")),
                    new DisplayNameAttribute("VerticalOffset"));

                //Enabled Property
                builder.AddCustomAttributes(type, "Enabled",
                    new DescriptionAttribute(SR.GetString("EventTitleLayoutSettings_Enabled_Property")),
                    new DisplayNameAttribute("Enabled"));

                // Synetors.Controls.Timelines.AxisEventsPanel
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.AxisEventsPanel");
                // AxisEventsPanel gets only the fixed-literal flag.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                // Synetors.Controls.Timelines.DateTimeSeries
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.DateTimeSeries");
                // DateTimeSeries gets the fixed-literal flag and the same three described
                // properties as NumericTimeSeries. It is also one of the two types the helper
                // lists for XamTimeline.Series, and that list is not computed from this flag.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Entries Property
                builder.AddCustomAttributes(type, "Entries",
                    new DescriptionAttribute(SR.GetString("DateTimeSeries_Entries_Property")),
                    new DisplayNameAttribute("Entries"));

                //MinTime Property
                builder.AddCustomAttributes(type, "MinTime",
                    new DescriptionAttribute(SR.GetString("DateTimeSeries_MinTime_Property")),
                    new DisplayNameAttribute("MinTime"));

                //MaxTime Property
                builder.AddCustomAttributes(type, "MaxTime",
                    new DescriptionAttribute(SR.GetString("DateTimeSeries_MaxTime_Property")),
                    new DisplayNameAttribute("MaxTime"));

                // Synetors.Controls.Timelines.StripesPanel
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.StripesPanel");
                // StripesPanel gets only the fixed-literal flag.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                // Synetors.Controls.Timelines.NumericTimeChangedEventArgs
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.NumericTimeChangedEventArgs");
                // NumericTimeChangedEventArgs has the same shape as DateTimeChangedEventArgs: the
                // fixed-literal flag plus a NewTime description under its own key.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //NewTime Property
                builder.AddCustomAttributes(type, "NewTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeChangedEventArgs_NewTime_Property")),
                    new DisplayNameAttribute("NewTime"));

                // Synetors.Controls.Timelines.DateTimeAxis
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.DateTimeAxis");
                // DateTimeAxis gets the supporting-controls rule and nine described properties.
                // Beyond the entries NumericTimeAxis has, it adds UnitType and ActualUnitType. It
                // is the second type offered for XamTimeline.Axis by the helper.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //SelectedTime Property
                builder.AddCustomAttributes(type, "SelectedTime",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_SelectedTime_Property")),
                    new DisplayNameAttribute("SelectedTime"));

                //Maximum Property
                builder.AddCustomAttributes(type, "Maximum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_Maximum_Property")),
                    new DisplayNameAttribute("Maximum"));

                //Minimum Property
                builder.AddCustomAttributes(type, "Minimum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_Minimum_Property")),
                    new DisplayNameAttribute("Minimum"));

                //UnitType Property
                builder.AddCustomAttributes(type, "UnitType",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_UnitType_Property")),
                    new DisplayNameAttribute("UnitType"));

                //ActualUnitType Property
                builder.AddCustomAttributes(type, "ActualUnitType",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_ActualUnitType_Property")),
                    new DisplayNameAttribute("ActualUnitType"));

                //ActualMinimum Property
                builder.AddCustomAttributes(type, "ActualMinimum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_ActualMinimum_Property")),
                    new DisplayNameAttribute("ActualMinimum"));

                //ActualMaximum Property
                builder.AddCustomAttributes(type, "ActualMaximum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_ActualMaximum_Property")),
                    new DisplayNameAttribute("ActualMaximum"));

                //VisibleMinimum Property
                builder.AddCustomAttributes(type, "VisibleMinimum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_VisibleMinimum_Property")),
                    new DisplayNameAttribute("VisibleMinimum"));

                //VisibleMaximum Property
                builder.AddCustomAttributes(type, "VisibleMaximum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_VisibleMaximum_Property")),
                    new DisplayNameAttribute("VisibleMaximum"));

                // Synetors.Controls.Timelines.XamTimeline
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.XamTimeline");
                // XamTimeline is the only type with the inverted rule. It is browsable whenever
                // the host is Visual Studio; elsewhere it is browsable only when SR.GetString for
                // "XamWebTimelineAssetLibrary" gives a non-empty string. Its category comes from
                // that key rather than the supporting-controls key. Example: in devenv.exe the
                // flag is true even when that key gives null; in another host, a null or empty
                // result hides it. Every property below also gets a CategoryAttribute from
                // "XamTimeline_Properties", which groups them in the property grid.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(isVisualStudio || !String.IsNullOrEmpty(SR.GetString("XamWebTimelineAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineAssetLibrary"))
                    );

                //Axis Property
                builder.AddCustomAttributes(type, "Axis",
                    new DescriptionAttribute(SR.GetString("XamTimeline_Axis_Property")),
                    new DisplayNameAttribute("Axis"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //PreviewAxis Property
                builder.AddCustomAttributes(type, "PreviewAxis",
                    new DescriptionAttribute(SR.GetString("XamTimeline_PreviewAxis_Property")),
                    new DisplayNameAttribute("PreviewAxis"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //Series Property
                builder.AddCustomAttributes(type, "Series",
                    new DescriptionAttribute(SR.GetString("XamTimeline_Series_Property")),
                    new DisplayNameAttribute("Series"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //Title Property
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("XamTimeline_Title_Property")),
                    new DisplayNameAttribute("Title"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)),
                    new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //TitleStyle Property
                builder.AddCustomAttributes(type, "TitleStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_TitleStyle_Property")),
                    new DisplayNameAttribute("TitleStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //LegendStyle Property
                builder.AddCustomAttributes(type, "LegendStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_LegendStyle_Property")),
                    new DisplayNameAttribute("LegendStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //LegendTitle Property
                builder.AddCustomAttributes(type, "LegendTitle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_LegendTitle_Property")),
                    new DisplayNameAttribute("LegendTitle"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)),
                    new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //ZoombarStyle Property
                builder.AddCustomAttributes(type, "ZoombarStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_ZoombarStyle_Property")),
                    new DisplayNameAttribute("ZoombarStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //SceneStyle Property
                builder.AddCustomAttributes(type, "SceneStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_SceneStyle_Property")),
                    new DisplayNameAttribute("SceneStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //MessageControlStyle Property
                builder.AddCustomAttributes(type, "MessageControlStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_MessageControlStyle_Property")),
                    new DisplayNameAttribute("MessageControlStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //EventTitleTopStyle Property
                builder.AddCustomAttributes(type, "EventTitleTopStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventTitleTopStyle_Property")),
                    new DisplayNameAttribute("EventTitleTopStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //EventTitleBottomStyle Property
                builder.AddCustomAttributes(type, "EventTitleBottomStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventTitleBottomStyle_Property")),
                    new DisplayNameAttribute("EventTitleBottomStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //EventSpanTopStyle Property
                builder.AddCustomAttributes(type, "EventSpanTopStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventSpanTopStyle_Property")),
                    new DisplayNameAttribute("EventSpanTopStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //EventSpanBottomStyle Property
                builder.AddCustomAttributes(type, "EventSpanBottomStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventSpanBottomStyle_Property")),
                    new DisplayNameAttribute("EventSpanBottomStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //EventDetailsBottomStyle Property
                builder.AddCustomAttributes(type, "EventDetailsBottomStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventDetailsBottomStyle_Property")),
                    new DisplayNameAttribute("EventDetailsBottomStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //EventDetailsTopStyle Property
                builder.AddCustomAttributes(type, "EventDetailsTopStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventDetailsTopStyle_Property")),
                    new DisplayNameAttribute("EventDetailsTopStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //EventPointStyle Property
                builder.AddCustomAttributes(type, "EventPointStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventPointStyle_Property")),
                    new DisplayNameAttribute("EventPointStyle"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //EventTitleLayoutSettings Property
                builder.AddCustomAttributes(type, "EventTitleLayoutSettings",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventTitleLayoutSettings_Property")),
                    new DisplayNameAttribute("EventTitleLayoutSettings"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                //Zoombar Property
                builder.AddCustomAttributes(type, "Zoombar",
                    new DescriptionAttribute(SR.GetString("XamTimeline_Zoombar_Property")),
                    new DisplayNameAttribute("Zoombar"), new CategoryAttribute(SR.GetString("XamTimeline_Properties")));

                // Synetors.Controls.Timelines.EventPoint
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.EventPoint");
                // EventPoint gets the supporting-controls rule and no property entries.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // Synetors.Controls.Timelines.SpanStringFormatConverter
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.SpanStringFormatConverter");
                // SpanStringFormatConverter gets only the fixed-literal flag, like the other types
                // whose toolbox entry no resource string affects.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                // Synetors.Controls.Timelines.LegendItem
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.LegendItem");
                // LegendItem gets the supporting-controls rule, plus descriptions for Fill and
                // Stroke under keys with the LegendItem prefix.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //Fill Property
                builder.AddCustomAttributes(type, "Fill",
                    new DescriptionAttribute(SR.GetString("LegendItem_Fill_Property")),
                    new DisplayNameAttribute("Fill"));

                //Stroke Property
                builder.AddCustomAttributes(type, "Stroke",
                    new DescriptionAttribute(SR.GetString("LegendItem_Stroke_Property")),
                    new DisplayNameAttribute("Stroke"));

                // Synetors.Controls.Timelines.AxisLabel
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.AxisLabel");
                // AxisLabel gets the supporting-controls rule and ten described properties:
                // FormattedText, StringFormat, and one unit-specific format string for each unit
                // from years down to milliseconds. None of them gets a converter or category here.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //FormattedText Property
                builder.AddCustomAttributes(type, "FormattedText",
                    new DescriptionAttribute(SR.GetString("AxisLabel_FormattedText_Property")),
                    new DisplayNameAttribute("FormattedText"));

                //StringFormat Property
                builder.AddCustomAttributes(type, "StringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_StringFormat_Property")),
                    new DisplayNameAttribute("StringFormat"));

                //YearsUnitStringFormat Property
                builder.AddCustomAttributes(type, "YearsUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_YearsUnitStringFormat_Property")),
                    new DisplayNameAttribute("YearsUnitStringFormat"));

                //MonthsUnitStringFormat Property
                builder.AddCustomAttributes(type, "MonthsUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_MonthsUnitStringFormat_Property")),
                    new DisplayNameAttribute("MonthsUnitStringFormat"));

                //WeeksUnitStringFormat Property
                builder.AddCustomAttributes(type, "WeeksUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_WeeksUnitStringFormat_Property")),
                    new DisplayNameAttribute("WeeksUnitStringFormat"));

                //DaysUnitStringFormat Property
                builder.AddCustomAttributes(type, "DaysUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_DaysUnitStringFormat_Property")),
                    new DisplayNameAttribute("DaysUnitStringFormat"));

                //HoursUnitStringFormat Property
                builder.AddCustomAttributes(type, "HoursUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_HoursUnitStringFormat_Property")),
                    new DisplayNameAttribute("HoursUnitStringFormat"));

                //MinutesUnitStringFormat Property
                builder.AddCustomAttributes(type, "MinutesUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_MinutesUnitStringFormat_Property")),
                    new DisplayNameAttribute("MinutesUnitStringFormat"));

                //SecondsUnitStringFormat Property
                builder.AddCustomAttributes(type, "SecondsUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_SecondsUnitStringFormat_Property")),
                    new DisplayNameAttribute("SecondsUnitStringFormat"));

                //MillisecondsUnitStringFormat Property
                builder.AddCustomAttributes(type, "MillisecondsUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_MillisecondsUnitStringFormat_Property")),
                    new DisplayNameAttribute("MillisecondsUnitStringFormat"));

                // Synetors.Controls.Timelines.AxisPane
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.AxisPane");
                // AxisPane gets the supporting-controls rule and no property entries.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // Synetors.Controls.Timelines.TimelineSeries
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.TimelineSeries");
                // TimelineSeries gets the fixed-literal flag and then twelve described properties.
                // Among them, only Title and DataSource also get a StringConverter. The fill,
                // stroke, position, style, legend and DataMapping entries carry only a description
                // and a display name.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Title Property
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_Title_Property")),
                    new DisplayNameAttribute("Title"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //Fill Property
                builder.AddCustomAttributes(type, "Fill",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_Fill_Property")),
                    new DisplayNameAttribute("Fill"));

                //HollowFill Property
                builder.AddCustomAttributes(type, "HollowFill",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_HollowFill_Property")),
                    new DisplayNameAttribute("HollowFill"));

                //Stroke Property
                builder.AddCustomAttributes(type, "Stroke",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_Stroke_Property")),
                    new DisplayNameAttribute("Stroke"));

                //Position Property
                builder.AddCustomAttributes(type, "Position",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_Position_Property")),
                    new DisplayNameAttribute("Position"));

                //EventTitleStyle Property
                builder.AddCustomAttributes(type, "EventTitleStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_EventTitleStyle_Property")),
                    new DisplayNameAttribute("EventTitleStyle"));

                //EventDetailsStyle Property
                builder.AddCustomAttributes(type, "EventDetailsStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_EventDetailsStyle_Property")),
                    new DisplayNameAttribute("EventDetailsStyle"));

                //EventPointStyle Property
                builder.AddCustomAttributes(type, "EventPointStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_EventPointStyle_Property")),
                    new DisplayNameAttribute("EventPointStyle"));

                //EventSpanStyle Property
                builder.AddCustomAttributes(type, "EventSpanStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_EventSpanStyle_Property")),
                    new DisplayNameAttribute("EventSpanStyle"));

                //LegendItemStyle Property
                builder.AddCustomAttributes(type, "LegendItemStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_LegendItemStyle_Property")),
                    new DisplayNameAttribute("LegendItemStyle"));

                //DataMapping Property
                builder.AddCustomAttributes(type, "DataMapping",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_DataMapping_Property")),
                    new DisplayNameAttribute("DataMapping"));

                //DataSource Property
                builder.AddCustomAttributes(type, "DataSource",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_DataSource_Property")),
                    new DisplayNameAttribute("DataSource"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                // Synetors.Controls.Timelines.TimelineLegend
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.TimelineLegend");
                // TimelineLegend gets the supporting-controls rule. Its Title gets a
                // StringConverter alongside the description, while TitleStyle and LegendItemStyle
                // get only descriptions.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                //Title Property
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("TimelineLegend_Title_Property")),
                    new DisplayNameAttribute("Title"), new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)));

                //TitleStyle Property
                builder.AddCustomAttributes(type, "TitleStyle",
                    new DescriptionAttribute(SR.GetString("TimelineLegend_TitleStyle_Property")),
                    new DisplayNameAttribute("TitleStyle"));

                //LegendItemStyle Property
                builder.AddCustomAttributes(type, "LegendItemStyle",
                    new DescriptionAttribute(SR.GetString("TimelineLegend_LegendItemStyle_Property")),
                    new DisplayNameAttribute("LegendItemStyle"));

                // Synetors.Controls.Timelines.TimelineAxis
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.TimelineAxis");
                // TimelineAxis gets the fixed-literal flag and the longest axis run with twelve
                // entries. They cover auto range, scroll scale and position, Unit, major and minor
                // grid lines and their styles, the thumb and its style, Stripes and ActualUnit,
                // with no converters or categories.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //AutoRange Property
                builder.AddCustomAttributes(type, "AutoRange",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_AutoRange_Property")),
                    new DisplayNameAttribute("AutoRange"));

                //ScrollScale Property
                builder.AddCustomAttributes(type, "ScrollScale",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ScrollScale_Property")),
                    new DisplayNameAttribute("ScrollScale"));

                //ScrollPosition Property
                builder.AddCustomAttributes(type, "ScrollPosition",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ScrollPosition_Property")),
                    new DisplayNameAttribute("ScrollPosition"));

                //Unit Property
                builder.AddCustomAttributes(type, "Unit",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_Unit_Property")),
                    new DisplayNameAttribute("Unit"));

                //ShowMajorGridLines Property
                builder.AddCustomAttributes(type, "ShowMajorGridLines",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ShowMajorGridLines_Property")),
                    new DisplayNameAttribute("ShowMajorGridLines"));

                //MajorGridLineStyle Property
                builder.AddCustomAttributes(type, "MajorGridLineStyle",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_MajorGridLineStyle_Property")),
                    new DisplayNameAttribute("MajorGridLineStyle"));

                //ShowMinorGridLines Property
                builder.AddCustomAttributes(type, "ShowMinorGridLines",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ShowMinorGridLines_Property")),
                    new DisplayNameAttribute("ShowMinorGridLines"));

                //MinorGridLineStyle Property
                builder.AddCustomAttributes(type, "MinorGridLineStyle",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_MinorGridLineStyle_Property")),
                    new DisplayNameAttribute("MinorGridLineStyle"));

                //ShowThumb Property
                builder.AddCustomAttributes(type, "ShowThumb",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ShowThumb_Property")),
                    new DisplayNameAttribute("ShowThumb"));

                //ThumbStyle Property
                builder.AddCustomAttributes(type, "ThumbStyle",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ThumbStyle_Property")),
                    new DisplayNameAttribute("ThumbStyle"));

                //Stripes Property
                builder.AddCustomAttributes(type, "Stripes",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_Stripes_Property")),
                    new DisplayNameAttribute("Stripes"));

                //ActualUnit Property
                builder.AddCustomAttributes(type, "ActualUnit",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ActualUnit_Property")),
                    new DisplayNameAttribute("ActualUnit"));

                // Synetors.Controls.Timelines.TimelineSeriesCollection
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.TimelineSeriesCollection");
                // TimelineSeriesCollection gets the fixed-literal flag and one described property,
                // Range.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Range Property
                builder.AddCustomAttributes(type, "Range",
                    new DescriptionAttribute(SR.GetString("TimelineSeriesCollection_Range_Property")),
                    new DisplayNameAttribute("Range"));

                // Synetors.Controls.Timelines.AutomationPeers.XamTimelineAutomationPeer
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.AutomationPeers.XamTimelineAutomationPeer");
                // XamTimelineAutomationPeer sits in the nested AutomationPeers namespace, so its
                // lookup string must include that segment or GetType finds nothing. Its Timeline
                // property is the only entry outside XamTimeline that gets a CategoryAttribute,
                // taken from "XamTimelineAutomationPeer_Properties".
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Timeline Property
                builder.AddCustomAttributes(type, "Timeline",
                    new DescriptionAttribute(SR.GetString("XamTimelineAutomationPeer_Timeline_Property")),
                    new DisplayNameAttribute("Timeline"), new CategoryAttribute(SR.GetString("XamTimelineAutomationPeer_Properties")));

                // Synetors.Controls.Timelines.AutomationPeers.DateTimeAxisAutomationPeer
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.AutomationPeers.DateTimeAxisAutomationPeer");
                // DateTimeAxisAutomationPeer gets the fixed-literal flag and descriptions for
                // Axis, IsReadOnly and Value.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Axis Property
                builder.AddCustomAttributes(type, "Axis",
                    new DescriptionAttribute(SR.GetString("DateTimeAxisAutomationPeer_Axis_Property")),
                    new DisplayNameAttribute("Axis"));

                //IsReadOnly Property
                builder.AddCustomAttributes(type, "IsReadOnly",
                    new DescriptionAttribute(SR.GetString("DateTimeAxisAutomationPeer_IsReadOnly_Property")),
                    new DisplayNameAttribute("IsReadOnly"));

                //Value Property
                builder.AddCustomAttributes(type, "Value",
                    new DescriptionAttribute(SR.GetString("DateTimeAxisAutomationPeer_Value_Property")),
                    new DisplayNameAttribute("Value"));

                // Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer
                type = metadataAssembly.GetType("Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer");
                // NumericTimeAxisAutomationPeer gets the fixed-literal flag and seven described
                // properties. Compared with the DateTime peer it adds LargeChange, SmallChange,
                // Minimum and Maximum.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualStudio && !String.IsNullOrEmpty("")));

                //Axis Property
                builder.AddCustomAttributes(type, "Axis",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_Axis_Property")),
                    new DisplayNameAttribute("Axis"));

                //IsReadOnly Property
                builder.AddCustomAttributes(type, "IsReadOnly",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_IsReadOnly_Property")),
                    new DisplayNameAttribute("IsReadOnly"));

                //LargeChange Property
                builder.AddCustomAttributes(type, "LargeChange",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_LargeChange_Property")),
                    new DisplayNameAttribute("LargeChange"));

                //Minimum Property
                builder.AddCustomAttributes(type, "Minimum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_Minimum_Property")),
                    new DisplayNameAttribute("Minimum"));

                //Maximum Property
                builder.AddCustomAttributes(type, "Maximum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_Maximum_Property")),
                    new DisplayNameAttribute("Maximum"));

                //SmallChange Property
                builder.AddCustomAttributes(type, "SmallChange",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_SmallChange_Property")),
                    new DisplayNameAttribute("SmallChange"));

                //Value Property
                builder.AddCustomAttributes(type, "Value",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_Value_Property")),
                    new DisplayNameAttribute("Value"));

                // The helper runs last, just before CreateTable. Its NewItemTypes attributes for
                // Series and Axis are added to the same XamTimeline properties that received
                // descriptions, display names and categories above. Moving this call after
                // CreateTable would leave the returned table without them.
                AddCustomAttributes(builder);

                // CreateTable turns everything collected so far into the table returned to the
                // host. Nothing keeps a reference to the builder afterwards, so the next read of
                // the property starts over with a new one.
                return builder.CreateTable();
            }
        }

        /// <summary>
        /// Adds NewItemTypesAttribute entries for two XamTimeline properties. It uses typeof
        /// references checked at compile time, not the name strings used in the getter. It works on
        /// the builder passed in by the getter, so it must be called before that builder's
        /// CreateTable.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // The property editor's new-item list for Series offers the types in this array,
            // NumericTimeSeries and DateTimeSeries. A series type left out of the array is not
            // offered there even if its toolbox flag is true. Supporting a new series type in that
            // list means adding it to this array.
            builder.AddCustomAttributes(
                typeof(XamTimeline),
                "Series",
                new Attribute[] 
                {
                    new Microsoft.Windows.Design.PropertyEditing.NewItemTypesAttribute(
                        new Type[]
                        {
                            typeof(NumericTimeSeries),
                            typeof(DateTimeSeries)
                        }
                    )
                }
            );

            // Axis gets the same treatment with NumericTimeAxis and DateTimeAxis. The types are
            // passed to the attribute in array order, and the list is independent of the toolbox
            // flags given to those two types in the getter.
            builder.AddCustomAttributes(
                typeof(XamTimeline),
                "Axis",
                new Attribute[] 
                {
                    new Microsoft.Windows.Design.PropertyEditing.NewItemTypesAttribute(
                        new Type[]
                        {
                            typeof(NumericTimeAxis),
                            typeof(DateTimeAxis)
                        }
                    )
                }
            );

        }

        #endregion
    }
}
