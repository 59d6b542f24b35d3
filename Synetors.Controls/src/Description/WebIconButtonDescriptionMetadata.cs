/*
 * Builds the icon-button metadata table on top of the button-base entries and registers it with a
 * factory under "WebIconButton". Register first registers the button base, then marks this table
 * in the context, then adds the factory and the table. FillMetadata writes the base entries before
 * its own, so on any shared key the icon-button value is the one that stays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebIconButtonDescriptionMetadata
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
            // Runs first so the assignments below win on shared keys; for example,
            // __qualifiedNameTS ends as "String:IconButton" whatever the base wrote.
            WebButtonBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:IconButton";
            metadata["__tagNameWC"] = "String:igc-icon-button";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["IconName"] = "(wc:Name)String";
            metadata["Collection"] = "String";
            metadata["Mirrored"] = "Boolean";
            metadata["Variant"] = "ExportedType:string:IconButtonVariant";
            // Keys with an @ suffix attach facets to Variant; @names is a semicolon-separated
            // list, here of three names.
            metadata["Variant@stringUnion"] = "WebComponents;React";
            metadata["Variant@names"] = "Contained;Flat;Outlined";
        }

        public static void Register(TypeDescriptionContext context)
        {
            WebButtonBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebIconButton", () => { return new WebIconButtonDescription(); });
            context.Register("WebIconButton", _metadata);
        }
    }
}
