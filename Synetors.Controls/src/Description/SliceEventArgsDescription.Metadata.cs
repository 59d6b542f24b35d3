/*
 * Supplies SliceEventArgs metadata and its description factory to a TypeDescriptionContext.
 * EnsureMetadata builds the static four-entry map once and marks it seen on each new context.
 * Register then records both under the name SliceEventArgs.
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
	public class SliceEventArgsDescriptionMetadata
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
			metadata["IsSelected"] = "Boolean";
			metadata["IsExploded"] = "Boolean";
			// Position is typed PixelPoint here, while the description property holds a
			// PointDescription.
			metadata["Position"] = "PixelPoint";
			// OriginalEventRef uses a DataRef type string and is kept as a plain string on the
			// description.
			metadata["OriginalEventRef"] = "(w:OriginalEvent,p:OriginalEvent)DataRef";
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("SliceEventArgs", delegate() { return new SliceEventArgsDescription(); });
			context.Register("SliceEventArgs", _metadata);
		}
	}	
}
