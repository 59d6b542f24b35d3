/*
 * Makes the bubble series description available to a type description context by handing the
 * context to BubbleSeriesDescriptionMetadata.Register, which does all of the registration.
 */
#pragma warning disable 1591
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    public class BubbleSeriesDescriptionModule
    {
        static public void Register(TypeDescriptionContext context)
        {
            BubbleSeriesDescriptionMetadata.Register(context);
        }
    }
}
#pragma warning restore 1591
