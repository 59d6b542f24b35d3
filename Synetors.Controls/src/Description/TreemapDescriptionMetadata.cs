/*
 * Describes the treemap chart to a TypeDescriptionContext as a static map from property key to
 * type token string, and registers a factory for TreemapDescription under the name "Treemap".
 * Register is the entry point. It calls EnsureMetadata, which fills the shared dictionary on first
 * use. The first time a context is seen, EnsureMetadata also registers the event-args metadata
 * that the event entries name. Register then hands the dictionary to the context. FillMetadata
 * writes the common keys and ends with RegisterOtherMetadata for the rest.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using System.Windows.Markup;
	using Synetors.Controls.Primitives;
	using System.ComponentModel;

	public class TreemapDescriptionMetadata
	{
        /// <summary>
        /// Built on the first EnsureMetadata call and reused for every context after that. This one
        /// instance is what HasMetadata and MarkSeen receive, and also what Register passes to
        /// context.Register.
        /// </summary>
        private static Dictionary<string, string> _metadata;
		
		/// <summary>
		/// Adds the keys outside the common list: a type-name entry plus Width, Height and
		/// Background. Their values put a parenthesized list of prefix:Name/Transform pairs ahead
		/// of the type token. It is called only at the end of FillMetadata.
		/// </summary>
		static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
			// This underscore-prefixed key matches no property of TreemapDescription. Its
			// String-tagged value carries a qualified type name instead of a property type.
			metadata["_qualifiedName"] = "String:Synetors.Controls.Charts.XamTreemap";
			metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
			metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
			metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
		}
		
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Runs on the first call only. The field is assigned before FillMetadata runs, so this
            // branch is skipped for every later context.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
	            FillMetadata(_metadata);
            }
            // Per-context guard: a context that already reports this dictionary skips MarkSeen and
            // both nested registrations.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            // Marking before the nested Register calls means a re-entrant call for the same
            // context would stop at the HasMetadata check instead of repeating the work.
            context.MarkSeen(_metadata);
			
			// register additional metadata here
			Synetors.Controls.Description.TreemapNodeStylingEventArgsDescriptionMetadata.Register(context);
			Synetors.Controls.Description.TreemapNodePointerEventArgsDescriptionMetadata.Register(context);
        }

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["ValueMemberPath"] = "String";
			metadata["RootTitle"] = "String";
			metadata["BreadcrumbSequence"] = "String";
			metadata["ParentIdMemberPath"] = "String";
			metadata["LabelMemberPath"] = "String";
			metadata["CustomValueMemberPath"] = "String";
			metadata["IdMemberPath"] = "String";
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,j:dataSource,p:ItemsSource)DataRef::object";
			metadata["HighlightedDataSourceRef"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,j:highlightedDataSource,p:HighlightedItemsSource)DataRef::object";
			metadata["HighlightedValueMemberPath"] = "String";
			metadata["HighlightedValueOpacity"] = "Number:double";
			metadata["HighlightedValuesDisplayMode"] = "ExportedType:string:TreemapHighlightedValueDisplayMode";
			// Enum-like keys come in pairs. The ExportedType value names the type, and the @names
			// key holds its member names joined with semicolons. Here "Auto;Overlay;Hidden" splits
			// into three names.
			metadata["HighlightedValuesDisplayMode@names"] = "Auto" + ";" + "Overlay" + ";" + "Hidden";
			metadata["FillBrushes"] = "BrushCollection:string";
			// The TreemapNodeStyleMapping type named here gets its own metadata from
			// TreemapDescriptionModule, through TreemapNodeStyleMappingDescriptionModule, not from
			// this class.
			metadata["StyleMappings"] = "Collection:TreemapNodeStyleMapping:TreemapNodeStyleMappingCollection:TreemapNodeStyleMapping";
			metadata["FillScaleMode"] = "ExportedType:string:TreemapFillScaleMode";
			metadata["FillScaleMode@names"] = "Sum" + ";" + "GlobalSum" + ";" + "Value" + ";" + "GlobalValue";
			metadata["IsFillScaleLogarithmic"] = "Boolean";
			metadata["FillScaleLogarithmBase"] = "Number:int";
			metadata["FillScaleMinimumValue"] = "Number:double";
			metadata["FillScaleMaximumValue"] = "Number:double";
			metadata["LabelVerticalFitMode"] = "ExportedType:string:TreemapLabelVerticalFitMode";
			metadata["LabelVerticalFitMode@names"] = "Auto" + ";" + "Show" + ";" + "Hide";
			metadata["LabelHorizontalFitMode"] = "ExportedType:string:TreemapLabelHorizontalFitMode";
			metadata["LabelHorizontalFitMode@names"] = "Auto" + ";" + "Ellipsis" + ";" + "Hide";
			metadata["OverlayHeaderHoverBackground"] = "Brush";
			metadata["HeaderHoverBackground"] = "Brush";
			metadata["HeaderBackground"] = "Brush";
			metadata["OverlayHeaderBackground"] = "Brush";
			metadata["HeaderTextColor"] = "Brush";
			metadata["HeaderDarkTextColor"] = "Brush";
			metadata["TextColor"] = "Brush";
			metadata["DarkTextColor"] = "Brush";
			metadata["HeaderHoverTextColor"] = "Brush";
			metadata["HeaderHoverDarkTextColor"] = "Brush";
			// Under one prefix, several font keys can share a target through different transforms.
			// For example, under s, FontFamily, FontSize, FontStyle and FontWeight all name
			// TextStyle.
			metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
			metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
			metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
			metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
			metadata["HeaderFontFamily"] = "(w:HeaderFontFamily/FontFamilyTransform,s:HeaderTextStyle/FontFamilyTransform,xam:HeaderFontFamily,wf:HeaderFontFamily,web:headerTextStyle/FontFamilyTransform)String";
			metadata["HeaderFontSize"] = "(w:HeaderFontSize,s:HeaderTextStyle/FontSizeTransform,xam:HeaderFontSize,wf:HeaderFontSize,web:headerTextStyle/FontSizeTransform)Number:double";
			metadata["HeaderFontStyle"] = "(w:HeaderFontStyle/FontStyleTransform,p:HeaderFontStyle/FontStyleTransform,wf:HeaderTextStyle/FontStyleTransform,s:HeaderTextStyle/FontStyleTransform,web:headerTextStyle/FontStyleTransform)String";
			metadata["HeaderFontWeight"] = "(w:HeaderFontWeight/FontWeightTransform,p:HeaderFontWeight/FontWeightTransform,wf:HeaderTextStyle/FontWeightTransform,s:HeaderTextStyle/FontWeightTransform,web:headerTextStyle/FontWeightTransform)String";
			metadata["HeaderDisplayMode"] = "ExportedType:string:TreemapHeaderDisplayMode";
			metadata["HeaderDisplayMode@names"] = "Auto" + ";" + "Header" + ";" + "Overlay";
			metadata["HeaderLabelLeftMargin"] = "Number:double";
			metadata["HeaderLabelTopMargin"] = "Number:double";
			metadata["HeaderLabelRightMargin"] = "Number:double";
			metadata["HeaderLabelBottomMargin"] = "Number:double";
			metadata["OverlayHeaderLabelLeftMargin"] = "Number:double";
			metadata["OverlayHeaderLabelTopMargin"] = "Number:double";
			metadata["OverlayHeaderLabelRightMargin"] = "Number:double";
			metadata["OverlayHeaderLabelBottomMargin"] = "Number:double";
			metadata["LabelLeftMargin"] = "Number:double";
			metadata["LabelTopMargin"] = "Number:double";
			metadata["LabelRightMargin"] = "Number:double";
			metadata["LabelBottomMargin"] = "Number:double";
			metadata["ParentNodeLeftMargin"] = "Number:double";
			metadata["ParentNodeTopMargin"] = "Number:double";
			metadata["ParentNodeRightMargin"] = "Number:double";
			metadata["ParentNodeBottomMargin"] = "Number:double";
			metadata["ParentNodeLeftPadding"] = "Number:double";
			metadata["ParentNodeTopPadding"] = "Number:double";
			metadata["ParentNodeRightPadding"] = "Number:double";
			metadata["ParentNodeBottomPadding"] = "Number:double";
			metadata["LabelHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
			metadata["LabelHorizontalAlignment@names"] = "Left" + ";" + "Center" + ";" + "Right" + ";" + "Stretch";
			metadata["LabelVerticalAlignment"] = "ExportedType:string:VerticalAlignment";
			metadata["LabelVerticalAlignment@names"] = "Top" + ";" + "Center" + ";" + "Bottom" + ";" + "Stretch";
			metadata["HeaderHeight"] = "Number:double";
			metadata["Outline"] = "Brush";
			metadata["StrokeThickness"] = "Number:double";
			metadata["NodeOpacity"] = "Number:double";
			metadata["LayoutOrientation"] = "ExportedType:string:TreemapOrientation";
			metadata["LayoutOrientation@names"] = "Horizontal" + ";" + "Vertical";
			metadata["LayoutType"] = "ExportedType:string:TreemapLayoutType";
			metadata["LayoutType@names"] = "Squarified" + ";" + "SliceAndDice" + ";" + "Stripped";
			metadata["MinimumDisplaySize"] = "Number:double";
			metadata["TransitionDuration"] = "Number:int";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			metadata["InteractionPixelScalingRatio"] = "Number:double";
			metadata["ActualInteractionPixelScalingRatio"] = "Number:double";
			metadata["HighlightingTransitionDuration"] = "Number:int";
			metadata["HighlightingMode"] = "ExportedType:string:TreemapHighlightingMode";
			metadata["HighlightingMode@names"] = "Auto" + ";" + "None" + ";" + "Brighten" + ";" + "FadeOthers";
			// Repeats HighlightingMode's token and @names list exactly, so both keys expose the
			// same four names.
			metadata["ActualHighlightingMode"] = "ExportedType:string:TreemapHighlightingMode";
			metadata["ActualHighlightingMode@names"] = "Auto" + ";" + "None" + ";" + "Brighten" + ";" + "FadeOthers";
			metadata["HighlightingFadeOpacity"] = "Number:double";
			metadata["FocusItemRef"] = "(w:FocusItem,p:FocusItem)DataRef";
			// Event entries take the form EventRef:HandlerType:clientName, each followed by an
			// @args key naming its argument type. The two styling events share one handler and one
			// args type, and the five pointer events share another.
			metadata["NodeStylingRef"] = "EventRef:TreemapNodeStylingEventHandler:nodeStyling";
			metadata["NodeStylingRef@args"] = "TreemapNodeStylingEventArgs";
			metadata["NodeRenderStylingRef"] = "EventRef:TreemapNodeStylingEventHandler:nodeRenderStyling";
			metadata["NodeRenderStylingRef@args"] = "TreemapNodeStylingEventArgs";
			metadata["NodePointerOverRef"] = "EventRef:TreemapNodePointerEventHandler:nodePointerOver";
			metadata["NodePointerOverRef@args"] = "TreemapNodePointerEventArgs";
			metadata["NodePointerEnterRef"] = "EventRef:TreemapNodePointerEventHandler:nodePointerEnter";
			metadata["NodePointerEnterRef@args"] = "TreemapNodePointerEventArgs";
			metadata["NodePointerLeaveRef"] = "EventRef:TreemapNodePointerEventHandler:nodePointerLeave";
			metadata["NodePointerLeaveRef@args"] = "TreemapNodePointerEventArgs";
			metadata["NodePointerPressedRef"] = "EventRef:TreemapNodePointerEventHandler:nodePointerPressed";
			metadata["NodePointerPressedRef@args"] = "TreemapNodePointerEventArgs";
			metadata["NodePointerReleasedRef"] = "EventRef:TreemapNodePointerEventHandler:nodePointerReleased";
			metadata["NodePointerReleasedRef@args"] = "TreemapNodePointerEventArgs";
			// Called last, so any key it writes replaces a same-named key set above. None of the
			// keys shown here overlap.
			RegisterOtherMetadata(metadata);
		}

		/// <summary>
		/// EnsureMetadata must run first so that _metadata is non-null before it reaches
		/// context.Register. Swapping the order would pass null on the first call.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The factory lets the context build a fresh TreemapDescription for "Treemap". This
			// call and the next run on every Register call, even when EnsureMetadata returned
			// early.
			context.RegisterDescriptionConstructor("Treemap", () =>
		    {
		        return new TreemapDescription();
		    });
            context.Register("Treemap", _metadata);
		}
	}
}
