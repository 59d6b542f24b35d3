namespace Synetors.Controls.Description
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Responsible for initializing the  a application with metadata for 'Synetors'.
    /// </summary>
    [SwiftExposedToObjCAttribute()]
    [DontObfuscateAttribute()]
    public class PrefixDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            // Registers the child content module first, the same order used by the popup module.
            ChildContentDescriptionModule.Register(context);
            PrefixDescriptionMetadata.Register(context);
        }
    }
}
