/*
 * Builds a designer attribute table for the gauge and segmented-display types in the assembly that
 * holds LabelAddingEventArgs, and rebuilds it on every read of the AttributeTable property. The
 * getter first checks whether the host process is devenv.exe and calls a Utility helper once with
 * the assembly. It then walks a fixed list of full type names, resolving each by name and
 * attaching a ToolboxBrowsableAttribute, and for listed members it adds a description, a display
 * name and usually a CategoryAttributeAnalytics. All attributes collect in one
 * AttributeTableBuilder local to the call, and CreateTable runs only after the last block.
 */
using System;
using System.Text;


using System.Reflection;
using System.Diagnostics;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;
using Microsoft.Windows.Design.Features;
using System.Windows;

namespace Synetors.Controls.Charts.XamGaugeDesign
{
    /// <summary>
    /// Provides metadata store for the design assembly.
    /// </summary>
    class MetadataStore : Microsoft.Windows.Design.Metadata.IProvideAttributeTable
    {
        /// <summary>
        /// Gets the attribute table.
        /// </summary>
        /// <value>The attribute table.</value>
        public AttributeTable AttributeTable
        {
            // This getter implements the single member of IProvideAttributeTable that the designer
            // metadata loader reads. Nothing is cached in a field, so each read repeats the
            // process check, the Utility call and every registration below. Each read then returns
            // a table produced by a new builder, so two reads give two distinct AttributeTable
            // objects with the same contents. Every block below resolves a different type name, so
            // no block adds to attributes another block registered. A new type can be added as one
            // more block anywhere before CreateTable.
            get
            {
                // MainModule is the executable module of the current process, so the flag is true
                // only when this code runs in a process whose main module name is exactly
                // devenv.exe. String.Equals(string) compares ordinally and with case, so a name
                // that differs only in letter case leaves the flag false, as does any other host.
                // The flag is read only as an operand of the ToolboxBrowsableAttribute arguments
                // below. Under devenv.exe, any expression of the form !isDevEnv && x stops at its
                // first operand, so x is not evaluated there.
                bool isDevEnv = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

                // register metadata
                AttributeTableBuilder builder = new AttributeTableBuilder();

                // The compile-time typeof reference is only a way to reach the runtime control
                // assembly. The Type object is used just on the next line, and the first name
                // lookup below then overwrites the variable. From then on, type always holds
                // whichever type is being registered by the current block.
                Type type = typeof(Synetors.Controls.Charts.LabelAddingEventArgs);
                // Every later lookup goes through this one Assembly instance.
                // Assembly.GetType(string) with a full name returns null rather than throwing when
                // no type of that name exists in the assembly. A control that is renamed or moved
                // to another namespace is therefore not caught at compile time, as the typeof
                // above would be. Instead, type would simply be null when that block runs.
                Assembly assembly = type.Assembly;

                // This call runs once per read of the property, before any attribute is
                // registered. It receives the resolved assembly and a fixed label string, and its
                // effect is defined in Utility. It is not wrapped in a try block, so an exception
                // from it ends the getter before the builder holds anything, and no table is
                // returned for that read.
                Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));

                // SevenSegmentDigit
                type = assembly.GetType("Synetors.Controls.Charts.SevenSegmentDigit");
                // SevenSegmentDigit gets only a type-level entry: no toolbox category and no
                // member attributes. Like most blocks here, the ToolboxBrowsableAttribute argument
                // ANDs the negated devenv flag with a string test on a literal. Under devenv.exe
                // the left operand is false, so the type is marked not browsable there whatever
                // the right operand gives. Outside devenv.exe, the right operand alone decides the
                // value.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // SegmentedDigit
                type = assembly.GetType("Synetors.Controls.Charts.SegmentedDigit");
                // The type-level entry for SegmentedDigit uses the same browsable expression as
                // SevenSegmentDigit. Its member entries follow on the lines below, all attached to
                // the Type just resolved.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // Each member registration passes three attributes in one call for the member
                // named by the string. The first is a DescriptionAttribute whose text comes from
                // SR.GetString, with a key shaped TypeName_MemberName_Property. The second is a
                // DisplayNameAttribute equal to the member name. The third is a
                // CategoryAttributeAnalytics built from a category key, the assembly and the short
                // type name. The member is named only by this string, so the compiler cannot catch
                // a rename of the property in the control assembly.
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("SegmentedDigit_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics(SR.GetString("SegmentedDigit_Properties"), assembly, "SegmentedDigit"));
                builder.AddCustomAttributes(type, "TrailingDecimal", new System.ComponentModel.DescriptionAttribute(SR.GetString("SegmentedDigit_TrailingDecimal_Property")), new DisplayNameAttribute("TrailingDecimal"), new CategoryAttributeAnalytics(SR.GetString("SegmentedDigit_Properties"), assembly, "SegmentedDigit"));
                builder.AddCustomAttributes(type, "TrailingColon", new System.ComponentModel.DescriptionAttribute(SR.GetString("SegmentedDigit_TrailingColon_Property")), new DisplayNameAttribute("TrailingColon"), new CategoryAttributeAnalytics(SR.GetString("SegmentedDigit_Properties"), assembly, "SegmentedDigit"));
                builder.AddCustomAttributes(type, "TextForegroundUnlit", new System.ComponentModel.DescriptionAttribute(SR.GetString("SegmentedDigit_TextForegroundUnlit_Property")), new DisplayNameAttribute("TextForegroundUnlit"), new CategoryAttributeAnalytics(SR.GetString("SegmentedDigit_Properties"), assembly, "SegmentedDigit"));
                // All five SegmentedDigit members pass the same pair of CategoryAttributeAnalytics
                // arguments: the SegmentedDigit_Properties key and the label "SegmentedDigit". A
                // member added to this type should reuse both strings to match its siblings. Its
                // description key should follow the SegmentedDigit_Name_Property pattern.
                builder.AddCustomAttributes(type, "TextForeground", new System.ComponentModel.DescriptionAttribute(SR.GetString("SegmentedDigit_TextForeground_Property")), new DisplayNameAttribute("TextForeground"), new CategoryAttributeAnalytics(SR.GetString("SegmentedDigit_Properties"), assembly, "SegmentedDigit"));
                // LinearGaugeTickMarkGroup
                type = assembly.GetType("Synetors.Controls.Charts.LinearGaugeTickMarkGroup");
                // LinearGaugeTickMarkGroup is marked with the same browsable expression as the
                // other non-toolbox types. Its six member entries follow, in an order that differs
                // from the order used for RadialGaugeTickMarkGroup further down.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // The category key here is TickMarkGroup_Properties, not a key named after the
                // type. The same key is passed for GaugeTickMarkGroupBase,
                // BulletGraphTickMarkGroup, RadialGaugeTickMarkGroup and TickMark. The third
                // argument still names the concrete type: for example, "LinearGaugeTickMarkGroup"
                // here and "RadialGaugeTickMarkGroup" in that later block. So the category text is
                // shared across these types while the type label differs.
                builder.AddCustomAttributes(type, "ZIndex", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeTickMarkGroup_ZIndex_Property")), new DisplayNameAttribute("ZIndex"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "LinearGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "StartExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeTickMarkGroup_StartExtent_Property")), new DisplayNameAttribute("StartExtent"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "LinearGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "EndExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeTickMarkGroup_EndExtent_Property")), new DisplayNameAttribute("EndExtent"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "LinearGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "PreTerminal", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeTickMarkGroup_PreTerminal_Property")), new DisplayNameAttribute("PreTerminal"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "LinearGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "PostInitial", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeTickMarkGroup_PostInitial_Property")), new DisplayNameAttribute("PostInitial"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "LinearGaugeTickMarkGroup"));
                // TickMarkStyle appears for both LinearGaugeTickMarkGroup and
                // BulletGraphTickMarkGroup, and again for RadialGaugeTickMarkGroup. Each time it
                // is registered against its own Type with a type-prefixed description key, so each
                // type's description text is looked up separately.
                builder.AddCustomAttributes(type, "TickMarkStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeTickMarkGroup_TickMarkStyle_Property")), new DisplayNameAttribute("TickMarkStyle"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "LinearGaugeTickMarkGroup"));
                // GaugeTickMarkGroupBase
                type = assembly.GetType("Synetors.Controls.Charts.GaugeTickMarkGroupBase");
                // Base types get their own block, keyed by their own Type. The Stroke and Interval
                // entries here are attached to GaugeTickMarkGroupBase alone. They are separate
                // from the Stroke and Interval entries registered on RadialGaugeTickMarkGroup,
                // which use RadialGaugeTickMarkGroup-prefixed description keys.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeTickMarkGroupBase_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "GaugeTickMarkGroupBase"));
                // Interval is registered on six types in this getter: this base, GaugeScaleBase,
                // GaugeLabelGroupBase, RadialGaugeTickMarkGroup, RadialGaugeLabelGroup and
                // RadialGaugeScale. Each registration uses a description key prefixed with its own
                // type name, so changing the text for one type does not change the others.
                builder.AddCustomAttributes(type, "Interval", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeTickMarkGroupBase_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "GaugeTickMarkGroupBase"));
                // GaugeScaleElement
                type = assembly.GetType("Synetors.Controls.Charts.GaugeScaleElement");
                // GaugeScaleElement gets only a type-level entry. RadialGaugeScaleElement,
                // registered later, additionally gets a ZIndex entry.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // FourteenSegmentDigit
                type = assembly.GetType("Synetors.Controls.Charts.FourteenSegmentDigit");
                // FourteenSegmentDigit, like SevenSegmentDigit, gets only a type-level entry with
                // no member attributes.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // GaugeScaleBase
                type = assembly.GetType("Synetors.Controls.Charts.GaugeScaleBase");
                // GaugeScaleBase starts the group of scale types whose members use the
                // Scale_Properties category key. The others are LinearGaugeScale,
                // QuantitativeScale and RadialGaugeScale.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Orientation", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeScaleBase_Orientation_Property")), new DisplayNameAttribute("Orientation"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "GaugeScaleBase"));
                builder.AddCustomAttributes(type, "IsReversed", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeScaleBase_IsReversed_Property")), new DisplayNameAttribute("IsReversed"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "GaugeScaleBase"));
                builder.AddCustomAttributes(type, "Interval", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeScaleBase_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "GaugeScaleBase"));
                // ActualInterval is registered here next to Interval, with its own description
                // key. The same pair appears on RadialGaugeScale. LinearGaugeScale and
                // QuantitativeScale register ActualInterval without an Interval entry of their
                // own.
                builder.AddCustomAttributes(type, "ActualInterval", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeScaleBase_ActualInterval_Property")), new DisplayNameAttribute("ActualInterval"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "GaugeScaleBase"));
                // RootElement gets a Scale_Properties entry here and again on RadialGaugeScale,
                // each with a key prefixed by its own type name.
                builder.AddCustomAttributes(type, "RootElement", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeScaleBase_RootElement_Property")), new DisplayNameAttribute("RootElement"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "GaugeScaleBase"));
                // GaugeNeedleBase
                type = assembly.GetType("Synetors.Controls.Charts.GaugeNeedleBase");
                // GaugeNeedleBase starts the use of the Marker_Properties category key. It is
                // later shared by RadialGaugeScaleElement, both range types, LinearGaugeBarMarker,
                // both measure types and both needle types. The third argument always carries the
                // short name of the type in its block.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeNeedleBase_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "GaugeNeedleBase"));
                builder.AddCustomAttributes(type, "AllowDrag", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeNeedleBase_AllowDrag_Property")), new DisplayNameAttribute("AllowDrag"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "GaugeNeedleBase"));
                // The Value entry for GaugeNeedleBase has a category. The Value entry for
                // GaugeBarMarkerBase below has no CategoryAttributeAnalytics, although both
                // describe a member of the same name.
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeNeedleBase_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "GaugeNeedleBase"));
                builder.AddCustomAttributes(type, "StartExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeNeedleBase_StartExtent_Property")), new DisplayNameAttribute("StartExtent"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "GaugeNeedleBase"));
                builder.AddCustomAttributes(type, "EndExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeNeedleBase_EndExtent_Property")), new DisplayNameAttribute("EndExtent"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "GaugeNeedleBase"));
                // BulletGraphTickMarkGroup
                type = assembly.GetType("Synetors.Controls.Charts.BulletGraphTickMarkGroup");
                // BulletGraphTickMarkGroup registers four members under TickMarkGroup_Properties.
                // Length, Thickness and EdgeAlignment are registered on no other tick mark group
                // in this getter.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "TickMarkStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("BulletGraphTickMarkGroup_TickMarkStyle_Property")), new DisplayNameAttribute("TickMarkStyle"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "BulletGraphTickMarkGroup"));
                builder.AddCustomAttributes(type, "Length", new System.ComponentModel.DescriptionAttribute(SR.GetString("BulletGraphTickMarkGroup_Length_Property")), new DisplayNameAttribute("Length"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "BulletGraphTickMarkGroup"));
                builder.AddCustomAttributes(type, "Thickness", new System.ComponentModel.DescriptionAttribute(SR.GetString("BulletGraphTickMarkGroup_Thickness_Property")), new DisplayNameAttribute("Thickness"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "BulletGraphTickMarkGroup"));
                // EdgeAlignment is the last BulletGraphTickMarkGroup member. The next block
                // switches to the LabelGroup_Properties key.
                builder.AddCustomAttributes(type, "EdgeAlignment", new System.ComponentModel.DescriptionAttribute(SR.GetString("BulletGraphTickMarkGroup_EdgeAlignment_Property")), new DisplayNameAttribute("EdgeAlignment"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "BulletGraphTickMarkGroup"));
                // BulletGraphLabelGroup
                type = assembly.GetType("Synetors.Controls.Charts.BulletGraphLabelGroup");
                // BulletGraphLabelGroup is the first type to use LabelGroup_Properties, which
                // GaugeLabelGroupBase, RadialGaugeLabelGroup and LinearGaugeLabelGroup also use.
                // It registers only StringFormat.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "StringFormat", new System.ComponentModel.DescriptionAttribute(SR.GetString("BulletGraphLabelGroup_StringFormat_Property")), new DisplayNameAttribute("StringFormat"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "BulletGraphLabelGroup"));
                // GaugeLabelGroupBase
                type = assembly.GetType("Synetors.Controls.Charts.GaugeLabelGroupBase");
                // GaugeLabelGroupBase registers LabelStyle and Interval. RadialGaugeLabelGroup
                // repeats both under its own description keys.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "LabelStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeLabelGroupBase_LabelStyle_Property")), new DisplayNameAttribute("LabelStyle"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "GaugeLabelGroupBase"));
                builder.AddCustomAttributes(type, "Interval", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeLabelGroupBase_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "GaugeLabelGroupBase"));
                // XamRadialGauge
                type = assembly.GetType("Synetors.Controls.Charts.XamRadialGauge");
                // XamRadialGauge is one of the four types given a ToolboxCategoryAttribute, with
                // text from SR.GetString("XamWebGaugesAssetLibrary"). Its browsable flag is true
                // only outside devenv.exe and only when that same text is neither null nor empty.
                // For example, outside devenv.exe a non-empty text gives true && true. Under
                // devenv.exe the flag is false, and the key is read only for the category
                // argument.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty(SR.GetString("XamWebGaugesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("XamWebGaugesAssetLibrary")));
                // Utility.AddTelemetryAttributes receives the shared builder and the Type just
                // resolved, so anything it registers ends up in the table returned at the end. It
                // is called only for the four toolbox-category controls. Each call comes right
                // after that control's type-level attributes and before its member entries.
                Utility.AddTelemetryAttributes(builder, type);
                // Scales is the only member registered for XamRadialGauge. Its category key,
                // XamRadialGauge_Properties, is used nowhere else.
                builder.AddCustomAttributes(type, "Scales", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamRadialGauge_Scales_Property")), new DisplayNameAttribute("Scales"), new CategoryAttributeAnalytics(SR.GetString("XamRadialGauge_Properties"), assembly, "XamRadialGauge"));
                // RadialGaugeTickMarkGroup
                type = assembly.GetType("Synetors.Controls.Charts.RadialGaugeTickMarkGroup");
                // RadialGaugeTickMarkGroup registers eight members. Seven share
                // TickMarkGroup_Properties; InverseBrushRotation, at the end of the block, has no
                // category.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "StartExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeTickMarkGroup_StartExtent_Property")), new DisplayNameAttribute("StartExtent"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "RadialGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "EndExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeTickMarkGroup_EndExtent_Property")), new DisplayNameAttribute("EndExtent"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "RadialGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "Interval", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeTickMarkGroup_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "RadialGaugeTickMarkGroup"));
                // Stroke is registered here for the radial group and, separately, on
                // GaugeTickMarkGroupBase. The two entries differ only in their Type and their
                // description key prefix.
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeTickMarkGroup_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "RadialGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "PostInitial", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeTickMarkGroup_PostInitial_Property")), new DisplayNameAttribute("PostInitial"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "RadialGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "PreTerminal", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeTickMarkGroup_PreTerminal_Property")), new DisplayNameAttribute("PreTerminal"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "RadialGaugeTickMarkGroup"));
                builder.AddCustomAttributes(type, "TickMarkStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeTickMarkGroup_TickMarkStyle_Property")), new DisplayNameAttribute("TickMarkStyle"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "RadialGaugeTickMarkGroup"));
                // InverseBrushRotation passes only a description and a display name, so no
                // CategoryAttributeAnalytics is attached to it. RadialGaugeNeedle registers a
                // member of the same name in the same two-attribute form.
                builder.AddCustomAttributes(type, "InverseBrushRotation", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeTickMarkGroup_InverseBrushRotation_Property")), new DisplayNameAttribute("InverseBrushRotation"));
                // RadialGaugeScaleElement
                type = assembly.GetType("Synetors.Controls.Charts.RadialGaugeScaleElement");
                // RadialGaugeScaleElement gets the usual type-level entry. Its one member entry
                // uses Marker_Properties rather than the Scale_Properties key that the scale types
                // use.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "ZIndex", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScaleElement_ZIndex_Property")), new DisplayNameAttribute("ZIndex"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeScaleElement"));
                // QualitativeRange
                type = assembly.GetType("Synetors.Controls.Charts.QualitativeRange");
                // QualitativeRange gets only a type-level entry. Its automation peer, registered
                // near the end, is the type that carries Range, Minimum, Maximum and related
                // member entries.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // GaugeBarMarkerBase
                type = assembly.GetType("Synetors.Controls.Charts.GaugeBarMarkerBase");
                // GaugeBarMarkerBase registers Value, StartExtent and EndExtent, each with only a
                // description and a display name and no category. LinearGaugeBarMarker, registered
                // later, has Marker_Properties entries for ZIndex and Stroke.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeBarMarkerBase_Value_Property")), new DisplayNameAttribute("Value"));
                builder.AddCustomAttributes(type, "StartExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeBarMarkerBase_StartExtent_Property")), new DisplayNameAttribute("StartExtent"));
                builder.AddCustomAttributes(type, "EndExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeBarMarkerBase_EndExtent_Property")), new DisplayNameAttribute("EndExtent"));
                // BulletGraphTickMark
                type = assembly.GetType("Synetors.Controls.Charts.BulletGraphTickMark");
                // BulletGraphTickMark gets only a type-level entry. RadialGaugeTickMark and
                // LinearGaugeTickMark follow the same single-line form.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // TickMark
                type = assembly.GetType("Synetors.Controls.Charts.TickMark");
                // TickMark uses the group-level TickMarkGroup_Properties key for its one Stroke
                // entry, with "TickMark" as the type label.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("TickMark_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("TickMarkGroup_Properties"), assembly, "TickMark"));
                // RadialGaugeTickMark
                type = assembly.GetType("Synetors.Controls.Charts.RadialGaugeTickMark");
                // RadialGaugeTickMark gets only a type-level entry, like the other individual tick
                // mark types.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // XamBulletGraph
                type = assembly.GetType("Synetors.Controls.Charts.XamBulletGraph");
                // XamBulletGraph uses the same toolbox category text and the same browsable
                // expression as XamRadialGauge. Outside devenv.exe it is browsable only when that
                // text is neither null nor empty, and under devenv.exe the flag is false.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty(SR.GetString("XamWebGaugesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("XamWebGaugesAssetLibrary")));
                // The telemetry helper runs for XamBulletGraph in the same position as for the
                // other toolbox controls: after the type-level call and before the member entries.
                Utility.AddTelemetryAttributes(builder, type);
                // XamBulletGraph members all use XamBulletGraph_Properties, a category key used by
                // no other type. InnerMargin also appears on XamLinearGauge under that control's
                // own key.
                builder.AddCustomAttributes(type, "InnerMargin", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamBulletGraph_InnerMargin_Property")), new DisplayNameAttribute("InnerMargin"), new CategoryAttributeAnalytics(SR.GetString("XamBulletGraph_Properties"), assembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "Scale", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamBulletGraph_Scale_Property")), new DisplayNameAttribute("Scale"), new CategoryAttributeAnalytics(SR.GetString("XamBulletGraph_Properties"), assembly, "XamBulletGraph"));
                // ComparativeMeasures and FeaturedMeasures here are members of XamBulletGraph. The
                // ComparativeMeasure and FeaturedMeasure types they name are registered in their
                // own blocks below.
                builder.AddCustomAttributes(type, "ComparativeMeasures", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamBulletGraph_ComparativeMeasures_Property")), new DisplayNameAttribute("ComparativeMeasures"), new CategoryAttributeAnalytics(SR.GetString("XamBulletGraph_Properties"), assembly, "XamBulletGraph"));
                builder.AddCustomAttributes(type, "FeaturedMeasures", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamBulletGraph_FeaturedMeasures_Property")), new DisplayNameAttribute("FeaturedMeasures"), new CategoryAttributeAnalytics(SR.GetString("XamBulletGraph_Properties"), assembly, "XamBulletGraph"));
                // LabelAddingEventArgs
                type = assembly.GetType("Synetors.Controls.Charts.LabelAddingEventArgs");
                // LabelAddingEventArgs is the type used on the typeof line to find the assembly.
                // Here it is resolved again by name and given the ordinary type-level entry.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // Text and Context have a description and a display name but no category. The same
                // two-attribute form is used for ValueChangedEventArgs.NewValue and for every
                // automation peer member.
                builder.AddCustomAttributes(type, "Text", new System.ComponentModel.DescriptionAttribute(SR.GetString("LabelAddingEventArgs_Text_Property")), new DisplayNameAttribute("Text"));
                builder.AddCustomAttributes(type, "Context", new System.ComponentModel.DescriptionAttribute(SR.GetString("LabelAddingEventArgs_Context_Property")), new DisplayNameAttribute("Context"));
                // LinearGaugeRange
                type = assembly.GetType("Synetors.Controls.Charts.LinearGaugeRange");
                // LinearGaugeRange registers eight members under Marker_Properties.
                // RadialGaugeRange repeats the same eight member names in the same order, changing
                // only the description key prefix and the type label.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "StartValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeRange_StartValue_Property")), new DisplayNameAttribute("StartValue"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeRange"));
                builder.AddCustomAttributes(type, "EndValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeRange_EndValue_Property")), new DisplayNameAttribute("EndValue"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeRange"));
                builder.AddCustomAttributes(type, "OuterExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeRange_OuterExtent_Property")), new DisplayNameAttribute("OuterExtent"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeRange"));
                // InnerExtentStart and InnerExtentEnd are separate entries, each with its own
                // description key, alongside the single OuterExtent entry.
                builder.AddCustomAttributes(type, "InnerExtentStart", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeRange_InnerExtentStart_Property")), new DisplayNameAttribute("InnerExtentStart"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeRange"));
                builder.AddCustomAttributes(type, "InnerExtentEnd", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeRange_InnerExtentEnd_Property")), new DisplayNameAttribute("InnerExtentEnd"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeRange"));
                builder.AddCustomAttributes(type, "Fill", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeRange_Fill_Property")), new DisplayNameAttribute("Fill"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeRange"));
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeRange_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeRange"));
                // ZIndex closes the LinearGaugeRange block. ZIndex is also registered on
                // LinearGaugeTickMarkGroup, RadialGaugeScaleElement, RadialGaugeRange,
                // LinearGaugeBarMarker, LinearGaugeNeedle, LinearGaugeScale and
                // LinearGaugeLabelGroup.
                builder.AddCustomAttributes(type, "ZIndex", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeRange_ZIndex_Property")), new DisplayNameAttribute("ZIndex"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeRange"));
                // XamSegmentedDisplay
                type = assembly.GetType("Synetors.Controls.Charts.XamSegmentedDisplay");
                // XamSegmentedDisplay builds its browsable flag with || instead of &&. Under
                // devenv.exe the first operand is true, so the type is browsable there without the
                // category text being read for the flag. Outside devenv.exe the flag is true only
                // when that text is neither null nor empty. The other three toolbox controls
                // instead get false under devenv.exe.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isDevEnv || !String.IsNullOrEmpty(SR.GetString("XamWebGaugesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("XamWebGaugesAssetLibrary")));
                // The telemetry helper is applied here as well, so all four types carrying the
                // XamWebGaugesAssetLibrary toolbox category pass through it.
                Utility.AddTelemetryAttributes(builder, type);
                // XamSegmentedDisplay members use XamSegmentedDisplay_Properties.
                // TextForegroundUnlit and TextForeground also appear on SegmentedDigit, but that
                // type registers them under SegmentedDigit_Properties.
                builder.AddCustomAttributes(type, "SegmentMode", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamSegmentedDisplay_SegmentMode_Property")), new DisplayNameAttribute("SegmentMode"), new CategoryAttributeAnalytics(SR.GetString("XamSegmentedDisplay_Properties"), assembly, "XamSegmentedDisplay"));
                builder.AddCustomAttributes(type, "Digits", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamSegmentedDisplay_Digits_Property")), new DisplayNameAttribute("Digits"), new CategoryAttributeAnalytics(SR.GetString("XamSegmentedDisplay_Properties"), assembly, "XamSegmentedDisplay"));
                builder.AddCustomAttributes(type, "TextForegroundUnlit", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamSegmentedDisplay_TextForegroundUnlit_Property")), new DisplayNameAttribute("TextForegroundUnlit"), new CategoryAttributeAnalytics(SR.GetString("XamSegmentedDisplay_Properties"), assembly, "XamSegmentedDisplay"));
                builder.AddCustomAttributes(type, "TextForeground", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamSegmentedDisplay_TextForeground_Property")), new DisplayNameAttribute("TextForeground"), new CategoryAttributeAnalytics(SR.GetString("XamSegmentedDisplay_Properties"), assembly, "XamSegmentedDisplay"));
                builder.AddCustomAttributes(type, "Text", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamSegmentedDisplay_Text_Property")), new DisplayNameAttribute("Text"), new CategoryAttributeAnalytics(SR.GetString("XamSegmentedDisplay_Properties"), assembly, "XamSegmentedDisplay"));
                // DigitStyle is the last of the six XamSegmentedDisplay entries.
                builder.AddCustomAttributes(type, "DigitStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamSegmentedDisplay_DigitStyle_Property")), new DisplayNameAttribute("DigitStyle"), new CategoryAttributeAnalytics(SR.GetString("XamSegmentedDisplay_Properties"), assembly, "XamSegmentedDisplay"));
                // RadialGaugeRange
                type = assembly.GetType("Synetors.Controls.Charts.RadialGaugeRange");
                // RadialGaugeRange mirrors the LinearGaugeRange block entry for entry. Only the
                // description keys and the type label name the radial type.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "StartValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeRange_StartValue_Property")), new DisplayNameAttribute("StartValue"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeRange"));
                builder.AddCustomAttributes(type, "EndValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeRange_EndValue_Property")), new DisplayNameAttribute("EndValue"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeRange"));
                builder.AddCustomAttributes(type, "OuterExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeRange_OuterExtent_Property")), new DisplayNameAttribute("OuterExtent"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeRange"));
                builder.AddCustomAttributes(type, "InnerExtentStart", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeRange_InnerExtentStart_Property")), new DisplayNameAttribute("InnerExtentStart"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeRange"));
                builder.AddCustomAttributes(type, "InnerExtentEnd", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeRange_InnerExtentEnd_Property")), new DisplayNameAttribute("InnerExtentEnd"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeRange"));
                builder.AddCustomAttributes(type, "Fill", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeRange_Fill_Property")), new DisplayNameAttribute("Fill"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeRange"));
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeRange_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeRange"));
                // ZIndex ends the RadialGaugeRange block in the same position as in the linear
                // range block.
                builder.AddCustomAttributes(type, "ZIndex", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeRange_ZIndex_Property")), new DisplayNameAttribute("ZIndex"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeRange"));
                // LinearGaugeBarMarker
                type = assembly.GetType("Synetors.Controls.Charts.LinearGaugeBarMarker");
                // LinearGaugeBarMarker registers ZIndex and Stroke under Marker_Properties. The
                // Value, StartExtent and EndExtent entries are on GaugeBarMarkerBase, and have no
                // category there.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "ZIndex", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeBarMarker_ZIndex_Property")), new DisplayNameAttribute("ZIndex"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeBarMarker"));
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeBarMarker_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeBarMarker"));
                // ComparativeMeasure
                type = assembly.GetType("Synetors.Controls.Charts.ComparativeMeasure");
                // ComparativeMeasure registers Thickness, Animation, Width and Height under
                // Marker_Properties. FeaturedMeasure registers the same four plus Stroke.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Thickness", new System.ComponentModel.DescriptionAttribute(SR.GetString("ComparativeMeasure_Thickness_Property")), new DisplayNameAttribute("Thickness"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "ComparativeMeasure"));
                // Animation here is a member of ComparativeMeasure. It is separate from the
                // Animation entry on QuantitativeScale, which uses the Scale_Properties key.
                builder.AddCustomAttributes(type, "Animation", new System.ComponentModel.DescriptionAttribute(SR.GetString("ComparativeMeasure_Animation_Property")), new DisplayNameAttribute("Animation"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "ComparativeMeasure"));
                builder.AddCustomAttributes(type, "Width", new System.ComponentModel.DescriptionAttribute(SR.GetString("ComparativeMeasure_Width_Property")), new DisplayNameAttribute("Width"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "ComparativeMeasure"));
                builder.AddCustomAttributes(type, "Height", new System.ComponentModel.DescriptionAttribute(SR.GetString("ComparativeMeasure_Height_Property")), new DisplayNameAttribute("Height"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "ComparativeMeasure"));
                // RadialGaugeNeedle
                type = assembly.GetType("Synetors.Controls.Charts.RadialGaugeNeedle");
                // RadialGaugeNeedle registers eight members. The first seven use
                // Marker_Properties, and InverseBrushRotation at the end has only a description
                // and a display name.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "StartExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedle_StartExtent_Property")), new DisplayNameAttribute("StartExtent"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeNeedle"));
                builder.AddCustomAttributes(type, "EndExtent", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedle_EndExtent_Property")), new DisplayNameAttribute("EndExtent"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeNeedle"));
                // Response has a Marker_Properties category on RadialGaugeNeedle. The
                // LinearGaugeNeedle block registers Response without one.
                builder.AddCustomAttributes(type, "Response", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedle_Response_Property")), new DisplayNameAttribute("Response"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeNeedle"));
                builder.AddCustomAttributes(type, "AllowDrag", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedle_AllowDrag_Property")), new DisplayNameAttribute("AllowDrag"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeNeedle"));
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedle_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeNeedle"));
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedle_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeNeedle"));
                // StrokeThickness is registered only on RadialGaugeNeedle in this getter.
                builder.AddCustomAttributes(type, "StrokeThickness", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedle_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "RadialGaugeNeedle"));
                // Like the tick mark group member of the same name, this entry attaches no
                // CategoryAttributeAnalytics.
                builder.AddCustomAttributes(type, "InverseBrushRotation", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedle_InverseBrushRotation_Property")), new DisplayNameAttribute("InverseBrushRotation"));
                // LinearGaugeTickMark
                type = assembly.GetType("Synetors.Controls.Charts.LinearGaugeTickMark");
                // LinearGaugeTickMark gets only a type-level entry, matching the other individual
                // tick mark types.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // GaugeMarkerResponse
                type = assembly.GetType("Synetors.Controls.Charts.GaugeMarkerResponse");
                // GaugeMarkerResponse is the only type whose members use the
                // MarkerResponse_Properties category key.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "ResponseTime", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeMarkerResponse_ResponseTime_Property")), new DisplayNameAttribute("ResponseTime"), new CategoryAttributeAnalytics(SR.GetString("MarkerResponse_Properties"), assembly, "GaugeMarkerResponse"));
                builder.AddCustomAttributes(type, "Enabled", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeMarkerResponse_Enabled_Property")), new DisplayNameAttribute("Enabled"), new CategoryAttributeAnalytics(SR.GetString("MarkerResponse_Properties"), assembly, "GaugeMarkerResponse"));
                // RefreshRate is the last of the three GaugeMarkerResponse entries, all in one
                // category.
                builder.AddCustomAttributes(type, "RefreshRate", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeMarkerResponse_RefreshRate_Property")), new DisplayNameAttribute("RefreshRate"), new CategoryAttributeAnalytics(SR.GetString("MarkerResponse_Properties"), assembly, "GaugeMarkerResponse"));
                // Label
                type = assembly.GetType("Synetors.Controls.Charts.Label");
                // Label registers one member, Text, under Label_Properties, a key that no other
                // block passes.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Text", new System.ComponentModel.DescriptionAttribute(SR.GetString("Label_Text_Property")), new DisplayNameAttribute("Text"), new CategoryAttributeAnalytics(SR.GetString("Label_Properties"), assembly, "Label"));
                // XamLinearGauge
                type = assembly.GetType("Synetors.Controls.Charts.XamLinearGauge");
                // XamLinearGauge repeats the XamRadialGauge pattern. It gets the shared toolbox
                // category text, and its browsable flag is true only outside devenv.exe when that
                // text is neither null nor empty.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty(SR.GetString("XamWebGaugesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("XamWebGaugesAssetLibrary")));
                // This is the last of the four telemetry helper calls, again placed between the
                // type-level attributes and the member entries.
                Utility.AddTelemetryAttributes(builder, type);
                // XamLinearGauge members use XamLinearGauge_Properties. Scales also exists on
                // XamRadialGauge, but under XamRadialGauge_Properties.
                builder.AddCustomAttributes(type, "Scales", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamLinearGauge_Scales_Property")), new DisplayNameAttribute("Scales"), new CategoryAttributeAnalytics(SR.GetString("XamLinearGauge_Properties"), assembly, "XamLinearGauge"));
                builder.AddCustomAttributes(type, "InnerMargin", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamLinearGauge_InnerMargin_Property")), new DisplayNameAttribute("InnerMargin"), new CategoryAttributeAnalytics(SR.GetString("XamLinearGauge_Properties"), assembly, "XamLinearGauge"));
                // RadialGaugeLabelGroup
                type = assembly.GetType("Synetors.Controls.Charts.RadialGaugeLabelGroup");
                // RadialGaugeLabelGroup registers six members under LabelGroup_Properties,
                // including an Orientation entry. GaugeScaleBase has an Orientation entry under
                // the Scale_Properties key.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Extent", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeLabelGroup_Extent_Property")), new DisplayNameAttribute("Extent"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "RadialGaugeLabelGroup"));
                builder.AddCustomAttributes(type, "Interval", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeLabelGroup_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "RadialGaugeLabelGroup"));
                builder.AddCustomAttributes(type, "Orientation", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeLabelGroup_Orientation_Property")), new DisplayNameAttribute("Orientation"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "RadialGaugeLabelGroup"));
                builder.AddCustomAttributes(type, "PostInitial", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeLabelGroup_PostInitial_Property")), new DisplayNameAttribute("PostInitial"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "RadialGaugeLabelGroup"));
                builder.AddCustomAttributes(type, "PreTerminal", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeLabelGroup_PreTerminal_Property")), new DisplayNameAttribute("PreTerminal"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "RadialGaugeLabelGroup"));
                // LabelStyle is registered here and on GaugeLabelGroupBase, each under its own
                // type-prefixed description key.
                builder.AddCustomAttributes(type, "LabelStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeLabelGroup_LabelStyle_Property")), new DisplayNameAttribute("LabelStyle"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "RadialGaugeLabelGroup"));
                // FeaturedMeasure
                type = assembly.GetType("Synetors.Controls.Charts.FeaturedMeasure");
                // FeaturedMeasure registers five Marker_Properties entries. Stroke is the one that
                // ComparativeMeasure does not have.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Thickness", new System.ComponentModel.DescriptionAttribute(SR.GetString("FeaturedMeasure_Thickness_Property")), new DisplayNameAttribute("Thickness"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "FeaturedMeasure"));
                builder.AddCustomAttributes(type, "Stroke", new System.ComponentModel.DescriptionAttribute(SR.GetString("FeaturedMeasure_Stroke_Property")), new DisplayNameAttribute("Stroke"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "FeaturedMeasure"));
                builder.AddCustomAttributes(type, "Animation", new System.ComponentModel.DescriptionAttribute(SR.GetString("FeaturedMeasure_Animation_Property")), new DisplayNameAttribute("Animation"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "FeaturedMeasure"));
                builder.AddCustomAttributes(type, "Width", new System.ComponentModel.DescriptionAttribute(SR.GetString("FeaturedMeasure_Width_Property")), new DisplayNameAttribute("Width"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "FeaturedMeasure"));
                // Height closes the FeaturedMeasure block. Width and Height are registered only on
                // the two measure types.
                builder.AddCustomAttributes(type, "Height", new System.ComponentModel.DescriptionAttribute(SR.GetString("FeaturedMeasure_Height_Property")), new DisplayNameAttribute("Height"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "FeaturedMeasure"));
                // LinearGaugeNeedle
                type = assembly.GetType("Synetors.Controls.Charts.LinearGaugeNeedle");
                // LinearGaugeNeedle registers ZIndex with Marker_Properties and Response without a
                // category. This is the reverse of RadialGaugeNeedle, which gives Response a
                // category.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "ZIndex", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedle_ZIndex_Property")), new DisplayNameAttribute("ZIndex"), new CategoryAttributeAnalytics(SR.GetString("Marker_Properties"), assembly, "LinearGaugeNeedle"));
                // Only a description and a display name are attached to this Response entry.
                builder.AddCustomAttributes(type, "Response", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedle_Response_Property")), new DisplayNameAttribute("Response"));
                // ValueChangedEventArgs
                type = assembly.GetType("Synetors.Controls.Charts.ValueChangedEventArgs");
                // ValueChangedEventArgs gets the ordinary type-level entry and a single NewValue
                // member without a category.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "NewValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueChangedEventArgs_NewValue_Property")), new DisplayNameAttribute("NewValue"));
                // LinearGaugeScale
                type = assembly.GetType("Synetors.Controls.Charts.LinearGaugeScale");
                // LinearGaugeScale registers nine Scale_Properties entries, including the
                // BarMarkers, Needles, TickMarkGroups, LabelGroups and Ranges members.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "StartValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_StartValue_Property")), new DisplayNameAttribute("StartValue"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                builder.AddCustomAttributes(type, "EndValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_EndValue_Property")), new DisplayNameAttribute("EndValue"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                builder.AddCustomAttributes(type, "ZIndex", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_ZIndex_Property")), new DisplayNameAttribute("ZIndex"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                // BarMarkers is registered only on LinearGaugeScale. RadialGaugeScale registers
                // Needles, TickMarkGroups, LabelGroups and Ranges but no BarMarkers entry.
                builder.AddCustomAttributes(type, "BarMarkers", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_BarMarkers_Property")), new DisplayNameAttribute("BarMarkers"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                builder.AddCustomAttributes(type, "Needles", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_Needles_Property")), new DisplayNameAttribute("Needles"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                builder.AddCustomAttributes(type, "TickMarkGroups", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_TickMarkGroups_Property")), new DisplayNameAttribute("TickMarkGroups"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                builder.AddCustomAttributes(type, "LabelGroups", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_LabelGroups_Property")), new DisplayNameAttribute("LabelGroups"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                builder.AddCustomAttributes(type, "Ranges", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_Ranges_Property")), new DisplayNameAttribute("Ranges"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                // ActualInterval is registered here without an Interval entry for this type.
                builder.AddCustomAttributes(type, "ActualInterval", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeScale_ActualInterval_Property")), new DisplayNameAttribute("ActualInterval"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "LinearGaugeScale"));
                // QuantitativeScale
                type = assembly.GetType("Synetors.Controls.Charts.QuantitativeScale");
                // QuantitativeScale registers eight Scale_Properties entries. It uses the singular
                // TickMarkGroup and LabelGroup member names, while the linear and radial scales
                // use the plural forms.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Background", new System.ComponentModel.DescriptionAttribute(SR.GetString("QuantitativeScale_Background_Property")), new DisplayNameAttribute("Background"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "QuantitativeScale"));
                // Minimum and Maximum here belong to QuantitativeScale. The automation peer blocks
                // register members with the same names but without any category.
                builder.AddCustomAttributes(type, "Minimum", new System.ComponentModel.DescriptionAttribute(SR.GetString("QuantitativeScale_Minimum_Property")), new DisplayNameAttribute("Minimum"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "QuantitativeScale"));
                builder.AddCustomAttributes(type, "Maximum", new System.ComponentModel.DescriptionAttribute(SR.GetString("QuantitativeScale_Maximum_Property")), new DisplayNameAttribute("Maximum"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "QuantitativeScale"));
                builder.AddCustomAttributes(type, "TickMarkGroup", new System.ComponentModel.DescriptionAttribute(SR.GetString("QuantitativeScale_TickMarkGroup_Property")), new DisplayNameAttribute("TickMarkGroup"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "QuantitativeScale"));
                builder.AddCustomAttributes(type, "LabelGroup", new System.ComponentModel.DescriptionAttribute(SR.GetString("QuantitativeScale_LabelGroup_Property")), new DisplayNameAttribute("LabelGroup"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "QuantitativeScale"));
                builder.AddCustomAttributes(type, "Ranges", new System.ComponentModel.DescriptionAttribute(SR.GetString("QuantitativeScale_Ranges_Property")), new DisplayNameAttribute("Ranges"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "QuantitativeScale"));
                // The Animation entry on QuantitativeScale uses Scale_Properties. The animation
                // type's own members use Animation_Properties further down.
                builder.AddCustomAttributes(type, "Animation", new System.ComponentModel.DescriptionAttribute(SR.GetString("QuantitativeScale_Animation_Property")), new DisplayNameAttribute("Animation"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "QuantitativeScale"));
                builder.AddCustomAttributes(type, "ActualInterval", new System.ComponentModel.DescriptionAttribute(SR.GetString("QuantitativeScale_ActualInterval_Property")), new DisplayNameAttribute("ActualInterval"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "QuantitativeScale"));
                // RadialGaugeScale
                type = assembly.GetType("Synetors.Controls.Charts.RadialGaugeScale");
                // RadialGaugeScale has eleven entries, the most of any type in this getter, all
                // under Scale_Properties.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Needles", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_Needles_Property")), new DisplayNameAttribute("Needles"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                builder.AddCustomAttributes(type, "TickMarkGroups", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_TickMarkGroups_Property")), new DisplayNameAttribute("TickMarkGroups"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                builder.AddCustomAttributes(type, "LabelGroups", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_LabelGroups_Property")), new DisplayNameAttribute("LabelGroups"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                builder.AddCustomAttributes(type, "Ranges", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_Ranges_Property")), new DisplayNameAttribute("Ranges"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                builder.AddCustomAttributes(type, "StartValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_StartValue_Property")), new DisplayNameAttribute("StartValue"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                builder.AddCustomAttributes(type, "EndValue", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_EndValue_Property")), new DisplayNameAttribute("EndValue"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                // StartAngle and EndAngle are registered only on RadialGaugeScale.
                builder.AddCustomAttributes(type, "StartAngle", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_StartAngle_Property")), new DisplayNameAttribute("StartAngle"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                builder.AddCustomAttributes(type, "EndAngle", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_EndAngle_Property")), new DisplayNameAttribute("EndAngle"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                builder.AddCustomAttributes(type, "Interval", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_Interval_Property")), new DisplayNameAttribute("Interval"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                builder.AddCustomAttributes(type, "ActualInterval", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_ActualInterval_Property")), new DisplayNameAttribute("ActualInterval"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                // RootElement closes the radial scale block, matching the GaugeScaleBase entry of
                // the same name.
                builder.AddCustomAttributes(type, "RootElement", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeScale_RootElement_Property")), new DisplayNameAttribute("RootElement"), new CategoryAttributeAnalytics(SR.GetString("Scale_Properties"), assembly, "RadialGaugeScale"));
                // LinearGaugeLabelGroup
                type = assembly.GetType("Synetors.Controls.Charts.LinearGaugeLabelGroup");
                // LinearGaugeLabelGroup registers four LabelGroup_Properties entries. Its Extent,
                // PreTerminal and PostInitial also appear on RadialGaugeLabelGroup.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "ZIndex", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeLabelGroup_ZIndex_Property")), new DisplayNameAttribute("ZIndex"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "LinearGaugeLabelGroup"));
                builder.AddCustomAttributes(type, "Extent", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeLabelGroup_Extent_Property")), new DisplayNameAttribute("Extent"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "LinearGaugeLabelGroup"));
                builder.AddCustomAttributes(type, "PreTerminal", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeLabelGroup_PreTerminal_Property")), new DisplayNameAttribute("PreTerminal"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "LinearGaugeLabelGroup"));
                // PostInitial is the last LinearGaugeLabelGroup entry. PreTerminal and PostInitial
                // also appear on both tick mark groups under TickMarkGroup_Properties.
                builder.AddCustomAttributes(type, "PostInitial", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeLabelGroup_PostInitial_Property")), new DisplayNameAttribute("PostInitial"), new CategoryAttributeAnalytics(SR.GetString("LabelGroup_Properties"), assembly, "LinearGaugeLabelGroup"));
                // GaugeAnimation
                type = assembly.GetType("Synetors.Controls.Charts.GaugeAnimation");
                // GaugeAnimation is the only type whose members use the Animation_Properties
                // category key.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Duration", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeAnimation_Duration_Property")), new DisplayNameAttribute("Duration"), new CategoryAttributeAnalytics(SR.GetString("Animation_Properties"), assembly, "GaugeAnimation"));
                // EasingFunction is the last entry that receives a CategoryAttributeAnalytics.
                // Every member registered after this line gets only a description and a display
                // name.
                builder.AddCustomAttributes(type, "EasingFunction", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeAnimation_EasingFunction_Property")), new DisplayNameAttribute("EasingFunction"), new CategoryAttributeAnalytics(SR.GetString("Animation_Properties"), assembly, "GaugeAnimation"));
                //AutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.GaugeAutomationPeer");
                // The automation peer types live one namespace deeper, so their full names include
                // AutomationPeers. A lookup that left out that segment would not find them. Each
                // peer gets the same type-level browsable expression as the non-toolbox control
                // types.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // GaugeAutomationPeer registers only Gauge, with no category.
                builder.AddCustomAttributes(type, "Gauge", new System.ComponentModel.DescriptionAttribute(SR.GetString("GaugeAutomationPeer_Gauge_Property")), new DisplayNameAttribute("Gauge"));
                // SegmentedDisplayAutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.SegmentedDisplayAutomationPeer");
                // SegmentedDisplayAutomationPeer registers SegmentedDisplay, IsReadOnly and Value.
                // FeaturedMeasureAutomationPeer, LinearGaugeBarMarkerAutomationPeer and
                // ComparativeMeasureAutomationPeer use the same three-entry shape with a different
                // first member.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "SegmentedDisplay", new System.ComponentModel.DescriptionAttribute(SR.GetString("SegmentedDisplayAutomationPeer_SegmentedDisplay_Property")), new DisplayNameAttribute("SegmentedDisplay"));
                builder.AddCustomAttributes(type, "IsReadOnly", new System.ComponentModel.DescriptionAttribute(SR.GetString("SegmentedDisplayAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("SegmentedDisplayAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"));
                // FeaturedMeasureAutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.FeaturedMeasureAutomationPeer");
                // FeaturedMeasureAutomationPeer uses Measure as its first member.
                // ComparativeMeasureAutomationPeer does the same.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Measure", new System.ComponentModel.DescriptionAttribute(SR.GetString("FeaturedMeasureAutomationPeer_Measure_Property")), new DisplayNameAttribute("Measure"));
                builder.AddCustomAttributes(type, "IsReadOnly", new System.ComponentModel.DescriptionAttribute(SR.GetString("FeaturedMeasureAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("FeaturedMeasureAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"));
                // QualitativeRangeAutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.QualitativeRangeAutomationPeer");
                // QualitativeRangeAutomationPeer registers seven entries: Range, IsReadOnly,
                // LargeChange, Minimum, Maximum, SmallChange and Value. Both needle peers register
                // the same set with Needle in place of Range.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Range", new System.ComponentModel.DescriptionAttribute(SR.GetString("QualitativeRangeAutomationPeer_Range_Property")), new DisplayNameAttribute("Range"));
                builder.AddCustomAttributes(type, "IsReadOnly", new System.ComponentModel.DescriptionAttribute(SR.GetString("QualitativeRangeAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
                builder.AddCustomAttributes(type, "LargeChange", new System.ComponentModel.DescriptionAttribute(SR.GetString("QualitativeRangeAutomationPeer_LargeChange_Property")), new DisplayNameAttribute("LargeChange"));
                builder.AddCustomAttributes(type, "Minimum", new System.ComponentModel.DescriptionAttribute(SR.GetString("QualitativeRangeAutomationPeer_Minimum_Property")), new DisplayNameAttribute("Minimum"));
                builder.AddCustomAttributes(type, "Maximum", new System.ComponentModel.DescriptionAttribute(SR.GetString("QualitativeRangeAutomationPeer_Maximum_Property")), new DisplayNameAttribute("Maximum"));
                builder.AddCustomAttributes(type, "SmallChange", new System.ComponentModel.DescriptionAttribute(SR.GetString("QualitativeRangeAutomationPeer_SmallChange_Property")), new DisplayNameAttribute("SmallChange"));
                // Value is the last of the seven range-peer entries. Its description key is
                // prefixed with the peer type name, not with QualitativeRange.
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("QualitativeRangeAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"));
                // LinearGaugeBarMarkerAutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.LinearGaugeBarMarkerAutomationPeer");
                // LinearGaugeBarMarkerAutomationPeer uses BarMarker as its first member, followed
                // by the IsReadOnly and Value entries shared with the other three-entry peers.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "BarMarker", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeBarMarkerAutomationPeer_BarMarker_Property")), new DisplayNameAttribute("BarMarker"));
                builder.AddCustomAttributes(type, "IsReadOnly", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeBarMarkerAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeBarMarkerAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"));
                // RadialGaugeNeedleAutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.RadialGaugeNeedleAutomationPeer");
                // RadialGaugeNeedleAutomationPeer registers the same seven-entry set as the range
                // peer, starting with Needle.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Needle", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedleAutomationPeer_Needle_Property")), new DisplayNameAttribute("Needle"));
                builder.AddCustomAttributes(type, "IsReadOnly", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedleAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
                builder.AddCustomAttributes(type, "LargeChange", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedleAutomationPeer_LargeChange_Property")), new DisplayNameAttribute("LargeChange"));
                builder.AddCustomAttributes(type, "Minimum", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedleAutomationPeer_Minimum_Property")), new DisplayNameAttribute("Minimum"));
                builder.AddCustomAttributes(type, "Maximum", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedleAutomationPeer_Maximum_Property")), new DisplayNameAttribute("Maximum"));
                builder.AddCustomAttributes(type, "SmallChange", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedleAutomationPeer_SmallChange_Property")), new DisplayNameAttribute("SmallChange"));
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialGaugeNeedleAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"));
                // QuantitativeScaleAutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.QuantitativeScaleAutomationPeer");
                // QuantitativeScaleAutomationPeer gets only a type-level entry and no member
                // attributes.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                // LinearGaugeNeedleAutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.LinearGaugeNeedleAutomationPeer");
                // LinearGaugeNeedleAutomationPeer repeats the RadialGaugeNeedleAutomationPeer
                // entries in the same order, under its own key prefix.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Needle", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedleAutomationPeer_Needle_Property")), new DisplayNameAttribute("Needle"));
                builder.AddCustomAttributes(type, "IsReadOnly", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedleAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
                builder.AddCustomAttributes(type, "LargeChange", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedleAutomationPeer_LargeChange_Property")), new DisplayNameAttribute("LargeChange"));
                builder.AddCustomAttributes(type, "Minimum", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedleAutomationPeer_Minimum_Property")), new DisplayNameAttribute("Minimum"));
                builder.AddCustomAttributes(type, "Maximum", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedleAutomationPeer_Maximum_Property")), new DisplayNameAttribute("Maximum"));
                builder.AddCustomAttributes(type, "SmallChange", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedleAutomationPeer_SmallChange_Property")), new DisplayNameAttribute("SmallChange"));
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("LinearGaugeNeedleAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"));
                // ComparativeMeasureAutomationPeer
                type = assembly.GetType("Synetors.Controls.Charts.AutomationPeers.ComparativeMeasureAutomationPeer");
                // ComparativeMeasureAutomationPeer is the last block. It uses the three-entry
                // Measure, IsReadOnly and Value form also used by FeaturedMeasureAutomationPeer.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isDevEnv && !String.IsNullOrEmpty("")));
                builder.AddCustomAttributes(type, "Measure", new System.ComponentModel.DescriptionAttribute(SR.GetString("ComparativeMeasureAutomationPeer_Measure_Property")), new DisplayNameAttribute("Measure"));
                builder.AddCustomAttributes(type, "IsReadOnly", new System.ComponentModel.DescriptionAttribute(SR.GetString("ComparativeMeasureAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
                builder.AddCustomAttributes(type, "Value", new System.ComponentModel.DescriptionAttribute(SR.GetString("ComparativeMeasureAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"));

                // CreateTable is called once, after every block has run, so the returned table
                // holds everything added to the builder during this read. That includes whatever
                // the telemetry helper added. A registration placed after this line would not be
                // part of the table.
                return builder.CreateTable();
            }
        }
    }


}
