using System;
using System.ComponentModel;
using Synetors.Controls.Charts;
namespace Synetors.Controls.Description {
    /// <summary>
    /// A description module for registering control description information.
    /// </summary>
    [global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class AccumulationDistributionIndicatorDescriptionModule {
        
        /// <summary>
        /// Registers metadata with type description context.
        /// </summary>
        /// <param name="context">Type description context.</param>
        public static void Register(TypeDescriptionContext context) {
            // Registering this module also registers the whole chain of base type metadata through
            // the metadata class.
            Synetors.Controls.Description.AccumulationDistributionIndicatorDescriptionMetadata.Register(context);
        }
    }
}
