/*
 * Registers the description of the arguments for the data-binding event. There is no base
 * metadata, so FillMetadata adds only two data-reference entries, one for ResolvedValueRef and one
 * for RowObjectRef. Register goes straight to the lazy fill and seen check, then the factory and
 * the type entry.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: Provides arguments for the DataBindingEventHandler.
    /// </summary>
    public class DataBindingEventArgsDescriptionMetadata
    {
        static DataBindingEventArgsDescriptionMetadata()
        {
        }

        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Built once on first use and shared by every later Register call.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                DataBindingEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }
            if ( context.HasMetadata(_metadata) ) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Both string properties are described as data references rather than as plain
            // strings.
            metadata["ResolvedValueRef"] = "(w:ResolvedValue,p:ResolvedValue)DataRef";
            metadata["RowObjectRef"] = "(w:RowObject,p:RowObject)DataRef";
        }

        /// <summary>
        /// Register the DataBindingEventArgs type with a TypeDescriptionProvider.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The name matches DataBindingEventArgsDescription.Type.
            context.RegisterDescriptionConstructor("DataBindingEventArgs", () => { return new DataBindingEventArgsDescription(); });
            context.Register("DataBindingEventArgs", _metadata);
        }
    }
}
