namespace Synetors.Controls.Description
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides metadata for <see cref="FunnelSliceDataContextDescription" />
    /// </summary>
    public class FunnelSliceDataContextDescriptionMetadata
    {
        /// <summary>
        /// Built once per process on first use, then shared by every context that registers this
        /// type.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Fills the shared map on first call, then marks it seen in this context so a later call
        /// with the same context stops early.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                // Inherited data context keys go in first, so "ItemOutline" is the only key this
                // type adds.
                FillMetadata(_metadata);
            }

            // avoid infinite recursion in files with one Description class
            if (context.HasMetadata(_metadata))
                return;
            // Marked before anything else is registered, so a cycle back into this type returns at
            // the HasMetadata check.
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            DataContextDescriptionMetadata.FillMetadata(metadata);
            metadata["ItemOutline"] = "Brush";
        }

        /// <summary>
        /// Registers the metadata for FunnelSliceDataContextDescription with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            // The base type is registered first so its entries exist in the context before this
            // type names it.
            DataContextDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The name given here must match what the description reports as its Type, or creation
            // by name and serialization will not line up.
            context.RegisterDescriptionConstructor("FunnelSliceDataContext", () => new FunnelSliceDataContextDescription());
            context.Register("FunnelSliceDataContext", _metadata);
        }
    }
}
