/*
 * Builds the string-to-string property table that describes the DateTimeCellInfo type and
 * registers it, with a factory for DateTimeCellInfoDescription, in a TypeDescriptionContext.
 * Register first registers the base cell-info table. It then builds this table once per process
 * and records it on the context, so the same static dictionary is both marked seen and registered.
 */
using System;
using System.Collections.Generic;
using Synetors.Serialization;

namespace Synetors.Controls.Description
{
	public class DateTimeCellInfoDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The table is built only on the first call and is then shared by every context passed
			// in later.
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
			// Base cell-info entries go in first, so any key set below replaces a base value with
			// the same key, because the indexer overwrites.
			CellInfoDescriptionMetadata.FillMetadata(metadata);

			metadata["DateTimeValue"] = "Date";
			metadata["FormatStringOverride"] = "String";
			metadata["FormatSpecifiers"] = "(w:FormatSpecifiers/ObjectArrayTransform,xam:FormatSpecifiers/ObjectArrayTransform,wf:FormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["FormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";

			metadata["FormatOverrideRef"] = "(w:FormatOverride,p:FormatOverride)DataRef";
			metadata["DateTimeFormat"] = "ExportedType:string:DateTimeFormats";
			metadata["DateTimeFormat@names"] = "DateShort;DateLong;TimeShort;TimeLong;DateTimeShort;DateTimeLong";

			metadata["IsOffsetValue"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			CellInfoDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor( "DateTimeCellInfo", () => new DateTimeCellInfoDescription() );
			context.Register("DateTimeCellInfo", _metadata);
		}
	}
}
