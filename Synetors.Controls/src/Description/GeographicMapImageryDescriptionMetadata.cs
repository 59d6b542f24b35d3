/*
 * Describes the GeographicMapImagery type to a TypeDescriptionContext as a dictionary from
 * property names to type strings. Register fills the shared static dictionary on first use, then
 * registers the four event-argument types its events name, and then registers the dictionary under
 * "GeographicMapImagery". Unlike the series metadata classes, it has no base type to register
 * first and no description constructor.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Quartz;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Maps;
    using Synetors.Controls.Maps.Display;
    using Synetors.Shared;

    /// <summary>
    /// Provides a registration point for the type description metadata for the platform type Synetors.Controls.Maps.GeographicMapImagery
    /// </summary>
    public class GeographicMapImageryDescriptionMetadata {
        /// <summary>
        /// Built once and then shared by every context this class is registered with.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already holds this dictionary gets no second round of event-argument
            // registrations. Register below still passes the dictionary to context.Register each
            // time.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // The mark is made before the dependent types register, so the dictionary is already
            // marked while they run.
            context.MarkSeen(_metadata);
            // These four registrations exist because the @args entries in FillMetadata name these
            // argument types.
            ImageTilesReadyEventArgsDescriptionMetadata.Register(context);
            ImagesChangedEventArgsDescriptionMetadata.Register(context);
            CancellingMultiScaleImageEventArgsDescriptionMetadata.Register(context);
            DownloadingMultiScaleImageEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["WindowRect"] = "Rect";
            metadata["Referer"] = "String";
            metadata["IsHorizontalWrappingEnabled"] = "Boolean";
            metadata["UserAgent"] = "String";
            metadata["Opacity"] = "Number:double";
            // Event entries come in pairs: the Ref key holds the handler type and client event
            // name, and the matching @args key names the argument type registered in
            // EnsureMetadata.
            metadata["ImageTilesReadyRef"] = "EventRef:EventHandler:imageTilesReady";
            metadata["ImageTilesReadyRef@args"] = "ImageTilesReadyEventArgs";
            metadata["ImagesChangedRef"] = "EventRef:EventHandler:imagesChanged";
            metadata["ImagesChangedRef@args"] = "ImagesChangedEventArgs";
            metadata["CancellingImageRef"] = "EventRef:CancellingMultiScaleImageEventHandler:cancellingImage";
            metadata["CancellingImageRef@args"] = "CancellingMultiScaleImageEventArgs";
            metadata["DownloadingImageRef"] = "EventRef:DownloadingMultiScaleImageEventHandler:downloadingImage";
            metadata["DownloadingImageRef@args"] = "DownloadingMultiScaleImageEventArgs";
        }
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.Register("GeographicMapImagery", _metadata);
        }
    }
}
