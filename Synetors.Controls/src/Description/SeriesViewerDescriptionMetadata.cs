/*
 * Builds a table that maps series viewer property and event names to descriptor strings, caches it
 * in a static field, and hands it to a TypeDescriptionContext under the name "SeriesViewer".
 * Register is the entry point. It calls EnsureMetadata, which creates the shared dictionary once
 * through FillMetadata. For a context that does not yet report having that dictionary,
 * EnsureMetadata also registers the description of every event-arguments type the event entries
 * name. FillMetadata writes the main entries and ends with RegisterOtherMetadata, whose values
 * replace any key already written. Every context is given the same dictionary instance.
 */
using System;

namespace Synetors.Controls.Description
{
    using System.Collections.Generic;

    using Synetors.Controls.Charts;
    using Synetors.Controls.Charts.Non_Public;
using System.Windows;
using Synetors.Controls.Charts.Non_Public_Source.Views.Free.Infrastructure;
using System.Windows.Media;

    /// <summary>
    /// The class holds no instance state. Every member is static and works on the one cached
    /// dictionary, so all callers of Register share a single table.
    /// </summary>
    public class SeriesViewerDescriptionMetadata 
    {
        /// <summary>
        /// Cached descriptor table, keyed by property or event name. It is null until the first
        /// EnsureMetadata call and is never reassigned after that, so each context.Register call
        /// receives this same instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;

		#region Public Methods

		#region Private Methods

		#region RegisterOtherMetadata
        /// <summary>
        /// Adds entries whose values carry a parenthesized list of member mappings ahead of the
        /// type descriptor. It runs as the last step of FillMetadata and assigns through the
        /// indexer, so a key it shares with FillMetadata keeps this method's value. For example,
        /// TitleLeftMargin is first set to "Number:double" and ends as
        /// "(w:TitleMargin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double".
        /// Calling this method earlier would reverse which value survives.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
			// Background has no entry in FillMetadata, so this is its only descriptor. The list
			// holds a single pair, mapping to BackColor through ColorTransform, followed by the
			// Brush type.
			metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
			// Shape of these values: a comma-separated list inside parentheses, where each item is
			// a prefix, a colon, a member name and optionally a slash plus a transform name, and
			// the type descriptor follows the closing parenthesis. Here six prefixes map the same
			// key, some directly to TitleFontFamily and some to TitleTextStyle through
			// FontFamilyTransform.
			metadata["TitleFontFamily"] = "(w:TitleFontFamily/FontFamilyTransform,p:TitleFontFamily,s:TitleTextStyle/FontFamilyTransform,xam:TitleFontFamily,wf:TitleFontFamily,web:TitleTextStyle/FontFamilyTransform)String";
			metadata["TitleFontSize"] = "(w:TitleFontSize,p:TitleFontSize,xam:TitleFontSize,s:TitleTextStyle/FontSizeTransform,wf:TitleFontSize,web:TitleTextStyle/FontSizeTransform)Number:double";
			metadata["TitleFontStyle"] = "(w:TitleFontStyle/FontStyleTransform,p:TitleFontStyle/FontStyleTransform,wf:TitleTextStyle/FontStyleTransform,s:TitleTextStyle/FontStyleTransform,xam:TitleFontStyle/FontStyleTransform,web:TitleTextStyle/FontStyleTransform)String";
			metadata["TitleFontWeight"] = "(w:TitleFontWeight/FontWeightTransform,p:TitleFontStyle/FontWeightTransform,wf:TitleTextStyle/FontWeightTransform,s:TitleTextStyle/FontWeightTransform,xam:TitleFontWeight/FontWeightTransform,web:TitleTextStyle/FontWeightTransform)String";
			metadata["SubtitleFontFamily"] = "(w:SubtitleFontFamily/FontFamilyTransform,p:SubtitleFontFamily,s:SubtitleTextStyle/FontFamilyTransform,xam:SubtitleFontFamily,wf:SubtitleFontFamily,web:SubtitleTextStyle/FontFamilyTransform)String";
			metadata["SubtitleFontSize"] = "(w:SubtitleFontSize,p:SubtitleFontSize,s:SubtitleTextStyle/FontSizeTransform,xam:SubtitleFontSize,wf:SubtitleFontSize,web:SubtitleTextStyle/FontSizeTransform)Number:double";
			metadata["SubtitleFontStyle"] = "(w:SubtitleFontStyle/FontStyleTransform,p:SubtitleFontStyle/FontStyleTransform,wf:SubtitleTextStyle/FontStyleTransform,s:SubtitleTextStyle/FontStyleTransform,xam:SubtitleFontStyle/FontStyleTransform,web:SubtitleTextStyle/FontStyleTransform)String";
			metadata["SubtitleFontWeight"] = "(w:SubtitleFontWeight/FontWeightTransform,p:SubtitleFontStyle/FontWeightTransform,wf:SubtitleTextStyle/FontWeightTransform,s:SubtitleTextStyle/FontWeightTransform,xam:SubtitleFontWeight/FontWeightTransform,web:SubtitleTextStyle/FontWeightTransform)String";
			// The four subtitle margin keys all name the same member, SubtitleMargin, with the
			// same transform per prefix. Four separate double entries therefore share one target
			// member, and only the key tells the sides apart.
			metadata["SubtitleLeftMargin"] = "(w:SubtitleMargin/ThicknessTransform,wf:SubtitleMargin/PaddingTransform)Number:double";
			metadata["SubtitleTopMargin"] = "(w:SubtitleMargin/ThicknessTransform,wf:SubtitleMargin/PaddingTransform)Number:double";
			metadata["SubtitleRightMargin"] = "(w:SubtitleMargin/ThicknessTransform,wf:SubtitleMargin/PaddingTransform)Number:double";
			metadata["SubtitleBottomMargin"] = "(w:SubtitleMargin/ThicknessTransform,wf:SubtitleMargin/PaddingTransform)Number:double";
			// Same pattern for the title margins. These four keys are also written earlier in
			// FillMetadata as plain "Number:double", and the values written here replace them.
			metadata["TitleLeftMargin"] = "(w:TitleMargin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double";
			metadata["TitleTopMargin"] = "(w:TitleMargin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double";
			metadata["TitleRightMargin"] = "(w:TitleMargin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double";
			metadata["TitleBottomMargin"] = "(w:TitleMargin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double";
			// These two carry no mapping list and are plain Boolean descriptors. No key of the
			// same name is written in FillMetadata.
			metadata["SynchronizeHorizontally"] = "Boolean";
			metadata["SynchronizeVertically"] = "Boolean";
		}
		#endregion

        #region EnsureMetadata
        /// <summary>
        /// Makes sure the shared table exists and that the context has every event-arguments
        /// description the table refers to. The dictionary is built at most once, while the
        /// HasMetadata and MarkSeen pair acts as a per-context guard around the nested Register
        /// calls.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Lazy creation: the first caller builds and fills the table, and later callers go
            // straight to the per-context check below.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                // The table is filled here, before the check below and before Register hands it to
                // the context, so both see every entry including those from RegisterOtherMetadata.
                FillMetadata(_metadata);
            }

            // When the context already reports having this dictionary, the method returns before
            // the nested Register calls, so they are skipped for that context. Register still
            // registers the viewer table afterwards.
            if (context.HasMetadata(_metadata))
                return;
            // The context is marked before the nested Register calls, not after. If one of those
            // calls leads back into this method with the same context, the check above then
            // returns instead of repeating the registrations.
            context.MarkSeen(_metadata);

            // There is one call per event-arguments type named by an "@args" entry in
            // FillMetadata, and each of the fourteen distinct names used there has a matching call
            // in this list. A new EventRef entry with a new args type would need its own call here
            // for the context to hold that type's description.
            UserAnnotationInformationEventArgsDescriptionMetadata.Register(context);
			UserAnnotationToolTipContentUpdatingEventArgsDescriptionMetadata.Register(context);
			PlotAreaMouseButtonEventArgsDescriptionMetadata.Register(context);
			PlotAreaMouseEventArgsDescriptionMetadata.Register(context);
			AxisMouseEventArgsDescriptionMetadata.Register(context);
			ChartCursorEventArgsDescriptionMetadata.Register(context);
			DataChartMouseButtonEventArgsDescriptionMetadata.Register(context);
			ChartMouseEventArgsDescriptionMetadata.Register(context);
			ChartResizeIdleEventArgsDescriptionMetadata.Register(context);
			SeriesViewerManipulationEventArgsDescriptionMetadata.Register(context);
			RectChangedEventArgsDescriptionMetadata.Register(context);
			SeriesViewerSelectedSeriesItemsChangedEventArgsDescriptionMetadata.Register(context);
			RefreshCompletedEventArgsDescriptionMetadata.Register(context);
			ImageCapturedEventArgsDescriptionMetadata.Register(context);
		}
        #endregion
        

		/// <summary>
		/// Writes the main descriptor entries into the given dictionary and finishes with
		/// RegisterOtherMetadata. Every write uses the indexer rather than Add, so a dictionary
		/// that already holds some of these keys has them replaced instead of throwing, and filling
		/// the same dictionary twice gives the same result. The method takes any dictionary, so it
		/// is not tied to the cached field.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // Collection descriptors have four colon-separated parts. Series and FullSeries use an
            // identical descriptor.
            metadata["Series"] = "Collection:Series:SeriesCollection:Series";
            
            metadata["FullSeries"] = "Collection:Series:SeriesCollection:Series";
            
            // The four brush-list properties, Brushes, Outlines, MarkerBrushes and MarkerOutlines,
            // all use the same "BrushCollection:string" descriptor.
            metadata["Brushes"] = "BrushCollection:string";
            
            metadata["Outlines"] = "BrushCollection:string";
            
            metadata["MarkerBrushes"] = "BrushCollection:string";
            
            metadata["MarkerOutlines"] = "BrushCollection:string";
            
            // Enum-valued properties come as a pair of keys. The property key holds
            // "ExportedType:string:" followed by the enum type name. A companion key, formed by
            // appending "@names", holds the allowed names joined by semicolons. This list splits
            // into fifteen names, from CircleSmart to Checkmark.
            metadata["MarkerAutomaticBehavior"] = "ExportedType:string:MarkerAutomaticBehavior";
            metadata["MarkerAutomaticBehavior@names"] = "CircleSmart;None;SmartIndexed;Indexed;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Checkmark";
            
            metadata["CrosshairPoint"] = "Point";
            
            // LegendRef has a two-item mapping list, both items naming a Legend member, ahead of a
            // DataRef descriptor.
            metadata["LegendRef"] = "(w:Legend,p:Legend)DataRef::object";
            
            metadata["AnimateSeriesWhenAxisRangeChanges"] = "Boolean";
            
            metadata["SeriesValueLayerUseLegend"] = "Boolean";
            
            metadata["IsUserAnnotationsEnabled"] = "Boolean";
            
            metadata["IsWindowSyncedToVisibleRange"] = "Boolean";
            
            metadata["ShouldSimulateHoverMoveCrosshairPoint"] = "Boolean";
            
            metadata["HighlightingMode"] = "ExportedType:string:SeriesHighlightingMode";
            metadata["HighlightingMode@names"] = "Auto;None;BrightenSpecific;Brighten;FadeOthersSpecific;FadeOthers";
            
            metadata["HighlightingFadeOpacity"] = "Number:double";
            
            metadata["SelectionMode"] = "ExportedType:string:SeriesSelectionMode";
            metadata["SelectionMode@names"] = "Auto;None;Brighten;FadeOthers;GrayscaleOthers;FocusColorThickOutline;FocusColorOutline;SelectionColorThickOutline;SelectionColorOutline;FocusColorFill;SelectionColorFill;ThickOutline";
            
            metadata["SelectionBehavior"] = "ExportedType:string:SeriesSelectionBehavior";
            metadata["SelectionBehavior@names"] = "Auto;PerDataItemMultiSelect;PerDataItemSingleSelect;PerSeriesAndDataItemMultiSelect;PerSeriesAndDataItemSingleSelect;PerSeriesAndDataItemGlobalSingleSelect;PerSeriesMultiSelect;PerSeriesSingleSelect";
            
            // FocusMode reuses the SeriesSelectionMode type and the same twelve-name list as
            // SelectionMode. A change to that enum's names has to be repeated in both "@names"
            // entries.
            metadata["FocusMode"] = "ExportedType:string:SeriesSelectionMode";
            metadata["FocusMode@names"] = "Auto;None;Brighten;FadeOthers;GrayscaleOthers;FocusColorThickOutline;FocusColorOutline;SelectionColorThickOutline;SelectionColorOutline;FocusColorFill;SelectionColorFill;ThickOutline";
            
            // The horizontal and vertical scrollbar modes share one enum and name list. The two
            // position entries below use separate enums whose names differ: InsideBottom and
            // InsideTop versus InsideLeft and InsideRight.
            metadata["HorizontalViewScrollbarMode"] = "ExportedType:string:SeriesViewerScrollbarMode";
            metadata["HorizontalViewScrollbarMode@names"] = "None;Fading;FadeToLine;Persistent";
            
            metadata["VerticalViewScrollbarMode"] = "ExportedType:string:SeriesViewerScrollbarMode";
            metadata["VerticalViewScrollbarMode@names"] = "None;Fading;FadeToLine;Persistent";
            
            metadata["HorizontalViewScrollbarPosition"] = "ExportedType:string:SeriesViewerHorizontalScrollbarPosition";
            metadata["HorizontalViewScrollbarPosition@names"] = "Auto;InsideBottom;InsideTop";
            
            metadata["VerticalViewScrollbarPosition"] = "ExportedType:string:SeriesViewerVerticalScrollbarPosition";
            metadata["VerticalViewScrollbarPosition@names"] = "Auto;InsideLeft;InsideRight";
            
            metadata["HorizontalViewScrollbarFill"] = "Brush";
            
            metadata["HorizontalViewScrollbarOutline"] = "Brush";
            
            metadata["HorizontalViewScrollbarStrokeThickness"] = "Number:double";
            
            metadata["HorizontalViewScrollbarMaxOpacity"] = "Number:double";
            
            metadata["HorizontalViewScrollbarCornerRadius"] = "Number:double";
            
            metadata["HorizontalViewScrollbarHeight"] = "Number:double";
            
            metadata["HorizontalViewScrollbarInset"] = "Number:double";
            
            metadata["HorizontalViewScrollbarTrackStartInset"] = "Number:double";
            
            metadata["HorizontalViewScrollbarTrackEndInset"] = "Number:double";
            
            metadata["HorizontalViewScrollbarShouldAddAutoTrackInsets"] = "Boolean";
            
            metadata["VerticalViewScrollbarFill"] = "Brush";
            
            metadata["VerticalViewScrollbarOutline"] = "Brush";
            
            metadata["VerticalViewScrollbarStrokeThickness"] = "Number:double";
            
            metadata["VerticalViewScrollbarMaxOpacity"] = "Number:double";
            
            metadata["VerticalViewScrollbarCornerRadius"] = "Number:double";
            
            metadata["VerticalViewScrollbarWidth"] = "Number:double";
            
            metadata["VerticalViewScrollbarInset"] = "Number:double";
            
            metadata["VerticalViewScrollbarTrackStartInset"] = "Number:double";
            
            metadata["VerticalViewScrollbarTrackEndInset"] = "Number:double";
            
            metadata["VerticalViewScrollbarShouldAddAutoTrackInsets"] = "Boolean";
            
            metadata["HighlightingBehavior"] = "ExportedType:string:SeriesHighlightingBehavior";
            metadata["HighlightingBehavior@names"] = "Auto;DirectlyOver;NearestItems;NearestItemsRetainMainShapes;NearestItemsAndSeries";
            
            metadata["LegendHighlightingMode"] = "ExportedType:string:LegendHighlightingMode";
            metadata["LegendHighlightingMode@names"] = "Auto;None;MatchSeries";
            
            metadata["LegendItemBadgeShape"] = "ExportedType:string:LegendItemBadgeShape";
            metadata["LegendItemBadgeShape@names"] = "Automatic;Circle;Line;Square;Marker;Bar;Column;Hidden";
            
            metadata["LegendItemBadgeMode"] = "ExportedType:string:LegendItemBadgeMode";
            metadata["LegendItemBadgeMode@names"] = "Simplified;MatchSeries";
            
            metadata["FireMouseLeaveOnManipulationStart"] = "Boolean";
            
            // EffectiveViewport is the only PixelRect entry. WindowRect, PreviewRect and
            // ActualWindowRect use Rect.
            metadata["EffectiveViewport"] = "PixelRect";
            
            metadata["WindowRect"] = "Rect";
            
            metadata["UseTiledZooming"] = "Boolean";
            
            metadata["PreferHigherResolutionTiles"] = "Boolean";
            
            // Counts, durations and millisecond delays in this block are "Number:int", while
            // sizes, opacities and positions elsewhere are "Number:double".
            metadata["ZoomTileCacheSize"] = "Number:int";
            
            metadata["HighlightingTransitionDuration"] = "Number:int";
            
            metadata["ResizeIdleMilliseconds"] = "Number:int";
            
            metadata["SelectionTransitionDuration"] = "Number:int";
            
            metadata["SelectionDismissDelayMilliseconds"] = "Number:int";
            
            metadata["HighlightingDismissDelayMilliseconds"] = "Number:int";
            
            metadata["FocusDismissDelayMilliseconds"] = "Number:int";
            
            metadata["FocusTransitionDuration"] = "Number:int";
            
            metadata["ScrollbarsAnimationDuration"] = "Number:int";
            
            metadata["IsPagePanningAllowed"] = "Boolean";
            
            metadata["ContentHitTestMode"] = "ExportedType:string:ChartHitTestMode";
            metadata["ContentHitTestMode@names"] = "Auto;Computational;ColorEncoded;Mixed;MixedFavoringComputational";
            
            // ActualContentHitTestMode repeats the type and five-name list of ContentHitTestMode,
            // so both lists change together.
            metadata["ActualContentHitTestMode"] = "ExportedType:string:ChartHitTestMode";
            metadata["ActualContentHitTestMode@names"] = "Auto;Computational;ColorEncoded;Mixed;MixedFavoringComputational";
            
            metadata["IsSurfaceInteractionDisabled"] = "Boolean";
            
            metadata["WindowResponse"] = "ExportedType:string:WindowResponse";
            metadata["WindowResponse@names"] = "Deferred;Immediate";
            
            metadata["WindowRectMinWidth"] = "Number:double";
            
            metadata["WindowRectMinHeight"] = "Number:double";
            
            metadata["ActualWindowRectMinWidth"] = "Number:double";
            
            metadata["ActualWindowRectMinHeight"] = "Number:double";
            
            metadata["WindowSizeMinWidth"] = "Number:double";
            
            metadata["WindowSizeMinHeight"] = "Number:double";
            
            metadata["SyncChannel"] = "String";
            
            // CrosshairVisibility allows only two names, Visible and Collapsed, for the Visibility
            // type.
            metadata["CrosshairVisibility"] = "ExportedType:string:Visibility";
            metadata["CrosshairVisibility@names"] = "Visible;Collapsed";
            
            metadata["HorizontalCrosshairBrush"] = "Brush";
            
            metadata["VerticalCrosshairBrush"] = "Brush";
            
            metadata["ZoomCoercionMode"] = "ExportedType:string:ZoomCoercionMode";
            metadata["ZoomCoercionMode@names"] = "Auto;AxisConstrained;Unconstrained";
            
            metadata["PlotAreaBackground"] = "Brush";
            
            metadata["ShouldMatchZOrderToSeriesOrder"] = "Boolean";
            
            // DefaultInteraction, InteractionOverride and RightButtonDefaultInteraction share the
            // InteractionState type and an identical five-name list.
            metadata["DefaultInteraction"] = "ExportedType:string:InteractionState";
            metadata["DefaultInteraction@names"] = "None;DragZoom;DragPan;DragSelect;Auto";
            
            metadata["InteractionOverride"] = "ExportedType:string:InteractionState";
            metadata["InteractionOverride@names"] = "None;DragZoom;DragPan;DragSelect;Auto";
            
            metadata["RightButtonDefaultInteraction"] = "ExportedType:string:InteractionState";
            metadata["RightButtonDefaultInteraction@names"] = "None;DragZoom;DragPan;DragSelect;Auto";
            
            // The three modifier properties share the ModifierKeys type and an identical six-name
            // list.
            metadata["DragModifier"] = "ExportedType:string:ModifierKeys";
            metadata["DragModifier@names"] = "None;Alt;Control;Shift;Windows;Apple";
            
            metadata["PanModifier"] = "ExportedType:string:ModifierKeys";
            metadata["PanModifier@names"] = "None;Alt;Control;Shift;Windows;Apple";
            
            metadata["SelectionModifier"] = "ExportedType:string:ModifierKeys";
            metadata["SelectionModifier@names"] = "None;Alt;Control;Shift;Windows;Apple";
            
            metadata["PreviewRect"] = "Rect";
            
            metadata["HighlightedValuesDisplayMode"] = "ExportedType:string:SeriesHighlightedValuesDisplayMode";
            metadata["HighlightedValuesDisplayMode@names"] = "Auto;Hidden;Overlay";
            
            // Selected and focused items use the same collection descriptor, whose element type is
            // ChartSelection.
            metadata["SelectedSeriesItems"] = "Collection:ChartSelection:ChartSelectedItemCollection:ChartSelection";
            
            metadata["FocusedSeriesItems"] = "Collection:ChartSelection:ChartSelectedItemCollection:ChartSelection";
            
            metadata["WindowPositionHorizontal"] = "Number:double";
            
            metadata["WindowPositionVertical"] = "Number:double";
            
            metadata["SelectionBrush"] = "Brush";
            
            metadata["FocusBrush"] = "Brush";
            
            // ChartTitle's mapping list points three prefixes at a member named Title, so the key
            // here differs from the mapped member name.
            metadata["ChartTitle"] = "(w:Title,xam:Title,p:Title)String";
            
            metadata["TitleHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
            metadata["TitleHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
            
            metadata["SubtitleHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
            metadata["SubtitleHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
            
            metadata["TitleTextStyle"] = "String";
            
            metadata["SubtitleTextStyle"] = "String";
            
            metadata["TitleTextColor"] = "Brush";
            
            metadata["SubtitleTextColor"] = "Brush";
            
            // These eight title and subtitle margin values do not survive. RegisterOtherMetadata,
            // called at the end of this method, writes the same keys with mapped values.
            metadata["TitleTopMargin"] = "Number:double";
            
            metadata["TitleLeftMargin"] = "Number:double";
            
            metadata["TitleRightMargin"] = "Number:double";
            
            metadata["TitleBottomMargin"] = "Number:double";
            
            metadata["SubtitleTopMargin"] = "Number:double";
            
            metadata["SubtitleLeftMargin"] = "Number:double";
            
            metadata["SubtitleRightMargin"] = "Number:double";
            
            metadata["SubtitleBottomMargin"] = "Number:double";
            
            metadata["Subtitle"] = "String";
            
            metadata["TopMargin"] = "Number:double";
            
            metadata["LeftMargin"] = "Number:double";
            
            metadata["RightMargin"] = "Number:double";
            
            metadata["BottomMargin"] = "Number:double";
            
            metadata["AutoMarginWidth"] = "Number:double";
            
            metadata["AutoMarginHeight"] = "Number:double";
            
            metadata["IsAntiAliasingEnabledDuringInteraction"] = "Boolean";
            
            metadata["PixelScalingRatio"] = "Number:double";
            
            metadata["InteractionPixelScalingRatio"] = "Number:double";
            
            metadata["ActualPixelScalingRatio"] = "Number:double";
            
            metadata["ActualInteractionPixelScalingRatio"] = "Number:double";
            
            metadata["ShouldPanOnMaximumZoom"] = "Boolean";
            
            metadata["ActualWindowRect"] = "Rect";
            
            metadata["ActualWindowPositionHorizontal"] = "Number:double";
            
            metadata["ActualWindowPositionVertical"] = "Number:double";
            
            metadata["PreviewPathStroke"] = "Brush";
            
            metadata["PreviewPathFill"] = "Brush";
            
            metadata["PreviewPathOpacity"] = "Number:double";
            
            // Event entries also come in pairs. The key ending in "Ref" holds "EventRef:", the
            // handler type name, a colon and an event name starting in lower case. Its "@args"
            // companion names the event-arguments type that EnsureMetadata registers.
            metadata["UserAnnotationInformationRequestedRef"] = "EventRef:UserAnnotationInformationRequestedEventHandler:userAnnotationInformationRequested";
            metadata["UserAnnotationInformationRequestedRef@args"] = "UserAnnotationInformationEventArgs";
            
            metadata["UserAnnotationToolTipContentUpdatingRef"] = "EventRef:UserAnnotationToolTipContentUpdatingEventHandler:userAnnotationToolTipContentUpdating";
            metadata["UserAnnotationToolTipContentUpdatingRef@args"] = "UserAnnotationToolTipContentUpdatingEventArgs";
            
            metadata["PlotAreaMouseLeftButtonDownRef"] = "EventRef:PlotAreaMouseButtonEventHandler:plotAreaMouseLeftButtonDown";
            metadata["PlotAreaMouseLeftButtonDownRef@args"] = "PlotAreaMouseButtonEventArgs";
            
            metadata["PlotAreaMouseLeftButtonUpRef"] = "EventRef:PlotAreaMouseButtonEventHandler:plotAreaMouseLeftButtonUp";
            metadata["PlotAreaMouseLeftButtonUpRef@args"] = "PlotAreaMouseButtonEventArgs";
            
            metadata["PlotAreaClickedRef"] = "EventRef:PlotAreaMouseButtonEventHandler:plotAreaClicked";
            metadata["PlotAreaClickedRef@args"] = "PlotAreaMouseButtonEventArgs";
            
            metadata["PlotAreaMouseEnterRef"] = "EventRef:PlotAreaMouseEventHandler:plotAreaMouseEnter";
            metadata["PlotAreaMouseEnterRef@args"] = "PlotAreaMouseEventArgs";
            
            metadata["PlotAreaMouseLeaveRef"] = "EventRef:PlotAreaMouseEventHandler:plotAreaMouseLeave";
            metadata["PlotAreaMouseLeaveRef@args"] = "PlotAreaMouseEventArgs";
            
            metadata["PlotAreaMouseOverRef"] = "EventRef:PlotAreaMouseEventHandler:plotAreaMouseOver";
            metadata["PlotAreaMouseOverRef@args"] = "PlotAreaMouseEventArgs";
            
            metadata["AxisLabelMouseDownRef"] = "EventRef:AxisMouseEventHandler:axisLabelMouseDown";
            metadata["AxisLabelMouseDownRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisLabelMouseUpRef"] = "EventRef:AxisMouseEventHandler:axisLabelMouseUp";
            metadata["AxisLabelMouseUpRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisLabelMouseEnterRef"] = "EventRef:AxisMouseEventHandler:axisLabelMouseEnter";
            metadata["AxisLabelMouseEnterRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisLabelMouseLeaveRef"] = "EventRef:AxisMouseEventHandler:axisLabelMouseLeave";
            metadata["AxisLabelMouseLeaveRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisLabelMouseOverRef"] = "EventRef:AxisMouseEventHandler:axisLabelMouseOver";
            metadata["AxisLabelMouseOverRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisLabelMouseClickRef"] = "EventRef:AxisMouseEventHandler:axisLabelMouseClick";
            metadata["AxisLabelMouseClickRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisPanelMouseDownRef"] = "EventRef:AxisMouseEventHandler:axisPanelMouseDown";
            metadata["AxisPanelMouseDownRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisPanelMouseUpRef"] = "EventRef:AxisMouseEventHandler:axisPanelMouseUp";
            metadata["AxisPanelMouseUpRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisPanelMouseEnterRef"] = "EventRef:AxisMouseEventHandler:axisPanelMouseEnter";
            metadata["AxisPanelMouseEnterRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisPanelMouseLeaveRef"] = "EventRef:AxisMouseEventHandler:axisPanelMouseLeave";
            metadata["AxisPanelMouseLeaveRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisPanelMouseOverRef"] = "EventRef:AxisMouseEventHandler:axisPanelMouseOver";
            metadata["AxisPanelMouseOverRef@args"] = "AxisMouseEventArgs";
            
            metadata["AxisPanelMouseClickRef"] = "EventRef:AxisMouseEventHandler:axisPanelMouseClick";
            metadata["AxisPanelMouseClickRef@args"] = "AxisMouseEventArgs";
            
            // The handler type, DataChartCursorEventHandler, and the args type,
            // ChartCursorEventArgs, have different names here, so the "@args" key is the only
            // place the args type is named.
            metadata["SeriesCursorMouseMoveRef"] = "EventRef:DataChartCursorEventHandler:seriesCursorMouseMove";
            metadata["SeriesCursorMouseMoveRef@args"] = "ChartCursorEventArgs";
            
            metadata["SeriesMouseLeftButtonDownRef"] = "EventRef:DataChartMouseButtonEventHandler:seriesMouseLeftButtonDown";
            metadata["SeriesMouseLeftButtonDownRef@args"] = "DataChartMouseButtonEventArgs";
            
            metadata["SeriesMouseLeftButtonUpRef"] = "EventRef:DataChartMouseButtonEventHandler:seriesMouseLeftButtonUp";
            metadata["SeriesMouseLeftButtonUpRef@args"] = "DataChartMouseButtonEventArgs";
            
            metadata["SeriesClickRef"] = "EventRef:DataChartMouseButtonEventHandler:seriesClick";
            metadata["SeriesClickRef@args"] = "DataChartMouseButtonEventArgs";
            
            // Likewise the DataChartMouseEventHandler entries pair with ChartMouseEventArgs. The
            // three events using it share one Register call in EnsureMetadata.
            metadata["SeriesMouseMoveRef"] = "EventRef:DataChartMouseEventHandler:seriesMouseMove";
            metadata["SeriesMouseMoveRef@args"] = "ChartMouseEventArgs";
            
            metadata["SeriesMouseEnterRef"] = "EventRef:DataChartMouseEventHandler:seriesMouseEnter";
            metadata["SeriesMouseEnterRef@args"] = "ChartMouseEventArgs";
            
            metadata["SeriesMouseLeaveRef"] = "EventRef:DataChartMouseEventHandler:seriesMouseLeave";
            metadata["SeriesMouseLeaveRef@args"] = "ChartMouseEventArgs";
            
            metadata["ResizeIdleRef"] = "EventRef:ChartResizeIdleEventHandler:resizeIdle";
            metadata["ResizeIdleRef@args"] = "ChartResizeIdleEventArgs";
            
            metadata["ViewerManipulationStartingRef"] = "EventRef:SeriesViewerManipulationEventHandler:viewerManipulationStarting";
            metadata["ViewerManipulationStartingRef@args"] = "SeriesViewerManipulationEventArgs";
            
            metadata["ViewerManipulationEndingRef"] = "EventRef:SeriesViewerManipulationEventHandler:viewerManipulationEnding";
            metadata["ViewerManipulationEndingRef@args"] = "SeriesViewerManipulationEventArgs";
            
            // Four events share RectChangedEventHandler and RectChangedEventArgs, and one Register
            // call in EnsureMetadata covers all four.
            metadata["WindowRectChangedRef"] = "EventRef:RectChangedEventHandler:windowRectChanged";
            metadata["WindowRectChangedRef@args"] = "RectChangedEventArgs";
            
            metadata["SizeChangedRef"] = "EventRef:RectChangedEventHandler:sizeChanged";
            metadata["SizeChangedRef@args"] = "RectChangedEventArgs";
            
            metadata["ActualWindowRectChangedRef"] = "EventRef:RectChangedEventHandler:actualWindowRectChanged";
            metadata["ActualWindowRectChangedRef@args"] = "RectChangedEventArgs";
            
            metadata["GridAreaRectChangedRef"] = "EventRef:RectChangedEventHandler:gridAreaRectChanged";
            metadata["GridAreaRectChangedRef@args"] = "RectChangedEventArgs";
            
            metadata["SelectedSeriesItemsChangedRef"] = "EventRef:SeriesViewerSelectedSeriesItemsChangedEventHandler:selectedSeriesItemsChanged";
            metadata["SelectedSeriesItemsChangedRef@args"] = "SeriesViewerSelectedSeriesItemsChangedEventArgs";
            
            metadata["FocusedSeriesItemsChangedRef"] = "EventRef:SeriesViewerSelectedSeriesItemsChangedEventHandler:focusedSeriesItemsChanged";
            metadata["FocusedSeriesItemsChangedRef@args"] = "SeriesViewerSelectedSeriesItemsChangedEventArgs";
            
            metadata["RefreshCompletedRef"] = "EventRef:RefreshCompletedEventHandler:refreshCompleted";
            metadata["RefreshCompletedRef@args"] = "RefreshCompletedEventArgs";
            
            metadata["ImageCapturedRef"] = "EventRef:ImageCapturedEventHandler:imageCaptured";
            metadata["ImageCapturedRef@args"] = "ImageCapturedEventArgs";
			// This call has to stay last. The entries it writes replace the plain margin values
			// written above, and moving it earlier would let those plain values win.
			RegisterOtherMetadata(metadata);
		}
		#endregion

		#region Register
		/// <summary>
		/// Public entry point for a context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// EnsureMetadata runs first because _metadata is null until it does. In the other
			// order, the first call would pass null to context.Register.
			EnsureMetadata(context);

			// The table is registered under the fixed name "SeriesViewer" on every call, including
			// when the guard in EnsureMetadata returned early. The dictionary passed is the shared
			// static instance, and no copy is made here.
			context.Register("SeriesViewer", _metadata);
		}
		#endregion
		#endregion
	}
}
