/*
 * Registers UploadStringCompletedEventArgs after registering its base type. Its map holds the
 * AsyncCompletedEventArgs entries and no keys of its own.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class UploadStringCompletedEventArgsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base method fills this class's own dictionary, so the two maps hold equal
			// entries but are separate instances.
			AsyncCompletedEventArgsDescriptionMetadata.FillMetadata(metadata);
		}

		public static void Register(TypeDescriptionContext context)
		{
			// Base first, so the base entries and constructor are in the context before this
			// derived type's.
			AsyncCompletedEventArgsDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("UploadStringCompletedEventArgs", () => { return new UploadStringCompletedEventArgsDescription(); });
			context.Register("UploadStringCompletedEventArgs", _metadata);
		}
	}
}
