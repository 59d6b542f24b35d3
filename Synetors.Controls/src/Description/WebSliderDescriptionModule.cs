namespace Synetors.Controls.Description
{
    using Synetors.Controls.Description;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a registration of a types of the module 'WebSlider'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebSliderDescriptionModule
    {
        /// <summary>
        /// The base module registers first, so 'WebSliderBase' is in place before 'WebSlider',
        /// whose table copies its keys.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebSliderBaseDescriptionModule.Register(context);
            WebSliderDescriptionMetadata.Register(context);
        }
    }
}
