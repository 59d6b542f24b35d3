/*
 * Builds one shared table that maps each Series property name to a descriptor string, and
 * registers that table with a TypeDescriptionContext under the name "Series". Register is the
 * entry point. It calls EnsureMetadata, which fills the static dictionary on first use through
 * FillMetadata. FillMetadata ends by applying the overrides in RegisterOtherMetadata. For each
 * context not yet marked, EnsureMetadata also registers the two event-args descriptions that the
 * event entries refer to.
 */
using System.Collections.Generic;
namespace Synetors.Controls.Description
{
	public class SeriesDescriptionMetadata
	{
		/// <summary>
		/// Stays null until the first EnsureMetadata call and is then reused. Every context
		/// receives this same dictionary instance, which is also the key used for the per-context
		/// seen check.
		/// </summary>
		static Dictionary<string, string> _metadata = null;

		/// <summary>
		/// Overrides applied after the main fill. Because dictionary assignment replaces existing
		/// keys, anything set here wins over an earlier entry with the same key, e.g.
		/// HighlightedDataSourceRef gains its "gtk:" mapping.
		/// </summary>
		static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			// The main fill sets this key to the same descriptor, so after the overrides run its
			// value is unchanged.
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
			metadata["HighlightedDataSourceRef"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,p:HighlightedDataSource,gtk:HighlightedItemsSource)DataRef::object";
			// Title and TooltipTemplateRef are set only in this method, so they exist in the table
			// only because FillMetadata calls it at the end.
			metadata["Title"] = "String";
			metadata["TooltipTemplateRef"] = "(w:ToolTip)DataRef:String";
		}

		/// <summary>
		/// There are two independent guards. The dictionary is filled once for the whole process,
		/// while the event-args registration runs once per context that has not yet marked this
		/// dictionary as seen.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				// Filling happens after the field is assigned, so the field points to the
				// dictionary while it is still being populated.
				FillMetadata(_metadata);
			}
			if (!context.HasMetadata(_metadata))
			{
				// The context is marked before the nested registrations run. Together with the
				// HasMetadata check, this limits the two event-args registrations to one per
				// context that reports the mark.
				context.MarkSeen(_metadata);
				TransitionOutCompletedEventArgsDescriptionMetadata.Register(context);
				RenderRequestedEventArgsDescriptionMetadata.Register(context);
			}
		}

		/// <summary>
		/// Writes every Series entry into the caller's dictionary by plain indexer assignment. A
		/// repeated key keeps its last value, and the override pass at the end relies on this.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["DataLegendGroup"] = "String";
			metadata["HighlightedValuesDataLegendGroup"] = "String";
			// Collection descriptors have four colon-separated parts after the word Collection.
			// Here both item slots name SeriesLayerPropertyOverlay, and the collection slot names
			// SeriesLayerPropertyOverlayCollection.
			metadata["HighlightedValuesExtraPropertyOverlays"] = "Collection:SeriesLayerPropertyOverlay:SeriesLayerPropertyOverlayCollection:SeriesLayerPropertyOverlay";
			// A parenthesised prefix:name list can come before the kind. Here the w, xam and p
			// prefixes each pair with ItemsSource, ahead of DataRef::object.
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
			// This three-prefix value is temporary. After RegisterOtherMetadata runs, this key
			// holds the four-prefix version that adds gtk.
			metadata["HighlightedDataSourceRef"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,p:HighlightedDataSource)DataRef::object";
			metadata["LegendRef"] = "(w:Legend,p:Legend)DataRef::object";
			// An ExportedType entry is paired with a sibling key of the same base name plus
			// "@names". That sibling holds the member names separated by semicolons, here two:
			// Visible and Collapsed.
			metadata["LegendItemVisibility"] = "ExportedType:string:Visibility";
			metadata["LegendItemVisibility@names"] = "Visible;Collapsed";
			metadata["LegendItemBadgeTemplateRef"] = "(w:LegendItemBadgeTemplate,p:LegendItemBadgeTemplate)DataRef::object";
			metadata["ActualLegendItemBadgeTemplateRef"] = "(w:ActualLegendItemBadgeTemplate,p:ActualLegendItemBadgeTemplate)DataRef::object";
			metadata["ActualLegendItemBadgeOutline"] = "Brush";
			metadata["ActualLegendItemBadgeBrush"] = "Brush";
			metadata["LegendItemBadgeShape"] = "ExportedType:string:LegendItemBadgeShape";
			metadata["LegendItemBadgeShape@names"] = "Automatic;Circle;Line;Square;Marker;Bar;Column;Hidden";
			metadata["LegendItemBadgeMode"] = "ExportedType:string:LegendItemBadgeMode";
			metadata["LegendItemBadgeMode@names"] = "Simplified;MatchSeries";
			metadata["LegendItemTemplateRef"] = "(w:LegendItemTemplate,p:LegendItemTemplate)DataRef::object";
			metadata["DiscreteLegendItemTemplateRef"] = "(w:DiscreteLegendItemTemplate,p:DiscreteLegendItemTemplate)DataRef::object";
			metadata["Index"] = "Number:int";
			// The three easing-function entries use MethodRef instead of DataRef, and their prefix
			// lists cover only w and p.
			metadata["TransitionEasingFunctionRef"] = "(w:TransitionEasingFunction,p:TransitionEasingFunction)MethodRef";
			metadata["TransitionInEasingFunctionRef"] = "(w:TransitionInEasingFunction,p:TransitionInEasingFunction)MethodRef";
			metadata["TransitionOutEasingFunctionRef"] = "(w:TransitionOutEasingFunction,p:TransitionOutEasingFunction)MethodRef";
			// Number descriptors carry a numeric subtype. Durations are marked int, while
			// resolution and margins below are marked double.
			metadata["TransitionDuration"] = "Number:int";
			metadata["ActualResolution"] = "Number:double";
			metadata["Resolution"] = "Number:double";
			metadata["VisibleRangeMarginTop"] = "Number:double";
			metadata["VisibleRangeMarginBottom"] = "Number:double";
			metadata["VisibleRangeMarginLeft"] = "Number:double";
			metadata["VisibleRangeMarginRight"] = "Number:double";
			metadata["HighlightedTitleSuffix"] = "String";
			metadata["HighlightedLegendItemVisibility"] = "ExportedType:string:Visibility";
			metadata["HighlightedLegendItemVisibility@names"] = "Visible;Collapsed";
			metadata["Brush"] = "Brush";
			metadata["ActualBrush"] = "Brush";
			metadata["SelectionBrush"] = "Brush";
			metadata["FocusBrush"] = "Brush";
			metadata["ActualSelectionBrush"] = "Brush";
			metadata["ActualFocusBrush"] = "Brush";
			metadata["SafeActualBrush"] = "Brush";
			metadata["Outline"] = "Brush";
			metadata["ActualOutline"] = "Brush";
			metadata["LineJoin"] = "ExportedType:string:PenLineJoin";
			metadata["LineJoin@names"] = "Miter;Bevel;Round";
			metadata["HighlightedValuesDisplayMode"] = "ExportedType:string:SeriesHighlightedValuesDisplayMode";
			metadata["HighlightedValuesDisplayMode@names"] = "Auto;Hidden;Overlay";
			metadata["ShouldAnimateOnDataSourceSwap"] = "Boolean";
			metadata["Thickness"] = "Number:double";
			metadata["ActualThickness"] = "Number:double";
			metadata["DashArray"] = "DoubleCollection:double";
			metadata["SelectionThickness"] = "Number:double";
			metadata["ActualHighlightingMode"] = "ExportedType:string:SeriesHighlightingMode";
			metadata["ActualHighlightingMode@names"] = "Auto;None;BrightenSpecific;Brighten;FadeOthersSpecific;FadeOthers";
			metadata["ActualSelectionMode"] = "ExportedType:string:SeriesSelectionMode";
			metadata["ActualSelectionMode@names"] = "Auto;None;Brighten;FadeOthers;GrayscaleOthers;FocusColorThickOutline;FocusColorOutline;SelectionColorThickOutline;SelectionColorOutline;FocusColorFill;SelectionColorFill;ThickOutline";
			// ActualFocusMode reuses the SeriesSelectionMode type, so its @names list repeats the
			// twelve names given for ActualSelectionMode. A change to one list must be made to the
			// other.
			metadata["ActualFocusMode"] = "ExportedType:string:SeriesSelectionMode";
			metadata["ActualFocusMode@names"] = "Auto;None;Brighten;FadeOthers;GrayscaleOthers;FocusColorThickOutline;FocusColorOutline;SelectionColorThickOutline;SelectionColorOutline;FocusColorFill;SelectionColorFill;ThickOutline";
			metadata["ActualHighlightedValuesFadeOpacity"] = "Number:double";
			metadata["HighlightedValuesFadeOpacity"] = "Number:double";
			metadata["ActualHighlightingFadeOpacity"] = "Number:double";
			metadata["HighlightingFadeOpacity"] = "Number:double";
			metadata["IsActualLegendFinancial"] = "Boolean";
			metadata["IsComponentHighlightingModeIgnored"] = "Boolean";
			metadata["IsHighlightingEnabled"] = "Boolean";
			metadata["UseItemWiseColors"] = "Boolean";
			metadata["ShouldShiftOpacityForSafeActualBrush"] = "Boolean";
			metadata["ShouldRemoveHighlightedDataOnLayerHidden"] = "Boolean";
			metadata["ShouldHideAutoCallouts"] = "Boolean";
			metadata["IsDropShadowEnabled"] = "Boolean";
			metadata["ShadowBlur"] = "Number:double";
			metadata["ShadowColor"] = "Color";
			metadata["UseSingleShadow"] = "Boolean";
			metadata["ShadowOffsetX"] = "Number:double";
			metadata["ShadowOffsetY"] = "Number:double";
			metadata["AreaFillOpacity"] = "Number:double";
			metadata["ActualAreaFillOpacity"] = "Number:double";
			metadata["MarkerFillOpacity"] = "Number:double";
			metadata["ActualMarkerFillOpacity"] = "Number:double";
			metadata["IsDefaultToolTipSelected"] = "Boolean";
			metadata["ShowDefaultTooltip"] = "Boolean";
			metadata["AttachTooltipToRoot"] = "Boolean";
			metadata["VisibleRangeMode"] = "ExportedType:string:SeriesVisibleRangeMode";
			metadata["VisibleRangeMode@names"] = "Auto;ValuesOnly;IncludeReferenceValue";
			metadata["OutlineMode"] = "ExportedType:string:SeriesOutlineMode";
			metadata["OutlineMode@names"] = "Auto;Visible;Collapsed";
			metadata["TransitionInDuration"] = "Number:int";
			metadata["TransitionOutDuration"] = "Number:int";
			metadata["TransitionInSpeedType"] = "ExportedType:string:TransitionInSpeedType";
			metadata["TransitionInSpeedType@names"] = "Auto;Normal;ValueScaled;IndexScaled;Random";
			metadata["TransitionOutSpeedType"] = "ExportedType:string:TransitionOutSpeedType";
			metadata["TransitionOutSpeedType@names"] = "Auto;Normal;ValueScaled;IndexScaled;Random";
			metadata["LineCap"] = "ExportedType:string:PenLineCap";
			metadata["LineCap@names"] = "Flat;Square;Round;Triangle";
			metadata["AutoCalloutLabelFormat"] = "String";
			// Prefix entries can carry a suffix after a slash, here ObjectArrayTransform. This
			// list adds a wf prefix that the DataRef entries above do not use.
			metadata["AutoCalloutLabelFormatSpecifiers"] = "(w:AutoCalloutLabelFormatSpecifiers/ObjectArrayTransform,xam:AutoCalloutLabelFormatSpecifiers/ObjectArrayTransform,wf:AutoCalloutLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			// "@mustSetInCode" keys hold a semicolon-separated list of five platform names for the
			// base key of the same name.
			metadata["AutoCalloutLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["AutoCalloutValueLabelFormat"] = "String";
			metadata["AutoCalloutValueLabelFormatSpecifiers"] = "(w:AutoCalloutValueLabelFormatSpecifiers/ObjectArrayTransform,xam:AutoCalloutValueLabelFormatSpecifiers/ObjectArrayTransform,wf:AutoCalloutValueLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["AutoCalloutValueLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["MouseOverEnabled"] = "Boolean";
			metadata["CoercionMethodsRef"] = "(w:CoercionMethods,p:CoercionMethods)DataRef";
			metadata["ExpectFunctions"] = "Boolean";
			metadata["HitTestMode"] = "ExportedType:string:SeriesHitTestMode";
			metadata["HitTestMode@names"] = "Auto;Computational;ColorEncoded";
			metadata["ActualHitTestMode"] = "ExportedType:string:SeriesHitTestMode";
			metadata["ActualHitTestMode@names"] = "Auto;Computational;ColorEncoded";
			metadata["FinalValue"] = "Number:double";
			metadata["PercentChange"] = "Number:double";
			metadata["Layers"] = "Collection:SeriesLayer:SeriesLayerCollection:SeriesLayer";
			metadata["ActualLayers"] = "Collection:SeriesLayer:SeriesLayerCollection:SeriesLayer";
			metadata["Opacity"] = "Number:double";
			metadata["Visibility"] = "ExportedType:string:Visibility";
			metadata["Visibility@names"] = "Visible;Collapsed";
			// Event entries name the handler type and a lower-camel event name. The matching
			// "@args" key names the args type, whose description EnsureMetadata registers per
			// context.
			metadata["TransitionOutCompletedRef"] = "EventRef:TransitionOutCompletedEventHandler:transitionOutCompleted";
			metadata["TransitionOutCompletedRef@args"] = "TransitionOutCompletedEventArgs";
			// RenderRequestedRef uses the plain EventHandler type, but its "@args" entry still
			// points to RenderRequestedEventArgs.
			metadata["RenderRequestedRef"] = "EventRef:EventHandler:renderRequested";
			metadata["RenderRequestedRef@args"] = "RenderRequestedEventArgs";
			// This runs last, so any key it assigns replaces the value written above it.
			RegisterOtherMetadata(metadata);
		}

		/// <summary>
		/// Every call registers the same shared dictionary under "Series". Only the event-args
		/// registration inside EnsureMetadata is skipped for a context that is already marked.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.Register("Series", _metadata);
		}
	}
}
