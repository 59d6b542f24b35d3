using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	// Auto-generated proxy classes to use for transferring Synetors.Controls.Maps.TileGenerator types to the description environment for use in XAML designer and property grid

	public class TileGeneratorDescriptionMetadata
	{
		/// <summary>
		/// Built once and shared by all contexts; it stays empty because FillMetadata adds nothing.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// A context that has already seen this dictionary returns early, so repeated calls do
			// nothing further.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}


		/// <summary>
		/// Intentionally empty: derived metadata that fills from here inherits no keys from this
		/// type.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// Only metadata is registered; no constructor is added, because
			// TileGeneratorDescription is abstract and cannot be created.
			context.Register("TileGenerator", _metadata);
		}

	}
}
