/*
 * Registers "PropertyUpdatedEventArgs" with a context. No base type is registered first. A static
 * table with "PropertyName", "OldValueRef" and "NewValueRef" is built once and marked seen unless
 * the context already has it. A factory for PropertyUpdatedEventArgsDescription and the table are
 * then registered under the type name.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class PropertyUpdatedEventArgsDescriptionMetadata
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

            metadata["PropertyName"] = "String";
            // The key ends in "Ref", but the parenthesised prefix names "OldValue". The whole
            // string is stored as a literal and not parsed here.
            metadata["OldValueRef"] = "(w:OldValue,p:OldValue)DataRef";
            metadata["NewValueRef"] = "(w:NewValue,p:NewValue)DataRef";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "PropertyUpdatedEventArgs",
                () => { return new PropertyUpdatedEventArgsDescription(); });

            context.Register("PropertyUpdatedEventArgs", _metadata);
        }
    }
}
