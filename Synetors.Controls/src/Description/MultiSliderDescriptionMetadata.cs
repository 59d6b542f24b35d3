/*
 * Builds, once per process, the property-to-descriptor table for the MultiSlider description type.
 * It then registers that table with a TypeDescriptionContext, together with a factory for
 * MultiSliderDescription. Register drives the work: EnsureMetadata fills the shared static
 * dictionary on first use. When the context does not already report that dictionary,
 * EnsureMetadata marks it and registers the metadata of the three event-argument types the table
 * names. The factory and table are then registered under the name "MultiSlider".
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Synetors;
using Synetors.Controls;
using Synetors.Controls.Menus;
using Synetors.Controls.Charts;
using Synetors.Controls.Editors;
using Synetors.Controls.Interactions;
using Synetors.Controls.Schedules;
using Synetors.Controls.Layouts;
using Synetors.Controls.Maps;
using Synetors.Controls.Data;
using Synetors.Controls.Grids;
using Synetors.Controls.Charts.Resolvers;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Charts.Primitives;
using Synetors.Controls.Layouts.Primitives;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Maps.DataSources;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Maps.DataSources;
using Synetors.Controls.Charts.Resolvers;
using Synetors.Controls.Maps.Symbols;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Data;

namespace Synetors.Controls.Description {
	public class MultiSliderDescriptionMetadata {
		/// <summary>
		/// Shared by every context and every call. It is null until the first EnsureMetadata call
		/// fills it, after which the same instance is reused and handed to each context.
		/// </summary>
		static Dictionary<string, string> _metadata;

		/// <summary>
		/// The table is filled only while it is still null, so FillMetadata runs once per process.
		/// The seen-check below is per context, so a second context still gets the dependent
		/// registrations.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			// When the context already reports this table, the method returns before MarkSeen and
			// before the dependent registrations. Register still registers the factory and table
			// afterwards.
			if (context.HasMetadata(_metadata)) {
				return;
			}
			// Marking comes before the dependent registrations. If HasMetadata reports what
			// MarkSeen recorded, any chain of registrations that leads back here stops at the
			// check above instead of recursing.
			context.MarkSeen(_metadata);
			// Registers the three args types named by the five event entries below.
			// MultiSliderThumb metadata, needed by Thumbs, also arrives here, because the
			// thumb-value args registration registers it in turn.
			MultiSliderResolvingToolTipValueEventArgsDescriptionMetadata.Register( context );
			MultiSliderThumbValueChangingEventArgsDescriptionMetadata.Register( context );
			MultiSliderYValueChangingEventArgsDescriptionMetadata.Register( context );
		}

		[PreserveCodeAttribute]
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["Thumbs"] = "Collection:MultiSliderThumb:MultiSliderThumbCollection:MultiSliderThumb";
			metadata["Min"] = "Number:double";
			metadata["Max"] = "Number:double";
			metadata["Step"] = "Number:double";
			metadata["YMax"] = "Number:double";
			metadata["YMin"] = "Number:double";
			metadata["YStep"] = "Number:double";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			metadata["WindowRect"] = "Rect";
			metadata["YValue"] = "Number:double";
			metadata["StartInset"] = "Number:double";
			metadata["EndInset"] = "Number:double";
			metadata["TrackStartInset"] = "Number:double";
			metadata["TrackEndInset"] = "Number:double";
			metadata["YTrackStartInset"] = "Number:double";
			metadata["YTrackEndInset"] = "Number:double";
			metadata["BarExtent"] = "Number:double";
			metadata["Orientation"] = "ExportedType:string:MultiSliderOrientation";
			metadata["Orientation@names"] = "Horizontal;Vertical;TwoDimensional";
			metadata["ThumbBrush"] = "Brush";
			metadata["ThumbStrokeThickness"] = "Number:double";
			metadata["ThumbOutline"] = "Brush";
			metadata["ThumbWidth"] = "Number:double";
			metadata["ThumbHeight"] = "Number:double";
			metadata["BarBrush"] = "Brush";
			metadata["BarOutline"] = "Brush";
			metadata["BarStrokeThickness"] = "Number:double";
			metadata["RangeThumbBrush"] = "Brush";
			metadata["RangeThumbOutline"] = "Brush";
			metadata["RangeThumbStrokeThickness"] = "Number:double";
			metadata["RangeThumbRidgesBrush"] = "Brush";
			metadata["ThumbRidgesBrush"] = "Brush";
			metadata["CalloutBrush"] = "Brush";
			metadata["CalloutTextColor"] = "Brush";
			metadata["CalloutOutline"] = "Brush";
			metadata["CalloutStrokeThickness"] = "Number:double";
			metadata["AreThumbCalloutsEnabled"] = "Boolean";
			// The font entries put a parenthesised, comma-separated list of prefix:target pairs
			// before the type, and some targets end in a /Transform suffix. The prefixes differ:
			// FontFamily and FontSize use xam where FontStyle and FontWeight use p.
			metadata["ThumbCalloutFontFamily"] = "(w:ThumbCalloutFontFamily/FontFamilyTransform,s:ThumbCalloutTextStyle/FontFamilyTransform,xam:ThumbCalloutFontFamily,wf:ThumbCalloutFontFamily,web:thumbCalloutTextStyle/FontFamilyTransform)String";
			metadata["ThumbCalloutFontSize"] = "(w:ThumbCalloutFontSize,s:ThumbCalloutTextStyle/FontSizeTransform,xam:ThumbCalloutFontSize,wf:ThumbCalloutFontSize,web:thumbCalloutTextStyle/FontSizeTransform)Number:double";
			metadata["ThumbCalloutFontStyle"] = "(w:ThumbCalloutFontStyle/FontStyleTransform,p:ThumbCalloutFontStyle/FontStyleTransform,wf:ThumbCalloutTextStyle/FontStyleTransform,s:ThumbCalloutTextStyle/FontStyleTransform,web:thumbCalloutTextStyle/FontStyleTransform)String";
			metadata["ThumbCalloutFontWeight"] = "(w:ThumbCalloutFontWeight/FontWeightTransform,p:ThumbCalloutFontWeight/FontWeightTransform,wf:ThumbCalloutTextStyle/FontWeightTransform,s:ThumbCalloutTextStyle/FontWeightTransform,web:thumbCalloutTextStyle/FontWeightTransform)String";
			// Each event is a pair of entries. The Ref key holds EventRef, the handler type and a
			// camelCase event name, and the matching @args key names the args type.
			metadata["ResolvingToolTipValueRef"] = "EventRef:MultiSliderResolvingToolTipValueEventHandler:resolvingToolTipValue";
			metadata["ResolvingToolTipValueRef@args"] = "MultiSliderResolvingToolTipValueEventArgs";
			metadata["ThumbValueChangingRef"] = "EventRef:MultiSliderThumbValueChangingEventHandler:thumbValueChanging";
			metadata["ThumbValueChangingRef@args"] = "MultiSliderThumbValueChangingEventArgs";
			// Each Changed event uses the same handler and args types as its Changing counterpart,
			// so no separate Changed args metadata is registered.
			metadata["ThumbValueChangedRef"] = "EventRef:MultiSliderThumbValueChangingEventHandler:thumbValueChanged";
			metadata["ThumbValueChangedRef@args"] = "MultiSliderThumbValueChangingEventArgs";
			metadata["YValueChangingRef"] = "EventRef:MultiSliderYValueChangingEventHandler:yValueChanging";
			metadata["YValueChangingRef@args"] = "MultiSliderYValueChangingEventArgs";
			metadata["YValueChangedRef"] = "EventRef:MultiSliderYValueChangingEventHandler:yValueChanged";
			metadata["YValueChangedRef@args"] = "MultiSliderYValueChangingEventArgs";
		}

		/// <summary>
		/// EnsureMetadata must run first: it creates _metadata, which is null before the first call
		/// and would otherwise reach context.Register as null.
		/// </summary>
		public static void Register( TypeDescriptionContext context ) {
			EnsureMetadata(context);
		    // The factory and table are registered on every call, whether or not the context had
		    // already seen this table.
		    context.RegisterDescriptionConstructor("MultiSlider", () => { return new MultiSliderDescription(); });
			context.Register("MultiSlider", _metadata);
        }
	}
}
