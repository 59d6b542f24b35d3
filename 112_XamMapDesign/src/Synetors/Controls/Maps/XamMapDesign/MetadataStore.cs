/*
 * Builds the designer metadata for the map library. One getter looks up each public type in the
 * assembly that holds XamMap by its full name and records, through a single AttributeTableBuilder,
 * a toolbox flag for the type plus a localized description and a display name for each listed
 * member. Control runs straight down the getter with no loops or if statements: the local
 * mapElement is pointed at the next type before that type's entries, so each group must sit below
 * its own assignment and above the next one. Whether the host process is devenv.exe is read once
 * at the start and decides every toolbox flag. Description texts come from SR under keys shaped
 * TypeName_Member_Property, and a few members also get a category, a hidden flag or a string
 * converter.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.ComponentModel;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Synetors.Controls.Maps.AutomationPeers;

namespace Synetors.Controls.Maps.XamMapDesign
{
	/// <summary>
	/// Implements IProvideAttributeTable, the designer-extensibility interface whose AttributeTable
	/// a designer host reads to attach design-time attributes to runtime types, so the runtime
	/// assembly does not have to carry them itself. The class declares no fields and nothing is
	/// cached between reads. Each read of the property builds a new table from scratch, repeats
	/// both Utility calls and fetches every resource string again.
	/// </summary>
	internal class MetadataStore : IProvideAttributeTable
	{
		#region IProvideAttributeTable Members

		/// <summary>
		/// Returns the finished table only after every entry has been added. An exception from the
		/// process query, the Utility calls, an SR lookup or the builder leaves the getter before
		/// CreateTable runs, so the caller never receives a partial table.
		/// </summary>
		public Microsoft.Windows.Design.Metadata.AttributeTable AttributeTable
		{
			// The body is one long straight sequence. Order matters in three places only: each
			// member group must follow the mapElement assignment for its own type, it must come
			// before the next assignment, and CreateTable must come last.
			get
			{
				// String.Equals(string) compares ordinally and case-sensitively against the file
				// name of the process's main module. "devenv.exe" yields true, while "DEVENV.EXE"
				// or any other executable name yields false. The value is computed once and read
				// by every toolbox flag below, and it works two ways: helper types are hidden when
				// it is true, while XamMap and the pane types are forced visible.
				bool isDevEnv = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
				// Gathers every type-level and member-level attribute added below. Nothing reaches
				// the designer until CreateTable turns the builder into the AttributeTable at the
				// end; a builder abandoned before that point contributes nothing.
				AttributeTableBuilder builder = new AttributeTableBuilder();

				// Anchors every lookup. Only type.Assembly is used afterwards, so every name
				// passed to GetType below must belong to the same assembly as XamMap. The typeof
				// reference also binds this metadata code to the runtime assembly at compile time,
				// while all other types are reached only by string.
				Type type = typeof(Synetors.Controls.Maps.XamMap);
				// Passes a RequestData built from the runtime assembly and the label "Read
				// attributes" to Utility.SendWebRequest before any attribute is added. The getter
				// has no cache, so this call runs once for every table build. An exception
				// escaping it ends the build before a single entry exists.
				Utility.SendWebRequest(new RequestData(type.Assembly, "Read attributes"));

				// Assembly.GetType(string) needs the exact, case-sensitive, namespace-qualified
				// name and returns null when no such type exists. Renaming or moving a runtime
				// type therefore also means changing its string here. The same local is reassigned
				// for every later type in the getter.
				Type mapElement = type.Assembly.GetType("Synetors.Controls.Maps.PathElement");

				
				
					// The literal "PathElement" is never null or empty, so the right operand is
					// always true and the whole flag reduces to !isDevEnv. Inside devenv.exe the
					// type gets ToolboxBrowsable(false); in any other host it gets
					// ToolboxBrowsable(true). Most types below repeat this shape with their own
					// name as the literal.
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("PathElement")));

                        #region Polylines Property on PathElement
                
                            // The member overload keys each entry by type plus member name, and
                            // the name must match a member on PathElement. The description is
                            // fetched under "PathElement_Polylines_Property", built from the
                            // simple type name, the member name and "_Property".
                            // DisplayNameAttribute repeats the member name unchanged, so the label
                            // shown matches the code name.
                            builder.AddCustomAttributes(mapElement, "Polylines", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("PathElement_Polylines_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Polylines"));
	
                        #endregion //Polylines
                    
                        #region WorldRect Property on PathElement
                
                            // PathElement, MapElement, XamMap, SurfaceElement, MapLayer and
                            // SymbolElement all register a WorldRect. Each one lands in its own
                            // type's entry under its own key, here
                            // "PathElement_WorldRect_Property", so their texts can differ without
                            // colliding.
                            builder.AddCustomAttributes(mapElement, "WorldRect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("PathElement_WorldRect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WorldRect"));
	
                        #endregion //WorldRect
                    
                        #region ActualZIndex Property on PathElement
                
                            // Last PathElement entry. Anything added after the next assignment
                            // goes to MapElement instead, so a new PathElement member has to be
                            // inserted above that line.
                            builder.AddCustomAttributes(mapElement, "ActualZIndex", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("PathElement_ActualZIndex_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualZIndex"));
	
                        #endregion //ActualZIndex
                    

				// From here until the next assignment, every entry attaches to the type named
				// MapElement. This group registers many base and Actual pairs, such as Fill and
				// ActualFill. Each member of a pair is an independent entry with its own key and
				// its own resource text.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapElement");

				
					// Same reduction as for PathElement: the literal is non-empty, so MapElement
					// is hidden from the toolbox exactly when the host is devenv.exe and shown
					// everywhere else.
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapElement")));

                        #region LogicalParent Property on MapElement
                
                            // LogicalParent is registered on MapElement, MapViewport, XamMap,
                            // MapNavigationPane, MapColorSwatchPane, ValueScale, MapThumbnailPane,
                            // MapScalePane and MapLayer. Every registration uses a key prefixed by
                            // its own type name, here "MapElement_LogicalParent_Property", so
                            // translating one leaves the others unchanged.
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_LogicalParent_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LogicalParent"));
	
                        #endregion //LogicalParent
                    
                        #region Layer Property on MapElement
                
                            // This Layer entry is separate from the Layer entries on Reader,
                            // MapColorSwatchPane and ValueScale. Only the key
                            // "MapElement_Layer_Property" ties it to its text in SR.
                            builder.AddCustomAttributes(mapElement, "Layer", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_Layer_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Layer"));
	
                        #endregion //Layer
                    
                        #region HasCustomProperties Property on MapElement
                
                            // HasCustomProperties appears only on MapElement in this table; its
                            // description comes from "MapElement_HasCustomProperties_Property".
                            builder.AddCustomAttributes(mapElement, "HasCustomProperties", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_HasCustomProperties_Property")),
                                new System.ComponentModel.DisplayNameAttribute("HasCustomProperties"));
	
                        #endregion //HasCustomProperties
                    
                        #region WorldRect Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "WorldRect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_WorldRect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WorldRect"));
	
                        #endregion //WorldRect
                    
                        #region ActualSymbolOrigin Property on MapElement
                
                            // ActualSymbolOrigin and SymbolOrigin are registered as two separate
                            // members. Removing one entry leaves the other's description and
                            // display name in place.
                            builder.AddCustomAttributes(mapElement, "ActualSymbolOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualSymbolOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualSymbolOrigin"));
	
                        #endregion //ActualSymbolOrigin
                    
                        #region SymbolOrigin Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "SymbolOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_SymbolOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SymbolOrigin"));
	
                        #endregion //SymbolOrigin
                    
                        #region Name Property on MapElement
                
                            // A member called Name is matched like any other string. UltraUnit
                            // later registers its own Name under "UltraUnit_Name_Property", and
                            // neither entry affects the other.
                            builder.AddCustomAttributes(mapElement, "Name", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_Name_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Name"));
	
                        #endregion //Name
                    
                        #region ToolTip Property on MapElement
                
                            // The added TypeConverterAttribute names StringConverter, the
                            // framework converter between a value and its string form, which
                            // designer tools consult when they show or edit this property. Only
                            // ToolTip and ActualToolTip on MapElement receive a converter anywhere
                            // in the table; MapLayer's ToolTip later gets only a description and a
                            // display name.
                            builder.AddCustomAttributes(mapElement, "ToolTip", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ToolTip_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ToolTip"),
                                new TypeConverterAttribute(typeof(StringConverter)));
	
                        #endregion //ToolTip
                    
                        #region ActualToolTip Property on MapElement
                
                            // Mirrors the ToolTip entry, converter included. Each call creates its
                            // own attribute instances, so changing the converter on ToolTip does
                            // not change it here; the two must be edited together.
                            builder.AddCustomAttributes(mapElement, "ActualToolTip", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualToolTip_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualToolTip"),
                                new TypeConverterAttribute(typeof(StringConverter)));
	
                        #endregion //ActualToolTip
                    
                        #region Visibility Property on MapElement
                
                            // Visibility and ActualVisibility are listed as two members, like the
                            // other pairs in this group. Each entry stands alone, and its key
                            // differs only by the Actual prefix on the member part.
                            builder.AddCustomAttributes(mapElement, "Visibility", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_Visibility_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Visibility"));
	
                        #endregion //Visibility
                    
                        #region ActualVisibility Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualVisibility", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualVisibility_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualVisibility"));
	
                        #endregion //ActualVisibility
                    
                        #region ZIndex Property on MapElement
                
                            // ZIndex here and ActualZIndex next are distinct members. Only
                            // ActualZIndex recurs on other types (PathElement, SurfaceElement,
                            // SymbolElement).
                            builder.AddCustomAttributes(mapElement, "ZIndex", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ZIndex_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ZIndex"));
	
                        #endregion //ZIndex
                    
                        #region ActualZIndex Property on MapElement
                
                            // Second ActualZIndex in the table. PathElement's earlier entry is
                            // keyed to PathElement, so this one attaches to MapElement without
                            // replacing it.
                            builder.AddCustomAttributes(mapElement, "ActualZIndex", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualZIndex_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualZIndex"));
	
                        #endregion //ActualZIndex
                    
                        #region ActualValueTemplate Property on MapElement
                
                            // ActualValueTemplate is registered here. MapLayer later registers a
                            // ValueTemplate member, which is a different name on a different type.
                            builder.AddCustomAttributes(mapElement, "ActualValueTemplate", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualValueTemplate_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualValueTemplate"));
	
                        #endregion //ActualValueTemplate
                    
                        #region Value Property on MapElement
                
                            // Value is registered here and again on BubbleGauge under
                            // "BubbleGauge_Value_Property". The two never share text because their
                            // key prefixes differ.
                            builder.AddCustomAttributes(mapElement, "Value", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_Value_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Value"));
	
                        #endregion //Value
                    
                        #region ScaledValue Property on MapElement
                
                            // ScaledValue is keyed "MapElement_ScaledValue_Property" and appears
                            // only on MapElement.
                            builder.AddCustomAttributes(mapElement, "ScaledValue", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ScaledValue_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ScaledValue"));
	
                        #endregion //ScaledValue
                    
                        #region ActualFillMode Property on MapElement
                
                            // ActualFillMode here and FillMode on MapLayer are separate names on
                            // separate types, each with its own resource key.
                            builder.AddCustomAttributes(mapElement, "ActualFillMode", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualFillMode_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualFillMode"));
	
                        #endregion //ActualFillMode
                    
                        #region Caption Property on MapElement
                
                            // Caption and ActualCaption follow the pair pattern. MapLayer has its
                            // own Caption entry keyed with "MapLayer_".
                            builder.AddCustomAttributes(mapElement, "Caption", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_Caption_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Caption"));
	
                        #endregion //Caption
                    
                        #region ActualCaption Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualCaption", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualCaption_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualCaption"));
	
                        #endregion //ActualCaption
                    
                        #region ActualIsSensitive Property on MapElement
                
                            // ActualIsSensitive is listed before IsSensitive, and the selectable
                            // and clickable pairs below use the same Actual-first order. The
                            // entries are keyed by member name, so each can be moved or removed
                            // without touching its partner.
                            builder.AddCustomAttributes(mapElement, "ActualIsSensitive", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualIsSensitive_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualIsSensitive"));
	
                        #endregion //ActualIsSensitive
                    
                        #region IsSensitive Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "IsSensitive", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_IsSensitive_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsSensitive"));
	
                        #endregion //IsSensitive
                    
                        #region ActualIsSelectable Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualIsSelectable", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualIsSelectable_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualIsSelectable"));
	
                        #endregion //ActualIsSelectable
                    
                        #region IsSelectable Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "IsSelectable", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_IsSelectable_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsSelectable"));
	
                        #endregion //IsSelectable
                    
                        #region ActualIsClickable Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualIsClickable", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualIsClickable_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualIsClickable"));
	
                        #endregion //ActualIsClickable
                    
                        #region IsClickable Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "IsClickable", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_IsClickable_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsClickable"));
	
                        #endregion //IsClickable
                    
                        #region FontFamily Property on MapElement
                
                            // The font group, FontFamily through ActualFontWeight, alternates a
                            // member with its Actual form. Every key is built the same way, for
                            // example "MapElement_FontSize_Property" and
                            // "MapElement_ActualFontSize_Property".
                            builder.AddCustomAttributes(mapElement, "FontFamily", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_FontFamily_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FontFamily"));
	
                        #endregion //FontFamily
                    
                        #region ActualFontFamily Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualFontFamily", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualFontFamily_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualFontFamily"));
	
                        #endregion //ActualFontFamily
                    
                        #region FontSize Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "FontSize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_FontSize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FontSize"));
	
                        #endregion //FontSize
                    
                        #region ActualFontSize Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualFontSize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualFontSize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualFontSize"));
	
                        #endregion //ActualFontSize
                    
                        #region FontStyle Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "FontStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_FontStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FontStyle"));
	
                        #endregion //FontStyle
                    
                        #region ActualFontStyle Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualFontStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualFontStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualFontStyle"));
	
                        #endregion //ActualFontStyle
                    
                        #region FontWeight Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "FontWeight", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_FontWeight_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FontWeight"));
	
                        #endregion //FontWeight
                    
                        #region ActualFontWeight Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualFontWeight", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualFontWeight_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualFontWeight"));
	
                        #endregion //ActualFontWeight
                    
                        #region Foreground Property on MapElement
                
                            // Foreground and ActualForeground appear only on MapElement in this
                            // table.
                            builder.AddCustomAttributes(mapElement, "Foreground", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_Foreground_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Foreground"));
	
                        #endregion //Foreground
                    
                        #region ActualForeground Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualForeground", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualForeground_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualForeground"));
	
                        #endregion //ActualForeground
                    
                        #region ShadowFill Property on MapElement
                
                            // Only members named in this table get a description or display name
                            // from it. Members of MapElement that are not listed receive nothing
                            // from this getter.
                            builder.AddCustomAttributes(mapElement, "ShadowFill", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ShadowFill_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ShadowFill"));
	
                        #endregion //ShadowFill
                    
                        #region ActualShadowFill Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualShadowFill", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualShadowFill_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualShadowFill"));
	
                        #endregion //ActualShadowFill
                    
                        #region ActualShadowStroke Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualShadowStroke", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualShadowStroke_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualShadowStroke"));
	
                        #endregion //ActualShadowStroke
                    
                        #region ShadowOffset Property on MapElement
                
                            // ShadowOffset is also registered on MapColorSwatchPane, MapScalePane
                            // and MapLayer, each under its own type prefix.
                            builder.AddCustomAttributes(mapElement, "ShadowOffset", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ShadowOffset_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ShadowOffset"));
	
                        #endregion //ShadowOffset
                    
                        #region ActualShadowOffset Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualShadowOffset", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualShadowOffset_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualShadowOffset"));
	
                        #endregion //ActualShadowOffset
                    
                        #region Fill Property on MapElement
                
                            // Fill and ActualFill start the fill and stroke group. MapLayer later
                            // registers its own Fill, Stroke and stroke-style members, all keyed
                            // with the "MapLayer_" prefix.
                            builder.AddCustomAttributes(mapElement, "Fill", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_Fill_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Fill"));
	
                        #endregion //Fill
                    
                        #region ActualFill Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualFill", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualFill_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualFill"));
	
                        #endregion //ActualFill
                    
                        #region Stroke Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "Stroke", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_Stroke_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Stroke"));
	
                        #endregion //Stroke
                    
                        #region ActualStroke Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualStroke", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualStroke_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualStroke"));
	
                        #endregion //ActualStroke
                    
                        #region StrokeDashCap Property on MapElement
                
                            // The dash, line-cap, join and miter members come in member and Actual
                            // pairs. Each key spells the member out fully, for example
                            // "MapElement_ActualStrokeStartLineCap_Property".
                            builder.AddCustomAttributes(mapElement, "StrokeDashCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_StrokeDashCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeDashCap"));
	
                        #endregion //StrokeDashCap
                    
                        #region ActualStrokeDashCap Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualStrokeDashCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualStrokeDashCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualStrokeDashCap"));
	
                        #endregion //ActualStrokeDashCap
                    
                        #region StrokeStartLineCap Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "StrokeStartLineCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_StrokeStartLineCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeStartLineCap"));
	
                        #endregion //StrokeStartLineCap
                    
                        #region ActualStrokeStartLineCap Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualStrokeStartLineCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualStrokeStartLineCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualStrokeStartLineCap"));
	
                        #endregion //ActualStrokeStartLineCap
                    
                        #region StrokeEndLineCap Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "StrokeEndLineCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_StrokeEndLineCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeEndLineCap"));
	
                        #endregion //StrokeEndLineCap
                    
                        #region ActualStrokeEndLineCap Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualStrokeEndLineCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualStrokeEndLineCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualStrokeEndLineCap"));
	
                        #endregion //ActualStrokeEndLineCap
                    
                        #region StrokeLineJoin Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "StrokeLineJoin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_StrokeLineJoin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeLineJoin"));
	
                        #endregion //StrokeLineJoin
                    
                        #region ActualStrokeLineJoin Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualStrokeLineJoin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualStrokeLineJoin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualStrokeLineJoin"));
	
                        #endregion //ActualStrokeLineJoin
                    
                        #region StrokeMiterLimit Property on MapElement
                
                            // StrokeMiterLimit and ActualStrokeMiterLimit receive only texts here.
                            // Nothing in this table constrains their values.
                            builder.AddCustomAttributes(mapElement, "StrokeMiterLimit", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_StrokeMiterLimit_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeMiterLimit"));
	
                        #endregion //StrokeMiterLimit
                    
                        #region ActualStrokeMiterLimit Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualStrokeMiterLimit", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualStrokeMiterLimit_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualStrokeMiterLimit"));
	
                        #endregion //ActualStrokeMiterLimit
                    
                        #region StrokeThickness Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "StrokeThickness", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_StrokeThickness_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeThickness"));
	
                        #endregion //StrokeThickness
                    
                        #region ActualStrokeThickness Property on MapElement
                
                            builder.AddCustomAttributes(mapElement, "ActualStrokeThickness", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualStrokeThickness_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualStrokeThickness"));
	
                        #endregion //ActualStrokeThickness
                    
                        #region ActualStrokeDashArray Property on MapElement
                
                            // ActualStrokeDashArray and StrokeDashArray are independent entries.
                            // Swapping them or dropping one changes nothing for the other.
                            builder.AddCustomAttributes(mapElement, "ActualStrokeDashArray", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_ActualStrokeDashArray_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualStrokeDashArray"));
	
                        #endregion //ActualStrokeDashArray
                    
                        #region StrokeDashArray Property on MapElement
                
                            // Last MapElement entry. Anything intended for MapElement must go
                            // above the following assignment to MapViewport.
                            builder.AddCustomAttributes(mapElement, "StrokeDashArray", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElement_StrokeDashArray_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeDashArray"));
	
                        #endregion //StrokeDashArray
                    

				// Switches the target to MapViewport. The region labels here say CLR property, but
				// each call has the same two-attribute form used for MapElement.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapViewport");

				
					// The literal is non-empty again, so MapViewport's toolbox flag is simply
					// !isDevEnv.
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapViewport")));

                        #region GridStroke CLR Property on MapViewport
                    
                            // Key "MapViewport_GridStroke_Property". The grid members (GridStroke,
                            // GridStrokeThickness, GridShadowStroke, GridShadowOffset) are
                            // registered only on this type.
                            builder.AddCustomAttributes(mapElement, "GridStroke", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_GridStroke_Property")),
                                new System.ComponentModel.DisplayNameAttribute("GridStroke"));
	
                        #endregion //GridStroke
                    
                        #region GridStrokeThickness CLR Property on MapViewport
                    
                            builder.AddCustomAttributes(mapElement, "GridStrokeThickness", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_GridStrokeThickness_Property")),
                                new System.ComponentModel.DisplayNameAttribute("GridStrokeThickness"));
	
                        #endregion //GridStrokeThickness
                    
                        #region GridShadowStroke CLR Property on MapViewport
                    
                            builder.AddCustomAttributes(mapElement, "GridShadowStroke", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_GridShadowStroke_Property")),
                                new System.ComponentModel.DisplayNameAttribute("GridShadowStroke"));
	
                        #endregion //GridShadowStroke
                    
                        #region GridShadowOffset CLR Property on MapViewport
                    
                            builder.AddCustomAttributes(mapElement, "GridShadowOffset", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_GridShadowOffset_Property")),
                                new System.ComponentModel.DisplayNameAttribute("GridShadowOffset"));
	
                        #endregion //GridShadowOffset
                    
                        #region LogicalParent CLR Property on MapViewport
                    
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_LogicalParent_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LogicalParent"));
	
                        #endregion //LogicalParent
                    
                        #region Map CLR Property on MapViewport
                    
                            // Map is registered on MapViewport and again on MapNavigationPane,
                            // MapColorSwatchPane, MapThumbnailPane, MapScalePane and MapLayer,
                            // each with its own type prefix in the key.
                            builder.AddCustomAttributes(mapElement, "Map", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_Map_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Map"));
	
                        #endregion //Map
                    
                        #region Rect CLR Property on MapViewport
                    
                            // Rect here and Rect on MapRectChangedEventArgs are two entries with
                            // keys "MapViewport_Rect_Property" and
                            // "MapRectChangedEventArgs_Rect_Property".
                            builder.AddCustomAttributes(mapElement, "Rect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_Rect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Rect"));
	
                        #endregion //Rect
                    
                        #region DragPath CLR Property on MapViewport
                    
                            // DragPath and DragStyle are separate members. MapThumbnailPane later
                            // registers a DragCursor, which is a different name again.
                            builder.AddCustomAttributes(mapElement, "DragPath", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_DragPath_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DragPath"));
	
                        #endregion //DragPath
                    
                        #region DragStyle CLR Property on MapViewport
                    
                            builder.AddCustomAttributes(mapElement, "DragStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_DragStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DragStyle"));
	
                        #endregion //DragStyle
                    
                        #region PreviewPath CLR Property on MapViewport
                    
                            builder.AddCustomAttributes(mapElement, "PreviewPath", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_PreviewPath_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PreviewPath"));
	
                        #endregion //PreviewPath
                    
                        #region PreviewStyle CLR Property on MapViewport
                    
                            // PreviewStyle also exists on MapThumbnailPane. The two entries use
                            // "MapViewport_PreviewStyle_Property" and
                            // "MapThumbnailPane_PreviewStyle_Property".
                            builder.AddCustomAttributes(mapElement, "PreviewStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_PreviewStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PreviewStyle"));
	
                        #endregion //PreviewStyle
                    
                        #region ContentPresenter CLR Property on MapViewport
                    
                            // ContentPresenter recurs on MapColorSwatchPane, MapThumbnailPane and
                            // MapScalePane, each under its own key prefix.
                            builder.AddCustomAttributes(mapElement, "ContentPresenter", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_ContentPresenter_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ContentPresenter"));
	
                        #endregion //ContentPresenter
                    
                        #region RootCanvas CLR Property on MapViewport
                    
                            builder.AddCustomAttributes(mapElement, "RootCanvas", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_RootCanvas_Property")),
                                new System.ComponentModel.DisplayNameAttribute("RootCanvas"));
	
                        #endregion //RootCanvas
                    
                        #region MultiScaleImage CLR Property on MapViewport
                    
                            // Last MapViewport member; the next statement retargets mapElement.
                            builder.AddCustomAttributes(mapElement, "MultiScaleImage", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapViewport_MultiScaleImage_Property")),
                                new System.ComponentModel.DisplayNameAttribute("MultiScaleImage"));
	
                        #endregion //MultiScaleImage
                    

				// Types with no member entries, like this one, get only the type-level toolbox
				// flag. A member added later would need its own AddCustomAttributes call placed
				// here, with a key such as "MapSelectionChangedEventArgs_<Member>_Property".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapSelectionChangedEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapSelectionChangedEventArgs")));

				// Another type that receives only the toolbox flag. Because the literal is never
				// empty, it is hidden exactly when the host is devenv.exe.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapSelectionChangedEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapSelectionChangedEventHandler")));

				// XamMap is the anchor type itself, fetched again by name rather than by reusing
				// type; both resolve to the same runtime type as long as the string matches.
				// Unlike most types, its member entries carry a third attribute.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.XamMap");

				
					// Uses the opposite formula from the helper types. Inside devenv.exe the flag
					// is true and, because || short-circuits, SR is not consulted for it. In any
					// other host it is true only when SR.GetString("XamWebMapAssetLibrary")
					// returns a non-empty string. The same resource value always becomes the
					// toolbox category, so a null or empty value both hides XamMap and leaves it
					// without a category name.
					builder.AddCustomAttributes(mapElement,
						new ToolboxBrowsableAttribute(isDevEnv || !string.IsNullOrEmpty(SR.GetString("XamWebMapAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamWebMapAssetLibrary")));
						// Although indented like a nested statement, this call is unconditional
						// and runs once per build. Utility.AddTelemetryAttributes receives the
						// shared builder and the XamMap type, so anything it adds goes into the
						// same table. Only XamMap and XamMapAutomationPeer get this call.
						Utility.AddTelemetryAttributes(builder, mapElement);
				
                        #region LogicalParent Property on XamMap
                    
                            // Every XamMap member gets a new CategoryAttributeAnalytics built from
                            // the "XamMap_Properties" resource text, the runtime assembly and the
                            // string "XamMap"; what it contributes is defined in that class. The
                            // category resource is fetched again for each member, so all XamMap
                            // entries read the same key each time the table is built.
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_LogicalParent_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("LogicalParent"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //LogicalParent
                    
                        #region IsClickable Property on XamMap
                    
                            // IsClickable here, on MapElement and on MapLayer are three separate
                            // entries. Only this one carries the category attribute.
                            builder.AddCustomAttributes(mapElement, "IsClickable", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_IsClickable_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("IsClickable"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //IsClickable
                    
                        #region IsPannable Property on XamMap
                    
                            // IsPannable and IsZoomable exist only on XamMap in this table, with
                            // keys "XamMap_IsPannable_Property" and "XamMap_IsZoomable_Property".
                            builder.AddCustomAttributes(mapElement, "IsPannable", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_IsPannable_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("IsPannable"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //IsPannable
                    
                        #region IsZoomable Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "IsZoomable", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_IsZoomable_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("IsZoomable"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //IsZoomable
                    
                        #region RootPanel Property on XamMap
                    
                            // RootPanel and RootElement are two members with two keys.
                            // MapViewport's RootCanvas is yet another name on another type.
                            builder.AddCustomAttributes(mapElement, "RootPanel", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_RootPanel_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("RootPanel"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //RootPanel
                    
                        #region RootElement Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "RootElement", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_RootElement_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("RootElement"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //RootElement
                    
                        #region MapProjection Property on XamMap
                    
                            // MapProjection and MapProjectionType are separate members. Describing
                            // one gives the other no text.
                            builder.AddCustomAttributes(mapElement, "MapProjection", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_MapProjection_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("MapProjection"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //MapProjection
                    
                        #region MapProjectionType Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "MapProjectionType", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_MapProjectionType_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("MapProjectionType"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //MapProjectionType
                    
                        #region LogicalChildren Property on XamMap
                    
                            // BrowsableAttribute.No is the framework's shared instance of
                            // Browsable(false), which tells property grids not to list the member.
                            // It is the only member in the table marked this way. It still
                            // receives a description, a display name and the category, and those
                            // entries stay in the table even though the grid hides the member.
                            builder.AddCustomAttributes(mapElement, "LogicalChildren", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_LogicalChildren_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("LogicalChildren"),
                                    System.ComponentModel.BrowsableAttribute.No,
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //LogicalChildren
                    
                        #region GridDisplayMode Property on XamMap
                    
                            // GridDisplayMode is keyed "XamMap_GridDisplayMode_Property"; the grid
                            // styling members are registered on MapViewport.
                            builder.AddCustomAttributes(mapElement, "GridDisplayMode", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_GridDisplayMode_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("GridDisplayMode"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //GridDisplayMode
                    
                        #region Layers Property on XamMap
                    
                            // This entry attaches only to the member named Layers on XamMap. The
                            // MapLayer and MapLayerCollection types are configured separately
                            // further down.
                            builder.AddCustomAttributes(mapElement, "Layers", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_Layers_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("Layers"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //Layers
                    
                        #region IsAutoWorldRect Property on XamMap
                    
                            // The world-rectangle group (IsAutoWorldRect, WorldRect,
                            // AutoWorldRect, ActualWorldRect) is four members with four keys.
                            // MapLayer later has its own IsAutoWorldRect and WorldRect entries.
                            builder.AddCustomAttributes(mapElement, "IsAutoWorldRect", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_IsAutoWorldRect_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("IsAutoWorldRect"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //IsAutoWorldRect
                    
                        #region WorldRect Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "WorldRect", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WorldRect_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WorldRect"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WorldRect
                    
                        #region AutoWorldRect Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "AutoWorldRect", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_AutoWorldRect_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("AutoWorldRect"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //AutoWorldRect
                    
                        #region ActualWorldRect Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "ActualWorldRect", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_ActualWorldRect_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("ActualWorldRect"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //ActualWorldRect
                    
                        #region Viewport Property on XamMap
                    
                            // Viewport here is a member entry on XamMap. The MapViewport type
                            // received its own toolbox flag and member entries earlier in the
                            // getter.
                            builder.AddCustomAttributes(mapElement, "Viewport", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_Viewport_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("Viewport"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //Viewport
                    
                        #region ViewportMargin Property on XamMap
                    
                            // The viewport appearance members (margin, corner radius, border
                            // thickness, border brush, background, rect) all pass the same three
                            // category arguments.
                            builder.AddCustomAttributes(mapElement, "ViewportMargin", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_ViewportMargin_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("ViewportMargin"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //ViewportMargin
                    
                        #region ViewportBorderCornerRadius Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "ViewportBorderCornerRadius", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_ViewportBorderCornerRadius_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("ViewportBorderCornerRadius"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //ViewportBorderCornerRadius
                    
                        #region ViewportBorderThickness Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "ViewportBorderThickness", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_ViewportBorderThickness_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("ViewportBorderThickness"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //ViewportBorderThickness
                    
                        #region ViewportBorderBrush Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "ViewportBorderBrush", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_ViewportBorderBrush_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("ViewportBorderBrush"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //ViewportBorderBrush
                    
                        #region ViewportBackground Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "ViewportBackground", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_ViewportBackground_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("ViewportBackground"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //ViewportBackground
                    
                        #region ViewportRect Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "ViewportRect", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_ViewportRect_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("ViewportRect"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //ViewportRect
                    
                        #region WindowAnimationMode Property on XamMap
                    
                            // The window group starts here with animation mode and duration,
                            // followed by scale, center, rect and zoom members.
                            // MapWindowRectChangedEventArgs later registers its own WindowRect,
                            // WindowCenter and WindowScale.
                            builder.AddCustomAttributes(mapElement, "WindowAnimationMode", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowAnimationMode_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowAnimationMode"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowAnimationMode
                    
                        #region WindowAnimationDuration Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "WindowAnimationDuration", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowAnimationDuration_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowAnimationDuration"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowAnimationDuration
                    
                        #region WindowScale Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "WindowScale", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowScale_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowScale"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowScale
                    
                        #region WindowCenter Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "WindowCenter", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowCenter_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowCenter"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowCenter
                    
                        #region WindowRect Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "WindowRect", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowRect_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowRect"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowRect
                    
                        #region WindowZoom Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "WindowZoom", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowZoom_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowZoom"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowZoom
                    
                        #region WindowZoomMinimum Property on XamMap
                    
                            // WindowZoomMinimum and WindowZoomMaximum receive only texts. This
                            // table performs no range checking between them.
                            builder.AddCustomAttributes(mapElement, "WindowZoomMinimum", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowZoomMinimum_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowZoomMinimum"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowZoomMinimum
                    
                        #region WindowZoomMaximum Property on XamMap
                    
                            builder.AddCustomAttributes(mapElement, "WindowZoomMaximum", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowZoomMaximum_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowZoomMaximum"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowZoomMaximum
                    
                        #region WindowZoomBase Property on XamMap
                    
                            // WindowZoomBase is keyed "XamMap_WindowZoomBase_Property" and appears
                            // on no other type.
                            builder.AddCustomAttributes(mapElement, "WindowZoomBase", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_WindowZoomBase_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WindowZoomBase"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //WindowZoomBase
                    
                        #region ElementHoverAction Property on XamMap
                    
                            // ElementHoverAction is a member here. MapElementHoverEventArgs and
                            // its handler are configured as separate types further down.
                            builder.AddCustomAttributes(mapElement, "ElementHoverAction", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_ElementHoverAction_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("ElementHoverAction"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //ElementHoverAction
                    
                        #region MapTileSource Property on XamMap
                    
                            // Last XamMap member. MapTileSource closes the group before the getter
                            // moves on to MapWorldRectChangedEventArgs.
                            builder.AddCustomAttributes(mapElement, "MapTileSource", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("XamMap_MapTileSource_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("MapTileSource"),
                                    new CategoryAttributeAnalytics(SR.GetString("XamMap_Properties"), type.Assembly, "XamMap"));
	
                        #endregion //MapTileSource
                    

				// Two members follow. Their keys use the full simple type name, for example
				// "MapWorldRectChangedEventArgs_OldWorldRect_Property".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapWorldRectChangedEventArgs");

				
					// Non-empty literal, so the flag is !isDevEnv.
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapWorldRectChangedEventArgs")));

                        #region OldWorldRect CLR Property on MapWorldRectChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "OldWorldRect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapWorldRectChangedEventArgs_OldWorldRect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("OldWorldRect"));
	
                        #endregion //OldWorldRect
                    
                        #region NewWorldRect CLR Property on MapWorldRectChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "NewWorldRect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapWorldRectChangedEventArgs_NewWorldRect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("NewWorldRect"));
	
                        #endregion //NewWorldRect
                    

				// Toolbox flag only; no member entries follow.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapWorldRectChangedEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapWorldRectChangedEventHandler")));

				// One member, DataSource, keyed "SqlShapeReader_DataSource_Property". MapLayer
				// registers a DataSource of its own later, and that one carries the category
				// attribute.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.SqlShapeReader");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("SqlShapeReader")));

                        #region DataSource CLR Property on SqlShapeReader
                    
                            builder.AddCustomAttributes(mapElement, "DataSource", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SqlShapeReader_DataSource_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DataSource"));
	
                        #endregion //DataSource
                    

				// The type named Reader gets three entries (Layer, CoordinateSystem, DataMapping).
				// CoordinateSystem is both a member name here and a type name configured later;
				// the member entry and the type entry do not interact.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.Reader");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("Reader")));

                        #region Layer CLR Property on Reader
                    
                            builder.AddCustomAttributes(mapElement, "Layer", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Reader_Layer_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Layer"));
	
                        #endregion //Layer
                    
                        #region CoordinateSystem CLR Property on Reader
                    
                            builder.AddCustomAttributes(mapElement, "CoordinateSystem", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Reader_CoordinateSystem_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CoordinateSystem"));
	
                        #endregion //CoordinateSystem
                    
                        #region DataMapping CLR Property on Reader
                    
                            builder.AddCustomAttributes(mapElement, "DataMapping", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Reader_DataMapping_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DataMapping"));
	
                        #endregion //DataMapping
                    

				// The types from here on, such as MillerCylindrical, Projection, Mercator and
				// LambertConformalConic, all follow the helper pattern: hidden from the toolbox in
				// devenv.exe and given texts for their listed members.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MillerCylindrical");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MillerCylindrical")));

                        #region CentralMeridian CLR Property on MillerCylindrical
                    
                            builder.AddCustomAttributes(mapElement, "CentralMeridian", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MillerCylindrical_CentralMeridian_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CentralMeridian"));
	
                        #endregion //CentralMeridian
                    
                        #region Radius CLR Property on MillerCylindrical
                    
                            // Radius is registered here and on CylindricalEquidistant, with keys
                            // "MillerCylindrical_Radius_Property" and
                            // "CylindricalEquidistant_Radius_Property".
                            builder.AddCustomAttributes(mapElement, "Radius", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MillerCylindrical_Radius_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Radius"));
	
                        #endregion //Radius
                    

				// Projection gets a single member entry, EllipsoidType, which also appears on
				// Geocs. The table holds no link between the two.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.Projection");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("Projection")));

                        #region EllipsoidType CLR Property on Projection
                    
                            builder.AddCustomAttributes(mapElement, "EllipsoidType", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Projection_EllipsoidType_Property")),
                                new System.ComponentModel.DisplayNameAttribute("EllipsoidType"));
	
                        #endregion //EllipsoidType
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.Mercator");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("Mercator")));

                        #region CentralMeridian CLR Property on Mercator
                    
                            // CentralMeridian occurs on MillerCylindrical, Mercator,
                            // LambertConformalConic, CylindricalEquidistant, TransverseMercator
                            // and SphericalMercator, each with its own key prefix. Localizing one
                            // does not localize the rest.
                            builder.AddCustomAttributes(mapElement, "CentralMeridian", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Mercator_CentralMeridian_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CentralMeridian"));
	
                        #endregion //CentralMeridian
                    

				// Four members follow: StandardParallelNorth, StandardParallelSouth,
				// LatitudeOrigin and CentralMeridian. The getter attaches only texts and relates
				// none of their values.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.LambertConformalConic");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("LambertConformalConic")));

                        #region StandardParallelNorth CLR Property on LambertConformalConic
                    
                            builder.AddCustomAttributes(mapElement, "StandardParallelNorth", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("LambertConformalConic_StandardParallelNorth_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StandardParallelNorth"));
	
                        #endregion //StandardParallelNorth
                    
                        #region StandardParallelSouth CLR Property on LambertConformalConic
                    
                            builder.AddCustomAttributes(mapElement, "StandardParallelSouth", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("LambertConformalConic_StandardParallelSouth_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StandardParallelSouth"));
	
                        #endregion //StandardParallelSouth
                    
                        #region LatitudeOrigin CLR Property on LambertConformalConic
                    
                            builder.AddCustomAttributes(mapElement, "LatitudeOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("LambertConformalConic_LatitudeOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LatitudeOrigin"));
	
                        #endregion //LatitudeOrigin
                    
                        #region CentralMeridian CLR Property on LambertConformalConic
                    
                            builder.AddCustomAttributes(mapElement, "CentralMeridian", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("LambertConformalConic_CentralMeridian_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CentralMeridian"));
	
                        #endregion //CentralMeridian
                    

				// Toolbox flag only. The names MapElementCollection and the following
				// MapPolylineCollection must each match a type in the assembly exactly.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapElementCollection");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapElementCollection")));

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapPolylineCollection");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapPolylineCollection")));

				// One member, Value, described from "BubbleGauge_Value_Property".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.BubbleGauge");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("BubbleGauge")));

                        #region Value CLR Property on BubbleGauge
                    
                            builder.AddCustomAttributes(mapElement, "Value", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("BubbleGauge_Value_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Value"));
	
                        #endregion //Value
                    

				// MapNavigationPane is the first pane type that, like XamMap, uses the
				// visible-in-devenv formula and a toolbox category. The panes share the
				// "XamWebMapSupportingControlsAssetLibrary" resource key rather than XamMap's key.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapNavigationPane");

				
					// Inside devenv.exe the flag is true, and the resource is looked up once, for
					// the category. In any other host it is looked up twice, once for the flag and
					// once for the category. The flag is true only if that lookup returns a
					// non-empty string.
					builder.AddCustomAttributes(mapElement,
						new ToolboxBrowsableAttribute(isDevEnv || !string.IsNullOrEmpty(SR.GetString("XamWebMapSupportingControlsAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

                        #region Map Property on MapNavigationPane
                    
                            // Pane member entries carry only a description and a display name.
                            // None of them get the category attribute that XamMap's members carry.
                            builder.AddCustomAttributes(mapElement, "Map", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_Map_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Map"));
	
                        #endregion //Map
                    
                        #region LogicalParent Property on MapNavigationPane
                    
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_LogicalParent_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LogicalParent"));
	
                        #endregion //LogicalParent
                    
                        #region Orientation Property on MapNavigationPane
                    
                            // Orientation is keyed "MapNavigationPane_Orientation_Property".
                            // HorizontalRoot and VerticalRoot near the end of this group are
                            // separate members.
                            builder.AddCustomAttributes(mapElement, "Orientation", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_Orientation_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Orientation"));
	
                        #endregion //Orientation
                    
                        #region PanWestButton Property on MapNavigationPane
                    
                            // The four pan buttons (west, south, east, north) each get their own
                            // key, and their order here has no bearing on the table.
                            builder.AddCustomAttributes(mapElement, "PanWestButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_PanWestButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PanWestButton"));
	
                        #endregion //PanWestButton
                    
                        #region PanSouthButton Property on MapNavigationPane
                    
                            builder.AddCustomAttributes(mapElement, "PanSouthButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_PanSouthButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PanSouthButton"));
	
                        #endregion //PanSouthButton
                    
                        #region PanEastButton Property on MapNavigationPane
                    
                            builder.AddCustomAttributes(mapElement, "PanEastButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_PanEastButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PanEastButton"));
	
                        #endregion //PanEastButton
                    
                        #region PanNorthButton Property on MapNavigationPane
                    
                            builder.AddCustomAttributes(mapElement, "PanNorthButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_PanNorthButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PanNorthButton"));
	
                        #endregion //PanNorthButton
                    
                        #region BackButton Property on MapNavigationPane
                    
                            // BackButton and ForwardButton are separate member entries.
                            // MapSRProvider later registers a Back member under its own prefix.
                            builder.AddCustomAttributes(mapElement, "BackButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_BackButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("BackButton"));
	
                        #endregion //BackButton
                    
                        #region ForwardButton Property on MapNavigationPane
                    
                            builder.AddCustomAttributes(mapElement, "ForwardButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_ForwardButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ForwardButton"));
	
                        #endregion //ForwardButton
                    
                        #region ZoomInButton Property on MapNavigationPane
                    
                            // ZoomInButton, ZoomOutButton and FitButton are keyed individually.
                            // MapSRProvider has ZoomIn, ZoomOut and FitWindow, which are different
                            // names.
                            builder.AddCustomAttributes(mapElement, "ZoomInButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_ZoomInButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ZoomInButton"));
	
                        #endregion //ZoomInButton
                    
                        #region ZoomOutButton Property on MapNavigationPane
                    
                            builder.AddCustomAttributes(mapElement, "ZoomOutButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_ZoomOutButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ZoomOutButton"));
	
                        #endregion //ZoomOutButton
                    
                        #region FitButton Property on MapNavigationPane
                    
                            builder.AddCustomAttributes(mapElement, "FitButton", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_FitButton_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FitButton"));
	
                        #endregion //FitButton
                    
                        #region ZoomRange Property on MapNavigationPane
                    
                            // ZoomRange is keyed "MapNavigationPane_ZoomRange_Property".
                            builder.AddCustomAttributes(mapElement, "ZoomRange", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_ZoomRange_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ZoomRange"));
	
                        #endregion //ZoomRange
                    
                        #region HorizontalRoot Property on MapNavigationPane
                    
                            builder.AddCustomAttributes(mapElement, "HorizontalRoot", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_HorizontalRoot_Property")),
                                new System.ComponentModel.DisplayNameAttribute("HorizontalRoot"));
	
                        #endregion //HorizontalRoot
                    
                        #region VerticalRoot Property on MapNavigationPane
                    
                            // Last MapNavigationPane member; the next line switches to MapPanPane.
                            builder.AddCustomAttributes(mapElement, "VerticalRoot", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPane_VerticalRoot_Property")),
                                new System.ComponentModel.DisplayNameAttribute("VerticalRoot"));
	
                        #endregion //VerticalRoot
                    

				// MapPanPane and the following MapZoomPane get the pane toolbox formula and
				// category but no member entries.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapPanPane");

				
					builder.AddCustomAttributes(mapElement,
						new ToolboxBrowsableAttribute(isDevEnv || !string.IsNullOrEmpty(SR.GetString("XamWebMapSupportingControlsAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapZoomPane");

				
					builder.AddCustomAttributes(mapElement,
						new ToolboxBrowsableAttribute(isDevEnv || !string.IsNullOrEmpty(SR.GetString("XamWebMapSupportingControlsAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

				// Non-empty literal again, so MapLayerCollection is hidden only inside devenv.exe.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapLayerCollection");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapLayerCollection")));

				// One member, Source, keyed "ShapefileEnumerable_Source_Property". ShapeFileReader
				// (capital F) and ShapefileRow are spelled differently, and GetType matches
				// exactly the spelling given.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.ShapefileEnumerable");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("ShapefileEnumerable")));

                        #region Source CLR Property on ShapefileEnumerable
                    
                            builder.AddCustomAttributes(mapElement, "Source", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ShapefileEnumerable_Source_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Source"));
	
                        #endregion //Source
                    

				// Geocs is used as it stands. Its two members are keyed
				// "Geocs_EllipsoidType_Property" and "Geocs_Ellipsoid_Property", and Ellipsoid is
				// also a type name configured further down.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.Geocs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("Geocs")));

                        #region EllipsoidType CLR Property on Geocs
                    
                            builder.AddCustomAttributes(mapElement, "EllipsoidType", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Geocs_EllipsoidType_Property")),
                                new System.ComponentModel.DisplayNameAttribute("EllipsoidType"));
	
                        #endregion //EllipsoidType
                    
                        #region Ellipsoid CLR Property on Geocs
                    
                            builder.AddCustomAttributes(mapElement, "Ellipsoid", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Geocs_Ellipsoid_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Ellipsoid"));
	
                        #endregion //Ellipsoid
                    

				// Six members follow. Geocs and Projection are members here as well as types
				// elsewhere in the table, and the member entries are independent of the type
				// entries.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.CoordinateSystem");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("CoordinateSystem")));

                        #region UnitType CLR Property on CoordinateSystem
                    
                            builder.AddCustomAttributes(mapElement, "UnitType", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CoordinateSystem_UnitType_Property")),
                                new System.ComponentModel.DisplayNameAttribute("UnitType"));
	
                        #endregion //UnitType
                    
                        #region Unit CLR Property on CoordinateSystem
                    
                            builder.AddCustomAttributes(mapElement, "Unit", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CoordinateSystem_Unit_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Unit"));
	
                        #endregion //Unit
                    
                        #region Geocs CLR Property on CoordinateSystem
                    
                            builder.AddCustomAttributes(mapElement, "Geocs", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CoordinateSystem_Geocs_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Geocs"));
	
                        #endregion //Geocs
                    
                        #region Projection CLR Property on CoordinateSystem
                    
                            builder.AddCustomAttributes(mapElement, "Projection", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CoordinateSystem_Projection_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Projection"));
	
                        #endregion //Projection
                    
                        #region FalseEasting CLR Property on CoordinateSystem
                    
                            // FalseEasting and FalseNorthing close the CoordinateSystem group.
                            builder.AddCustomAttributes(mapElement, "FalseEasting", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CoordinateSystem_FalseEasting_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FalseEasting"));
	
                        #endregion //FalseEasting
                    
                        #region FalseNorthing CLR Property on CoordinateSystem
                    
                            builder.AddCustomAttributes(mapElement, "FalseNorthing", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CoordinateSystem_FalseNorthing_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FalseNorthing"));
	
                        #endregion //FalseNorthing
                    

				// Three members follow: Action, Exception and Progress. A member named Exception
				// is registered like any other, and the name has no special meaning to the
				// builder.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapLayerImportEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapLayerImportEventArgs")));

                        #region Action CLR Property on MapLayerImportEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Action", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayerImportEventArgs_Action_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Action"));
	
                        #endregion //Action
                    
                        #region Exception CLR Property on MapLayerImportEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Exception", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayerImportEventArgs_Exception_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Exception"));
	
                        #endregion //Exception
                    
                        #region Progress CLR Property on MapLayerImportEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Progress", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayerImportEventArgs_Progress_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Progress"));
	
                        #endregion //Progress
                    

				// Toolbox flag only.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapLayerImportEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapLayerImportEventHandler")));

				// Element is registered on MapElementHoverEventArgs, MapElementClickEventArgs,
				// MapElementRenderEventArgs, MapMouseButtonEventArgs and MapMouseEventArgs, each
				// with its own key.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapElementHoverEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapElementHoverEventArgs")));

                        #region Element CLR Property on MapElementHoverEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Element", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElementHoverEventArgs_Element_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Element"));
	
                        #endregion //Element
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapElementHoverEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapElementHoverEventHandler")));

				// ProjectionUtil, LinearUnitCollection and LinearUnitUtil each get only the
				// toolbox flag from their literal name.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.ProjectionUtil");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("ProjectionUtil")));

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.LinearUnitCollection");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("LinearUnitCollection")));

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.LinearUnitUtil");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("LinearUnitUtil")));

				// StandardParallel and LongitudeOrigin follow. CylindricalEquidistant later has
				// its own StandardParallel, and ModifiedTransverseMercator and ObliqueMercator
				// have their own LongitudeOrigin.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.CylindricalEqualArea");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("CylindricalEqualArea")));

                        #region StandardParallel CLR Property on CylindricalEqualArea
                    
                            builder.AddCustomAttributes(mapElement, "StandardParallel", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CylindricalEqualArea_StandardParallel_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StandardParallel"));
	
                        #endregion //StandardParallel
                    
                        #region LongitudeOrigin CLR Property on CylindricalEqualArea
                    
                            builder.AddCustomAttributes(mapElement, "LongitudeOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CylindricalEqualArea_LongitudeOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LongitudeOrigin"));
	
                        #endregion //LongitudeOrigin
                    

				// UltraUnit is used as named, with four members: Name, Abbreviation, Size and
				// DisplaySubdivisions. MapScalePane's IsDisplaySubdivisions is a differently named
				// member with its own entry.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.UltraUnit");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("UltraUnit")));

                        #region Name CLR Property on UltraUnit
                    
                            builder.AddCustomAttributes(mapElement, "Name", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("UltraUnit_Name_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Name"));
	
                        #endregion //Name
                    
                        #region Abbreviation CLR Property on UltraUnit
                    
                            builder.AddCustomAttributes(mapElement, "Abbreviation", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("UltraUnit_Abbreviation_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Abbreviation"));
	
                        #endregion //Abbreviation
                    
                        #region Size CLR Property on UltraUnit
                    
                            builder.AddCustomAttributes(mapElement, "Size", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("UltraUnit_Size_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Size"));
	
                        #endregion //Size
                    
                        #region DisplaySubdivisions CLR Property on UltraUnit
                    
                            builder.AddCustomAttributes(mapElement, "DisplaySubdivisions", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("UltraUnit_DisplaySubdivisions_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DisplaySubdivisions"));
	
                        #endregion //DisplaySubdivisions
                    

				// MapColorSwatchPane gets the pane formula and category, followed by a long set of
				// member entries.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapColorSwatchPane");

				
					// Uses the same resource key as the other panes, so changing that resource
					// changes the toolbox flag and category of every pane type together.
					builder.AddCustomAttributes(mapElement,
						new ToolboxBrowsableAttribute(isDevEnv || !string.IsNullOrEmpty(SR.GetString("XamWebMapSupportingControlsAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

                        #region LogicalParent Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_LogicalParent_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LogicalParent"));
	
                        #endregion //LogicalParent
                    
                        #region Map Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "Map", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_Map_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Map"));
	
                        #endregion //Map
                    
                        #region LabelMode Property on MapColorSwatchPane
                    
                            // LabelMode and LabelFormatString are separate entries, each with its
                            // own key.
                            builder.AddCustomAttributes(mapElement, "LabelMode", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_LabelMode_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LabelMode"));
	
                        #endregion //LabelMode
                    
                        #region LabelFormatString Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "LabelFormatString", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_LabelFormatString_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LabelFormatString"));
	
                        #endregion //LabelFormatString
                    
                        #region DisplayMode Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "DisplayMode", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_DisplayMode_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DisplayMode"));
	
                        #endregion //DisplayMode
                    
                        #region ShadowOffset Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "ShadowOffset", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_ShadowOffset_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ShadowOffset"));
	
                        #endregion //ShadowOffset
                    
                        #region CornerRadius Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "CornerRadius", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_CornerRadius_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CornerRadius"));
	
                        #endregion //CornerRadius
                    
                        #region LeaderStyle Property on MapColorSwatchPane
                    
                            // LeaderStyle, SwatchStyle, ShadowStyle, TextStyle and TextShadowStyle
                            // each get a key prefixed "MapColorSwatchPane_". MapScalePane reuses
                            // some of these names under its own prefix.
                            builder.AddCustomAttributes(mapElement, "LeaderStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_LeaderStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LeaderStyle"));
	
                        #endregion //LeaderStyle
                    
                        #region SwatchStyle Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "SwatchStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_SwatchStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SwatchStyle"));
	
                        #endregion //SwatchStyle
                    
                        #region ShadowStyle Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "ShadowStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_ShadowStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ShadowStyle"));
	
                        #endregion //ShadowStyle
                    
                        #region TextStyle Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "TextStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_TextStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("TextStyle"));
	
                        #endregion //TextStyle
                    
                        #region TextShadowStyle Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "TextShadowStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_TextShadowStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("TextShadowStyle"));
	
                        #endregion //TextShadowStyle
                    
                        #region ContentPresenter Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "ContentPresenter", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_ContentPresenter_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ContentPresenter"));
	
                        #endregion //ContentPresenter
                    
                        #region Layer Property on MapColorSwatchPane
                    
                            // Layer and LayerName are both registered here. MapLayer also has
                            // LayerName, under "MapLayer_LayerName_Property".
                            builder.AddCustomAttributes(mapElement, "Layer", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_Layer_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Layer"));
	
                        #endregion //Layer
                    
                        #region LayerName Property on MapColorSwatchPane
                    
                            builder.AddCustomAttributes(mapElement, "LayerName", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPane_LayerName_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LayerName"));
	
                        #endregion //LayerName
                    

				// ValueScale uses the !isDevEnv helper form, not the pane form. MapLayer has a
				// member named ValueScale, which is a separate entry from this type.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.ValueScale");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("ValueScale")));

                        #region LogicalParent Property on ValueScale
                    
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueScale_LogicalParent_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LogicalParent"));
	
                        #endregion //LogicalParent
                    
                        #region Layer Property on ValueScale
                    
                            builder.AddCustomAttributes(mapElement, "Layer", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueScale_Layer_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Layer"));
	
                        #endregion //Layer
                    
                        #region MinimumValue Property on ValueScale
                    
                            // MinimumValue, MaximumValue and IsAutoRange receive only texts.
                            // ValueStops and ValueStopCount below are separate entries as well.
                            builder.AddCustomAttributes(mapElement, "MinimumValue", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueScale_MinimumValue_Property")),
                                new System.ComponentModel.DisplayNameAttribute("MinimumValue"));
	
                        #endregion //MinimumValue
                    
                        #region MaximumValue Property on ValueScale
                    
                            builder.AddCustomAttributes(mapElement, "MaximumValue", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueScale_MaximumValue_Property")),
                                new System.ComponentModel.DisplayNameAttribute("MaximumValue"));
	
                        #endregion //MaximumValue
                    
                        #region IsAutoRange Property on ValueScale
                    
                            builder.AddCustomAttributes(mapElement, "IsAutoRange", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueScale_IsAutoRange_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsAutoRange"));
	
                        #endregion //IsAutoRange
                    
                        #region ValueStops Property on ValueScale
                    
                            builder.AddCustomAttributes(mapElement, "ValueStops", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueScale_ValueStops_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ValueStops"));
	
                        #endregion //ValueStops
                    
                        #region ValueStopCount Property on ValueScale
                    
                            builder.AddCustomAttributes(mapElement, "ValueStopCount", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ValueScale_ValueStopCount_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ValueStopCount"));
	
                        #endregion //ValueStopCount
                    

				// Two members follow, OldLayers and NewLayers, keyed with
				// "MapLayersChangedEventArgs_".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapLayersChangedEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapLayersChangedEventArgs")));

                        #region OldLayers CLR Property on MapLayersChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "OldLayers", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayersChangedEventArgs_OldLayers_Property")),
                                new System.ComponentModel.DisplayNameAttribute("OldLayers"));
	
                        #endregion //OldLayers
                    
                        #region NewLayers CLR Property on MapLayersChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "NewLayers", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayersChangedEventArgs_NewLayers_Property")),
                                new System.ComponentModel.DisplayNameAttribute("NewLayers"));
	
                        #endregion //NewLayers
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapLayersChangedEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapLayersChangedEventHandler")));

				// Brushes and CollectionChangedEventArgs follow. MapLayer also has Brushes, under
				// its own key.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapBrushesChangedEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapBrushesChangedEventArgs")));

                        #region Brushes Property on MapBrushesChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Brushes", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapBrushesChangedEventArgs_Brushes_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Brushes"));
	
                        #endregion //Brushes
                    
                        #region CollectionChangedEventArgs Property on MapBrushesChangedEventArgs
                    
                            // The member name is long, but the key is built the same way:
                            // "MapBrushesChangedEventArgs_CollectionChangedEventArgs_Property".
                            builder.AddCustomAttributes(mapElement, "CollectionChangedEventArgs", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapBrushesChangedEventArgs_CollectionChangedEventArgs_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CollectionChangedEventArgs"));
	
                        #endregion //CollectionChangedEventArgs
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapBrushesChangedEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapBrushesChangedEventHandler")));

				// LongitudeOrigin, LatitudeOrigin and ScaleFactor follow. TransverseMercator and
				// ObliqueMercator register ScaleFactor too, each under its own prefix.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.ModifiedTransverseMercator");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("ModifiedTransverseMercator")));

                        #region LongitudeOrigin CLR Property on ModifiedTransverseMercator
                    
                            builder.AddCustomAttributes(mapElement, "LongitudeOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ModifiedTransverseMercator_LongitudeOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LongitudeOrigin"));
	
                        #endregion //LongitudeOrigin
                    
                        #region LatitudeOrigin CLR Property on ModifiedTransverseMercator
                    
                            builder.AddCustomAttributes(mapElement, "LatitudeOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ModifiedTransverseMercator_LatitudeOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LatitudeOrigin"));
	
                        #endregion //LatitudeOrigin
                    
                        #region ScaleFactor CLR Property on ModifiedTransverseMercator
                    
                            builder.AddCustomAttributes(mapElement, "ScaleFactor", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ModifiedTransverseMercator_ScaleFactor_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ScaleFactor"));
	
                        #endregion //ScaleFactor
                    

				// DistributionScale gets only the toolbox flag. LogarithmicScale and LinearScale
				// are configured separately.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.DistributionScale");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("DistributionScale")));

				// One member, Element, keyed "MapElementClickEventArgs_Element_Property".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapElementClickEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapElementClickEventArgs")));

                        #region Element CLR Property on MapElementClickEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Element", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElementClickEventArgs_Element_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Element"));
	
                        #endregion //Element
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapElementClickEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapElementClickEventHandler")));

				// One member, Base, keyed "LogarithmicScale_Base_Property".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.LogarithmicScale");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("LogarithmicScale")));

                        #region Base CLR Property on LogarithmicScale
                    
                            builder.AddCustomAttributes(mapElement, "Base", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("LogarithmicScale_Base_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Base"));
	
                        #endregion //Base
                    

				// Four members follow, including Azimuth, which appears only here.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.ObliqueMercator");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("ObliqueMercator")));

                        #region LatitudeOrigin CLR Property on ObliqueMercator
                    
                            builder.AddCustomAttributes(mapElement, "LatitudeOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ObliqueMercator_LatitudeOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LatitudeOrigin"));
	
                        #endregion //LatitudeOrigin
                    
                        #region LongitudeOrigin CLR Property on ObliqueMercator
                    
                            builder.AddCustomAttributes(mapElement, "LongitudeOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ObliqueMercator_LongitudeOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LongitudeOrigin"));
	
                        #endregion //LongitudeOrigin
                    
                        #region ScaleFactor CLR Property on ObliqueMercator
                    
                            builder.AddCustomAttributes(mapElement, "ScaleFactor", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ObliqueMercator_ScaleFactor_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ScaleFactor"));
	
                        #endregion //ScaleFactor
                    
                        #region Azimuth CLR Property on ObliqueMercator
                    
                            builder.AddCustomAttributes(mapElement, "Azimuth", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ObliqueMercator_Azimuth_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Azimuth"));
	
                        #endregion //Azimuth
                    

				// MapThumbnailPane uses the pane formula and category. Its members follow with
				// plain description and display name entries.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapThumbnailPane");

				
					builder.AddCustomAttributes(mapElement,
						new ToolboxBrowsableAttribute(isDevEnv || !string.IsNullOrEmpty(SR.GetString("XamWebMapSupportingControlsAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

                        #region ContentPresenter Property on MapThumbnailPane
                    
                            builder.AddCustomAttributes(mapElement, "ContentPresenter", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPane_ContentPresenter_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ContentPresenter"));
	
                        #endregion //ContentPresenter
                    
                        #region LogicalParent Property on MapThumbnailPane
                    
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPane_LogicalParent_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LogicalParent"));
	
                        #endregion //LogicalParent
                    
                        #region Map Property on MapThumbnailPane
                    
                            builder.AddCustomAttributes(mapElement, "Map", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPane_Map_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Map"));
	
                        #endregion //Map
                    
                        #region WorldBackground Property on MapThumbnailPane
                    
                            // WorldBackground, WorldStyle, WindowStyle, PreviewStyle and
                            // DragCursor each get a "MapThumbnailPane_" key.
                            builder.AddCustomAttributes(mapElement, "WorldBackground", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPane_WorldBackground_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WorldBackground"));
	
                        #endregion //WorldBackground
                    
                        #region WorldStyle Property on MapThumbnailPane
                    
                            builder.AddCustomAttributes(mapElement, "WorldStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPane_WorldStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WorldStyle"));
	
                        #endregion //WorldStyle
                    
                        #region WindowStyle Property on MapThumbnailPane
                    
                            builder.AddCustomAttributes(mapElement, "WindowStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPane_WindowStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WindowStyle"));
	
                        #endregion //WindowStyle
                    
                        #region PreviewStyle Property on MapThumbnailPane
                    
                            builder.AddCustomAttributes(mapElement, "PreviewStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPane_PreviewStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PreviewStyle"));
	
                        #endregion //PreviewStyle
                    
                        #region DragCursor Property on MapThumbnailPane
                    
                            builder.AddCustomAttributes(mapElement, "DragCursor", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPane_DragCursor_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DragCursor"));
	
                        #endregion //DragCursor
                    

				// MapValueScaleChangedEventArgs and its handler get only toolbox flags.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapValueScaleChangedEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapValueScaleChangedEventArgs")));

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapValueScaleChangedEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapValueScaleChangedEventHandler")));

				// One member, Element, keyed "MapElementRenderEventArgs_Element_Property".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapElementRenderEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapElementRenderEventArgs")));

                        #region Element CLR Property on MapElementRenderEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Element", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapElementRenderEventArgs_Element_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Element"));
	
                        #endregion //Element
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapElementRenderEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapElementRenderEventHandler")));

				// Here the handler name is looked up before the matching args name. Each group
				// stands alone, so the order between types is free.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapMouseButtonEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapMouseButtonEventHandler")));

				// Element and Position follow, keyed with "MapMouseButtonEventArgs_".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapMouseButtonEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapMouseButtonEventArgs")));

                        #region Element CLR Property on MapMouseButtonEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Element", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapMouseButtonEventArgs_Element_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Element"));
	
                        #endregion //Element
                    
                        #region Position CLR Property on MapMouseButtonEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Position", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapMouseButtonEventArgs_Position_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Position"));
	
                        #endregion //Position
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapMouseEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapMouseEventHandler")));

				// Same member names as the button variant, but keyed with "MapMouseEventArgs_", so
				// the texts can differ.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapMouseEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapMouseEventArgs")));

                        #region Element CLR Property on MapMouseEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Element", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapMouseEventArgs_Element_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Element"));
	
                        #endregion //Element
                    
                        #region Position CLR Property on MapMouseEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Position", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapMouseEventArgs_Position_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Position"));
	
                        #endregion //Position
                    

				// MapScalePane uses the pane formula and category, followed by its member entries.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapScalePane");

				
					builder.AddCustomAttributes(mapElement,
						new ToolboxBrowsableAttribute(isDevEnv || !string.IsNullOrEmpty(SR.GetString("XamWebMapSupportingControlsAssetLibrary"))),
						new ToolboxCategoryAttribute(SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

                        #region LogicalParent Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_LogicalParent_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LogicalParent"));
	
                        #endregion //LogicalParent
                    
                        #region Map Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "Map", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_Map_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Map"));
	
                        #endregion //Map
                    
                        #region ContentPresenter Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "ContentPresenter", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_ContentPresenter_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ContentPresenter"));
	
                        #endregion //ContentPresenter
                    
                        #region PrimaryStyle Property on MapScalePane
                    
                            // PrimaryStyle, ShadowStyle, SecondaryStyle, TextStyle and
                            // TextShadowStyle each get a "MapScalePane_" key, separate from
                            // MapColorSwatchPane's entries of the same names.
                            builder.AddCustomAttributes(mapElement, "PrimaryStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_PrimaryStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PrimaryStyle"));
	
                        #endregion //PrimaryStyle
                    
                        #region ShadowStyle Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "ShadowStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_ShadowStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ShadowStyle"));
	
                        #endregion //ShadowStyle
                    
                        #region SecondaryStyle Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "SecondaryStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_SecondaryStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SecondaryStyle"));
	
                        #endregion //SecondaryStyle
                    
                        #region TextStyle Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "TextStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_TextStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("TextStyle"));
	
                        #endregion //TextStyle
                    
                        #region TextShadowStyle Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "TextShadowStyle", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_TextShadowStyle_Property")),
                                new System.ComponentModel.DisplayNameAttribute("TextShadowStyle"));
	
                        #endregion //TextShadowStyle
                    
                        #region CornerRadius Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "CornerRadius", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_CornerRadius_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CornerRadius"));
	
                        #endregion //CornerRadius
                    
                        #region ShadowOffset Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "ShadowOffset", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_ShadowOffset_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ShadowOffset"));
	
                        #endregion //ShadowOffset
                    
                        #region IsDisplaySubdivisions Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "IsDisplaySubdivisions", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_IsDisplaySubdivisions_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsDisplaySubdivisions"));
	
                        #endregion //IsDisplaySubdivisions
                    
                        #region DisplayMode Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "DisplayMode", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_DisplayMode_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DisplayMode"));
	
                        #endregion //DisplayMode
                    
                        #region IsMetric Property on MapScalePane
                    
                            // IsMetric, MetricUnits, IsImperial and ImperialUnits are four
                            // separate members. No rule between them is expressed here.
                            builder.AddCustomAttributes(mapElement, "IsMetric", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_IsMetric_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsMetric"));
	
                        #endregion //IsMetric
                    
                        #region MetricUnits Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "MetricUnits", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_MetricUnits_Property")),
                                new System.ComponentModel.DisplayNameAttribute("MetricUnits"));
	
                        #endregion //MetricUnits
                    
                        #region IsImperial Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "IsImperial", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_IsImperial_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsImperial"));
	
                        #endregion //IsImperial
                    
                        #region ImperialUnits Property on MapScalePane
                    
                            builder.AddCustomAttributes(mapElement, "ImperialUnits", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePane_ImperialUnits_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ImperialUnits"));
	
                        #endregion //ImperialUnits
                    

				// SurfaceElement registers the same three member names as PathElement
				// (ActualZIndex, Polylines, WorldRect), under "SurfaceElement_" keys.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.SurfaceElement");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("SurfaceElement")));

                        #region ActualZIndex CLR Property on SurfaceElement
                    
                            builder.AddCustomAttributes(mapElement, "ActualZIndex", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SurfaceElement_ActualZIndex_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualZIndex"));
	
                        #endregion //ActualZIndex
                    
                        #region Polylines CLR Property on SurfaceElement
                    
                            builder.AddCustomAttributes(mapElement, "Polylines", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SurfaceElement_Polylines_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Polylines"));
	
                        #endregion //Polylines
                    
                        #region WorldRect CLR Property on SurfaceElement
                    
                            builder.AddCustomAttributes(mapElement, "WorldRect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SurfaceElement_WorldRect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WorldRect"));
	
                        #endregion //WorldRect
                    

				// In MapLayer, only the first six members carry the category attribute; the rest
				// carry just a description and a display name.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapLayer");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapLayer")));

                        #region LogicalParent CLR Property on MapLayer
                    
                            // The category arguments are the "MapLayer_Properties" resource text,
                            // the runtime assembly and the string "MapLayer". They apply to
                            // LogicalParent, Map, Reader, WorldRect, Elements and DataSource only.
                            builder.AddCustomAttributes(mapElement, "LogicalParent", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_LogicalParent_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("LogicalParent"),
                                    new CategoryAttributeAnalytics(SR.GetString("MapLayer_Properties"), type.Assembly, "MapLayer"));
	
                        #endregion //LogicalParent
                    
                        #region Map CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "Map", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_Map_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("Map"),
                                    new CategoryAttributeAnalytics(SR.GetString("MapLayer_Properties"), type.Assembly, "MapLayer"));
	
                        #endregion //Map
                    
                        #region Reader CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "Reader", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_Reader_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("Reader"),
                                    new CategoryAttributeAnalytics(SR.GetString("MapLayer_Properties"), type.Assembly, "MapLayer"));
	
                        #endregion //Reader
                    
                        #region WorldRect CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "WorldRect", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_WorldRect_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("WorldRect"),
                                    new CategoryAttributeAnalytics(SR.GetString("MapLayer_Properties"), type.Assembly, "MapLayer"));
	
                        #endregion //WorldRect
                    
                        #region Elements CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "Elements", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_Elements_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("Elements"),
                                    new CategoryAttributeAnalytics(SR.GetString("MapLayer_Properties"), type.Assembly, "MapLayer"));
	
                        #endregion //Elements
                    
                        #region DataSource CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "DataSource", 
                                    new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_DataSource_Property")),
                                    new System.ComponentModel.DisplayNameAttribute("DataSource"),
                                    new CategoryAttributeAnalytics(SR.GetString("MapLayer_Properties"), type.Assembly, "MapLayer"));
	
                        #endregion //DataSource
                    
                        #region DataMapping CLR Property on MapLayer
                    
                            // From DataMapping on, MapLayer entries carry no category attribute.
                            // To give another member the same treatment as the six above, pass a
                            // CategoryAttributeAnalytics with the same three arguments.
                            builder.AddCustomAttributes(mapElement, "DataMapping", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_DataMapping_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DataMapping"));
	
                        #endregion //DataMapping
                    
                        #region Resolution CLR Property on MapLayer
                    
                            // Resolution and AutoCalculateResolution are separate members with
                            // separate keys.
                            builder.AddCustomAttributes(mapElement, "Resolution", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_Resolution_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Resolution"));
	
                        #endregion //Resolution
                    
                        #region AutoCalculateResolution CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "AutoCalculateResolution", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_AutoCalculateResolution_Property")),
                                new System.ComponentModel.DisplayNameAttribute("AutoCalculateResolution"));
	
                        #endregion //AutoCalculateResolution
                    
                        #region LayerName CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "LayerName", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_LayerName_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LayerName"));
	
                        #endregion //LayerName
                    
                        #region ActualIsSelectable CLR Property on MapLayer
                    
                            // The selectable, clickable and sensitive members appear in
                            // Actual-first pairs, matching MapElement's naming but under
                            // "MapLayer_" keys.
                            builder.AddCustomAttributes(mapElement, "ActualIsSelectable", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ActualIsSelectable_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualIsSelectable"));
	
                        #endregion //ActualIsSelectable
                    
                        #region IsSelectable CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "IsSelectable", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_IsSelectable_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsSelectable"));
	
                        #endregion //IsSelectable
                    
                        #region ActualIsClickable CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "ActualIsClickable", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ActualIsClickable_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualIsClickable"));
	
                        #endregion //ActualIsClickable
                    
                        #region IsClickable CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "IsClickable", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_IsClickable_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsClickable"));
	
                        #endregion //IsClickable
                    
                        #region ActualIsSensitive CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "ActualIsSensitive", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ActualIsSensitive_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualIsSensitive"));
	
                        #endregion //ActualIsSensitive
                    
                        #region IsSensitive CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "IsSensitive", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_IsSensitive_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsSensitive"));
	
                        #endregion //IsSensitive
                    
                        #region IsVisible CLR Property on MapLayer
                    
                            // IsVisible, VisibleFromScale and VisibleToScale receive texts only.
                            // No numeric check between the two scale members is made here.
                            builder.AddCustomAttributes(mapElement, "IsVisible", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_IsVisible_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsVisible"));
	
                        #endregion //IsVisible
                    
                        #region VisibleFromScale CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "VisibleFromScale", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_VisibleFromScale_Property")),
                                new System.ComponentModel.DisplayNameAttribute("VisibleFromScale"));
	
                        #endregion //VisibleFromScale
                    
                        #region VisibleToScale CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "VisibleToScale", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_VisibleToScale_Property")),
                                new System.ComponentModel.DisplayNameAttribute("VisibleToScale"));
	
                        #endregion //VisibleToScale
                    
                        #region ValueScale CLR Property on MapLayer
                    
                            // The ValueScale member here is distinct from the ValueScale type
                            // configured earlier; it attaches by name to MapLayer alone.
                            builder.AddCustomAttributes(mapElement, "ValueScale", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ValueScale_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ValueScale"));
	
                        #endregion //ValueScale
                    
                        #region ValueTemplate CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "ValueTemplate", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ValueTemplate_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ValueTemplate"));
	
                        #endregion //ValueTemplate
                    
                        #region SmartOverlap CLR Property on MapLayer
                    
                            // SmartOverlap and SmartFade appear only on MapLayer.
                            builder.AddCustomAttributes(mapElement, "SmartOverlap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_SmartOverlap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SmartOverlap"));
	
                        #endregion //SmartOverlap
                    
                        #region SmartFade CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "SmartFade", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_SmartFade_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SmartFade"));
	
                        #endregion //SmartFade
                    
                        #region ActualSymbolGeometry CLR Property on MapLayer
                    
                            // ActualSymbolGeometry, SymbolGeometry, SymbolType and SymbolSize are
                            // also registered on SymbolElement under "SymbolElement_" keys.
                            builder.AddCustomAttributes(mapElement, "ActualSymbolGeometry", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ActualSymbolGeometry_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualSymbolGeometry"));
	
                        #endregion //ActualSymbolGeometry
                    
                        #region SymbolGeometry CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "SymbolGeometry", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_SymbolGeometry_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SymbolGeometry"));
	
                        #endregion //SymbolGeometry
                    
                        #region SymbolType CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "SymbolType", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_SymbolType_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SymbolType"));
	
                        #endregion //SymbolType
                    
                        #region SymbolSize CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "SymbolSize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_SymbolSize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SymbolSize"));
	
                        #endregion //SymbolSize
                    
                        #region Caption CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "Caption", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_Caption_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Caption"));
	
                        #endregion //Caption
                    
                        #region ToolTip CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "ToolTip", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ToolTip_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ToolTip"));
	
                        #endregion //ToolTip
                    
                        #region Brushes CLR Property on MapLayer
                    
                            // Brushes here is keyed "MapLayer_Brushes_Property", apart from
                            // MapBrushesChangedEventArgs_Brushes_Property.
                            builder.AddCustomAttributes(mapElement, "Brushes", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_Brushes_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Brushes"));
	
                        #endregion //Brushes
                    
                        #region FillMode CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "FillMode", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_FillMode_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FillMode"));
	
                        #endregion //FillMode
                    
                        #region Fill CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "Fill", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_Fill_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Fill"));
	
                        #endregion //Fill
                    
                        #region ShadowFill CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "ShadowFill", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ShadowFill_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ShadowFill"));
	
                        #endregion //ShadowFill
                    
                        #region ShadowOffset CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "ShadowOffset", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_ShadowOffset_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ShadowOffset"));
	
                        #endregion //ShadowOffset
                    
                        #region Stroke CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "Stroke", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_Stroke_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Stroke"));
	
                        #endregion //Stroke
                    
                        #region StrokeDashArray CLR Property on MapLayer
                    
                            // The stroke-style members (dash array, dash cap, dash offset, line
                            // caps, join, miter limit, thickness) each get their own MapLayer key.
                            // StrokeDashOffset appears only on MapLayer.
                            builder.AddCustomAttributes(mapElement, "StrokeDashArray", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_StrokeDashArray_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeDashArray"));
	
                        #endregion //StrokeDashArray
                    
                        #region StrokeDashCap CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "StrokeDashCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_StrokeDashCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeDashCap"));
	
                        #endregion //StrokeDashCap
                    
                        #region StrokeDashOffset CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "StrokeDashOffset", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_StrokeDashOffset_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeDashOffset"));
	
                        #endregion //StrokeDashOffset
                    
                        #region StrokeEndLineCap CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "StrokeEndLineCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_StrokeEndLineCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeEndLineCap"));
	
                        #endregion //StrokeEndLineCap
                    
                        #region StrokeLineJoin CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "StrokeLineJoin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_StrokeLineJoin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeLineJoin"));
	
                        #endregion //StrokeLineJoin
                    
                        #region StrokeMiterLimit CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "StrokeMiterLimit", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_StrokeMiterLimit_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeMiterLimit"));
	
                        #endregion //StrokeMiterLimit
                    
                        #region StrokeStartLineCap CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "StrokeStartLineCap", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_StrokeStartLineCap_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeStartLineCap"));
	
                        #endregion //StrokeStartLineCap
                    
                        #region StrokeThickness CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "StrokeThickness", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_StrokeThickness_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StrokeThickness"));
	
                        #endregion //StrokeThickness
                    
                        #region IsAutoWorldRect CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "IsAutoWorldRect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_IsAutoWorldRect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("IsAutoWorldRect"));
	
                        #endregion //IsAutoWorldRect
                    
                        #region MinimumPathLength CLR Property on MapLayer
                    
                            // MinimumPathLength, MinimumLabellingSize and
                            // CanHaveDuplicateInnerLabels close the MapLayer group.
                            builder.AddCustomAttributes(mapElement, "MinimumPathLength", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_MinimumPathLength_Property")),
                                new System.ComponentModel.DisplayNameAttribute("MinimumPathLength"));
	
                        #endregion //MinimumPathLength
                    
                        #region MinimumLabellingSize CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "MinimumLabellingSize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_MinimumLabellingSize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("MinimumLabellingSize"));
	
                        #endregion //MinimumLabellingSize
                    
                        #region CanHaveDuplicateInnerLabels CLR Property on MapLayer
                    
                            builder.AddCustomAttributes(mapElement, "CanHaveDuplicateInnerLabels", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapLayer_CanHaveDuplicateInnerLabels_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanHaveDuplicateInnerLabels"));
	
                        #endregion //CanHaveDuplicateInnerLabels
                    

				// The member names a, f, e2 and ep2 are registered as they stand. Their keys
				// follow the usual pattern, for example "Ellipsoid_a_Property", and the display
				// names repeat the short names.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.Ellipsoid");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("Ellipsoid")));

                        #region a CLR Property on Ellipsoid
                    
                            builder.AddCustomAttributes(mapElement, "a", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Ellipsoid_a_Property")),
                                new System.ComponentModel.DisplayNameAttribute("a"));
	
                        #endregion //a
                    
                        #region f CLR Property on Ellipsoid
                    
                            builder.AddCustomAttributes(mapElement, "f", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Ellipsoid_f_Property")),
                                new System.ComponentModel.DisplayNameAttribute("f"));
	
                        #endregion //f
                    
                        #region e2 CLR Property on Ellipsoid
                    
                            builder.AddCustomAttributes(mapElement, "e2", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Ellipsoid_e2_Property")),
                                new System.ComponentModel.DisplayNameAttribute("e2"));
	
                        #endregion //e2
                    
                        #region ep2 CLR Property on Ellipsoid
                    
                            builder.AddCustomAttributes(mapElement, "ep2", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("Ellipsoid_ep2_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ep2"));
	
                        #endregion //ep2
                    

				// EllipsoidUtil gets only the toolbox flag.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.EllipsoidUtil");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("EllipsoidUtil")));

				// SymbolElement registers member and Actual pairs for SymbolType, SymbolSize and
				// SymbolGeometry, plus WorldRect and ActualZIndex.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.SymbolElement");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("SymbolElement")));

                        #region WorldRect CLR Property on SymbolElement
                    
                            builder.AddCustomAttributes(mapElement, "WorldRect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SymbolElement_WorldRect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WorldRect"));
	
                        #endregion //WorldRect
                    
                        #region ActualZIndex CLR Property on SymbolElement
                    
                            builder.AddCustomAttributes(mapElement, "ActualZIndex", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SymbolElement_ActualZIndex_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualZIndex"));
	
                        #endregion //ActualZIndex
                    
                        #region SymbolType CLR Property on SymbolElement
                    
                            builder.AddCustomAttributes(mapElement, "SymbolType", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SymbolElement_SymbolType_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SymbolType"));
	
                        #endregion //SymbolType
                    
                        #region ActualSymbolType CLR Property on SymbolElement
                    
                            builder.AddCustomAttributes(mapElement, "ActualSymbolType", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SymbolElement_ActualSymbolType_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualSymbolType"));
	
                        #endregion //ActualSymbolType
                    
                        #region SymbolSize CLR Property on SymbolElement
                    
                            builder.AddCustomAttributes(mapElement, "SymbolSize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SymbolElement_SymbolSize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SymbolSize"));
	
                        #endregion //SymbolSize
                    
                        #region ActualSymbolSize CLR Property on SymbolElement
                    
                            builder.AddCustomAttributes(mapElement, "ActualSymbolSize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SymbolElement_ActualSymbolSize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualSymbolSize"));
	
                        #endregion //ActualSymbolSize
                    
                        #region SymbolGeometry CLR Property on SymbolElement
                    
                            builder.AddCustomAttributes(mapElement, "SymbolGeometry", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SymbolElement_SymbolGeometry_Property")),
                                new System.ComponentModel.DisplayNameAttribute("SymbolGeometry"));
	
                        #endregion //SymbolGeometry
                    
                        #region ActualSymbolGeometry CLR Property on SymbolElement
                    
                            builder.AddCustomAttributes(mapElement, "ActualSymbolGeometry", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SymbolElement_ActualSymbolGeometry_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ActualSymbolGeometry"));
	
                        #endregion //ActualSymbolGeometry
                    

				// MapPolyline gets only the toolbox flag.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapPolyline");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapPolyline")));

				// One member, Uri, keyed "ShapeFileReader_Uri_Property"; the capital F must match
				// the runtime type name exactly.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.ShapeFileReader");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("ShapeFileReader")));

                        #region Uri CLR Property on ShapeFileReader
                    
                            builder.AddCustomAttributes(mapElement, "Uri", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ShapeFileReader_Uri_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Uri"));
	
                        #endregion //Uri
                    

				// WindowRect, WindowCenter and WindowScale follow, keyed with
				// "MapWindowRectChangedEventArgs_" and separate from XamMap's members of the same
				// names.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapWindowRectChangedEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapWindowRectChangedEventArgs")));

                        #region WindowRect CLR Property on MapWindowRectChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "WindowRect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapWindowRectChangedEventArgs_WindowRect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WindowRect"));
	
                        #endregion //WindowRect
                    
                        #region WindowCenter CLR Property on MapWindowRectChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "WindowCenter", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapWindowRectChangedEventArgs_WindowCenter_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WindowCenter"));
	
                        #endregion //WindowCenter
                    
                        #region WindowScale CLR Property on MapWindowRectChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "WindowScale", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapWindowRectChangedEventArgs_WindowScale_Property")),
                                new System.ComponentModel.DisplayNameAttribute("WindowScale"));
	
                        #endregion //WindowScale
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapWindowRectChangedEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapWindowRectChangedEventHandler")));

				// One member, Rect, keyed "MapRectChangedEventArgs_Rect_Property".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapRectChangedEventArgs");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapRectChangedEventArgs")));

                        #region Rect CLR Property on MapRectChangedEventArgs
                    
                            builder.AddCustomAttributes(mapElement, "Rect", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapRectChangedEventArgs_Rect_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Rect"));
	
                        #endregion //Rect
                    

				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapRectChangedEventHandler");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapRectChangedEventHandler")));

				// Radius, CentralMeridian and StandardParallel follow, each under a
				// "CylindricalEquidistant_" key.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.CylindricalEquidistant");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("CylindricalEquidistant")));

                        #region Radius CLR Property on CylindricalEquidistant
                    
                            builder.AddCustomAttributes(mapElement, "Radius", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CylindricalEquidistant_Radius_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Radius"));
	
                        #endregion //Radius
                    
                        #region CentralMeridian CLR Property on CylindricalEquidistant
                    
                            builder.AddCustomAttributes(mapElement, "CentralMeridian", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CylindricalEquidistant_CentralMeridian_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CentralMeridian"));
	
                        #endregion //CentralMeridian
                    
                        #region StandardParallel CLR Property on CylindricalEquidistant
                    
                            builder.AddCustomAttributes(mapElement, "StandardParallel", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("CylindricalEquidistant_StandardParallel_Property")),
                                new System.ComponentModel.DisplayNameAttribute("StandardParallel"));
	
                        #endregion //StandardParallel
                    

				// Five members follow: Type, Origin, Bounds, PointCollections and Attributes. The
				// string "Type" names a member of ShapefileRow and has no connection to the
				// System.Type local used in this getter.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.ShapefileRow");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("ShapefileRow")));

                        #region Type CLR Property on ShapefileRow
                    
                            builder.AddCustomAttributes(mapElement, "Type", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ShapefileRow_Type_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Type"));
	
                        #endregion //Type
                    
                        #region Origin CLR Property on ShapefileRow
                    
                            builder.AddCustomAttributes(mapElement, "Origin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ShapefileRow_Origin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Origin"));
	
                        #endregion //Origin
                    
                        #region Bounds CLR Property on ShapefileRow
                    
                            builder.AddCustomAttributes(mapElement, "Bounds", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ShapefileRow_Bounds_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Bounds"));
	
                        #endregion //Bounds
                    
                        #region PointCollections CLR Property on ShapefileRow
                    
                            builder.AddCustomAttributes(mapElement, "PointCollections", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ShapefileRow_PointCollections_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PointCollections"));
	
                        #endregion //PointCollections
                    
                        #region Attributes CLR Property on ShapefileRow
                    
                            builder.AddCustomAttributes(mapElement, "Attributes", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("ShapefileRow_Attributes_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Attributes"));
	
                        #endregion //Attributes
                    

				// Zone, CentralMeridian, LatitudeOrigin and ScaleFactor follow; Zone appears only
				// here.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.TransverseMercator");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("TransverseMercator")));

                        #region Zone CLR Property on TransverseMercator
                    
                            builder.AddCustomAttributes(mapElement, "Zone", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("TransverseMercator_Zone_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Zone"));
	
                        #endregion //Zone
                    
                        #region CentralMeridian CLR Property on TransverseMercator
                    
                            builder.AddCustomAttributes(mapElement, "CentralMeridian", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("TransverseMercator_CentralMeridian_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CentralMeridian"));
	
                        #endregion //CentralMeridian
                    
                        #region LatitudeOrigin CLR Property on TransverseMercator
                    
                            builder.AddCustomAttributes(mapElement, "LatitudeOrigin", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("TransverseMercator_LatitudeOrigin_Property")),
                                new System.ComponentModel.DisplayNameAttribute("LatitudeOrigin"));
	
                        #endregion //LatitudeOrigin
                    
                        #region ScaleFactor CLR Property on TransverseMercator
                    
                            builder.AddCustomAttributes(mapElement, "ScaleFactor", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("TransverseMercator_ScaleFactor_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ScaleFactor"));
	
                        #endregion //ScaleFactor
                    

				// A single CentralMeridian entry under "SphericalMercator_".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.SphericalMercator");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("SphericalMercator")));

                        #region CentralMeridian CLR Property on SphericalMercator
                    
                            builder.AddCustomAttributes(mapElement, "CentralMeridian", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("SphericalMercator_CentralMeridian_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CentralMeridian"));
	
                        #endregion //CentralMeridian
                    

				// LinearScale gets only the toolbox flag.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.LinearScale");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("LinearScale")));

				// Types in the AutomationPeers namespace need that segment in the name passed to
				// GetType. XamMapAutomationPeer uses the helper formula, not the pane formula.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.AutomationPeers.XamMapAutomationPeer");

				
					// Non-empty literal, so the flag is !isDevEnv.
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("XamMapAutomationPeer")));
						// Second and last telemetry call. Like the one for XamMap, it is
						// unconditional despite its indentation and hands the shared builder the
						// XamMapAutomationPeer type.
						Utility.AddTelemetryAttributes(builder, mapElement);
				

				// DockPosition, CanMove, CanResize and CanRotate follow. The same four names recur
				// on the other three peer types below, each under its own prefix.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.AutomationPeers.MapThumbnailPaneAutomationPeer");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapThumbnailPaneAutomationPeer")));

                        #region DockPosition Property on MapThumbnailPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "DockPosition", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPaneAutomationPeer_DockPosition_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DockPosition"));
	
                        #endregion //DockPosition
                    
                        #region CanMove Property on MapThumbnailPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanMove", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPaneAutomationPeer_CanMove_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanMove"));
	
                        #endregion //CanMove
                    
                        #region CanResize Property on MapThumbnailPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanResize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPaneAutomationPeer_CanResize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanResize"));
	
                        #endregion //CanResize
                    
                        #region CanRotate Property on MapThumbnailPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanRotate", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapThumbnailPaneAutomationPeer_CanRotate_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanRotate"));
	
                        #endregion //CanRotate
                    

				// Same four members as the thumbnail peer, keyed with
				// "MapScalePaneAutomationPeer_".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapScalePaneAutomationPeer")));

                        #region DockPosition Property on MapScalePaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "DockPosition", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePaneAutomationPeer_DockPosition_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DockPosition"));
	
                        #endregion //DockPosition
                    
                        #region CanMove Property on MapScalePaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanMove", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePaneAutomationPeer_CanMove_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanMove"));
	
                        #endregion //CanMove
                    
                        #region CanResize Property on MapScalePaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanResize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePaneAutomationPeer_CanResize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanResize"));
	
                        #endregion //CanResize
                    
                        #region CanRotate Property on MapScalePaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanRotate", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapScalePaneAutomationPeer_CanRotate_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanRotate"));
	
                        #endregion //CanRotate
                    

				// Same four members again, keyed with "MapNavigationPaneAutomationPeer_".
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapNavigationPaneAutomationPeer")));

                        #region DockPosition Property on MapNavigationPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "DockPosition", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPaneAutomationPeer_DockPosition_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DockPosition"));
	
                        #endregion //DockPosition
                    
                        #region CanMove Property on MapNavigationPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanMove", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPaneAutomationPeer_CanMove_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanMove"));
	
                        #endregion //CanMove
                    
                        #region CanResize Property on MapNavigationPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanResize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPaneAutomationPeer_CanResize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanResize"));
	
                        #endregion //CanResize
                    
                        #region CanRotate Property on MapNavigationPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanRotate", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapNavigationPaneAutomationPeer_CanRotate_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanRotate"));
	
                        #endregion //CanRotate
                    

				// Last peer type; its four members use "MapColorSwatchPaneAutomationPeer_" keys.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapColorSwatchPaneAutomationPeer")));

                        #region DockPosition Property on MapColorSwatchPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "DockPosition", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPaneAutomationPeer_DockPosition_Property")),
                                new System.ComponentModel.DisplayNameAttribute("DockPosition"));
	
                        #endregion //DockPosition
                    
                        #region CanMove Property on MapColorSwatchPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanMove", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPaneAutomationPeer_CanMove_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanMove"));
	
                        #endregion //CanMove
                    
                        #region CanResize Property on MapColorSwatchPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanResize", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPaneAutomationPeer_CanResize_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanResize"));
	
                        #endregion //CanResize
                    
                        #region CanRotate Property on MapColorSwatchPaneAutomationPeer
                    
                            builder.AddCustomAttributes(mapElement, "CanRotate", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapColorSwatchPaneAutomationPeer_CanRotate_Property")),
                                new System.ComponentModel.DisplayNameAttribute("CanRotate"));
	
                        #endregion //CanRotate
                    

				// MapSRProvider gets eight member entries: ZoomIn, ZoomOut, the four pan
				// directions, Back and FitWindow.
				mapElement = type.Assembly.GetType("Synetors.Controls.Maps.MapSRProvider");

				
					builder.AddCustomAttributes(mapElement, new ToolboxBrowsableAttribute(!isDevEnv && !string.IsNullOrEmpty("MapSRProvider")));

                        #region ZoomIn Property on MapSRProvider
                    
                            // Key "MapSRProvider_ZoomIn_Property". Like every description here,
                            // its text is whatever SR returns for that key at build time.
                            builder.AddCustomAttributes(mapElement, "ZoomIn", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapSRProvider_ZoomIn_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ZoomIn"));
	
                        #endregion //ZoomIn
                    
                        #region ZoomOut Property on MapSRProvider
                    
                            builder.AddCustomAttributes(mapElement, "ZoomOut", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapSRProvider_ZoomOut_Property")),
                                new System.ComponentModel.DisplayNameAttribute("ZoomOut"));
	
                        #endregion //ZoomOut
                    
                        #region PanNorth Property on MapSRProvider
                    
                            builder.AddCustomAttributes(mapElement, "PanNorth", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapSRProvider_PanNorth_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PanNorth"));
	
                        #endregion //PanNorth
                    
                        #region PanWest Property on MapSRProvider
                    
                            builder.AddCustomAttributes(mapElement, "PanWest", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapSRProvider_PanWest_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PanWest"));
	
                        #endregion //PanWest
                    
                        #region PanSouth Property on MapSRProvider
                    
                            builder.AddCustomAttributes(mapElement, "PanSouth", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapSRProvider_PanSouth_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PanSouth"));
	
                        #endregion //PanSouth
                    
                        #region PanEast Property on MapSRProvider
                    
                            builder.AddCustomAttributes(mapElement, "PanEast", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapSRProvider_PanEast_Property")),
                                new System.ComponentModel.DisplayNameAttribute("PanEast"));
	
                        #endregion //PanEast
                    
                        #region Back Property on MapSRProvider
                    
                            builder.AddCustomAttributes(mapElement, "Back", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapSRProvider_Back_Property")),
                                new System.ComponentModel.DisplayNameAttribute("Back"));
	
                        #endregion //Back
                    
                        #region FitWindow Property on MapSRProvider
                    
                            builder.AddCustomAttributes(mapElement, "FitWindow", 
                                new System.ComponentModel.DescriptionAttribute(SR.GetString("MapSRProvider_FitWindow_Property")),
                                new System.ComponentModel.DisplayNameAttribute("FitWindow"));
	
                        #endregion //FitWindow
                    
				// Turns everything gathered into the AttributeTable handed to the designer host.
				// Because the getter rebuilds the table on every read, each caller receives a
				// separate table reflecting the resource strings and host process at that moment.
				return builder.CreateTable();
			}
		}

		#endregion IProvideAttributeTable Members
	}
}
