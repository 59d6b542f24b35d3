/*
 * Supplies design-time metadata for the geographic map control and the series, imagery, shapefile,
 * triangulation and style types around it, through the designer's IProvideAttributeTable contract.
 * Reading the AttributeTable property first checks whether the host process is devenv.exe, then
 * finds the runtime assembly through TriangulationSource and calls into Utility. It then resolves
 * each type by full name and feeds one AttributeTableBuilder with toolbox visibility, a category,
 * descriptions and display names. The private helper adds the item types offered for the map's
 * Series member, and the builder is turned into the returned table. Nothing is cached, so every
 * read repeats the whole sequence.
 */
using System;
using System.ComponentModel;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Description;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Policy;
using Microsoft.Windows.Design.Interaction;
using Synetors.Controls; using Synetors.Controls.Charts; using Synetors.Controls.Charts.Analytics; using Synetors.Controls.Gauges; using Synetors.Controls.Gauges.Analytics; using Synetors.Controls.Grids; using Synetors.Controls.Grids.Analytics; using Synetors.Controls.Interactions; using Synetors.Controls.Interactions.Analytics; using Synetors.Controls.Layouts; using Synetors.Controls.Layouts.Analytics; using Synetors.Controls.Maps; using Synetors.Controls.Maps.Analytics; using Synetors.Controls.Menus; using Synetors.Controls.Menus.Analytics; using Synetors.Controls.Ribbon; using Synetors.Controls.Ribbon.Analytics; using Synetors.Controls.Schedules; using Synetors.Controls.Schedules.Analytics; using Synetors.Controls.Splitter; using Synetors.Controls.Splitter.Analytics;using Synetors.Shared;
using System.Windows;

namespace Synetors.Controls.Maps.XamGeographicMapDesign
{
    /// <summary>
    /// Implements IProvideAttributeTable, the designer extensibility contract through which a
    /// design tool asks a metadata assembly for attributes to layer onto runtime types. Because of
    /// this, none of the descriptions, display names or toolbox settings below need to be declared
    /// on the runtime types themselves. The class holds no fields. All working state lives in
    /// locals of the AttributeTable getter, and the private helper receives the same builder as a
    /// parameter rather than through the instance.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Adds the one entry that names its types with compile-time typeof references instead of a
        /// by-name lookup in the assembly. It is private and is called only at the end of the
        /// AttributeTable getter, after every name-based registration, with the builder that getter
        /// created. Calling it with any other builder would put the Series entry into a table that
        /// is never returned.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // Attaches a NewItemTypesAttribute to the map's Series member, listing eight series
            // types in the order given in the array. A designer collection editor can read this
            // attribute when offering types for a new item. Making another series type available
            // there means adding its typeof to this array. Registering the type by name in the
            // getter does not put it on this list.
            builder.AddCustomAttributes(typeof(XamGeographicMap), "Series", new Attribute[] { new NewItemTypesAttribute(new Type[] { typeof(GeographicPolylineSeries), typeof(GeographicScatterAreaSeries), typeof(GeographicShapeSeries), typeof(GeographicShapeControlSeries), typeof(GeographicSymbolSeries), typeof(GeographicContourLineSeries), typeof(GeographicTileSeries), typeof(GeographicHighDensityScatterSeries) }) });
        }
    
        /// <summary>
        /// Builds and returns the attribute table each time it is read. The steps run in a fixed
        /// order: detect the host, create the builder, find the runtime assembly and call
        /// Utility.SendWebRequest. Then it registers the map and each related type in turn, adds
        /// the Series item types, and calls CreateTable. No result is stored between reads, so a
        /// designer that reads the property more than once runs all of these steps again, including
        /// both Utility calls.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // Compares the running executable's main module file name with devenv.exe using
                // string.Equals, which is ordinal and case-sensitive. A process whose module is
                // devenv.exe gives true. Any other host gives false, and so does the same name in
                // different casing, such as DEVENV.EXE. The value is computed once here and then
                // feeds every ToolboxBrowsableAttribute in the getter.
                bool isInVisualStudio = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                
                // One builder collects every attribute for every type handled in this getter,
                // including the Series entry added by the helper. Any registration has to be made
                // before the final CreateTable call to be part of the returned table.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                
                // TriangulationSource is referenced by typeof only to reach the assembly that
                // defines it. The same variable is then reused for each type looked up by name, so
                // at any point it holds the type currently being registered. That is also the type
                // the Utility.AddTelemetryAttributes calls receive.
                Type type = typeof(TriangulationSource);
                // Every later lookup uses this single assembly, for names in the Charts namespace
                // as well as the Maps namespace. So every type registered by name below has to be
                // defined in the same assembly as TriangulationSource. Assembly.GetType with a
                // plain name returns null when the assembly has no type by that exact full name.
                // The strings below therefore have to match the runtime type names exactly, and a
                // rename there must be repeated here.
                System.Reflection.Assembly assembly = type.Assembly;

        // Wraps the runtime assembly and the label Read attributes in a RequestData and passes it
        // to Utility.SendWebRequest before any type is registered. It runs on every read of
        // AttributeTable. What it sends and how it handles failure are decided inside Utility.
        // There is no try block here, so an exception thrown from that call leaves the getter
        // before any table is built.
        Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));
		
                // The map type is fetched by its full name from the assembly found above. The
                // helper at the end of the getter names the map through typeof instead. Both
                // routes have to refer to the same class for the Series entry and these property
                // entries to apply to one type.
                type = assembly.GetType("Synetors.Controls.Maps.XamGeographicMap");

                // Decides whether the map appears in the toolbox and under which category. The
                // browsable flag is an OR. Inside devenv.exe it is true whatever the resource
                // string holds. In any other host it is true only when SR.GetString returns a
                // non-empty string for the XamGeographicMapAssetLibrary key. For example, outside
                // devenv.exe with that key resolving to an empty string, the map is not browsable,
                // and the category attribute receives that same empty value.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(isInVisualStudio || !string.IsNullOrEmpty(SR.GetString("XamGeographicMapAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("XamGeographicMapAssetLibrary")));

                // Hands the builder and the map type to Utility.AddTelemetryAttributes so it can
                // add its own entries for this type. Only the map and, later, XamGeographicMapView
                // are passed to this call, which is why it appears twice in the getter.
                Utility.AddTelemetryAttributes(builder, type);

                // Each map member gets three attributes. The first is a localized description read
                // under the key pattern XamGeographicMap_Member_Property. The second is a display
                // name equal to the member name. The third is a CategoryAttributeAnalytics built
                // from the XamGeographicMap_Properties string, the assembly and the literal
                // XamGeographicMap. All eight map members share that category. The types after the
                // map get only a description and a display name, so this table sets no category
                // for their members.
                builder.AddCustomAttributes(type, "WorldRect", new DescriptionAttribute(SR.GetString("XamGeographicMap_WorldRect_Property")), new DisplayNameAttribute("WorldRect"), new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), assembly, "XamGeographicMap"));
                // BackgroundContent follows the same three-attribute pattern. A new map member
                // added here needs all three, including the category constructed with the same
                // string, assembly and literal, to be grouped with the others.
                builder.AddCustomAttributes(type, "BackgroundContent", new DescriptionAttribute(SR.GetString("XamGeographicMap_BackgroundContent_Property")), new DisplayNameAttribute("BackgroundContent"), new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), assembly, "XamGeographicMap"));
                builder.AddCustomAttributes(type, "XAxis", new DescriptionAttribute(SR.GetString("XamGeographicMap_XAxis_Property")), new DisplayNameAttribute("XAxis"), new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), assembly, "XamGeographicMap"));
                builder.AddCustomAttributes(type, "YAxis", new DescriptionAttribute(SR.GetString("XamGeographicMap_YAxis_Property")), new DisplayNameAttribute("YAxis"), new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), assembly, "XamGeographicMap"));
                // Actual-prefixed members such as ActualWorldRect and ActualWindowScale are
                // registered exactly like their settable counterparts. Nothing in this table marks
                // them as read-only.
                builder.AddCustomAttributes(type, "ActualWorldRect", new DescriptionAttribute(SR.GetString("XamGeographicMap_ActualWorldRect_Property")), new DisplayNameAttribute("ActualWorldRect"), new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), assembly, "XamGeographicMap"));
                builder.AddCustomAttributes(type, "Zoomable", new DescriptionAttribute(SR.GetString("XamGeographicMap_Zoomable_Property")), new DisplayNameAttribute("Zoomable"), new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), assembly, "XamGeographicMap"));
                // WindowScale and ActualWindowScale each look up their own resource key, so their
                // descriptions can differ even though they share the category.
                builder.AddCustomAttributes(type, "WindowScale", new DescriptionAttribute(SR.GetString("XamGeographicMap_WindowScale_Property")), new DisplayNameAttribute("WindowScale"), new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), assembly, "XamGeographicMap"));
                builder.AddCustomAttributes(type, "ActualWindowScale", new DescriptionAttribute(SR.GetString("XamGeographicMap_ActualWindowScale_Property")), new DisplayNameAttribute("ActualWindowScale"), new CategoryAttributeAnalytics(SR.GetString("XamGeographicMap_Properties"), assembly, "XamGeographicMap"));

                // From here on each block has the same shape. It resolves the type by full name
                // into the shared variable, sets its toolbox visibility, and then attaches a
                // description and display name to each listed member. XYTriangulatingSeries sits
                // in the Charts namespace yet is looked up in the same assembly as the map.
                type = assembly.GetType("Synetors.Controls.Charts.XYTriangulatingSeries");

                // The types after the map use a different visibility expression from the map's.
                // The host flag is negated and joined with && to a string-emptiness test, and no
                // ToolboxCategoryAttribute is added. Inside devenv.exe the negated flag alone
                // makes the && false, so none of these types is browsable there. The same
                // expression is copied for every type below, so changing how they appear in the
                // toolbox means editing each copy.
                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                // The description text comes from SR.GetString with the key
                // TypeName_MemberName_Property, and the display name is the member name as a
                // literal. AttributeTableBuilder matches the member by the string in its second
                // argument. All three strings must therefore change together when a runtime
                // property is renamed.
                builder.AddCustomAttributes(type, "XMemberPath", new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_XMemberPath_Property")), new DisplayNameAttribute("XMemberPath"));
                builder.AddCustomAttributes(type, "YMemberPath", new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_YMemberPath_Property")), new DisplayNameAttribute("YMemberPath"));
                builder.AddCustomAttributes(type, "XAxis", new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_XAxis_Property")), new DisplayNameAttribute("XAxis"));
                builder.AddCustomAttributes(type, "YAxis", new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_YAxis_Property")), new DisplayNameAttribute("YAxis"));
                builder.AddCustomAttributes(type, "TrianglesSource", new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_TrianglesSource_Property")), new DisplayNameAttribute("TrianglesSource"));
                // The three vertex path members are registered one by one with keys ending in 1, 2
                // and 3. The same trio appears again for GeographicXYTriangulatingSeries with that
                // type's own keys.
                builder.AddCustomAttributes(type, "TriangleVertexMemberPath1", new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath1_Property")), new DisplayNameAttribute("TriangleVertexMemberPath1"));
                builder.AddCustomAttributes(type, "TriangleVertexMemberPath2", new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath2_Property")), new DisplayNameAttribute("TriangleVertexMemberPath2"));
                builder.AddCustomAttributes(type, "TriangleVertexMemberPath3", new DescriptionAttribute(SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath3_Property")), new DisplayNameAttribute("TriangleVertexMemberPath3"));
                                
                // ShapeSeriesBase gets six members. Its XAxis and YAxis keys are prefixed with
                // ShapeSeriesBase, so their descriptions are read separately from the map's and
                // the triangulating series' entries even though the display names match.
                type = assembly.GetType("Synetors.Controls.Charts.ShapeSeriesBase");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "XAxis", new DescriptionAttribute(SR.GetString("ShapeSeriesBase_XAxis_Property")), new DisplayNameAttribute("XAxis"));
                builder.AddCustomAttributes(type, "YAxis", new DescriptionAttribute(SR.GetString("ShapeSeriesBase_YAxis_Property")), new DisplayNameAttribute("YAxis"));
                builder.AddCustomAttributes(type, "ShapeMemberPath", new DescriptionAttribute(SR.GetString("ShapeSeriesBase_ShapeMemberPath_Property")), new DisplayNameAttribute("ShapeMemberPath"));
                builder.AddCustomAttributes(type, "FillScale", new DescriptionAttribute(SR.GetString("ShapeSeriesBase_FillScale_Property")), new DisplayNameAttribute("FillScale"));
                builder.AddCustomAttributes(type, "FillMemberPath", new DescriptionAttribute(SR.GetString("ShapeSeriesBase_FillMemberPath_Property")), new DisplayNameAttribute("FillMemberPath"));
                builder.AddCustomAttributes(type, "ShapeFilterResolution", new DescriptionAttribute(SR.GetString("ShapeSeriesBase_ShapeFilterResolution_Property")), new DisplayNameAttribute("ShapeFilterResolution"));
                                
                // ShapeControl gets a single member entry, Data, alongside the shared visibility
                // setting.
                type = assembly.GetType("Synetors.Controls.Charts.ShapeControl");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Data", new DescriptionAttribute(SR.GetString("ShapeControl_Data_Property")), new DisplayNameAttribute("Data"));
                                
                // ShapefileConverter gets five members. Count and IsReadOnly are registered the
                // same way as the source members, each with a key under this type's name.
                type = assembly.GetType("Synetors.Controls.Maps.ShapefileConverter");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "WorldRect", new DescriptionAttribute(SR.GetString("ShapefileConverter_WorldRect_Property")), new DisplayNameAttribute("WorldRect"));
                builder.AddCustomAttributes(type, "ShapefileSource", new DescriptionAttribute(SR.GetString("ShapefileConverter_ShapefileSource_Property")), new DisplayNameAttribute("ShapefileSource"));
                builder.AddCustomAttributes(type, "DatabaseSource", new DescriptionAttribute(SR.GetString("ShapefileConverter_DatabaseSource_Property")), new DisplayNameAttribute("DatabaseSource"));
                builder.AddCustomAttributes(type, "Count", new DescriptionAttribute(SR.GetString("ShapefileConverter_Count_Property")), new DisplayNameAttribute("Count"));
                builder.AddCustomAttributes(type, "IsReadOnly", new DescriptionAttribute(SR.GetString("ShapefileConverter_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
                                
                // PolylineSeries and several later series register ShapeStyleSelector and
                // ShapeStyle with keys prefixed by their own type name, so each type can carry its
                // own description text for the same member names.
                type = assembly.GetType("Synetors.Controls.Charts.PolylineSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ShapeStyleSelector", new DescriptionAttribute(SR.GetString("PolylineSeries_ShapeStyleSelector_Property")), new DisplayNameAttribute("ShapeStyleSelector"));
                builder.AddCustomAttributes(type, "ShapeStyle", new DescriptionAttribute(SR.GetString("PolylineSeries_ShapeStyle_Property")), new DisplayNameAttribute("ShapeStyle"));
                                
                // Only the vertical scaler gets member entries. Its horizontal counterpart further
                // down is registered for toolbox visibility alone.
                type = assembly.GetType("Synetors.Controls.Maps.SphericalMercatorVerticalScaler");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "MaximumValue", new DescriptionAttribute(SR.GetString("SphericalMercatorVerticalScaler_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"));
                builder.AddCustomAttributes(type, "MinimumValue", new DescriptionAttribute(SR.GetString("SphericalMercatorVerticalScaler_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"));
                                
                // ShapefileRecord gets Fields and Points. ShapefileRecordFields is registered
                // separately further down with Keys and Count.
                type = assembly.GetType("Synetors.Controls.Maps.ShapefileRecord");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Fields", new DescriptionAttribute(SR.GetString("ShapefileRecord_Fields_Property")), new DisplayNameAttribute("Fields"));
                builder.AddCustomAttributes(type, "Points", new DescriptionAttribute(SR.GetString("ShapefileRecord_Points_Property")), new DisplayNameAttribute("Points"));
                                
                // GeographicShapeSeries gets six marker members and the shape style pair. The
                // ShapeMemberPath and ShapeFilterResolution entries are registered under
                // GeographicShapeSeriesBase further down rather than here.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicShapeSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "MarkerTemplate", new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerTemplate_Property")), new DisplayNameAttribute("MarkerTemplate"));
                builder.AddCustomAttributes(type, "MarkerType", new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerType_Property")), new DisplayNameAttribute("MarkerType"));
                builder.AddCustomAttributes(type, "MarkerBrush", new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerBrush_Property")), new DisplayNameAttribute("MarkerBrush"));
                builder.AddCustomAttributes(type, "MarkerOutline", new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerOutline_Property")), new DisplayNameAttribute("MarkerOutline"));
                builder.AddCustomAttributes(type, "MarkerStyle", new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerStyle_Property")), new DisplayNameAttribute("MarkerStyle"));
                builder.AddCustomAttributes(type, "MarkerCollisionAvoidance", new DescriptionAttribute(SR.GetString("GeographicShapeSeries_MarkerCollisionAvoidance_Property")), new DisplayNameAttribute("MarkerCollisionAvoidance"));
                builder.AddCustomAttributes(type, "ShapeStyleSelector", new DescriptionAttribute(SR.GetString("GeographicShapeSeries_ShapeStyleSelector_Property")), new DisplayNameAttribute("ShapeStyleSelector"));
                builder.AddCustomAttributes(type, "ShapeStyle", new DescriptionAttribute(SR.GetString("GeographicShapeSeries_ShapeStyle_Property")), new DisplayNameAttribute("ShapeStyle"));
                
                // OpenStreetMapImagery only has its toolbox visibility set. No member descriptions
                // are registered for it, so this table provides no inspector text for its members.
                type = assembly.GetType("Synetors.Controls.Maps.OpenStreetMapImagery");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                // EqualToConditionalStyleRule gets ComparisonValue. StyleToApply is registered
                // under ConditionalStyleRule, and ValueMemberPath under
                // PropertyValueConditionalStyleRule, each under its own type's key.
                type = assembly.GetType("Synetors.Controls.Charts.EqualToConditionalStyleRule");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ComparisonValue", new DescriptionAttribute(SR.GetString("EqualToConditionalStyleRule_ComparisonValue_Property")), new DisplayNameAttribute("ComparisonValue"));
                
                // ShapeSeries is the only type in the getter whose Actual-prefixed marker members
                // (ActualMarkerTemplate, ActualMarkerBrush and ActualMarkerOutline) get
                // descriptions. GeographicShapeSeries above registers only the marker members
                // without that prefix.
                type = assembly.GetType("Synetors.Controls.Charts.ShapeSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "MarkerTemplate", new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerTemplate_Property")), new DisplayNameAttribute("MarkerTemplate"));
                builder.AddCustomAttributes(type, "MarkerType", new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerType_Property")), new DisplayNameAttribute("MarkerType"));
                builder.AddCustomAttributes(type, "ActualMarkerTemplate", new DescriptionAttribute(SR.GetString("ShapeSeries_ActualMarkerTemplate_Property")), new DisplayNameAttribute("ActualMarkerTemplate"));
                builder.AddCustomAttributes(type, "MarkerBrush", new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerBrush_Property")), new DisplayNameAttribute("MarkerBrush"));
                builder.AddCustomAttributes(type, "ActualMarkerBrush", new DescriptionAttribute(SR.GetString("ShapeSeries_ActualMarkerBrush_Property")), new DisplayNameAttribute("ActualMarkerBrush"));
                builder.AddCustomAttributes(type, "MarkerOutline", new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerOutline_Property")), new DisplayNameAttribute("MarkerOutline"));
                builder.AddCustomAttributes(type, "ActualMarkerOutline", new DescriptionAttribute(SR.GetString("ShapeSeries_ActualMarkerOutline_Property")), new DisplayNameAttribute("ActualMarkerOutline"));
                builder.AddCustomAttributes(type, "MarkerStyle", new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerStyle_Property")), new DisplayNameAttribute("MarkerStyle"));
                builder.AddCustomAttributes(type, "MarkerCollisionAvoidance", new DescriptionAttribute(SR.GetString("ShapeSeries_MarkerCollisionAvoidance_Property")), new DisplayNameAttribute("MarkerCollisionAvoidance"));
                builder.AddCustomAttributes(type, "ShapeStyleSelector", new DescriptionAttribute(SR.GetString("ShapeSeries_ShapeStyleSelector_Property")), new DisplayNameAttribute("ShapeStyleSelector"));
                builder.AddCustomAttributes(type, "ShapeStyle", new DescriptionAttribute(SR.GetString("ShapeSeries_ShapeStyle_Property")), new DisplayNameAttribute("ShapeStyle"));
                
                // XamGeographicMapView gets the same negated visibility expression as the other
                // non-map types rather than the map's asset-library condition, and it has no
                // member entries.
                type = assembly.GetType("Synetors.Controls.Maps.XamGeographicMapView");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

        // This is the second and last call to Utility.AddTelemetryAttributes, made while the
        // shared variable holds XamGeographicMapView. The call reads that variable at the moment
        // it runs. Moving it below the next GetType would hand ContourLineSeries to Utility
        // instead.
        Utility.AddTelemetryAttributes(builder, type);

                // ContourLineSeries registers ValueMemberPath, FillScale and ValueResolver.
                // GeographicContourLineSeries further down registers the same three members with
                // keys under its own type name.
                type = assembly.GetType("Synetors.Controls.Charts.ContourLineSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ValueMemberPath", new DescriptionAttribute(SR.GetString("ContourLineSeries_ValueMemberPath_Property")), new DisplayNameAttribute("ValueMemberPath"));
                builder.AddCustomAttributes(type, "FillScale", new DescriptionAttribute(SR.GetString("ContourLineSeries_FillScale_Property")), new DisplayNameAttribute("FillScale"));
                builder.AddCustomAttributes(type, "ValueResolver", new DescriptionAttribute(SR.GetString("ContourLineSeries_ValueResolver_Property")), new DisplayNameAttribute("ValueResolver"));
                
                // The horizontal scaler, ColorScale and ColorCollectionConverter that follow are
                // registered for toolbox visibility only, with no member entries.
                type = assembly.GetType("Synetors.Controls.Maps.SphericalMercatorHorizontalScaler");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                type = assembly.GetType("Synetors.Controls.Charts.ColorScale");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                type = assembly.GetType("Synetors.Controls.Charts.ColorCollectionConverter");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                // ConditionalStyleRule gets StyleToApply, and ConditionalStyleSelector next gets
                // Rules. The other rule types elsewhere in the getter get only their own extra
                // member.
                type = assembly.GetType("Synetors.Controls.Charts.ConditionalStyleRule");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "StyleToApply", new DescriptionAttribute(SR.GetString("ConditionalStyleRule_StyleToApply_Property")), new DisplayNameAttribute("StyleToApply"));
                                
                type = assembly.GetType("Synetors.Controls.Charts.ConditionalStyleSelector");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Rules", new DescriptionAttribute(SR.GetString("ConditionalStyleSelector_Rules_Property")), new DisplayNameAttribute("Rules"));
                
                // The backtick-1 suffix is the CLR name of a generic type with one type parameter.
                // Assembly.GetType therefore returns the open generic definition, and the
                // attributes apply to that definition. The same name written without the suffix
                // would not match this type.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicMapSeriesHost`1");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                // This key, GeographicMapSeriesHost`1_VisibleFromScale_Property, is reused for
                // VisibleFromScale on five other types below. Editing its resource text changes
                // the description for all six registrations.
                builder.AddCustomAttributes(type, "VisibleFromScale", new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")), new DisplayNameAttribute("VisibleFromScale"));
                                
                // GeographicXYTriangulatingSeries registers the triangle members under its own
                // keys, plus longitude and latitude paths.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicXYTriangulatingSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "TrianglesSource", new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TrianglesSource_Property")), new DisplayNameAttribute("TrianglesSource"));
                builder.AddCustomAttributes(type, "TriangleVertexMemberPath1", new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath1_Property")), new DisplayNameAttribute("TriangleVertexMemberPath1"));
                builder.AddCustomAttributes(type, "TriangleVertexMemberPath2", new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath2_Property")), new DisplayNameAttribute("TriangleVertexMemberPath2"));
                builder.AddCustomAttributes(type, "TriangleVertexMemberPath3", new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath3_Property")), new DisplayNameAttribute("TriangleVertexMemberPath3"));
                builder.AddCustomAttributes(type, "LongitudeMemberPath", new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_LongitudeMemberPath_Property")), new DisplayNameAttribute("LongitudeMemberPath"));
                builder.AddCustomAttributes(type, "LatitudeMemberPath", new DescriptionAttribute(SR.GetString("GeographicXYTriangulatingSeries_LatitudeMemberPath_Property")), new DisplayNameAttribute("LatitudeMemberPath"));
                // VisibleFromScale is attached directly to this type as well. It reuses the host's
                // resource key instead of a key under this type's name, so the description matches
                // the host entry word for word.
                builder.AddCustomAttributes(type, "VisibleFromScale", new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")), new DisplayNameAttribute("VisibleFromScale"));
                                
                // Header gets four members. XYMin and XYMax are used unchanged as display names,
                // like every other member name in the getter.
                type = assembly.GetType("Synetors.Controls.Maps.Header");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ShapeType", new DescriptionAttribute(SR.GetString("Header_ShapeType_Property")), new DisplayNameAttribute("ShapeType"));
                builder.AddCustomAttributes(type, "Bounds", new DescriptionAttribute(SR.GetString("Header_Bounds_Property")), new DisplayNameAttribute("Bounds"));
                builder.AddCustomAttributes(type, "XYMin", new DescriptionAttribute(SR.GetString("Header_XYMin_Property")), new DisplayNameAttribute("XYMin"));
                builder.AddCustomAttributes(type, "XYMax", new DescriptionAttribute(SR.GetString("Header_XYMax_Property")), new DisplayNameAttribute("XYMax"));
                                
                type = assembly.GetType("Synetors.Controls.Charts.ShapeSeriesViewBase");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                // TriangulationSource was first reached by typeof to find the assembly. Here it is
                // looked up again by name so that its attributes are added the same way as the
                // rest.
                type = assembly.GetType("Synetors.Controls.Charts.TriangulationSource");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Points", new DescriptionAttribute(SR.GetString("TriangulationSource_Points_Property")), new DisplayNameAttribute("Points"));
                builder.AddCustomAttributes(type, "Triangles", new DescriptionAttribute(SR.GetString("TriangulationSource_Triangles_Property")), new DisplayNameAttribute("Triangles"));
                                
                // PropertyValueConditionalStyleRule gets one member, ValueMemberPath, under a key
                // with its own type name. ContourLineSeries registers a member with the same name
                // under a different key.
                type = assembly.GetType("Synetors.Controls.Charts.PropertyValueConditionalStyleRule");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ValueMemberPath", new DescriptionAttribute(SR.GetString("PropertyValueConditionalStyleRule_ValueMemberPath_Property")), new DisplayNameAttribute("ValueMemberPath"));
                                
                // GeographicSymbolSeries gets latitude and longitude paths, marker members and
                // MaximumMarkers. Unlike GeographicShapeSeries it has no MarkerStyle entry in this
                // table.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicSymbolSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "LatitudeMemberPath", new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_LatitudeMemberPath_Property")), new DisplayNameAttribute("LatitudeMemberPath"));
                builder.AddCustomAttributes(type, "LongitudeMemberPath", new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_LongitudeMemberPath_Property")), new DisplayNameAttribute("LongitudeMemberPath"));
                builder.AddCustomAttributes(type, "MarkerType", new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerType_Property")), new DisplayNameAttribute("MarkerType"));
                builder.AddCustomAttributes(type, "MarkerTemplate", new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerTemplate_Property")), new DisplayNameAttribute("MarkerTemplate"));
                builder.AddCustomAttributes(type, "MarkerBrush", new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerBrush_Property")), new DisplayNameAttribute("MarkerBrush"));
                builder.AddCustomAttributes(type, "MarkerOutline", new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerOutline_Property")), new DisplayNameAttribute("MarkerOutline"));
                builder.AddCustomAttributes(type, "MaximumMarkers", new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MaximumMarkers_Property")), new DisplayNameAttribute("MaximumMarkers"));
                builder.AddCustomAttributes(type, "MarkerCollisionAvoidance", new DescriptionAttribute(SR.GetString("GeographicSymbolSeries_MarkerCollisionAvoidance_Property")), new DisplayNameAttribute("MarkerCollisionAvoidance"));
                // Third use of the shared host key for VisibleFromScale, so this description
                // follows the host's resource text.
                builder.AddCustomAttributes(type, "VisibleFromScale", new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")), new DisplayNameAttribute("VisibleFromScale"));
                                
                // ContourValueResolver is registered for toolbox visibility only.
                // LinearContourValueResolver further down adds a ValueCount entry.
                type = assembly.GetType("Synetors.Controls.Charts.ContourValueResolver");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                // ScatterAreaSeries registers ColorScale and ColorMemberPath.
                // GeographicScatterAreaSeries further down registers the same pair in reverse
                // order, each under its own keys.
                type = assembly.GetType("Synetors.Controls.Charts.ScatterAreaSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ColorScale", new DescriptionAttribute(SR.GetString("ScatterAreaSeries_ColorScale_Property")), new DisplayNameAttribute("ColorScale"));
                builder.AddCustomAttributes(type, "ColorMemberPath", new DescriptionAttribute(SR.GetString("ScatterAreaSeries_ColorMemberPath_Property")), new DisplayNameAttribute("ColorMemberPath"));
                                
                // BingMapsMapImagery gets eleven members. These include settable members and their
                // Actual-prefixed counterparts (ActualTilePath, ActualSubDomains and
                // ActualBingImageryRestUri), each with a key under this type's name.
                type = assembly.GetType("Synetors.Controls.Maps.BingMapsMapImagery");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "TilePath", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_TilePath_Property")), new DisplayNameAttribute("TilePath"));
                builder.AddCustomAttributes(type, "SubDomains", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_SubDomains_Property")), new DisplayNameAttribute("SubDomains"));
                builder.AddCustomAttributes(type, "CultureName", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_CultureName_Property")), new DisplayNameAttribute("CultureName"));
                builder.AddCustomAttributes(type, "IsInitialized", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_IsInitialized_Property")), new DisplayNameAttribute("IsInitialized"));
                builder.AddCustomAttributes(type, "IsDeferredLoad", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_IsDeferredLoad_Property")), new DisplayNameAttribute("IsDeferredLoad"));
                builder.AddCustomAttributes(type, "ActualTilePath", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualTilePath_Property")), new DisplayNameAttribute("ActualTilePath"));
                builder.AddCustomAttributes(type, "ActualSubDomains", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualSubDomains_Property")), new DisplayNameAttribute("ActualSubDomains"));
                builder.AddCustomAttributes(type, "BingImageryRestUri", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_BingImageryRestUri_Property")), new DisplayNameAttribute("BingImageryRestUri"));
                // ApiKey receives only a description and a display name. The table holds no value
                // for it, only inspector text.
                builder.AddCustomAttributes(type, "ApiKey", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ApiKey_Property")), new DisplayNameAttribute("ApiKey"));
                builder.AddCustomAttributes(type, "ImageryStyle", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ImageryStyle_Property")), new DisplayNameAttribute("ImageryStyle"));
                builder.AddCustomAttributes(type, "ActualBingImageryRestUri", new DescriptionAttribute(SR.GetString("BingMapsMapImagery_ActualBingImageryRestUri_Property")), new DisplayNameAttribute("ActualBingImageryRestUri"));
                                
                // GeographicMapImagery gets three members: WindowRect, GeographicMap and
                // DeferralHandler.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicMapImagery");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "WindowRect", new DescriptionAttribute(SR.GetString("GeographicMapImagery_WindowRect_Property")), new DisplayNameAttribute("WindowRect"));
                builder.AddCustomAttributes(type, "GeographicMap", new DescriptionAttribute(SR.GetString("GeographicMapImagery_GeographicMap_Property")), new DisplayNameAttribute("GeographicMap"));
                builder.AddCustomAttributes(type, "DeferralHandler", new DescriptionAttribute(SR.GetString("GeographicMapImagery_DeferralHandler_Property")), new DisplayNameAttribute("DeferralHandler"));
                                
                // GeographicContourLineSeries repeats the contour trio with keys under its own
                // type name. No VisibleFromScale entry is added here.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicContourLineSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ValueMemberPath", new DescriptionAttribute(SR.GetString("GeographicContourLineSeries_ValueMemberPath_Property")), new DisplayNameAttribute("ValueMemberPath"));
                builder.AddCustomAttributes(type, "FillScale", new DescriptionAttribute(SR.GetString("GeographicContourLineSeries_FillScale_Property")), new DisplayNameAttribute("FillScale"));
                builder.AddCustomAttributes(type, "ValueResolver", new DescriptionAttribute(SR.GetString("GeographicContourLineSeries_ValueResolver_Property")), new DisplayNameAttribute("ValueResolver"));
                
                // LinearContourValueResolver gets one member entry, ValueCount.
                type = assembly.GetType("Synetors.Controls.Charts.LinearContourValueResolver");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ValueCount", new DescriptionAttribute(SR.GetString("LinearContourValueResolver_ValueCount_Property")), new DisplayNameAttribute("ValueCount"));
                                
                // PolylineSeriesView is registered for toolbox visibility only.
                type = assembly.GetType("Synetors.Controls.Charts.PolylineSeriesView");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                // CloudMadeMapImagery gets two members, Key and Parameter.
                type = assembly.GetType("Synetors.Controls.Maps.CloudMadeMapImagery");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Key", new DescriptionAttribute(SR.GetString("CloudMadeMapImagery_Key_Property")), new DisplayNameAttribute("Key"));
                builder.AddCustomAttributes(type, "Parameter", new DescriptionAttribute(SR.GetString("CloudMadeMapImagery_Parameter_Property")), new DisplayNameAttribute("Parameter"));
                                
                // GeographicShapeSeriesBase holds the ShapeMemberPath and ShapeFilterResolution
                // entries for the geographic shape types, plus VisibleFromScale.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicShapeSeriesBase");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ShapeMemberPath", new DescriptionAttribute(SR.GetString("GeographicShapeSeriesBase_ShapeMemberPath_Property")), new DisplayNameAttribute("ShapeMemberPath"));
                builder.AddCustomAttributes(type, "ShapeFilterResolution", new DescriptionAttribute(SR.GetString("GeographicShapeSeriesBase_ShapeFilterResolution_Property")), new DisplayNameAttribute("ShapeFilterResolution"));
                // Fourth use of the shared host key for VisibleFromScale.
                builder.AddCustomAttributes(type, "VisibleFromScale", new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")), new DisplayNameAttribute("VisibleFromScale"));
                                
                // CustomPaletteColorScale gets four members: the value bounds, Palette and
                // InterpolationMode.
                type = assembly.GetType("Synetors.Controls.Charts.CustomPaletteColorScale");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "MinimumValue", new DescriptionAttribute(SR.GetString("CustomPaletteColorScale_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"));
                builder.AddCustomAttributes(type, "MaximumValue", new DescriptionAttribute(SR.GetString("CustomPaletteColorScale_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"));
                builder.AddCustomAttributes(type, "Palette", new DescriptionAttribute(SR.GetString("CustomPaletteColorScale_Palette_Property")), new DisplayNameAttribute("Palette"));
                builder.AddCustomAttributes(type, "InterpolationMode", new DescriptionAttribute(SR.GetString("CustomPaletteColorScale_InterpolationMode_Property")), new DisplayNameAttribute("InterpolationMode"));
                                
                // TriangulationSourcePointRecord gets Point and Value.
                type = assembly.GetType("Synetors.Controls.Charts.TriangulationSourcePointRecord");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Point", new DescriptionAttribute(SR.GetString("TriangulationSourcePointRecord_Point_Property")), new DisplayNameAttribute("Point"));
                builder.AddCustomAttributes(type, "Value", new DescriptionAttribute(SR.GetString("TriangulationSourcePointRecord_Value_Property")), new DisplayNameAttribute("Value"));
                                
                // GeographicPolylineSeries gets the shape style pair under its own keys.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicPolylineSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ShapeStyleSelector", new DescriptionAttribute(SR.GetString("GeographicPolylineSeries_ShapeStyleSelector_Property")), new DisplayNameAttribute("ShapeStyleSelector"));
                builder.AddCustomAttributes(type, "ShapeStyle", new DescriptionAttribute(SR.GetString("GeographicPolylineSeries_ShapeStyle_Property")), new DisplayNameAttribute("ShapeStyle"));
                                
                // GeographicMapImageryView and the ShapeSeriesView after it are registered for
                // toolbox visibility only.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicMapImageryView");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                type = assembly.GetType("Synetors.Controls.Charts.ShapeSeriesView");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                // Triangle gets three members named V1 to V3. Each receives only a keyed
                // description and a matching display name.
                type = assembly.GetType("Synetors.Controls.Charts.Triangle");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "V1", new DescriptionAttribute(SR.GetString("Triangle_V1_Property")), new DisplayNameAttribute("V1"));
                builder.AddCustomAttributes(type, "V2", new DescriptionAttribute(SR.GetString("Triangle_V2_Property")), new DisplayNameAttribute("V2"));
                builder.AddCustomAttributes(type, "V3", new DescriptionAttribute(SR.GetString("Triangle_V3_Property")), new DisplayNameAttribute("V3"));
                                
                // ShapefileRecordFields gets Keys and Count under its own keys, separate from the
                // Count registered on ShapefileConverter.
                type = assembly.GetType("Synetors.Controls.Maps.ShapefileRecordFields");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Keys", new DescriptionAttribute(SR.GetString("ShapefileRecordFields_Keys_Property")), new DisplayNameAttribute("Keys"));
                builder.AddCustomAttributes(type, "Count", new DescriptionAttribute(SR.GetString("ShapefileRecordFields_Count_Property")), new DisplayNameAttribute("Count"));
                                
                // GeographicShapeControlSeries gets the shape style pair under its own keys.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicShapeControlSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ShapeStyleSelector", new DescriptionAttribute(SR.GetString("GeographicShapeControlSeries_ShapeStyleSelector_Property")), new DisplayNameAttribute("ShapeStyleSelector"));
                builder.AddCustomAttributes(type, "ShapeStyle", new DescriptionAttribute(SR.GetString("GeographicShapeControlSeries_ShapeStyle_Property")), new DisplayNameAttribute("ShapeStyle"));
                                
                // XBaseField is registered for toolbox visibility only.
                type = assembly.GetType("Synetors.Controls.Maps.XBaseField");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                // GeographicScatterAreaSeries lists ColorMemberPath before ColorScale, the reverse
                // of ScatterAreaSeries. Each uses keys under its own type name.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicScatterAreaSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ColorMemberPath", new DescriptionAttribute(SR.GetString("GeographicScatterAreaSeries_ColorMemberPath_Property")), new DisplayNameAttribute("ColorMemberPath"));
                builder.AddCustomAttributes(type, "ColorScale", new DescriptionAttribute(SR.GetString("GeographicScatterAreaSeries_ColorScale_Property")), new DisplayNameAttribute("ColorScale"));
                                
                // ItfConverter has a member named TriangulationSource. Here that string is a
                // member name on this type, not the TriangulationSource type used to find the
                // assembly.
                type = assembly.GetType("Synetors.Controls.Maps.ItfConverter");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Source", new DescriptionAttribute(SR.GetString("ItfConverter_Source_Property")), new DisplayNameAttribute("Source"));
                builder.AddCustomAttributes(type, "TriangulationSource", new DescriptionAttribute(SR.GetString("ItfConverter_TriangulationSource_Property")), new DisplayNameAttribute("TriangulationSource"));
                                
                // RandomFillStyleSelector gets Brushes, and RandomSelectStyleSelector further down
                // gets Styles.
                type = assembly.GetType("Synetors.Controls.Charts.RandomFillStyleSelector");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Brushes", new DescriptionAttribute(SR.GetString("RandomFillStyleSelector_Brushes_Property")), new DisplayNameAttribute("Brushes"));
                                
                // ShapeControlSeriesView is registered for toolbox visibility only.
                type = assembly.GetType("Synetors.Controls.Charts.ShapeControlSeriesView");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                type = assembly.GetType("Synetors.Controls.Charts.RandomSelectStyleSelector");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Styles", new DescriptionAttribute(SR.GetString("RandomSelectStyleSelector_Styles_Property")), new DisplayNameAttribute("Styles"));
                                
                // ShapeControlSeries gets the shape style pair under its own keys.
                type = assembly.GetType("Synetors.Controls.Charts.ShapeControlSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ShapeStyleSelector", new DescriptionAttribute(SR.GetString("ShapeControlSeries_ShapeStyleSelector_Property")), new DisplayNameAttribute("ShapeStyleSelector"));
                builder.AddCustomAttributes(type, "ShapeStyle", new DescriptionAttribute(SR.GetString("ShapeControlSeries_ShapeStyle_Property")), new DisplayNameAttribute("ShapeStyle"));
                                
                // ScatterAreaSeriesView is registered for toolbox visibility only.
                type = assembly.GetType("Synetors.Controls.Charts.ScatterAreaSeriesView");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                // TriangulationStatusEventArgs is handled like every other type, with the shared
                // visibility expression and a CurrentStatus description.
                type = assembly.GetType("Synetors.Controls.Charts.TriangulationStatusEventArgs");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "CurrentStatus", new DescriptionAttribute(SR.GetString("TriangulationStatusEventArgs_CurrentStatus_Property")), new DisplayNameAttribute("CurrentStatus"));
                                
                // GeographicHighDensityScatterSeries gets twelve members, the longest list in the
                // getter after GeographicProportionalSymbolSeries.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicHighDensityScatterSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "LatitudeMemberPath", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_LatitudeMemberPath_Property")), new DisplayNameAttribute("LatitudeMemberPath"));
                builder.AddCustomAttributes(type, "LongitudeMemberPath", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_LongitudeMemberPath_Property")), new DisplayNameAttribute("LongitudeMemberPath"));
                builder.AddCustomAttributes(type, "UseBruteForce", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_UseBruteForce_Property")), new DisplayNameAttribute("UseBruteForce"));
                builder.AddCustomAttributes(type, "ProgressiveLoad", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_ProgressiveLoad_Property")), new DisplayNameAttribute("ProgressiveLoad"));
                builder.AddCustomAttributes(type, "MouseOverEnabled", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_MouseOverEnabled_Property")), new DisplayNameAttribute("MouseOverEnabled"));
                builder.AddCustomAttributes(type, "HeatMinimum", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMinimum_Property")), new DisplayNameAttribute("HeatMinimum"));
                builder.AddCustomAttributes(type, "HeatMaximum", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMaximum_Property")), new DisplayNameAttribute("HeatMaximum"));
                builder.AddCustomAttributes(type, "HeatMinimumColor", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMinimumColor_Property")), new DisplayNameAttribute("HeatMinimumColor"));
                builder.AddCustomAttributes(type, "HeatMaximumColor", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_HeatMaximumColor_Property")), new DisplayNameAttribute("HeatMaximumColor"));
                builder.AddCustomAttributes(type, "PointExtent", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_PointExtent_Property")), new DisplayNameAttribute("PointExtent"));
                builder.AddCustomAttributes(type, "ProgressiveStatus", new DescriptionAttribute(SR.GetString("GeographicHighDensityScatterSeries_ProgressiveStatus_Property")), new DisplayNameAttribute("ProgressiveStatus"));
                // Fifth use of the shared host key for VisibleFromScale.
                builder.AddCustomAttributes(type, "VisibleFromScale", new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")), new DisplayNameAttribute("VisibleFromScale"));
                                
                // GeographicProportionalSymbolSeries gets thirteen members, covering radius, label
                // and fill paths and scales as well as the marker members.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicProportionalSymbolSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "LatitudeMemberPath", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LatitudeMemberPath_Property")), new DisplayNameAttribute("LatitudeMemberPath"));
                builder.AddCustomAttributes(type, "LongitudeMemberPath", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LongitudeMemberPath_Property")), new DisplayNameAttribute("LongitudeMemberPath"));
                builder.AddCustomAttributes(type, "MarkerType", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerType_Property")), new DisplayNameAttribute("MarkerType"));
                builder.AddCustomAttributes(type, "MarkerTemplate", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerTemplate_Property")), new DisplayNameAttribute("MarkerTemplate"));
                builder.AddCustomAttributes(type, "MarkerBrush", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerBrush_Property")), new DisplayNameAttribute("MarkerBrush"));
                builder.AddCustomAttributes(type, "MarkerOutline", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MarkerOutline_Property")), new DisplayNameAttribute("MarkerOutline"));
                builder.AddCustomAttributes(type, "MaximumMarkers", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_MaximumMarkers_Property")), new DisplayNameAttribute("MaximumMarkers"));
                builder.AddCustomAttributes(type, "RadiusMemberPath", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_RadiusMemberPath_Property")), new DisplayNameAttribute("RadiusMemberPath"));
                builder.AddCustomAttributes(type, "RadiusScale", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_RadiusScale_Property")), new DisplayNameAttribute("RadiusScale"));
                builder.AddCustomAttributes(type, "LabelMemberPath", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_LabelMemberPath_Property")), new DisplayNameAttribute("LabelMemberPath"));
                builder.AddCustomAttributes(type, "FillMemberPath", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_FillMemberPath_Property")), new DisplayNameAttribute("FillMemberPath"));
                builder.AddCustomAttributes(type, "FillScale", new DescriptionAttribute(SR.GetString("GeographicProportionalSymbolSeries_FillScale_Property")), new DisplayNameAttribute("FillScale"));
                // Sixth and last use of the shared host key for VisibleFromScale.
                builder.AddCustomAttributes(type, "VisibleFromScale", new DescriptionAttribute(SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property")), new DisplayNameAttribute("VisibleFromScale"));
                                
                // GeographicTileSeries and TileSeries further down register TileImagery and
                // ClippingFillRule, each under its own keys.
                type = assembly.GetType("Synetors.Controls.Maps.GeographicTileSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "TileImagery", new DescriptionAttribute(SR.GetString("GeographicTileSeries_TileImagery_Property")), new DisplayNameAttribute("TileImagery"));
                builder.AddCustomAttributes(type, "ClippingFillRule", new DescriptionAttribute(SR.GetString("GeographicTileSeries_ClippingFillRule_Property")), new DisplayNameAttribute("ClippingFillRule"));
                                
                type = assembly.GetType("Synetors.Controls.Charts.TileSeries");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "TileImagery", new DescriptionAttribute(SR.GetString("TileSeries_TileImagery_Property")), new DisplayNameAttribute("TileImagery"));
                builder.AddCustomAttributes(type, "ClippingFillRule", new DescriptionAttribute(SR.GetString("TileSeries_ClippingFillRule_Property")), new DisplayNameAttribute("ClippingFillRule"));
                                
                // ArcGISOnlineMapImagery gets eight members, covering the server URI, credentials,
                // token settings and referer.
                type = assembly.GetType("Synetors.Controls.Maps.ArcGISOnlineMapImagery");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "MapServerUri", new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_MapServerUri_Property")), new DisplayNameAttribute("MapServerUri"));
                builder.AddCustomAttributes(type, "UserName", new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_UserName_Property")), new DisplayNameAttribute("UserName"));
                // Password, like UserName and UserToken, receives only a description and a display
                // name. The table holds no value for it.
                builder.AddCustomAttributes(type, "Password", new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_Password_Property")), new DisplayNameAttribute("Password"));
                builder.AddCustomAttributes(type, "UserToken", new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_UserToken_Property")), new DisplayNameAttribute("UserToken"));
                builder.AddCustomAttributes(type, "IsMapPublic", new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_IsMapPublic_Property")), new DisplayNameAttribute("IsMapPublic"));
                builder.AddCustomAttributes(type, "DefaultTokenTimeout", new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_DefaultTokenTimeout_Property")), new DisplayNameAttribute("DefaultTokenTimeout"));
                builder.AddCustomAttributes(type, "TokenGenerationEndPoint", new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_TokenGenerationEndPoint_Property")), new DisplayNameAttribute("TokenGenerationEndPoint"));
                builder.AddCustomAttributes(type, "RefererUri", new DescriptionAttribute(SR.GetString("ArcGISOnlineMapImagery_RefererUri_Property")), new DisplayNameAttribute("RefererUri"));
                                
                // TileSeriesView is registered for toolbox visibility only.
                type = assembly.GetType("Synetors.Controls.Charts.TileSeriesView");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));
                                
                // BingResponse gets ResourceSets, and BingResourceSet next gets Resources.
                type = assembly.GetType("Synetors.Controls.Maps.BingResponse");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ResourceSets", new DescriptionAttribute(SR.GetString("BingResponse_ResourceSets_Property")), new DisplayNameAttribute("ResourceSets"));
                                
                type = assembly.GetType("Synetors.Controls.Maps.BingResourceSet");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "Resources", new DescriptionAttribute(SR.GetString("BingResourceSet_Resources_Property")), new DisplayNameAttribute("Resources"));
                                
                // ImageryMetadata is the last type registered by name, with ImageUrl and
                // ImageUrlSubdomains.
                type = assembly.GetType("Synetors.Controls.Maps.ImageryMetadata");

                builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(!isInVisualStudio && !string.IsNullOrEmpty("")));

                builder.AddCustomAttributes(type, "ImageUrl", new DescriptionAttribute(SR.GetString("ImageryMetadata_ImageUrl_Property")), new DisplayNameAttribute("ImageUrl"));
                builder.AddCustomAttributes(type, "ImageUrlSubdomains", new DescriptionAttribute(SR.GetString("ImageryMetadata_ImageUrlSubdomains_Property")), new DisplayNameAttribute("ImageUrlSubdomains"));
                                
            // The Series item list is added last, after every name-based registration, through the
            // same builder. It names its types with typeof rather than the assembly lookup.
            AddCustomAttributes(builder);
            
            // CreateTable turns everything added to the builder into the AttributeTable handed
            // back to the designer. A new builder is created on every read, so each read returns a
            // freshly built table.
            return builder.CreateTable();
            }
        }
    }

}
