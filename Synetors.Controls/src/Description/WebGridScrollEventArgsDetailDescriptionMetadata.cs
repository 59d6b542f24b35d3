/*
 * Builds the entry table for WebGridScrollEventArgsDetail on top of the WebBaseEventArgsDetail
 * table and registers it in a TypeDescriptionContext. Register first registers the base type. It
 * then makes sure the shared static table exists. Last, it records a factory for new
 * WebGridScrollEventArgsDetailDescription objects and the table under the same key.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridScrollEventArgsDetailDescriptionMetadata
    {
        /// <summary>
        /// Filled once on first use; every later context passed to Register gets this same
        /// dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already reports this table returns early here, yet Register still
            // runs its constructor and table registrations after this call.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base entries go in first, so any key the base also sets is overwritten by the
            // values below.
            Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:GridScrollEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Direction"] = "String";
            metadata["Event"] = "Unknown";
            metadata["ScrollPosition"] = "Number:double";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridScrollEventArgsDetail", () => { return new Synetors.Controls.Description.WebGridScrollEventArgsDetailDescription(); });
            context.Register("WebGridScrollEventArgsDetail", _metadata);
        }
    }
}
