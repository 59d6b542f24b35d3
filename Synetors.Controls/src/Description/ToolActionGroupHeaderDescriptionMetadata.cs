/*
 * Builds and registers the property table for ToolActionGroupHeader on top of the base tool action
 * table. The static dictionary is filled only once. Register registers the base type, makes sure
 * the table exists, then adds a factory and the table under ToolActionGroupHeader.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;using System.Xml;
namespace Synetors.Controls.Description
{
    public class ToolActionGroupHeaderDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                var localMetadata = new Dictionary<string, string>();
                
                // Fill the metadata
                ToolActionGroupHeaderDescriptionMetadata.FillMetadata(localMetadata);
                
                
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
            // Base entries are copied first, and the two Brush entries are then written over any
            // base keys with the same names.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
            metadata[@"ActualBackIconColor"] = @"Brush";

metadata[@"BackIconColor"] = @"Brush";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            
            // Registers the base type before this one, and EnsureMetadata then fills _metadata for
            // the context.Register call that follows.
            ToolActionDescriptionMetadata.Register(context);
              
            EnsureMetadata(context);

            
            context.RegisterDescriptionConstructor("ToolActionGroupHeader", () => { return new Synetors.Controls.Description.ToolActionGroupHeaderDescription(); });
context.Register("ToolActionGroupHeader", _metadata);
        }
    }
}
