/*
 * Registers metadata for the abstract GeographicShapeSeriesBaseBase type. Its table holds only
 * entries copied from GeographicMapSeriesHost, and unlike the concrete series no description
 * constructor is registered.
 */
using System.Collections.Generic;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description 
{
    public class GeographicShapeSeriesBaseBaseDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that already reports this table gets nothing more; otherwise the table is
            // only marked seen, as there are no further dependencies.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
            
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GeographicMapSeriesHostDescriptionMetadata.FillMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context)
        {
            GeographicMapSeriesHostDescriptionMetadata.Register(context);

            EnsureMetadata(context);


            context.Register("GeographicShapeSeriesBaseBase", _metadata);
        }
    }
}
