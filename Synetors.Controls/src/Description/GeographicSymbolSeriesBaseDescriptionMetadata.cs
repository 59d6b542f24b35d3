/*
 * Registers metadata for the abstract GeographicSymbolSeriesBase type, whose table only copies the
 * GeographicMarkerSeriesBase entries. No constructor is registered, so only the named table is
 * added to the context.
 */
using System.Collections.Generic;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description 
{
    public class GeographicSymbolSeriesBaseDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata = null;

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
            GeographicMarkerSeriesBaseDescriptionMetadata.FillMetadata(metadata);
        }

        /// <summary>
        /// The base is registered before this type so its table and dependencies exist in the
        /// context first.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            GeographicMarkerSeriesBaseDescriptionMetadata.Register(context);

            EnsureMetadata(context);


            context.Register("GeographicSymbolSeriesBase", _metadata);
        }
    }
}
