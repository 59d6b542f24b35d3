/*
 * Builds, once per process, a table mapping property names to type strings for
 * LabelClickEventArgs. Register hands that table to a TypeDescriptionContext together with a
 * factory for LabelClickEventArgsDescription.
 */
namespace Synetors.Controls.Description
{
    /// <summary>The describer for LabelClickEventArgsDescription.</summary>
    public class LabelClickEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Shared by every context: the same instance is passed to each Register call.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // If the context already reports this table, returns early without calling MarkSeen.
            // Register continues either way.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // This is the only entry in the table.
            metadata["AllowSliceClick"] = "Boolean";
        }
        
        /// <summary>Registers the describers for LabelClickEventArgsDescription.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The delegate builds a new description on each call.
            context.RegisterDescriptionConstructor("LabelClickEventArgs", delegate() { return new LabelClickEventArgsDescription(); });
            context.Register("LabelClickEventArgs", _metadata);
        }
    }
}
