/*
 * Registers the custom palette color scale description, extending the color scale base. The table
 * adds a numeric minimum and maximum, a palette typed as a color collection, and an interpolation
 * mode exposed as a string enumeration with its names listed. As in the other metadata classes,
 * one static dictionary is built once and shared by every context passed to Register.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: A color scale with user defined minimum and maximum values and color palette.
    /// </summary>
    public class CustomPaletteColorScaleDescriptionMetadata
    {
        static CustomPaletteColorScaleDescriptionMetadata()
        {
        }

        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Lazily built on first use; later calls skip the fill.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CustomPaletteColorScaleDescriptionMetadata.FillMetadata(_metadata);
            }
            if ( context.HasMetadata(_metadata) ) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            ColorScaleDescriptionMetadata.FillMetadata(metadata);
            metadata["MinimumValue"] = "Number:double";
            metadata["MaximumValue"] = "Number:double";
            // Describes the string[] Palette property of the description as a collection of color
            // strings.
            metadata["Palette"] = "ColorCollection:string";
            metadata["InterpolationMode"] = "ExportedType:string:ColorScaleInterpolationMode";
            // Three allowed names, separated by semicolons; the InterpolationMode property itself
            // is an unchecked string.
            metadata["InterpolationMode@names"] = "Select;InterpolateRGB;InterpolateHSV";
        }

        /// <summary>
        /// Register the CustomPaletteColorScale type with a TypeDescriptionProvider.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            ColorScaleDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The name matches CustomPaletteColorScaleDescription.Type.
            context.RegisterDescriptionConstructor("CustomPaletteColorScale", () => { return new CustomPaletteColorScaleDescription(); });
            context.Register("CustomPaletteColorScale", _metadata);
        }
    }
}
