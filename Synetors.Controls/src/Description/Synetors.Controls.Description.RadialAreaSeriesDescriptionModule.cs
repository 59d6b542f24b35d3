/*
 * Entry point for "RadialAreaSeries": Register forwards the context to
 * RadialAreaSeriesDescriptionMetadata.Register.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class RadialAreaSeriesDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            RadialAreaSeriesDescriptionMetadata.Register(context);
        }
    }
}
