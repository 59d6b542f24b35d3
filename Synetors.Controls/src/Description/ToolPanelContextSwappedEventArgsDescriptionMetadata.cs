/*
 * Registers ToolPanelContextSwappedEventArgs with a TypeDescriptionContext. EnsureMetadata creates
 * the static dictionary on first use and marks it seen unless the context already reports it.
 * Register then records a constructor delegate for the description and passes the dictionary, both
 * keyed by the type name.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    
    
    
    
    public class ToolPanelContextSwappedEventArgsDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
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
        /// Adds nothing, so the registered map is empty, matching a description class with no
        /// properties.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
        }
        
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolPanelContextSwappedEventArgs", delegate()
            {
                return new ToolPanelContextSwappedEventArgsDescription();
            });
            context.Register("ToolPanelContextSwappedEventArgs", _metadata);
        }
    }
}
