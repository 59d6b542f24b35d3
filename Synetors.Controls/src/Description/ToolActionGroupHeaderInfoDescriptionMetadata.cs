/*
 * Registers the ToolActionGroupHeaderInfo type with a table that holds only the base info entries.
 * The static dictionary is built only once. Register registers the base info type, makes sure the
 * table exists, then adds a factory and the table under the new key.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;using System.Xml;
namespace Synetors.Controls.Description
{
    public class ToolActionGroupHeaderInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                var localMetadata = new Dictionary<string, string>();
                
                // Fill the metadata
                ToolActionGroupHeaderInfoDescriptionMetadata.FillMetadata(localMetadata);
                
                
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
            // Only base info entries are copied, so this table has the same contents as the base
            // info table but is a separate dictionary instance.
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            
            ToolActionInfoDescriptionMetadata.Register(context);
              
            // Must come before context.Register, which reads _metadata.
            EnsureMetadata(context);

            
            context.RegisterDescriptionConstructor("ToolActionGroupHeaderInfo", () => { return new Synetors.Controls.Description.ToolActionGroupHeaderInfoDescription(); });
context.Register("ToolActionGroupHeaderInfo", _metadata);
        }
    }
}
