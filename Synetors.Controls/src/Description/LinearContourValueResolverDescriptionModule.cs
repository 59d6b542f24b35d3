/*
 * Registers the LinearContourValueResolver description, along with the base resolver description
 * that its metadata class registers first.
 */
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.SwiftExposedToObjC]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class LinearContourValueResolverDescriptionModule
    {
        /// <summary>Registers the LinearContourValueResolver description.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Does nothing beyond delegating to the metadata class.
            LinearContourValueResolverDescriptionMetadata.Register(context);
        }
    }
}
