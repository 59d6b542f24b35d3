/*
 * Registers the date dimension by delegating to its metadata class, which also registers the base
 * dimension and the date options metadata.
 */
namespace Synetors.Controls.Description
{
    using Synetors.Controls;
    using System.ComponentModel;
    using System.Runtime.Versioning;

    [global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebPivotDateDimensionDescriptionModule
    {

        public static void Register(TypeDescriptionContext context)
        {
            WebPivotDateDimensionDescriptionMetadata.Register(context);
        }
    }
}
