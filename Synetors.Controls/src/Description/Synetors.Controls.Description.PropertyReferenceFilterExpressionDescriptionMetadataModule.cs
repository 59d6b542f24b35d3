/*
 * Registers "PropertyReferenceFilterExpression" with a context. The base filter-expression types
 * are registered first. A static table is then filled once with the base entries plus
 * "PropertyReference" as "String", and marked seen unless the context already has it. Last, a
 * factory for PropertyReferenceFilterExpressionDescription is added and the table is registered
 * under the type name.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class PropertyReferenceFilterExpressionDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            FilterExpressionDescriptionMetadata.FillMetadata(metadata);

            // Added after the base entries, so it overrides any base entry with the same key.
            metadata["PropertyReference"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            FilterExpressionDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "PropertyReferenceFilterExpression",
                () => { return new PropertyReferenceFilterExpressionDescription(); });

            context.Register("PropertyReferenceFilterExpression", _metadata);
        }
    }
}
