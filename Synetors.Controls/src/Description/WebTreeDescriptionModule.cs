namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides module registration for the Web.Tree.Description module
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeDescriptionModule
    {
        /// <summary>
        /// Registers the module with the specified TypeDescriptionContext instance.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext that is used to register the module.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The item module comes first. The selection and item event args then find its
            // metadata already seen and skip registering it again.
            WebTreeItemDescriptionModule.Register(context);
            WebTreeSelectionEventArgsDescriptionMetadata.Register(context);
            WebTreeItemComponentEventArgsDescriptionMetadata.Register(context);
            // WebTreeDescriptionMetadata is registered last, after the item and event-args types
            // it may refer to.
            WebTreeDescriptionMetadata.Register(context);
        }
    }
}
