/*
 * Builds the design-time attribute table that a WPF designer reads through IProvideAttributeTable
 * for the sparkline control and its helper types in the control's assembly. A single getter
 * creates a fresh AttributeTableBuilder, checks whether the host process is devenv.exe, and uses
 * that flag to decide each type's ToolboxBrowsableAttribute. It then looks up each type by its
 * full name and adds toolbox, description, display-name and category attributes per property.
 * Resource text comes from SR.GetString by key. The private AddCustomAttributes hook runs last,
 * just before CreateTable turns the builder into the returned table.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Features;

using Synetors.Controls.Charts;


namespace Synetors.Controls.Charts.XamSparklineDesign
{
    // Defines design time metadata for the XamSparkline control.
    internal class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Runs after every built-in registration in the AttributeTable getter and receives the
        /// same builder, so anything added here ends up in the same table, just before CreateTable
        /// is called.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
        }
		
        /// <summary>
        /// Nothing is cached here, so each read of this property runs the whole getter again. That
        /// means it repeats the process check and the Utility.SendWebRequest call, and builds and
        /// returns a new table.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // String.Equals here is ordinal and case-sensitive, so the flag is true only when
                // the main module name is exactly devenv.exe. The flag is later combined
                // differently per type: it forces XamSparkline to be browsable but hides the
                // supporting types.
                bool isDevelopmentEnvironment = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // typeof(XamSparkline) is used to reach the control's assembly. Every type
                // registered below is then fetched from that assembly by full name rather than
                // through typeof.
                Type type = typeof(XamSparkline);
                Assembly assembly = type.Assembly;
                // Runs on every read of the property, before any attribute is registered, and
                // passes the control's assembly with the label "Read attributes".
                Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));
                
                // Assembly.GetType(string) returns null when no type has that exact full name, so
                // renaming or moving any type registered in this getter means updating its string
                // here as well.
                type = assembly.GetType("Synetors.Controls.Charts.XamSparkline");
                // For XamSparkline, browsability is an OR of the two conditions. Inside devenv.exe
                // it is browsable whatever the resource says. In any other host it is browsable
                // only if the "XamSparklineAssetLibrary" string is non-empty, and that same string
                // is used as the toolbox category.
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(isDevelopmentEnvironment || !string.IsNullOrEmpty(SR.GetString("XamSparklineAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamSparklineAssetLibrary")));
				// Called only for XamSparkline and XamSparklineView, and each time only after that
				// type's toolbox attributes have been added.
				Utility.AddTelemetryAttributes(builder, type);
                // Each property line follows one pattern. The property is named by string. Its
                // description is read from the resource key "XamSparkline_" plus the property name
                // plus "_Property", and its display name is the literal property name. Its
                // category comes from "XamSparkline_Properties", wrapped in
                // CategoryAttributeAnalytics together with the assembly and the name XamSparkline.
                // A new property needs both a new line here and a matching resource key.
                builder.AddCustomAttributes(type, "Brush", new DescriptionAttribute(SR.GetString("XamSparkline_Brush_Property")), new DisplayNameAttribute("Brush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "NegativeBrush", new DescriptionAttribute(SR.GetString("XamSparkline_NegativeBrush_Property")), new DisplayNameAttribute("NegativeBrush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "MarkerBrush", new DescriptionAttribute(SR.GetString("XamSparkline_MarkerBrush_Property")), new DisplayNameAttribute("MarkerBrush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "NegativeMarkerBrush", new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerBrush_Property")), new DisplayNameAttribute("NegativeMarkerBrush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "FirstMarkerBrush", new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerBrush_Property")), new DisplayNameAttribute("FirstMarkerBrush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LastMarkerBrush", new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerBrush_Property")), new DisplayNameAttribute("LastMarkerBrush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "HighMarkerBrush", new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerBrush_Property")), new DisplayNameAttribute("HighMarkerBrush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LowMarkerBrush", new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerBrush_Property")), new DisplayNameAttribute("LowMarkerBrush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "TrendLineBrush", new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineBrush_Property")), new DisplayNameAttribute("TrendLineBrush"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "NormalRangeFill", new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeFill_Property")), new DisplayNameAttribute("NormalRangeFill"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                // The visibility properties use exactly the same pattern as the brushes above.
                // Only the property name and the derived resource key change.
                builder.AddCustomAttributes(type, "MarkerVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_MarkerVisibility_Property")), new DisplayNameAttribute("MarkerVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "NegativeMarkerVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerVisibility_Property")), new DisplayNameAttribute("NegativeMarkerVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "FirstMarkerVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerVisibility_Property")), new DisplayNameAttribute("FirstMarkerVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LastMarkerVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerVisibility_Property")), new DisplayNameAttribute("LastMarkerVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LowMarkerVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerVisibility_Property")), new DisplayNameAttribute("LowMarkerVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "HighMarkerVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerVisibility_Property")), new DisplayNameAttribute("HighMarkerVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "NormalRangeVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeVisibility_Property")), new DisplayNameAttribute("NormalRangeVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                // The size properties and everything after them, through
                // DisplayNormalRangeInFront, keep the same three attributes and the same shared
                // category key.
                builder.AddCustomAttributes(type, "MarkerSize", new DescriptionAttribute(SR.GetString("XamSparkline_MarkerSize_Property")), new DisplayNameAttribute("MarkerSize"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "FirstMarkerSize", new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerSize_Property")), new DisplayNameAttribute("FirstMarkerSize"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LastMarkerSize", new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerSize_Property")), new DisplayNameAttribute("LastMarkerSize"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "HighMarkerSize", new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerSize_Property")), new DisplayNameAttribute("HighMarkerSize"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LowMarkerSize", new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerSize_Property")), new DisplayNameAttribute("LowMarkerSize"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "NegativeMarkerSize", new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerSize_Property")), new DisplayNameAttribute("NegativeMarkerSize"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LineThickness", new DescriptionAttribute(SR.GetString("XamSparkline_LineThickness_Property")), new DisplayNameAttribute("LineThickness"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                // Minimum and Maximum are registered as independent entries. Nothing in this table
                // links them or checks their order.
                builder.AddCustomAttributes(type, "Minimum", new DescriptionAttribute(SR.GetString("XamSparkline_Minimum_Property")), new DisplayNameAttribute("Minimum"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "Maximum", new DescriptionAttribute(SR.GetString("XamSparkline_Maximum_Property")), new DisplayNameAttribute("Maximum"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                // Because properties are matched by name string, a typo in this list or in the
                // resource key is not caught at compile time.
                builder.AddCustomAttributes(type, "ItemsSource", new DescriptionAttribute(SR.GetString("XamSparkline_ItemsSource_Property")), new DisplayNameAttribute("ItemsSource"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "ValueMemberPath", new DescriptionAttribute(SR.GetString("XamSparkline_ValueMemberPath_Property")), new DisplayNameAttribute("ValueMemberPath"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "ToolTip", new DescriptionAttribute(SR.GetString("XamSparkline_ToolTip_Property")), new DisplayNameAttribute("ToolTip"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "TrendLineType", new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineType_Property")), new DisplayNameAttribute("TrendLineType"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "TrendLinePeriod", new DescriptionAttribute(SR.GetString("XamSparkline_TrendLinePeriod_Property")), new DisplayNameAttribute("TrendLinePeriod"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "TrendLineThickness", new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineThickness_Property")), new DisplayNameAttribute("TrendLineThickness"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "NormalRangeMinimum", new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeMinimum_Property")), new DisplayNameAttribute("NormalRangeMinimum"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "NormalRangeMaximum", new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeMaximum_Property")), new DisplayNameAttribute("NormalRangeMaximum"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "DisplayType", new DescriptionAttribute(SR.GetString("XamSparkline_DisplayType_Property")), new DisplayNameAttribute("DisplayType"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "UnknownValuePlotting", new DescriptionAttribute(SR.GetString("XamSparkline_UnknownValuePlotting_Property")), new DisplayNameAttribute("UnknownValuePlotting"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "HorizontalAxisVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_HorizontalAxisVisibility_Property")), new DisplayNameAttribute("HorizontalAxisVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "VerticalAxisVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_VerticalAxisVisibility_Property")), new DisplayNameAttribute("VerticalAxisVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LabelMemberPath", new DescriptionAttribute(SR.GetString("XamSparkline_LabelMemberPath_Property")), new DisplayNameAttribute("LabelMemberPath"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "ToolTipVisibility", new DescriptionAttribute(SR.GetString("XamSparkline_ToolTipVisibility_Property")), new DisplayNameAttribute("ToolTipVisibility"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "LineMiterLimit", new DescriptionAttribute(SR.GetString("XamSparkline_LineMiterLimit_Property")), new DisplayNameAttribute("LineMiterLimit"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "VerticalAxisLabel", new DescriptionAttribute(SR.GetString("XamSparkline_VerticalAxisLabel_Property")), new DisplayNameAttribute("VerticalAxisLabel"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "HorizontalAxisLabel", new DescriptionAttribute(SR.GetString("XamSparkline_HorizontalAxisLabel_Property")), new DisplayNameAttribute("HorizontalAxisLabel"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                builder.AddCustomAttributes(type, "DisplayNormalRangeInFront", new DescriptionAttribute(SR.GetString("XamSparkline_DisplayNormalRangeInFront_Property")), new DisplayNameAttribute("DisplayNormalRangeInFront"), new CategoryAttributeAnalytics(SR.GetString("XamSparkline_Properties"), assembly, @"XamSparkline"));
                // For XamSparklineView, browsability is an AND, the reverse of XamSparkline.
                // Inside devenv.exe the flag is false. In other hosts it is true only when
                // "XamSparklineSupportingControlsAssetLibrary" is non-empty, and that string also
                // serves as the category.
                type = assembly.GetType("Synetors.Controls.Charts.XamSparklineView");
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isDevelopmentEnvironment && !string.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));
				// XamSparklineView is the only type besides XamSparkline passed to
				// AddTelemetryAttributes.
				Utility.AddTelemetryAttributes(builder, type);
                // SparklineConnector receives only a ToolboxBrowsableAttribute, with no category
                // and no per-property entries. Because the expression starts with
                // !isDevelopmentEnvironment, it is never browsable inside devenv.exe.
                type = assembly.GetType("Synetors.Controls.Charts.SparklineConnector");
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isDevelopmentEnvironment && !string.IsNullOrEmpty("")));
                // SparklineToolTipContext uses the same browsable expression as SparklineConnector
                // but also gets property entries below.
                type = assembly.GetType("Synetors.Controls.Charts.SparklineToolTipContext");
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isDevelopmentEnvironment && !string.IsNullOrEmpty("")));
                // These four properties get a description and a display name but no category
                // attribute, unlike the XamSparkline properties. Their resource keys are prefixed
                // with "SparklineToolTipContext_".
                builder.AddCustomAttributes(type, "High", new DescriptionAttribute(SR.GetString("SparklineToolTipContext_High_Property")), new DisplayNameAttribute("High"));
                builder.AddCustomAttributes(type, "Low", new DescriptionAttribute(SR.GetString("SparklineToolTipContext_Low_Property")), new DisplayNameAttribute("Low"));
                builder.AddCustomAttributes(type, "First", new DescriptionAttribute(SR.GetString("SparklineToolTipContext_First_Property")), new DisplayNameAttribute("First"));
                builder.AddCustomAttributes(type, "Last", new DescriptionAttribute(SR.GetString("SparklineToolTipContext_Last_Property")), new DisplayNameAttribute("Last"));
                // SparklineSRProvider mirrors SparklineToolTipContext: the same browsable
                // expression and the same four property names, but its own resource key prefix.
                type = assembly.GetType("Synetors.Controls.Charts.SparklineSRProvider");
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isDevelopmentEnvironment && !string.IsNullOrEmpty("")));
                // The property names match those on SparklineToolTipContext. Since attributes are
                // added per type, the two sets of entries stay separate and each reads its own
                // description key.
                builder.AddCustomAttributes(type, "High", new DescriptionAttribute(SR.GetString("SparklineSRProvider_High_Property")), new DisplayNameAttribute("High"));
                builder.AddCustomAttributes(type, "Low", new DescriptionAttribute(SR.GetString("SparklineSRProvider_Low_Property")), new DisplayNameAttribute("Low"));
                builder.AddCustomAttributes(type, "First", new DescriptionAttribute(SR.GetString("SparklineSRProvider_First_Property")), new DisplayNameAttribute("First"));
                builder.AddCustomAttributes(type, "Last", new DescriptionAttribute(SR.GetString("SparklineSRProvider_Last_Property")), new DisplayNameAttribute("Last"));
                // HorizontalAxisView uses the same browsable rule and category resource as
                // XamSparklineView, but it is not passed to AddTelemetryAttributes.
                type = assembly.GetType("Synetors.Controls.Charts.HorizontalAxisView");
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isDevelopmentEnvironment && !string.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));
                // VerticalAxisView is registered exactly like HorizontalAxisView, so changing the
                // supporting-controls resource key affects all three supporting view types
                // together.
                type = assembly.GetType("Synetors.Controls.Charts.VerticalAxisView");
                builder.AddCustomAttributes(
                    type,
                    new ToolboxBrowsableAttribute(!isDevelopmentEnvironment && !string.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary"))),
                    new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));
                // Runs last so that any extra registrations are added to the same builder after
                // every type above has been handled.
                AddCustomAttributes(builder);

                // The returned table holds everything registered during this call, and each read
                // of the property produces a new one.
                return builder.CreateTable();
            }
        }
    }
}
