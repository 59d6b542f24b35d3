namespace Synetors.Controls.Description
{
    using Synetors.Controls.Description;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a registration of a types of the module 'WebSelectItem'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebSelectItemDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebBaseOptionLikeDescriptionModule.Register(context);
            WebSelectItemDescriptionMetadata.Register(context);
        }
    }
}
