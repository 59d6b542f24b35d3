/*
 * Registers the description type "RefreshCompletedEventArgs" with a TypeDescriptionContext. The
 * type has an empty metadata map and a constructor that creates a
 * RefreshCompletedEventArgsDescription.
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
    /// class that describes the types for refreshcompletedeventargs description.
    /// </summary>
    public class RefreshCompletedEventArgsDescriptionMetadata
    {
        #region Members

        /// <summary>
        /// Created on the first EnsureMetadata call and then shared by every context.
        /// </summary>
        private static Dictionary<string, string> _metadata; // items: names; value: info

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Allocated and filled only once; later calls reuse this map.
            if (RefreshCompletedEventArgsDescriptionMetadata._metadata == null)
            {
                RefreshCompletedEventArgsDescriptionMetadata._metadata = new Dictionary<string, string>(StringComparer.Ordinal);
                RefreshCompletedEventArgsDescriptionMetadata.FillMetadata(RefreshCompletedEventArgsDescriptionMetadata._metadata);
            }	
            // When the context already reports this map, MarkSeen is skipped.
            if (context.HasMetadata(RefreshCompletedEventArgsDescriptionMetadata._metadata))
                return;			
            context.MarkSeen(RefreshCompletedEventArgsDescriptionMetadata._metadata);
        }

        /// <summary>
        /// Has no entries, so the registered map is always empty.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) // items: names; value: info
        {
        }

		/// <summary>
		/// Registers the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Must come first, since the field is null until EnsureMetadata assigns it.
			RefreshCompletedEventArgsDescriptionMetadata.EnsureMetadata(context);

			// The name given here is the same one used for the metadata below.
			context.RegisterDescriptionConstructor("RefreshCompletedEventArgs",BuildDescription);

			context.Register("RefreshCompletedEventArgs", RefreshCompletedEventArgsDescriptionMetadata._metadata);
		}

		/// <summary>
		/// Each call returns a new description instance.
		/// </summary>
		static private object BuildDescription()
		{
			return new RefreshCompletedEventArgsDescription();
		}

 		#endregion
    }
}
