/*
 * Builds a string-to-string table that describes each ToolActionComboInfo property, builds it only
 * once and keeps it in a static field, then hands it to a TypeDescriptionContext. Register
 * registers the base info type first, then makes sure the table exists, then registers a
 * constructor and the table under the same key. FillMetadata copies the base entries before adding
 * its own, so a combo entry replaces any base entry with the same key.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;using System.Xml;
namespace Synetors.Controls.Description
{
    public class ToolActionComboInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The table is filled into a local dictionary and stored afterwards, and later calls
            // reuse it, so every context receives the same dictionary instance.
            if (_metadata == null)
            {
                var localMetadata = new Dictionary<string, string>();
                
                // Fill the metadata
                ToolActionComboInfoDescriptionMetadata.FillMetadata(localMetadata);
                
                
                _metadata = localMetadata;
            }
            
            // A context that already holds this dictionary is left as it is; any other context is
            // marked as having seen it.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
        
            context.MarkSeen(_metadata);
          
            
        }

      
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            metadata[@"DataSourceRef"] = @"(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";

metadata[@"DisplayMemberPath"] = @"String";

metadata[@"ValueMemberPath"] = @"String";

metadata[@"SelectedValuesRef"] = @"(w:SelectedValues,p:SelectedValues)DataRef:object";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            
            ToolActionInfoDescriptionMetadata.Register(context);
              
            // Must run before context.Register below, because on the first call _metadata is still
            // null until EnsureMetadata builds it.
            EnsureMetadata(context);

            
            context.RegisterDescriptionConstructor("ToolActionComboInfo", () => { return new Synetors.Controls.Description.ToolActionComboInfoDescription(); });
context.Register("ToolActionComboInfo", _metadata);
        }
    }
}
