/*
 * Builds the design-time metadata table that gives the sparkline control and its related types
 * their toolbox visibility, toolbox categories, property descriptions, display names and
 * property-grid categories. Each read of AttributeTable creates a fresh AttributeTableBuilder and
 * checks whether the hosting process is devenv.exe. It then registers type-level and member-level
 * attributes one type at a time, looking up each type by its full name in the control's assembly.
 * All descriptive text comes from SR.GetString resource keys, and whether a category resource is
 * empty helps decide if some types appear in the toolbox. The private AddCustomAttributes hook
 * receives the same builder last, and CreateTable turns everything registered into the returned
 * table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls.Charts;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Services;

namespace Synetors.Controls.Charts.XamSparklineDesign
{
    /// <summary>
    /// Supplies the attribute table through IProvideAttributeTable. The class keeps no fields, so
    /// each table depends only on the host process name and on the resource strings at the moment
    /// of the call.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Runs after every registration in the getter and before CreateTable, with the same
        /// builder. Anything added here therefore ends up in the returned table alongside the
        /// attributes registered above.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
        }

        /// <summary>
        /// Nothing is cached: each get repeats the process check, every resource lookup and all the
        /// builder work, and hands back a new AttributeTable.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // True only when the current process's main module is named exactly devenv.exe.
                // string.Equals with one argument is ordinal and case-sensitive, so a differently
                // cased name gives false. The flag is read once and reused by every
                // toolbox-visibility decision below, and it pushes the main control and the
                // supporting types in opposite directions.
                bool visualStudio2012 = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

                // Collects every registration below; none of them has any effect until CreateTable
                // builds the table at the end.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                // XamSparkline
                Type type = typeof(XamSparkline);
                // The assembly that defines XamSparkline is the one searched by name for this type
                // and for every later type.
                Assembly assembly = type.Assembly;
                // Resolves the control again by full name within that assembly.
                // Assembly.GetType(string) returns null rather than throwing when no type has the
                // name, so every full name in this getter must match the real namespace and class
                // name.
                type = assembly.GetType("Synetors.Controls.Charts.XamSparkline"); 
                // The control is browsable when the host is devenv.exe or when the asset library
                // resource is non-empty. In devenv.exe with an empty resource, true || false gives
                // true. In another host with an empty resource, false || false hides it. In
                // another host with a non-empty resource, it is shown, with that same text as its
                // toolbox category.
                builder.AddCustomAttributes(type  
                    , new ToolboxBrowsableAttribute(visualStudio2012 || !string.IsNullOrEmpty(SR.GetString("XamSparklineAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamSparklineAssetLibrary")));
                // Each member block follows one pattern. The member name string picks the property
                // on the type, the description comes from the key XamSparkline_<Name>_Property,
                // the display name repeats the member name, and every block shares the category
                // text from XamSparkline_Properties. Renaming a member means changing the member
                // string, the display name and the resource key together.
                builder.AddCustomAttributes(type
                    , "Brush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_Brush_Property"))
                    , new DisplayNameAttribute("Brush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // The brush-named members up to NormalRangeFill use the same shape; each of the 43
                // XamSparkline blocks names a different member, so no member is given two
                // descriptions here.
                builder.AddCustomAttributes(type
                    , "NegativeBrush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_NegativeBrush_Property"))
                    , new DisplayNameAttribute("NegativeBrush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "MarkerBrush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_MarkerBrush_Property"))
                    , new DisplayNameAttribute("MarkerBrush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "NegativeMarkerBrush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerBrush_Property"))
                    , new DisplayNameAttribute("NegativeMarkerBrush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "FirstMarkerBrush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerBrush_Property"))
                    , new DisplayNameAttribute("FirstMarkerBrush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "LastMarkerBrush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerBrush_Property"))
                    , new DisplayNameAttribute("LastMarkerBrush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "HighMarkerBrush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerBrush_Property"))
                    , new DisplayNameAttribute("HighMarkerBrush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "LowMarkerBrush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerBrush_Property"))
                    , new DisplayNameAttribute("LowMarkerBrush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "TrendLineBrush"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineBrush_Property"))
                    , new DisplayNameAttribute("TrendLineBrush")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "NormalRangeFill"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeFill_Property"))
                    , new DisplayNameAttribute("NormalRangeFill")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // Visibility-named members start here, still in the shared XamSparkline_Properties
                // category, so the designer groups them with the brushes rather than in a category
                // of their own.
                builder.AddCustomAttributes(type
                    , "MarkerVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_MarkerVisibility_Property"))
                    , new DisplayNameAttribute("MarkerVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "NegativeMarkerVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerVisibility_Property"))
                    , new DisplayNameAttribute("NegativeMarkerVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "FirstMarkerVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerVisibility_Property"))
                    , new DisplayNameAttribute("FirstMarkerVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "LastMarkerVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerVisibility_Property"))
                    , new DisplayNameAttribute("LastMarkerVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "LowMarkerVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerVisibility_Property"))
                    , new DisplayNameAttribute("LowMarkerVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "HighMarkerVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerVisibility_Property"))
                    , new DisplayNameAttribute("HighMarkerVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "NormalRangeVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeVisibility_Property"))
                    , new DisplayNameAttribute("NormalRangeVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // Size-named members follow the same key convention. Only the member string and
                // the resource key change from block to block, and that is where a new property
                // has to differ.
                builder.AddCustomAttributes(type
                    , "MarkerSize"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_MarkerSize_Property"))
                    , new DisplayNameAttribute("MarkerSize")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "FirstMarkerSize"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerSize_Property"))
                    , new DisplayNameAttribute("FirstMarkerSize")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "LastMarkerSize"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerSize_Property"))
                    , new DisplayNameAttribute("LastMarkerSize")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "HighMarkerSize"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerSize_Property"))
                    , new DisplayNameAttribute("HighMarkerSize")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "LowMarkerSize"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerSize_Property"))
                    , new DisplayNameAttribute("LowMarkerSize")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "NegativeMarkerSize"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerSize_Property"))
                    , new DisplayNameAttribute("NegativeMarkerSize")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // LineThickness, Minimum and Maximum are registered with no extra attributes
                // beyond the three shared ones, so they are treated the same as the appearance
                // members.
                builder.AddCustomAttributes(type
                    , "LineThickness"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LineThickness_Property"))
                    , new DisplayNameAttribute("LineThickness")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "Minimum"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_Minimum_Property"))
                    , new DisplayNameAttribute("Minimum")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "Maximum"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_Maximum_Property"))
                    , new DisplayNameAttribute("Maximum")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // The binding-related members ItemsSource and ValueMemberPath also carry the
                // shared category, so they appear in the same property-grid group as the brushes
                // and sizes.
                builder.AddCustomAttributes(type
                    , "ItemsSource"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_ItemsSource_Property"))
                    , new DisplayNameAttribute("ItemsSource")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "ValueMemberPath"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_ValueMemberPath_Property"))
                    , new DisplayNameAttribute("ValueMemberPath")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "ToolTip"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_ToolTip_Property"))
                    , new DisplayNameAttribute("ToolTip")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // The trend-line members are registered as separate blocks. Each one has its own
                // description key, even though the display text simply repeats the member name.
                builder.AddCustomAttributes(type
                    , "TrendLineType"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineType_Property"))
                    , new DisplayNameAttribute("TrendLineType")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "TrendLinePeriod"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_TrendLinePeriod_Property"))
                    , new DisplayNameAttribute("TrendLinePeriod")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "TrendLineThickness"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineThickness_Property"))
                    , new DisplayNameAttribute("TrendLineThickness")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // The normal-range bounds follow the same convention as Minimum and Maximum above,
                // with keys built from their own member names.
                builder.AddCustomAttributes(type
                    , "NormalRangeMinimum"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeMinimum_Property"))
                    , new DisplayNameAttribute("NormalRangeMinimum")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "NormalRangeMaximum"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeMaximum_Property"))
                    , new DisplayNameAttribute("NormalRangeMaximum")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "DisplayType"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_DisplayType_Property"))
                    , new DisplayNameAttribute("DisplayType")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "UnknownValuePlotting"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_UnknownValuePlotting_Property"))
                    , new DisplayNameAttribute("UnknownValuePlotting")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // The axis visibility members and, further down, the axis labels complete the list
                // of control properties.
                builder.AddCustomAttributes(type
                    , "HorizontalAxisVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_HorizontalAxisVisibility_Property"))
                    , new DisplayNameAttribute("HorizontalAxisVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "VerticalAxisVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_VerticalAxisVisibility_Property"))
                    , new DisplayNameAttribute("VerticalAxisVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "LabelMemberPath"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LabelMemberPath_Property"))
                    , new DisplayNameAttribute("LabelMemberPath")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "ToolTipVisibility"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_ToolTipVisibility_Property"))
                    , new DisplayNameAttribute("ToolTipVisibility")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "LineMiterLimit"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_LineMiterLimit_Property"))
                    , new DisplayNameAttribute("LineMiterLimit")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                builder.AddCustomAttributes(type
                    , "VerticalAxisLabel"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_VerticalAxisLabel_Property"))
                    , new DisplayNameAttribute("VerticalAxisLabel")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));
                // This is the last XamSparkline member block. The next statement reassigns type,
                // so any further control members must be registered above that reassignment or
                // they would attach to another type.
                builder.AddCustomAttributes(type
                    , "HorizontalAxisLabel"
                    , new DescriptionAttribute(SR.GetString("XamSparkline_HorizontalAxisLabel_Property"))
                    , new DisplayNameAttribute("HorizontalAxisLabel")
                    , new CategoryAttribute(SR.GetString("XamSparkline_Properties")));

                // XamSparklineView
                type = assembly.GetType("Synetors.Controls.Charts.XamSparklineView");
                // XamSparklineView uses the opposite rule from the control. It is browsable only
                // outside devenv.exe and only when the supporting-controls resource is non-empty.
                // In devenv.exe, false && anything gives false whatever the resource holds. That
                // same resource text is used as its toolbox category.
                builder.AddCustomAttributes(type
                    , new ToolboxBrowsableAttribute(!visualStudio2012 && !string.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));

                // SparklineConnector
                type = assembly.GetType("Synetors.Controls.Charts.SparklineConnector");
                // SparklineConnector gets only a ToolboxBrowsableAttribute, with no toolbox
                // category and no member metadata. Its condition does not read the
                // supporting-controls resource.
                builder.AddCustomAttributes(type
                    , new ToolboxBrowsableAttribute(!visualStudio2012 && !string.IsNullOrEmpty("")));

                // SparklineToolTipContext
                type = assembly.GetType("Synetors.Controls.Charts.SparklineToolTipContext");
                // SparklineToolTipContext gets a type-level browsable flag built the same way as
                // SparklineConnector's, followed by four member blocks.
                builder.AddCustomAttributes(type
                    , new ToolboxBrowsableAttribute(!visualStudio2012 && !string.IsNullOrEmpty("")));
                // These members get a description and a display name but no CategoryAttribute,
                // unlike the control's properties. Their description keys use the
                // SparklineToolTipContext_ prefix.
                builder.AddCustomAttributes(type
                    , "High"
                    , new DescriptionAttribute(SR.GetString("SparklineToolTipContext_High_Property"))
                    , new DisplayNameAttribute("High"));
                builder.AddCustomAttributes(type
                    , "Low"
                    , new DescriptionAttribute(SR.GetString("SparklineToolTipContext_Low_Property"))
                    , new DisplayNameAttribute("Low"));
                builder.AddCustomAttributes(type
                    , "First"
                    , new DescriptionAttribute(SR.GetString("SparklineToolTipContext_First_Property"))
                    , new DisplayNameAttribute("First"));
                builder.AddCustomAttributes(type
                    , "Last"
                    , new DescriptionAttribute(SR.GetString("SparklineToolTipContext_Last_Property"))
                    , new DisplayNameAttribute("Last"));

                // SparklineSRProvider
                type = assembly.GetType("Synetors.Controls.Charts.SparklineSRProvider");
                // SparklineSRProvider registers the same member names as the tooltip context
                // (High, Low, First, Last) but under its own SparklineSRProvider_ resource keys,
                // so the two types' descriptions can differ.
                builder.AddCustomAttributes(type
                    , new ToolboxBrowsableAttribute(!visualStudio2012 && !string.IsNullOrEmpty("")));
                // As with the tooltip context, no category is attached to these four members, only
                // a description and a display name.
                builder.AddCustomAttributes(type
                    , "High"
                    , new DescriptionAttribute(SR.GetString("SparklineSRProvider_High_Property"))
                    , new DisplayNameAttribute("High"));
                builder.AddCustomAttributes(type
                    , "Low"
                    , new DescriptionAttribute(SR.GetString("SparklineSRProvider_Low_Property"))
                    , new DisplayNameAttribute("Low"));
                builder.AddCustomAttributes(type
                    , "First"
                    , new DescriptionAttribute(SR.GetString("SparklineSRProvider_First_Property"))
                    , new DisplayNameAttribute("First"));
                builder.AddCustomAttributes(type
                    , "Last"
                    , new DescriptionAttribute(SR.GetString("SparklineSRProvider_Last_Property"))
                    , new DisplayNameAttribute("Last"));

                //FastItemsSourceReference
                type = assembly.GetType("Synetors.Controls.Charts.FastItemsSourceReference");
                // FastItemsSourceReference gets only a browsable flag, built with the same
                // expression as SparklineConnector and with no category attribute.
                builder.AddCustomAttributes(type
                    , new ToolboxBrowsableAttribute(!visualStudio2012 && !string.IsNullOrEmpty("")));

                // HorizontalAxisView
                type = assembly.GetType("Synetors.Controls.Charts.HorizontalAxisView");
                // HorizontalAxisView shares XamSparklineView's rule: it is hidden in devenv.exe,
                // and elsewhere it depends on the supporting-controls resource, which is also its
                // toolbox category.
                builder.AddCustomAttributes(type
                    , new ToolboxBrowsableAttribute(!visualStudio2012 && !string.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));

                // VerticalAxisView
                type = assembly.GetType("Synetors.Controls.Charts.VerticalAxisView");
                // VerticalAxisView repeats the HorizontalAxisView registration, so the two axis
                // views always get the same visibility and category.
                builder.AddCustomAttributes(type
                    , new ToolboxBrowsableAttribute(!visualStudio2012 && !string.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary")))
                    , new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));

                // Must run before CreateTable so that any attributes the hook adds are included in
                // the table.
                AddCustomAttributes(builder);
                // Produces the table from everything registered. Because the builder is local to
                // this getter, the next read starts again from an empty builder.
                return builder.CreateTable();
            }
        }
    }
}
