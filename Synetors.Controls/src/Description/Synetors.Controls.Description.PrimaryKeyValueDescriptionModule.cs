/*
 * Entry point for "PrimaryKeyValue": Register forwards the context to
 * PrimaryKeyValueDescriptionMetadata.Register.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class PrimaryKeyValueDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            PrimaryKeyValueDescriptionMetadata.Register(context);
        }
    }
}
