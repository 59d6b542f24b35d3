/*
 * Builds the property metadata for the WebThemeProvider description and registers it with a
 * TypeDescriptionContext, together with a factory that creates WebThemeProviderDescription. The
 * table is filled once into a static dictionary, and that same instance is handed to every
 * context. Register first runs EnsureMetadata, which builds the table on first use and marks it
 * seen on the context. It then registers the factory and the table under the key
 * "WebThemeProvider".
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(TagName="igc-theme-provider")]
    /// Theme provider for Ignite UI for Web Components, React, Angular.
    /// </summary>
    public class WebThemeProviderDescriptionMetadata
    {
        /// <summary>
        /// Static, so one table serves every context; it stays null until the first EnsureMetadata
        /// call.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata) == true)
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"]="String:ThemeProvider";
            metadata["__tagNameWC"]="String:igc-theme-provider";
            metadata["__skipModuleRegisterWebComponents"]="Boolean";
            metadata["__importTypesWebComponents"]="String:igniteui-webcomponents";
            metadata["Theme"]="ExportedType:string:Theme";
            metadata["Theme@stringUnion"]="WebComponents;React";
            metadata["Theme@names"]="Material;Bootstrap;Indigo;Fluent";
            metadata["Variant"]="ExportedType:string:ThemeVariant";
            metadata["Variant@stringUnion"]="WebComponents;React";
            metadata["Variant@names"]="Light;Dark";
        }
        /// <summary>
        /// Registers type, constructor and metadata for WebThemeProviderDescription with context.
        /// </summary>
        /// <param name="context">The context used to register type information.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebThemeProvider", delegate()
            {
                return new WebThemeProviderDescription();
            }
            );
            
            context.Register("WebThemeProvider", _metadata);
        }
    }
}
