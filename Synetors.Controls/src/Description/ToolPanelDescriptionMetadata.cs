/*
 * Builds the ToolPanel property map and registers it with a TypeDescriptionContext, together with
 * the descriptions of the argument types its events carry. Register calls EnsureMetadata, which
 * fills one static dictionary on first use. Only when the context does not yet report that
 * dictionary does it mark it seen and register the ToolPanelContentRefreshedEventArgs and
 * ToolCommandEventArgs descriptions. Register then adds a constructor delegate that creates
 * ToolPanelDescription and the dictionary, both under the name ToolPanel. FillMetadata maps each
 * property name to a type string, and some entries have companion keys ending in @names or @args.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    
    
    
    
    public class ToolPanelDescriptionMetadata
    {
        
        /// <summary>
        /// Created once and shared by every context passed to Register; later calls reuse the
        /// filled instance rather than rebuilding it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // When HasMetadata is true, the method returns early. This skips MarkSeen and also the
            // two nested event-args registrations below. Register itself still re-registers
            // ToolPanel afterwards.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Registers the two description types named by the @args keys of ContentRefreshedRef
            // and OnCommandRef.
            Synetors.Controls.Description.ToolPanelContentRefreshedEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.ToolCommandEventArgsDescriptionMetadata.Register(context);
        }
        
        
        /// <summary>
        /// Writes through the indexer, which overwrites an existing key instead of throwing, so a
        /// repeated key keeps its last value. Keyed lookups do not depend on insertion order, so
        /// pairs such as ActualAccentColor and AccentColor can appear in either order.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Actions is the only Collection entry; its type string names ToolAction and
            // ToolActionCollection.
            metadata["Actions"] = "Collection:ToolAction:ToolActionCollection:ToolAction";
            metadata["ShowOnHover"] = "Boolean";
            metadata["ShowTooltipOnHover"] = "Boolean";
            // DropdownClickBuffer is declared Number:int and, unlike DropdownDelay further down,
            // has no Actual counterpart.
            metadata["DropdownClickBuffer"] = "Number:int";
            metadata["StopPropagation"] = "Boolean";
            // Each font entry is one string split across concatenated literals; the breaks fall
            // inside words and do not change the value. The Cell, Subtitle and GroupHeader groups
            // each declare family, size, style and weight, twelve entries in all. Only the size
            // entries end in Number:double; the rest end in String.
            metadata["CellFontFamily"] = "(w:CellFontFamily/FontFamilyTransform,s:CellTextStyle/FontFamilyTransform,xam:Cell" +
                "FontFamily,wf:CellFontFamily,web:cellTextStyle/FontFamilyTransform)String";
            metadata["CellFontSize"] = "(w:CellFontSize,s:CellTextStyle/FontSizeTransform,xam:CellFontSize,wf:CellFontSize," +
                "web:cellTextStyle/FontSizeTransform)Number:double";
            metadata["CellFontStyle"] = "(w:CellFontStyle/FontStyleTransform,p:CellFontStyle/FontStyleTransform,wf:CellTextSty" +
                "le/FontStyleTransform,s:CellTextStyle/FontStyleTransform,web:cellTextStyle/FontStyleTransform" +
                ")String";
            metadata["CellFontWeight"] = "(w:CellFontWeight/FontWeightTransform,p:CellFontWeight/FontWeightTransform,wf:CellTe" +
                "xtStyle/FontWeightTransform,s:CellTextStyle/FontWeightTransform,web:cellTextStyle/Font" +
                "WeightTransform)String";
            metadata["SubtitleFontFamily"] = "(w:SubtitleFontFamily/FontFamilyTransform,s:SubtitleTextStyle/FontFamilyTransfor" +
                "m,xam:SubtitleFontFamily,wf:SubtitleFontFamily,web:subtitleTextStyle/FontFamilyTransf" +
                "orm)String";
            metadata["SubtitleFontSize"] = "(w:SubtitleFontSize,s:SubtitleTextStyle/FontSizeTransform,xam:SubtitleFontSize,wf:S" +
                "ubtitleFontSize,web:subtitleTextStyle/FontSizeTransform)Number:double";
            metadata["SubtitleFontStyle"] = "(w:SubtitleFontStyle/FontStyleTransform,p:SubtitleFontStyle/FontStyleTransform,wf:S" +
                "ubtitleTextStyle/FontStyleTransform,s:SubtitleTextStyle/FontStyleTransform,web:subti" +
                "tleTextStyle/FontStyleTransform)String";
            metadata["SubtitleFontWeight"] = "(w:SubtitleFontWeight/FontWeightTransform,p:SubtitleFontWeight/FontWeightTransfor" +
                "m,wf:SubtitleTextStyle/FontWeightTransform,s:SubtitleTextStyle/FontWeightTransform,w" +
                "eb:subtitleTextStyle/FontWeightTransform)String";
            metadata["GroupHeaderFontFamily"] = "(w:GroupHeaderFontFamily/FontFamilyTransform,s:GroupHeaderTextStyle/FontFamilyT" +
                "ransform,xam:GroupHeaderFontFamily,wf:GroupHeaderFontFamily,web:groupHeaderTextStyle" +
                "/FontFamilyTransform)String";
            metadata["GroupHeaderFontSize"] = "(w:GroupHeaderFontSize,s:GroupHeaderTextStyle/FontSizeTransform,xam:GroupHeaderFo" +
                "ntSize,wf:GroupHeaderFontSize,web:groupHeaderTextStyle/FontSizeTransform)Number:doub" +
                "le";
            metadata["GroupHeaderFontStyle"] = "(w:GroupHeaderFontStyle/FontStyleTransform,p:GroupHeaderFontStyle/FontStyleTrans" +
                "form,wf:GroupHeaderTextStyle/FontStyleTransform,s:GroupHeaderTextStyle/FontStyleTra" +
                "nsform,web:groupHeaderTextStyle/FontStyleTransform)String";
            metadata["GroupHeaderFontWeight"] = "(w:GroupHeaderFontWeight/FontWeightTransform,p:GroupHeaderFontWeight/FontWeight" +
                "Transform,wf:GroupHeaderTextStyle/FontWeightTransform,s:GroupHeaderTextStyle/FontWei" +
                "ghtTransform,web:groupHeaderTextStyle/FontWeightTransform)String";
            // Every ExportedType entry in this map is followed by a matching @names key, whose
            // value lists the allowed names separated by semicolons. The other five are Density,
            // ActualDensity, Orientation, ScrollbarStyle and NestedActionMode.
            metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
            metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;Reveal" +
                "Dark";
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            // ActualDensity reuses the ControlDisplayDensity type and the same five names as
            // Density.
            metadata["ActualDensity"] = "ExportedType:string:ControlDisplayDensity";
            metadata["ActualDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            // Most appearance settings from here on come in pairs, a plain key and one prefixed
            // Actual, both given the same type string.
            metadata["BackgroundColor"] = "Brush";
            metadata["ActualBackgroundColor"] = "Brush";
            metadata["SubmenuBackgroundColor"] = "Brush";
            metadata["ActualSubmenuBackgroundColor"] = "Brush";
            metadata["GroupHeaderBackgroundColor"] = "Brush";
            metadata["ActualGroupHeaderBackgroundColor"] = "Brush";
            metadata["SeparatorBackgroundColor"] = "Brush";
            metadata["ActualSeparatorBackgroundColor"] = "Brush";
            metadata["GroupHeaderSeparatorBackgroundColor"] = "Brush";
            metadata["ActualGroupHeaderSeparatorBackgroundColor"] = "Brush";
            metadata["HoverBackgroundColor"] = "Brush";
            metadata["ActualHoverBackgroundColor"] = "Brush";
            metadata["TextColor"] = "Brush";
            metadata["ActualTextColor"] = "Brush";
            // Here the Actual key is listed before its plain key, which has no effect on lookups.
            metadata["ActualSubtitleTextColor"] = "Brush";
            metadata["SubtitleTextColor"] = "Brush";
            metadata["DisabledTextColor"] = "Brush";
            metadata["ActualDisabledTextColor"] = "Brush";
            metadata["GroupHeaderTextColor"] = "Brush";
            metadata["ActualGroupHeaderTextColor"] = "Brush";
            metadata["GroupHeaderSubtitleTextColor"] = "Brush";
            metadata["ActualGroupHeaderSubtitleTextColor"] = "Brush";
            metadata["ToolTipTextColor"] = "Brush";
            metadata["ActualToolTipTextColor"] = "Brush";
            metadata["ToolTipBackgroundColor"] = "Brush";
            metadata["ActualToolTipBackgroundColor"] = "Brush";
            metadata["ToolTipCornerRadius"] = "Number:double";
            metadata["ActualToolTipCornerRadius"] = "Number:double";
            metadata["ToolTipElevation"] = "Number:double";
            metadata["ActualToolTipElevation"] = "Number:double";
            metadata["IconFill"] = "Brush";
            metadata["ActualIconFill"] = "Brush";
            metadata["IconStroke"] = "Brush";
            metadata["ActualIconStroke"] = "Brush";
            metadata["SeparatorVerticalPaddingLeft"] = "Number:double";
            metadata["ActualSeparatorVerticalPaddingLeft"] = "Number:double";
            metadata["SeparatorVerticalPaddingRight"] = "Number:double";
            metadata["ActualSeparatorVerticalPaddingRight"] = "Number:double";
            metadata["SeparatorVerticalPaddingTop"] = "Number:double";
            metadata["ActualSeparatorVerticalPaddingTop"] = "Number:double";
            metadata["SeparatorVerticalPaddingBottom"] = "Number:double";
            metadata["ActualSeparatorVerticalPaddingBottom"] = "Number:double";
            metadata["SeparatorHorizontalPaddingLeft"] = "Number:double";
            metadata["ActualSeparatorHorizontalPaddingLeft"] = "Number:double";
            metadata["SeparatorHorizontalPaddingRight"] = "Number:double";
            metadata["ActualSeparatorHorizontalPaddingRight"] = "Number:double";
            metadata["SeparatorHorizontalPaddingTop"] = "Number:double";
            metadata["ActualSeparatorHorizontalPaddingTop"] = "Number:double";
            metadata["SeparatorHorizontalPaddingBottom"] = "Number:double";
            metadata["ActualSeparatorHorizontalPaddingBottom"] = "Number:double";
            // Orientation lists three names, the last being HorizontalWrapped.
            metadata["Orientation"] = "ExportedType:string:ToolPanelOrientation";
            metadata["Orientation@names"] = "Vertical;Horizontal;HorizontalWrapped";
            // RowHeight and SubPanelRowHeight are Number:int with no Actual pair, while the
            // highlight sizes that follow are Number:double and do have one.
            metadata["RowHeight"] = "Number:int";
            metadata["SubPanelRowHeight"] = "Number:int";
            metadata["HighlightWidth"] = "Number:double";
            metadata["ActualHighlightWidth"] = "Number:double";
            metadata["HighlightRadius"] = "Number:double";
            metadata["ActualHighlightRadius"] = "Number:double";
            metadata["HighlightColor"] = "Brush";
            metadata["ActualHighlightColor"] = "Brush";
            metadata["ActualAccentColor"] = "Brush";
            metadata["AccentColor"] = "Brush";
            metadata["MenuArrowStroke"] = "Brush";
            metadata["ActualMenuArrowStroke"] = "Brush";
            metadata["UncheckedBackgroundColor"] = "Brush";
            metadata["ActualUncheckedBackgroundColor"] = "Brush";
            metadata["CheckedBackgroundColor"] = "Brush";
            metadata["ActualCheckedBackgroundColor"] = "Brush";
            metadata["UncheckedBorderColor"] = "Brush";
            metadata["ActualUncheckedBorderColor"] = "Brush";
            metadata["CheckedBorderColor"] = "Brush";
            metadata["ActualCheckedBorderColor"] = "Brush";
            metadata["DropdownDelay"] = "Number:int";
            metadata["ActualDropdownDelay"] = "Number:int";
            metadata["ScrollbarStyle"] = "ExportedType:string:ScrollbarStyle";
            metadata["ScrollbarStyle@names"] = "Default;Fading;Thin;Hidden";
            // The three checkbox-list scrollbar brushes and ItemSpacing have no Actual
            // counterpart.
            metadata["CheckboxListScrollbarBackground"] = "Brush";
            metadata["CheckboxListScrollbarHoverBackground"] = "Brush";
            metadata["CheckboxListScrollbarActiveBackground"] = "Brush";
            metadata["ItemSpacing"] = "Number:double";
            metadata["NestedActionMode"] = "ExportedType:string:NestedActionMode";
            // Only one name, Replace, is listed for NestedActionMode.
            metadata["NestedActionMode@names"] = "Replace";
            // Event entries are typed EventRef followed by a handler type and a lower-camel name.
            // The companion @args key names the event-args type, which EnsureMetadata registers
            // with the context.
            metadata["ContentRefreshedRef"] = "EventRef:ToolPanelContentRefreshedEventHandler:contentRefreshed";
            metadata["ContentRefreshedRef@args"] = "ToolPanelContentRefreshedEventArgs";
            metadata["OnCommandRef"] = "EventRef:ToolCommandEventHandler:onCommand";
            metadata["OnCommandRef@args"] = "ToolCommandEventArgs";
        }
        
        /// <summary>
        /// EnsureMetadata must run first so the dictionary is filled before context.Register
        /// receives it; without that call, _metadata would still be null on the first Register.
        /// </summary>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolPanel", delegate()
            {
                return new ToolPanelDescription();
            });
            // The same static dictionary instance is passed on every call, so all contexts that
            // register ToolPanel receive one shared map.
            context.Register("ToolPanel", _metadata);
        }
    }
}
