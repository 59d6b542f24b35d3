/*
 * Builds the design-time attribute table that a designer host reads through the AttributeTable
 * getter, covering the map control and its companion chart and map types. The getter takes one
 * assembly from the TriangulationSource type and looks every other type up in it by full name. It
 * registers type-level and per-property attributes on each one through a single
 * AttributeTableBuilder. The map control can become browsable in the toolbox; every other type
 * here gets a ToolboxBrowsable value that is always false. The private helper then adds the Series
 * new-item list as the last step, and the builder turns everything accumulated into the returned
 * table.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Interaction;
using Synetors.Controls.Maps;
using System.Diagnostics;

namespace Synetors.Controls.Maps.XamGeographicMapDesign
{
    /// <summary>
    /// Provides XamGeographicMap design-time metadata
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Adds a NewItemTypesAttribute to the Series property of the map control, so the
        /// designer's collection editor can offer these series types when a user adds items to
        /// Series. It writes into the same builder the getter fills and is called only at the end
        /// of the getter, just before the table is created. The builder only accumulates attributes
        /// at that point, so the order of this call against the other registrations does not change
        /// which attributes end up in the table.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // Unlike the getter, this call names the types with typeof, so they are bound when the
            // code is compiled rather than looked up by name at run time. It lists eight series
            // types, and only these eight appear as choices for new items in Series.
            builder.AddCustomAttributes(
                typeof(XamGeographicMap),
                "Series",
                new NewItemTypesAttribute(
                    typeof(GeographicPolylineSeries),
                    typeof(GeographicScatterAreaSeries),
                    typeof(GeographicShapeSeries),
                    typeof(GeographicShapeControlSeries),
                    typeof(GeographicSymbolSeries),
                    typeof(GeographicContourLineSeries),
                    typeof(GeographicTileSeries),
                    typeof(GeographicHighDensityScatterSeries)));
        }

        /// <summary>
        /// The designer host reads this property through IProvideAttributeTable. Each read builds a
        /// new builder and a new table from scratch. Nothing is cached between reads, so the
        /// process check, the Utility calls and every type lookup run again on every read.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // String.Equals without a comparison argument is ordinal and case-sensitive, so a
                // main module named "devenv.exe" gives true, while "DEVENV.EXE" or any other host
                // executable gives false. This flag feeds the map control's toolbox visibility and
                // also appears in every later ToolboxBrowsable condition.
                bool isDesignTimeRuntime = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

				// All registrations in the getter and in the private helper go into this one
				// builder, and the builder is turned into the returned table only at the very end.
				AttributeTableBuilder builder = new AttributeTableBuilder();
				
				// The only role of this type here is as an anchor for finding its assembly. Every
				// later lookup, for both the Charts and the Maps namespaces, searches that same
				// assembly.
				Type trianglationSource = typeof(Synetors.Controls.Charts.TriangulationSource);
				// Assembly.GetType(string) returns null when no type with the exact full name
				// exists in this assembly. Every name string below therefore has to match a type
				// defined in this assembly, namespace included.
				System.Reflection.Assembly map = trianglationSource.Assembly;

				// This call runs once per read of the getter, before any attribute is registered,
				// and passes the resolved assembly together with a fixed label string.
				Utility.SendWebRequest(new RequestData(map, "Read attributes"));
				// The map control is looked up by name in the anchor assembly here, whereas the
				// private helper refers to it with typeof. Both forms have to resolve to the same
				// type for the two sets of attributes to apply to the same control.
				Type xamGeographicMap = map.GetType("Synetors.Controls.Maps.XamGeographicMap");
				// The map control is browsable in the toolbox when the host is devenv.exe or when
				// SR.GetString returns a non-empty value for the "XamGeographicMapAssetLibrary"
				// key. For example, in another host with an empty value for that key, both sides
				// are false and the control is hidden. The same key also supplies the toolbox
				// category text.
				builder.AddCustomAttributes(
					xamGeographicMap,
					new ToolboxBrowsableAttribute(((isDesignTimeRuntime || !string.IsNullOrEmpty(SR.GetString("XamGeographicMapAssetLibrary")))))
					,
					new ToolboxCategoryAttribute(SR.GetString("XamGeographicMapAssetLibrary")));

				// Utility.AddTelemetryAttributes is called for exactly two types in this getter:
				// here for the map control, and later for the map view type.
				Utility.AddTelemetryAttributes(builder, xamGeographicMap);

						// Each property of the map control gets three attributes. The description
						// text comes from the key pattern "XamGeographicMap_<Property>_Property",
						// the display name is the literal property name, and the third attribute
						// is built from the "XamGeographicMap_Properties" value, the assembly and
						// the type name.
						builder.AddCustomAttributes(xamGeographicMap, "WorldRect"
							,
							new DescriptionAttribute(SR.GetString("XamGeographicMap_WorldRect_Property")),
							new DisplayNameAttribute("WorldRect")
							, 
							new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), map, "XamGeographicMap"));
						// The property name here must match a property on the map control, and the
						// same name appears again inside its description key. Renaming the
						// property means changing both strings and the matching key that
						// SR.GetString reads.
						builder.AddCustomAttributes(xamGeographicMap, "BackgroundContent"
							,
							new DescriptionAttribute(SR.GetString("XamGeographicMap_BackgroundContent_Property")),
							new DisplayNameAttribute("BackgroundContent")
							, 
							new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), map, "XamGeographicMap"));
						builder.AddCustomAttributes(xamGeographicMap, "XAxis"
							,
							new DescriptionAttribute(SR.GetString("XamGeographicMap_XAxis_Property")),
							new DisplayNameAttribute("XAxis")
							, 
							new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), map, "XamGeographicMap"));
						builder.AddCustomAttributes(xamGeographicMap, "YAxis"
							,
							new DescriptionAttribute(SR.GetString("XamGeographicMap_YAxis_Property")),
							new DisplayNameAttribute("YAxis")
							, 
							new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), map, "XamGeographicMap"));
						// ActualWorldRect gets its own description key and display name, separate
						// from those of WorldRect, so the two appear as two distinct entries in
						// the property grid.
						builder.AddCustomAttributes(xamGeographicMap, "ActualWorldRect"
							,
							new DescriptionAttribute(SR.GetString("XamGeographicMap_ActualWorldRect_Property")),
							new DisplayNameAttribute("ActualWorldRect")
							, 
							new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), map, "XamGeographicMap"));
						builder.AddCustomAttributes(xamGeographicMap, "Zoomable"
							,
							new DescriptionAttribute(SR.GetString("XamGeographicMap_Zoomable_Property")),
							new DisplayNameAttribute("Zoomable")
							, 
							new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), map, "XamGeographicMap"));
						builder.AddCustomAttributes(xamGeographicMap, "WindowScale"
							,
							new DescriptionAttribute(SR.GetString("XamGeographicMap_WindowScale_Property")),
							new DisplayNameAttribute("WindowScale")
							, 
							new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), map, "XamGeographicMap"));
						// This is the last of the eight map control properties that carry the
						// third, category-building attribute. No property of any other type in
						// this file gets that attribute.
						builder.AddCustomAttributes(xamGeographicMap, "ActualWindowScale"
							,
							new DescriptionAttribute(SR.GetString("XamGeographicMap_ActualWindowScale_Property")),
							new DisplayNameAttribute("ActualWindowScale")
							, 
							new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), map, "XamGeographicMap"));

				// From here on, each type follows one pattern: look it up by name in the anchor
				// assembly, mark it not browsable, then give selected properties a description and
				// a display name.
				Type xYTriangulatingSeries = map.GetType("Synetors.Controls.Charts.XYTriangulatingSeries");
				// String.IsNullOrEmpty("") is true, so !IsNullOrEmpty("") is false and the whole
				// condition is false whatever the value of isDesignTimeRuntime. The type is
				// therefore registered as not browsable in the toolbox in every host.
				builder.AddCustomAttributes(
					xYTriangulatingSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						// Properties of the non-map types get only two attributes: a description
						// whose key follows "<TypeName>_<Property>_Property" and a display name
						// equal to the property name. They carry no category attribute.
						builder.AddCustomAttributes(xYTriangulatingSeries, "XMemberPath"
							,
							new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_XMemberPath_Property")),
							new DisplayNameAttribute("XMemberPath")
							);
						builder.AddCustomAttributes(xYTriangulatingSeries, "YMemberPath"
							,
							new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_YMemberPath_Property")),
							new DisplayNameAttribute("YMemberPath")
							);
						builder.AddCustomAttributes(xYTriangulatingSeries, "XAxis"
							,
							new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_XAxis_Property")),
							new DisplayNameAttribute("XAxis")
							);
						builder.AddCustomAttributes(xYTriangulatingSeries, "YAxis"
							,
							new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_YAxis_Property")),
							new DisplayNameAttribute("YAxis")
							);
						// The three vertex member path properties that follow are registered one
						// by one with numbered keys, ending in 1, 2 and 3. Each needs its own
						// entry because the builder matches a property by its exact name.
						builder.AddCustomAttributes(xYTriangulatingSeries, "TrianglesSource"
							,
							new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_TrianglesSource_Property")),
							new DisplayNameAttribute("TrianglesSource")
							);
						builder.AddCustomAttributes(xYTriangulatingSeries, "TriangleVertexMemberPath1"
							,
							new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath1_Property")),
							new DisplayNameAttribute("TriangleVertexMemberPath1")
							);
						builder.AddCustomAttributes(xYTriangulatingSeries, "TriangleVertexMemberPath2"
							,
							new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath2_Property")),
							new DisplayNameAttribute("TriangleVertexMemberPath2")
							);
						builder.AddCustomAttributes(xYTriangulatingSeries, "TriangleVertexMemberPath3"
							,
							new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath3_Property")),
							new DisplayNameAttribute("TriangleVertexMemberPath3")
							);

				// This type shares property names such as XAxis and YAxis with types registered
				// earlier. The builder keys each entry by type and property name together, so
				// identical property names on different types do not collide.
				Type shapeSeriesBase = map.GetType("Synetors.Controls.Charts.ShapeSeriesBase");
				builder.AddCustomAttributes(
					shapeSeriesBase,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(shapeSeriesBase, "XAxis"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeriesBase_XAxis_Property")),
							new DisplayNameAttribute("XAxis")
							);
						builder.AddCustomAttributes(shapeSeriesBase, "YAxis"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeriesBase_YAxis_Property")),
							new DisplayNameAttribute("YAxis")
							);
						builder.AddCustomAttributes(shapeSeriesBase, "ShapeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeriesBase_ShapeMemberPath_Property")),
							new DisplayNameAttribute("ShapeMemberPath")
							);
						builder.AddCustomAttributes(shapeSeriesBase, "FillScale"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeriesBase_FillScale_Property")),
							new DisplayNameAttribute("FillScale")
							);
						builder.AddCustomAttributes(shapeSeriesBase, "FillMemberPath"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeriesBase_FillMemberPath_Property")),
							new DisplayNameAttribute("FillMemberPath")
							);
						// ShapeFilterResolution is registered again later on the geographic shape
						// base type, with that type's own description key, so each of the two
						// types shows its own text.
						builder.AddCustomAttributes(shapeSeriesBase, "ShapeFilterResolution"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeriesBase_ShapeFilterResolution_Property")),
							new DisplayNameAttribute("ShapeFilterResolution")
							);

				// This type has a single described property, Data. All of its other properties get
				// no attributes from this table.
				Type shapeControl = map.GetType("Synetors.Controls.Charts.ShapeControl");
				builder.AddCustomAttributes(
					shapeControl,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(shapeControl, "Data"
							,
							new DescriptionAttribute(SR.GetString("ShapeControl_Data_Property")),
							new DisplayNameAttribute("Data")
							);

				// This type is registered through its own name lookup like the rest. It is marked
				// not browsable, and five of its properties are described, including Count and
				// IsReadOnly.
				Type shapefileConverter = map.GetType("Synetors.Controls.Maps.ShapefileConverter");
				builder.AddCustomAttributes(
					shapefileConverter,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(shapefileConverter, "WorldRect"
							,
							new DescriptionAttribute(SR.GetString("ShapefileConverter_WorldRect_Property")),
							new DisplayNameAttribute("WorldRect")
							);
						builder.AddCustomAttributes(shapefileConverter, "ShapefileSource"
							,
							new DescriptionAttribute(SR.GetString("ShapefileConverter_ShapefileSource_Property")),
							new DisplayNameAttribute("ShapefileSource")
							);
						builder.AddCustomAttributes(shapefileConverter, "DatabaseSource"
							,
							new DescriptionAttribute(SR.GetString("ShapefileConverter_DatabaseSource_Property")),
							new DisplayNameAttribute("DatabaseSource")
							);
						// The Count property here and the Count property on the shapefile record
						// fields type later in the file use separate keys,
						// "ShapefileConverter_Count_Property" and
						// "ShapefileRecordFields_Count_Property", so each carries its own
						// description.
						builder.AddCustomAttributes(shapefileConverter, "Count"
							,
							new DescriptionAttribute(SR.GetString("ShapefileConverter_Count_Property")),
							new DisplayNameAttribute("Count")
							);
						builder.AddCustomAttributes(shapefileConverter, "IsReadOnly"
							,
							new DescriptionAttribute(SR.GetString("ShapefileConverter_IsReadOnly_Property")),
							new DisplayNameAttribute("IsReadOnly")
							);

				// The same pair of properties, ShapeStyleSelector and ShapeStyle, is registered on
				// several series types. Each registration names its own type in the description
				// key, for example "PolylineSeries_ShapeStyle_Property" here.
				Type polylineSeries = map.GetType("Synetors.Controls.Charts.PolylineSeries");
				builder.AddCustomAttributes(
					polylineSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(polylineSeries, "ShapeStyleSelector"
							,
							new DescriptionAttribute(SR.GetString("PolylineSeries_ShapeStyleSelector_Property")),
							new DisplayNameAttribute("ShapeStyleSelector")
							);
						builder.AddCustomAttributes(polylineSeries, "ShapeStyle"
							,
							new DescriptionAttribute(SR.GetString("PolylineSeries_ShapeStyle_Property")),
							new DisplayNameAttribute("ShapeStyle")
							);

				// The vertical scaler gets descriptions for MaximumValue and MinimumValue. The
				// horizontal scaler registered later is only marked not browsable and gets no
				// property entries.
				Type sphericalMercatorVerticalScaler = map.GetType("Synetors.Controls.Maps.SphericalMercatorVerticalScaler");
				builder.AddCustomAttributes(
					sphericalMercatorVerticalScaler,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(sphericalMercatorVerticalScaler, "MaximumValue"
							,
							new DescriptionAttribute(SR.GetString("SphericalMercatorVerticalScaler_MaximumValue_Property")),
							new DisplayNameAttribute("MaximumValue")
							);
						builder.AddCustomAttributes(sphericalMercatorVerticalScaler, "MinimumValue"
							,
							new DescriptionAttribute(SR.GetString("SphericalMercatorVerticalScaler_MinimumValue_Property")),
							new DisplayNameAttribute("MinimumValue")
							);

				// The record type describes Fields and Points. The Points property on the
				// triangulation source type later in the file uses a different key, so the two
				// descriptions remain separate.
				Type shapefileRecord = map.GetType("Synetors.Controls.Maps.ShapefileRecord");
				builder.AddCustomAttributes(
					shapefileRecord,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(shapefileRecord, "Fields"
							,
							new DescriptionAttribute(SR.GetString("ShapefileRecord_Fields_Property")),
							new DisplayNameAttribute("Fields")
							);
						builder.AddCustomAttributes(shapefileRecord, "Points"
							,
							new DescriptionAttribute(SR.GetString("ShapefileRecord_Points_Property")),
							new DisplayNameAttribute("Points")
							);

				// The geographic shape series registers eight properties, six of them marker
				// related and two shape style ones, each keyed as
				// "GeographicShapeSeries_<Property>_Property".
				Type geographicShapeSeries = map.GetType("Synetors.Controls.Maps.GeographicShapeSeries");
				builder.AddCustomAttributes(
					geographicShapeSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicShapeSeries, "MarkerTemplate"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerTemplate_Property")),
							new DisplayNameAttribute("MarkerTemplate")
							);
						builder.AddCustomAttributes(geographicShapeSeries, "MarkerType"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerType_Property")),
							new DisplayNameAttribute("MarkerType")
							);
						builder.AddCustomAttributes(geographicShapeSeries, "MarkerBrush"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerBrush_Property")),
							new DisplayNameAttribute("MarkerBrush")
							);
						builder.AddCustomAttributes(geographicShapeSeries, "MarkerOutline"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerOutline_Property")),
							new DisplayNameAttribute("MarkerOutline")
							);
						builder.AddCustomAttributes(geographicShapeSeries, "MarkerStyle"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerStyle_Property")),
							new DisplayNameAttribute("MarkerStyle")
							);
						builder.AddCustomAttributes(geographicShapeSeries, "MarkerCollisionAvoidance"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerCollisionAvoidance_Property")),
							new DisplayNameAttribute("MarkerCollisionAvoidance")
							);
						builder.AddCustomAttributes(geographicShapeSeries, "ShapeStyleSelector"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeries_ShapeStyleSelector_Property")),
							new DisplayNameAttribute("ShapeStyleSelector")
							);
						builder.AddCustomAttributes(geographicShapeSeries, "ShapeStyle"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeries_ShapeStyle_Property")),
							new DisplayNameAttribute("ShapeStyle")
							);

				// This imagery type is only marked not browsable; no property of it gets a
				// description or a display name.
				Type openStreetMapImagery = map.GetType("Synetors.Controls.Maps.OpenStreetMapImagery");
				builder.AddCustomAttributes(
					openStreetMapImagery,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// Besides this equal-to rule, the conditional-style rule types registered here are
				// ConditionalStyleRule and PropertyValueConditionalStyleRule. Each describes only
				// the one property that its own block names.
				Type equalToConditionalStyleRule = map.GetType("Synetors.Controls.Charts.EqualToConditionalStyleRule");
				builder.AddCustomAttributes(
					equalToConditionalStyleRule,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(equalToConditionalStyleRule, "ComparisonValue"
							,
							new DescriptionAttribute(SR.GetString("EqualToConditionalStyleRule_ComparisonValue_Property")),
							new DisplayNameAttribute("ComparisonValue")
							);

				// Among the entries for this type are the Actual variants, such as
				// ActualMarkerTemplate, ActualMarkerBrush and ActualMarkerOutline. They are
				// registered as properties separate from their counterparts and get their own
				// keys.
				Type shapeSeries = map.GetType("Synetors.Controls.Charts.ShapeSeries");
				builder.AddCustomAttributes(
					shapeSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(shapeSeries, "MarkerTemplate"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerTemplate_Property")),
							new DisplayNameAttribute("MarkerTemplate")
							);
						builder.AddCustomAttributes(shapeSeries, "MarkerType"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerType_Property")),
							new DisplayNameAttribute("MarkerType")
							);
						builder.AddCustomAttributes(shapeSeries, "ActualMarkerTemplate"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_ActualMarkerTemplate_Property")),
							new DisplayNameAttribute("ActualMarkerTemplate")
							);
						builder.AddCustomAttributes(shapeSeries, "MarkerBrush"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerBrush_Property")),
							new DisplayNameAttribute("MarkerBrush")
							);
						builder.AddCustomAttributes(shapeSeries, "ActualMarkerBrush"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_ActualMarkerBrush_Property")),
							new DisplayNameAttribute("ActualMarkerBrush")
							);
						builder.AddCustomAttributes(shapeSeries, "MarkerOutline"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerOutline_Property")),
							new DisplayNameAttribute("MarkerOutline")
							);
						builder.AddCustomAttributes(shapeSeries, "ActualMarkerOutline"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_ActualMarkerOutline_Property")),
							new DisplayNameAttribute("ActualMarkerOutline")
							);
						builder.AddCustomAttributes(shapeSeries, "MarkerStyle"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerStyle_Property")),
							new DisplayNameAttribute("MarkerStyle")
							);
						builder.AddCustomAttributes(shapeSeries, "MarkerCollisionAvoidance"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerCollisionAvoidance_Property")),
							new DisplayNameAttribute("MarkerCollisionAvoidance")
							);
						builder.AddCustomAttributes(shapeSeries, "ShapeStyleSelector"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_ShapeStyleSelector_Property")),
							new DisplayNameAttribute("ShapeStyleSelector")
							);
						builder.AddCustomAttributes(shapeSeries, "ShapeStyle"
							,
							new DescriptionAttribute(SR.GetString("ShapeSeries_ShapeStyle_Property")),
							new DisplayNameAttribute("ShapeStyle")
							);

				// The view type gets the same always-false browsable flag as the other companion
				// types, and it is then passed to the telemetry helper, the second of the two
				// types that are.
				Type xamGeographicMapView = map.GetType("Synetors.Controls.Maps.XamGeographicMapView");
				builder.AddCustomAttributes(
					xamGeographicMapView,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);
				Utility.AddTelemetryAttributes(builder, xamGeographicMapView);

				// This contour series and the geographic contour series later in the file both
				// describe ValueMemberPath, FillScale and ValueResolver, each under its own
				// type-specific keys.
				Type contourLineSeries = map.GetType("Synetors.Controls.Charts.ContourLineSeries");
				builder.AddCustomAttributes(
					contourLineSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(contourLineSeries, "ValueMemberPath"
							,
							new DescriptionAttribute(SR.GetString("ContourLineSeries_ValueMemberPath_Property")),
							new DisplayNameAttribute("ValueMemberPath")
							);
						builder.AddCustomAttributes(contourLineSeries, "FillScale"
							,
							new DescriptionAttribute(SR.GetString("ContourLineSeries_FillScale_Property")),
							new DisplayNameAttribute("FillScale")
							);
						builder.AddCustomAttributes(contourLineSeries, "ValueResolver"
							,
							new DescriptionAttribute(SR.GetString("ContourLineSeries_ValueResolver_Property")),
							new DisplayNameAttribute("ValueResolver")
							);

				// This scaler is registered for toolbox visibility only; it has no per-property
				// entries.
				Type sphericalMercatorHorizontalScaler = map.GetType("Synetors.Controls.Maps.SphericalMercatorHorizontalScaler");
				builder.AddCustomAttributes(
					sphericalMercatorHorizontalScaler,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// The base color scale is only marked not browsable. The palette scale registered
				// later gets the property descriptions.
				Type colorScale = map.GetType("Synetors.Controls.Charts.ColorScale");
				builder.AddCustomAttributes(
					colorScale,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// The converter is registered only so that it is hidden from the toolbox in every
				// host.
				Type colorCollectionConverter = map.GetType("Synetors.Controls.Charts.ColorCollectionConverter");
				builder.AddCustomAttributes(
					colorCollectionConverter,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				Type conditionalStyleRule = map.GetType("Synetors.Controls.Charts.ConditionalStyleRule");
				builder.AddCustomAttributes(
					conditionalStyleRule,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(conditionalStyleRule, "StyleToApply"
							,
							new DescriptionAttribute(SR.GetString("ConditionalStyleRule_StyleToApply_Property")),
							new DisplayNameAttribute("StyleToApply")
							);

				// The selector describes its Rules property. The rule types it works with are
				// registered as separate types elsewhere in this getter.
				Type conditionalStyleSelector = map.GetType("Synetors.Controls.Charts.ConditionalStyleSelector");
				builder.AddCustomAttributes(
					conditionalStyleSelector,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(conditionalStyleSelector, "Rules"
							,
							new DescriptionAttribute(SR.GetString("ConditionalStyleSelector_Rules_Property")),
							new DisplayNameAttribute("Rules")
							);

				// The backtick-1 suffix is the runtime name of a generic type with one type
				// parameter, so this lookup returns the open generic definition rather than any
				// constructed form of it.
				Type geographicMapSeriesHost = map.GetType("Synetors.Controls.Maps.GeographicMapSeriesHost`1");
				builder.AddCustomAttributes(
					geographicMapSeriesHost,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						// The key "GeographicMapSeriesHost`1_VisibleFromScale_Property" is also
						// used for VisibleFromScale on five other geographic series types below,
						// so all of them show the same description text.
						builder.AddCustomAttributes(geographicMapSeriesHost, "VisibleFromScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")),
							new DisplayNameAttribute("VisibleFromScale")
							);

				// The triangulating geographic series describes the triangle source, the three
				// vertex paths and the longitude and latitude paths under its own keys. Its
				// VisibleFromScale entry reuses the generic host's key.
				Type geographicXYTriangulatingSeries = map.GetType("Synetors.Controls.Maps.GeographicXYTriangulatingSeries");
				builder.AddCustomAttributes(
					geographicXYTriangulatingSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicXYTriangulatingSeries, "TrianglesSource"
							,
							new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TrianglesSource_Property")),
							new DisplayNameAttribute("TrianglesSource")
							);
						builder.AddCustomAttributes(geographicXYTriangulatingSeries, "TriangleVertexMemberPath1"
							,
							new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath1_Property")),
							new DisplayNameAttribute("TriangleVertexMemberPath1")
							);
						builder.AddCustomAttributes(geographicXYTriangulatingSeries, "TriangleVertexMemberPath2"
							,
							new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath2_Property")),
							new DisplayNameAttribute("TriangleVertexMemberPath2")
							);
						builder.AddCustomAttributes(geographicXYTriangulatingSeries, "TriangleVertexMemberPath3"
							,
							new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath3_Property")),
							new DisplayNameAttribute("TriangleVertexMemberPath3")
							);
						builder.AddCustomAttributes(geographicXYTriangulatingSeries, "LongitudeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_LongitudeMemberPath_Property")),
							new DisplayNameAttribute("LongitudeMemberPath")
							);
						builder.AddCustomAttributes(geographicXYTriangulatingSeries, "LatitudeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_LatitudeMemberPath_Property")),
							new DisplayNameAttribute("LatitudeMemberPath")
							);
						// Here VisibleFromScale takes its description from the generic host's key
						// instead of a "GeographicXYTriangulatingSeries_..." key. The display name
						// is still the plain property name.
						builder.AddCustomAttributes(geographicXYTriangulatingSeries, "VisibleFromScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")),
							new DisplayNameAttribute("VisibleFromScale")
							);

				// The header type describes ShapeType, Bounds, XYMin and XYMax. Like every type
				// after the map control, it is never browsable in the toolbox.
				Type header = map.GetType("Synetors.Controls.Maps.Header");
				builder.AddCustomAttributes(
					header,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(header, "ShapeType"
							,
							new DescriptionAttribute(SR.GetString("Header_ShapeType_Property")),
							new DisplayNameAttribute("ShapeType")
							);
						builder.AddCustomAttributes(header, "Bounds"
							,
							new DescriptionAttribute(SR.GetString("Header_Bounds_Property")),
							new DisplayNameAttribute("Bounds")
							);
						builder.AddCustomAttributes(header, "XYMin"
							,
							new DescriptionAttribute(SR.GetString("Header_XYMin_Property")),
							new DisplayNameAttribute("XYMin")
							);
						builder.AddCustomAttributes(header, "XYMax"
							,
							new DescriptionAttribute(SR.GetString("Header_XYMax_Property")),
							new DisplayNameAttribute("XYMax")
							);

				// View types such as this one are registered only for the browsable flag and get
				// no property entries.
				Type shapeSeriesViewBase = map.GetType("Synetors.Controls.Charts.ShapeSeriesViewBase");
				builder.AddCustomAttributes(
					shapeSeriesViewBase,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// This name lookup finds the same type that was used as the anchor earlier, so it
				// resolves within its own assembly, and the type is registered here in the same
				// way as the others.
				Type triangulationSource = map.GetType("Synetors.Controls.Charts.TriangulationSource");
				builder.AddCustomAttributes(
					triangulationSource,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(triangulationSource, "Points"
							,
							new DescriptionAttribute(SR.GetString("TriangulationSource_Points_Property")),
							new DisplayNameAttribute("Points")
							);
						builder.AddCustomAttributes(triangulationSource, "Triangles"
							,
							new DescriptionAttribute(SR.GetString("TriangulationSource_Triangles_Property")),
							new DisplayNameAttribute("Triangles")
							);

				// The property-value rule describes ValueMemberPath. The contour series types use
				// the same property name, each with its own type-specific key.
				Type propertyValueConditionalStyleRule = map.GetType("Synetors.Controls.Charts.PropertyValueConditionalStyleRule");
				builder.AddCustomAttributes(
					propertyValueConditionalStyleRule,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(propertyValueConditionalStyleRule, "ValueMemberPath"
							,
							new DescriptionAttribute(SR.GetString("PropertyValueConditionalStyleRule_ValueMemberPath_Property")),
							new DisplayNameAttribute("ValueMemberPath")
							);

				// The symbol series describes nine properties. The last of them, VisibleFromScale,
				// again takes its description from the shared generic-host key.
				Type geographicSymbolSeries = map.GetType("Synetors.Controls.Maps.GeographicSymbolSeries");
				builder.AddCustomAttributes(
					geographicSymbolSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicSymbolSeries, "LatitudeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_LatitudeMemberPath_Property")),
							new DisplayNameAttribute("LatitudeMemberPath")
							);
						builder.AddCustomAttributes(geographicSymbolSeries, "LongitudeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_LongitudeMemberPath_Property")),
							new DisplayNameAttribute("LongitudeMemberPath")
							);
						builder.AddCustomAttributes(geographicSymbolSeries, "MarkerType"
							,
							new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerType_Property")),
							new DisplayNameAttribute("MarkerType")
							);
						builder.AddCustomAttributes(geographicSymbolSeries, "MarkerTemplate"
							,
							new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerTemplate_Property")),
							new DisplayNameAttribute("MarkerTemplate")
							);
						builder.AddCustomAttributes(geographicSymbolSeries, "MarkerBrush"
							,
							new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerBrush_Property")),
							new DisplayNameAttribute("MarkerBrush")
							);
						builder.AddCustomAttributes(geographicSymbolSeries, "MarkerOutline"
							,
							new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerOutline_Property")),
							new DisplayNameAttribute("MarkerOutline")
							);
						builder.AddCustomAttributes(geographicSymbolSeries, "MaximumMarkers"
							,
							new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MaximumMarkers_Property")),
							new DisplayNameAttribute("MaximumMarkers")
							);
						builder.AddCustomAttributes(geographicSymbolSeries, "MarkerCollisionAvoidance"
							,
							new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerCollisionAvoidance_Property")),
							new DisplayNameAttribute("MarkerCollisionAvoidance")
							);
						// This is the same shared key as above, so changing the text behind that
						// one key changes the description of VisibleFromScale on every series type
						// that uses it.
						builder.AddCustomAttributes(geographicSymbolSeries, "VisibleFromScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")),
							new DisplayNameAttribute("VisibleFromScale")
							);

				// The two properties of this series are registered further down, after the contour
				// value resolver block, through the same scatterAreaSeries variable.
				Type scatterAreaSeries = map.GetType("Synetors.Controls.Charts.ScatterAreaSeries");
				builder.AddCustomAttributes(
					scatterAreaSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// Registering the resolver between the scatter area series type and that type's
				// properties does not change the result, because the builder keys each entry by
				// the type it is given, not by the order of the calls.
				Type contourValueResolver = map.GetType("Synetors.Controls.Charts.ContourValueResolver");
				builder.AddCustomAttributes(
					contourValueResolver,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						// These entries attach to scatterAreaSeries, which was looked up above,
						// and not to the resolver that was registered just before them.
						builder.AddCustomAttributes(scatterAreaSeries, "ColorScale"
							,
							new DescriptionAttribute(SR.GetString("ScatterAreaSeries_ColorScale_Property")),
							new DisplayNameAttribute("ColorScale")
							);
						builder.AddCustomAttributes(scatterAreaSeries, "ColorMemberPath"
							,
							new DescriptionAttribute(SR.GetString("ScatterAreaSeries_ColorMemberPath_Property")),
							new DisplayNameAttribute("ColorMemberPath")
							);

				// This imagery type describes eleven properties, among them the tile path and
				// subdomain settings, their Actual counterparts, the REST URI pair and the key and
				// style settings.
				Type bingMapsMapImagery = map.GetType("Synetors.Controls.Maps.BingMapsMapImagery");
				builder.AddCustomAttributes(
					bingMapsMapImagery,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(bingMapsMapImagery, "TilePath"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_TilePath_Property")),
							new DisplayNameAttribute("TilePath")
							);
						builder.AddCustomAttributes(bingMapsMapImagery, "SubDomains"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_SubDomains_Property")),
							new DisplayNameAttribute("SubDomains")
							);
						builder.AddCustomAttributes(bingMapsMapImagery, "CultureName"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_CultureName_Property")),
							new DisplayNameAttribute("CultureName")
							);
						builder.AddCustomAttributes(bingMapsMapImagery, "IsInitialized"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_IsInitialized_Property")),
							new DisplayNameAttribute("IsInitialized")
							);
						builder.AddCustomAttributes(bingMapsMapImagery, "IsDeferredLoad"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_IsDeferredLoad_Property")),
							new DisplayNameAttribute("IsDeferredLoad")
							);
						builder.AddCustomAttributes(bingMapsMapImagery, "ActualTilePath"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualTilePath_Property")),
							new DisplayNameAttribute("ActualTilePath")
							);
						builder.AddCustomAttributes(bingMapsMapImagery, "ActualSubDomains"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualSubDomains_Property")),
							new DisplayNameAttribute("ActualSubDomains")
							);
						// The plain and the Actual REST URI properties are registered separately,
						// each with its own description key.
						builder.AddCustomAttributes(bingMapsMapImagery, "BingImageryRestUri"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_BingImageryRestUri_Property")),
							new DisplayNameAttribute("BingImageryRestUri")
							);
						// Only a description and a display name are attached to this property; the
						// table itself holds no value for it.
						builder.AddCustomAttributes(bingMapsMapImagery, "ApiKey"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ApiKey_Property")),
							new DisplayNameAttribute("ApiKey")
							);
						builder.AddCustomAttributes(bingMapsMapImagery, "ImageryStyle"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ImageryStyle_Property")),
							new DisplayNameAttribute("ImageryStyle")
							);
						builder.AddCustomAttributes(bingMapsMapImagery, "ActualBingImageryRestUri"
							,
							new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualBingImageryRestUri_Property")),
							new DisplayNameAttribute("ActualBingImageryRestUri")
							);

				// The base imagery type describes WindowRect, GeographicMap and DeferralHandler.
				// The concrete imagery types register their own properties separately.
				Type geographicMapImagery = map.GetType("Synetors.Controls.Maps.GeographicMapImagery");
				builder.AddCustomAttributes(
					geographicMapImagery,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicMapImagery, "WindowRect"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapImagery_WindowRect_Property")),
							new DisplayNameAttribute("WindowRect")
							);
						builder.AddCustomAttributes(geographicMapImagery, "GeographicMap"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapImagery_GeographicMap_Property")),
							new DisplayNameAttribute("GeographicMap")
							);
						builder.AddCustomAttributes(geographicMapImagery, "DeferralHandler"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapImagery_DeferralHandler_Property")),
							new DisplayNameAttribute("DeferralHandler")
							);

				// The geographic contour series mirrors the three properties of the chart contour
				// series, but under "GeographicContourLineSeries_" keys.
				Type geographicContourLineSeries = map.GetType("Synetors.Controls.Maps.GeographicContourLineSeries");
				builder.AddCustomAttributes(
					geographicContourLineSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicContourLineSeries, "ValueMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicContourLineSeries_ValueMemberPath_Property")),
							new DisplayNameAttribute("ValueMemberPath")
							);
						builder.AddCustomAttributes(geographicContourLineSeries, "FillScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicContourLineSeries_FillScale_Property")),
							new DisplayNameAttribute("FillScale")
							);
						builder.AddCustomAttributes(geographicContourLineSeries, "ValueResolver"
							,
							new DescriptionAttribute(SR.GetString("GeographicContourLineSeries_ValueResolver_Property")),
							new DisplayNameAttribute("ValueResolver")
							);

				// The linear resolver describes only ValueCount; the base resolver type registered
				// earlier has no property entries.
				Type linearContourValueResolver = map.GetType("Synetors.Controls.Charts.LinearContourValueResolver");
				builder.AddCustomAttributes(
					linearContourValueResolver,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(linearContourValueResolver, "ValueCount"
							,
							new DescriptionAttribute(SR.GetString("LinearContourValueResolver_ValueCount_Property")),
							new DisplayNameAttribute("ValueCount")
							);

				// Like the other view types, this one is only marked not browsable.
				Type polylineSeriesView = map.GetType("Synetors.Controls.Charts.PolylineSeriesView");
				builder.AddCustomAttributes(
					polylineSeriesView,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// This imagery type describes two properties, Key and Parameter.
				Type cloudMadeMapImagery = map.GetType("Synetors.Controls.Maps.CloudMadeMapImagery");
				builder.AddCustomAttributes(
					cloudMadeMapImagery,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(cloudMadeMapImagery, "Key"
							,
							new DescriptionAttribute(SR.GetString("CloudMadeMapImagery_Key_Property")),
							new DisplayNameAttribute("Key")
							);
						builder.AddCustomAttributes(cloudMadeMapImagery, "Parameter"
							,
							new DescriptionAttribute(SR.GetString("CloudMadeMapImagery_Parameter_Property")),
							new DisplayNameAttribute("Parameter")
							);

				// The geographic shape base describes ShapeMemberPath and ShapeFilterResolution
				// under its own keys. VisibleFromScale reuses the shared generic-host key.
				Type geographicShapeSeriesBase = map.GetType("Synetors.Controls.Maps.GeographicShapeSeriesBase");
				builder.AddCustomAttributes(
					geographicShapeSeriesBase,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicShapeSeriesBase, "ShapeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeriesBase_ShapeMemberPath_Property")),
							new DisplayNameAttribute("ShapeMemberPath")
							);
						builder.AddCustomAttributes(geographicShapeSeriesBase, "ShapeFilterResolution"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeSeriesBase_ShapeFilterResolution_Property")),
							new DisplayNameAttribute("ShapeFilterResolution")
							);
						builder.AddCustomAttributes(geographicShapeSeriesBase, "VisibleFromScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")),
							new DisplayNameAttribute("VisibleFromScale")
							);

				// The palette scale describes four properties: MinimumValue, MaximumValue, Palette
				// and InterpolationMode.
				Type customPaletteColorScale = map.GetType("Synetors.Controls.Charts.CustomPaletteColorScale");
				builder.AddCustomAttributes(
					customPaletteColorScale,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(customPaletteColorScale, "MinimumValue"
							,
							new DescriptionAttribute(SR.GetString("CustomPaletteColorScale_MinimumValue_Property")),
							new DisplayNameAttribute("MinimumValue")
							);
						builder.AddCustomAttributes(customPaletteColorScale, "MaximumValue"
							,
							new DescriptionAttribute(SR.GetString("CustomPaletteColorScale_MaximumValue_Property")),
							new DisplayNameAttribute("MaximumValue")
							);
						builder.AddCustomAttributes(customPaletteColorScale, "Palette"
							,
							new DescriptionAttribute(SR.GetString("CustomPaletteColorScale_Palette_Property")),
							new DisplayNameAttribute("Palette")
							);
						builder.AddCustomAttributes(customPaletteColorScale, "InterpolationMode"
							,
							new DescriptionAttribute(SR.GetString("CustomPaletteColorScale_InterpolationMode_Property")),
							new DisplayNameAttribute("InterpolationMode")
							);

				// The point record type describes Point and Value.
				Type triangulationSourcePointRecord = map.GetType("Synetors.Controls.Charts.TriangulationSourcePointRecord");
				builder.AddCustomAttributes(
					triangulationSourcePointRecord,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(triangulationSourcePointRecord, "Point"
							,
							new DescriptionAttribute(SR.GetString("TriangulationSourcePointRecord_Point_Property")),
							new DisplayNameAttribute("Point")
							);
						builder.AddCustomAttributes(triangulationSourcePointRecord, "Value"
							,
							new DescriptionAttribute(SR.GetString("TriangulationSourcePointRecord_Value_Property")),
							new DisplayNameAttribute("Value")
							);

				// The geographic polyline series repeats the ShapeStyleSelector and ShapeStyle
				// pair under "GeographicPolylineSeries_" keys.
				Type geographicPolylineSeries = map.GetType("Synetors.Controls.Maps.GeographicPolylineSeries");
				builder.AddCustomAttributes(
					geographicPolylineSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicPolylineSeries, "ShapeStyleSelector"
							,
							new DescriptionAttribute(SR.GetString("GeographicPolylineSeries_ShapeStyleSelector_Property")),
							new DisplayNameAttribute("ShapeStyleSelector")
							);
						builder.AddCustomAttributes(geographicPolylineSeries, "ShapeStyle"
							,
							new DescriptionAttribute(SR.GetString("GeographicPolylineSeries_ShapeStyle_Property")),
							new DisplayNameAttribute("ShapeStyle")
							);

				// This imagery view is registered only for the browsable flag, and so is the shape
				// series view that follows it.
				Type geographicMapImageryView = map.GetType("Synetors.Controls.Maps.GeographicMapImageryView");
				builder.AddCustomAttributes(
					geographicMapImageryView,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				Type shapeSeriesView = map.GetType("Synetors.Controls.Charts.ShapeSeriesView");
				builder.AddCustomAttributes(
					shapeSeriesView,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// The triangle type describes V1, V2 and V3, one entry per property, each with its
				// own numbered key.
				Type triangle = map.GetType("Synetors.Controls.Charts.Triangle");
				builder.AddCustomAttributes(
					triangle,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(triangle, "V1"
							,
							new DescriptionAttribute(SR.GetString("Triangle_V1_Property")),
							new DisplayNameAttribute("V1")
							);
						builder.AddCustomAttributes(triangle, "V2"
							,
							new DescriptionAttribute(SR.GetString("Triangle_V2_Property")),
							new DisplayNameAttribute("V2")
							);
						builder.AddCustomAttributes(triangle, "V3"
							,
							new DescriptionAttribute(SR.GetString("Triangle_V3_Property")),
							new DisplayNameAttribute("V3")
							);

				// The record fields type describes Keys and Count.
				Type shapefileRecordFields = map.GetType("Synetors.Controls.Maps.ShapefileRecordFields");
				builder.AddCustomAttributes(
					shapefileRecordFields,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(shapefileRecordFields, "Keys"
							,
							new DescriptionAttribute(SR.GetString("ShapefileRecordFields_Keys_Property")),
							new DisplayNameAttribute("Keys")
							);
						builder.AddCustomAttributes(shapefileRecordFields, "Count"
							,
							new DescriptionAttribute(SR.GetString("ShapefileRecordFields_Count_Property")),
							new DisplayNameAttribute("Count")
							);

				// The geographic shape control series repeats the style pair under its own
				// "GeographicShapeControlSeries_" keys.
				Type geographicShapeControlSeries = map.GetType("Synetors.Controls.Maps.GeographicShapeControlSeries");
				builder.AddCustomAttributes(
					geographicShapeControlSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicShapeControlSeries, "ShapeStyleSelector"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeControlSeries_ShapeStyleSelector_Property")),
							new DisplayNameAttribute("ShapeStyleSelector")
							);
						builder.AddCustomAttributes(geographicShapeControlSeries, "ShapeStyle"
							,
							new DescriptionAttribute(SR.GetString("GeographicShapeControlSeries_ShapeStyle_Property")),
							new DisplayNameAttribute("ShapeStyle")
							);

				// This field type is only marked not browsable and gets no property entries.
				Type xBaseField = map.GetType("Synetors.Controls.Maps.XBaseField");
				builder.AddCustomAttributes(
					xBaseField,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// This series registers ColorMemberPath before ColorScale, which is the reverse of
				// the order used for the chart scatter area series. The order has no effect
				// because each entry is keyed by property name.
				Type geographicScatterAreaSeries = map.GetType("Synetors.Controls.Maps.GeographicScatterAreaSeries");
				builder.AddCustomAttributes(
					geographicScatterAreaSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicScatterAreaSeries, "ColorMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicScatterAreaSeries_ColorMemberPath_Property")),
							new DisplayNameAttribute("ColorMemberPath")
							);
						builder.AddCustomAttributes(geographicScatterAreaSeries, "ColorScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicScatterAreaSeries_ColorScale_Property")),
							new DisplayNameAttribute("ColorScale")
							);

				// The converter describes Source and TriangulationSource. The second of these is a
				// property name here, not the type that was used as the anchor.
				Type itfConverter = map.GetType("Synetors.Controls.Maps.ItfConverter");
				builder.AddCustomAttributes(
					itfConverter,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(itfConverter, "Source"
							,
							new DescriptionAttribute(SR.GetString("ItfConverter_Source_Property")),
							new DisplayNameAttribute("Source")
							);
						builder.AddCustomAttributes(itfConverter, "TriangulationSource"
							,
							new DescriptionAttribute(SR.GetString("ItfConverter_TriangulationSource_Property")),
							new DisplayNameAttribute("TriangulationSource")
							);

				// The two random style selectors describe one collection property each: Brushes on
				// this one and Styles on the next.
				Type randomFillStyleSelector = map.GetType("Synetors.Controls.Charts.RandomFillStyleSelector");
				builder.AddCustomAttributes(
					randomFillStyleSelector,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(randomFillStyleSelector, "Brushes"
							,
							new DescriptionAttribute(SR.GetString("RandomFillStyleSelector_Brushes_Property")),
							new DisplayNameAttribute("Brushes")
							);

				Type shapeControlSeriesView = map.GetType("Synetors.Controls.Charts.ShapeControlSeriesView");
				builder.AddCustomAttributes(
					shapeControlSeriesView,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				Type randomSelectStyleSelector = map.GetType("Synetors.Controls.Charts.RandomSelectStyleSelector");
				builder.AddCustomAttributes(
					randomSelectStyleSelector,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(randomSelectStyleSelector, "Styles"
							,
							new DescriptionAttribute(SR.GetString("RandomSelectStyleSelector_Styles_Property")),
							new DisplayNameAttribute("Styles")
							);

				// The chart shape control series repeats the ShapeStyleSelector and ShapeStyle
				// pair with "ShapeControlSeries_" keys.
				Type shapeControlSeries = map.GetType("Synetors.Controls.Charts.ShapeControlSeries");
				builder.AddCustomAttributes(
					shapeControlSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(shapeControlSeries, "ShapeStyleSelector"
							,
							new DescriptionAttribute(SR.GetString("ShapeControlSeries_ShapeStyleSelector_Property")),
							new DisplayNameAttribute("ShapeStyleSelector")
							);
						builder.AddCustomAttributes(shapeControlSeries, "ShapeStyle"
							,
							new DescriptionAttribute(SR.GetString("ShapeControlSeries_ShapeStyle_Property")),
							new DisplayNameAttribute("ShapeStyle")
							);

				// This view and the event args type that follows are registered under the same
				// always-false browsable rule; the event args type also describes CurrentStatus.
				Type scatterAreaSeriesView = map.GetType("Synetors.Controls.Charts.ScatterAreaSeriesView");
				builder.AddCustomAttributes(
					scatterAreaSeriesView,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				Type triangulationStatusEventArgs = map.GetType("Synetors.Controls.Charts.TriangulationStatusEventArgs");
				builder.AddCustomAttributes(
					triangulationStatusEventArgs,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(triangulationStatusEventArgs, "CurrentStatus"
							,
							new DescriptionAttribute(SR.GetString("TriangulationStatusEventArgs_CurrentStatus_Property")),
							new DisplayNameAttribute("CurrentStatus")
							);

				// The high-density scatter series describes twelve properties, including the heat
				// range values and colors, the load flags and PointExtent.
				Type geographicHighDensityScatterSeries = map.GetType("Synetors.Controls.Maps.GeographicHighDensityScatterSeries");
				builder.AddCustomAttributes(
					geographicHighDensityScatterSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "LatitudeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_LatitudeMemberPath_Property")),
							new DisplayNameAttribute("LatitudeMemberPath")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "LongitudeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_LongitudeMemberPath_Property")),
							new DisplayNameAttribute("LongitudeMemberPath")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "UseBruteForce"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_UseBruteForce_Property")),
							new DisplayNameAttribute("UseBruteForce")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "ProgressiveLoad"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_ProgressiveLoad_Property")),
							new DisplayNameAttribute("ProgressiveLoad")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "MouseOverEnabled"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_MouseOverEnabled_Property")),
							new DisplayNameAttribute("MouseOverEnabled")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "HeatMinimum"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMinimum_Property")),
							new DisplayNameAttribute("HeatMinimum")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "HeatMaximum"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMaximum_Property")),
							new DisplayNameAttribute("HeatMaximum")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "HeatMinimumColor"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMinimumColor_Property")),
							new DisplayNameAttribute("HeatMinimumColor")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "HeatMaximumColor"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMaximumColor_Property")),
							new DisplayNameAttribute("HeatMaximumColor")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "PointExtent"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_PointExtent_Property")),
							new DisplayNameAttribute("PointExtent")
							);
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "ProgressiveStatus"
							,
							new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_ProgressiveStatus_Property")),
							new DisplayNameAttribute("ProgressiveStatus")
							);
						// This registration also uses the shared generic-host key for
						// VisibleFromScale rather than a type-specific one.
						builder.AddCustomAttributes(geographicHighDensityScatterSeries, "VisibleFromScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")),
							new DisplayNameAttribute("VisibleFromScale")
							);

				// The proportional symbol series describes thirteen properties, covering location
				// paths, marker settings, the radius and fill paths and scales, and the label
				// path.
				Type geographicProportionalSymbolSeries = map.GetType("Synetors.Controls.Maps.GeographicProportionalSymbolSeries");
				builder.AddCustomAttributes(
					geographicProportionalSymbolSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "LatitudeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LatitudeMemberPath_Property")),
							new DisplayNameAttribute("LatitudeMemberPath")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "LongitudeMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LongitudeMemberPath_Property")),
							new DisplayNameAttribute("LongitudeMemberPath")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "MarkerType"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerType_Property")),
							new DisplayNameAttribute("MarkerType")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "MarkerTemplate"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerTemplate_Property")),
							new DisplayNameAttribute("MarkerTemplate")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "MarkerBrush"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerBrush_Property")),
							new DisplayNameAttribute("MarkerBrush")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "MarkerOutline"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerOutline_Property")),
							new DisplayNameAttribute("MarkerOutline")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "MaximumMarkers"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MaximumMarkers_Property")),
							new DisplayNameAttribute("MaximumMarkers")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "RadiusMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_RadiusMemberPath_Property")),
							new DisplayNameAttribute("RadiusMemberPath")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "RadiusScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_RadiusScale_Property")),
							new DisplayNameAttribute("RadiusScale")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "LabelMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LabelMemberPath_Property")),
							new DisplayNameAttribute("LabelMemberPath")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "FillMemberPath"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_FillMemberPath_Property")),
							new DisplayNameAttribute("FillMemberPath")
							);
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "FillScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_FillScale_Property")),
							new DisplayNameAttribute("FillScale")
							);
						// This is the last use of the shared VisibleFromScale key; six series
						// types in all point at it.
						builder.AddCustomAttributes(geographicProportionalSymbolSeries, "VisibleFromScale"
							,
							new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")),
							new DisplayNameAttribute("VisibleFromScale")
							);

				// The geographic tile series and the chart tile series each describe TileImagery
				// and ClippingFillRule under their own keys.
				Type geographicTileSeries = map.GetType("Synetors.Controls.Maps.GeographicTileSeries");
				builder.AddCustomAttributes(
					geographicTileSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(geographicTileSeries, "TileImagery"
							,
							new DescriptionAttribute(SR.GetString("GeographicTileSeries_TileImagery_Property")),
							new DisplayNameAttribute("TileImagery")
							);
						builder.AddCustomAttributes(geographicTileSeries, "ClippingFillRule"
							,
							new DescriptionAttribute(SR.GetString("GeographicTileSeries_ClippingFillRule_Property")),
							new DisplayNameAttribute("ClippingFillRule")
							);

				Type tileSeries = map.GetType("Synetors.Controls.Charts.TileSeries");
				builder.AddCustomAttributes(
					tileSeries,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(tileSeries, "TileImagery"
							,
							new DescriptionAttribute(SR.GetString("TileSeries_TileImagery_Property")),
							new DisplayNameAttribute("TileImagery")
							);
						builder.AddCustomAttributes(tileSeries, "ClippingFillRule"
							,
							new DescriptionAttribute(SR.GetString("TileSeries_ClippingFillRule_Property")),
							new DisplayNameAttribute("ClippingFillRule")
							);

				// This imagery type describes eight properties: the server URI, three
				// credential-related properties, the public flag, the token timeout, the token
				// endpoint and the referer URI.
				Type arcGISOnlineMapImagery = map.GetType("Synetors.Controls.Maps.ArcGISOnlineMapImagery");
				builder.AddCustomAttributes(
					arcGISOnlineMapImagery,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(arcGISOnlineMapImagery, "MapServerUri"
							,
							new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_MapServerUri_Property")),
							new DisplayNameAttribute("MapServerUri")
							);
						builder.AddCustomAttributes(arcGISOnlineMapImagery, "UserName"
							,
							new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_UserName_Property")),
							new DisplayNameAttribute("UserName")
							);
						// As with every other property in this table, only descriptive attributes
						// are attached here; no value is stored.
						builder.AddCustomAttributes(arcGISOnlineMapImagery, "Password"
							,
							new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_Password_Property")),
							new DisplayNameAttribute("Password")
							);
						builder.AddCustomAttributes(arcGISOnlineMapImagery, "UserToken"
							,
							new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_UserToken_Property")),
							new DisplayNameAttribute("UserToken")
							);
						builder.AddCustomAttributes(arcGISOnlineMapImagery, "IsMapPublic"
							,
							new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_IsMapPublic_Property")),
							new DisplayNameAttribute("IsMapPublic")
							);
						builder.AddCustomAttributes(arcGISOnlineMapImagery, "DefaultTokenTimeout"
							,
							new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_DefaultTokenTimeout_Property")),
							new DisplayNameAttribute("DefaultTokenTimeout")
							);
						builder.AddCustomAttributes(arcGISOnlineMapImagery, "TokenGenerationEndPoint"
							,
							new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_TokenGenerationEndPoint_Property")),
							new DisplayNameAttribute("TokenGenerationEndPoint")
							);
						builder.AddCustomAttributes(arcGISOnlineMapImagery, "RefererUri"
							,
							new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_RefererUri_Property")),
							new DisplayNameAttribute("RefererUri")
							);

				// The tile series view is only marked not browsable.
				Type tileSeriesView = map.GetType("Synetors.Controls.Charts.TileSeriesView");
				builder.AddCustomAttributes(
					tileSeriesView,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

				// The response type and the resource set type each describe one collection
				// property: ResourceSets on the response and Resources on the set.
				Type bingResponse = map.GetType("Synetors.Controls.Maps.BingResponse");
				builder.AddCustomAttributes(
					bingResponse,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(bingResponse, "ResourceSets"
							,
							new DescriptionAttribute(SR.GetString("BingResponse_ResourceSets_Property")),
							new DisplayNameAttribute("ResourceSets")
							);

				Type bingResourceSet = map.GetType("Synetors.Controls.Maps.BingResourceSet");
				builder.AddCustomAttributes(
					bingResourceSet,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(bingResourceSet, "Resources"
							,
							new DescriptionAttribute(SR.GetString("BingResourceSet_Resources_Property")),
							new DisplayNameAttribute("Resources")
							);

				// The metadata type describes ImageUrl and ImageUrlSubdomains, the last
				// per-property entries registered before the helper runs.
				Type imageryMetadata = map.GetType("Synetors.Controls.Maps.ImageryMetadata");
				builder.AddCustomAttributes(
					imageryMetadata,
					new ToolboxBrowsableAttribute((!isDesignTimeRuntime && !string.IsNullOrEmpty("")))
				);

						builder.AddCustomAttributes(imageryMetadata, "ImageUrl"
							,
							new DescriptionAttribute(SR.GetString("ImageryMetadata_ImageUrl_Property")),
							new DisplayNameAttribute("ImageUrl")
							);
						builder.AddCustomAttributes(imageryMetadata, "ImageUrlSubdomains"
							,
							new DescriptionAttribute(SR.GetString("ImageryMetadata_ImageUrlSubdomains_Property")),
							new DisplayNameAttribute("ImageUrlSubdomains")
							);

				// This call adds the Series new-item types to the same builder after all the
				// registrations above, so the table created on the next line contains them as
				// well.
				AddCustomAttributes(builder);
				// CreateTable turns everything accumulated in the builder into the table returned
				// to the host. Because a new builder is made on each read, each read returns a
				// separately built table.
				return builder.CreateTable();
            }
        }
    }
}
