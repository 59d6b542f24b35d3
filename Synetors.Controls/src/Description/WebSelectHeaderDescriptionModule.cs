namespace Synetors.Controls.Description
{
    using Synetors.Controls.Description;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a registration of a types of the module 'WebSelectHeader'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebSelectHeaderDescriptionModule
    {
        /// <summary>
        /// The header depends on no other module, so only its own metadata registers.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebSelectHeaderDescriptionMetadata.Register(context);
        }
    }
}
