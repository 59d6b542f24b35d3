/*
 * Builds the design-time metadata table for the timeline controls. Each read of AttributeTable
 * creates a fresh AttributeTableBuilder and resolves the assembly that holds XamTimeline. It then
 * looks up each control type in that assembly by its full name and attaches toolbox visibility, a
 * toolbox category, property descriptions, display names and, for some text properties, a
 * StringConverter. Toolbox visibility depends on a single check of whether the host process is
 * devenv.exe, made once at the start of the getter and reused for every type. After the per-type
 * blocks, the private AddCustomAttributes adds collection-editor item types for XamTimeline's
 * Series and Axis, and the table is created from the builder as the last step.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Text;
using Synetors.Controls.Timelines;
using Synetors.Controls.Timelines.XamTimelineDesign;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;

namespace Synetors.Controls.Timelines.XamTimelineDesign
{
    /// <summary>
    /// Implements IProvideAttributeTable, whose AttributeTable property is how the design framework
    /// obtains this metadata. The class declares no fields, so nothing carries over between calls.
    /// Each result depends only on the host process, on what SR.GetString returns and on the types
    /// found in the XamTimeline assembly at the moment of the read.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Returns a newly built table on every read. Nothing is cached, so each access repeats the
        /// process check, the Utility call and every type lookup. Two reads therefore produce two
        /// separate AttributeTable objects built from two separate builders.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // Order matters in two places inside this getter. The designtime flag must be computed
            // before the first ToolboxBrowsableAttribute is constructed. AddCustomAttributes must
            // run before CreateTable, or the NewItemTypes attributes it adds would not be part of
            // the table this getter returns.
            get
            {
                // Check whether the current assembly is hosted in VS or not
                bool designtime = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
     
                // Create AttributeTableBuilder
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // Used only to reach its assembly; this Type object is never handed to the
                // builder. The XamTimeline block further down looks the type up again by its name
                // string instead.
                Type xamTimelineType = typeof(XamTimeline);
                // Every assembly.GetType call below searches only this assembly, so a control type
                // moved into another assembly would no longer be found here.
                // Assembly.GetType(string) returns null rather than throwing when the full name is
                // absent. A renamed class or namespace therefore leaves type null before it
                // reaches the builder.
                Assembly assembly = xamTimelineType.Assembly;
                // Runs before any attribute is registered and again on every read of
                // AttributeTable. It receives the control assembly and the literal text "Read
                // attributes". If it throws, the exception leaves the getter and no table is
                // produced.
                Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));

#region Define design-time attributes related to XamTimeline

                // First use of the supporting-control pattern. The type is browsable only when
                // designtime is false and SR.GetString returns a non-empty string for the
                // XamWebTimelineSupportingControlsAssetLibrary key. Traced: inside devenv.exe,
                // !true makes the && false whatever the string is. In another host with a
                // non-empty string, true && true gives true. With a null or empty string, the
                // result is false. The same string is also the toolbox category, so visibility and
                // category both hang on one key.
                Type type = assembly.GetType("Synetors.Controls.Timelines.AxisThumb");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // Second pattern, for types kept out of the toolbox. String.IsNullOrEmpty("") is
                // true, so !String.IsNullOrEmpty("") is false, and the && gives false whatever
                // designtime holds. Types registered this way get no ToolboxCategoryAttribute.
                type = assembly.GetType("Synetors.Controls.Timelines.StripeGroup");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                // Property attributes are keyed by the member name string, so it must match the
                // StripeGroup property exactly. The description key follows the
                // TypeName_PropertyName_Property form used throughout this file.
                // DisplayNameAttribute repeats the member name, so the property grid shows the raw
                // name rather than localized text.
                builder.AddCustomAttributes(type, "UnitOffset",
                    new DescriptionAttribute(SR.GetString("StripeGroup_UnitOffset_Property")), new DisplayNameAttribute("UnitOffset")
                    );
                
                // EventDetails gets the supporting-control attribute pair and no property entries,
                // so its properties keep whatever metadata the type declares itself.
                type = assembly.GetType("Synetors.Controls.Timelines.EventDetails");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // EventControl is hidden by the constant-false expression, yet its properties
                // still get descriptions and display names below. Toolbox visibility and
                // property-grid metadata are independent of each other in this table.
                type = assembly.GetType("Synetors.Controls.Timelines.EventControl");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                // Time, Duration, Title and Details on EventControl also get
                // TypeConverterAttribute(typeof(StringConverter)). The property grid then converts
                // these values through StringConverter, so they are entered and displayed as plain
                // text. The other EventControl properties registered here carry no converter
                // attribute.
                builder.AddCustomAttributes(type, "Time",
                    new DescriptionAttribute(SR.GetString("EventControl_Time_Property")),
                    new DisplayNameAttribute("Time"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                // Duration is string-converted here, like Time. Compare DateTimeEntry.Duration and
                // NumericTimeEntry.Duration further down, which get no converter attribute.
                builder.AddCustomAttributes(type, "Duration",
                    new DescriptionAttribute(SR.GetString("EventControl_Duration_Property")),
                    new DisplayNameAttribute("Duration"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                // Title keeps a StringConverter on every type where it is registered in this file:
                // EventControl, EventEntry, XamTimeline, TimelineSeries and TimelineLegend.
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("EventControl_Title_Property")),
                    new DisplayNameAttribute("Title"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                // Details joins Title in the string-converted group, matching EventEntry's Title
                // and Details further down.
                builder.AddCustomAttributes(type, "Details",
                    new DescriptionAttribute(SR.GetString("EventControl_Details_Property")),
                    new DisplayNameAttribute("Details"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                // From Fill onward, the EventControl entries carry only a description and a
                // display name.
                builder.AddCustomAttributes(type, "Fill",
                    new DescriptionAttribute(SR.GetString("EventControl_Fill_Property")), new DisplayNameAttribute("Fill")
                    );
                builder.AddCustomAttributes(type, "Stroke",
                    new DescriptionAttribute(SR.GetString("EventControl_Stroke_Property")), new DisplayNameAttribute("Stroke")
                    );
                builder.AddCustomAttributes(type, "HollowFill",
                    new DescriptionAttribute(SR.GetString("EventControl_HollowFill_Property")), new DisplayNameAttribute("HollowFill")
                    );
                // FormattedText also appears on AxisLabel. Each registration is keyed by its own
                // type, so the two descriptions come from different keys and can differ.
                builder.AddCustomAttributes(type, "FormattedText",
                    new DescriptionAttribute(SR.GetString("EventControl_FormattedText_Property")), new DisplayNameAttribute("FormattedText")
                    );
                // PointStringFormat and SpanStringFormat are described separately, each with its
                // own key under the EventControl_ prefix.
                builder.AddCustomAttributes(type, "PointStringFormat",
                    new DescriptionAttribute(SR.GetString("EventControl_PointStringFormat_Property")), new DisplayNameAttribute("PointStringFormat")
                    );
                builder.AddCustomAttributes(type, "SpanStringFormat",
                    new DescriptionAttribute(SR.GetString("EventControl_SpanStringFormat_Property")), new DisplayNameAttribute("SpanStringFormat")
                    );
                // Here EventEntry is a member name on EventControl. The EventEntry type is
                // registered further down by its own full name, so these two entries target
                // different things and do not collide.
                builder.AddCustomAttributes(type, "EventEntry",
                    new DescriptionAttribute(SR.GetString("EventControl_EventEntry_Property")), new DisplayNameAttribute("EventEntry")
                    );

                // This looks up the type Synetors.Controls.Timelines.Title. It is unrelated to the
                // Title member strings, which are resolved as properties of whichever type they
                // are registered against.
                type = assembly.GetType("Synetors.Controls.Timelines.Title");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // NumericTimeSeries and DateTimeSeries register the same three member names,
                // Entries, MinTime and MaxTime, each under its own key prefix. Their grid layout
                // matches while their text can differ.
                type = assembly.GetType("Synetors.Controls.Timelines.NumericTimeSeries");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                // Both series types are hidden by the constant-false expression, so they never
                // appear in the toolbox. These property entries apply only where an instance is
                // already being edited.
                builder.AddCustomAttributes(type, "Entries",
                    new DescriptionAttribute(SR.GetString("NumericTimeSeries_Entries_Property")), new DisplayNameAttribute("Entries")
                    );
                // Renaming MinTime or MaxTime on the control needs two edits here: the member
                // string, and the key passed to SR.GetString. The DisplayNameAttribute also
                // repeats the old name.
                builder.AddCustomAttributes(type, "MinTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeSeries_MinTime_Property")), new DisplayNameAttribute("MinTime")
                    );
                builder.AddCustomAttributes(type, "MaxTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeSeries_MaxTime_Property")), new DisplayNameAttribute("MaxTime")
                    );

                // RangeAxis is hidden and registers nine properties: tick-mark flags and styles,
                // label flag and style, two pane styles and ActualUnit.
                type = assembly.GetType("Synetors.Controls.Timelines.RangeAxis");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "ShowMajorTickMarks",
                    new DescriptionAttribute(SR.GetString("RangeAxis_ShowMajorTickMarks_Property")), new DisplayNameAttribute("ShowMajorTickMarks")
                    );
                builder.AddCustomAttributes(type, "MajorTickMarkStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_MajorTickMarkStyle_Property")), new DisplayNameAttribute("MajorTickMarkStyle")
                    );
                // The minor tick-mark pair mirrors the major pair above. Each member string must
                // match a real RangeAxis property for the builder entry to apply.
                builder.AddCustomAttributes(type, "ShowMinorTickMarks",
                    new DescriptionAttribute(SR.GetString("RangeAxis_ShowMinorTickMarks_Property")), new DisplayNameAttribute("ShowMinorTickMarks")
                    );
                builder.AddCustomAttributes(type, "MinorTickMarkStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_MinorTickMarkStyle_Property")), new DisplayNameAttribute("MinorTickMarkStyle")
                    );
                builder.AddCustomAttributes(type, "AxisPaneStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_AxisPaneStyle_Property")), new DisplayNameAttribute("AxisPaneStyle")
                    );
                builder.AddCustomAttributes(type, "ShowLabels",
                    new DescriptionAttribute(SR.GetString("RangeAxis_ShowLabels_Property")), new DisplayNameAttribute("ShowLabels")
                    );
                builder.AddCustomAttributes(type, "LabelStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_LabelStyle_Property")), new DisplayNameAttribute("LabelStyle")
                    );
                builder.AddCustomAttributes(type, "PaneStyle",
                    new DescriptionAttribute(SR.GetString("RangeAxis_PaneStyle_Property")), new DisplayNameAttribute("PaneStyle")
                    );
                // ActualUnit is also registered on PreviewAxis and TimelineAxis. Each registration
                // uses its own type and key, so changing one description leaves the other two
                // untouched.
                builder.AddCustomAttributes(type, "ActualUnit",
                    new DescriptionAttribute(SR.GetString("RangeAxis_ActualUnit_Property")), new DisplayNameAttribute("ActualUnit")
                    );

                // Every panel type in this file uses the constant-false browsable expression:
                // TickMarksPanel, GridLinesPanel, LabelsPanel, EventTitlesPanel, AxisEventsPanel
                // and StripesPanel. Only EventTitlesPanel also gets a property entry.
                type = assembly.GetType("Synetors.Controls.Timelines.TickMarksPanel");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                // EventTitle appears in the toolbox under the shared supporting category, subject
                // to the same designtime and non-empty-string test, and has one described
                // property, LineStyle.
                type = assembly.GetType("Synetors.Controls.Timelines.EventTitle");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "LineStyle",
                    new DescriptionAttribute(SR.GetString("EventTitle_LineStyle_Property")), new DisplayNameAttribute("LineStyle")
                    );

                // MessageControl gets only the hidden toolbox flag and no property entries.
                // XamTimeline.MessageControlStyle further down is a separate property on the
                // timeline.
                type = assembly.GetType("Synetors.Controls.Timelines.MessageControl");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                type = assembly.GetType("Synetors.Controls.Timelines.GridLinesPanel");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                // DateTimeChangedEventArgs and NumericTimeChangedEventArgs are treated
                // identically: each is hidden and has one NewTime entry, keyed under its own type
                // prefix.
                type = assembly.GetType("Synetors.Controls.Timelines.DateTimeChangedEventArgs");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                // NewTime follows the same member-string and key convention, so it needs both
                // updated if the property is renamed.
                builder.AddCustomAttributes(type, "NewTime",
                    new DescriptionAttribute(SR.GetString("DateTimeChangedEventArgs_NewTime_Property")), new DisplayNameAttribute("NewTime")
                    );

                type = assembly.GetType("Synetors.Controls.Timelines.LabelsPanel");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                // Mark and Stripe each register a Unit property, keyed Mark_Unit_Property and
                // Stripe_Unit_Property. TimelineAxis.Unit later uses a third key,
                // TimelineAxis_Unit_Property.
                type = assembly.GetType("Synetors.Controls.Timelines.Mark");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "Unit",
                    new DescriptionAttribute(SR.GetString("Mark_Unit_Property")), new DisplayNameAttribute("Unit")
                    );

                // EventSpan, like EventPoint further down, is listed under the supporting category
                // but registers no properties.
                type = assembly.GetType("Synetors.Controls.Timelines.EventSpan");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // Here the comma ends the first argument line instead of starting the next one.
                // The attributes and their order are the same as in the other supporting-control
                // blocks.
                type = assembly.GetType("Synetors.Controls.Timelines.Stripe");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "Unit",
                    new DescriptionAttribute(SR.GetString("Stripe_Unit_Property")), new DisplayNameAttribute("Unit")
                    );

                // DateTimeEntry registers Time, Duration and EndTime with no StringConverter,
                // unlike EventControl's Time and Duration. Editing these three is therefore not
                // forced through StringConverter.
                type = assembly.GetType("Synetors.Controls.Timelines.DateTimeEntry");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "Time",
                    new DescriptionAttribute(SR.GetString("DateTimeEntry_Time_Property")), new DisplayNameAttribute("Time")
                    );
                builder.AddCustomAttributes(type, "Duration",
                    new DescriptionAttribute(SR.GetString("DateTimeEntry_Duration_Property")), new DisplayNameAttribute("Duration")
                    );
                // EndTime appears only on the two entry types, DateTimeEntry and NumericTimeEntry.
                // EventControl registers Time and Duration but no EndTime.
                builder.AddCustomAttributes(type, "EndTime",
                    new DescriptionAttribute(SR.GetString("DateTimeEntry_EndTime_Property")), new DisplayNameAttribute("EndTime")
                    );

                // EventEntry is hidden from the toolbox but carries nine property entries: three
                // text properties, four styles, and Series and Control.
                type = assembly.GetType("Synetors.Controls.Timelines.EventEntry");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                // Title, Details and ToolTip on EventEntry are string-converted. The four style
                // properties and Series and Control are not.
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("EventEntry_Title_Property")),
                    new DisplayNameAttribute("Title"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                builder.AddCustomAttributes(type, "Details",
                    new DescriptionAttribute(SR.GetString("EventEntry_Details_Property")),
                    new DisplayNameAttribute("Details"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                builder.AddCustomAttributes(type, "ToolTip",
                    new DescriptionAttribute(SR.GetString("EventEntry_ToolTip_Property")),
                    new DisplayNameAttribute("ToolTip"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                // The four style entries pair with XamTimeline-level and TimelineSeries-level
                // style properties of similar names. Each is keyed separately, so the description
                // texts are maintained independently.
                builder.AddCustomAttributes(type, "TitleStyle",
                    new DescriptionAttribute(SR.GetString("EventEntry_TitleStyle_Property")), new DisplayNameAttribute("TitleStyle")
                    );
                builder.AddCustomAttributes(type, "DetailsStyle",
                    new DescriptionAttribute(SR.GetString("EventEntry_DetailsStyle_Property")), new DisplayNameAttribute("DetailsStyle")
                    );
                builder.AddCustomAttributes(type, "PointStyle",
                    new DescriptionAttribute(SR.GetString("EventEntry_PointStyle_Property")), new DisplayNameAttribute("PointStyle")
                    );
                builder.AddCustomAttributes(type, "SpanStyle",
                    new DescriptionAttribute(SR.GetString("EventEntry_SpanStyle_Property")), new DisplayNameAttribute("SpanStyle")
                    );
                // Series and Control are member names on EventEntry. They are keyed separately
                // from XamTimeline.Series, so editing one description does not change the other.
                builder.AddCustomAttributes(type, "Series",
                    new DescriptionAttribute(SR.GetString("EventEntry_Series_Property")), new DisplayNameAttribute("Series")
                    );
                builder.AddCustomAttributes(type, "Control",
                    new DescriptionAttribute(SR.GetString("EventEntry_Control_Property")), new DisplayNameAttribute("Control")
                    );

                // PreviewAxis, NumericTimeAxis and DateTimeAxis are listed in the supporting
                // category. RangeAxis and TimelineAxis use the constant-false expression. Axis
                // types are therefore split between the two toolbox rules.
                type = assembly.GetType("Synetors.Controls.Timelines.PreviewAxis");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "ActualUnit",
                    new DescriptionAttribute(SR.GetString("PreviewAxis_ActualUnit_Property")), new DisplayNameAttribute("ActualUnit")
                    );

                // NumericTimeAxis and DateTimeAxis register parallel range properties:
                // SelectedTime, Minimum, Maximum, and their Actual and Visible forms. Only
                // DateTimeAxis adds UnitType and ActualUnitType.
                type = assembly.GetType("Synetors.Controls.Timelines.NumericTimeAxis");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "SelectedTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_SelectedTime_Property")), new DisplayNameAttribute("SelectedTime")
                    );
                builder.AddCustomAttributes(type, "Maximum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_Maximum_Property")), new DisplayNameAttribute("Maximum")
                    );
                builder.AddCustomAttributes(type, "Minimum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_Minimum_Property")), new DisplayNameAttribute("Minimum")
                    );
                // The Actual and Visible pairs each get their own description key. Adding another
                // range property means adding its member string and key in both axis blocks to
                // keep them parallel.
                builder.AddCustomAttributes(type, "ActualMinimum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_ActualMinimum_Property")), new DisplayNameAttribute("ActualMinimum")
                    );
                builder.AddCustomAttributes(type, "ActualMaximum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_ActualMaximum_Property")), new DisplayNameAttribute("ActualMaximum")
                    );
                builder.AddCustomAttributes(type, "VisibleMinimum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_VisibleMinimum_Property")), new DisplayNameAttribute("VisibleMinimum")
                    );
                builder.AddCustomAttributes(type, "VisibleMaximum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxis_VisibleMaximum_Property")), new DisplayNameAttribute("VisibleMaximum")
                    );

                // DraggingTool is hidden and registers no properties.
                type = assembly.GetType("Synetors.Controls.Timelines.DraggingTool");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                // Scene is listed in the supporting category with one property, SceneGridStyle.
                // XamTimeline.SceneStyle, registered later, is a different member on a different
                // type.
                type = assembly.GetType("Synetors.Controls.Timelines.Scene");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "SceneGridStyle",
                    new DescriptionAttribute(SR.GetString("Scene_SceneGridStyle_Property")), new DisplayNameAttribute("SceneGridStyle")
                    );

                // NumericTimeEntry mirrors DateTimeEntry: the same three member names and no
                // StringConverter, with keys prefixed NumericTimeEntry_.
                type = assembly.GetType("Synetors.Controls.Timelines.NumericTimeEntry");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "Time",
                    new DescriptionAttribute(SR.GetString("NumericTimeEntry_Time_Property")), new DisplayNameAttribute("Time")
                    );
                builder.AddCustomAttributes(type, "Duration",
                    new DescriptionAttribute(SR.GetString("NumericTimeEntry_Duration_Property")), new DisplayNameAttribute("Duration")
                    );
                builder.AddCustomAttributes(type, "EndTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeEntry_EndTime_Property")), new DisplayNameAttribute("EndTime")
                    );

                // EventTitlesPanel is the one panel with a property entry, Position.
                // TimelineSeries.Position further down is keyed separately.
                type = assembly.GetType("Synetors.Controls.Timelines.EventTitlesPanel");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "Position",
                    new DescriptionAttribute(SR.GetString("EventTitlesPanel_Position_Property")), new DisplayNameAttribute("Position")
                    );

                // This registers the EventTitleLayoutSettings type and three of its members.
                // XamTimeline's property of the same name is described separately in the next
                // region under the XamTimeline_ prefix.
                type = assembly.GetType("Synetors.Controls.Timelines.EventTitleLayoutSettings");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "HorizontalOffset",
                    new DescriptionAttribute(SR.GetString("EventTitleLayoutSettings_HorizontalOffset_Property")), new DisplayNameAttribute("HorizontalOffset")
                    );
                builder.AddCustomAttributes(type, "VerticalOffset",
                    new DescriptionAttribute(SR.GetString("EventTitleLayoutSettings_VerticalOffset_Property")), new DisplayNameAttribute("VerticalOffset")
                    );
                // Enabled, like the two offsets, gets only a description and display name; none of
                // the three layout settings is string-converted.
                builder.AddCustomAttributes(type, "Enabled",
                    new DescriptionAttribute(SR.GetString("EventTitleLayoutSettings_Enabled_Property")), new DisplayNameAttribute("Enabled")
                    );

                // AxisEventsPanel is hidden and has no property entries.
                type = assembly.GetType("Synetors.Controls.Timelines.AxisEventsPanel");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                // DateTimeSeries is the date/time counterpart of NumericTimeSeries above, with the
                // same three members under DateTimeSeries_ keys.
                type = assembly.GetType("Synetors.Controls.Timelines.DateTimeSeries");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "Entries",
                    new DescriptionAttribute(SR.GetString("DateTimeSeries_Entries_Property")), new DisplayNameAttribute("Entries")
                    );
                builder.AddCustomAttributes(type, "MinTime",
                    new DescriptionAttribute(SR.GetString("DateTimeSeries_MinTime_Property")), new DisplayNameAttribute("MinTime")
                    );
                builder.AddCustomAttributes(type, "MaxTime",
                    new DescriptionAttribute(SR.GetString("DateTimeSeries_MaxTime_Property")), new DisplayNameAttribute("MaxTime")
                    );

                // StripesPanel is hidden with no properties. The Stripes member registered on
                // TimelineAxis later is a property entry on TimelineAxis, not this type.
                type = assembly.GetType("Synetors.Controls.Timelines.StripesPanel");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                // Same shape as DateTimeChangedEventArgs: hidden, with a single NewTime entry.
                type = assembly.GetType("Synetors.Controls.Timelines.NumericTimeChangedEventArgs");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "NewTime",
                    new DescriptionAttribute(SR.GetString("NumericTimeChangedEventArgs_NewTime_Property")), new DisplayNameAttribute("NewTime")
                    );

                // DateTimeAxis is the last type of the first region and follows the
                // supporting-control pattern, so it shares its category with PreviewAxis and
                // NumericTimeAxis.
                type = assembly.GetType("Synetors.Controls.Timelines.DateTimeAxis");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "SelectedTime",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_SelectedTime_Property")), new DisplayNameAttribute("SelectedTime")
                    );
                builder.AddCustomAttributes(type, "Maximum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_Maximum_Property")), new DisplayNameAttribute("Maximum")
                    );
                builder.AddCustomAttributes(type, "Minimum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_Minimum_Property")), new DisplayNameAttribute("Minimum")
                    );
                // UnitType and ActualUnitType exist only in the DateTimeAxis block. The numeric
                // axis registers no unit-type entries.
                builder.AddCustomAttributes(type, "UnitType",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_UnitType_Property")), new DisplayNameAttribute("UnitType")
                    );
                builder.AddCustomAttributes(type, "ActualUnitType",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_ActualUnitType_Property")), new DisplayNameAttribute("ActualUnitType")
                    );
                builder.AddCustomAttributes(type, "ActualMinimum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_ActualMinimum_Property")), new DisplayNameAttribute("ActualMinimum")
                    );
                builder.AddCustomAttributes(type, "ActualMaximum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_ActualMaximum_Property")), new DisplayNameAttribute("ActualMaximum")
                    );
                // VisibleMinimum and VisibleMaximum close the parallel range set shared with
                // NumericTimeAxis.
                builder.AddCustomAttributes(type, "VisibleMinimum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_VisibleMinimum_Property")), new DisplayNameAttribute("VisibleMinimum")
                    );
                builder.AddCustomAttributes(type, "VisibleMaximum",
                    new DescriptionAttribute(SR.GetString("DateTimeAxis_VisibleMaximum_Property")), new DisplayNameAttribute("VisibleMaximum")
                    );
#endregion

#region Define design-time attributes related to XamTimeline's properties

                // The rule here is the inverse of the supporting-control rule. In devenv.exe, true
                // || … gives true whatever the string is. In another host, the type is browsable
                // only when the XamWebTimelineAssetLibrary key yields a non-empty string. The
                // category comes from that same key, not from the supporting-controls key.
                type = assembly.GetType("Synetors.Controls.Timelines.XamTimeline");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(designtime || !String.IsNullOrEmpty(SR.GetString("XamWebTimelineAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineAssetLibrary"))                 
                    );

                // Called with the same builder and the XamTimeline type, before its property
                // entries, so anything it adds lands in the table created at the end. In this file
                // it is called only here and for XamTimelineAutomationPeer.
                Utility.AddTelemetryAttributes(builder, type);
                
                // Each XamTimeline property in this block gets a CategoryAttributeAnalytics built
                // from the XamTimeline_Properties text, the control assembly and the literal
                // "XamTimeline". CategoryAttributeAnalytics is used only on these properties and
                // on XamTimelineAutomationPeer.Timeline.
                builder.AddCustomAttributes(type, "Axis",
                    new DescriptionAttribute(SR.GetString("XamTimeline_Axis_Property")), 
                    new DisplayNameAttribute("Axis"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "PreviewAxis",
                    new DescriptionAttribute(SR.GetString("XamTimeline_PreviewAxis_Property")), 
                    new DisplayNameAttribute("PreviewAxis"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                // Series also receives a NewItemTypesAttribute later in AddCustomAttributes. That
                // is added to the same type and member after this description, display name and
                // category.
                builder.AddCustomAttributes(type, "Series",
                    new DescriptionAttribute(SR.GetString("XamTimeline_Series_Property")), 
                    new DisplayNameAttribute("Series"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                // Title and LegendTitle are the only XamTimeline properties given a
                // StringConverter. The rest carry a description, display name and category only.
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("XamTimeline_Title_Property")), 
                    new DisplayNameAttribute("Title"),
                    new TypeConverterAttribute(typeof(StringConverter)),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "TitleStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_TitleStyle_Property")), 
                    new DisplayNameAttribute("TitleStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "LegendStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_LegendStyle_Property")), 
                    new DisplayNameAttribute("LegendStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                // LegendTitle is string-converted like Title. TimelineLegend.Title further down is
                // a separate member with its own key.
                builder.AddCustomAttributes(type, "LegendTitle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_LegendTitle_Property")), 
                    new DisplayNameAttribute("LegendTitle"),
                    new TypeConverterAttribute(typeof(StringConverter)),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "ZoombarStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_ZoombarStyle_Property")), 
                    new DisplayNameAttribute("ZoombarStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "SceneStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_SceneStyle_Property")), 
                    new DisplayNameAttribute("SceneStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "MessageControlStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_MessageControlStyle_Property")), 
                    new DisplayNameAttribute("MessageControlStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                // Each member string here names its own XamTimeline property and needs its own
                // XamTimeline_<name>_Property key. Copying a block for a new style property means
                // changing all three occurrences of the name.
                builder.AddCustomAttributes(type, "EventTitleTopStyle", 
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventTitleTopStyle_Property")), 
                    new DisplayNameAttribute("EventTitleTopStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "EventTitleBottomStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventTitleBottomStyle_Property")), 
                    new DisplayNameAttribute("EventTitleBottomStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "EventSpanTopStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventSpanTopStyle_Property")), 
                    new DisplayNameAttribute("EventSpanTopStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "EventSpanBottomStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventSpanBottomStyle_Property")), 
                    new DisplayNameAttribute("EventSpanBottomStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                // EventDetailsBottomStyle is registered before EventDetailsTopStyle, the reverse
                // of the title and span pairs. Each call targets its own member, with its own key
                // and display name.
                builder.AddCustomAttributes(type, "EventDetailsBottomStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventDetailsBottomStyle_Property")), 
                    new DisplayNameAttribute("EventDetailsBottomStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "EventDetailsTopStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventDetailsTopStyle_Property")),
                    new DisplayNameAttribute("EventDetailsTopStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                builder.AddCustomAttributes(type, "EventPointStyle",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventPointStyle_Property")), 
                    new DisplayNameAttribute("EventPointStyle"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                // This is the property on XamTimeline. The EventTitleLayoutSettings type and its
                // members were registered in the first region.
                builder.AddCustomAttributes(type, "EventTitleLayoutSettings",
                    new DescriptionAttribute(SR.GetString("XamTimeline_EventTitleLayoutSettings_Property")), 
                    new DisplayNameAttribute("EventTitleLayoutSettings"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );
                // Zoombar and ZoombarStyle are distinct member strings with distinct keys. They
                // share the same category text as the other XamTimeline properties.
                builder.AddCustomAttributes(type, "Zoombar",
                    new DescriptionAttribute(SR.GetString("XamTimeline_Zoombar_Property")), 
                    new DisplayNameAttribute("Zoombar"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimeline_Properties"), assembly, "XamTimeline")
                    );

                // EventPoint follows the supporting-control pattern and, unlike XamTimeline's
                // properties in this region, gets no CategoryAttributeAnalytics.
                type = assembly.GetType("Synetors.Controls.Timelines.EventPoint");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // SpanStringFormatConverter is hidden by the constant-false expression and gets no
                // property entries.
                type = assembly.GetType("Synetors.Controls.Timelines.SpanStringFormatConverter");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                // LegendItem is in the supporting category with Fill and Stroke. Those names are
                // also registered on EventControl and TimelineSeries, each with its own key.
                type = assembly.GetType("Synetors.Controls.Timelines.LegendItem");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "Fill",
                    new DescriptionAttribute(SR.GetString("LegendItem_Fill_Property")), new DisplayNameAttribute("Fill")
                    );
                builder.AddCustomAttributes(type, "Stroke",
                    new DescriptionAttribute(SR.GetString("LegendItem_Stroke_Property")), new DisplayNameAttribute("Stroke")
                    );

                // AxisLabel registers FormattedText and StringFormat, then eight unit-specific
                // formats from Years through Milliseconds. Each is a separate member string with a
                // matching AxisLabel_ key.
                type = assembly.GetType("Synetors.Controls.Timelines.AxisLabel");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "FormattedText",
                    new DescriptionAttribute(SR.GetString("AxisLabel_FormattedText_Property")), new DisplayNameAttribute("FormattedText")
                    );
                builder.AddCustomAttributes(type, "StringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_StringFormat_Property")), new DisplayNameAttribute("StringFormat")
                    );
                // The unit formats run from the largest unit to the smallest. Each call stands
                // alone, so a missing or renamed unit property affects only its own entry.
                builder.AddCustomAttributes(type, "YearsUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_YearsUnitStringFormat_Property")), new DisplayNameAttribute("YearsUnitStringFormat")
                    );
                builder.AddCustomAttributes(type, "MonthsUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_MonthsUnitStringFormat_Property")), new DisplayNameAttribute("MonthsUnitStringFormat")
                    );
                builder.AddCustomAttributes(type, "WeeksUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_WeeksUnitStringFormat_Property")), new DisplayNameAttribute("WeeksUnitStringFormat")
                    );
                builder.AddCustomAttributes(type, "DaysUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_DaysUnitStringFormat_Property")), new DisplayNameAttribute("DaysUnitStringFormat")
                    );
                builder.AddCustomAttributes(type, "HoursUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_HoursUnitStringFormat_Property")), new DisplayNameAttribute("HoursUnitStringFormat")
                    );
                builder.AddCustomAttributes(type, "MinutesUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_MinutesUnitStringFormat_Property")), new DisplayNameAttribute("MinutesUnitStringFormat")
                    );
                builder.AddCustomAttributes(type, "SecondsUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_SecondsUnitStringFormat_Property")), new DisplayNameAttribute("SecondsUnitStringFormat")
                    );
                builder.AddCustomAttributes(type, "MillisecondsUnitStringFormat",
                    new DescriptionAttribute(SR.GetString("AxisLabel_MillisecondsUnitStringFormat_Property")), new DisplayNameAttribute("MillisecondsUnitStringFormat")
                    );

                // AxisPane is in the supporting category with no property entries.
                // RangeAxis.AxisPaneStyle, registered earlier, is a member on RangeAxis.
                type = assembly.GetType("Synetors.Controls.Timelines.AxisPane");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );

                // TimelineSeries is hidden but has twelve property entries. Only Title and
                // DataSource are string-converted.
                type = assembly.GetType("Synetors.Controls.Timelines.TimelineSeries");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_Title_Property")),
                    new DisplayNameAttribute("Title"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                builder.AddCustomAttributes(type, "Fill",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_Fill_Property")), new DisplayNameAttribute("Fill")
                    );
                builder.AddCustomAttributes(type, "HollowFill",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_HollowFill_Property")), new DisplayNameAttribute("HollowFill")
                    );
                builder.AddCustomAttributes(type, "Stroke",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_Stroke_Property")), new DisplayNameAttribute("Stroke")
                    );
                // Position here is keyed TimelineSeries_Position_Property, separate from
                // EventTitlesPanel.Position.
                builder.AddCustomAttributes(type, "Position",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_Position_Property")), new DisplayNameAttribute("Position")
                    );
                builder.AddCustomAttributes(type, "EventTitleStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_EventTitleStyle_Property")), new DisplayNameAttribute("EventTitleStyle")
                    );
                builder.AddCustomAttributes(type, "EventDetailsStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_EventDetailsStyle_Property")), new DisplayNameAttribute("EventDetailsStyle")
                    );
                builder.AddCustomAttributes(type, "EventPointStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_EventPointStyle_Property")), new DisplayNameAttribute("EventPointStyle")
                    );
                builder.AddCustomAttributes(type, "EventSpanStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_EventSpanStyle_Property")), new DisplayNameAttribute("EventSpanStyle")
                    );
                builder.AddCustomAttributes(type, "LegendItemStyle",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_LegendItemStyle_Property")), new DisplayNameAttribute("LegendItemStyle")
                    );
                // DataMapping gets no converter attribute, while DataSource, just below, gets
                // StringConverter.
                builder.AddCustomAttributes(type, "DataMapping",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_DataMapping_Property")), new DisplayNameAttribute("DataMapping")
                    );
                // With StringConverter, the property grid edits DataSource through string
                // conversion, as it does for the Title and Details entries elsewhere.
                builder.AddCustomAttributes(type, "DataSource",
                    new DescriptionAttribute(SR.GetString("TimelineSeries_DataSource_Property")),
                    new DisplayNameAttribute("DataSource"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );

                // TimelineLegend is in the supporting category. Its Title is string-converted, and
                // its two style properties get descriptions only.
                type = assembly.GetType("Synetors.Controls.Timelines.TimelineLegend");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary"))
                    );
                builder.AddCustomAttributes(type, "Title",
                    new DescriptionAttribute(SR.GetString("TimelineLegend_Title_Property")),
                    new DisplayNameAttribute("Title"),
                    new TypeConverterAttribute(typeof(StringConverter))
                    );
                builder.AddCustomAttributes(type, "TitleStyle",
                    new DescriptionAttribute(SR.GetString("TimelineLegend_TitleStyle_Property")), new DisplayNameAttribute("TitleStyle")
                    );
                builder.AddCustomAttributes(type, "LegendItemStyle",
                    new DescriptionAttribute(SR.GetString("TimelineLegend_LegendItemStyle_Property")), new DisplayNameAttribute("LegendItemStyle")
                    );

                // TimelineAxis is hidden, while its NumericTimeAxis and DateTimeAxis counterparts
                // are listed in the supporting category. Its twelve entries cover range behaviour,
                // unit, grid lines, thumb, stripes and ActualUnit.
                type = assembly.GetType("Synetors.Controls.Timelines.TimelineAxis");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                // AutoRange, ScrollScale and ScrollPosition are the first TimelineAxis entries.
                // They are keyed under the TimelineAxis_ prefix, distinct from the range members
                // on the derived-looking axis blocks above.
                builder.AddCustomAttributes(type, "AutoRange",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_AutoRange_Property")), new DisplayNameAttribute("AutoRange")
                    );
                builder.AddCustomAttributes(type, "ScrollScale",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ScrollScale_Property")), new DisplayNameAttribute("ScrollScale")
                    );
                builder.AddCustomAttributes(type, "ScrollPosition",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ScrollPosition_Property")), new DisplayNameAttribute("ScrollPosition")
                    );
                builder.AddCustomAttributes(type, "Unit",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_Unit_Property")), new DisplayNameAttribute("Unit")
                    );
                // Grid-line flags and styles come in major and minor pairs, matching the tick-mark
                // pairs on RangeAxis but keyed under TimelineAxis_.
                builder.AddCustomAttributes(type, "ShowMajorGridLines",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ShowMajorGridLines_Property")), new DisplayNameAttribute("ShowMajorGridLines")
                    );
                builder.AddCustomAttributes(type, "MajorGridLineStyle",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_MajorGridLineStyle_Property")), new DisplayNameAttribute("MajorGridLineStyle")
                    );
                builder.AddCustomAttributes(type, "ShowMinorGridLines",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ShowMinorGridLines_Property")), new DisplayNameAttribute("ShowMinorGridLines")
                    );
                builder.AddCustomAttributes(type, "MinorGridLineStyle",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_MinorGridLineStyle_Property")), new DisplayNameAttribute("MinorGridLineStyle")
                    );
                builder.AddCustomAttributes(type, "ShowThumb",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ShowThumb_Property")), new DisplayNameAttribute("ShowThumb")
                    );
                builder.AddCustomAttributes(type, "ThumbStyle",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ThumbStyle_Property")), new DisplayNameAttribute("ThumbStyle")
                    );
                // Stripes is a member on TimelineAxis. The Stripe and StripesPanel types were
                // registered separately above.
                builder.AddCustomAttributes(type, "Stripes",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_Stripes_Property")), new DisplayNameAttribute("Stripes")
                    );
                builder.AddCustomAttributes(type, "ActualUnit",
                    new DescriptionAttribute(SR.GetString("TimelineAxis_ActualUnit_Property")), new DisplayNameAttribute("ActualUnit")
                    );

                // TimelineSeriesCollection is hidden and has one Range entry, the last
                // registration in this region.
                type = assembly.GetType("Synetors.Controls.Timelines.TimelineSeriesCollection");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "Range",
                    new DescriptionAttribute(SR.GetString("TimelineSeriesCollection_Range_Property")), new DisplayNameAttribute("Range")
                    );
#endregion

#region Define design-time attributes related to XamTimeline's AutomationPeer properties

                // The automation peer types live in the AutomationPeers sub-namespace, so their
                // full names must include it. Otherwise GetType returns null for them.
                type = assembly.GetType("Synetors.Controls.Timelines.AutomationPeers.XamTimelineAutomationPeer");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );

                // The second and final Utility.AddTelemetryAttributes call, here for
                // XamTimelineAutomationPeer, again before that type's property entry.
                Utility.AddTelemetryAttributes(builder, type);

                // Uses CategoryAttributeAnalytics with the XamTimelineAutomationPeer_Properties
                // text and the literal "XamTimelineAutomationPeer". It is the only
                // CategoryAttributeAnalytics in this file outside the XamTimeline block.
                builder.AddCustomAttributes(type, "Timeline",
                    new DescriptionAttribute(SR.GetString("XamTimelineAutomationPeer_Timeline_Property")), 
                    new DisplayNameAttribute("Timeline"),
                    new CategoryAttributeAnalytics(SR.GetString("XamTimelineAutomationPeer_Properties"), assembly, "XamTimelineAutomationPeer")
                    );

                // DateTimeAxisAutomationPeer registers three members: Axis, IsReadOnly and Value.
                type = assembly.GetType("Synetors.Controls.Timelines.AutomationPeers.DateTimeAxisAutomationPeer");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "Axis",
                    new DescriptionAttribute(SR.GetString("DateTimeAxisAutomationPeer_Axis_Property")), new DisplayNameAttribute("Axis")
                    );
                builder.AddCustomAttributes(type, "IsReadOnly",
                    new DescriptionAttribute(SR.GetString("DateTimeAxisAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly")
                    );
                builder.AddCustomAttributes(type, "Value",
                    new DescriptionAttribute(SR.GetString("DateTimeAxisAutomationPeer_Value_Property")), new DisplayNameAttribute("Value")
                    );

                // NumericTimeAxisAutomationPeer registers Axis, IsReadOnly and Value like the
                // date/time peer, and adds LargeChange, Minimum, Maximum and SmallChange.
                type = assembly.GetType("Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer");
                builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!designtime && !String.IsNullOrEmpty(""))
                    );
                builder.AddCustomAttributes(type, "Axis",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_Axis_Property")), new DisplayNameAttribute("Axis")
                    );
                builder.AddCustomAttributes(type, "IsReadOnly",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly")
                    );
                // LargeChange and SmallChange appear only on the numeric peer, each keyed under
                // the NumericTimeAxisAutomationPeer_ prefix.
                builder.AddCustomAttributes(type, "LargeChange",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_LargeChange_Property")), new DisplayNameAttribute("LargeChange")
                    );
                builder.AddCustomAttributes(type, "Minimum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_Minimum_Property")), new DisplayNameAttribute("Minimum")
                    );
                builder.AddCustomAttributes(type, "Maximum",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_Maximum_Property")), new DisplayNameAttribute("Maximum")
                    );
                builder.AddCustomAttributes(type, "SmallChange",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_SmallChange_Property")), new DisplayNameAttribute("SmallChange")
                    );
                // Value is the last entry added in the getter before AddCustomAttributes runs and
                // the table is created.
                builder.AddCustomAttributes(type, "Value",
                    new DescriptionAttribute(SR.GetString("NumericTimeAxisAutomationPeer_Value_Property")), new DisplayNameAttribute("Value")
                    );
#endregion

                // Add custom attributes for XamTimeline
                AddCustomAttributes(builder);
                
                // Return AttributeTable
                return builder.CreateTable();
            }
        }

        /// <summary>
        /// Adds NewItemTypesAttribute to XamTimeline's Series and Axis on the builder passed in. It
        /// uses typeof(XamTimeline) and the series and axis types directly, not name lookups, so
        /// these references are checked at compile time. It must run before CreateTable for its
        /// entries to reach the returned table.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            #region Define XamTimeline - Providing The "CollectionEditor" Attributes
            // Provide NewItemTypes for the Series and Axis properties
            // so the numeric and date/time types show in the drop-down menu.
            builder.AddCustomAttributes(typeof (XamTimeline), "Series", new NewItemTypesAttribute(
                typeof (NumericTimeSeries),
                typeof (DateTimeSeries)
            ));
            
            // Axis offers NumericTimeAxis and DateTimeAxis as new-item types, the same two axis
            // kinds registered in the supporting category earlier. Series offers NumericTimeSeries
            // and DateTimeSeries, both of which were hidden from the toolbox above.
            builder.AddCustomAttributes(typeof(XamTimeline), "Axis",
                new NewItemTypesAttribute(
                    typeof(NumericTimeAxis),
                    typeof(DateTimeAxis)
                ));
            #endregion
        }
    }
}
