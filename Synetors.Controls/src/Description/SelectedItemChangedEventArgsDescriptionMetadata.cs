/*
 * Registers SelectedItemChangedEventArgs metadata and its factory; it copies and registers no base
 * metadata first.
 */
using System.Collections.Generic;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	public class SelectedItemChangedEventArgsDescriptionMetadata
	{
		#region SelectedItemChangedEventArgsDescriptionMetadata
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
		/// Starts from the empty dictionary it is given, and types both items as Unknown, the form
		/// used here for object values.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["OldItem"] = "Unknown";
			metadata["NewItem"] = "Unknown";
		}
		#endregion

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SelectedItemChangedEventArgs", () => new SelectedItemChangedEventArgsDescription());
			context.Register("SelectedItemChangedEventArgs", _metadata);
	    }
	}
}
