/*
 * Registers GeographicTileSeries metadata, which extends the GeographicShapeSeriesBase table with
 * a tile imagery entry and an image-tiles-ready event reference. The base is registered first.
 * EnsureMetadata then fills the shared table once and registers imagery and event-args metadata
 * for a context not yet holding it. The constructor and table are added by name last.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description 
{
    public class GeographicTileSeriesDescriptionMetadata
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
            
            GeographicMapImageryDescriptionMetadata.Register(context);
            ImageTilesReadyEventArgsDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GeographicShapeSeriesBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["TileImagery"] = "ExportedType:GeographicMapImagery";
            // The handler kind here is the plain EventHandler, with its argument type given by the
            // @args key that follows.
            metadata["ImageTilesReadyRef"] = "EventRef:EventHandler:imageTilesReady";
            metadata["ImageTilesReadyRef@args"] = "ImageTilesReadyEventArgs";

        }

        public static void Register(TypeDescriptionContext context)
        {
            GeographicShapeSeriesBaseDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("GeographicTileSeries", () => { return new GeographicTileSeriesDescription(); });

            context.Register("GeographicTileSeries", _metadata);
        }
    }
}
