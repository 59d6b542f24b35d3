/*
 * Registers the progress base through its module before the linear-progress metadata, so the base
 * is in the context before the derived type.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebLinearProgressDescriptionModule 
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebProgressBaseDescriptionModule.Register(context);
            WebLinearProgressDescriptionMetadata.Register(context);
        }
    }

}
