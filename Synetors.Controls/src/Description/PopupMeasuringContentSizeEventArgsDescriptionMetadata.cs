namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Describes runtime meta-information about a '<see cref="PopupMeasuringContentSizeEventArgsDescription"/>'.
    /// </summary>
    public class PopupMeasuringContentSizeEventArgsDescriptionMetadata{
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        /// <summary>
        /// Same one-time build and per-context seen check as the other metadata classes, with an
        /// empty dictionary here because this type describes no properties.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Left empty on purpose: the type still has to be registered under its name so that the
        /// popup's MeasuringContentSizeRef@args can resolve it.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            
        }

        /// <summary>
        /// Un-obfuscated, pre-parsed [and cached] view of description metadata 'meta-information' 
        /// used during runtime to determine property, constructor, type information
        /// about 'PopupMeasuringContentSizeEventArgs'.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PopupMeasuringContentSizeEventArgs", () => {return new PopupMeasuringContentSizeEventArgsDescription();});
            context.Register("PopupMeasuringContentSizeEventArgs", _metadata);
        }
    }
}
