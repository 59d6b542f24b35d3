namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides module registration for the Web.WebTreeItem.Description module
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeItemDescriptionModule
    {
        /// <summary>
        /// Registers the module with the specified TypeDescriptionContext instance.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext that is used to register the module.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // This only registers the tree item. The event-args types are registered by
            // WebTreeDescriptionModule.
            WebTreeItemDescriptionMetadata.Register(context);
        }
    }
}
