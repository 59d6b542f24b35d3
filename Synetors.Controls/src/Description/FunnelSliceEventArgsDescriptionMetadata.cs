namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides metadata for <see cref="FunnelSliceEventArgsDescription" />
    /// </summary>
    public class FunnelSliceEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Shared across all contexts and filled only once; later changes to it show in every
        /// context that registered it.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// This type pulls in no other descriptions, so past MarkSeen there is nothing more to
        /// register.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // avoid infinite recursion in files with one Description class
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Keys must match the MarkDirty names in FunnelSliceEventArgsDescription exactly.
            metadata["Index"] = "Number:int";
            metadata["Bounds"] = "PixelRect";
            // The parenthesised prefix gives per-platform names, here "Item" for both the w and p
            // targets, in front of the DataRef value type.
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
            metadata["Position"] = "PixelPoint";
        }

        /// <summary>
        /// Registers the metadata for FunnelSliceEventArgsDescription with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            // Registered without a base call because the description derives directly from
            // Description.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FunnelSliceEventArgs", () => new FunnelSliceEventArgsDescription());
            context.Register("FunnelSliceEventArgs", _metadata);
        }
    }
}
