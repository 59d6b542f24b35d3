/*
 * Registers everything a pivot data selector needs in one call: first the pivot grid module, then
 * the selector's own metadata, then the template container and child content modules.
 */
namespace Synetors.Controls.Description
{
    using Synetors.Controls;
    using System.ComponentModel;
    using System.Runtime.Versioning;

    [global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebPivotDataSelectorDescriptionModule
    {

        public static void Register(TypeDescriptionContext context)
        {
            WebPivotGridDescriptionModule.Register(context);
            WebPivotDataSelectorDescriptionMetadata.Register(context);
            TemplateContainerDescriptionModule.Register(context);
            ChildContentDescriptionModule.Register(context);

        }
    }
}
