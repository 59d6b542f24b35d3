/*
 * Builds a name-to-type-string map for SeriesLayerPropertyOverlayValueResolvingEventArgs once per
 * process and hands it to a TypeDescriptionContext together with a factory for the description
 * object. Register calls EnsureMetadata first. EnsureMetadata fills the shared static map on first
 * use and marks it seen on the context, unless the context already has it.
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
	public class SeriesLayerPropertyOverlayValueResolvingEventArgsDescriptionMetadata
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
			// The only member is ValueRef, and it is described with a DataRef type string rather
			// than a plain value type.
			metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("SeriesLayerPropertyOverlayValueResolvingEventArgs", delegate() { return new SeriesLayerPropertyOverlayValueResolvingEventArgsDescription(); });
			context.Register("SeriesLayerPropertyOverlayValueResolvingEventArgs", _metadata);
		}
	}	
}
