/*
 * Builds, once per process, a metadata dictionary for ButtonClickEventArgs and registers it with a
 * TypeDescriptionContext, together with a factory for ButtonClickEventArgsDescription.
 * FillMetadata adds no keys, so the registered dictionary stays empty, and EnsureMetadata
 * registers no further types.
 */
namespace Synetors.Controls.Description
{
    using Synetors;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Description metadata class for type ButtonClickEventArgs.
    /// </summary>
    public class ButtonClickEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        /// <summary>
        /// Fills metadata for type ButtonClickEventArgs.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Both registrations run even when EnsureMetadata returned early, because that return
            // only skips MarkSeen, not the rest of Register.
            context.RegisterDescriptionConstructor("ButtonClickEventArgs", ()=>new Synetors.Controls.Description.ButtonClickEventArgsDescription());
            context.Register("ButtonClickEventArgs", _metadata);
        }
    }
}
