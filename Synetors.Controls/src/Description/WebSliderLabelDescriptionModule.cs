namespace Synetors.Controls.Description
{
    using Synetors.Controls.Description;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a registration of a types of the module 'WebSliderLabel'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebSliderLabelDescriptionModule
    {
        /// <summary>
        /// The label depends on no other module, so only its own metadata registers.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebSliderLabelDescriptionMetadata.Register(context);
        }
    }
}
