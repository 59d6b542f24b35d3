/*
 * Builds and registers the property metadata for "ToolActionMenuBase". One static dictionary holds
 * the inherited tool action entries plus an "Actions" entry. It is filled on first use and then
 * passed to each context's Register call.
 */
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Synetors.Controls.Description
{
	public class ToolActionMenuBaseDescriptionMetadata
	{
		static ToolActionMenuBaseDescriptionMetadata()
		{
		}
		static Dictionary<string, string> _metadata;


		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if ( context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Base entries go in first, so the "Actions" line below overwrites any base key with
			// the same name.
			ToolActionDescriptionMetadata.FillMetadata(metadata);
			metadata["Actions"] = "Collection:ToolAction:ToolActionCollection:ToolAction";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.Register("ToolActionMenuBase", _metadata);
		}
	}
}
