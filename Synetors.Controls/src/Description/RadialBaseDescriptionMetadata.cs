/*
 * Builds the property-type table for the radial base series description and registers it with a
 * TypeDescriptionContext under the name "RadialBase". Register first registers the marker series
 * metadata. EnsureMetadata then fills the shared static dictionary, starting from the marker
 * series entries and adding the radial ones. If the context does not yet report that dictionary,
 * EnsureMetadata also marks it and registers the two radial style event-args descriptions; a
 * context that already reports it skips that step.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	
	public class RadialBaseDescriptionMetadata
	{
		/// <summary>
		/// Built on the first EnsureMetadata call and reused for every later context. The same
		/// instance is passed to HasMetadata, MarkSeen and Register.
		/// </summary>
		private static Dictionary<string, string> _metadata;  


		/// <summary>
		/// The null check only guards construction. The context check runs on every call, so a
		/// second context still gets MarkSeen and the event-args registrations even though the
		/// dictionary is already built.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{ 
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata); 
			}

			// Returning here skips MarkSeen and both nested registrations for a context that
			// already reports this dictionary.
			if (context.HasMetadata(_metadata))
			  return;

			context.MarkSeen(_metadata); 
			// The event-args metadata is registered only on this path, which runs for each context
			// that did not yet report the dictionary.
			AssigningRadialStyleEventArgsDescriptionMetadata.Register(context);
			AssigningRadialMarkerStyleEventArgsDescriptionMetadata.Register(context);
		}

              
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			MarkerSeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["AutoCalloutLabelPrecision"] = "Number:int";
			metadata["AutoCalloutPercentagePrecision"] = "Number:int";
			metadata["AutoCalloutLabelValueSeparator"] = "String";
			metadata["LegendRadialLabelMode"] = "ExportedType:string:RadialLabelMode";
			// Nine names. A RadialLabelMode value is carried as one of these strings.
			metadata["LegendRadialLabelMode@names"] = "Auto;Normal;Value;Percentage;ValueAndPercentage;Label;LabelAndValue;LabelAndPercentage;LabelAndValueAndPercentage";
			metadata["CategoryCollisionMode"] = "ExportedType:string:CategoryCollisionMode";
			metadata["CategoryCollisionMode@names"] = "WholeColumn;MatchHeight";
			metadata["AutoCalloutRadialLabelMode"] = "ExportedType:string:RadialLabelMode";
			metadata["AutoCalloutRadialLabelMode@names"] = "Auto;Normal;Value;Percentage;ValueAndPercentage;Label;LabelAndValue;LabelAndPercentage;LabelAndValueAndPercentage";
			metadata["AutoCalloutOthersLabelFormat"] = "String";
			// The parenthesised part holds one transform entry for each of the prefixes w, xam and
			// wf. The rest declares a FormatSpecifier collection.
			metadata["AutoCalloutOthersLabelFormatSpecifiers"] = "(w:AutoCalloutOthersLabelFormatSpecifiers/ObjectArrayTransform,xam:AutoCalloutOthersLabelFormatSpecifiers/ObjectArrayTransform,wf:AutoCalloutOthersLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			// Holds a semicolon-separated platform list, and the same list repeats for each
			// format-specifier collection below.
			metadata["AutoCalloutOthersLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["ProportionalRadialLabelFormat"] = "String";
			metadata["ProportionalRadialLabelFormatSpecifiers"] = "(w:ProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform,xam:ProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform,wf:ProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["ProportionalRadialLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["LegendProportionalRadialLabelFormat"] = "String";
			metadata["LegendProportionalRadialLabelFormatSpecifiers"] = "(w:LegendProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform,xam:LegendProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform,wf:LegendProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["LegendProportionalRadialLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["OthersProportionalRadialLabelFormat"] = "String";
			metadata["OthersCategoryBrush"] = "Brush";
			metadata["OthersCategoryOutline"] = "Brush";
			metadata["OthersProportionalRadialLabelFormatSpecifiers"] = "(w:OthersProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform,xam:OthersProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform,wf:OthersProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["OthersProportionalRadialLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["OthersLegendProportionalRadialLabelFormat"] = "String";
			metadata["OthersLegendProportionalRadialLabelFormatSpecifiers"] = "(w:OthersLegendProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform,xam:OthersLegendProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform,wf:OthersLegendProportionalRadialLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["OthersLegendProportionalRadialLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["IsCustomRadialStyleAllowed"] = "Boolean";
			metadata["IsCustomRadialMarkerStyleAllowed"] = "Boolean";
			metadata["TransitionInMode"] = "ExportedType:string:CategoryTransitionInMode";
			// Twenty-one names, from Auto to FromParent. The type tag names
			// CategoryTransitionInMode while the property key is TransitionInMode.
			metadata["TransitionInMode@names"] = "Auto;FromZero;SweepFromLeft;SweepFromRight;SweepFromTop;SweepFromBottom;SweepFromCenter;AccordionFromLeft;AccordionFromRight;AccordionFromTop;AccordionFromBottom;Expand;SweepFromCategoryAxisMinimum;SweepFromCategoryAxisMaximum;SweepFromValueAxisMinimum;SweepFromValueAxisMaximum;AccordionFromCategoryAxisMinimum;AccordionFromCategoryAxisMaximum;AccordionFromValueAxisMinimum;AccordionFromValueAxisMaximum;FromParent";
			metadata["IsTransitionInEnabled"] = "Boolean";
			// Each of the two DataRef axis references is followed by an @nameBinding entry set to
			// true.
			metadata["AngleAxisRef"] = "(w:AngleAxis,p:AngleAxis)DataRef::object";
			metadata["AngleAxisRef@nameBinding"] = "true";
			metadata["ValueAxisRef"] = "(w:ValueAxis,p:ValueAxis)DataRef::object";
			metadata["ValueAxisRef@nameBinding"] = "true";
			metadata["ClipSeriesToBounds"] = "Boolean";
			// After the EventRef tag come two colon-separated parts, the handler type and an event
			// name. The paired @args key names the event-args type that EnsureMetadata registers.
			metadata["AssigningRadialStyleRef"] = "EventRef:AssigningRadialStyleEventHandler:assigningRadialStyle";
			metadata["AssigningRadialStyleRef@args"] = "AssigningRadialStyleEventArgs";
			metadata["AssigningRadialMarkerStyleRef"] = "EventRef:AssigningRadialMarkerStyleEventHandler:assigningRadialMarkerStyle";
			metadata["AssigningRadialMarkerStyleRef@args"] = "AssigningRadialMarkerStyleEventArgs";
		}

		/// <summary>
		/// Marker series registration comes first, before this type's own metadata. RadialBase gets
		/// only its metadata registered, with no description constructor.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
            MarkerSeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
			context.Register("RadialBase", _metadata);
		}
	}
}
