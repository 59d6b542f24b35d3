/*
 * Builds SectionHeaderCellInfo metadata from the cell info base entries plus the two resolved text
 * fields and the summary display mode. It then registers that metadata with a factory, after the
 * cell info base type is registered.
 */
using System;
using System.Collections.Generic;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	public class SectionHeaderCellInfoDescriptionMetadata
	{
		#region SectionHeaderCellInfoDescriptionMetadata
		private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}

			// A later call with a context that already has this dictionary returns before
			// MarkSeen.
			if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // move inherited metadata in first

			CellInfoDescriptionMetadata.FillMetadata(metadata);

			// chain metadata on base	

			metadata["ResolvedText"] = "String";
			metadata["ResolvedSummaryText"] = "String";
			// Uses the same type string and name list as SectionHeader's SummaryDisplayMode, so
			// both entries describe one exported type and must be changed together.
			metadata["SummaryDisplayMode"] = "ExportedType:string:GroupSummaryDisplayMode";
			metadata["SummaryDisplayMode@names"] = "List;Cells;RowTop;RowBottom;None";
		}
		#endregion

		public static void Register(TypeDescriptionContext context)
		{
			CellInfoDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SectionHeaderCellInfo", () => new SectionHeaderCellInfoDescription());
			context.Register("SectionHeaderCellInfo", _metadata);
		}
	}
}
