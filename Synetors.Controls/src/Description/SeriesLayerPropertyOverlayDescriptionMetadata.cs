/*
 * Describes "SeriesLayerPropertyOverlay" to a TypeDescriptionContext. The map covers the overlay's
 * flags, names, a data reference and two event references, each of which carries an "@args" key
 * naming its event-args type. When the context does not already report the map, EnsureMetadata
 * marks it seen and then registers the metadata for both of those args types. Register then adds a
 * constructor and the map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a 
    /// class that describes the types for serieslayerpropertyoverlay description.
    /// </summary>
    public class SeriesLayerPropertyOverlayDescriptionMetadata
    {
        #region Members

        /// <summary>
        /// Null until the first EnsureMetadata call, then shared by every context.
        /// </summary>
        private static Dictionary<string, string> _metadata; // items: names; value: info

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The entries are written only once.
            if (SeriesLayerPropertyOverlayDescriptionMetadata._metadata == null)
            {
                SeriesLayerPropertyOverlayDescriptionMetadata._metadata = new Dictionary<string, string>(StringComparer.Ordinal);
                SeriesLayerPropertyOverlayDescriptionMetadata.FillMetadata(SeriesLayerPropertyOverlayDescriptionMetadata._metadata);
            }	
            // An early return here skips both event-args registrations.
            if (context.HasMetadata(SeriesLayerPropertyOverlayDescriptionMetadata._metadata))
                return;			
            // Set before the dependent types are registered.
            context.MarkSeen(SeriesLayerPropertyOverlayDescriptionMetadata._metadata);
            // Args type named by "PropertyUpdatedRef@args".
            PropertyUpdatedEventArgsDescriptionMetadata.Register(context);
            // Args type named by "ValueResolvingRef@args".
            SeriesLayerPropertyOverlayValueResolvingEventArgsDescriptionMetadata.Register(context);
            
        }

        internal static void FillMetadata(Dictionary<string, string> metadata) // items: names; value: info
        {
            metadata["IsSourceOverlay"] = "Boolean";
            metadata["IsAlwaysApplied"] = "Boolean";
            metadata["PropertyName"] = "String";
            metadata["CurrentValuePropertyName"] = "String";
            metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
            // "EventRef:" entries give a handler type followed by a lower-case event name.
            metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated";
            // The "@args" suffix forms a separate key naming the event-args type registered in
            // EnsureMetadata.
            metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";
            // Same pattern as the "PropertyUpdatedRef" entry, with a different handler, event name
            // and args type.
            metadata["ValueResolvingRef"] = "EventRef:SeriesLayerPropertyOverlayValueResolvingEventHandler:valueResolving";
            metadata["ValueResolvingRef@args"] = "SeriesLayerPropertyOverlayValueResolvingEventArgs";
        }

		/// <summary>
		/// Registers the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Runs before the map is registered so the field is not null.
			SeriesLayerPropertyOverlayDescriptionMetadata.EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SeriesLayerPropertyOverlay",BuildDescription);

			context.Register("SeriesLayerPropertyOverlay", SeriesLayerPropertyOverlayDescriptionMetadata._metadata);
		}

		/// <summary>
		/// Returns a new overlay description on each call.
		/// </summary>
		static private object BuildDescription()
		{
			return new SeriesLayerPropertyOverlayDescription();
		}

 		#endregion
    }
}
