/*
 * Module entry point for the WebTextarea description group. It passes the context straight to
 * WebTextareaDescriptionMetadata.Register and adds no steps of its own.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [DescriptionModule(name: "WebTextareaDescriptionModule")]
    /// </summary>
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class WebTextareaDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebTextareaDescriptionMetadata.Register(context);
        }
    }
}
