/*
 * Entry point for the "PolarSplineSeries" type: Register forwards the context to
 * PolarSplineSeriesDescriptionMetadata.Register, which does all the work.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class PolarSplineSeriesDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            PolarSplineSeriesDescriptionMetadata.Register(context);
        }
    }
}
