/*
 * Registers SelectedItemsChangedEventArgs metadata and a factory for it, with no base metadata
 * copied or registered first.
 */
using System;
using System.Collections.Generic;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	public class SelectedItemsChangedEventArgsDescriptionMetadata
	{
		#region SelectedItemsChangedEventArgsDescriptionMetadata
		private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}

			// A context that already holds this dictionary makes the method return before
			// MarkSeen.
			if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// All three arrays share one collection type string for object elements, matching the
			// Object[] properties.
			metadata["OldItems"] = "Collection:object:ObjectCollection:Object";
			metadata["NewItems"] = "Collection:object:ObjectCollection:Object";
			metadata["CurrentItems"] = "Collection:object:ObjectCollection:Object";
		}
		#endregion

        public static void Register(TypeDescriptionContext context)
        {
			// The shared dictionary is built here on the first call, before it is passed to
			// Register below.
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SelectedItemsChangedEventArgs", () => new SelectedItemsChangedEventArgsDescription());
			context.Register("SelectedItemsChangedEventArgs", _metadata);
	    }
	}
}
