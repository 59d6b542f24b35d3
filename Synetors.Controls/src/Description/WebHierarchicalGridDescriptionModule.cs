/*
 * Serves as one entry point that registers the hierarchical grid's description, along with the
 * column, toolbar, action-strip, row-island, template-container and child-content descriptions it
 * is used with.
 */
using Synetors.Shared;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebHierarchicalGridDescriptionModule
    {
        /// <summary>
        /// The grid's own metadata is registered after the row island module and before the
        /// template container and child content modules.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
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
            WebRowIslandDescriptionModule.Register(context);
            WebHierarchicalGridDescriptionMetadata.Register(context);
            TemplateContainerDescriptionModule.Register(context);
            ChildContentDescriptionModule.Register(context);
        }
    }
}
