// WebGridDescriptionModule.cs

using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// WebGrid module
    /// </summary>
    [SwiftExposedToObjCAttribute]
    [DontObfuscate]
    public class WebGridDescriptionModule
    {
        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Load dependent modules
            WebColumnDescriptionModule.Register(context);
            // Toolbar modules follow the column module: first the toolbar itself, then its
            // actions, title, advanced filtering, exporter, hiding and pinning parts. Each call
            // only adds entries to the same context.
            WebGridToolbarDescriptionModule.Register(context);
            WebGridToolbarActionsDescriptionModule.Register(context);
            WebGridToolbarTitleDescriptionModule.Register(context);
            WebGridToolbarAdvancedFilteringDescriptionModule.Register(context);
            WebGridToolbarExporterDescriptionModule.Register(context);
            WebGridToolbarHidingDescriptionModule.Register(context);
            WebGridToolbarPinningDescriptionModule.Register(context);
            WebActionStripDescriptionModule.Register(context);
            // The editing and pinning modules below call this base module's Register again. Any
            // Register here must therefore tolerate being called repeatedly with the same context.
            WebGridActionsBaseDirectiveDescriptionModule.Register(context);
            WebGridEditingActionsDescriptionModule.Register(context);
            WebGridPinningActionsDescriptionModule.Register(context);
            // From this call on, event-argument and template-context types are registered through
            // their metadata classes directly rather than through a module.
            WebForOfStateEventArgsDescriptionMetadata.Register(context);
            WebGroupingExpressionEventArgsDescriptionMetadata.Register(context);
            WebGroupByExpandStateEventArgsDescriptionMetadata.Register(context);
            WebGroupingDoneEventArgsDescriptionMetadata.Register(context);
            WebGridMasterDetailContextDescriptionMetadata.Register(context);
            WebGroupByRowSelectorTemplateContextDescriptionMetadata.Register(context);
            WebGroupByRowTemplateContextDescriptionMetadata.Register(context);
            // The grid's own metadata is registered after its event and context types and before
            // the template container and child content modules.
            WebGridDescriptionMetadata.Register(context);
            TemplateContainerDescriptionModule.Register(context);
            ChildContentDescriptionModule.Register(context);
        }
    }
}
