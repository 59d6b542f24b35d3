/*
 * Registers SelectedItemChangingEventArgs metadata with a factory for new instances. The metadata
 * is the changed arguments' OldItem and NewItem entries plus a Boolean Cancel entry.
 */
using System;
using System.Collections.Generic;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	public class SelectedItemChangingEventArgsDescriptionMetadata
	{
		#region SelectedItemChangingEventArgsDescriptionMetadata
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
		/// This method and the base fill the same dictionary passed in, so the result has three
		/// keys.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // move inherited metadata in first

			SelectedItemChangedEventArgsDescriptionMetadata.FillMetadata(metadata);

			// chain metadata on base	

			metadata["Cancel"] = "Boolean";
		}
		#endregion

        public static void Register(TypeDescriptionContext context)
        {
			// The changed arguments type is registered first, so its metadata and factory are in
			// the context before this derived type's.
			SelectedItemChangedEventArgsDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SelectedItemChangingEventArgs", () => new SelectedItemChangingEventArgsDescription());
			context.Register("SelectedItemChangingEventArgs", _metadata);
	    }
	}
}
