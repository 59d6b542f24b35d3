/*
 * Registers SelectedItemsChangingEventArgs metadata with a factory, after the changed arguments
 * type is registered. The metadata is the changed arguments' three collection entries plus a
 * Boolean Cancel.
 */
using System;
using System.Collections.Generic;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	public class SelectedItemsChangingEventArgsDescriptionMetadata
	{
		#region SelectedItemsChangingEventArgsDescriptionMetadata
		private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Fills the caller's dictionary with the base entries first and then adds Cancel, giving
		/// four keys in all.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // move inherited metadata in first

			SelectedItemsChangedEventArgsDescriptionMetadata.FillMetadata(metadata);

			// chain metadata on base	

			metadata["Cancel"] = "Boolean";
		}
		#endregion

        public static void Register(TypeDescriptionContext context)
        {
			// Because the base is registered here, callers only need this Register to get both
			// types.
			SelectedItemsChangedEventArgsDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SelectedItemsChangingEventArgs", () => new SelectedItemsChangingEventArgsDescription());
			context.Register("SelectedItemsChangingEventArgs", _metadata);
	    }
	}
}
