using System.Runtime.CompilerServices;
using System.ComponentModel;
using Synetors.Controls;
using Synetors.Controls.Primitives;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate()]
    public class FullStochasticOscillatorIndicatorDescriptionModule
    {
        /**
         * Registers type description stashed in "context" object about FullStochasticOscillatorIndicatorDescription.
         * <param name="context" type="TypeDescriptionContext">Instance of context</param>
         */
        public static void Register(TypeDescriptionContext context)
        {
            // Delegates fully; repeated calls per context add nothing after the first.
            FullStochasticOscillatorIndicatorDescriptionMetadata.Register(context);
        }
    }
}
