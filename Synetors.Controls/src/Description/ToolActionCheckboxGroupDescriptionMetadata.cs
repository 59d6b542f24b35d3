/*
 * Builds and registers the property table for ToolActionCheckboxGroup descriptions. FillMetadata
 * starts from the base tool action entries and adds the selected-text entries. EnsureMetadata
 * builds the static table once and marks it seen on a context. Register runs the base
 * registration, that setup, the constructor registration and the table registration, in that
 * order.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class ToolActionCheckboxGroupDescriptionMetadata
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
			// Runs first so that the group's own entries, written with the indexer, replace any
			// base entry that has the same key.
			ToolActionDescriptionMetadata.FillMetadata(metadata);
			// Each font entry holds a parenthesized, comma-separated list of prefix:path mappings,
			// some with a /Transform suffix, before the trailing String or Number:double. Keep
			// these strings exactly as written.
			metadata["SelectedFontFamily"] = "(w:SelectedFontFamily/FontFamilyTransform,s:SelectedTextStyle/FontFamilyTransform,xam:SelectedFontFamily,wf:SelectedFontFamily,web:selectedTextStyle/FontFamilyTransform)String";
			metadata["SelectedFontSize"] = "(w:SelectedFontSize,s:SelectedTextStyle/FontSizeTransform,xam:SelectedFontSize,wf:SelectedFontSize,web:selectedTextStyle/FontSizeTransform)Number:double";
			metadata["SelectedFontStyle"] = "(w:SelectedFontStyle/FontStyleTransform,p:SelectedFontStyle/FontStyleTransform,wf:SelectedTextStyle/FontStyleTransform,s:SelectedTextStyle/FontStyleTransform,web:selectedTextStyle/FontStyleTransform)String";
			metadata["SelectedFontWeight"] = "(w:SelectedFontWeight/FontWeightTransform,p:SelectedFontWeight/FontWeightTransform,wf:SelectedTextStyle/FontWeightTransform,s:SelectedTextStyle/FontWeightTransform,web:selectedTextStyle/FontWeightTransform)String";
			metadata["SelectedTextColor"] = "Brush";
			metadata["ActualSelectedTextColor"] = "Brush";
        }

        public static void Register(TypeDescriptionContext context)
        {
			ToolActionDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionCheckboxGroup",
				() => { return new ToolActionCheckboxGroupDescription(); });
			context.Register("ToolActionCheckboxGroup", _metadata);
		}
        public ToolActionCheckboxGroupDescriptionMetadata() {}
    }    
}
