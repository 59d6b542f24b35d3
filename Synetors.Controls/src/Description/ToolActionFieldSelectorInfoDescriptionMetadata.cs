/*
 * Builds and registers the property table for ToolActionFieldSelectorInfo by extending the base
 * info table. The dictionary is filled only once and kept in a static field. Register first
 * registers the base info type, then makes sure the table exists, then adds a factory and the
 * table under the ToolActionFieldSelectorInfo key.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;using System.Xml;
namespace Synetors.Controls.Description
{
    public class ToolActionFieldSelectorInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                var localMetadata = new Dictionary<string, string>();
                
                // Fill the metadata
                ToolActionFieldSelectorInfoDescriptionMetadata.FillMetadata(localMetadata);
                
                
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
            // Base info entries are copied first, so the entries below take precedence on any key
            // the base also uses.
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            metadata[@"DataSourceRef"] = @"(w:DataSource,xam:DataSource,p:DataSource)DataRef::object";

// Uses its own exported type name, ToolActionFieldSelectorInfoType, although it lists the same
// Label and Value names as the non-info selector's type.
metadata[@"FieldType"] = @"ExportedType:string:ToolActionFieldSelectorInfoType";

metadata[@"FieldType@names"] = @"Label;Value";

metadata[@"UpdateDataSource"] = @"Boolean";

metadata[@"SingleSelection"] = @"Boolean";

metadata[@"AggregationsRef"] = @"(w:Aggregations,p:Aggregations)DataRef:object";

metadata[@"RulesRef"] = @"(w:Rules,p:Rules)DataRef:object";

metadata[@"SelectedAggregationsRef"] = @"(w:SelectedAggregations,p:SelectedAggregations)DataRef:object";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            
            ToolActionInfoDescriptionMetadata.Register(context);
              
            // Must come before context.Register, which reads _metadata.
            EnsureMetadata(context);

            
            context.RegisterDescriptionConstructor("ToolActionFieldSelectorInfo", () => { return new Synetors.Controls.Description.ToolActionFieldSelectorInfoDescription(); });
context.Register("ToolActionFieldSelectorInfo", _metadata);
        }
    }
}
