/*
 * Registers the ChartResizeIdleEventArgs description on a TypeDescriptionContext. Register first
 * has EnsureMetadata build a shared property map once per process and mark it seen on the context
 * unless the context already has it. It then adds a constructor and that map under the same type
 * name.
 */
namespace Synetors.Controls.Description
{
	using System.Collections.Generic;

	public class ChartResizeIdleEventArgsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// register this type and let _metadata be initialized, even if the type is known by context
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
		/// Adds no entries, so the registered map stays empty.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChartResizeIdleEventArgs", () => new ChartResizeIdleEventArgsDescription());
			context.Register("ChartResizeIdleEventArgs", _metadata);
		}
	}
}
