/*
 * Internal enum of three split modes; FullSplit is 0, so it is the default value.
 */
namespace Synetors;

internal enum DataSplitMode
{
    FullSplit,
    EvenSplit,
    NoSplit
}
