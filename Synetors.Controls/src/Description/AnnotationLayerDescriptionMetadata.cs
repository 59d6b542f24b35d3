/*
 * Maps every property an annotation layer adds on top of a series to a type string, and registers
 * the result with a TypeDescriptionContext. FillMetadata writes the series entries first, then its
 * own; the dictionary indexer makes a key written here replace an inherited one. Register
 * registers the series metadata first and then this dictionary under "AnnotationLayer". It
 * registers no constructor delegate, because AnnotationLayerDescription is abstract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
using System.Windows.Media;
namespace Synetors.Controls.Description {

    /// <summary>
    /// Metadata for description.
    /// </summary>
    public class AnnotationLayerDescriptionMetadata {

        /// <summary>
        /// Set shared property metadata.
        /// </summary>
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// On the first call the dictionary is created, filled and kept in the static field for all
        /// later contexts. MarkSeen is called only when the context does not already report the
        /// dictionary.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata) {
            Synetors.Controls.Description.SeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["UseIndex"] = "Boolean";
            metadata["UseLegend"] = "Boolean";
            // "Point" is the type string for CursorPosition, whose property type is
            // PointDescription.
            metadata["CursorPosition"] = "Point";
            metadata["CursorPositionUpdatesOnMove"] = "Boolean";
            metadata["IsDefaultCrosshairDisabled"] = "Boolean";
            // Six appearance mode keys share this exported type and the same five-name list.
            // Changing the allowed names means editing all six "@names" entries.
            metadata["AppearanceMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["AppearanceMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["ActualAppearanceMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["ActualAppearanceMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            // Shift amounts are typed "Number:double", matching the double properties they
            // describe.
            metadata["ShiftAmount"] = "Number:double";
            metadata["ActualShiftAmount"] = "Number:double";
            metadata["HorizontalAppearanceMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["HorizontalAppearanceMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["ActualHorizontalAppearanceMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["ActualHorizontalAppearanceMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["VerticalAppearanceMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["VerticalAppearanceMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["ActualVerticalAppearanceMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["ActualVerticalAppearanceMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["HorizontalShiftAmount"] = "Number:double";
            metadata["ActualHorizontalShiftAmount"] = "Number:double";
            metadata["VerticalShiftAmount"] = "Number:double";
            metadata["ActualVerticalShiftAmount"] = "Number:double";
            // Five dash array keys use "DoubleCollection:double", each matching a double[]
            // property.
            metadata["HorizontalDashArray"] = "DoubleCollection:double";
            metadata["ActualHorizontalDashArray"] = "DoubleCollection:double";
            metadata["VerticalDashArray"] = "DoubleCollection:double";
            metadata["ActualVerticalDashArray"] = "DoubleCollection:double";
            metadata["ActualDashArray"] = "DoubleCollection:double";
            metadata["ActualDashCap"] = "ExportedType:string:PenLineCap";
            // Four semicolon-separated PenLineCap names for ActualDashCap.
            metadata["ActualDashCap@names"] = "Flat;Square;Round;Triangle";
            metadata["ShouldRenderAsOverlay"] = "Boolean";
        }

        /// <summary>
        /// Registers metadata with type description context.
        /// </summary>
        /// <param name="context">Type description context.</param>
        public static void Register(TypeDescriptionContext context) {
            // The series metadata must be registered first so its entries are already in the
            // context.
            Synetors.Controls.Description.SeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("AnnotationLayer", _metadata);


        }
    }
}
