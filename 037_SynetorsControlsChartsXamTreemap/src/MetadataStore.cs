/*
 * Supplies design-time metadata for the treemap control and its helper types to a designer that
 * asks through IProvideAttributeTable. Each read of AttributeTable creates a fresh
 * AttributeTableBuilder and checks whether the host process is devenv.exe. It then registers
 * toolbox attributes on each type, and description and display-name attributes (sometimes also a
 * category) on named properties. It ends by running the private AddCustomAttributes and calling
 * CreateTable. Types are resolved by full name from the assembly that holds XamTreemap,
 * descriptive text comes from SR resources by key, and no state is kept between reads.
 */
using System;
using System.Text;
using Synetors;
using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using Synetors.Controls.Charts;
using System.Windows;

namespace Synetors.Controls.Charts.XamTreemapDesign
{
	#region MetadataStore Class

	/// <summary>
	/// The class has no fields, so every table it returns is rebuilt from scratch and shares
	/// nothing with earlier reads.
	/// </summary>
	internal class MetadataStore : IProvideAttributeTable
	{
		#region Protected/Internal Methods

		/// <summary>
		/// Adds custom attribuets for the control.
		/// </summary>
		/// <param name="builder"></param>
		private void AddCustomAttributes(AttributeTableBuilder builder)
		{
			// Attaches NewItemTypesAttribute to XamTreemap's ValueMappers property, so the
			// designer's collection editor offers exactly these four mapper types when a new item
			// is added. A mapper type missing from this list, such as RangeMapper, is not offered
			// there. The getter already gave the same property a description, display name and
			// category; this call adds to that entry in the same builder.
			builder.AddCustomAttributes(
				typeof(XamTreemap),
				"ValueMappers",
				new Microsoft.Windows.Design.PropertyEditing.NewItemTypesAttribute(
				typeof(GroupValueMapper),
				typeof(DoubleMapper),
				typeof(ColorMapper),
				typeof(RadialColorMapper)));
		}
		#endregion
		#region Public Methods

		#region AttributeTable
		/// <summary>
		/// Builds the meta properties for the control.
		/// </summary>
		public AttributeTable AttributeTable
		{
			// All the work happens here on every read, with no caching, so the process check, type
			// lookups and resource reads repeat each time the designer asks for the table.
			get
			{
				// String.Equals here is ordinal and case-sensitive, so a module name cased
				// differently from "devenv.exe" counts as not devenv. Every
				// ToolboxBrowsableAttribute below reads this flag: XamTreemap ORs it in, and every
				// other type requires it to be false.
				var isDevenv = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
				var builder = new AttributeTableBuilder();
				
				var controlType = typeof(XamTreemap);
				Type type;
				Assembly a;

				// controlType serves only to reach its assembly, and every later lookup goes
				// through that assembly. Each string must therefore be the exact
				// namespace-qualified type name. Assembly.GetType(string) returns null rather than
				// throwing when nothing matches.
				a = controlType.Assembly;
				type = a.GetType("Synetors.Controls.Charts.XamTreemap");

				// XamTreemap is browsable in the toolbox when the host is devenv.exe or when the
				// XamTreemapAssetLibrary resource is non-empty. The same resource names its
				// toolbox category. For example, a non-devenv host with an empty resource makes it
				// not browsable.
				builder.AddCustomAttributes(type, 
					new Attribute[] { 
						new ToolboxBrowsableAttribute(isDevenv || !string.IsNullOrEmpty(SR.GetString("XamTreemapAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamTreemapAssetLibrary")),
					});

				// Each XamTreemap property gets a description read from the key
				// XamTreemap_<Name>_Property, a display name equal to the property name, and the
				// shared XamTreemap_Properties category that groups them in the property grid.
				// Renaming a property means changing both the name string and the resource key.
				builder.AddCustomAttributes(type, "NodeBinders",
						new DescriptionAttribute(SR.GetString("XamTreemap_NodeBinders_Property")),
						new DisplayNameAttribute("NodeBinders"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "ValueMappers",
						new DescriptionAttribute(SR.GetString("XamTreemap_ValueMappers_Property")),
						new DisplayNameAttribute("ValueMappers"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "LayoutType",
						new DescriptionAttribute(SR.GetString("XamTreemap_LayoutType_Property")),
						new DisplayNameAttribute("LayoutType"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "LayoutOrientation",
						new DescriptionAttribute(SR.GetString("XamTreemap_LayoutOrientation_Property")),
						new DisplayNameAttribute("LayoutOrientation"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "ShowingDepth",
						new DescriptionAttribute(SR.GetString("XamTreemap_ShowingDepth_Property")),
						new DisplayNameAttribute("ShowingDepth"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "ItemMinSize",
						new DescriptionAttribute(SR.GetString("XamTreemap_ItemMinSize_Property")),
						new DisplayNameAttribute("ItemMinSize"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "ItemsSource",
						new DescriptionAttribute(SR.GetString("XamTreemap_ItemsSource_Property")),
						new DisplayNameAttribute("ItemsSource"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				// ItemsSourceRoot is the only property given a TypeConverterAttribute:
				// StringConverter makes the property grid edit its value as plain text.
				builder.AddCustomAttributes(type, "ItemsSourceRoot",
						new DescriptionAttribute(SR.GetString("XamTreemap_ItemsSourceRoot_Property")),
						new DisplayNameAttribute("ItemsSourceRoot"),
						new TypeConverterAttribute(typeof(StringConverter)),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "ActualShowingDepth",
						new DescriptionAttribute(SR.GetString("XamTreemap_ActualShowingDepth_Property")),
						new DisplayNameAttribute("ActualShowingDepth"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "DefaultStyle",
						new DescriptionAttribute(SR.GetString("XamTreemap_DefaultStyle_Property")),
						new DisplayNameAttribute("DefaultStyle"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				builder.AddCustomAttributes(type, "CustomValueMappers",
						new DescriptionAttribute(SR.GetString("XamTreemap_CustomValueMappers_Property")),
						new DisplayNameAttribute("CustomValueMappers"),
						new CategoryAttribute(SR.GetString("XamTreemap_Properties")));

				// From here on, each type gets a ToolboxBrowsableAttribute that requires a
				// non-devenv host. Its properties get a description and display name but, apart
				// from the automation peer, no category.
				type = a.GetType("Synetors.Controls.Charts.TreemapNodeClickEventArgs");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				// The resource keys carry the class name as a prefix, so the same Node and
				// MouseEventArgs property names on the mouse and mouse-wheel argument types read
				// separate texts.
				builder.AddCustomAttributes(type, "Node",
						new DescriptionAttribute(SR.GetString("TreemapNodeClickEventArgs_Node_Property")),
						new DisplayNameAttribute("Node"));

				builder.AddCustomAttributes(type, "MouseEventArgs",
						new DescriptionAttribute(SR.GetString("TreemapNodeClickEventArgs_MouseEventArgs_Property")),
						new DisplayNameAttribute("MouseEventArgs"));

				// Registers the five ValueMapper properties under keys of the form
				// ValueMapper_<Name>_Property. Only this type's entry carries them.
				type = a.GetType("Synetors.Controls.Charts.ValueMapper");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "TargetName",
						new DescriptionAttribute(SR.GetString("ValueMapper_TargetName_Property")),
						new DisplayNameAttribute("TargetName"));

				builder.AddCustomAttributes(type, "TargetProperty",
						new DescriptionAttribute(SR.GetString("ValueMapper_TargetProperty_Property")),
						new DisplayNameAttribute("TargetProperty"));

				builder.AddCustomAttributes(type, "ValueTypeName",
						new DescriptionAttribute(SR.GetString("ValueMapper_ValueTypeName_Property")),
						new DisplayNameAttribute("ValueTypeName"));

				builder.AddCustomAttributes(type, "ValuePath",
						new DescriptionAttribute(SR.GetString("ValueMapper_ValuePath_Property")),
						new DisplayNameAttribute("ValuePath"));

				builder.AddCustomAttributes(type, "MappingMode",
						new DescriptionAttribute(SR.GetString("ValueMapper_MappingMode_Property")),
						new DisplayNameAttribute("MappingMode"));

				// GroupValueMapper registers just GroupValues and Order.
				type = a.GetType("Synetors.Controls.Charts.GroupValueMapper");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "GroupValues",
						new DescriptionAttribute(SR.GetString("GroupValueMapper_GroupValues_Property")),
						new DisplayNameAttribute("GroupValues"));

				builder.AddCustomAttributes(type, "Order",
						new DescriptionAttribute(SR.GetString("GroupValueMapper_Order_Property")),
						new DisplayNameAttribute("Order"));

				// TreemapNode and NodesPanel are the only types besides XamTreemap that get a
				// ToolboxCategoryAttribute, both using the
				// XamTreemapSupportingControlsAssetLibrary key. Unlike XamTreemap, they are
				// browsable only when the host is not devenv.exe and that resource is non-empty.
				type = a.GetType("Synetors.Controls.Charts.TreemapNode");
				builder.AddCustomAttributes(type, 
					new Attribute[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(SR.GetString("XamTreemapSupportingControlsAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamTreemapSupportingControlsAssetLibrary"))
					});

				builder.AddCustomAttributes(type, "Text",
						new DescriptionAttribute(SR.GetString("TreemapNode_Text_Property")),
						new DisplayNameAttribute("Text"));

				builder.AddCustomAttributes(type, "Fill",
						new DescriptionAttribute(SR.GetString("TreemapNode_Fill_Property")),
						new DisplayNameAttribute("Fill"));

				builder.AddCustomAttributes(type, "CornerRadius",
						new DescriptionAttribute(SR.GetString("TreemapNode_CornerRadius_Property")),
						new DisplayNameAttribute("CornerRadius"));

				// ColorMapper, DoubleMapper and RadialColorMapper each register From and To. The
				// builder keys entries by type, so the repeated names do not clash, and each reads
				// its own class-prefixed resource key.
				type = a.GetType("Synetors.Controls.Charts.ColorMapper");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "From",
						new DescriptionAttribute(SR.GetString("ColorMapper_From_Property")),
						new DisplayNameAttribute("From"));

				builder.AddCustomAttributes(type, "To",
						new DescriptionAttribute(SR.GetString("ColorMapper_To_Property")),
						new DisplayNameAttribute("To"));

				// NodeBinder registers its type name, its three path properties and NodeStyle,
				// each with a NodeBinder_-prefixed key.
				type = a.GetType("Synetors.Controls.Charts.NodeBinder");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "TargetTypeName",
						new DescriptionAttribute(SR.GetString("NodeBinder_TargetTypeName_Property")),
						new DisplayNameAttribute("TargetTypeName"));

				builder.AddCustomAttributes(type, "ValuePath",
						new DescriptionAttribute(SR.GetString("NodeBinder_ValuePath_Property")),
						new DisplayNameAttribute("ValuePath"));

				builder.AddCustomAttributes(type, "TextPath",
						new DescriptionAttribute(SR.GetString("NodeBinder_TextPath_Property")),
						new DisplayNameAttribute("TextPath"));

				builder.AddCustomAttributes(type, "ItemsSourcePath",
						new DescriptionAttribute(SR.GetString("NodeBinder_ItemsSourcePath_Property")),
						new DisplayNameAttribute("ItemsSourcePath"));

				builder.AddCustomAttributes(type, "NodeStyle",
						new DescriptionAttribute(SR.GetString("NodeBinder_NodeStyle_Property")),
						new DisplayNameAttribute("NodeStyle"));

				// NodesPanel gets only type-level attributes, with no per-property entries.
				type = a.GetType("Synetors.Controls.Charts.NodesPanel");
				builder.AddCustomAttributes(type, 
					new Attribute[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(SR.GetString("XamTreemapSupportingControlsAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamTreemapSupportingControlsAssetLibrary"))
					});

				// RangeMapper describes both the settable DataMinimum and DataMaximum and their
				// Actual counterparts, so all four show descriptive text in the property grid.
				type = a.GetType("Synetors.Controls.Charts.RangeMapper");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "DataMinimum",
						new DescriptionAttribute(SR.GetString("RangeMapper_DataMinimum_Property")),
						new DisplayNameAttribute("DataMinimum"));

				builder.AddCustomAttributes(type, "DataMaximum",
						new DescriptionAttribute(SR.GetString("RangeMapper_DataMaximum_Property")),
						new DisplayNameAttribute("DataMaximum"));

				builder.AddCustomAttributes(type, "ActualDataMinimum",
						new DescriptionAttribute(SR.GetString("RangeMapper_ActualDataMinimum_Property")),
						new DisplayNameAttribute("ActualDataMinimum"));

				builder.AddCustomAttributes(type, "ActualDataMaximum",
						new DescriptionAttribute(SR.GetString("RangeMapper_ActualDataMaximum_Property")),
						new DisplayNameAttribute("ActualDataMaximum"));

				type = a.GetType("Synetors.Controls.Charts.DoubleMapper");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "From",
						new DescriptionAttribute(SR.GetString("DoubleMapper_From_Property")),
						new DisplayNameAttribute("From"));

				builder.AddCustomAttributes(type, "To",
						new DescriptionAttribute(SR.GetString("DoubleMapper_To_Property")),
						new DisplayNameAttribute("To"));

				type = a.GetType("Synetors.Controls.Charts.RadialColorMapper");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "From",
						new DescriptionAttribute(SR.GetString("RadialColorMapper_From_Property")),
						new DisplayNameAttribute("From"));

				builder.AddCustomAttributes(type, "To",
						new DescriptionAttribute(SR.GetString("RadialColorMapper_To_Property")),
						new DisplayNameAttribute("To"));

				// Both collection types get only a toolbox attribute, with no property entries.
				type = a.GetType("Synetors.Controls.Charts.NodeBinderCollection");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				type = a.GetType("Synetors.Controls.Charts.ValueMapperCollection");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				// Each layout change argument type registers a single New property, keyed by its
				// class name.
				type = a.GetType("Synetors.Controls.Charts.LayoutTypeChangedEventArgs");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "NewLayoutType",
						new DescriptionAttribute(SR.GetString("LayoutTypeChangedEventArgs_NewLayoutType_Property")),
						new DisplayNameAttribute("NewLayoutType"));

				type = a.GetType("Synetors.Controls.Charts.LayoutOrientationChangedEventArgs");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "NewLayoutOrientation",
						new DescriptionAttribute(SR.GetString("LayoutOrientationChangedEventArgs_NewLayoutOrientation_Property")),
						new DisplayNameAttribute("NewLayoutOrientation"));

				// Automation peer types sit in the AutomationPeers sub-namespace, so their name
				// strings must include it. XamTreemapAutomationPeer's properties share their own
				// XamTreemapAutomationPeer_Properties category rather than the control's category.
				type = a.GetType("Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer");
				builder.AddCustomAttributes(type,
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "Treemap",
						new DescriptionAttribute(SR.GetString("XamTreemapAutomationPeer_Treemap_Property")),
						new DisplayNameAttribute("Treemap"),
						new CategoryAttribute(SR.GetString("XamTreemapAutomationPeer_Properties")));

				builder.AddCustomAttributes(type, "CurrentView",
						new DescriptionAttribute(SR.GetString("XamTreemapAutomationPeer_CurrentView_Property")),
						new DisplayNameAttribute("CurrentView"),
						new CategoryAttribute(SR.GetString("XamTreemapAutomationPeer_Properties")));

				// The mouse and mouse-wheel argument types follow the same Node and MouseEventArgs
				// pattern as the click arguments, each with its own key prefix.
				type = a.GetType("Synetors.Controls.Charts.TreemapNodeMouseEventArgs");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "Node",
						new DescriptionAttribute(SR.GetString("TreemapNodeMouseEventArgs_Node_Property")),
						new DisplayNameAttribute("Node"));

				builder.AddCustomAttributes(type, "MouseEventArgs",
						new DescriptionAttribute(SR.GetString("TreemapNodeMouseEventArgs_MouseEventArgs_Property")),
						new DisplayNameAttribute("MouseEventArgs"));

				type = a.GetType("Synetors.Controls.Charts.TreemapNodeMouseWheelEventArgs");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				builder.AddCustomAttributes(type, "Node",
						new DescriptionAttribute(SR.GetString("TreemapNodeMouseWheelEventArgs_Node_Property")),
						new DisplayNameAttribute("Node"));

				builder.AddCustomAttributes(type, "MouseEventArgs",
						new DescriptionAttribute(SR.GetString("TreemapNodeMouseWheelEventArgs_MouseEventArgs_Property")),
						new DisplayNameAttribute("MouseEventArgs"));

				// TreemapNodeAutomationPeer is the last type looked up and gets only a toolbox
				// attribute.
				type = a.GetType("Synetors.Controls.Charts.AutomationPeers.TreemapNodeAutomationPeer");
				builder.AddCustomAttributes(type, 
					new[] { 
						new ToolboxBrowsableAttribute(!isDevenv && !string.IsNullOrEmpty(""))
					});

				// Add custom attibutes
				AddCustomAttributes(builder);

				// CreateTable turns everything the builder has gathered, including the
				// NewItemTypesAttribute from AddCustomAttributes, into the table the designer
				// reads. That is why AddCustomAttributes has to run before this call.
				return builder.CreateTable();
			}
		}
		#endregion // AttributeTable

		#endregion

	}

	#endregion
}
