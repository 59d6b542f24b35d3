/*
 * Internal enum of four effect phases, ordered Before, Active, After and Idle.
 */
namespace Synetors;

internal enum KeyFrameAnimationEffectPhase
{
    Before,
    Active,
    After,
    Idle
}
