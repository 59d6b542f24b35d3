/*
 * Registers the calculator-providing event args description with a TypeDescriptionContext, using
 * an empty metadata table and a constructor lambda. EnsureMetadata builds the table once per
 * process and marks it seen in each context. Register then adds the constructor and the table.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class ProvideCalculatorEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Adds nothing, so the registered table has no entries.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            
            // The empty table is still checked and marked by the dictionary instance, so repeat
            // calls for one context return here.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            
      
        }
    
        /// <summary>
        /// Registers the metadata & constructor for the ProvideCalculatorEventArgs description
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor("ProvideCalculatorEventArgs", () =>
            {
                return new ProvideCalculatorEventArgsDescription();
            });
          
            context.Register("ProvideCalculatorEventArgs", _metadata);
            }
    }
}
