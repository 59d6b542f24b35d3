/*
 * Registers the custom palette brush scale description on top of the brush scale base. Besides the
 * inherited entries, the table adds one string-backed exported enumeration, BrushSelectionMode,
 * whose allowed names go in a companion @names key. Register follows the usual order: base first,
 * then the lazy fill and seen check, then the factory and the type entry.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: Provides a palette brush scale backed by a user defined brush palette and value range.
    /// </summary>
    public class CustomPaletteBrushScaleDescriptionMetadata
    {
        static CustomPaletteBrushScaleDescriptionMetadata()
        {
        }

        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CustomPaletteBrushScaleDescriptionMetadata.FillMetadata(_metadata);
            }
            if ( context.HasMetadata(_metadata) ) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Base entries are written first, so the two keys below would overwrite any inherited
        /// entry with the same name.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            BrushScaleDescriptionMetadata.FillMetadata(metadata);
            metadata["BrushSelectionMode"] = "ExportedType:string:BrushSelectionMode";
            // Two names, Select and Interpolate, separated by a semicolon. The description's
            // setter stores any string without checking it against this list.
            metadata["BrushSelectionMode@names"] = "Select;Interpolate";
        }

        /// <summary>
        /// Register the CustomPaletteBrushScale type with a TypeDescriptionProvider.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The base metadata is registered before this type's own steps.
            BrushScaleDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("CustomPaletteBrushScale", () => { return new CustomPaletteBrushScaleDescription(); });
            context.Register("CustomPaletteBrushScale", _metadata);
        }
    }
}
