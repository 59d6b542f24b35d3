/*
 * Builds one table that maps each property of the coercing-value event args description to a type
 * descriptor string, and registers it with a TypeDescriptionContext together with a factory for
 * new instances. Register calls EnsureMetadata first. EnsureMetadata fills the table once per
 * process. The first time a given context has not seen that table, it also registers the
 * PropertyEditorDescriptionObject metadata that two of the properties name.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class PropertyEditorPropertyDescriptionCoercingValueEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Static, so after the first build one dictionary is shared by every context.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            
            // Value
            metadata["Value"] = "Unknown";
    
            // ComplexValue
            metadata["ComplexValue"] = "ExportedType:PropertyEditorDescriptionObject";
    
            // ComplexValues
            metadata["ComplexValues"] = "Collection:PropertyEditorDescriptionObject:PropertyEditorDescriptionObjectCollection:PropertyEditorDescriptionObject";
        }

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            
            // If the context already reports this table, the dependency registration below is
            // skipped, but Register still adds the constructor and table again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            
            // ComplexValue and ComplexValues name PropertyEditorDescriptionObject in their
            // descriptors, so that type's metadata is registered here.
            PropertyEditorDescriptionObjectDescriptionMetadata.Register(context);
      
        }
    
        /// <summary>
        /// Registers the metadata & constructor for the PropertyEditorPropertyDescriptionCoercingValueEventArgs description
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            
            context.RegisterDescriptionConstructor("PropertyEditorPropertyDescriptionCoercingValueEventArgs", () =>
            {
                return new PropertyEditorPropertyDescriptionCoercingValueEventArgsDescription();
            });
          
            context.Register("PropertyEditorPropertyDescriptionCoercingValueEventArgs", _metadata);
            }
    }
}
