/*
 * Registers the annotation-related layer types by calling eighteen module Register methods in
 * sequence with one context, from the crosshair layer through user annotation information. The
 * slice and strip modules reach their shape and range metadata through their own Register chains,
 * so this list does not name those base layers.
 */
using Synetors;
using System.Windows.Markup;

using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class DataChartAnnotationDescriptionModule
    {
        /// <summary>
        /// Registers components into the dictionary.
        /// </summary>
        /// <param name="context">The context object holding the dictionary to register descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Order is kept as listed, and each call finishes its own chain of base and dependent
            // registrations before the next begins.
            CrosshairLayerDescriptionModule.Register(context);
            CategoryToolTipLayerDescriptionModule.Register(context);
            ItemToolTipLayerDescriptionModule.Register(context);
            UserAnnotationToolTipLayerDescriptionModule.Register(context);
            CategoryItemHighlightLayerDescriptionModule.Register(context);
            CategoryHighlightLayerDescriptionModule.Register(context);
            FinalValueLayerDescriptionModule.Register(context);
            CalloutLayerDescriptionModule.Register(context);
            DataToolTipLayerDescriptionModule.Register(context);
            ValueLayerDescriptionModule.Register(context);
            TrendLineLayerDescriptionModule.Register(context);
            DataAnnotationBandLayerDescriptionModule.Register(context);
            DataAnnotationLineLayerDescriptionModule.Register(context);
            DataAnnotationRectLayerDescriptionModule.Register(context);
            DataAnnotationSliceLayerDescriptionModule.Register(context);
            DataAnnotationStripLayerDescriptionModule.Register(context);
            UserAnnotationLayerDescriptionModule.Register(context);
            UserAnnotationInformationDescriptionModule.Register(context);

        }
    }
}
