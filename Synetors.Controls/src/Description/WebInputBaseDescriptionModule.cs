/*
 * Register is empty; the input-base metadata reaches a context through derived metadata classes
 * such as WebInputDescriptionMetadata.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebInputBaseDescriptionModule 
    {
        public static void Register(TypeDescriptionContext context)
        {
        }
    }

}
