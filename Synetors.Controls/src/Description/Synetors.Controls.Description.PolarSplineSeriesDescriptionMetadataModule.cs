/*
 * Builds and registers the property-type table for "PolarSplineSeries". Register first registers
 * the base polar line types. It then fills a static dictionary once, with the base entries plus
 * "Stiffness" as "Number:double", and marks it seen on the context unless already present. Next it
 * adds a factory that creates new PolarSplineSeriesDescription objects, and finally it registers
 * the table under the type name.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class PolarSplineSeriesDescriptionMetadata
    {
        /// <summary>
        /// Filled on the first EnsureMetadata call and reused afterwards, so every context is
        /// handed this same dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries are written first, so any entry added below with the same key replaces
            // the base value, because the dictionary indexer overwrites.
            PolarLineSeriesBaseDescriptionMetadata.FillMetadata(metadata);

            metadata["Stiffness"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            PolarLineSeriesBaseDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "PolarSplineSeries",
                () => { return new PolarSplineSeriesDescription(); });

            context.Register("PolarSplineSeries", _metadata);
        }
    }
}
