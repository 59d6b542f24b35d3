/*
 * Registers the list-item metadata and factory; no base or dependent type is added first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebListItemDescriptionModule 
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebListItemDescriptionMetadata.Register(context);
        }
    }

}
