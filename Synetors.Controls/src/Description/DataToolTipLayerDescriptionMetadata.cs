/*
 * Builds a static table of string descriptors for the "DataToolTipLayer" description type and
 * registers it, with a factory, on a TypeDescriptionContext. Register first registers the
 * annotation layer types. EnsureMetadata then fills the shared dictionary on first use through
 * FillMetadata, which copies the annotation layer's entries before adding this layer's own. The
 * context is marked with the table unless it already reports having it. After that, the
 * constructor and the table are registered under the same name in either case. The dictionary sits
 * in a static field, so every context receives the same instance.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Synetors.Shared;
    using Synetors.Visualization.Description;

	/// <summary>
	/// Each key is a property name, or a property name plus an "@" suffix that carries an extra
	/// attribute. Each value is a descriptor string handed to the context unchanged.
	/// </summary>
	public class DataToolTipLayerDescriptionMetadata
	{
		/// <summary>
		/// Under C# rules, an explicit static constructor, even an empty one, makes type
		/// initialization run on first access to a static member rather than at an earlier time
		/// chosen by the runtime.
		/// </summary>
		static DataToolTipLayerDescriptionMetadata()
		{
		}

		/// <summary>
		/// Null until the first EnsureMetadata call. After that, the one filled dictionary is
		/// handed to every context that registers this type.
		/// </summary>
		static Dictionary<string, string>  _metadata;

		/// <summary>
		/// Works in two steps: build the table once for the life of the static field, then mark it
		/// on the given context. A repeat call with the same context finds the table present and
		/// returns early. A new context gets the existing table marked without a rebuild.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The null check means FillMetadata runs only on the first call, across all contexts.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// The early return only skips MarkSeen. It does not stop Register from registering the
			// constructor and table again.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			
			// Reached only when the context does not yet report this table.
			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Writes every entry into the dictionary it is given. Entries are set through the indexer,
		/// so a key that is already present is overwritten rather than rejected, and filling the
		/// same dictionary twice leaves it unchanged. Because the method is internal, other types
		/// in the assembly can chain it the same way this method chains the annotation layer's.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The inherited entries go in first. Any key set below with the same name then
			// replaces the inherited value rather than being replaced by it.
			AnnotationLayerDescriptionMetadata.FillMetadata(metadata);

			// A value has an optional parenthesized list of comma-separated tag:name pairs,
			// followed by the type descriptor. Here both tags map to the name TargetAxis, and the
			// type descriptor is "DataRef::object".
			metadata["TargetAxisRef"]  = "(w:TargetAxis,p:TargetAxis)DataRef::object";
			// Companion keys take the form Property@attribute and sit beside the property key in
			// the same flat dictionary. This one attaches nameBinding with the text "true".
			metadata["TargetAxisRef@nameBinding"] = "true";

			// Entries without a parenthesized prefix carry only the type descriptor, such as
			// "Boolean" or "Number:double".
			metadata["UseInterpolation"]  = "Boolean";

			// Enumerated properties pair an ExportedType descriptor that names the enum type with
			// an "@names" key listing its member names, separated by semicolons. This one has
			// three names.
			metadata["GroupingMode"]  = "ExportedType:string:DataToolTipLayerGroupingMode";
			metadata["GroupingMode@names"] = "Auto;Grouped;Individual";

			// The Actual variant reuses the same enum type and repeats the same name list, so a
			// change to the enum's names has to be made in both entries.
			metadata["ActualGroupingMode"]  = "ExportedType:string:DataToolTipLayerGroupingMode";
			metadata["ActualGroupingMode@names"] = "Auto;Grouped;Individual";

			// Four offset properties, two plain and two default, all described as doubles.
			metadata["PositionOffsetX"]  = "Number:double";

			metadata["PositionOffsetY"]  = "Number:double";

			metadata["DefaultPositionOffsetX"]  = "Number:double";

			metadata["DefaultPositionOffsetY"]  = "Number:double";

			// Sixteen names: Auto, then five groups of three (Snap, LeftEdgeSnap, RightEdgeSnap,
			// Track and Pin), each ending in Left, Right and Middle.
			metadata["GroupedPositionModeX"]  = "ExportedType:string:DataTooltipGroupedPositionX";
			metadata["GroupedPositionModeX@names"] = "Auto;SnapLeft;SnapRight;SnapMiddle;LeftEdgeSnapLeft;LeftEdgeSnapRight;LeftEdgeSnapMiddle;RightEdgeSnapLeft;RightEdgeSnapRight;RightEdgeSnapMiddle;TrackLeft;TrackRight;TrackMiddle;PinLeft;PinRight;PinMiddle";

			// Uses the same type and name list as GroupedPositionModeX, so the two name strings
			// must be kept identical.
			metadata["ActualGroupedPositionModeX"]  = "ExportedType:string:DataTooltipGroupedPositionX";
			metadata["ActualGroupedPositionModeX@names"] = "Auto;SnapLeft;SnapRight;SnapMiddle;LeftEdgeSnapLeft;LeftEdgeSnapRight;LeftEdgeSnapMiddle;RightEdgeSnapLeft;RightEdgeSnapRight;RightEdgeSnapMiddle;TrackLeft;TrackRight;TrackMiddle;PinLeft;PinRight;PinMiddle";

			// The vertical counterpart also has sixteen names, with Top and Bottom in place of
			// Left and Right and Middle kept.
			metadata["GroupedPositionModeY"]  = "ExportedType:string:DataTooltipGroupedPositionY";
			metadata["GroupedPositionModeY@names"] = "Auto;SnapTop;SnapBottom;SnapMiddle;TopEdgeSnapTop;TopEdgeSnapBottom;TopEdgeSnapMiddle;BottomEdgeSnapTop;BottomEdgeSnapBottom;BottomEdgeSnapMiddle;TrackTop;TrackBottom;TrackMiddle;PinTop;PinBottom;PinMiddle";

			metadata["ActualGroupedPositionModeY"]  = "ExportedType:string:DataTooltipGroupedPositionY";
			metadata["ActualGroupedPositionModeY@names"] = "Auto;SnapTop;SnapBottom;SnapMiddle;TopEdgeSnapTop;TopEdgeSnapBottom;TopEdgeSnapMiddle;BottomEdgeSnapTop;BottomEdgeSnapBottom;BottomEdgeSnapMiddle;TrackTop;TrackBottom;TrackMiddle;PinTop;PinBottom;PinMiddle";

			metadata["ShouldUpdateWhenSeriesDataChanges"]  = "Boolean";

			// Four filter lists, each described as an array of strings.
			metadata["IncludedSeries"]  = "Array:string";

			metadata["ExcludedSeries"]  = "Array:string";

			metadata["IncludedColumns"]  = "Array:string";

			metadata["ExcludedColumns"]  = "Array:string";

			// Ten names, covering Auto, Independent and Shared, fixed scales from Kilo to
			// Quadrillion, then Unset and None.
			metadata["ValueFormatAbbreviation"]  = "ExportedType:string:DataAbbreviationMode";
			metadata["ValueFormatAbbreviation@names"] = "Auto;Independent;Shared;Kilo;Million;Billion;Trillion;Quadrillion;Unset;None";

			// Fraction counts use "Number:int", unlike the double descriptors used for margins and
			// offsets.
			metadata["ValueFormatMaxFractions"]  = "Number:int";

			metadata["ValueFormatMinFractions"]  = "Number:int";

			// This mode, and the header date and time, summary, layout, units and label modes
			// further down, refer to enum types named DataLegend rather than DataToolTip.
			metadata["ValueFormatMode"]  = "ExportedType:string:DataLegendValueMode";
			metadata["ValueFormatMode@names"] = "Auto;Decimal;Currency";

			metadata["ValueFormatCulture"]  = "String";

			metadata["ValueFormatUseGrouping"]  = "Boolean";

			metadata["ValueFormatString"]  = "String";

			// Three colon-separated parts follow Collection in this descriptor. Each of the three
			// tag mappings appends "/ObjectArrayTransform" after the name, the same slash-suffix
			// form the font entries below use.
			metadata["ValueFormatSpecifiers"]  = "(w:ValueFormatSpecifiers/ObjectArrayTransform,xam:ValueFormatSpecifiers/ObjectArrayTransform,wf:ValueFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			// The mustSetInCode attribute holds a semicolon-separated list of five names.
			metadata["ValueFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";

			// Each margin is split into four double properties. For Bottom, tag w maps to the
			// dotted name ValueRowMargin.Bottom and tag p to the flat ValueRowMarginBottom. Every
			// margin below repeats this four-key pattern.
			metadata["ValueRowMarginBottom"]  = "(w:ValueRowMargin.Bottom,p:ValueRowMarginBottom)Number:double";

			metadata["ValueRowMarginLeft"]  = "(w:ValueRowMargin.Left,p:ValueRowMarginLeft)Number:double";

			metadata["ValueRowMarginRight"]  = "(w:ValueRowMargin.Right,p:ValueRowMarginRight)Number:double";

			metadata["ValueRowMarginTop"]  = "(w:ValueRowMargin.Top,p:ValueRowMarginTop)Number:double";

			metadata["ValueRowVisible"]  = "Boolean";

			metadata["ValueTextWhenMissingData"]  = "String";

			metadata["ValueTextUseSeriesColors"]  = "Boolean";

			metadata["ValueTextMarginBottom"]  = "(w:ValueTextMargin.Bottom,p:ValueTextMarginBottom)Number:double";

			metadata["ValueTextMarginLeft"]  = "(w:ValueTextMargin.Left,p:ValueTextMarginLeft)Number:double";

			metadata["ValueTextMarginRight"]  = "(w:ValueTextMargin.Right,p:ValueTextMarginRight)Number:double";

			metadata["ValueTextMarginTop"]  = "(w:ValueTextMargin.Top,p:ValueTextMarginTop)Number:double";

			// Colors use the single descriptor "Brush".
			metadata["ValueTextColor"]  = "Brush";

			// Font entries map one flat property onto up to five tags. Some tags keep a property
			// of the same name, while others point at a shared style property such as
			// ValueTextStyle or valueTextStyle with a transform suffix, so several keys can target
			// one style object.
			metadata["ValueTextFontFamily"]  = "(w:ValueTextFontFamily/FontFamilyTransform,s:ValueTextStyle/FontFamilyTransform,xam:ValueTextFontFamily,wf:ValueTextFontFamily,web:valueTextStyle/FontFamilyTransform)String";

			// In the size entry, the w, xam and wf tags have no transform while s and web use
			// FontSizeTransform. The type is a double, not a String as for family, style and
			// weight.
			metadata["ValueTextFontSize"]  = "(w:ValueTextFontSize,s:ValueTextStyle/FontSizeTransform,xam:ValueTextFontSize,wf:ValueTextFontSize,web:valueTextStyle/FontSizeTransform)Number:double";

			// Style and weight use a different tag set from family and size: p appears and xam
			// does not, and wf maps to ValueTextTextStyle rather than to a property of the same
			// name.
			metadata["ValueTextFontStyle"]  = "(w:ValueTextFontStyle/FontStyleTransform,p:ValueTextFontStyle/FontStyleTransform,wf:ValueTextTextStyle/FontStyleTransform,s:ValueTextStyle/FontStyleTransform,web:valueTextStyle/FontStyleTransform)String";

			metadata["ValueTextFontWeight"]  = "(w:ValueTextFontWeight/FontWeightTransform,p:ValueTextFontWeight/FontWeightTransform,wf:ValueTextTextStyle/FontWeightTransform,s:ValueTextStyle/FontWeightTransform,web:valueTextStyle/FontWeightTransform)String";

			// Header entries follow the same margin, color and font patterns as the value entries
			// above, with only the prefix changed.
			metadata["HeaderFormatString"]  = "String";

			metadata["HeaderFormatSpecifiers"]  = "(w:HeaderFormatSpecifiers/ObjectArrayTransform,xam:HeaderFormatSpecifiers/ObjectArrayTransform,wf:HeaderFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["HeaderFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";

			metadata["HeaderFormatCulture"]  = "String";

			// The date and time modes each list six names, ending in None.
			metadata["HeaderFormatDate"]  = "ExportedType:string:DataLegendHeaderDateMode";
			metadata["HeaderFormatDate@names"] = "Auto;ShortStyle;LongStyle;MediumStyle;FullStyle;None";

			metadata["HeaderFormatTime"]  = "ExportedType:string:DataLegendHeaderTimeMode";
			metadata["HeaderFormatTime@names"] = "Auto;ShortStyle;LongStyle;MediumStyle;FullStyle;None";

			metadata["HeaderText"]  = "String";

			metadata["HeaderTextColor"]  = "Brush";

			metadata["HeaderTextMarginBottom"]  = "(w:HeaderTextMargin.Bottom,p:HeaderTextMarginBottom)Number:double";

			metadata["HeaderTextMarginLeft"]  = "(w:HeaderTextMargin.Left,p:HeaderTextMarginLeft)Number:double";

			metadata["HeaderTextMarginRight"]  = "(w:HeaderTextMargin.Right,p:HeaderTextMarginRight)Number:double";

			metadata["HeaderTextMarginTop"]  = "(w:HeaderTextMargin.Top,p:HeaderTextMarginTop)Number:double";

			metadata["HeaderRowMarginBottom"]  = "(w:HeaderRowMargin.Bottom,p:HeaderRowMarginBottom)Number:double";

			metadata["HeaderRowMarginLeft"]  = "(w:HeaderRowMargin.Left,p:HeaderRowMarginLeft)Number:double";

			metadata["HeaderRowMarginRight"]  = "(w:HeaderRowMargin.Right,p:HeaderRowMarginRight)Number:double";

			metadata["HeaderRowMarginTop"]  = "(w:HeaderRowMargin.Top,p:HeaderRowMarginTop)Number:double";

			metadata["HeaderRowVisible"]  = "Boolean";

			metadata["HeaderTextFontFamily"]  = "(w:HeaderTextFontFamily/FontFamilyTransform,s:HeaderTextStyle/FontFamilyTransform,xam:HeaderTextFontFamily,wf:HeaderTextFontFamily,web:headerTextStyle/FontFamilyTransform)String";

			metadata["HeaderTextFontSize"]  = "(w:HeaderTextFontSize,s:HeaderTextStyle/FontSizeTransform,xam:HeaderTextFontSize,wf:HeaderTextFontSize,web:headerTextStyle/FontSizeTransform)Number:double";

			metadata["HeaderTextFontStyle"]  = "(w:HeaderTextFontStyle/FontStyleTransform,p:HeaderTextFontStyle/FontStyleTransform,wf:HeaderTextTextStyle/FontStyleTransform,s:HeaderTextStyle/FontStyleTransform,web:headerTextStyle/FontStyleTransform)String";

			metadata["HeaderTextFontWeight"]  = "(w:HeaderTextFontWeight/FontWeightTransform,p:HeaderTextFontWeight/FontWeightTransform,wf:HeaderTextTextStyle/FontWeightTransform,s:HeaderTextStyle/FontWeightTransform,web:headerTextStyle/FontWeightTransform)String";

			// The group, summary, units, title and label sections below repeat the row, text
			// margin, color and font patterns, each with its own prefix.
			metadata["GroupRowVisible"]  = "Boolean";

			metadata["GroupTextColor"]  = "Brush";

			metadata["GroupTextMarginBottom"]  = "(w:GroupTextMargin.Bottom,p:GroupTextMarginBottom)Number:double";

			metadata["GroupTextMarginLeft"]  = "(w:GroupTextMargin.Left,p:GroupTextMarginLeft)Number:double";

			metadata["GroupTextMarginRight"]  = "(w:GroupTextMargin.Right,p:GroupTextMarginRight)Number:double";

			metadata["GroupTextMarginTop"]  = "(w:GroupTextMargin.Top,p:GroupTextMarginTop)Number:double";

			metadata["GroupRowMarginBottom"]  = "(w:GroupRowMargin.Bottom,p:GroupRowMarginBottom)Number:double";

			metadata["GroupRowMarginLeft"]  = "(w:GroupRowMargin.Left,p:GroupRowMarginLeft)Number:double";

			metadata["GroupRowMarginRight"]  = "(w:GroupRowMargin.Right,p:GroupRowMarginRight)Number:double";

			metadata["GroupRowMarginTop"]  = "(w:GroupRowMargin.Top,p:GroupRowMarginTop)Number:double";

			metadata["GroupTextFontFamily"]  = "(w:GroupTextFontFamily/FontFamilyTransform,s:GroupTextStyle/FontFamilyTransform,xam:GroupTextFontFamily,wf:GroupTextFontFamily,web:groupTextStyle/FontFamilyTransform)String";

			metadata["GroupTextFontSize"]  = "(w:GroupTextFontSize,s:GroupTextStyle/FontSizeTransform,xam:GroupTextFontSize,wf:GroupTextFontSize,web:groupTextStyle/FontSizeTransform)Number:double";

			metadata["GroupTextFontStyle"]  = "(w:GroupTextFontStyle/FontStyleTransform,p:GroupTextFontStyle/FontStyleTransform,wf:GroupTextTextStyle/FontStyleTransform,s:GroupTextStyle/FontStyleTransform,web:groupTextStyle/FontStyleTransform)String";

			metadata["GroupTextFontWeight"]  = "(w:GroupTextFontWeight/FontWeightTransform,p:GroupTextFontWeight/FontWeightTransform,wf:GroupTextTextStyle/FontWeightTransform,s:GroupTextStyle/FontWeightTransform,web:groupTextStyle/FontWeightTransform)String";

			metadata["SummaryTitleTextColor"]  = "Brush";

			metadata["SummaryTitleTextFontFamily"]  = "(w:SummaryTitleTextFontFamily/FontFamilyTransform,s:SummaryTitleTextStyle/FontFamilyTransform,xam:SummaryTitleTextFontFamily,wf:SummaryTitleTextFontFamily,web:summaryTitleTextStyle/FontFamilyTransform)String";

			metadata["SummaryTitleTextFontSize"]  = "(w:SummaryTitleTextFontSize,s:SummaryTitleTextStyle/FontSizeTransform,xam:SummaryTitleTextFontSize,wf:SummaryTitleTextFontSize,web:summaryTitleTextStyle/FontSizeTransform)Number:double";

			metadata["SummaryTitleTextFontStyle"]  = "(w:SummaryTitleTextFontStyle/FontStyleTransform,p:SummaryTitleTextFontStyle/FontStyleTransform,wf:SummaryTitleTextTextStyle/FontStyleTransform,s:SummaryTitleTextStyle/FontStyleTransform,web:summaryTitleTextStyle/FontStyleTransform)String";

			metadata["SummaryTitleTextFontWeight"]  = "(w:SummaryTitleTextFontWeight/FontWeightTransform,p:SummaryTitleTextFontWeight/FontWeightTransform,wf:SummaryTitleTextTextStyle/FontWeightTransform,s:SummaryTitleTextStyle/FontWeightTransform,web:summaryTitleTextStyle/FontWeightTransform)String";

			// Six names, from Auto through None.
			metadata["SummaryType"]  = "ExportedType:string:DataLegendSummaryType";
			metadata["SummaryType@names"] = "Auto;Total;Average;Min;Max;None";

			metadata["SummaryTitleText"]  = "String";

			metadata["SummaryTitleTextMarginBottom"]  = "(w:SummaryTitleTextMargin.Bottom,p:SummaryTitleTextMarginBottom)Number:double";

			metadata["SummaryTitleTextMarginLeft"]  = "(w:SummaryTitleTextMargin.Left,p:SummaryTitleTextMarginLeft)Number:double";

			metadata["SummaryTitleTextMarginRight"]  = "(w:SummaryTitleTextMargin.Right,p:SummaryTitleTextMarginRight)Number:double";

			metadata["SummaryTitleTextMarginTop"]  = "(w:SummaryTitleTextMargin.Top,p:SummaryTitleTextMarginTop)Number:double";

			metadata["SummaryRowMarginBottom"]  = "(w:SummaryRowMargin.Bottom,p:SummaryRowMarginBottom)Number:double";

			metadata["SummaryRowMarginLeft"]  = "(w:SummaryRowMargin.Left,p:SummaryRowMarginLeft)Number:double";

			metadata["SummaryRowMarginRight"]  = "(w:SummaryRowMargin.Right,p:SummaryRowMarginRight)Number:double";

			metadata["SummaryRowMarginTop"]  = "(w:SummaryRowMargin.Top,p:SummaryRowMarginTop)Number:double";

			metadata["SummaryValueTextColor"]  = "Brush";

			metadata["SummaryValueTextFontFamily"]  = "(w:SummaryValueTextFontFamily/FontFamilyTransform,s:SummaryValueTextStyle/FontFamilyTransform,xam:SummaryValueTextFontFamily,wf:SummaryValueTextFontFamily,web:summaryValueTextStyle/FontFamilyTransform)String";

			metadata["SummaryValueTextFontSize"]  = "(w:SummaryValueTextFontSize,s:SummaryValueTextStyle/FontSizeTransform,xam:SummaryValueTextFontSize,wf:SummaryValueTextFontSize,web:summaryValueTextStyle/FontSizeTransform)Number:double";

			metadata["SummaryValueTextFontStyle"]  = "(w:SummaryValueTextFontStyle/FontStyleTransform,p:SummaryValueTextFontStyle/FontStyleTransform,wf:SummaryValueTextTextStyle/FontStyleTransform,s:SummaryValueTextStyle/FontStyleTransform,web:summaryValueTextStyle/FontStyleTransform)String";

			metadata["SummaryValueTextFontWeight"]  = "(w:SummaryValueTextFontWeight/FontWeightTransform,p:SummaryValueTextFontWeight/FontWeightTransform,wf:SummaryValueTextTextStyle/FontWeightTransform,s:SummaryValueTextStyle/FontWeightTransform,web:summaryValueTextStyle/FontWeightTransform)String";

			metadata["SummaryLabelText"]  = "String";

			metadata["SummaryLabelTextColor"]  = "Brush";

			metadata["SummaryLabelTextFontFamily"]  = "(w:SummaryLabelTextFontFamily/FontFamilyTransform,s:SummaryLabelTextStyle/FontFamilyTransform,xam:SummaryLabelTextFontFamily,wf:SummaryLabelTextFontFamily,web:summaryLabelTextStyle/FontFamilyTransform)String";

			metadata["SummaryLabelTextFontSize"]  = "(w:SummaryLabelTextFontSize,s:SummaryLabelTextStyle/FontSizeTransform,xam:SummaryLabelTextFontSize,wf:SummaryLabelTextFontSize,web:summaryLabelTextStyle/FontSizeTransform)Number:double";

			metadata["SummaryLabelTextFontStyle"]  = "(w:SummaryLabelTextFontStyle/FontStyleTransform,p:SummaryLabelTextFontStyle/FontStyleTransform,wf:SummaryLabelTextTextStyle/FontStyleTransform,s:SummaryLabelTextStyle/FontStyleTransform,web:summaryLabelTextStyle/FontStyleTransform)String";

			metadata["SummaryLabelTextFontWeight"]  = "(w:SummaryLabelTextFontWeight/FontWeightTransform,p:SummaryLabelTextFontWeight/FontWeightTransform,wf:SummaryLabelTextTextStyle/FontWeightTransform,s:SummaryLabelTextStyle/FontWeightTransform,web:summaryLabelTextStyle/FontWeightTransform)String";

			metadata["SummaryUnitsText"]  = "String";

			metadata["SummaryUnitsTextColor"]  = "Brush";

			metadata["SummaryUnitsTextFontFamily"]  = "(w:SummaryUnitsTextFontFamily/FontFamilyTransform,s:SummaryUnitsTextStyle/FontFamilyTransform,xam:SummaryUnitsTextFontFamily,wf:SummaryUnitsTextFontFamily,web:summaryUnitsTextStyle/FontFamilyTransform)String";

			metadata["SummaryUnitsTextFontSize"]  = "(w:SummaryUnitsTextFontSize,s:SummaryUnitsTextStyle/FontSizeTransform,xam:SummaryUnitsTextFontSize,wf:SummaryUnitsTextFontSize,web:summaryUnitsTextStyle/FontSizeTransform)Number:double";

			metadata["SummaryUnitsTextFontStyle"]  = "(w:SummaryUnitsTextFontStyle/FontStyleTransform,p:SummaryUnitsTextFontStyle/FontStyleTransform,wf:SummaryUnitsTextTextStyle/FontStyleTransform,s:SummaryUnitsTextStyle/FontStyleTransform,web:summaryUnitsTextStyle/FontStyleTransform)String";

			metadata["SummaryUnitsTextFontWeight"]  = "(w:SummaryUnitsTextFontWeight/FontWeightTransform,p:SummaryUnitsTextFontWeight/FontWeightTransform,wf:SummaryUnitsTextTextStyle/FontWeightTransform,s:SummaryUnitsTextStyle/FontWeightTransform,web:summaryUnitsTextStyle/FontWeightTransform)String";

			// Badge margins follow the four-key margin pattern.
			metadata["BadgeMarginBottom"]  = "(w:BadgeMargin.Bottom,p:BadgeMarginBottom)Number:double";

			metadata["BadgeMarginLeft"]  = "(w:BadgeMargin.Left,p:BadgeMarginLeft)Number:double";

			metadata["BadgeMarginRight"]  = "(w:BadgeMargin.Right,p:BadgeMarginRight)Number:double";

			metadata["BadgeMarginTop"]  = "(w:BadgeMargin.Top,p:BadgeMarginTop)Number:double";

			// Eight names. This list starts with Automatic rather than Auto.
			metadata["BadgeShape"]  = "ExportedType:string:LegendItemBadgeShape";
			metadata["BadgeShape@names"] = "Automatic;Circle;Line;Square;Marker;Bar;Column;Hidden";

			// Only two names, with no Auto entry.
			metadata["LayoutMode"]  = "ExportedType:string:DataLegendLayoutMode";
			metadata["LayoutMode@names"] = "Table;Vertical";

			// Three names. LabelDisplayMode below uses the same three.
			metadata["UnitsDisplayMode"]  = "ExportedType:string:DataLegendUnitsMode";
			metadata["UnitsDisplayMode@names"] = "Auto;Visible;Hidden";

			metadata["UnitsText"]  = "String";

			metadata["UnitsTextColor"]  = "Brush";

			metadata["UnitsTextMarginBottom"]  = "(w:UnitsTextMargin.Bottom,p:UnitsTextMarginBottom)Number:double";

			metadata["UnitsTextMarginLeft"]  = "(w:UnitsTextMargin.Left,p:UnitsTextMarginLeft)Number:double";

			metadata["UnitsTextMarginRight"]  = "(w:UnitsTextMargin.Right,p:UnitsTextMarginRight)Number:double";

			metadata["UnitsTextMarginTop"]  = "(w:UnitsTextMargin.Top,p:UnitsTextMarginTop)Number:double";

			metadata["UnitsTextFontFamily"]  = "(w:UnitsTextFontFamily/FontFamilyTransform,s:UnitsTextStyle/FontFamilyTransform,xam:UnitsTextFontFamily,wf:UnitsTextFontFamily,web:unitsTextStyle/FontFamilyTransform)String";

			metadata["UnitsTextFontSize"]  = "(w:UnitsTextFontSize,s:UnitsTextStyle/FontSizeTransform,xam:UnitsTextFontSize,wf:UnitsTextFontSize,web:unitsTextStyle/FontSizeTransform)Number:double";

			metadata["UnitsTextFontStyle"]  = "(w:UnitsTextFontStyle/FontStyleTransform,p:UnitsTextFontStyle/FontStyleTransform,wf:UnitsTextTextStyle/FontStyleTransform,s:UnitsTextStyle/FontStyleTransform,web:unitsTextStyle/FontStyleTransform)String";

			metadata["UnitsTextFontWeight"]  = "(w:UnitsTextFontWeight/FontWeightTransform,p:UnitsTextFontWeight/FontWeightTransform,wf:UnitsTextTextStyle/FontWeightTransform,s:UnitsTextStyle/FontWeightTransform,web:unitsTextStyle/FontWeightTransform)String";

			metadata["TitleTextMarginBottom"]  = "(w:TitleTextMargin.Bottom,p:TitleTextMarginBottom)Number:double";

			metadata["TitleTextMarginLeft"]  = "(w:TitleTextMargin.Left,p:TitleTextMarginLeft)Number:double";

			metadata["TitleTextMarginRight"]  = "(w:TitleTextMargin.Right,p:TitleTextMarginRight)Number:double";

			metadata["TitleTextMarginTop"]  = "(w:TitleTextMargin.Top,p:TitleTextMarginTop)Number:double";

			metadata["TitleTextColor"]  = "Brush";

			metadata["TitleTextFontFamily"]  = "(w:TitleTextFontFamily/FontFamilyTransform,s:TitleTextStyle/FontFamilyTransform,xam:TitleTextFontFamily,wf:TitleTextFontFamily,web:titleTextStyle/FontFamilyTransform)String";

			metadata["TitleTextFontSize"]  = "(w:TitleTextFontSize,s:TitleTextStyle/FontSizeTransform,xam:TitleTextFontSize,wf:TitleTextFontSize,web:titleTextStyle/FontSizeTransform)Number:double";

			metadata["TitleTextFontStyle"]  = "(w:TitleTextFontStyle/FontStyleTransform,p:TitleTextFontStyle/FontStyleTransform,wf:TitleTextTextStyle/FontStyleTransform,s:TitleTextStyle/FontStyleTransform,web:titleTextStyle/FontStyleTransform)String";

			metadata["TitleTextFontWeight"]  = "(w:TitleTextFontWeight/FontWeightTransform,p:TitleTextFontWeight/FontWeightTransform,wf:TitleTextTextStyle/FontWeightTransform,s:TitleTextStyle/FontWeightTransform,web:titleTextStyle/FontWeightTransform)String";

			metadata["LabelDisplayMode"]  = "ExportedType:string:DataLegendLabelMode";
			metadata["LabelDisplayMode@names"] = "Auto;Visible;Hidden";

			metadata["LabelTextColor"]  = "Brush";

			metadata["LabelTextMarginBottom"]  = "(w:LabelTextMargin.Bottom,p:LabelTextMarginBottom)Number:double";

			metadata["LabelTextMarginLeft"]  = "(w:LabelTextMargin.Left,p:LabelTextMarginLeft)Number:double";

			metadata["LabelTextMarginRight"]  = "(w:LabelTextMargin.Right,p:LabelTextMarginRight)Number:double";

			metadata["LabelTextMarginTop"]  = "(w:LabelTextMargin.Top,p:LabelTextMarginTop)Number:double";

			metadata["LabelTextFontFamily"]  = "(w:LabelTextFontFamily/FontFamilyTransform,s:LabelTextStyle/FontFamilyTransform,xam:LabelTextFontFamily,wf:LabelTextFontFamily,web:labelTextStyle/FontFamilyTransform)String";

			metadata["LabelTextFontSize"]  = "(w:LabelTextFontSize,s:LabelTextStyle/FontSizeTransform,xam:LabelTextFontSize,wf:LabelTextFontSize,web:labelTextStyle/FontSizeTransform)Number:double";

			metadata["LabelTextFontStyle"]  = "(w:LabelTextFontStyle/FontStyleTransform,p:LabelTextFontStyle/FontStyleTransform,wf:LabelTextTextStyle/FontStyleTransform,s:LabelTextStyle/FontStyleTransform,web:labelTextStyle/FontStyleTransform)String";

			metadata["LabelTextFontWeight"]  = "(w:LabelTextFontWeight/FontWeightTransform,p:LabelTextFontWeight/FontWeightTransform,wf:LabelTextTextStyle/FontWeightTransform,s:LabelTextStyle/FontWeightTransform,web:labelTextStyle/FontWeightTransform)String";

			// The last three entries describe the tooltip's own background, border brush and
			// border thickness.
			metadata["ToolTipBackground"]  = "Brush";

			metadata["ToolTipBorderBrush"]  = "Brush";

			// A single double, not split into four sides the way margins are.
			metadata["ToolTipBorderThickness"]  = "Number:double";

		}

		/// <summary>
		/// Order matters: prerequisites first, then the table is built and marked, then the factory
		/// and table are registered. Both calls use the "DataToolTipLayer" key, which must match.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Force cascade of pre-requisites
			AnnotationLayerDescriptionMetadata.Register(context);

			

			// Must run before context.Register, because _metadata stays null until the first
			// EnsureMetadata call.
			EnsureMetadata(context);
			// The factory builds a new DataToolTipLayerDescription on each invocation rather than
			// reusing one instance.
			context.RegisterDescriptionConstructor("DataToolTipLayer", () => 
			{
				return new DataToolTipLayerDescription();
			});

			// Passes the shared static dictionary itself, so every context holds the same object.
			context.Register("DataToolTipLayer", _metadata);
		}

 	}
}
