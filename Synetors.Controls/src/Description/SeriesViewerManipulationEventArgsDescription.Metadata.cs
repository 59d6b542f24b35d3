/*
 * Registers SeriesViewerManipulationEventArgs with a TypeDescriptionContext: a factory that
 * creates SeriesViewerManipulationEventArgsDescription and a map of five member types. The map is
 * static. It is filled on the first EnsureMetadata call and then shared by all contexts.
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
	public class SeriesViewerManipulationEventArgsDescriptionMetadata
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
			metadata["IsZoomPan"] = "Boolean";
			metadata["IsDragZoom"] = "Boolean";
			metadata["IsDragSelect"] = "Boolean";
			// DragSelectRectangle is listed as Rect, and the matching description property holds a
			// RectDescription.
			metadata["DragSelectRectangle"] = "Rect";
			metadata["IsDragSelectCancelled"] = "Boolean";
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// The constructor and the map are registered on every call, even when EnsureMetadata
			// found the map already present on the context.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("SeriesViewerManipulationEventArgs", delegate() { return new SeriesViewerManipulationEventArgsDescription(); });
			context.Register("SeriesViewerManipulationEventArgs", _metadata);
		}
	}	
}
