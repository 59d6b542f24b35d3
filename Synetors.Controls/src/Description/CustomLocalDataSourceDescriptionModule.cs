/*
 * Registers the custom local data source description with a context by handing off to its metadata
 * class; no other modules are registered first.
 */
using Synetors.Shared.Serialization;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomLocalDataSourceDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            
            Synetors.Controls.Description.CustomLocalDataSourceDescriptionMetadata.Register(context);
        }
    }
}
