/*
 * Registers SortIndicatorRenderCompletedEventArgs with a TypeDescriptionContext using a map that
 * stays empty, because FillMetadata adds no entries. The type name and the description factory are
 * still registered, so the context can create a description that has no members beyond Type.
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
	public class SortIndicatorRenderCompletedEventArgsDescriptionMetadata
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

			context.MarkSeen(_metadata);
		}
		/// <summary>
		/// An empty map is still non-null, so EnsureMetadata does not rebuild it on later calls.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("SortIndicatorRenderCompletedEventArgs", delegate() { return new SortIndicatorRenderCompletedEventArgsDescription(); });
			context.Register("SortIndicatorRenderCompletedEventArgs", _metadata);
		}
	}	
}
