/*
 * Runs the input-base module, whose Register is empty, and then the input metadata registration,
 * which itself registers the input base first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebInputDescriptionModule 
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebInputBaseDescriptionModule.Register(context);
            WebInputDescriptionMetadata.Register(context);
        }
    }

}
