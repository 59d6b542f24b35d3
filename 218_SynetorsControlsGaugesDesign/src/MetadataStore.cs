/*
 * Supplies WPF designer metadata for the gauge controls through IProvideAttributeTable. Each read
 * of AttributeTable first checks whether the host process is devenv.exe and whether a
 * ToolboxBrowsableBehavior enum was found by reflection. It then walks a fixed list of gauge types
 * by full name. Each type gets a toolbox attribute from ConstructToolboxBrowsableAttribute, and
 * many properties get a description, a display name and, on the main controls and range types, a
 * shared category. The private AddCustomAttributes runs last to add Brush as the new-item type for
 * the range brush lists, and CreateTable then turns the single builder into the returned table.
 */
using System;
using System.ComponentModel;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Linq;
using System.Text;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Win32;
using Synetors.Controls.Gauges;

namespace Synetors.Controls.GaugesDesign
{
	/// <summary>
	/// Has no instance fields. Its only state is the static ToolboxBrowsableBehavior lookup and
	/// three static byte fields, so every instance builds its table from the same inputs plus the
	/// current process name.
	/// </summary>
	internal class MetadataStore : IProvideAttributeTable
	{
		#region Private Methods
		
		/// <summary>
		/// Registers a NewItemTypesAttribute naming Brush on RangeBrushes and RangeOutlines of each
		/// of the three gauge controls, so the designer offers Brush as the item type to create for
		/// those lists. Unlike the string-keyed registrations in the getter, it names the control
		/// types through typeof, which needs a compile-time reference to each type. The getter
		/// calls it last, just before CreateTable.
		/// </summary>
		private void AddCustomAttributes( AttributeTableBuilder builder )
		{
			// The getter also registers these two names on XamBulletGraph with a description,
			// display name and category; this call is the one that supplies the Brush item type.
			builder.AddCustomAttributes(typeof(XamBulletGraph), "RangeBrushes", new NewItemTypesAttribute(typeof(Brush)));
			builder.AddCustomAttributes(typeof(XamBulletGraph), "RangeOutlines", new NewItemTypesAttribute(typeof(Brush)));
			// Same pair for XamLinearGauge. Nothing here loops over properties, so any other list
			// property that should offer Brush items needs its own line of this form.
			builder.AddCustomAttributes(typeof(XamLinearGauge), "RangeBrushes", new NewItemTypesAttribute(typeof(Brush)));
			builder.AddCustomAttributes(typeof(XamLinearGauge), "RangeOutlines", new NewItemTypesAttribute(typeof(Brush)));
			// The radial gauge gets the identical pair, so all three controls treat their two
			// range brush lists the same way in the property editor.
			builder.AddCustomAttributes(typeof(XamRadialGauge), "RangeBrushes", new NewItemTypesAttribute(typeof(Brush)));
			builder.AddCustomAttributes(typeof(XamRadialGauge), "RangeOutlines", new NewItemTypesAttribute(typeof(Brush)));
		}

		#endregion Private Methods

		#region IProvideAttributeTable members

		/// <summary>
		/// Resolved once, when the class is first used. It scans the public types of the assembly
		/// that defines ToolboxBrowsableAttribute for one whose simple name is
		/// ToolboxBrowsableBehavior; the namespace is ignored and the first match wins. When there
		/// is no such type the field stays null. The getter turns that into
		/// supportsToolboxBrowsableBehavior = false, so Enum.ToObject never receives a null type.
		/// Because the enum is reached only through this Type, the code compiles without a direct
		/// reference to it.
		/// </summary>
		internal static System.Type ToolboxBrowsableBehaviorType = typeof(Microsoft.Windows.Design.ToolboxBrowsableAttribute).Assembly.GetExportedTypes().Where(type => type.Name == "ToolboxBrowsableBehavior").FirstOrDefault();
        /// <summary>
        /// Underlying value passed to Enum.ToObject when hideFromToolbox is false. The three byte
        /// fields are static but not readonly, so an assignment to any of them would change every
        /// attribute built afterwards.
        /// </summary>
        private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
        /// <summary>
        /// Chosen only when hideFromToolbox and couldBeAddedToToolboxManually are both true.
        /// </summary>
        private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
        /// <summary>
        /// Chosen when a type is hidden and cannot be added manually. Under devenv.exe, with the
        /// behavior enum present, this is what every type the getter marks hidden receives.
        /// </summary>
        private static byte _toolBoxBrowsableBehaviur_Disabled = 2;

		/// <summary>
		/// Picks a toolbox attribute in priority order: Visual Studio with the behavior enum, then
		/// Visual Studio without it, then any other host. Example: isVS true, support true,
		/// hideFromToolbox true, couldBeAdded false gives a new ToolboxBrowsableAttribute wrapping
		/// the _toolBoxBrowsableBehaviur_Disabled value. The same flags with support false give
		/// ToolboxBrowsableAttribute.No. With isVS false only shouldAddIfNotVS counts, so false
		/// yields No whatever hideFromToolbox says.
		/// </summary>
		private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
		{
			Attribute attr = null;
			// Holds a boxed value of the enum found at run time; it is typed object because that
			// enum type is known only through reflection.
			object behavior = null;

			// Both conditions are needed. The enum must exist, because Enum.ToObject throws
			// ArgumentNullException for a null type, and the host must be Visual Studio. Outside
			// devenv.exe the enum is ignored even when present.
			if (supportsToolboxBrowsableBehavior && isVS)
			{
				// The hidden-but-addable case is tested before the plain hidden case because
				// hideFromToolbox alone would also match it. Swapping the two tests would make the
				// CanBeAdded value unreachable.
				if (hideFromToolbox && couldBeAddedToToolboxManually)
				{
					// Enum.ToObject builds a value of the run-time enum type from the byte, so the
					// constructor call below receives that enum type rather than a plain byte.
					behavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
				}
				else if (hideFromToolbox)
				{
					// Reached for hideFromToolbox true with couldBeAddedToToolboxManually false.
					// In the getter, that is every type except XamBulletGraph, XamLinearGauge and
					// XamRadialGauge.
					behavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
				}
				else
				{
					// Reached whenever hideFromToolbox is false, whatever
					// couldBeAddedToToolboxManually says. In the getter, that is the three main
					// controls.
					behavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
				}

				if (behavior != null)
				{
				    // Activator.CreateInstance picks the ToolboxBrowsableAttribute constructor
				    // whose parameter matches the run-time type of behavior; reflection is used
				    // because that parameter type is not referenced at compile time. If no such
				    // constructor exists, CreateInstance throws MissingMethodException and the
				    // whole AttributeTable read fails.
				    attr = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), behavior);
				}
			}
			else if (isVS)
			{
				attr = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
			}
			else
			{
				// Any host whose main module is not devenv.exe lands here, and visibility depends
				// only on shouldAddIfNotVS. The getter always passes !string.IsNullOrEmpty(""),
				// which is false, so in such hosts every registered type gets
				// ToolboxBrowsableAttribute.No, including the three main controls.
				attr = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
			}
			
			// Returns either a newly created attribute (enum path) or one of the shared Yes/No
			// static instances.
			return attr;
		}
		/// <summary>
		/// Builds the complete table on every read; nothing is cached. Each read repeats the
		/// process check, the Utility.SendWebRequest call and all registrations, and returns a
		/// distinct AttributeTable.
		/// </summary>
		public AttributeTable AttributeTable
		{
			get
			{
			    // Compares the main module's file name with devenv.exe using String.Equals, which
			    // is ordinal and case-sensitive, so a name that differs only in letter case counts
			    // as not Visual Studio. Every other designer host takes the non-VS branch in
			    // ConstructToolboxBrowsableAttribute.
			    bool isVS = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
				// Derived from the static lookup. When it is false the enum branch is never
				// entered, which keeps a null Type away from Enum.ToObject.
				bool supportsToolboxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;
				// One builder collects every registration below. CreateTable at the end turns its
				// contents into the returned table, so every AddCustomAttributes call, including
				// the private method, has to come before it.
				AttributeTableBuilder builder = new AttributeTableBuilder();

				// typeof on XamRadialGauge is used only to reach the gauges assembly; every later
				// type is resolved from that assembly by its full name.
				Type type = typeof(Synetors.Controls.Gauges.XamRadialGauge);

				// Every GetType lookup below searches only this assembly, so a type moved to
				// another assembly would come back as null.
				System.Reflection.Assembly cgAssembly = type.Assembly;
				// Reused for each registered type and reassigned immediately before every use, so
				// no value carries over from one type to the next.
				Attribute toolboxBrowsableAttribute = null;
				// Called once per read of the property, before any metadata is registered, with
				// the gauges assembly and a fixed label.
				Utility.SendWebRequest(new RequestData(cgAssembly, "Read attributes"));

				// Assembly.GetType with a single string returns null instead of throwing when the
				// name is not found. Here the result feeds only Utility.AddTelemetryAttributes;
				// the attribute registrations use the name string itself.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.XamBulletGraph");
				// hideFromToolbox false marks XamBulletGraph as a toolbox item, and
				// couldBeAddedToToolboxManually is false here as at every call in this getter. The
				// last argument, !string.IsNullOrEmpty(""), is always false, so outside Visual
				// Studio the control still gets ToolboxBrowsableAttribute.No.
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(""));
				// This overload takes no member name, unlike the property registrations that
				// follow, each of which names one property.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", new Attribute[] {toolboxBrowsableAttribute});
				// Called for the three controls, their two range types and their three view types.
				// It is not called for the tooltip data context, collection, handler, event-args,
				// frame or visual-data types.
				Utility.AddTelemetryAttributes(builder, type);

				// Every property entry follows one pattern. A DescriptionAttribute takes its text
				// from SR.GetString with the key TypeName_PropertyName_Property. A
				// DisplayNameAttribute equals the property name. A category is built from the key
				// XamBulletGraph_Properties, so all XamBulletGraph properties share one category.
				// Adding a property means adding an entry here plus a key of that form for
				// SR.GetString.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "Animating", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_Animating_Property")), new DisplayNameAttribute("Animating"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// Animating and TransitionProgress are registered on all three controls, each with
				// that control's own key prefix, so the texts can differ per control while the
				// display names stay the same.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TransitionProgress", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TransitionProgress_Property")), new DisplayNameAttribute("TransitionProgress"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// Among the three controls, Orientation appears on XamBulletGraph and
				// XamLinearGauge but not on XamRadialGauge.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "Orientation", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_Orientation_Property")), new DisplayNameAttribute("Orientation"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// Ranges is registered on all three controls. In this file only RangeBrushes and
				// RangeOutlines get a NewItemTypesAttribute; Ranges does not.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "Ranges", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_Ranges_Property")), new DisplayNameAttribute("Ranges"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// This entry and the NewItemTypesAttribute added by the private
				// AddCustomAttributes both target XamBulletGraph.RangeBrushes. The first is keyed
				// by a full-name string, the second by typeof(XamBulletGraph).
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "RangeBrushes", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeBrushes_Property")), new DisplayNameAttribute("RangeBrushes"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// Same split as RangeBrushes: texts and category here, the Brush item type in the
				// private method.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "RangeOutlines", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeOutlines_Property")), new DisplayNameAttribute("RangeOutlines"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// MinimumValue, MaximumValue and Value are registered on every control, along with
				// ActualMinimumValue and ActualMaximumValue.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "MinimumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// ActualMinimumValue and ActualMaximumValue are adjacent only in the
				// XamRadialGauge block. The bullet graph and the linear gauge list
				// ActualMaximumValue near the end of theirs.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ActualMinimumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ActualMinimumValue_Property")), new DisplayNameAttribute("ActualMinimumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "MaximumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// Among the three controls, TargetValue and the other TargetValue entries exist
				// only on XamBulletGraph. BulletGraphVisualData further down registers its own
				// TargetValue under a different key prefix.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValue_Property")), new DisplayNameAttribute("TargetValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// This Value is a separate registration from Value on BulletGraphVisualData and
				// ValueVisualData; the key prefix decides which text each one shows.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "Value", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_Value_Property")), new DisplayNameAttribute("Value"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// XamLinearGauge registers NeedleName at the matching position in its block, and
				// XamRadialGauge registers neither name.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ValueName", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueName_Property")), new DisplayNameAttribute("ValueName"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// RangeInnerExtent and RangeOuterExtent are shared with XamLinearGauge;
				// XamRadialGauge has no entries under these names.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "RangeInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeInnerExtent_Property")), new DisplayNameAttribute("RangeInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "RangeOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeOuterExtent_Property")), new DisplayNameAttribute("RangeOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// Among the controls, ValueInnerExtent and ValueOuterExtent are registered only on
				// XamBulletGraph.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ValueInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueInnerExtent_Property")), new DisplayNameAttribute("ValueInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ValueOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueOuterExtent_Property")), new DisplayNameAttribute("ValueOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// Interval, LabelInterval, LabelExtent and MinorTickCount are registered on all
				// three controls.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "Interval", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_Interval_Property")), new DisplayNameAttribute("Interval"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// TicksPostInitial, TicksPreTerminal, LabelsPostInitial and LabelsPreTerminal
				// occur only on the bullet graph and the linear gauge.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TicksPostInitial", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TicksPostInitial_Property")), new DisplayNameAttribute("TicksPostInitial"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TicksPreTerminal", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TicksPreTerminal_Property")), new DisplayNameAttribute("TicksPreTerminal"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "LabelInterval", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelInterval_Property")), new DisplayNameAttribute("LabelInterval"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "LabelExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelExtent_Property")), new DisplayNameAttribute("LabelExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "LabelsPostInitial", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelsPostInitial_Property")), new DisplayNameAttribute("LabelsPostInitial"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "LabelsPreTerminal", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelsPreTerminal_Property")), new DisplayNameAttribute("LabelsPreTerminal"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "MinorTickCount", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickCount_Property")), new DisplayNameAttribute("MinorTickCount"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// The four tick entries (start and end extent, stroke thickness, brush) and their
				// minor-tick equivalents further down are on all three controls, each under its
				// own key prefix.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TickStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TickStartExtent_Property")), new DisplayNameAttribute("TickStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TickEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TickEndExtent_Property")), new DisplayNameAttribute("TickEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TickStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TickStrokeThickness_Property")), new DisplayNameAttribute("TickStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TickBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TickBrush_Property")), new DisplayNameAttribute("TickBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// FontBrush is also registered on all three controls.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "FontBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_FontBrush_Property")), new DisplayNameAttribute("FontBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// ValueBrush, ValueOutline and ValueStrokeThickness are specific to
				// XamBulletGraph. The linear and radial gauges register NeedleBrush, NeedleOutline
				// and NeedleStrokeThickness at this point in their lists.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ValueBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueBrush_Property")), new DisplayNameAttribute("ValueBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ValueOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueOutline_Property")), new DisplayNameAttribute("ValueOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ValueStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueStrokeThickness_Property")), new DisplayNameAttribute("ValueStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "MinorTickStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickStartExtent_Property")), new DisplayNameAttribute("MinorTickStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "MinorTickEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickEndExtent_Property")), new DisplayNameAttribute("MinorTickEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "MinorTickStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickStrokeThickness_Property")), new DisplayNameAttribute("MinorTickStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "MinorTickBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_MinorTickBrush_Property")), new DisplayNameAttribute("MinorTickBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// IsScaleInverted is registered on the bullet graph and the linear gauge, and
				// again on LinearGraphNeedleParameters without a category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "IsScaleInverted", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_IsScaleInverted_Property")), new DisplayNameAttribute("IsScaleInverted"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});

				// BackingBrush, BackingOutline, BackingStrokeThickness, BackingInnerExtent and
				// BackingOuterExtent are on all three controls. LinearGraphBackingFrame later
				// registers shorter names such as Brush and InnerExtent under its own keys.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "BackingBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingBrush_Property")), new DisplayNameAttribute("BackingBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "BackingOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingOutline_Property")), new DisplayNameAttribute("BackingOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "BackingStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingStrokeThickness_Property")), new DisplayNameAttribute("BackingStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "BackingInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingInnerExtent_Property")), new DisplayNameAttribute("BackingInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "BackingOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_BackingOuterExtent_Property")), new DisplayNameAttribute("BackingOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// ScaleStartExtent and ScaleEndExtent appear on all three controls; in the
				// XamRadialGauge block the needle pivot entries sit between them.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ScaleStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ScaleStartExtent_Property")), new DisplayNameAttribute("ScaleStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ScaleEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ScaleEndExtent_Property")), new DisplayNameAttribute("ScaleEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// Starts the TargetValue appearance group (brush, breadth, extents, outline,
				// stroke thickness), which no other control registers.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueBrush_Property")), new DisplayNameAttribute("TargetValueBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueBreadth", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueBreadth_Property")), new DisplayNameAttribute("TargetValueBreadth"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueInnerExtent_Property")), new DisplayNameAttribute("TargetValueInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueOuterExtent_Property")), new DisplayNameAttribute("TargetValueOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueOutline_Property")), new DisplayNameAttribute("TargetValueOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueStrokeThickness_Property")), new DisplayNameAttribute("TargetValueStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});

				// LabelFormat and the title entries that follow (Title, Subtitle, TitlesPosition,
				// TitleStyle, SubtitleStyle, TitlesHorizontalRatio) are shared with
				// XamLinearGauge; XamRadialGauge registers none of them.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "LabelFormat", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_LabelFormat_Property")), new DisplayNameAttribute("LabelFormat"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "Title", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_Title_Property")), new DisplayNameAttribute("Title"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "Subtitle", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_Subtitle_Property")), new DisplayNameAttribute("Subtitle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TitlesPosition", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TitlesPosition_Property")), new DisplayNameAttribute("TitlesPosition"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TitleStyle", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TitleStyle_Property")), new DisplayNameAttribute("TitleStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "SubtitleStyle", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_SubtitleStyle_Property")), new DisplayNameAttribute("SubtitleStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TitlesHorizontalRatio", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TitlesHorizontalRatio_Property")), new DisplayNameAttribute("TitlesHorizontalRatio"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});

				// TransitionDuration is on all three controls, while TransitionEasingFunction is
				// registered only for XamRadialGauge.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TransitionDuration", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TransitionDuration_Property")), new DisplayNameAttribute("TransitionDuration"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// ShowToolTipTimeout, ShowToolTip, RangeToolTip and RangeToolTipFormatter are on
				// the bullet graph and the linear gauge; the XamRadialGauge block has no tooltip
				// entries.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ShowToolTipTimeout", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ShowToolTipTimeout_Property")), new DisplayNameAttribute("ShowToolTipTimeout"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "RangeToolTipFormatter", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeToolTipFormatter_Property")), new DisplayNameAttribute("RangeToolTipFormatter"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// The bullet graph registers three tooltip and formatter pairs (Range, Value,
				// TargetValue); XamLinearGauge registers two (Range, Needle).
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ValueToolTipFormatter", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueToolTipFormatter_Property")), new DisplayNameAttribute("ValueToolTipFormatter"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueToolTipFormatter", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueToolTipFormatter_Property")), new DisplayNameAttribute("TargetValueToolTipFormatter"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "RangeToolTip", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_RangeToolTip_Property")), new DisplayNameAttribute("RangeToolTip"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ValueToolTip", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ValueToolTip_Property")), new DisplayNameAttribute("ValueToolTip"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueToolTip", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueToolTip_Property")), new DisplayNameAttribute("TargetValueToolTip"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ShowToolTip", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ShowToolTip_Property")), new DisplayNameAttribute("ShowToolTip"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "TargetValueName", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_TargetValueName_Property")), new DisplayNameAttribute("TargetValueName"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ActualMaximumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ActualMaximumValue_Property")), new DisplayNameAttribute("ActualMaximumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// ScaleBackgroundBrush, ScaleBackgroundOutline and ScaleBackgroundThickness are
				// XamBulletGraph-only. XamLinearGauge registers ScaleBrush, ScaleOutline and
				// ScaleStrokeThickness; XamRadialGauge registers only ScaleBrush.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ScaleBackgroundBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ScaleBackgroundBrush_Property")), new DisplayNameAttribute("ScaleBackgroundBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ScaleBackgroundOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ScaleBackgroundOutline_Property")), new DisplayNameAttribute("ScaleBackgroundOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});
				
				// This is the last XamBulletGraph property; the next block switches type and
				// reassigns toolboxBrowsableAttribute before using it.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraph", "ScaleBackgroundThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamBulletGraph_ScaleBackgroundThickness_Property")), new DisplayNameAttribute("ScaleBackgroundThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamBulletGraph_Properties"), "Synetors.Controls.Gauges.XamBulletGraph")});

				// XamLinearGraphRange is looked up so it can be passed to
				// Utility.AddTelemetryAttributes. Like every type after the three main controls,
				// it is registered as hidden.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.XamLinearGraphRange");
				// Trace with hideFromToolbox true and couldBeAdded false. In devenv.exe with the
				// enum this yields the _toolBoxBrowsableBehaviur_Disabled value. In devenv.exe
				// without the enum it yields ToolboxBrowsableAttribute.No. In any other host it
				// yields No again, because shouldAddIfNotVS is false.
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", new Attribute[] {toolboxBrowsableAttribute});
				// The range types get Utility.AddTelemetryAttributes like the main controls,
				// unlike the collection and frame types further down.
				Utility.AddTelemetryAttributes(builder, type);

				// Range properties use a category built from XamLinearGraphRange_Properties, so
				// they group separately from the owning control's properties. Caption is
				// registered here but not on XamRadialGaugeRange.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "Caption", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_Caption_Property")), new DisplayNameAttribute("Caption"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "Brush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_Brush_Property")), new DisplayNameAttribute("Brush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "Outline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_Outline_Property")), new DisplayNameAttribute("Outline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				// StartValue and EndValue are also registered on XamRadialGaugeRange and on
				// LinearGraphScaler, each with its own key prefix.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "StartValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_StartValue_Property")), new DisplayNameAttribute("StartValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "EndValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_EndValue_Property")), new DisplayNameAttribute("EndValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				// The four extent entries (inner start and end, outer start and end) match
				// XamRadialGaugeRange's list one for one.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "InnerStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_InnerStartExtent_Property")), new DisplayNameAttribute("InnerStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "InnerEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_InnerEndExtent_Property")), new DisplayNameAttribute("InnerEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "OuterStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_OuterStartExtent_Property")), new DisplayNameAttribute("OuterStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "OuterEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_OuterEndExtent_Property")), new DisplayNameAttribute("OuterEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});
				
				// Brush, Outline and StrokeThickness recur with the same names on
				// XamRadialGaugeRange and LinearGraphBackingFrame, each with its own key.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGraphRange", "StrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGraphRange_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGraphRange_Properties"), "Synetors.Controls.Gauges.XamLinearGraphRange")});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphTooltipDataContext");
				// Hidden in every host, as traced for XamLinearGraphRange.
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphTooltipDataContext", new Attribute[] {toolboxBrowsableAttribute});

				// These entries get a description and display name but no category argument,
				// unlike the control and range types. The keys still follow
				// TypeName_PropertyName_Property.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphTooltipDataContext", "Item", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Item_Property")), new DisplayNameAttribute("Item")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphTooltipDataContext", "ItemName", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_ItemName_Property")), new DisplayNameAttribute("ItemName")});
				
				// Outline, Brush and Thickness here line up by name with Outline, ItemBrush and
				// Thickness on LinearGraphToolTipVisualData, which uses a separate key prefix.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphTooltipDataContext", "Outline", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Outline_Property")), new DisplayNameAttribute("Outline")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphTooltipDataContext", "Brush", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Brush_Property")), new DisplayNameAttribute("Brush")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphTooltipDataContext", "Thickness", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Thickness_Property")), new DisplayNameAttribute("Thickness")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphTooltipDataContext", "Label", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphTooltipDataContext_Label_Property")), new DisplayNameAttribute("Label")});

				// XamLinearGauge is one of only three types registered with hideFromToolbox false,
				// together with XamBulletGraph and XamRadialGauge.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.XamLinearGauge");
				// Same arguments as XamBulletGraph's call: the added-by-default value in
				// devenv.exe with the enum, Yes in devenv.exe without it, and No in any other
				// host.
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", new Attribute[] {toolboxBrowsableAttribute});
				Utility.AddTelemetryAttributes(builder, type);

				// XamLinearGauge's properties all use the XamLinearGauge_Properties category key.
				// The list largely mirrors XamBulletGraph's, with needle entries where the bullet
				// graph has value and target-value entries.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "Animating", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_Animating_Property")), new DisplayNameAttribute("Animating"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TransitionProgress", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TransitionProgress_Property")), new DisplayNameAttribute("TransitionProgress"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "Orientation", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_Orientation_Property")), new DisplayNameAttribute("Orientation"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "Ranges", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_Ranges_Property")), new DisplayNameAttribute("Ranges"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "RangeBrushes", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeBrushes_Property")), new DisplayNameAttribute("RangeBrushes"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "RangeOutlines", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeOutlines_Property")), new DisplayNameAttribute("RangeOutlines"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "MinimumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ActualMinimumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ActualMinimumValue_Property")), new DisplayNameAttribute("ActualMinimumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "MaximumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "Value", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_Value_Property")), new DisplayNameAttribute("Value"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// NeedleShape is also registered on XamRadialGauge and on
				// LinearGraphNeedleParameters.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleShape", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleShape_Property")), new DisplayNameAttribute("NeedleShape"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleName", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleName_Property")), new DisplayNameAttribute("NeedleName"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "RangeInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeInnerExtent_Property")), new DisplayNameAttribute("RangeInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// ScaleInnerExtent and ScaleOuterExtent are registered only on XamLinearGauge,
				// interleaved with the range extents it shares with the bullet graph.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ScaleInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleInnerExtent_Property")), new DisplayNameAttribute("ScaleInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "RangeOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeOuterExtent_Property")), new DisplayNameAttribute("RangeOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ScaleOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleOuterExtent_Property")), new DisplayNameAttribute("ScaleOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// By name, the needle geometry entries (inner and outer extent, base width, point
				// width, point extent) mirror InnerExtent, OuterExtent, InnerBaseWidth,
				// OuterBaseWidth, InnerPointWidth, OuterPointWidth, InnerPointExtent and
				// OuterPointExtent on LinearGraphNeedleParameters.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleInnerExtent_Property")), new DisplayNameAttribute("NeedleInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOuterExtent_Property")), new DisplayNameAttribute("NeedleOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleInnerBaseWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleInnerBaseWidth_Property")), new DisplayNameAttribute("NeedleInnerBaseWidth"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleOuterBaseWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOuterBaseWidth_Property")), new DisplayNameAttribute("NeedleOuterBaseWidth"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleInnerPointWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleInnerPointWidth_Property")), new DisplayNameAttribute("NeedleInnerPointWidth"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleOuterPointWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOuterPointWidth_Property")), new DisplayNameAttribute("NeedleOuterPointWidth"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleInnerPointExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleInnerPointExtent_Property")), new DisplayNameAttribute("NeedleInnerPointExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleOuterPointExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOuterPointExtent_Property")), new DisplayNameAttribute("NeedleOuterPointExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// From Interval through MinorTickBrush the list follows XamBulletGraph's order,
				// except that needle entries replace the value entries after FontBrush.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "Interval", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_Interval_Property")), new DisplayNameAttribute("Interval"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TicksPostInitial", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TicksPostInitial_Property")), new DisplayNameAttribute("TicksPostInitial"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TicksPreTerminal", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TicksPreTerminal_Property")), new DisplayNameAttribute("TicksPreTerminal"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "LabelInterval", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelInterval_Property")), new DisplayNameAttribute("LabelInterval"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "LabelExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelExtent_Property")), new DisplayNameAttribute("LabelExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "LabelsPostInitial", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelsPostInitial_Property")), new DisplayNameAttribute("LabelsPostInitial"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "LabelsPreTerminal", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelsPreTerminal_Property")), new DisplayNameAttribute("LabelsPreTerminal"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "MinorTickCount", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickCount_Property")), new DisplayNameAttribute("MinorTickCount"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TickStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TickStartExtent_Property")), new DisplayNameAttribute("TickStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TickEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TickEndExtent_Property")), new DisplayNameAttribute("TickEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TickStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TickStrokeThickness_Property")), new DisplayNameAttribute("TickStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TickBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TickBrush_Property")), new DisplayNameAttribute("TickBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "FontBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_FontBrush_Property")), new DisplayNameAttribute("FontBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// NeedleBrush, NeedleOutline and NeedleStrokeThickness are also on XamRadialGauge,
				// and on LinearGraphNeedleFrame under that type's prefix.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleBrush_Property")), new DisplayNameAttribute("NeedleBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleOutline_Property")), new DisplayNameAttribute("NeedleOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleStrokeThickness_Property")), new DisplayNameAttribute("NeedleStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "MinorTickStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickStartExtent_Property")), new DisplayNameAttribute("MinorTickStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "MinorTickEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickEndExtent_Property")), new DisplayNameAttribute("MinorTickEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "MinorTickStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickStrokeThickness_Property")), new DisplayNameAttribute("MinorTickStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "MinorTickBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_MinorTickBrush_Property")), new DisplayNameAttribute("MinorTickBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "IsScaleInverted", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_IsScaleInverted_Property")), new DisplayNameAttribute("IsScaleInverted"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "BackingBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingBrush_Property")), new DisplayNameAttribute("BackingBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "BackingOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingOutline_Property")), new DisplayNameAttribute("BackingOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "BackingStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingStrokeThickness_Property")), new DisplayNameAttribute("BackingStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "BackingInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingInnerExtent_Property")), new DisplayNameAttribute("BackingInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "BackingOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_BackingOuterExtent_Property")), new DisplayNameAttribute("BackingOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ScaleStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleStartExtent_Property")), new DisplayNameAttribute("ScaleStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ScaleEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleEndExtent_Property")), new DisplayNameAttribute("ScaleEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// ScaleBrush is shared with XamRadialGauge; ScaleOutline and ScaleStrokeThickness
				// are registered on XamLinearGauge alone.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ScaleBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleBrush_Property")), new DisplayNameAttribute("ScaleBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ScaleOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleOutline_Property")), new DisplayNameAttribute("ScaleOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ScaleStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ScaleStrokeThickness_Property")), new DisplayNameAttribute("ScaleStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "LabelFormat", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_LabelFormat_Property")), new DisplayNameAttribute("LabelFormat"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "Title", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_Title_Property")), new DisplayNameAttribute("Title"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "Subtitle", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_Subtitle_Property")), new DisplayNameAttribute("Subtitle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TitlesPosition", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TitlesPosition_Property")), new DisplayNameAttribute("TitlesPosition"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TitleStyle", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TitleStyle_Property")), new DisplayNameAttribute("TitleStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "SubtitleStyle", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_SubtitleStyle_Property")), new DisplayNameAttribute("SubtitleStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TitlesHorizontalRatio", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TitlesHorizontalRatio_Property")), new DisplayNameAttribute("TitlesHorizontalRatio"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "TransitionDuration", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_TransitionDuration_Property")), new DisplayNameAttribute("TransitionDuration"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ShowToolTipTimeout", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ShowToolTipTimeout_Property")), new DisplayNameAttribute("ShowToolTipTimeout"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "RangeToolTipFormatter", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeToolTipFormatter_Property")), new DisplayNameAttribute("RangeToolTipFormatter"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// NeedleToolTipFormatter and NeedleToolTip occupy the place where the bullet graph
				// has its Value and TargetValue tooltip entries.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleToolTipFormatter", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleToolTipFormatter_Property")), new DisplayNameAttribute("NeedleToolTipFormatter"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "RangeToolTip", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_RangeToolTip_Property")), new DisplayNameAttribute("RangeToolTip"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleToolTip", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleToolTip_Property")), new DisplayNameAttribute("NeedleToolTip"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ShowToolTip", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ShowToolTip_Property")), new DisplayNameAttribute("ShowToolTip"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// NeedleBreadth is registered only on XamLinearGauge; the bullet graph's
				// TargetValueBreadth is the only other Breadth name in the table.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "NeedleBreadth", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_NeedleBreadth_Property")), new DisplayNameAttribute("NeedleBreadth"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "ActualMaximumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_ActualMaximumValue_Property")), new DisplayNameAttribute("ActualMaximumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});
				
				// Shared with XamRadialGauge, which also registers IsNeedleDraggingConstrained.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGauge", "IsNeedleDraggingEnabled", new Attribute[] {new DescriptionAttribute(SR.GetString("XamLinearGauge_IsNeedleDraggingEnabled_Property")), new DisplayNameAttribute("IsNeedleDraggingEnabled"), DesignMetadataHelper.CreateCategory(SR.GetString("XamLinearGauge_Properties"), "Synetors.Controls.Gauges.XamLinearGauge")});

				// The third visible control. Its properties are registered in a different order
				// from the other two controls, but each entry still pairs its own key with the
				// XamRadialGauge_Properties category.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.XamRadialGauge");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", new Attribute[] {toolboxBrowsableAttribute});
				Utility.AddTelemetryAttributes(builder, type);

				// XamRadialGauge starts with RangeBrushes and RangeOutlines; the private
				// AddCustomAttributes later gives these two the Brush item type as well.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "RangeBrushes", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_RangeBrushes_Property")), new DisplayNameAttribute("RangeBrushes"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "RangeOutlines", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_RangeOutlines_Property")), new DisplayNameAttribute("RangeOutlines"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "MinimumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "MaximumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "Interval", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_Interval_Property")), new DisplayNameAttribute("Interval"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});

				// Among the registered types, CenterX and CenterY exist only on XamRadialGauge.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "CenterX", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_CenterX_Property")), new DisplayNameAttribute("CenterX"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "CenterY", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_CenterY_Property")), new DisplayNameAttribute("CenterY"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "Value", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_Value_Property")), new DisplayNameAttribute("Value"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// ScaleStartAngle, ScaleEndAngle and ScaleSweepDirection are radial-only. The
				// bullet graph and the linear gauge register Orientation, which XamRadialGauge
				// lacks.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ScaleStartAngle", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleStartAngle_Property")), new DisplayNameAttribute("ScaleStartAngle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ScaleEndAngle", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleEndAngle_Property")), new DisplayNameAttribute("ScaleEndAngle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ScaleSweepDirection", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleSweepDirection_Property")), new DisplayNameAttribute("ScaleSweepDirection"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "TransitionDuration", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_TransitionDuration_Property")), new DisplayNameAttribute("TransitionDuration"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleBrush_Property")), new DisplayNameAttribute("NeedleBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleOutline_Property")), new DisplayNameAttribute("NeedleOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// NeedleStartExtent and NeedleEndExtent also appear on LinearGraphNeedleFrame
				// under that type's prefix; XamLinearGauge has NeedleInnerExtent and
				// NeedleOuterExtent.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleStartExtent_Property")), new DisplayNameAttribute("NeedleStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleEndExtent_Property")), new DisplayNameAttribute("NeedleEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleShape", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleShape_Property")), new DisplayNameAttribute("NeedleShape"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// The Ratio-named needle entries (start, end, base feature, point feature, pivot,
				// pivot inner) are registered only on XamRadialGauge.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleStartWidthRatio", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleStartWidthRatio_Property")), new DisplayNameAttribute("NeedleStartWidthRatio"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleEndWidthRatio", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleEndWidthRatio_Property")), new DisplayNameAttribute("NeedleEndWidthRatio"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleBaseFeatureWidthRatio", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleBaseFeatureWidthRatio_Property")), new DisplayNameAttribute("NeedleBaseFeatureWidthRatio"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleBaseFeatureExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleBaseFeatureExtent_Property")), new DisplayNameAttribute("NeedleBaseFeatureExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedlePointFeatureWidthRatio", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePointFeatureWidthRatio_Property")), new DisplayNameAttribute("NeedlePointFeatureWidthRatio"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedlePointFeatureExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePointFeatureExtent_Property")), new DisplayNameAttribute("NeedlePointFeatureExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// The pivot entries (width ratios, shape, brush, outline, stroke thickness) exist
				// only for XamRadialGauge and are spread over the following entries, with
				// ScaleStartExtent placed among them.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedlePivotWidthRatio", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotWidthRatio_Property")), new DisplayNameAttribute("NeedlePivotWidthRatio"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedlePivotInnerWidthRatio", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotInnerWidthRatio_Property")), new DisplayNameAttribute("NeedlePivotInnerWidthRatio"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedlePivotShape", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotShape_Property")), new DisplayNameAttribute("NeedlePivotShape"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ScaleStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleStartExtent_Property")), new DisplayNameAttribute("ScaleStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedlePivotBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotBrush_Property")), new DisplayNameAttribute("NeedlePivotBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedlePivotOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotOutline_Property")), new DisplayNameAttribute("NeedlePivotOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedleStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedleStrokeThickness_Property")), new DisplayNameAttribute("NeedleStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "NeedlePivotStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_NeedlePivotStrokeThickness_Property")), new DisplayNameAttribute("NeedlePivotStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ScaleEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleEndExtent_Property")), new DisplayNameAttribute("ScaleEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// XamRadialGauge's label and tick entries omit LabelFormat, TicksPostInitial,
				// TicksPreTerminal, LabelsPostInitial and LabelsPreTerminal, which the other two
				// controls register.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "LabelExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_LabelExtent_Property")), new DisplayNameAttribute("LabelExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "LabelInterval", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_LabelInterval_Property")), new DisplayNameAttribute("LabelInterval"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "TickStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_TickStartExtent_Property")), new DisplayNameAttribute("TickStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "TickEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_TickEndExtent_Property")), new DisplayNameAttribute("TickEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "TickStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_TickStrokeThickness_Property")), new DisplayNameAttribute("TickStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "TickBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_TickBrush_Property")), new DisplayNameAttribute("TickBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "FontBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_FontBrush_Property")), new DisplayNameAttribute("FontBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "MinorTickStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickStartExtent_Property")), new DisplayNameAttribute("MinorTickStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "MinorTickEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickEndExtent_Property")), new DisplayNameAttribute("MinorTickEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "MinorTickStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickStrokeThickness_Property")), new DisplayNameAttribute("MinorTickStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "MinorTickBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickBrush_Property")), new DisplayNameAttribute("MinorTickBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// Here MinorTickCount follows the minor-tick appearance entries, whereas the
				// bullet graph and the linear gauge list it before TickStartExtent.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "MinorTickCount", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_MinorTickCount_Property")), new DisplayNameAttribute("MinorTickCount"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ScaleBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleBrush_Property")), new DisplayNameAttribute("ScaleBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "BackingBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingBrush_Property")), new DisplayNameAttribute("BackingBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "BackingOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingOutline_Property")), new DisplayNameAttribute("BackingOutline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "BackingStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingStrokeThickness_Property")), new DisplayNameAttribute("BackingStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// BackingOversweep, ScaleOversweep, ScaleOversweepShape, BackingCornerRadius and
				// BackingShape follow; none of them is registered on the bullet graph or the
				// linear gauge.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "BackingOuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingOuterExtent_Property")), new DisplayNameAttribute("BackingOuterExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "BackingOversweep", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingOversweep_Property")), new DisplayNameAttribute("BackingOversweep"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ScaleOversweep", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleOversweep_Property")), new DisplayNameAttribute("ScaleOversweep"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ScaleOversweepShape", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ScaleOversweepShape_Property")), new DisplayNameAttribute("ScaleOversweepShape"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "BackingCornerRadius", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingCornerRadius_Property")), new DisplayNameAttribute("BackingCornerRadius"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "BackingInnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingInnerExtent_Property")), new DisplayNameAttribute("BackingInnerExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "BackingShape", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_BackingShape_Property")), new DisplayNameAttribute("BackingShape"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// Ranges comes late in this block, but the entry is built exactly like the Ranges
				// entries of the other two controls.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "Ranges", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_Ranges_Property")), new DisplayNameAttribute("Ranges"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// RadiusMultiplier, DuplicateLabelOmissionStrategy and TransitionEasingFunction
				// are radial-only registrations.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "RadiusMultiplier", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_RadiusMultiplier_Property")), new DisplayNameAttribute("RadiusMultiplier"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "DuplicateLabelOmissionStrategy", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_DuplicateLabelOmissionStrategy_Property")), new DisplayNameAttribute("DuplicateLabelOmissionStrategy"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "TransitionEasingFunction", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_TransitionEasingFunction_Property")), new DisplayNameAttribute("TransitionEasingFunction"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ActualMinimumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ActualMinimumValue_Property")), new DisplayNameAttribute("ActualMinimumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "ActualMaximumValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_ActualMaximumValue_Property")), new DisplayNameAttribute("ActualMaximumValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "IsNeedleDraggingEnabled", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_IsNeedleDraggingEnabled_Property")), new DisplayNameAttribute("IsNeedleDraggingEnabled"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// Only XamRadialGauge registers IsNeedleDraggingConstrained; XamLinearGauge
				// registers IsNeedleDraggingEnabled alone.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "IsNeedleDraggingConstrained", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_IsNeedleDraggingConstrained_Property")), new DisplayNameAttribute("IsNeedleDraggingConstrained"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				// Animating and TransitionProgress close the radial list, while the bullet graph
				// and the linear gauge register them first.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "Animating", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_Animating_Property")), new DisplayNameAttribute("Animating"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGauge", "TransitionProgress", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGauge_TransitionProgress_Property")), new DisplayNameAttribute("TransitionProgress"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGauge_Properties"), "Synetors.Controls.Gauges.XamRadialGauge")});

				// FormatRadialGaugeLabelHandler and the two EventArgs types below get only the
				// hidden toolbox attribute, with no property entries.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.FormatRadialGaugeLabelHandler");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.FormatRadialGaugeLabelHandler", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.FormatRadialGaugeLabelEventArgs");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.FormatRadialGaugeLabelEventArgs", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.AlignRadialGaugeLabelEventArgs");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.AlignRadialGaugeLabelEventArgs", new Attribute[] {toolboxBrowsableAttribute});

				// Apart from the three view types, XamRadialGaugeRange is the only type after the
				// controls that also gets Utility.AddTelemetryAttributes. It is also the only
				// later type whose properties carry a category.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.XamRadialGaugeRange");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", new Attribute[] {toolboxBrowsableAttribute});
				Utility.AddTelemetryAttributes(builder, type);

				// Brush, Outline, StartValue, EndValue, the four extents and StrokeThickness match
				// XamLinearGraphRange's names, each keyed XamRadialGaugeRange_ with the category
				// key XamRadialGaugeRange_Properties.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "Brush", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_Brush_Property")), new DisplayNameAttribute("Brush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "Outline", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_Outline_Property")), new DisplayNameAttribute("Outline"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "StartValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_StartValue_Property")), new DisplayNameAttribute("StartValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "EndValue", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_EndValue_Property")), new DisplayNameAttribute("EndValue"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "InnerStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_InnerStartExtent_Property")), new DisplayNameAttribute("InnerStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "InnerEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_InnerEndExtent_Property")), new DisplayNameAttribute("InnerEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "OuterStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_OuterStartExtent_Property")), new DisplayNameAttribute("OuterStartExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "OuterEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_OuterEndExtent_Property")), new DisplayNameAttribute("OuterEndExtent"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeRange", "StrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("XamRadialGaugeRange_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialGaugeRange_Properties"), "Synetors.Controls.Gauges.XamRadialGaugeRange")});

				// Both range collection types, LinearGraphRangeCollection here and
				// RadialGaugeRangeCollection below, are hidden and get no member entries.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphRangeCollection");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphRangeCollection", new Attribute[] {toolboxBrowsableAttribute});

				// The linear-graph label handler and event-args types mirror the radial ones
				// above: hidden, with no member entries.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.FormatLinearGraphLabelHandler");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.FormatLinearGraphLabelHandler", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.FormatLinearGraphLabelEventArgs");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.FormatLinearGraphLabelEventArgs", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.AlignLinearGraphLabelHandler");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.AlignLinearGraphLabelHandler", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.AlignLinearGraphLabelEventArgs");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.AlignLinearGraphLabelEventArgs", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.RadialGaugeRangeCollection");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.RadialGaugeRangeCollection", new Attribute[] {toolboxBrowsableAttribute});

				// BulletGraphFrame and the other frame types are hidden, and those with property
				// entries get only a description and display name.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.BulletGraphFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.BulletGraphFrame", new Attribute[] {toolboxBrowsableAttribute});

				// ScaleFrame is registered on BulletGraphFrame and again on LinearGraphFrame,
				// under separate keys.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.BulletGraphFrame", "ScaleFrame", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphFrame_ScaleFrame_Property")), new DisplayNameAttribute("ScaleFrame")});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.BulletGraphScaleFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.BulletGraphScaleFrame", new Attribute[] {toolboxBrowsableAttribute});

				// ActualValue is registered only on BulletGraphScaleFrame.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.BulletGraphScaleFrame", "ActualValue", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphScaleFrame_ActualValue_Property")), new DisplayNameAttribute("ActualValue")});

				// LinearGaugeFrame gets no member entries; LinearGaugeScaleFrame below registers a
				// single Needle property.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGaugeFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGaugeFrame", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGaugeScaleFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGaugeScaleFrame", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGaugeScaleFrame", "Needle", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGaugeScaleFrame_Needle_Property")), new DisplayNameAttribute("Needle")});

				// LinearGraphBackingFrame's five entries reuse short names such as Brush, Outline
				// and StrokeThickness; the LinearGraphBackingFrame_ key prefix keeps their texts
				// separate from those of the range types.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphBackingFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphBackingFrame", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphBackingFrame", "Brush", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphBackingFrame_Brush_Property")), new DisplayNameAttribute("Brush")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphBackingFrame", "Outline", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphBackingFrame_Outline_Property")), new DisplayNameAttribute("Outline")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphBackingFrame", "StrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphBackingFrame_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphBackingFrame", "OuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphBackingFrame_OuterExtent_Property")), new DisplayNameAttribute("OuterExtent")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphBackingFrame", "InnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphBackingFrame_InnerExtent_Property")), new DisplayNameAttribute("InnerExtent")});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphFrame", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphFrame", "ScaleFrame", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphFrame_ScaleFrame_Property")), new DisplayNameAttribute("ScaleFrame")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphFrame", "BackingFrame", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphFrame_BackingFrame_Property")), new DisplayNameAttribute("BackingFrame")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphFrame", "NeedleFrame", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphFrame_NeedleFrame_Property")), new DisplayNameAttribute("NeedleFrame")});

				// LinearGraphNeedleFrame has the longest member list among the hidden types:
				// eighteen entries, from NeedleStartExtent to CutoutUnderside.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphNeedleFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "NeedleStartExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_NeedleStartExtent_Property")), new DisplayNameAttribute("NeedleStartExtent")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "NeedleEndExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_NeedleEndExtent_Property")), new DisplayNameAttribute("NeedleEndExtent")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "NeedleWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_NeedleWidth_Property")), new DisplayNameAttribute("NeedleWidth")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "NeedleValue", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_NeedleValue_Property")), new DisplayNameAttribute("NeedleValue")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "NeedleAngle", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_NeedleAngle_Property")), new DisplayNameAttribute("NeedleAngle")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "NeedleBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_NeedleBrush_Property")), new DisplayNameAttribute("NeedleBrush")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "NeedleOutline", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_NeedleOutline_Property")), new DisplayNameAttribute("NeedleOutline")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "NeedleStrokeThickness", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_NeedleStrokeThickness_Property")), new DisplayNameAttribute("NeedleStrokeThickness")});
				// Each name with an Underside twin (OuterPoint, Feature, InnerPoint, Cutout) has
				// its own key, so the two texts can differ.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "InnerBase", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_InnerBase_Property")), new DisplayNameAttribute("InnerBase")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "InnerPoint", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_InnerPoint_Property")), new DisplayNameAttribute("InnerPoint")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "Feature", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_Feature_Property")), new DisplayNameAttribute("Feature")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "OuterPoint", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_OuterPoint_Property")), new DisplayNameAttribute("OuterPoint")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "OuterBase", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_OuterBase_Property")), new DisplayNameAttribute("OuterBase")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "OuterPointUnderside", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_OuterPointUnderside_Property")), new DisplayNameAttribute("OuterPointUnderside")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "FeatureUnderside", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_FeatureUnderside_Property")), new DisplayNameAttribute("FeatureUnderside")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "InnerPointUnderside", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_InnerPointUnderside_Property")), new DisplayNameAttribute("InnerPointUnderside")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "Cutout", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_Cutout_Property")), new DisplayNameAttribute("Cutout")});
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleFrame", "CutoutUnderside", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleFrame_CutoutUnderside_Property")), new DisplayNameAttribute("CutoutUnderside")});

				// LinearGraphRectFrame, LinearGraphScaleFrame, the radial frame types,
				// BackingFrame and AlignRadialGaugeLabelHandler that follow are all hidden with no
				// member entries.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphRectFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphRectFrame", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphScaleFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphScaleFrame", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.RadialGaugeFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.RadialGaugeFrame", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.RadialGaugeNeedleFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.RadialGaugeNeedleFrame", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.RadialGaugeRangeFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.RadialGaugeRangeFrame", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.BackingFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.BackingFrame", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.RadialGaugeScaleFrame");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.RadialGaugeScaleFrame", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.AlignRadialGaugeLabelHandler");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.AlignRadialGaugeLabelHandler", new Attribute[] {toolboxBrowsableAttribute});

				// The three view types are hidden from the toolbox but still passed to
				// Utility.AddTelemetryAttributes like their controls; they get no property
				// entries.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.XamBulletGraphView");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamBulletGraphView", new Attribute[] {toolboxBrowsableAttribute});
				Utility.AddTelemetryAttributes(builder, type);

				type = cgAssembly.GetType("Synetors.Controls.Gauges.XamLinearGaugeView");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamLinearGaugeView", new Attribute[] {toolboxBrowsableAttribute});
				Utility.AddTelemetryAttributes(builder, type);

				type = cgAssembly.GetType("Synetors.Controls.Gauges.XamRadialGaugeView");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.XamRadialGaugeView", new Attribute[] {toolboxBrowsableAttribute});
				Utility.AddTelemetryAttributes(builder, type);

				// The VisualData types live in the nested Synetors.Controls.Gauges.VisualData
				// namespace, so both the GetType name and the registration name include that
				// segment. Leaving it out in only one place would register a different name from
				// the one looked up.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.BulletGraphTargetValueVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphTargetValueVisualData", new Attribute[] {toolboxBrowsableAttribute});

				// Value and Type are registered on BulletGraphTargetValueVisualData and on
				// ValueVisualData with identical display names but separate keys.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphTargetValueVisualData", "Value", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphTargetValueVisualData_Value_Property")), new DisplayNameAttribute("Value")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphTargetValueVisualData", "Type", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphTargetValueVisualData_Type_Property")), new DisplayNameAttribute("Type")});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.ValueVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.ValueVisualData", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.ValueVisualData", "Value", new Attribute[] {new DescriptionAttribute(SR.GetString("ValueVisualData_Value_Property")), new DisplayNameAttribute("Value")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.ValueVisualData", "Type", new Attribute[] {new DescriptionAttribute(SR.GetString("ValueVisualData_Type_Property")), new DisplayNameAttribute("Type")});

				// BulletGraphVisualData's TargetValue and Value entries use the
				// BulletGraphVisualData_ prefix, separate from XamBulletGraph's entries of the
				// same names.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.BulletGraphVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphVisualData", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphVisualData", "TargetValuePath", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphVisualData_TargetValuePath_Property")), new DisplayNameAttribute("TargetValuePath")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphVisualData", "ValuePath", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphVisualData_ValuePath_Property")), new DisplayNameAttribute("ValuePath")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphVisualData", "ScaleBackgroundPath", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphVisualData_ScaleBackgroundPath_Property")), new DisplayNameAttribute("ScaleBackgroundPath")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphVisualData", "TargetValue", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphVisualData_TargetValue_Property")), new DisplayNameAttribute("TargetValue")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.BulletGraphVisualData", "Value", new Attribute[] {new DescriptionAttribute(SR.GetString("BulletGraphVisualData_Value_Property")), new DisplayNameAttribute("Value")});

				// LinearGraphVisualData carries eleven entries, from ScalePath to Viewport, none
				// with a category.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearGraphVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "ScalePath", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_ScalePath_Property")), new DisplayNameAttribute("ScalePath")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "BackingPath", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_BackingPath_Property")), new DisplayNameAttribute("BackingPath")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "UnderlayPath", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_UnderlayPath_Property")), new DisplayNameAttribute("UnderlayPath")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "OverlayPath", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_OverlayPath_Property")), new DisplayNameAttribute("OverlayPath")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "Scale", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_Scale_Property")), new DisplayNameAttribute("Scale")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "ScaleLabels", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_ScaleLabels_Property")), new DisplayNameAttribute("ScaleLabels")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "ScaleTickmarks", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_ScaleTickmarks_Property")), new DisplayNameAttribute("ScaleTickmarks")});
				
				// This Ranges is a separate entry from the controls' Ranges; only the
				// LinearGraphVisualData_ key prefix distinguishes its text.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "Ranges", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_Ranges_Property")), new DisplayNameAttribute("Ranges")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "ToolTip", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_ToolTip_Property")), new DisplayNameAttribute("ToolTip")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "Name", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_Name_Property")), new DisplayNameAttribute("Name")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphVisualData", "Viewport", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphVisualData_Viewport_Property")), new DisplayNameAttribute("Viewport")});

				// LinearScaleVisualData and the VisualDataList types are hidden with no member
				// entries.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearScaleVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearScaleVisualData", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearGraphScaleLabelVisualDataList");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleLabelVisualDataList", new Attribute[] {toolboxBrowsableAttribute});

				// The label, tickmark and range visual-data item types each register a few
				// properties; their list types register none.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearGraphScaleLabelVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleLabelVisualData", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleLabelVisualData", "LabelValue", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphScaleLabelVisualData_LabelValue_Property")), new DisplayNameAttribute("LabelValue")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleLabelVisualData", "LabelSize", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphScaleLabelVisualData_LabelSize_Property")), new DisplayNameAttribute("LabelSize")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleLabelVisualData", "LabelPosition", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphScaleLabelVisualData_LabelPosition_Property")), new DisplayNameAttribute("LabelPosition")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleLabelVisualData", "Appearance", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphScaleLabelVisualData_Appearance_Property")), new DisplayNameAttribute("Appearance")});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearGraphScaleTickmarkVisualDataList");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleTickmarkVisualDataList", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearGraphScaleTickmarkVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleTickmarkVisualData", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphScaleTickmarkVisualData", "TickPath", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphScaleTickmarkVisualData_TickPath_Property")), new DisplayNameAttribute("TickPath")});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearGraphRangeVisualDataList");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphRangeVisualDataList", new Attribute[] {toolboxBrowsableAttribute});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearGraphRangeVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphRangeVisualData", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphRangeVisualData", "RangePath", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphRangeVisualData_RangePath_Property")), new DisplayNameAttribute("RangePath")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphRangeVisualData", "Type", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphRangeVisualData_Type_Property")), new DisplayNameAttribute("Type")});

				// LinearGraphToolTipVisualData and ToolTipItemVisualData close the visual-data
				// group; ToolTipItemVisualData registers only Type.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.LinearGraphToolTipVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphToolTipVisualData", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphToolTipVisualData", "Item", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphToolTipVisualData_Item_Property")), new DisplayNameAttribute("Item")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphToolTipVisualData", "Outline", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphToolTipVisualData_Outline_Property")), new DisplayNameAttribute("Outline")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphToolTipVisualData", "ItemBrush", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphToolTipVisualData_ItemBrush_Property")), new DisplayNameAttribute("ItemBrush")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.LinearGraphToolTipVisualData", "Thickness", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphToolTipVisualData_Thickness_Property")), new DisplayNameAttribute("Thickness")});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.VisualData.ToolTipItemVisualData");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.ToolTipItemVisualData", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.VisualData.ToolTipItemVisualData", "Type", new Attribute[] {new DescriptionAttribute(SR.GetString("ToolTipItemVisualData_Type_Property")), new DisplayNameAttribute("Type")});

				// LinearGraphNeedlePreparer has a single Parameters entry.
				// LinearGraphNeedleParameters below holds twelve entries, several of which repeat
				// XamLinearGauge's Needle entries without the Needle prefix.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphNeedlePreparer");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedlePreparer", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedlePreparer", "Parameters", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedlePreparer_Parameters_Property")), new DisplayNameAttribute("Parameters")});

				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphNeedleParameters");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", new Attribute[] {toolboxBrowsableAttribute});

				// ScaleOrientation and IsScaleInverted open the parameter list ahead of the
				// geometry entries, and DefaultWidth and NeedleShape close it.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "ScaleOrientation", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_ScaleOrientation_Property")), new DisplayNameAttribute("ScaleOrientation")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "IsScaleInverted", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_IsScaleInverted_Property")), new DisplayNameAttribute("IsScaleInverted")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "OuterExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_OuterExtent_Property")), new DisplayNameAttribute("OuterExtent")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "InnerExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_InnerExtent_Property")), new DisplayNameAttribute("InnerExtent")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "InnerBaseWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_InnerBaseWidth_Property")), new DisplayNameAttribute("InnerBaseWidth")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "OuterBaseWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_OuterBaseWidth_Property")), new DisplayNameAttribute("OuterBaseWidth")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "InnerPointWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_InnerPointWidth_Property")), new DisplayNameAttribute("InnerPointWidth")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "OuterPointWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_OuterPointWidth_Property")), new DisplayNameAttribute("OuterPointWidth")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "InnerPointExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_InnerPointExtent_Property")), new DisplayNameAttribute("InnerPointExtent")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "OuterPointExtent", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_OuterPointExtent_Property")), new DisplayNameAttribute("OuterPointExtent")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "DefaultWidth", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_DefaultWidth_Property")), new DisplayNameAttribute("DefaultWidth")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphNeedleParameters", "NeedleShape", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphNeedleParameters_NeedleShape_Property")), new DisplayNameAttribute("NeedleShape")});

				// LinearGraphScaler is the last type in the table, with StartValue and EndValue
				// entries under its own key prefix.
				type = cgAssembly.GetType("Synetors.Controls.Gauges.LinearGraphScaler");
				toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphScaler", new Attribute[] {toolboxBrowsableAttribute});

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphScaler", "StartValue", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphScaler_StartValue_Property")), new DisplayNameAttribute("StartValue")});
				
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Gauges.LinearGraphScaler", "EndValue", new Attribute[] {new DescriptionAttribute(SR.GetString("LinearGraphScaler_EndValue_Property")), new DisplayNameAttribute("EndValue")});


				// Runs after all string-keyed registrations and before CreateTable; moved after
				// CreateTable, it would leave the Brush item types out of the returned table.
				AddCustomAttributes(builder);

				// Produces the table from everything added to this builder during the current
				// read. Nothing from earlier reads carries over, because the builder is created
				// anew each time.
				return builder.CreateTable();
			}
		}
		#endregion IProvideAttributeTable members
	}
}
