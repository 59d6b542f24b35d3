/*
 * Builds and registers the metadata for the category y axis the same way as for the x axis. That
 * means base registration, a static dictionary built once, a factory for CategoryYAxisDescription,
 * and registration under "CategoryYAxis", the string that description's Type returns. The keys are
 * the same thirteen as the x axis, listed in a different order, which does not matter for
 * dictionary lookup.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public partial class CategoryYAxisDescriptionMetadata
    {
        static partial void Initialize();
        static CategoryYAxisDescriptionMetadata()
        {
            Initialize();
        }

        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// Returns before MarkSeen whenever HasMetadata is true for the dictionary, so a context is
        /// marked only when it does not already report it.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CategoryYAxisDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Calling the base FillMetadata first means a key set both there and here ends with
            // this method's value, because the indexer overwrites. For example, if the base
            // already set Interval, the entry below replaces it with Number:double.
            CategoryAxisBaseDescriptionMetadata.FillMetadata(metadata);
            // Interval
            metadata["Interval"] = "Number:double";
            // ActualInterval
            metadata["ActualInterval"] = "Number:double";
            // MinorInterval
            metadata["MinorInterval"] = "Number:double";
            // ActualMinorInterval
            metadata["ActualMinorInterval"] = "Number:double";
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
            // ActualIntervalChangeRef
            metadata["ActualIntervalChangeRef"] = "EventRef::actualIntervalChange";
            // ActualMinorIntervalChangeRef
            metadata["ActualMinorIntervalChangeRef"] = "EventRef::actualMinorIntervalChange";
        }

        public static void Register(TypeDescriptionContext context)
        {
            CategoryAxisBaseDescriptionMetadata.Register(context);

            CategoryYAxisDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor("CategoryYAxis", () =>
            {
                return new CategoryYAxisDescription();
            });
            context.Register("CategoryYAxis", _metadata);
        }
    }
}

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Exposes Register as the entry point for the y axis; it only delegates to the metadata class.
	/// </summary>
	[global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class CategoryYAxisDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			CategoryYAxisDescriptionMetadata.Register(context);
		}
	}
}
