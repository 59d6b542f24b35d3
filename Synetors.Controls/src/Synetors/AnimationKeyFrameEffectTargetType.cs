/*
 * Internal enum with two target kinds; NativeView is 0, so it is the default value.
 */
namespace Synetors;

internal enum AnimationKeyFrameEffectTargetType
{
    NativeView,
    FrameworkElement
}
