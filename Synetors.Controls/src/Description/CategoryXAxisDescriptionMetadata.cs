/*
 * Builds and registers the metadata for the category x axis, adding interval, companion axis
 * interval, zoom and actual-interval change entries to those of the category axis base. Register
 * handles the base first, then fills one static dictionary through EnsureMetadata. It then
 * registers a factory for CategoryXAxisDescription and registers the dictionary under
 * "CategoryXAxis", the string that description's Type returns.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public partial class CategoryXAxisDescriptionMetadata
    {
        static partial void Initialize();
        static CategoryXAxisDescriptionMetadata()
        {
            Initialize();
        }

        /// <summary>
        /// Static and shared across every context; it is set only while null, so once built it is
        /// never replaced.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CategoryXAxisDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            CategoryAxisBaseDescriptionMetadata.FillMetadata(metadata);
            // CompanionAxisInterval
            metadata["CompanionAxisInterval"] = "Number:double";
            // CompanionAxisMinorInterval
            metadata["CompanionAxisMinorInterval"] = "Number:double";
            // ZoomMaximumCategoryRange
            metadata["ZoomMaximumCategoryRange"] = "Number:double";
            // ZoomMaximumItemSpan
            metadata["ZoomMaximumItemSpan"] = "Number:double";
            // ZoomToCategoryRange
            metadata["ZoomToCategoryRange"] = "Number:double";
            // ZoomToCategoryStart
            metadata["ZoomToCategoryStart"] = "Number:double";
            // ZoomToItemSpan
            metadata["ZoomToItemSpan"] = "Number:double";
            // Interval
            metadata["Interval"] = "Number:double";
            // ActualInterval
            metadata["ActualInterval"] = "Number:double";
            // MinorInterval
            metadata["MinorInterval"] = "Number:double";
            // ActualMinorInterval
            metadata["ActualMinorInterval"] = "Number:double";
            // ActualIntervalChangeRef
            metadata["ActualIntervalChangeRef"] = "EventRef::actualIntervalChange";
            // ActualMinorIntervalChangeRef
            metadata["ActualMinorIntervalChangeRef"] = "EventRef::actualMinorIntervalChange";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Base registration comes first, so the category axis base is in the context before
            // this axis's dictionary is registered.
            CategoryAxisBaseDescriptionMetadata.Register(context);

            CategoryXAxisDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor("CategoryXAxis", () =>
            {
                return new CategoryXAxisDescription();
            });
            context.Register("CategoryXAxis", _metadata);
        }
    }
}

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Exposes Register as the entry point for this axis; it only delegates to the metadata class.
	/// </summary>
	[global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class CategoryXAxisDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			CategoryXAxisDescriptionMetadata.Register(context);
		}
	}
}
