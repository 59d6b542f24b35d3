/*
 * Builds the ToolActionCheckboxList property table on top of the ToolActionDescription entries. It
 * registers the table, with a factory for ToolActionCheckboxListDescription, under the
 * ToolActionCheckboxList name. The table lives in a static field built on the first EnsureMetadata
 * call and is then reused for every context.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class ToolActionCheckboxListDescriptionMetadata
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
			ToolActionDescriptionMetadata.FillMetadata(metadata);
			// Parenthesized prefix mappings come before the DataRef type. The same string appears
			// in the list info and combo metadata.
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
			metadata["SelectedMemberPath"] = "String";
			metadata["ShowSelectAll"] = "Boolean";
			metadata["DataMemberPath"] = "String";
			metadata["PrimaryKey"] = "Array:string";
			// A colon-separated descriptor for the SelectedKeys array. Keep it exactly as written.
			metadata["SelectedKeys"] = "Collection:LayoutPrimaryKeyValue:LayoutSelectedKeysCollection:LayoutPrimaryKeyValue";
			metadata["IndexType"] = "ExportedType:string:ToolActionCheckboxListIndexType";
			// An extra key rather than a property. It lists the names for IndexType separated by
			// semicolons, so Selected;DeSelected holds two names.
			metadata["IndexType@names"] = "Selected;DeSelected";
			metadata["UncheckedBackgroundColor"] = "Brush";
			metadata["ActualUncheckedBackgroundColor"] = "Brush";
			metadata["CheckedBackgroundColor"] = "Brush";
			metadata["ActualCheckedBackgroundColor"] = "Brush";
			metadata["UncheckedBorderColor"] = "Brush";
			metadata["ActualUncheckedBorderColor"] = "Brush";
			metadata["CheckedBorderColor"] = "Brush";
			metadata["ActualCheckedBorderColor"] = "Brush";
        }

        public static void Register(TypeDescriptionContext context)
        {
			ToolActionDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionCheckboxList",
				() => { return new ToolActionCheckboxListDescription(); });
			context.Register("ToolActionCheckboxList", _metadata);
		}
        public ToolActionCheckboxListDescriptionMetadata() {}
    }    
}
