/*
 * Registers WebGridTemplateContext with its constructor and entry table. The first time a context
 * lacks the table, it also registers WebGridBaseDirective, the type that the Implicit entry points
 * to. The static table is filled once per process and reused across contexts.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridTemplateContextDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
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
            // MarkSeen runs before the dependency call, so the base directive is registered only
            // on the path where HasMetadata did not report this table.
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:GridTemplateContext";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Implicit is typed as a single exported type rather than a collection, matching the
            // single reference held by the description.
            metadata["Implicit"] = "ExportedType:WebGridBaseDirective";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridTemplateContext", () => { return new Synetors.Controls.Description.WebGridTemplateContextDescription(); });
            context.Register("WebGridTemplateContext", _metadata);
        }
    }
}
