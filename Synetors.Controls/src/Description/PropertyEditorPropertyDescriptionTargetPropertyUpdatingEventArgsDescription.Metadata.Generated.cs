/*
 * Registers the target-property-updating event args description with a TypeDescriptionContext,
 * using a lazily built static table of property descriptors and a constructor lambda for new
 * instances. EnsureMetadata here registers no other metadata, and all three descriptors name only
 * DataRef or String.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Keys are the C# property names; the indexer overwrites, so filling the same dictionary
        /// again leaves the same three entries.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            
            // TargetRef
            metadata["TargetRef"] = "(w:Target,p:Target)DataRef";
    
            // ValueRef
            metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
    
            // PropertyPath
            metadata["PropertyPath"] = "String";
        }

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            
            // An early return here only skips MarkSeen; Register still adds the constructor and
            // the table to the context.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            
      
        }
    
        /// <summary>
        /// Registers the metadata & constructor for the PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgs description
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            
            // Each call to the registered lambda returns a fresh, empty instance.
            context.RegisterDescriptionConstructor("PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgs", () =>
            {
                return new PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgsDescription();
            });
          
            context.Register("PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgs", _metadata);
            }
    }
}
