/*
 * Builds the design-time attribute table that a WPF designer host reads through
 * IProvideAttributeTable for the gauge controls, so descriptions, display names, categories and
 * toolbox visibility are kept apart from the control types themselves. The single getter creates a
 * fresh AttributeTableBuilder on each read, checks whether the host process is devenv.exe, and
 * makes one RequestData call. It then walks a fixed list of type blocks. Each block looks a type
 * up by full name in the assembly that holds XamRadialGauge, sets its toolbox visibility, and
 * attaches attributes to its properties one member at a time. At the end a private helper adds one
 * collection attribute, and the builder is turned into the returned table.
 */
using System;
using System.Windows.Media;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Windows.Design.Metadata;

using Microsoft.Windows.Design.PropertyEditing;
using System.Windows.Media.Effects;
using Microsoft.Windows.Design.Policy;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;
using Synetors.Controls.Gauges;

namespace Synetors.Controls.GaugesDesign
{
    /// <summary>
    /// Holds no fields, so each AttributeTable it hands out depends only on the work the getter
    /// does on that read. No constructor is declared, so the compiler supplies a public
    /// parameterless one, which lets a host create an instance without arguments. The interface
    /// asks only for the AttributeTable property, and every piece of metadata below is produced
    /// inside that one getter.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {

        /// <summary>
        /// Adds the one attribute in the table that isn't a description, display name or category.
        /// It is called once, as the last step of the getter before CreateTable, and receives the
        /// same builder, so its entry joins the attributes already registered for
        /// XamBulletGraph.RangeBrushes. The call in the getter passes only the builder, so it binds
        /// to this private method and not to the builder's own AddCustomAttributes overloads.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // NewItemTypesAttribute with typeof(Brush) names Brush as the item type the designer
            // may offer when new entries are added to RangeBrushes. Only XamBulletGraph receives
            // it; the RangeBrushes members of XamLinearGauge and XamRadialGauge get just
            // description, display name and category. Here the type comes from a compile-time
            // typeof, while the getter finds XamBulletGraph by name in XamRadialGauge's assembly;
            // both must resolve to the same Type for the builder to file the two sets under one
            // member.
            builder.AddCustomAttributes(typeof(XamBulletGraph), "RangeBrushes", new NewItemTypesAttribute(typeof(Brush)));
        }

        /// <summary>
        /// The only member IProvideAttributeTable requires. Nothing is cached: every read repeats
        /// the process check, the RequestData call and the whole attribute build, and returns a
        /// newly built table. None of the steps is wrapped in try/catch, so an exception from any
        /// of them, the RequestData call included, ends the getter without returning a table.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // The order of steps follows the data: the process flag must exist before the first
            // ToolboxBrowsableAttribute is built, the assembly must be known before any lookup by
            // name, and the private helper runs just before CreateTable so that its attribute is
            // part of what gets built into the returned table.
            get
            {
                // String.Equals(string) compares ordinally and case-sensitively, so the flag is
                // true only when the main module of the current process is named exactly
                // "devenv.exe"; a module named "DEVENV.EXE", or any other host process, gives
                // false. The flag feeds every ToolboxBrowsableAttribute below: the three controls
                // combine it with OR, while the two range types, the tooltip data context and the
                // label handler and event-args types combine its negation with AND.
                bool isOfflineVSDesigner = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

                // One builder collects everything for this read. Calls to AddCustomAttributes for
                // the same type or the same member name add to what that entry already holds,
                // which is how the description, display name and category set for
                // XamBulletGraph.RangeBrushes and the later NewItemTypesAttribute end up on the
                // same member.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                

                // Reused by every block: each block reassigns it from ourAssembly.GetType before
                // its first AddCustomAttributes call. A new block that skipped the reassignment
                // would attach its toolbox attribute and property attributes to whichever type the
                // previous block had looked up.
                Type type;
                // XamRadialGauge serves here only as an anchor for reaching its assembly. Every
                // later type lookup goes through that assembly, so all the types named below must
                // be compiled into the same assembly as XamRadialGauge to be found.
                type = typeof(XamRadialGauge);
                // Assembly.GetType(string), called without a throwOnError argument, returns null
                // for a name it can't find, so each full name string below, namespace plus type
                // name exactly as declared, has to match a type in this assembly. The same
                // ourAssembly is also handed to RequestData and to every
                // CategoryAttributeAnalytics instance built below.
                Assembly ourAssembly = type.Assembly;
                // Runs on every read of the property, before the first attribute is added, with
                // the assembly and the fixed label "Read attributes". It sits outside any
                // try/catch, so if it throws, no table is built or returned on that read.
                Utility.SendWebRequest(new RequestData(ourAssembly, "Read attributes"));


                // Synetors.Controls.Gauges.XamBulletGraph
                type = ourAssembly.GetType("Synetors.Controls.Gauges.XamBulletGraph");
                // ToolboxBrowsableAttribute decides whether the designer offers the type in its
                // toolbox. For the three controls, XamBulletGraph, XamLinearGauge and
                // XamRadialGauge, the process flag is combined with OR, so inside devenv.exe the
                // value is true whatever the second operand gives; outside devenv.exe the value
                // depends only on that second operand.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isOfflineVSDesigner || !String.IsNullOrEmpty("")));
                // Receives the same builder and the current type, so whatever it registers lands
                // in this table next to the attributes added here. It runs for the three controls
                // and the two range types; LinearGraphTooltipDataContext and the four label
                // handler and event-args types get no such call.
                Utility.AddTelemetryAttributes(builder, type);
                // Every property line follows one pattern, traced here for Animating: member name
                // "Animating"; description text from
                // SR.GetString("XamBulletGraph_Animating_Property"); display name "Animating"; and
                // a CategoryAttributeAnalytics built from
                // SR.GetString("XamBulletGraph_Properties"), ourAssembly and the string
                // "XamBulletGraph". Renaming a property therefore means changing the member
                // string, the display string and the description key together, along with whatever
                // entry the key refers to.
                builder.AddCustomAttributes(type, "Animating", new DescriptionAttribute(SR.GetString("XamBulletGraph_Animating_Property")), new DisplayNameAttribute("Animating"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                // The CategoryAttributeAnalytics arguments are identical on every XamBulletGraph
                // line, so all its properties get the same category key, assembly and type name;
                // only the member name, the display name and the description key change from line
                // to line.
                builder.AddCustomAttributes(type, "TransitionProgress", new DescriptionAttribute(SR.GetString("XamBulletGraph_TransitionProgress_Property")), new DisplayNameAttribute("TransitionProgress"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "Orientation", new DescriptionAttribute(SR.GetString("XamBulletGraph_Orientation_Property")), new DisplayNameAttribute("Orientation"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "Ranges", new DescriptionAttribute(SR.GetString("XamBulletGraph_Ranges_Property")), new DisplayNameAttribute("Ranges"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                // RangeBrushes is registered a second time at the end of the getter, where the
                // private helper adds NewItemTypesAttribute(typeof(Brush)) to this same member;
                // the builder keeps both sets of attributes on XamBulletGraph.RangeBrushes.
                builder.AddCustomAttributes(type, "RangeBrushes", new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeBrushes_Property")), new DisplayNameAttribute("RangeBrushes"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "RangeOutlines", new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeOutlines_Property")), new DisplayNameAttribute("RangeOutlines"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "MinimumValue", new DescriptionAttribute(SR.GetString("XamBulletGraph_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ActualMinimumValue", new DescriptionAttribute(SR.GetString("XamBulletGraph_ActualMinimumValue_Property")), new DisplayNameAttribute("ActualMinimumValue"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "MaximumValue", new DescriptionAttribute(SR.GetString("XamBulletGraph_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                // TargetValue and the TargetValue members further down belong to this control
                // only; neither linear gauge nor radial gauge registers members with that prefix,
                // so their keys exist only under the "XamBulletGraph_" prefix.
                builder.AddCustomAttributes(type, "TargetValue", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValue_Property")), new DisplayNameAttribute("TargetValue"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "Value", new DescriptionAttribute(SR.GetString("XamBulletGraph_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ValueName", new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueName_Property")), new DisplayNameAttribute("ValueName"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "RangeInnerExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeInnerExtent_Property")), new DisplayNameAttribute("RangeInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "RangeOuterExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeOuterExtent_Property")), new DisplayNameAttribute("RangeOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ValueInnerExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueInnerExtent_Property")), new DisplayNameAttribute("ValueInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ValueOuterExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueOuterExtent_Property")), new DisplayNameAttribute("ValueOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "Interval", new DescriptionAttribute(SR.GetString("XamBulletGraph_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TicksPostInitial", new DescriptionAttribute(SR.GetString("XamBulletGraph_TicksPostInitial_Property")), new DisplayNameAttribute("TicksPostInitial"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TicksPreTerminal", new DescriptionAttribute(SR.GetString("XamBulletGraph_TicksPreTerminal_Property")), new DisplayNameAttribute("TicksPreTerminal"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "LabelInterval", new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelInterval_Property")), new DisplayNameAttribute("LabelInterval"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "LabelExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelExtent_Property")), new DisplayNameAttribute("LabelExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "LabelsPostInitial", new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelsPostInitial_Property")), new DisplayNameAttribute("LabelsPostInitial"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "LabelsPreTerminal", new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelsPreTerminal_Property")), new DisplayNameAttribute("LabelsPreTerminal"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "MinorTickCount", new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickCount_Property")), new DisplayNameAttribute("MinorTickCount"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TickStartExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_TickStartExtent_Property")), new DisplayNameAttribute("TickStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TickEndExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_TickEndExtent_Property")), new DisplayNameAttribute("TickEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TickStrokeThickness", new DescriptionAttribute(SR.GetString("XamBulletGraph_TickStrokeThickness_Property")), new DisplayNameAttribute("TickStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TickBrush", new DescriptionAttribute(SR.GetString("XamBulletGraph_TickBrush_Property")), new DisplayNameAttribute("TickBrush"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "FontBrush", new DescriptionAttribute(SR.GetString("XamBulletGraph_FontBrush_Property")), new DisplayNameAttribute("FontBrush"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ValueBrush", new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueBrush_Property")), new DisplayNameAttribute("ValueBrush"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ValueOutline", new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueOutline_Property")), new DisplayNameAttribute("ValueOutline"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ValueStrokeThickness", new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueStrokeThickness_Property")), new DisplayNameAttribute("ValueStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "MinorTickStartExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickStartExtent_Property")), new DisplayNameAttribute("MinorTickStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "MinorTickEndExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickEndExtent_Property")), new DisplayNameAttribute("MinorTickEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "MinorTickStrokeThickness", new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickStrokeThickness_Property")), new DisplayNameAttribute("MinorTickStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "MinorTickBrush", new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickBrush_Property")), new DisplayNameAttribute("MinorTickBrush"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "IsScaleInverted", new DescriptionAttribute(SR.GetString("XamBulletGraph_IsScaleInverted_Property")), new DisplayNameAttribute("IsScaleInverted"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "BackingBrush", new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingBrush_Property")), new DisplayNameAttribute("BackingBrush"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "BackingOutline", new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingOutline_Property")), new DisplayNameAttribute("BackingOutline"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "BackingStrokeThickness", new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingStrokeThickness_Property")), new DisplayNameAttribute("BackingStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "BackingInnerExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingInnerExtent_Property")), new DisplayNameAttribute("BackingInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "BackingOuterExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingOuterExtent_Property")), new DisplayNameAttribute("BackingOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ScaleStartExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_ScaleStartExtent_Property")), new DisplayNameAttribute("ScaleStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ScaleEndExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_ScaleEndExtent_Property")), new DisplayNameAttribute("ScaleEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TargetValueBrush", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueBrush_Property")), new DisplayNameAttribute("TargetValueBrush"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TargetValueBreadth", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueBreadth_Property")), new DisplayNameAttribute("TargetValueBreadth"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TargetValueInnerExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueInnerExtent_Property")), new DisplayNameAttribute("TargetValueInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TargetValueOuterExtent", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueOuterExtent_Property")), new DisplayNameAttribute("TargetValueOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TargetValueOutline", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueOutline_Property")), new DisplayNameAttribute("TargetValueOutline"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TargetValueStrokeThickness", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueStrokeThickness_Property")), new DisplayNameAttribute("TargetValueStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "LabelFormat", new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelFormat_Property")), new DisplayNameAttribute("LabelFormat"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "Title", new DescriptionAttribute(SR.GetString("XamBulletGraph_Title_Property")), new DisplayNameAttribute("Title"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "Subtitle", new DescriptionAttribute(SR.GetString("XamBulletGraph_Subtitle_Property")), new DisplayNameAttribute("Subtitle"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TitlesPosition", new DescriptionAttribute(SR.GetString("XamBulletGraph_TitlesPosition_Property")), new DisplayNameAttribute("TitlesPosition"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TitleStyle", new DescriptionAttribute(SR.GetString("XamBulletGraph_TitleStyle_Property")), new DisplayNameAttribute("TitleStyle"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "SubtitleStyle", new DescriptionAttribute(SR.GetString("XamBulletGraph_SubtitleStyle_Property")), new DisplayNameAttribute("SubtitleStyle"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TitlesHorizontalRatio", new DescriptionAttribute(SR.GetString("XamBulletGraph_TitlesHorizontalRatio_Property")), new DisplayNameAttribute("TitlesHorizontalRatio"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TransitionDuration", new DescriptionAttribute(SR.GetString("XamBulletGraph_TransitionDuration_Property")), new DisplayNameAttribute("TransitionDuration"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ShowToolTipTimeout", new DescriptionAttribute(SR.GetString("XamBulletGraph_ShowToolTipTimeout_Property")), new DisplayNameAttribute("ShowToolTipTimeout"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "RangeToolTipFormatter", new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeToolTipFormatter_Property")), new DisplayNameAttribute("RangeToolTipFormatter"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ValueToolTipFormatter", new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueToolTipFormatter_Property")), new DisplayNameAttribute("ValueToolTipFormatter"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TargetValueToolTipFormatter", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueToolTipFormatter_Property")), new DisplayNameAttribute("TargetValueToolTipFormatter"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "RangeToolTip", new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeToolTip_Property")), new DisplayNameAttribute("RangeToolTip"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ValueToolTip", new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueToolTip_Property")), new DisplayNameAttribute("ValueToolTip"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "TargetValueToolTip", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueToolTip_Property")), new DisplayNameAttribute("TargetValueToolTip"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "ShowToolTip", new DescriptionAttribute(SR.GetString("XamBulletGraph_ShowToolTip_Property")), new DisplayNameAttribute("ShowToolTip"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));
                // Closes the XamBulletGraph block. The order of members inside a block has no
                // effect on the table, since each call names its member explicitly, so a new
                // property line can go anywhere before the next type is looked up.
                builder.AddCustomAttributes(type, "TargetValueName", new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueName_Property")), new DisplayNameAttribute("TargetValueName"), new CategoryAttributeAnalytics( SR.GetString("XamBulletGraph_Properties"), ourAssembly, "XamBulletGraph"));


                // Synetors.Controls.Gauges.XamLinearGraphRange
                type = ourAssembly.GetType("Synetors.Controls.Gauges.XamLinearGraphRange");
                // For the range type the flag is negated and combined with AND, so inside
                // devenv.exe the value is always false and XamLinearGraphRange is not offered in
                // the toolbox; outside devenv.exe the result follows the second operand. This is
                // the reverse of the OR used for the three controls.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isOfflineVSDesigner && !String.IsNullOrEmpty("")));
                // Unlike the tooltip data context and the handler and event-args types, both range
                // types still get the telemetry call and category arguments, just as the three
                // controls do.
                Utility.AddTelemetryAttributes(builder, type);
                // Same pattern as the control blocks with keys prefixed "XamLinearGraphRange_":
                // Caption takes its description from "XamLinearGraphRange_Caption_Property" and
                // its category text from "XamLinearGraphRange_Properties", with
                // "XamLinearGraphRange" as the name passed to CategoryAttributeAnalytics.
                builder.AddCustomAttributes(type, "Caption", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_Caption_Property")), new DisplayNameAttribute("Caption"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                // Brush and Outline here are members of XamLinearGraphRange and use their own
                // keys, apart from the Brush and Outline of LinearGraphTooltipDataContext further
                // down, so the two types can show different description texts for members with the
                // same name.
                builder.AddCustomAttributes(type, "Brush", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_Brush_Property")), new DisplayNameAttribute("Brush"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                builder.AddCustomAttributes(type, "Outline", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_Outline_Property")), new DisplayNameAttribute("Outline"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                builder.AddCustomAttributes(type, "StartValue", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_StartValue_Property")), new DisplayNameAttribute("StartValue"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                builder.AddCustomAttributes(type, "EndValue", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_EndValue_Property")), new DisplayNameAttribute("EndValue"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                builder.AddCustomAttributes(type, "InnerStartExtent", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_InnerStartExtent_Property")), new DisplayNameAttribute("InnerStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                builder.AddCustomAttributes(type, "InnerEndExtent", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_InnerEndExtent_Property")), new DisplayNameAttribute("InnerEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                builder.AddCustomAttributes(type, "OuterStartExtent", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_OuterStartExtent_Property")), new DisplayNameAttribute("OuterStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                builder.AddCustomAttributes(type, "OuterEndExtent", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_OuterEndExtent_Property")), new DisplayNameAttribute("OuterEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));
                builder.AddCustomAttributes(type, "StrokeThickness", new DescriptionAttribute(SR.GetString("XamLinearGraphRange_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGraphRange_Properties"), ourAssembly, "XamLinearGraphRange"));


                // Synetors.Controls.Gauges.LinearGraphTooltipDataContext
                type = ourAssembly.GetType("Synetors.Controls.Gauges.LinearGraphTooltipDataContext");
                // Hidden from the toolbox inside devenv.exe by the same negated AND as the range
                // types. This type gets neither the telemetry call nor category arguments, unlike
                // every block above it.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isOfflineVSDesigner && !String.IsNullOrEmpty("")));
                // Only two attributes per property here: a description read through a
                // "LinearGraphTooltipDataContext_<Name>_Property" key and a display name equal to
                // the member name. With no CategoryAttributeAnalytics, none of these members
                // receives a category from this table.
                builder.AddCustomAttributes(type, "Item", new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Item_Property")), new DisplayNameAttribute("Item"));
                builder.AddCustomAttributes(type, "ItemName", new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_ItemName_Property")), new DisplayNameAttribute("ItemName"));
                builder.AddCustomAttributes(type, "Outline", new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Outline_Property")), new DisplayNameAttribute("Outline"));
                builder.AddCustomAttributes(type, "Brush", new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Brush_Property")), new DisplayNameAttribute("Brush"));
                builder.AddCustomAttributes(type, "Thickness", new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Thickness_Property")), new DisplayNameAttribute("Thickness"));
                builder.AddCustomAttributes(type, "Label", new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Label_Property")), new DisplayNameAttribute("Label"));


                // Synetors.Controls.Gauges.XamLinearGauge
                type = ourAssembly.GetType("Synetors.Controls.Gauges.XamLinearGauge");
                // XamLinearGauge is handled like XamBulletGraph: OR with the process flag, so it
                // is offered in the toolbox whenever the host is devenv.exe, then the telemetry
                // call, then one attribute line per property.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isOfflineVSDesigner || !String.IsNullOrEmpty("")));
                Utility.AddTelemetryAttributes(builder, type);
                // Many member names here match XamBulletGraph's (Animating, Orientation, Ranges
                // and others), but every key carries the "XamLinearGauge_" prefix, so each
                // control's members can have their own description texts, and all of this
                // control's members share the "XamLinearGauge_Properties" category argument.
                builder.AddCustomAttributes(type, "Animating", new DescriptionAttribute(SR.GetString("XamLinearGauge_Animating_Property")), new DisplayNameAttribute("Animating"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TransitionProgress", new DescriptionAttribute(SR.GetString("XamLinearGauge_TransitionProgress_Property")), new DisplayNameAttribute("TransitionProgress"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "Orientation", new DescriptionAttribute(SR.GetString("XamLinearGauge_Orientation_Property")), new DisplayNameAttribute("Orientation"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "Ranges", new DescriptionAttribute(SR.GetString("XamLinearGauge_Ranges_Property")), new DisplayNameAttribute("Ranges"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                // This RangeBrushes gets only description, display name and category; the
                // NewItemTypesAttribute added by the private helper goes to XamBulletGraph's
                // member alone.
                builder.AddCustomAttributes(type, "RangeBrushes", new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeBrushes_Property")), new DisplayNameAttribute("RangeBrushes"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "RangeOutlines", new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeOutlines_Property")), new DisplayNameAttribute("RangeOutlines"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "MinimumValue", new DescriptionAttribute(SR.GetString("XamLinearGauge_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ActualMinimumValue", new DescriptionAttribute(SR.GetString("XamLinearGauge_ActualMinimumValue_Property")), new DisplayNameAttribute("ActualMinimumValue"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "MaximumValue", new DescriptionAttribute(SR.GetString("XamLinearGauge_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "Value", new DescriptionAttribute(SR.GetString("XamLinearGauge_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                // The Needle members from here on exist in this block and in XamRadialGauge's, but
                // XamBulletGraph registers none; their keys use this control's prefix, so
                // "XamLinearGauge_NeedleShape_Property" and "XamRadialGauge_NeedleShape_Property"
                // are separate entries.
                builder.AddCustomAttributes(type, "NeedleShape", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleShape_Property")), new DisplayNameAttribute("NeedleShape"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleName", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleName_Property")), new DisplayNameAttribute("NeedleName"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "RangeInnerExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeInnerExtent_Property")), new DisplayNameAttribute("RangeInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ScaleInnerExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleInnerExtent_Property")), new DisplayNameAttribute("ScaleInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "RangeOuterExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeOuterExtent_Property")), new DisplayNameAttribute("RangeOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ScaleOuterExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleOuterExtent_Property")), new DisplayNameAttribute("ScaleOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleInnerExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleInnerExtent_Property")), new DisplayNameAttribute("NeedleInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleOuterExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOuterExtent_Property")), new DisplayNameAttribute("NeedleOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleInnerBaseWidth", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleInnerBaseWidth_Property")), new DisplayNameAttribute("NeedleInnerBaseWidth"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleOuterBaseWidth", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOuterBaseWidth_Property")), new DisplayNameAttribute("NeedleOuterBaseWidth"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleInnerPointWidth", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleInnerPointWidth_Property")), new DisplayNameAttribute("NeedleInnerPointWidth"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleOuterPointWidth", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOuterPointWidth_Property")), new DisplayNameAttribute("NeedleOuterPointWidth"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleInnerPointExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleInnerPointExtent_Property")), new DisplayNameAttribute("NeedleInnerPointExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleOuterPointExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOuterPointExtent_Property")), new DisplayNameAttribute("NeedleOuterPointExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "Interval", new DescriptionAttribute(SR.GetString("XamLinearGauge_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TicksPostInitial", new DescriptionAttribute(SR.GetString("XamLinearGauge_TicksPostInitial_Property")), new DisplayNameAttribute("TicksPostInitial"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TicksPreTerminal", new DescriptionAttribute(SR.GetString("XamLinearGauge_TicksPreTerminal_Property")), new DisplayNameAttribute("TicksPreTerminal"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "LabelInterval", new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelInterval_Property")), new DisplayNameAttribute("LabelInterval"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "LabelExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelExtent_Property")), new DisplayNameAttribute("LabelExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "LabelsPostInitial", new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelsPostInitial_Property")), new DisplayNameAttribute("LabelsPostInitial"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "LabelsPreTerminal", new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelsPreTerminal_Property")), new DisplayNameAttribute("LabelsPreTerminal"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "MinorTickCount", new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickCount_Property")), new DisplayNameAttribute("MinorTickCount"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TickStartExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_TickStartExtent_Property")), new DisplayNameAttribute("TickStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TickEndExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_TickEndExtent_Property")), new DisplayNameAttribute("TickEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TickStrokeThickness", new DescriptionAttribute(SR.GetString("XamLinearGauge_TickStrokeThickness_Property")), new DisplayNameAttribute("TickStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TickBrush", new DescriptionAttribute(SR.GetString("XamLinearGauge_TickBrush_Property")), new DisplayNameAttribute("TickBrush"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "FontBrush", new DescriptionAttribute(SR.GetString("XamLinearGauge_FontBrush_Property")), new DisplayNameAttribute("FontBrush"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleBrush", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleBrush_Property")), new DisplayNameAttribute("NeedleBrush"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleOutline", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOutline_Property")), new DisplayNameAttribute("NeedleOutline"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleStrokeThickness", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleStrokeThickness_Property")), new DisplayNameAttribute("NeedleStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "MinorTickStartExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickStartExtent_Property")), new DisplayNameAttribute("MinorTickStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "MinorTickEndExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickEndExtent_Property")), new DisplayNameAttribute("MinorTickEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "MinorTickStrokeThickness", new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickStrokeThickness_Property")), new DisplayNameAttribute("MinorTickStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "MinorTickBrush", new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickBrush_Property")), new DisplayNameAttribute("MinorTickBrush"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "IsScaleInverted", new DescriptionAttribute(SR.GetString("XamLinearGauge_IsScaleInverted_Property")), new DisplayNameAttribute("IsScaleInverted"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "BackingBrush", new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingBrush_Property")), new DisplayNameAttribute("BackingBrush"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "BackingOutline", new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingOutline_Property")), new DisplayNameAttribute("BackingOutline"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "BackingStrokeThickness", new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingStrokeThickness_Property")), new DisplayNameAttribute("BackingStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "BackingInnerExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingInnerExtent_Property")), new DisplayNameAttribute("BackingInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "BackingOuterExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingOuterExtent_Property")), new DisplayNameAttribute("BackingOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ScaleStartExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleStartExtent_Property")), new DisplayNameAttribute("ScaleStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ScaleEndExtent", new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleEndExtent_Property")), new DisplayNameAttribute("ScaleEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ScaleBrush", new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleBrush_Property")), new DisplayNameAttribute("ScaleBrush"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ScaleOutline", new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleOutline_Property")), new DisplayNameAttribute("ScaleOutline"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ScaleStrokeThickness", new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleStrokeThickness_Property")), new DisplayNameAttribute("ScaleStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "LabelFormat", new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelFormat_Property")), new DisplayNameAttribute("LabelFormat"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "Title", new DescriptionAttribute(SR.GetString("XamLinearGauge_Title_Property")), new DisplayNameAttribute("Title"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "Subtitle", new DescriptionAttribute(SR.GetString("XamLinearGauge_Subtitle_Property")), new DisplayNameAttribute("Subtitle"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TitlesPosition", new DescriptionAttribute(SR.GetString("XamLinearGauge_TitlesPosition_Property")), new DisplayNameAttribute("TitlesPosition"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TitleStyle", new DescriptionAttribute(SR.GetString("XamLinearGauge_TitleStyle_Property")), new DisplayNameAttribute("TitleStyle"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "SubtitleStyle", new DescriptionAttribute(SR.GetString("XamLinearGauge_SubtitleStyle_Property")), new DisplayNameAttribute("SubtitleStyle"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TitlesHorizontalRatio", new DescriptionAttribute(SR.GetString("XamLinearGauge_TitlesHorizontalRatio_Property")), new DisplayNameAttribute("TitlesHorizontalRatio"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "TransitionDuration", new DescriptionAttribute(SR.GetString("XamLinearGauge_TransitionDuration_Property")), new DisplayNameAttribute("TransitionDuration"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ShowToolTipTimeout", new DescriptionAttribute(SR.GetString("XamLinearGauge_ShowToolTipTimeout_Property")), new DisplayNameAttribute("ShowToolTipTimeout"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "RangeToolTipFormatter", new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeToolTipFormatter_Property")), new DisplayNameAttribute("RangeToolTipFormatter"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleToolTipFormatter", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleToolTipFormatter_Property")), new DisplayNameAttribute("NeedleToolTipFormatter"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "RangeToolTip", new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeToolTip_Property")), new DisplayNameAttribute("RangeToolTip"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "NeedleToolTip", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleToolTip_Property")), new DisplayNameAttribute("NeedleToolTip"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "ShowToolTip", new DescriptionAttribute(SR.GetString("XamLinearGauge_ShowToolTip_Property")), new DisplayNameAttribute("ShowToolTip"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                // Closes the XamLinearGauge block; as with the other blocks, each line names its
                // own member, so the position of a line within the block does not matter.
                builder.AddCustomAttributes(type, "NeedleBreadth", new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleBreadth_Property")), new DisplayNameAttribute("NeedleBreadth"), new CategoryAttributeAnalytics( SR.GetString("XamLinearGauge_Properties"), ourAssembly, "XamLinearGauge"));
                
                
                // Synetors.Controls.Gauges.XamRadialGauge
                type = ourAssembly.GetType("Synetors.Controls.Gauges.XamRadialGauge");
                // XamRadialGauge is the type whose assembly was taken at the top; looking it up
                // again by name in that same assembly yields the same Type. It is treated like the
                // other two controls: OR with the process flag, so it is offered inside
                // devenv.exe, then the telemetry call.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isOfflineVSDesigner || !String.IsNullOrEmpty("")));
                Utility.AddTelemetryAttributes(builder, type);
                // Keys here use the "XamRadialGauge_" prefix throughout. This block registers
                // angle, centre and oversweep members such as ScaleStartAngle, CenterX and
                // BackingOversweep that the two linear controls don't have, and its RangeBrushes,
                // like XamLinearGauge's, gets no NewItemTypesAttribute.
                builder.AddCustomAttributes(type, "RangeBrushes", new DescriptionAttribute(SR.GetString("XamRadialGauge_RangeBrushes_Property")), new DisplayNameAttribute("RangeBrushes"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "RangeOutlines", new DescriptionAttribute(SR.GetString("XamRadialGauge_RangeOutlines_Property")), new DisplayNameAttribute("RangeOutlines"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "MinimumValue", new DescriptionAttribute(SR.GetString("XamRadialGauge_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "MaximumValue", new DescriptionAttribute(SR.GetString("XamRadialGauge_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "Interval", new DescriptionAttribute(SR.GetString("XamRadialGauge_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "CenterX", new DescriptionAttribute(SR.GetString("XamRadialGauge_CenterX_Property")), new DisplayNameAttribute("CenterX"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "CenterY", new DescriptionAttribute(SR.GetString("XamRadialGauge_CenterY_Property")), new DisplayNameAttribute("CenterY"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "Value", new DescriptionAttribute(SR.GetString("XamRadialGauge_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "ScaleStartAngle", new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleStartAngle_Property")), new DisplayNameAttribute("ScaleStartAngle"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "ScaleEndAngle", new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleEndAngle_Property")), new DisplayNameAttribute("ScaleEndAngle"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "ScaleSweepDirection", new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleSweepDirection_Property")), new DisplayNameAttribute("ScaleSweepDirection"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "TransitionDuration", new DescriptionAttribute(SR.GetString("XamRadialGauge_TransitionDuration_Property")), new DisplayNameAttribute("TransitionDuration"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleBrush", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleBrush_Property")), new DisplayNameAttribute("NeedleBrush"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleOutline", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleOutline_Property")), new DisplayNameAttribute("NeedleOutline"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleStartExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleStartExtent_Property")), new DisplayNameAttribute("NeedleStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleEndExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleEndExtent_Property")), new DisplayNameAttribute("NeedleEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleShape", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleShape_Property")), new DisplayNameAttribute("NeedleShape"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleStartWidthRatio", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleStartWidthRatio_Property")), new DisplayNameAttribute("NeedleStartWidthRatio"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleEndWidthRatio", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleEndWidthRatio_Property")), new DisplayNameAttribute("NeedleEndWidthRatio"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleBaseFeatureWidthRatio", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleBaseFeatureWidthRatio_Property")), new DisplayNameAttribute("NeedleBaseFeatureWidthRatio"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleBaseFeatureExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleBaseFeatureExtent_Property")), new DisplayNameAttribute("NeedleBaseFeatureExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedlePointFeatureWidthRatio", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePointFeatureWidthRatio_Property")), new DisplayNameAttribute("NeedlePointFeatureWidthRatio"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedlePointFeatureExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePointFeatureExtent_Property")), new DisplayNameAttribute("NeedlePointFeatureExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedlePivotWidthRatio", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotWidthRatio_Property")), new DisplayNameAttribute("NeedlePivotWidthRatio"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedlePivotInnerWidthRatio", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotInnerWidthRatio_Property")), new DisplayNameAttribute("NeedlePivotInnerWidthRatio"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedlePivotShape", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotShape_Property")), new DisplayNameAttribute("NeedlePivotShape"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "ScaleStartExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleStartExtent_Property")), new DisplayNameAttribute("ScaleStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedlePivotBrush", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotBrush_Property")), new DisplayNameAttribute("NeedlePivotBrush"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedlePivotOutline", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotOutline_Property")), new DisplayNameAttribute("NeedlePivotOutline"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedleStrokeThickness", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleStrokeThickness_Property")), new DisplayNameAttribute("NeedleStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "NeedlePivotStrokeThickness", new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotStrokeThickness_Property")), new DisplayNameAttribute("NeedlePivotStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "ScaleEndExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleEndExtent_Property")), new DisplayNameAttribute("ScaleEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "LabelExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_LabelExtent_Property")), new DisplayNameAttribute("LabelExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "LabelInterval", new DescriptionAttribute(SR.GetString("XamRadialGauge_LabelInterval_Property")), new DisplayNameAttribute("LabelInterval"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "TickStartExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_TickStartExtent_Property")), new DisplayNameAttribute("TickStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "TickEndExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_TickEndExtent_Property")), new DisplayNameAttribute("TickEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "TickStrokeThickness", new DescriptionAttribute(SR.GetString("XamRadialGauge_TickStrokeThickness_Property")), new DisplayNameAttribute("TickStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "TickBrush", new DescriptionAttribute(SR.GetString("XamRadialGauge_TickBrush_Property")), new DisplayNameAttribute("TickBrush"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "FontBrush", new DescriptionAttribute(SR.GetString("XamRadialGauge_FontBrush_Property")), new DisplayNameAttribute("FontBrush"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "MinorTickStartExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickStartExtent_Property")), new DisplayNameAttribute("MinorTickStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "MinorTickEndExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickEndExtent_Property")), new DisplayNameAttribute("MinorTickEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "MinorTickStrokeThickness", new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickStrokeThickness_Property")), new DisplayNameAttribute("MinorTickStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "MinorTickBrush", new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickBrush_Property")), new DisplayNameAttribute("MinorTickBrush"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "MinorTickCount", new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickCount_Property")), new DisplayNameAttribute("MinorTickCount"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "ScaleBrush", new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleBrush_Property")), new DisplayNameAttribute("ScaleBrush"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "BackingBrush", new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingBrush_Property")), new DisplayNameAttribute("BackingBrush"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "BackingOutline", new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingOutline_Property")), new DisplayNameAttribute("BackingOutline"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "BackingStrokeThickness", new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingStrokeThickness_Property")), new DisplayNameAttribute("BackingStrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "BackingOuterExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingOuterExtent_Property")), new DisplayNameAttribute("BackingOuterExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "BackingOversweep", new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingOversweep_Property")), new DisplayNameAttribute("BackingOversweep"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "ScaleOversweep", new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleOversweep_Property")), new DisplayNameAttribute("ScaleOversweep"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "ScaleOversweepShape", new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleOversweepShape_Property")), new DisplayNameAttribute("ScaleOversweepShape"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "BackingCornerRadius", new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingCornerRadius_Property")), new DisplayNameAttribute("BackingCornerRadius"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "BackingInnerExtent", new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingInnerExtent_Property")), new DisplayNameAttribute("BackingInnerExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "BackingShape", new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingShape_Property")), new DisplayNameAttribute("BackingShape"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "Ranges", new DescriptionAttribute(SR.GetString("XamRadialGauge_Ranges_Property")), new DisplayNameAttribute("Ranges"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "RadiusMultiplier", new DescriptionAttribute(SR.GetString("XamRadialGauge_RadiusMultiplier_Property")), new DisplayNameAttribute("RadiusMultiplier"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "DuplicateLabelOmissionStrategy", new DescriptionAttribute(SR.GetString("XamRadialGauge_DuplicateLabelOmissionStrategy_Property")), new DisplayNameAttribute("DuplicateLabelOmissionStrategy"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));
                builder.AddCustomAttributes(type, "TransitionEasingFunction", new DescriptionAttribute(SR.GetString("XamRadialGauge_TransitionEasingFunction_Property")), new DisplayNameAttribute("TransitionEasingFunction"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGauge_Properties"), ourAssembly, "XamRadialGauge"));


                // Synetors.Controls.Gauges.FormatRadialGaugeLabelHandler
                type = ourAssembly.GetType("Synetors.Controls.Gauges.FormatRadialGaugeLabelHandler");
                // The label handler and event-args types get only a toolbox attribute, using the
                // negated AND, so inside devenv.exe none of them is offered; they receive no
                // telemetry call and no property attributes.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isOfflineVSDesigner && !String.IsNullOrEmpty("")));


                // Synetors.Controls.Gauges.FormatRadialGaugeLabelEventArgs
                type = ourAssembly.GetType("Synetors.Controls.Gauges.FormatRadialGaugeLabelEventArgs");
                // Same single attribute as the handler above; the full name must match the
                // declared type exactly for GetType to find it in this assembly.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isOfflineVSDesigner && !String.IsNullOrEmpty("")));


                // Synetors.Controls.Gauges.AlignRadialGaugeLabelHangler
                type = ourAssembly.GetType("Synetors.Controls.Gauges.AlignRadialGaugeLabelHangler");
                // The name string is passed exactly as the type is declared; GetType matches it
                // character for character, so it must stay in step with the declaration if that
                // ever changes.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isOfflineVSDesigner && !String.IsNullOrEmpty("")));


                // Synetors.Controls.Gauges.AlignRadialGaugeLabelEventArgs
                type = ourAssembly.GetType("Synetors.Controls.Gauges.AlignRadialGaugeLabelEventArgs");
                // Last of the four types that get only a toolbox attribute; like the others it is
                // hidden inside devenv.exe.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isOfflineVSDesigner && !String.IsNullOrEmpty("")));


                // Synetors.Controls.Gauges.XamRadialGaugeRange
                type = ourAssembly.GetType("Synetors.Controls.Gauges.XamRadialGaugeRange");
                // The second range type, treated like XamLinearGraphRange: negated AND for the
                // toolbox, so it is hidden inside devenv.exe, followed by the telemetry call and
                // category arguments like the controls.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isOfflineVSDesigner && !String.IsNullOrEmpty("")));
                Utility.AddTelemetryAttributes(builder, type);
                // Same member set as XamLinearGraphRange except Caption, which has no line in this
                // block; keys use the "XamRadialGaugeRange_" prefix, and "XamRadialGaugeRange" is
                // the name passed to CategoryAttributeAnalytics.
                builder.AddCustomAttributes(type, "Brush", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_Brush_Property")), new DisplayNameAttribute("Brush"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));
                builder.AddCustomAttributes(type, "Outline", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_Outline_Property")), new DisplayNameAttribute("Outline"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));
                builder.AddCustomAttributes(type, "StartValue", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_StartValue_Property")), new DisplayNameAttribute("StartValue"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));
                builder.AddCustomAttributes(type, "EndValue", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_EndValue_Property")), new DisplayNameAttribute("EndValue"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));
                builder.AddCustomAttributes(type, "InnerStartExtent", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_InnerStartExtent_Property")), new DisplayNameAttribute("InnerStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));
                builder.AddCustomAttributes(type, "InnerEndExtent", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_InnerEndExtent_Property")), new DisplayNameAttribute("InnerEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));
                builder.AddCustomAttributes(type, "OuterStartExtent", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_OuterStartExtent_Property")), new DisplayNameAttribute("OuterStartExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));
                builder.AddCustomAttributes(type, "OuterEndExtent", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_OuterEndExtent_Property")), new DisplayNameAttribute("OuterEndExtent"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));
                builder.AddCustomAttributes(type, "StrokeThickness", new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness"), new CategoryAttributeAnalytics( SR.GetString("XamRadialGaugeRange_Properties"), ourAssembly, "XamRadialGaugeRange"));

                // Runs after every type block, so the NewItemTypesAttribute joins the RangeBrushes
                // member already built up for XamBulletGraph; it has to stay before CreateTable so
                // that it is part of the returned table.
                AddCustomAttributes(builder);

                // CreateTable turns everything the builder collected into the AttributeTable
                // handed back to the host. The builder was created in this call, so each read of
                // the property gets its own separately built table.
                return builder.CreateTable();
            }
        }
    }
}
