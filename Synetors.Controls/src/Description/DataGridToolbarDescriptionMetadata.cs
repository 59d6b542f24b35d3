/*
 * Builds the descriptor table for the data grid toolbar and registers it with a factory for
 * DataGridToolbarDescription under "DataGridToolbar". The table is created lazily, filled once and
 * cached in a static field, so every context shares one dictionary instance. EnsureMetadata marks
 * that instance as seen the first time a context meets it and does nothing more. Register always
 * adds the constructor and the table afterwards. Dependent descriptions such as column chooser and
 * button are registered by DataGridToolbarDescriptionModule, not here.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class DataGridToolbarDescriptionMetadata
    {
        /// <summary>
        /// Shared across contexts once created; FillMetadata writes to it only when it is null.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // The seen check only guards MarkSeen, since no dependent metadata is registered from
            // this class.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        /// <summary>
        /// Entries use the same format as the other metadata tables: an optional parenthesized list
        /// of tag:Name or tag:Name/Transform entries, then a base type such as String or
        /// Number:double.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["TargetGridRef"] = "(w:TargetGrid,p:TargetGrid)DataRef::object";
            metadata["ToolbarTitle"] = "String";
            // The four title font entries map onto a shared title style for some tags and onto
            // separate properties for others.
            metadata["ToolbarTitleFontFamily"] = "(w:ToolbarTitleFontFamily/FontFamilyTransform,s:ToolbarTitleStyle/FontFamilyTransform,xam:ToolbarTitleFontFamily,wf:ToolbarTitleFontFamily,web:toolbarTitleStyle/FontFamilyTransform)String";
            metadata["ToolbarTitleFontSize"] = "(w:ToolbarTitleFontSize,s:ToolbarTitleStyle/FontSizeTransform,xam:ToolbarTitleFontSize,wf:ToolbarTitleFontSize,web:toolbarTitleStyle/FontSizeTransform)Number:double";
            metadata["ToolbarTitleFontStyle"] = "(w:ToolbarTitleFontStyle/FontStyleTransform,p:ToolbarTitleFontStyle/FontStyleTransform,wf:ToolbarTitleTextStyle/FontStyleTransform,s:ToolbarTitleStyle/FontStyleTransform,web:toolbarTitleStyle/FontStyleTransform)String";
            metadata["ToolbarTitleFontWeight"] = "(w:ToolbarTitleFontWeight/FontWeightTransform,p:ToolbarTitleFontWeight/FontWeightTransform,wf:ToolbarTitleTextStyle/FontWeightTransform,s:ToolbarTitleStyle/FontWeightTransform,web:toolbarTitleStyle/FontWeightTransform)String";
            metadata["ToolbarTitleColor"] = "Brush";
            metadata["BackgroundColor"] = "Brush";
            metadata["DialogBackgroundColor"] = "Brush";
            metadata["ColumnChooser"] = "Boolean";
            metadata["ColumnChooserText"] = "String";
            metadata["ColumnChooserTitle"] = "String";
            metadata["ColumnPinning"] = "Boolean";
            metadata["ColumnPinningText"] = "String";
            metadata["ColumnPinningTitle"] = "String";
            // Each border side maps onto a member of one BorderWidth property for the w tag and
            // onto its own property for the p tag.
            metadata["BorderWidthBottom"] = "(w:BorderWidth.Bottom,p:BorderWidthBottom)Number:double";
            metadata["BorderWidthLeft"] = "(w:BorderWidth.Left,p:BorderWidthLeft)Number:double";
            metadata["BorderWidthRight"] = "(w:BorderWidth.Right,p:BorderWidthRight)Number:double";
            metadata["BorderWidthTop"] = "(w:BorderWidth.Top,p:BorderWidthTop)Number:double";
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            // Semicolon-separated names for the Density entry.
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
            // Names accepted for BaseTheme, given the same way as Density's.
            metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Runs on every call, even when the context had already seen the table.
            context.RegisterDescriptionConstructor("DataGridToolbar", () => new DataGridToolbarDescription());
            context.Register("DataGridToolbar", _metadata);
            
			}
	}
}
