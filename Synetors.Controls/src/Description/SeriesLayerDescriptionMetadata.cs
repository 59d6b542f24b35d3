/*
 * Describes "SeriesLayer" to a TypeDescriptionContext. When the context does not already report
 * this map, EnsureMetadata marks it seen and then registers the overlay type used by
 * PropertyOverlays. Register then adds a SeriesLayerDescription constructor and the map under the
 * same name.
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
    /// class that describes the types for serieslayer description.
    /// </summary>
    public class SeriesLayerDescriptionMetadata
    {
        #region Members

        /// <summary>
        /// Built once, on the first call, and shared by every context.
        /// </summary>
        private static Dictionary<string, string> _metadata; // items: names; value: info

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The map is filled only when the field is still null.
            if (SeriesLayerDescriptionMetadata._metadata == null)
            {
                SeriesLayerDescriptionMetadata._metadata = new Dictionary<string, string>(StringComparer.Ordinal);
                SeriesLayerDescriptionMetadata.FillMetadata(SeriesLayerDescriptionMetadata._metadata);
            }	
            // A true result here also skips the overlay registration.
            if (context.HasMetadata(SeriesLayerDescriptionMetadata._metadata))
                return;			
            // Set before the nested registration runs.
            context.MarkSeen(SeriesLayerDescriptionMetadata._metadata);
            // Registers the element type named in the "PropertyOverlays" entry.
            SeriesLayerPropertyOverlayDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata) // items: names; value: info
        {
            metadata["ZIndex"] = "Number:double";
            // Described as a collection, although SeriesLayerDescription holds the overlays as an
            // array.
            metadata["PropertyOverlays"] = "Collection:SeriesLayerPropertyOverlay:SeriesLayerPropertyOverlayCollection:SeriesLayerPropertyOverlay";
        }

		/// <summary>
		/// Registers the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Must run first so that a non-null map is registered below.
			SeriesLayerDescriptionMetadata.EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SeriesLayer",BuildDescription);

			context.Register("SeriesLayer", SeriesLayerDescriptionMetadata._metadata);
		}

		/// <summary>
		/// Returns a new SeriesLayerDescription on every call.
		/// </summary>
		static private object BuildDescription()
		{
			return new SeriesLayerDescription();
		}

 		#endregion
    }
}
