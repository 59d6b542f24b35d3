/*
 * Registers GeographicMapDescription under GeographicMap with a constructor and a property-type
 * table. Register runs the SeriesViewer base registration, then EnsureMetadata, which fills the
 * static table once and registers the imagery and ImageTilesReadyEventArgs types the table points
 * to. FillMetadata layers three sources in order: the base SeriesViewer entries, the map's own
 * properties, and RegisterOtherMetadata's extra keys. Where keys are shared, the later write wins.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides metadata for <see cref="GeographicMapDescription" />
    /// </summary>
    public class GeographicMapDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Adds the qualified-name entry and the Width and Height entries; the description class
        /// declares Width and Height as plain strings without ClientName attributes.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<String, string> metadata)
        {
            metadata["_qualifiedName"] = @"String:Synetors.Controls.Maps.XamGeographicMap";
            metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
            metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
        }
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // avoid infinite recursion in files with one Description class
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            // GeographicMapImagery backs the BackgroundContent entry and ImageTilesReadyEventArgs
            // backs the event's @args entry. Both come after MarkSeen, so re-entry stops at the
            // HasMetadata check.
            GeographicMapImageryDescriptionMetadata.Register(context);
            ImageTilesReadyEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            SeriesViewerDescriptionMetadata.FillMetadata(metadata);
            metadata["Zoomable"] = "Boolean";
			metadata["ResizeBehavior"] = "ExportedType:string:MapResizeBehavior";
			// An @names key lists the allowed string values for the exported type above it,
			// separated by semicolons; here there are three names: Auto, MaintainTopLeftPosition
			// and MaintainCenterPosition.
			metadata["ResizeBehavior@names"] = "Auto;MaintainTopLeftPosition;MaintainCenterPosition";
			metadata["IsHorizontalWrappingEnabled"] = "Boolean";
			metadata["BackgroundTilingMode"] = "ExportedType:string:MapBackgroundTilingMode";
			metadata["BackgroundTilingMode@names"] = "Auto;NonWrapped;Wrapped";
			metadata["UseWorldRectForZoomBounds"] = "Boolean";
			metadata["SuppressZoomResetOnWorldRectChange"] = "Boolean";
			metadata["WorldRect"] = "Rect";
			metadata["ActualWorldRect"] = "Rect";
			metadata["BackgroundContent"] = "ExportedType:GeographicMapImagery";
			metadata["WindowScale"] = "Number:double";
			metadata["ActualWindowScale"] = "Number:double";
			metadata["ImageTilesReadyRef"] = "EventRef:EventHandler:imageTilesReady";
			metadata["ImageTilesReadyRef@args"] = "ImageTilesReadyEventArgs";
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// Registers the metadata for GeographicMapDescription with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
SeriesViewerDescriptionMetadata.Register(context);
EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GeographicMap", () => new GeographicMapDescription());
            context.Register("GeographicMap", _metadata);
        }
    }
}
