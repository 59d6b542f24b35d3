/*
 * Builds the metadata for 'PropertyEditorDataSource' once into a static dictionary and records it
 * as seen once per context. Register then gives the context a factory and the dictionary under
 * that key.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    public class PropertyEditorDataSourceDescriptionMetadata{
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        /// <summary>
        /// Registers no other type's metadata; the only work done per context is the HasMetadata
        /// check and MarkSeen.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["DescriptionType"] = "String";
            // The parenthesized prefix before 'DataRef' is part of the value string; this class
            // only stores that string and passes it to the context.
            metadata["ContextRef"] = "(w:Context,p:Context)DataRef::object";
        }

        /// <summary>
        /// Un-obfuscated, pre-parsed [and cached] view of description metadata 'meta-information' 
        /// used during runtime to determine property, constructor, type information
        /// about 'PropertyEditorDataSource'.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PropertyEditorDataSource", () => {return new PropertyEditorDataSourceDescription();});
            context.Register("PropertyEditorDataSource", _metadata);
        }
    }
}
