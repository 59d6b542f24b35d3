/*
 * Builds the design-time metadata table for the treemap control library, which a designer host
 * reads through IProvideAttributeTable. The AttributeTable getter finds each public type of the
 * XamTreemap assembly by its full name. For each type it records whether the toolbox shows it and,
 * for each listed property, a localized description and a fixed display name. XamTreemap and its
 * automation peer also get categories and the Utility telemetry attributes. A private helper then
 * adds the item types offered for the ValueMappers collection, and the getter closes the builder
 * into a table.
 */
using System;
using System.Text;
using System.ComponentModel;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Serialization;
using Microsoft.Windows.Design.Interaction;

namespace Synetors.Controls.Charts.XamTreemapDesign
{
    /// <summary>
    /// The designer asks for metadata through the single AttributeTable property. The class keeps
    /// no fields, so no state carries over from one request to the next.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        public AttributeTable AttributeTable
        {
            // Nothing is cached: every read builds a new builder, calls Utility.SendWebRequest,
            // repeats all the GetType lookups and returns a fresh table. Callers that read the
            // property more than once pay this cost each time.
            get
            {
				// The flag is true only when the main module of the hosting process is named
				// exactly "devenv.exe", since Equals here compares case-sensitively. It feeds
				// every ToolboxBrowsable decision below, so a renamed or differently cased host
				// executable changes which types the toolbox shows.
				bool isVisualBasicProject = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
				
				AttributeTableBuilder builder = new AttributeTableBuilder();
				// This one variable is reassigned before each section. Each block of
				// AddCustomAttributes calls applies to whatever GetType returned just above it, so
				// moving a block without its lookup would attach that type's attributes to the
				// wrong type.
				Type type;
				// XamTreemap's type is used only as an anchor to reach its assembly. Every other
				// type is found in that same assembly by its full name, so those strings must
				// match the namespaces and names compiled there.
				Type t = typeof(Synetors.Controls.Charts.XamTreemap);
				// The assembly is also handed to every CategoryAttributeAnalytics instance and to
				// the RequestData below, together with a type name or label string.
				System.Reflection.Assembly a = t.Assembly;
				// This runs before any attribute is added and on every read of the property. It
				// passes the control assembly and the label "Read attributes".
				Utility.SendWebRequest(new RequestData(a, "Read attributes"));
				
				// XamTreemap
				type = t.Assembly.GetType("Synetors.Controls.Charts.XamTreemap");
				// The main control is browsable whenever the host is devenv.exe. In any other host
				// it is browsable only if the "XamTreemapAssetLibrary" resource string is
				// non-empty. Example: in a host named differently, with that resource empty, the
				// result is false || false, so the control is hidden. The same resource also names
				// its toolbox category.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isVisualBasicProject || !string.IsNullOrEmpty(SR.GetString("XamTreemapAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("XamTreemapAssetLibrary")));
				// Only XamTreemap and XamTreemapAutomationPeer get this extra call; every other
				// type in the table receives only plain attributes.
				Utility.AddTelemetryAttributes(builder, type);
				// Every XamTreemap property entry follows one pattern. The description comes from
				// the resource key "XamTreemap_<Property>_Property", the display name is the
				// literal property name, and the category comes from the shared
				// "XamTreemap_Properties" resource together with the assembly and the "XamTreemap"
				// label. Adding a new property means adding a matching resource key.
				builder.AddCustomAttributes(type, "NodeBinders", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_NodeBinders_Property")),
					new System.ComponentModel.DisplayNameAttribute("NodeBinders"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "ValueMappers", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_ValueMappers_Property")),
					new System.ComponentModel.DisplayNameAttribute("ValueMappers"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "LayoutType", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_LayoutType_Property")),
					new System.ComponentModel.DisplayNameAttribute("LayoutType"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "LayoutOrientation", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_LayoutOrientation_Property")),
					new System.ComponentModel.DisplayNameAttribute("LayoutOrientation"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "ShowingDepth", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_ShowingDepth_Property")),
					new System.ComponentModel.DisplayNameAttribute("ShowingDepth"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "ItemMinSize", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_ItemMinSize_Property")),
					new System.ComponentModel.DisplayNameAttribute("ItemMinSize"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "ItemsSource", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_ItemsSource_Property")),
					new System.ComponentModel.DisplayNameAttribute("ItemsSource"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				// ItemsSourceRoot is the only property here that is also given a TypeConverter.
				// StringConverter makes the property editor treat and edit its value as a string.
				builder.AddCustomAttributes(type, "ItemsSourceRoot", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_ItemsSourceRoot_Property")),
					new System.ComponentModel.DisplayNameAttribute("ItemsSourceRoot"),
					new TypeConverterAttribute(typeof(StringConverter)),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "ActualShowingDepth", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_ActualShowingDepth_Property")),
					new System.ComponentModel.DisplayNameAttribute("ActualShowingDepth"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "DefaultStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_DefaultStyle_Property")),
					new System.ComponentModel.DisplayNameAttribute("DefaultStyle"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "CustomValueMappers", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_CustomValueMappers_Property")),
					new System.ComponentModel.DisplayNameAttribute("CustomValueMappers"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));
				builder.AddCustomAttributes(type, "ToolTipStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemap_ToolTipStyle_Property")),
					new System.ComponentModel.DisplayNameAttribute("ToolTipStyle"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemap_Properties"), a, "XamTreemap"));

				// TreemapNodeClickEventArgs
				type = t.Assembly.GetType("Synetors.Controls.Charts.TreemapNodeClickEventArgs");
				// string.IsNullOrEmpty("") is always true, so this expression is always false
				// whatever the host. The event-args type is therefore never browsable in the
				// toolbox. Its two properties get only descriptions and display names, with no
				// category.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "Node", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNodeClickEventArgs_Node_Property")),
					new System.ComponentModel.DisplayNameAttribute("Node"));
				builder.AddCustomAttributes(type, "MouseEventArgs", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNodeClickEventArgs_MouseEventArgs_Property")),
					new System.ComponentModel.DisplayNameAttribute("MouseEventArgs"));

				// ValueMapper
				type = t.Assembly.GetType("Synetors.Controls.Charts.ValueMapper");
				// Same always-false browsable flag as above. The five ValueMapper properties get
				// descriptions from "ValueMapper_<Property>_Property" keys and no category
				// attribute.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "TargetName", new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueMapper_TargetName_Property")),
					new System.ComponentModel.DisplayNameAttribute("TargetName"));
				builder.AddCustomAttributes(type, "TargetProperty", new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueMapper_TargetProperty_Property")),
					new System.ComponentModel.DisplayNameAttribute("TargetProperty"));
				builder.AddCustomAttributes(type, "ValueTypeName", new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueMapper_ValueTypeName_Property")),
					new System.ComponentModel.DisplayNameAttribute("ValueTypeName"));
				builder.AddCustomAttributes(type, "ValuePath", new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueMapper_ValuePath_Property")),
					new System.ComponentModel.DisplayNameAttribute("ValuePath"));
				builder.AddCustomAttributes(type, "MappingMode", new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueMapper_MappingMode_Property")),
					new System.ComponentModel.DisplayNameAttribute("MappingMode"));

				// GroupValueMapper
				type = t.Assembly.GetType("Synetors.Controls.Charts.GroupValueMapper");
				// GroupValueMapper is hidden from the toolbox like the other mapper types. It is
				// still offered as a new item for the ValueMappers collection through the helper
				// at the end.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "GroupValues", new System.ComponentModel.DescriptionAttribute(SR.GetString("GroupValueMapper_GroupValues_Property")),
					new System.ComponentModel.DisplayNameAttribute("GroupValues"));
				builder.AddCustomAttributes(type, "Order", new System.ComponentModel.DescriptionAttribute(SR.GetString("GroupValueMapper_Order_Property")),
					new System.ComponentModel.DisplayNameAttribute("Order"));

				// TreemapNode
				type = t.Assembly.GetType("Synetors.Controls.Charts.TreemapNode");
				// Unlike the main control, this is an AND with the negated devenv flag.
				// TreemapNode is browsable only outside devenv.exe and only when the
				// "XamTreemapSupportingControlsAssetLibrary" resource is non-empty. Example:
				// inside devenv.exe the first operand is false, so the node stays hidden no matter
				// what the resource holds.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty(SR.GetString("XamTreemapSupportingControlsAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("XamTreemapSupportingControlsAssetLibrary")));
				builder.AddCustomAttributes(type, "Text", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNode_Text_Property")),
					new System.ComponentModel.DisplayNameAttribute("Text"));
				builder.AddCustomAttributes(type, "Fill", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNode_Fill_Property")),
					new System.ComponentModel.DisplayNameAttribute("Fill"));
				builder.AddCustomAttributes(type, "CornerRadius", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNode_CornerRadius_Property")),
					new System.ComponentModel.DisplayNameAttribute("CornerRadius"));

				// ColorMapper
				type = t.Assembly.GetType("Synetors.Controls.Charts.ColorMapper");
				// Hidden from the toolbox as well. ColorMapper's From and To entries reuse the
				// display names of DoubleMapper and RadialColorMapper but use their own resource
				// keys.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "From", new System.ComponentModel.DescriptionAttribute(SR.GetString("ColorMapper_From_Property")),
					new System.ComponentModel.DisplayNameAttribute("From"));
				builder.AddCustomAttributes(type, "To", new System.ComponentModel.DescriptionAttribute(SR.GetString("ColorMapper_To_Property")),
					new System.ComponentModel.DisplayNameAttribute("To"));

				// NodeBinder
				type = t.Assembly.GetType("Synetors.Controls.Charts.NodeBinder");
				// NodeBinder gets seven property entries, including two path properties for
				// tooltips. All use "NodeBinder_<Property>_Property" keys with no category.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "TargetTypeName", new System.ComponentModel.DescriptionAttribute(SR.GetString("NodeBinder_TargetTypeName_Property")),
					new System.ComponentModel.DisplayNameAttribute("TargetTypeName"));
				builder.AddCustomAttributes(type, "ValuePath", new System.ComponentModel.DescriptionAttribute(SR.GetString("NodeBinder_ValuePath_Property")),
					new System.ComponentModel.DisplayNameAttribute("ValuePath"));
				builder.AddCustomAttributes(type, "TextPath", new System.ComponentModel.DescriptionAttribute(SR.GetString("NodeBinder_TextPath_Property")),
					new System.ComponentModel.DisplayNameAttribute("TextPath"));
				builder.AddCustomAttributes(type, "ItemsSourcePath", new System.ComponentModel.DescriptionAttribute(SR.GetString("NodeBinder_ItemsSourcePath_Property")),
					new System.ComponentModel.DisplayNameAttribute("ItemsSourcePath"));
				builder.AddCustomAttributes(type, "NodeStyle", new System.ComponentModel.DescriptionAttribute(SR.GetString("NodeBinder_NodeStyle_Property")),
					new System.ComponentModel.DisplayNameAttribute("NodeStyle"));
				builder.AddCustomAttributes(type, "ToolTipMemberPath", new System.ComponentModel.DescriptionAttribute(SR.GetString("NodeBinder_ToolTipMemberPath_Property")),
					new System.ComponentModel.DisplayNameAttribute("ToolTipMemberPath"));
				builder.AddCustomAttributes(type, "ToolTipContentTemplate", new System.ComponentModel.DescriptionAttribute(SR.GetString("NodeBinder_ToolTipContentTemplate_Property")),
					new System.ComponentModel.DisplayNameAttribute("ToolTipContentTemplate"));

				// NodesPanel
				type = t.Assembly.GetType("Synetors.Controls.Charts.NodesPanel");
				// NodesPanel follows the same rule and category as TreemapNode. It gets only the
				// type-level attributes and no property entries.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty(SR.GetString("XamTreemapSupportingControlsAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("XamTreemapSupportingControlsAssetLibrary")));

				// RangeMapper
				type = t.Assembly.GetType("Synetors.Controls.Charts.RangeMapper");
				// RangeMapper is hidden from the toolbox. It is also not among the item types
				// listed for ValueMappers in the helper below.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "DataMinimum", new System.ComponentModel.DescriptionAttribute(SR.GetString("RangeMapper_DataMinimum_Property")),
					new System.ComponentModel.DisplayNameAttribute("DataMinimum"));
				builder.AddCustomAttributes(type, "DataMaximum", new System.ComponentModel.DescriptionAttribute(SR.GetString("RangeMapper_DataMaximum_Property")),
					new System.ComponentModel.DisplayNameAttribute("DataMaximum"));
				builder.AddCustomAttributes(type, "ActualDataMinimum", new System.ComponentModel.DescriptionAttribute(SR.GetString("RangeMapper_ActualDataMinimum_Property")),
					new System.ComponentModel.DisplayNameAttribute("ActualDataMinimum"));
				builder.AddCustomAttributes(type, "ActualDataMaximum", new System.ComponentModel.DescriptionAttribute(SR.GetString("RangeMapper_ActualDataMaximum_Property")),
					new System.ComponentModel.DisplayNameAttribute("ActualDataMaximum"));

				// DoubleMapper
				type = t.Assembly.GetType("Synetors.Controls.Charts.DoubleMapper");
				// DoubleMapper uses the same always-false browsable value; its From and To
				// descriptions come from DoubleMapper-specific keys.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "From", new System.ComponentModel.DescriptionAttribute(SR.GetString("DoubleMapper_From_Property")),
					new System.ComponentModel.DisplayNameAttribute("From"));
				builder.AddCustomAttributes(type, "To", new System.ComponentModel.DescriptionAttribute(SR.GetString("DoubleMapper_To_Property")),
					new System.ComponentModel.DisplayNameAttribute("To"));

				// RadialColorMapper
				type = t.Assembly.GetType("Synetors.Controls.Charts.RadialColorMapper");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "From", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialColorMapper_From_Property")),
					new System.ComponentModel.DisplayNameAttribute("From"));
				builder.AddCustomAttributes(type, "To", new System.ComponentModel.DescriptionAttribute(SR.GetString("RadialColorMapper_To_Property")),
					new System.ComponentModel.DisplayNameAttribute("To"));

				// NodeBinderCollection
				type = t.Assembly.GetType("Synetors.Controls.Charts.NodeBinderCollection");
				// The two collection types get only the always-false browsable attribute and no
				// property metadata.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));

				// ValueMapperCollection
				type = t.Assembly.GetType("Synetors.Controls.Charts.ValueMapperCollection");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));

				// LayoutTypeChangedEventArgs
				type = t.Assembly.GetType("Synetors.Controls.Charts.LayoutTypeChangedEventArgs");
				// Each of the two layout change event-args types describes a single property
				// holding the new value.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "NewLayoutType", new System.ComponentModel.DescriptionAttribute(SR.GetString("LayoutTypeChangedEventArgs_NewLayoutType_Property")),
					new System.ComponentModel.DisplayNameAttribute("NewLayoutType"));

				// LayoutOrientationChangedEventArgs
				type = t.Assembly.GetType("Synetors.Controls.Charts.LayoutOrientationChangedEventArgs");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "NewLayoutOrientation", new System.ComponentModel.DescriptionAttribute(SR.GetString("LayoutOrientationChangedEventArgs_NewLayoutOrientation_Property")),
					new System.ComponentModel.DisplayNameAttribute("NewLayoutOrientation"));

				// XamTreemapAutomationPeer
				type = t.Assembly.GetType("Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer");
				// The automation peer lives in the AutomationPeers sub-namespace, so the full name
				// passed to GetType includes that segment. It is hidden from the toolbox.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				Utility.AddTelemetryAttributes(builder, type);
				// The peer's properties use the "XamTreemapAutomationPeer_Properties" category
				// resource and the "XamTreemapAutomationPeer" label, separate from the control's
				// category.
				builder.AddCustomAttributes(type, "Treemap", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemapAutomationPeer_Treemap_Property")),
					new System.ComponentModel.DisplayNameAttribute("Treemap"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemapAutomationPeer_Properties"), a, "XamTreemapAutomationPeer"));
				builder.AddCustomAttributes(type, "CurrentView", new System.ComponentModel.DescriptionAttribute(SR.GetString("XamTreemapAutomationPeer_CurrentView_Property")),
					new System.ComponentModel.DisplayNameAttribute("CurrentView"),
					new CategoryAttributeAnalytics(SR.GetString("XamTreemapAutomationPeer_Properties"), a, "XamTreemapAutomationPeer"));

				// TreemapNodeMouseEventArgs
				type = t.Assembly.GetType("Synetors.Controls.Charts.TreemapNodeMouseEventArgs");
				// The mouse and mouse-wheel event-args types mirror the click args: hidden from
				// the toolbox, with Node and MouseEventArgs described from their own resource
				// keys.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "Node", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNodeMouseEventArgs_Node_Property")),
					new System.ComponentModel.DisplayNameAttribute("Node"));
				builder.AddCustomAttributes(type, "MouseEventArgs", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNodeMouseEventArgs_MouseEventArgs_Property")),
					new System.ComponentModel.DisplayNameAttribute("MouseEventArgs"));

				// TreemapNodeMouseWheelEventArgs
				type = t.Assembly.GetType("Synetors.Controls.Charts.TreemapNodeMouseWheelEventArgs");
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));
				builder.AddCustomAttributes(type, "Node", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNodeMouseWheelEventArgs_Node_Property")),
					new System.ComponentModel.DisplayNameAttribute("Node"));
				builder.AddCustomAttributes(type, "MouseEventArgs", new System.ComponentModel.DescriptionAttribute(SR.GetString("TreemapNodeMouseWheelEventArgs_MouseEventArgs_Property")),
					new System.ComponentModel.DisplayNameAttribute("MouseEventArgs"));

				// TreemapNodeAutomationPeer
				type = t.Assembly.GetType("Synetors.Controls.Charts.AutomationPeers.TreemapNodeAutomationPeer");
				// The last type found by name gets only the always-false browsable attribute.
				builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isVisualBasicProject && !string.IsNullOrEmpty("")));

                // The helper runs after every name-based entry and before CreateTable, so its
                // attribute becomes part of the table returned below.
                this.AddCustomAttributes(builder);

                // Builds the table from everything added to this builder during this call.
                return builder.CreateTable();
            }
        }

        /// <summary>
        /// Adds the one attribute that is set through a compile-time type reference rather than a
        /// name lookup. It targets the same XamTreemap property that already received its
        /// description, display name and category above, so both sets of attributes apply to
        /// ValueMappers.
        /// </summary>
        void AddCustomAttributes(AttributeTableBuilder builder)
        {
			// NewItemTypesAttribute lists exactly four types for creating new entries in the
			// ValueMappers collection: GroupValueMapper, DoubleMapper, ColorMapper and
			// RadialColorMapper. RangeMapper and the base ValueMapper are not among them.
			builder.AddCustomAttributes(typeof(XamTreemap), "ValueMappers", new NewItemTypesAttribute(
																				typeof(GroupValueMapper),
                                                                                typeof(DoubleMapper),
                                                                                typeof(ColorMapper),
                                                                                typeof(RadialColorMapper)));
        }
    }
}
