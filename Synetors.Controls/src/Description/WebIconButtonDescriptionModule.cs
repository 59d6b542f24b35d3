/*
 * Registers the button base through its module and then the icon button's metadata, so the base is
 * in the context before the derived type.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebIconButtonDescriptionModule 
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebButtonBaseDescriptionModule.Register(context);
            WebIconButtonDescriptionMetadata.Register(context);
        }
    }

}
