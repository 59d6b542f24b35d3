/*
 * Supplies design-time metadata for the map control and its related series, imagery, converter and
 * style types by building an attribute table for a visual designer that implements
 * IProvideAttributeTable. The AttributeTable getter finds the control assembly through a type it
 * references directly. It looks up each type by its full name and attaches toolbox visibility, a
 * localized description and a display name to the type and to its named properties. Description
 * and category text comes from SR.GetString by resource key. The private AddCustomAttributes
 * helper runs last on the same builder and adds the list of series types offered for the map's
 * Series collection. Only then is the table created.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using Synetors.Controls.Charts;
using Synetors.Controls.Maps;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;

namespace Synetors.Controls.Maps.XamGeographicMapDesign
{
   /// <summary>
   /// The designer reads the AttributeTable property to get attributes applied at design time only,
   /// so the runtime control types carry none of these attributes themselves.
   /// </summary>
   class MetadataStore: IProvideAttributeTable
	{
		#region IProvideAttributeTable Members

		/// <summary>
		/// Private helper that the AttributeTable getter calls just before CreateTable. It writes
		/// into the caller's builder instead of building its own table, so its attributes end up in
		/// the same table as everything else. Every series type placed in the list must be a type
		/// the map's Series collection accepts.
		/// </summary>
		void AddCustomAttributes( AttributeTableBuilder builder )
		{
			// Add the NewItemTypes attribute to the
			// XamGeographicMap's Series property

			AttributeTableBuilder b = builder;
			// The map type is taken here with typeof, a compile-time reference, so a rename breaks
			// the build. The getter below finds types by string, and a rename there does not fail
			// at build time.
			Type t = typeof( XamGeographicMap );

			// This name is matched to a property only when the table is applied. A typo is not
			// caught when the code is compiled.
			const String propertyName = "Series";

			// NewItemTypesAttribute lists the eight series types the designer's collection editor
			// offers when a user adds a new item to Series. A series type left out of this list
			// cannot be created from that editor, even if it works at runtime.
			Attribute[] newValue = new Attribute[] { 
				new NewItemTypesAttribute( 
				typeof( GeographicPolylineSeries ), 
			typeof( GeographicScatterAreaSeries ), 
			typeof( GeographicShapeSeries ), 
			typeof( GeographicShapeControlSeries ), 
			typeof( GeographicSymbolSeries ), 
			typeof( GeographicContourLineSeries ), 
			typeof( GeographicProportionalSymbolSeries ), 
			typeof( GeographicHighDensityScatterSeries )  ) { }
				};
			// Attaches the attribute array to the member named by propertyName on the map type,
			// not to the type as a whole.
			b.AddCustomAttributes( t, propertyName,  newValue );


		}

		/// <summary>
		/// The table is rebuilt from scratch on each read of this property. Nothing is cached
		/// between reads, so each read repeats the process query and every resource lookup.
		/// </summary>
		public AttributeTable AttributeTable
		{
			get
			{
				// True only when the current process's main module name equals "devenv.exe"
				// exactly. String.Equals here is an ordinal, case-sensitive comparison, so
				// "DEVENV.EXE" would give false. Despite its name, the flag makes the map more
				// visible: below it forces the map's toolbox entry on and is negated for the other
				// types.
				bool hide = Process.GetCurrentProcess( ).MainModule.ModuleName.Equals( "devenv.exe" );
				// A single builder gathers every attribute in this getter and in the helper.
				// CreateTable at the end turns all of it into one table.
				AttributeTableBuilder b = new AttributeTableBuilder();
				Type t;
				Assembly assembly;

				// The control assembly is reached through a type referenced at compile time. Every
				// later lookup by name searches only this assembly, so a type that lives elsewhere
				// cannot be found this way.
				assembly = typeof( TriangulationSource ).Assembly;

				// Assembly.GetType with one string argument returns null rather than throwing when
				// no type has that full name. Each name must therefore match exactly, including
				// the namespace.
				t = assembly.GetType( "Synetors.Controls.Maps.XamGeographicMap" );
				// The map's toolbox visibility comes from an OR. In the devenv.exe process, hide
				// is true and the map is browsable whatever the resource says. In any other host,
				// it is browsable only if the "XamGeographicMapAssetLibrary" resource string is
				// non-empty. The same string is also used as the toolbox category name.
				b.AddCustomAttributes( t,  new ToolboxBrowsableAttribute( hide || !string.IsNullOrEmpty( global::SR.GetString("XamGeographicMapAssetLibrary") ) ), new ToolboxCategoryAttribute(global::SR.GetString("XamGeographicMapAssetLibrary")));
				// Map properties are the only ones in this table that also get a
				// CategoryAttribute, which groups them under the "XamGeographicMap_Properties"
				// category in the property grid. Each display name repeats the property name
				// exactly.
				b.AddCustomAttributes( t, "WorldRect", new DescriptionAttribute( global::SR.GetString("XamGeographicMap_WorldRect_Property")),new DisplayNameAttribute( "WorldRect"), new CategoryAttribute(global::SR.GetString("XamGeographicMap_Properties")) );
				b.AddCustomAttributes( t, "BackgroundContent", new DescriptionAttribute( global::SR.GetString("XamGeographicMap_BackgroundContent_Property")),new DisplayNameAttribute( "BackgroundContent"), new CategoryAttribute(global::SR.GetString("XamGeographicMap_Properties")) );
				b.AddCustomAttributes( t, "XAxis", new DescriptionAttribute( global::SR.GetString("XamGeographicMap_XAxis_Property")),new DisplayNameAttribute( "XAxis"), new CategoryAttribute(global::SR.GetString("XamGeographicMap_Properties")) );
				b.AddCustomAttributes( t, "YAxis", new DescriptionAttribute( global::SR.GetString("XamGeographicMap_YAxis_Property")),new DisplayNameAttribute( "YAxis"), new CategoryAttribute(global::SR.GetString("XamGeographicMap_Properties")) );
				b.AddCustomAttributes( t, "ActualWorldRect", new DescriptionAttribute( global::SR.GetString("XamGeographicMap_ActualWorldRect_Property")),new DisplayNameAttribute( "ActualWorldRect"), new CategoryAttribute(global::SR.GetString("XamGeographicMap_Properties")) );

				// From here on, t is reassigned to each type in turn. Each group of calls attaches
				// attributes to whatever type t refers to at that moment, so a misplaced line
				// would attach its attributes to the wrong type.
				t = assembly.GetType("Synetors.Controls.Charts.XYTriangulatingSeries");
				// The constant expression 1==0 || (1!=0 && !IsNullOrEmpty(null)) works out as
				// false || (true && false), which is false. This type is therefore never listed in
				// the toolbox, whatever the host process. The same expression is repeated for the
				// other types that use this form.
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				// Property-level descriptions use keys of the form TypeName_PropertyName_Property.
				// A key that is misspelled or missing from the resources is only noticed at design
				// time.
				b.AddCustomAttributes( t, "XMemberPath", new DescriptionAttribute( global::SR.GetString("XYTriangulatingSeries_XMemberPath_Property")),new DisplayNameAttribute( "XMemberPath"));
				b.AddCustomAttributes( t, "YMemberPath", new DescriptionAttribute( global::SR.GetString("XYTriangulatingSeries_YMemberPath_Property")),new DisplayNameAttribute( "YMemberPath"));
				b.AddCustomAttributes( t, "XAxis", new DescriptionAttribute( global::SR.GetString("XYTriangulatingSeries_XAxis_Property")),new DisplayNameAttribute( "XAxis"));
				b.AddCustomAttributes( t, "YAxis", new DescriptionAttribute( global::SR.GetString("XYTriangulatingSeries_YAxis_Property")),new DisplayNameAttribute( "YAxis"));
				b.AddCustomAttributes( t, "TrianglesSource", new DescriptionAttribute( global::SR.GetString("XYTriangulatingSeries_TrianglesSource_Property")),new DisplayNameAttribute( "TrianglesSource"));
				b.AddCustomAttributes( t, "TriangleVertexMemberPath1", new DescriptionAttribute( global::SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath1_Property")),new DisplayNameAttribute( "TriangleVertexMemberPath1"));
				b.AddCustomAttributes( t, "TriangleVertexMemberPath2", new DescriptionAttribute( global::SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath2_Property")),new DisplayNameAttribute( "TriangleVertexMemberPath2"));
				b.AddCustomAttributes( t, "TriangleVertexMemberPath3", new DescriptionAttribute( global::SR.GetString("XYTriangulatingSeries_TriangleVertexMemberPath3_Property")),new DisplayNameAttribute( "TriangleVertexMemberPath3"));

				// The shape series base type gets descriptions for its axis, member-path, fill and
				// style properties. None of them get a category, so the property grid shows them
				// under its own default grouping.
				t = assembly.GetType("Synetors.Controls.Charts.ShapeSeriesBase");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "XAxis", new DescriptionAttribute( global::SR.GetString("ShapeSeriesBase_XAxis_Property")),new DisplayNameAttribute( "XAxis"));
				b.AddCustomAttributes( t, "YAxis", new DescriptionAttribute( global::SR.GetString("ShapeSeriesBase_YAxis_Property")),new DisplayNameAttribute( "YAxis"));
				b.AddCustomAttributes( t, "ShapeMemberPath", new DescriptionAttribute( global::SR.GetString("ShapeSeriesBase_ShapeMemberPath_Property")),new DisplayNameAttribute( "ShapeMemberPath"));
				b.AddCustomAttributes( t, "FillScale", new DescriptionAttribute( global::SR.GetString("ShapeSeriesBase_FillScale_Property")),new DisplayNameAttribute( "FillScale"));
				b.AddCustomAttributes( t, "FillMemberPath", new DescriptionAttribute( global::SR.GetString("ShapeSeriesBase_FillMemberPath_Property")),new DisplayNameAttribute( "FillMemberPath"));
				b.AddCustomAttributes( t, "ShapeStyleSelector", new DescriptionAttribute( global::SR.GetString("ShapeSeriesBase_ShapeStyleSelector_Property")),new DisplayNameAttribute( "ShapeStyleSelector"));
				b.AddCustomAttributes( t, "ShapeStyle", new DescriptionAttribute( global::SR.GetString("ShapeSeriesBase_ShapeStyle_Property")),new DisplayNameAttribute( "ShapeStyle"));
				b.AddCustomAttributes( t, "ShapeFilterResolution", new DescriptionAttribute( global::SR.GetString("ShapeSeriesBase_ShapeFilterResolution_Property")),new DisplayNameAttribute( "ShapeFilterResolution"));

				// ShapeControl is hidden from the toolbox, and only its Data property gets a
				// description.
				t = assembly.GetType("Synetors.Controls.Charts.ShapeControl");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "Data", new DescriptionAttribute( global::SR.GetString("ShapeControl_Data_Property")),new DisplayNameAttribute( "Data"));


				// Converter and record types below use the form !hide && !IsNullOrEmpty(literal).
				// They can only be browsable outside the devenv.exe process, and only when the
				// literal string passed in is non-empty.
				t = assembly.GetType( "Synetors.Controls.Maps.ShapefileConverter" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "WorldRect", new DescriptionAttribute( global::SR.GetString("ShapefileConverter_WorldRect_Property") ), new DisplayNameAttribute( "WorldRect" ));
				b.AddCustomAttributes( t, "ShapefileSource", new DescriptionAttribute( global::SR.GetString("ShapefileConverter_ShapefileSource_Property") ), new DisplayNameAttribute( "ShapefileSource" ));
				b.AddCustomAttributes( t, "DatabaseSource", new DescriptionAttribute( global::SR.GetString("ShapefileConverter_DatabaseSource_Property") ), new DisplayNameAttribute( "DatabaseSource" ));
				b.AddCustomAttributes( t, "Count", new DescriptionAttribute( global::SR.GetString("ShapefileConverter_Count_Property") ), new DisplayNameAttribute( "Count" ));
				b.AddCustomAttributes( t, "IsReadOnly", new DescriptionAttribute( global::SR.GetString("ShapefileConverter_IsReadOnly_Property") ), new DisplayNameAttribute( "IsReadOnly" ));


				// Some types get only a toolbox-visibility attribute and no property metadata, so
				// their properties show in the designer without added descriptions.
				t = assembly.GetType("Synetors.Controls.Charts.PolylineSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				// The scaler's MaximumValue and MinimumValue get descriptions but no category.
				t = assembly.GetType("Synetors.Controls.Maps.SphericalMercatorVerticalScaler");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "MaximumValue", new DescriptionAttribute( global::SR.GetString("SphericalMercatorVerticalScaler_MaximumValue_Property") ), new DisplayNameAttribute( "MaximumValue" ));
				b.AddCustomAttributes( t, "MinimumValue", new DescriptionAttribute( global::SR.GetString("SphericalMercatorVerticalScaler_MinimumValue_Property") ), new DisplayNameAttribute( "MinimumValue" ));


				// The shapefile record type exposes Fields and Points. Its visibility uses the
				// hide-negating form, so it is never browsable inside devenv.exe.
				t = assembly.GetType( "Synetors.Controls.Maps.ShapefileRecord" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Fields", new DescriptionAttribute( global::SR.GetString("ShapefileRecord_Fields_Property")),new DisplayNameAttribute( "Fields"));
				b.AddCustomAttributes( t, "Points", new DescriptionAttribute( global::SR.GetString("ShapefileRecord_Points_Property")),new DisplayNameAttribute( "Points"));


				// These marker property names also appear on ShapeSeries below. Here they use this
				// type's own resource keys, so the two types can show different description text.
				t = assembly.GetType("Synetors.Controls.Maps.GeographicShapeSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "MarkerTemplate", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeries_MarkerTemplate_Property")),new DisplayNameAttribute( "MarkerTemplate"));
				b.AddCustomAttributes( t, "MarkerType", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeries_MarkerType_Property")),new DisplayNameAttribute( "MarkerType"));
				b.AddCustomAttributes( t, "MarkerBrush", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeries_MarkerBrush_Property")),new DisplayNameAttribute( "MarkerBrush"));
				b.AddCustomAttributes( t, "MarkerOutline", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeries_MarkerOutline_Property")),new DisplayNameAttribute( "MarkerOutline"));
				b.AddCustomAttributes( t, "MarkerStyle", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeries_MarkerStyle_Property")),new DisplayNameAttribute( "MarkerStyle"));
				b.AddCustomAttributes( t, "MarkerCollisionAvoidance", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeries_MarkerCollisionAvoidance_Property")),new DisplayNameAttribute( "MarkerCollisionAvoidance"));

				// This imagery type gets only the visibility attribute, so its properties show
				// without descriptions.
				t = assembly.GetType( "Synetors.Controls.Maps.OpenStreetMapImagery" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );

				// The conditional style rule types here and below each get a description for their
				// own property, using the same hide-negating visibility form.
				t = assembly.GetType( "Synetors.Controls.Charts.EqualToConditionalStyleRule" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "ComparisonValue", new DescriptionAttribute( global::SR.GetString("EqualToConditionalStyleRule_ComparisonValue_Property") ), new DisplayNameAttribute( "ComparisonValue" ));

				// Alongside each marker property, ShapeSeries also describes its Actual…
				// counterpart, for example ActualMarkerBrush next to MarkerBrush. Each one has its
				// own resource key.
				t = assembly.GetType( "Synetors.Controls.Charts.ShapeSeries" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "MarkerTemplate", new DescriptionAttribute( global::SR.GetString("ShapeSeries_MarkerTemplate_Property") ), new DisplayNameAttribute( "MarkerTemplate" ));
				b.AddCustomAttributes( t, "MarkerType", new DescriptionAttribute( global::SR.GetString("ShapeSeries_MarkerType_Property") ), new DisplayNameAttribute( "MarkerType" ));
				b.AddCustomAttributes( t, "ActualMarkerTemplate", new DescriptionAttribute( global::SR.GetString("ShapeSeries_ActualMarkerTemplate_Property") ), new DisplayNameAttribute( "ActualMarkerTemplate" ));
				b.AddCustomAttributes( t, "MarkerBrush", new DescriptionAttribute( global::SR.GetString("ShapeSeries_MarkerBrush_Property") ), new DisplayNameAttribute( "MarkerBrush" ));
				b.AddCustomAttributes( t, "ActualMarkerBrush", new DescriptionAttribute( global::SR.GetString("ShapeSeries_ActualMarkerBrush_Property") ), new DisplayNameAttribute( "ActualMarkerBrush" ));
				b.AddCustomAttributes( t, "MarkerOutline", new DescriptionAttribute( global::SR.GetString("ShapeSeries_MarkerOutline_Property") ), new DisplayNameAttribute( "MarkerOutline" ));
				b.AddCustomAttributes( t, "ActualMarkerOutline", new DescriptionAttribute( global::SR.GetString("ShapeSeries_ActualMarkerOutline_Property") ), new DisplayNameAttribute( "ActualMarkerOutline" ));
				b.AddCustomAttributes( t, "MarkerStyle", new DescriptionAttribute( global::SR.GetString("ShapeSeries_MarkerStyle_Property") ), new DisplayNameAttribute( "MarkerStyle" ));
				b.AddCustomAttributes( t, "MarkerCollisionAvoidance", new DescriptionAttribute( global::SR.GetString("ShapeSeries_MarkerCollisionAvoidance_Property") ), new DisplayNameAttribute( "MarkerCollisionAvoidance" ));

				// The map's view type is hidden from the toolbox with the constant-false
				// expression and gets no property metadata.
				t = assembly.GetType("Synetors.Controls.Maps.XamGeographicMapView");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				// ContourLineSeries describes ValueResolver, which the geographic contour series
				// below does not. The geographic series describes only ValueMemberPath and
				// FillScale.
				t = assembly.GetType("Synetors.Controls.Charts.ContourLineSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "ValueMemberPath", new DescriptionAttribute( global::SR.GetString("ContourLineSeries_ValueMemberPath_Property")),new DisplayNameAttribute( "ValueMemberPath"));
				b.AddCustomAttributes( t, "FillScale", new DescriptionAttribute( global::SR.GetString("ContourLineSeries_FillScale_Property")),new DisplayNameAttribute( "FillScale"));
				b.AddCustomAttributes( t, "ValueResolver", new DescriptionAttribute( global::SR.GetString("ContourLineSeries_ValueResolver_Property")),new DisplayNameAttribute( "ValueResolver"));


				// This scaler uses the hide-negating form, while the vertical scaler above uses
				// the constant-false form. The two expressions differ in syntax only for the
				// vertical scaler, whose result does not depend on the host process.
				t = assembly.GetType( "Synetors.Controls.Maps.SphericalMercatorHorizontalScaler" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );

				// ColorScale is hidden from the toolbox with no property metadata, while the
				// concrete palette scale further down describes its range, palette and
				// interpolation properties.
				t = assembly.GetType("Synetors.Controls.Charts.ColorScale");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				t = assembly.GetType( "Synetors.Controls.Charts.ColorCollectionConverter" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );


				// StyleToApply is the only property described for the base rule type. Its
				// subclasses describe their own properties under their own keys.
				t = assembly.GetType( "Synetors.Controls.Charts.ConditionalStyleRule" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "StyleToApply", new DescriptionAttribute( global::SR.GetString("ConditionalStyleRule_StyleToApply_Property") ), new DisplayNameAttribute( "StyleToApply" ));

				t = assembly.GetType( "Synetors.Controls.Charts.ConditionalStyleSelector" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Rules", new DescriptionAttribute( global::SR.GetString("ConditionalStyleSelector_Rules_Property") ), new DisplayNameAttribute( "Rules" ));


				// "`1" is the runtime name suffix for a generic type with one type parameter.
				// Without it, GetType would not find the open generic type. The VisibleFromScale
				// key defined for this type is reused by the derived geographic series below.
				t = assembly.GetType( "Synetors.Controls.Maps.GeographicMapSeriesHost`1" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "VisibleFromScale", new DescriptionAttribute( global::SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property") ), new DisplayNameAttribute( "VisibleFromScale" ));

				// The triangulating geographic series describes its triangle-vertex and
				// longitude/latitude member paths. For VisibleFromScale it reuses the host type's
				// description key.
				t = assembly.GetType( "Synetors.Controls.Maps.GeographicXYTriangulatingSeries" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "TrianglesSource", new DescriptionAttribute( global::SR.GetString("GeographicXYTriangulatingSeries_TrianglesSource_Property") ), new DisplayNameAttribute( "TrianglesSource" ));
				b.AddCustomAttributes( t, "TriangleVertexMemberPath1", new DescriptionAttribute( global::SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath1_Property") ), new DisplayNameAttribute( "TriangleVertexMemberPath1" ));
				b.AddCustomAttributes( t, "TriangleVertexMemberPath2", new DescriptionAttribute( global::SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath2_Property") ), new DisplayNameAttribute( "TriangleVertexMemberPath2" ));
				b.AddCustomAttributes( t, "TriangleVertexMemberPath3", new DescriptionAttribute( global::SR.GetString("GeographicXYTriangulatingSeries_TriangleVertexMemberPath3_Property") ), new DisplayNameAttribute( "TriangleVertexMemberPath3" ));
				b.AddCustomAttributes( t, "LongitudeMemberPath", new DescriptionAttribute( global::SR.GetString("GeographicXYTriangulatingSeries_LongitudeMemberPath_Property") ), new DisplayNameAttribute( "LongitudeMemberPath" ));
				b.AddCustomAttributes( t, "LatitudeMemberPath", new DescriptionAttribute( global::SR.GetString("GeographicXYTriangulatingSeries_LatitudeMemberPath_Property") ), new DisplayNameAttribute( "LatitudeMemberPath" ));
				// This key belongs to the generic host type and is shared, so changing that one
				// resource string changes the text shown for this property on every series that
				// reuses it.
				b.AddCustomAttributes( t, "VisibleFromScale", new DescriptionAttribute( global::SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property") ), new DisplayNameAttribute( "VisibleFromScale" ));


				// Header describes the shape type and bounding values. Its toolbox entry is turned
				// off by the constant-false expression.
				t = assembly.GetType("Synetors.Controls.Maps.Header");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "ShapeType", new DescriptionAttribute( global::SR.GetString("Header_ShapeType_Property")),new DisplayNameAttribute( "ShapeType"));
				b.AddCustomAttributes( t, "Bounds", new DescriptionAttribute( global::SR.GetString("Header_Bounds_Property")),new DisplayNameAttribute( "Bounds"));
				b.AddCustomAttributes( t, "XYMin", new DescriptionAttribute( global::SR.GetString("Header_XYMin_Property")),new DisplayNameAttribute( "XYMin"));
				b.AddCustomAttributes( t, "XYMax", new DescriptionAttribute( global::SR.GetString("Header_XYMax_Property")),new DisplayNameAttribute( "XYMax"));

				t = assembly.GetType("Synetors.Controls.Charts.ShapeSeriesViewBase");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				// TriangulationSource is the same type used above to locate the assembly. Here it
				// also gets descriptions for its Points and Triangles properties.
				t = assembly.GetType( "Synetors.Controls.Charts.TriangulationSource" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Points", new DescriptionAttribute( global::SR.GetString("TriangulationSource_Points_Property")),new DisplayNameAttribute( "Points"));
				b.AddCustomAttributes( t, "Triangles", new DescriptionAttribute( global::SR.GetString("TriangulationSource_Triangles_Property")),new DisplayNameAttribute( "Triangles"));


				t = assembly.GetType( "Synetors.Controls.Charts.PropertyValueConditionalStyleRule" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "ValueMemberPath", new DescriptionAttribute( global::SR.GetString("PropertyValueConditionalStyleRule_ValueMemberPath_Property") ), new DisplayNameAttribute( "ValueMemberPath" ));


				// The symbol series describes coordinate member paths, marker settings and
				// MaximumMarkers. For VisibleFromScale it again reuses the shared host-type key.
				t = assembly.GetType("Synetors.Controls.Maps.GeographicSymbolSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "LatitudeMemberPath", new DescriptionAttribute( global::SR.GetString("GeographicSymbolSeries_LatitudeMemberPath_Property")),new DisplayNameAttribute( "LatitudeMemberPath"));
				b.AddCustomAttributes( t, "LongitudeMemberPath", new DescriptionAttribute( global::SR.GetString("GeographicSymbolSeries_LongitudeMemberPath_Property")),new DisplayNameAttribute( "LongitudeMemberPath"));
				b.AddCustomAttributes( t, "MarkerType", new DescriptionAttribute( global::SR.GetString("GeographicSymbolSeries_MarkerType_Property")),new DisplayNameAttribute( "MarkerType"));
				b.AddCustomAttributes( t, "MarkerTemplate", new DescriptionAttribute( global::SR.GetString("GeographicSymbolSeries_MarkerTemplate_Property")),new DisplayNameAttribute( "MarkerTemplate"));
				b.AddCustomAttributes( t, "MarkerBrush", new DescriptionAttribute( global::SR.GetString("GeographicSymbolSeries_MarkerBrush_Property")),new DisplayNameAttribute( "MarkerBrush"));
				b.AddCustomAttributes( t, "MarkerOutline", new DescriptionAttribute( global::SR.GetString("GeographicSymbolSeries_MarkerOutline_Property")),new DisplayNameAttribute( "MarkerOutline"));
				b.AddCustomAttributes( t, "MaximumMarkers", new DescriptionAttribute( global::SR.GetString("GeographicSymbolSeries_MaximumMarkers_Property")),new DisplayNameAttribute( "MaximumMarkers"));
				b.AddCustomAttributes( t, "MarkerCollisionAvoidance", new DescriptionAttribute( global::SR.GetString("GeographicSymbolSeries_MarkerCollisionAvoidance_Property")),new DisplayNameAttribute( "MarkerCollisionAvoidance"));
				// A shared key like this means all these series show identical description text
				// for VisibleFromScale.
				b.AddCustomAttributes( t, "VisibleFromScale", new DescriptionAttribute( global::SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property") ), new DisplayNameAttribute( "VisibleFromScale" ));

				t = assembly.GetType( "Synetors.Controls.Charts.ContourValueResolver" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );

				// The non-geographic ScatterAreaSeries has its own keys for ColorScale and
				// ColorMemberPath, separate from the geographic scatter area series further down.
				t = assembly.GetType("Synetors.Controls.Charts.ScatterAreaSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "ColorScale", new DescriptionAttribute( global::SR.GetString("ScatterAreaSeries_ColorScale_Property")),new DisplayNameAttribute( "ColorScale"));
				b.AddCustomAttributes( t, "ColorMemberPath", new DescriptionAttribute( global::SR.GetString("ScatterAreaSeries_ColorMemberPath_Property")),new DisplayNameAttribute( "ColorMemberPath"));


				// The imagery types describe their tile path, subdomain, culture, window and key
				// settings. Each uses the hide-negating visibility form.
				t = assembly.GetType( "Synetors.Controls.Maps.BingMapsMapImagery" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "TilePath", new DescriptionAttribute( global::SR.GetString("BingMapsMapImagery_TilePath_Property") ), new DisplayNameAttribute( "TilePath" ));
				b.AddCustomAttributes( t, "SubDomains", new DescriptionAttribute( global::SR.GetString("BingMapsMapImagery_SubDomains_Property") ), new DisplayNameAttribute( "SubDomains" ));
				b.AddCustomAttributes( t, "CultureName", new DescriptionAttribute( global::SR.GetString("BingMapsMapImagery_CultureName_Property") ), new DisplayNameAttribute( "CultureName" ));

				t = assembly.GetType( "Synetors.Controls.Maps.GeographicMapImagery" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "WindowRect", new DescriptionAttribute( global::SR.GetString("GeographicMapImagery_WindowRect_Property") ), new DisplayNameAttribute( "WindowRect" ));
				b.AddCustomAttributes( t, "GeographicMap", new DescriptionAttribute( global::SR.GetString("GeographicMapImagery_GeographicMap_Property") ), new DisplayNameAttribute( "GeographicMap" ));

				// The geographic contour series describes only ValueMemberPath and FillScale, not
				// ValueResolver.
				t = assembly.GetType("Synetors.Controls.Maps.GeographicContourLineSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "ValueMemberPath", new DescriptionAttribute( global::SR.GetString("GeographicContourLineSeries_ValueMemberPath_Property")),new DisplayNameAttribute( "ValueMemberPath"));
				b.AddCustomAttributes( t, "FillScale", new DescriptionAttribute( global::SR.GetString("GeographicContourLineSeries_FillScale_Property")),new DisplayNameAttribute( "FillScale"));

				// The linear resolver's ValueCount is its only described property.
				t = assembly.GetType( "Synetors.Controls.Charts.LinearContourValueResolver" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "ValueCount", new DescriptionAttribute( global::SR.GetString("LinearContourValueResolver_ValueCount_Property") ), new DisplayNameAttribute( "ValueCount" ));


				t = assembly.GetType("Synetors.Controls.Charts.PolylineSeriesView");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				// Key and Parameter are described for this imagery type using its own resource
				// keys.
				t = assembly.GetType( "Synetors.Controls.Maps.CloudMadeMapImagery" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Key", new DescriptionAttribute( global::SR.GetString("CloudMadeMapImagery_Key_Property") ), new DisplayNameAttribute( "Key" ));
				b.AddCustomAttributes( t, "Parameter", new DescriptionAttribute( global::SR.GetString("CloudMadeMapImagery_Parameter_Property") ), new DisplayNameAttribute( "Parameter" ));


				// The geographic shape series base describes shape style, member path, style
				// selector and filter resolution. For VisibleFromScale it reuses the shared
				// host-type key.
				t = assembly.GetType("Synetors.Controls.Maps.GeographicShapeSeriesBase");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );
				b.AddCustomAttributes( t, "ShapeStyle", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeriesBase_ShapeStyle_Property")),new DisplayNameAttribute( "ShapeStyle"));
				b.AddCustomAttributes( t, "ShapeMemberPath", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeriesBase_ShapeMemberPath_Property")),new DisplayNameAttribute( "ShapeMemberPath"));
				b.AddCustomAttributes( t, "ShapeStyleSelector", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeriesBase_ShapeStyleSelector_Property")),new DisplayNameAttribute( "ShapeStyleSelector"));
				b.AddCustomAttributes( t, "ShapeFilterResolution", new DescriptionAttribute( global::SR.GetString("GeographicShapeSeriesBase_ShapeFilterResolution_Property")),new DisplayNameAttribute( "ShapeFilterResolution"));
				// This is the last of the series that reuse the generic host type's
				// VisibleFromScale description.
				b.AddCustomAttributes( t, "VisibleFromScale", new DescriptionAttribute( global::SR.GetString("GeographicMapSeriesHost`1_VisibleFromScale_Property") ), new DisplayNameAttribute( "VisibleFromScale" ));

				// Four properties of the custom palette scale are described, each with a display
				// name that matches the property name.
				t = assembly.GetType( "Synetors.Controls.Charts.CustomPaletteColorScale" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "MinimumValue", new DescriptionAttribute( global::SR.GetString("CustomPaletteColorScale_MinimumValue_Property") ), new DisplayNameAttribute( "MinimumValue" ));
				b.AddCustomAttributes( t, "MaximumValue", new DescriptionAttribute( global::SR.GetString("CustomPaletteColorScale_MaximumValue_Property") ), new DisplayNameAttribute( "MaximumValue" ));
				b.AddCustomAttributes( t, "Palette", new DescriptionAttribute( global::SR.GetString("CustomPaletteColorScale_Palette_Property") ), new DisplayNameAttribute( "Palette" ));
				b.AddCustomAttributes( t, "InterpolationMode", new DescriptionAttribute( global::SR.GetString("CustomPaletteColorScale_InterpolationMode_Property") ), new DisplayNameAttribute( "InterpolationMode" ));

				// The point record's Point and Value properties are described. The type is never
				// browsable inside devenv.exe.
				t = assembly.GetType( "Synetors.Controls.Charts.TriangulationSourcePointRecord" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Point", new DescriptionAttribute( global::SR.GetString("TriangulationSourcePointRecord_Point_Property") ), new DisplayNameAttribute( "Point" ));
				b.AddCustomAttributes( t, "Value", new DescriptionAttribute( global::SR.GetString("TriangulationSourcePointRecord_Value_Property") ), new DisplayNameAttribute( "Value" ));

				t = assembly.GetType("Synetors.Controls.Maps.GeographicPolylineSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				t = assembly.GetType( "Synetors.Controls.Maps.GeographicMapImageryView" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );

				t = assembly.GetType("Synetors.Controls.Charts.ShapeSeriesView");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				// The triangle type describes its three vertex properties, V1 to V3.
				t = assembly.GetType( "Synetors.Controls.Charts.Triangle" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "V1", new DescriptionAttribute( global::SR.GetString("Triangle_V1_Property") ), new DisplayNameAttribute( "V1" ));
				b.AddCustomAttributes( t, "V2", new DescriptionAttribute( global::SR.GetString("Triangle_V2_Property") ), new DisplayNameAttribute( "V2" ));
				b.AddCustomAttributes( t, "V3", new DescriptionAttribute( global::SR.GetString("Triangle_V3_Property") ), new DisplayNameAttribute( "V3" ));


				// The record-fields type describes its Keys and Count properties.
				t = assembly.GetType( "Synetors.Controls.Maps.ShapefileRecordFields" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Keys", new DescriptionAttribute( global::SR.GetString("ShapefileRecordFields_Keys_Property") ), new DisplayNameAttribute( "Keys" ));
				b.AddCustomAttributes( t, "Count", new DescriptionAttribute( global::SR.GetString("ShapefileRecordFields_Count_Property") ), new DisplayNameAttribute( "Count" ));

				t = assembly.GetType("Synetors.Controls.Maps.GeographicShapeControlSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				// XBaseField gets only a visibility attribute.
				t = assembly.GetType( "Synetors.Controls.Maps.XBaseField" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );

				// The geographic scatter area series describes its colour member path and colour
				// scale under its own keys.
				t = assembly.GetType( "Synetors.Controls.Maps.GeographicScatterAreaSeries" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "ColorMemberPath", new DescriptionAttribute( global::SR.GetString("GeographicScatterAreaSeries_ColorMemberPath_Property") ), new DisplayNameAttribute( "ColorMemberPath" ));
				b.AddCustomAttributes( t, "ColorScale", new DescriptionAttribute( global::SR.GetString("GeographicScatterAreaSeries_ColorScale_Property") ), new DisplayNameAttribute( "ColorScale" ));

				// The converter describes its Source and TriangulationSource properties.
				t = assembly.GetType( "Synetors.Controls.Maps.ItfConverter" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Source", new DescriptionAttribute( global::SR.GetString("ItfConverter_Source_Property") ), new DisplayNameAttribute( "Source" ));
				b.AddCustomAttributes( t, "TriangulationSource", new DescriptionAttribute( global::SR.GetString("ItfConverter_TriangulationSource_Property") ), new DisplayNameAttribute( "TriangulationSource" ));

				t = assembly.GetType( "Synetors.Controls.Charts.RandomFillStyleSelector" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Brushes", new DescriptionAttribute( global::SR.GetString("RandomFillStyleSelector_Brushes_Property") ), new DisplayNameAttribute( "Brushes" ));


				t = assembly.GetType("Synetors.Controls.Charts.ShapeControlSeriesView");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				// The style selectors here and above each describe the collection they pick from:
				// Brushes for one, Styles for the other.
				t = assembly.GetType( "Synetors.Controls.Charts.RandomSelectStyleSelector" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "Styles", new DescriptionAttribute( global::SR.GetString("RandomSelectStyleSelector_Styles_Property") ), new DisplayNameAttribute( "Styles" ));

				t = assembly.GetType("Synetors.Controls.Charts.ShapeControlSeries");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );

				t = assembly.GetType("Synetors.Controls.Charts.ScatterAreaSeriesView");
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( 1==0 ||  1!=0 && !string.IsNullOrEmpty( null ) ) );


				// The event-args type is given the same metadata as the other types, with a
				// description for CurrentStatus.
				t = assembly.GetType( "Synetors.Controls.Charts.TriangulationStatusEventArgs" );
				b.AddCustomAttributes( t, new ToolboxBrowsableAttribute( !hide && !string.IsNullOrEmpty( "" ) ) );
				b.AddCustomAttributes( t, "CurrentStatus", new DescriptionAttribute( global::SR.GetString("TriangulationStatusEventArgs_CurrentStatus_Property") ), new DisplayNameAttribute( "CurrentStatus" ));

				// Runs after every type above has been processed, so the Series list lands in the
				// same builder. Calling it after CreateTable would leave it out of the returned
				// table.
				this.AddCustomAttributes( b );
			// Each call returns a new table built from this builder, including the attributes the
			// helper just added.
			return b.CreateTable();
			}
		}

		#endregion
	}
}
