/*
 * Registers the checkbox's description types with a shared TypeDescriptionContext. It runs the
 * ripple and child-content modules first, then adds the checkbox's own metadata registration last.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;
using Synetors.Internal;
using Synetors.Shared;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjCAttribute]
	[DontObfuscateAttribute]
    public class CheckboxDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            RippleDescriptionModule.Register(context);
            ChildContentDescriptionModule.Register(context);
            CheckboxDescriptionMetadata.Register(context);
        }
    }
}
