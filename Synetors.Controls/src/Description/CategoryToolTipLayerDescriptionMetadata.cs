/*
 * Builds and registers the metadata for the category tool tip layer. Its static dictionary holds
 * the annotation layer entries plus entries for the target axis, interpolation, position, and the
 * tooltip's brushes and border thickness. Register registers the annotation layer base, fills the
 * dictionary once through EnsureMetadata, adds a factory that creates
 * CategoryToolTipLayerDescription, and registers the dictionary under the layer's type name.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public partial class CategoryToolTipLayerDescriptionMetadata
    {
        static partial void Initialize();
        static CategoryToolTipLayerDescriptionMetadata()
        {
            Initialize();
        }

        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// Same lazy build and per-context check as the other description metadata classes.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CategoryToolTipLayerDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
            // TargetAxisRef
            metadata["TargetAxisRef"] = "(w:TargetAxis,p:TargetAxis)DataRef::object";
            // Dictionary values are all strings, so this flag is the text "true", keyed to
            // TargetAxisRef; it is the only @nameBinding entry this file sets.
            metadata["TargetAxisRef@nameBinding"] = "true";
            // UseInterpolation
            metadata["UseInterpolation"] = "Boolean";
            // ToolTipPosition
            metadata["ToolTipPosition"] = "ExportedType:string:CategoryTooltipLayerPosition";
            // Five position names, with Auto first.
            metadata["ToolTipPosition@names"] = "Auto;OutsideStart;InsideStart;InsideEnd;OutsideEnd";
            metadata["ToolTipBackground"] = "Brush";
            metadata["ToolTipBorderBrush"] = "Brush";
            metadata["ToolTipBorderThickness"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            AnnotationLayerDescriptionMetadata.Register(context);

            CategoryToolTipLayerDescriptionMetadata.EnsureMetadata(context);
            // The key matches the string CategoryToolTipLayerDescription.Type returns, so
            // descriptions made by this factory carry the name they were registered under.
            context.RegisterDescriptionConstructor("CategoryToolTipLayer", () =>
            {
                return new CategoryToolTipLayerDescription();
            });
            context.Register("CategoryToolTipLayer", _metadata);
        }
    }
}

namespace Synetors.Controls.Description
{
	[global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class CategoryToolTipLayerDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			CategoryToolTipLayerDescriptionMetadata.Register(context);
		}
	}
}
