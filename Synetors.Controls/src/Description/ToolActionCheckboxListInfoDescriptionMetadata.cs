/*
 * Registers the ToolActionCheckboxListInfo description with a context. It chains the info base
 * registration, then builds the static table once from the info base entries plus five binding
 * entries. It then registers a constructor for ToolActionCheckboxListInfoDescription, and finally
 * the table. These five keys match the list metadata entries of the same name, including the
 * DataRef mapping for DataSourceRef.
 */
using System;
using System.Collections.Generic;


using Synetors.Controls;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for ToolActionCheckboxListInfoDescription
    /// </summary>
    public class ToolActionCheckboxListInfoDescriptionMetadata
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
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
			metadata["DataMemberPath"] = "String";
			metadata["SelectedMemberPath"] = "String";
			metadata["ShowSelectAll"] = "Boolean";
			metadata["PrimaryKey"] = "Array:string";
        }

        public static void Register(TypeDescriptionContext context)
        {
			ToolActionInfoDescriptionMetadata.Register(context);

			// Runs before context.Register so that _metadata is filled; without it, the first
			// registration would pass null.
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionCheckboxListInfo",
				() => { return new ToolActionCheckboxListInfoDescription(); });
			context.Register("ToolActionCheckboxListInfo", _metadata);
		}
        public ToolActionCheckboxListInfoDescriptionMetadata() {}
    }    
}
