/*
 * Registers "SelectAllCheckboxChangedEventArgs" with a TypeDescriptionContext. The metadata map
 * has a single Boolean entry, and a constructor creates a
 * SelectAllCheckboxChangedEventArgsDescription. The map is built once in a static field, and
 * Register must call EnsureMetadata before handing the map over.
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
    /// class that describes the types for selectallcheckboxchangedeventargs description.
    /// </summary>
    public class SelectAllCheckboxChangedEventArgsDescriptionMetadata
    {
        #region Members

        /// <summary>
        /// Null until the first EnsureMetadata call, then shared by every context.
        /// </summary>
        private static Dictionary<string, string> _metadata; // items: names; value: info

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The map is filled only on the first call.
            if (SelectAllCheckboxChangedEventArgsDescriptionMetadata._metadata == null)
            {
                SelectAllCheckboxChangedEventArgsDescriptionMetadata._metadata = new Dictionary<string, string>(StringComparer.Ordinal);
                SelectAllCheckboxChangedEventArgsDescriptionMetadata.FillMetadata(SelectAllCheckboxChangedEventArgsDescriptionMetadata._metadata);
            }	
            // When the context already reports this map, MarkSeen is skipped.
            if (context.HasMetadata(SelectAllCheckboxChangedEventArgsDescriptionMetadata._metadata))
                return;			
            context.MarkSeen(SelectAllCheckboxChangedEventArgsDescriptionMetadata._metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata) // items: names; value: info
        {
            // The map's only entry, matching the description's bool IsChecked.
            metadata["IsChecked"] = "Boolean";
        }

		/// <summary>
		/// Registers the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Without this call, the first registration would pass a null map.
			SelectAllCheckboxChangedEventArgsDescriptionMetadata.EnsureMetadata(context);

			// Uses the same type name as the metadata registration below.
			context.RegisterDescriptionConstructor("SelectAllCheckboxChangedEventArgs",BuildDescription);

			context.Register("SelectAllCheckboxChangedEventArgs", SelectAllCheckboxChangedEventArgsDescriptionMetadata._metadata);
		}

		/// <summary>
		/// Creates a new description instance on each call.
		/// </summary>
		static private object BuildDescription()
		{
			return new SelectAllCheckboxChangedEventArgsDescription();
		}

 		#endregion
    }
}
