/*
 * Builds and registers the property table for ToolActionFieldSelector on top of the base tool
 * action table. FillMetadata copies the base entries first and then writes the selector's own, so
 * a selector entry replaces a base entry with the same key. Register registers the base type,
 * makes sure the static table exists, then adds a factory and the table under
 * ToolActionFieldSelector.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;using System.Xml;
namespace Synetors.Controls.Description
{
    public class ToolActionFieldSelectorDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                var localMetadata = new Dictionary<string, string>();
                
                // Fill the metadata
                ToolActionFieldSelectorDescriptionMetadata.FillMetadata(localMetadata);
                
                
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
            // Base entries go in first; the indexer writes below overwrite a repeated key rather
            // than throw.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
            metadata[@"DataSourceRef"] = @"(w:DataSource,p:DataSource)DataRef::object";

metadata[@"LegendTargetRef"] = @"(w:LegendTarget,p:LegendTarget)DataRef::object";

metadata[@"FieldType"] = @"ExportedType:string:ToolActionFieldSelectorType";

// Label and Value are the two names allowed for the exported type given to FieldType.
metadata[@"FieldType@names"] = @"Label;Value";

metadata[@"SingleSelection"] = @"Boolean";

// Collection entries name ToolActionFieldSelectorAggregation as the element type. That type is
// registered by its own metadata class, which this Register does not call.
metadata[@"Aggregations"] = @"Collection:ToolActionFieldSelectorAggregation:ToolActionFieldSelectorAggregationsCollection:ToolActionFieldSelectorAggregation";

metadata[@"UpdateDataSource"] = @"Boolean";

metadata[@"SelectedAggregations"] = @"Collection:ToolActionFieldSelectorSelectedAggregation:ToolActionFieldSelectorSelectedAggregationsCollection:ToolActionFieldSelectorSelectedAggregation";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            
            // The base registration runs before this type's own, so the base type is already in
            // the context when this one is added.
            ToolActionDescriptionMetadata.Register(context);
              
            EnsureMetadata(context);

            
            context.RegisterDescriptionConstructor("ToolActionFieldSelector", () => { return new Synetors.Controls.Description.ToolActionFieldSelectorDescription(); });
context.Register("ToolActionFieldSelector", _metadata);
        }
    }
}
