/*
 * Builds the metadata for SeriesViewerSelectedSeriesItemsChangingEventArgs by extending the
 * Changed event args metadata, in line with the description class hierarchy. Register registers
 * the Changed type with the same context first and this type second, so the base type is always
 * registered before the derived one.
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
	public class SeriesViewerSelectedSeriesItemsChangingEventArgsDescriptionMetadata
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
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base entries are copied first, so this map holds OldItems, NewItems and
			// CurrentItems plus Cancel. Any entry added here under a base key would overwrite the
			// base value.
			SeriesViewerSelectedSeriesItemsChangedEventArgsDescriptionMetadata.FillMetadata(metadata);
			metadata["Cancel"] = "Boolean";
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			SeriesViewerSelectedSeriesItemsChangedEventArgsDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("SeriesViewerSelectedSeriesItemsChangingEventArgs", delegate() { return new SeriesViewerSelectedSeriesItemsChangingEventArgsDescription(); });
			context.Register("SeriesViewerSelectedSeriesItemsChangingEventArgs", _metadata);
		}
	}	
}
