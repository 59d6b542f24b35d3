/*
 * Registers, on one context, every module WebSelect depends on: the combo-box-like base, the icon,
 * input, group, header and item modules, and the item event arguments. WebSelect's own metadata is
 * registered last, after all of these.
 */
namespace Synetors.Controls.Description
{
    using Synetors.Controls.Description;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a registration of a types of the module 'WebSelect'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebSelectDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebComboBoxBaseLikeDescriptionModule.Register(context);
            WebIconDescriptionModule.Register(context);
            WebInputDescriptionModule.Register(context);
            WebSelectGroupDescriptionModule.Register(context);
            WebSelectHeaderDescriptionModule.Register(context);
            WebSelectItemDescriptionModule.Register(context);
            WebSelectItemComponentEventArgsDescriptionMetadata.Register(context);
            WebSelectDescriptionMetadata.Register(context);
        }
    }
}
