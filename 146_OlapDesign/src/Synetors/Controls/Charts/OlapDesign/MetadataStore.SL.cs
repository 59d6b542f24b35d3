/*
 * Builds the design-time attribute table that a designer reads for the OLAP chart types in this
 * assembly. The single getter first makes a request call. It then looks up each type by its full
 * name and marks whether that type is browsable in the toolbox. For many types it also attaches a
 * description and a display name to each listed property, and it finally returns the finished
 * table. The only state shared across steps is the local builder and the reused type variable, so
 * each block of additions depends on the lookup just before it. Toolbox visibility depends on
 * whether the host process is devenv.exe and on resource strings read through SR.
 */
using Synetors.Controls.Charts;
using Microsoft.Windows.Design.Metadata;

namespace Synetors.Controls.Charts.OlapDesign
{
	/// <summary>
	/// Provides metadata for all entries in the Olap chart control.
	/// </summary>
	internal class MetadataStore : IProvideAttributeTable
	{
		/// <summary>
		/// The table is exposed through IProvideAttributeTable and has no backing field. Every read
		/// therefore builds a new builder and table, and it repeats the process check and the
		/// request call below.
		/// </summary>
		public AttributeTable AttributeTable
		{
			get
			{
				// True only when the current process's main module name is exactly devenv.exe.
				// string.Equals here compares ordinally and case-sensitively, so any other host
				// name, or a different casing, gives false. This flag feeds every
				// toolbox-visibility expression below.
				bool inVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

                // One builder collects every attribute added in this getter. Nothing is read back
                // from it until CreateTable at the end, so all additions have to happen before
                // that call to appear in the result.
                Microsoft.Windows.Design.Metadata.AttributeTableBuilder builder = new Microsoft.Windows.Design.Metadata.AttributeTableBuilder();
				// This variable is reused for every type. Each region reassigns it before adding
				// attributes, so if a block of additions were moved above its own region's GetType
				// call, it would attach to the previous type instead.
				System.Type type;
				// Every type is resolved from the assembly that defines OlapLabelInfo, so each
				// name looked up below has to belong to that same assembly.
				System.Reflection.Assembly assembly = typeof(Synetors.Controls.Charts.OlapLabelInfo).Assembly;

				// This runs on each read of the property, before any type lookup, and receives the
				// assembly and a fixed label. Any value it returns is not used here.
				Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));

				#region Synetors.Controls.Charts.OlapAxis class

				// Assembly.GetType needs the exact, namespace-qualified name. It returns null
				// rather than throwing when no type matches, so a renamed type would pass null on
				// to the builder in the next call.
				type = assembly.GetType("Synetors.Controls.Charts.OlapAxis");
				// string.IsNullOrEmpty("") is true, so its negation is false, and the whole
				// conjunction is false whatever inVS holds. The result is that OlapAxis is marked
				// not browsable in the toolbox both inside and outside devenv.exe.
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// Each property entry pairs a description with a display name that is identical to
				// the property name. The description text comes from SR under the key
				// TypeName_PropertyName_Property; here OlapAxis_DataSource_Property supplies the
				// text shown for DataSource.
				builder.AddCustomAttributes(type, "DataSource", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxis_DataSource_Property")),
						new System.ComponentModel.DisplayNameAttribute("DataSource")
					}
				);

				// The same pattern applies to ItemsCount: the attributes are keyed by this exact
				// property name string, and the description comes from
				// OlapAxis_ItemsCount_Property.
				builder.AddCustomAttributes(type, "ItemsCount", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxis_ItemsCount_Property")),
						new System.ComponentModel.DisplayNameAttribute("ItemsCount")
					}
				);

				builder.AddCustomAttributes(type, "OlapAxisSource", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxis_OlapAxisSource_Property")),
						new System.ComponentModel.DisplayNameAttribute("OlapAxisSource")
					}
				);

				// LabelStyle is the last OlapAxis entry. Everything from here down to the next
				// GetType call still targets OlapAxis.
				builder.AddCustomAttributes(type, "LabelStyle", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxis_LabelStyle_Property")),
						new System.ComponentModel.DisplayNameAttribute("LabelStyle")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapAxis class


				#region Synetors.Controls.Charts.OlapXAxis class

				// Reassigning type here ends the OlapAxis additions, and the entries that follow
				// apply to OlapXAxis.
				type = assembly.GetType("Synetors.Controls.Charts.OlapXAxis");
				// This is the same always-false visibility expression as for OlapAxis, so
				// OlapXAxis is kept out of the toolbox in every host.
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// Only DefaultSeries and YAxis are listed for OlapXAxis, and their description
				// keys use the OlapXAxis prefix rather than OlapAxis.
				builder.AddCustomAttributes(type, "DefaultSeries", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapXAxis_DefaultSeries_Property")),
						new System.ComponentModel.DisplayNameAttribute("DefaultSeries")
					}
				);

				builder.AddCustomAttributes(type, "YAxis", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapXAxis_YAxis_Property")),
						new System.ComponentModel.DisplayNameAttribute("YAxis")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapXAxis class


				#region Synetors.Controls.Charts.OlapLabelInfo class

				// OlapLabelInfo is used in two places: it is looked up here, and at the top of the
				// getter it locates the assembly that every lookup searches.
				type = assembly.GetType("Synetors.Controls.Charts.OlapLabelInfo");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// The property name Lables is passed as written, and the resource key
				// OlapLabelInfo_Lables_Property uses the same spelling. Changing one without the
				// other would split the description from its property.
				builder.AddCustomAttributes(type, "Lables", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapLabelInfo_Lables_Property")),
						new System.ComponentModel.DisplayNameAttribute("Lables")
					}
				);

				// OriginalTupleIndex is also registered under OlapSeriesInfo further down. Each
				// registration reads its description from a key with its own type prefix.
				builder.AddCustomAttributes(type, "OriginalTupleIndex", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapLabelInfo_OriginalTupleIndex_Property")),
						new System.ComponentModel.DisplayNameAttribute("OriginalTupleIndex")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapLabelInfo class


				#region Synetors.Controls.Charts.OlapLabelControl class

				type = assembly.GetType("Synetors.Controls.Charts.OlapLabelControl");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// OlapLabelControl has one property entry, Label, whose description comes from
				// OlapLabelControl_Label_Property.
				builder.AddCustomAttributes(type, "Label", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapLabelControl_Label_Property")),
						new System.ComponentModel.DisplayNameAttribute("Label")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapLabelControl class


				#region Synetors.Controls.Charts.OlapLabel class

				type = assembly.GetType("Synetors.Controls.Charts.OlapLabel");
				// OlapLabel is hidden from the toolbox by the same constant-false test as the
				// types above.
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				builder.AddCustomAttributes(type, "ParentLabel", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapLabel_ParentLabel_Property")),
						new System.ComponentModel.DisplayNameAttribute("ParentLabel")
					}
				);

				builder.AddCustomAttributes(type, "Member", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapLabel_Member_Property")),
						new System.ComponentModel.DisplayNameAttribute("Member")
					}
				);

				// IsExpanded is registered here and again on OlapPieChartLegendItemData. The two
				// entries take their descriptions from different keys, so each type can be given
				// its own text.
				builder.AddCustomAttributes(type, "IsExpanded", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapLabel_IsExpanded_Property")),
						new System.ComponentModel.DisplayNameAttribute("IsExpanded")
					}
				);

				builder.AddCustomAttributes(type, "IsToggleVisible", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapLabel_IsToggleVisible_Property")),
						new System.ComponentModel.DisplayNameAttribute("IsToggleVisible")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapLabel class


				#region Synetors.Controls.Charts.OlapLabelPanel class

				type = assembly.GetType("Synetors.Controls.Charts.OlapLabelPanel");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// BreadthCount is the only property listed for OlapLabelPanel.
				builder.AddCustomAttributes(type, "BreadthCount", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapLabelPanel_BreadthCount_Property")),
						new System.ComponentModel.DisplayNameAttribute("BreadthCount")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapLabelPanel class


				#region Synetors.Controls.Charts.OlapLabelPanelHorizontal class

				// OlapLabelPanelHorizontal receives only the visibility attribute and has no
				// property entries.
				type = assembly.GetType("Synetors.Controls.Charts.OlapLabelPanelHorizontal");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				#endregion //Synetors.Controls.Charts.OlapLabelPanelHorizontal class


				#region Synetors.Controls.Charts.OlapPieChartLegendItemData class

				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartLegendItemData");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// OlapPieChartLegendItemData has the longest plain list in this getter, and every
				// entry follows the same two-attribute pattern with no category.
				builder.AddCustomAttributes(type, "IsExpanded", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsExpanded_Property")),
						new System.ComponentModel.DisplayNameAttribute("IsExpanded")
					}
				);

				builder.AddCustomAttributes(type, "IsEnabled", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsEnabled_Property")),
						new System.ComponentModel.DisplayNameAttribute("IsEnabled")
					}
				);

				// Name is registered on OlapPieChartLegendItemData, OlapSeriesInfo and
				// OlapPieChartItemData. Each of these uses a key prefixed with its own type name.
				builder.AddCustomAttributes(type, "Name", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Name_Property")),
						new System.ComponentModel.DisplayNameAttribute("Name")
					}
				);

				builder.AddCustomAttributes(type, "Fill", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Fill_Property")),
						new System.ComponentModel.DisplayNameAttribute("Fill")
					}
				);

				builder.AddCustomAttributes(type, "Items", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Items_Property")),
						new System.ComponentModel.DisplayNameAttribute("Items")
					}
				);

				builder.AddCustomAttributes(type, "IsLoaded", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsLoaded_Property")),
						new System.ComponentModel.DisplayNameAttribute("IsLoaded")
					}
				);

				builder.AddCustomAttributes(type, "HasChildren", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_HasChildren_Property")),
						new System.ComponentModel.DisplayNameAttribute("HasChildren")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapPieChartLegendItemData class


				#region Synetors.Controls.Charts.OlapSeriesInfo class

				// OlapSeriesInfo is looked up and hidden in the same way as the label types.
				type = assembly.GetType("Synetors.Controls.Charts.OlapSeriesInfo");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				builder.AddCustomAttributes(type, "Name", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapSeriesInfo_Name_Property")),
						new System.ComponentModel.DisplayNameAttribute("Name")
					}
				);

				builder.AddCustomAttributes(type, "Title", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapSeriesInfo_Title_Property")),
						new System.ComponentModel.DisplayNameAttribute("Title")
					}
				);

				builder.AddCustomAttributes(type, "OriginalTupleIndex", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapSeriesInfo_OriginalTupleIndex_Property")),
						new System.ComponentModel.DisplayNameAttribute("OriginalTupleIndex")
					}
				);

				// ItemsSource here reads OlapSeriesInfo_ItemsSource_Property. The ItemsSource
				// entry under OlapPieChartItem reads a separate key.
				builder.AddCustomAttributes(type, "ItemsSource", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapSeriesInfo_ItemsSource_Property")),
						new System.ComponentModel.DisplayNameAttribute("ItemsSource")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapSeriesInfo class


				#region Synetors.Controls.Charts.SeriesCreatingEventArgs class

				// Event-argument types go through the same lookup and constant-false visibility as
				// the control types.
				type = assembly.GetType("Synetors.Controls.Charts.SeriesCreatingEventArgs");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// SeriesInfo and Series are the two entries registered for
				// SeriesCreatingEventArgs.
				builder.AddCustomAttributes(type, "SeriesInfo", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("SeriesCreatingEventArgs_SeriesInfo_Property")),
						new System.ComponentModel.DisplayNameAttribute("SeriesInfo")
					}
				);

				builder.AddCustomAttributes(type, "Series", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("SeriesCreatingEventArgs_Series_Property")),
						new System.ComponentModel.DisplayNameAttribute("Series")
					}
				);

				#endregion //Synetors.Controls.Charts.SeriesCreatingEventArgs class


				#region Synetors.Controls.Charts.SeriesInitializingEventArgs class

				// SeriesInitializingEventArgs gets only the visibility attribute and no property
				// entries.
				type = assembly.GetType("Synetors.Controls.Charts.SeriesInitializingEventArgs");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				#endregion //Synetors.Controls.Charts.SeriesInitializingEventArgs class


				#region Synetors.Controls.Charts.OlapPieChartLegend class

				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartLegend");
				// Here visibility depends on a real resource value. Browsable is true only when
				// the host is not devenv.exe and the XamOlapPieChartSupportingControlsAssetLibrary
				// string is non-empty. For example, with inVS false and a non-empty string the
				// test is true, while inside devenv.exe it is false whatever the string holds. The
				// same string also becomes the toolbox category, and both attributes are added in
				// one call on the type itself.
				builder.AddCustomAttributes(type, 
					new System.Attribute[] 
					{ 
						new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary")) == false),
						new Microsoft.Windows.Design.ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary"))
					}
				);

				#endregion //Synetors.Controls.Charts.OlapPieChartLegend class


				#region Synetors.Controls.Charts.OlapPieChartItemsPanel class

				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartItemsPanel");
				// OlapPieChartItemsPanel goes back to the constant-false test and has no property
				// entries.
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				#endregion //Synetors.Controls.Charts.OlapPieChartItemsPanel class


				#region Synetors.Controls.Charts.XamOlapPieChart class

				type = assembly.GetType("Synetors.Controls.Charts.XamOlapPieChart");
				// This test is an OR, unlike the AND used for the other types. Inside devenv.exe
				// the chart is always browsable. Outside it, the chart is browsable only when the
				// XamOlapPieChartAssetLibrary string is non-empty, and that same string names its
				// toolbox category.
				builder.AddCustomAttributes(type, 
					new System.Attribute[] 
					{ 
						new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == true || string.IsNullOrEmpty(SR.GetString("XamOlapPieChartAssetLibrary")) == false),
						new Microsoft.Windows.Design.ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartAssetLibrary"))
					}
				);

				// This call receives the builder and the XamOlapPieChart type. It therefore has to
				// stay after this region's GetType call and before CreateTable for anything it
				// adds to reach the returned table.
				Utility.AddTelemetryAttributes(builder, type);

				// XamOlapPieChart properties carry a third attribute. It is a
				// CategoryAttributeAnalytics built from the XamOlapPieChart_Properties string, the
				// assembly and the fixed name XamOlapPieChart.
				builder.AddCustomAttributes(type, "DataSource", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("XamOlapPieChart_DataSource_Property")),
						new System.ComponentModel.DisplayNameAttribute("DataSource"),
						new CategoryAttributeAnalytics(SR.GetString("XamOlapPieChart_Properties"), assembly, "XamOlapPieChart")
					}
				);

				// The category arguments are repeated verbatim in every XamOlapPieChart entry, so
				// changing the category means editing each of them.
				builder.AddCustomAttributes(type, "OlapAxisSource", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("XamOlapPieChart_OlapAxisSource_Property")),
						new System.ComponentModel.DisplayNameAttribute("OlapAxisSource"),
						new CategoryAttributeAnalytics(SR.GetString("XamOlapPieChart_Properties"), assembly, "XamOlapPieChart")
					}
				);

				builder.AddCustomAttributes(type, "Title", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("XamOlapPieChart_Title_Property")),
						new System.ComponentModel.DisplayNameAttribute("Title"),
						new CategoryAttributeAnalytics(SR.GetString("XamOlapPieChart_Properties"), assembly, "XamOlapPieChart")
					}
				);

				// ItemWidth and ItemHeight are registered separately, each with its own
				// description key and the shared category.
				builder.AddCustomAttributes(type, "ItemWidth", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemWidth_Property")),
						new System.ComponentModel.DisplayNameAttribute("ItemWidth"),
						new CategoryAttributeAnalytics(SR.GetString("XamOlapPieChart_Properties"), assembly, "XamOlapPieChart")
					}
				);

				builder.AddCustomAttributes(type, "ItemHeight", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemHeight_Property")),
						new System.ComponentModel.DisplayNameAttribute("ItemHeight"),
						new CategoryAttributeAnalytics(SR.GetString("XamOlapPieChart_Properties"), assembly, "XamOlapPieChart")
					}
				);

				builder.AddCustomAttributes(type, "ItemStyle", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemStyle_Property")),
						new System.ComponentModel.DisplayNameAttribute("ItemStyle"),
						new CategoryAttributeAnalytics(SR.GetString("XamOlapPieChart_Properties"), assembly, "XamOlapPieChart")
					}
				);

				// BrushesHierarchy is the last XamOlapPieChart property and closes that type's
				// category-bearing entries.
				builder.AddCustomAttributes(type, "BrushesHierarchy", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("XamOlapPieChart_BrushesHierarchy_Property")),
						new System.ComponentModel.DisplayNameAttribute("BrushesHierarchy"),
						new CategoryAttributeAnalytics(SR.GetString("XamOlapPieChart_Properties"), assembly, "XamOlapPieChart")
					}
				);

				#endregion //Synetors.Controls.Charts.XamOlapPieChart class


				#region Synetors.Controls.Charts.OlapPieChartItem class

				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartItem");
				// This uses the same rule as OlapPieChartLegend: OlapPieChartItem is hidden inside
				// devenv.exe, and outside it the item is visible only when the supporting-controls
				// string is non-empty. That string also sets its category.
				builder.AddCustomAttributes(type, 
					new System.Attribute[] 
					{ 
						new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary")) == false),
						new Microsoft.Windows.Design.ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary"))
					}
				);

				// OlapPieChartItem entries carry only a description and a display name; there is
				// no category attribute, unlike the chart's entries.
				builder.AddCustomAttributes(type, "Title", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItem_Title_Property")),
						new System.ComponentModel.DisplayNameAttribute("Title")
					}
				);

				builder.AddCustomAttributes(type, "ItemsSource", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItem_ItemsSource_Property")),
						new System.ComponentModel.DisplayNameAttribute("ItemsSource")
					}
				);

				builder.AddCustomAttributes(type, "Brushes", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItem_Brushes_Property")),
						new System.ComponentModel.DisplayNameAttribute("Brushes")
					}
				);

				// FullTitle is the last OlapPieChartItem entry before the type variable moves on.
				builder.AddCustomAttributes(type, "FullTitle", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItem_FullTitle_Property")),
						new System.ComponentModel.DisplayNameAttribute("FullTitle")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapPieChartItem class


				#region Synetors.Controls.Charts.OlapPieChartItemData class

				type = assembly.GetType("Synetors.Controls.Charts.OlapPieChartItemData");
				// OlapPieChartItemData is hidden by the constant-false test.
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				builder.AddCustomAttributes(type, "Value", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItemData_Value_Property")),
						new System.ComponentModel.DisplayNameAttribute("Value")
					}
				);

				// Value and FormattedValue are separate entries, each with its own description
				// key.
				builder.AddCustomAttributes(type, "FormattedValue", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItemData_FormattedValue_Property")),
						new System.ComponentModel.DisplayNameAttribute("FormattedValue")
					}
				);

				builder.AddCustomAttributes(type, "Name", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItemData_Name_Property")),
						new System.ComponentModel.DisplayNameAttribute("Name")
					}
				);

				builder.AddCustomAttributes(type, "Tuple", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItemData_Tuple_Property")),
						new System.ComponentModel.DisplayNameAttribute("Tuple")
					}
				);

				// FullName is the last entry for OlapPieChartItemData.
				builder.AddCustomAttributes(type, "FullName", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapPieChartItemData_FullName_Property")),
						new System.ComponentModel.DisplayNameAttribute("FullName")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapPieChartItemData class


				#region Synetors.Controls.Charts.BrushHierarchyCollection class

				type = assembly.GetType("Synetors.Controls.Charts.BrushHierarchyCollection");
				// BrushHierarchyCollection gets only the visibility attribute and no property
				// entries.
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				#endregion //Synetors.Controls.Charts.BrushHierarchyCollection class


				#region Synetors.Controls.Charts.BrushHierarchy class

				type = assembly.GetType("Synetors.Controls.Charts.BrushHierarchy");
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// BrushHierarchy lists two entries, Brush and Children, in the standard
				// two-attribute form.
				builder.AddCustomAttributes(type, "Brush", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("BrushHierarchy_Brush_Property")),
						new System.ComponentModel.DisplayNameAttribute("Brush")
					}
				);

				builder.AddCustomAttributes(type, "Children", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("BrushHierarchy_Children_Property")),
						new System.ComponentModel.DisplayNameAttribute("Children")
					}
				);

				#endregion //Synetors.Controls.Charts.BrushHierarchy class


				#region Synetors.Controls.Charts.OlapAxisCell class

				type = assembly.GetType("Synetors.Controls.Charts.OlapAxisCell");
				// OlapAxisCell is the final type looked up, and it is also hidden by the
				// constant-false test.
				builder.AddCustomAttributes(type, new System.Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(inVS == false && string.IsNullOrEmpty("") == false) });

				// RowIndex and ColumnIndex are listed before Cell and the two tuple properties.
				// The order of these calls only decides when each entry is added to the builder.
				builder.AddCustomAttributes(type, "RowIndex", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxisCell_RowIndex_Property")),
						new System.ComponentModel.DisplayNameAttribute("RowIndex")
					}
				);

				builder.AddCustomAttributes(type, "ColumnIndex", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxisCell_ColumnIndex_Property")),
						new System.ComponentModel.DisplayNameAttribute("ColumnIndex")
					}
				);

				builder.AddCustomAttributes(type, "Cell", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxisCell_Cell_Property")),
						new System.ComponentModel.DisplayNameAttribute("Cell")
					}
				);

				builder.AddCustomAttributes(type, "RowTuple", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxisCell_RowTuple_Property")),
						new System.ComponentModel.DisplayNameAttribute("RowTuple")
					}
				);

				// ColumnTuple is the last attribute added before the table is created.
				builder.AddCustomAttributes(type, "ColumnTuple", 
					new System.Attribute[] 
					{ 
						new System.ComponentModel.DescriptionAttribute(SR.GetString("OlapAxisCell_ColumnTuple_Property")),
						new System.ComponentModel.DisplayNameAttribute("ColumnTuple")
					}
				);

				#endregion //Synetors.Controls.Charts.OlapAxisCell class

				// This turns everything collected into the table handed back to the caller.
				// Because the builder is local, a fresh table results from each read of the
				// property.
				return builder.CreateTable();
			}
		}
	}
}
