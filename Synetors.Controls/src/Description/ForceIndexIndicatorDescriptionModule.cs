using System.Runtime.CompilerServices;
using System.ComponentModel;
using Synetors.Controls;
using Synetors.Controls.Primitives;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate()]
    public class ForceIndexIndicatorDescriptionModule
    {
        /**
         * Registers type description stashed in "context" object about ForceIndexIndicatorDescription.
         * <param name="context" type="TypeDescriptionContext">Instance of context</param>
         */
        public static void Register(TypeDescriptionContext context)
        {
            // All registration is delegated, so calling this more than once per context adds
            // nothing new.
            ForceIndexIndicatorDescriptionMetadata.Register(context);
        }
    }
}
