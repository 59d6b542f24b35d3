/*
 * Registers "PrimaryKeyValue" with a context. No base type is registered first. A static table of
 * exactly three entries, "__marshalByValue", "Key" and "Value", is built once and marked seen
 * unless the context already has it. A factory for PrimaryKeyValueDescription and the table are
 * then registered under the type name.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class PrimaryKeyValueDescriptionMetadata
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

            // No base FillMetadata call precedes these entries, so the table holds exactly these
            // three keys.
            metadata["__marshalByValue"] = "Boolean";

            metadata["Key"] = "Array:string";
            // Stored as one literal string under "Value". Nothing in this class parses its
            // parenthesised prefix.
            metadata["Value"] = "(w:Value/ObjectArrayTransform,xam:Value/ObjectArrayTransform,wf:Value/ObjectArrayTransform)Collection:object:Array:Object";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "PrimaryKeyValue",
                () => { return new PrimaryKeyValueDescription(); });

            context.Register("PrimaryKeyValue", _metadata);
        }
    }
}
