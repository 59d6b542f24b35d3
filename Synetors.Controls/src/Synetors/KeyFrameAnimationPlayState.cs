/*
 * Internal enum of four play states; this is the type returned by IKeyFrameAnimation.PlayState.
 */
namespace Synetors;

internal enum KeyFrameAnimationPlayState
{
    Idle,
    Running,
    Paused,
    Finished
}
