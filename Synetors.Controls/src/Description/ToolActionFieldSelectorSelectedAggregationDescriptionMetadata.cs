/*
 * Builds and registers the property table for ToolActionFieldSelectorSelectedAggregation.
 * FillMetadata starts from an empty table because it copies no base entries, and Register
 * registers no base type. Register makes sure the static table exists, then adds a factory and the
 * table under one key.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Globalization;
namespace Synetors.Controls.Description
{
    public class ToolActionFieldSelectorSelectedAggregationDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                var localMetadata = new Dictionary<string, string>();
                
                // Fill the metadata
                ToolActionFieldSelectorSelectedAggregationDescriptionMetadata.FillMetadata(localMetadata);
                
                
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
            // Describes the class's __marshalByValue flag as a Boolean entry alongside the
            // properties.
            metadata[@"__marshalByValue"] = @"Boolean";

metadata[@"Field"] = @"String";

metadata[@"AggregationOperand"] = @"ExportedType:string:DataSourceSummaryOperand";

// Uses the same six operand names as the offered aggregation table, under the same exported type
// name.
metadata[@"AggregationOperand@names"] = @"Min;Max;Sum;Average;Count;Custom";

metadata[@"AggregationName"] = @"String";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            
            
              
            // Fills _metadata on the first call, before context.Register reads it.
            EnsureMetadata(context);

            
            context.RegisterDescriptionConstructor("ToolActionFieldSelectorSelectedAggregation", () => { return new Synetors.Controls.Description.ToolActionFieldSelectorSelectedAggregationDescription(); });
context.Register("ToolActionFieldSelectorSelectedAggregation", _metadata);
        }
    }
}
