/*
 * Module entry point for the theme provider. It forwards the context to
 * WebThemeProviderDescriptionMetadata.Register, so registering this module registers the
 * WebThemeProvider factory and metadata.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [DescriptionModule(name: "WebThemeProviderDescriptionModule")]
    /// </summary>
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class WebThemeProviderDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebThemeProviderDescriptionMetadata.Register(context);
        }
    }
}
