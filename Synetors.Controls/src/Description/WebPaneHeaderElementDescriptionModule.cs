namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The module class for the WebPaneHeaderElementDescription
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjCAttribute]
    public class WebPaneHeaderElementDescriptionModule
    {

        /// <summary>
        /// Call this method in order to register all the metadata for all the 
        /// types within this assembly.
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            // Registering the header element also registers the drag service metadata it depends
            // on; repeated calls on one context return early.
            WebPaneHeaderElementDescriptionMetadata.Register(context);
        }
    }
}
