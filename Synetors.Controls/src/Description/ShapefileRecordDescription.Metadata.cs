/*
 * Registers ShapefileRecord with a TypeDescriptionContext: a factory for
 * ShapefileRecordDescription and a two-entry map that is built lazily in a static field and shared
 * across contexts. It can be reached directly or through the ShapeFilterRecordEventArgs metadata.
 * Register always adds the constructor and the map, even when EnsureMetadata returns early.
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
	public class ShapefileRecordDescriptionMetadata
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
			// FieldValuesRef is a DataRef entry, and the description stores it as a plain string.
			metadata["FieldValuesRef"] = "(w:FieldValues,p:FieldValues)DataRef";
			metadata["Bounds"] = "Rect";
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ShapefileRecord", delegate() { return new ShapefileRecordDescription(); });
			context.Register("ShapefileRecord", _metadata);
		}
	}	
}
