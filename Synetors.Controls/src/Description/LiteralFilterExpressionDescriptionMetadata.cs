/*
 * Describes LiteralFilterExpression for a TypeDescriptionContext on top of FilterExpression. The
 * base entries are written into the map first, then LiteralValue and LeaveUnquoted. Register
 * registers the base type before this one.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>The describer for LiteralFilterExpressionDescription.</summary>
    public class LiteralFilterExpressionDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            FilterExpressionDescriptionMetadata.FillMetadata(metadata);
            // Unknown matches the object-typed property, which can hold any value.
            metadata["LiteralValue"] = "Unknown";
            metadata["LeaveUnquoted"] = "Boolean";
        }
        
        /// <summary>Registers the describers for LiteralFilterExpressionDescription.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Runs on every Register call before EnsureMetadata, so the base is registered first
            // even when this map has already been marked seen.
            FilterExpressionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("LiteralFilterExpression", delegate() { return new LiteralFilterExpressionDescription(); });
            // The same static map instance is registered with every context.
            context.Register("LiteralFilterExpression", _metadata);
        }
    }
}
