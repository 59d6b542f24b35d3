namespace Synetors.Controls.Description
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Responsible for initializing the  a application with metadata for 'Synetors'.
    /// </summary>
    [SwiftExposedToObjCAttribute()]
    [DontObfuscateAttribute()]
    public class PopupDescriptionModule
    {
        /// <summary>
        /// The child content module is registered before the popup metadata; both paths rely on the
        /// context's seen check to make repeated registration harmless.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            ChildContentDescriptionModule.Register(context);
            PopupDescriptionMetadata.Register(context);
        }
    }
}
