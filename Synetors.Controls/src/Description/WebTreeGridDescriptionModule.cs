namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides module registration for the Web.TreeGrid.Description module
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeGridDescriptionModule
    {
        /// <summary>
        /// Registers the module with the specified TypeDescriptionContext instance.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext that is used to register the module.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // This registers every module the tree grid needs: columns, toolbar parts, action
            // strips, templates and child content. Each Register call returns early for metadata a
            // context has already seen.
            WebColumnDescriptionModule.Register(context);
            WebGridToolbarDescriptionModule.Register(context);
            WebGridToolbarActionsDescriptionModule.Register(context);
            WebGridToolbarTitleDescriptionModule.Register(context);
            WebGridToolbarAdvancedFilteringDescriptionModule.Register(context);
            WebGridToolbarExporterDescriptionModule.Register(context);
            WebGridToolbarHidingDescriptionModule.Register(context);
            WebGridToolbarPinningDescriptionModule.Register(context);
            WebActionStripDescriptionModule.Register(context);
            WebGridActionsBaseDirectiveDescriptionModule.Register(context);
            WebGridEditingActionsDescriptionModule.Register(context);
            WebGridPinningActionsDescriptionModule.Register(context);
            // The tree-grid metadata is registered after the column, toolbar and action modules.
            // Template and child-content modules follow it.
            WebTreeGridDescriptionMetadata.Register(context);
            TemplateContainerDescriptionModule.Register(context);
            ChildContentDescriptionModule.Register(context);
        }

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebTreeGridDescriptionModule"/> class.
        /// </summary>
        public WebTreeGridDescriptionModule()
        {
        }
    }
}
