/*
 * Forwards the context to ListPanelPrimaryKeyValueDescriptionMetadata.Register, adding no
 * registrations or state of its own.
 */
using Synetors.Controls.Description.Base;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelPrimaryKeyValueDescriptionModule
    {

        public static void Register(TypeDescriptionContext context)
        {
            ListPanelPrimaryKeyValueDescriptionMetadata.Register(context);
        }

    }
}
