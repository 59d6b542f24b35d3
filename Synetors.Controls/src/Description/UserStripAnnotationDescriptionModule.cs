/*
 * Single entry point for the strip annotation type. It forwards to
 * UserStripAnnotationDescriptionMetadata.Register, which also runs the shape and axis
 * registrations.
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;
    [DontObfuscate, SwiftExposedToObjC]
    public class UserStripAnnotationDescriptionModule
    {
        public static void Register(TypeDescriptionContext context) {
            UserStripAnnotationDescriptionMetadata.Register(context);
        }
    }
}
#pragma warning restore 1591
