/*
 * Builds the design-time attribute table for the chart types in the assembly that defines
 * OlapLabelInfo. For each type it sets whether the type shows in the toolbox and, for some, a
 * toolbox category. For each listed property it sets a description and display name, and for
 * XamOlapPieChart also a property-grid category. All the work happens in the AttributeTable
 * getter, in this order: it checks whether the host process is devenv.exe, checks whether the
 * design library exports a ToolboxBrowsableBehavior enum, then walks the types in a fixed
 * sequence. For each type it gets a toolbox attribute from ConstructToolboxBrowsableAttribute and
 * adds it, with the property attributes, to one AttributeTableBuilder. The table is created only
 * after every type has been added.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Microsoft.Windows.Design.Interaction;

namespace Synetors.Controls.Charts.OlapDesign
{
	/// <summary>
	/// Implements IProvideAttributeTable, so the designer reads the metadata through the
	/// AttributeTable property. The class has no instance fields; all shared state is the static
	/// enum lookup and the three byte values below.
	/// </summary>
	internal class MetadataStore : IProvideAttributeTable
	{
		/// <summary>
		/// Raw values that Enum.ToObject turns into ToolboxBrowsableBehavior members. They are kept
		/// as bytes because the enum type is only known by reflection at run time. This one is used
		/// when a type is not hidden from the toolbox.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
		/// <summary>
		/// Used when a type is hidden but the caller allows it to be added to the toolbox by hand.
		/// </summary>
		private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
		/// <summary>
		/// Used when a type is hidden and may not be added by hand. Every type registered below,
		/// except XamOlapPieChart, passes that combination.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_Disabled = 2;
		/// <summary>
		/// Searches the public types of the assembly that defines ToolboxBrowsableAttribute for one
		/// whose simple name is ToolboxBrowsableBehavior. The result is null if there is none, and
		/// the getter treats null as "enum-based behavior not supported". As a static field
		/// initializer, it runs once, before the class is first used.
		/// </summary>
		internal static Type ToolboxBrowsableBehaviorType = typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");

	    /// <summary>
	    /// Chooses a toolbox visibility attribute from the host and three per-type flags. In Visual
	    /// Studio with the enum available, it uses the enum-taking constructor of
	    /// ToolboxBrowsableAttribute. In Visual Studio without the enum, it uses the plain Yes or
	    /// No instance. In any other host only shouldAddIfNotVS counts. Example: isVS false,
	    /// hideFromToolbox true, shouldAddIfNotVS true gives ToolboxBrowsableAttribute.Yes.
	    /// </summary>
	    private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            Attribute toolboxBrowsableAttribute = null;
            Object toolboxBrowsableAttributeParam = null;

            // couldBeAddedToToolboxManually is read only on this branch. On the other two paths it
            // has no effect.
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // The combined test must come before the plain hideFromToolbox test. Otherwise a
                // hidden type that may be added by hand would take the Disabled branch.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    // Enum.ToObject turns the byte into a boxed member of the reflected enum type,
                    // so it can be passed as a constructor argument.
                    toolboxBrowsableAttributeParam = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                }
                else if (hideFromToolbox)
                {
                    toolboxBrowsableAttributeParam = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                }
                else
                {
                    // Reached only when hideFromToolbox is false. Of the calls in this class, that
                    // is only XamOlapPieChart.
                    toolboxBrowsableAttributeParam = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                }

                if (toolboxBrowsableAttributeParam != null)
                {
                    // Reflection is used because the enum-taking constructor cannot be named at
                    // compile time. Activator.CreateInstance picks the constructor from the
                    // runtime type of the argument and throws MissingMethodException if no
                    // constructor accepts it.
                    toolboxBrowsableAttribute = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), new object[] { toolboxBrowsableAttributeParam });
                }
            }
            else if (isVS)
            {
                // Without the enum, hidden types get No and visible types get Yes. Example:
                // hideFromToolbox true gives ToolboxBrowsableAttribute.No whatever the manual-add
                // flag says.
                toolboxBrowsableAttribute = (hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes);
            }
            else
            {
                // Outside Visual Studio, hideFromToolbox is ignored. Callers compute
                // shouldAddIfNotVS from whether a toolbox category string is non-empty, so here a
                // type is listed only when it has a category to go into.
                toolboxBrowsableAttribute = (shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No);
            }

            // The last two branches always assign a value. The first assigns one once the enum
            // value has been built.
            return toolboxBrowsableAttribute;
        }

		// Microsoft.Windows.Design.Metadata.IProvideAttributeTable
		public AttributeTable AttributeTable
		{
			// Each read rebuilds everything: the host check, the Utility.SendWebRequest call,
			// every attribute instance and a new builder. Nothing is cached between reads.
			get 
			{
                // string.Equals here is an ordinal, case-sensitive comparison of the main module's
                // file name. For example, a module reported as "DEVENV.EXE" would not count as
                // Visual Studio, and every type would take the non-VS path in
                // ConstructToolboxBrowsableAttribute.
                bool isVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
				// Comes from the static lookup, so it has the same value on every read within the
				// process.
				bool supportsToolboxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;
				// One builder gathers every entry. The CreateTable call at the end turns them into
				// the returned table.
				AttributeTableBuilder builder = new AttributeTableBuilder();
				Type type = typeof(OlapLabelInfo);
				// Every GetType call below searches this assembly, the one that defines
				// OlapLabelInfo, by full type name.
				Assembly visualStudioDesignerAssemblyInstance = type.Assembly;
				Attribute toolboxBrowsableAttribute = null;

                // This call comes before any attribute is registered, so it runs on every read of
                // the table, whatever the host. It is passed the assembly and the text "Read
                // attributes".
                Utility.SendWebRequest(new RequestData(visualStudioDesignerAssemblyInstance, "Read attributes"));
                
                #region OlapAxis
                // Assembly.GetType returns null when the name is not found. The registration calls
                // in this section address the type by its name string, not by this result.
                type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapAxis");
                // The arguments mean hidden and not addable by hand. The last argument negates
                // IsNullOrEmpty of a literal with no category text, so it is false. In Visual
                // Studio this type therefore gets the Disabled value or No, and elsewhere No.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
                // Type-level entry: this overload takes the full type name and the attributes for
                // the type itself. Here that is only the toolbox attribute, with no
                // ToolboxCategoryAttribute.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxis", new Attribute[] {
					toolboxBrowsableAttribute,
                    });
                // Property entries add the property name as a third argument. Each one pairs a
                // description looked up with the resource key TypeName_PropertyName_Property and a
                // display name equal to the property name.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxis", "DataSource", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxis_DataSource_Property")),
					new DisplayNameAttribute("DataSource") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxis", "ItemsCount", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxis_ItemsCount_Property")),
					new DisplayNameAttribute("ItemsCount") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxis", "OlapAxisSource", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxis_OlapAxisSource_Property")),
					new DisplayNameAttribute("OlapAxisSource") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxis", "LabelStyle", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxis_LabelStyle_Property")),
					new DisplayNameAttribute("LabelStyle") }); 
			#endregion // OlapAxis

				#region OlapXAxis
				// Same toolbox settings as OlapAxis: hidden everywhere and no toolbox category.
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapXAxis");
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapXAxis", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// Each property entry follows the OlapAxis pattern: a resource description keyed
				// by type and property, plus a matching display name.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapXAxis", "DefaultSeries", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapXAxis_DefaultSeries_Property")),
					new DisplayNameAttribute("DefaultSeries") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapXAxis", "YAxis", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapXAxis_YAxis_Property")),
					new DisplayNameAttribute("YAxis") }); 
			#endregion // OlapXAxis

				// OlapLabelInfo
				#region OlapLabelInfo
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapLabelInfo");
                // Hidden in every host. The manual-add flag is false, so the CanBeAdded value is
                // not chosen.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabelInfo", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// The property name, display name and resource key are all built from the same
				// spelling, so changing one means changing all three.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabelInfo", "Lables", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapLabelInfo_Lables_Property")),
					new DisplayNameAttribute("Lables") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabelInfo", "OriginalTupleIndex", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapLabelInfo_OriginalTupleIndex_Property")),
					new DisplayNameAttribute("OriginalTupleIndex") }); 
			#endregion // OlapLabelInfo

			#region OlapLabelControl
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapLabelControl");
                // Registered like the other supporting types: hidden and with no category.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabelControl", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// The only property listed for this type.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabelControl", "Label", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapLabelControl_Label_Property")),
					new DisplayNameAttribute("Label") }); 
			#endregion // OlapLabelControl

			#region OlapLabel
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapLabel");
                // Same hidden, no-category settings as the label types above.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabel", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// Four properties follow, each with a resource description and a display name
				// equal to its name.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabel", "ParentLabel", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapLabel_ParentLabel_Property")),
					new DisplayNameAttribute("ParentLabel") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabel", "Member", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapLabel_Member_Property")),
					new DisplayNameAttribute("Member") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabel", "IsExpanded", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapLabel_IsExpanded_Property")),
					new DisplayNameAttribute("IsExpanded") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabel", "IsToggleVisible", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapLabel_IsToggleVisible_Property")),
					new DisplayNameAttribute("IsToggleVisible") }); 
			#endregion // OlapLabel

			#region OlapLabelPanel
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapLabelPanel");
                // Hidden in every host.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabelPanel", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// The only property listed for this type.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabelPanel", "BreadthCount", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapLabelPanel_BreadthCount_Property")),
					new DisplayNameAttribute("BreadthCount") }); 
			#endregion // OlapLabelPanel

			#region OlapLabelPanelHorizontal
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapLabelPanelHorizontal");
                // This type gets only the toolbox attribute. No property entries are added for it.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapLabelPanelHorizontal", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

			#endregion // OlapLabelPanelHorizontal

			#region OlapPieChartLegendItemData
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapPieChartLegendItemData");
                // Hidden in every host, with no category.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegendItemData", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// Seven properties follow, each with the usual description and display-name pair
				// and no category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegendItemData", "IsExpanded", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsExpanded_Property")),
					new DisplayNameAttribute("IsExpanded") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegendItemData", "IsEnabled", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsEnabled_Property")),
					new DisplayNameAttribute("IsEnabled") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegendItemData", "Name", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Name_Property")),
					new DisplayNameAttribute("Name") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegendItemData", "Fill", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Fill_Property")),
					new DisplayNameAttribute("Fill") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegendItemData", "Items", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_Items_Property")),
					new DisplayNameAttribute("Items") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegendItemData", "IsLoaded", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_IsLoaded_Property")),
					new DisplayNameAttribute("IsLoaded") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegendItemData", "HasChildren", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartLegendItemData_HasChildren_Property")),
					new DisplayNameAttribute("HasChildren") }); 
			#endregion // OlapPieChartLegendItemData

			#region OlapSeriesInfo
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapSeriesInfo");
                // Hidden in every host, with no category.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapSeriesInfo", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// Four properties follow, each with a description and a matching display name.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapSeriesInfo", "Name", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapSeriesInfo_Name_Property")),
					new DisplayNameAttribute("Name") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapSeriesInfo", "Title", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapSeriesInfo_Title_Property")),
					new DisplayNameAttribute("Title") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapSeriesInfo", "OriginalTupleIndex", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapSeriesInfo_OriginalTupleIndex_Property")),
					new DisplayNameAttribute("OriginalTupleIndex") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapSeriesInfo", "ItemsSource", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapSeriesInfo_ItemsSource_Property")),
					new DisplayNameAttribute("ItemsSource") }); 
			#endregion // OlapSeriesInfo

			#region SeriesCreatingEventArgs
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.SeriesCreatingEventArgs");
                // Event-argument types go through the same visibility call, so they too are hidden
                // in every host.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SeriesCreatingEventArgs", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// Two properties follow, without a category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SeriesCreatingEventArgs", "SeriesInfo", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("SeriesCreatingEventArgs_SeriesInfo_Property")),
					new DisplayNameAttribute("SeriesInfo") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SeriesCreatingEventArgs", "Series", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("SeriesCreatingEventArgs_Series_Property")),
					new DisplayNameAttribute("Series") }); 
			#endregion // SeriesCreatingEventArgs

			#region SeriesInitializingEventArgs
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.SeriesInitializingEventArgs");
                // Only the toolbox attribute is added. No properties are listed for this type.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.SeriesInitializingEventArgs", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

			#endregion // SeriesInitializingEventArgs

			#region OlapPieChartLegend
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapPieChartLegend");
                // Differs from the hidden types above. The non-VS flag and the
                // ToolboxCategoryAttribute read the same resource key. Outside Visual Studio the
                // legend is offered in the toolbox only when that resource string is non-empty,
                // and then under that category. In Visual Studio it stays hidden.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary"))));
				// The category attribute is added whatever the visibility result, so in Visual
				// Studio it rides along on a hidden type.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartLegend", new Attribute[] {
					toolboxBrowsableAttribute,
					new ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary")) });
			#endregion // OlapPieChartLegend

			#region OlapPieChartItemsPanel
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapPieChartItemsPanel");
                // Hidden in every host, with no category and no property entries.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItemsPanel", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

			#endregion // OlapPieChartItemsPanel

			#region XamOlapPieChart
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.XamOlapPieChart");
                // The only call that passes hideFromToolbox false. In Visual Studio the chart gets
                // the AddedByDefault value or Yes. Elsewhere it is listed only when the
                // XamOlapPieChart asset library resource string is non-empty.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, (!string.IsNullOrEmpty(SR.GetString("XamOlapPieChartAssetLibrary"))));
				// The category comes from the same resource key as the non-VS flag, so visibility
				// outside Visual Studio and the category name stay in step.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamOlapPieChart", new Attribute[] {
					toolboxBrowsableAttribute,
					new ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartAssetLibrary")) });
                // The type variable is read only here. It holds the GetType result from just
                // above, which is null if that name is not defined in the assembly.
                Utility.AddTelemetryAttributes(builder, type);

				// Unlike every other type, each property here also gets a category from
				// CreateCategory. All seven properties pass the same resource key and type name,
				// so they share one category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamOlapPieChart", "DataSource", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("XamOlapPieChart_DataSource_Property")),
					new DisplayNameAttribute("DataSource"),
					DesignMetadataHelper.CreateCategory(SR.GetString("XamOlapPieChart_Properties"), "Synetors.Controls.Charts.XamOlapPieChart")}); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamOlapPieChart", "OlapAxisSource", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("XamOlapPieChart_OlapAxisSource_Property")),
					new DisplayNameAttribute("OlapAxisSource"),
					DesignMetadataHelper.CreateCategory(SR.GetString("XamOlapPieChart_Properties"), "Synetors.Controls.Charts.XamOlapPieChart")}); 
				// Same three-attribute pattern as DataSource: description, display name and the
				// shared XamOlapPieChart category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamOlapPieChart", "Title", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("XamOlapPieChart_Title_Property")),
					new DisplayNameAttribute("Title"),
					DesignMetadataHelper.CreateCategory(SR.GetString("XamOlapPieChart_Properties"), "Synetors.Controls.Charts.XamOlapPieChart")}); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamOlapPieChart", "ItemWidth", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemWidth_Property")),
					new DisplayNameAttribute("ItemWidth"),
					DesignMetadataHelper.CreateCategory(SR.GetString("XamOlapPieChart_Properties"), "Synetors.Controls.Charts.XamOlapPieChart")}); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamOlapPieChart", "ItemHeight", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemHeight_Property")),
					new DisplayNameAttribute("ItemHeight"),
					DesignMetadataHelper.CreateCategory(SR.GetString("XamOlapPieChart_Properties"), "Synetors.Controls.Charts.XamOlapPieChart")}); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamOlapPieChart", "ItemStyle", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("XamOlapPieChart_ItemStyle_Property")),
					new DisplayNameAttribute("ItemStyle"),
					DesignMetadataHelper.CreateCategory(SR.GetString("XamOlapPieChart_Properties"), "Synetors.Controls.Charts.XamOlapPieChart")}); 
				// Last of the seven categorized properties. New properties of this type need the
				// same CreateCategory argument to join the group.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.XamOlapPieChart", "BrushesHierarchy", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("XamOlapPieChart_BrushesHierarchy_Property")),
					new DisplayNameAttribute("BrushesHierarchy"),
					DesignMetadataHelper.CreateCategory(SR.GetString("XamOlapPieChart_Properties"), "Synetors.Controls.Charts.XamOlapPieChart")}); 
			#endregion // XamOlapPieChart

			#region OlapPieChartItem
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapPieChartItem");
                // Same rule as OlapPieChartLegend: hidden in Visual Studio, and elsewhere listed
                // only when the supporting-controls resource string is non-empty.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary"))));
				// Adds the ToolboxCategoryAttribute under the same supporting-controls key that
				// decides visibility outside Visual Studio.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItem", new Attribute[] {
					toolboxBrowsableAttribute,
					new ToolboxCategoryAttribute(SR.GetString("XamOlapPieChartSupportingControlsAssetLibrary")) });
				// Properties of this type get a description and display name but no property-grid
				// category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItem", "Title", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItem_Title_Property")),
					new DisplayNameAttribute("Title") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItem", "ItemsSource", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItem_ItemsSource_Property")),
					new DisplayNameAttribute("ItemsSource") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItem", "Brushes", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItem_Brushes_Property")),
					new DisplayNameAttribute("Brushes") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItem", "FullTitle", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItem_FullTitle_Property")),
					new DisplayNameAttribute("FullTitle") }); 
			#endregion // OlapPieChartItem

			#region OlapPieChartItemData
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapPieChartItemData");
                // Hidden in every host, with no category.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItemData", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// Five properties follow, each with a resource description and a display name
				// equal to its name.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItemData", "Value", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItemData_Value_Property")),
					new DisplayNameAttribute("Value") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItemData", "FormattedValue", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItemData_FormattedValue_Property")),
					new DisplayNameAttribute("FormattedValue") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItemData", "Name", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItemData_Name_Property")),
					new DisplayNameAttribute("Name") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItemData", "Tuple", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItemData_Tuple_Property")),
					new DisplayNameAttribute("Tuple") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapPieChartItemData", "FullName", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapPieChartItemData_FullName_Property")),
					new DisplayNameAttribute("FullName") }); 
			#endregion // OlapPieChartItemData

			#region BrushHierarchyCollection
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.BrushHierarchyCollection");
                // Only the toolbox attribute is added. No properties are listed for this
                // collection type.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.BrushHierarchyCollection", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 
			#endregion // BrushHierarchyCollection

			#region BrushHierarchy
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.BrushHierarchy");
                // Hidden in every host, with no category.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.BrushHierarchy", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// Two properties follow, Brush and Children, without a category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.BrushHierarchy", "Brush", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("BrushHierarchy_Brush_Property")),
					new DisplayNameAttribute("Brush") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.BrushHierarchy", "Children", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("BrushHierarchy_Children_Property")),
					new DisplayNameAttribute("Children") }); 
			#endregion // BrushHierarchy

			#region OlapAxisCell
				type = visualStudioDesignerAssemblyInstance.GetType("Synetors.Controls.Charts.OlapAxisCell");
                // Hidden in every host, with no category.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, (!string.IsNullOrEmpty("")));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxisCell", new Attribute[] {
					toolboxBrowsableAttribute,
                    }); 

				// Five properties follow, each with the usual description and display-name pair.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxisCell", "RowIndex", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxisCell_RowIndex_Property")),
					new DisplayNameAttribute("RowIndex") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxisCell", "ColumnIndex", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxisCell_ColumnIndex_Property")),
					new DisplayNameAttribute("ColumnIndex") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxisCell", "Cell", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxisCell_Cell_Property")),
					new DisplayNameAttribute("Cell") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxisCell", "RowTuple", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxisCell_RowTuple_Property")),
					new DisplayNameAttribute("RowTuple") }); 
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.OlapAxisCell", "ColumnTuple", new Attribute[] { 
					new DescriptionAttribute(SR.GetString("OlapAxisCell_ColumnTuple_Property")),
					new DisplayNameAttribute("ColumnTuple") }); 
			#endregion // OlapAxisCell

				// Called after every type and property has been added. Each read returns a table
				// from the new builder created at the top of the getter.
				return builder.CreateTable();
			}
		}
	}
}
