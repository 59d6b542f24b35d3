/*
 * Builds the design-time attribute table for the map control assembly. The one getter first checks
 * the name of the host process and calls into Utility. It then finds each type by its full name in
 * the assembly that holds XamMap and attaches toolbox visibility, descriptions, display names and,
 * for some members, a category. Every member call works on the local mapType, which is reassigned
 * block by block, so the order of blocks decides which type a member name belongs to. Nothing is
 * cached, so every read of AttributeTable repeats the whole build, including the calls into
 * Utility.
 */
using System;
using System.Text;
using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;
using Microsoft.Windows.Design;
using System.Reflection;
using System.ComponentModel.Design;
using Microsoft.Windows.Design.Interaction;
using Synetors.Controls.Maps;
using Synetors;

namespace Synetors.Controls.Maps.XamMapDesign
{
	#region MetadataStore Class

    /// <summary>
	/// Class that implements IProvideAttributeTable.  This class is needed by VisualStudio to
	/// implement design time functionality.
    /// </summary>
	/// <seealso cref="IProvideAttributeTable"/>
    internal class MetadataStore : IProvideAttributeTable
    {
        #region Properties

        /// <summary>
        /// The interface member that the design host reads for metadata. It has no backing field.
        /// Each read makes a fresh AttributeTableBuilder and returns the table it produces, so the
        /// cost of the whole build is paid again on every access.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // Runs the registration in one pass from top to bottom. The host check comes first,
            // then the Utility call, then a series of blocks. Each block resolves one type and
            // decorates it and its members. Nothing is returned until CreateTable runs at the end,
            // so every registration must sit above the return.
            get
            {
                // True only when the main module of the current process is named exactly
                // devenv.exe, the Visual Studio IDE executable. String.Equals(string) is ordinal
                // and case-sensitive, so a module reported as DEVENV.EXE gives false, and so does
                // any other host process. The hidden types use the negation of this flag and the
                // visible controls use it directly, as traced at those calls.
                bool isToolboxBrowsable = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");

				// Collects every type-level and member-level registration below. The designer sees
				// none of them until CreateTable is called at the end of the getter.
				AttributeTableBuilder builder = new AttributeTableBuilder();

                // typeof(XamMap) serves only to reach the assembly that defines XamMap. Every
                // other type in this file, XamMap included, is found later by its string name
                // inside that assembly.
                Type mapType1 = typeof( XamMap );
                // All GetType lookups and all CategoryAttributeAnalytics instances below use this
                // assembly. A name only resolves if that exact type is declared in the same
                // assembly as XamMap. Assembly.GetType searches just the one assembly and does not
                // probe others.
                Assembly controlAssembly1 = mapType1.Assembly;

                // Passes a RequestData, built from the control assembly and the label "Read
                // attributes", to Utility.SendWebRequest. It runs before any attribute is
                // registered and runs again on every read of AttributeTable, because the getter
                // keeps no result between reads.
                Utility.SendWebRequest(new RequestData(controlAssembly1, "Read attributes"));	

				// Assembly.GetType(string) takes the namespace-qualified name, matches it
				// case-sensitively, and returns null when no such type exists. The result replaces
				// mapType, and the calls that follow decorate it. The names here all start with
				// Synetors.Controls.Maps, so a renamed namespace would stop every lookup from
				// matching.
				Type mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.PathElement" );

				// The argument to ToolboxBrowsableAttribute is false in every host.
				// string.IsNullOrEmpty("") is true, so its negation is false, and the && yields
				// false whatever isToolboxBrowsable holds. Inside devenv.exe: !true && false =
				// false. Elsewhere: !false && false = false. PathElement is therefore kept out of
				// the toolbox, and the same expression hides each non-control type below.
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Pattern for member registration. The string names a member of mapType. The
				// DescriptionAttribute text comes from SR.GetString with a key built as
				// TypeName_Member_Property, here PathElement_Polylines_Property. The
				// DisplayNameAttribute repeats the member name unchanged. The key prefix must
				// match the type resolved above, or the description would come from another type's
				// entry.
				builder.AddCustomAttributes( mapType, "Polylines", 
					new DescriptionAttribute( global::SR.GetString("PathElement_Polylines_Property") ), 
					new DisplayNameAttribute( "Polylines" ) );
				// PathElement registers WorldRect under its own key. MapElement, XamMap, MapLayer,
				// SurfaceElement and SymbolElement register a WorldRect too, each with a
				// type-prefixed key, so the description text can differ from type to type.
				builder.AddCustomAttributes( mapType, "WorldRect", 
					new DescriptionAttribute( global::SR.GetString("PathElement_WorldRect_Property") ), 
					new DisplayNameAttribute( "WorldRect" ) );
				// ActualZIndex closes the PathElement block. The next GetType call replaces
				// mapType, so any further PathElement member has to be added above that
				// reassignment, or it would be looked up on MapElement instead.
				builder.AddCustomAttributes( mapType, "ActualZIndex", 
					new DescriptionAttribute( global::SR.GetString("PathElement_ActualZIndex_Property") ), 
					new DisplayNameAttribute( "ActualZIndex" ) );

				// mapType now holds MapElement. Every member name from here until the next
				// reassignment is taken as a MapElement member. The keys below all carry the
				// MapElement_ prefix to match.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapElement" );
				
				// Hidden from the toolbox by the same constant-false expression traced for
				// PathElement. Passing an explicit Attribute[] here and passing attributes one by
				// one, as the XamMap call does, reach the same params parameter.
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Description key MapElement_LogicalParent_Property. LogicalParent is registered
				// again for MapViewport, XamMap, MapNavigationPane, MapColorSwatchPane,
				// ValueScale, MapThumbnailPane, MapScalePane and MapLayer, each under its own
				// prefix, so each type's text is looked up separately.
				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("MapElement_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ) );
				// Layer on MapElement uses the MapElement_Layer_Property key. Reader,
				// MapColorSwatchPane and ValueScale each register a member named Layer with their
				// own keys.
				builder.AddCustomAttributes( mapType, "Layer", 
					new DescriptionAttribute( global::SR.GetString("MapElement_Layer_Property") ), 
					new DisplayNameAttribute( "Layer" ) );
				// HasCustomProperties receives a description and a display name only. Like every
				// MapElement member it gets no category, because CategoryAttributeAnalytics is
				// added only for XamMap and the first six MapLayer members.
				builder.AddCustomAttributes( mapType, "HasCustomProperties", 
					new DescriptionAttribute( global::SR.GetString("MapElement_HasCustomProperties_Property") ), 
					new DisplayNameAttribute( "HasCustomProperties" ) );
				// A second WorldRect registration, this time against MapElement. It does not clash
				// with the PathElement one above, because each call is keyed by the type in
				// mapType at the moment it runs.
				builder.AddCustomAttributes( mapType, "WorldRect", 
					new DescriptionAttribute( global::SR.GetString("MapElement_WorldRect_Property") ), 
					new DisplayNameAttribute( "WorldRect" ) );
				// ActualSymbolOrigin and SymbolOrigin show the pairing used through most of
				// MapElement: a plain name and an Actual-prefixed name, each registered on its own
				// with its own key. Removing one call leaves the other member still described.
				builder.AddCustomAttributes( mapType, "ActualSymbolOrigin", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualSymbolOrigin_Property") ), 
					new DisplayNameAttribute( "ActualSymbolOrigin" ) );
				builder.AddCustomAttributes( mapType, "SymbolOrigin", 
					new DescriptionAttribute( global::SR.GetString("MapElement_SymbolOrigin_Property") ), 
					new DisplayNameAttribute( "SymbolOrigin" ) );
				// Name on MapElement reads MapElement_Name_Property. UltraUnit registers its own
				// Name member with the UltraUnit_ prefix further down.
				builder.AddCustomAttributes( mapType, "Name", 
					new DescriptionAttribute( global::SR.GetString("MapElement_Name_Property") ), 
					new DisplayNameAttribute( "Name" ) );
				// ToolTip takes a third attribute, TypeConverterAttribute with StringConverter. A
				// property grid therefore converts the value to and from plain text through
				// StringConverter, instead of using a converter found from the member's own type.
				builder.AddCustomAttributes( mapType, "ToolTip", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ToolTip_Property") ), 
					new DisplayNameAttribute( "ToolTip" ),
					new TypeConverterAttribute( typeof(System.ComponentModel.StringConverter) ) );
				// ActualToolTip gets the same StringConverter attribute as ToolTip. These two
				// calls are the only ones in the table that attach a type converter. MapLayer's
				// ToolTip further down gets only a description and a display name.
				builder.AddCustomAttributes( mapType, "ActualToolTip", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualToolTip_Property") ), 
					new DisplayNameAttribute( "ActualToolTip" ),
					new TypeConverterAttribute( typeof(System.ComponentModel.StringConverter) ) );
				// Visibility and ActualVisibility are registered as two separate members. Each
				// gets its own resource key, MapElement_Visibility_Property and
				// MapElement_ActualVisibility_Property.
				builder.AddCustomAttributes( mapType, "Visibility", 
					new DescriptionAttribute( global::SR.GetString("MapElement_Visibility_Property") ), 
					new DisplayNameAttribute( "Visibility" ) );
				builder.AddCustomAttributes( mapType, "ActualVisibility", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualVisibility_Property") ), 
					new DisplayNameAttribute( "ActualVisibility" ) );
				// ZIndex is paired with ActualZIndex just below. ActualZIndex was also registered
				// for PathElement above and appears again later for SurfaceElement and
				// SymbolElement, each with its own key.
				builder.AddCustomAttributes( mapType, "ZIndex", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ZIndex_Property") ), 
					new DisplayNameAttribute( "ZIndex" ) );
				builder.AddCustomAttributes( mapType, "ActualZIndex", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualZIndex_Property") ), 
					new DisplayNameAttribute( "ActualZIndex" ) );
				// ActualValueTemplate is registered here without a plain ValueTemplate partner on
				// MapElement. A member named ValueTemplate is registered for MapLayer later on.
				builder.AddCustomAttributes( mapType, "ActualValueTemplate", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualValueTemplate_Property") ), 
					new DisplayNameAttribute( "ActualValueTemplate" ) );
				// Value and ScaledValue are registered next to each other with keys
				// MapElement_Value_Property and MapElement_ScaledValue_Property. BubbleGauge
				// registers its own Value under BubbleGauge_Value_Property.
				builder.AddCustomAttributes( mapType, "Value", 
					new DescriptionAttribute( global::SR.GetString("MapElement_Value_Property") ), 
					new DisplayNameAttribute( "Value" ) );
				builder.AddCustomAttributes( mapType, "ScaledValue", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ScaledValue_Property") ), 
					new DisplayNameAttribute( "ScaledValue" ) );
				// ActualFillMode has no plain FillMode registration on MapElement. MapLayer
				// registers a FillMode member of its own later in the table.
				builder.AddCustomAttributes( mapType, "ActualFillMode", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualFillMode_Property") ), 
					new DisplayNameAttribute( "ActualFillMode" ) );
				// Caption and ActualCaption follow the usual plain-then-Actual order. The keys
				// differ only by the Actual prefix after MapElement_.
				builder.AddCustomAttributes( mapType, "Caption", 
					new DescriptionAttribute( global::SR.GetString("MapElement_Caption_Property") ), 
					new DisplayNameAttribute( "Caption" ) );
				builder.AddCustomAttributes( mapType, "ActualCaption", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualCaption_Property") ), 
					new DisplayNameAttribute( "ActualCaption" ) );
				// Here the Actual-prefixed member comes before the plain one. This order repeats
				// for IsSelectable and IsClickable below. Since every call names its member
				// outright, the order of calls does not change which member receives which
				// attributes.
				builder.AddCustomAttributes( mapType, "ActualIsSensitive", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualIsSensitive_Property") ), 
					new DisplayNameAttribute( "ActualIsSensitive" ) );
				builder.AddCustomAttributes( mapType, "IsSensitive", 
					new DescriptionAttribute( global::SR.GetString("MapElement_IsSensitive_Property") ), 
					new DisplayNameAttribute( "IsSensitive" ) );
				builder.AddCustomAttributes( mapType, "ActualIsSelectable", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualIsSelectable_Property") ), 
					new DisplayNameAttribute( "ActualIsSelectable" ) );
				builder.AddCustomAttributes( mapType, "IsSelectable", 
					new DescriptionAttribute( global::SR.GetString("MapElement_IsSelectable_Property") ), 
					new DisplayNameAttribute( "IsSelectable" ) );
				builder.AddCustomAttributes( mapType, "ActualIsClickable", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualIsClickable_Property") ), 
					new DisplayNameAttribute( "ActualIsClickable" ) );
				builder.AddCustomAttributes( mapType, "IsClickable", 
					new DescriptionAttribute( global::SR.GetString("MapElement_IsClickable_Property") ), 
					new DisplayNameAttribute( "IsClickable" ) );
				// Start of the font members: FontFamily, FontSize, FontStyle and FontWeight, each
				// followed by its Actual-prefixed partner. That makes eight registrations sharing
				// the MapElement_ key prefix.
				builder.AddCustomAttributes( mapType, "FontFamily", 
					new DescriptionAttribute( global::SR.GetString("MapElement_FontFamily_Property") ), 
					new DisplayNameAttribute( "FontFamily" ) );
				builder.AddCustomAttributes( mapType, "ActualFontFamily", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualFontFamily_Property") ), 
					new DisplayNameAttribute( "ActualFontFamily" ) );
				builder.AddCustomAttributes( mapType, "FontSize", 
					new DescriptionAttribute( global::SR.GetString("MapElement_FontSize_Property") ), 
					new DisplayNameAttribute( "FontSize" ) );
				builder.AddCustomAttributes( mapType, "ActualFontSize", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualFontSize_Property") ), 
					new DisplayNameAttribute( "ActualFontSize" ) );
				builder.AddCustomAttributes( mapType, "FontStyle", 
					new DescriptionAttribute( global::SR.GetString("MapElement_FontStyle_Property") ), 
					new DisplayNameAttribute( "FontStyle" ) );
				builder.AddCustomAttributes( mapType, "ActualFontStyle", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualFontStyle_Property") ), 
					new DisplayNameAttribute( "ActualFontStyle" ) );
				builder.AddCustomAttributes( mapType, "FontWeight", 
					new DescriptionAttribute( global::SR.GetString("MapElement_FontWeight_Property") ), 
					new DisplayNameAttribute( "FontWeight" ) );
				builder.AddCustomAttributes( mapType, "ActualFontWeight", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualFontWeight_Property") ), 
					new DisplayNameAttribute( "ActualFontWeight" ) );
				// Foreground and ActualForeground. The key for each is built from the member name,
				// so renaming a member means updating both the member string and the key, or the
				// description lookup uses a key that no longer matches.
				builder.AddCustomAttributes( mapType, "Foreground", 
					new DescriptionAttribute( global::SR.GetString("MapElement_Foreground_Property") ), 
					new DisplayNameAttribute( "Foreground" ) );
				builder.AddCustomAttributes( mapType, "ActualForeground", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualForeground_Property") ), 
					new DisplayNameAttribute( "ActualForeground" ) );
				// The shadow members: ShadowFill with ActualShadowFill, then ActualShadowStroke on
				// its own, then ShadowOffset with ActualShadowOffset. No plain ShadowStroke is
				// registered on MapElement.
				builder.AddCustomAttributes( mapType, "ShadowFill", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ShadowFill_Property") ), 
					new DisplayNameAttribute( "ShadowFill" ) );
				builder.AddCustomAttributes( mapType, "ActualShadowFill", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualShadowFill_Property") ), 
					new DisplayNameAttribute( "ActualShadowFill" ) );
				builder.AddCustomAttributes( mapType, "ActualShadowStroke", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualShadowStroke_Property") ), 
					new DisplayNameAttribute( "ActualShadowStroke" ) );
				builder.AddCustomAttributes( mapType, "ShadowOffset", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ShadowOffset_Property") ), 
					new DisplayNameAttribute( "ShadowOffset" ) );
				builder.AddCustomAttributes( mapType, "ActualShadowOffset", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualShadowOffset_Property") ), 
					new DisplayNameAttribute( "ActualShadowOffset" ) );
				// Fill and ActualFill. MapLayer registers Fill and ShadowFill under its own prefix
				// later, with no Actual partners.
				builder.AddCustomAttributes( mapType, "Fill", 
					new DescriptionAttribute( global::SR.GetString("MapElement_Fill_Property") ), 
					new DisplayNameAttribute( "Fill" ) );
				builder.AddCustomAttributes( mapType, "ActualFill", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualFill_Property") ), 
					new DisplayNameAttribute( "ActualFill" ) );
				// From here the stroke members each come in plain and Actual forms: Stroke, the
				// dash cap, the start and end line caps, the line join, the miter limit and the
				// thickness.
				builder.AddCustomAttributes( mapType, "Stroke", 
					new DescriptionAttribute( global::SR.GetString("MapElement_Stroke_Property") ), 
					new DisplayNameAttribute( "Stroke" ) );
				builder.AddCustomAttributes( mapType, "ActualStroke", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualStroke_Property") ), 
					new DisplayNameAttribute( "ActualStroke" ) );
				builder.AddCustomAttributes( mapType, "StrokeDashCap", 
					new DescriptionAttribute( global::SR.GetString("MapElement_StrokeDashCap_Property") ), 
					new DisplayNameAttribute( "StrokeDashCap" ) );
				builder.AddCustomAttributes( mapType, "ActualStrokeDashCap", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualStrokeDashCap_Property") ), 
					new DisplayNameAttribute( "ActualStrokeDashCap" ) );
				builder.AddCustomAttributes( mapType, "StrokeStartLineCap", 
					new DescriptionAttribute( global::SR.GetString("MapElement_StrokeStartLineCap_Property") ), 
					new DisplayNameAttribute( "StrokeStartLineCap" ) );
				builder.AddCustomAttributes( mapType, "ActualStrokeStartLineCap", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualStrokeStartLineCap_Property") ), 
					new DisplayNameAttribute( "ActualStrokeStartLineCap" ) );
				builder.AddCustomAttributes( mapType, "StrokeEndLineCap", 
					new DescriptionAttribute( global::SR.GetString("MapElement_StrokeEndLineCap_Property") ), 
					new DisplayNameAttribute( "StrokeEndLineCap" ) );
				builder.AddCustomAttributes( mapType, "ActualStrokeEndLineCap", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualStrokeEndLineCap_Property") ), 
					new DisplayNameAttribute( "ActualStrokeEndLineCap" ) );
				builder.AddCustomAttributes( mapType, "StrokeLineJoin", 
					new DescriptionAttribute( global::SR.GetString("MapElement_StrokeLineJoin_Property") ), 
					new DisplayNameAttribute( "StrokeLineJoin" ) );
				builder.AddCustomAttributes( mapType, "ActualStrokeLineJoin", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualStrokeLineJoin_Property") ), 
					new DisplayNameAttribute( "ActualStrokeLineJoin" ) );
				// StrokeMiterLimit and ActualStrokeMiterLimit are registered like the other stroke
				// members. Only descriptive metadata is attached; no value range or validation is
				// declared for them.
				builder.AddCustomAttributes( mapType, "StrokeMiterLimit", 
					new DescriptionAttribute( global::SR.GetString("MapElement_StrokeMiterLimit_Property") ), 
					new DisplayNameAttribute( "StrokeMiterLimit" ) );
				builder.AddCustomAttributes( mapType, "ActualStrokeMiterLimit", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualStrokeMiterLimit_Property") ), 
					new DisplayNameAttribute( "ActualStrokeMiterLimit" ) );
				builder.AddCustomAttributes( mapType, "StrokeThickness", 
					new DescriptionAttribute( global::SR.GetString("MapElement_StrokeThickness_Property") ), 
					new DisplayNameAttribute( "StrokeThickness" ) );
				builder.AddCustomAttributes( mapType, "ActualStrokeThickness", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualStrokeThickness_Property") ), 
					new DisplayNameAttribute( "ActualStrokeThickness" ) );
				// ActualStrokeDashArray is registered before StrokeDashArray, the reverse of the
				// neighbouring pairs. StrokeDashArray ends the MapElement block, and the next line
				// moves mapType to MapViewport.
				builder.AddCustomAttributes( mapType, "ActualStrokeDashArray", 
					new DescriptionAttribute( global::SR.GetString("MapElement_ActualStrokeDashArray_Property") ), 
					new DisplayNameAttribute( "ActualStrokeDashArray" ) );
				builder.AddCustomAttributes( mapType, "StrokeDashArray", 
					new DescriptionAttribute( global::SR.GetString("MapElement_StrokeDashArray_Property") ), 
					new DisplayNameAttribute( "StrokeDashArray" ) );

				// mapType now holds MapViewport. The LogicalParent, Rect and ContentPresenter
				// registrations that follow are separate from the same-named members of other
				// types.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapViewport" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// The Grid members: GridStroke, GridStrokeThickness, GridShadowStroke and
				// GridShadowOffset. Each gets a key with the MapViewport_ prefix.
				builder.AddCustomAttributes( mapType, "GridStroke", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_GridStroke_Property") ), 
					new DisplayNameAttribute( "GridStroke" ) );
				builder.AddCustomAttributes( mapType, "GridStrokeThickness", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_GridStrokeThickness_Property") ), 
					new DisplayNameAttribute( "GridStrokeThickness" ) );
				builder.AddCustomAttributes( mapType, "GridShadowStroke", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_GridShadowStroke_Property") ), 
					new DisplayNameAttribute( "GridShadowStroke" ) );
				builder.AddCustomAttributes( mapType, "GridShadowOffset", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_GridShadowOffset_Property") ), 
					new DisplayNameAttribute( "GridShadowOffset" ) );
				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ) );
				// Map on MapViewport. MapNavigationPane, MapColorSwatchPane, MapThumbnailPane,
				// MapScalePane and MapLayer also register a Map member, each through its own
				// prefixed key.
				builder.AddCustomAttributes( mapType, "Map", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_Map_Property") ), 
					new DisplayNameAttribute( "Map" ) );
				builder.AddCustomAttributes( mapType, "Rect", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_Rect_Property") ), 
					new DisplayNameAttribute( "Rect" ) );
				// DragPath and DragStyle, then PreviewPath and PreviewStyle, are registered as
				// four independent members. Each gets its own description and display name.
				builder.AddCustomAttributes( mapType, "DragPath", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_DragPath_Property") ), 
					new DisplayNameAttribute( "DragPath" ) );
				builder.AddCustomAttributes( mapType, "DragStyle", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_DragStyle_Property") ), 
					new DisplayNameAttribute( "DragStyle" ) );
				builder.AddCustomAttributes( mapType, "PreviewPath", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_PreviewPath_Property") ), 
					new DisplayNameAttribute( "PreviewPath" ) );
				builder.AddCustomAttributes( mapType, "PreviewStyle", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_PreviewStyle_Property") ), 
					new DisplayNameAttribute( "PreviewStyle" ) );
				builder.AddCustomAttributes( mapType, "ContentPresenter", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_ContentPresenter_Property") ), 
					new DisplayNameAttribute( "ContentPresenter" ) );
				builder.AddCustomAttributes( mapType, "RootCanvas", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_RootCanvas_Property") ), 
					new DisplayNameAttribute( "RootCanvas" ) );
				// MultiScaleImage is the last MapViewport member. The next reassignment moves on
				// to event-related types that get no member-level entries.
				builder.AddCustomAttributes( mapType, "MultiScaleImage", 
					new DescriptionAttribute( global::SR.GetString("MapViewport_MultiScaleImage_Property") ), 
					new DisplayNameAttribute( "MultiScaleImage" ) );

				// MapSelectionChangedEventArgs gets only the constant-false toolbox flag. No
				// member names are registered for it, so the table adds no descriptions or display
				// names for its members.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapSelectionChangedEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// The matching handler type is also registered only at type level. Event argument
				// and handler types take this form throughout the file whenever no member calls
				// follow.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapSelectionChangedEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// Resolves XamMap by name even though typeof(XamMap) is already used above. If the
				// type were moved or renamed, typeof would follow the change when compiled, but
				// this string would stop matching and GetType would return null.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.XamMap" );
				
				// XamMap is one of the controls that can appear in the toolbox. The flag is true
				// inside devenv.exe. Elsewhere it depends on
				// SR.GetString("XamWebMapAssetLibrary"). Example: another host with non-empty text
				// gives false || true = true, while empty text gives false || false = false. The
				// same resource text names the ToolboxCategoryAttribute, so whenever the flag
				// depends on the text, the category comes from that same key.
				builder.AddCustomAttributes( mapType, 
					new ToolboxBrowsableAttribute( isToolboxBrowsable || !string.IsNullOrEmpty(global::SR.GetString("XamWebMapAssetLibrary")) ),
					new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapAssetLibrary")) );

				// Passes the builder and XamMap to Utility.AddTelemetryAttributes. It has to run
				// while mapType still holds XamMap. It runs once more, later, for
				// XamMapAutomationPeer.
				Utility.AddTelemetryAttributes( builder, mapType );

				// Every XamMap member takes a fourth attribute, CategoryAttributeAnalytics. It is
				// built from the XamMap_Properties resource text, the control assembly and the
				// literal "XamMap". All XamMap registrations pass the same three arguments, so
				// they share one category value.
				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("XamMap_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// IsClickable, IsPannable and IsZoomable on XamMap each get the shared XamMap
				// category. MapElement and MapLayer register IsClickable without the analytics
				// category.
				builder.AddCustomAttributes( mapType, "IsClickable", 
					new DescriptionAttribute( global::SR.GetString("XamMap_IsClickable_Property") ), 
					new DisplayNameAttribute( "IsClickable" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "IsPannable", 
					new DescriptionAttribute( global::SR.GetString("XamMap_IsPannable_Property") ), 
					new DisplayNameAttribute( "IsPannable" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "IsZoomable", 
					new DescriptionAttribute( global::SR.GetString("XamMap_IsZoomable_Property") ), 
					new DisplayNameAttribute( "IsZoomable" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// RootPanel and RootElement are registered with descriptions, display names and
				// the category, like the other XamMap members.
				builder.AddCustomAttributes( mapType, "RootPanel", 
					new DescriptionAttribute( global::SR.GetString("XamMap_RootPanel_Property") ), 
					new DisplayNameAttribute( "RootPanel" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "RootElement", 
					new DescriptionAttribute( global::SR.GetString("XamMap_RootElement_Property") ), 
					new DisplayNameAttribute( "RootElement" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// MapProjection and MapProjectionType are two separate members with keys
				// XamMap_MapProjection_Property and XamMap_MapProjectionType_Property.
				builder.AddCustomAttributes( mapType, "MapProjection", 
					new DescriptionAttribute( global::SR.GetString("XamMap_MapProjection_Property") ), 
					new DisplayNameAttribute( "MapProjection" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "MapProjectionType", 
					new DescriptionAttribute( global::SR.GetString("XamMap_MapProjectionType_Property") ), 
					new DisplayNameAttribute( "MapProjectionType" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// LogicalChildren is the only member in the table given BrowsableAttribute(false).
				// That hides it from property grids, yet it still receives a description, a
				// display name and the shared XamMap category.
				builder.AddCustomAttributes( mapType, "LogicalChildren", 
					new DescriptionAttribute( global::SR.GetString("XamMap_LogicalChildren_Property") ), 
					new DisplayNameAttribute( "LogicalChildren" ) ,
					new BrowsableAttribute(false),
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "GridDisplayMode", 
					new DescriptionAttribute( global::SR.GetString("XamMap_GridDisplayMode_Property") ), 
					new DisplayNameAttribute( "GridDisplayMode" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// Layers on XamMap is described through XamMap_Layers_Property. The event
				// arguments for layer changes register their own OldLayers and NewLayers further
				// down.
				builder.AddCustomAttributes( mapType, "Layers", 
					new DescriptionAttribute( global::SR.GetString("XamMap_Layers_Property") ), 
					new DisplayNameAttribute( "Layers" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// The world-rectangle members: IsAutoWorldRect, WorldRect, AutoWorldRect and
				// ActualWorldRect. Each gets its own key and the shared category.
				builder.AddCustomAttributes( mapType, "IsAutoWorldRect", 
					new DescriptionAttribute( global::SR.GetString("XamMap_IsAutoWorldRect_Property") ), 
					new DisplayNameAttribute( "IsAutoWorldRect" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "WorldRect", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WorldRect_Property") ), 
					new DisplayNameAttribute( "WorldRect" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "AutoWorldRect", 
					new DescriptionAttribute( global::SR.GetString("XamMap_AutoWorldRect_Property") ), 
					new DisplayNameAttribute( "AutoWorldRect" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "ActualWorldRect", 
					new DescriptionAttribute( global::SR.GetString("XamMap_ActualWorldRect_Property") ), 
					new DisplayNameAttribute( "ActualWorldRect" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// The viewport members: Viewport, ViewportMargin, the border corner radius,
				// thickness and brush, ViewportBackground and ViewportRect. All use the XamMap_
				// prefix and the same category.
				builder.AddCustomAttributes( mapType, "Viewport", 
					new DescriptionAttribute( global::SR.GetString("XamMap_Viewport_Property") ), 
					new DisplayNameAttribute( "Viewport" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "ViewportMargin", 
					new DescriptionAttribute( global::SR.GetString("XamMap_ViewportMargin_Property") ), 
					new DisplayNameAttribute( "ViewportMargin" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "ViewportBorderCornerRadius", 
					new DescriptionAttribute( global::SR.GetString("XamMap_ViewportBorderCornerRadius_Property") ), 
					new DisplayNameAttribute( "ViewportBorderCornerRadius" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "ViewportBorderThickness", 
					new DescriptionAttribute( global::SR.GetString("XamMap_ViewportBorderThickness_Property") ), 
					new DisplayNameAttribute( "ViewportBorderThickness" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "ViewportBorderBrush", 
					new DescriptionAttribute( global::SR.GetString("XamMap_ViewportBorderBrush_Property") ), 
					new DisplayNameAttribute( "ViewportBorderBrush" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "ViewportBackground", 
					new DescriptionAttribute( global::SR.GetString("XamMap_ViewportBackground_Property") ), 
					new DisplayNameAttribute( "ViewportBackground" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "ViewportRect", 
					new DescriptionAttribute( global::SR.GetString("XamMap_ViewportRect_Property") ), 
					new DisplayNameAttribute( "ViewportRect" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// The window members: animation mode and duration, scale, centre and rectangle.
				// MapWindowRectChangedEventArgs registers WindowRect, WindowCenter and WindowScale
				// again under its own keys.
				builder.AddCustomAttributes( mapType, "WindowAnimationMode", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowAnimationMode_Property") ), 
					new DisplayNameAttribute( "WindowAnimationMode" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "WindowAnimationDuration", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowAnimationDuration_Property") ), 
					new DisplayNameAttribute( "WindowAnimationDuration" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "WindowScale", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowScale_Property") ), 
					new DisplayNameAttribute( "WindowScale" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "WindowCenter", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowCenter_Property") ), 
					new DisplayNameAttribute( "WindowCenter" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "WindowRect", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowRect_Property") ), 
					new DisplayNameAttribute( "WindowRect" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// WindowZoom, WindowZoomMinimum, WindowZoomMaximum and WindowZoomBase are
				// registered as four members. Only descriptive metadata is set here; nothing in
				// this table bounds their values.
				builder.AddCustomAttributes( mapType, "WindowZoom", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowZoom_Property") ), 
					new DisplayNameAttribute( "WindowZoom" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "WindowZoomMinimum", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowZoomMinimum_Property") ), 
					new DisplayNameAttribute( "WindowZoomMinimum" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "WindowZoomMaximum", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowZoomMaximum_Property") ), 
					new DisplayNameAttribute( "WindowZoomMaximum" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "WindowZoomBase", 
					new DescriptionAttribute( global::SR.GetString("XamMap_WindowZoomBase_Property") ), 
					new DisplayNameAttribute( "WindowZoomBase" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				builder.AddCustomAttributes( mapType, "ElementHoverAction", 
					new DescriptionAttribute( global::SR.GetString("XamMap_ElementHoverAction_Property") ), 
					new DisplayNameAttribute( "ElementHoverAction" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));
				// MapTileSource is the last XamMap member. The XamMap block covers everything from
				// the toolbox flag up to here.
				builder.AddCustomAttributes( mapType, "MapTileSource", 
					new DescriptionAttribute( global::SR.GetString("XamMap_MapTileSource_Property") ), 
					new DisplayNameAttribute( "MapTileSource" ) ,
					new CategoryAttributeAnalytics( global::SR.GetString("XamMap_Properties"), controlAssembly1, "XamMap" ));

				// MapWorldRectChangedEventArgs is hidden from the toolbox. Its OldWorldRect and
				// NewWorldRect members are described, unlike the event argument types that have no
				// member calls.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapWorldRectChangedEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "OldWorldRect", 
					new DescriptionAttribute( global::SR.GetString("MapWorldRectChangedEventArgs_OldWorldRect_Property") ), 
					new DisplayNameAttribute( "OldWorldRect" ) );
				builder.AddCustomAttributes( mapType, "NewWorldRect", 
					new DescriptionAttribute( global::SR.GetString("MapWorldRectChangedEventArgs_NewWorldRect_Property") ), 
					new DisplayNameAttribute( "NewWorldRect" ) );

				// The handler type for world-rectangle changes gets only the hidden toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapWorldRectChangedEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// SqlShapeReader is hidden and gets one described member, DataSource. MapLayer
				// registers a DataSource of its own with the analytics category.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.SqlShapeReader" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "DataSource", 
					new DescriptionAttribute( global::SR.GetString("SqlShapeReader_DataSource_Property") ), 
					new DisplayNameAttribute( "DataSource" ) );
				
				// Reader gets Layer, CoordinateSystem and DataMapping. CoordinateSystem is
				// registered as a member name here and is also resolved below as a type in its own
				// block.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.Reader" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Layer", 
					new DescriptionAttribute( global::SR.GetString("Reader_Layer_Property") ), 
					new DisplayNameAttribute( "Layer" ) );
				builder.AddCustomAttributes( mapType, "CoordinateSystem", 
					new DescriptionAttribute( global::SR.GetString("Reader_CoordinateSystem_Property") ), 
					new DisplayNameAttribute( "CoordinateSystem" ) );
				builder.AddCustomAttributes( mapType, "DataMapping", 
					new DescriptionAttribute( global::SR.GetString("Reader_DataMapping_Property") ), 
					new DisplayNameAttribute( "DataMapping" ) );
				
				// MillerCylindrical is hidden from the toolbox and described through keys with the
				// MillerCylindrical_ prefix.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MillerCylindrical" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Two registrations share this line: CentralMeridian, then Radius, which starts
				// right after the semicolon. Both apply to MillerCylindrical, because mapType does
				// not change between them.
				builder.AddCustomAttributes( mapType, "CentralMeridian", 
					new DescriptionAttribute( global::SR.GetString("MillerCylindrical_CentralMeridian_Property") ), 
					new DisplayNameAttribute( "CentralMeridian" ) );builder.AddCustomAttributes( mapType, "Radius", 
					new DescriptionAttribute( global::SR.GetString("MillerCylindrical_Radius_Property") ), 
					new DisplayNameAttribute( "Radius" ) );
				
				// Projection gets EllipsoidType. Geocs registers an EllipsoidType member too, with
				// the Geocs_ prefix.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.Projection" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "EllipsoidType", 
					new DescriptionAttribute( global::SR.GetString("Projection_EllipsoidType_Property") ), 
					new DisplayNameAttribute( "EllipsoidType" ) );
				
				// Mercator registers only CentralMeridian. SphericalMercator later registers a
				// CentralMeridian member with its own prefix.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.Mercator" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "CentralMeridian", 
					new DescriptionAttribute( global::SR.GetString("Mercator_CentralMeridian_Property") ), 
					new DisplayNameAttribute( "CentralMeridian" ) );
				
				// LambertConformalConic gets four members: StandardParallelNorth,
				// StandardParallelSouth, LatitudeOrigin and CentralMeridian, all with the
				// LambertConformalConic_ prefix.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.LambertConformalConic" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "StandardParallelNorth", 
					new DescriptionAttribute( global::SR.GetString("LambertConformalConic_StandardParallelNorth_Property") ), 
					new DisplayNameAttribute( "StandardParallelNorth" ) );
				builder.AddCustomAttributes( mapType, "StandardParallelSouth", 
					new DescriptionAttribute( global::SR.GetString("LambertConformalConic_StandardParallelSouth_Property") ), 
					new DisplayNameAttribute( "StandardParallelSouth" ) );
				builder.AddCustomAttributes( mapType, "LatitudeOrigin", 
					new DescriptionAttribute( global::SR.GetString("LambertConformalConic_LatitudeOrigin_Property") ), 
					new DisplayNameAttribute( "LatitudeOrigin" ) );
				builder.AddCustomAttributes( mapType, "CentralMeridian", 
					new DescriptionAttribute( global::SR.GetString("LambertConformalConic_CentralMeridian_Property") ), 
					new DisplayNameAttribute( "CentralMeridian" ) );
				
				// MapElementCollection and the MapPolylineCollection below get only the hidden
				// toolbox flag and no member descriptions.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapElementCollection" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapPolylineCollection" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// BubbleGauge is hidden from the toolbox and describes a single member, Value.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.BubbleGauge" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Value", 
					new DescriptionAttribute( global::SR.GetString("BubbleGauge_Value_Property") ), 
					new DisplayNameAttribute( "Value" ) );
				
				// MapNavigationPane is visible in the toolbox under the
				// XamWebMapSupportingControlsAssetLibrary resource instead of the XamMap one. The
				// same key drives both the flag and the category. MapPanPane, MapZoomPane,
				// MapColorSwatchPane, MapThumbnailPane and MapScalePane use the same pattern.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapNavigationPane" );
				
				builder.AddCustomAttributes( mapType, 
					new ToolboxBrowsableAttribute( isToolboxBrowsable || !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) ),
					new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) );
				
				// The MapNavigationPane members start with Map, LogicalParent and Orientation.
				// None of them gets a category attribute.
				builder.AddCustomAttributes( mapType, "Map", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_Map_Property") ), 
					new DisplayNameAttribute( "Map" ) );
				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ) );
				builder.AddCustomAttributes( mapType, "Orientation", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_Orientation_Property") ), 
					new DisplayNameAttribute( "Orientation" ) );
				// Four pan buttons, West, South, East and North, are registered one per call. The
				// order here has no effect on the attributes each receives.
				builder.AddCustomAttributes( mapType, "PanWestButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_PanWestButton_Property") ), 
					new DisplayNameAttribute( "PanWestButton" ) );
				builder.AddCustomAttributes( mapType, "PanSouthButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_PanSouthButton_Property") ), 
					new DisplayNameAttribute( "PanSouthButton" ) );
				builder.AddCustomAttributes( mapType, "PanEastButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_PanEastButton_Property") ), 
					new DisplayNameAttribute( "PanEastButton" ) );
				builder.AddCustomAttributes( mapType, "PanNorthButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_PanNorthButton_Property") ), 
					new DisplayNameAttribute( "PanNorthButton" ) );
				// Back, forward, zoom-in, zoom-out and fit buttons follow, then ZoomRange. Each
				// gets a key with the MapNavigationPane_ prefix.
				builder.AddCustomAttributes( mapType, "BackButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_BackButton_Property") ), 
					new DisplayNameAttribute( "BackButton" ) );
				builder.AddCustomAttributes( mapType, "ForwardButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_ForwardButton_Property") ), 
					new DisplayNameAttribute( "ForwardButton" ) );
				builder.AddCustomAttributes( mapType, "ZoomInButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_ZoomInButton_Property") ), 
					new DisplayNameAttribute( "ZoomInButton" ) );
				builder.AddCustomAttributes( mapType, "ZoomOutButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_ZoomOutButton_Property") ), 
					new DisplayNameAttribute( "ZoomOutButton" ) );
				builder.AddCustomAttributes( mapType, "FitButton", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_FitButton_Property") ), 
					new DisplayNameAttribute( "FitButton" ) );
				builder.AddCustomAttributes( mapType, "ZoomRange", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_ZoomRange_Property") ), 
					new DisplayNameAttribute( "ZoomRange" ) );
				// HorizontalRoot and VerticalRoot close the MapNavigationPane block.
				builder.AddCustomAttributes( mapType, "HorizontalRoot", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_HorizontalRoot_Property") ), 
					new DisplayNameAttribute( "HorizontalRoot" ) );
				builder.AddCustomAttributes( mapType, "VerticalRoot", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPane_VerticalRoot_Property") ), 
					new DisplayNameAttribute( "VerticalRoot" ) );
				
				// MapPanPane gets the visible toolbox flag and the supporting-controls category
				// but no member-level entries.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapPanPane" );
				
				builder.AddCustomAttributes( mapType, 
					new ToolboxBrowsableAttribute( isToolboxBrowsable || !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) ),
					new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) );
				
				// MapZoomPane is treated the same way as MapPanPane: visible under the
				// supporting-controls category, with no members described.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapZoomPane" );
				
				builder.AddCustomAttributes( mapType, 
					new ToolboxBrowsableAttribute( isToolboxBrowsable || !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) ),
					new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) );
				
				// MapLayerCollection is hidden and gets no member entries.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapLayerCollection" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// ShapefileEnumerable is hidden and describes its Source member.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.ShapefileEnumerable" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Source", 
					new DescriptionAttribute( global::SR.GetString("ShapefileEnumerable_Source_Property") ), 
					new DisplayNameAttribute( "Source" ) );
				
				// Geocs gets EllipsoidType and Ellipsoid. Ellipsoid is also resolved later as a
				// type of its own.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.Geocs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "EllipsoidType", 
					new DescriptionAttribute( global::SR.GetString("Geocs_EllipsoidType_Property") ), 
					new DisplayNameAttribute( "EllipsoidType" ) );
				builder.AddCustomAttributes( mapType, "Ellipsoid", 
					new DescriptionAttribute( global::SR.GetString("Geocs_Ellipsoid_Property") ), 
					new DisplayNameAttribute( "Ellipsoid" ) );
				
				// CoordinateSystem is resolved as a type here. It is hidden from the toolbox like
				// the other non-control types.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.CoordinateSystem" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Six registrations are packed onto these lines, each starting right after the
				// previous semicolon: UnitType, Unit, Geocs, Projection, FalseEasting and
				// FalseNorthing. All apply to CoordinateSystem.
				builder.AddCustomAttributes( mapType, "UnitType", 
					new DescriptionAttribute( global::SR.GetString("CoordinateSystem_UnitType_Property") ), 
					new DisplayNameAttribute( "UnitType" ) );builder.AddCustomAttributes( mapType, "Unit", 
					new DescriptionAttribute( global::SR.GetString("CoordinateSystem_Unit_Property") ), 
					new DisplayNameAttribute( "Unit" ) );builder.AddCustomAttributes( mapType, "Geocs", 
					new DescriptionAttribute( global::SR.GetString("CoordinateSystem_Geocs_Property") ), 
					new DisplayNameAttribute( "Geocs" ) );builder.AddCustomAttributes( mapType, "Projection", 
					new DescriptionAttribute( global::SR.GetString("CoordinateSystem_Projection_Property") ), 
					new DisplayNameAttribute( "Projection" ) );builder.AddCustomAttributes( mapType, "FalseEasting", 
					new DescriptionAttribute( global::SR.GetString("CoordinateSystem_FalseEasting_Property") ), 
					new DisplayNameAttribute( "FalseEasting" ) );builder.AddCustomAttributes( mapType, "FalseNorthing", 
					new DescriptionAttribute( global::SR.GetString("CoordinateSystem_FalseNorthing_Property") ), 
					new DisplayNameAttribute( "FalseNorthing" ) );
				
				// MapLayerImportEventArgs is hidden and gets member-level descriptions.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapLayerImportEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Three registrations on consecutive lines: Action, Exception and Progress, each
				// with a MapLayerImportEventArgs_ key.
				builder.AddCustomAttributes( mapType, "Action", 
					new DescriptionAttribute( global::SR.GetString("MapLayerImportEventArgs_Action_Property") ), 
					new DisplayNameAttribute( "Action" ) );builder.AddCustomAttributes( mapType, "Exception", 
					new DescriptionAttribute( global::SR.GetString("MapLayerImportEventArgs_Exception_Property") ), 
					new DisplayNameAttribute( "Exception" ) );builder.AddCustomAttributes( mapType, "Progress", 
					new DescriptionAttribute( global::SR.GetString("MapLayerImportEventArgs_Progress_Property") ), 
					new DisplayNameAttribute( "Progress" ) );
				
				// The import handler type gets only the hidden toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapLayerImportEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// MapElementHoverEventArgs describes Element. The click, render, mouse-button and
				// mouse event argument types later register an Element member each, with their own
				// prefixes.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapElementHoverEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Element", 
					new DescriptionAttribute( global::SR.GetString("MapElementHoverEventArgs_Element_Property") ), 
					new DisplayNameAttribute( "Element" ) );
				
				// The hover handler type, like the other handlers, gets no member entries.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapElementHoverEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// ProjectionUtil, LinearUnitCollection and LinearUnitUtil get only the hidden
				// toolbox flag, one call each.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.ProjectionUtil" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.LinearUnitCollection" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.LinearUnitUtil" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// CylindricalEqualArea is hidden and describes StandardParallel and
				// LongitudeOrigin.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.CylindricalEqualArea" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "StandardParallel", 
					new DescriptionAttribute( global::SR.GetString("CylindricalEqualArea_StandardParallel_Property") ), 
					new DisplayNameAttribute( "StandardParallel" ) );
				builder.AddCustomAttributes( mapType, "LongitudeOrigin", 
					new DescriptionAttribute( global::SR.GetString("CylindricalEqualArea_LongitudeOrigin_Property") ), 
					new DisplayNameAttribute( "LongitudeOrigin" ) );
				
				// UltraUnit is hidden from the toolbox.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.UltraUnit" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Four registrations are chained across these lines for UltraUnit: Name,
				// Abbreviation, Size and DisplaySubdivisions.
				builder.AddCustomAttributes( mapType, "Name", 
					new DescriptionAttribute( global::SR.GetString("UltraUnit_Name_Property") ), 
					new DisplayNameAttribute( "Name" ) );builder.AddCustomAttributes( mapType, "Abbreviation", 
					new DescriptionAttribute( global::SR.GetString("UltraUnit_Abbreviation_Property") ), 
					new DisplayNameAttribute( "Abbreviation" ) );builder.AddCustomAttributes( mapType, "Size", 
					new DescriptionAttribute( global::SR.GetString("UltraUnit_Size_Property") ), 
					new DisplayNameAttribute( "Size" ) );builder.AddCustomAttributes( mapType, "DisplaySubdivisions", 
					new DescriptionAttribute( global::SR.GetString("UltraUnit_DisplaySubdivisions_Property") ), 
					new DisplayNameAttribute( "DisplaySubdivisions" ) );
				
				// MapColorSwatchPane is visible under the supporting-controls category. Its flag
				// follows the same trace as MapNavigationPane: true in devenv.exe, otherwise true
				// only if the resource text is non-empty.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapColorSwatchPane" );
				
				builder.AddCustomAttributes( mapType, 
					new ToolboxBrowsableAttribute( isToolboxBrowsable || !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) ),
					new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) );
				
				// The MapColorSwatchPane members start with LogicalParent and Map and go on
				// through the label, display, shadow, corner and style members.
				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ) );
				builder.AddCustomAttributes( mapType, "Map", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_Map_Property") ), 
					new DisplayNameAttribute( "Map" ) );
				builder.AddCustomAttributes( mapType, "LabelMode", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_LabelMode_Property") ), 
					new DisplayNameAttribute( "LabelMode" ) );
				// LabelFormatString gets only a description and a display name. This table
				// attaches no type converter or editor to it.
				builder.AddCustomAttributes( mapType, "LabelFormatString", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_LabelFormatString_Property") ), 
					new DisplayNameAttribute( "LabelFormatString" ) );
				builder.AddCustomAttributes( mapType, "DisplayMode", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_DisplayMode_Property") ), 
					new DisplayNameAttribute( "DisplayMode" ) );
				builder.AddCustomAttributes( mapType, "ShadowOffset", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_ShadowOffset_Property") ), 
					new DisplayNameAttribute( "ShadowOffset" ) );
				builder.AddCustomAttributes( mapType, "CornerRadius", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_CornerRadius_Property") ), 
					new DisplayNameAttribute( "CornerRadius" ) );
				// LeaderStyle, SwatchStyle, ShadowStyle, TextStyle and TextShadowStyle are
				// registered one per call, each with the MapColorSwatchPane_ prefix.
				builder.AddCustomAttributes( mapType, "LeaderStyle", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_LeaderStyle_Property") ), 
					new DisplayNameAttribute( "LeaderStyle" ) );
				builder.AddCustomAttributes( mapType, "SwatchStyle", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_SwatchStyle_Property") ), 
					new DisplayNameAttribute( "SwatchStyle" ) );
				builder.AddCustomAttributes( mapType, "ShadowStyle", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_ShadowStyle_Property") ), 
					new DisplayNameAttribute( "ShadowStyle" ) );
				builder.AddCustomAttributes( mapType, "TextStyle", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_TextStyle_Property") ), 
					new DisplayNameAttribute( "TextStyle" ) );
				builder.AddCustomAttributes( mapType, "TextShadowStyle", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_TextShadowStyle_Property") ), 
					new DisplayNameAttribute( "TextShadowStyle" ) );
				builder.AddCustomAttributes( mapType, "ContentPresenter", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_ContentPresenter_Property") ), 
					new DisplayNameAttribute( "ContentPresenter" ) );
				// Layer and LayerName end the MapColorSwatchPane block. MapLayer registers its own
				// LayerName later.
				builder.AddCustomAttributes( mapType, "Layer", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_Layer_Property") ), 
					new DisplayNameAttribute( "Layer" ) );
				builder.AddCustomAttributes( mapType, "LayerName", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPane_LayerName_Property") ), 
					new DisplayNameAttribute( "LayerName" ) );
				
				// ValueScale is hidden. Its members cover the parent, layer, value range, auto
				// range and value stops.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.ValueScale" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("ValueScale_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ) );
				builder.AddCustomAttributes( mapType, "Layer", 
					new DescriptionAttribute( global::SR.GetString("ValueScale_Layer_Property") ), 
					new DisplayNameAttribute( "Layer" ) );
				// MinimumValue and MaximumValue are described separately. This table does not
				// enforce any relation between them.
				builder.AddCustomAttributes( mapType, "MinimumValue", 
					new DescriptionAttribute( global::SR.GetString("ValueScale_MinimumValue_Property") ), 
					new DisplayNameAttribute( "MinimumValue" ) );
				builder.AddCustomAttributes( mapType, "MaximumValue", 
					new DescriptionAttribute( global::SR.GetString("ValueScale_MaximumValue_Property") ), 
					new DisplayNameAttribute( "MaximumValue" ) );
				builder.AddCustomAttributes( mapType, "IsAutoRange", 
					new DescriptionAttribute( global::SR.GetString("ValueScale_IsAutoRange_Property") ), 
					new DisplayNameAttribute( "IsAutoRange" ) );
				// ValueStops and ValueStopCount are registered as two members, with keys that
				// differ only in the Count suffix.
				builder.AddCustomAttributes( mapType, "ValueStops", 
					new DescriptionAttribute( global::SR.GetString("ValueScale_ValueStops_Property") ), 
					new DisplayNameAttribute( "ValueStops" ) );
				builder.AddCustomAttributes( mapType, "ValueStopCount", 
					new DescriptionAttribute( global::SR.GetString("ValueScale_ValueStopCount_Property") ), 
					new DisplayNameAttribute( "ValueStopCount" ) );
				
				// MapLayersChangedEventArgs is hidden and describes OldLayers and NewLayers.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapLayersChangedEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "OldLayers", 
					new DescriptionAttribute( global::SR.GetString("MapLayersChangedEventArgs_OldLayers_Property") ), 
					new DisplayNameAttribute( "OldLayers" ) );
				builder.AddCustomAttributes( mapType, "NewLayers", 
					new DescriptionAttribute( global::SR.GetString("MapLayersChangedEventArgs_NewLayers_Property") ), 
					new DisplayNameAttribute( "NewLayers" ) );
				
				// The layers-changed handler gets only the hidden toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapLayersChangedEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// MapBrushesChangedEventArgs describes Brushes and CollectionChangedEventArgs.
				// CollectionChangedEventArgs is used purely as a member name string here.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapBrushesChangedEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Brushes", 
					new DescriptionAttribute( global::SR.GetString("MapBrushesChangedEventArgs_Brushes_Property") ), 
					new DisplayNameAttribute( "Brushes" ) );
				builder.AddCustomAttributes( mapType, "CollectionChangedEventArgs", 
					new DescriptionAttribute( global::SR.GetString("MapBrushesChangedEventArgs_CollectionChangedEventArgs_Property") ), 
					new DisplayNameAttribute( "CollectionChangedEventArgs" ) );
				
				// The brushes-changed handler gets only the hidden toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapBrushesChangedEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// ModifiedTransverseMercator describes LongitudeOrigin, LatitudeOrigin and
				// ScaleFactor.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.ModifiedTransverseMercator" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "LongitudeOrigin", 
					new DescriptionAttribute( global::SR.GetString("ModifiedTransverseMercator_LongitudeOrigin_Property") ), 
					new DisplayNameAttribute( "LongitudeOrigin" ) );
				builder.AddCustomAttributes( mapType, "LatitudeOrigin", 
					new DescriptionAttribute( global::SR.GetString("ModifiedTransverseMercator_LatitudeOrigin_Property") ), 
					new DisplayNameAttribute( "LatitudeOrigin" ) );
				builder.AddCustomAttributes( mapType, "ScaleFactor", 
					new DescriptionAttribute( global::SR.GetString("ModifiedTransverseMercator_ScaleFactor_Property") ), 
					new DisplayNameAttribute( "ScaleFactor" ) );
				
				// DistributionScale gets only the hidden toolbox flag, unlike LogarithmicScale
				// below, which also describes Base.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.DistributionScale" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// MapElementClickEventArgs describes Element under its own key.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapElementClickEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Element", 
					new DescriptionAttribute( global::SR.GetString("MapElementClickEventArgs_Element_Property") ), 
					new DisplayNameAttribute( "Element" ) );
				
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapElementClickEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// LogarithmicScale is hidden and describes one member, Base.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.LogarithmicScale" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Base", 
					new DescriptionAttribute( global::SR.GetString("LogarithmicScale_Base_Property") ), 
					new DisplayNameAttribute( "Base" ) );
				
				// ObliqueMercator describes LatitudeOrigin, LongitudeOrigin, ScaleFactor and
				// Azimuth.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.ObliqueMercator" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "LatitudeOrigin", 
					new DescriptionAttribute( global::SR.GetString("ObliqueMercator_LatitudeOrigin_Property") ), 
					new DisplayNameAttribute( "LatitudeOrigin" ) );
				builder.AddCustomAttributes( mapType, "LongitudeOrigin", 
					new DescriptionAttribute( global::SR.GetString("ObliqueMercator_LongitudeOrigin_Property") ), 
					new DisplayNameAttribute( "LongitudeOrigin" ) );
				builder.AddCustomAttributes( mapType, "ScaleFactor", 
					new DescriptionAttribute( global::SR.GetString("ObliqueMercator_ScaleFactor_Property") ), 
					new DisplayNameAttribute( "ScaleFactor" ) );
				builder.AddCustomAttributes( mapType, "Azimuth", 
					new DescriptionAttribute( global::SR.GetString("ObliqueMercator_Azimuth_Property") ), 
					new DisplayNameAttribute( "Azimuth" ) );
				
				// MapThumbnailPane is visible under the supporting-controls category, following
				// the same flag trace as the other panes.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapThumbnailPane" );
				
				builder.AddCustomAttributes( mapType, 
					new ToolboxBrowsableAttribute( isToolboxBrowsable || !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) ),
					new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) );
				
				// The MapThumbnailPane members run from ContentPresenter through DragCursor, each
				// with a MapThumbnailPane_ key and no category.
				builder.AddCustomAttributes( mapType, "ContentPresenter", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPane_ContentPresenter_Property") ), 
					new DisplayNameAttribute( "ContentPresenter" ) );
				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPane_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ) );
				builder.AddCustomAttributes( mapType, "Map", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPane_Map_Property") ), 
					new DisplayNameAttribute( "Map" ) );
				// WorldBackground, WorldStyle, WindowStyle and PreviewStyle are described as
				// separate members of the thumbnail pane.
				builder.AddCustomAttributes( mapType, "WorldBackground", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPane_WorldBackground_Property") ), 
					new DisplayNameAttribute( "WorldBackground" ) );
				builder.AddCustomAttributes( mapType, "WorldStyle", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPane_WorldStyle_Property") ), 
					new DisplayNameAttribute( "WorldStyle" ) );
				builder.AddCustomAttributes( mapType, "WindowStyle", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPane_WindowStyle_Property") ), 
					new DisplayNameAttribute( "WindowStyle" ) );
				builder.AddCustomAttributes( mapType, "PreviewStyle", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPane_PreviewStyle_Property") ), 
					new DisplayNameAttribute( "PreviewStyle" ) );
				builder.AddCustomAttributes( mapType, "DragCursor", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPane_DragCursor_Property") ), 
					new DisplayNameAttribute( "DragCursor" ) );
				
				// MapValueScaleChangedEventArgs and its handler get only the hidden toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapValueScaleChangedEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapValueScaleChangedEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// MapElementRenderEventArgs describes Element.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapElementRenderEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Element", 
					new DescriptionAttribute( global::SR.GetString("MapElementRenderEventArgs_Element_Property") ), 
					new DisplayNameAttribute( "Element" ) );
				
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapElementRenderEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// The mouse-button handler is resolved before its event argument type. Each block
				// changes mapType, so the calls after each GetType apply to that block's own type.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapMouseButtonEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapMouseButtonEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Element and Position are registered on consecutive lines for
				// MapMouseButtonEventArgs.
				builder.AddCustomAttributes( mapType, "Element", 
					new DescriptionAttribute( global::SR.GetString("MapMouseButtonEventArgs_Element_Property") ), 
					new DisplayNameAttribute( "Element" ) );builder.AddCustomAttributes( mapType, "Position", 
					new DescriptionAttribute( global::SR.GetString("MapMouseButtonEventArgs_Position_Property") ), 
					new DisplayNameAttribute( "Position" ) );
				
				// The mouse handler and MapMouseEventArgs follow the same handler-then-arguments
				// order as the mouse-button pair.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapMouseEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapMouseEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Element and Position for MapMouseEventArgs use the MapMouseEventArgs_ prefix,
				// separate from the mouse-button keys.
				builder.AddCustomAttributes( mapType, "Element", 
					new DescriptionAttribute( global::SR.GetString("MapMouseEventArgs_Element_Property") ), 
					new DisplayNameAttribute( "Element" ) );builder.AddCustomAttributes( mapType, "Position", 
					new DescriptionAttribute( global::SR.GetString("MapMouseEventArgs_Position_Property") ), 
					new DisplayNameAttribute( "Position" ) );
				
				// MapScalePane is the last visible pane in the table. It uses the
				// supporting-controls category and flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapScalePane" );
				
				builder.AddCustomAttributes( mapType, 
					new ToolboxBrowsableAttribute( isToolboxBrowsable || !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) ),
					new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")) );
				
				// The MapScalePane members start with LogicalParent, Map and ContentPresenter,
				// then go through the style, corner, shadow and display members.
				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ) );
				builder.AddCustomAttributes( mapType, "Map", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_Map_Property") ), 
					new DisplayNameAttribute( "Map" ) );
				builder.AddCustomAttributes( mapType, "ContentPresenter", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_ContentPresenter_Property") ), 
					new DisplayNameAttribute( "ContentPresenter" ) );
				// PrimaryStyle, ShadowStyle, SecondaryStyle, TextStyle and TextShadowStyle are
				// registered one per call.
				builder.AddCustomAttributes( mapType, "PrimaryStyle", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_PrimaryStyle_Property") ), 
					new DisplayNameAttribute( "PrimaryStyle" ) );
				builder.AddCustomAttributes( mapType, "ShadowStyle", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_ShadowStyle_Property") ), 
					new DisplayNameAttribute( "ShadowStyle" ) );
				builder.AddCustomAttributes( mapType, "SecondaryStyle", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_SecondaryStyle_Property") ), 
					new DisplayNameAttribute( "SecondaryStyle" ) );
				builder.AddCustomAttributes( mapType, "TextStyle", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_TextStyle_Property") ), 
					new DisplayNameAttribute( "TextStyle" ) );
				builder.AddCustomAttributes( mapType, "TextShadowStyle", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_TextShadowStyle_Property") ), 
					new DisplayNameAttribute( "TextShadowStyle" ) );
				builder.AddCustomAttributes( mapType, "CornerRadius", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_CornerRadius_Property") ), 
					new DisplayNameAttribute( "CornerRadius" ) );
				builder.AddCustomAttributes( mapType, "ShadowOffset", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_ShadowOffset_Property") ), 
					new DisplayNameAttribute( "ShadowOffset" ) );
				// IsDisplaySubdivisions and DisplayMode are described here. UltraUnit registers a
				// member named DisplaySubdivisions under its own key.
				builder.AddCustomAttributes( mapType, "IsDisplaySubdivisions", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_IsDisplaySubdivisions_Property") ), 
					new DisplayNameAttribute( "IsDisplaySubdivisions" ) );
				builder.AddCustomAttributes( mapType, "DisplayMode", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_DisplayMode_Property") ), 
					new DisplayNameAttribute( "DisplayMode" ) );
				// IsMetric with MetricUnits, then IsImperial with ImperialUnits, are four
				// independent members. This table attaches no rule linking the flags to the unit
				// members.
				builder.AddCustomAttributes( mapType, "IsMetric", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_IsMetric_Property") ), 
					new DisplayNameAttribute( "IsMetric" ) );
				builder.AddCustomAttributes( mapType, "MetricUnits", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_MetricUnits_Property") ), 
					new DisplayNameAttribute( "MetricUnits" ) );
				builder.AddCustomAttributes( mapType, "IsImperial", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_IsImperial_Property") ), 
					new DisplayNameAttribute( "IsImperial" ) );
				builder.AddCustomAttributes( mapType, "ImperialUnits", 
					new DescriptionAttribute( global::SR.GetString("MapScalePane_ImperialUnits_Property") ), 
					new DisplayNameAttribute( "ImperialUnits" ) );
				
				// SurfaceElement is hidden from the toolbox.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.SurfaceElement" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Three registrations for SurfaceElement on consecutive lines: ActualZIndex,
				// Polylines and WorldRect. These are the same member names PathElement registers,
				// but under SurfaceElement keys.
				builder.AddCustomAttributes( mapType, "ActualZIndex", 
					new DescriptionAttribute( global::SR.GetString("SurfaceElement_ActualZIndex_Property") ), 
					new DisplayNameAttribute( "ActualZIndex" ) );builder.AddCustomAttributes( mapType, "Polylines", 
					new DescriptionAttribute( global::SR.GetString("SurfaceElement_Polylines_Property") ), 
					new DisplayNameAttribute( "Polylines" ) );builder.AddCustomAttributes( mapType, "WorldRect", 
					new DescriptionAttribute( global::SR.GetString("SurfaceElement_WorldRect_Property") ), 
					new DisplayNameAttribute( "WorldRect" ) );
				
				// MapLayer is hidden from the toolbox and gets the largest set of member
				// registrations apart from MapElement.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapLayer" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// Only the first six MapLayer members, from LogicalParent through DataSource, take
				// CategoryAttributeAnalytics. It is built from the MapLayer_Properties text, the
				// control assembly and the literal "MapLayer". DataMapping and every member after
				// it carry only a description and a display name.
				builder.AddCustomAttributes( mapType, "LogicalParent", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_LogicalParent_Property") ), 
					new DisplayNameAttribute( "LogicalParent" ),
					new CategoryAttributeAnalytics( global::SR.GetString("MapLayer_Properties"), controlAssembly1, "MapLayer" ));
				builder.AddCustomAttributes( mapType, "Map", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_Map_Property") ), 
					new DisplayNameAttribute( "Map" ),
					new CategoryAttributeAnalytics( global::SR.GetString("MapLayer_Properties"), controlAssembly1, "MapLayer" ));
				// Reader here is a member name on MapLayer. A type named Reader is resolved
				// separately above.
				builder.AddCustomAttributes( mapType, "Reader", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_Reader_Property") ), 
					new DisplayNameAttribute( "Reader" ),
					new CategoryAttributeAnalytics( global::SR.GetString("MapLayer_Properties"), controlAssembly1, "MapLayer" ));
				builder.AddCustomAttributes( mapType, "WorldRect", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_WorldRect_Property") ), 
					new DisplayNameAttribute( "WorldRect" ),
					new CategoryAttributeAnalytics( global::SR.GetString("MapLayer_Properties"), controlAssembly1, "MapLayer" ));
				builder.AddCustomAttributes( mapType, "Elements", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_Elements_Property") ), 
					new DisplayNameAttribute( "Elements" ),
					new CategoryAttributeAnalytics( global::SR.GetString("MapLayer_Properties"), controlAssembly1, "MapLayer" ));
				builder.AddCustomAttributes( mapType, "DataSource", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_DataSource_Property") ), 
					new DisplayNameAttribute( "DataSource" ),
					new CategoryAttributeAnalytics( global::SR.GetString("MapLayer_Properties"), controlAssembly1, "MapLayer" ));
				// DataMapping is the first MapLayer member with no category attribute. Adding the
				// category to later members would mean passing the same three arguments used in
				// the first six calls.
				builder.AddCustomAttributes( mapType, "DataMapping", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_DataMapping_Property") ), 
					new DisplayNameAttribute( "DataMapping" ) );
				// Resolution and AutoCalculateResolution are described as separate members. This
				// table sets no precedence between them.
				builder.AddCustomAttributes( mapType, "Resolution", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_Resolution_Property") ), 
					new DisplayNameAttribute( "Resolution" ) );
				builder.AddCustomAttributes( mapType, "AutoCalculateResolution", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_AutoCalculateResolution_Property") ), 
					new DisplayNameAttribute( "AutoCalculateResolution" ) );
				builder.AddCustomAttributes( mapType, "LayerName", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_LayerName_Property") ), 
					new DisplayNameAttribute( "LayerName" ) );
				// The Actual-then-plain pairs for IsSelectable, IsClickable and IsSensitive repeat
				// the MapElement order, under MapLayer keys.
				builder.AddCustomAttributes( mapType, "ActualIsSelectable", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ActualIsSelectable_Property") ), 
					new DisplayNameAttribute( "ActualIsSelectable" ) );
				builder.AddCustomAttributes( mapType, "IsSelectable", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_IsSelectable_Property") ), 
					new DisplayNameAttribute( "IsSelectable" ) );
				builder.AddCustomAttributes( mapType, "ActualIsClickable", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ActualIsClickable_Property") ), 
					new DisplayNameAttribute( "ActualIsClickable" ) );
				builder.AddCustomAttributes( mapType, "IsClickable", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_IsClickable_Property") ), 
					new DisplayNameAttribute( "IsClickable" ) );
				builder.AddCustomAttributes( mapType, "ActualIsSensitive", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ActualIsSensitive_Property") ), 
					new DisplayNameAttribute( "ActualIsSensitive" ) );
				builder.AddCustomAttributes( mapType, "IsSensitive", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_IsSensitive_Property") ), 
					new DisplayNameAttribute( "IsSensitive" ) );
				// IsVisible, VisibleFromScale and VisibleToScale are three members with separate
				// keys. This table places no ordering constraint between the two scale values.
				builder.AddCustomAttributes( mapType, "IsVisible", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_IsVisible_Property") ), 
					new DisplayNameAttribute( "IsVisible" ) );
				builder.AddCustomAttributes( mapType, "VisibleFromScale", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_VisibleFromScale_Property") ), 
					new DisplayNameAttribute( "VisibleFromScale" ) );
				builder.AddCustomAttributes( mapType, "VisibleToScale", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_VisibleToScale_Property") ), 
					new DisplayNameAttribute( "VisibleToScale" ) );
				// ValueScale and ValueTemplate on MapLayer. ValueScale is also a type registered
				// in its own block above.
				builder.AddCustomAttributes( mapType, "ValueScale", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ValueScale_Property") ), 
					new DisplayNameAttribute( "ValueScale" ) );
				builder.AddCustomAttributes( mapType, "ValueTemplate", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ValueTemplate_Property") ), 
					new DisplayNameAttribute( "ValueTemplate" ) );
				// SmartOverlap and SmartFade are registered one per call with MapLayer_ keys.
				builder.AddCustomAttributes( mapType, "SmartOverlap", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_SmartOverlap_Property") ), 
					new DisplayNameAttribute( "SmartOverlap" ) );
				builder.AddCustomAttributes( mapType, "SmartFade", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_SmartFade_Property") ), 
					new DisplayNameAttribute( "SmartFade" ) );
				// ActualSymbolGeometry, SymbolGeometry, SymbolType and SymbolSize on MapLayer.
				// SymbolElement registers the same names, with their Actual forms, later.
				builder.AddCustomAttributes( mapType, "ActualSymbolGeometry", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ActualSymbolGeometry_Property") ), 
					new DisplayNameAttribute( "ActualSymbolGeometry" ) );
				builder.AddCustomAttributes( mapType, "SymbolGeometry", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_SymbolGeometry_Property") ), 
					new DisplayNameAttribute( "SymbolGeometry" ) );
				builder.AddCustomAttributes( mapType, "SymbolType", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_SymbolType_Property") ), 
					new DisplayNameAttribute( "SymbolType" ) );
				builder.AddCustomAttributes( mapType, "SymbolSize", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_SymbolSize_Property") ), 
					new DisplayNameAttribute( "SymbolSize" ) );
				// Caption and ToolTip on MapLayer get no TypeConverterAttribute, unlike the
				// MapElement ToolTip registrations.
				builder.AddCustomAttributes( mapType, "Caption", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_Caption_Property") ), 
					new DisplayNameAttribute( "Caption" ) );
				builder.AddCustomAttributes( mapType, "ToolTip", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ToolTip_Property") ), 
					new DisplayNameAttribute( "ToolTip" ) );
				// Brushes, FillMode, Fill, ShadowFill and ShadowOffset are the fill-related
				// MapLayer members, each with its own description key.
				builder.AddCustomAttributes( mapType, "Brushes", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_Brushes_Property") ), 
					new DisplayNameAttribute( "Brushes" ) );
				builder.AddCustomAttributes( mapType, "FillMode", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_FillMode_Property") ), 
					new DisplayNameAttribute( "FillMode" ) );
				builder.AddCustomAttributes( mapType, "Fill", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_Fill_Property") ), 
					new DisplayNameAttribute( "Fill" ) );
				builder.AddCustomAttributes( mapType, "ShadowFill", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ShadowFill_Property") ), 
					new DisplayNameAttribute( "ShadowFill" ) );
				builder.AddCustomAttributes( mapType, "ShadowOffset", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_ShadowOffset_Property") ), 
					new DisplayNameAttribute( "ShadowOffset" ) );
				// The stroke members on MapLayer have no Actual partners. StrokeDashOffset appears
				// only on MapLayer in this table.
				builder.AddCustomAttributes( mapType, "Stroke", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_Stroke_Property") ), 
					new DisplayNameAttribute( "Stroke" ) );
				builder.AddCustomAttributes( mapType, "StrokeDashArray", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_StrokeDashArray_Property") ), 
					new DisplayNameAttribute( "StrokeDashArray" ) );
				builder.AddCustomAttributes( mapType, "StrokeDashCap", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_StrokeDashCap_Property") ), 
					new DisplayNameAttribute( "StrokeDashCap" ) );
				builder.AddCustomAttributes( mapType, "StrokeDashOffset", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_StrokeDashOffset_Property") ), 
					new DisplayNameAttribute( "StrokeDashOffset" ) );
				builder.AddCustomAttributes( mapType, "StrokeEndLineCap", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_StrokeEndLineCap_Property") ), 
					new DisplayNameAttribute( "StrokeEndLineCap" ) );
				builder.AddCustomAttributes( mapType, "StrokeLineJoin", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_StrokeLineJoin_Property") ), 
					new DisplayNameAttribute( "StrokeLineJoin" ) );
				builder.AddCustomAttributes( mapType, "StrokeMiterLimit", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_StrokeMiterLimit_Property") ), 
					new DisplayNameAttribute( "StrokeMiterLimit" ) );
				builder.AddCustomAttributes( mapType, "StrokeStartLineCap", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_StrokeStartLineCap_Property") ), 
					new DisplayNameAttribute( "StrokeStartLineCap" ) );
				builder.AddCustomAttributes( mapType, "StrokeThickness", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_StrokeThickness_Property") ), 
					new DisplayNameAttribute( "StrokeThickness" ) );
				// IsAutoWorldRect, MinimumPathLength, MinimumLabellingSize and
				// CanHaveDuplicateInnerLabels close the MapLayer block.
				builder.AddCustomAttributes( mapType, "IsAutoWorldRect", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_IsAutoWorldRect_Property") ), 
					new DisplayNameAttribute( "IsAutoWorldRect" ) );
				builder.AddCustomAttributes( mapType, "MinimumPathLength", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_MinimumPathLength_Property") ), 
					new DisplayNameAttribute( "MinimumPathLength" ) );
				builder.AddCustomAttributes( mapType, "MinimumLabellingSize", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_MinimumLabellingSize_Property") ), 
					new DisplayNameAttribute( "MinimumLabellingSize" ) );
				builder.AddCustomAttributes( mapType, "CanHaveDuplicateInnerLabels", 
					new DescriptionAttribute( global::SR.GetString("MapLayer_CanHaveDuplicateInnerLabels_Property") ), 
					new DisplayNameAttribute( "CanHaveDuplicateInnerLabels" ) );
				
				// Ellipsoid is hidden from the toolbox. Its members are registered by their exact
				// declared names.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.Ellipsoid" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// The member names a, f, e2 and ep2 are matched exactly, including case. Their
				// description keys keep the same spelling, as in Ellipsoid_a_Property.
				builder.AddCustomAttributes( mapType, "a", 
					new DescriptionAttribute( global::SR.GetString("Ellipsoid_a_Property") ), 
					new DisplayNameAttribute( "a" ) );
				builder.AddCustomAttributes( mapType, "f", 
					new DescriptionAttribute( global::SR.GetString("Ellipsoid_f_Property") ), 
					new DisplayNameAttribute( "f" ) );
				builder.AddCustomAttributes( mapType, "e2", 
					new DescriptionAttribute( global::SR.GetString("Ellipsoid_e2_Property") ), 
					new DisplayNameAttribute( "e2" ) );
				builder.AddCustomAttributes( mapType, "ep2", 
					new DescriptionAttribute( global::SR.GetString("Ellipsoid_ep2_Property") ), 
					new DisplayNameAttribute( "ep2" ) );
				
				// EllipsoidUtil gets only the hidden toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.EllipsoidUtil" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// SymbolElement is hidden. It describes WorldRect and ActualZIndex, then the
				// symbol type, size and geometry pairs.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.SymbolElement" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "WorldRect", 
					new DescriptionAttribute( global::SR.GetString("SymbolElement_WorldRect_Property") ), 
					new DisplayNameAttribute( "WorldRect" ) );
				builder.AddCustomAttributes( mapType, "ActualZIndex", 
					new DescriptionAttribute( global::SR.GetString("SymbolElement_ActualZIndex_Property") ), 
					new DisplayNameAttribute( "ActualZIndex" ) );
				// SymbolType, SymbolSize and SymbolGeometry each come before their Actual-prefixed
				// partner. That makes six registrations with SymbolElement_ keys.
				builder.AddCustomAttributes( mapType, "SymbolType", 
					new DescriptionAttribute( global::SR.GetString("SymbolElement_SymbolType_Property") ), 
					new DisplayNameAttribute( "SymbolType" ) );
				builder.AddCustomAttributes( mapType, "ActualSymbolType", 
					new DescriptionAttribute( global::SR.GetString("SymbolElement_ActualSymbolType_Property") ), 
					new DisplayNameAttribute( "ActualSymbolType" ) );
				builder.AddCustomAttributes( mapType, "SymbolSize", 
					new DescriptionAttribute( global::SR.GetString("SymbolElement_SymbolSize_Property") ), 
					new DisplayNameAttribute( "SymbolSize" ) );
				builder.AddCustomAttributes( mapType, "ActualSymbolSize", 
					new DescriptionAttribute( global::SR.GetString("SymbolElement_ActualSymbolSize_Property") ), 
					new DisplayNameAttribute( "ActualSymbolSize" ) );
				builder.AddCustomAttributes( mapType, "SymbolGeometry", 
					new DescriptionAttribute( global::SR.GetString("SymbolElement_SymbolGeometry_Property") ), 
					new DisplayNameAttribute( "SymbolGeometry" ) );
				builder.AddCustomAttributes( mapType, "ActualSymbolGeometry", 
					new DescriptionAttribute( global::SR.GetString("SymbolElement_ActualSymbolGeometry_Property") ), 
					new DisplayNameAttribute( "ActualSymbolGeometry" ) );
				
				// MapPolyline gets only the hidden toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapPolyline" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// ShapeFileReader describes Uri. Its name differs in case from ShapefileEnumerable
				// and ShapefileRow, and GetType needs the exact casing of each.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.ShapeFileReader" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Uri", 
					new DescriptionAttribute( global::SR.GetString("ShapeFileReader_Uri_Property") ), 
					new DisplayNameAttribute( "Uri" ) );
				
				// MapWindowRectChangedEventArgs describes WindowRect, WindowCenter and WindowScale
				// under its own prefix.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapWindowRectChangedEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "WindowRect", 
					new DescriptionAttribute( global::SR.GetString("MapWindowRectChangedEventArgs_WindowRect_Property") ), 
					new DisplayNameAttribute( "WindowRect" ) );
				builder.AddCustomAttributes( mapType, "WindowCenter", 
					new DescriptionAttribute( global::SR.GetString("MapWindowRectChangedEventArgs_WindowCenter_Property") ), 
					new DisplayNameAttribute( "WindowCenter" ) );
				builder.AddCustomAttributes( mapType, "WindowScale", 
					new DescriptionAttribute( global::SR.GetString("MapWindowRectChangedEventArgs_WindowScale_Property") ), 
					new DisplayNameAttribute( "WindowScale" ) );
				
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapWindowRectChangedEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// MapRectChangedEventArgs describes Rect. Its handler, just below, gets only the
				// toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapRectChangedEventArgs" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Rect", 
					new DescriptionAttribute( global::SR.GetString("MapRectChangedEventArgs_Rect_Property") ), 
					new DisplayNameAttribute( "Rect" ) );
				
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapRectChangedEventHandler" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// CylindricalEquidistant describes Radius, CentralMeridian and StandardParallel.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.CylindricalEquidistant" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Radius", 
					new DescriptionAttribute( global::SR.GetString("CylindricalEquidistant_Radius_Property") ), 
					new DisplayNameAttribute( "Radius" ) );
				builder.AddCustomAttributes( mapType, "CentralMeridian", 
					new DescriptionAttribute( global::SR.GetString("CylindricalEquidistant_CentralMeridian_Property") ), 
					new DisplayNameAttribute( "CentralMeridian" ) );
				builder.AddCustomAttributes( mapType, "StandardParallel", 
					new DescriptionAttribute( global::SR.GetString("CylindricalEquidistant_StandardParallel_Property") ), 
					new DisplayNameAttribute( "StandardParallel" ) );
				
				// ShapefileRow describes Type, Origin, Bounds, PointCollections and Attributes.
				// These are plain member name strings; Type and Attributes name members of
				// ShapefileRow, not the System types.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.ShapefileRow" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Type", 
					new DescriptionAttribute( global::SR.GetString("ShapefileRow_Type_Property") ), 
					new DisplayNameAttribute( "Type" ) );
				builder.AddCustomAttributes( mapType, "Origin", 
					new DescriptionAttribute( global::SR.GetString("ShapefileRow_Origin_Property") ), 
					new DisplayNameAttribute( "Origin" ) );
				builder.AddCustomAttributes( mapType, "Bounds", 
					new DescriptionAttribute( global::SR.GetString("ShapefileRow_Bounds_Property") ), 
					new DisplayNameAttribute( "Bounds" ) );
				builder.AddCustomAttributes( mapType, "PointCollections", 
					new DescriptionAttribute( global::SR.GetString("ShapefileRow_PointCollections_Property") ), 
					new DisplayNameAttribute( "PointCollections" ) );
				builder.AddCustomAttributes( mapType, "Attributes", 
					new DescriptionAttribute( global::SR.GetString("ShapefileRow_Attributes_Property") ), 
					new DisplayNameAttribute( "Attributes" ) );
				
				// TransverseMercator describes Zone, CentralMeridian, LatitudeOrigin and
				// ScaleFactor.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.TransverseMercator" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "Zone", 
					new DescriptionAttribute( global::SR.GetString("TransverseMercator_Zone_Property") ), 
					new DisplayNameAttribute( "Zone" ) );
				builder.AddCustomAttributes( mapType, "CentralMeridian", 
					new DescriptionAttribute( global::SR.GetString("TransverseMercator_CentralMeridian_Property") ), 
					new DisplayNameAttribute( "CentralMeridian" ) );
				builder.AddCustomAttributes( mapType, "LatitudeOrigin", 
					new DescriptionAttribute( global::SR.GetString("TransverseMercator_LatitudeOrigin_Property") ), 
					new DisplayNameAttribute( "LatitudeOrigin" ) );
				builder.AddCustomAttributes( mapType, "ScaleFactor", 
					new DescriptionAttribute( global::SR.GetString("TransverseMercator_ScaleFactor_Property") ), 
					new DisplayNameAttribute( "ScaleFactor" ) );
				
				// SphericalMercator describes only CentralMeridian.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.SphericalMercator" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "CentralMeridian", 
					new DescriptionAttribute( global::SR.GetString("SphericalMercator_CentralMeridian_Property") ), 
					new DisplayNameAttribute( "CentralMeridian" ) );
				
				// LinearScale gets only the hidden toolbox flag.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.LinearScale" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						
				// XamMapAutomationPeer sits in the AutomationPeers sub-namespace, so its full name
				// carries that extra segment. It is hidden like the other non-control types.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.AutomationPeers.XamMapAutomationPeer" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// The second call to Utility.AddTelemetryAttributes, made while mapType holds
				// XamMapAutomationPeer. It must stay before the next reassignment to reach that
				// type.
				Utility.AddTelemetryAttributes( builder, mapType );

				// The automation peer for MapThumbnailPane describes DockPosition, CanMove,
				// CanResize and CanRotate.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.AutomationPeers.MapThumbnailPaneAutomationPeer" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "DockPosition", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPaneAutomationPeer_DockPosition_Property") ), 
					new DisplayNameAttribute( "DockPosition" ) );
				builder.AddCustomAttributes( mapType, "CanMove", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPaneAutomationPeer_CanMove_Property") ), 
					new DisplayNameAttribute( "CanMove" ) );
				builder.AddCustomAttributes( mapType, "CanResize", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPaneAutomationPeer_CanResize_Property") ), 
					new DisplayNameAttribute( "CanResize" ) );
				builder.AddCustomAttributes( mapType, "CanRotate", 
					new DescriptionAttribute( global::SR.GetString("MapThumbnailPaneAutomationPeer_CanRotate_Property") ), 
					new DisplayNameAttribute( "CanRotate" ) );
				
				// The MapScalePane automation peer registers the same four members under its own
				// prefix.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "DockPosition", 
					new DescriptionAttribute( global::SR.GetString("MapScalePaneAutomationPeer_DockPosition_Property") ), 
					new DisplayNameAttribute( "DockPosition" ) );
				builder.AddCustomAttributes( mapType, "CanMove", 
					new DescriptionAttribute( global::SR.GetString("MapScalePaneAutomationPeer_CanMove_Property") ), 
					new DisplayNameAttribute( "CanMove" ) );
				builder.AddCustomAttributes( mapType, "CanResize", 
					new DescriptionAttribute( global::SR.GetString("MapScalePaneAutomationPeer_CanResize_Property") ), 
					new DisplayNameAttribute( "CanResize" ) );
				builder.AddCustomAttributes( mapType, "CanRotate", 
					new DescriptionAttribute( global::SR.GetString("MapScalePaneAutomationPeer_CanRotate_Property") ), 
					new DisplayNameAttribute( "CanRotate" ) );
				
				// The MapNavigationPane automation peer repeats the four-member pattern with
				// MapNavigationPaneAutomationPeer_ keys.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "DockPosition", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPaneAutomationPeer_DockPosition_Property") ), 
					new DisplayNameAttribute( "DockPosition" ) );
				builder.AddCustomAttributes( mapType, "CanMove", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPaneAutomationPeer_CanMove_Property") ), 
					new DisplayNameAttribute( "CanMove" ) );
				builder.AddCustomAttributes( mapType, "CanResize", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPaneAutomationPeer_CanResize_Property") ), 
					new DisplayNameAttribute( "CanResize" ) );
				builder.AddCustomAttributes( mapType, "CanRotate", 
					new DescriptionAttribute( global::SR.GetString("MapNavigationPaneAutomationPeer_CanRotate_Property") ), 
					new DisplayNameAttribute( "CanRotate" ) );
				
				// The MapColorSwatchPane automation peer is the last of the four peers that use
				// this pattern.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				builder.AddCustomAttributes( mapType, "DockPosition", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPaneAutomationPeer_DockPosition_Property") ), 
					new DisplayNameAttribute( "DockPosition" ) );
				builder.AddCustomAttributes( mapType, "CanMove", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPaneAutomationPeer_CanMove_Property") ), 
					new DisplayNameAttribute( "CanMove" ) );
				builder.AddCustomAttributes( mapType, "CanResize", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPaneAutomationPeer_CanResize_Property") ), 
					new DisplayNameAttribute( "CanResize" ) );
				builder.AddCustomAttributes( mapType, "CanRotate", 
					new DescriptionAttribute( global::SR.GetString("MapColorSwatchPaneAutomationPeer_CanRotate_Property") ), 
					new DisplayNameAttribute( "CanRotate" ) );
				
				// MapSRProvider is hidden. It describes the zoom, pan, back and fit members.
				mapType = controlAssembly1.GetType( "Synetors.Controls.Maps.MapSRProvider" );
				
				builder.AddCustomAttributes( mapType, new Attribute[]{
																			  new ToolboxBrowsableAttribute( ! isToolboxBrowsable && !string.IsNullOrEmpty("")) });						

				// ZoomIn and ZoomOut, then the four Pan members, then Back and FitWindow, each get
				// a MapSRProvider_ key. Unlike MapNavigationPane, no forward member is registered
				// here.
				builder.AddCustomAttributes( mapType, "ZoomIn", 
					new DescriptionAttribute( global::SR.GetString("MapSRProvider_ZoomIn_Property") ), 
					new DisplayNameAttribute( "ZoomIn" ) );
				builder.AddCustomAttributes( mapType, "ZoomOut", 
					new DescriptionAttribute( global::SR.GetString("MapSRProvider_ZoomOut_Property") ), 
					new DisplayNameAttribute( "ZoomOut" ) );
				builder.AddCustomAttributes( mapType, "PanNorth", 
					new DescriptionAttribute( global::SR.GetString("MapSRProvider_PanNorth_Property") ), 
					new DisplayNameAttribute( "PanNorth" ) );
				builder.AddCustomAttributes( mapType, "PanWest", 
					new DescriptionAttribute( global::SR.GetString("MapSRProvider_PanWest_Property") ), 
					new DisplayNameAttribute( "PanWest" ) );
				builder.AddCustomAttributes( mapType, "PanSouth", 
					new DescriptionAttribute( global::SR.GetString("MapSRProvider_PanSouth_Property") ), 
					new DisplayNameAttribute( "PanSouth" ) );
				builder.AddCustomAttributes( mapType, "PanEast", 
					new DescriptionAttribute( global::SR.GetString("MapSRProvider_PanEast_Property") ), 
					new DisplayNameAttribute( "PanEast" ) );
				builder.AddCustomAttributes( mapType, "Back", 
					new DescriptionAttribute( global::SR.GetString("MapSRProvider_Back_Property") ), 
					new DisplayNameAttribute( "Back" ) );
				builder.AddCustomAttributes( mapType, "FitWindow", 
					new DescriptionAttribute( global::SR.GetString("MapSRProvider_FitWindow_Property") ), 
					new DisplayNameAttribute( "FitWindow" ) );

                // CreateTable turns everything collected above into the table returned to the
                // host. Each read of the property ends here with a newly built table.
                return builder.CreateTable();
            }
        }

        #endregion //Properties	
    
		#region Constructor

        /// <summary>
        /// The constructor is empty. The class holds no fields, and all work happens inside the
        /// AttributeTable getter.
        /// </summary>
        public MetadataStore()
        {
        }

		#endregion //Constructor

	}

    #endregion // MetadataStore
}
