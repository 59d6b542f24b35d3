/*
 * Registers ToolActionRadioGroup metadata. The static dictionary combines the ToolAction base
 * entries with selected-font and selected-text-color entries. Register passes the ToolAction base
 * type to the context first. It then builds or reuses the dictionary, and finally registers a
 * ToolActionRadioGroupDescription factory and the dictionary under "ToolActionRadioGroup". The
 * four font properties carry a NativeProperty attribute on the description class, and here each
 * maps to a structured string rather than a bare type name.
 */
#pragma warning disable
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Xml.Serialization;
using Synetors.Controls.Description;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
    #pragma warning disable 1591

    public class ToolActionRadioGroupDescriptionMetadata
    {
        /// <summary>
        /// Built on the first Register call and reused for every later context.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // An early return only skips MarkSeen. Register still registers the factory and the
            // dictionary afterwards.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries are copied in first, so the font and color keys below overwrite any
            // base key that shares a name.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
            // Each font value is a parenthesized, comma-separated list of prefix:target pairs,
            // some with a /transform suffix, followed by the type token. Here the type token is
            // String.
            metadata["SelectedFontFamily"] = "(w:SelectedFontFamily/FontFamilyTransform,s:SelectedTextStyle/FontFamilyTransform,xam:SelectedFontFamily,wf:SelectedFontFamily,web:selectedTextStyle/FontFamilyTransform)String";
            // This value has the same shape as the one above but ends in Number:double, matching
            // the double SelectedFontSize property.
            metadata["SelectedFontSize"] = "(w:SelectedFontSize,s:SelectedTextStyle/FontSizeTransform,xam:SelectedFontSize,wf:SelectedFontSize,web:selectedTextStyle/FontSizeTransform)Number:double";
            // The style and weight lists use a p: pair where the family and size lists use xam:.
            // Their wf: pair points to SelectedTextStyle rather than to a property of their own
            // name.
            metadata["SelectedFontStyle"] = "(w:SelectedFontStyle/FontStyleTransform,p:SelectedFontStyle/FontStyleTransform,wf:SelectedTextStyle/FontStyleTransform,s:SelectedTextStyle/FontStyleTransform,web:selectedTextStyle/FontStyleTransform)String";
            metadata["SelectedFontWeight"] = "(w:SelectedFontWeight/FontWeightTransform,p:SelectedFontWeight/FontWeightTransform,wf:SelectedTextStyle/FontWeightTransform,s:SelectedTextStyle/FontWeightTransform,web:selectedTextStyle/FontWeightTransform)String";
            // Both text color keys are Brush here, while
            // ToolActionRadioGroupInfoDescriptionMetadata types SelectedTextColor as String.
            metadata["SelectedTextColor"] = "Brush";
            metadata["ActualSelectedTextColor"] = "Brush";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ToolActionRadioGroup", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionRadioGroupDescription();
                });
            context.Register("ToolActionRadioGroup", _metadata);
        }
    }
}
#pragma warning restore 1591
