/*
 * Builds the icon metadata table once and registers it with a WebIconDescription factory under
 * "WebIcon". The first time a context lacks the table, EnsureMetadata marks it and then registers
 * the icon-meta type through RegisterOtherTypes. A fresh icon registration therefore brings that
 * type along.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebIconDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Dependent types are registered only on a context's first sight of this table, never on
        /// repeat calls.
        /// </summary>
        private static void RegisterOtherTypes(TypeDescriptionContext context)
        {
            WebIconMetaDescriptionMetadata.Register(context);
        }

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
            // Marking comes before RegisterOtherTypes. If HasMetadata reports marked tables, a
            // registration chain that leads back to WebIcon stops at the check above instead of
            // repeating.
            context.MarkSeen(_metadata);
            RegisterOtherTypes(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:Icon";
            metadata["__tagNameWC"] = "String:igc-icon";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["IconName"] = "(wc:Name)String";
            metadata["Collection"] = "String";
            metadata["Mirrored"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebIcon", () => { return new WebIconDescription(); });
            context.Register("WebIcon", _metadata);
        }
    }
}
