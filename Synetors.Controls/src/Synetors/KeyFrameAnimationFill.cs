/*
 * Internal enum of five fill modes; Auto is 0, so it is the default value.
 */
namespace Synetors;

internal enum KeyFrameAnimationFill
{
    Auto,
    None,
    Forwards,
    Backwards,
    Both
}
