/*
 * Registers the local data source description, then four filter expression description types, each
 * through its own metadata class. The module holds no state and only forwards the context in this
 * fixed order.
 */
using Synetors.Controls.Description.Base;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class LocalDataSourceDescriptionModule
    {

        public static void Register(TypeDescriptionContext context)
        {
            LocalDataSourceDescriptionMetadata.Register(context);
            LiteralFilterExpressionDescriptionMetadata.Register(context);
            PropertyReferenceFilterExpressionDescriptionMetadata.Register(context);
            OperationFilterExpressionDescriptionMetadata.Register(context);
            FunctionFilterExpressionDescriptionMetadata.Register(context);
        }

    }
}
