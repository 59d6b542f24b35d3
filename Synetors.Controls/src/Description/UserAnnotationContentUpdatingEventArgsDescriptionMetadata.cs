/*
 * Registers UserAnnotationContentUpdatingEventArgs with a factory and a property map, and
 * registers no nested types.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class UserAnnotationContentUpdatingEventArgsDescriptionMetadata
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

		/// <summary>
		/// Adds no entries, so the registered map is empty and the context learns only the type
		/// name and how to construct it.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("UserAnnotationContentUpdatingEventArgs", () => { return new UserAnnotationContentUpdatingEventArgsDescription(); });
			context.Register("UserAnnotationContentUpdatingEventArgs", _metadata);
		}
	}
}
