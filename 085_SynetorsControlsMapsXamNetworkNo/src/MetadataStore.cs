/*
 * Builds the design-time metadata table for the map network controls and returns it to the
 * designer. The AttributeTable getter creates a fresh AttributeTableBuilder, makes one telemetry
 * call, and then walks a fixed list of types. For each type it adds a toolbox-visibility
 * attribute; for most of their properties it adds a description and display name. Toolbox
 * visibility for every type comes from ConstructToolboxBrowsableAttribute, which combines two
 * facts computed once per getter call with flags passed for that type: whether the host module is
 * devenv.exe, and whether the design assembly exports a type named ToolboxBrowsableBehavior. Types
 * and properties are addressed by name strings only, so a renamed control member no longer matches
 * its metadata. Nothing is cached, so every read of AttributeTable repeats the whole build and the
 * telemetry calls.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using System.Text;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Policy;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Interaction;

namespace Synetors.Controls.Maps.XamNetworkNodeDesign
{
    /// <summary>
    /// Implements IProvideAttributeTable so the designer framework can pull metadata through the
    /// AttributeTable property. The class has no instance fields. Its only state is the static
    /// reflection result for the behavior enum and the three raw enum values below, all fixed once
    /// the type is initialised.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
	{
		#region Private Members

		// ToolboxBrowsableAttribute is different in VS 2012 than it is in earlier versions
		internal static Type ToolboxBrowsableBehaviorType = ( typeof( ToolboxBrowsableAttribute ).Assembly.GetExportedTypes( ) ).FirstOrDefault( type => type.Name == "ToolboxBrowsableBehavior" );
		/// <summary>
		/// Raw underlying values used for the ToolboxBrowsableBehavior members. The enum type is
		/// known only at run time, through ToolboxBrowsableBehaviorType, so it cannot be named in
		/// code; Enum.ToObject turns these numbers into members. Each number must equal the enum
		/// member the branches in ConstructToolboxBrowsableAttribute mean to pick. Value 0 is used
		/// whenever a type is not hidden, whatever the manual-add flag says.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
		/// <summary>
		/// Value 1, picked only when hideFromToolbox and couldBeAddedToToolboxManually are both
		/// true. Hiding alone is not enough to reach this value: the manual-add flag must also be
		/// set.
		/// </summary>
		private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
		/// <summary>
		/// Value 2, picked when a type is hidden and may not be added by hand. Every registration
		/// in AttributeTable passes that pair of flags except XamNetworkNode. So inside devenv.exe
		/// with the enum present, all the event-args, collection, layout, panel and peer types get
		/// this value.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_Disabled = 2;

		/// <summary>
		/// Makes one toolbox-visibility attribute. There are three paths. In a devenv.exe host with
		/// the behavior enum present, it boxes a raw value as that enum and builds
		/// ToolboxBrowsableAttribute through the constructor that takes the enum. In devenv.exe
		/// without the enum, it returns the shared Yes or No instance chosen by hideFromToolbox. In
		/// any other host, only shouldAddIfNotVS decides. Example: isVS true, supports true, hide
		/// true, manual false gives value 2. The same call with isVS false and shouldAddIfNotVS
		/// false gives No.
		/// </summary>
		private static Attribute ConstructToolboxBrowsableAttribute( bool isVS,
														 bool supportsToolboxBrowsableBehavior,
														 bool hideFromToolbox,
														 bool couldBeAddedToToolboxManually,
														 bool shouldAddIfNotVS )
		{
			// Assigned on every path below. Only the reflective branch could leave it null, and
			// only if no behavior object were produced.
			Attribute retVal = null;
			// Typed as object because the enum exists only at run time; Enum.ToObject hands back
			// the boxed member.
			Object behavior = null;
			// Both conditions are needed. The enum type field is null when the design assembly
			// exports no ToolboxBrowsableBehavior type, and Enum.ToObject throws
			// ArgumentNullException when given a null type. Without this test, a devenv.exe host
			// lacking the enum would fail here instead of falling back to Yes or No.
			if( supportsToolboxBrowsableBehavior && isVS )
			{
				// The manual-add flag matters only for hidden types. A visible type goes to the
				// else branch and gets value 0 whether or not couldBeAddedToToolboxManually is
				// set.
				if( hideFromToolbox && couldBeAddedToToolboxManually )
				{
					// Enum.ToObject accepts the byte and converts it to the enum's own underlying
					// type. The raw value therefore works whatever integral width the enum is
					// declared with, provided a member with that value exists.
					behavior = Enum.ToObject( ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded );
				}
				else if( hideFromToolbox )
				{
					// Hidden and not addable by hand. Every call in AttributeTable except the
					// XamNetworkNode one lands here when the enum is available.
					behavior = Enum.ToObject( ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled );
				}
				else
				{
					// Not hidden. Only XamNetworkNode passes hideFromToolbox false, so only it
					// receives value 0.
					behavior = Enum.ToObject( ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault );
				}

				if( behavior != null )
				{
					// The enum constructor of ToolboxBrowsableAttribute is reached through
					// Activator.CreateInstance, because the parameter type cannot be named at
					// compile time. Activator matches the constructor by argument type. If no
					// constructor accepts the enum, it throws MissingMethodException, and the
					// exception leaves the AttributeTable getter with no table built.
					retVal = (Attribute)Activator.CreateInstance(typeof(Microsoft.Windows.Design.ToolboxBrowsableAttribute), new object[] { behavior }) ;
				}
			}
			else if( isVS )
			{
				// Used in devenv.exe when the enum is absent. hideFromToolbox true gives the
				// shared No instance, false gives Yes. On this path the manual-add flag and
				// shouldAddIfNotVS are ignored.
				retVal = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
			}
			else
			{
				// Outside devenv.exe, hideFromToolbox is ignored and shouldAddIfNotVS alone
				// decides. Most callers pass !String.IsNullOrEmpty(""), which is false, so those
				// types get No. XamNetworkNode and NetworkNodeNodeControl pass a test on a
				// resource string instead: a non-empty string gives Yes, an empty or null one
				// gives No.
				retVal = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;  
			}
			// Each caller passes this result straight to DesignMetadataHelper.AddCustomAttributes
			// as a type-level attribute.
			return retVal;
		}

		#endregion

		#region AttributeTable Property

		/// <summary>
		/// Each get performs a full rebuild: a new builder, a fresh process check, a new telemetry
		/// request and new attribute instances. Code that reads this property more than once pays
		/// the whole cost each time and receives a distinct table.
		/// </summary>
		public AttributeTable AttributeTable
		{
			get
			{
				// ToolboxBrowsableAttribute is different in VS 2012 than it is in earlier versions
				bool isVS = Process.GetCurrentProcess( ).MainModule.ModuleName.Equals( "devenv.exe" );
                // Computed once here and shared by every ConstructToolboxBrowsableAttribute call
                // below, so all types in one table use the same decision. The isVS check above
                // uses String.Equals, which is ordinal and case-sensitive, so only a module name
                // spelled exactly devenv.exe counts as that host.
                bool supportsToolboxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;
				// Collects all type-level and property-level registrations below. The designer
				// sees none of them until CreateTable runs at the end of the getter.
				AttributeTableBuilder builder = new AttributeTableBuilder( );


                // Telemetry code
                Type controlType = typeof(NetworkNodeInvokeAction);
                // The control assembly is found through a type it contains. Every
                // currentAsm.GetType lookup below resolves its full name inside this one assembly.
                Assembly currentAsm = controlType.Assembly;
                // Reassigned at the start of every type block before it is used, so one type's
                // visibility decision never carries over to the next block.
                Attribute toolboxAtrrib = null;

                // Runs before any metadata is registered, and again on every read of
                // AttributeTable. If it throws, the exception leaves the getter and no table is
                // returned.
                Utility.SendWebRequest(new RequestData(currentAsm, "Read attributes"));
				
				// controlType is reassigned in each block, but only the XamNetworkNode and
				// XamNetworkNodeAutomationPeer blocks pass it on, to
				// Utility.AddTelemetryAttributes. Assembly.GetType returns null when the name does
				// not resolve in currentAsm.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeClickEventArgs");
				// Flags are hidden, not addable by hand, and not added outside devenv.exe, because
				// !String.IsNullOrEmpty("") is false. Traced through: in devenv.exe with the enum
				// this gives value 2; in devenv.exe without the enum it gives No; in any other
				// host it also gives No.
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				// The overload without a property name attaches attributes to the type itself. The
				// overload with a property name, used on the next line, attaches them to that
				// member.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeClickEventArgs", toolboxAtrrib);
				// Each property entry pairs a DescriptionAttribute with a DisplayNameAttribute.
				// The description text comes from SR.GetString with the key
				// TypeName_PropertyName_Property; the display name is the bare property name.
				// Renaming a property means updating the name argument, the display name and the
				// resource key together.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeClickEventArgs", "MouseEventArgs", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeClickEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs") });
				
				// Same pattern as the click event args: the type is hidden, and one property,
				// NodeControl, gets a description and display name.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeEventArgs");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeEventArgs", toolboxAtrrib);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeEventArgs", "NodeControl", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeEventArgs_NodeControl_Property")), new DisplayNameAttribute("NodeControl") });
				
				// Hidden like the other event-args types. Its single property uses a resource key
				// prefixed with this type's name, not the click event args' key.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeMouseEventArgs");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeMouseEventArgs", toolboxAtrrib);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeMouseEventArgs", "MouseEventArgs", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeMouseEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs") });
				
				// Hidden and registered at type level only. No property of this panel gets a
				// description or display name here.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeNodesPanel");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodesPanel", toolboxAtrrib);
				
				// The main control, and the only type passed hideFromToolbox false. In devenv.exe
				// with the behavior enum it gets value 0. In devenv.exe without the enum it gets
				// ToolboxBrowsableAttribute.Yes.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.XamNetworkNode");
				// Outside devenv.exe, visibility depends on the XamNetworkNodeAssetLibrary
				// resource: non-empty gives Yes, empty or null gives No. The next line uses the
				// same string as the toolbox category, so a single resource drives both the
				// visibility decision and the category text.
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, false, false, !String.IsNullOrEmpty( SR.GetString( "XamNetworkNodeAssetLibrary" ) ) );
				// Adds two type-level attributes in one call. The ToolboxCategoryAttribute is
				// attached whatever visibility was chosen, even when that is No.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", toolboxAtrrib, new ToolboxCategoryAttribute(SR.GetString("XamNetworkNodeAssetLibrary")));
                // Takes controlType from the lookup at the start of this block, so it must stay
                // after that assignment. If the XamNetworkNode name does not resolve in
                // currentAsm, controlType is null when it is passed here.
                Utility.AddTelemetryAttributes(builder, controlType);
				// Unlike most blocks, every XamNetworkNode property also gets a third attribute
				// from DesignMetadataHelper.CreateCategory. That call is built from the
				// XamNetworkNode_Properties resource and this type's full name. All the control's
				// properties receive the same arguments, so they share one category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "Nodes", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_Nodes_Property")), new DisplayNameAttribute("Nodes"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "Connections", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_Connections_Property")), new DisplayNameAttribute("Connections"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "ItemsSource", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_ItemsSource_Property")), new DisplayNameAttribute("ItemsSource"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "ItemTemplate", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "NodeStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "Line", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_Line_Property")), new DisplayNameAttribute("Line"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineThickness", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineThickness_Property")), new DisplayNameAttribute("LineThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineEffect", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineEffect_Property")), new DisplayNameAttribute("LineEffect"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "SelectedNodes", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_SelectedNodes_Property")), new DisplayNameAttribute("SelectedNodes"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "GlobalNodeLayouts", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_GlobalNodeLayouts_Property")), new DisplayNameAttribute("GlobalNodeLayouts"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "SelectionType", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_SelectionType_Property")), new DisplayNameAttribute("SelectionType"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "NodeDistance", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_NodeDistance_Property")), new DisplayNameAttribute("NodeDistance"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "AllowToolTips", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "ToolTipStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_ToolTipStyle_Property")), new DisplayNameAttribute("ToolTipStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineCapSize", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineCapSize_Property")), new DisplayNameAttribute("LineCapSize"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineStartCapSize", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineStartCapSize_Property")), new DisplayNameAttribute("LineStartCapSize"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineEndCapSize", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineEndCapSize_Property")), new DisplayNameAttribute("LineEndCapSize"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineStartCap", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineStartCap_Property")), new DisplayNameAttribute("LineStartCap"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineEndCap", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineEndCap_Property")), new DisplayNameAttribute("LineEndCap"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineStyle_Property")), new DisplayNameAttribute("LineStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineStartCapStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineStartCapStyle_Property")), new DisplayNameAttribute("LineStartCapStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "LineEndCapStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_LineEndCapStyle_Property")), new DisplayNameAttribute("LineEndCapStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "ExpansionIndicatorStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "ExpansionIndicatorVisibility", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "DefineConnectionCallback", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_DefineConnectionCallback_Property")), new DisplayNameAttribute("DefineConnectionCallback"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "ActiveNode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_ActiveNode_Property")), new DisplayNameAttribute("ActiveNode"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "DragStroke", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_DragStroke_Property")), new DisplayNameAttribute("DragStroke"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "DragStrokeThickness", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_DragStrokeThickness_Property")), new DisplayNameAttribute("DragStrokeThickness"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "DragStrokeDashArray", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_DragStrokeDashArray_Property")), new DisplayNameAttribute("DragStrokeDashArray"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				// MinimumZoomLevel and MaximumZoomLevel get only descriptive metadata here.
				// Nothing in this table checks a range or an order between the two values.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "MinimumZoomLevel", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_MinimumZoomLevel_Property")), new DisplayNameAttribute("MinimumZoomLevel"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "MaximumZoomLevel", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_MaximumZoomLevel_Property")), new DisplayNameAttribute("MaximumZoomLevel"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "HorizontalOverviewPlusDetailPaneAlignment", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_HorizontalOverviewPlusDetailPaneAlignment_Property")), new DisplayNameAttribute("HorizontalOverviewPlusDetailPaneAlignment"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "VerticalOverviewPlusDetailPaneAlignment", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_VerticalOverviewPlusDetailPaneAlignment_Property")), new DisplayNameAttribute("VerticalOverviewPlusDetailPaneAlignment"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "OverviewPlusDetailPaneVisibility", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_OverviewPlusDetailPaneVisibility_Property")), new DisplayNameAttribute("OverviewPlusDetailPaneVisibility"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "OverviewPlusDetailPaneStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_OverviewPlusDetailPaneStyle_Property")), new DisplayNameAttribute("OverviewPlusDetailPaneStyle"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				// WindowRect, PreviewRect and WorldRect below follow the same three-attribute
				// pattern. Each has its own resource key, so their descriptions can differ even
				// though their shapes match.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "WindowRect", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_WindowRect_Property")), new DisplayNameAttribute("WindowRect"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "PreviewRect", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_PreviewRect_Property")), new DisplayNameAttribute("PreviewRect"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "PreviewBrush", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_PreviewBrush_Property")), new DisplayNameAttribute("PreviewBrush"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "WorldRect", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_WorldRect_Property")), new DisplayNameAttribute("WorldRect"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNode", "ZoomLevel", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNode_ZoomLevel_Property")), new DisplayNameAttribute("ZoomLevel"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNode_Properties"), "Synetors.Controls.Maps.XamNetworkNode") });
				
				// Node type: hidden from the toolbox. Its properties get a description and display
				// name but, unlike XamNetworkNode, no category attribute.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeNode");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", toolboxAtrrib);
				// The description key is built from this type's name,
				// NetworkNodeNode_NetworkNode_Property. This keeps the text separate from the
				// same-named property on NetworkNodeConnection and SelectedNetworkNodesCollection.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "NetworkNode", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "Degree", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_Degree_Property")), new DisplayNameAttribute("Degree") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "Connections", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_Connections_Property")), new DisplayNameAttribute("Connections") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "ConnectedNodes", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_ConnectedNodes_Property")), new DisplayNameAttribute("ConnectedNodes") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "Data", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_Data_Property")), new DisplayNameAttribute("Data") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "Style", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_Style_Property")), new DisplayNameAttribute("Style") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "Control", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_Control_Property")), new DisplayNameAttribute("Control") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "IsSelected", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsSelected_Property")), new DisplayNameAttribute("IsSelected") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "NodeLayout", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "ToolTipContentTemplate", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "Location", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_Location_Property")), new DisplayNameAttribute("Location") });
				// IncomingDegree and OutgoingDegree sit beside Degree as separate entries. Each
				// needs its own resource key in SR, or its description lookup has no matching
				// entry.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "IncomingDegree", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_IncomingDegree_Property")), new DisplayNameAttribute("IncomingDegree") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "OutgoingDegree", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_OutgoingDegree_Property")), new DisplayNameAttribute("OutgoingDegree") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "IncomingConnections", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_IncomingConnections_Property")), new DisplayNameAttribute("IncomingConnections") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "OutgoingConnections", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_OutgoingConnections_Property")), new DisplayNameAttribute("OutgoingConnections") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "ExpansionIndicatorVisibility", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "ExpansionIndicatorStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "IsExpanded", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsExpanded_Property")), new DisplayNameAttribute("IsExpanded") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "Visibility", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_Visibility_Property")), new DisplayNameAttribute("Visibility") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "IsEditing", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsEditing_Property")), new DisplayNameAttribute("IsEditing") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "IsReadOnly", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "IsEnabled", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsEnabled_Property")), new DisplayNameAttribute("IsEnabled") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNode", "IsActive", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNode_IsActive_Property")), new DisplayNameAttribute("IsActive") });
				
				// Connection type: same hidden pattern as the node. Many of its property names
				// repeat ones on XamNetworkNode, such as LineThickness and LineEndCap. They are
				// registered against this type's full name with NetworkNodeConnection_ resource
				// keys, so the two sets of metadata stay independent.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeConnection");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", toolboxAtrrib);
				// Like all NetworkNodeConnection entries, this carries description and display
				// name only; no category is created for this type.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "Data", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Data_Property")), new DisplayNameAttribute("Data") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "Weight", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Weight_Property")), new DisplayNameAttribute("Weight") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "Source", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Source_Property")), new DisplayNameAttribute("Source") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "Target", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Target_Property")), new DisplayNameAttribute("Target") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "NetworkNode", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineCapSize", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineCapSize_Property")), new DisplayNameAttribute("LineCapSize") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineStartCapSize", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineStartCapSize_Property")), new DisplayNameAttribute("LineStartCapSize") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineEndCapSize", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineEndCapSize_Property")), new DisplayNameAttribute("LineEndCapSize") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineStartCap", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineStartCap_Property")), new DisplayNameAttribute("LineStartCap") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineEndCap", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineEndCap_Property")), new DisplayNameAttribute("LineEndCap") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineStyle_Property")), new DisplayNameAttribute("LineStyle") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineStartCapStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineStartCapStyle_Property")), new DisplayNameAttribute("LineStartCapStyle") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineEndCapStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineEndCapStyle_Property")), new DisplayNameAttribute("LineEndCapStyle") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "Line", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Line_Property")), new DisplayNameAttribute("Line") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineThickness", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineThickness_Property")), new DisplayNameAttribute("LineThickness") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "LineEffect", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_LineEffect_Property")), new DisplayNameAttribute("LineEffect") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "Visibility", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_Visibility_Property")), new DisplayNameAttribute("Visibility") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeConnection", "DefineConnectionCallback", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeConnection_DefineConnectionCallback_Property")), new DisplayNameAttribute("DefineConnectionCallback") });
				
				// Hidden event-args type with one described property, MouseEventArgs. Its key is
				// prefixed NetworkNodeMouseWheelEventArgs.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeMouseWheelEventArgs");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeMouseWheelEventArgs", toolboxAtrrib);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeMouseWheelEventArgs", "MouseEventArgs", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeMouseWheelEventArgs_MouseEventArgs_Property")), new DisplayNameAttribute("MouseEventArgs") });
				
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeNodeControl");
				// Hidden in devenv.exe, but outside devenv.exe the node control is shown whenever
				// the XamNetworkNodeSupportingControlsAssetLibrary resource is non-empty, because
				// shouldAddIfNotVS overrides hideFromToolbox on that path. Example: a non-empty
				// string and a non-devenv host give Yes. The same call in devenv.exe with the enum
				// gives value 2, and without the enum gives No.
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( SR.GetString( "XamNetworkNodeSupportingControlsAssetLibrary" ) ) );
				// The category attribute is attached regardless of visibility, using the same
				// resource string that decided the non-devenv case.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeControl", toolboxAtrrib, new ToolboxCategoryAttribute(SR.GetString("XamNetworkNodeSupportingControlsAssetLibrary")));
				// Node and CornerRadius are the only property entries for the node control, with
				// no category.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeControl", "Node", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeControl_Node_Property")), new DisplayNameAttribute("Node") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeControl", "CornerRadius", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeControl_CornerRadius_Property")), new DisplayNameAttribute("CornerRadius") });
				
				// Hidden event-args type. OriginalSelectedNodes and CurrentSelectedNodes are
				// registered as separate properties with separate resource keys.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeSelectionEventArgs");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeSelectionEventArgs", toolboxAtrrib);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeSelectionEventArgs", "OriginalSelectedNodes", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeSelectionEventArgs_OriginalSelectedNodes_Property")), new DisplayNameAttribute("OriginalSelectedNodes") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeSelectionEventArgs", "CurrentSelectedNodes", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeSelectionEventArgs_CurrentSelectedNodes_Property")), new DisplayNameAttribute("CurrentSelectedNodes") });
				
				// Hidden collection type with a single described property, NetworkNode.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.SelectedNetworkNodesCollection");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SelectedNetworkNodesCollection", toolboxAtrrib);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SelectedNetworkNodesCollection", "NetworkNode", new Attribute[] { new DescriptionAttribute(SR.GetString("SelectedNetworkNodesCollection_NetworkNode_Property")), new DisplayNameAttribute("NetworkNode") });
				
				// Hidden and registered at type level only. No property entries follow for this
				// collection.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeNodeLayoutCollection");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayoutCollection", toolboxAtrrib);
				
				// Layout-definition type, hidden from the toolbox. Its many MemberPath and
				// template properties receive descriptions and display names only; nothing here
				// checks the path strings they will hold.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeNodeLayout");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", toolboxAtrrib);
				// TargetTypeName is described like the other properties. The description text
				// comes from the NetworkNodeNodeLayout_TargetTypeName_Property resource.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "TargetTypeName", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_TargetTypeName_Property")), new DisplayNameAttribute("TargetTypeName") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "ItemTemplate", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ItemTemplate_Property")), new DisplayNameAttribute("ItemTemplate") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "NodeStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_NodeStyle_Property")), new DisplayNameAttribute("NodeStyle") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "AllowToolTips", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_AllowToolTips_Property")), new DisplayNameAttribute("AllowToolTips") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "DisplayMemberPath", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_DisplayMemberPath_Property")), new DisplayNameAttribute("DisplayMemberPath") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "ToolTipMemberPath", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ToolTipMemberPath_Property")), new DisplayNameAttribute("ToolTipMemberPath") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "ToolTipContentTemplate", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ToolTipContentTemplate_Property")), new DisplayNameAttribute("ToolTipContentTemplate") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "ConnectionWeightMemberPath", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ConnectionWeightMemberPath_Property")), new DisplayNameAttribute("ConnectionWeightMemberPath") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "ConnectionTargetMemberPath", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ConnectionTargetMemberPath_Property")), new DisplayNameAttribute("ConnectionTargetMemberPath") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "ConnectionsMemberPath", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ConnectionsMemberPath_Property")), new DisplayNameAttribute("ConnectionsMemberPath") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "ExpansionIndicatorVisibility", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ExpansionIndicatorVisibility_Property")), new DisplayNameAttribute("ExpansionIndicatorVisibility") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeLayout", "ExpansionIndicatorStyle", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeLayout_ExpansionIndicatorStyle_Property")), new DisplayNameAttribute("ExpansionIndicatorStyle") });
				
				// Hidden event-args type with two described properties, NodeLayout and DataType.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeLayoutAssignedEventArgs");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeLayoutAssignedEventArgs", toolboxAtrrib);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeLayoutAssignedEventArgs", "NodeLayout", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeLayoutAssignedEventArgs_NodeLayout_Property")), new DisplayNameAttribute("NodeLayout") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeLayoutAssignedEventArgs", "DataType", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeLayoutAssignedEventArgs_DataType_Property")), new DisplayNameAttribute("DataType") });
				
				// Registered at type level only. The short name Layout is given fully qualified in
				// the namespace, so it resolves only against that exact full name.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.Layout");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Layout", toolboxAtrrib);
				
				// Automation peer for a node: hidden, with IsSelected and SelectionContainer
				// described.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NetworkNodeNodeAutomationPeer");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeAutomationPeer", toolboxAtrrib);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeAutomationPeer", "IsSelected", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeAutomationPeer_IsSelected_Property")), new DisplayNameAttribute("IsSelected") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NetworkNodeNodeAutomationPeer", "SelectionContainer", new Attribute[] { new DescriptionAttribute(SR.GetString("NetworkNodeNodeAutomationPeer_SelectionContainer_Property")), new DisplayNameAttribute("SelectionContainer") });
				
				// Hidden like the other peer. This block is the second one that forwards
				// controlType to Utility.AddTelemetryAttributes.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.XamNetworkNodeAutomationPeer");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNodeAutomationPeer", toolboxAtrrib);
                // Placed after the type-level toolbox attribute and before the property entries,
                // the same order used in the XamNetworkNode block. It relies on controlType from
                // this block's own lookup.
                Utility.AddTelemetryAttributes(builder, controlType);
				// Together with XamNetworkNode, this is one of only two types whose properties get
				// a category. Here it is built from the XamNetworkNodeAutomationPeer_Properties
				// resource and this type's full name.
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNodeAutomationPeer", "XamNetworkNode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNodeAutomationPeer_XamNetworkNode_Property")), new DisplayNameAttribute("XamNetworkNode"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNodeAutomationPeer_Properties"), "Synetors.Controls.Maps.XamNetworkNodeAutomationPeer") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNodeAutomationPeer", "CanSelectMultiple", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNodeAutomationPeer_CanSelectMultiple_Property")), new DisplayNameAttribute("CanSelectMultiple"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNodeAutomationPeer_Properties"), "Synetors.Controls.Maps.XamNetworkNodeAutomationPeer") });
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamNetworkNodeAutomationPeer", "IsSelectionRequired", new Attribute[] { new DescriptionAttribute(SR.GetString("XamNetworkNodeAutomationPeer_IsSelectionRequired_Property")), new DisplayNameAttribute("IsSelectionRequired"), DesignMetadataHelper.CreateCategory(SR.GetString("XamNetworkNodeAutomationPeer_Properties"), "Synetors.Controls.Maps.XamNetworkNodeAutomationPeer") });
				
				// Final block: a hidden event-args type with one described property, Node.
				controlType = currentAsm.GetType("Synetors.Controls.Maps.NodeExpansionChangedEventArgs");
				toolboxAtrrib = ConstructToolboxBrowsableAttribute( isVS, supportsToolboxBrowsableBehavior, true, false, !String.IsNullOrEmpty( "" ) );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NodeExpansionChangedEventArgs", toolboxAtrrib);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.NodeExpansionChangedEventArgs", "Node", new Attribute[] { new DescriptionAttribute(SR.GetString("NodeExpansionChangedEventArgs_Node_Property")), new DisplayNameAttribute("Node") });

				// Turns everything registered on this builder into the AttributeTable handed to
				// the designer. Because each get starts a new builder, two reads return two
				// separate tables with equal content.
				return builder.CreateTable();
			}
		}

		#endregion
	}
}
