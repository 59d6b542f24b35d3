/*
 * Registers "SelectedValueChangedEventArgs" with a TypeDescriptionContext. The map has two "Date"
 * entries, and a constructor creates SelectedValueChangedEventArgsDescription. The map is built
 * once in a static field, and Register always ensures it exists before registering the constructor
 * and the map.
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
    /// class that describes the types for selectedvaluechangedeventargs description.
    /// </summary>
    public class SelectedValueChangedEventArgsDescriptionMetadata
    {
        #region Members

        /// <summary>
        /// Set on the first EnsureMetadata call and reused for every context.
        /// </summary>
        private static Dictionary<string, string> _metadata; // items: names; value: info

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The map is allocated and filled only when the field is still null.
            if (SelectedValueChangedEventArgsDescriptionMetadata._metadata == null)
            {
                SelectedValueChangedEventArgsDescriptionMetadata._metadata = new Dictionary<string, string>(StringComparer.Ordinal);
                SelectedValueChangedEventArgsDescriptionMetadata.FillMetadata(SelectedValueChangedEventArgsDescriptionMetadata._metadata);
            }	
            // When the context already reports this map, the method returns before MarkSeen.
            if (context.HasMetadata(SelectedValueChangedEventArgsDescriptionMetadata._metadata))
                return;			
            context.MarkSeen(SelectedValueChangedEventArgsDescriptionMetadata._metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata) // items: names; value: info
        {
            // "Date" is used for the description's DateTime properties OldValue and NewValue.
            metadata["OldValue"] = "Date";
            metadata["NewValue"] = "Date";
        }

		/// <summary>
		/// Registers the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Ensures the static map exists, since the field is null before the first call.
			SelectedValueChangedEventArgsDescriptionMetadata.EnsureMetadata(context);

			// The constructor is registered under the same name as the map.
			context.RegisterDescriptionConstructor("SelectedValueChangedEventArgs",BuildDescription);

			context.Register("SelectedValueChangedEventArgs", SelectedValueChangedEventArgsDescriptionMetadata._metadata);
		}

		/// <summary>
		/// Returns a new description on each call.
		/// </summary>
		static private object BuildDescription()
		{
			return new SelectedValueChangedEventArgsDescription();
		}

 		#endregion
    }
}
