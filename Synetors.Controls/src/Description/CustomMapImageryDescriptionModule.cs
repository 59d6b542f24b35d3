/*
 * Registers the custom map imagery description with a context by handing off to its metadata
 * class, which registers the geographic map imagery base type first.
 */
using Synetors.Shared.Serialization;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomMapImageryDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            
            Synetors.Controls.Description.CustomMapImageryDescriptionMetadata.Register(context);
        }
    }
}
