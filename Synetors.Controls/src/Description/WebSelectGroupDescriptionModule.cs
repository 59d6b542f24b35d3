namespace Synetors.Controls.Description
{
    using Synetors.Controls.Description;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a registration of a types of the module 'WebSelectGroup'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebSelectGroupDescriptionModule
    {
        /// <summary>
        /// The item module registers first, so the item type and its base exist before the group
        /// that refers to them.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebSelectItemDescriptionModule.Register(context);
            WebSelectGroupDescriptionMetadata.Register(context);
        }
    }
}
