/*
 * Builds, once per process, a static table mapping each MultiColumnComboBox property name to a
 * type string. It registers that table with a TypeDescriptionContext together with a factory for
 * MultiColumnComboBoxDescription. Register first calls EnsureMetadata. On first use,
 * EnsureMetadata fills the shared dictionary through FillMetadata, which ends by calling
 * RegisterOtherMetadata. Unless the context already reports the dictionary, EnsureMetadata then
 * marks it seen and registers the event-args types the table refers to. Register then adds the
 * constructor and the table under the same name, and because the dictionary is static every
 * context receives the same instance.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    #pragma warning disable 1998 // Asynchronous method lacks await operators.
    #pragma warning disable 1591 // Missing XML comment.

public class MultiColumnComboBoxDescriptionMetadata {
    /// <summary>
    /// Null until the first EnsureMetadata call; afterwards the one filled instance is handed to
    /// every context, so any change made to it is seen by all of them.
    /// </summary>
    static private Dictionary<string, string> _metadata;
    /// <summary>
    /// Runs last inside FillMetadata, so a key written here replaces an earlier entry of the same
    /// name; the dictionary indexer overwrites a repeated key rather than throwing.
    /// </summary>
    static private void RegisterOtherMetadata(Dictionary<string, string> metadata) {
        metadata["DefaultColumnWidth"] = "Number:double";
    }

    /// <summary>
    /// Makes sure the table exists, and registers the event-args dependencies only on the first
    /// call for a given context that gets past the HasMetadata check.
    /// </summary>
    static private void EnsureMetadata(TypeDescriptionContext context) {
        if (_metadata == null) {
            _metadata = new Dictionary<string, string>();
            FillMetadata(_metadata);
        }

        // The early return skips only the dependency registrations below; Register still adds the
        // constructor and the table every time it is called.
        if (context.HasMetadata(_metadata)) {
            return;
        }

        // MarkSeen runs before the dependent Register calls, so a call that leads back here with
        // the same context returns at the check above instead of repeating the work.
        context.MarkSeen(_metadata);
        // These six types are exactly the ones named by the "@args" entries in the table, so every
        // EventRef with an args entry has its argument type registered in the same context.
        GotFocusEventArgsDescriptionMetadata.Register(context);
        LostFocusEventArgsDescriptionMetadata.Register(context);
        MultiColumnComboBoxTextChangedEventArgsDescriptionMetadata.Register(context);
        MultiColumnComboBoxValueChangedEventArgsDescriptionMetadata.Register(context);
        KeyEventArgsDescriptionMetadata.Register(context);
        InputChangeEventArgsDescriptionMetadata.Register(context);
    }

    internal static void FillMetadata(Dictionary<string, string> metadata) {
        metadata["ShowClearButton"] = "Boolean";
        metadata["Fields"] = "Array:string";
        metadata["BackgroundColor"] = "Brush";
        metadata["ActualBackgroundColor"] = "Brush";
        metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
        // The "@names" companion holds the semicolon-separated names for the ExportedType entry
        // just above it; the Actual variant repeats the same list, and the two must be kept in
        // step.
        metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
        metadata["ActualBaseTheme"] = "ExportedType:string:BaseControlTheme";
        metadata["ActualBaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
        metadata["BorderColor"] = "Brush";
        metadata["ActualBorderColor"] = "Brush";
        metadata["BorderWidth"] = "Number:double";
        metadata["ActualBorderWidth"] = "Number:double";
        metadata["ColumnHeadersVisible"] = "Boolean";
        // Flattened entries: the key is a single scalar, while the prefix pairs it with other
        // names, for example ContentPaddingBottom is paired with ContentPadding.Bottom under the w
        // tag.
        metadata["ContentPaddingBottom"] = "(w:ContentPadding.Bottom,p:ContentPaddingBottom)Number:double";
        metadata["ContentPaddingLeft"] = "(w:ContentPadding.Left,p:ContentPaddingLeft)Number:double";
        metadata["ContentPaddingRight"] = "(w:ContentPadding.Right,p:ContentPaddingRight)Number:double";
        metadata["ContentPaddingTop"] = "(w:ContentPadding.Top,p:ContentPaddingTop)Number:double";
        metadata["ActualContentPaddingBottom"] = "(w:ActualContentPadding.Bottom,p:ActualContentPaddingBottom)Number:double";
        metadata["ActualContentPaddingLeft"] = "(w:ActualContentPadding.Left,p:ActualContentPaddingLeft)Number:double";
        metadata["ActualContentPaddingRight"] = "(w:ActualContentPadding.Right,p:ActualContentPaddingRight)Number:double";
        metadata["ActualContentPaddingTop"] = "(w:ActualContentPadding.Top,p:ActualContentPaddingTop)Number:double";
        metadata["CornerRadiusBottomRight"] = "(w:CornerRadius.BottomRight,p:CornerRadiusBottomRight)Number:double";
        metadata["CornerRadiusBottomLeft"] = "(w:CornerRadius.BottomLeft,p:CornerRadiusBottomLeft)Number:double";
        metadata["CornerRadiusTopLeft"] = "(w:CornerRadius.TopLeft,p:CornerRadiusTopLeft)Number:double";
        metadata["CornerRadiusTopRight"] = "(w:CornerRadius.TopRight,p:CornerRadiusTopRight)Number:double";
        metadata["ActualCornerRadiusBottomRight"] = "(w:ActualCornerRadius.BottomRight,p:ActualCornerRadiusBottomRight)Number:double";
        metadata["ActualCornerRadiusBottomLeft"] = "(w:ActualCornerRadius.BottomLeft,p:ActualCornerRadiusBottomLeft)Number:double";
        metadata["ActualCornerRadiusTopLeft"] = "(w:ActualCornerRadius.TopLeft,p:ActualCornerRadiusTopLeft)Number:double";
        metadata["ActualCornerRadiusTopRight"] = "(w:ActualCornerRadius.TopRight,p:ActualCornerRadiusTopRight)Number:double";
        metadata["DataSourceDesiredProperties"] = "Array:string";
        metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
        metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
        metadata["ActualDensity"] = "ExportedType:string:ControlDisplayDensity";
        metadata["ActualDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
        metadata["DropDownButtonVisible"] = "Boolean";
        metadata["FocusBorderColor"] = "Brush";
        metadata["ActualFocusBorderColor"] = "Brush";
        metadata["FocusBorderWidth"] = "Number:double";
        metadata["ActualFocusBorderWidth"] = "Number:double";
        metadata["FocusUnderlineColor"] = "Brush";
        metadata["ActualFocusUnderlineColor"] = "Brush";
        metadata["FocusUnderlineOpacity"] = "Number:double";
        metadata["ActualFocusUnderlineOpacity"] = "Number:double";
        metadata["FocusUnderlineRippleOpacity"] = "Number:double";
        metadata["ActualFocusUnderlineRippleOpacity"] = "Number:double";
        metadata["HoverUnderlineColor"] = "Brush";
        metadata["ActualHoverUnderlineColor"] = "Brush";
        metadata["HoverUnderlineOpacity"] = "Number:double";
        metadata["ActualHoverUnderlineOpacity"] = "Number:double";
        metadata["HoverUnderlineWidth"] = "Number:double";
        metadata["ActualHoverUnderlineWidth"] = "Number:double";
        // The only DataRef entry; its key differs from the names in its prefix, which all read
        // ItemsSource.
        metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
        metadata["Label"] = "String";
        metadata["LabelTextColor"] = "Brush";
        metadata["ActualLabelTextColor"] = "Brush";
        // Font entries map one key to several tagged paths; some go through a style object plus a
        // named transform (LabelTextStyle/FontFamilyTransform), while others name the property
        // directly.
        metadata["LabelFontFamily"] = "(w:LabelFontFamily/FontFamilyTransform,s:LabelTextStyle/FontFamilyTransform,xam:LabelFontFamily,wf:LabelFontFamily,web:labelTextStyle/FontFamilyTransform)String";
        metadata["LabelFontSize"] = "(w:LabelFontSize,s:LabelTextStyle/FontSizeTransform,xam:LabelFontSize,wf:LabelFontSize,web:labelTextStyle/FontSizeTransform)Number:double";
        metadata["LabelFontStyle"] = "(w:LabelFontStyle/FontStyleTransform,p:LabelFontStyle/FontStyleTransform,wf:LabelTextStyle/FontStyleTransform,s:LabelTextStyle/FontStyleTransform,web:labelTextStyle/FontStyleTransform)String";
        metadata["LabelFontWeight"] = "(w:LabelFontWeight/FontWeightTransform,p:LabelFontWeight/FontWeightTransform,wf:LabelTextStyle/FontWeightTransform,s:LabelTextStyle/FontWeightTransform,web:labelTextStyle/FontWeightTransform)String";
        metadata["ActualLabelVisible"] = "Boolean";
        metadata["NoMatchesFoundLabel"] = "String";
        metadata["ActualNoMatchesFoundLabel"] = "String";
        metadata["NoMatchesFoundLabelBackgroundColor"] = "Brush";
        metadata["ActualNoMatchesFoundLabelBackgroundColor"] = "Brush";
        metadata["NoMatchesFoundLabelTextColor"] = "Brush";
        metadata["ActualNoMatchesFoundLabelTextColor"] = "Brush";
        metadata["NoMatchesFoundLabelFontFamily"] = "(w:NoMatchesFoundLabelFontFamily/FontFamilyTransform,s:NoMatchesFoundLabelTextStyle/FontFamilyTransform,xam:NoMatchesFoundLabelFontFamily,wf:NoMatchesFoundLabelFontFamily,web:noMatchesFoundLabelTextStyle/FontFamilyTransform)String";
        metadata["NoMatchesFoundLabelFontSize"] = "(w:NoMatchesFoundLabelFontSize,s:NoMatchesFoundLabelTextStyle/FontSizeTransform,xam:NoMatchesFoundLabelFontSize,wf:NoMatchesFoundLabelFontSize,web:noMatchesFoundLabelTextStyle/FontSizeTransform)Number:double";
        metadata["NoMatchesFoundLabelFontStyle"] = "(w:NoMatchesFoundLabelFontStyle/FontStyleTransform,p:NoMatchesFoundLabelFontStyle/FontStyleTransform,wf:NoMatchesFoundLabelTextStyle/FontStyleTransform,s:NoMatchesFoundLabelTextStyle/FontStyleTransform,web:noMatchesFoundLabelTextStyle/FontStyleTransform)String";
        metadata["NoMatchesFoundLabelFontWeight"] = "(w:NoMatchesFoundLabelFontWeight/FontWeightTransform,p:NoMatchesFoundLabelFontWeight/FontWeightTransform,wf:NoMatchesFoundLabelTextStyle/FontWeightTransform,s:NoMatchesFoundLabelTextStyle/FontWeightTransform,web:noMatchesFoundLabelTextStyle/FontWeightTransform)String";
        metadata["Placeholder"] = "String";
        metadata["RowSeparatorsVisible"] = "Boolean";
        metadata["TextColor"] = "Brush";
        metadata["ActualTextColor"] = "Brush";
        metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
        metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
        metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
        metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
        metadata["UnderlineColor"] = "Brush";
        metadata["ActualUnderlineColor"] = "Brush";
        metadata["UnderlineOpacity"] = "Number:double";
        metadata["ActualUnderlineOpacity"] = "Number:double";
        metadata["UnderlineRippleColor"] = "Brush";
        metadata["ActualUnderlineRippleColor"] = "Brush";
        metadata["UnderlineRippleOpacity"] = "Number:double";
        metadata["ActualUnderlineRippleOpacity"] = "Number:double";
        metadata["UnderlineRippleWidth"] = "Number:double";
        metadata["ActualUnderlineRippleWidth"] = "Number:double";
        metadata["UnderlineWidth"] = "Number:double";
        metadata["ActualUnderlineWidth"] = "Number:double";
        metadata["AllowFilter"] = "Boolean";
        metadata["SortMode"] = "ExportedType:string:SortMode";
        metadata["SortMode@names"] = "SortByOneColumnOnly;SortByMultipleColumns;SortByOneColumnOnlyTriState;SortByMultipleColumnsTriState;None";
        metadata["TextField"] = "String";
        metadata["Text"] = "String";
        metadata["ValueField"] = "Array:string";
        metadata["ActualValueField"] = "Array:string";
        // Value has the Unknown type token, unlike the typed Text and ValueField entries around
        // it.
        metadata["Value"] = "Unknown";
        metadata["IsFixed"] = "Boolean";
        metadata["OpenAsChild"] = "Boolean";
        metadata["UseTopLayer"] = "Boolean";
        // Event entries come in pairs: the Ref key gives EventRef, the handler type and the client
        // event name, and its "@args" key names the argument type that EnsureMetadata registers.
        metadata["GotFocusRef"] = "EventRef:GotFocusEventHandler:gotFocus";
        metadata["GotFocusRef@args"] = "GotFocusEventArgs";
        metadata["LostFocusRef"] = "EventRef:LostFocusEventHandler:lostFocus";
        metadata["LostFocusRef@args"] = "LostFocusEventArgs";
        metadata["TextValueChangedRef"] = "EventRef:TextValueChangedEventHandler:textValueChanged";
        metadata["TextValueChangedRef@args"] = "MultiColumnComboBoxTextChangedEventArgs";
        metadata["SelectedValueChangedRef"] = "EventRef:SelectedValueChangedEventHandler:selectedValueChanged";
        metadata["SelectedValueChangedRef@args"] = "MultiColumnComboBoxValueChangedEventArgs";
        metadata["KeyDownRef"] = "EventRef:KeyEventHandler:keyDown";
        metadata["KeyDownRef@args"] = "KeyEventArgs";
        metadata["ChangeRef"] = "EventRef:InputChangeEventHandler:change";
        metadata["ChangeRef@args"] = "InputChangeEventArgs";
        metadata["ChangingRef"] = "EventRef:InputChangeEventHandler:changing";
        metadata["ChangingRef@args"] = "InputChangeEventArgs";
        // TextChangeRef and ValueChangeRef leave the handler segment empty and have no "@args"
        // companion, so no argument type is tied to them.
        metadata["TextChangeRef"] = "EventRef::textChange";
        metadata["ValueChangeRef"] = "EventRef::valueChange";

        RegisterOtherMetadata(metadata);
    }

    /// <summary>
    /// Can be called more than once for the same context: EnsureMetadata limits the dependency work
    /// to the first call, but the constructor and the table are registered again on every call.
    /// </summary>
    public static void Register(TypeDescriptionContext context) {
        EnsureMetadata(context);
        // The factory returns a new MultiColumnComboBoxDescription each time it is invoked; this
        // name must match the one passed to context.Register below.
        context.RegisterDescriptionConstructor("MultiColumnComboBox", () =>
        {
            return new MultiColumnComboBoxDescription();
        });
        context.Register("MultiColumnComboBox", _metadata);
    }
}

}
