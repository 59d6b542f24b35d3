/*
 * Builds SectionHeader metadata from the definition base entries plus typed entries for the
 * header's colors, paddings, collapse flag and summary mode. It registers that metadata with a
 * factory under SectionHeader, after the base type is registered.
 */
using System;
using System.Collections.Generic;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	public class SectionHeaderDescriptionMetadata
	{
		#region SectionHeaderDescriptionMetadata
		private static Dictionary<string, string> _metadata;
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
		/// Own entries are written after the base ones through the indexer, so a key that also
		/// exists in the base ends up with this file's type string.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // move inherited metadata in first

			DefinitionBaseDescriptionMetadata.FillMetadata(metadata);

			// chain metadata on base	

			metadata["SelectedBackground"]		= "Brush";
			metadata["ActualSelectedBackground"]		= "Brush";
			metadata["SelectedTextColor"]		= "Brush";
			metadata["ActualSelectedTextColor"]		= "Brush";
			metadata["ExpansionIndicatorIconColor"]		= "Brush";
			metadata["ActualExpansionIndicatorIconColor"]		= "Brush";
			metadata["PaddingLeft"]		= "Number:int";
			metadata["PaddingTop"]		= "Number:int";
			metadata["PaddingRight"]		= "Number:int";
			metadata["PaddingBottom"]		= "Number:int";
			metadata["IsCollapsable"]		= "Boolean";
			metadata["SummaryDisplayMode"]		= "ExportedType:string:GroupSummaryDisplayMode";
			// The names are separated by semicolons, and the list holds five entries.
			metadata["SummaryDisplayMode@names"] = "List;Cells;RowTop;RowBottom;None";
		}
		#endregion

		public static void Register(TypeDescriptionContext context)
		{
			// Registers the base first so that its registration comes before this type's in the
			// context.
			DefinitionBaseDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("SectionHeader", () => new SectionHeaderDescription());
			context.Register("SectionHeader", _metadata);
		}
	}
}
