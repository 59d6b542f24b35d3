/*
 * Supplies the property map for ToolPanelContextChangedEventArgs and registers it with a
 * TypeDescriptionContext. FillMetadata gives each of the three description properties a type
 * string. EnsureMetadata builds that map once into a static dictionary shared by every context and
 * marks it seen. Register then adds a constructor for ToolPanelContextChangedEventArgsDescription
 * and the map, both under the same type name.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    
    
    
    
    public class ToolPanelContextChangedEventArgsDescriptionMetadata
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
        
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // These keys are the same names the description's setters pass to MarkDirty, so each
            // dirty property has an entry here.
            metadata["ContextKey"] = "String";
            metadata["OldValueRef"] = "(w:OldValue,p:OldValue)DataRef";
            metadata["NewValueRef"] = "(w:NewValue,p:NewValue)DataRef";
        }
        
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolPanelContextChangedEventArgs", delegate()
            {
                return new ToolPanelContextChangedEventArgsDescription();
            });
            context.Register("ToolPanelContextChangedEventArgs", _metadata);
        }
    }
}
