/*
 * Builds and registers the property table for ToolActionFieldSelectorAggregation. The table is
 * filled only once into a static dictionary. Register makes sure the table exists, then registers
 * a factory and the table under the same key, without registering any base type first.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Globalization;
namespace Synetors.Controls.Description
{
    public class ToolActionFieldSelectorAggregationDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                var localMetadata = new Dictionary<string, string>();
                
                // Fill the metadata
                ToolActionFieldSelectorAggregationDescriptionMetadata.FillMetadata(localMetadata);
                
                
                _metadata = localMetadata;
            }
            
            if (context.HasMetadata(_metadata))
            {
                return;
            }
        
            context.MarkSeen(_metadata);
          
            
        }

      
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Also records the __marshalByValue flag, declared on the description class, as a
            // Boolean entry.
            metadata[@"__marshalByValue"] = @"Boolean";

metadata[@"Label"] = @"String";

metadata[@"Name"] = @"String";

metadata[@"Operand"] = @"ExportedType:string:DataSourceSummaryOperand";

// Lists six operand names, ending with Custom, for the exported string type given to Operand
// above.
metadata[@"Operand@names"] = @"Min;Max;Sum;Average;Count;Custom";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            
            
              
            // Sets _metadata on the first call; the context.Register call below depends on it
            // being non-null.
            EnsureMetadata(context);

            
            context.RegisterDescriptionConstructor("ToolActionFieldSelectorAggregation", () => { return new Synetors.Controls.Description.ToolActionFieldSelectorAggregationDescription(); });
context.Register("ToolActionFieldSelectorAggregation", _metadata);
        }
    }
}
