/*
 * Internal enum of four timing directions; Normal is 0, so it is the default value.
 */
namespace Synetors;

internal enum KeyFrameEffectTimingDirection
{
    Normal,
    Reverse,
    Alternate,
    AlternateReverse
}
