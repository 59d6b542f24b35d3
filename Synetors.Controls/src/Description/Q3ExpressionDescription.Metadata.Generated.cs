/*
 * Registers the Q3Expression description with a TypeDescriptionContext and reuses the wrapper
 * expression descriptors. Register first registers the wrapper expression metadata. It then builds
 * this type's static table once by copying in the wrapper descriptors and marks it seen. Last, it
 * adds a constructor lambda and the table under Q3Expression.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class Q3ExpressionDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            
            // The resulting table is a copy of the wrapper expression entries and nothing more.
            WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
        }

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            
      
        }
    
        /// <summary>
        /// Registers the metadata & constructor for the Q3Expression description
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The wrapper metadata is registered first, so it is in the context before this type's
            // table is added.
            WrapperExpressionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor("Q3Expression", () =>
            {
                return new Q3ExpressionDescription();
            });
          
            context.Register("Q3Expression", _metadata);
            }
    }
}
