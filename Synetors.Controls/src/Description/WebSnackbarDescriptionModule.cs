namespace Synetors.Controls.Description
{
    using Synetors.Controls.Description;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a registration of a types of the module 'WebSnackbar'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebSnackbarDescriptionModule
    {
        /// <summary>
        /// The base module registers first, so the alert-like type exists before the snackbar that
        /// extends it.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebBaseAlertLikeDescriptionModule.Register(context);
            WebSnackbarDescriptionMetadata.Register(context);
        }
    }
}
