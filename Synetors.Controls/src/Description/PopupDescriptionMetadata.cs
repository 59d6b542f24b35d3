/*
 * Builds and registers the runtime metadata for the 'Popup' description as one static dictionary
 * that maps each PopupDescription property name to a type string. EnsureMetadata fills the
 * dictionary on first use. Once per context, it also records the dictionary as seen and registers
 * the metadata of the four event-argument types that its event entries name. Register then gives
 * the context a factory for PopupDescription and the dictionary, both under 'Popup', which is the
 * same string that PopupDescription.Type returns.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Describes runtime meta-information about a '<see cref="PopupDescription"/>'.
    /// </summary>
    public class PopupDescriptionMetadata{
        /// <summary>
        /// Filled only once per process and shared by every context, since Register passes this
        /// same instance to each one.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already holds this dictionary returns here, so the event-argument
            // registrations below run once per context, provided HasMetadata reports what MarkSeen
            // recorded.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
            // Each of these types is named by an '@args' entry below; FocusEventArgs serves both
            // focus entries, so one registration covers two.
            OnClosedEventArgsDescriptionMetadata.Register(context);
            OnPopupEventArgsDescriptionMetadata.Register(context);
            FocusEventArgsDescriptionMetadata.Register(context);
            PopupMeasuringContentSizeEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["IsFocusable"] = "Boolean";

            metadata["AnimationDuration"] = "Number:int";

            metadata["AnimationEnabled"] = "Boolean";

            metadata["AnimationType"] = "ExportedType:string:PopupAnimationType";
            // Each 'ExportedType' entry has a companion '@names' key that lists the allowed names
            // separated by semicolons; here there are two, GrowShrink and FadeInOutSlide.
            metadata["AnimationType@names"] = "GrowShrink;FadeInOutSlide";

            metadata["Elevation"] = "Number:int";

            metadata["ActualElevation"] = "Number:int";

            metadata["ActualUmbraShadowColor"] = "Brush";

            metadata["ActualPenumbraShadowColor"] = "Brush";

            metadata["ActualAmbientShadowColor"] = "Brush";

            metadata["Background"] = "Brush";

            metadata["CornerRadius"] = "Number:double";

            metadata["IsHitTestVisible"] = "Boolean";

            metadata["DisableHitTestDuringAnimation"] = "Boolean";

            metadata["IsPointerEnabled"] = "Boolean";

            metadata["PointerPosition"] = "ExportedType:string:PopupPointerPosition";
            metadata["PointerPosition@names"] = "Auto;Top;Bottom;Left;Right";

            metadata["PointerBackground"] = "Brush";

            metadata["PointerSize"] = "Number:double";

            metadata["IsShowing"] = "Boolean";

            metadata["IsClosing"] = "Boolean";

            metadata["IsFixed"] = "Boolean";

            metadata["UseTopLayer"] = "Boolean";

            // Each event entry reads 'EventRef', then the handler type, then the client event
            // name, separated by colons; the '@args' key names the argument type that
            // EnsureMetadata registers.
            metadata["OnClosedRef"] = "EventRef:OnClosedEventHandler:onClosed";
            metadata["OnClosedRef@args"] = "OnClosedEventArgs";

            metadata["OnPopupRef"] = "EventRef:OnPopupEventHandler:onPopup";
            metadata["OnPopupRef@args"] = "OnPopupEventArgs";

            metadata["PopupGotFocusRef"] = "EventRef:FocusEventHandler:popupGotFocus";
            metadata["PopupGotFocusRef@args"] = "FocusEventArgs";

            metadata["PopupLostFocusRef"] = "EventRef:FocusEventHandler:popupLostFocus";
            metadata["PopupLostFocusRef@args"] = "FocusEventArgs";

            metadata["MeasuringContentSizeRef"] = "EventRef:PopupMeasuringContentSizeHandler:measuringContentSize";
            metadata["MeasuringContentSizeRef@args"] = "PopupMeasuringContentSizeEventArgs";

            
        }

        /// <summary>
        /// Un-obfuscated, pre-parsed [and cached] view of description metadata 'meta-information' 
        /// used during runtime to determine property, constructor, type information
        /// about 'Popup'.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("Popup", () => {return new PopupDescription();});
            context.Register("Popup", _metadata);
        }
    }
}
