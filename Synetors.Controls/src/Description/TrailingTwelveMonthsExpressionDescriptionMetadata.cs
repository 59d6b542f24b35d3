/*
 * Registers TrailingTwelveMonthsExpression on top of the wrapper expression registration. Register
 * first registers WrapperExpressionDescriptionMetadata with the same context, then fills its own
 * static dictionary and marks it seen. It then registers a constructor and the map. FillMetadata
 * copies the wrapper's entries into the dictionary and adds none of its own.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    
    
    
    
    public class TrailingTwelveMonthsExpressionDescriptionMetadata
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
            Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
        }
        
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            // Runs before EnsureMetadata, so the base wrapper type is registered with the context
            // before this derived type.
            Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TrailingTwelveMonthsExpression", delegate()
            {
                return new TrailingTwelveMonthsExpressionDescription();
            });
            context.Register("TrailingTwelveMonthsExpression", _metadata);
        }
    }
}
