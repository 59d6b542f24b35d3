/*
 * Registers the list-header metadata and factory; nothing else is put in the context first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebListHeaderDescriptionModule 
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebListHeaderDescriptionMetadata.Register(context);
        }
    }

}
