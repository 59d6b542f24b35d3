/*
 * Combines the range category series metadata with axis references and low and high legend label
 * and unit strings for HorizontalRangeCategorySeries. Register registers the base type first, then
 * builds this type's static dictionary once and registers it. No constructor is added for this
 * abstract series.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class HorizontalRangeCategorySeriesDescriptionMetadata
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
            // This is filled before the type's own keys, so on a shared key the value written
            // below wins.
            RangeCategorySeriesDescriptionMetadata.FillMetadata(metadata);

            metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
            // The @nameBinding companion keys are set to the string true for both axis references,
            // alongside their DataRef entries.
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
        /// Registers the HorizontalRangeCategorySeriesDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The base registration comes first, so its EnsureMetadata and Register calls happen
            // before this type's.
            RangeCategorySeriesDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.Register("HorizontalRangeCategorySeries", _metadata);
        }
    }
}
