/*
 * Internal enum of two box-sizing modes; BorderBox is 0, so it is the default value.
 */
namespace Synetors;

internal enum NativeUIBoxSizing
{
    BorderBox,
    ContentBox
}
