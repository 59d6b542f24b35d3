/*
 * Builds one shared table that maps the gauge's property and event names to encoded type strings,
 * and registers it with a TypeDescriptionContext under the name "RadialGauge" together with a
 * factory for RadialGaugeDescription. Register is the entry point. It calls EnsureMetadata, which
 * fills the static table on first use through FillMetadata and RegisterOtherMetadata.
 * EnsureMetadata also marks the table as seen in the context and registers the metadata of the
 * three event-args types that the table's event entries refer to. Only then does Register hand the
 * constructor and the table to the context.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds only static members; the metadata lives in one static dictionary that every context
    /// receives.
    /// </summary>
    public class RadialGaugeDescriptionMetadata
    {
        #region Members
        /// <summary>
        /// Starts as null and is filled once, on the first EnsureMetadata call. Later calls reuse
        /// the same instance, so each context's Register call receives this same dictionary object.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the entries whose values begin with a parenthesised list of per-platform mappings.
        /// FillMetadata calls it as its final step.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
		// Inside the parentheses, each comma-separated item is a prefix, a colon, a target name
		// and an optional slash plus a transform name. Here "w:FontFamily/FontFamilyTransform"
		// pairs prefix w with FontFamily and FontFamilyTransform. The text after the closing
		// parenthesis is the value type.
		metadata["FontFamily"] = @"(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:TextStyle/FontFamilyTransform)String";
		metadata["FontSize"] = @"(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:TextStyle/FontSizeTransform)Number:double";
		metadata["FontStyle"] = @"(w:FontStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,xam:FontStyle/FontStyleTransform,wf:FontStyle/FontStyleTransform,web:TextStyle/FontStyleTransform)String";
		metadata["FontWeight"] = @"(w:FontWeight/FontWeightTransform,s:TextStyle/FontWeightTransform,xam:FontStyle/FontWeightTransform,wf:FontStyle/FontWeightTransform,web:TextStyle/FontWeightTransform)String";
		// The only key with a leading underscore; its value is "String:" followed by a fully
		// qualified type name rather than a property type.
		metadata["_qualifiedName"] = @"String:Synetors.Controls.Gauges.XamRadialGauge";
		// Width and Height list only the w, xam and gtk prefixes, unlike the font entries above.
		metadata["Width"] = @"(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
		metadata["Height"] = @"(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
		metadata["LegendRef"] = @"(w:Legend)DataRef:String";
		metadata["Background"] = @"(wf:BackColor/ColorTransform)Brush";
        }

        /// <summary>
        /// Must run before the table is passed to the context, because _metadata is null until the
        /// first call here.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The table is built lazily on the first call. After that the null check is skipped
            // and the existing entries are reused without being rebuilt.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that has already seen this dictionary gets nothing more, so calling
            // Register twice with the same context registers the event-args metadata only once.
            if (context.HasMetadata(_metadata))
                return;

            // The context is marked before the three dependent registrations run. If any of them
            // leads back here for the same context, it returns at the check above instead of
            // repeating the work.
            context.MarkSeen(_metadata);

            // These three types are the ones named by the "@args" entries in FillMetadata, so
            // their descriptions are registered in the same context as the gauge.
            AlignRadialGaugeLabelEventArgsDescriptionMetadata.Register(context);
            FormatRadialGaugeLabelEventArgsDescriptionMetadata.Register(context);
            DoubleValueChangedEventArgsDescriptionMetadata.Register(context);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Writes through the indexer, so a repeated key replaces the earlier value instead of
        /// throwing. Because RegisterOtherMetadata runs last, its value would win for any key set
        /// in both places.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Unprefixed values give only the type: "Number:double", "Number:int", "Brush",
            // "Boolean", "String" or a collection form.
            metadata["RangeBrushes"] = @"BrushCollection:string";
            metadata["RangeOutlines"] = @"BrushCollection:string";
            metadata["MinimumValue"] = @"Number:double";
            metadata["ActualMinimumValue"] = @"Number:double";
            metadata["MaximumValue"] = @"Number:double";
            metadata["ActualMaximumValue"] = @"Number:double";
            metadata["Interval"] = @"Number:double";
            metadata["CenterX"] = @"Number:double";
            metadata["CenterY"] = @"Number:double";
            metadata["Value"] = @"Number:double";
            metadata["HighlightValue"] = @"Number:double";
            metadata["ActualHighlightValueOpacity"] = @"Number:double";
            metadata["HighlightValueOpacity"] = @"Number:double";
            // An "ExportedType:string:X" value is paired with a companion "<key>@names" entry.
            // That entry lists X's member names separated by semicolons, e.g. three names, Auto,
            // Hidden and Overlay, for HighlightedValueDisplayMode.
            metadata["ActualHighlightValueDisplayMode"] = @"ExportedType:string:HighlightedValueDisplayMode";
            metadata["ActualHighlightValueDisplayMode@names"] = @"Auto;Hidden;Overlay";
            metadata["HighlightValueDisplayMode"] = @"ExportedType:string:HighlightedValueDisplayMode";
            metadata["HighlightValueDisplayMode@names"] = @"Auto;Hidden;Overlay";
            metadata["ScaleStartAngle"] = @"Number:double";
            metadata["ScaleEndAngle"] = @"Number:double";
            metadata["ScaleSweepDirection"] = @"ExportedType:string:SweepDirection";
            metadata["ScaleSweepDirection@names"] = @"Counterclockwise;Clockwise";
            metadata["TransitionDuration"] = @"Number:int";
            metadata["NeedleBrush"] = @"Brush";
            metadata["NeedleOutline"] = @"Brush";
            metadata["NeedleStartExtent"] = @"Number:double";
            metadata["NeedleEndExtent"] = @"Number:double";
            metadata["NeedleShape"] = @"ExportedType:string:RadialGaugeNeedleShape";
            metadata["NeedleShape@names"] = @"None;Rectangle;Triangle;Needle;Trapezoid;RectangleWithBulb;TriangleWithBulb;NeedleWithBulb;TrapezoidWithBulb";
            metadata["NeedleStartWidthRatio"] = @"Number:double";
            metadata["NeedleEndWidthRatio"] = @"Number:double";
            metadata["NeedleBaseFeatureWidthRatio"] = @"Number:double";
            metadata["NeedleBaseFeatureExtent"] = @"Number:double";
            metadata["NeedlePointFeatureWidthRatio"] = @"Number:double";
            metadata["NeedlePointFeatureExtent"] = @"Number:double";
            metadata["NeedlePivotWidthRatio"] = @"Number:double";
            metadata["NeedlePivotInnerWidthRatio"] = @"Number:double";
            metadata["NeedlePivotShape"] = @"ExportedType:string:RadialGaugePivotShape";
            metadata["NeedlePivotShape@names"] = @"None;Circle;CircleWithHole;CircleOverlay;CircleOverlayWithHole;CircleUnderlay;CircleUnderlayWithHole";
            metadata["ScaleStartExtent"] = @"Number:double";
            metadata["NeedlePivotBrush"] = @"Brush";
            metadata["NeedlePivotOutline"] = @"Brush";
            metadata["NeedleStrokeThickness"] = @"Number:double";
            metadata["NeedlePivotStrokeThickness"] = @"Number:double";
            metadata["ScaleEndExtent"] = @"Number:double";
            metadata["LabelExtent"] = @"Number:double";
            metadata["LabelInterval"] = @"Number:double";
            metadata["TickStartExtent"] = @"Number:double";
            metadata["TickEndExtent"] = @"Number:double";
            metadata["TickStrokeThickness"] = @"Number:double";
            metadata["TickBrush"] = @"Brush";
            metadata["FontBrush"] = @"Brush";
            metadata["MinorTickStartExtent"] = @"Number:double";
            metadata["MinorTickEndExtent"] = @"Number:double";
            metadata["MinorTickStrokeThickness"] = @"Number:double";
            metadata["MinorTickBrush"] = @"Brush";
            // The type string here is "Number:double", whereas TransitionDuration above uses
            // "Number:int".
            metadata["MinorTickCount"] = @"Number:double";
            metadata["ScaleBrush"] = @"Brush";
            metadata["BackingBrush"] = @"Brush";
            metadata["BackingOutline"] = @"Brush";
            metadata["BackingStrokeThickness"] = @"Number:double";
            metadata["BackingOuterExtent"] = @"Number:double";
            metadata["BackingOversweep"] = @"Number:double";
            metadata["ScaleOversweep"] = @"Number:double";
            metadata["ScaleOversweepShape"] = @"ExportedType:string:RadialGaugeScaleOversweepShape";
            metadata["ScaleOversweepShape@names"] = @"Auto;Circular;Fitted";
            metadata["BackingCornerRadius"] = @"Number:double";
            metadata["BackingInnerExtent"] = @"Number:double";
            metadata["BackingShape"] = @"ExportedType:string:RadialGaugeBackingShape";
            metadata["BackingShape@names"] = @"Circular;Fitted";
            // Collection values take the form "Collection:" followed by three colon-separated
            // names, here an item type, a collection type and the item type again.
            metadata["Ranges"] = @"Collection:RadialGaugeRange:RadialGaugeRangeCollection:RadialGaugeRange";
            metadata["RadiusMultiplier"] = @"Number:double";
            metadata["DuplicateLabelOmissionStrategy"] = @"ExportedType:string:RadialGaugeDuplicateLabelOmissionStrategy";
            metadata["DuplicateLabelOmissionStrategy@names"] = @"OmitLast;OmitFirst;OmitNeither;OmitBoth";
            metadata["IsNeedleDraggingEnabled"] = @"Boolean";
            metadata["IsNeedleDraggingConstrained"] = @"Boolean";
            metadata["IsHighlightNeedleDraggingEnabled"] = @"Boolean";
            metadata["IsHighlightNeedleDraggingConstrained"] = @"Boolean";
            metadata["Font"] = @"String";
            metadata["LabelFormat"] = @"String";
            // This combines a per-platform mapping list, each using ObjectArrayTransform, with a
            // collection type after the parenthesis.
            metadata["LabelFormatSpecifiers"] = @"(w:LabelFormatSpecifiers/ObjectArrayTransform,xam:LabelFormatSpecifiers/ObjectArrayTransform,wf:LabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            // "@mustSetInCode" entries list platform names separated by semicolons, five for each
            // of the four format-specifier properties.
            metadata["LabelFormatSpecifiers@mustSetInCode"] = @"WebComponents;Blazor;React;WPF;Angular";
            metadata["TransitionProgress"] = @"Number:double";
            metadata["PixelScalingRatio"] = @"Number:double";
            metadata["ActualPixelScalingRatio"] = @"Number:double";
            metadata["OpticalScalingRatio"] = @"Number:double";
            metadata["OpticalScalingEnabled"] = @"Boolean";
            metadata["OpticalScalingSize"] = @"Number:double";
            metadata["TitleText"] = @"String";
            metadata["SubtitleText"] = @"String";
            metadata["TitleAngle"] = @"Number:double";
            metadata["SubtitleAngle"] = @"Number:double";
            metadata["TitleExtent"] = @"Number:double";
            metadata["SubtitleExtent"] = @"Number:double";
            metadata["TitleBrush"] = @"Brush";
            metadata["SubtitleBrush"] = @"Brush";
            metadata["TitleDisplaysValue"] = @"Boolean";
            metadata["SubtitleDisplaysValue"] = @"Boolean";
            metadata["TitleSnapsToNeedlePivot"] = @"Boolean";
            metadata["SubtitleSnapsToNeedlePivot"] = @"Boolean";
            metadata["SubtitleFormat"] = @"String";
            metadata["SubtitleFormatSpecifiers"] = @"(w:SubtitleFormatSpecifiers/ObjectArrayTransform,xam:SubtitleFormatSpecifiers/ObjectArrayTransform,wf:SubtitleFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["SubtitleFormatSpecifiers@mustSetInCode"] = @"WebComponents;Blazor;React;WPF;Angular";
            metadata["TitleFormat"] = @"String";
            metadata["TitleFormatSpecifiers"] = @"(w:TitleFormatSpecifiers/ObjectArrayTransform,xam:TitleFormatSpecifiers/ObjectArrayTransform,wf:TitleFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["TitleFormatSpecifiers@mustSetInCode"] = @"WebComponents;Blazor;React;WPF;Angular";
            metadata["HighlightLabelText"] = @"String";
            metadata["HighlightLabelAngle"] = @"Number:double";
            metadata["HighlightLabelExtent"] = @"Number:double";
            metadata["HighlightLabelBrush"] = @"Brush";
            metadata["HighlightLabelDisplaysValue"] = @"Boolean";
            metadata["HighlightLabelSnapsToNeedlePivot"] = @"Boolean";
            metadata["HighlightLabelFormat"] = @"String";
            metadata["HighlightLabelFormatSpecifiers"] = @"(w:HighlightLabelFormatSpecifiers/ObjectArrayTransform,xam:HighlightLabelFormatSpecifiers/ObjectArrayTransform,wf:HighlightLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["HighlightLabelFormatSpecifiers@mustSetInCode"] = @"WebComponents;Blazor;React;WPF;Angular";
            metadata["HighlightLabelFontFamily"] = @"(w:HighlightLabelFontFamily/FontFamilyTransform,s:HighlightLabelTextStyle/FontFamilyTransform,xam:HighlightLabelFontFamily,wf:HighlightLabelFontFamily,web:highlightLabelTextStyle/FontFamilyTransform)String";
            metadata["HighlightLabelFontSize"] = @"(w:HighlightLabelFontSize,s:HighlightLabelTextStyle/FontSizeTransform,xam:HighlightLabelFontSize,wf:HighlightLabelFontSize,web:highlightLabelTextStyle/FontSizeTransform)Number:double";
            // The style and weight entries for the highlight label, subtitle and title list a p
            // prefix and map wf to the TextStyle target. The family and size entries list xam
            // instead and map wf to the plain property name.
            metadata["HighlightLabelFontStyle"] = @"(w:HighlightLabelFontStyle/FontStyleTransform,p:HighlightLabelFontStyle/FontStyleTransform,wf:HighlightLabelTextStyle/FontStyleTransform,s:HighlightLabelTextStyle/FontStyleTransform,web:highlightLabelTextStyle/FontStyleTransform)String";
            metadata["HighlightLabelFontWeight"] = @"(w:HighlightLabelFontWeight/FontWeightTransform,p:HighlightLabelFontWeight/FontWeightTransform,wf:HighlightLabelTextStyle/FontWeightTransform,s:HighlightLabelTextStyle/FontWeightTransform,web:highlightLabelTextStyle/FontWeightTransform)String";
            metadata["SubtitleFontFamily"] = @"(w:SubtitleFontFamily/FontFamilyTransform,s:SubtitleTextStyle/FontFamilyTransform,xam:SubtitleFontFamily,wf:SubtitleFontFamily,web:subtitleTextStyle/FontFamilyTransform)String";
            metadata["SubtitleFontSize"] = @"(w:SubtitleFontSize,s:SubtitleTextStyle/FontSizeTransform,xam:SubtitleFontSize,wf:SubtitleFontSize,web:subtitleTextStyle/FontSizeTransform)Number:double";
            metadata["SubtitleFontStyle"] = @"(w:SubtitleFontStyle/FontStyleTransform,p:SubtitleFontStyle/FontStyleTransform,wf:SubtitleTextStyle/FontStyleTransform,s:SubtitleTextStyle/FontStyleTransform,web:subtitleTextStyle/FontStyleTransform)String";
            metadata["SubtitleFontWeight"] = @"(w:SubtitleFontWeight/FontWeightTransform,p:SubtitleFontWeight/FontWeightTransform,wf:SubtitleTextStyle/FontWeightTransform,s:SubtitleTextStyle/FontWeightTransform,web:subtitleTextStyle/FontWeightTransform)String";
            metadata["TitleFontFamily"] = @"(w:TitleFontFamily/FontFamilyTransform,s:TitleTextStyle/FontFamilyTransform,xam:TitleFontFamily,wf:TitleFontFamily,web:titleTextStyle/FontFamilyTransform)String";
            metadata["TitleFontSize"] = @"(w:TitleFontSize,s:TitleTextStyle/FontSizeTransform,xam:TitleFontSize,wf:TitleFontSize,web:titleTextStyle/FontSizeTransform)Number:double";
            metadata["TitleFontStyle"] = @"(w:TitleFontStyle/FontStyleTransform,p:TitleFontStyle/FontStyleTransform,wf:TitleTextStyle/FontStyleTransform,s:TitleTextStyle/FontStyleTransform,web:titleTextStyle/FontStyleTransform)String";
            metadata["TitleFontWeight"] = @"(w:TitleFontWeight/FontWeightTransform,p:TitleFontWeight/FontWeightTransform,wf:TitleTextStyle/FontWeightTransform,s:TitleTextStyle/FontWeightTransform,web:titleTextStyle/FontWeightTransform)String";
            // An event entry is "EventRef:<handler type>:<event name>". Its "@args" companion
            // names the event-args type, whose own metadata EnsureMetadata registers.
            metadata["AlignTitleRef"] = @"EventRef:AlignRadialGaugeLabelHandler:alignTitle";
            metadata["AlignTitleRef@args"] = @"AlignRadialGaugeLabelEventArgs";
            metadata["AlignSubtitleRef"] = @"EventRef:AlignRadialGaugeLabelHandler:alignSubtitle";
            metadata["AlignSubtitleRef@args"] = @"AlignRadialGaugeLabelEventArgs";
            metadata["AlignHighlightLabelRef"] = @"EventRef:AlignRadialGaugeLabelHandler:alignHighlightLabel";
            metadata["AlignHighlightLabelRef@args"] = @"AlignRadialGaugeLabelEventArgs";
            metadata["FormatTitleRef"] = @"EventRef:FormatRadialGaugeLabelHandler:formatTitle";
            metadata["FormatTitleRef@args"] = @"FormatRadialGaugeLabelEventArgs";
            metadata["FormatSubtitleRef"] = @"EventRef:FormatRadialGaugeLabelHandler:formatSubtitle";
            metadata["FormatSubtitleRef@args"] = @"FormatRadialGaugeLabelEventArgs";
            metadata["FormatHighlightLabelRef"] = @"EventRef:FormatRadialGaugeLabelHandler:formatHighlightLabel";
            metadata["FormatHighlightLabelRef@args"] = @"FormatRadialGaugeLabelEventArgs";
            metadata["FormatLabelRef"] = @"EventRef:FormatRadialGaugeLabelHandler:formatLabel";
            metadata["FormatLabelRef@args"] = @"FormatRadialGaugeLabelEventArgs";
            metadata["AlignLabelRef"] = @"EventRef:AlignRadialGaugeLabelHandler:alignLabel";
            metadata["AlignLabelRef@args"] = @"AlignRadialGaugeLabelEventArgs";
            metadata["ValueChangedRef"] = @"EventRef:DoubleValueChangedEventHandler:valueChanged";
            metadata["ValueChangedRef@args"] = @"DoubleValueChangedEventArgs";
            metadata["HighlightValueChangedRef"] = @"EventRef:DoubleValueChangedEventHandler:highlightValueChanged";
            metadata["HighlightValueChangedRef@args"] = @"DoubleValueChangedEventArgs";
            // These two event entries leave the handler field empty (two adjacent colons) and have
            // no "@args" companion.
            metadata["ActualMinimumValueChangeRef"] = @"EventRef::actualMinimumValueChange";
            metadata["ActualMaximumValueChangeRef"] = @"EventRef::actualMaximumValueChange";
            // Called last so the platform-mapped font, size and layout entries are added to the
            // same dictionary after the plain entries.
            RegisterOtherMetadata(metadata);
        
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The first call for any context builds the shared table. Every call registers the factory
        /// and the table, even when EnsureMetadata returned early for a context it had already
        /// seen.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The factory creates a new RadialGaugeDescription on each invocation rather than
            // sharing one instance.
            context.RegisterDescriptionConstructor("RadialGauge", () => { return new RadialGaugeDescription(); });
            // The same static dictionary instance is passed to every context, so entries added to
            // it later would affect each context that holds it.
            context.Register("RadialGauge", _metadata);
        }
        #endregion
    }
}
