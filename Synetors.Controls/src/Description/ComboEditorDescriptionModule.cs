/*
 * Registers the combo editor's description with a context, but first registers the InputGroup and
 * ListPanel description modules, so their registrations are in place before the combo editor's own
 * metadata is added.
 */
using Synetors.Shared.Serialization;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ComboEditorDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.InputGroupDescriptionModule.Register(context);
            Synetors.Controls.Description.ListPanelDescriptionModule.Register(context);
            
            Synetors.Controls.Description.ComboEditorDescriptionMetadata.Register(context);
        }
    }
}
