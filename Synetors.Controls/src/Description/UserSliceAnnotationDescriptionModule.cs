/*
 * Single entry point for the slice annotation type. It forwards to
 * UserSliceAnnotationDescriptionMetadata.Register, which also runs the shape and axis
 * registrations.
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;
    [DontObfuscate, SwiftExposedToObjC]
    public class UserSliceAnnotationDescriptionModule
    {
        public static void Register(TypeDescriptionContext context) {
            UserSliceAnnotationDescriptionMetadata.Register(context);
        }
    }
}
#pragma warning restore 1591
