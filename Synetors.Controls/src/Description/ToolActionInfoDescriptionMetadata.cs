/*
 * Builds and registers the root table for ToolActionInfo, which the label, number-input and
 * icon-button info tables copy before adding their own keys. It has no base table to chain to, so
 * Register starts directly with EnsureMetadata. Actions holds ToolActionInfo children and
 * ContextBindings holds context-binding infos. For that reason EnsureMetadata registers both
 * element types the first time a context sees this table.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class ToolActionInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionInfoDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			// MarkSeen comes before the nested calls. When Register re-enters EnsureMetadata for
			// this same type, it then stops at the HasMetadata check instead of recursing again.
			context.MarkSeen(_metadata);
			ToolActionInfoDescriptionMetadata.Register(context);
			Synetors.Controls.Description.ToolContextBindingInfoDescriptionMetadata.Register(context);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            // Entry for the marshal-by-value flag, inherited by every info table that copies these
            // entries; the 34 keys here are the starting count for those tables.
            metadata["__marshalByValue"] = "Boolean";
            metadata["ParentId"] = "String";
            metadata["CommandId"] = "String";
            metadata["CommandArgument"] = "String";
            metadata["CommandArgumentValueRef"] = "(w:CommandArgumentValue,p:CommandArgumentValue)DataRef";
            metadata["PaddingLeft"] = "Number:double";
            metadata["PaddingRight"] = "Number:double";
            metadata["PaddingBottom"] = "Number:double";
            metadata["PaddingTop"] = "Number:double";
            metadata["Name"] = "String";
            metadata["Title"] = "String";
            metadata["Subtitle"] = "String";
            metadata["IconName"] = "String";
            metadata["IconCollectionName"] = "String";
            metadata["IconViewBoxLeft"] = "Number:double";
            metadata["IconViewBoxTop"] = "Number:double";
            metadata["IconViewBoxWidth"] = "Number:double";
            metadata["IconViewBoxHeight"] = "Number:double";
            metadata["IconWidth"] = "Number:double";
            metadata["IconHeight"] = "Number:double";
            metadata["IconFill"] = "String";
            metadata["IconStroke"] = "String";
            metadata["IconStrokeWidth"] = "Number:double";
            metadata["SubPanelRowHeight"] = "Number:int";
            metadata["Height"] = "Number:double";
            metadata["IsDisabled"] = "Boolean";
            metadata["IsHighlighted"] = "Boolean";
            metadata["TextColor"] = "String";
            metadata["DisabledTextColor"] = "String";
            metadata["CloseOnExecute"] = "Boolean";
            // Density gets an exported string type, and the companion @names key holds its allowed
            // names separated by semicolons.
            metadata["Density"] = "ExportedType:string:ToolActionInfoDensity";
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            // Array entries name the element description class and then the registered type name.
            metadata["Actions"] = "Array:ToolActionInfoDescription:ToolActionInfo";
            metadata["ContextBindings"] = "Array:ToolContextBindingInfoDescription:ToolContextBindingInfo";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionInfo", () => { return new ToolActionInfoDescription(); });
            context.Register("ToolActionInfo", _metadata);

        }
    }
}
