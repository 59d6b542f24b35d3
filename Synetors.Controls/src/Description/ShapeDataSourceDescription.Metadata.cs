/*
 * Registers ShapeDataSource with a TypeDescriptionContext, and through EnsureMetadata it also
 * registers the argument types its events carry. The map mixes plain members with three event
 * reference entries. Each event entry has an '@args' companion key that names its argument type.
 * The first time a context sees this map, AsyncCompletedEventArgs and ShapeFilterRecordEventArgs
 * are registered as well, and ShapeFilterRecordEventArgs in turn registers ShapefileRecord.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
namespace Synetors.Controls.Description
{
	/// <summary>
	/// Defines member and type metadata for description serialization.
	/// </summary>
	public class ShapeDataSourceDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
				return;

			// MarkSeen runs before the dependent registrations, so a nested call that reaches this
			// method again with the same context stops at the check above.
			context.MarkSeen(_metadata);
			AsyncCompletedEventArgsDescriptionMetadata.Register(context);
			ShapeFilterRecordEventArgsDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["WorldRect"] = "Rect";
			metadata["ComputedWorldRect"] = "Rect";
			metadata["DeferImportCompleted"] = "Boolean";
			metadata["ShapefileSource"] = "String";
			metadata["DatabaseSource"] = "String";
			metadata["ImportPendingRef"] = "EventRef:AsyncCompletedEventHandler:importPending";
			metadata["ImportPendingRef@args"] = "AsyncCompletedEventArgs";
			metadata["ImportCompletedRef"] = "EventRef:AsyncCompletedEventHandler:importCompleted";
			metadata["ImportCompletedRef@args"] = "AsyncCompletedEventArgs";
			metadata["FilterRef"] = "EventRef:ShapeRecordFilterEventHandler:filter";
			metadata["FilterRef@args"] = "ShapeFilterRecordEventArgs";
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ShapeDataSource", delegate() { return new ShapeDataSourceDescription(); });
			context.Register("ShapeDataSource", _metadata);
		}
	}	
}
