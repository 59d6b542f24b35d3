/*
 * Builds metadata for HorizontalAnchoredCategorySeries on top of the anchored category series
 * metadata and registers it without a constructor, since the description class is abstract.
 * Register first registers the base type. It then fills this type's own dictionary, which starts
 * with the base entries written into it, and registers that dictionary under its own name.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class HorizontalAnchoredCategorySeriesDescriptionMetadata
    {
        #region PrivateMethods

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // The base entries go in first, so the axis keys written after them replace any base
            // entry that has the same key.
            AnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);

            metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
            metadata["XAxisRef@nameBinding"] = "true";
            metadata["YAxisRef"] = "(w:YAxis,p:YAxis)DataRef::object";
            metadata["YAxisRef@nameBinding"] = "true";
        }
		#endregion

		/// <summary>
        /// Registers the HorizontalAnchoredCategorySeriesDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            AnchoredCategorySeriesDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.Register("HorizontalAnchoredCategorySeries", _metadata);
        }
    }
}
