/*
 * Plain holder pairing a target object and a property name on it with a container object.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DescriptionRefTargetInfo
    {
        public object Target { get; set; }
        public string PropertyName { get; set; }
        public object Container { get; set; }
    }
}
