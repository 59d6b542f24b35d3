/*
 * Builds the design-time attribute table for the OLAP chart types in the assembly that holds
 * OlapLabelInfo. Each type is looked up by its full name. It then gets a
 * ToolboxBrowsableAttribute, and for some types a ToolboxCategoryAttribute, and then a description
 * and display name for each listed property. Whether a type shows in the toolbox depends on
 * whether the host process is devenv.exe and on resource strings from SR. The table is rebuilt
 * from scratch on every read of AttributeTable, and nothing is cached between reads.
 */
namespace Synetors.Controls.Charts.OlapDesign {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;

    /// <summary>
    /// Implements IProvideAttributeTable, the interface a WPF/Silverlight designer host reads to
    /// get attribute metadata without those attributes being compiled into the control types. The
    /// class has no fields, so each call to the getter is independent.
    /// </summary>
    class MetadataStore : IProvideAttributeTable { 
        /// <summary>
        /// Every read creates a new AttributeTableBuilder and a new table and repeats the
        /// Utility.SendWebRequest call. Callers that read the property twice get two distinct
        /// tables.
        /// </summary>
        public AttributeTable AttributeTable {
			get {
				// True only when the host's main module name equals "devenv.exe" exactly, since
				// string.Equals here is ordinal and case-sensitive. In any other designer process
				// it is false, and that flips the toolbox rules below.
				bool isVisible = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

				// All attributes collect in this one builder, and CreateTable at the end turns
				// them into the returned table. Calls made after CreateTable would not be in that
				// table.
				var builder = new AttributeTableBuilder();

				// The OlapLabelInfo type is used only to reach its assembly. Every later type is
				// resolved by name from that same assembly, so the listed types must live there.
				Type type = typeof(OlapLabelInfo);
				Assembly assembly = type.Assembly;

				
				// Runs once per table build, before any type is resolved. It receives the chart
				// assembly and a fixed label string.
				Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));
				
				// Assembly.GetType returns null when the full name does not match a type, so these
				// strings must track the namespace and class names exactly. The variable is
				// reassigned for each block, and every AddCustomAttributes call applies to
				// whichever type was assigned most recently. Moving a property call above its
				// GetType line would attach it to the previous type.
				type = assembly.GetType("Synetors.Controls.Charts.OlapAxis");

				// The type is browsable only when the host is devenv.exe and the string argument
				// is non-empty. The same expression is repeated for most non-top-level types
				// below.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				// The pattern for every property entry: the property name must match a public
				// member of the current type, the display name repeats that name, and the
				// description comes from SR using the key TypeName_PropertyName_Property. For
				// example, OlapAxis plus DataSource gives "OlapAxis_DataSource_Property".
				builder.AddCustomAttributes(type, "DataSource",
				new DescriptionAttribute(SR.GetString("OlapAxis_DataSource_Property")),
				new DisplayNameAttribute("DataSource"));
				builder.AddCustomAttributes(type, "ItemsCount",
				new DescriptionAttribute(SR.GetString("OlapAxis_ItemsCount_Property")),
				new DisplayNameAttribute("ItemsCount"));
				builder.AddCustomAttributes(type, "OlapAxisSource",
				new DescriptionAttribute(SR.GetString("OlapAxis_OlapAxisSource_Property")),
				new DisplayNameAttribute("OlapAxisSource"));
				builder.AddCustomAttributes(type, "LabelStyle",
				new DescriptionAttribute(SR.GetString("OlapAxis_LabelStyle_Property")),
				new DisplayNameAttribute("LabelStyle"));
				// From here on the axis properties target OlapXAxis, not OlapAxis, because type
				// has been reassigned.
				type = assembly.GetType("Synetors.Controls.Charts.OlapXAxis");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "DefaultSeries",
				new DescriptionAttribute(SR.GetString("OlapXAxis_DefaultSeries_Property")),
				new DisplayNameAttribute("DefaultSeries"));
				builder.AddCustomAttributes(type, "YAxis",
				new DescriptionAttribute(SR.GetString("OlapXAxis_YAxis_Property")),
				new DisplayNameAttribute("YAxis"));
				type = assembly.GetType("Synetors.Controls.Charts.OlapLabelInfo");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				// The name "Lables" is matched against the member name on OlapLabelInfo exactly as
				// written, and its resource key uses the same spelling.
				builder.AddCustomAttributes(type, "Lables",
				new DescriptionAttribute(SR.GetString("OlapLabelInfo_Lables_Property")),
				new DisplayNameAttribute("Lables"));
				builder.AddCustomAttributes(type, "OriginalTupleIndex",
				new DescriptionAttribute(SR.GetString("OlapLabelInfo_OriginalTupleIndex_Property")),
				new DisplayNameAttribute("OriginalTupleIndex"));
				type = assembly.GetType("Synetors.Controls.Charts.OlapLabelControl");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "Label",
				new DescriptionAttribute(SR.GetString("OlapLabelControl_Label_Property")),
				new DisplayNameAttribute("Label"));
				type = assembly.GetType("Synetors.Controls.Charts.OlapLabel");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "ParentLabel",
				new DescriptionAttribute(SR.GetString("OlapLabel_ParentLabel_Property")),
				new DisplayNameAttribute("ParentLabel"));
				builder.AddCustomAttributes(type, "Member",
				new DescriptionAttribute(SR.GetString("OlapLabel_Member_Property")),
				new DisplayNameAttribute("Member"));
				builder.AddCustomAttributes(type, "IsExpanded",
				new DescriptionAttribute(SR.GetString("OlapLabel_IsExpanded_Property")),
				new DisplayNameAttribute("IsExpanded"));
				builder.AddCustomAttributes(type, "IsToggleVisible",
				new DescriptionAttribute(SR.GetString("OlapLabel_IsToggleVisible_Property")),
				new DisplayNameAttribute("IsToggleVisible"));
				type = assembly.GetType("Synetors.Controls.Charts.OlapLabelPanel");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "BreadthCount",
				new DescriptionAttribute(SR.GetString("OlapLabelPanel_BreadthCount_Property")),
				new DisplayNameAttribute("BreadthCount"));
				// OlapLabelPanelHorizontal gets only the toolbox attribute and no property
				// descriptions.
				type = assembly.GetType("Synetors.Controls.Charts.OlapLabelPanelHorizontal");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				// The legend item data type has seven property entries, all under the same key
				// pattern.
				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartLegendItemData");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "IsExpanded",
				new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsExpanded_Property")),
				new DisplayNameAttribute("IsExpanded"));
				builder.AddCustomAttributes(type, "IsEnabled",
				new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsEnabled_Property")),
				new DisplayNameAttribute("IsEnabled"));
				builder.AddCustomAttributes(type, "Name",
				new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Name_Property")),
				new DisplayNameAttribute("Name"));
				builder.AddCustomAttributes(type, "Fill",
				new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Fill_Property")),
				new DisplayNameAttribute("Fill"));
				builder.AddCustomAttributes(type, "Items",
				new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Items_Property")),
				new DisplayNameAttribute("Items"));
				builder.AddCustomAttributes(type, "IsLoaded",
				new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsLoaded_Property")),
				new DisplayNameAttribute("IsLoaded"));
				builder.AddCustomAttributes(type, "HasChildren",
				new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_HasChildren_Property")),
				new DisplayNameAttribute("HasChildren"));
				// OlapSeriesInfo and OlapLabelInfo each register an "OriginalTupleIndex" entry.
				// They do not conflict because each entry is keyed by its own type.
				type = assembly.GetType("Synetors.Controls.Charts.OlapSeriesInfo");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "Name",
				new DescriptionAttribute(SR.GetString("OlapSeriesInfo_Name_Property")),
				new DisplayNameAttribute("Name"));
				builder.AddCustomAttributes(type, "Title",
				new DescriptionAttribute(SR.GetString("OlapSeriesInfo_Title_Property")),
				new DisplayNameAttribute("Title"));
				builder.AddCustomAttributes(type, "OriginalTupleIndex",
				new DescriptionAttribute(SR.GetString("OlapSeriesInfo_OriginalTupleIndex_Property")),
				new DisplayNameAttribute("OriginalTupleIndex"));
				builder.AddCustomAttributes(type, "ItemsSource",
				new DescriptionAttribute(SR.GetString("OlapSeriesInfo_ItemsSource_Property")),
				new DisplayNameAttribute("ItemsSource"));
				// Event-argument types also go through the same browsable expression, and their
				// properties get descriptions like the controls.
				type = assembly.GetType("Synetors.Controls.Charts.SeriesCreatingEventArgs");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "SeriesInfo",
				new DescriptionAttribute(SR.GetString("SeriesCreatingEventArgs_SeriesInfo_Property")),
				new DisplayNameAttribute("SeriesInfo"));
				builder.AddCustomAttributes(type, "Series",
				new DescriptionAttribute(SR.GetString("SeriesCreatingEventArgs_Series_Property")),
				new DisplayNameAttribute("Series"));
				// SeriesInitializingEventArgs gets no property entries, only the toolbox
				// attribute.
				type = assembly.GetType("Synetors.Controls.Charts.SeriesInitializingEventArgs");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartLegend");

				// The condition is inverted here. In devenv.exe, !isVisible is false, so the
				// legend is hidden. In another host it is browsable when the resource string is
				// non-empty, and it is placed in that category. The same resource string supplies
				// both the condition and the category name.
				builder.AddCustomAttributes( type, new ToolboxBrowsableAttribute(!isVisible && !string.IsNullOrEmpty(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary"))),
							new ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary")) );
				// The items panel reverts to the plain browsable expression used for helper types.
				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartItemsPanel");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				type = assembly.GetType("Synetors.Controls.Charts.XamOlapPieChart");

				// This uses OR, unlike the helper types. In devenv.exe it is always browsable.
				// Elsewhere (isVisible false) it is browsable only if the
				// XamOlapPieChartAssetLibrary resource is non-empty, which also names its toolbox
				// category.
				builder.AddCustomAttributes( type, new ToolboxBrowsableAttribute(isVisible || !string.IsNullOrEmpty(SR.GetString("XamOlapPieChartAssetLibrary"))),
										new ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartAssetLibrary")) );

				// This is called only for XamOlapPieChart, after its toolbox attributes and before
				// its property entries. It receives the same builder, so whatever it adds lands in
				// the same table.
				Utility.AddTelemetryAttributes(builder, type);

				// Top-level chart properties also get a CategoryAttributeAnalytics. It takes the
				// shared "XamOlapPieChart_Properties" category text, the assembly and the fixed
				// control name. All seven entries pass identical category arguments, so they group
				// together.
				builder.AddCustomAttributes(type, "DataSource",
				new DescriptionAttribute(SR.GetString("XamOlapPieChart_DataSource_Property")),
				new DisplayNameAttribute("DataSource"), new CategoryAttributeAnalytics( SR.GetString( "XamOlapPieChart_Properties" ), assembly, "XamOlapPieChart" ));
				builder.AddCustomAttributes(type, "OlapAxisSource",
				new DescriptionAttribute(SR.GetString("XamOlapPieChart_OlapAxisSource_Property")),
				new DisplayNameAttribute("OlapAxisSource"), new CategoryAttributeAnalytics( SR.GetString( "XamOlapPieChart_Properties" ), assembly, "XamOlapPieChart" ));
				builder.AddCustomAttributes(type, "Title",
				new DescriptionAttribute(SR.GetString("XamOlapPieChart_Title_Property")),
				new DisplayNameAttribute("Title"), new CategoryAttributeAnalytics( SR.GetString( "XamOlapPieChart_Properties" ), assembly, "XamOlapPieChart" ));
				builder.AddCustomAttributes(type, "ItemWidth",
				new DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemWidth_Property")),
				new DisplayNameAttribute("ItemWidth"), new CategoryAttributeAnalytics( SR.GetString( "XamOlapPieChart_Properties" ), assembly, "XamOlapPieChart" ));
				builder.AddCustomAttributes(type, "ItemHeight",
				new DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemHeight_Property")),
				new DisplayNameAttribute("ItemHeight"), new CategoryAttributeAnalytics( SR.GetString( "XamOlapPieChart_Properties" ), assembly, "XamOlapPieChart" ));
				builder.AddCustomAttributes(type, "ItemStyle",
				new DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemStyle_Property")),
				new DisplayNameAttribute("ItemStyle"), new CategoryAttributeAnalytics( SR.GetString( "XamOlapPieChart_Properties" ), assembly, "XamOlapPieChart" ));
				builder.AddCustomAttributes(type, "BrushesHierarchy",
				new DescriptionAttribute(SR.GetString("XamOlapPieChart_BrushesHierarchy_Property")),
				new DisplayNameAttribute("BrushesHierarchy"), new CategoryAttributeAnalytics( SR.GetString( "XamOlapPieChart_Properties" ), assembly, "XamOlapPieChart" ));
				// OlapPieChartItem follows the same inverted rule as OlapPieChartLegend. It is
				// hidden in devenv.exe and shown elsewhere under the supporting-controls category
				// when that resource is non-empty.
				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartItem");

				builder.AddCustomAttributes( type, new ToolboxBrowsableAttribute(!isVisible && !string.IsNullOrEmpty(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary"))),
							new ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary")) );

				builder.AddCustomAttributes(type, "Title",
				new DescriptionAttribute(SR.GetString("OlapPieChartItem_Title_Property")),
				new DisplayNameAttribute("Title"));
				builder.AddCustomAttributes(type, "ItemsSource",
				new DescriptionAttribute(SR.GetString("OlapPieChartItem_ItemsSource_Property")),
				new DisplayNameAttribute("ItemsSource"));
				builder.AddCustomAttributes(type, "Brushes",
				new DescriptionAttribute(SR.GetString("OlapPieChartItem_Brushes_Property")),
				new DisplayNameAttribute("Brushes"));
				builder.AddCustomAttributes(type, "FullTitle",
				new DescriptionAttribute(SR.GetString("OlapPieChartItem_FullTitle_Property")),
				new DisplayNameAttribute("FullTitle"));
				// The item data type returns to the plain browsable expression, with five
				// described properties.
				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartItemData");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "Value",
				new DescriptionAttribute(SR.GetString("OlapPieChartItemData_Value_Property")),
				new DisplayNameAttribute("Value"));
				builder.AddCustomAttributes(type, "FormattedValue",
				new DescriptionAttribute(SR.GetString("OlapPieChartItemData_FormattedValue_Property")),
				new DisplayNameAttribute("FormattedValue"));
				builder.AddCustomAttributes(type, "Name",
				new DescriptionAttribute(SR.GetString("OlapPieChartItemData_Name_Property")),
				new DisplayNameAttribute("Name"));
				builder.AddCustomAttributes(type, "Tuple",
				new DescriptionAttribute(SR.GetString("OlapPieChartItemData_Tuple_Property")),
				new DisplayNameAttribute("Tuple"));
				builder.AddCustomAttributes(type, "FullName",
				new DescriptionAttribute(SR.GetString("OlapPieChartItemData_FullName_Property")),
				new DisplayNameAttribute("FullName"));
				// The collection type gets only the toolbox attribute. Its element type,
				// BrushHierarchy, is described next.
				type = assembly.GetType("Synetors.Controls.Charts.BrushHierarchyCollection");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				// The Children entry on BrushHierarchy is registered like any other property, with
				// no special handling for its nesting.
				type = assembly.GetType("Synetors.Controls.Charts.BrushHierarchy");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				builder.AddCustomAttributes(type, "Brush",
				new DescriptionAttribute(SR.GetString("BrushHierarchy_Brush_Property")),
				new DisplayNameAttribute("Brush"));
				builder.AddCustomAttributes(type, "Children",
				new DescriptionAttribute(SR.GetString("BrushHierarchy_Children_Property")),
				new DisplayNameAttribute("Children"));
				// OlapAxisCell is the last type. Its five properties cover the row and column
				// indices, the row and column tuples, and the cell.
				type = assembly.GetType("Synetors.Controls.Charts.OlapAxisCell");

				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisible && !string.IsNullOrEmpty("")));

				// The row entries come before the column entries, but order within a type does not
				// affect the resulting table. Each entry is keyed by property name.
				builder.AddCustomAttributes(type, "RowIndex",
				new DescriptionAttribute(SR.GetString("OlapAxisCell_RowIndex_Property")),
				new DisplayNameAttribute("RowIndex"));
				builder.AddCustomAttributes(type, "ColumnIndex",
				new DescriptionAttribute(SR.GetString("OlapAxisCell_ColumnIndex_Property")),
				new DisplayNameAttribute("ColumnIndex"));
				builder.AddCustomAttributes(type, "Cell",
				new DescriptionAttribute(SR.GetString("OlapAxisCell_Cell_Property")),
				new DisplayNameAttribute("Cell"));
				builder.AddCustomAttributes(type, "RowTuple",
				new DescriptionAttribute(SR.GetString("OlapAxisCell_RowTuple_Property")),
				new DisplayNameAttribute("RowTuple"));
				builder.AddCustomAttributes(type, "ColumnTuple",
				new DescriptionAttribute(SR.GetString("OlapAxisCell_ColumnTuple_Property")),
				new DisplayNameAttribute("ColumnTuple"));

				// The table is created only after every type has been registered. This is the only
				// exit from the getter, so any exception from a lookup or resource call above
				// prevents a table from being returned.
				return builder.CreateTable();
			}
        }
    }
}
