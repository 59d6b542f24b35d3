namespace Synetors.Controls.Description
{
    using Synetors.Controls.Description;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a registration of a types of the module 'WebSliderBase'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebSliderBaseDescriptionModule
    {
        /// <summary>
        /// Has no dependencies. The slider module calls this before it registers the slider.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebSliderBaseDescriptionMetadata.Register(context);
        }
    }
}
