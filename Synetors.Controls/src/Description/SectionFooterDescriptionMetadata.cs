/*
 * Registers SectionFooter metadata and a factory that creates SectionFooterDescription instances,
 * after registering the definition base type.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class SectionFooterDescriptionMetadata
	{
		#region SectionFooterDescriptionMetadata
		/// <summary>
		/// Filled on the first EnsureMetadata call and reused for every later context.
		/// </summary>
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
		/// Copies only the definition base entries, so the footer's metadata has exactly its base's
		/// keys.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // move inherited metadata in first

			DefinitionBaseDescriptionMetadata.FillMetadata(metadata);
		}
		#endregion

		public static void Register(TypeDescriptionContext context)
		{
			DefinitionBaseDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SectionFooter", () => new SectionFooterDescription());
			context.Register("SectionFooter", _metadata);
		}
	}
}
