/*
 * Public enum of three sizing kinds; Auto is 0, so default values are Auto.
 */
using System.Runtime.CompilerServices;

namespace Synetors
{
    [DontHide]
    [DontObfuscate]
    [XamWidget]
    [UwpWidget]
    public enum GridLayoutSizeType
    {
        Auto,
        Value,
        Star
    }
}
