/*
 * Builds the table of property descriptors for the ComboEditor and registers it with a
 * TypeDescriptionContext, together with a factory for its description object. Register is the
 * entry point. It calls EnsureMetadata, which fills one static dictionary on first use and, when
 * the context does not already report that dictionary, registers the six event-args description
 * types that the table's events refer to. Register then gives the context a ComboEditorDescription
 * constructor and the filled dictionary, both under the key "ComboEditor". The dictionary is
 * static, so every context is handed the same instance.
 */
using System;
using Synetors.Shared.Serialization;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.ComponentModel;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// All members are static; apart from the table below, the class holds no state.
    /// </summary>
    public class ComboEditorDescriptionMetadata
    {
        #region Methods
        /// <summary>
        /// Maps property names to type descriptors. It stays null until EnsureMetadata first runs,
        /// then keeps the same filled instance for the life of the process, so read it only after
        /// EnsureMetadata.
        /// </summary>
        private static Dictionary<string, string> _metadata = null;

        /// <summary>
        /// Works as a two-stage guard. The first stage builds the table once per process. The
        /// second skips the dependent registrations whenever the context already reports this
        /// table, so repeat calls return without redoing them.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Null is the only sign that the table has not been built; nothing here resets it, so
            // later calls reuse the same filled dictionary.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The dictionary reference itself identifies this type to the context. On an early
            // return only the event-args registrations are skipped: Register still goes on to
            // register the constructor and the table.
            if (context.HasMetadata(_metadata))
                return;

            // The mark is set before the dependent registrations below, so it is already in place
            // while they run.
            context.MarkSeen(_metadata);

                        // Each of the six types registered here matches one "@args" value in
                        // FillMetadata. InputChangeEventArgs serves both ChangeRef and
                        // ChangingRef, so every args type the table names is also registered with
                        // the context.
                        Synetors.Controls.Description.ComboEditorGotFocusEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.ComboEditorLostFocusEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.ComboEditorTextChangedEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.ComboEditorValueChangedEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.KeyEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.InputChangeEventArgsDescriptionMetadata.Register(context);
                    }

        /// <summary>
        /// Writes one entry per property. Values are descriptors such as "Brush", "Boolean",
        /// "String", "Number:double" or "Array:string", and a key with an "@" suffix carries extra
        /// data for the key before the "@". The indexer is used rather than Add, so an existing key
        /// is overwritten instead of throwing. That lets a table be layered onto entries already
        /// present, as CustomMapImageryDescriptionMetadata does with its base type.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata[@"Fields"] = @"Array:string";
            // This pair shows a pattern repeated through the table: a property and its
            // Actual-prefixed twin share one descriptor, so a change to one usually belongs on
            // both.
            metadata[@"BackgroundColor"] = @"Brush";
            metadata[@"ActualBackgroundColor"] = @"Brush";
            // ExportedType descriptors have three colon-separated parts: the kind, a primitive
            // type and a type name. The paired "@names" key lists the allowed names separated by
            // semicolons, seven here.
            metadata[@"BaseTheme"] = @"ExportedType:string:BaseControlTheme";
            metadata[@"BaseTheme@names"] = @"Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata[@"ActualBaseTheme"] = @"ExportedType:string:BaseControlTheme";
            metadata[@"ActualBaseTheme@names"] = @"Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata[@"BorderColor"] = @"Brush";
            metadata[@"ActualBorderColor"] = @"Brush";
            metadata[@"BorderWidth"] = @"Number:double";
            metadata[@"ActualBorderWidth"] = @"Number:double";
            // A leading parenthesised list holds comma-separated tag:path pairs, and the type
            // descriptor follows the closing parenthesis. A path may use a dot to reach a member,
            // as ContentPadding.Bottom, or repeat the flat key name.
            metadata[@"ContentPaddingBottom"] = @"(w:ContentPadding.Bottom,p:ContentPaddingBottom)Number:double";
            metadata[@"ContentPaddingLeft"] = @"(w:ContentPadding.Left,p:ContentPaddingLeft)Number:double";
            metadata[@"ContentPaddingRight"] = @"(w:ContentPadding.Right,p:ContentPaddingRight)Number:double";
            metadata[@"ContentPaddingTop"] = @"(w:ContentPadding.Top,p:ContentPaddingTop)Number:double";
            metadata[@"ActualContentPaddingBottom"] = @"(w:ActualContentPadding.Bottom,p:ActualContentPaddingBottom)Number:double";
            metadata[@"ActualContentPaddingLeft"] = @"(w:ActualContentPadding.Left,p:ActualContentPaddingLeft)Number:double";
            metadata[@"ActualContentPaddingRight"] = @"(w:ActualContentPadding.Right,p:ActualContentPaddingRight)Number:double";
            metadata[@"ActualContentPaddingTop"] = @"(w:ActualContentPadding.Top,p:ActualContentPaddingTop)Number:double";
            metadata[@"CornerRadiusBottomRight"] = @"(w:CornerRadius.BottomRight,p:CornerRadiusBottomRight)Number:double";
            metadata[@"CornerRadiusBottomLeft"] = @"(w:CornerRadius.BottomLeft,p:CornerRadiusBottomLeft)Number:double";
            metadata[@"CornerRadiusTopLeft"] = @"(w:CornerRadius.TopLeft,p:CornerRadiusTopLeft)Number:double";
            metadata[@"CornerRadiusTopRight"] = @"(w:CornerRadius.TopRight,p:CornerRadiusTopRight)Number:double";
            metadata[@"ActualCornerRadiusBottomRight"] = @"(w:ActualCornerRadius.BottomRight,p:ActualCornerRadiusBottomRight)Number:double";
            metadata[@"ActualCornerRadiusBottomLeft"] = @"(w:ActualCornerRadius.BottomLeft,p:ActualCornerRadiusBottomLeft)Number:double";
            metadata[@"ActualCornerRadiusTopLeft"] = @"(w:ActualCornerRadius.TopLeft,p:ActualCornerRadiusTopLeft)Number:double";
            metadata[@"ActualCornerRadiusTopRight"] = @"(w:ActualCornerRadius.TopRight,p:ActualCornerRadiusTopRight)Number:double";
            metadata[@"DataSourceDesiredProperties"] = @"Array:string";
            metadata[@"Density"] = @"ExportedType:string:ControlDisplayDensity";
            // Density allows five names, fewer than the seven that BaseTheme allows; each "@names"
            // list is specific to its key.
            metadata[@"Density@names"] = @"Auto;Comfortable;Cosy;Compact;Minimal";
            metadata[@"ActualDensity"] = @"ExportedType:string:ControlDisplayDensity";
            metadata[@"ActualDensity@names"] = @"Auto;Comfortable;Cosy;Compact;Minimal";
            metadata[@"DropDownButtonVisible"] = @"Boolean";
            metadata[@"FocusBorderColor"] = @"Brush";
            metadata[@"ActualFocusBorderColor"] = @"Brush";
            metadata[@"FocusBorderWidth"] = @"Number:double";
            metadata[@"ActualFocusBorderWidth"] = @"Number:double";
            metadata[@"FocusUnderlineColor"] = @"Brush";
            metadata[@"ActualFocusUnderlineColor"] = @"Brush";
            metadata[@"FocusUnderlineOpacity"] = @"Number:double";
            metadata[@"ActualFocusUnderlineOpacity"] = @"Number:double";
            metadata[@"FocusUnderlineRippleOpacity"] = @"Number:double";
            metadata[@"ActualFocusUnderlineRippleOpacity"] = @"Number:double";
            metadata[@"HoverUnderlineColor"] = @"Brush";
            metadata[@"ActualHoverUnderlineColor"] = @"Brush";
            metadata[@"HoverUnderlineOpacity"] = @"Number:double";
            metadata[@"ActualHoverUnderlineOpacity"] = @"Number:double";
            metadata[@"HoverUnderlineWidth"] = @"Number:double";
            metadata[@"ActualHoverUnderlineWidth"] = @"Number:double";
            // The DataRef descriptor leaves its middle segment empty, and three tags all point at
            // ItemsSource.
            metadata[@"DataSourceRef"] = @"(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
            metadata[@"Label"] = @"String";
            metadata[@"LabelTextColor"] = @"Brush";
            metadata[@"ActualLabelTextColor"] = @"Brush";
            // A path can end in "/" plus a transform name, as FontFamilyTransform. The same
            // property appears under five tags: some point at LabelFontFamily directly, others
            // into a LabelTextStyle or the lower-camel labelTextStyle.
            metadata[@"LabelFontFamily"] = @"(w:LabelFontFamily/FontFamilyTransform,s:LabelTextStyle/FontFamilyTransform,xam:LabelFontFamily,wf:LabelFontFamily,web:labelTextStyle/FontFamilyTransform)String";
            metadata[@"LabelFontSize"] = @"(w:LabelFontSize,s:LabelTextStyle/FontSizeTransform,xam:LabelFontSize,wf:LabelFontSize,web:labelTextStyle/FontSizeTransform)Number:double";
            metadata[@"LabelFontStyle"] = @"(w:LabelFontStyle/FontStyleTransform,p:LabelFontStyle/FontStyleTransform,wf:LabelTextStyle/FontStyleTransform,s:LabelTextStyle/FontStyleTransform,web:labelTextStyle/FontStyleTransform)String";
            metadata[@"LabelFontWeight"] = @"(w:LabelFontWeight/FontWeightTransform,p:LabelFontWeight/FontWeightTransform,wf:LabelTextStyle/FontWeightTransform,s:LabelTextStyle/FontWeightTransform,web:labelTextStyle/FontWeightTransform)String";
            metadata[@"ActualLabelVisible"] = @"Boolean";
            metadata[@"NoMatchesFoundLabel"] = @"String";
            metadata[@"ActualNoMatchesFoundLabel"] = @"String";
            metadata[@"NoMatchesFoundLabelBackgroundColor"] = @"Brush";
            metadata[@"ActualNoMatchesFoundLabelBackgroundColor"] = @"Brush";
            metadata[@"NoMatchesFoundLabelTextColor"] = @"Brush";
            metadata[@"ActualNoMatchesFoundLabelTextColor"] = @"Brush";
            metadata[@"NoMatchesFoundLabelFontFamily"] = @"(w:NoMatchesFoundLabelFontFamily/FontFamilyTransform,s:NoMatchesFoundLabelTextStyle/FontFamilyTransform,xam:NoMatchesFoundLabelFontFamily,wf:NoMatchesFoundLabelFontFamily,web:noMatchesFoundLabelTextStyle/FontFamilyTransform)String";
            metadata[@"NoMatchesFoundLabelFontSize"] = @"(w:NoMatchesFoundLabelFontSize,s:NoMatchesFoundLabelTextStyle/FontSizeTransform,xam:NoMatchesFoundLabelFontSize,wf:NoMatchesFoundLabelFontSize,web:noMatchesFoundLabelTextStyle/FontSizeTransform)Number:double";
            metadata[@"NoMatchesFoundLabelFontStyle"] = @"(w:NoMatchesFoundLabelFontStyle/FontStyleTransform,p:NoMatchesFoundLabelFontStyle/FontStyleTransform,wf:NoMatchesFoundLabelTextStyle/FontStyleTransform,s:NoMatchesFoundLabelTextStyle/FontStyleTransform,web:noMatchesFoundLabelTextStyle/FontStyleTransform)String";
            metadata[@"NoMatchesFoundLabelFontWeight"] = @"(w:NoMatchesFoundLabelFontWeight/FontWeightTransform,p:NoMatchesFoundLabelFontWeight/FontWeightTransform,wf:NoMatchesFoundLabelTextStyle/FontWeightTransform,s:NoMatchesFoundLabelTextStyle/FontWeightTransform,web:noMatchesFoundLabelTextStyle/FontWeightTransform)String";
            metadata[@"Placeholder"] = @"String";
            metadata[@"TextColor"] = @"Brush";
            metadata[@"ActualTextColor"] = @"Brush";
            metadata[@"FontFamily"] = @"(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
            metadata[@"FontSize"] = @"(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
            metadata[@"FontStyle"] = @"(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
            metadata[@"FontWeight"] = @"(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
            metadata[@"UnderlineColor"] = @"Brush";
            metadata[@"ActualUnderlineColor"] = @"Brush";
            metadata[@"UnderlineOpacity"] = @"Number:double";
            metadata[@"ActualUnderlineOpacity"] = @"Number:double";
            metadata[@"UnderlineRippleColor"] = @"Brush";
            metadata[@"ActualUnderlineRippleColor"] = @"Brush";
            metadata[@"UnderlineRippleOpacity"] = @"Number:double";
            metadata[@"ActualUnderlineRippleOpacity"] = @"Number:double";
            metadata[@"UnderlineRippleWidth"] = @"Number:double";
            metadata[@"ActualUnderlineRippleWidth"] = @"Number:double";
            metadata[@"UnderlineWidth"] = @"Number:double";
            metadata[@"ActualUnderlineWidth"] = @"Number:double";
            metadata[@"AllowFilter"] = @"Boolean";
            metadata[@"TextField"] = @"String";
            metadata[@"Text"] = @"String";
            metadata[@"ValueField"] = @"Array:string";
            metadata[@"ActualValueField"] = @"Array:string";
            // Value is the one entry typed "Unknown".
            metadata[@"Value"] = @"Unknown";
            metadata[@"IsFixed"] = @"Boolean";
            metadata[@"OpenAsChild"] = @"Boolean";
            metadata[@"UseTopLayer"] = @"Boolean";
            // EventRef descriptors have three colon-separated parts: the kind, a handler type name
            // and a lower-camel event name. Each entry with a handler is followed by an "@args"
            // key that names the event-args type EnsureMetadata registers.
            metadata[@"GotFocusRef"] = @"EventRef:ComboEditorGotFocusEventHandler:gotFocus";
            metadata[@"GotFocusRef@args"] = @"ComboEditorGotFocusEventArgs";
            metadata[@"LostFocusRef"] = @"EventRef:ComboEditorLostFocusEventHandler:lostFocus";
            metadata[@"LostFocusRef@args"] = @"ComboEditorLostFocusEventArgs";
            // The key names and the args names differ here: TextValueChangedRef pairs with
            // ComboEditorTextChangedEventArgs and SelectedValueChangedRef with
            // ComboEditorValueChangedEventArgs, so match them by the "@args" value, not by name.
            metadata[@"TextValueChangedRef"] = @"EventRef:ComboEditorTextValueChangedEventHandler:textValueChanged";
            metadata[@"TextValueChangedRef@args"] = @"ComboEditorTextChangedEventArgs";
            metadata[@"SelectedValueChangedRef"] = @"EventRef:ComboEditorSelectedValueChangedEventHandler:selectedValueChanged";
            metadata[@"SelectedValueChangedRef@args"] = @"ComboEditorValueChangedEventArgs";
            metadata[@"KeyDownRef"] = @"EventRef:KeyEventHandler:keyDown";
            metadata[@"KeyDownRef@args"] = @"KeyEventArgs";
            // ChangeRef and ChangingRef share both InputChangeEventHandler and
            // InputChangeEventArgs.
            metadata[@"ChangeRef"] = @"EventRef:InputChangeEventHandler:change";
            metadata[@"ChangeRef@args"] = @"InputChangeEventArgs";
            metadata[@"ChangingRef"] = @"EventRef:InputChangeEventHandler:changing";
            metadata[@"ChangingRef@args"] = @"InputChangeEventArgs";
            // These two entries leave the handler segment empty and have no "@args" key, so they
            // add nothing for EnsureMetadata to register.
            metadata[@"TextChangeRef"] = @"EventRef::textChange";
            metadata[@"ValueChangeRef"] = @"EventRef::valueChange";
        }

        /// <summary>
        /// Can be called many times: the table is built once, but the constructor and table
        /// registrations at the end run on every call.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // This call must come first. It builds _metadata, which would still be null when
            // context.Register runs on the first call, and it registers the event-args types
            // before the combo editor itself.
            EnsureMetadata(context);

            // The context receives a lambda rather than an instance, so each time it invokes the
            // lambda it gets a new ComboEditorDescription.
            context.RegisterDescriptionConstructor(@"ComboEditor", () =>
            {
                return new Synetors.Controls.Description.ComboEditorDescription();
            });

            // Passes the shared static dictionary itself, under the same key string as the
            // constructor above.
            context.Register(@"ComboEditor", _metadata);
        }
        #endregion
    }
}
