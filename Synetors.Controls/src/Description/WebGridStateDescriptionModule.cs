/*
 * Module entry for the grid state directive. It registers the base directive module before the
 * directive's own metadata, the same order WebGridStateDescriptionMetadata.Register uses
 * internally.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridState module definition.</summary>
    [global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridStateDescriptionModule {
        
        public static void Register(TypeDescriptionContext context) {
            WebGridStateBaseDirectiveDescriptionModule.Register(context);
            WebGridStateDescriptionMetadata.Register(context);
        }
    }
}
