/*
 * Builds and registers the property metadata for DataAnnotationShapeLayer in a
 * TypeDescriptionContext. Register runs the axis-layer registration first. EnsureMetadata then
 * fills a static dictionary once per process. For a context that has not yet marked that
 * dictionary, it also registers the three argument types named by the styling events. Finally the
 * dictionary is registered under the layer name. FillMetadata is internal so that derived layer
 * metadata, such as the slice layer's, can start its own dictionary from these entries.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Use this class to register the DataAnnotationShapeLayer component in a host environment such as Studio.
    /// </summary>
    public class DataAnnotationShapeLayerDescriptionMetadata
    {
        #region State machine

        /// <summary>
        /// Built on first use and then shared: every context this class registers into receives the
        /// same dictionary instance, which is also the object passed to HasMetadata and MarkSeen.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                DataAnnotationShapeLayerDescriptionMetadata.FillMetadata(_metadata);
            }
            // When this context already reports the dictionary, MarkSeen and the three dependent
            // registrations are skipped. A repeated Register with the same context then only
            // repeats the axis-layer call and the final context.Register.
            if (context.HasMetadata(_metadata))
                return;
            // Marking comes before the dependent registrations. If HasMetadata reflects MarkSeen,
            // a dependency whose registration leads back here stops at the check above instead of
            // recursing.
            context.MarkSeen(_metadata);
            // These three types are the @args names of the StylingOverlayTextRef,
            // StylingShapeAnnotationRef and StylingAxisAnnotationRef entries, so the event
            // argument shapes are described in the same context as the layer.
            OverlayTextUpdatingEventArgsDescriptionMetadata.Register(context);
            DataAnnotationItemDescriptionMetadata.Register(context);
            DataAnnotationInfoDescriptionMetadata.Register(context);
        }

        #endregion // State machine

        #region Description

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Inherited keys are written first. The indexer assignments below overwrite rather
            // than throw on a duplicate key, so any key the axis layer also sets ends with the
            // value given here.
            DataAnnotationAxisLayerDescriptionMetadata.FillMetadata(metadata);
            metadata["AnnotationShapeVisible"] = "Boolean";
            metadata["ItemsUseWorldCoordinates"] = "Boolean";
            metadata["OverlayTextLocation"] = "ExportedType:string:OverlayTextLocation";
            // An ExportedType entry is paired with an @names key that holds the allowed member
            // names separated by semicolons; this list has 19 names, from Auto to Hidden.
            metadata["OverlayTextLocation@names"] = "Auto;InsideMiddleCenter;InsideMiddleLeft;InsideMiddleRight;InsideTopLeft;InsideTopCenter;InsideTopRight;InsideBottomLeft;InsideBottomCenter;InsideBottomRight;OutsideTopLeft;OutsideTopCenter;OutsideTopRight;OutsideMiddleLeft;OutsideMiddleRight;OutsideBottomLeft;OutsideBottomCenter;OutsideBottomRight;Hidden";
            metadata["OverlayTextHorizontalMargin"] = "Number:double";
            metadata["OverlayTextVerticalMargin"] = "Number:double";
            metadata["OverlayTextHorizontalPadding"] = "Number:double";
            metadata["OverlayTextVerticalPadding"] = "Number:double";
            metadata["OverlayTextAngle"] = "Number:double";
            metadata["OverlayTextColor"] = "Brush";
            metadata["OverlayTextBackground"] = "Brush";
            metadata["OverlayTextBorderColor"] = "Brush";
            metadata["OverlayTextBorderRadius"] = "Number:double";
            metadata["OverlayTextBorderThickness"] = "Number:double";
            metadata["OverlayTextVisible"] = "Boolean";
            metadata["OverlayTextMemberPath"] = "String";
            metadata["OverlayText"] = "String";
            metadata["OverlayTextColorShift"] = "Number:double";
            metadata["OverlayTextColorMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["OverlayTextColorMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["OverlayTextColorMatchLayer"] = "Boolean";
            metadata["OverlayTextBackgroundShift"] = "Number:double";
            metadata["OverlayTextBackgroundMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["OverlayTextBackgroundMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["OverlayTextBackgroundMatchLayer"] = "Boolean";
            metadata["OverlayTextBorderShift"] = "Number:double";
            metadata["OverlayTextBorderMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["OverlayTextBorderMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["OverlayTextBorderMatchLayer"] = "Boolean";
            // The font entries put a parenthesized, comma-separated list of prefix:path items
            // before the base type, some items ending in a /Transform name. The plain type follows
            // the closing parenthesis.
            metadata["OverlayTextFontFamily"] = "(w:OverlayTextFontFamily/FontFamilyTransform,s:OverlayTextStyle/FontFamilyTransform,xam:OverlayTextFontFamily,wf:OverlayTextFontFamily,web:overlayTextStyle/FontFamilyTransform)String";
            metadata["OverlayTextFontSize"] = "(w:OverlayTextFontSize,s:OverlayTextStyle/FontSizeTransform,xam:OverlayTextFontSize,wf:OverlayTextFontSize,web:overlayTextStyle/FontSizeTransform)Number:double";
            metadata["OverlayTextFontStyle"] = "(w:OverlayTextFontStyle/FontStyleTransform,p:OverlayTextFontStyle/FontStyleTransform,wf:OverlayTextTextStyle/FontStyleTransform,s:OverlayTextStyle/FontStyleTransform,web:overlayTextStyle/FontStyleTransform)String";
            metadata["OverlayTextFontWeight"] = "(w:OverlayTextFontWeight/FontWeightTransform,p:OverlayTextFontWeight/FontWeightTransform,wf:OverlayTextTextStyle/FontWeightTransform,s:OverlayTextStyle/FontWeightTransform,web:overlayTextStyle/FontWeightTransform)String";
            metadata["IsTargetingHorizontalAxis"] = "Boolean";
            // Event entries take the form EventRef:handler type:client name, and the companion
            // @args key names the argument type passed to that handler.
            metadata["StylingOverlayTextRef"] = "EventRef:OverlayTextUpdatingEventHandler:stylingOverlayText";
            metadata["StylingOverlayTextRef@args"] = "OverlayTextUpdatingEventArgs";
            metadata["StylingShapeAnnotationRef"] = "EventRef:DataAnnotationShapeStyleEventHandler:stylingShapeAnnotation";
            metadata["StylingShapeAnnotationRef@args"] = "DataAnnotationItem";
            metadata["StylingAxisAnnotationRef"] = "EventRef:DataAnnotationLabelStyleEventHandler:stylingAxisAnnotation";
            metadata["StylingAxisAnnotationRef@args"] = "DataAnnotationInfo";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // The axis layer registers before this layer's own metadata. Only metadata is
            // registered under this name; unlike the slice and strip registrations, no description
            // constructor is supplied.
            DataAnnotationAxisLayerDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("DataAnnotationShapeLayer", _metadata);
        }

        #endregion // Description
    }
}
