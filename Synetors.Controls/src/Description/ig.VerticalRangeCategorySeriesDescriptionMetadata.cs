/*
 * Builds VerticalRangeCategorySeries metadata from the range category series entries plus X and Y
 * axis references and low and high legend label and unit strings. These are the same keys and
 * values as the horizontal variant. Register registers the base type first, then fills the static
 * dictionary once and registers it; the abstract description gets no constructor.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class VerticalRangeCategorySeriesDescriptionMetadata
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
            // This is written before the type's own keys, so any same key below overrides the base
            // value.
            RangeCategorySeriesDescriptionMetadata.FillMetadata(metadata);

            metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
            // Each axis reference gets a @nameBinding key set to the string true.
            metadata["XAxisRef@nameBinding"] = "true";
            metadata["YAxisRef"] = "(w:YAxis,p:YAxis)DataRef::object";
            metadata["YAxisRef@nameBinding"] = "true";
            metadata["LowMemberAsLegendLabel"] = "String";
            metadata["HighMemberAsLegendLabel"] = "String";
            metadata["LowMemberAsLegendUnit"] = "String";
            metadata["HighMemberAsLegendUnit"] = "String";
        }
		#endregion

		/// <summary>
        /// Registers the VerticalRangeCategorySeriesDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            RangeCategorySeriesDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.Register("VerticalRangeCategorySeries", _metadata);
        }
    }
}
