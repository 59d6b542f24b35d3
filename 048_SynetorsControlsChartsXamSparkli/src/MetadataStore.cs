/*
 * Builds the design-time attribute table for the sparkline control library and its supporting
 * types, which a designer host reads through the IProvideAttributeTable contract. Each read of
 * AttributeTable first checks whether the host process is Visual Studio and whether the design
 * assembly exports a ToolboxBrowsableBehavior enum. ConstructToolboxBrowsableAttribute then turns
 * those two facts, plus per-type flags, into a toolbox-visibility attribute for each registered
 * type. Property-level entries add localized descriptions, display names and, for XamSparkline, a
 * shared category. All entries go into one fresh AttributeTableBuilder, and the table is created
 * only after every registration, including the empty private hook, has run.
 */
namespace Synetors.Controls.Charts.XamSparklineDesign
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Microsoft.Windows.Design.Metadata;
    using Microsoft.Windows.Design;
using System.Diagnostics;
using System.Reflection;
	

    /// <summary>
    /// Stateless apart from the static fields below, so every read of AttributeTable rebuilds the
    /// whole table from scratch and returns a new AttributeTable object rather than a cached one.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// These three byte values are passed to Enum.ToObject against the reflected
        /// ToolboxBrowsableBehavior type, so each one becomes whichever enum member has that
        /// underlying value. The field names only label the three branches in
        /// ConstructToolboxBrowsableAttribute; they are not checked against the enum, so changing a
        /// value here changes which member is produced.
        /// </summary>
        private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
        private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
        private static byte _toolBoxBrowsableBehaviur_Disabled = 2;

        /// <summary>
        /// Looked up once, when the class is first used, by scanning the public types of the
        /// assembly that defines ToolboxBrowsableAttribute for one named exactly
        /// "ToolboxBrowsableBehavior". FirstOrDefault yields null when no such type exists, and
        /// AttributeTable turns that null into supportsToolboxBrowsableBehavior = false, which
        /// keeps Enum.ToObject from ever running on a null type.
        /// </summary>
        internal static Type ToolboxBrowsableBehaviorType = typeof(Microsoft.Windows.Design.ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");

        #region IProvideAttributeTable Members    
                #region AddCustomAttributes
        /// <summary>
        /// Runs last in the AttributeTable getter, just before CreateTable, so anything registered
        /// here is added after every built-in entry for the same types; its body is empty, so it
        /// adds nothing.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
        }
        #endregion

#region Attribites

        /// <summary>
        /// Picks one toolbox attribute from a three-way decision: inside Visual Studio with the
        /// behavior enum available, it builds an enum-based attribute by reflection; inside Visual
        /// Studio without the enum, it uses the plain Yes/No instances; outside Visual Studio, only
        /// shouldAddIfNotVS matters. Example: isVS=true, supports=true, hideFromToolbox=true,
        /// couldBeAdded=false goes to the Disabled value, while isVS=false with
        /// shouldAddIfNotVS=false returns ToolboxBrowsableAttribute.No whatever the other flags
        /// are.
        /// </summary>
        private static Attribute  ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            // Stays null only if the reflected branch skips its guarded assignment; both other
            // branches always assign an instance.
            Attribute attr = null;

            // Holds a boxed value of the reflected enum type, since the enum can't be named
            // directly in this code.
            object toolboxBrowsableBehavior = null;
            // Both conditions are required: the reflected enum alone is not enough when the host
            // is not Visual Studio, and then the final else branch decides.
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // Hidden but manually addable is checked first because the next branch also
                // matches any hidden type; swapping the two would make the CanBeAdded value
                // unreachable.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                }
                else if (hideFromToolbox)
                {
                    // Reached when the type is hidden and couldBeAddedToToolboxManually is false,
                    // which is the case for every hidden type registered in AttributeTable.
                    toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                }
                else
                {
                    // Visible types get the AddedByDefault value; couldBeAddedToToolboxManually
                    // has no effect on this branch.
                    toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                }

                // Enum.ToObject returns a boxed value or throws, so in practice this check passes
                // whenever one of the three branches above has run.
                if (toolboxBrowsableBehavior != null)
                {
                    // The constructor is chosen at run time from the boxed enum's type, so it must
                    // find a ToolboxBrowsableAttribute constructor that accepts that enum; if none
                    // exists, CreateInstance throws and the whole AttributeTable read fails.
                    attr = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), toolboxBrowsableBehavior);
                }
            }
            else if (isVS)
            {
                // Fallback for Visual Studio hosts that lack the enum type: only hideFromToolbox
                // is used, so a hidden type becomes No and couldBeAddedToToolboxManually is
                // dropped.
                attr = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                // Non-Visual Studio hosts ignore hideFromToolbox entirely; a type shows in the
                // toolbox only when its caller passes true here, which AttributeTable derives from
                // whether the type's asset-library resource string is non-empty.
                attr = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }


            // Returned as a plain Attribute so callers can pass it straight into
            // DesignMetadataHelper.AddCustomAttributes next to other attributes.
            return attr;
        }
        #endregion
        #endregion
        #region IProvideAttributeTable Members

        /// <summary>
        /// The getter does all the work on each access: it detects the host, makes the request
        /// call, registers class-level and property-level entries type by type, then runs the
        /// private hook and creates the table. Nothing is cached, so repeated reads repeat the
        /// process check and the request.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // Compares the main module's file name with "devenv.exe" using string.Equals,
                // which is ordinal and case-sensitive, so only that exact spelling counts as
                // Visual Studio.
                bool isVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // True only when the static reflection lookup found the enum; this is the flag
                // that lets ConstructToolboxBrowsableAttribute use the enum-based branch.
                bool supportsToolboxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;

                // One builder collects every entry in this getter; it must not be shared across
                // reads, because each read adds the full set again.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // Used here only to reach the control assembly; the variable is reassigned below
                // to types looked up by full name from that same assembly.
                Type type = typeof(XamSparkline);
                Assembly assembly = type.Assembly;
                // Reused for each registered type; every block below overwrites it before use, so
                // no attribute leaks from one type to the next.
                Attribute attr = null;

                
                // Runs on every read of the table, before any attribute is registered, and
                // receives the control assembly and a fixed text; an exception thrown here would
                // end the getter before any table is built.
                Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));
                // Assembly.GetType with a name returns null when the assembly has no type of that
                // exact full name, so the value passed to AddTelemetryAttributes below depends on
                // this name matching.
                type = assembly.GetType("Synetors.Controls.Charts.XamSparkline");
                // Visible control, so in Visual Studio with the enum it gets the AddedByDefault
                // value. Outside Visual Studio it is shown only if the "XamSparklineAssetLibrary"
                // resource text is non-empty; for example, an empty string there turns
                // shouldAddIfNotVS into false and the result into ToolboxBrowsableAttribute.No.
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !String.IsNullOrEmpty(SR.GetString("XamSparklineAssetLibrary")));

				// Class-level entry: the toolbox attribute plus a ToolboxCategoryAttribute whose
				// category is the same asset-library resource text that decided visibility outside
				// Visual Studio.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline"
                        , attr
                        , new ToolboxCategoryAttribute(SR.GetString("XamSparklineAssetLibrary"))
                        );

                // Only XamSparkline and XamSparklineView are passed to this call; the other types
                // registered below receive only the toolbox and property entries.
                Utility.AddTelemetryAttributes(builder, type);

                // Every XamSparkline property entry follows this pattern: a description from the
                // resource key "XamSparkline_<Property>_Property", a display name equal to the
                // property name, and a category built from the "XamSparkline_Properties" resource
                // text and the control's full type name. Renaming a property means changing both
                // the name string and its resource key.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "Brush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_Brush_Property"))
                        , new DisplayNameAttribute("Brush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "NegativeBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_NegativeBrush_Property"))
                        , new DisplayNameAttribute("NegativeBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "MarkerBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_MarkerBrush_Property"))
                        , new DisplayNameAttribute("MarkerBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "NegativeMarkerBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerBrush_Property"))
                        , new DisplayNameAttribute("NegativeMarkerBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "FirstMarkerBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerBrush_Property"))
                        , new DisplayNameAttribute("FirstMarkerBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LastMarkerBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerBrush_Property"))
                        , new DisplayNameAttribute("LastMarkerBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "HighMarkerBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerBrush_Property"))
                        , new DisplayNameAttribute("HighMarkerBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LowMarkerBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerBrush_Property"))
                        , new DisplayNameAttribute("LowMarkerBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "TrendLineBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineBrush_Property"))
                        , new DisplayNameAttribute("TrendLineBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "NormalRangeFill"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeFill_Property"))
                        , new DisplayNameAttribute("NormalRangeFill")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                // The visibility properties are registered together after the brushes; the order
                // here is the order the entries are added to the builder, while the property
                // grid's own sorting is left to the designer.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "MarkerVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_MarkerVisibility_Property"))
                        , new DisplayNameAttribute("MarkerVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "NegativeMarkerVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerVisibility_Property"))
                        , new DisplayNameAttribute("NegativeMarkerVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "FirstMarkerVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerVisibility_Property"))
                        , new DisplayNameAttribute("FirstMarkerVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LastMarkerVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerVisibility_Property"))
                        , new DisplayNameAttribute("LastMarkerVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LowMarkerVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerVisibility_Property"))
                        , new DisplayNameAttribute("LowMarkerVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "HighMarkerVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerVisibility_Property"))
                        , new DisplayNameAttribute("HighMarkerVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "NormalRangeVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeVisibility_Property"))
                        , new DisplayNameAttribute("NormalRangeVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                // The size properties reuse the same category as the brushes and visibilities, so
                // all XamSparkline entries fall under one group rather than separate groups per
                // kind.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "MarkerSize"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_MarkerSize_Property"))
                        , new DisplayNameAttribute("MarkerSize")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "FirstMarkerSize"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_FirstMarkerSize_Property"))
                        , new DisplayNameAttribute("FirstMarkerSize")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LastMarkerSize"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LastMarkerSize_Property"))
                        , new DisplayNameAttribute("LastMarkerSize")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "HighMarkerSize"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_HighMarkerSize_Property"))
                        , new DisplayNameAttribute("HighMarkerSize")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LowMarkerSize"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LowMarkerSize_Property"))
                        , new DisplayNameAttribute("LowMarkerSize")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "NegativeMarkerSize"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_NegativeMarkerSize_Property"))
                        , new DisplayNameAttribute("NegativeMarkerSize")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LineThickness"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LineThickness_Property"))
                        , new DisplayNameAttribute("LineThickness")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                // Minimum and Maximum get only description, display name and category here; no
                // range or validation metadata is attached to them.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "Minimum"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_Minimum_Property"))
                        , new DisplayNameAttribute("Minimum")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "Maximum"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_Maximum_Property"))
                        , new DisplayNameAttribute("Maximum")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                // The data-binding properties ItemsSource and ValueMemberPath are described the
                // same way as the visual ones; this table adds no binding-specific designer
                // metadata for them.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "ItemsSource"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_ItemsSource_Property"))
                        , new DisplayNameAttribute("ItemsSource")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "ValueMemberPath"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_ValueMemberPath_Property"))
                        , new DisplayNameAttribute("ValueMemberPath")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "ToolTip"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_ToolTip_Property"))
                        , new DisplayNameAttribute("ToolTip")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "TrendLineType"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineType_Property"))
                        , new DisplayNameAttribute("TrendLineType")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "TrendLinePeriod"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_TrendLinePeriod_Property"))
                        , new DisplayNameAttribute("TrendLinePeriod")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "TrendLineThickness"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_TrendLineThickness_Property"))
                        , new DisplayNameAttribute("TrendLineThickness")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "NormalRangeMinimum"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeMinimum_Property"))
                        , new DisplayNameAttribute("NormalRangeMinimum")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "NormalRangeMaximum"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_NormalRangeMaximum_Property"))
                        , new DisplayNameAttribute("NormalRangeMaximum")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "DisplayType"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_DisplayType_Property"))
                        , new DisplayNameAttribute("DisplayType")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "UnknownValuePlotting"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_UnknownValuePlotting_Property"))
                        , new DisplayNameAttribute("UnknownValuePlotting")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "HorizontalAxisVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_HorizontalAxisVisibility_Property"))
                        , new DisplayNameAttribute("HorizontalAxisVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "VerticalAxisVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_VerticalAxisVisibility_Property"))
                        , new DisplayNameAttribute("VerticalAxisVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LabelMemberPath"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LabelMemberPath_Property"))
                        , new DisplayNameAttribute("LabelMemberPath")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "ToolTipVisibility"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_ToolTipVisibility_Property"))
                        , new DisplayNameAttribute("ToolTipVisibility")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "LineMiterLimit"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_LineMiterLimit_Property"))
                        , new DisplayNameAttribute("LineMiterLimit")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "VerticalAxisLabel"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_VerticalAxisLabel_Property"))
                        , new DisplayNameAttribute("VerticalAxisLabel")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "HorizontalAxisLabel"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_HorizontalAxisLabel_Property"))
                        , new DisplayNameAttribute("HorizontalAxisLabel")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "DisplayNormalRangeInFront"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_DisplayNormalRangeInFront_Property"))
                        , new DisplayNameAttribute("DisplayNormalRangeInFront")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "HorizontalAxisBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_HorizontalAxisBrush_Property"))
                        , new DisplayNameAttribute("HorizontalAxisBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "VerticalAxisBrush"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_VerticalAxisBrush_Property"))
                        , new DisplayNameAttribute("VerticalAxisBrush")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                // PixelScalingRatio and ActualPixelScalingRatio are registered as separate
                // entries, each with its own resource key, even though they share the same
                // category.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "PixelScalingRatio"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_PixelScalingRatio_Property"))
                        , new DisplayNameAttribute("PixelScalingRatio")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparkline", "ActualPixelScalingRatio"
                        , new DescriptionAttribute(SR.GetString("XamSparkline_ActualPixelScalingRatio_Property"))
                        , new DisplayNameAttribute("ActualPixelScalingRatio")
                        , DesignMetadataHelper.CreateCategory(SR.GetString("XamSparkline_Properties"), "Synetors.Controls.Charts.XamSparkline")
                        );

                // XamSparklineView is the first supporting type; it is looked up from the control
                // assembly like the others, and its type value is passed to the same call made for
                // XamSparkline.
                type = assembly.GetType("Synetors.Controls.Charts.XamSparklineView");
                // Hidden type with couldBeAddedToToolboxManually false, so inside Visual Studio
                // with the enum it gets the Disabled value and without the enum it gets No.
                // Outside Visual Studio it shows only if the supporting-controls asset-library
                // text is non-empty.
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));
                // Unlike the control, this hidden type still gets a toolbox category from the
                // supporting-controls resource text, the same text that decided its visibility
                // outside Visual Studio.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamSparklineView"
                    , attr
                    , new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary"))
                    );
                Utility.AddTelemetryAttributes(builder, type);
                // Types from here on pass an empty literal to String.IsNullOrEmpty, so
                // shouldAddIfNotVS is always false for them and they resolve to
                // ToolboxBrowsableAttribute.No outside Visual Studio.
                type = assembly.GetType("Synetors.Controls.Charts.SparklineConnector");
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));

				// Only the toolbox attribute is registered at class level; there is no category,
				// since the type has no asset-library text.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineConnector"
                        , attr
                        );
                // Same hidden, no-category registration as the connector, followed by property
                // entries for its High, Low, First and Last members.
                type = assembly.GetType("Synetors.Controls.Charts.SparklineToolTipContext");
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineToolTipContext"
                        , attr
                        );

                // Property entries for this type and the remaining supporting types carry only a
                // description and a display name, with no category, unlike the XamSparkline
                // properties.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineToolTipContext", "High"
                        , new DescriptionAttribute(SR.GetString("SparklineToolTipContext_High_Property"))
                        , new DisplayNameAttribute("High")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineToolTipContext", "Low"
                        , new DescriptionAttribute(SR.GetString("SparklineToolTipContext_Low_Property"))
                        , new DisplayNameAttribute("Low")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineToolTipContext", "First"
                        , new DescriptionAttribute(SR.GetString("SparklineToolTipContext_First_Property"))
                        , new DisplayNameAttribute("First")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineToolTipContext", "Last"
                        , new DescriptionAttribute(SR.GetString("SparklineToolTipContext_Last_Property"))
                        , new DisplayNameAttribute("Last")
                        );
                // Registered the same way as SparklineToolTipContext, with its own resource keys
                // prefixed "SparklineSRProvider_" for the same four property names.
                type = assembly.GetType("Synetors.Controls.Charts.SparklineSRProvider");
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineSRProvider"
                        , attr
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineSRProvider", "High"
                        , new DescriptionAttribute(SR.GetString("SparklineSRProvider_High_Property"))
                        , new DisplayNameAttribute("High")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineSRProvider", "Low"
                        , new DescriptionAttribute(SR.GetString("SparklineSRProvider_Low_Property"))
                        , new DisplayNameAttribute("Low")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineSRProvider", "First"
                        , new DescriptionAttribute(SR.GetString("SparklineSRProvider_First_Property"))
                        , new DisplayNameAttribute("First")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SparklineSRProvider", "Last"
                        , new DescriptionAttribute(SR.GetString("SparklineSRProvider_Last_Property"))
                        , new DisplayNameAttribute("Last")
                        );
                // Both axis views are hidden like the other supporting types but still take the
                // supporting-controls category and visibility text, matching XamSparklineView
                // rather than the empty-text types.
                type = assembly.GetType("Synetors.Controls.Charts.HorizontalAxisView");
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.HorizontalAxisView"
                    , attr
                    , new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary"))
                    );
                type = assembly.GetType("Synetors.Controls.Charts.VerticalAxisView");
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(SR.GetString("XamSparklineSupportingControlsAssetLibrary")));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VerticalAxisView"
                    , attr
                    , new ToolboxCategoryAttribute(SR.GetString("XamSparklineSupportingControlsAssetLibrary"))
                    );
                // Type in the VisualData namespace, so the full name string includes that extra
                // segment; a mismatch in either the GetType name or the AddCustomAttributes name
                // would leave that entry pointing at no type.
                type = assembly.GetType("Synetors.Controls.Charts.VisualData.SparklineVisualData");
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData"
                        , attr
                        );

                // The Name property here is registered under this type's own resource key,
                // separate from the Name entry of SparklineAxisVisualData further down.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "Name"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_Name_Property"))
                        , new DisplayNameAttribute("Name")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "HorizontalAxis"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_HorizontalAxis_Property"))
                        , new DisplayNameAttribute("HorizontalAxis")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "VerticalAxis"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_VerticalAxis_Property"))
                        , new DisplayNameAttribute("VerticalAxis")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "SparkPath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_SparkPath_Property"))
                        , new DisplayNameAttribute("SparkPath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "NegativeSparkPath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_NegativeSparkPath_Property"))
                        , new DisplayNameAttribute("NegativeSparkPath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "TrendLinePath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_TrendLinePath_Property"))
                        , new DisplayNameAttribute("TrendLinePath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "RangePath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_RangePath_Property"))
                        , new DisplayNameAttribute("RangePath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "MarkersPath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_MarkersPath_Property"))
                        , new DisplayNameAttribute("MarkersPath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "NegativeMarkersPath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_NegativeMarkersPath_Property"))
                        , new DisplayNameAttribute("NegativeMarkersPath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "LowMarkersPath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_LowMarkersPath_Property"))
                        , new DisplayNameAttribute("LowMarkersPath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "HighMarkersPath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_HighMarkersPath_Property"))
                        , new DisplayNameAttribute("HighMarkersPath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "FirstMarkerPath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_FirstMarkerPath_Property"))
                        , new DisplayNameAttribute("FirstMarkerPath")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "LastMarkerPath"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_LastMarkerPath_Property"))
                        , new DisplayNameAttribute("LastMarkerPath")
                        );

                // Viewport and MarginViewport end this type's property list; they follow the same
                // description-plus-display-name pattern as the path properties before them.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "Viewport"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_Viewport_Property"))
                        , new DisplayNameAttribute("Viewport")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineVisualData", "MarginViewport"
                        , new DescriptionAttribute(SR.GetString("SparklineVisualData_MarginViewport_Property"))
                        , new DisplayNameAttribute("MarginViewport")
                        );
                // Last type registered; it follows the hidden, no-category, empty-text pattern and
                // lists Name, MinLabel, MaxLabel and AxisLine.
                type = assembly.GetType("Synetors.Controls.Charts.VisualData.SparklineAxisVisualData");
                attr = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty(""));

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineAxisVisualData"
                        , attr
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineAxisVisualData", "Name"
                        , new DescriptionAttribute(SR.GetString("SparklineAxisVisualData_Name_Property"))
                        , new DisplayNameAttribute("Name")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineAxisVisualData", "MinLabel"
                        , new DescriptionAttribute(SR.GetString("SparklineAxisVisualData_MinLabel_Property"))
                        , new DisplayNameAttribute("MinLabel")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineAxisVisualData", "MaxLabel"
                        , new DescriptionAttribute(SR.GetString("SparklineAxisVisualData_MaxLabel_Property"))
                        , new DisplayNameAttribute("MaxLabel")
                        );

                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.VisualData.SparklineAxisVisualData", "AxisLine"
                        , new DescriptionAttribute(SR.GetString("SparklineAxisVisualData_AxisLine_Property"))
                        , new DisplayNameAttribute("AxisLine")
                        );
            
                // Called after all built-in registrations so it is the final step before the table
                // is created; because the hook is empty, this call currently adds nothing.
                AddCustomAttributes(builder);                
                // Freezes the collected entries into the table handed to the designer; entries
                // added to this builder after this point would not appear in the returned table.
                return builder.CreateTable();
            }
        }
        #endregion
    }
}
