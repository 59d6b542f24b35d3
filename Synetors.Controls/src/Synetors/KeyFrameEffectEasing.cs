/*
 * Internal enum of four easing curves; CubicInOut is 0, so it is the default value.
 */
namespace Synetors;

internal enum KeyFrameEffectEasing
{
    CubicInOut,
    ExponentialInOut,
    CircleInOut,
    Linear
}
