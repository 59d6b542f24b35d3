/*
 * Registers everything the pivot grid's descriptions rely on in one TypeDescriptionContext. This
 * covers the column, toolbar, action strip, grid action and date dimension modules, the metadata
 * for the pivot event argument and template context types, the pivot grid's own metadata, and the
 * template container and child content modules. Register only hands the same context to each
 * callee in sequence and keeps no state of its own. Any deduplication when two entries share a
 * dependency happens inside the callees, as the metadata classes do through the context's seen
 * check.
 */
namespace Synetors.Controls.Description 
{
    using Synetors;
    using Synetors.Controls;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Media3D;
    using Synetors;

    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
[System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public  class WebPivotGridDescriptionModule
    {
        /// <summary>
        /// Every call receives the same context, so all registrations end up in one place. A new
        /// pivot-grid-related type needs its Register call added to this list. Without it, that
        /// type's factory and metadata are absent from the context unless another registered
        /// metadata class pulls it in as a dependency. The order only matters to the extent the
        /// callees depend on what earlier calls added.
        /// </summary>
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebColumnDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarActionsDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarTitleDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarAdvancedFilteringDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarExporterDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarHidingDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarPinningDescriptionModule.Register(context);
            Synetors.Controls.Description.WebActionStripDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridActionsBaseDirectiveDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridEditingActionsDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridPinningActionsDescriptionModule.Register(context);
            Synetors.Controls.Description.WebPivotDateDimensionDescriptionModule.Register(context);
            Synetors.Controls.Description.WebDimensionsChangeEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPivotConfigurationChangedEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPivotDimensionEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPivotValueEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebSortingExpressionEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebValuesChangeEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPivotGridValueTemplateContextDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnTemplateContextDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPivotGridDescriptionMetadata.Register(context);
            Synetors.Controls.Description.TemplateContainerDescriptionModule.Register(context);
            Synetors.Controls.Description.ChildContentDescriptionModule.Register(context);
        }
    }
}
