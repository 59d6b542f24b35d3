/*
 * Builds and registers the property metadata for the DataLegend description type. Register first
 * calls EnsureMetadata, which lazily creates one static string-to-string dictionary and fills it
 * through FillMetadata, which ends by calling RegisterOtherMetadata. EnsureMetadata then marks
 * that dictionary as seen in the supplied TypeDescriptionContext and registers the three
 * event-argument description types that its events refer to. Register then adds a factory for
 * DataLegendDescription and the dictionary to the context under the name "DataLegend". Each key is
 * a property name, or a property name with an @ suffix, and each value is a type string, sometimes
 * preceded by a parenthesised list of prefix:target mappings.
 */
using System;
using System.Collections.Generic;
using Synetors.Protocols;
using Synetors.Controls.Charts;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class which provides the metadata of the DataLegend description type.
	/// </summary>
	public class DataLegendDescriptionMetadata
	{
		#region Namespace Fields
		/// <summary>
		/// A dictionary containing the common API metadata used by this description type and its dependents.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		#endregion

		/// <summary>
		/// Adds the entries that are not plain legend properties: the qualified type name and the
		/// Width and Height entries. It writes through the indexer, so an existing key would be
		/// overwritten rather than cause an exception. Because it runs at the end of FillMetadata,
		/// its values win over any earlier entry with the same key.
		/// </summary>
		private static void RegisterOtherMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// The value takes the form type:value, here a String whose content is the full name of
			// the chart type. The key begins with an underscore, unlike every property key in
			// FillMetadata, so it cannot clash with any of them.
			metadata["_qualifiedName"] = "String:Synetors.Controls.Charts.XamDataLegend";
			// Width and Height carry the same mapping under three prefixes, each naming the same
			// property followed by /DimensionTransform. The type after the closing parenthesis is
			// String rather than a number.
			metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
			metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
		}

		/// <summary>
		/// Runs before every registration. The dictionary is built only on the first call in the
		/// process and is then reused by every context, so any change to FillMetadata reaches all
		/// of them. The context argument only decides whether the dependent types get registered.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// share record descriptions and events with other descriptions
			if (_metadata == null)
			{
				// Created only while the field is still null. Later calls skip both the creation
				// and the fill.
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// prevent endless loops where different description types have the same property types
			if (context.HasMetadata(_metadata))
			{
				// Returning here skips only MarkSeen and the dependent registrations. The caller,
				// Register, still adds the constructor and the metadata to the context afterwards.
				return;
			}

			// The dictionary is marked before the dependents are registered. If one of them leads
			// back to this type's Register with the same context, HasMetadata is already true and
			// the recursion stops at the check above.
			context.MarkSeen(_metadata);

			// make sure dependent types are registered
			Synetors.Controls.Description.DataLegendSummaryEventArgsDescriptionMetadata.Register(context);
			// These registrations and the summary one above cover the types named by the @args
			// entries in FillMetadata. The summary args belong to CalculateColumnSummaryRef, the
			// row styling args to the four Style...RowRef entries, and the column styling args to
			// the two Style...ColumnRef entries.
			Synetors.Controls.Description.DataLegendStylingRowEventArgsDescriptionMetadata.Register(context);
			Synetors.Controls.Description.DataLegendStylingColumnEventArgsDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Writes every DataLegend property entry into the given dictionary, keyed by property
		/// name. Values follow a small grammar: a plain type such as Boolean, Brush or String;
		/// Number: with a numeric kind; Array: with an element kind; or ExportedType:string: with
		/// an enum-like type name. Any of these can follow a parenthesised, comma-separated list of
		/// prefix:target pairs. Because it writes through the indexer, calling it on a dictionary
		/// that already holds entries overwrites matching keys. It is internal, so other code in
		/// the assembly can fill a dictionary of its own.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["ActualBadgesVisible"] = "Boolean";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			metadata["ActualBackground"] = "Brush";
			metadata["ActualBorderBrush"] = "Brush";
			// Border thickness is split into four numeric entries, one per side. For example,
			// ActualBorderThicknessBottom maps under w to the dotted member
			// ActualBorderThickness.Bottom and under p to its own flat name, with Number:double as
			// the type. The margin entries below follow the same pattern.
			metadata["ActualBorderThicknessBottom"] = "(w:ActualBorderThickness.Bottom,p:ActualBorderThicknessBottom)Number:double";
			metadata["ActualBorderThicknessLeft"] = "(w:ActualBorderThickness.Left,p:ActualBorderThicknessLeft)Number:double";
			metadata["ActualBorderThicknessRight"] = "(w:ActualBorderThickness.Right,p:ActualBorderThicknessRight)Number:double";
			metadata["ActualBorderThicknessTop"] = "(w:ActualBorderThickness.Top,p:ActualBorderThicknessTop)Number:double";
			metadata["IsEmbeddedInDataTooltip"] = "Boolean";
			// Array:string marks a list of strings, and the four included and excluded series and
			// column entries share that form.
			metadata["IncludedSeries"] = "Array:string";
			metadata["ExcludedSeries"] = "Array:string";
			metadata["IncludedColumns"] = "Array:string";
			metadata["ExcludedColumns"] = "Array:string";
			metadata["ShouldUpdateWhenSeriesDataChanges"] = "Boolean";
			// An ExportedType entry names the enum-like type, and the matching key with the @names
			// suffix on the next line lists its member names separated by semicolons; here that is
			// ten names, from Auto to None. Each ExportedType key in this method has such a
			// companion entry.
			metadata["ValueFormatAbbreviation"] = "ExportedType:string:DataAbbreviationMode";
			metadata["ValueFormatAbbreviation@names"] = "Auto;Independent;Shared;Kilo;Million;Billion;Trillion;Quadrillion;Unset;None";
			// The fraction counts are Number:int, unlike the Number:double used for margins and
			// font sizes.
			metadata["ValueFormatMaxFractions"] = "Number:int";
			metadata["ValueFormatMinFractions"] = "Number:int";
			metadata["ValueFormatMode"] = "ExportedType:string:DataLegendValueMode";
			metadata["ValueFormatMode@names"] = "Auto;Decimal;Currency";
			metadata["ValueFormatCulture"] = "String";
			metadata["ValueFormatCurrencyCode"] = "String";
			metadata["ValueFormatUseGrouping"] = "Boolean";
			metadata["ValueFormatString"] = "String";
			// A collection entry. After the prefix mappings, each of which adds
			// /ObjectArrayTransform, the type reads Collection: followed by FormatSpecifier, then
			// FormatSpecifierCollection, then FormatSpecifier again.
			metadata["ValueFormatSpecifiers"] = "(w:ValueFormatSpecifiers/ObjectArrayTransform,xam:ValueFormatSpecifiers/ObjectArrayTransform,wf:ValueFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			// The @mustSetInCode companion holds a semicolon-separated list of five names.
			// HeaderFormatSpecifiers has the same entry with the same list.
			metadata["ValueFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["ValueRowMarginBottom"] = "(w:ValueRowMargin.Bottom,p:ValueRowMarginBottom)Number:double";
			metadata["ValueRowMarginLeft"] = "(w:ValueRowMargin.Left,p:ValueRowMarginLeft)Number:double";
			metadata["ValueRowMarginRight"] = "(w:ValueRowMargin.Right,p:ValueRowMarginRight)Number:double";
			metadata["ValueRowMarginTop"] = "(w:ValueRowMargin.Top,p:ValueRowMarginTop)Number:double";
			metadata["ValueRowVisible"] = "Boolean";
			metadata["ValueTextWhenMissingData"] = "String";
			metadata["ValueTextUseSeriesColors"] = "Boolean";
			metadata["ValueTextMarginBottom"] = "(w:ValueTextMargin.Bottom,p:ValueTextMarginBottom)Number:double";
			metadata["ValueTextMarginLeft"] = "(w:ValueTextMargin.Left,p:ValueTextMarginLeft)Number:double";
			metadata["ValueTextMarginRight"] = "(w:ValueTextMargin.Right,p:ValueTextMarginRight)Number:double";
			metadata["ValueTextMarginTop"] = "(w:ValueTextMargin.Top,p:ValueTextMarginTop)Number:double";
			metadata["ValueTextColor"] = "Brush";
			// Font entries map to different targets per prefix. For ValueTextFontFamily, the w,
			// xam and wf prefixes keep the property name, with w adding /FontFamilyTransform. The
			// s prefix maps to ValueTextStyle and web to valueTextStyle, both with
			// /FontFamilyTransform, so several font entries share one style target under those two
			// prefixes. The same layout repeats for every text group below.
			metadata["ValueTextFontFamily"] = "(w:ValueTextFontFamily/FontFamilyTransform,s:ValueTextStyle/FontFamilyTransform,xam:ValueTextFontFamily,wf:ValueTextFontFamily,web:valueTextStyle/FontFamilyTransform)String";
			metadata["ValueTextFontSize"] = "(w:ValueTextFontSize,s:ValueTextStyle/FontSizeTransform,xam:ValueTextFontSize,wf:ValueTextFontSize,web:valueTextStyle/FontSizeTransform)Number:double";
			// Font style and weight use p instead of xam. They map wf to ValueTextTextStyle, a
			// different target from the ValueTextStyle used by s and web.
			metadata["ValueTextFontStyle"] = "(w:ValueTextFontStyle/FontStyleTransform,p:ValueTextFontStyle/FontStyleTransform,wf:ValueTextTextStyle/FontStyleTransform,s:ValueTextStyle/FontStyleTransform,web:valueTextStyle/FontStyleTransform)String";
			metadata["ValueTextFontWeight"] = "(w:ValueTextFontWeight/FontWeightTransform,p:ValueTextFontWeight/FontWeightTransform,wf:ValueTextTextStyle/FontWeightTransform,s:ValueTextStyle/FontWeightTransform,web:valueTextStyle/FontWeightTransform)String";
			metadata["HeaderFormatString"] = "String";
			metadata["HeaderFormatSpecifiers"] = "(w:HeaderFormatSpecifiers/ObjectArrayTransform,xam:HeaderFormatSpecifiers/ObjectArrayTransform,wf:HeaderFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["HeaderFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["HeaderFormatCulture"] = "String";
			metadata["HeaderFormatDate"] = "ExportedType:string:DataLegendHeaderDateMode";
			// HeaderFormatDate and HeaderFormatTime list the same six names, but under different
			// exported type names.
			metadata["HeaderFormatDate@names"] = "Auto;ShortStyle;LongStyle;MediumStyle;FullStyle;None";
			metadata["HeaderFormatTime"] = "ExportedType:string:DataLegendHeaderTimeMode";
			metadata["HeaderFormatTime@names"] = "Auto;ShortStyle;LongStyle;MediumStyle;FullStyle;None";
			metadata["HeaderText"] = "String";
			metadata["HeaderTextColor"] = "Brush";
			metadata["HeaderTextMarginBottom"] = "(w:HeaderTextMargin.Bottom,p:HeaderTextMarginBottom)Number:double";
			metadata["HeaderTextMarginLeft"] = "(w:HeaderTextMargin.Left,p:HeaderTextMarginLeft)Number:double";
			metadata["HeaderTextMarginRight"] = "(w:HeaderTextMargin.Right,p:HeaderTextMarginRight)Number:double";
			metadata["HeaderTextMarginTop"] = "(w:HeaderTextMargin.Top,p:HeaderTextMarginTop)Number:double";
			metadata["HeaderRowMarginBottom"] = "(w:HeaderRowMargin.Bottom,p:HeaderRowMarginBottom)Number:double";
			metadata["HeaderRowMarginLeft"] = "(w:HeaderRowMargin.Left,p:HeaderRowMarginLeft)Number:double";
			metadata["HeaderRowMarginRight"] = "(w:HeaderRowMargin.Right,p:HeaderRowMarginRight)Number:double";
			metadata["HeaderRowMarginTop"] = "(w:HeaderRowMargin.Top,p:HeaderRowMarginTop)Number:double";
			metadata["HeaderRowVisible"] = "Boolean";
			metadata["HeaderTextFontFamily"] = "(w:HeaderTextFontFamily/FontFamilyTransform,s:HeaderTextStyle/FontFamilyTransform,xam:HeaderTextFontFamily,wf:HeaderTextFontFamily,web:headerTextStyle/FontFamilyTransform)String";
			metadata["HeaderTextFontSize"] = "(w:HeaderTextFontSize,s:HeaderTextStyle/FontSizeTransform,xam:HeaderTextFontSize,wf:HeaderTextFontSize,web:headerTextStyle/FontSizeTransform)Number:double";
			metadata["HeaderTextFontStyle"] = "(w:HeaderTextFontStyle/FontStyleTransform,p:HeaderTextFontStyle/FontStyleTransform,wf:HeaderTextTextStyle/FontStyleTransform,s:HeaderTextStyle/FontStyleTransform,web:headerTextStyle/FontStyleTransform)String";
			metadata["HeaderTextFontWeight"] = "(w:HeaderTextFontWeight/FontWeightTransform,p:HeaderTextFontWeight/FontWeightTransform,wf:HeaderTextTextStyle/FontWeightTransform,s:HeaderTextStyle/FontWeightTransform,web:headerTextStyle/FontWeightTransform)String";
			// The group entries repeat the visibility flag, colour, text and row margin, and font
			// layout used for the header and value rows, with Group in place of the row prefix.
			metadata["GroupRowVisible"] = "Boolean";
			metadata["GroupTextColor"] = "Brush";
			metadata["GroupTextMarginBottom"] = "(w:GroupTextMargin.Bottom,p:GroupTextMarginBottom)Number:double";
			metadata["GroupTextMarginLeft"] = "(w:GroupTextMargin.Left,p:GroupTextMarginLeft)Number:double";
			metadata["GroupTextMarginRight"] = "(w:GroupTextMargin.Right,p:GroupTextMarginRight)Number:double";
			metadata["GroupTextMarginTop"] = "(w:GroupTextMargin.Top,p:GroupTextMarginTop)Number:double";
			metadata["GroupRowMarginBottom"] = "(w:GroupRowMargin.Bottom,p:GroupRowMarginBottom)Number:double";
			metadata["GroupRowMarginLeft"] = "(w:GroupRowMargin.Left,p:GroupRowMarginLeft)Number:double";
			metadata["GroupRowMarginRight"] = "(w:GroupRowMargin.Right,p:GroupRowMarginRight)Number:double";
			metadata["GroupRowMarginTop"] = "(w:GroupRowMargin.Top,p:GroupRowMarginTop)Number:double";
			metadata["GroupTextFontFamily"] = "(w:GroupTextFontFamily/FontFamilyTransform,s:GroupTextStyle/FontFamilyTransform,xam:GroupTextFontFamily,wf:GroupTextFontFamily,web:groupTextStyle/FontFamilyTransform)String";
			metadata["GroupTextFontSize"] = "(w:GroupTextFontSize,s:GroupTextStyle/FontSizeTransform,xam:GroupTextFontSize,wf:GroupTextFontSize,web:groupTextStyle/FontSizeTransform)Number:double";
			metadata["GroupTextFontStyle"] = "(w:GroupTextFontStyle/FontStyleTransform,p:GroupTextFontStyle/FontStyleTransform,wf:GroupTextTextStyle/FontStyleTransform,s:GroupTextStyle/FontStyleTransform,web:groupTextStyle/FontStyleTransform)String";
			metadata["GroupTextFontWeight"] = "(w:GroupTextFontWeight/FontWeightTransform,p:GroupTextFontWeight/FontWeightTransform,wf:GroupTextTextStyle/FontWeightTransform,s:GroupTextStyle/FontWeightTransform,web:groupTextStyle/FontWeightTransform)String";
			// The summary section has three text parts (title, value, label and units share it
			// too), each with its own colour and four font entries built the same way as the value
			// text entries.
			metadata["SummaryTitleTextColor"] = "Brush";
			metadata["SummaryTitleTextFontFamily"] = "(w:SummaryTitleTextFontFamily/FontFamilyTransform,s:SummaryTitleTextStyle/FontFamilyTransform,xam:SummaryTitleTextFontFamily,wf:SummaryTitleTextFontFamily,web:summaryTitleTextStyle/FontFamilyTransform)String";
			metadata["SummaryTitleTextFontSize"] = "(w:SummaryTitleTextFontSize,s:SummaryTitleTextStyle/FontSizeTransform,xam:SummaryTitleTextFontSize,wf:SummaryTitleTextFontSize,web:summaryTitleTextStyle/FontSizeTransform)Number:double";
			metadata["SummaryTitleTextFontStyle"] = "(w:SummaryTitleTextFontStyle/FontStyleTransform,p:SummaryTitleTextFontStyle/FontStyleTransform,wf:SummaryTitleTextTextStyle/FontStyleTransform,s:SummaryTitleTextStyle/FontStyleTransform,web:summaryTitleTextStyle/FontStyleTransform)String";
			metadata["SummaryTitleTextFontWeight"] = "(w:SummaryTitleTextFontWeight/FontWeightTransform,p:SummaryTitleTextFontWeight/FontWeightTransform,wf:SummaryTitleTextTextStyle/FontWeightTransform,s:SummaryTitleTextStyle/FontWeightTransform,web:summaryTitleTextStyle/FontWeightTransform)String";
			metadata["SummaryType"] = "ExportedType:string:DataLegendSummaryType";
			metadata["SummaryType@names"] = "Auto;Total;Average;Min;Max;None";
			metadata["SummaryTitleText"] = "String";
			metadata["SummaryTitleTextMarginBottom"] = "(w:SummaryTitleTextMargin.Bottom,p:SummaryTitleTextMarginBottom)Number:double";
			metadata["SummaryTitleTextMarginLeft"] = "(w:SummaryTitleTextMargin.Left,p:SummaryTitleTextMarginLeft)Number:double";
			metadata["SummaryTitleTextMarginRight"] = "(w:SummaryTitleTextMargin.Right,p:SummaryTitleTextMarginRight)Number:double";
			metadata["SummaryTitleTextMarginTop"] = "(w:SummaryTitleTextMargin.Top,p:SummaryTitleTextMarginTop)Number:double";
			metadata["SummaryRowMarginBottom"] = "(w:SummaryRowMargin.Bottom,p:SummaryRowMarginBottom)Number:double";
			metadata["SummaryRowMarginLeft"] = "(w:SummaryRowMargin.Left,p:SummaryRowMarginLeft)Number:double";
			metadata["SummaryRowMarginRight"] = "(w:SummaryRowMargin.Right,p:SummaryRowMarginRight)Number:double";
			metadata["SummaryRowMarginTop"] = "(w:SummaryRowMargin.Top,p:SummaryRowMarginTop)Number:double";
			metadata["SummaryValueTextColor"] = "Brush";
			metadata["SummaryValueTextFontFamily"] = "(w:SummaryValueTextFontFamily/FontFamilyTransform,s:SummaryValueTextStyle/FontFamilyTransform,xam:SummaryValueTextFontFamily,wf:SummaryValueTextFontFamily,web:summaryValueTextStyle/FontFamilyTransform)String";
			metadata["SummaryValueTextFontSize"] = "(w:SummaryValueTextFontSize,s:SummaryValueTextStyle/FontSizeTransform,xam:SummaryValueTextFontSize,wf:SummaryValueTextFontSize,web:summaryValueTextStyle/FontSizeTransform)Number:double";
			metadata["SummaryValueTextFontStyle"] = "(w:SummaryValueTextFontStyle/FontStyleTransform,p:SummaryValueTextFontStyle/FontStyleTransform,wf:SummaryValueTextTextStyle/FontStyleTransform,s:SummaryValueTextStyle/FontStyleTransform,web:summaryValueTextStyle/FontStyleTransform)String";
			metadata["SummaryValueTextFontWeight"] = "(w:SummaryValueTextFontWeight/FontWeightTransform,p:SummaryValueTextFontWeight/FontWeightTransform,wf:SummaryValueTextTextStyle/FontWeightTransform,s:SummaryValueTextStyle/FontWeightTransform,web:summaryValueTextStyle/FontWeightTransform)String";
			metadata["SummaryLabelText"] = "String";
			metadata["SummaryLabelTextColor"] = "Brush";
			metadata["SummaryLabelTextFontFamily"] = "(w:SummaryLabelTextFontFamily/FontFamilyTransform,s:SummaryLabelTextStyle/FontFamilyTransform,xam:SummaryLabelTextFontFamily,wf:SummaryLabelTextFontFamily,web:summaryLabelTextStyle/FontFamilyTransform)String";
			metadata["SummaryLabelTextFontSize"] = "(w:SummaryLabelTextFontSize,s:SummaryLabelTextStyle/FontSizeTransform,xam:SummaryLabelTextFontSize,wf:SummaryLabelTextFontSize,web:summaryLabelTextStyle/FontSizeTransform)Number:double";
			metadata["SummaryLabelTextFontStyle"] = "(w:SummaryLabelTextFontStyle/FontStyleTransform,p:SummaryLabelTextFontStyle/FontStyleTransform,wf:SummaryLabelTextTextStyle/FontStyleTransform,s:SummaryLabelTextStyle/FontStyleTransform,web:summaryLabelTextStyle/FontStyleTransform)String";
			metadata["SummaryLabelTextFontWeight"] = "(w:SummaryLabelTextFontWeight/FontWeightTransform,p:SummaryLabelTextFontWeight/FontWeightTransform,wf:SummaryLabelTextTextStyle/FontWeightTransform,s:SummaryLabelTextStyle/FontWeightTransform,web:summaryLabelTextStyle/FontWeightTransform)String";
			// The units text inside the summary has its own string, colour and font entries,
			// separate from the UnitsText group further down.
			metadata["SummaryUnitsText"] = "String";
			metadata["SummaryUnitsTextColor"] = "Brush";
			metadata["SummaryUnitsTextFontFamily"] = "(w:SummaryUnitsTextFontFamily/FontFamilyTransform,s:SummaryUnitsTextStyle/FontFamilyTransform,xam:SummaryUnitsTextFontFamily,wf:SummaryUnitsTextFontFamily,web:summaryUnitsTextStyle/FontFamilyTransform)String";
			metadata["SummaryUnitsTextFontSize"] = "(w:SummaryUnitsTextFontSize,s:SummaryUnitsTextStyle/FontSizeTransform,xam:SummaryUnitsTextFontSize,wf:SummaryUnitsTextFontSize,web:summaryUnitsTextStyle/FontSizeTransform)Number:double";
			metadata["SummaryUnitsTextFontStyle"] = "(w:SummaryUnitsTextFontStyle/FontStyleTransform,p:SummaryUnitsTextFontStyle/FontStyleTransform,wf:SummaryUnitsTextTextStyle/FontStyleTransform,s:SummaryUnitsTextStyle/FontStyleTransform,web:summaryUnitsTextStyle/FontStyleTransform)String";
			metadata["SummaryUnitsTextFontWeight"] = "(w:SummaryUnitsTextFontWeight/FontWeightTransform,p:SummaryUnitsTextFontWeight/FontWeightTransform,wf:SummaryUnitsTextTextStyle/FontWeightTransform,s:SummaryUnitsTextStyle/FontWeightTransform,web:summaryUnitsTextStyle/FontWeightTransform)String";
			metadata["BadgeMarginBottom"] = "(w:BadgeMargin.Bottom,p:BadgeMarginBottom)Number:double";
			metadata["BadgeMarginLeft"] = "(w:BadgeMargin.Left,p:BadgeMarginLeft)Number:double";
			metadata["BadgeMarginRight"] = "(w:BadgeMargin.Right,p:BadgeMarginRight)Number:double";
			metadata["BadgeMarginTop"] = "(w:BadgeMargin.Top,p:BadgeMarginTop)Number:double";
			metadata["BadgeShape"] = "ExportedType:string:LegendItemBadgeShape";
			// Eight badge shape names, starting with Automatic rather than the Auto used by the
			// other name lists.
			metadata["BadgeShape@names"] = "Automatic;Circle;Line;Square;Marker;Bar;Column;Hidden";
			// The cursor position is given as two separate Number:double entries, one for X and
			// one for Y.
			metadata["TargetCursorPositionX"] = "Number:double";
			metadata["TargetCursorPositionY"] = "Number:double";
			// Although the key ends in Ref, both mappings, w and p, point to Target. The type is
			// DataRef with an empty middle part and object as the last part.
			metadata["TargetRef"] = "(w:Target,p:Target)DataRef::object";
			metadata["UnitsDisplayMode"] = "ExportedType:string:DataLegendUnitsMode";
			// UnitsDisplayMode and LabelDisplayMode list the same three names, under different
			// exported type names.
			metadata["UnitsDisplayMode@names"] = "Auto;Visible;Hidden";
			metadata["UnitsText"] = "String";
			metadata["UnitsTextColor"] = "Brush";
			metadata["UnitsTextMarginBottom"] = "(w:UnitsTextMargin.Bottom,p:UnitsTextMarginBottom)Number:double";
			metadata["UnitsTextMarginLeft"] = "(w:UnitsTextMargin.Left,p:UnitsTextMarginLeft)Number:double";
			metadata["UnitsTextMarginRight"] = "(w:UnitsTextMargin.Right,p:UnitsTextMarginRight)Number:double";
			metadata["UnitsTextMarginTop"] = "(w:UnitsTextMargin.Top,p:UnitsTextMarginTop)Number:double";
			metadata["UnitsTextFontFamily"] = "(w:UnitsTextFontFamily/FontFamilyTransform,s:UnitsTextStyle/FontFamilyTransform,xam:UnitsTextFontFamily,wf:UnitsTextFontFamily,web:unitsTextStyle/FontFamilyTransform)String";
			metadata["UnitsTextFontSize"] = "(w:UnitsTextFontSize,s:UnitsTextStyle/FontSizeTransform,xam:UnitsTextFontSize,wf:UnitsTextFontSize,web:unitsTextStyle/FontSizeTransform)Number:double";
			metadata["UnitsTextFontStyle"] = "(w:UnitsTextFontStyle/FontStyleTransform,p:UnitsTextFontStyle/FontStyleTransform,wf:UnitsTextTextStyle/FontStyleTransform,s:UnitsTextStyle/FontStyleTransform,web:unitsTextStyle/FontStyleTransform)String";
			metadata["UnitsTextFontWeight"] = "(w:UnitsTextFontWeight/FontWeightTransform,p:UnitsTextFontWeight/FontWeightTransform,wf:UnitsTextTextStyle/FontWeightTransform,s:UnitsTextStyle/FontWeightTransform,web:unitsTextStyle/FontWeightTransform)String";
			metadata["TitleTextMarginBottom"] = "(w:TitleTextMargin.Bottom,p:TitleTextMarginBottom)Number:double";
			metadata["TitleTextMarginLeft"] = "(w:TitleTextMargin.Left,p:TitleTextMarginLeft)Number:double";
			metadata["TitleTextMarginRight"] = "(w:TitleTextMargin.Right,p:TitleTextMarginRight)Number:double";
			metadata["TitleTextMarginTop"] = "(w:TitleTextMargin.Top,p:TitleTextMarginTop)Number:double";
			metadata["TitleTextColor"] = "Brush";
			metadata["TitleTextFontFamily"] = "(w:TitleTextFontFamily/FontFamilyTransform,s:TitleTextStyle/FontFamilyTransform,xam:TitleTextFontFamily,wf:TitleTextFontFamily,web:titleTextStyle/FontFamilyTransform)String";
			metadata["TitleTextFontSize"] = "(w:TitleTextFontSize,s:TitleTextStyle/FontSizeTransform,xam:TitleTextFontSize,wf:TitleTextFontSize,web:titleTextStyle/FontSizeTransform)Number:double";
			metadata["TitleTextFontStyle"] = "(w:TitleTextFontStyle/FontStyleTransform,p:TitleTextFontStyle/FontStyleTransform,wf:TitleTextTextStyle/FontStyleTransform,s:TitleTextStyle/FontStyleTransform,web:titleTextStyle/FontStyleTransform)String";
			metadata["TitleTextFontWeight"] = "(w:TitleTextFontWeight/FontWeightTransform,p:TitleTextFontWeight/FontWeightTransform,wf:TitleTextTextStyle/FontWeightTransform,s:TitleTextStyle/FontWeightTransform,web:titleTextStyle/FontWeightTransform)String";
			metadata["LabelDisplayMode"] = "ExportedType:string:DataLegendLabelMode";
			metadata["LabelDisplayMode@names"] = "Auto;Visible;Hidden";
			metadata["LabelTextColor"] = "Brush";
			metadata["LabelTextMarginBottom"] = "(w:LabelTextMargin.Bottom,p:LabelTextMarginBottom)Number:double";
			metadata["LabelTextMarginLeft"] = "(w:LabelTextMargin.Left,p:LabelTextMarginLeft)Number:double";
			metadata["LabelTextMarginRight"] = "(w:LabelTextMargin.Right,p:LabelTextMarginRight)Number:double";
			metadata["LabelTextMarginTop"] = "(w:LabelTextMargin.Top,p:LabelTextMarginTop)Number:double";
			metadata["LabelTextFontFamily"] = "(w:LabelTextFontFamily/FontFamilyTransform,s:LabelTextStyle/FontFamilyTransform,xam:LabelTextFontFamily,wf:LabelTextFontFamily,web:labelTextStyle/FontFamilyTransform)String";
			metadata["LabelTextFontSize"] = "(w:LabelTextFontSize,s:LabelTextStyle/FontSizeTransform,xam:LabelTextFontSize,wf:LabelTextFontSize,web:labelTextStyle/FontSizeTransform)Number:double";
			metadata["LabelTextFontStyle"] = "(w:LabelTextFontStyle/FontStyleTransform,p:LabelTextFontStyle/FontStyleTransform,wf:LabelTextTextStyle/FontStyleTransform,s:LabelTextStyle/FontStyleTransform,web:labelTextStyle/FontStyleTransform)String";
			metadata["LabelTextFontWeight"] = "(w:LabelTextFontWeight/FontWeightTransform,p:LabelTextFontWeight/FontWeightTransform,wf:LabelTextTextStyle/FontWeightTransform,s:LabelTextStyle/FontWeightTransform,web:labelTextStyle/FontWeightTransform)String";
			// PixelScalingRatio is a plain Number:double, like ActualPixelScalingRatio above, and
			// has no prefix mappings.
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["LayoutMode"] = "ExportedType:string:DataLegendLayoutMode";
			// Only two layout names are listed, Table and Vertical.
			metadata["LayoutMode@names"] = "Table;Vertical";
			metadata["ContentBackground"] = "Brush";
			metadata["ContentBorderBrush"] = "Brush";
			// ContentBorderThickness is a single Number:double, not split into four sides like the
			// ActualBorderThickness entries.
			metadata["ContentBorderThickness"] = "Number:double";
			// Event references use EventRef: followed by the handler type and the lower-camel
			// client name. Each has an @args companion naming its argument type.
			// CalculateColumnSummaryRef uses DataLegendSummaryEventArgs, whose metadata
			// EnsureMetadata registers among the dependents.
			metadata["CalculateColumnSummaryRef"] = "EventRef:DataLegendSummaryHandler:calculateColumnSummary";
			metadata["CalculateColumnSummaryRef@args"] = "DataLegendSummaryEventArgs";
			// The four row styling events share one handler type, DataLegendStyleRowHandler, and
			// one argument type, DataLegendStylingRowEventArgs. They differ only in key and client
			// name.
			metadata["StyleHeaderRowRef"] = "EventRef:DataLegendStyleRowHandler:styleHeaderRow";
			metadata["StyleHeaderRowRef@args"] = "DataLegendStylingRowEventArgs";
			metadata["StyleGroupRowRef"] = "EventRef:DataLegendStyleRowHandler:styleGroupRow";
			metadata["StyleGroupRowRef@args"] = "DataLegendStylingRowEventArgs";
			metadata["StyleSeriesRowRef"] = "EventRef:DataLegendStyleRowHandler:styleSeriesRow";
			metadata["StyleSeriesRowRef@args"] = "DataLegendStylingRowEventArgs";
			metadata["StyleSummaryRowRef"] = "EventRef:DataLegendStyleRowHandler:styleSummaryRow";
			metadata["StyleSummaryRowRef@args"] = "DataLegendStylingRowEventArgs";
			// The two column styling events use DataLegendStyleColumnHandler with
			// DataLegendStylingColumnEventArgs.
			metadata["StyleSeriesColumnRef"] = "EventRef:DataLegendStyleColumnHandler:styleSeriesColumn";
			metadata["StyleSeriesColumnRef@args"] = "DataLegendStylingColumnEventArgs";
			metadata["StyleSummaryColumnRef"] = "EventRef:DataLegendStyleColumnHandler:styleSummaryColumn";
			metadata["StyleSummaryColumnRef@args"] = "DataLegendStylingColumnEventArgs";

			// Called last, after all property entries, so the qualified name and the Width and
			// Height entries land in the same dictionary that Register hands to the context.
			RegisterOtherMetadata(metadata);
		}

		/// <summary>
		/// Registers the metadata for descriptions in this module.
		/// </summary>
		/// <param name="context">The TypeDescriptionContext in which to search for dependent metadata and register self.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Must run first. It builds the static dictionary that the Register call below passes
			// on, which would still be null on the very first call otherwise, and it registers the
			// dependent event-argument types.
			EnsureMetadata(context);
			// The factory lambda creates a new DataLegendDescription each time it is invoked. It
			// is keyed by the same name as the metadata registered below.
			context.RegisterDescriptionConstructor("DataLegend", () => { return new DataLegendDescription(); });

			// The same static dictionary instance is passed on every call and to every context.
			context.Register("DataLegend", _metadata);
		}
	}
}
