/*
 * Forwards the context to ListPanelDescriptionMetadata.Register and adds no registrations or state
 * of its own.
 */
using Synetors.Controls.Description.Base;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelDescriptionModule
    {

        public static void Register(TypeDescriptionContext context)
        {
            ListPanelDescriptionMetadata.Register(context);
        }

    }
}
