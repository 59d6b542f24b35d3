/*
 * Registers the toast in base-first order: the alert-like base module runs before the toast's own
 * metadata registration.
 */
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class WebToastDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {

			WebBaseAlertLikeDescriptionModule.Register(context);
			WebToastDescriptionMetadata.Register(context);
        }
    }
}
