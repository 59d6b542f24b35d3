/*
 * Entry point that registers the LineSeries description, and through it the base series
 * description, with a context by delegating to LineSeriesDescriptionMetadata.Register.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.SwiftExposedToObjC]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class LineSeriesDescriptionModule
    {
        /// <summary>Registers the LineSeries description.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            LineSeriesDescriptionMetadata.Register(context);
        }
    }
}
