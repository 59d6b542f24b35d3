/*
 * Defines two registration modules. The icons module's Register does nothing. The toolbar module
 * registers the icons module, then the annotation, trend line and interactivity modules, then the
 * callout, value and crosshair layer modules.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartToolbarIconsDescriptionModule
    {
        /// <summary>
        /// Empty body, so a call with any context, including null, leaves that context unchanged.
        /// </summary>
        public static  void Register(TypeDescriptionContext context)
        {
        }
    }

    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartToolbarDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            // Registered first, although it adds nothing to the context.
            DataChartToolbarIconsDescriptionModule.Register(context);
            DataChartAnnotationDescriptionModule.Register(context);
            AnnotationLayerProxyDescriptionModule.Register(context);
            DataChartCategoryTrendLineDescriptionModule.Register(context);
            DataChartInteractivityDescriptionModule.Register(context);
            CalloutLayerDescriptionModule.Register(context);
            ValueLayerDescriptionModule.Register(context);
            CrosshairLayerDescriptionModule.Register(context);
        }
    }
}
