/*
 * Builds the design-time attribute table that a WPF designer host reads through
 * IProvideAttributeTable for the assembly that defines XamGeographicMap. Each read of
 * AttributeTable first works out whether it runs inside devenv.exe and whether the design assembly
 * exposes a ToolboxBrowsableBehavior type. It then walks a fixed list of types by full name,
 * registering a toolbox-visibility attribute from ConstructToolboxBrowsableAttribute for each,
 * plus description and display-name attributes for chosen properties through DesignMetadataHelper.
 * XamGeographicMap is the only type passed hideFromToolbox false, and only its properties get a
 * category. A request goes to Utility.SendWebRequest before the walk, and the private
 * AddCustomAttributes step runs last, just before CreateTable.
 */
using System;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Features;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Maps.XamGeographicMapDesign
{
	/// <summary>
	/// The designer host gets all metadata through the AttributeTable getter below. The class keeps
	/// no per-instance state, so every read of that property builds a fresh table from scratch. The
	/// only shared state is the static behavior bytes and the cached ToolboxBrowsableBehaviorType
	/// lookup.
	/// </summary>
	internal class MetadataStore : Microsoft.Windows.Design.Metadata.IProvideAttributeTable
	{
		
/// <summary>
/// Adds a NewItemTypesAttribute to the Series property of XamGeographicMap, naming eight series
/// types that a collection editor can offer as new items. It takes the builder already filled by
/// the getter and only adds to it. Because it names types with typeof, not strings, it needs a
/// compile-time reference to each of these eight types. The getter calls it once, after every
/// per-type section, right before CreateTable.
/// </summary>
private void AddCustomAttributes(AttributeTableBuilder builder)
{
    // Microsoft.Windows.Design.PropertyEditing.NewItemTypesAttribute
    builder.AddCustomAttributes(typeof(XamGeographicMap), "Series", new Attribute[] { new NewItemTypesAttribute(new Type[] { typeof(GeographicPolylineSeries), typeof(GeographicScatterAreaSeries), typeof(GeographicShapeSeries), typeof(GeographicShapeControlSeries), typeof(GeographicSymbolSeries), typeof(GeographicContourLineSeries), typeof(GeographicTileSeries), typeof(GeographicHighDensityScatterSeries) }) });
}


		// This flag is here because there are multiple releases in which this assembly holds path for Dev11 and Dev10 as well
		// To explain it simply is: 
		// * there is different behavior for Dev10 and Dev11, because there are 2 properties in the ToolboxBrowsableAttribute: IsBrowsable and BrowsableBehavior.
		// So there is need for alowing different behavior for the assemblies target to Dev11.
		// It is desided to not do code that is compatible with both .NET voersion (2 and 4). This is why there are 2 different assemblies for the design time.

		// This fields holds the allowed behaviors at design time
		private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
		/// <summary>
		/// Each of these bytes is an underlying value passed to Enum.ToObject, which turns it into
		/// a member of whatever enum type ToolboxBrowsableBehaviorType resolved to. They are plain
		/// static fields, not constants, so any change to them alters every later attribute this
		/// class builds. They are only used when that type was found; otherwise the bool-based Yes
		/// and No attributes are used instead.
		/// </summary>
		private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1; 
		/// <summary>
		/// The value paired with hiding an element outright. It is chosen whenever hideFromToolbox
		/// is true and couldBeAddedToToolboxManually is false, which is the case for every hidden
		/// type registered in this file.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_Disabled = 2;  

		//Find the type with reflection in case the ToolBoxBrowsableBehavior is not present (Blend or .NET2 platform (Dev10 supports only .NET 2.0))
		internal static Type ToolboxBrowsableBehaviorType = System.Linq.Enumerable.FirstOrDefault<Type>(typeof(Microsoft.Windows.Design.ToolboxBrowsableAttribute).Assembly.GetExportedTypes(), type =>
																						type.Name == "ToolboxBrowsableBehavior");

		// This construct the ToolboxBrowsableAttribute taking in account the Dev11 support, where we should allow access to the element from the toolbox if emediatelly if it is necessary (through manual adding)
		private static System.Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
		{
			// The returned attribute depends on three inputs. Inside VS when the behavior enum
			// exists, it is an attribute built from one of the three enum values. Inside VS
			// without that enum, it is the static Yes or No instance chosen by hideFromToolbox.
			// Outside VS, shouldAddIfNotVS alone picks Yes or No. Example: isVS true, supports
			// true, hide true, manual false gives the Disabled value; isVS false with
			// shouldAddIfNotVS false gives No whatever the other flags are. result stays null only
			// if no branch assigns it.
			System.Attribute result = null;

			// Holds the boxed enum value picked below. It is typed object because the enum type is
			// only known at run time through reflection.
			object toolboxBrowsableBehavior = null;
			// Both flags must hold. If the behavior enum exists but the host is not devenv.exe,
			// control still falls to the else branch, so non-VS hosts never get an enum-based
			// attribute.
			if (supportsToolboxBrowsableBehavior && isVS)// VS11 support the BrowsableBehavior
			{
				// The manual-add combination needs both flags. In this file no caller passes true
				// for couldBeAddedToToolboxManually, so this branch is not reached from here.
				if (hideFromToolbox && couldBeAddedToToolboxManually)// We hide the element from toolbox by default but it should be available to be added manually if needed
				{
					// Enum.ToObject throws an ArgumentNullException if
					// ToolboxBrowsableBehaviorType is null. The outer check relies on the caller
					// deriving supportsToolboxBrowsableBehavior from that same field being
					// non-null.
					toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
				}
				else if (hideFromToolbox)// We do not allow the element to appear in the toolbox
				{
					// Reached by every call that hides a type while running in devenv.exe with the
					// behavior enum present. This covers all types in the getter except
					// XamGeographicMap.
					toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
				}
				else// We show the contrl in the toolbox by default
				{
					// Reached only when hideFromToolbox is false. In this file that happens only
					// for XamGeographicMap.
					toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
				}

				// The attribute is built only when a behavior value was produced. If not, result
				// stays null and null is returned to the caller.
				if (toolboxBrowsableBehavior != null)
				{
					// Activator.CreateInstance picks, at run time, the ToolboxBrowsableAttribute
					// constructor whose parameter matches the boxed enum. This lets the code
					// compile against a design assembly that lacks that constructor. If no
					// constructor matches when it runs, the call throws MissingMethodException
					// rather than returning null.
					result = (Attribute)Activator.CreateInstance(typeof(Microsoft.Windows.Design.ToolboxBrowsableAttribute), toolboxBrowsableBehavior);
				}
			}
			else//Dev10 (Blend included)
			{
				// Inside VS but without the behavior enum, only the two static attribute instances
				// are available. There is no middle state here, so a hidden element simply cannot
				// be added to the toolbox.
				if (isVS)
				{
					// shouldAddIfNotVS is ignored on this path. Visibility in VS depends only on
					// hideFromToolbox.
					result = hideFromToolbox ? Microsoft.Windows.Design.ToolboxBrowsableAttribute.No : Microsoft.Windows.Design.ToolboxBrowsableAttribute.Yes;
				}
				else // Blend: .NET2 or .NET4
				{
					// On this path hideFromToolbox is ignored and shouldAddIfNotVS alone decides.
					// Every caller except XamGeographicMap passes !string.IsNullOrEmpty(""), which
					// is false, so those types get No outside VS.
					result = shouldAddIfNotVS ? Microsoft.Windows.Design.ToolboxBrowsableAttribute.Yes : Microsoft.Windows.Design.ToolboxBrowsableAttribute.No;
				}
			}

			// The caller stores this value in toolboxBrowsableBuilder and passes it straight on to
			// DesignMetadataHelper. Any null from the path above is passed along as it is.
			return result;
		}

		

		#region IProvideAttributeTable Members

		/// <summary>
		/// This property is the only member IProvideAttributeTable requires. It does all the work
		/// on each read and caches nothing between reads.
		/// </summary>
		public Microsoft.Windows.Design.Metadata.AttributeTable AttributeTable
		{
			// isVS below uses string.Equals, an ordinal, case-sensitive comparison of the
			// process's main module name with devenv.exe. A host whose executable name differs
			// even in letter case is therefore treated as non-VS.
			// shouldAllowBrowsableAttributeBehavior is just a non-null test on the cached static
			// type lookup.
			get
			{
				//Check if the design assembly is loaded in design time - it holds the VS process name
				bool isVS = Process.GetCurrentProcess().MainModule.ModuleName.Equals(@"devenv.exe");

				//Check if the platform is dev11 or up
				bool shouldAllowBrowsableAttributeBehavior = ToolboxBrowsableBehaviorType != null;

				// The builder collects every registration made in this getter. Nothing reaches the
				// designer until CreateTable runs at the end.
				Microsoft.Windows.Design.Metadata.AttributeTableBuilder builder = new Microsoft.Windows.Design.Metadata.AttributeTableBuilder();
				
				//Generic code - won't depend on a specific class nor platform/framework
				Type dummyType = typeof(XamGeographicMap);
				//Read the Producer assembly (the assembly where the type is implemented)
				Assembly assemblyToRead = dummyType.Assembly;
				// This one local is reused for each type section. Each section overwrites it
				// before the next registration, so a value never carries over from one type to the
				// next.
				Attribute toolboxBrowsableBuilder = null;

				//Read attributes...
				//Begin send telemetry
				Utility.SendWebRequest(new RequestData(assemblyToRead, "Read attributes"));

				#region Read Property and Event Atributes


		#region Elements BeginInit

		#region Type: XamGeographicMap

		// The type is looked up by full name in the control assembly. Assembly.GetType returns
		// null if the name is not found, and that null is what the telemetry call after this
		// section receives.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.XamGeographicMap");

		// This is the only call with hideFromToolbox false, so inside VS the map is shown in the
		// toolbox. Outside VS it is shown only if the XamGeographicMapAssetLibrary resource string
		// is non-empty. With an empty string, a non-VS host gets ToolboxBrowsableAttribute.No for
		// the map.
		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, false, false, !string.IsNullOrEmpty(SR.GetString("XamGeographicMapAssetLibrary")));

		// This type-level call carries two attributes: the toolbox visibility and a
		// ToolboxCategoryAttribute. The category is named by the same resource string that decided
		// non-VS visibility, so an empty resource both hides the map outside VS and leaves the
		// category name empty.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", toolboxBrowsableBuilder,
				new ToolboxCategoryAttribute(SR.GetString("XamGeographicMapAssetLibrary")));

		//Add connection to telemetry
		Utility.AddTelemetryAttributes(builder, dummyType);

		// Each map property gets three attributes: a description from the resource key
		// TypeName_Property_Property, a display name equal to the raw property name, and a
		// category. The category comes from CreateCategory with the XamGeographicMap_Properties
		// resource and the owning type's name. This pattern repeats for twelve properties.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "WorldRect",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_WorldRect_Property")),
new System.ComponentModel.DisplayNameAttribute("WorldRect"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "BackgroundContent",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_BackgroundContent_Property")),
new System.ComponentModel.DisplayNameAttribute("BackgroundContent"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "XAxis",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_XAxis_Property")),
new System.ComponentModel.DisplayNameAttribute("XAxis"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "YAxis",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_YAxis_Property")),
new System.ComponentModel.DisplayNameAttribute("YAxis"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		// The Actual-prefixed properties are registered the same way as the settable ones. Nothing
		// in this table separates read-only values from writable ones.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "ActualWorldRect",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_ActualWorldRect_Property")),
new System.ComponentModel.DisplayNameAttribute("ActualWorldRect"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "Zoomable",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_Zoomable_Property")),
new System.ComponentModel.DisplayNameAttribute("Zoomable"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "WindowScale",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_WindowScale_Property")),
new System.ComponentModel.DisplayNameAttribute("WindowScale"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "ActualWindowScale",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_ActualWindowScale_Property")),
new System.ComponentModel.DisplayNameAttribute("ActualWindowScale"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "ZoomIsReady",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_ZoomIsReady_Property")),
new System.ComponentModel.DisplayNameAttribute("ZoomIsReady"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "IsMap",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_IsMap_Property")),
new System.ComponentModel.DisplayNameAttribute("IsMap"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "ResizeBehavior",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_ResizeBehavior_Property")),
new System.ComponentModel.DisplayNameAttribute("ResizeBehavior"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));
		// This is the last of the twelve map property registrations. Unlike the other types below,
		// the map's properties carry a category, so they are grouped together in the property
		// grid.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMap", "UseWorldRectForZoomBounds",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("XamGeographicMap_UseWorldRectForZoomBounds_Property")),
new System.ComponentModel.DisplayNameAttribute("UseWorldRectForZoomBounds"),
DesignMetadataHelper.CreateCategory(SR.GetString("XamGeographicMap_Properties"), "Synetors.Controls.Maps.XamGeographicMap"));


		#endregion


		#region Type: SphericalMercatorVerticalScaler

		// From here on, each section re-resolves dummyType, builds a hidden toolbox attribute and
		// registers it at type level. It then adds description and display-name pairs for some
		// properties, without a category.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.SphericalMercatorVerticalScaler");

		// With hideFromToolbox true and a false shouldAddIfNotVS, this yields the Disabled
		// behavior in VS when the enum exists, and ToolboxBrowsableAttribute.No in every other
		// host.
		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SphericalMercatorVerticalScaler", toolboxBrowsableBuilder);
		// The description text comes from resources, while the display name is the property name
		// written in the code. Renaming a property means changing both the literal and the
		// resource key, or the designer shows stale text.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SphericalMercatorVerticalScaler", "MaximumValue",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("SphericalMercatorVerticalScaler_MaximumValue_Property")),
new System.ComponentModel.DisplayNameAttribute("MaximumValue"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SphericalMercatorVerticalScaler", "MinimumValue",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("SphericalMercatorVerticalScaler_MinimumValue_Property")),
new System.ComponentModel.DisplayNameAttribute("MinimumValue"));


		#endregion


		#region Type: GeographicShapeSeries

		// The shape series registers eight properties: six marker-related ones and the two shape
		// style ones.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicShapeSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", toolboxBrowsableBuilder);
		// If a resource key is absent, what reaches DescriptionAttribute depends on SR.GetString,
		// which this class passes along without checking.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", "MarkerTemplate",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerTemplate_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerTemplate"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", "MarkerType",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerType_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerType"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", "MarkerBrush",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerBrush_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerBrush"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", "MarkerOutline",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerOutline_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerOutline"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", "MarkerStyle",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerStyle_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerStyle"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", "MarkerCollisionAvoidance",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerCollisionAvoidance_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerCollisionAvoidance"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", "ShapeStyleSelector",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeries_ShapeStyleSelector_Property")),
new System.ComponentModel.DisplayNameAttribute("ShapeStyleSelector"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeries", "ShapeStyle",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeries_ShapeStyle_Property")),
new System.ComponentModel.DisplayNameAttribute("ShapeStyle"));


		#endregion


		#region Type: OpenStreetMapImagery

		// This tile-imagery type registers only TilePath besides its toolbox attribute.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.OpenStreetMapImagery");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OpenStreetMapImagery", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.OpenStreetMapImagery", "TilePath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("OpenStreetMapImagery_TilePath_Property")),
new System.ComponentModel.DisplayNameAttribute("TilePath"));


		#endregion


		#region Type: XamGeographicMapView

		// The view type registers no properties. It is one of three types in this file passed to
		// Utility.AddTelemetryAttributes, together with XamGeographicMap and
		// XamGeographicMapAutomationPeer.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.XamGeographicMapView");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		// The toolbox attribute is registered before the telemetry call, the same order used for
		// the map section.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamGeographicMapView", toolboxBrowsableBuilder);

		//Add connection to telemetry
		Utility.AddTelemetryAttributes(builder, dummyType);

		#endregion


		#region Type: SphericalMercatorHorizontalScaler

		// Registers the hidden toolbox attribute only, with no property metadata and no telemetry
		// call.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.SphericalMercatorHorizontalScaler");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SphericalMercatorHorizontalScaler", toolboxBrowsableBuilder);

		#endregion


		#region Type: GeographicXYTriangulatingSeries

		// This series registers six properties: the triangle source, three vertex member paths and
		// the longitude and latitude member paths.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicXYTriangulatingSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicXYTriangulatingSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicXYTriangulatingSeries", "TrianglesSource",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TrianglesSource_Property")),
new System.ComponentModel.DisplayNameAttribute("TrianglesSource"));
		// The three vertex-path registrations differ only in the numeric suffix, which appears in
		// both the resource key and the display name.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicXYTriangulatingSeries", "TriangleVertexMemberPath1",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath1_Property")),
new System.ComponentModel.DisplayNameAttribute("TriangleVertexMemberPath1"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicXYTriangulatingSeries", "TriangleVertexMemberPath2",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath2_Property")),
new System.ComponentModel.DisplayNameAttribute("TriangleVertexMemberPath2"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicXYTriangulatingSeries", "TriangleVertexMemberPath3",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath3_Property")),
new System.ComponentModel.DisplayNameAttribute("TriangleVertexMemberPath3"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicXYTriangulatingSeries", "LongitudeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_LongitudeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LongitudeMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicXYTriangulatingSeries", "LatitudeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_LatitudeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LatitudeMemberPath"));


		#endregion


		#region Type: TriangulationSource

		// This type lives in the Synetors.Controls.Charts namespace, not the Maps one. Its full
		// name still has to resolve in the same assembly, since GetType searches only
		// assemblyToRead.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Charts.TriangulationSource");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TriangulationSource", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TriangulationSource", "Points",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TriangulationSource_Points_Property")),
new System.ComponentModel.DisplayNameAttribute("Points"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TriangulationSource", "Triangles",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TriangulationSource_Triangles_Property")),
new System.ComponentModel.DisplayNameAttribute("Triangles"));


		#endregion


		#region Type: GeographicSymbolSeries

		// The symbol series registers nine properties. Several share names with the shape series,
		// but each gets its own resource key prefixed with its own type name.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicSymbolSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "LatitudeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_LatitudeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LatitudeMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "LongitudeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_LongitudeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LongitudeMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "MarkerType",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerType_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerType"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "MarkerTemplate",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerTemplate_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerTemplate"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "MarkerBrush",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerBrush_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerBrush"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "MarkerOutline",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerOutline_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerOutline"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "MaximumMarkers",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MaximumMarkers_Property")),
new System.ComponentModel.DisplayNameAttribute("MaximumMarkers"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "MarkerCollisionAvoidance",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerCollisionAvoidance_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerCollisionAvoidance"));
		// UseLightweightMarkers closes this section and is the only property in it that the shape
		// series does not also have.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicSymbolSeries", "UseLightweightMarkers",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicSymbolSeries_UseLightweightMarkers_Property")),
new System.ComponentModel.DisplayNameAttribute("UseLightweightMarkers"));


		#endregion


		#region Type: BingMapsMapImagery

		// The Bing imagery type registers eleven properties. These include Actual-prefixed
		// counterparts of TilePath, SubDomains and BingImageryRestUri.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.BingMapsMapImagery");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "TilePath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_TilePath_Property")),
new System.ComponentModel.DisplayNameAttribute("TilePath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "SubDomains",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_SubDomains_Property")),
new System.ComponentModel.DisplayNameAttribute("SubDomains"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "CultureName",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_CultureName_Property")),
new System.ComponentModel.DisplayNameAttribute("CultureName"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "IsInitialized",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_IsInitialized_Property")),
new System.ComponentModel.DisplayNameAttribute("IsInitialized"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "IsDeferredLoad",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_IsDeferredLoad_Property")),
new System.ComponentModel.DisplayNameAttribute("IsDeferredLoad"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "ActualTilePath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualTilePath_Property")),
new System.ComponentModel.DisplayNameAttribute("ActualTilePath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "ActualSubDomains",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualSubDomains_Property")),
new System.ComponentModel.DisplayNameAttribute("ActualSubDomains"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "BingImageryRestUri",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_BingImageryRestUri_Property")),
new System.ComponentModel.DisplayNameAttribute("BingImageryRestUri"));
		// ApiKey gets only a description and a display name here, the same treatment as every
		// other property in this section.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "ApiKey",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_ApiKey_Property")),
new System.ComponentModel.DisplayNameAttribute("ApiKey"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "ImageryStyle",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_ImageryStyle_Property")),
new System.ComponentModel.DisplayNameAttribute("ImageryStyle"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingMapsMapImagery", "ActualBingImageryRestUri",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualBingImageryRestUri_Property")),
new System.ComponentModel.DisplayNameAttribute("ActualBingImageryRestUri"));


		#endregion


		#region Type: GeographicMapImagery

		// The imagery base-like type registers six properties, from WindowRect through UserAgent.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicMapImagery");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapImagery", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapImagery", "WindowRect",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicMapImagery_WindowRect_Property")),
new System.ComponentModel.DisplayNameAttribute("WindowRect"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapImagery", "GeographicMap",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicMapImagery_GeographicMap_Property")),
new System.ComponentModel.DisplayNameAttribute("GeographicMap"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapImagery", "DeferralHandler",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicMapImagery_DeferralHandler_Property")),
new System.ComponentModel.DisplayNameAttribute("DeferralHandler"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapImagery", "CacheSize",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicMapImagery_CacheSize_Property")),
new System.ComponentModel.DisplayNameAttribute("CacheSize"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapImagery", "Referer",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicMapImagery_Referer_Property")),
new System.ComponentModel.DisplayNameAttribute("Referer"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapImagery", "UserAgent",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicMapImagery_UserAgent_Property")),
new System.ComponentModel.DisplayNameAttribute("UserAgent"));


		#endregion


		#region Type: GeographicContourLineSeries

		// The contour line series registers three properties: ValueMemberPath, FillScale and
		// ValueResolver.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicContourLineSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicContourLineSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicContourLineSeries", "ValueMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicContourLineSeries_ValueMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("ValueMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicContourLineSeries", "FillScale",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicContourLineSeries_FillScale_Property")),
new System.ComponentModel.DisplayNameAttribute("FillScale"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicContourLineSeries", "ValueResolver",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicContourLineSeries_ValueResolver_Property")),
new System.ComponentModel.DisplayNameAttribute("ValueResolver"));


		#endregion


		#region Type: GeographicShapeSeriesBase

		// The shape series base registers the member path for shapes and the filter resolution.
		// Attributes attach to the type named, so derived types do not receive these entries from
		// this section.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicShapeSeriesBase");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeriesBase", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeriesBase", "ShapeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeriesBase_ShapeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("ShapeMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeSeriesBase", "ShapeFilterResolution",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeSeriesBase_ShapeFilterResolution_Property")),
new System.ComponentModel.DisplayNameAttribute("ShapeFilterResolution"));


		#endregion


		#region Type: TriangulationSourcePointRecord

		// Another Charts-namespace type. It registers Point and Value.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Charts.TriangulationSourcePointRecord");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TriangulationSourcePointRecord", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TriangulationSourcePointRecord", "Point",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TriangulationSourcePointRecord_Point_Property")),
new System.ComponentModel.DisplayNameAttribute("Point"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TriangulationSourcePointRecord", "Value",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TriangulationSourcePointRecord_Value_Property")),
new System.ComponentModel.DisplayNameAttribute("Value"));


		#endregion


		#region Type: GeographicPolylineSeries

		// The polyline series registers the same two style properties that also appear on the
		// shape series and the shape control series.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicPolylineSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicPolylineSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicPolylineSeries", "ShapeStyleSelector",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicPolylineSeries_ShapeStyleSelector_Property")),
new System.ComponentModel.DisplayNameAttribute("ShapeStyleSelector"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicPolylineSeries", "ShapeStyle",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicPolylineSeries_ShapeStyle_Property")),
new System.ComponentModel.DisplayNameAttribute("ShapeStyle"));


		#endregion


		#region Type: GeographicMapImageryView

		// Registers the hidden toolbox attribute only.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicMapImageryView");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapImageryView", toolboxBrowsableBuilder);

		#endregion


		#region Type: Triangle

		// The Charts Triangle type registers its three vertex properties, V1 to V3.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Charts.Triangle");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Triangle", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Triangle", "V1",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("Triangle_V1_Property")),
new System.ComponentModel.DisplayNameAttribute("V1"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Triangle", "V2",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("Triangle_V2_Property")),
new System.ComponentModel.DisplayNameAttribute("V2"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.Triangle", "V3",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("Triangle_V3_Property")),
new System.ComponentModel.DisplayNameAttribute("V3"));


		#endregion


		#region Type: GeographicShapeControlSeries

		// The shape control series gets the same two style properties as the polyline series,
		// under its own resource keys.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicShapeControlSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeControlSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeControlSeries", "ShapeStyleSelector",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeControlSeries_ShapeStyleSelector_Property")),
new System.ComponentModel.DisplayNameAttribute("ShapeStyleSelector"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicShapeControlSeries", "ShapeStyle",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicShapeControlSeries_ShapeStyle_Property")),
new System.ComponentModel.DisplayNameAttribute("ShapeStyle"));


		#endregion


		#region Type: GeographicScatterAreaSeries

		// The scatter area series registers ColorMemberPath and ColorScale.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicScatterAreaSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicScatterAreaSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicScatterAreaSeries", "ColorMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicScatterAreaSeries_ColorMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("ColorMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicScatterAreaSeries", "ColorScale",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicScatterAreaSeries_ColorScale_Property")),
new System.ComponentModel.DisplayNameAttribute("ColorScale"));


		#endregion


		#region Type: TriangulationStatusEventArgs

		// Even this event-args type gets a hidden toolbox attribute and a description for
		// CurrentStatus, following the same per-type pattern as the controls.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Charts.TriangulationStatusEventArgs");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TriangulationStatusEventArgs", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TriangulationStatusEventArgs", "CurrentStatus",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TriangulationStatusEventArgs_CurrentStatus_Property")),
new System.ComponentModel.DisplayNameAttribute("CurrentStatus"));


		#endregion


		#region Type: GeographicHighDensityScatterSeries

		// The high-density scatter series registers eleven properties, covering member paths,
		// loading switches, heat range and colors, point extent and progress status.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicHighDensityScatterSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "LatitudeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_LatitudeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LatitudeMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "LongitudeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_LongitudeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LongitudeMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "UseBruteForce",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_UseBruteForce_Property")),
new System.ComponentModel.DisplayNameAttribute("UseBruteForce"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "ProgressiveLoad",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_ProgressiveLoad_Property")),
new System.ComponentModel.DisplayNameAttribute("ProgressiveLoad"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "MouseOverEnabled",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_MouseOverEnabled_Property")),
new System.ComponentModel.DisplayNameAttribute("MouseOverEnabled"));
		// HeatMinimum and HeatMaximum are registered independently. No range relationship between
		// them is expressed in this metadata.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "HeatMinimum",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMinimum_Property")),
new System.ComponentModel.DisplayNameAttribute("HeatMinimum"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "HeatMaximum",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMaximum_Property")),
new System.ComponentModel.DisplayNameAttribute("HeatMaximum"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "HeatMinimumColor",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMinimumColor_Property")),
new System.ComponentModel.DisplayNameAttribute("HeatMinimumColor"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "HeatMaximumColor",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMaximumColor_Property")),
new System.ComponentModel.DisplayNameAttribute("HeatMaximumColor"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "PointExtent",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_PointExtent_Property")),
new System.ComponentModel.DisplayNameAttribute("PointExtent"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicHighDensityScatterSeries", "ProgressiveStatus",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_ProgressiveStatus_Property")),
new System.ComponentModel.DisplayNameAttribute("ProgressiveStatus"));


		#endregion


		#region Type: GeographicProportionalSymbolSeries

		// The proportional symbol series registers fourteen properties, the largest set in this
		// getter. It includes radius and fill member paths and scales, and two UseGlobalValues
		// flags.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicProportionalSymbolSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "LatitudeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LatitudeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LatitudeMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "LongitudeMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LongitudeMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LongitudeMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "MarkerType",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerType_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerType"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "MarkerTemplate",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerTemplate_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerTemplate"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "MarkerBrush",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerBrush_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerBrush"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "MarkerOutline",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerOutline_Property")),
new System.ComponentModel.DisplayNameAttribute("MarkerOutline"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "MaximumMarkers",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MaximumMarkers_Property")),
new System.ComponentModel.DisplayNameAttribute("MaximumMarkers"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "RadiusMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_RadiusMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("RadiusMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "RadiusScale",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_RadiusScale_Property")),
new System.ComponentModel.DisplayNameAttribute("RadiusScale"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "LabelMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LabelMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("LabelMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "FillMemberPath",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_FillMemberPath_Property")),
new System.ComponentModel.DisplayNameAttribute("FillMemberPath"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "FillScale",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_FillScale_Property")),
new System.ComponentModel.DisplayNameAttribute("FillScale"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "FillScaleUseGlobalValues",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_FillScaleUseGlobalValues_Property")),
new System.ComponentModel.DisplayNameAttribute("FillScaleUseGlobalValues"));
		// RadiusScaleUseGlobalValues is registered after FillScaleUseGlobalValues. Order here
		// affects only the order of builder calls, not which attributes end up in the table.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicProportionalSymbolSeries", "RadiusScaleUseGlobalValues",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_RadiusScaleUseGlobalValues_Property")),
new System.ComponentModel.DisplayNameAttribute("RadiusScaleUseGlobalValues"));


		#endregion


		#region Type: GeographicTileSeries

		// The geographic tile series registers TileImagery and ClippingFillRule, the same two
		// names as the Charts TileSeries below, with different resource keys.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicTileSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicTileSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicTileSeries", "TileImagery",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicTileSeries_TileImagery_Property")),
new System.ComponentModel.DisplayNameAttribute("TileImagery"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicTileSeries", "ClippingFillRule",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicTileSeries_ClippingFillRule_Property")),
new System.ComponentModel.DisplayNameAttribute("ClippingFillRule"));


		#endregion


		#region Type: TileSeries

		// Charts-namespace TileSeries. Its two properties use resource keys prefixed TileSeries_
		// rather than GeographicTileSeries_.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Charts.TileSeries");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TileSeries", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TileSeries", "TileImagery",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TileSeries_TileImagery_Property")),
new System.ComponentModel.DisplayNameAttribute("TileImagery"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TileSeries", "ClippingFillRule",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TileSeries_ClippingFillRule_Property")),
new System.ComponentModel.DisplayNameAttribute("ClippingFillRule"));


		#endregion


		#region Type: ArcGISOnlineMapImagery

		// The ArcGIS imagery type registers eight properties, covering the server URI,
		// credentials, token settings and the referer URI.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.ArcGISOnlineMapImagery");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", "MapServerUri",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_MapServerUri_Property")),
new System.ComponentModel.DisplayNameAttribute("MapServerUri"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", "UserName",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_UserName_Property")),
new System.ComponentModel.DisplayNameAttribute("UserName"));
		// Password, like UserName and UserToken, gets only a description and a display name. No
		// editor or visibility attribute is added to it here.
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", "Password",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_Password_Property")),
new System.ComponentModel.DisplayNameAttribute("Password"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", "UserToken",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_UserToken_Property")),
new System.ComponentModel.DisplayNameAttribute("UserToken"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", "IsMapPublic",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_IsMapPublic_Property")),
new System.ComponentModel.DisplayNameAttribute("IsMapPublic"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", "DefaultTokenTimeout",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_DefaultTokenTimeout_Property")),
new System.ComponentModel.DisplayNameAttribute("DefaultTokenTimeout"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", "TokenGenerationEndPoint",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_TokenGenerationEndPoint_Property")),
new System.ComponentModel.DisplayNameAttribute("TokenGenerationEndPoint"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ArcGISOnlineMapImagery", "RefererUri",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_RefererUri_Property")),
new System.ComponentModel.DisplayNameAttribute("RefererUri"));


		#endregion


		#region Type: TileSeriesView

		// Charts-namespace view type; it registers the hidden toolbox attribute only.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Charts.TileSeriesView");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Charts.TileSeriesView", toolboxBrowsableBuilder);

		#endregion


		#region Type: BingResponse

		// This response type registers one property, ResourceSets.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.BingResponse");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingResponse", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingResponse", "ResourceSets",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingResponse_ResourceSets_Property")),
new System.ComponentModel.DisplayNameAttribute("ResourceSets"));


		#endregion


		#region Type: BingResourceSet

		// This type registers one property, Resources.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.BingResourceSet");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingResourceSet", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BingResourceSet", "Resources",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("BingResourceSet_Resources_Property")),
new System.ComponentModel.DisplayNameAttribute("Resources"));


		#endregion


		#region Type: ImageryMetadata

		// Registers ImageUrl and ImageUrlSubdomains for this metadata type.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.ImageryMetadata");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ImageryMetadata", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ImageryMetadata", "ImageUrl",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ImageryMetadata_ImageUrl_Property")),
new System.ComponentModel.DisplayNameAttribute("ImageUrl"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ImageryMetadata", "ImageUrlSubdomains",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("ImageryMetadata_ImageUrlSubdomains_Property")),
new System.ComponentModel.DisplayNameAttribute("ImageUrlSubdomains"));


		#endregion


		#region Type: XamGeographicMapAutomationPeer

		// The automation peer sits in a nested AutomationPeers namespace, so its full name has an
		// extra segment. It registers no properties, but it is passed to
		// Utility.AddTelemetryAttributes.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.AutomationPeers.XamGeographicMapAutomationPeer");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.XamGeographicMapAutomationPeer", toolboxBrowsableBuilder);

		//Add connection to telemetry
		Utility.AddTelemetryAttributes(builder, dummyType);

		#endregion


		#region Type: GeographicMapSeriesHost

		// The series host registers VisibleFromScale and IsGeographic.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.GeographicMapSeriesHost");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapSeriesHost", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapSeriesHost", "VisibleFromScale",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicMapSeriesHost_VisibleFromScale_Property")),
new System.ComponentModel.DisplayNameAttribute("VisibleFromScale"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.GeographicMapSeriesHost", "IsGeographic",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("GeographicMapSeriesHost_IsGeographic_Property")),
new System.ComponentModel.DisplayNameAttribute("IsGeographic"));


		#endregion


		#region Type: ImageUriConverter

		// This converter type registers the hidden toolbox attribute only.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.ImageUriConverter");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ImageUriConverter", toolboxBrowsableBuilder);

		#endregion


		#region Type: ResourceUriToFrozenImageBrushConverter

		// This converter registers the hidden toolbox attribute only, like ImageUriConverter
		// above.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.ResourceUriToFrozenImageBrushConverter");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ResourceUriToFrozenImageBrushConverter", toolboxBrowsableBuilder);

		#endregion


		#region Type: TokenResponseModel

		// This response model registers Token, Expires and Ssl.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.TokenResponseModel");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TokenResponseModel", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TokenResponseModel", "Token",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TokenResponseModel_Token_Property")),
new System.ComponentModel.DisplayNameAttribute("Token"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TokenResponseModel", "Expires",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TokenResponseModel_Expires_Property")),
new System.ComponentModel.DisplayNameAttribute("Expires"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TokenResponseModel", "Ssl",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TokenResponseModel_Ssl_Property")),
new System.ComponentModel.DisplayNameAttribute("Ssl"));


		#endregion


		#region Type: MapServerResponseModel

		// This model registers Name and TileInfo.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.MapServerResponseModel");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapServerResponseModel", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapServerResponseModel", "Name",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("MapServerResponseModel_Name_Property")),
new System.ComponentModel.DisplayNameAttribute("Name"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapServerResponseModel", "TileInfo",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("MapServerResponseModel_TileInfo_Property")),
new System.ComponentModel.DisplayNameAttribute("TileInfo"));


		#endregion


		#region Type: TileInfoResponseModel

		// This model registers a single property, LevelOfDetails.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.TileInfoResponseModel");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TileInfoResponseModel", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TileInfoResponseModel", "LevelOfDetails",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TileInfoResponseModel_LevelOfDetails_Property")),
new System.ComponentModel.DisplayNameAttribute("LevelOfDetails"));


		#endregion


		#region Type: LevelOfDetailResponseModel

		// This model registers Level, Resolution and Scale.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.LevelOfDetailResponseModel");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LevelOfDetailResponseModel", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LevelOfDetailResponseModel", "Level",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("LevelOfDetailResponseModel_Level_Property")),
new System.ComponentModel.DisplayNameAttribute("Level"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LevelOfDetailResponseModel", "Resolution",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("LevelOfDetailResponseModel_Resolution_Property")),
new System.ComponentModel.DisplayNameAttribute("Resolution"));
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LevelOfDetailResponseModel", "Scale",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("LevelOfDetailResponseModel_Scale_Property")),
new System.ComponentModel.DisplayNameAttribute("Scale"));


		#endregion


		#region Type: CustomMapImagery

		// Registers the hidden toolbox attribute only, with no property entries.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.CustomMapImagery");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CustomMapImagery", toolboxBrowsableBuilder);

		#endregion


		#region Type: HostSeriesView

		// Registers the hidden toolbox attribute only.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.HostSeriesView");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.HostSeriesView", toolboxBrowsableBuilder);

		#endregion


		#region Type: TileGeneratorMapImagery

		// The last type section. It registers the TileGenerator property before the outer regions
		// close and the NewItemTypes step runs.
		dummyType = assemblyToRead.GetType("Synetors.Controls.Maps.TileGeneratorMapImagery");

		toolboxBrowsableBuilder = ConstructToolboxBrowsableAttribute(isVS, shouldAllowBrowsableAttributeBehavior, true, false, !string.IsNullOrEmpty(""));

		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TileGeneratorMapImagery", toolboxBrowsableBuilder);
		DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TileGeneratorMapImagery", "TileGenerator",
			new System.ComponentModel.DescriptionAttribute(SR.GetString("TileGeneratorMapImagery_TileGenerator_Property")),
new System.ComponentModel.DisplayNameAttribute("TileGenerator"));


		#endregion


		#endregion

		#endregion


				//Call the AddCustomAttributes is placed after all attributes are set for the well set of attributes
				AddCustomAttributes(builder);
			
				// CreateTable turns everything registered above, including the Series
				// NewItemTypesAttribute added just before, into the table handed to the designer.
				// Any registration made after this line would not be included.
				return builder.CreateTable();
			}
		}


		#endregion
	}
}
