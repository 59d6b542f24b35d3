/*
 * Registers the TriangulationDataSource map, which holds one event reference plus its @args entry.
 * The first time a context sees this map, EnsureMetadata also registers AsyncCompletedEventArgs,
 * the type named by that @args entry.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class TriangulationDataSourceDescriptionMetadata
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

			// Registered here because ImportCompletedRef@args names AsyncCompletedEventArgs;
			// without this call, that name is not registered by this class.
			AsyncCompletedEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["ImportCompletedRef"] = "EventRef:AsyncCompletedEventHandler:importCompleted";
			metadata["ImportCompletedRef@args"] = "AsyncCompletedEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TriangulationDataSource", () => { return new TriangulationDataSourceDescription(); });
			context.Register("TriangulationDataSource", _metadata);
		}
	}
}
