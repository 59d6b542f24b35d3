/*
 * Builds the design-time attribute table for the timeline control library. A getter on an
 * IProvideAttributeTable class fills an AttributeTableBuilder with toolbox visibility, toolbox
 * category, description, display name, type converter and property-grid category attributes, each
 * keyed by a type's full name in the assembly that holds XamTimeline. Toolbox visibility comes
 * from ConstructToolboxBrowsableAttribute, which decides from two facts: whether the host process
 * is devenv.exe, and whether the designer assembly exports a ToolboxBrowsableBehavior enum. After
 * the per-type entries, a private helper adds new-item type lists for two XamTimeline properties.
 * Only then is the table created, so every entry must be added before CreateTable.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using Microsoft.Windows.Design;
using Synetors.Controls.Timelines.XamTimelineDesign;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Features;

namespace Synetors.Controls.Timelines.XamTimelineDesign
{
	/// <summary>
	/// Holds no instance state. The only state is static: three byte constants and the reflected
	/// enum type. Each read of AttributeTable therefore builds its table from scratch.
	/// </summary>
	internal class MetadataStore : IProvideAttributeTable
	{
		/// <summary>
		/// Underlying values passed to Enum.ToObject to produce members of the reflected
		/// ToolboxBrowsableBehavior enum. Each value must equal the underlying value of the member
		/// its name refers to. Enum.ToObject does not check that a member with the given value
		/// exists, so a wrong number would yield an unnamed enum value rather than an error.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
		/// <summary>
		/// Used only when a type is hidden from the toolbox but may be added by hand. See the first
		/// inner branch of ConstructToolboxBrowsableAttribute.
		/// </summary>
		private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
		/// <summary>
		/// The value chosen for hidden types that are not addable by hand. Every supporting type
		/// registered in AttributeTable reaches it when running in devenv.exe with the enum
		/// present.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_Disabled = 2;
	
		/// <summary>
		/// Found by name rather than by typeof, so this class still loads when the assembly holding
		/// ToolboxBrowsableAttribute has no such type. In that case FirstOrDefault yields null, and
		/// AttributeTable reads the null as lack of support. GetExportedTypes lists only public
		/// types, so a non-public type with that name is not found either. As a static initializer,
		/// the search runs once, when the class is initialized, not on every table build.
		/// </summary>
		internal static Type ToolboxBrowsableBehaviorType = typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault(type => (type.Name == "ToolboxBrowsableBehavior"));
		/// <summary>
		/// Chooses the toolbox-visibility attribute for one type from three host cases. Example:
		/// isVS true, enum present, hideFromToolbox true and couldBeAddedToToolboxManually false
		/// give a ToolboxBrowsableAttribute built around the Disabled member. The same arguments
		/// with isVS false ignore hideFromToolbox entirely and return Yes or No from
		/// shouldAddIfNotVS alone.
		/// </summary>
		private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
		{
			// Each of the three outer branches assigns retVal, so the null start value is
			// overwritten on every path that reaches the return.
			Attribute retVal = null;
			object enumValue = null;
			// The behavior enum is used only inside devenv.exe. With isVS false the method falls
			// through to the last branch, even when supportsToolboxBrowsableBehavior is true.
			if( supportsToolboxBrowsableBehavior && isVS )
			{
				// Hidden but addable by hand maps to CanBeAdded. Every call in this class passes
				// false for couldBeAddedToToolboxManually, so its calls reach Disabled or
				// AddedByDefault instead.
				if( hideFromToolbox && couldBeAddedToToolboxManually )
				{
					enumValue = Enum.ToObject( ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded );
				}
				else if( hideFromToolbox )
				{
					// Hidden and not addable by hand. In this class, this covers all registrations
					// except XamTimeline when the enum exists.
					enumValue = Enum.ToObject( ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled );
				}
				else
				{
					// Reached only when hideFromToolbox is false. XamTimeline is the only
					// registration in this class that passes false, so it alone gets
					// AddedByDefault.
					enumValue = Enum.ToObject( ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault );
				}

				if( enumValue != null )
				{
					// Built through Activator because the enum type is known only at run time, so
					// the constructor taking it cannot be named in source.
					// Activator.CreateInstance picks the public constructor whose parameter
					// matches the boxed enum value's type. If ToolboxBrowsableAttribute had no
					// such constructor, this call would throw rather than return null.
					retVal = (Attribute)Activator.CreateInstance( typeof( ToolboxBrowsableAttribute ), new object[] { enumValue } );
				}
			}		
			else if( isVS )
			{
				// In devenv.exe without the behavior enum, the two-state attribute is the
				// fallback. couldBeAddedToToolboxManually and shouldAddIfNotVS play no part here;
				// only hideFromToolbox decides between No and Yes.
				retVal = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
			}
			else
			{
				// In any other host only shouldAddIfNotVS counts. Example: a type registered with
				// the literal "" gets !string.IsNullOrEmpty("") = false, hence No. A type
				// registered with a non-empty category string gets Yes.
				retVal = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
			}

			// Returns one of the two static Yes/No instances, or a newly created attribute when
			// the enum branch ran.
			return retVal;
		}
	
		/// <summary>
		/// Each read recomputes the host checks, creates a fresh AttributeTableBuilder, performs
		/// every registration below and returns a new AttributeTable. Nothing is cached between
		/// reads apart from the static fields, so repeated reads repeat all of this work, including
		/// the Utility calls.
		/// </summary>
		public AttributeTable AttributeTable
		{
			get
			{
                // String.Equals with one argument compares ordinally and case-sensitively. A main
                // module named "DEVENV.EXE" would therefore give false and send every type down
                // the non-devenv branch of ConstructToolboxBrowsableAttribute.
                bool isVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals( "devenv.exe" );
				// True only when the static reflection search found the enum. The value is passed
				// unchanged to every ConstructToolboxBrowsableAttribute call below.
				bool supportsToolBoxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;

				// Every registration below adds into this one builder. The table is produced from
				// it only at the end of the getter, after the helper method has added its entries.
				AttributeTableBuilder builder = new AttributeTableBuilder();
				// typeof(XamTimeline) fixes which assembly the string type names are resolved
				// against. The variable is then reassigned by name lookup at the start of each
				// block below.
				Type type = typeof(XamTimeline);
				Assembly assembly = type.Assembly;
				// Holds the toolbox-visibility attribute for the block being built. Each block
				// overwrites it before use, so no value carries over from one type to the next.
				Attribute attribute = null;
				// Called once per read of the getter, before any attribute is registered, with a
				// RequestData that wraps the control assembly and the text "Read attributes". An
				// exception thrown here ends the getter before the builder receives any entry.
				SynetorsSilverlightDesignMetadata.Utility.SendWebRequest(new SynetorsSilverlightDesignMetadata.RequestData(assembly, "Read attributes"));

				type = assembly.GetType("Synetors.Controls.Timelines.AxisThumb");
				// Supporting-control pattern: hideFromToolbox true, not addable by hand, and shown
				// outside devenv.exe only when the supporting-controls category string is
				// non-empty. Traced: devenv.exe with the enum gives Disabled, devenv.exe without
				// it gives No, and any other host gives Yes for a non-empty string and No for an
				// empty one.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				// ToolboxCategoryAttribute uses the same string that decided shouldAddIfNotVS
				// above. Outside devenv.exe, a type is therefore shown exactly when it also has a
				// non-empty category to appear under.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisThumb", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.StripeGroup");
				// The empty literal makes shouldAddIfNotVS false, so StripeGroup is No outside
				// devenv.exe. Unlike AxisThumb, it also gets no ToolboxCategoryAttribute.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.StripeGroup", new System.Attribute[] 
				{ 
					attribute
				});
				// Property-level pattern: a DescriptionAttribute holding what SR.GetString returns
				// for the key "<Type>_<Property>_Property" (here StripeGroup_UnitOffset_Property),
				// plus a DisplayNameAttribute equal to the property name. Type and property are
				// named by strings, so renaming the property in the control leaves this entry on
				// the old name without any compile error.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.StripeGroup", "UnitOffset", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("StripeGroup_UnitOffset_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "UnitOffset" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.EventDetails");
				// EventDetails follows the AxisThumb pattern: hidden in devenv.exe, and listed
				// under the supporting-controls category elsewhere when that string is non-empty.
				// No property entries follow for it.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventDetails", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.EventControl");
				// EventControl follows the StripeGroup pattern, with No outside devenv.exe and no
				// toolbox category. Eleven property entries follow.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", new System.Attribute[] 
				{ 
					attribute
				});
				// Time, Duration, Title and Details also carry
				// TypeConverterAttribute(typeof(StringConverter)). StringConverter converts only
				// from and to string, so the property grid handles these four values as text
				// rather than through their type's own converter.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "Time", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_Time_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Time" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "Duration", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_Duration_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Duration" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				// Same three-attribute shape as Time. Removing the TypeConverterAttribute would
				// return Title to whatever converter its declared type has.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "Title", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_Title_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Title" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "Details", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_Details_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Details" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				// From Fill onward, EventControl entries carry only a description and a display
				// name. The designer's default converter and editor for each property type
				// therefore apply.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "Fill", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_Fill_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Fill" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "Stroke", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_Stroke_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Stroke" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "HollowFill", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_HollowFill_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "HollowFill" )
				});
				// FormattedText, PointStringFormat and SpanStringFormat are described here for
				// EventControl. AxisLabel registers its own FormattedText and StringFormat entries
				// under AxisLabel_ keys.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "FormattedText", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_FormattedText_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "FormattedText" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "PointStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_PointStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "PointStringFormat" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "SpanStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_SpanStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "SpanStringFormat" )
				});
				// EventEntry here is a property of EventControl. The EventEntry type itself is
				// registered further down with nine entries of its own.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventControl", "EventEntry", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventControl_EventEntry_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventEntry" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.Title");
				// Title as a type gets the supporting-control attributes. The Title properties of
				// EventControl, EventEntry, XamTimeline, TimelineSeries and TimelineLegend are
				// separate entries, each keyed by its owning type's name.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.Title", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.NumericTimeSeries");
				// NumericTimeSeries gets no toolbox category. Its three property entries match the
				// ones DateTimeSeries receives below.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeSeries", new System.Attribute[] 
				{ 
					attribute
				});
				// Entries, MinTime and MaxTime appear with the same names on DateTimeSeries. Their
				// description keys differ only by the type prefix, NumericTimeSeries_ versus
				// DateTimeSeries_.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeSeries", "Entries", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeSeries_Entries_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Entries" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeSeries", "MinTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeSeries_MinTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MinTime" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeSeries", "MaxTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeSeries_MaxTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MaxTime" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.RangeAxis");
				// RangeAxis is uncategorized and hidden outside devenv.exe. Its nine entries cover
				// tick marks, labels, panes and ActualUnit.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", new System.Attribute[] 
				{ 
					attribute
				});
				// Show and style properties come in pairs: ShowMajorTickMarks with
				// MajorTickMarkStyle, ShowMinorTickMarks with MinorTickMarkStyle, and ShowLabels
				// with LabelStyle. Each is a separate entry with its own key, so adding one member
				// of a pair does not add the other.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "ShowMajorTickMarks", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_ShowMajorTickMarks_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ShowMajorTickMarks" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "MajorTickMarkStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_MajorTickMarkStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MajorTickMarkStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "ShowMinorTickMarks", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_ShowMinorTickMarks_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ShowMinorTickMarks" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "MinorTickMarkStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_MinorTickMarkStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MinorTickMarkStyle" )
				});
				// AxisPaneStyle and PaneStyle are two distinct properties with distinct keys,
				// RangeAxis_AxisPaneStyle_Property and RangeAxis_PaneStyle_Property.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "AxisPaneStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_AxisPaneStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "AxisPaneStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "ShowLabels", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_ShowLabels_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ShowLabels" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "LabelStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_LabelStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "LabelStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "PaneStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_PaneStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "PaneStyle" )
				});
				// ActualUnit also appears on PreviewAxis and TimelineAxis. Each entry uses its own
				// type-prefixed key, so their descriptions can differ.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.RangeAxis", "ActualUnit", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("RangeAxis_ActualUnit_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ActualUnit" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.TickMarksPanel");
				// TickMarksPanel gets only the visibility attribute: No outside devenv.exe,
				// Disabled or No inside it, no category and no property entries.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TickMarksPanel", new System.Attribute[] 
				{ 
					attribute
				});

				type = assembly.GetType("Synetors.Controls.Timelines.EventTitle");
				// EventTitle is listed under the supporting-controls category when that string is
				// non-empty, and gets one property entry, LineStyle.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventTitle", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventTitle", "LineStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventTitle_LineStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "LineStyle" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.MessageControl");
				// MessageControl is hidden everywhere: Disabled or No in devenv.exe, and No
				// elsewhere because of the empty literal. XamTimeline's MessageControlStyle entry
				// below is a separate, XamTimeline-owned property.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.MessageControl", new System.Attribute[] 
				{ 
					attribute
				});

				type = assembly.GetType("Synetors.Controls.Timelines.GridLinesPanel");
				// GridLinesPanel has the same visibility-only registration as TickMarksPanel. The
				// grid-line properties themselves are registered on TimelineAxis.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.GridLinesPanel", new System.Attribute[] 
				{ 
					attribute
				});

				type = assembly.GetType("Synetors.Controls.Timelines.DateTimeChangedEventArgs");
				// Event-argument types go through the same visibility call as controls. With the
				// empty literal they end up as No outside devenv.exe.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeChangedEventArgs", new System.Attribute[] 
				{ 
					attribute
				});
				// Same NewTime shape as NumericTimeChangedEventArgs further down, here keyed
				// DateTimeChangedEventArgs_NewTime_Property.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeChangedEventArgs", "NewTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeChangedEventArgs_NewTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "NewTime" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.LabelsPanel");
				// LabelsPanel gets a visibility-only registration. The label properties live on
				// RangeAxis and AxisLabel.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.LabelsPanel", new System.Attribute[] 
				{ 
					attribute
				});

				type = assembly.GetType("Synetors.Controls.Timelines.Mark");
				// Mark is shown in the supporting-controls category when that string is non-empty.
				// Its single Unit entry has the same shape as Stripe's Unit below.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.Mark", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.Mark", "Unit", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("Mark_Unit_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Unit" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.EventSpan");
				// EventSpan gets the category pattern with no property entries. EventPoint is
				// registered the same way further down.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventSpan", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.Stripe");
				// Stripe gets the category pattern plus a Unit entry. The collection of stripes is
				// a TimelineAxis property registered under TimelineAxis_Stripes_Property.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.Stripe", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.Stripe", "Unit", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("Stripe_Unit_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Unit" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.DateTimeEntry");
				// DateTimeEntry gets Time, Duration and EndTime with descriptions only. Unlike
				// EventControl's Time and Duration, these carry no StringConverter, so their
				// types' own converters stay in effect.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeEntry", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeEntry", "Time", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeEntry_Time_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Time" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeEntry", "Duration", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeEntry_Duration_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Duration" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeEntry", "EndTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeEntry_EndTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EndTime" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.EventEntry");
				// EventEntry has nine property entries. Title, Details and ToolTip carry
				// StringConverter; the style, Series and Control entries do not.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "Title", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_Title_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Title" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "Details", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_Details_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Details" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				// ToolTip is the third and last EventEntry entry with a StringConverter. The
				// property grid handles its value as text.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "ToolTip", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_ToolTip_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ToolTip" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				// TitleStyle, DetailsStyle, PointStyle and SpanStyle mirror the EventTitleStyle,
				// EventDetailsStyle, EventPointStyle and EventSpanStyle entries on TimelineSeries,
				// but use EventEntry_ keys.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "TitleStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_TitleStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "TitleStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "DetailsStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_DetailsStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "DetailsStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "PointStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_PointStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "PointStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "SpanStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_SpanStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "SpanStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "Series", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_Series_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Series" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventEntry", "Control", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventEntry_Control_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Control" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.PreviewAxis");
				// PreviewAxis follows the category pattern with one ActualUnit entry.
				// XamTimeline's PreviewAxis property entry appears later under XamTimeline_ keys.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.PreviewAxis", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.PreviewAxis", "ActualUnit", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("PreviewAxis_ActualUnit_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ActualUnit" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.NumericTimeAxis");
				// NumericTimeAxis follows the category pattern and gets seven range entries.
				// DateTimeAxis below repeats these and adds UnitType and ActualUnitType.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeAxis", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeAxis", "SelectedTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxis_SelectedTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "SelectedTime" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeAxis", "Maximum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxis_Maximum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Maximum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeAxis", "Minimum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxis_Minimum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Minimum" )
				});
				// ActualMinimum, ActualMaximum, VisibleMinimum and VisibleMaximum are separate
				// entries from Minimum and Maximum, each with its own NumericTimeAxis_ key.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeAxis", "ActualMinimum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxis_ActualMinimum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ActualMinimum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeAxis", "ActualMaximum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxis_ActualMaximum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ActualMaximum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeAxis", "VisibleMinimum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxis_VisibleMinimum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "VisibleMinimum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeAxis", "VisibleMaximum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxis_VisibleMaximum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "VisibleMaximum" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.DraggingTool");
				// DraggingTool gets a visibility-only registration: no category and no property
				// entries.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DraggingTool", new System.Attribute[] 
				{ 
					attribute
				});

				type = assembly.GetType("Synetors.Controls.Timelines.Scene");
				// Scene follows the category pattern with a single SceneGridStyle entry.
				// XamTimeline's SceneStyle is registered separately on XamTimeline.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.Scene", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.Scene", "SceneGridStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("Scene_SceneGridStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "SceneGridStyle" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.NumericTimeEntry");
				// NumericTimeEntry mirrors DateTimeEntry with Time, Duration and EndTime under
				// NumericTimeEntry_ keys, without converters.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeEntry", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeEntry", "Time", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeEntry_Time_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Time" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeEntry", "Duration", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeEntry_Duration_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Duration" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeEntry", "EndTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeEntry_EndTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EndTime" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.EventTitlesPanel");
				// EventTitlesPanel is uncategorized and has one Position entry. TimelineSeries
				// also has a Position entry, keyed TimelineSeries_Position_Property.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventTitlesPanel", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventTitlesPanel", "Position", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventTitlesPanel_Position_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Position" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.EventTitleLayoutSettings");
				// EventTitleLayoutSettings gets HorizontalOffset, VerticalOffset and Enabled
				// entries. XamTimeline exposes an instance of it through its
				// EventTitleLayoutSettings property entry.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventTitleLayoutSettings", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventTitleLayoutSettings", "HorizontalOffset", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventTitleLayoutSettings_HorizontalOffset_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "HorizontalOffset" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventTitleLayoutSettings", "VerticalOffset", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventTitleLayoutSettings_VerticalOffset_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "VerticalOffset" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventTitleLayoutSettings", "Enabled", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("EventTitleLayoutSettings_Enabled_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Enabled" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.AxisEventsPanel");
				// AxisEventsPanel gets a visibility-only registration, hidden outside devenv.exe.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisEventsPanel", new System.Attribute[] 
				{ 
					attribute
				});

				type = assembly.GetType("Synetors.Controls.Timelines.DateTimeSeries");
				// DateTimeSeries is one of the two types the helper method offers as new items for
				// XamTimeline.Series. Here it gets only visibility and three property entries.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeSeries", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeSeries", "Entries", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeSeries_Entries_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Entries" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeSeries", "MinTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeSeries_MinTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MinTime" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeSeries", "MaxTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeSeries_MaxTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MaxTime" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.StripesPanel");
				// StripesPanel gets a visibility-only registration, like the other panel types.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.StripesPanel", new System.Attribute[] 
				{ 
					attribute
				});

				type = assembly.GetType("Synetors.Controls.Timelines.NumericTimeChangedEventArgs");
				// NumericTimeChangedEventArgs mirrors DateTimeChangedEventArgs, with one NewTime
				// entry.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeChangedEventArgs", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.NumericTimeChangedEventArgs", "NewTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeChangedEventArgs_NewTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "NewTime" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.DateTimeAxis");
				// DateTimeAxis follows the category pattern and gets nine entries. It is one of
				// the two types offered as new values for XamTimeline.Axis.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "SelectedTime", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_SelectedTime_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "SelectedTime" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "Maximum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_Maximum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Maximum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "Minimum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_Minimum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Minimum" )
				});
				// UnitType and ActualUnitType exist only on DateTimeAxis among the axes registered
				// here. NumericTimeAxis has no matching entries.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "UnitType", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_UnitType_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "UnitType" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "ActualUnitType", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_ActualUnitType_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ActualUnitType" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "ActualMinimum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_ActualMinimum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ActualMinimum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "ActualMaximum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_ActualMaximum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ActualMaximum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "VisibleMinimum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_VisibleMinimum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "VisibleMinimum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.DateTimeAxis", "VisibleMaximum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxis_VisibleMaximum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "VisibleMaximum" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.XamTimeline");
				// This is the only call that passes false for hideFromToolbox, and it uses a
				// separate category string, XamWebTimelineAssetLibrary. Traced: devenv.exe with
				// the enum gives AddedByDefault, devenv.exe without it gives Yes, and other hosts
				// give Yes when that string is non-empty and No when it is empty.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, false, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineAssetLibrary")));
						
				// XamTimeline's toolbox category comes from the main asset-library string, not the
				// supporting-controls one used by the helper types.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineAssetLibrary") )
				});
                // Passes the type just obtained by name lookup. This and the
                // XamTimelineAutomationPeer block are the only two places in the getter that call
                // AddTelemetryAttributes.
                SynetorsSilverlightDesignMetadata.Utility.AddTelemetryAttributes( builder, type );
				// Every XamTimeline property entry, nineteen in all, ends with a category from
				// DesignMetadataHelper.CreateCategory. That category is built from what
				// SR.GetString returns for XamTimeline_Properties and from the full type name.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "Axis", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_Axis_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Axis" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "PreviewAxis", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_PreviewAxis_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "PreviewAxis" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				// Series, like Axis, receives a NewItemTypesAttribute later from the helper
				// method, in addition to the attributes given here.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "Series", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_Series_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Series" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				// Title and LegendTitle are the only XamTimeline entries with a StringConverter.
				// Both place it before the category attribute.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "Title", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_Title_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Title" ),
                    new TypeConverterAttribute(typeof(StringConverter)),
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "TitleStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_TitleStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "TitleStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "LegendStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_LegendStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "LegendStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				// LegendTitle is treated as text in the property grid. TimelineLegend's own Title
				// entry below carries the same converter.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "LegendTitle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_LegendTitle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "LegendTitle" ),
                    new TypeConverterAttribute(typeof(StringConverter)),
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "ZoombarStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_ZoombarStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ZoombarStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "SceneStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_SceneStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "SceneStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "MessageControlStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_MessageControlStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MessageControlStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "EventTitleTopStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_EventTitleTopStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventTitleTopStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "EventTitleBottomStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_EventTitleBottomStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventTitleBottomStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "EventSpanTopStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_EventSpanTopStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventSpanTopStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "EventSpanBottomStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_EventSpanBottomStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventSpanBottomStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "EventDetailsBottomStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_EventDetailsBottomStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventDetailsBottomStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "EventDetailsTopStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_EventDetailsTopStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventDetailsTopStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "EventPointStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_EventPointStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventPointStyle" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "EventTitleLayoutSettings", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_EventTitleLayoutSettings_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventTitleLayoutSettings" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});
				// Zoombar closes the XamTimeline entries. ZoombarStyle above is a separate
				// property with its own key.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.XamTimeline", "Zoombar", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimeline_Zoombar_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Zoombar" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimeline_Properties"), "Synetors.Controls.Timelines.XamTimeline" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.EventPoint");
				// EventPoint is registered the same way as EventSpan: category pattern, no
				// property entries.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.EventPoint", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.SpanStringFormatConverter");
				// A converter class goes through the same visibility call as the controls. With
				// the empty literal, it is No outside devenv.exe and uncategorized.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.SpanStringFormatConverter", new System.Attribute[] 
				{ 
					attribute
				});

				type = assembly.GetType("Synetors.Controls.Timelines.LegendItem");
				// LegendItem follows the category pattern with Fill and Stroke entries.
				// TimelineSeries has Fill and Stroke entries of its own.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.LegendItem", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.LegendItem", "Fill", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("LegendItem_Fill_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Fill" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.LegendItem", "Stroke", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("LegendItem_Stroke_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Stroke" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.AxisLabel");
				// AxisLabel follows the category pattern. It gets FormattedText, StringFormat and
				// eight per-unit format entries.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "FormattedText", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_FormattedText_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "FormattedText" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "StringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_StringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "StringFormat" )
				});
				// One format entry per time unit, from years down to milliseconds, each keyed
				// AxisLabel_<Unit>UnitStringFormat_Property.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "YearsUnitStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_YearsUnitStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "YearsUnitStringFormat" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "MonthsUnitStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_MonthsUnitStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MonthsUnitStringFormat" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "WeeksUnitStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_WeeksUnitStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "WeeksUnitStringFormat" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "DaysUnitStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_DaysUnitStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "DaysUnitStringFormat" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "HoursUnitStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_HoursUnitStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "HoursUnitStringFormat" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "MinutesUnitStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_MinutesUnitStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MinutesUnitStringFormat" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "SecondsUnitStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_SecondsUnitStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "SecondsUnitStringFormat" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisLabel", "MillisecondsUnitStringFormat", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("AxisLabel_MillisecondsUnitStringFormat_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MillisecondsUnitStringFormat" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.AxisPane");
				// AxisPane follows the category pattern with no property entries. The
				// AxisPaneStyle entry on RangeAxis is separate.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AxisPane", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.TimelineSeries");
				// TimelineSeries is uncategorized and gets twelve entries. Title and DataSource
				// carry StringConverter.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "Title", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_Title_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Title" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "Fill", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_Fill_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Fill" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "HollowFill", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_HollowFill_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "HollowFill" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "Stroke", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_Stroke_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Stroke" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "Position", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_Position_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Position" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "EventTitleStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_EventTitleStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventTitleStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "EventDetailsStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_EventDetailsStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventDetailsStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "EventPointStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_EventPointStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventPointStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "EventSpanStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_EventSpanStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "EventSpanStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "LegendItemStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_LegendItemStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "LegendItemStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "DataMapping", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_DataMapping_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "DataMapping" )
				});
				// DataSource gets a StringConverter, so the property grid converts its value only
				// from and to text.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeries", "DataSource", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeries_DataSource_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "DataSource" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});

				type = assembly.GetType("Synetors.Controls.Timelines.TimelineLegend");
				// TimelineLegend follows the category pattern with Title, TitleStyle and
				// LegendItemStyle. Only Title carries a StringConverter.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamWebTimelineSupportingControlsAssetLibrary")));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineLegend", new System.Attribute[] 
				{ 
					attribute,
                    new ToolboxCategoryAttribute( SR.GetString("XamWebTimelineSupportingControlsAssetLibrary") )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineLegend", "Title", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineLegend_Title_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Title" ),
                    new TypeConverterAttribute(typeof(StringConverter))
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineLegend", "TitleStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineLegend_TitleStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "TitleStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineLegend", "LegendItemStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineLegend_LegendItemStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "LegendItemStyle" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.TimelineAxis");
				// TimelineAxis is uncategorized and gets twelve entries: range and scroll
				// settings, grid lines, thumb, Stripes and ActualUnit.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "AutoRange", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_AutoRange_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "AutoRange" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "ScrollScale", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_ScrollScale_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ScrollScale" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "ScrollPosition", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_ScrollPosition_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ScrollPosition" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "Unit", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_Unit_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Unit" )
				});
				// Grid-line entries come in show-and-style pairs like RangeAxis's tick marks:
				// ShowMajorGridLines with MajorGridLineStyle, and ShowMinorGridLines with
				// MinorGridLineStyle.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "ShowMajorGridLines", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_ShowMajorGridLines_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ShowMajorGridLines" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "MajorGridLineStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_MajorGridLineStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MajorGridLineStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "ShowMinorGridLines", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_ShowMinorGridLines_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ShowMinorGridLines" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "MinorGridLineStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_MinorGridLineStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "MinorGridLineStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "ShowThumb", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_ShowThumb_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ShowThumb" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "ThumbStyle", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_ThumbStyle_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ThumbStyle" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "Stripes", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_Stripes_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Stripes" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineAxis", "ActualUnit", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineAxis_ActualUnit_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "ActualUnit" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.TimelineSeriesCollection");
				// TimelineSeriesCollection gets visibility plus a single Range entry.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeriesCollection", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.TimelineSeriesCollection", "Range", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("TimelineSeriesCollection_Range_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Range" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.AutomationPeers.XamTimelineAutomationPeer");
				// This type lives in the AutomationPeers sub-namespace, so its full name string
				// includes that segment in every entry below.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.XamTimelineAutomationPeer", new System.Attribute[] 
				{ 
					attribute
				});
                // Receives the type looked up two blocks above, the second of the two telemetry
                // calls in this getter.
                SynetorsSilverlightDesignMetadata.Utility.AddTelemetryAttributes( builder, type );
				// Timeline is the only automation-peer entry with a property-grid category, built
				// from XamTimelineAutomationPeer_Properties.
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.XamTimelineAutomationPeer", "Timeline", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("XamTimelineAutomationPeer_Timeline_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Timeline" ),
                
					DesignMetadataHelper.CreateCategory( SR.GetString("XamTimelineAutomationPeer_Properties"), "Synetors.Controls.Timelines.AutomationPeers.XamTimelineAutomationPeer" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.AutomationPeers.DateTimeAxisAutomationPeer");
				// DateTimeAxisAutomationPeer gets Axis, IsReadOnly and Value.
				// NumericTimeAxisAutomationPeer below adds range and step entries.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.DateTimeAxisAutomationPeer", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.DateTimeAxisAutomationPeer", "Axis", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxisAutomationPeer_Axis_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Axis" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.DateTimeAxisAutomationPeer", "IsReadOnly", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxisAutomationPeer_IsReadOnly_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "IsReadOnly" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.DateTimeAxisAutomationPeer", "Value", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("DateTimeAxisAutomationPeer_Value_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Value" )
				});

				type = assembly.GetType("Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer");
				// NumericTimeAxisAutomationPeer gets seven entries: Axis, IsReadOnly, LargeChange,
				// Minimum, Maximum, SmallChange and Value.
				attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolBoxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
						
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer", new System.Attribute[] 
				{ 
					attribute
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer", "Axis", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxisAutomationPeer_Axis_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Axis" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer", "IsReadOnly", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxisAutomationPeer_IsReadOnly_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "IsReadOnly" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer", "LargeChange", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxisAutomationPeer_LargeChange_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "LargeChange" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer", "Minimum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxisAutomationPeer_Minimum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Minimum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer", "Maximum", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxisAutomationPeer_Maximum_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Maximum" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer", "SmallChange", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxisAutomationPeer_SmallChange_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "SmallChange" )
				});
				DesignMetadataHelper.AddCustomAttributes( builder, "Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer", "Value", new System.Attribute[]
				{
					new System.ComponentModel.DescriptionAttribute( SR.GetString("NumericTimeAxisAutomationPeer_Value_Property") ),
					new System.ComponentModel.DisplayNameAttribute( "Value" )
				});
				// Runs after the per-type entries, so the NewItemTypes lists are added alongside
				// the Series and Axis entries made above. It has to run before CreateTable for
				// those lists to be part of the returned table.
				AddCustomAttributes(builder);
				// The builder is local to this read, so the returned table holds only what this
				// read added.
				return builder.CreateTable();
			}
		}
	
		/// <summary>
		/// Adds the entries that name types through typeof. The compiler checks NumericTimeSeries,
		/// DateTimeSeries, NumericTimeAxis and DateTimeAxis here, unlike the name strings used in
		/// the getter.
		/// </summary>
		private void AddCustomAttributes(AttributeTableBuilder builder)
		{
			// NewItemTypesAttribute lists the types a designer offers when a user adds a new item
			// to XamTimeline.Series: NumericTimeSeries and DateTimeSeries. A new series type would
			// need to be added to this array to be offered.
			DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Timelines.XamTimeline", "Series", new Attribute[] 
				{ 
					new NewItemTypesAttribute(new Type[] 
						{ 
							typeof(NumericTimeSeries), 
							typeof(DateTimeSeries)
						})
				});

			// Axis gets NumericTimeAxis and DateTimeAxis as the types offered when a user creates
			// a new value for the property.
			DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Timelines.XamTimeline", "Axis", new Attribute[] 
				{ 
					new NewItemTypesAttribute(new Type[] { typeof(NumericTimeAxis), typeof(DateTimeAxis) })
				});
		}
	}
}
