/*
 * Registers the list type's metadata and factory; no base type or dependent type is registered
 * first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebListDescriptionModule 
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebListDescriptionMetadata.Register(context);
        }
    }

}
