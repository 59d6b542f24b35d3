/*
 * Registers the TriangulationStatusEventArgs map, which holds only CurrentStatus as an int, and a
 * factory that creates an empty description. No nested types are registered, so EnsureMetadata
 * only builds the map and marks it seen.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class TriangulationStatusEventArgsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// Repeat calls on the same context return here, yet Register still repeats its own two
			// registrations.
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["CurrentStatus"] = "Number:int";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TriangulationStatusEventArgs", () => { return new TriangulationStatusEventArgsDescription(); });
			context.Register("TriangulationStatusEventArgs", _metadata);
		}
	}
}
