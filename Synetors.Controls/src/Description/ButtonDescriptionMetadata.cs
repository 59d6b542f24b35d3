/*
 * Describes the Button type to a TypeDescriptionContext as a flat map from member name to a type
 * descriptor string. Register is the entry point: it calls EnsureMetadata, which builds the shared
 * static dictionary through FillMetadata on first use. EnsureMetadata then asks the context
 * whether it already has that dictionary and, if not, marks it and registers the metadata of the
 * two event-argument types that Button's events carry. Register then hands the context a factory
 * for ButtonDescription and the dictionary, both under the name "Button". The dictionary is built
 * once, and the same instance goes to every context afterwards.
 */
namespace Synetors.Controls.Description
{
    using Synetors;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Description metadata class for type Button.
    /// </summary>
    public class ButtonDescriptionMetadata
    {
        /// <summary>
        /// Shared by every context and every call. It is null until the first EnsureMetadata and is
        /// never replaced after that.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // This null check is the only guard on building, so FillMetadata runs once per
            // process, and a later context reuses the dictionary already filled.
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // The check is per context and keyed on this dictionary. A context that reports it
            // ends EnsureMetadata here, before MarkSeen and before the dependent registrations.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            // Marking comes before the dependent Register calls, so any path from them that led
            // back into this method would meet the HasMetadata check after the mark rather than
            // before it.
            context.MarkSeen(_metadata);
            // Registers the argument types named by the @args keys in FillMetadata:
            // ButtonClickEventArgs for ClickedRef, and FocusEventArgs on the next line for
            // GotFocusRef and LostFocusRef.
            ButtonClickEventArgsDescriptionMetadata.Register(context);
            FocusEventArgsDescriptionMetadata.Register(context);
        }
        
        /// <summary>
        /// Fills metadata for type Button.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Each value is a descriptor string: a kind such as Brush, Boolean or String,
            // sometimes followed by colon-separated qualifiers, as in Number:int. Keys are set
            // through the indexer, so a repeated key silently overwrites the earlier value instead
            // of throwing as Add would.
            metadata["__qualifiedNameTS"] = "String:XButton";
            metadata["MinWidth"] = "Number:double";
            metadata["MinHeight"] = "Number:double";
            // An ExportedType descriptor has three colon-separated parts, here ExportedType,
            // string and the type name ButtonDisplayStyle. Its companion key with the @names
            // suffix, on the next line, lists that type's names separated by semicolons.
            metadata["DisplayType"] = "ExportedType:string:ButtonDisplayStyle";
            // Split on ';', this gives five names in order: Raised, Flat, Outlined, Fab and Icon.
            // The same five words reappear below as prefixes of the per-style property groups.
            metadata["DisplayType@names"] = "Raised;Flat;Outlined;Fab;Icon";
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            // Density and ActualDensity both name ControlDisplayDensity and repeat the identical
            // five-name list, so a change to that list has to be made in both @names entries.
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
            metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata["ActualDensity"] = "ExportedType:string:ControlDisplayDensity";
            metadata["ActualDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["ActualBorderColor"] = "Brush";
            metadata["ActualUmbraShadowColor"] = "Brush";
            metadata["ActualPenumbraShadowColor"] = "Brush";
            metadata["ActualAmbientShadowColor"] = "Brush";
            metadata["ActualRestingElevation"] = "Number:int";
            metadata["ActualFocusElevation"] = "Number:int";
            metadata["ActualHoverElevation"] = "Number:int";
            metadata["ActualRippleColor"] = "Brush";
            // A leading parenthesized group holds comma-separated pairs of a short key and a
            // member path, placed before the kind. Here the w pair uses the dotted path
            // ActualCornerRadius.BottomRight, while the p pair keeps the flat name. Each flat key
            // therefore stands for one corner under w, and the other three corners follow the same
            // pattern.
            metadata["ActualCornerRadiusBottomRight"] = "(w:ActualCornerRadius.BottomRight,p:ActualCornerRadiusBottomRight)Number:double";
            metadata["ActualCornerRadiusBottomLeft"] = "(w:ActualCornerRadius.BottomLeft,p:ActualCornerRadiusBottomLeft)Number:double";
            metadata["ActualCornerRadiusTopLeft"] = "(w:ActualCornerRadius.TopLeft,p:ActualCornerRadiusTopLeft)Number:double";
            metadata["ActualCornerRadiusTopRight"] = "(w:ActualCornerRadius.TopRight,p:ActualCornerRadiusTopRight)Number:double";

            metadata["ActualBackgroundColor"] = "Brush";
            metadata["ActualDisabledBackgroundColor"] = "Brush";
            metadata["ActualDisabledBorderColor"] = "Brush";
            metadata["ActualDisabledTextColor"] = "Brush";
            metadata["ActualDisabledElevation"] = "Number:int";
            metadata["ActualElevationMode"] = "ExportedType:string:ElevationMode";
            // ActualElevationMode and ElevationMode both name ElevationMode and carry the same
            // three names: Auto, MaterialShadow and HaloShadow. The two lists must stay in step.
            metadata["ActualElevationMode@names"] = "Auto;MaterialShadow;HaloShadow";
            metadata["ActualTextColor"] = "Brush";
            metadata["ActualHoverTextColor"] = "Brush";
            metadata["ActualFocusBackgroundColor"] = "Brush";
            metadata["ActualFocusTextColor"] = "Brush";
            metadata["ActualHoverBackgroundColor"] = "Brush";
            metadata["ActualBorderWidth"] = "Number:double";
            // From here each style in the DisplayType list gets its own group, next to the
            // unprefixed base group and the Actual group. The groups are not contiguous; for
            // example, the Raised text and focus colours sit further down, after the font entries.
            metadata["RaisedBackgroundColor"] = "Brush";
            metadata["RaisedDisabledBackgroundColor"] = "Brush";
            metadata["RaisedDisabledBorderColor"] = "Brush";
            metadata["RaisedDisabledTextColor"] = "Brush";
            metadata["RaisedDisabledElevation"] = "Number:int";
            metadata["RaisedHoverBackgroundColor"] = "Brush";
            metadata["RaisedBorderColor"] = "Brush";
            metadata["RaisedRestingElevation"] = "Number:int";
            metadata["RaisedHoverElevation"] = "Number:int";
            metadata["RaisedFocusElevation"] = "Number:int";
            metadata["RaisedBorderWidth"] = "Number:double";
            metadata["RaisedCornerRadiusBottomRight"] = "(w:RaisedCornerRadius.BottomRight,p:RaisedCornerRadiusBottomRight)Number:double";
            metadata["RaisedCornerRadiusBottomLeft"] = "(w:RaisedCornerRadius.BottomLeft,p:RaisedCornerRadiusBottomLeft)Number:double";
            metadata["RaisedCornerRadiusTopLeft"] = "(w:RaisedCornerRadius.TopLeft,p:RaisedCornerRadiusTopLeft)Number:double";
            metadata["RaisedCornerRadiusTopRight"] = "(w:RaisedCornerRadius.TopRight,p:RaisedCornerRadiusTopRight)Number:double";
            metadata["RaisedRippleColor"] = "Brush";
            metadata["FlatBackgroundColor"] = "Brush";
            metadata["FlatDisabledBackgroundColor"] = "Brush";
            metadata["FlatDisabledBorderColor"] = "Brush";
            metadata["FlatDisabledTextColor"] = "Brush";
            metadata["FlatDisabledElevation"] = "Number:int";
            metadata["FlatHoverBackgroundColor"] = "Brush";
            metadata["FlatBorderColor"] = "Brush";
            metadata["FlatRestingElevation"] = "Number:int";
            metadata["FlatHoverElevation"] = "Number:int";
            metadata["FlatFocusElevation"] = "Number:int";
            metadata["FlatRippleColor"] = "Brush";
            metadata["FlatTextColor"] = "Brush";
            metadata["FlatHoverTextColor"] = "Brush";
            metadata["FlatFocusBackgroundColor"] = "Brush";
            metadata["FlatFocusTextColor"] = "Brush";
            metadata["FlatBorderWidth"] = "Number:double";
            metadata["FlatCornerRadiusBottomRight"] = "(w:FlatCornerRadius.BottomRight,p:FlatCornerRadiusBottomRight)Number:double";
            metadata["FlatCornerRadiusBottomLeft"] = "(w:FlatCornerRadius.BottomLeft,p:FlatCornerRadiusBottomLeft)Number:double";
            metadata["FlatCornerRadiusTopLeft"] = "(w:FlatCornerRadius.TopLeft,p:FlatCornerRadiusTopLeft)Number:double";
            metadata["FlatCornerRadiusTopRight"] = "(w:FlatCornerRadius.TopRight,p:FlatCornerRadiusTopRight)Number:double";
            metadata["BackgroundColor"] = "Brush";
            metadata["DisabledBackgroundColor"] = "Brush";
            metadata["DisabledBorderColor"] = "Brush";
            metadata["DisabledTextColor"] = "Brush";
            metadata["DisabledElevation"] = "Number:int";
            metadata["ElevationMode"] = "ExportedType:string:ElevationMode";
            metadata["ElevationMode@names"] = "Auto;MaterialShadow;HaloShadow";
            metadata["HoverBackgroundColor"] = "Brush";
            metadata["BorderColor"] = "Brush";
            metadata["RestingElevation"] = "Number:int";
            metadata["HoverElevation"] = "Number:int";
            metadata["FocusElevation"] = "Number:int";

            // The font entries carry five pairs each. FontFamily and FontSize use w, s, xam, wf
            // and web, while FontStyle and FontWeight use p in place of xam. A path may end in a
            // /Transform part, as in TextStyle/FontFamilyTransform, and the web paths start with
            // lower-case textStyle.
            metadata["FontFamily"]  = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
            metadata["FontSize"]    = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
            metadata["FontStyle"]   = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
            metadata["FontWeight"]  = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";

            metadata["TextColor"] = "Brush";
            metadata["HoverTextColor"] = "Brush";
            metadata["RippleColor"] = "Brush";
            metadata["RaisedTextColor"] = "Brush";
            metadata["RaisedHoverTextColor"] = "Brush";
            metadata["RaisedFocusBackgroundColor"] = "Brush";
            metadata["RaisedFocusTextColor"] = "Brush";
            metadata["FocusBackgroundColor"] = "Brush";
            metadata["FocusTextColor"] = "Brush";
            metadata["BorderWidth"] = "Number:double";
            metadata["CornerRadiusBottomRight"] = "(w:CornerRadius.BottomRight,p:CornerRadiusBottomRight)Number:double";
            metadata["CornerRadiusBottomLeft"] = "(w:CornerRadius.BottomLeft,p:CornerRadiusBottomLeft)Number:double";
            metadata["CornerRadiusTopLeft"] = "(w:CornerRadius.TopLeft,p:CornerRadiusTopLeft)Number:double";
            metadata["CornerRadiusTopRight"] = "(w:CornerRadius.TopRight,p:CornerRadiusTopRight)Number:double";
            metadata["OutlinedBackgroundColor"] = "Brush";
            metadata["OutlinedDisabledBackgroundColor"] = "Brush";
            metadata["OutlinedDisabledBorderColor"] = "Brush";
            metadata["OutlinedDisabledTextColor"] = "Brush";
            metadata["OutlinedDisabledElevation"] = "Number:int";
            metadata["OutlinedHoverBackgroundColor"] = "Brush";
            metadata["OutlinedBorderColor"] = "Brush";
            metadata["OutlinedRestingElevation"] = "Number:int";
            metadata["OutlinedHoverElevation"] = "Number:int";
            metadata["OutlinedFocusElevation"] = "Number:int";
            metadata["OutlinedBorderWidth"] = "Number:double";
            metadata["OutlinedCornerRadiusBottomRight"] = "(w:OutlinedCornerRadius.BottomRight,p:OutlinedCornerRadiusBottomRight)Number:double";
            metadata["OutlinedCornerRadiusBottomLeft"] = "(w:OutlinedCornerRadius.BottomLeft,p:OutlinedCornerRadiusBottomLeft)Number:double";
            metadata["OutlinedCornerRadiusTopLeft"] = "(w:OutlinedCornerRadius.TopLeft,p:OutlinedCornerRadiusTopLeft)Number:double";
            metadata["OutlinedCornerRadiusTopRight"] = "(w:OutlinedCornerRadius.TopRight,p:OutlinedCornerRadiusTopRight)Number:double";
            metadata["OutlinedRippleColor"] = "Brush";
            metadata["OutlinedTextColor"] = "Brush";
            metadata["OutlinedHoverTextColor"] = "Brush";
            metadata["OutlinedFocusBackgroundColor"] = "Brush";
            metadata["OutlinedFocusTextColor"] = "Brush";
            metadata["FabBackgroundColor"] = "Brush";
            metadata["FabDisabledBackgroundColor"] = "Brush";
            metadata["FabDisabledBorderColor"] = "Brush";
            metadata["FabDisabledTextColor"] = "Brush";
            metadata["FabDisabledElevation"] = "Number:int";
            metadata["FabHoverBackgroundColor"] = "Brush";
            metadata["FabBorderColor"] = "Brush";
            metadata["FabRestingElevation"] = "Number:int";
            metadata["FabHoverElevation"] = "Number:int";
            metadata["FabFocusElevation"] = "Number:int";
            metadata["FabBorderWidth"] = "Number:double";
            metadata["FabCornerRadiusBottomRight"] = "(w:FabCornerRadius.BottomRight,p:FabCornerRadiusBottomRight)Number:double";
            metadata["FabCornerRadiusBottomLeft"] = "(w:FabCornerRadius.BottomLeft,p:FabCornerRadiusBottomLeft)Number:double";
            metadata["FabCornerRadiusTopLeft"] = "(w:FabCornerRadius.TopLeft,p:FabCornerRadiusTopLeft)Number:double";
            metadata["FabCornerRadiusTopRight"] = "(w:FabCornerRadius.TopRight,p:FabCornerRadiusTopRight)Number:double";
            metadata["FabRippleColor"] = "Brush";
            metadata["FabTextColor"] = "Brush";
            metadata["FabHoverTextColor"] = "Brush";
            metadata["FabFocusBackgroundColor"] = "Brush";
            metadata["FabFocusTextColor"] = "Brush";
            metadata["IconBackgroundColor"] = "Brush";
            metadata["IconDisabledBackgroundColor"] = "Brush";
            metadata["IconDisabledBorderColor"] = "Brush";
            metadata["IconDisabledTextColor"] = "Brush";
            metadata["IconDisabledElevation"] = "Number:int";
            metadata["IconHoverBackgroundColor"] = "Brush";
            metadata["IconBorderColor"] = "Brush";
            metadata["IconRestingElevation"] = "Number:int";
            metadata["IconHoverElevation"] = "Number:int";
            metadata["IconFocusElevation"] = "Number:int";
            metadata["IconBorderWidth"] = "Number:double";
            metadata["IconCornerRadiusBottomRight"] = "(w:IconCornerRadius.BottomRight,p:IconCornerRadiusBottomRight)Number:double";
            metadata["IconCornerRadiusBottomLeft"] = "(w:IconCornerRadius.BottomLeft,p:IconCornerRadiusBottomLeft)Number:double";
            metadata["IconCornerRadiusTopLeft"] = "(w:IconCornerRadius.TopLeft,p:IconCornerRadiusTopLeft)Number:double";
            metadata["IconCornerRadiusTopRight"] = "(w:IconCornerRadius.TopRight,p:IconCornerRadiusTopRight)Number:double";
            metadata["IconRippleColor"] = "Brush";
            metadata["IconTextColor"] = "Brush";
            metadata["IconHoverTextColor"] = "Brush";
            metadata["IconFocusBackgroundColor"] = "Brush";
            metadata["IconFocusTextColor"] = "Brush";
            metadata["InputId"] = "String";
            metadata["Id"] = "String";
            metadata["Display"] = "String";
            metadata["FlexDirection"] = "String";
            metadata["FlexGrow"] = "String";
            metadata["AlignItems"] = "String";
            // The w and p pairs both point at Value, so this member is keyed as ValueRef but
            // mapped to Value, with the kind DataRef.
            metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
            metadata["Name"] = "String";
            metadata["TabIndex"] = "Number:int";
            metadata["AriaLabel"] = "String";
            metadata["FillAvailableSpace"] = "Boolean";
            // Focused, and Disabled further down, map to IsFocused and IsDisabled under w, xam and
            // p, so their keys differ from the member names they map to.
            metadata["Focused"] = "(w:IsFocused,xam:IsFocused,p:IsFocused)Boolean";
            metadata["IsFocusStyleEnabled"] = "Boolean";
            metadata["DisableRipple"] = "Boolean";
            metadata["ActualDisableRipple"] = "Boolean";
            metadata["DisableHover"] = "Boolean";
            metadata["IsHover"] = "Boolean";
            metadata["Disabled"] = "(w:IsDisabled,xam:IsDisabled,p:IsDisabled)Boolean";
            metadata["DisableTransitions"] = "Boolean";
            metadata["DisablePointer"] = "Boolean";
            metadata["ContentPaddingLeft"] = "Number:double";
            metadata["ContentPaddingTop"] = "Number:double";
            metadata["ContentPaddingRight"] = "Number:double";
            metadata["ContentPaddingBottom"] = "Number:double";
            // The alignment enums get @names lists in the same way as the types above. Both lists
            // have four entries, and both end in Stretch.
            metadata["HorizontalContentAlignment"] = "ExportedType:string:HorizontalAlignment";
            metadata["HorizontalContentAlignment@names"] = "Left;Center;Right;Stretch";
            metadata["VerticalContentAlignment"] = "ExportedType:string:VerticalAlignment";
            metadata["VerticalContentAlignment@names"] = "Top;Center;Bottom;Stretch";
            metadata["ClickTunneling"] = "Boolean";
            metadata["StopPropagation"] = "Boolean";
            // An EventRef descriptor has three colon-separated parts: EventRef, the handler type
            // ButtonClickEventHandler and the lower-case name clicked. The @args key on the next
            // line names the argument type, which is the type EnsureMetadata registers through
            // ButtonClickEventArgsDescriptionMetadata.
            metadata["ClickedRef"] = "EventRef:ButtonClickEventHandler:clicked";
            metadata["ClickedRef@args"] = "ButtonClickEventArgs";
            // GotFocusRef and LostFocusRef share FocusEventHandler and FocusEventArgs, so the
            // single FocusEventArgsDescriptionMetadata.Register call in EnsureMetadata covers
            // both.
            metadata["GotFocusRef"] = "EventRef:FocusEventHandler:gotFocus";
            metadata["GotFocusRef@args"] = "FocusEventArgs";
            metadata["LostFocusRef"] = "EventRef:FocusEventHandler:lostFocus";
            metadata["LostFocusRef@args"] = "FocusEventArgs";
        }
        
        /// <summary>
        /// EnsureMetadata has to run first. On the very first call _metadata is still null, and
        /// without it context.Register would receive null instead of the filled dictionary.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // This registration and the next one run on every call, even when EnsureMetadata
            // returned early, since that return leaves only EnsureMetadata. Both use the same
            // "Button" key.
            context.RegisterDescriptionConstructor("Button", ()=>new Synetors.Controls.Description.ButtonDescription());
            context.Register("Button", _metadata);
        }
    }
}
