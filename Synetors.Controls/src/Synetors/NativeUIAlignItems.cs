/*
 * Internal enum of three item alignments; Normal is 0, so it is the default value.
 */
namespace Synetors;

internal enum NativeUIAlignItems
{
    Normal,
    Center,
    Stretch
}
