/*
 * Carries a resolution result: whether a reference was found, and the value it resolved to.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ComponentRendererReferenceResolverEventArgs
    {
        public bool Found { get; set; }
        public object ReferenceValue { get; set; }
    }
}
