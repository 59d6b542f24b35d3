/*
 * Gives a TypeDescriptionContext the metadata for every tool-action property, mapping each
 * property name to a kind string such as Number:double, Brush or ExportedType, with extra @names
 * and @args keys. The dictionary is built once into a static field and shared by all contexts, and
 * the button metadata copies it through FillMetadata. Register builds the dictionary if needed and
 * registers the two event-args metadata types unless the context already has it. It then registers
 * the dictionary under ToolAction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
    public class ToolActionDescriptionMetadata
    {
        /// <summary>
        /// Null until the first EnsureMetadata call and reused afterwards, so every context
        /// receives the same dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ( _metadata == null )
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that already has this dictionary returns here, so the event-args
            // registrations below do not run again when Register is called twice with the same
            // context.
            if ( context.HasMetadata( _metadata ) )
                return;

            context.MarkSeen( _metadata );

            
			// These are the types named by the OnCommandRef@args and PerformedRef@args entries.
			ToolCommandEventArgsDescriptionMetadata.Register( context );
			ToolActionPerformedEventArgsDescriptionMetadata.Register( context );
        }
		
		/// <summary>
		/// Internal so the button metadata can put these entries into its own dictionary first;
		/// keys are set by indexer, so a repeated call overwrites instead of throwing.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Collection kinds give element, collection and item names; Actions holds
            // ToolActionDescription arrays, so actions can nest.
            metadata["ContextBindings"] = "Collection:ToolContextBinding:ToolContextBindingCollection:ToolContextBinding";
            metadata["Actions"] = "Collection:ToolAction:ToolActionCollection:ToolAction";
            metadata["Width"] = "Number:double";
            metadata["Height"] = "Number:double";
            metadata["SubPanelRowHeight"] = "Number:int";
            metadata["ActualSubPanelRowHeight"] = "Number:int";
            metadata["ParentId"] = "String";
            metadata["BeforeId"] = "String";
            metadata["AfterId"] = "String";
            metadata["OverlayId"] = "String";
            metadata["CommandId"] = "String";
            metadata["CommandArgument"] = "String";
            // CommandArgumentValue is typed object in the description, hence the Unknown kind.
            metadata["CommandArgumentValue"] = "Unknown";
            metadata["PaddingLeft"] = "Number:double";
            metadata["ActualPaddingLeft"] = "Number:double";
            metadata["PaddingRight"] = "Number:double";
            metadata["ActualPaddingRight"] = "Number:double";
            metadata["PaddingBottom"] = "Number:double";
            metadata["ActualPaddingBottom"] = "Number:double";
            metadata["PaddingTop"] = "Number:double";
            metadata["ActualPaddingTop"] = "Number:double";
            // Brush kinds back string properties in the description, not brush objects.
            metadata["ActualHoverBackground"] = "Brush";
            metadata["HoverBackground"] = "Brush";
            metadata["ActualBackground"] = "Brush";
            metadata["Background"] = "Brush";
            metadata["ActualTextColor"] = "Brush";
            metadata["TextColor"] = "Brush";
            metadata["ActualSubtitleTextColor"] = "Brush";
            metadata["SubtitleTextColor"] = "Brush";
            metadata["ActualDisabledTextColor"] = "Brush";
            metadata["DisabledTextColor"] = "Brush";
            // Font kinds start with a parenthesized, comma-separated list of prefix:target
            // mappings before the base kind, and a target may be followed by a transform name such
            // as /FontFamilyTransform; these eight font keys and the two event refs are exactly
            // the properties marked NativeProperty.
            metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
            metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
            metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
            metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
            metadata["SubtitleFontFamily"] = "(w:SubtitleFontFamily/FontFamilyTransform,s:SubtitleTextStyle/FontFamilyTransform,xam:SubtitleFontFamily,wf:SubtitleFontFamily,web:subtitleTextStyle/FontFamilyTransform)String";
            metadata["SubtitleFontSize"] = "(w:SubtitleFontSize,s:SubtitleTextStyle/FontSizeTransform,xam:SubtitleFontSize,wf:SubtitleFontSize,web:subtitleTextStyle/FontSizeTransform)Number:double";
            metadata["SubtitleFontStyle"] = "(w:SubtitleFontStyle/FontStyleTransform,p:SubtitleFontStyle/FontStyleTransform,wf:SubtitleTextStyle/FontStyleTransform,s:SubtitleTextStyle/FontStyleTransform,web:subtitleTextStyle/FontStyleTransform)String";
            metadata["SubtitleFontWeight"] = "(w:SubtitleFontWeight/FontWeightTransform,p:SubtitleFontWeight/FontWeightTransform,wf:SubtitleTextStyle/FontWeightTransform,s:SubtitleTextStyle/FontWeightTransform,web:subtitleTextStyle/FontWeightTransform)String";
            metadata["IsDisabled"] = "Boolean";
            metadata["IsHighlighted"] = "Boolean";
            metadata["ActualAccentColor"] = "Brush";
            metadata["AccentColor"] = "Brush";
            // An ExportedType kind names its type after string:, and the matching @names key lists
            // that type's names separated by semicolons, five of them here.
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["ActualDensity"] = "ExportedType:string:ControlDisplayDensity";
            metadata["ActualDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["Name"] = "String";
            metadata["Title"] = "String";
            metadata["Subtitle"] = "String";
            metadata["TitleHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
            metadata["TitleHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
            metadata["IconName"] = "String";
            metadata["IconCollectionName"] = "String";
            metadata["IconViewBoxLeft"] = "Number:double";
            metadata["IconViewBoxTop"] = "Number:double";
            metadata["IconViewBoxWidth"] = "Number:double";
            metadata["IconViewBoxHeight"] = "Number:double";
            metadata["IconFill"] = "Brush";
            metadata["ActualIconFill"] = "Brush";
            // BrushCollection:string matches the string arrays behind IconFillColors and
            // IconStrokeColors.
            metadata["IconFillColors"] = "BrushCollection:string";
            metadata["IconStroke"] = "Brush";
            metadata["ActualIconStroke"] = "Brush";
            metadata["IconStrokeColors"] = "BrushCollection:string";
            metadata["IconStrokeWidth"] = "Number:double";
            metadata["IconWidth"] = "Number:double";
            metadata["ActualIconWidth"] = "Number:double";
            metadata["IconHeight"] = "Number:double";
            metadata["ActualIconHeight"] = "Number:double";
            metadata["Visibility"] = "ExportedType:string:Visibility";
            metadata["Visibility@names"] = "Visible;Collapsed";
            metadata["CloseOnExecute"] = "Boolean";
            metadata["HighlightWidth"] = "Number:double";
            metadata["ActualHighlightWidth"] = "Number:double";
            metadata["HighlightRadius"] = "Number:double";
            metadata["ActualHighlightRadius"] = "Number:double";
            metadata["HighlightColor"] = "Brush";
            metadata["ActualHighlightColor"] = "Brush";
            // EventRef kinds give the handler type and then the event name without the Ref suffix;
            // the @args key names the args type registered in EnsureMetadata.
            metadata["OnCommandRef"] = "EventRef:ToolCommandEventHandler:onCommand";
            metadata["OnCommandRef@args"] = "ToolCommandEventArgs";
            metadata["PerformedRef"] = "EventRef:ToolActionPerformedEventHandler:performed";
            metadata["PerformedRef@args"] = "ToolActionPerformedEventArgs";
        }


        /// <summary>
        /// EnsureMetadata must run first because the static field stays null until it does.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.Register("ToolAction", _metadata);
        }
    }
}
