/*
 * Module entry for the state base directive. Registering it registers the directive's metadata,
 * which in turn brings in the options type on a context that has not seen it.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridStateBaseDirective module definition.</summary>
    [global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridStateBaseDirectiveDescriptionModule {
        
        public static void Register(TypeDescriptionContext context) {
            WebGridStateBaseDirectiveDescriptionMetadata.Register(context);
        }
    }
}
