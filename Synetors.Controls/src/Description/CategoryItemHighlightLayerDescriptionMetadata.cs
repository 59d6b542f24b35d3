/*
 * Builds and registers the property metadata for the category item highlight layer in a
 * TypeDescriptionContext. Register first registers the annotation layer base. EnsureMetadata then
 * builds one static dictionary on first use, seeding it with the base entries before adding this
 * layer's own. Register then gives that same dictionary to the context, together with a factory
 * that makes new descriptions. The module class exposes Register as its single entry point.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public partial class CategoryItemHighlightLayerDescriptionMetadata
    {
        /// <summary>
        /// Initialize is partial, so when no implementing declaration exists, the static
        /// constructor's call does nothing.
        /// </summary>
        static partial void Initialize();
        static CategoryItemHighlightLayerDescriptionMetadata()
        {
            Initialize();
        }

        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// Builds _metadata on the first call from any context and reuses it afterwards, so every
        /// context receives the same dictionary instance.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CategoryItemHighlightLayerDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first, so any key this method also sets overwrites the inherited
            // value, because the indexer replaces a value rather than adding a second one.
            AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
            // TargetSeriesRef
            metadata["TargetSeriesRef"] = "(w:TargetSeries,p:TargetSeries)DataRef::object";
            // TargetSeriesName
            metadata["TargetSeriesName"] = "String";
            // UseInterpolation
            metadata["UseInterpolation"] = "Boolean";
            // HighlightType
            metadata["HighlightType"] = "ExportedType:string:CategoryItemHighlightType";
            // This @names key pairs with the ExportedType entry above and gives HighlightType a
            // semicolon list of three names.
            metadata["HighlightType@names"] = "Auto;Marker;Shape";
            metadata["MarkerType"] = "ExportedType:string:MarkerType";
            metadata["MarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
            metadata["MarkerBrush"] = "Brush";
            metadata["MarkerOutline"] = "Brush";
            metadata["MarkerTemplateRef"] = "(w:MarkerTemplate,p:MarkerTemplate)DataRef::object";
            metadata["BandHighlightWidth"] = "Number:double";
            metadata["SkipUnknownValues"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            AnnotationLayerDescriptionMetadata.Register(context);

            CategoryItemHighlightLayerDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor("CategoryItemHighlightLayer", () =>
            {
                return new CategoryItemHighlightLayerDescription();
            });
            context.Register("CategoryItemHighlightLayer", _metadata);
        }
    }
}

namespace Synetors.Controls.Description
{
	[global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class CategoryItemHighlightLayerDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			CategoryItemHighlightLayerDescriptionMetadata.Register(context);
		}
	}
}
